using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set by SendCompletedCallback when the current SendAsync has finished, sent or not.
        /// </summary>
        private static bool mailSent;

        /// <summary>
        /// The list the send monitor was filled from, whose rows its numbers count: the Filtering
        /// panel's list after its Send to Monitor, else the Recipients Editor.
        /// </summary>
        private ListView monitorList;

        /// <summary>
        /// SendAsync completion: mailsentstatus is true when the message went out (no error, not
        /// cancelled), errormessage holds the error text, and mailSent ends the wait.
        /// </summary>
        private static void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {
            errormessage = (e.Error == null) ? "" : e.Error.Message;
            mailsentstatus = (e.Error == null && !e.Cancelled);
            mailSent = true;
        }

        /// <summary>
        /// Starts the run: through the chosen SMTP servers when DeliveryOption is 1, otherwise by
        /// direct delivery.
        /// </summary>
        private void btnStartSend_Click(object sender, EventArgs e)
        {
            try
            {
                if (DeliveryOption == 1)
                    SendEmailUsingSMTP();
                else
                    SendEmailDirectly();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Send Message");
                SystemErrorLogWrite("btnStartSend_Click: " + exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// The indexes in listsmtpserver of the chosen servers; empty when none is chosen.
        /// </summary>
        private int[] CheckMailServer()
        {
            List<int> chosen = new List<int>();
            for (int i = 0; i < listsmtpserver.Count; i++)
            {
                if (listsmtpserver[i].ChosenFlag)
                    chosen.Add(i);
            }
            return chosen.ToArray();
        }

        /// <summary>
        /// The chosen server that filtering uses: the first chosen smtp.sendgrid.net server, else
        /// the first chosen server, with its user name and password (the SendGrid API user and
        /// key) in the two refs; -1 when no server is chosen.
        /// </summary>
        private int CheckSendgridMailServer(ref string UserName, ref string Password)
        {
            int index = -1;
            for (int i = 0; i < listsmtpserver.Count; i++)
            {
                if (!listsmtpserver[i].ChosenFlag)
                    continue;
                if (index < 0)
                    index = i;
                if (listsmtpserver[i].SmtpServer == "smtp.sendgrid.net")
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                UserName = listsmtpserver[index].SmtpUserName;
                Password = listsmtpserver[index].SmtpPassword;
            }
            return index;
        }

        /// <summary>
        /// MailServer, MailServerUserName and MailServerPassword from the servers of the
        /// connection settings, for the lists that show them.
        /// </summary>
        private void FillMailServers()
        {
            MailServer = listsmtpserver.ConvertAll(server => server.SmtpServer).ToArray();
            MailServerUserName = listsmtpserver.ConvertAll(server => server.SmtpUserName).ToArray();
            MailServerPassword = listsmtpserver.ConvertAll(server => server.SmtpPassword).ToArray();
        }

        /// <summary>
        /// Before a fresh run: clears every monitor row's status and date and gives it back its
        /// black colour and waiting icon. No row is added or removed.
        /// </summary>
        private void RelistRecipients()
        {
            for (int i = 0; i < lstMonitor.Items.Count; i++)
            {
                ListViewItem item = lstMonitor.Items[i];
                item.UseItemStyleForSubItems = false;
                item.ForeColor = Color.Black;
                item.SubItems[1].ForeColor = Color.Black;
                item.SubItems[2].ForeColor = Color.Black;
                item.SubItems[2].Text = "";
                item.SubItems[3].Text = "";
                item.ImageIndex = 1;
            }
        }

        /// <summary>
        /// The mean of the first n entries of seconds.
        /// </summary>
        private double GetAverageTime(int n, double[] seconds)
        {
            double total = 0;
            for (int i = 0; i < n; i++)
                total += seconds[i];
            return total / n;
        }

        /// <summary>
        /// Disables the filtering toolbar's buttons and the mail-server panel's buttons while a
        /// list loads or a filter runs.
        /// </summary>
        private void DisabledFilterButtons()
        {
            SetFilterButtons(false);
        }

        private void EnabledFilterButtons()
        {
            SetFilterButtons(true);
        }

        private void SetFilterButtons(bool enabled)
        {
            toolFiltering_Open.Enabled = enabled;
            toolFiltering_Save.Enabled = enabled;
            toolFiltering_Start.Enabled = enabled;
            toolFiltering_Transfer.Enabled = enabled;
            btnBlockedEmails.Enabled = enabled;
            btnBouncesEmails.Enabled = enabled;
            btnInvalidEmails.Enabled = enabled;
            btnSpamreports.Enabled = enabled;
            btnUnsubscribes.Enabled = enabled;
            btnCloseDownload.Enabled = enabled;
        }
    }
}
