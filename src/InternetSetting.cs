/*
 * Edits a list of SMTP servers and the delivery options in one modal dialog. On load the public
 * fields are copied into the controls, each server becoming a ListView row whose Tag holds the
 * server object, and Add, Update and Remove then change only those rows. Only OK copies the rows
 * and controls back into the public fields, so after Cancel the caller's values and server objects
 * stay as they were.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Edits the list of SMTP servers (ticked = ChosenFlag, used for sending) and the delivery
    /// options. The caller fills listsmtpserver and the options before ShowDialog and reads them
    /// back after OK.
    /// </summary>
    public partial class InternetSetting : Form
    {
        // Scratch entry the callers fill before adding it to listsmtpserver.
        public SMTPServer smtpserver;
        /// <summary>
        /// Replaced by a new list on OK; rows that were never updated hold the caller's own
        /// instances, so their ChosenFlag is changed in place.
        /// </summary>
        public List<SMTPServer> listsmtpserver = new List<SMTPServer>();
        // 1 = send through the chosen SMTP servers, any other value = direct delivery.
        public int DeliveryOption;
        public int RetryInterval;
        public int DeliveryTimeout;
        public int AttemptsSend;
        public int TotalMessagePerhour;
        public bool UseDomainThrottle;
        // Set when opened from the filtering panel's "get connection" link: the new-server fields
        // start with the SendGrid host, whose account the filtering tools need.
        public bool OpenFlag;

        public InternetSetting()
        {
            InitializeComponent();
        }

        private void InternetSetting_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (SMTPServer server in listsmtpserver)
                    lstServers.Items.Add(ServerItem(server));

                // Any DeliveryOption other than 1, including 0, selects direct delivery.
                rbSMTP.Checked = (DeliveryOption == 1);
                rbDirect.Checked = (DeliveryOption != 1);
                // Assigning a value outside a box's range throws, e.g. TotalMessagePerhour = 0 is
                // below that box's minimum of 2; the catch then shows the message and the later
                // assignments and the OpenFlag presets are skipped.
                numRetryInterval.Value = RetryInterval;
                numDeliveryTimeout.Value = DeliveryTimeout;
                numAttemptsSend.Value = AttemptsSend;
                numMessagePerhour.Value = TotalMessagePerhour;
                chkDomainThrottle.Checked = UseDomainThrottle;

                if (OpenFlag)
                {
                    txtServer.Text = "smtp.sendgrid.net";
                    // This overrides a stored direct-delivery choice, but only takes effect if the
                    // user presses OK.
                    rbSMTP.Checked = true;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Connection Settings");
            }
        }

        // A list row for a server; the server itself rides in Tag, ChosenFlag in Checked.
        private ListViewItem ServerItem(SMTPServer server)
        {
            // Column order matches the Server, Port and User name headers; the password is kept
            // only in the Tag object and never shown.
            ListViewItem item = new ListViewItem(new string[] { server.SmtpServer, server.SmtpPort.ToString(), server.SmtpUserName });
            item.Tag = server;
            item.Checked = server.ChosenFlag;
            return item;
        }

        // The server described by the edit fields.
        private SMTPServer FieldsServer(bool chosen)
        {
            SMTPServer server = new SMTPServer();
            server.SmtpServer = txtServer.Text.Trim();
            server.SmtpPort = (int)numPort.Value;
            server.SmtpUserName = txtUserName.Text;
            server.SmtpPassword = txtPassword.Text;
            server.ChosenFlag = chosen;
            return server;
        }

        private void lstServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstServers.SelectedItems.Count == 0)
                return;
            // Loading the selected server into the edit fields lets Update change it; a
            // deselection leaves the fields as they are.
            SMTPServer server = (SMTPServer)lstServers.SelectedItems[0].Tag;
            txtServer.Text = server.SmtpServer;
            numPort.Value = server.SmtpPort;
            txtUserName.Text = server.SmtpUserName;
            txtPassword.Text = server.SmtpPassword;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank or whitespace server name is ignored; duplicate servers are not checked,
                // and a new row always starts ticked.
                if (txtServer.Text.Trim() == "")
                    return;
                lstServers.Items.Add(ServerItem(FieldsServer(true)));
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Connection Settings");
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstServers.SelectedItems.Count == 0 || txtServer.Text.Trim() == "")
                    return;
                int index = lstServers.SelectedItems[0].Index;
                // The row gets a fresh SMTPServer built from the fields, keeping only its tick, so
                // the old object in Tag is dropped from the list.
                lstServers.Items[index] = ServerItem(FieldsServer(lstServers.Items[index].Checked));
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Connection Settings");
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstServers.SelectedItems.Count > 0)
                    lstServers.Items.RemoveAt(lstServers.SelectedItems[0].Index);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Connection Settings");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows are read in list order, so removed servers are dropped and added ones come
                // last.
                listsmtpserver = new List<SMTPServer>();
                foreach (ListViewItem item in lstServers.Items)
                {
                    // The tick reaches ChosenFlag only here, so toggling boxes changes no server
                    // object until OK.
                    smtpserver = (SMTPServer)item.Tag;
                    smtpserver.ChosenFlag = item.Checked;
                    listsmtpserver.Add(smtpserver);
                }

                // Direct delivery is written as 2, so a caller's other non-1 value becomes 2 after
                // OK.
                DeliveryOption = (rbSMTP.Checked ? 1 : 2);
                RetryInterval = (int)numRetryInterval.Value;
                DeliveryTimeout = (int)numDeliveryTimeout.Value;
                AttemptsSend = (int)numAttemptsSend.Value;
                TotalMessagePerhour = (int)numMessagePerhour.Value;
                UseDomainThrottle = chkDomainThrottle.Checked;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Connection Settings");
            }
        }
    }
}
