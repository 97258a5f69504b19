/*
 * Menu and toolbar handlers for the main mailer window, working on one shared editor document
 * (htmldoc, the DOM of HTMLEditor) and on the form's sender, SMTP-server, recipient and word-list
 * fields. The insert handlers paste a %_..._% placeholder token at the caret; send-test handlers
 * collect subject, body, attachments and the first server from CheckMailServer into a
 * frmTestMessage dialog; the save, open and new handlers manage the message file named by
 * CurrentOpenProject. Other handlers swap which of the four main panels is visible, copy settings
 * into dialogs and back, or read rows and headers out of lstview_recipients. Most handlers catch
 * every exception, show its message and log its stack trace, so failures never leave the handler.
 */
namespace AutoMailer
{
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Net.Mail;
    using System.Text.RegularExpressions;
    using System.Drawing;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using mshtml;
    using MailAddress = System.Net.Mail.MailAddress;
    using Attachment = System.Net.Mail.Attachment;

    public partial class frmMain : System.Windows.Forms.Form
    {
        private void horizontalRuleToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Inserts an hr element at the selection through the browser's editing command, then
            // refreshes the wizard state.
            HTMLEditor.Document.ExecCommand("InsertHorizontalRule", false, null);
            UpdateWizard(0, true);
        }
        private void backgroundColorsToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Only an OK result changes the page; ColorTranslator.ToHtml turns the picked colour
            // into HTML form, for example pure red gives "#FF0000" and a named colour gives its
            // name.
            if (colorDialog1.ShowDialog() == DialogResult.OK) {
                htmldoc.bgColor = System.Drawing.ColorTranslator.ToHtml(colorDialog1.Color);
            }
        }
        private void clearBackgroundToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // An empty bgColor removes the page colour set by the handler above.
            htmldoc.bgColor = "";
        }
        private void actualTimeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_CURRENTTIMELONG_%";
            // A caret or text selection is required; with a control selection, such as a selected
            // image, the cast gives null and nothing is inserted.
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            // The token replaces any selected text; collapse(false) then moves the range to its
            // end and select() makes that the caret, so a second insertion lands after the first.
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void emailPropertiesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Sender values are copied into the dialog and copied back only on OK, so Cancel
            // leaves the form's fields untouched.
            try {
                frmEmailProperties frm = new frmEmailProperties();
                frm.SenderEmail = this.SenderEmail;
                frm.SenderName = this.SenderName;
                frm.SenderCompany = this.SenderCompany;
                if (frm.ShowDialog() == DialogResult.OK) {
                    this.SenderEmail = frm.SenderEmail;
                    this.SenderName = frm.SenderName;
                    this.SenderCompany = frm.SenderCompany;
                    // UpdateSettings runs before the labels are refreshed, so the stored settings
                    // and the display change together; the link label shows the pair as "Name
                    // <address>".
                    this.UpdateSettings();
                    this.lblSendFrom.Text = this.SenderEmail;
                    linkLabel1.Text = this.SenderName + " <" + this.SenderEmail + ">";
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Send Email Using SMTP", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("emailPropertiesToolStripMenuItem_Click: " + ex.StackTrace);
            }
        }
        private void senderNameToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Inserts the same token as senderNameToolStripMenuItem1_Click; both menu entries
            // share the caret logic described above.
            string str = "%_SENDERNAME_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void senderEmailToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_SENDEREMAIL_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void senderCompanyToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_SENDERCOM_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void currentDateShortToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Same token as currentDateToolStripMenuItem_Click, reached from a different menu.
            string str = "%_CURRENTDATESHORT_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void currentTimeShortToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_CURRENTTIMESHORT_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        //Display Test Message Form
        private void sendTestMessageToolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
        {
            try {
                // Built up below as every attachment path followed by ";".
                string attachs = "";
                //Need to check is there any preferred mail server set
                int[] servno = CheckMailServer();
                // CheckMailServer yields indexes into listsmtpserver; an empty result means no
                // server is usable and no dialog opens. Only the first index is used.
                if (servno.Length == 0) {
                    MessageBox.Show("There is no SMTP server is selected. Please choose one from the Connection", "Send Message");
                    return;
                }
                //Display Test Message Form
                frmTestMessage frm = new frmTestMessage();
                frm.subject = txtSubject.Text;
                frm.SenderEmail = this.SenderEmail;
                frm.SenderName = this.SenderName;
                // Unlike toolbarTest_Click, this path needs a server whatever DeliveryOption holds
                // and does not pass the sender company or word lists.
                frm.smtpserver = listsmtpserver[servno[0]].SmtpServer;
                frm.smtpusername = listsmtpserver[servno[0]].SmtpUserName;
                frm.smtppassword = listsmtpserver[servno[0]].SmtpPassword;
                frm.smtpport = listsmtpserver[servno[0]].SmtpPort;
                frm.UserAuth = checkBoxUseAuth.Checked;
                frm.deliveryOption = DeliveryOption;
                frm.DeliveryTimeout = DeliveryTimeout;
                // Index 0 of cmbHTML is the HTML format; any other index sends the body's plain
                // text.
                frm.HTMLFlag = cmbHTML.SelectedIndex == 0;
                string outputmessage = null;
                if (cmbHTML.SelectedIndex == 0) {
                    outputmessage = HTMLEditor.Document.Body.OuterHtml;
                }
                else {
                    outputmessage = HTMLEditor.Document.Body.OuterText;
                }
                // The converted text, not the raw editor body, is what the dialog receives.
                outputmessage = ConvertMergeRandomData(outputmessage);
                frm.outmessage = outputmessage;
                for (int i = 0; i <= (lstAttachment.Items.Count - 1); i++) {
                    // Two items "a.pdf" and "b.doc" give "a.pdf;b.doc;", trailing separator
                    // included.
                    attachs += lstAttachment.Items[i].ToString() + ";";
                }
                frm.attachment = attachs;
                frm.ShowDialog();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Send Test Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("sendTestMessageToolStripMenuItem1_Click: " + ex.StackTrace);
            }
        }
        //find user name in recipient's list based on email address.
        private string FindUserName(int usercol, string useremail)
        {
            int emailcol = 0;
            string username = "";
            try {
                // Column 0 is the item's Text; columns from 1 up are SubItems, hence the split
                // between the two checks.
                if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[0].Text))
                    emailcol = 0;
                for (int i = 1; i <= lstview_recipients.Columns.Count - 1; i++) {
                    if (ValidEmail.IsValidEmailAddress(lstview_recipients.Items[0].SubItems[i].Text))
                        emailcol = i;
                }
                String email = "";
                for (int j = 0; j <= lstview_recipients.Items.Count - 1; j++) {
                    if (emailcol == 0)
                        email = lstview_recipients.Items[j].Text;
                    else
                        email = lstview_recipients.Items[j].SubItems[emailcol].Text;
                    if (email == useremail) {
                        if (usercol == 0)
                            username = lstview_recipients.Items[j].Text;
                        else
                            username = lstview_recipients.Items[j].SubItems[usercol].Text;
                        // Stops at the first match, so duplicate addresses return the earliest
                        // row's name.
                        break;
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Find User Name", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("FindUserName: " + ex.StackTrace);
            }
            return username;
        }
        private void sendSelectedToolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
        {
            // Sending the selected recipients is left to DisplaySelectedEmailMonitor.
            DisplaySelectedEmailMonitor();
        }
        private void toolbarSendemail_Click(System.Object sender, System.EventArgs e)
        {
            // Toolbar Send reuses the menu handler with the same sender and arguments.
            sendMailToolStripMenuItem_Click(sender, e);
        }
        private void toolbarSave_Click(System.Object sender, System.EventArgs e)
        {
            try {
                // An empty CurrentOpenProject means the message was never saved or opened; a path
                // whose file no longer exists is treated the same way and prompts for a name.
                if (CurrentOpenProject != "") {
                    if (File.Exists(CurrentOpenProject)) {
                        SaveMessage(CurrentOpenProject);
                    }
                    else {
                        SaveMessageDialog savedlg = new SaveMessageDialog();
                        // DialogType 1 sets the dialog up for saving; toolbarOpen_Click uses 2.
                        savedlg.DialogType = 1;
                        if (savedlg.ShowDialog() == DialogResult.OK) {
                            // A blank or whitespace-only name saves nothing and leaves
                            // CurrentOpenProject as it was.
                            if (savedlg.FileName.Trim() != "") {
                                string projectpath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                                string savingfile = projectpath + "\\\\Messages\\\\" + savedlg.FileName + ".tmm";
                                SaveMessage(savingfile);
                                // Recording the path makes the next Save overwrite this file
                                // without asking.
                                CurrentOpenProject = savingfile;
                            }
                        }
                    }
                }
                else {
                    SaveMessageDialog savedlg = new SaveMessageDialog();
                    savedlg.DialogType = 1;
                    if (savedlg.ShowDialog() == DialogResult.OK) {
                        if (savedlg.FileName.Trim() != "") {
                            string projectpath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                            string savingfile = projectpath + "\\\\Messages\\\\" + savedlg.FileName + ".tmm";
                            SaveMessage(savingfile);
                            CurrentOpenProject = savingfile;
                        }
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Save Email Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("toolbarSave_Click: " + ex.StackTrace);
            }
        }
        private void toolbarOpen_Click(System.Object sender, System.EventArgs e)
        {
            try {
                SaveMessageDialog openMsgdlg = new SaveMessageDialog();
                // DialogType 2 sets the shared dialog up for opening.
                openMsgdlg.DialogType = 2;
                if (openMsgdlg.ShowDialog() == DialogResult.OK) {
                    string projectpath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                    string openfile = projectpath + "\\\\Messages\\\\" + openMsgdlg.FileName;
                    // The dialog's Delete removes the message, as the editor's Open does.
                    if (openMsgdlg.deleteflag)
                    {
                        DeleteSavedMessage(openMsgdlg.FileName);
                        return;
                    }
                    OpenMessage(openfile);
                    // Remembering the opened path lets toolbarSave_Click write back to the same
                    // file.
                    CurrentOpenProject = openfile;
                    UpdateWizard(0, true);
                    //Show To Message Form
                    this.panelMessage.Visible = true;
                    this.panelFiltering.Visible = false;
                    this.panelRecipient.Visible = false;
                    this.panelSendMail.Visible = false;
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Open Email Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("toolbarOpen_Click: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Resets the form to a blank plain-text message with no attachments and no file path, so
        /// the next save asks for a name.
        /// </summary>
        private void toolbarNew_Click(System.Object sender, System.EventArgs e)
        {
            try {
                this.txtSubject.Text = "Message Subject";
                this.txtAttachment.Items.Clear();
                this.lstAttachment.Items.Clear();
                CurrentOpenProject = "";
                // Index 1 is the non-HTML format, the opposite of the HTML checks elsewhere.
                cmbHTML.SelectedIndex = 1;
                // The document is cleared first and then given a minimal skeleton with an empty
                // body.
                HTMLEditor.DocumentText = "";
                HTMLEditor.DocumentText = "<html><body></body></html>";
                // This lets the pending load finish before the new document is fetched.
                Application.DoEvents();
                htmldoc = HTMLEditor.Document.DomDocument as IHTMLDocument2;
                // designMode "On" makes the fresh document editable; htmldoc must be refetched
                // because the old DOM belongs to the replaced page.
                htmldoc.designMode = "On";
                toolFontSize.SelectedIndex = 2;
                string defstring = "Please enter your message here!" + "\n" + "";
                // No null check here: the freshly loaded document is expected to give a text range
                // at its caret.
                IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
                rang.pasteHTML("");
                rang.pasteHTML(defstring);
                rang.collapse(false);
                rang.select();
                // Unlike the other editor handlers, the wizard is updated with false here.
                UpdateWizard(0, false);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Create New Email Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("toolbarNew_Click: " + ex.StackTrace);
            }
        }
        private void emailAddressToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string str = "%_EMAILADD_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        /// <summary>
        /// Returns the trimmed header texts of the first column columns of list, or of
        /// lstview_recipients when list is null. The array is sized by the argument, so if column
        /// exceeds the header count the exception is reported and the remaining entries stay null.
        /// </summary>
        private string[] GetColumnFromList(int column, ListView list = null)
        {
            string[] str = new string[column];
            try {
                for (int i = 0; i <= column - 1; i++) {
                    str[i] = (list ?? lstview_recipients).Columns[i].Text.Trim();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Get Column From List", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("GetColumnFromList: " + ex.StackTrace);
            }
            return str;
        }
        /// <summary>
        /// Returns a preview grid of at most the first ten recipient rows, one row per item and
        /// column cells per row; 25 items with column 3 give a 10 by 3 array. Column 0 holds the
        /// item Text, later columns the SubItems.
        /// </summary>
        private string[,] GetDataFromList(int column)
        {
            string[,] strdata = new string[0, 0];
            int intrecord = 0;
            try {
                if (lstview_recipients.Items.Count > 10) {
                    intrecord = 10;
                }
                else {
                    intrecord = lstview_recipients.Items.Count;
                }
                strdata = new string[intrecord, column];
                for (int i = 0; i <= intrecord - 1; i++) {
                    if (lstview_recipients.Items[i] != null) {
                        strdata[i, 0] = lstview_recipients.Items[i].Text;
                    }
                    int j = 1;
                    while (j < column) {
                        // A row with fewer sub-items than column fails only for that cell: the
                        // error is shown and logged, the cell stays null and the loop continues.
                        try {
                            strdata[i, j] = lstview_recipients.Items[i].SubItems[j].Text;
                        }
                        catch (Exception ex) {
                            MessageBox.Show(ex.Message, "Merge Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            SystemErrorLogWrite("GetDataFromList: " + ex.StackTrace);
                        }
                        j += 1;
                    }
                }
                // On an outer failure the grid built so far, or the initial empty one, is returned
                // instead.
                return strdata;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Merge Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("GetDataFromList: " + ex.StackTrace);
                return strdata;
            }
        }
        private void toolbarTest_Click(System.Object sender, System.EventArgs e)
        {
            string attachs = "";
            //Check Is There any preferred mail server
            int[] servno = null;
            // With DeliveryOption not 1, servno stays empty and no server settings are copied to
            // the dialog.
            try {
                servno = new int[0];
                if (DeliveryOption == 1) {
                    servno = CheckMailServer();
                    if (servno.Length == 0) {
                        MessageBox.Show("There is no SMTP server selected. Please click on the Connection icon on the toolbar and select one SMTP Server", "Send Test Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // With no usable server the connection settings are opened so one can be
                        // chosen, and the test is abandoned.
                        ConnectionSettings();
                        return;
                    }
                }
                //Display Test Message Form
                frmTestMessage frm = new frmTestMessage();
                frm.subject = txtSubject.Text;
                frm.SenderEmail = this.SenderEmail;
                frm.SenderName = this.SenderName;
                frm.SenderCompany = this.SenderCompany;
                if (DeliveryOption == 1) {
                    frm.smtpserver = listsmtpserver[servno[0]].SmtpServer;
                    frm.smtpusername = listsmtpserver[servno[0]].SmtpUserName;
                    frm.smtppassword = listsmtpserver[servno[0]].SmtpPassword;
                    frm.smtpport = listsmtpserver[servno[0]].SmtpPort;
                }
                frm.UserAuth = checkBoxUseAuth.Checked;
                frm.HTMLFlag = cmbHTML.SelectedIndex == 0;
                // The random word lists go to the dialog along with their sizes, maxitemno and
                // totalgroup, as later used by UpdateWordList.
                frm.wordlistgroup = wordlistgroup;
                frm.wordlist2d = wordlist2d;
                frm.maxitemno = maxitemno;
                frm.totalgroup = totalgroup;
                frm.deliveryOption = DeliveryOption;
                frm.DeliveryTimeout = DeliveryTimeout;
                string outputmessage = null;
                if (cmbHTML.SelectedIndex == 0) {
                    outputmessage = HTMLEditor.Document.Body.OuterHtml;
                }
                else {
                    outputmessage = HTMLEditor.Document.Body.OuterText;
                }
                outputmessage = ConvertMergeRandomData(outputmessage);
                frm.outmessage = outputmessage;
                for (int i = 0; i <= (lstAttachment.Items.Count - 1); i++) {
                    attachs += lstAttachment.Items[i].ToString() + ";";
                }
                frm.attachment = attachs;
                frm.ShowDialog();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Send Test Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("toolbarTest_Click: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Shows only the message editor panel.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.panelMessage.Visible = true;
            this.panelFiltering.Visible = false;
            this.panelRecipient.Visible = false;
            this.panelSendMail.Visible = false;
        }
        /// <summary>
        /// Lays the recipient panel exactly over the message panel, sizes the list to it (10 pixels
        /// right margin, height less the toolbar, label and a 55-pixel allowance) and gives the
        /// file-name status field all but 200 pixels of the status strip.
        /// </summary>
        private void toolbarrecipient_Click(object sender, EventArgs e)
        {
            panelRecipient.Top = panelMessage.Top;
            panelRecipient.Left = panelMessage.Left;
            panelRecipient.Width = panelMessage.Width;
            panelRecipient.Height = panelMessage.Height;
            lstview_recipients.Width = (panelRecipient.Width) - lstview_recipients.Left - 10;
            lstview_recipients.Height = (panelRecipient.Height) - toolStripRecipient.Height - lblRecipients.Height - 55;
            toolStripRecipient_Filename.Width = statusStrip3.Width - 200;
            toolStripRecipient_EmailNo.Width = 200;
            this.panelMessage.Visible = false;
            this.panelFiltering.Visible = false;
            this.panelSendMail.Visible = false;
            this.panelRecipient.Visible = true;
            // This entry also hides the search panel; the menu variant below does not.
            this.panelSearch.Visible = false;
        }
        /// <summary>
        /// Same layout as toolbarrecipient_Click, reached from the menu.
        /// </summary>
        private void recipeintsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.panelRecipient.Top = panelMessage.Top;
            this.panelRecipient.Left = panelMessage.Left;
            this.panelRecipient.Width = panelMessage.Width;
            this.panelRecipient.Height = panelMessage.Height;
            lstview_recipients.Width = (panelRecipient.Width) - lstview_recipients.Left - 10;
            lstview_recipients.Height = (panelRecipient.Height) - toolStripRecipient.Height - lblRecipients.Height - 55;
            toolStripRecipient_Filename.Width = statusStrip3.Width - 200;
            toolStripRecipient_EmailNo.Width = 200;
            this.panelRecipient.Visible = true;
            this.panelMessage.Visible = false;
            this.panelFiltering.Visible = false;
            this.panelSendMail.Visible = false;
        }
        private void toolbarFiltering_Click_1(object sender, EventArgs e)
        {
            try {
                listBox2.Visible = false;
                listBox3.Visible = false;
                listBox4.Visible = false;
                listBox5.Visible = false;
                listBox6.Visible = false;
                this.panelFiltering.Visible = true;
                this.panelMessage.Visible = false;
                this.panelRecipient.Visible = false;
                this.panelSendMail.Visible = false;
                string servername = "";
                string serverpass = "";
                // A non-negative result is an index into listsmtpserver; a negative one means no
                // server and shows the warnings.
                int checkserver = CheckSendgridMailServer(ref servername, ref serverpass);
                if (checkserver >= 0) {
                    // The warning and link labels show, and the filtering toolbar is disabled,
                    // unless the selected server is smtp.sendgrid.net.
                    lblFiltering_Warning.Visible = listsmtpserver[checkserver].SmtpServer != "smtp.sendgrid.net";
                    lblGetConnection.Visible = listsmtpserver[checkserver].SmtpServer != "smtp.sendgrid.net";
                    lblGotoSendgrid.Visible = listsmtpserver[checkserver].SmtpServer != "smtp.sendgrid.net";
                    toolstripFiltering.Enabled = listsmtpserver[checkserver].SmtpServer == "smtp.sendgrid.net";
                }
                else {
                    lblFiltering_Warning.Visible = true;
                    lblGetConnection.Visible = true;
                    lblGotoSendgrid.Visible = true;
                    toolstripFiltering.Enabled = false;
                }
            }
            catch (Exception ex) {
                // Only logged; no message box is shown for this handler.
                SystemErrorLogWrite("toolbarFiltering_Click_1: " + ex.StackTrace);
            }
        }
        private void toolbarBadEmails_Click(object sender, EventArgs e)
        {
            //Display Setting/Filter Form
            try {
                frmSetting_Filter frm = new frmSetting_Filter();
                frm.blockedFName = this.blockedFName;
                frm.bouncesFName = this.bouncesFName;
                frm.invalidFName = this.invalidFName;
                frm.spamFName = this.spamFName;
                frm.unsubscribeFName = this.unsubscribeFName;
                frm.stepbystepcriteria = this.stepbystepCriteria;
                frm.showfiltercriteria = this.displayCriteria;
                // Called before MailServer, MailServerUserName and MailServerPassword are copied
                // into the dialog.
                FillMailServers();
                frm.mailserver = MailServer;
                frm.mailserverUserName = MailServerUserName;
                frm.mailserverPassword = MailServerPassword;
                if (frm.ShowDialog() == DialogResult.OK) {
                    // Only the five filter file names come back on OK; the criteria flags and
                    // server values are passed in but not read back.
                    blockedFName = frm.blockedFName;
                    bouncesFName = frm.bouncesFName;
                    invalidFName = frm.invalidFName;
                    spamFName = frm.spamFName;
                    unsubscribeFName = frm.unsubscribeFName;
                    UpdateSettings();
                    SystemLogWrite("");
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Filter Files", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("toolbarBadEmails_Click: " + ex.StackTrace);
            }
        }
        private void toolbarEmail_Click(object sender, EventArgs e)
        {
            try {
                frmEmailProperties frm = new frmEmailProperties();
                frm.SenderEmail = SenderEmail;
                frm.SenderName = SenderName;
                frm.SenderCompany = SenderCompany;
                // Same flow as emailPropertiesToolStripMenuItem_Click, with an entry in the system
                // log added on OK.
                if (frm.ShowDialog() == DialogResult.OK) {
                    SenderEmail = frm.SenderEmail;
                    SenderName = frm.SenderName;
                    SenderCompany = frm.SenderCompany;
                    UpdateSettings();
                    lblSendFrom.Text = SenderEmail;
                    linkLabel1.Text = SenderName + " <" + SenderEmail + ">";
                    SystemLogWrite("Update email properties");
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Update Email Properties", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("toolbarEmail_Click: " + ex.StackTrace);
            }
        }
        private void currentDateLongToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_CURRENTDATELONG_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void currentTimeLongToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_CURRENTTIMELONG_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void currentDateToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_CURRENTDATESHORT_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void currentTimeShortToolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
        {
            string str = "%_CURRENTTIMESHORT_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void senderNameToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string str = "%_SENDERNAME_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void senderEmailToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string str = "%_SENDEREMAIL_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        private void senderCompanyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string str = "%_SENDERCOM_%";
            IHTMLTxtRange rang = htmldoc.selection.createRange() as IHTMLTxtRange;
            if (rang == null) return;
            rang.pasteHTML(str);
            rang.collapse(false);
            rang.select();
        }
        /// <summary>
        /// Writes every group to settings\randomlist.db as a "GroupN:name" line, N counting from 1,
        /// followed by that group's words one per line. For example, with totalgroup 1, group name
        /// "Colors" and words "red", null, " " it writes "Group1:Colors" then "red"; null and
        /// whitespace-only entries are skipped. The file is rewritten from scratch on each call.
        /// </summary>
        private void UpdateWordList()
        {
            try {
                string exepath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                DirectoryInfo myDir = new DirectoryInfo(exepath + "\\\\settings\\\\");
                // The StreamWriter constructor creates or truncates the file before the existence
                // check.
                StreamWriter sw = new StreamWriter(myDir + "randomlist.db");
                if ((File.Exists(myDir + "randomlist.db"))) {
                    for (int j = 0; j < totalgroup; j++) {
                        sw.WriteLine("Group" + (j + 1).ToString() + ":" + wordlistgroup[j]);
                        // Scans up to maxitemno slots of the group's row in wordlist2d.
                        for (int i = 0; i < maxitemno; i++) {
                            if (wordlist2d[j, i] != null) {
                                if (wordlist2d[j, i].Trim() != "")
                                    sw.WriteLine(wordlist2d[j, i]);
                            }
                        }
                    }
                }
                sw.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Update Word List", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                SystemErrorLogWrite("UpdateWordList: " + ex.StackTrace);
            }
        }
    }
}
