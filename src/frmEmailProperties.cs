/*
 * A modal dialog for editing the sender's e-mail address, name and company. The caller sets the
 * three public fields, and Load copies them into the text boxes. The OK button copies the edited
 * text back to the fields and closes the form with DialogResult.OK. Closing it any other way
 * leaves the fields as they were handed in.
 */
using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Edits the sender's e-mail address, name and company.
    /// </summary>
    public partial class frmEmailProperties : Form
    {
        public string SenderEmail;
        public string SenderName;
        public string SenderCompany;

        public frmEmailProperties()
        {
            InitializeComponent();
        }

        private void frmEmailProperties_Load(object sender, EventArgs e)
        {
            txtSenderEmail.Text = SenderEmail;
            txtSenderName.Text = SenderName;
            txtSenderCompany.Text = SenderCompany;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SenderEmail = txtSenderEmail.Text;
            SenderName = txtSenderName.Text;
            SenderCompany = txtSenderCompany.Text;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
