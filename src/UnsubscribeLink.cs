using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Asks for the unsubscribe address, the subject of that mail and the text of the link.
    /// </summary>
    public partial class UnsubscribeLink : Form
    {
        public string email;
        public string Subject;
        public string textlink;

        public UnsubscribeLink()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            email = txtEmail.Text;
            Subject = txtSubject.Text;
            textlink = txtTextLink.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
