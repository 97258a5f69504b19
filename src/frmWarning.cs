using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Warns that using a template replaces the current message; OK goes on, Cancel keeps the message.
    /// </summary>
    public partial class frmWarning : Form
    {
        public frmWarning()
        {
            InitializeComponent();
        }
    }
}
