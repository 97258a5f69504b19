using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Shows the licence reversal code, read-only so it can be copied, with an OK button.
    /// </summary>
    public partial class frmReversalCode : Form
    {
        /// <summary>
        /// The code to show; set before ShowDialog.
        /// </summary>
        public string reversalcode;

        public frmReversalCode()
        {
            InitializeComponent();
        }

        private void frmReversalCode_Load(object sender, EventArgs e)
        {
            try
            {
                txtReversalCode.Text = reversalcode;
                txtReversalCode.SelectAll();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Reversal Code");
            }
        }
    }
}
