// Stands in for Microsoft.Office.Interop.Excel (the Excel automation library) as AutoMailer uses
// it to read a mailing list: Excel is not started; ExcelDataReader reads the .xls or .xlsx file.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// Reads every worksheet of the file; only Filename is used, the other arguments are Excel's
        /// options (UpdateLinks, ReadOnly, Format, Password, ...).
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Sheets sheets = new Sheets();
            using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int c = 0; c < row.Length; c++)
                            row[c] = reader.GetValue(c);
                        rows.Add(row);
                    }
                    sheets.Items.Add(new Worksheet(rows));
                } while (reader.NextResult());
            }
            return new Workbook(sheets);
        }
    }

    public class Workbook
    {
        public Workbook(Sheets worksheets)
        {
            Worksheets = worksheets;
        }

        public Sheets Worksheets { get; }

        /// The file was read whole by Open, so there is nothing to save or release.
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        internal List<Worksheet> Items = new List<Worksheet>();

        /// The worksheet at a 1-based index.
        public object get_Item(object Index)
        {
            return Items[Convert.ToInt32(Index) - 1];
        }
    }

    public class Worksheet
    {
        private readonly List<object[]> rows;

        internal Worksheet(List<object[]> rows)
        {
            this.rows = rows;
        }

        /// The smallest block of cells holding every non-empty cell (A1 alone on an empty sheet).
        public Range UsedRange
        {
            get
            {
                int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] != null && rows[r][c] as string != "")
                        {
                            top = Math.Min(top, r);
                            left = Math.Min(left, c);
                            bottom = Math.Max(bottom, r + 1);
                            right = Math.Max(right, c + 1);
                        }
                if (bottom == 0)
                {
                    top = left = 0;
                    bottom = right = 1;
                }
                object[,] value = (object[,])Array.CreateInstance(typeof(object), new[] { bottom - top, right - left }, new[] { 1, 1 });
                for (int r = top; r < bottom; r++)
                    for (int c = left; c < right && c < rows[r].Length; c++)
                        value[r - top + 1, c - left + 1] = rows[r][c];
                return new Range(value, value.Length);
            }
        }
    }

    public class Range
    {
        private readonly object[,] value;

        internal Range(object[,] value, int count)
        {
            this.value = value;
            Count = count;
        }

        /// Cells in the range; for Rows and Columns, the number of rows or columns.
        public int Count { get; }

        public Range Rows => new Range(value, value.GetLength(0));

        public Range Columns => new Range(value, value.GetLength(1));

        /// The cell values as a 1-based object[,]; empty cells are null.
        public object get_Value(object RangeValueDataType)
        {
            return value;
        }
    }
}
