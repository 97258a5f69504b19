/*
 * Builds one MailMessage from the public fields the caller fills before showing the dialog,
 * addresses it to the text typed in the box, and sends it when Send is clicked. The SMTP path
 * reports failure only by throwing. The EmailSender path returns false and fills an error text.
 * Both outcomes end in a message box, and any exception from building or sending the message is
 * caught and shown the same way.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using QiHe.CodeLib.Net;

namespace AutoMailer
{
    /// <summary>
    /// Sends one test message, as the caller prepared it, to an address the user types.
    /// deliveryOption 1 sends through smtpserver; any other value delivers directly.
    /// </summary>
    public partial class frmTestMessage : Form
    {
        public string subject;
        public string SenderEmail;
        public string SenderName;
        public string SenderCompany;
        public string smtpserver;
        public string smtpusername;
        public string smtppassword;
        public int smtpport;
        public bool UserAuth;
        public bool HTMLFlag;
        // Random word lists, handed in by the callers; outmessage arrives already converted.
        public string[] wordlistgroup;
        public string[,] wordlist2d;
        public int maxitemno;
        public int totalgroup;
        public int deliveryOption;
        // Seconds, for direct delivery.
        public int DeliveryTimeout;
        public string outmessage;
        // Attachment paths, each followed by ';'.
        public string attachment;

        public frmTestMessage()
        {
            InitializeComponent();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The using block disposes the message and its attachments after the send, even
                // when it throws, so open attachment files are released.
                using (MailMessage email = new MailMessage())
                {
                    email.From = new MailAddress(SenderEmail, SenderName);
                    // To.Add parses the typed text; an empty or malformed address throws here,
                    // before anything is sent, and the catch shows its message.
                    email.To.Add(txtTestEmail.Text);
                    email.Subject = subject;
                    email.Body = outmessage;
                    email.IsBodyHtml = HTMLFlag;
                    // RemoveEmptyEntries drops the empty piece after the last ';', so
                    // "a.pdf;b.txt;" gives two attachments; a path that cannot be opened throws
                    // from the Attachment constructor.
                    foreach (string file in attachment.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        email.Attachments.Add(new Attachment(file));

                    string errormessage = "";
                    // Starts true because only the EmailSender branch can set it to false; an SMTP
                    // failure leaves through the catch instead.
                    bool sent = true;
                    if (deliveryOption == 1)
                    {
                        SmtpClient smtpclient = new SmtpClient(smtpserver, smtpport);
                        if (UserAuth)
                            smtpclient.Credentials = new NetworkCredential(smtpusername, smtppassword);
                        // SSL is enabled on every port except 25, as in SendEmailUsingSMTP.
                        smtpclient.EnableSsl = (smtpclient.Port == 25 ? false : true);
                        smtpclient.Send(email);
                    }
                    else
                    {
                        // EmailSender is used through static members, so its timeout and flag are
                        // set on the class right before Send is called.
                        EmailSender.DeliveryTimeout = DeliveryTimeout;
                        EmailSender.SendingFlag = true;
                        sent = EmailSender.Send(email, ref errormessage);
                    }

                    // The cursor is reset before either message box so the wait cursor does not
                    // stay up while the user reads the result; the catch resets it too.
                    this.Cursor = Cursors.Default;
                    if (sent)
                        MessageBox.Show("The test message was sent to " + txtTestEmail.Text + ".", "Send Test Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(errormessage, "Send Test Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exp)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(exp.Message, "Send Test Message");
            }
        }
    }
}
