/*
 * Lets the user edit three sender fields of a mailing list in a modal dialog. The caller sets
 * recipientProperties before showing it; Load copies the fields into the text boxes, and OK copies
 * them back. The caller should read recipientProperties only after an OK result, since Cancel
 * closes without writing anything back.
 */
using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Edits the sender name, e-mail and company of a mailing list, in and out through
    /// recipientProperties (recipientname is left to the caller).
    /// </summary>
    public partial class RecipientProperties : Form
    {
        public recipientProp recipientProperties;

        public RecipientProperties()
        {
            InitializeComponent();
        }

        private void RecipientProperties_Load(object sender, EventArgs e)
        {
            try
            {
                txtSenderName.Text = recipientProperties.sendername;
                txtSenderEmail.Text = recipientProperties.senderemail;
                txtSenderCompany.Text = recipientProperties.sendercompany;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Mailing List Properties");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                recipientProperties.sendername = txtSenderName.Text;
                recipientProperties.senderemail = txtSenderEmail.Text;
                recipientProperties.sendercompany = txtSenderCompany.Text;
                // This is set only after all three fields are written; if an assignment throws,
                // the message box shows and the dialog stays open.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Mailing List Properties");
            }
        }
    }
}
