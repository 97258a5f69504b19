using System;
using System.Collections;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Orders ListViewItems by the text of one column (0 is the item text), reversed when Order
    /// is Descending.
    /// </summary>
    public class ItemComparer : IComparer
    {
        public int Column;
        public SortOrder Order = SortOrder.Ascending;

        public ItemComparer(int column)
        {
            Column = column;
        }

        public int Compare(object x, object y)
        {
            int result = String.Compare(((ListViewItem)x).SubItems[Column].Text, ((ListViewItem)y).SubItems[Column].Text);
            if (Order == SortOrder.Descending)
                result = -result;
            return result;
        }
    }
}
