using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// A ListView that paints through a back buffer, so long lists do not flicker while they fill.
    /// </summary>
    public class DoubleBufferedListView : ListView
    {
        public DoubleBufferedListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
