/*
 * Fills a sample grid and a drop-down from public fields the caller sets before showing the
 * dialog: column, then at least that many entries in columnTitle, and columnText as rows by
 * columns. Grid headers and drop-down items come from the same titles in the same order, so a
 * header index is also a drop-down index. After DialogResult.OK the caller reads selectedColName.
 */
using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Picks a recipient-list column for a merge field. Shows the column titles (columnTitle,
    /// column of them) over the sample rows in columnText [rows, columns]; on OK
    /// selectedColName is the chosen title. Clicking a column header also picks it.
    /// </summary>
    public partial class frmUserName : Form
    {
        public int column = 0;
        public string[] columnTitle = new string[0];
        public string[,] columnText = new string[0, 0];
        public string selectedColName = "";

        public frmUserName()
        {
            InitializeComponent();
        }

        private void frmUserName_Load(object sender, EventArgs e)
        {
            try
            {
                for (int j = 0; j < column; j++)
                {
                    lstSample.Columns.Add(columnTitle[j], 100);
                    cmbColumn.Items.Add(columnTitle[j]);
                }
                // GetUpperBound(0) is the row count minus one, so the default 0×0 array gives -1
                // and no rows are added. A null cell is shown as empty.
                for (int i = 0; i <= columnText.GetUpperBound(0); i++)
                {
                    ListViewItem item = new ListViewItem(columnText[i, 0] ?? "");
                    for (int j = 1; j < column; j++)
                        item.SubItems.Add(columnText[i, j] ?? "");
                    lstSample.Items.Add(item);
                }
                // Preselecting the first title lets OK work at once; with no titles the index
                // stays -1 and OK does nothing.
                if (cmbColumn.Items.Count > 0)
                    cmbColumn.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Choose Columns");
            }
        }

        private void lstSample_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                cmbColumn.SelectedIndex = e.Column;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Choose Columns");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Returning without setting DialogResult keeps the dialog open.
                if (cmbColumn.SelectedIndex < 0)
                    return;
                selectedColName = columnTitle[cmbColumn.SelectedIndex];
                // Setting DialogResult closes the modal dialog and hands OK back to the caller.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Choose Columns");
            }
        }
    }
}
