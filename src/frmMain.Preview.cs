/*
 * Handles the composer's menu and toolbar actions. These save and delete stored messages under the
 * executable's Messages folder, load HTML templates, insert column placeholders and unsubscribe
 * links into the message, and switch the editing area between the visual HTML editor, a
 * source-code editor and a rendered preview. The visual editor's DOM, htmldoc, holds the message
 * body. The source view copies its outer HTML into textEditorControl1, and the visual view copies
 * the trimmed source text back, so switching views keeps both in step. Two previews merge
 * recipient data into that body: one pages through lstMonitor rows using MessagePosition, the
 * other through lstview_recipients rows using BrowserPosition, and each enables its
 * First/Prev/Next/Last buttons to match the position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Mail;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using ICSharpCode.TextEditor;
using mshtml;
using System.Security;
using System.Security.Principal;

namespace AutoMailer
{	
	public partial class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Asks for a name, defaulting to the current subject, and saves the message under the
        /// Messages folder next to the executable with a .tmm extension. The saved path then
        /// becomes the open project.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            try
            {
                SaveMessageDialog dlg = new SaveMessageDialog();
                dlg.FileName = txtSubject.Text;
                // Dialog type 1 selects the save layout of the shared SaveMessageDialog; other
                // handlers reuse the same dialog with types 9 and 10.
                dlg.DialogType = 1;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // A blank or all-space name is ignored, so no file called ".tmm" is written
                    // and CurrentOpenProject keeps its old value.
                    if (dlg.FileName.Trim() != "")
                    {
                        string currpath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                        
                        string savepath = currpath + "\\\\" + "Messages\\\\" + dlg.FileName + ".tmm";
                        SaveMessage(savepath);
                        // This is set only after SaveMessage returns, so if saving throws, the
                        // catch below runs and the previous project path is kept.
                        CurrentOpenProject = savepath;
                    }
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("saveAsToolStripMenuItem_Click: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Marks the message as changed when a key press finds the editor's HTML differs from the
        /// last snapshot. The snapshot is then refreshed, so repeated keys without edits leave the
        /// flag alone.
        /// </summary>
        private void HTMLEditor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (lastSaved != HTMLEditor.DocumentText )
            {
                HTMLEditorChanged = true;
                lastSaved = HTMLEditor.DocumentText;
            }
        }

        /// <summary>
        /// Rewrites relative image references in a template so they point into the template's own
        /// folder, because the HTML is injected into the editor and not loaded from that folder.
        /// </summary>
        private string ConvertTemplateImages(string foldername, string originalText)
        {
            string newText="";


            try
            {
                // Every occurrence of "images/" is prefixed. For example, with foldername
                // "C:\App\Templates\Blue\", the value src="images/top.png" becomes
                // src="C:\App\Templates\Blue\images/top.png".
                newText = originalText.Replace("images/",foldername + "images/");

               
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("ConvertTemplateImages: " + ex.StackTrace);
            }
            // Returns the empty string if the replacement threw, such as when originalText is
            // null, so the caller then injects an empty body.
            return newText;
        }
        /// <summary>
        /// Loads a chosen HTML template into the visual editor, but only for a registered license.
        /// </summary>
        private void toolExport_Click(object sender, EventArgs e)
        {
            // An unregistered copy shows the upgrade prompt. Pressing OK opens the purchase page
            // in the default browser, and either choice returns without loading a template.
            if (!RegisteredLicense)
            {
                if (MessageBox.Show("Email templates are not available, because this is a free version. Upgrade now to lift this restriction.", "Templates", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    Process.Start("https://www.vendor-store.example/buy-now.php");
                }
                return;
            }
            try
            {
                frmTemplates dlg = new frmTemplates();
                   
                    if (dlg.ShowDialog() == DialogResult.OK) 
                    {

                        string currpath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

                        // Templates are laid out as Templates\<name>\<name>.html beneath the
                        // executable's folder. The name the dialog returns is used both as the
                        // folder and as the file name.
                        DirectoryInfo myfolder = new DirectoryInfo(currpath + "\\\\" + "Templates\\\\" + dlg.selectedHTML + "\\");
                        string fullname = myfolder + dlg.selectedHTML + ".html";
                        StreamReader htmlfile = new StreamReader(fullname);
                        string originaltext = htmlfile.ReadToEnd();
                        // Image paths are rebased onto the template folder before the HTML goes
                        // into the editor, so pictures still resolve once the text lives in
                        // htmldoc.
                        string body_text = ConvertTemplateImages(currpath + "\\" + "Templates\\" + dlg.selectedHTML + "\\", originaltext);
                        
                        htmlfile.Close();                        
                        Application.DoEvents();
                      
                        // Replacing innerHTML swaps the whole current message body for the
                        // template. Nothing in the previous body is kept.
                        htmldoc.body.innerHTML = body_text;
                   
                        Application.DoEvents();                    
                        statusStrip2.Visible = true;
                        // After loading, the wizard step display is refreshed and the HTML
                        // selector is reset to its first entry, and focus returns to the editor
                        // for further typing.
                        UpdateWizard(0, true);
                        cmbHTML.SelectedIndex = 0;

                     
                        HTMLEditor.Focus();                        
                    }
                
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("toolExport_Click: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Lets the user pick a recipient column and inserts its merge placeholder, either into the
        /// subject at the caret or into the HTML body at the current selection.
        /// </summary>
        private void ColumnsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            string[,] recipientvalues;
            string[] columnvalue;

            try
            {
                frmUserName dlg = new frmUserName();
                dlg.column = lstview_recipients.Columns.Count;

               

                // Needs at least one column and at least one recipient row. Otherwise the user is
                // told the recipients editor is empty and no dialog opens.
                if (dlg.column >= 1 && lstview_recipients.Items.Count>0)
                {

                    recipientvalues = GetDataFromList(lstview_recipients.Columns.Count);
                    columnvalue = GetColumnFromList(lstview_recipients.Columns.Count);


                    dlg.columnTitle = columnvalue;

                    // The dialog gets a fresh array with the same dimensions as the recipient
                    // grid, filled cell by cell. GetUpperBound returns the last index, so adding 1
                    // gives the length in each dimension.
                    dlg.columnText = new String[recipientvalues.GetUpperBound(0) + 1, recipientvalues.GetUpperBound(1) + 1];
            
                    for(int i=0;i<=recipientvalues.GetUpperBound(0);i++)
                    {
                        for(int j=0;j<=recipientvalues.GetUpperBound(1);j++)
                        {
                            dlg.columnText[i,j]=recipientvalues[i,j];

                        }
                    }

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Placeholders take the form %_COL_<column>_%. A column named Email, for
                        // example, yields %_COL_Email_%, which the merge routines later replace
                        // with each recipient's value.
                        String strtext = "%_COL_" + dlg.selectedColName + "_%";




                        // The target is chosen by which control had focus when the menu was used.
                        // A focused subject box receives plain text, and anything else is treated
                        // as the HTML editor.
                        if (this.ActiveControl.Name == "txtSubject")
                        {
                            int pos = txtSubject.SelectionStart;


                            // The text is inserted at the caret, and the caret is then moved past
                            // it. With the caret at 4 and a 13-character placeholder, the caret
                            // ends at 17, ready for more typing.
                            txtSubject.Text = txtSubject.Text.Insert(pos, strtext);

                            txtSubject.SelectionStart = pos + strtext.Length;
                        }
                        else
                        {
                            // In the HTML editor the placeholder replaces the current selection.
                            // Collapsing the range to its end and selecting it leaves the caret
                            // after the inserted text.
                            IHTMLTxtRange range = htmldoc.selection.createRange() as IHTMLTxtRange;
                            range.pasteHTML(strtext);
                            range.collapse(false);
                            range.select();
                        }

                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Recipients Editor is empty, please input a mailing list first", "Choose Columns", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("ColumnsToolStripMenuItem_Click_1: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Toggles the send preview, which overlays lstMonitor with a browser showing the merged
        /// message for the first listed row. The button text doubles as the state, "Preview" when
        /// closed and "Close Preview" when open.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (btnPreview.Text == "Preview")
            {
                // With no rows in the monitor list, nothing changes and the button keeps saying
                // "Preview".
                if (lstMonitor.Items.Count > 0)
                {
                    MessagePosition = 0;

                    // The preview browser takes lstMonitor's exact bounds, so it appears in place
                    // of the list while the list is hidden.
                    SendPreview.Left = lstMonitor.Left;
                    SendPreview.Top = lstMonitor.Top;
                    SendPreview.Width = lstMonitor.Width;
                    SendPreview.Height = lstMonitor.Height;

                    SendPreview.Visible = true;
                    lstMonitor.Visible = false;
                    // Sending is disabled while the preview is open and enabled again when it
                    // closes.
                    btnStartSend.Enabled = false;
                    lblShowPreview.Visible = true;

                    // The label is pinned 20 pixels inside the right edge and 5 pixels below the
                    // top of the preview area.
                    lblShowPreview.Left = SendPreview.Left + SendPreview.Width - lblShowPreview.Width - 20;
                    lblShowPreview.Top = SendPreview.Top + 5;
                    
                    
                    
                    btnPreview.Text = "Close Preview";
                    btnPreviewNext.Visible = true;
                    btnPreviewPrev.Visible = true;

                    // Paging starts at the first row, so First and Prev start disabled and Next
                    // and Last start enabled.
                    btnPreviewPrev.Enabled = false;
                    btnPreviewNext.Enabled = true;

                    btnPreviewLast.Visible = true;
                    btnPreviewFirst.Visible = true;

                    btnPreviewFirst.Enabled = false;
                    btnPreviewLast.Enabled = true;

                    // With exactly one row, the position 0 equals Count - 1, so Next and Last are
                    // disabled at once as well.
                    if (MessagePosition == lstMonitor.Items.Count - 1)
                    {
                        btnPreviewNext.Enabled = false;
                        btnPreviewLast.Enabled = false;
                    }
                    
                    // The row's first-column text is a 1-based number, and subtracting 1 turns it
                    // into the 0-based index the merge expects. Text "3", for example, previews
                    // data index 2. Text that is not a number makes Convert.ToInt32 throw here.
                    DisplaySendPreview(Convert.ToInt32(lstMonitor.Items[MessagePosition].Text) - 1);
                
                }


            }
            else
            {
                // Closing the preview restores the list, hides all paging controls and allows
                // sending again.
                SendPreview.Visible = false;
                lstMonitor.Visible = true;
                btnPreview.Text = "Preview";
                btnPreviewNext.Visible = false;
                btnPreviewPrev.Visible = false;

                btnPreviewLast.Visible = false;
                btnPreviewFirst.Visible = false;

                btnStartSend.Enabled = true;

                lblShowPreview.Visible = false;
            
            }
        }

        /// <summary>
        /// Moves the send preview one row forward and updates the paging buttons.
        /// </summary>
        private void btnPreviewNext_Click(object sender, EventArgs e)
        {
            if (MessagePosition + 1 <= lstMonitor.Items.Count)
                MessagePosition = MessagePosition + 1;

            if (MessagePosition > 0)
            {
                btnPreviewPrev.Enabled = true;
                btnPreviewFirst.Enabled = true;
            }

            // Once the position is the last row, Next and Last are disabled so the user cannot
            // page further.
            if (MessagePosition == lstMonitor.Items.Count - 1)
            {
                btnPreviewNext.Enabled = false;
                btnPreviewLast.Enabled = false;
            }

            DisplaySendPreview(Convert.ToInt32(lstMonitor.Items[MessagePosition].Text) - 1);
        
        }

        /// <summary>
        /// Moves the send preview one row back. The position is not decremented below 0.
        /// </summary>
        private void btnPreviewPrev_Click(object sender, EventArgs e)
        {

            if (MessagePosition - 1 >= 0)
                MessagePosition = MessagePosition - 1;

            // At row 0, First and Prev are disabled. Any position before the last row enables Next
            // and Last again.
            if (MessagePosition==0)
            {
                btnPreviewPrev.Enabled = false;
                btnPreviewFirst.Enabled = false;
            }
            if (MessagePosition < lstMonitor.Items.Count - 1)
            {
                btnPreviewNext.Enabled = true;
                btnPreviewLast.Enabled = true;
            }

            DisplaySendPreview(Convert.ToInt32(lstMonitor.Items[MessagePosition].Text) - 1);
        
        }


        /// <summary>
        /// Renders the message merged with one send-list entry into the SendPreview browser. The
        /// position argument is the 0-based data index, not the list position.
        /// </summary>
        private void DisplaySendPreview(int position)
        {
            try
            {
                // A blank document is loaded first so the browser has a DOM whose designMode can
                // be switched off, which keeps the preview read-only.
                SendPreview.DocumentText = "<html><body></body></html>";

                sendprev = (IHTMLDocument2)SendPreview.Document.DomDocument;
                sendprev.designMode = "off";

             

                // The body's outer HTML is wrapped in HTML tags, so only the body is merged and
                // shown.
                string mbody = "<HTML>" + htmldoc.body.outerHTML + "</HTML>";

                // Column placeholders are filled for the given position using the two-argument
                // overload. Random-data placeholders are then expanded on the already merged text.
                string show_body = ConvertMergeData(mbody, position);
                show_body = ConvertMergeRandomData(show_body);
                
  
                // Pending window messages are pumped so the browser can finish with the blank page
                // before the merged HTML is assigned.
                Application.DoEvents();
                Application.DoEvents();
                Application.DoEvents();
                SendPreview.DocumentText =  show_body;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("DisplaySendPreview: " + ex.StackTrace);
            }
        
        }

        /// <summary>
        /// Works like DisplaySendPreview but writes into HTMLPreview and merges from the
        /// lstview_recipients rows, using the overload that takes the list view. Errors are logged
        /// under the DisplaySendPreview label.
        /// </summary>
        private void DisplayMessagePreview(int position)
        {
            try
            {

                HTMLPreview.DocumentText = "<html><body></body></html>";

                htmlprev = (IHTMLDocument2)HTMLPreview.Document.DomDocument;
                htmlprev.designMode = "off";

             

                string mbody = "<HTML>" + htmldoc.body.outerHTML + "</HTML>";

                string show_body = ConvertMergeData(mbody, position, lstview_recipients);
                show_body = ConvertMergeRandomData(show_body);
                
  
                Application.DoEvents();
                Application.DoEvents();
                Application.DoEvents();
                HTMLPreview.DocumentText = show_body;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("DisplaySendPreview: " + ex.StackTrace);
            }
        
        }

        /// <summary>
        /// Switches the editing area to the rendered preview. The message is first brought up to
        /// date from whichever editor was active, then merged with the first recipient, and editing
        /// controls are disabled until another view is chosen.
        /// </summary>
        private void toolstripPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // The preview browser takes the HTML editor's bounds and so covers the same area.
                HTMLPreview.Top = HTMLEditor.Top;
                HTMLPreview.Height = HTMLEditor.Height;
                HTMLPreview.Width = HTMLEditor.Width;
                HTMLPreview.Left = HTMLEditor.Left;



                HTMLPreview.DocumentText = "<html><body></body></html>";

                htmlprev = (IHTMLDocument2)HTMLPreview.Document.DomDocument;
                htmlprev.designMode = "off";

                string mbody;

                // MessageEditorDisplay 0 means the visual editor was active and 1 means the source
                // editor was. Each branch refreshes htmldoc from its editor before the body is
                // read back for merging.
                if (MessageEditorDisplay == 0)
                {
                    textEditorControl1.Text = "<HTML>" + htmldoc.body.outerHTML + "</HTML>";

                    // The source text has its first 8 and last 7 characters dropped before it
                    // becomes the body's inner HTML. For a 40-character text, Substring(8, 25)
                    // keeps characters 8 through 32. A non-empty text shorter than 15 characters
                    // makes Substring throw, which the catch below reports.
                    string creplace = textEditorControl1.Text.Length == 0 ? "" : ((textEditorControl1.Text.Substring(8, textEditorControl1.Text.Length - 15)));

                    htmldoc.body.innerHTML = creplace;

                    mbody = "<HTML>" + htmldoc.body.outerHTML + "</HTML>";
                }
                else
                {
                    string creplace = textEditorControl1.Text.Length == 0 ? "" : ((textEditorControl1.Text.Substring(8, textEditorControl1.Text.Length - 15)));

                    htmldoc.body.innerHTML = creplace;

                    mbody = "<HTML>" + htmldoc.body.outerHTML + "</HTML>";
                }

                // The preview always opens on recipient row 0, matching BrowserPosition being
                // reset to 0 below.
                string show_body = ConvertMergeData(mbody,0, lstview_recipients);
                show_body = ConvertMergeRandomData(show_body);
                
  
                // Pumps messages so the browser can process the blank page before the merged HTML
                // is assigned, and pumps again afterwards so it can render before the views are
                // swapped.
                Application.DoEvents();
                Application.DoEvents();
                Application.DoEvents();
                HTMLPreview.DocumentText = show_body;

                
                Application.DoEvents();
                Application.DoEvents();
                Application.DoEvents();
                Application.DoEvents();
                Application.DoEvents();

                HTMLEditor.Visible = false;
                HTMLPreview.Visible = true;
         
                textEditorControl1.Visible = false;
                // The toolbar, subject, attachment and HTML selector are disabled so nothing is
                // edited while the preview is showing.
                toolStrip1.Enabled = false;
                txtSubject.Enabled = false;
                txtAttachment.Enabled = false;
            

                cmbHTML.Enabled = false;

                // Tab colours mark the active view: gray with white text for the current one,
                // silver with black for the others.
                toolstripEmailMessage.BackColor = Color.Silver;
                toolstripEmailMessage.ForeColor = Color.Black;

                toolstripSourceCode.BackColor = Color.Silver;
                toolstripSourceCode.ForeColor = Color.Black;


                toolstripPreview.BackColor = Color.Gray;
                toolstripPreview.ForeColor = Color.White;




                btnBrowserPrev.Visible = true;
                btnBrowserNext.Visible = true;

                btnBrowserLast.Visible = true;
                btnBrowserFirst.Visible = true;


                btnBrowserPrev.Enabled = false;
                btnBrowserNext.Enabled = true;

                btnBrowserLast.Enabled = true;
                btnBrowserFirst.Enabled = false;

                // Starting at row 0, First and Prev stay disabled. With exactly one recipient,
                // Next and Last are disabled too because 0 equals Count - 1.
                BrowserPosition = 0;
                if (BrowserPosition == lstview_recipients.Items.Count - 1)
                {
                    btnBrowserNext.Enabled = false;
                    btnBrowserLast.Enabled = false;
                }

                // With no recipients, Count - 1 is -1, so the check above does not match and this
                // one disables Next and Last instead.
                if (lstview_recipients.Items.Count == 0)
                { 
                    btnBrowserNext.Enabled = false;
                    btnBrowserLast.Enabled = false;
                }
                DisplayMessagePreview(BrowserPosition);

            }
            catch (Exception ex)
            {
                // Preview failures are shown to the user as well as logged, unlike most handlers
                // in this class, which only log.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Choose Template", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                
                SystemErrorLogWrite("toolstripPreview_Click: " + ex.StackTrace);
            }

        }
        /// <summary>
        /// Switches to the source-code view. It acts only when the source editor is hidden, so
        /// clicking the active tab again does nothing.
        /// </summary>
        private void toolstripSourceCode_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(textEditorControl1.Visible))
                {
                    // Recording 1 tells the preview and visual-view handlers that the source
                    // editor holds the latest HTML.
                    MessageEditorDisplay = 1;
              
                    textEditorControl1.Top = HTMLEditor.Top;
                    textEditorControl1.Height = HTMLEditor.Height;
                    textEditorControl1.Width = HTMLEditor.Width;
                    textEditorControl1.Left = HTMLEditor.Left;


                    // The source editor gets the full body outer HTML wrapped in HTML tags. The
                    // visual and preview handlers later strip fixed character counts from both
                    // ends of this text.
                    textEditorControl1.Text = "<HTML>" + htmldoc.body.outerHTML + "</HTML>";




                    // HTML syntax highlighting is applied every time the view opens. The visual
                    // editor, preview and other inputs are then hidden or disabled.
                    textEditorControl1.SetHighlighting("HTML");
                    HTMLEditor.Visible = false;
                    HTMLPreview.Visible = false;
                    textEditorControl1.Visible = true;
                    toolStrip1.Enabled = false;
                    txtSubject.Enabled = false;
                    txtAttachment.Enabled = false;

                    cmbHTML.Enabled = false;




                    toolstripEmailMessage.BackColor = Color.Silver;
                    toolstripEmailMessage.ForeColor = Color.Black;

                    toolstripSourceCode.BackColor = Color.Gray;
                    toolstripSourceCode.ForeColor = Color.White;


                    toolstripPreview.BackColor = Color.Silver;
                    toolstripPreview.ForeColor = Color.Black;



                    // Recipient paging buttons are hidden because they apply only to the preview.
                    btnBrowserPrev.Visible = false;
                    btnBrowserNext.Visible = false;

                    btnBrowserLast.Visible = false;
                    btnBrowserFirst.Visible = false;

                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("toolstripSourceCode_Click: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Switches back to the visual editor, copying the source text into htmldoc's body. It acts
        /// only when the visual editor is hidden.
        /// </summary>
        private void toolstripEmailMessage_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(HTMLEditor.Visible))
                {
                    MessageEditorDisplay = 0;

                    // This uses the same 8-leading and 7-trailing character trim as the preview,
                    // so edits made in the source view reach the visual editor. An empty source
                    // editor leaves an empty body.
                    string creplace = textEditorControl1.Text.Length == 0 ? "" : ((textEditorControl1.Text.Substring(8, textEditorControl1.Text.Length - 15)));

                    htmldoc.body.innerHTML = creplace;
                    HTMLEditor.Visible = true;
                    textEditorControl1.Visible = false;
                    HTMLPreview.Visible = false;
                    // All inputs disabled by the source and preview views are enabled again here.
                    toolStrip1.Enabled = true;
                    txtSubject.Enabled = true;
                    txtAttachment.Enabled = true;
                    cmbHTML.Enabled = true;



                    toolstripEmailMessage.BackColor = Color.Gray;
                    toolstripEmailMessage.ForeColor = Color.White;


                    toolstripSourceCode.BackColor = Color.Silver;
                    toolstripPreview.BackColor = Color.Silver;
                    toolstripSourceCode.ForeColor = Color.Black;
                    toolstripPreview.ForeColor = Color.Black;



                    btnBrowserPrev.Visible = false;
                    btnBrowserNext.Visible = false;

                    btnBrowserLast.Visible = false;
                    btnBrowserFirst.Visible = false;

                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("toolstripEmailMessage_Click: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Opens the connection settings dialog with the current SMTP servers and delivery options.
        /// On OK it copies the values back, saves the settings and refreshes the filtering controls
        /// for the chosen server.
        /// </summary>
        private void toolMainConnection_Click(object sender, EventArgs e)
        {
            try
            {
                InternetSetting dlg = new InternetSetting();
                for (int i = 0; i < listsmtpserver.Count; i++)
                {

                    dlg.smtpserver.SmtpServer = listsmtpserver[i].SmtpServer;
                    dlg.smtpserver.SmtpPassword = listsmtpserver[i].SmtpPassword;
                    dlg.smtpserver.SmtpUserName = listsmtpserver[i].SmtpUserName;
                    dlg.smtpserver.SmtpPort = listsmtpserver[i].SmtpPort;
                    dlg.smtpserver.ChosenFlag = listsmtpserver[i].ChosenFlag;
                    dlg.listsmtpserver.Add(dlg.smtpserver);

                }

                // Delivery, retry, timeout, attempt, hourly-limit and domain-throttle settings are
                // passed into the dialog, and the same six values are read back on OK.
                dlg.DeliveryOption = DeliveryOption;
                dlg.RetryInterval = RetryInterval;
                dlg.DeliveryTimeout = DeliveryTimeout;
                dlg.AttemptsSend = AttemptsSend;
                dlg.TotalMessagePerhour = TotalMessagePerhour;
                dlg.UseDomainThrottle = UseDomainThrottle;
                


                // When the handler is reached through the lblGetConnection label, the dialog is
                // told to open with its OpenFlag set.
                if (sender == lblGetConnection)
                    dlg.OpenFlag = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {

                    smtpserver = new SMTPServer();
                    // The server list is replaced outright on OK, so servers removed in the dialog
                    // are dropped here as well.
                    listsmtpserver = new List<SMTPServer>();

                    for (int i = 0; i < dlg.listsmtpserver.Count; i++)
                    {
                        smtpserver.SmtpServer = dlg.listsmtpserver[i].SmtpServer;
                        smtpserver.SmtpPassword = dlg.listsmtpserver[i].SmtpPassword;
                        smtpserver.SmtpUserName = dlg.listsmtpserver[i].SmtpUserName;
                        smtpserver.SmtpPort = dlg.listsmtpserver[i].SmtpPort;
                        smtpserver.ChosenFlag = dlg.listsmtpserver[i].ChosenFlag;

                        listsmtpserver.Add(smtpserver);


                    }

                    RetryInterval = dlg.RetryInterval;
                    DeliveryTimeout = dlg.DeliveryTimeout;
                    AttemptsSend = dlg.AttemptsSend;
                    TotalMessagePerhour = dlg.TotalMessagePerhour;
                    UseDomainThrottle = dlg.UseDomainThrottle;
                    DeliveryOption = dlg.DeliveryOption;

                    // UpdateSettings is called after every field is copied back, so it works with
                    // the complete new configuration.
                    UpdateSettings();

                    string username = "";
                    string password = "";

                    // CheckSendgridMailServer returns an index into listsmtpserver and fills the
                    // two ref strings. A negative index means no match, which the else branch
                    // handles.
                    int serverindex = CheckSendgridMailServer(ref username, ref password);
                    if (serverindex >= 0)
                    {
                        // When the selected server's host matches the one string compared here,
                        // the warning and connection labels are hidden and filtering is enabled.
                        // Any other host shows the labels and disables filtering.
                        this.lblFiltering_Warning.Visible = listsmtpserver[serverindex].SmtpServer != "smtp.sendgrid.net";
                        this.lblGetConnection.Visible = listsmtpserver[serverindex].SmtpServer != "smtp.sendgrid.net";
                        this.lblGotoSendgrid.Visible = listsmtpserver[serverindex].SmtpServer != "smtp.sendgrid.net";
                        this.toolstripFiltering.Enabled = listsmtpserver[serverindex].SmtpServer == "smtp.sendgrid.net";
                    }
                    else
                    {
                        // Without a matching server, the warning and connection labels are shown
                        // and the filtering tool stays disabled.
                        this.lblFiltering_Warning.Visible = true;
                        this.lblGetConnection.Visible = true;
                        this.lblGotoSendgrid.Visible = true;
                            this.toolstripFiltering.Enabled = false;
                    }

                    SystemLogWrite("Update connection settings");
                


                }

            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("toolMainConnection_Click: " + ex.StackTrace);
            }
        
        }

        /// <summary>
        /// Keeps the monitor list's column widths fixed. The resize is cancelled, and the new width
        /// is set back to the column's current width.
        /// </summary>
        private void lstMonitor_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            
            e.Cancel = true;
            e.NewWidth = lstMonitor.Columns[e.ColumnIndex].Width;
           
        }

        /// <summary>
        /// Jumps the send preview to the first row. Next and Last are enabled only if there is more
        /// than one row.
        /// </summary>
        private void btnPreviewFirst_Click(object sender, EventArgs e)
        {
            MessagePosition = 0;
         
            
            btnPreviewPrev.Enabled = false;
            btnPreviewFirst.Enabled = false;
            if (MessagePosition < lstMonitor.Items.Count - 1)
            {
                btnPreviewNext.Enabled = true;
                btnPreviewLast.Enabled = true;
            }

            DisplaySendPreview(Convert.ToInt32(lstMonitor.Items[MessagePosition].Text) - 1);
        }

        /// <summary>
        /// Jumps the send preview to the last row. With 5 rows, for example, the position becomes
        /// 4, and First and Prev are enabled because 4 &gt; 0.
        /// </summary>
        private void btnPreviewLast_Click(object sender, EventArgs e)
        {
            MessagePosition = lstMonitor.Items.Count - 1;
            if (MessagePosition > 0)
            {
                btnPreviewPrev.Enabled = true;
                btnPreviewFirst.Enabled = true;
            }

            // Next and Last are always disabled here because the position is now the final row.
            btnPreviewNext.Enabled = false;
            btnPreviewLast.Enabled = false;

            DisplaySendPreview(Convert.ToInt32(lstMonitor.Items[MessagePosition].Text) - 1);

        }

        /// <summary>
        /// Jumps the recipient preview to row 0. With a single recipient, 0 &lt; 0 fails, so Next
        /// and Last keep whatever state they had.
        /// </summary>
        private void btnBrowserFirst_Click(object sender, EventArgs e)
        {
            BrowserPosition = 0;

  

            btnBrowserPrev.Enabled = false;
            btnBrowserFirst.Enabled = false;

            if (BrowserPosition < lstview_recipients.Items.Count - 1)
            {
                btnBrowserNext.Enabled = true;
                btnBrowserLast.Enabled = true;
            }

            DisplayMessagePreview(BrowserPosition);
        }

        /// <summary>
        /// Moves the recipient preview one row back, stopping at 0, and updates the paging buttons
        /// the same way as the send preview's Prev.
        /// </summary>
        private void btnBrowserPrev_Click(object sender, EventArgs e)
        {


            if (BrowserPosition - 1 >= 0)
                BrowserPosition = BrowserPosition - 1;

            if (BrowserPosition == 0)
            {
                btnBrowserPrev.Enabled = false;
                btnBrowserFirst.Enabled = false;
            }
            if (BrowserPosition < lstview_recipients.Items.Count - 1)
            {
                btnBrowserNext.Enabled = true;
                btnBrowserLast.Enabled = true;
            }

            DisplayMessagePreview(BrowserPosition);
     
        }

        /// <summary>
        /// Moves the recipient preview one row forward. When the position reaches Count - 1, Next
        /// and Last are disabled.
        /// </summary>
        private void btnBrowserNext_Click(object sender, EventArgs e)
        {
            if (BrowserPosition + 1 <= lstview_recipients.Items.Count)
                BrowserPosition = BrowserPosition + 1;

            if (BrowserPosition > 0)
            {
                btnBrowserPrev.Enabled = true;
                btnBrowserFirst.Enabled = true;
            }

            if (BrowserPosition == lstview_recipients.Items.Count - 1)
            {
                btnBrowserNext.Enabled = false;
                btnBrowserLast.Enabled = false;
            }


            DisplayMessagePreview(BrowserPosition);

        }

        /// <summary>
        /// Jumps the recipient preview to the last row. When there is only one recipient, the
        /// position is 0, so First and Prev are left as they were.
        /// </summary>
        private void btnBrowserLast_Click(object sender, EventArgs e)
        {
            BrowserPosition = lstview_recipients.Items.Count - 1;
            if (BrowserPosition > 0)
            {
                btnBrowserPrev.Enabled = true;
                btnBrowserFirst.Enabled = true;
            }

            btnBrowserNext.Enabled = false;
            btnBrowserLast.Enabled = false;

            DisplayMessagePreview(BrowserPosition);

        }

  

        /// <summary>
        /// Edits the sender's email, name and company. On OK the values are saved through
        /// UpdateSettings and both sender labels are refreshed. linkLabel1_LinkClicked repeats the
        /// same steps.
        /// </summary>
        private void lblSendFrom_Click(object sender, EventArgs e)
        {
            try
            {
                frmEmailProperties dlg = new frmEmailProperties();
                dlg.SenderEmail = SenderEmail;
                dlg.SenderName = SenderName;
                dlg.SenderCompany = SenderCompany;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    SenderEmail = dlg.SenderEmail;
                    SenderName = dlg.SenderName;
                    SenderCompany = dlg.SenderCompany;
                    UpdateSettings();

                    lblSendFrom.Text = SenderEmail;

                    linkLabel1.Text = SenderName + " <" + SenderEmail + ">";


                } }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Send Email Using SMTP", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                SystemErrorLogWrite("emailPropertiesToolStripMenuItem_Click: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the message panel and hides the filtering, recipient and send panels.
        /// linkLabel2_LinkClicked does the same.
        /// </summary>
        private void lblMessageSubject_Click(object sender, EventArgs e)
        {

            panelMessage.Visible = true;
            panelFiltering.Visible = false;
            panelRecipient.Visible = false;
            panelSendMail.Visible = false;
        }

        /// <summary>
        /// Repeats lblSendFrom_Click's sender dialog, so either label can change the sender and
        /// both labels stay in sync.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                frmEmailProperties dlg = new frmEmailProperties();
                dlg.SenderEmail = SenderEmail;
                dlg.SenderName = SenderName;
                dlg.SenderCompany = SenderCompany ;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    SenderEmail = dlg.SenderEmail;
                    SenderName = dlg.SenderName;
                    SenderCompany = dlg.SenderCompany;
                    UpdateSettings();
                    lblSendFrom.Text = SenderEmail;
  
                    linkLabel1.Text = SenderName + " <" + SenderEmail + ">";
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Send Email Using SMTP", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                SystemErrorLogWrite("emailPropertiesToolStripMenuItem_Click: " + ex.StackTrace);
            }

        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            panelMessage.Visible = true;
            panelFiltering.Visible = false;
            panelRecipient.Visible = false;
            panelSendMail.Visible = false;
        }

  

        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }





        private void panelRecipient_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Builds an unsubscribe mailto link from the dialog's address, subject and link text, and
        /// pastes it at the current selection in the HTML editor.
        /// </summary>
        private void unsubscribeLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnsubscribeLink  UnsubDlg = new UnsubscribeLink();
            if (UnsubDlg.ShowDialog() == DialogResult.OK)
            {
                // The address and subject are joined into the href as typed. The subject goes in
                // as given, without any encoding step in this method.
                string link = "<a href=\"mailto:" + UnsubDlg.email + "?subject=" + UnsubDlg.Subject + "\">" + UnsubDlg.textlink + "</a>";
                IHTMLTxtRange range = htmldoc.selection.createRange() as IHTMLTxtRange;
                // When there is no text range, for example when the selection is not a text range,
                // the handler returns without inserting anything.
                if (range == null) return;
                range.pasteHTML(link);
                range.collapse(false);
                range.select();

            }
               
        }





        private void TxtEdit_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
       

           
        }

        /// <summary>
        /// Ends in-place editing of a recipient cell. The text box is hidden, its text is written
        /// back to the selected subitem if there is one, and both the selection and the box are
        /// cleared, so a second call writes nothing.
        /// </summary>
        private void HideTextEditor()
        {
            TxtEdit.Visible = false;
            if (SelectedLSI != null)
                SelectedLSI.Text = TxtEdit.Text;

            SelectedLSI = null;
            TxtEdit.Text = "";
        }

        /// <summary>
        /// Leaving the edit box with the mouse commits the edit, because HideTextEditor copies the
        /// box's text into the cell.
        /// </summary>
        private void TxtEdit_MouseLeave(object sender, EventArgs e)
        {
            HideTextEditor();
        }

        /// <summary>
        /// Starts in-place editing of a recipient cell by placing the shared TxtEdit box over the
        /// clicked subitem. The box is filled with the cell's text, and the edited text goes back
        /// through HideTextEditor.
        /// </summary>
        private void lstview_recipients_MouseDown(object sender, MouseEventArgs e)
        {
            // Retrieves the item under the mouse.
            ListViewHitTestInfo info = lstview_recipients.HitTest(e.X, e.Y);

            // Retrieves the subitem at the same location.
            SelectedLSI = info.SubItem;

            // If the item hit is not a valid subitem, end the event.
            if (SelectedLSI == null)
            {
                return;
            }

            // Determines the border size based on the listview's border
            // style. The border will either be none at all, a 3d style, or
            // a flat, single line.
            int borderSize = 0;

            switch (lstview_recipients.BorderStyle)
            {
                case BorderStyle.FixedSingle:
                    borderSize = 1;
                    break;
                case BorderStyle.Fixed3D:
                    borderSize = 2;
                    break;
            }

            int iWidth = SelectedLSI.Bounds.Width;
            int iHeight = SelectedLSI.Bounds.Height;
            // Subitem bounds are relative to the list view, so the list's own position and border
            // width are added to place the box in the form's coordinates. The vertical offset gets
            // no border adjustment.
            int iLeft = borderSize + lstview_recipients.Left + info.SubItem.Bounds.Left;
            int iTop = lstview_recipients.Top + info.SubItem.Bounds.Top;

            // In the first column the text box is shifted 20 pixels to the
            // right and made narrower by the same amount.
            if (info.SubItem == info.Item.SubItems[0])
            {
                iWidth = lstview_recipients.Columns[0].Width - 20;
                iLeft = iLeft + 20;
            }

            //-- Setting all the location and display properties
            TxtEdit.Location = new System.Drawing.Point(iLeft, iTop);
            TxtEdit.Size = new System.Drawing.Size(iWidth, iHeight);
            TxtEdit.Visible = true;
            TxtEdit.BringToFront();

            // Assigns the text from the subitem that was clicked to
            // the text box, and selects it.
            TxtEdit.Text = info.SubItem.Text;
            TxtEdit.Select();
            TxtEdit.SelectAll();
           

        }

        /// <summary>
        /// Loads the stored recipient properties into a SaveMessageDialog opened with dialog type
        /// 9. The dialog's OK result is not acted on here.
        /// </summary>
        private void btnProperties_Click(object sender, EventArgs e)
        {
            SaveMessageDialog dlg = new SaveMessageDialog();
            dlg.DialogType = 9;

            for (int i = 0; i < listrecipientProp.Count; i++)
            {

                dlg.recipientProperties.recipientname = listrecipientProp[i].recipientname;
                dlg.recipientProperties.sendername = listrecipientProp[i].sendername;
                dlg.recipientProperties.senderemail = listrecipientProp[i].senderemail;
                dlg.recipientProperties.sendercompany = listrecipientProp[i].sendercompany;

                

        
                dlg.listrecipientProp.Add(dlg.recipientProperties);

            }
            

            if (dlg.ShowDialog() == DialogResult.OK)
            {

            }
        }
        
        private void lstview_recipients_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }
       
        /// <summary>
        /// Deletes a saved message together with its companion key file, both from the Messages
        /// folder beside the executable.
        /// </summary>
        private void toolDeleteMessage_Click(object sender, EventArgs e)
        {
            try
            {
                SaveMessageDialog dlg = new SaveMessageDialog();
                dlg.DialogType = 10;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string currpath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    // The dialog's FileName includes the extension, so it is used directly for the
                    // message path.
                    string deletepath = currpath + "\\\\" + "Messages\\\\" + dlg.FileName;
                    // The key file's name comes from dropping the last 4 characters of the message
                    // name and adding "-key.prj". For example, "News.tmm" gives "News-key.prj". A
                    // name shorter than 4 characters makes Substring throw, which the catch
                    // reports.
                    string deletefile = dlg.FileName.Substring(0,dlg.FileName.Length-4) + "-key.prj";
                    File.Delete(deletepath);
                    File.Delete( currpath + "\\\\" + "Messages\\\\" + deletefile);
                    
                    // The confirmation shows the name without its last 4 characters, for example
                    // "News" for "News.tmm".
                    MessageBox.Show("You have deleted the saved message \"" + dlg.FileName.Substring(0, dlg.FileName.Length - 4) + "\"", "Delete Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Delete Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("toolDeleteMessage_Click: " + ex.StackTrace);
            }
        }

        private void button2_Click_1(object sender, EventArgs e)
        {

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit dispose, meaning the designer's
			// components and the mutex held by the form. Base disposal then runs in every case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The mutex is closed only if one was created, so disposing a form that never got
				// one does not throw here.
				if(mutex != null)
				{
					mutex.Close();
				}
			}
			base.Dispose( disposing );
		}
    }
}
