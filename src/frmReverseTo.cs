using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Asks before the licence is reversed; Yes confirms, No keeps it.
    /// </summary>
    public partial class frmReverseTo : Form
    {
        public frmReverseTo()
        {
            InitializeComponent();
        }
    }
}
