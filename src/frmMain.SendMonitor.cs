/*
 * Lays out the main form's four work panels, moves the user between them, edits the connection
 * settings through a dialog and loads the Send Mail Monitor list. The send menu checks that there
 * are recipients and checks the subject and body, asking for confirmation in doubtful cases,
 * before DisplayEmailMonitor copies one address per recipient row into lstMonitor.
 * TransferToEmailMonitor does the same from lstMaillingList, and DisplaySelectedEmailMonitor uses
 * checked recipient rows only; each loader records its source list in monitorList. Panel switching
 * always sets one of panelRecipient, panelMessage, panelFiltering and panelSendMail visible and
 * hides the other three. The last two methods expand and check "%_RANDOM_group_%" tags against
 * wordlistgroup and wordlist2d.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Net.Mime;
using System.Net.Mail;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Recomputes panel and control positions from the current form size, and frmMain_Resize
        /// calls it on each resize. The filtering, message and send panels get the same frame. For
        /// a 700 px high form with a 24 px menu and a 40 px toolbar, height = 700 - 24 - 40 - 40 =
        /// 596 and top = 24 + 40 - 5 = 59. Width is the form width less 25.
        /// </summary>
        private void ResizeForm()
        {
            try
            {
                panelFiltering.Height = this.Height - menuStrip1.Height - toolbarMain.Height - 40;
                panelFiltering.Width = this.Width - 25;
                panelFiltering.Left = 5;
                panelFiltering.Top = menuStrip1.Height + toolbarMain.Height-5;
                lstMaillingList.Height = panelFiltering.Height - lstMaillingList.Top - 30;
                lstMaillingList.Width = panelFiltering.Width - lstMaillingList.Left - panelProgress_Filter.Width - 10;
                // Both side list boxes subtract 25 instead of 30, so they end 5 px lower than
                // lstMaillingList.
                listBox4.Height = panelFiltering.Height - lstMaillingList.Top - 25;
                listBox5.Height = panelFiltering.Height - lstMaillingList.Top - 25;
                lblFiltering.Left = 0;
                lblFiltering.Top = 0;
                lblFiltering.Width = panelFiltering.Width;
                panelProgress_Filter.Width = 290;
                panelProgress_Filter.Height = 344;
                // The side progress panel sits 5 px to the right of the mailing list and is
                // aligned with its top.
                panelProgress_Filter.Left = lstMaillingList.Left + lstMaillingList.Width + 5;
                panelProgress_Filter.Top = lstMaillingList.Top;

                panelMessage.Height = this.Height - menuStrip1.Height - toolbarMain.Height - 40;
                panelMessage.Width = this.Width - 25;
                panelMessage.Left = 5;
                panelMessage.Top = menuStrip1.Height + toolbarMain.Height-5;
                lblMessageEditor.Left = 0;
                lblMessageEditor.Top = 0;
                lblMessageEditor.Width = panelMessage.Width;
                // Subject and attachment boxes stretch to 10 px from the panel's right edge, and
                // both measure from txtSubject.Left.
                txtSubject.Width = panelMessage.Width - txtSubject.Left - 10;
                txtAttachment.Width = panelMessage.Width - txtSubject.Left - 10; 
                HTMLEditor.Left = 0;
                HTMLEditor.Width = panelMessage.Width-5;
                // When the attachment label is visible, the editor starts 15 px below the
                // attachment box; otherwise it starts 15 px below the subject box. Either way its
                // height runs down to 10 px above the status strip.
                if (lblAttach.Visible)
                {
                    HTMLEditor.Top = txtAttachment.Top + txtAttachment.Height + 15;
                    HTMLEditor.Height = panelMessage.Height - statusStrip2.Height - HTMLEditor.Top - 10;
                }
                else
                {
                    HTMLEditor.Top = txtSubject.Top + txtSubject.Height + 15;
                    HTMLEditor.Height = panelMessage.Height - statusStrip2.Height - HTMLEditor.Top - 10;
                }
                // The preview and textEditorControl1 take exactly the editor's bounds, so
                // whichever of the three is shown appears in the same place.
                HTMLPreview.Top = HTMLEditor.Top;
                HTMLPreview.Left = HTMLEditor.Left;
                HTMLPreview.Width = HTMLEditor.Width;
                HTMLPreview.Height = HTMLEditor.Height;

                //Source code
                textEditorControl1.Top = HTMLEditor.Top;
                textEditorControl1.Height = HTMLEditor.Height;
                textEditorControl1.Width = HTMLEditor.Width;
                textEditorControl1.Left = HTMLEditor.Left;

                // The four browsing buttons are placed left to right after the three status-strip
                // toolstrip items, each 2 px after the previous one and 2 px below the strip's
                // top.
                btnBrowserFirst.Left = toolstripEmailMessage.Width + toolstripSourceCode.Width + toolstripPreview.Width + 5;
                btnBrowserFirst.Top = statusStrip2.Top + 2;
                btnBrowserPrev.Left = btnBrowserFirst.Left + btnBrowserFirst.Width + 2;
                btnBrowserPrev.Top = statusStrip2.Top + 2;
                btnBrowserNext.Left = btnBrowserPrev.Left + btnBrowserPrev.Width + 2;
                btnBrowserNext.Top = statusStrip2.Top + 2;
                btnBrowserLast.Left = btnBrowserNext.Left + btnBrowserNext.Width + 2;
                btnBrowserLast.Top = statusStrip2.Top + 2;

                // The recipient panel copies panelMessage's frame, so it depends on the message
                // panel lines above having run first.
                panelRecipient.Top = panelMessage.Top;
                panelRecipient.Left = panelMessage.Left;
                panelRecipient.Width = panelMessage.Width;
                panelRecipient.Height = panelMessage.Height;
                lstview_recipients.Width = panelRecipient.Width - lstview_recipients.Left - 10;
                lstview_recipients.Height = panelRecipient.Height - toolStripRecipient.Height - lblRecipients.Height - 55;
                splitContainer1.Height = lstview_recipients.Height;
                // The file name item takes the status strip width less the 200 px given to the
                // email count item.
                toolStripRecipient_Filename.Width = statusStrip3.Width - 200;
                toolStripRecipient_EmailNo.Width = 200;
                lstview_recipients.Visible = true;
                lblRecipients.Left = 0;
                lblRecipients.Top = 0;
                lblRecipients.Width = panelRecipient.Width;
                // The search panel is hidden on every resize.
                panelSearch.Visible = false;

                panelSendMail.Width = this.Width - 25;
                panelSendMail.Height = this.Height - menuStrip1.Height - toolbarMain.Height - 40;
                panelSendMail.Left = 5;
                panelSendMail.Top = menuStrip1.Height + toolbarMain.Height - 5;
                lblSendmailMonitor.Left = 0;
                lblSendmailMonitor.Top = 0;
                lblSendmailMonitor.Width = panelSendMail.Width;
                
                
                // panelStartEnd is placed 5 px under label11. lstMonitor and SendPreview share the
                // same bounds, 10 px below panelStartEnd, so they occupy one spot.
                panelStartEnd.Top = label11.Top + label11.Height + 5;
                panelStartEnd.Left = label11.Left;
                lstMonitor.Width = panelSendMail.Width - lstMonitor.Left - panelProgress.Width;
                lstMonitor.Height = panelSendMail.Height - lblSendmailMonitor.Height - 115;
                lstMonitor.Left = panelStartEnd.Left;
                lstMonitor.Top = panelStartEnd.Top + panelStartEnd.Height + 10;
                SendPreview.Width = panelSendMail.Width - lstMonitor.Left - panelProgress.Width;
                SendPreview.Height = panelSendMail.Height - lblSendmailMonitor.Height - 115;
                SendPreview.Left = panelStartEnd.Left;
                SendPreview.Top = panelStartEnd.Top + panelStartEnd.Height + 10;

                // The preview label sits 20 px in from SendPreview's right edge and 5 px below its
                // top.
                lblShowPreview.Left = SendPreview.Left + SendPreview.Width - lblShowPreview.Width - 20;
                lblShowPreview.Top = SendPreview.Top + 5;
                panelProgress.Width = 215;
                panelProgress.Height = 280;
                panelProgress.Left = lstMonitor.Left + lstMonitor.Width + 5;
                panelProgress.Top = lstMonitor.Top;
                // Column 0 holds the source row number that each loader writes as item text, and a
                // width of 0 hides it.
                lstMonitor.Columns[0].Width = 0;

                // The mail server panel is centred only while it is visible. A 1000 px wide form
                // and a 400 px panel give Left = (1000 - 400) / 2 = 300.
                if (panelMailServer.Visible)
                {
                    panelMailServer.Left = (this.Width - panelMailServer.Width) / 2;
                    panelMailServer.Top = (this.Height - panelMailServer.Height) / 2;
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged; the user sees no message, and the statements
                // after the failing one are skipped.
                SystemErrorLogWrite("ResizeForm: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Re-lays out the form and, if the wizard window exists, keeps it near the form's
        /// top-right corner.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            ResizeForm();

            if (WizardCreated)
            {
                // These are screen coordinates. The wizard's right edge sits 5 px inside the
                // form's right edge: form Left 100, Width 1000 and wizard Width 300 give 1000 -
                // 300 + 100 - 5 = 795. Its top is 20 px below the form's top.
                frmwizards.Left = this.Width - frmwizards.Width + this.Left - 5;
                frmwizards.Top = this.Top + 20;
                this.Refresh();
            }
        }

        private void commonSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConnectionSettings();
        }
        /// <summary>
        /// Opens InternetSetting seeded with the current server list and the six delivery settings.
        /// Only on OK are the form's list and settings replaced, after which UpdateSettings runs
        /// and the filtering controls are switched by the server index CheckSendgridMailServer
        /// returns. Cancel changes nothing, and exceptions are shown and logged.
        /// </summary>
        private void ConnectionSettings()
        {
            try
            {
                InternetSetting s = new InternetSetting();

                // Each server's five fields are copied through the dialog's smtpserver object,
                // which is then added to the dialog's list.
                for (int i = 0; i < listsmtpserver.Count; i++)
                {
                    s.smtpserver.SmtpServer = listsmtpserver[i].SmtpServer;
                    s.smtpserver.SmtpPassword = listsmtpserver[i].SmtpPassword;
                    s.smtpserver.SmtpUserName = listsmtpserver[i].SmtpUserName;
                    s.smtpserver.SmtpPort = listsmtpserver[i].SmtpPort;
                    s.smtpserver.ChosenFlag = listsmtpserver[i].ChosenFlag;
                    s.listsmtpserver.Add(s.smtpserver);
                }

                s.DeliveryOption = DeliveryOption;
                s.RetryInterval = RetryInterval;
                s.DeliveryTimeout = DeliveryTimeout;
                s.AttemptsSend = AttemptsSend;
                s.TotalMessagePerhour = TotalMessagePerhour;
                s.UseDomainThrottle = UseDomainThrottle;

                if (s.ShowDialog() == DialogResult.OK)
                {
                    // The form's server list is rebuilt from the dialog's list rather than edited
                    // in place.
                    smtpserver = new SMTPServer();
                    listsmtpserver = new List<SMTPServer>();
                    for (int i = 0; i < s.listsmtpserver.Count; i++)
                    {
                        smtpserver.SmtpServer = s.listsmtpserver[i].SmtpServer;
                        smtpserver.SmtpPassword = s.listsmtpserver[i].SmtpPassword;
                        smtpserver.SmtpUserName = s.listsmtpserver[i].SmtpUserName;
                        smtpserver.SmtpPort = s.listsmtpserver[i].SmtpPort;
                        smtpserver.ChosenFlag = s.listsmtpserver[i].ChosenFlag;
                        listsmtpserver.Add(smtpserver);
                    }

                    // The six delivery settings that seeded the dialog are read back from it.
                    this.RetryInterval = s.RetryInterval;
                    this.DeliveryTimeout = s.DeliveryTimeout;
                    this.AttemptsSend = s.AttemptsSend;
                    this.TotalMessagePerhour = s.TotalMessagePerhour;
                    this.UseDomainThrottle = s.UseDomainThrottle;
                    this.DeliveryOption = s.DeliveryOption;

                    UpdateSettings();

                    string SendgridUserName = "";
                    string sendgridpassword = "";
                    // CheckSendgridMailServer fills the two strings by ref and returns an index
                    // into listsmtpserver; a negative value takes the else branch below.
                    int index = CheckSendgridMailServer(ref SendgridUserName, ref sendgridpassword);

                    // Filtering tools are enabled only when that server's host is exactly
                    // "smtp.sendgrid.net". The three warning labels show in every other case,
                    // including a negative index.
                    if (index >= 0)
                    {
                        lblFiltering_Warning.Visible = listsmtpserver[index].SmtpServer != "smtp.sendgrid.net";
                        lblGetConnection.Visible = listsmtpserver[index].SmtpServer != "smtp.sendgrid.net";
                        lblGotoSendgrid.Visible = listsmtpserver[index].SmtpServer != "smtp.sendgrid.net";
                        toolstripFiltering.Enabled = listsmtpserver[index].SmtpServer == "smtp.sendgrid.net";
                    }
                    else
                    {
                        lblFiltering_Warning.Visible = true;
                        lblGetConnection.Visible = true;
                        lblGotoSendgrid.Visible = true;
                        toolstripFiltering.Enabled = false;
                    }

                    // The log entry is written only after OK.
                    SystemLogWrite("Update connection settings");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Update Connection Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("ConnectionSettings: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fits the recipient panel to the message panel's frame, as ResizeForm does, then shows it
        /// alone.
        /// </summary>
        private void recipientsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            panelRecipient.Top = panelMessage.Top;
            panelRecipient.Left = panelMessage.Left;
            panelRecipient.Width = panelMessage.Width;
            panelRecipient.Height = panelMessage.Height;
            lstview_recipients.Width = panelRecipient.Width - lstview_recipients.Left - 10;
            lstview_recipients.Height = panelRecipient.Height - toolStripRecipient.Height - lblRecipients.Height - 55;
            toolStripRecipient_Filename.Width = statusStrip3.Width - 200;
            toolStripRecipient_EmailNo.Width = 200;
            lblRecipients.Left = 0;
            lblRecipients.Top = 0;
            lblRecipients.Width = panelRecipient.Width;

            panelRecipient.Visible = true;
            panelMessage.Visible = false;
            panelFiltering.Visible = false;
            panelSendMail.Visible = false;
        }

        /// <summary>
        /// Shows only the message editor panel; no layout is recomputed.
        /// </summary>
        private void editorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            panelMessage.Visible = true;
            panelFiltering.Visible = false;
            panelRecipient.Visible=false;
            panelSendMail.Visible = false;          
        }

        /// <summary>
        /// Starts sending. With no recipients, it sends the user to the Recipients Editor.
        /// Otherwise it classifies the subject and body and may ask for confirmation before
        /// DisplayEmailMonitor loads the monitor.
        /// </summary>
        private void sendMailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstview_recipients.Items.Count == 0)
            {
                MessageBox.Show("There is no emails in Recipients Editor. Please import a mailing list, or add some email addresses.",
                    "Send Mail Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Uses the same recipient layout as recipientsToolStripMenuItem_Click before the
                // panel is shown.
                panelRecipient.Top = panelMessage.Top;
                panelRecipient.Left = panelMessage.Left;
                panelRecipient.Width = panelMessage.Width;
                panelRecipient.Height = panelMessage.Height;
                lstview_recipients.Width = panelRecipient.Width - lstview_recipients.Left - 10;
                lstview_recipients.Height = panelRecipient.Height - toolStripRecipient.Height - lblRecipients.Height - 55;
                toolStripRecipient_Filename.Width = statusStrip3.Width - 200;
                toolStripRecipient_EmailNo.Width = 200;
                

                panelMessage.Visible = false;
                panelFiltering.Visible = false;
                panelSendMail.Visible = false;
                panelRecipient.Visible = true;
            }
            else
            {
                // indicator combines the subject state (blank, the default "message subject" or
                // anything else) with the body state (empty, the unedited placeholder or edited).
                // A blank subject gives 1, 2 or 0, the default subject gives 3, 4 or 5, and any
                // other subject gives 6 or 7. A custom subject with an edited body leaves -1,
                // which matches no case and goes straight to DisplayEmailMonitor.
                int indicator = -1;
                //whether message has changed or not
                string htmlcontent = HTMLEditor.Document.Body.OuterText;
                //messages: blank subject, blank message, subject not changed, message not changed
                if (txtSubject.Text.Trim() == "")
                {
                    // The placeholder test is an exact match on the body's outer text, trailing
                    // space included, so any change to that text falls through to the edited case.
                    if (String.IsNullOrEmpty(htmlcontent))
                        indicator = 1;                    
                    else if (HTMLEditor.Document.Body.OuterText == "Please enter your message here! ")
                        indicator = 2;
                    else
                        indicator = 0;                   
                }
                else if (txtSubject.Text.Trim().ToLower() == "message subject")
                {
                    // The subject test trims and lowercases first, so " Message Subject " also
                    // counts as unedited.
                    if (String.IsNullOrEmpty(htmlcontent))
                        indicator = 3;                    
                    else if (HTMLEditor.Document.Body.OuterText == "Please enter your message here! ")
                        indicator = 4;
                    else
                        indicator = 5;
                }
                else
                {
                    if (String.IsNullOrEmpty(htmlcontent))
                        indicator = 6;                    
                    else if (HTMLEditor.Document.Body.OuterText == "Please enter your message here! ")
                        indicator = 7;  
                }

                // Every case except 1 asks Yes/No. No returns to the message editor with focus on
                // the subject (cases 0 to 5) or the body (cases 6 and 7), and Yes breaks out to
                // load the monitor.
                switch (indicator)
                {
                    case 0:
                        if (MessageBox.Show("The message subject is blank, are you sure you want to continue?", "Sending Email Monitor",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        {
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            txtSubject.Focus();
                            return;
                        }
                        break;
                    // A blank subject with an empty body is the only state that blocks sending
                    // outright, with no option to continue.
                    case 1:
                        MessageBox.Show("The message subject and message are blank, please enter a subject", "Sending Email Monitor",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        panelMessage.Visible = true;
                        panelFiltering.Visible = false;
                        panelSendMail.Visible = false;
                        panelRecipient.Visible = false;
                        txtSubject.Focus();
                        return;
                    case 2:
                        if (MessageBox.Show("The message subject is blank and you have not edited the message, are you sure you want to continue?", "Sending Email Monitor",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            txtSubject.Focus();
                            return;
                        }
                        break;
                    case 3:
                        if (MessageBox.Show("The message is blank and you have not edited the message subject, are you sure you want to continue?", "Sending Email Monitor",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            txtSubject.Focus();
                            return;
                        }
                        break;
                    case 4:
                        if (MessageBox.Show("You have not edited the message subject and message, are you sure you want to continue?", "Sending Email Monitor",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            txtSubject.Focus();
                            return;
                        }
                        break;
                    case 5:
                        if (MessageBox.Show("You have not edited the message subject, are you sure you want to continue?", "Sending Email Monitor",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            txtSubject.Focus();
                            return;
                        }
                        break;
                    case 6:
                        if (MessageBox.Show("The message is blank, are you sure you want to continue?", "Sending Email Monitor",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            HTMLEditor.Focus();
                            return;
                        }
                        break;
                    case 7:
                        if (MessageBox.Show("You have not edited the message, are you sure you want to continue?", "Sending Email Monitor",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            HTMLEditor.Focus();
                            return;
                        }
                     break;
                }

                DisplayEmailMonitor();
            }
        }


        /// <summary>
        /// Shows the send panel and fills lstMonitor with one address per usable row of
        /// lstview_recipients. If the monitor already has items, answering No keeps them and just
        /// shows the send panel. Rows are scanned twice. The first pass counts rows with an address
        /// so the item array gets that size. The second builds the items, which are added in one
        /// batch.
        /// </summary>
        public void DisplayEmailMonitor()
        {
            try
            {
                int i, j;

                if (lstMonitor.Items.Count > 0)
                {
                    DialogResult dlgResult = MessageBox.Show("There is already emails in the Send Mail Monitor list. Do you still want to reload the emails from the Recipients Editor?",
                       "Send Mail Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dlgResult == DialogResult.No)
                    {
                        panelRecipient.Visible = false;
                        panelMessage.Visible = false;
                        panelFiltering.Visible = false;
                        panelSendMail.Visible = true;
                        return;
                    }
                }
             
                panelRecipient.Visible = false;
                panelMessage.Visible = false;
                panelFiltering.Visible = false;
                panelSendMail.Visible = true;
                // Lets the panel switch paint before the row scans run.
                Application.DoEvents();

                lblMessageSubject.Text = txtSubject.Text;
                linkLabel2.Text = txtSubject.Text;
                lblSendFrom.Text = SenderEmail;
                linkLabel1.Text = SenderName + " <" + SenderEmail + ">";
                // Attachment names are joined with a ';' after each, for example "a.pdf;b.png;",
                // and the label is hidden when there are none.
                string sp = "";
                for (int k=0; k<txtAttachment.Items.Count; k++)
                {
                    sp = sp + txtAttachment.Items[k].Text + ";";
                }
                lblMessageAttachment.Text = sp;
                lblMessageAttachment.Visible = sp != "";
                lstMonitor.Items.Clear();
                // monitorList records which list the monitor was loaded from.
                monitorList = lstview_recipients;
                if (lstview_recipients.Items.Count > 0)
                {
                    panelStartEnd.Enabled = true;
                    int n = 0;

                    //loop through the recipient list and nominate the visible email in it, and the number of the valid email
                    for (i = 0; i < lstview_recipients.Items.Count; i++)
                    {
                        j = -1;
                        if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[i].Text.Trim()))
                            j = 0;
                        else
                        {
                            for (int k = 1; k < lstview_recipients.Columns.Count; k++)
                            {
                                // A row may have fewer subitems than the list has columns. The
                                // index error for a missing cell is swallowed, so that cell simply
                                // counts as no address.
                                try
                                {
                                    if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[i].SubItems[k].Text.Trim()))
                                        j = k;
                                }
                                catch (Exception)
                                {
                                }

                            }
                        }
                        
                        // n counts the rows that will produce a monitor item and sizes the array
                        // below.
                        if (j != -1)
                            n++;
                    }
                    
                    //Allocate space for the valid email
                    ListViewItem[] items = new ListViewItem[n];
                    n = 0;

                    //loop through the recipient list again, allocate the valid email number
                    for (i = 0; i < lstview_recipients.Items.Count; i++)
                    {
                        // This pass repeats the first pass's test, so the same rows match.
                        j = -1;
                        if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[i].Text.Trim()))
                            j = 0;
                        else
                        {
                            for (int k = 1; k < lstview_recipients.Columns.Count; k++)
                            {
                                try
                                {
                                    if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[i].SubItems[k].Text.Trim()))
                                        j = k;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        if (j == -1)
                        {
                        }
                        else
                        {
                            // Item text is the 1-based source row, so skipped rows leave gaps. If
                            // only rows 1 and 3 hold addresses, the items read "1" and "3".
                            ListViewItem item = new ListViewItem((i+1).ToString());
                            
                            if (j == 0)
                            {
                                item.SubItems.Add(lstview_recipients.Items[i].Text.Trim());
                            }
                            else
                            {
                                try
                                {
                                    item.SubItems.Add(lstview_recipients.Items[i].SubItems[j].Text.Trim());
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
                            }
                            // Two empty subitems follow the address, and ImageIndex 1 sets the
                            // initial icon.
                            item.SubItems.Add("");
                            item.SubItems.Add("");
                            item.ImageIndex = 1;

                            items[n] = item;
                            n++;
                        }
                    }

                    // BeginUpdate and EndUpdate hold off repainting during the batch add.
                    lstMonitor.BeginUpdate();
                    lstMonitor.Items.AddRange(items);
                    lstMonitor.EndUpdate();
                }
                else
                {
                    // With an empty source, the start/end controls are disabled.
                    panelStartEnd.Enabled = false;
                }

                // The total shown is lstMonitor's item count, not the source's row count.
                label8.Text = "Total email addresses: " + lstMonitor.Items.Count.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Display Emails in Email Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("DisplayEmailMonitor: " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Works like DisplayEmailMonitor but loads from lstMaillingList and sets monitorList to
        /// it. Answering No to the reload prompt returns to the filtering panel instead of the send
        /// panel. Cell text is used untrimmed. Subitem reads have no inner try, so a row shorter
        /// than the column count throws to the outer catch and ends the load with the monitor
        /// already cleared.
        /// </summary>
        public void TransferToEmailMonitor()
        {
            try
            {
                int i, j;

                if (lstMonitor.Items.Count > 0)
                {
                    DialogResult dlgResult = MessageBox.Show("There is already emails in the Send Mail Monitor list. Do you still want to reload the emails from the Recipient Editor?",
                       "Send Mail Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dlgResult == DialogResult.No)
                    {
                        panelRecipient.Visible = false;
                        panelMessage.Visible = false;
                        panelFiltering.Visible = true;
                        panelSendMail.Visible = false;
                        return;
                    }
                }

               
                panelRecipient.Visible = false;
                panelMessage.Visible = false;
                panelFiltering.Visible = false;
                panelSendMail.Visible = true;
                Application.DoEvents();

                lblMessageSubject.Text = txtSubject.Text;
                linkLabel2.Text = txtSubject.Text;
                lblSendFrom.Text = SenderEmail;
                linkLabel1.Text = SenderName + " <" + SenderEmail + ">";
                string sp = "";
                for (int k = 0; k < txtAttachment.Items.Count; k++)
                {
                    sp = sp + txtAttachment.Items[k].Text + ";";
                }
                lblMessageAttachment.Text = sp;
                lblMessageAttachment.Visible = sp != "";
                lstMonitor.Items.Clear();
                monitorList = lstMaillingList;
                if (lstMaillingList.Items.Count > 0)
                {
                    panelStartEnd.Enabled = true;
                    int n = 0;
                    
                    //loop through the recipient list and nominate the visible email in it, and the number of the valid email
                    for (i = 0; i < lstMaillingList.Items.Count; i++)
                    {
                        j = -1;
                        // Chooses the address the same way as DisplayEmailMonitor: column 0 first,
                        // otherwise the last valid other column.
                        if (ValidEmail.IsValidEmailAddress(lstMaillingList.Items[i].Text))
                            j = 0;
                        else
                        {
                            for (int k = 1; k < lstMaillingList.Columns.Count; k++)
                            {
                                if (ValidEmail.IsValidEmailAddress(lstMaillingList.Items[i].SubItems[k].Text))
                                    j = k;
                            }
                        }
                        
                        if (j != -1)
                            n++;
                    }
                    
                    //Allocate space for the valid email
                    ListViewItem[] items = new ListViewItem[n];
                    n = 0;

                    //loop through the recipient list again, allocate the valid email number
                    for (i = 0; i < lstMaillingList.Items.Count; i++)
                    {
                        j = -1;
                        if (ValidEmail.IsValidEmailAddress(lstMaillingList.Items[i].Text))
                            j = 0;
                        else
                        {
                            for (int k = 1; k < lstMaillingList.Columns.Count; k++)
                            {
                                if (ValidEmail.IsValidEmailAddress(lstMaillingList.Items[i].SubItems[k].Text))
                                    j = k;
                            }
                        }

                        if (j == -1)
                        {
                        }
                        else
                        {
                            // Uses the 1-based source row number, as in DisplayEmailMonitor.
                            ListViewItem item = new ListViewItem((i + 1).ToString());

                            if (j == 0)
                                item.SubItems.Add(lstMaillingList.Items[i].Text);
                            else
                                item.SubItems.Add(lstMaillingList.Items[i].SubItems[j].Text);
                    
                            item.SubItems.Add("");
                            item.SubItems.Add("");
                            item.ImageIndex = 1;

                            items[n] = item;
                            n++;
                        }
                    }

                    lstMonitor.BeginUpdate();
                    lstMonitor.Items.AddRange(items);
                    lstMonitor.EndUpdate();
                }
                else
                {
                    panelStartEnd.Enabled = false;
                }

                label8.Text = "Total email addresses: " + lstMonitor.Items.Count.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Transfer Emails in Email Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("TransferToEmailMonitor: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads only the checked rows of lstview_recipients into the monitor, with no reload
        /// prompt and no Application.DoEvents. Items are added one at a time as they are found, so
        /// no counting pass is needed. Columns are scanned up to each row's own SubItems.Count, so
        /// short rows raise no index error. Only column 0's text is trimmed.
        /// </summary>
        private void DisplaySelectedEmailMonitor()
        {
            try
            {
                int k = 0;
                int j = -1;

                panelRecipient.Visible = false;
                panelMessage.Visible = false;
                panelFiltering.Visible = false;
                panelSendMail.Visible = true;

                lblMessageSubject.Text = txtSubject.Text;
                linkLabel2.Text = txtSubject.Text;
                lblSendFrom.Text = SenderEmail;
                linkLabel1.Text = SenderName + " <" + SenderEmail + ">";
                string sp = "";
                for (int i = 0; i < txtAttachment.Items.Count; i++)
                {
                    sp = sp + txtAttachment.Items[i].Text + ";";
                }
                lblMessageAttachment.Text = sp;
                lblMessageAttachment.Visible = sp != "";
                lstMonitor.Items.Clear();
                monitorList = lstview_recipients;
                // An empty recipient list disables the start/end controls, as in the other
                // loaders.
                if (lstview_recipients.Items.Count > 0)
                {
                    panelStartEnd.Enabled = true;
                    
                    { 
                        for (k = 0; k < lstview_recipients.Items.Count; k++)
                        {
                            // Unchecked rows are skipped, but numbering still uses the source row,
                            // k + 1.
                            if (lstview_recipients.Items[k].Checked)
                            {
                                j=-1;
                                if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[k].Text))
                                    j = 0;
                                else
                                {
                                    // The last matching subitem wins, as in the other loaders.
                                    for (int i = 1; i < lstview_recipients.Items[k].SubItems.Count; i++)
                                    {
                                        if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[k].SubItems[i].Text))
                                            j = i;
                                    }
                                }

                                if (j != -1)
                                {
                                    ListViewItem item = new ListViewItem((k+1).ToString());
                                    if (j == 0)
                                        item.SubItems.Add(lstview_recipients.Items[k].Text.Trim());
                                    else
                                        item.SubItems.Add(lstview_recipients.Items[k].SubItems[j].Text);

                                    item.SubItems.Add("");
                                    item.SubItems.Add("");
                                    item.ImageIndex = 1;
                                    lstMonitor.Items.Add(item);
                                }
                            }
                        }
                    }
                }
                else
                {
                    panelStartEnd.Enabled = false;
                }

                label8.Text = "Total email addresses: " + lstMonitor.Items.Count.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Display Selected Emails in Email Monitor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("DisplaySelectedEmailMonitor: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Replaces each "%_RANDOM_group_%" tag with a random word from the wordlist2d row whose
        /// index matches that group's name in wordlistgroup. Tags without "RANDOM" are left
        /// untouched.
        /// </summary>
        private string ConvertMergeRandomData(string content)
        {
            string textStr = content;

            try
            {
                // a is the start of a tag, and b is the first "_%" at least two characters after
                // it. With no "%_" in the text, a is -1 and the loop never runs.
                int a = textStr.IndexOf("%_");
                int b = textStr.IndexOf("_%", a + 2);
                string tagText = "";
                string groupName = "";
                int groupnum = 0;
                // The loop ends at the last tag start that has a closing "_%" after it. Any
                // exception is shown and logged, and the text is returned with only the
                // replacements made so far.
                while (a >= 0 && b >= 0)
                {
                    tagText = textStr.Substring(a + 2, b - (a + 2));
                    if (tagText.IndexOf("RANDOM") >= 0)
                    {
                        // A tag such as "%_RANDOM_Colors_%" gives tagText = "RANDOM_Colors", and
                        // Substring(7) drops the 7 characters of "RANDOM_", leaving the group name
                        // "Colors".
                        groupName = tagText.Substring(7, tagText.Length - 7);
                        // Group names are compared exactly, case included, and a tag naming an
                        // unknown group stays in the text.
                        for (int i = 0; i < wordlistgroup.Length; i++)
                        {
                            if (groupName == wordlistgroup[i])
                            {
                                groupnum = i;
                                int j = 0;
                                // j counts the non-null words in the group's row across maxitemno
                                // slots. Next(0, j) then returns 0 to j - 1: 3 words give an index
                                // in 0..2, so the pick ranges over the first j slots.
                                for (int k = 0; k < maxitemno; k++)
                                {
                                    if (wordlist2d[groupnum, k] != null)
                                        j++;
                                }

                                // A new Random seeded from the current ticks is created for each
                                // matching group.
                                Random r = new Random((int)DateTime.Now.Ticks);
                                int p = r.Next(0, j);
                                // Replace swaps every copy of this exact tag at once, so repeated
                                // uses of one group in the text all get the same word.
                                textStr = textStr.Replace("%_RANDOM_" + groupName + "_%", wordlist2d[groupnum, p]);
                            }
                        }
                     }
                    // The next search starts one character past the current tag start, in the text
                    // as already replaced.
                    a = textStr.IndexOf("%_", a + 1);
                    b = textStr.IndexOf("_%", a + 2);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Convert Merge Random Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("ConvertMergeRandomData: " + ex.StackTrace);
            }

            return textStr;
        }

        /// <summary>
        /// Reports whether any RANDOM tag names a group missing from wordlistgroup. A Found / Not
        /// Found line is added to messageStr for each RANDOM tag.
        /// </summary>
        private bool CheckMergeRandomData(string content, ref string messageStr)
        {
            // Walks the tags with the same a/b scan as ConvertMergeRandomData but only reports;
            // the text is not changed.
            string textStr = content;

            int a = textStr.IndexOf("%_");
            int b = textStr.IndexOf("_%", a + 2);
            string tagText = "";
            string groupName = "";
            bool groupFound = false;
            bool groupMissing = false;
            try
            {
                while (a >= 0 && b >= 0)
                {
                    tagText = textStr.Substring(a + 2, b - (a + 2));
                    if (tagText.IndexOf("RANDOM") >= 0)
                    {
                        // The group name is the tag text after its first 7 characters, as in
                        // ConvertMergeRandomData.
                        groupName = tagText.Substring(7, tagText.Length - 7);
                        groupFound = false;
                        for (int i = 0; i < wordlistgroup.Length; i++)
                        {
                            if (groupName == wordlistgroup[i])
                            {
                                groupFound = true;
                            }
                        }
                        if (groupFound == false)
                        {
                            // For example, "%_RANDOM_Colors_%" with no Colors group appends
                            // "RANDOM_Colors- Not Found" and a newline. A tag used twice gets two
                            // lines.
                            messageStr += (tagText + "- Not Found" + System.Environment.NewLine);
                            // groupMissing stays true once any tag fails, so the result is true if at
                            // least one group was not found.
                            groupMissing = true;
                        }
                        else
                            messageStr += (tagText + "- Found" + System.Environment.NewLine);
                    }
                    a = textStr.IndexOf("%_", a + 1);
                    b = textStr.IndexOf("_%", a + 2);
                }
            }
            catch (Exception ex)
            {
                // After an exception, the result and messageStr still reflect the tags checked
                // before it.
                MessageBox.Show(ex.Message, "Check Merge Random Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("CheckMergeRandomData: " + ex.StackTrace);
            }

            // false is also returned when the text holds no RANDOM tags at all.
            return groupMissing;
        }
    }
}
