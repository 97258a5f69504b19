/*
 * Handles the File menu's recent list, the recipient search panel, mailing-list filtering through
 * SendGrid, and the message editor's toolbar actions. Recent entries pass through the MRUlist
 * queue, which is refilled from settings\Recent.txt, trimmed, shown between Save As... and the
 * last two File items, and then written back. Searching walks recipient rows from
 * CurrentFindIndex, and that field and SearchCount carry over between clicks until Refresh or a
 * pass that finds nothing resets them. Filtering needs a loaded mailing list; it downloads five
 * address lists into the settings folder before any of the matching filters run over the list.
 * Editor handlers insert %_..._% placeholder tokens into the subject box or the HTML selection,
 * and most then call UpdateWizard(0, true).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using mshtml;

namespace AutoMailer
{
    public partial class frmMain : System.Windows.Forms.Form
    {
         
        #region Private Methods
        /// <summary>
        /// Rebuilds the recent entries of the File menu from disk, between Save As... and the
        /// separator above Exit. A path already in the list keeps its old place and is not moved to
        /// the newest end.
        /// </summary>
        private void SaveRecentFile(string path)
        {
            // Index just past Save As.... The loop deletes the entry at this index until only the
            // last two File items, the separator and Exit, follow it. For example, with Save As at
            // 4 and 9 items, the items at 5 and 6 are removed, leaving 7.
            int firstrecent = this.fileToolStripMenuItem.DropDownItems.IndexOf(this.saveAsToolStripMenuItem) + 1;
            while (this.fileToolStripMenuItem.DropDownItems.Count - 2 > firstrecent)
                this.fileToolStripMenuItem.DropDownItems.RemoveAt(firstrecent);
            // The queue is refilled from Recent.txt rather than kept from the last call, so the
            // menu shows the file's contents plus this path.
            LoadRecentList();
            if (!MRUlist.Contains(path))
                MRUlist.Enqueue(path);

            // Oldest entries leave from the front of the queue. With MRUnumber 5 and six entries
            // after the enqueue, the first path read from the file is dropped.
            while (MRUlist.Count > MRUnumber)
            {
                MRUlist.Dequeue();
            }

            foreach (string item in MRUlist)
            {
                // Each entry's text is the stored path, and a click on it goes to
                // recentToolStripMenuItem_Click. Inserting at Count - 2 keeps each entry above the
                // separator and Exit, so the queue order, oldest first, becomes the top-to-bottom
                // menu order.
                ToolStripMenuItem recentitem = new ToolStripMenuItem(item, null, new EventHandler(recentToolStripMenuItem_Click));
                this.fileToolStripMenuItem.DropDownItems.Insert(this.fileToolStripMenuItem.DropDownItems.Count - 2, recentitem);
            }

            // Overwrites settings\Recent.txt with the trimmed queue, one path per line, in the
            // order LoadRecentList reads it back.
            StreamWriter savefile = new StreamWriter(Path.GetDirectoryName(Application.ExecutablePath) + "\\settings\\Recent.txt");
            foreach (string item in MRUlist)
            {
                savefile.WriteLine(item);
            }

            savefile.Flush();
            savefile.Close(); 
        }

        /// <summary>
        /// Replaces the contents of MRUlist with the lines of settings\Recent.txt in file order.
        /// The queue is cleared first, so if the file can't be opened, the exception is swallowed
        /// and the queue is left empty rather than holding earlier entries.
        /// </summary>
        private void LoadRecentList()
        {
           MRUlist.Clear();
           try
            {
                    StreamReader savefile = new StreamReader(Path.GetDirectoryName(Application.ExecutablePath) + "\\settings\\Recent.txt");                    
                    string item;

                    while ((item = savefile.ReadLine()) != null)
                    {
                        MRUlist.Enqueue(item);
                    }

                    savefile.Close();
                }
            catch (Exception)
            {
            }
         }
        
        #endregion

        #region | Misc |

        /// <summary>
        /// Pastes a column placeholder for the clicked Columns menu entry into the HTML editor,
        /// replacing any selection. A column titled Email gives %_COL_Email_%. When the selection
        /// is not a text range, the as-cast yields null and nothing is inserted.
        /// </summary>
        private void ColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            int x = ColumnsToolStripMenuItem.DropDownItems.IndexOf(item);

            string pasteString = "%_COL_" + ColumnsToolStripMenuItem.DropDownItems[x].Text + "_%";

            IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
            if (txtRange == null) return;

            txtRange.pasteHTML(pasteString);

            // Collapsing to the end and selecting the range leaves the caret just after the pasted
            // token, so repeated clicks insert tokens one after another.
            txtRange.collapse(false);
            txtRange.select();
        }

        /// <summary>
        /// Opens a message picked from the recent list. The header entry titled Recent Opened
        /// Messages also routes here and is ignored. ToolStripMenuItem.ToString returns the item's
        /// text, which is used as a file name inside the Messages folder beside the executable.
        /// </summary>
        private void recentToolStripMenuItem_Click(object sender, EventArgs e)
        {
          if(sender.ToString() != "Recent Opened Messages")
          {
            // Runs the same handler as the message toolbar button before the file is loaded and
            // the panels are switched.
            this.toolstripEmailMessage_Click(sender,e);
            string localdir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            string messagepath = localdir + "\\\\Messages\\\\" + sender.ToString();
            OpenMessage(messagepath);
            CurrentOpenProject = messagepath;
            UpdateWizard(0,true);
            
            this.panelMessage.Visible = true;
            this.panelFiltering.Visible = false;
            this.panelRecipient.Visible = false;
            this.panelSendMail.Visible = false;
            // Records the name again, which rebuilds all of the File menu's recent entries,
            // including the one just clicked.
            SaveRecentFile(sender.ToString());
          }
         }

        #endregion

        #region | Find Recipients |

        /// <summary>
        /// Shrinks the recipient list to make room for the search panel below it. For example, a
        /// panel 500 high with a 25 toolstrip and a 20 label gives 500 - 25 - 20 - 55 = 400. An
        /// 80-high search panel then leaves 315, and the search panel sits 5 pixels below the
        /// list's bottom edge.
        /// </summary>
        private void toolRecipient_Find_Click(object sender, EventArgs e)
        {
           lstview_recipients.Height = panelRecipient.Height - toolStripRecipient.Height - lblRecipients.Height -55;
           lstview_recipients.Height = lstview_recipients.Height - panelSearch.Height - 5;
           panelSearch.Left = lstview_recipients.Left;
           panelSearch.Top  = lstview_recipients.Top + lstview_recipients.Height + 5;
           panelSearch.Visible = true;

           // The checklist is rebuilt each time the panel opens, with one entry per list column,
           // all checked. Entry i matches column i, which btnStartSearch_Click relies on when it
           // reads SubItems[j].
           chkColumns.Items.Clear();
           for(int i=0;i<lstview_recipients.Columns.Count;i++)
           {
               chkColumns.Items.Add(lstview_recipients.Columns[i].Text.Trim());
               chkColumns.SetItemChecked(i, true);
           }
        }

        private void btnCloseSearch_Click(object sender, System.EventArgs e)
        {
            // Restores the list height with the same formula as toolRecipient_Find_Click, without
            // the search panel's share.
            lstview_recipients.Height = panelRecipient.Height - toolStripRecipient.Height - lblRecipients.Height -55;
            panelSearch.Visible = false;
        }

        #region | Search |
        /// <summary>
        /// Finds the next recipient row, after the last match, whose checked columns hold the
        /// search text, then selects it and scrolls to it. Columns are tested in checklist order,
        /// and the first checked column that matches ends the click. Whole word compares the entire
        /// cell text for equality, not words inside it. For example, "ann" finds "Joanna" only with
        /// Whole word off, and with Match case on, "Ann" does not match "ann".
        /// </summary>
        private void btnStartSearch_Click(object sender, System.EventArgs e)
        {
            bool foundItem = false;

            if(txtSearchtext.Text.Trim() != "")
            {
                int count = chkColumns.CheckedIndices.Count;
                if (count >= 0)
                {
                    // Lowercased once for the case-insensitive branches, while the case-sensitive
                    // branches use txtSearchtext.Text as typed. The text is not trimmed; Trim
                    // above only rejects blank input.
                    string txt = txtSearchtext.Text.ToLower();
                    lstview_recipients.SelectedItems.Clear();

                    // The search picks up after the last match, so each click moves to the next
                    // matching row. Without Match case the search text and each cell are both
                    // lowercased before they are compared.
                    for (int i = CurrentFindIndex; i < lstview_recipients.Items.Count; i++)
                    {
                        for (int j = 0; j < chkColumns.Items.Count; j++)
                        {
                            if (chkColumns.GetItemChecked(j))
                            {
                                // Column 0 is read from the item's own Text, and later columns
                                // from SubItems at the same index.
                                if (j == 0)
                                {
                                    if (chkWholeWord.Checked == false && chkMatchCase.Checked == false)
                                        foundItem = (lstview_recipients.Items[i].Text.ToLower().Contains(txt));
                                    else
                                    {
                                        if (chkWholeWord.Checked == true && chkMatchCase.Checked == false)
                                            foundItem = (lstview_recipients.Items[i].Text.ToLower() == txt);
                                        if (chkWholeWord.Checked == false && chkMatchCase.Checked == true)
                                            foundItem = (lstview_recipients.Items[i].Text.Contains(txtSearchtext.Text));
                                        if (chkWholeWord.Checked == true && chkMatchCase.Checked == true)
                                            foundItem = (lstview_recipients.Items[i].Text == txtSearchtext.Text);
                                    }

                                }
                                else
                                {
                                    if (chkWholeWord.Checked == false && chkMatchCase.Checked == false)
                                        foundItem = (lstview_recipients.Items[i].SubItems[j].Text.ToLower().Contains(txt));
                                    else
                                    {
                                        if (chkWholeWord.Checked == true && chkMatchCase.Checked == false)
                                            foundItem = (lstview_recipients.Items[i].SubItems[j].Text.ToLower() == txt);
                                        if (chkWholeWord.Checked == false && chkMatchCase.Checked == true)
                                            foundItem = (lstview_recipients.Items[i].SubItems[j].Text.Contains(txtSearchtext.Text));
                                        if (chkWholeWord.Checked == true && chkMatchCase.Checked == true)
                                            foundItem = (lstview_recipients.Items[i].SubItems[j].Text == txtSearchtext.Text);
                                    }

                                }

                                // A hit stores i + 1 so the next click resumes on the following
                                // row. SearchCount tells the end-of-search message whether this
                                // pass has found anything.
                                if (foundItem == true)
                                {
                                    lstview_recipients.Items[i].Selected = true;
                                    lstview_recipients.EnsureVisible(i);
                                    CurrentFindIndex = i + 1;
                                    btnStartSearch.Text = "Next Search";
                                    SearchCount++;
                                    return;
                                }
                            }
                        }
                    }
                    
                }
                else
                    MessageBox.Show("Please choose or enter valid column", "Search", MessageBoxButtons.OK, MessageBoxIcon.Stop);

            }
            else
            {
                MessageBox.Show("Please enter text you want to search for", "Search", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // Not Found
            if (!foundItem)
            {
                // Reached after a pass that finds no further match. The index goes back to 0, so
                // the next click starts at the top, and the message depends on whether earlier
                // clicks in this pass found rows.
                btnStartSearch.Text = "Start Search";
                CurrentFindIndex = 0;
                if (SearchCount > 0)
                    MessageBox.Show("Search has reached the end of the list", "Search", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show("Search text is not found", "Search", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Cleared after the message so the next pass counts only its own hits.
                SearchCount = 0;
            }
        }

        #endregion

        private void checkBoxHTML_CheckedChanged(object sender, System.EventArgs e)
        {
            
        }

        private void panelSendMail_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        
        }

        /// <summary>
        /// Resets the search to the first row, clears the text and selection, and scrolls back to
        /// the top when the list has rows.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            CurrentFindIndex = 0;
            btnStartSearch.Text = "Start Search";
            txtSearchtext.Text = "";
            lstview_recipients.SelectedItems.Clear();

            if(lstview_recipients.Items.Count > 0)
                lstview_recipients.EnsureVisible(0);

            txtSearchtext.Focus();
        
        }
        #endregion

        /// <summary>
        /// Index 0 enables every formatting and insertion tool listed here, and any other index
        /// disables them all.
        /// </summary>
        private void cmbHTML_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            toolInsertPicture.Enabled = cmbHTML.SelectedIndex == 0;
            toolBackground.Enabled = cmbHTML.SelectedIndex == 0;
            toolAlignCenter.Enabled = cmbHTML.SelectedIndex == 0;
            toolAlignFull.Enabled = cmbHTML.SelectedIndex == 0;
            toolalignLeft.Enabled = cmbHTML.SelectedIndex == 0;
            toolAlignRight.Enabled = cmbHTML.SelectedIndex == 0;
            toolBold.Enabled = cmbHTML.SelectedIndex == 0;
            toolitalic.Enabled = cmbHTML.SelectedIndex == 0;
            toolunderline.Enabled = cmbHTML.SelectedIndex == 0;
            toolStripButton1.Enabled = cmbHTML.SelectedIndex == 0;
            toolFontName.Enabled = cmbHTML.SelectedIndex == 0;
            toolFontSize.Enabled = cmbHTML.SelectedIndex == 0;
            toolOrderList.Enabled = cmbHTML.SelectedIndex == 0;
            toolUnorderList.Enabled = cmbHTML.SelectedIndex == 0;
            toolTextIndent.Enabled = cmbHTML.SelectedIndex == 0;
            toolTextOutdent.Enabled = cmbHTML.SelectedIndex == 0;
            toolhyperlink.Enabled = cmbHTML.SelectedIndex == 0;
 
           // Index 1 is plain text. Once confirmed, the body is replaced with its own rendered
           // text, which drops all markup, and the background colour is cleared. Declining sets
           // the index back to 0, which raises this event again and re-enables the tools.
           if(cmbHTML.SelectedIndex == 1)
           {
              if (MessageBox.Show("Some of the features in the document aren't supported by plain text email. Do you want to continue?", "Change Email Format", MessageBoxButtons.YesNo) == DialogResult.Yes)
              {
                   htmldoc.body.innerText = htmldoc.body.outerText;
                   htmldoc.bgColor = "";
                   toolstripSourceCode.Enabled =false;
               }
               else
                   cmbHTML.SelectedIndex =0;
            }

          else
          {
              // Any index other than 1, including 0 after a declined switch, turns the source view
              // button back on.
              toolstripSourceCode.Enabled =true;
          }
        }

        /// <summary>
        /// Loads a mailing list chosen in SaveMessageDialog type 3 from the MailingList folder
        /// beside the executable. The filter buttons are off during the load and turned on again
        /// whether the dialog is cancelled, the load finishes or it throws.
        /// </summary>
        private void toolFiltering_Open_Click(object sender, System.EventArgs e)
        {
            try
            {
                DisabledFilterButtons();
                             
                SaveMessageDialog saveMessage = new SaveMessageDialog();
                saveMessage.DialogType = 3;
                if (saveMessage.ShowDialog() == DialogResult.OK)
                {
                    string filename = saveMessage.FileName;
                    string localdir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    // The old rows are cleared before reading so the list holds only the new file.
                    // OriginalMailList keeps the full source path.
                    lstMaillingList.Items.Clear();
                    string sourcefile = localdir + "\\\\MailingList\\\\" + saveMessage.FileName;
                    OriginalMailList = sourcefile;

                    // Takes the text after the last backslash, then its last three characters as
                    // the file type. "Clients.csv" gives "csv", so CSV in any letter case goes to
                    // ReadFromCSV, and anything else, such as "xls", goes to ReadFromXLS.
                    string type = saveMessage.FileName.Substring(saveMessage.FileName.LastIndexOf(@"\") + 1, saveMessage.FileName.Length - (saveMessage.FileName.LastIndexOf(@"\") + 1));
                    type = type.Substring(type.Length - 3, 3);

                    if (type.ToUpper() == "CSV") 
                        ReadFromCSV(sourcefile, saveMessage.RowTitleOpt);
                    else
                        ReadFromXLS(sourcefile, saveMessage.RowTitleOpt);


                    // Drops the last four characters as the extension for the label, so
                    // "Clients.csv" becomes "Clients".
                    lblMailingName.Text = filename.Substring(0, filename.Length - 4);
                    lblFiltering.Text = "    Filtering - " + lblMailingName.Text;
                }
                
                EnabledFilterButtons();

            }
            catch (Exception err)
            {
                // Only the stack trace is logged, with the handler name in front; the filter
                // buttons come back on as after a load.
                SystemErrorLogWrite("toolFiltering_Open_Click: " + err.StackTrace);
                EnabledFilterButtons();
            }
        }

        /// <summary>
        /// Filters the loaded mailing list through the configured mail server. The toolbar is
        /// disabled and a loading panel shown, with DoEvents so both paint before the blocking
        /// work. Both are restored after a run, when no server is found, and after an error. With
        /// an empty list it asks for a file and runs the Open handler instead.
        /// </summary>
        private void toolFiltering_Start_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lstMaillingList.Items.Count > 0)
                {
                    // Passed by ref so CheckSendgridMailServer can fill them. A negative return
                    // means no usable server was found.
                    string USERNAME = ""; 
                    string APIKEY = "";
                    toolstripFiltering.Enabled = false;
                    // Centres the loading panel over the list. A list with Left 10 and Width 400
                    // and a panel 200 wide gives 10 + 200 - 100 = 110.
                    this.panelLoading_Filter.Left = lstMaillingList.Left + lstMaillingList.Width / 2 - this.panelLoading_Filter.Width / 2;
                    this.panelLoading_Filter.Top = lstMaillingList.Top + lstMaillingList.Height / 2 - this.panelLoading_Filter.Height / 2;
                    this.lblFilter.Text = "Filtering ...";
                    // Centres the label in the part of the panel to the right of pictureBox3. A
                    // picture 40 wide, a panel 200 wide and a label 60 wide give 40 + 80 - 30 =
                    // 90. The same formula is repeated after each text change so the new text is
                    // centred again.
                    this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
                    this.panelLoading_Filter.Visible = true;
                    Application.DoEvents();

                    // id indexes listsmtpserver. Only the SendGrid SMTP host runs
                    // FilterWithSendgrid; any other server found leaves completed true and goes
                    // straight to the update status.
                    int id = CheckSendgridMailServer(ref USERNAME, ref APIKEY);
                    if (id >= 0)
                    {
                        bool completed = true;
                        if (listsmtpserver[id].SmtpServer == "smtp.sendgrid.net")
                        {
                            completed = FilterWithSendgrid(USERNAME, APIKEY);
                        }

                        if (completed)
                        {
                            this.lblFilter.Text = "Updating Mailing List ...";
                            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
                            Application.DoEvents();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Couldn't find any valid SMTP Mail Server for update filtering", "Start Filtering");
                    }

                    toolstripFiltering.Enabled = true;
                    this.panelLoading_Filter.Visible = false;

                }
                else
                {
                    MessageBox.Show("Please open a mailing list to filter from", "Start Filtering", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Passes on the same sender and arguments so the user can load a list right
                    // away.
                    toolFiltering_Open_Click(sender, e);
                }
            }
            catch (Exception err)
            {
                // Errors here are both shown to the user and logged, then the toolbar and loading
                // panel are restored.
                MessageBox.Show(err.Message, "Start Filtering", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("toolFiltering_Start_Click: " + err.StackTrace);
                toolstripFiltering.Enabled = true;
                this.panelLoading_Filter.Visible = false;
            }
        }

        // Returns false when one of the downloads stops the filtering.
        private bool FilterWithSendgrid(string USERNAME, string APIKEY)
        {
            // All six total counters start at zero on each run.
            lblTotalBlocked.Text = "0";
            lblTotalBounces.Text = "0";
            lblTotalInvalid.Text = "0";
            lblTotalMissed.Text = "0";
            lblTotalSpam.Text = "0";
            lblTotalUnsubscribe.Text = "0";

            // Each download step first updates and recentres the status label and pumps messages,
            // so the label names the list being fetched while the call blocks. A true result from
            // a download ends filtering at once, and the later lists are not fetched.
            this.lblFilter.Text = "Downloading Blocked Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();

            if (DownloadSendgridBlocked(USERNAME, APIKEY)) { return false; }
            this.lblFilter.Text = "Downloading Bounces Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();

            if (DownloadSendgridBounces(USERNAME, APIKEY)) { return false; }
            this.lblFilter.Text = "Downloading Invalid Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();

            if (DownloadSendgridInvalid(USERNAME, APIKEY)) { return false; }
            this.lblFilter.Text = "Downloading Spam Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();

            if (DownloadSendgridSpam(USERNAME, APIKEY)) { return false; }
            this.lblFilter.Text = "Downloading Unsubscribed Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();

            if (DownloadSendgridUnsubscribes(USERNAME, APIKEY)) { return false; }
            string localdir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            DirectoryInfo SourceDir = new DirectoryInfo(localdir + "\\\\settings\\\\");

            this.lblFilter.Text = "Filtering Blocked Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();
            // All five lists are downloaded before the first filter runs. DirectoryInfo.ToString
            // gives back the path it was built from, which already ends in separators, so adding
            // the file name gives the full path of each downloaded file. The filters compare the
            // mailing list's own address column.
            ReturnEmailAddressColumn(lstMaillingList);
            // The filters run in the same order the lists were downloaded, each reading its own
            // file from the settings folder.
            FilterBlocked(SourceDir + "blocked.CSV");

            this.lblFilter.Text = "Filtering Bounces Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();
            FilterBounces(SourceDir + "bounces.CSV");

            this.lblFilter.Text = "Filtering Invalid Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();
            FilterInvalid(SourceDir + "invalidemail.CSV");

            this.lblFilter.Text = "Filtering Spam Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();
            FilterSpam(SourceDir + "spamreports.CSV");

            this.lblFilter.Text = "Filtering Unsubscribed Email List ...";
            this.lblFilter.Left = pictureBox3.Width + (this.panelLoading_Filter.Width - pictureBox3.Width) / 2 - lblFilter.Width / 2;
            Application.DoEvents();
            FilterUnsubscribe(SourceDir + "unsubscribes.CSV");

            // Reached only after all five downloads and all five filters have run.
            return true;
        }

        private void toolStrip2_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {

        }

        private void lblGetConnection_Click(object sender, System.EventArgs e)
        {
            // Clicking the label does the same as the main connection toolbar button.
            this.toolMainConnection_Click(sender,e);
        }
        
        private void lblGotoSendgrid_Click(object sender, System.EventArgs e)
        {
            // Opens the SendGrid website through the shell's default handler.
            System.Diagnostics.Process.Start("http://www.sendgrid.com");
        }

        private void lblGetConnection_MouseHover(object sender, System.EventArgs e)
        {
            // Hovering turns the link label red. MouseLeave turns it navy again and resets the
            // form's cursor, which MouseEnter sets to a hand.
            lblGetConnection.ForeColor = System.Drawing.Color.Red;
        }

        private void lblGetConnection_MouseLeave(object sender, System.EventArgs e)
        {
             lblGetConnection.ForeColor = System.Drawing.Color.Navy;
             this.Cursor = System.Windows.Forms.Cursors.Default; 
        }

        private void lblGotoSendgrid_MouseHover(object sender, System.EventArgs e)
        {
            lblGotoSendgrid.ForeColor = System.Drawing.Color.Red;
        }

        private void lblGotoSendgrid_MouseLeave(object sender, System.EventArgs e)
        {
            lblGotoSendgrid.ForeColor = System.Drawing.Color.Navy; 
            this.Cursor = System.Windows.Forms.Cursors.Default; 
        }

        private void lblGetConnection_MouseEnter(object sender, System.EventArgs e)
        {
              this.Cursor = System.Windows.Forms.Cursors.Hand; 
        }

        private void lblGotoSendgrid_MouseEnter(object sender, System.EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand; 
        }

        /// <summary>
        /// Writes the mailing list as CSV into the MailingList folder, using the name typed in
        /// SaveMessageDialog type 4 with .csv appended; an existing file of that name is replaced.
        /// A blank name writes nothing, and failures are only logged.
        /// </summary>
        private void toolFiltering_Save_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveMessageDialog saveMessage = new SaveMessageDialog();
                saveMessage.DialogType = 4;
                if (saveMessage.ShowDialog() == DialogResult.OK)
                {
                    if (saveMessage.FileName.Trim() != "")
                    {
                        string listitem = "";
                        string row = "";
                        string filename = saveMessage.FileName;
                        string localdir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                        filename = localdir + "\\\\MailingList\\\\" + filename + ".csv";
                        StreamWriter savefile = new StreamWriter(filename);
                        // Only rows are written, not column headers. Each cell is escaped with
                        // CsvField and followed by a comma, then the last comma is cut off. Cells
                        // a, b and c give "a,b,c," and the written line "a,b,c".
                        for (int i = 0; i < lstMaillingList.Items.Count; i++)
                        {
                            for (int j = 0; j < lstMaillingList.Columns.Count; j++)
                            {
                                if (j == 0)
                                    row = CsvField(lstMaillingList.Items[i].Text) + ",";
                                else
                                    row = CsvField(lstMaillingList.Items[i].SubItems[j].Text) + ",";

                                listitem = listitem + row;
                            }
                            listitem = listitem.Substring(0, listitem.Length - 1);
                            savefile.WriteLine(listitem);
                            listitem = "";
                        }

                        savefile.Close();
                    }
                }

            }
            catch (Exception err)
            {
                SystemErrorLogWrite("toolFiltering_Save_Click: " + err.StackTrace);
            }
        }

        private void toolFiltering_Transfer_Click(object sender, System.EventArgs e)
        {
            TransferToEmailMonitor();
        }

        private void lstview_recipients_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
        }

        private void lblFiltering_Click(object sender, System.EventArgs e)
        {
        }

        private void helpToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Shows the sending error log in a SystemLogReport dialog, with one array entry per line
        /// of the LogSendingEmailError file, along with both log file names. Any failure, such as a
        /// missing file, is logged and no dialog appears.
        /// </summary>
        private void emailSendingErrorLogToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                SystemLogReport ErrorReport = new SystemLogReport();

                string item;
                System.IO.StreamReader savefile = new StreamReader(LogSendingEmailError);
                List<string> logs = new List<string>();
                while ((item = savefile.ReadLine()) != null)
                {
                    string stringitem = "";
                    // Splitting on tabs and joining with a tab after every field keeps the fields
                    // but adds a trailing tab, so "a<tab>b" becomes "a<tab>b<tab>".
                    string[] itemItems = item.Split('\t');

                    for (int k = 0; k < itemItems.Length; k++)
                    {
                        stringitem = stringitem + itemItems[k] + "\t";
                    }
                    logs.Add(stringitem);
                }
                savefile.Close();

                ErrorReport.logs = new string[logs.Count];
                logs.CopyTo(ErrorReport.logs);
                ErrorReport.Text = "Email Error Log";
                ErrorReport.FileName = LogSendingEmailError;
                ErrorReport.SystemErrorLogFileName = LogSystemErrorFileName;
                ErrorReport.ShowDialog();

            }
            catch (Exception err)
            {
                SystemErrorLogWrite("emailSendingErrorLogToolStripMenuItem_Click: " + err.StackTrace);
            }
        }

        /// <summary>
        /// Imports a file into the editor body, choosing the branch by its exact, case-sensitive
        /// extension. .htm and .html are set as HTML with the status strip shown, and .txt is set
        /// as plain text with it hidden. The .htm branch sets wizardstep[0] directly, but the
        /// UpdateWizard call after the branches runs for every extension, including ones that match
        /// no branch.
        /// </summary>
        private void toolImportMessage_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.DefaultExt = "*.html";
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "HTML (*.html)|*.html|HTM (*.htm)|*.htm|Plain Text (*.txt)|*.txt";


            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string extension = Path.GetExtension(openFileDialog1.FileName);
                string filename = openFileDialog1.FileName;
                StreamReader reader = new StreamReader(filename);
                string content = reader.ReadToEnd();

                if (extension == ".htm")
                {
                    htmldoc.body.innerHTML = content;
                    statusStrip2.Visible = true;
                    wizardstep[0] = true;
                }

                if (extension == ".html")
                {
                    htmldoc.body.innerHTML = content;
                    statusStrip2.Visible = true;
                    UpdateWizard(0, true);
                }

                if (extension == ".txt")
                {
                    htmldoc.body.innerText = content;
                    statusStrip2.Visible = false;
                    UpdateWizard(0, true);
                }

                reader.Close();
                UpdateWizard(0, true);
            }
        }

        private void undoToolStripMenuItem2_Click(object sender, System.EventArgs e)
        {
            // Like the Cut, Copy, Paste, Delete and Select All handlers below, this runs the named
            // command on the editor document through ExecCommand and then calls UpdateWizard(0,
            // true), whether or not the command changed anything.
            HTMLEditor.Document.ExecCommand("Undo", false, null);
            UpdateWizard(0, true);
        }

        private void panelMessage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void toolCut_Click(object sender, System.EventArgs e)
        {
            HTMLEditor.Document.ExecCommand("Cut", false, null);
            UpdateWizard(0, true);
        }

        private void toolCopy_Click(object sender, System.EventArgs e)
        {
            HTMLEditor.Document.ExecCommand("Copy", false, null);
            UpdateWizard(0, true);
        }

        private void toolPaste_Click(object sender, System.EventArgs e)
        {
            HTMLEditor.Document.ExecCommand("Paste", false, null);
            UpdateWizard(0, true);
        }

        private void deleteToolStripMenuItem3_Click(object sender, System.EventArgs e)
        {
            HTMLEditor.Document.ExecCommand("Delete", false, null);
            UpdateWizard(0, true);
        }

        private void selectAllToolStripMenuItem2_Click(object sender, System.EventArgs e)
        {
            HTMLEditor.Document.ExecCommand("SelectAll", false, null);
            UpdateWizard(0, true);
        }

        private void toolFind_Click(object sender, System.EventArgs e)
        {
            // Sends Ctrl+F as a keystroke to whichever control has focus instead of running a
            // command itself.
            SendKeys.Send("^f");
            UpdateWizard(0, true);
        }

        /// <summary>
        /// Inserts the long-date token. When the subject box is active, the token goes in at the
        /// caret and the caret moves past it: "Hello" with the caret at 5 becomes
        /// "Hello%_CURRENTDATELONG_%", with the caret at 5 + 19 = 24. Otherwise the token is pasted
        /// into the HTML selection, as in ColumnsToolStripMenuItem_Click.
        /// </summary>
        private void toolcurrentDateLong_Click(object sender, System.EventArgs e)
        {
            string pasteString = "%_CURRENTDATELONG_%";

            if (this.ActiveControl.Name == "txtSubject")
            {
                int pos = txtSubject.SelectionStart;
                txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                txtSubject.SelectionStart = pos + pasteString.Length;
            }
            else
            {
                IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange == null) return;

                txtRange.pasteHTML(pasteString);

                txtRange.collapse(false);
                txtRange.select();
            }
        }

        /// <summary>
        /// Uses the same two insertion paths as the long-date handler, with the long-time token.
        /// </summary>
        private void toolcurrentTimeLong_Click(object sender, System.EventArgs e)
        {
            string pasteString = "%_CURRENTTIMELONG_%";

            if (this.ActiveControl.Name == "txtSubject")
            {
                int pos = txtSubject.SelectionStart;
                txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                txtSubject.SelectionStart = pos + pasteString.Length;
            }
            else
            {
                IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange == null) return;

                txtRange.pasteHTML(pasteString);

                txtRange.collapse(false);
                txtRange.select();
            }
        }

        /// <summary>
        /// Uses the same two insertion paths as the long-date handler, with the short-date token.
        /// </summary>
        private void toolcurrentDateShort_Click(object sender, System.EventArgs e)
        {
            string pasteString = "%_CURRENTDATESHORT_%";
            if (this.ActiveControl.Name == "txtSubject")
            {
                int pos = txtSubject.SelectionStart;
                txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                txtSubject.SelectionStart = pos + pasteString.Length;
            }
            else
            {
                IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange == null) return;

                txtRange.pasteHTML(pasteString);

                txtRange.collapse(false);
                txtRange.select();
            }
        }

        /// <summary>
        /// Uses the same two insertion paths as the long-date handler, with the short-time token.
        /// </summary>
        private void toolcurrentTimeShort_Click(object sender, System.EventArgs e)
        {
            string pasteString = "%_CURRENTTIMESHORT_%";
            if (this.ActiveControl.Name == "txtSubject")
            {
                int pos = txtSubject.SelectionStart;
                txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                txtSubject.SelectionStart = pos + pasteString.Length;
            }
            else
            {
                IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange == null) return;

                txtRange.pasteHTML(pasteString);

                txtRange.collapse(false);
                txtRange.select();
            }

        }

        /// <summary>
        /// Opens the random word editor on the current word table. On OK it inserts a
        /// %_RANDOM_&lt;group&gt;_% token for the chosen group. On every close, OK or not, it takes
        /// the dialog's groups, sizes and words back into the form and refreshes through
        /// UpdateWordList.
        /// </summary>
        private void toolrandomWords_Click(object sender, System.EventArgs e)
        {
            try
            {
                randomwords testwords = new randomwords();
                // The 2-D table is copied cell by cell into a new array, so edits in the dialog
                // don't reach wordlist2d until they are copied back below.
                testwords.wordlist = new string[totalgroup, maxitemno];
                testwords.groups = totalgroup;
                testwords.maxitemno = maxitemno;
                for (int i = 0; i < totalgroup; i++)
                {
                    for (int j = 0; j < maxitemno; j++)
                        testwords.wordlist[i, j] = wordlist2d[i, j];
                }

                if (totalgroup > 0)
                {
                    testwords.wordgroup = new string[wordlistgroup.GetUpperBound(0)];
                    // The dialog is given the form's own group-name array, not a copy.
                    testwords.wordgroup = wordlistgroup;
                }
                else
                {
                    testwords.wordgroup = new string[0];
                }

                if (testwords.ShowDialog() == DialogResult.OK)
                {
                    // selectedgroup indexes wordgroup, so a group named Colors gives
                    // %_RANDOM_Colors_%.
                    string pasteString = "%_RANDOM_" + testwords.wordgroup[testwords.selectedgroup] + "_%";

                    if (this.ActiveControl.Name == "txtSubject")
                    {
                        int pos = txtSubject.SelectionStart;
                        txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                        txtSubject.SelectionStart = pos + pasteString.Length;
                    }
                    else
                    {
                        // This handler casts directly instead of using as, so a selection that is
                        // not a text range throws and is logged by the catch below.
                        IHTMLTxtRange txtRange = (IHTMLTxtRange)this.htmldoc.selection.createRange();

                        txtRange.pasteHTML(pasteString);

                        txtRange.collapse(false);
                        txtRange.select();
                    }
                }

                wordlistgroup = new string[testwords.wordgroup.Length];
                wordlistgroup = testwords.wordgroup;
                totalgroup = testwords.groups;
                maxitemno = testwords.maxitemno;
                // The table is reallocated to the sizes the dialog returns, so 3 groups of at most
                // 10 words give a 3 by 10 array, and every cell is copied back from the dialog.
                wordlist2d = new string[totalgroup, maxitemno];
                for (int i = 0; i < totalgroup; i++)
                {
                    int j = 0;
                    while (j < maxitemno)
                    {
                        wordlist2d[i, j] = testwords.wordlist[i, j];
                        j++;
                    }
                }

                UpdateWordList();
            }
            catch (Exception err)
            {
                SystemErrorLogWrite("toolrandomWords_Click: " + err.StackTrace);
            }
        }

        /// <summary>
        /// Inserts the sender name token through the same two paths as the date and time tokens.
        /// </summary>
        private void toolsenderName_Click(object sender, System.EventArgs e)
        {
            string pasteString = "%_SENDERNAME_%";

            if (this.ActiveControl.Name == "txtSubject")
            {
                int pos = txtSubject.SelectionStart;
                txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                txtSubject.SelectionStart = pos + pasteString.Length;
            }
            else
            {
                IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange == null) return;

                txtRange.pasteHTML(pasteString);

                txtRange.collapse(false);
                txtRange.select();
            }

        }

        /// <summary>
        /// Inserts the sender email token through the same two paths as the date and time tokens.
        /// </summary>
        private void toolsenderEmail_Click(object sender, System.EventArgs e)
        {
            string pasteString = "%_SENDEREMAIL_%";

            if (this.ActiveControl.Name == "txtSubject")
            {
                int pos = txtSubject.SelectionStart;
                txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                txtSubject.SelectionStart = pos + pasteString.Length;
            }
            else
            {
                IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange == null) return;

                txtRange.pasteHTML(pasteString);

                txtRange.collapse(false);
                txtRange.select();
            }

        }

        /// <summary>
        /// Inserts the sender company token through the same two paths as the date and time tokens.
        /// </summary>
        private void toolsenderCompany_Click(object sender, System.EventArgs e)
        {
            string pasteString = "%_SENDERCOM_%";

            if (this.ActiveControl.Name == "txtSubject")
            {
                int pos = txtSubject.SelectionStart;
                txtSubject.Text = txtSubject.Text.Insert(pos, pasteString);
                txtSubject.SelectionStart = pos + pasteString.Length;
            }
            else
            {
                IHTMLTxtRange txtRange = this.htmldoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange == null) return;

                txtRange.pasteHTML(pasteString);

                txtRange.collapse(false);
                txtRange.select();
            }
        }

        private void aboutThunderMailerToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Shows the about box as a modal dialog.
            AboutBox1 about = new AboutBox1();
            about.ShowDialog();
        }

    }
}
