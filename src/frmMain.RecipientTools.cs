/*
 * Implements the recipient tab's toolbar actions and a few message-editor actions on the main
 * form. Most recipient actions follow the same path: find the email column with
 * ReturnEmailAddressColumn, centre panelLoading over lstview_recipients, copy the rows into a
 * string array, filter that array, then remove or rebuild list items and refresh the count label
 * and toolbar state through DisableButtons_Recipient. Mailing lists are files in a MailingList
 * folder beside the executable, and their remarks live in the RecipientComment array, which
 * UpdateRecipientComments saves after each change. The editing actions reset or load the mshtml
 * document behind HTMLEditor, and delete saved messages together with their "-key.prj" companion
 * file from the Messages folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Mail;
using System.Web.Services;
using System.Windows.Forms;
using Microsoft.Win32; 

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        #region Recipient Tab
        /// <summary>
        /// Keeps the first row of each run of equal email values after an ascending sort on the
        /// email column, and drops the rest. For sorted emails "a@x", "a@x", "b@x", rows 1 and 3
        /// survive and one deletion is reported. Rows with an empty email are all kept. The
        /// comparison is exact and case-sensitive, so "A@x" and "a@x" both stay.
        /// </summary>
        private void toolRecipient_Duplicate_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty list does nothing and shows no message.
                if (lstview_recipients.Items.Count > 0)
                {
                    // A result of -1 means no column could be identified as the email column; the
                    // else branch at the end handles that case.
                    int EmailCol = ReturnEmailAddressColumn(lstview_recipients);
                    // Pumping messages here and again after the panel is shown lets the loading
                    // panel paint before the long loop blocks the UI thread.
                    Application.DoEvents();
                    // Centres the panel over the list. With list Left 10, Width 400 and panel
                    // Width 200, Left = 10 + 200 - 100 = 110.
                    panelLoading.Left = lstview_recipients.Left + lstview_recipients.Width / 2 - panelLoading.Width / 2;
                    panelLoading.Top = lstview_recipients.Top + lstview_recipients.Height / 2 - panelLoading.Height / 2;
                    lblRecipient.Text = "Deleting duplicate emails ...";
                    // Centres the label in the part of the panel to the right of pictureBox2, so
                    // the text sits beside the spinner image rather than over it.
                    lblRecipient.Left = pictureBox2.Width + (panelLoading.Width - pictureBox2.Width) / 2 - lblRecipient.Width / 2;
                    panelLoading.Visible = true;
                    Application.DoEvents();
                    if (EmailCol != -1)
                    {
                        // Sorting on the email column puts equal addresses next to each other,
                        // because the pass below compares each row only with the one before it.
                        Sorting(EmailCol, lstview_recipients, (int)SortOrder.Ascending);
                        // Snapshot of every cell, with one row per item and one column per list
                        // column. The filter reads this copy because the list itself is cleared
                        // before it is rebuilt.
                        string[,] arrstr = new string[lstview_recipients.Items.Count, lstview_recipients.Columns.Count];
                        //convert into array
                        for (int k = 0; k < lstview_recipients.Items.Count; k++)
                        {
                            // Errors are caught per row, so a row that throws while being copied
                            // keeps whatever cells were already filled and the copy moves on to
                            // the next row.
                            try
                            {
                                if (lstview_recipients.Items[k] != null)
                                    arrstr[k, 0] = lstview_recipients.Items[k].Text;
                                for (int j = 1; j < lstview_recipients.Columns.Count; j++)
                                {
                                    // A row shorter than the list gets "" for its missing cells.
                                    if (lstview_recipients.Items[k].SubItems != null)
                                        arrstr[k, j] = (j < lstview_recipients.Items[k].SubItems.Count) ? lstview_recipients.Items[k].SubItems[j].Text : "";
                                }
                            }
                            catch (Exception ex) { }
                        }
                        Application.DoEvents();
                        // The row count before filtering. The difference from the count after the
                        // rebuild is the number of deleted duplicates that gets reported.
                        int ItemCount = lstview_recipients.Items.Count;
                        List<string[]> suplists = new List<string[]>();
                        // GetLongLength(0) is the number of rows in the snapshot.
                        for (int i = 0; i < arrstr.GetLongLength(0); i++)
                        {
                            string[] arritemstr = new string[lstview_recipients.Columns.Count];
                            // The first row has no predecessor, so it is always kept.
                            if (i == 0)
                            {
                                for (int j = 0; j < lstview_recipients.Columns.Count; j++)
                                    arritemstr[j] = arrstr[i, j];
                                suplists.Add(arritemstr);
                            }
                            else
                            {
                                // String inequality in C# compares values, so this keeps a row
                                // whose address differs from the row directly above it.
                                if (arrstr[i, EmailCol] != arrstr[i - 1, EmailCol])
                                {
                                    for (int j = 0; j < lstview_recipients.Columns.Count; j++)
                                        arritemstr[j] = arrstr[i, j];
                                    suplists.Add(arritemstr);
                                }
                                else
                                {
                                    // Equal empty addresses are not treated as duplicates. Every
                                    // row without an email is kept, and the rebuild below marks it
                                    // red.
                                    if (arrstr[i, EmailCol] == "")
                                    {
                                        for (int j = 0; j < lstview_recipients.Columns.Count; j++)
                                            arritemstr[j] = arrstr[i, j];
                                        suplists.Add(arritemstr);
                                    }
                                }
                            }
                        }
                        // The list is emptied and refilled from the kept rows rather than having
                        // rows removed one at a time.
                        lstview_recipients.Items.Clear();
                        ListViewItem[] readylists = new ListViewItem[suplists.Count];
                        for (int i = 0; i < suplists.Count; i++)
                        {
                            // Cell 0 becomes the item text and cells 1 to n-1 become its subitems,
                            // matching the layout the snapshot was read from.
                            ListViewItem item = new ListViewItem(suplists[i].GetValue(0).ToString());
                            for (int j = 1; j < lstview_recipients.Columns.Count; j++)
                            {
                                item.SubItems.Add(suplists[i].GetValue(j).ToString());
                            }
                            readylists[i] = item;
                            //Check if no email item highlight in RED
                            if (EmailCol == 0)
                            {
                                if (readylists[i].Text == "")
                                    readylists[i].ForeColor = Color.Red;
                            }
                            else
                            {
                                if (readylists[i].SubItems[EmailCol].Text == "")
                                    readylists[i].ForeColor=Color.Red;
                            }
                        }
                        // BeginUpdate and EndUpdate suspend repainting while the whole batch is
                        // added with AddRange.
                        lstview_recipients.BeginUpdate();
                        lstview_recipients.Items.AddRange(readylists);
                        lstview_recipients.EndUpdate();
                        // With 10 rows before and 7 after, the difference is 3 and the plural
                        // message is shown. A difference of 1 gives the singular message, and 0
                        // gives "no duplicate".
                        if (ItemCount - lstview_recipients.Items.Count > 0)
                        {
                            if (ItemCount - lstview_recipients.Items.Count > 1)
                                MessageBox.Show("There are " + (ItemCount - lstview_recipients.Items.Count).ToString() + " duplicate emails deleted", "Delete Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                                MessageBox.Show("There is a duplicate email deleted", "Delete Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            MessageBox.Show("There is no duplicate email", "Delete Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";
                        // With no rows left, the toolbar actions that need a list are disabled.
                        if (lstview_recipients.Items.Count == 0)
                            DisableButtons_Recipient(false);
                        panelLoading.Visible = false;
                    }
                    else
                    {
                        MessageBox.Show("The system cannot determine the column for the email. ", "Delete Duplicate Emails", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        panelLoading.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is written to the error log, under the handler's name.
                SystemErrorLogWrite("toolRecipient_Duplicate_Click: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Flags addresses that fail ValidEmail.IsValidEmailAddress, or that pass it but contain
        /// ".." after the first "@". The user confirms which ones to delete in EditRecipient, and
        /// every list row whose email matches a confirmed address is removed.
        /// </summary>
        private void toolRecipient_Suspicious_Click(object sender, EventArgs e)
        {
            panelLoading.Left = lstview_recipients.Left + lstview_recipients.Width / 2 - panelLoading.Width / 2;
            panelLoading.Top = lstview_recipients.Top + lstview_recipients.Height / 2 - panelLoading.Height / 2;
            lblRecipient.Text = "Checking suspicious emails ... ";
            lblRecipient.Left = pictureBox2.Width + (panelLoading.Width - pictureBox2.Width) / 2 - lblRecipient.Width / 2;
            panelLoading.Visible = true;
            Application.DoEvents();
            int EmailCol = ReturnEmailAddressColumn(lstview_recipients);
            List<string> arrchecklist = new List<string>();
            if (EmailCol != -1)
            {
                // Unlike the duplicate snapshot, this copy reads SubItems[j] directly for every
                // column, so it expects each row to have a subitem for every column.
                string[,] arrstr = new string[lstview_recipients.Items.Count, lstview_recipients.Columns.Count];
                //convert into array
                for (int k = 0; k < lstview_recipients.Items.Count; k++)
                {
                    arrstr[k, 0] = lstview_recipients.Items[k].Text;
                    for (int j = 1; j < lstview_recipients.Columns.Count; j++)
                        arrstr[k, j] = lstview_recipients.Items[k].SubItems[j].Text;
                }
                int ItemCount = lstview_recipients.Items.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    bool validemail = false;
                    if (ValidEmail.IsValidEmailAddress(arrstr[i, EmailCol]))
                        validemail = true;
                    else
                        validemail = false;
                    int index = 0;
                    if (validemail)
                    {
                        // The search for ".." starts at the first "@", so consecutive dots before
                        // the "@" are not checked by this step.
                        index = arrstr[i, EmailCol].IndexOf("@");
                        if (index >= 0)
                        {
                            // For "a@b..c", index is 1 and IndexOf("..", 1) returns 3, so the
                            // address is marked suspicious.
                            int index2 = arrstr[i, EmailCol].IndexOf("..", index);
                            if (index2 >= 0)
                            {
                                validemail = false;
                            }
                        }
                    }
                    // An address that appears on several rows is added once per row, so the dialog
                    // can list it more than once.
                    if (!validemail)
                        arrchecklist.Add(arrstr[i, EmailCol]);
                }
                if (arrchecklist.Count > 0)
                {
                    // EditRecipient receives the candidates through arrchecklist and returns the
                    // ones the user confirmed through confirmchecklist.
                    EditRecipient frmchecklist = new EditRecipient();
                    frmchecklist.arrchecklist = arrchecklist;
                    frmchecklist.DisplayType = 1;
                    if (frmchecklist.ShowDialog() == DialogResult.OK)
                    {
                        List<string> confirmchecklist = frmchecklist.confirmchecklist;
                        int count = 0;
                        for (int i = 0; i < lstview_recipients.Items.Count; i++)
                        {
                            string strval = "";
                            if (EmailCol == 0)
                                strval = lstview_recipients.Items[i].Text;
                            else
                                strval = lstview_recipients.Items[i].SubItems[EmailCol].Text;
                            // Matching is exact, and every row with a confirmed address is
                            // removed, duplicates included.
                            if (confirmchecklist.Contains(strval))
                            {
                                lstview_recipients.Items.RemoveAt(i);
                                count = count + 1;
                                // RemoveAt shifts the following rows up by one, so the index steps
                                // back and the row that moved into position i is checked next.
                                i = i - 1;
                                Application.DoEvents();
                            }
                        }
                        // If the user confirms nothing, count stays 0 and no message is shown.
                        if (count > 1)
                            MessageBox.Show("There are " + count.ToString() + " suspicious emails deleted", "Delete Suspicious Emails", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else if (count == 1)
                            MessageBox.Show("There is a suspicious email deleted", "Delete Suspicious Emails", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("There is no suspicious email address", "Delete Suspicious Emails", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // The count label and button state are refreshed even when the dialog was
                // cancelled.
                toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";
                if (lstview_recipients.Items.Count == 0)
                    DisableButtons_Recipient(false);
                panelLoading.Visible = false;
            }
            else
            {
                MessageBox.Show("The system cannot determine the column for the email. ", "Delete Suspicious Recipients", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                panelLoading.Visible = false;
            }
        }

        private void toolRecipient_Range_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Deletes rows whose email contains any of the comma-separated terms from FindWords,
        /// ignoring case. When AlertMatchedFlag is set, the matches go through EditRecipient for
        /// confirmation first; otherwise all matches are removed at once. The loading panel appears
        /// only after the user has entered terms and an email column has been found.
        /// </summary>
        private void toolRecipient_Words_Click(object sender, EventArgs e)
        {
            FindWords frmfind = new FindWords();
            if (frmfind.ShowDialog() == DialogResult.OK)
            {
                string strfind = frmfind.FindString;
                int EmailCol = ReturnEmailAddressColumn(lstview_recipients);
                List<string> arrchecklist = new List<string>();
                if (EmailCol != -1)
                {
                    panelLoading.Left = lstview_recipients.Left + lstview_recipients.Width / 2 - panelLoading.Width / 2;
                    panelLoading.Top = lstview_recipients.Top + lstview_recipients.Height / 2 - panelLoading.Height / 2;
                    lblRecipient.Text = "Deleting emails containing " + strfind;
                    lblRecipient.Left = pictureBox2.Width + (panelLoading.Width - pictureBox2.Width) / 2 - lblRecipient.Width / 2;
                    panelLoading.Visible = true;
                    Application.DoEvents();
                    string[,] arrstr = new string[lstview_recipients.Items.Count, lstview_recipients.Columns.Count];
                    //convert into array
                    for (int k = 0; k < lstview_recipients.Items.Count; k++)
                    {
                        arrstr[k, 0] = lstview_recipients.Items[k].Text;
                        for (int j = 1; j < lstview_recipients.Columns.Count; j++)
                            arrstr[k, j] = lstview_recipients.Items[k].SubItems[j].Text;
                    }
                    int ItemCount = lstview_recipients.Items.Count;
                    // Terms are not trimmed, so "test, spam" produces " spam" with its leading
                    // space, which matches only addresses containing a space before "spam".
                    string[] arrstringfind = strfind.Split(',');
                    for (int j = 0; j < arrstringfind.Length; j++)
                    {
                        // Empty terms from ",," or a trailing comma are skipped. IndexOf("")
                        // returns 0, so an empty term would otherwise match every address.
                        if (arrstringfind[j] != "")
                        {
                            for (int i = 0; i < ItemCount; i++)
                            {
                                string strval = arrstr[i, EmailCol].ToLower();
                                string strfindme = arrstringfind[j].ToLower();
                                // An address that matches several terms is added once for each
                                // term that matches it.
                                if (strval.IndexOf(strfindme) >= 0)
                                    arrchecklist.Add(arrstr[i, EmailCol]);
                            }
                        }
                    }
                    if (arrchecklist.Count > 0)
                    {
                        int count = 0;
                        if (AlertMatchedFlag)
                        {
                            EditRecipient frmchecklist = new EditRecipient();
                            frmchecklist.arrchecklist = arrchecklist;
                            frmchecklist.DisplayType = 2;
                            // The dialog can change the flag. It is written back to
                            // AlertMatchedFlag only when the dialog returns OK, which lets the
                            // user turn off this confirmation step for later runs.
                            frmchecklist.AlertFlag = AlertMatchedFlag;
                            List<string> confirmchecklist;
                            if (frmchecklist.ShowDialog() == DialogResult.OK)
                            {
                                AlertMatchedFlag = frmchecklist.AlertFlag;
                                confirmchecklist = frmchecklist.confirmchecklist;
                                // Rows are removed in place, with the index stepped back after
                                // each RemoveAt so the row that shifts into position i is not
                                // skipped.
                                for (int i = 0; i < lstview_recipients.Items.Count; i++)
                                {
                                    string strval = "";
                                    if (EmailCol == 0)
                                        strval = lstview_recipients.Items[i].Text;
                                    else
                                        strval = lstview_recipients.Items[i].SubItems[EmailCol].Text;
                                    if (confirmchecklist.Contains(strval))
                                    {
                                        lstview_recipients.Items.RemoveAt(i);
                                        Application.DoEvents();
                                        i = i - 1;
                                        count = count + 1;
                                    }
                                }
                                if (count > 0)
                                {
                                    if (count > 1)
                                        MessageBox.Show("There are " + count.ToString() + " matching emails deleted", "Delete Recipients Containing Text");
                                    else
                                        MessageBox.Show("There is a matching email deleted", "Delete Recipients Containing Text");
                                }
                            }
                        }
                        else
                        {
                            // Without confirmation, every row whose email is among the matches is
                            // removed directly.
                            for (int i = 0; i < lstview_recipients.Items.Count; i++)
                            {
                                string strval = "";
                                if (EmailCol == 0)
                                    strval = lstview_recipients.Items[i].Text;
                                else
                                    strval = lstview_recipients.Items[i].SubItems[EmailCol].Text;
                                if (arrchecklist.Contains(strval))
                                {
                                    lstview_recipients.Items.RemoveAt(i);
                                    Application.DoEvents();
                                    i = i - 1;
                                    count = count + 1;
                                }
                            }
                            if (count > 0)
                            {
                                if (count > 1)
                                    MessageBox.Show("There are " + count.ToString() + " matching emails deleted", "Delete Recipients Containing Text");
                                else
                                    MessageBox.Show("There is a matching email deleted", "Delete Recipients Containing Text");
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("There is no matching emails", "Delete Recipients Containing Text", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Refreshes the count label and button state once, after whichever path ran.
                    toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";
                    if (lstview_recipients.Items.Count == 0)
                        DisableButtons_Recipient(false);
                    panelLoading.Visible = false;

                }
                else
                {
                    MessageBox.Show("The system cannot determine the column for the email. ", "Delete Suspicious Recipients", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    panelLoading.Visible = false;
                }


            }
        }

        /// <summary>
        /// Sets every item's Checked state to match the Select All box. Each change can raise the
        /// list view's own ItemCheck events.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSelectAll.Checked)
            {
                for (int i = 0; i < lstview_recipients.Items.Count; i++)
                {
                    lstview_recipients.Items[i].Checked = true;
                }
            }
            else
            {
                for (int i = 0; i < lstview_recipients.Items.Count; i++)
                {
                    lstview_recipients.Items[i].Checked = false;
                }
            }
        }

        /// <summary>
        /// Loads the activity log into SystemLogReport. Each line is split on tabs and rejoined
        /// with a tab after every field, so "a\tb" becomes "a\tb\t" and an empty line becomes "\t".
        /// The report also receives both log file names.
        /// </summary>
        private void systemLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StreamReader sr = new StreamReader(LogFileName);
            List<string> arrstr = new List<string>();
            while (!sr.EndOfStream)
            {
                string strline = "";
                string fulltxt = sr.ReadLine();
                string[] arr = fulltxt.Split('\t');
                for (int i = 0; i < arr.Length; i++)
                    strline = strline + arr[i] + "\t";
                arrstr.Add(strline);
            }
            sr.Close();
            SystemLogReport frmsys = new SystemLogReport();
            frmsys.logs = new string[arrstr.Count];
            // CopyTo fills an array sized exactly to the number of lines read.
            arrstr.CopyTo(frmsys.logs);
            frmsys.FileName = LogFileName;
            frmsys.SystemErrorLogFileName = LogSystemErrorFileName;
            frmsys.ShowDialog();
        }

        private void sentEmailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The sent-items report gets only the sending log's file name and reads it itself.
            SentItemsReport frmrpt = new SentItemsReport();
            frmrpt.FileName = LogSendingFileName;
            frmrpt.ShowDialog();
        }

        private void toolStripRecipient_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Edits the mailing-list remarks on a copy of the data. The dialog gets its own array, and
        /// RecipientComment is replaced only when the dialog returns OK, so Cancel leaves the
        /// remarks unchanged. After OK, the new remarks are saved.
        /// </summary>
        private void toolRecipient_Comment_Click(object sender, EventArgs e)
        {
            RecipientComments frmcomments = new RecipientComments();
            // GetUpperBound + 1 gives each dimension's length. A 4x3 array has upper bounds 3 and
            // 2, so the copy is also 4x3, and columns 0 to 2 are filled row by row.
            frmcomments.RecipientComment = new string[RecipientComment.GetUpperBound(0) + 1, RecipientComment.GetUpperBound(1) + 1];
            for (int i = 0; i <= RecipientComment.GetUpperBound(0); i++)
            {
                frmcomments.RecipientComment[i, 0] = RecipientComment[i, 0];
                frmcomments.RecipientComment[i, 1] = RecipientComment[i, 1];
                frmcomments.RecipientComment[i, 2] = RecipientComment[i, 2];
            }
            if (frmcomments.ShowDialog() == DialogResult.OK)
            {
                // The array is rebuilt at the dialog's row count, so rows the user added or
                // removed carry over. The column count is fixed at 3.
                RecipientComment = new string[frmcomments.RecipientComment.GetUpperBound(0) + 1, 3];
                for (int i = 0; i <= frmcomments.RecipientComment.GetUpperBound(0); i++)
                {
                    RecipientComment[i, 0] = frmcomments.RecipientComment[i, 0];
                    RecipientComment[i, 1] = frmcomments.RecipientComment[i, 1];
                    RecipientComment[i, 2] = frmcomments.RecipientComment[i, 2];
                }
                //Save comments
                UpdateRecipientComments();
            }

        }

        /// <summary>
        /// Appends another mailing list from the repository to the one on screen. If the screen
        /// list is empty, the user is first asked to open one, and the action stops if
        /// OpenRecipient returns false.
        /// </summary>
        private void toolRecipient_Combine_Click(object sender, EventArgs e)
        {
            if (lstview_recipients.Items.Count == 0)
            {
                MessageBox.Show("Please open a mailing list before you choose another mailing list to append", "Append Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (!OpenRecipient())
                    return;
            }
            SaveMessageDialog dlgmessage = new SaveMessageDialog();
            dlgmessage.DialogType = 5;
            if (dlgmessage.ShowDialog() == DialogResult.OK)
            {
                string _MapFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                // The file name comes from the dialog and is resolved inside the MailingList
                // folder next to the executable. As in btnAppend_Click, the extension picks the
                // loader and the dialog gives the row-title option.
                string fname = _MapFilePath + "\\\\MailingList\\\\" + dlgmessage.FileName;
                // The last three characters of the name, uppercased, choose the loader. "list.csv"
                // gives "CSV" and goes to Readrecipient; "book.xls" gives "XLS" and goes to
                // ProcessWorkbook.
                if (dlgmessage.FileName.Substring(dlgmessage.FileName.Length - 3, 3).ToUpper() == "CSV") Readrecipient(false, fname, false, 1, dlgmessage.RowTitleOpt);
                else ProcessWorkbook(false, fname, false, 1, dlgmessage.RowTitleOpt);
            }
        }

        /// <summary>
        /// Removes from the on-screen list every row whose email exactly matches an address read
        /// from FileName. The file is read as comma-separated lines, and the email column of each
        /// line is located with the string-array overload of ReturnEmailAddressColumn.
        /// </summary>
        private void RemoveFromEmailList(string FileName)
        {
            int ColCount = 0;
            List<string> arrstr = new List<string>();
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(FileName);
                bool firstflag = true;
                while (!sr.EndOfStream)
                {
                    try
                    {
                        string fullstr = sr.ReadLine();
                        // Each line is split on every comma, and quotes get no special handling.
                        string[] arrsplitstr = fullstr.Split(',');
                        if (firstflag)
                        {
                            if (arrsplitstr[arrsplitstr.Length - 1].Trim() == "")
                                ColCount = arrsplitstr.Length - 1;
                            else
                                ColCount = arrsplitstr.Length;
                            firstflag = false;
                        }
                        // Lines whose first field is blank are skipped. Any line that throws
                        // inside this try is also skipped silently.
                        if (arrsplitstr[0].Trim() != "")
                        {
                            int EmailCol = ReturnEmailAddressColumn(arrsplitstr);
                            arrstr.Add(arrsplitstr[EmailCol]);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                sr.Close(); sr.Dispose();

                // The on-screen list's own email column is found separately, because it can sit at
                // a different position from the email column in the file.
                int REmailCol = ReturnEmailAddressColumn(lstview_recipients);
                for (int i = 0; i < lstview_recipients.Items.Count; i++)
                {
                    string strval = "";
                    if (REmailCol == 0)
                        strval = lstview_recipients.Items[i].Text;
                    else
                        strval = lstview_recipients.Items[i].SubItems[REmailCol].Text;
                    // List.Contains is an exact, case-sensitive match, and every row with that
                    // address is removed.
                    if (arrstr.Contains(strval))
                    {
                        lstview_recipients.Items.RemoveAt(i);
                        // The index steps back after RemoveAt so the row that shifted into
                        // position i is checked next.
                        i = i - 1;
                    }
                }
                toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("RemoveFromEmailList: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies each selected CSV or XLS file into the MailingList folder under its own file
        /// name. The user is asked before an existing file is overwritten. After each copy, a
        /// success message is shown and OpenRecipient runs, so picking three files runs it three
        /// times.
        /// </summary>
        private void toolRecipient_Import_Click(object sender, EventArgs e)
        {
            try
            {
                openFileDialog1.Multiselect = true;
                openFileDialog1.FileName = "";
                openFileDialog1.Filter = "CSV (*.CSV)|*.CSV;*.csv|Excel Files (*.XLS)|*.XLS;*.xls";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string _MapFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                    for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                    {
                        try
                        {
                            // The file is stored under its own name in MailingList.
                            string fn = Path.GetFileName(openFileDialog1.FileNames[i]);
                            // The "\\\\" escapes put two backslashes at each join, and Windows
                            // path handling accepts doubled separators.
                            if (System.IO.File.Exists(_MapFilePath + "\\\\MailingList\\\\" + fn))
                            {
                                // Answering No skips this file only. The loop continues with the
                                // next selected file.
                                if (MessageBox.Show(fn + " is existed in system. Do you want to overwrite it?", "Import Mailing List to Repository", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    System.IO.File.Copy(openFileDialog1.FileNames[i], _MapFilePath + "\\\\MailingList\\\\" + fn, true);
                                    MessageBox.Show("Successfully imported mailing list: '" + fn + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    OpenRecipient();
                                }
                            }
                            else
                            {
                                System.IO.File.Copy(openFileDialog1.FileNames[i], _MapFilePath + "\\\\MailingList\\\\" + fn, true);
                                MessageBox.Show("Successfully imported mailing list: '" + fn + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                OpenRecipient();
                            }
                        }
                        catch (IOException ex)
                        {
                            // An IOException affects only the current file and is shown to the
                            // user. Any other exception ends the whole import and is written to
                            // the error log.
                            MessageBox.Show(ex.Message, "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("toolRecipient_Import_Click: " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Lets the user pick a column by its trimmed header text and sorts the list ascending on
        /// it. The chosen index is stored in the form field emailaddresscol, so the choice remains
        /// after the sort.
        /// </summary>
        private void toolRecipient_SortASC_Click(object sender, EventArgs e)
        {
            if (lstview_recipients.Items.Count > 0)
            {

                InputBox inbox = new InputBox();
                inbox.columns = new string[lstview_recipients.Columns.Count];
                for (int i = 0; i < lstview_recipients.Columns.Count; i++)
                    inbox.columns[i] = lstview_recipients.Columns[i].Text.Trim();
                if (inbox.ShowDialog() == DialogResult.OK)
                {
                    emailaddresscol = inbox.colno;
                    Sorting(emailaddresscol, lstview_recipients, (int)SortOrder.Ascending);
                }
            }

        }

        /// <summary>
        /// Same as the ascending sort, but passes SortOrder.Descending. The chosen column is also
        /// stored in emailaddresscol.
        /// </summary>
        private void toolRecipient_SortDesc_Click(object sender, EventArgs e)
        {
            if (lstview_recipients.Items.Count > 0)
            {

                InputBox inbox = new InputBox();
                inbox.columns = new string[lstview_recipients.Columns.Count];
                for (int i = 0; i < lstview_recipients.Columns.Count; i++)
                    inbox.columns[i] = lstview_recipients.Columns[i].Text.Trim();
                if (inbox.ShowDialog() == DialogResult.OK)
                {
                    emailaddresscol = inbox.colno;
                    Sorting(emailaddresscol, lstview_recipients, (int)SortOrder.Descending);
                }

            }
        }

        /// <summary>
        /// Sets Enabled on the ten list-dependent toolbar buttons to EnableFlag: false disables
        /// them and true enables them. The callers in this file pass false when the list becomes
        /// empty.
        /// </summary>
        private void DisableButtons_Recipient(bool EnableFlag)
        {
            toolRecipient_Clear.Enabled = EnableFlag;
            toolRecipient_Combine.Enabled = EnableFlag;
            toolRecipient_Delete.Enabled = EnableFlag;
            toolRecipient_Duplicate.Enabled = EnableFlag;
            toolRecipient_Find.Enabled = EnableFlag;
            toolRecipient_Random.Enabled = EnableFlag;
            toolRecipient_Remove.Enabled = EnableFlag;
            toolRecipient_save.Enabled = EnableFlag;
            toolRecipient_Suspicious.Enabled = EnableFlag;
            toolRecipient_Words.Enabled = EnableFlag;
        }

        /// <summary>
        /// The user picks a mailing list from the repository, and its addresses are removed from
        /// the on-screen list through RemoveFromEmailList.
        /// </summary>
        private void toolRecipient_Remove_Click(object sender, EventArgs e)
        {
            try
            {
                SaveMessageDialog dlgmessage = new SaveMessageDialog();
                dlgmessage.DialogType = 7;
                if (dlgmessage.ShowDialog() == DialogResult.OK)
                {
                    string _MapFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                    string fname = _MapFilePath + "\\\\MailingList\\\\" + dlgmessage.FileName;
                    RemoveFromEmailList(fname);
                    // If the removal emptied the list, the buttons that need a list are turned
                    // off.
                    if (lstview_recipients.Items.Count == 0)
                        DisableButtons_Recipient(false);
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("toolRecipient_Remove_Click: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears all recipients after a Yes. A multi-column layout is reset to a single "Email
        /// Address" column 200 pixels wide; a list that already has one column keeps it as it is.
        /// </summary>
        private void toolRecipient_Clear_Click(object sender, EventArgs e)
        {
            if (lstview_recipients.Items.Count > 0)
            {
                if (MessageBox.Show("Are you sure you want to delete all the recipients in the mailing list?", "Delete All Recipients", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    if (lstview_recipients.Columns.Count > 1)
                    {
                        lstview_recipients.Columns.Clear();
                        lstview_recipients.Columns.Add("        Email Address");
                        lstview_recipients.Columns[0].Width = 200;
                    }                  
                    lstview_recipients.Items.Clear();
                    toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";
                    DisableButtons_Recipient(false);       
                }
            }
        }

        /// <summary>
        /// Deletes a mailing list file from the repository and drops its remark row. The success
        /// message is shown even if the file was already missing.
        /// </summary>
        private void toolRecipient_RemoveFromList_Click(object sender, EventArgs e)
        {
            try
            {
                SaveMessageDialog dlgmessage = new SaveMessageDialog();
                dlgmessage.DialogType = 8;
                if (dlgmessage.ShowDialog() == DialogResult.OK)
                {
                    string _MapFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                    string fname = _MapFilePath + "\\\\MailingList\\\\" + dlgmessage.FileName;
                    // Takes the text after the last backslash. "sub\\list.csv" gives "list.csv";
                    // with no backslash, LastIndexOf is -1, so the whole name is kept.
                    string FileTitle = dlgmessage.FileName.Substring(dlgmessage.FileName.LastIndexOf("\\") + 1, dlgmessage.FileName.Length - dlgmessage.FileName.LastIndexOf("\\") - 1);
                    if (File.Exists(fname))
                    {
                        File.Delete(fname);
                    }
                    DeleteRecipientRemark(FileTitle);
                    MessageBox.Show("Successfully deleted mailing list: '" + FileTitle + "'", "Delete Mailing List From Repository", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("toolRecipient_RemoveFromList_Click: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds RecipientComment without the rows whose column 0 equals FileTitle, then saves
        /// the result. Rows are copied into a buffer the size of the original array, then into a
        /// new array of exactly count rows. With 5 rows of which 2 match, the result is 3x3.
        /// </summary>
        private void DeleteRecipientRemark(string FileTitle)
        {
            // Length counts every element, so an empty remarks array skips both the rebuild and
            // the save.
            if (RecipientComment.Length > 0)
            {
                string[,] arrstr = new string[RecipientComment.GetUpperBound(0) + 1, 3];
                int count = 0;
                for (int i = 0; i <= RecipientComment.GetUpperBound(0); i++)
                {
                    if (RecipientComment[i, 0] != FileTitle)
                    {
                        arrstr[count, 0] = RecipientComment[i, 0];
                        arrstr[count, 1] = RecipientComment[i, 1];
                        arrstr[count, 2] = RecipientComment[i, 2];
                        count++;
                    }
                }
                RecipientComment = new string[count, 3];
                for (int i = 0; i < count; i++)
                {
                    RecipientComment[i, 0] = arrstr[i, 0];
                    RecipientComment[i, 1] = arrstr[i, 1];
                    RecipientComment[i, 2] = arrstr[i, 2];
                }
                UpdateRecipientComments();
            }
        }
        #endregion
        #region Editing
        /// <summary>
        /// Flips the current setting rather than setting a fixed value, so two calls restore the
        /// original state.
        /// </summary>
        private void ChangeAllowWebBrowserDrop()
        {
            HTMLEditor.AllowWebBrowserDrop = !(HTMLEditor.AllowWebBrowserDrop);
        }

        /// <summary>
        /// After a Yes, resets the editor to a blank message: subject, attachments and layout are
        /// reset, the HTML document is reloaded and put into design mode, and placeholder text is
        /// pasted at the caret. The finally block resets the wizard, the open-project path and the
        /// changed flag even if the paste fails.
        /// </summary>
        private void toolNew_Click(object sender, EventArgs e)
        {
            bool _goahead = false;
            if (MessageBox.Show("Are you sure you want to create a new message?", "Message Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                _goahead = true;
            else
                _goahead = false;
            if (_goahead)
            {
                txtSubject.Text = "Message Subject";
                imageList3.Images.Clear();
                txtAttachment.Items.Clear();
                lstAttachment.Items.Clear();
                // Places the editor 15 pixels below the subject and sizes it to fill the panel
                // above the status strip, leaving a 10-pixel margin. With a panel Height of 600, a
                // strip of 22 and Top 60, the height is 600 - 22 - 60 - 10 = 508.
                HTMLEditor.Top = txtSubject.Top + txtSubject.Height + 15;
                HTMLEditor.Height = panelMessage.Height - statusStrip2.Height - HTMLEditor.Top - 10;
                // The text editor is given the same bounds so it overlays the HTML editor exactly.
                textEditorControl1.Top = HTMLEditor.Top;
                textEditorControl1.Height = HTMLEditor.Height;
                lblAttach.Visible = false; txtAttachment.Visible = false;
                ChangeAllowWebBrowserDrop();
                // Index 0 clears the body as HTML; any other index clears it as plain text.
                if (cmbHTML.SelectedIndex == 0)
                    htmldoc.body.innerHTML = "";
                else
                    htmldoc.body.innerText = "";
                htmldoc.bgColor = "";
                Application.DoEvents();
                HTMLEditor.DocumentText = "<html><body></body></html>";
                // DocumentText loads asynchronously. Pumping messages gives the new document time
                // to load before it is fetched and a selection range is taken from it.
                Application.DoEvents();
                Application.DoEvents();
                // DocumentText replaced the document, so htmldoc is fetched again. Without this it
                // would still point at the old document.
                htmldoc = HTMLEditor.Document.DomDocument as mshtml.IHTMLDocument2;
                // Design mode makes the new document editable in place.
                htmldoc.designMode = "On";
                this.toolFontSize.SelectedIndex = 2;
                string strval = "Please enter your message here!" + "\n";

                try
                {
                    // The range comes from the current selection, so the placeholder is inserted
                    // at the caret of the fresh document.
                    mshtml.IHTMLTxtRange MyTextRange = htmldoc.selection.createRange() as mshtml.IHTMLTxtRange;
                    MyTextRange.pasteHTML("");
                    MyTextRange.pasteHTML(strval);
                    // Collapsing to the end and selecting puts the caret just after the
                    // placeholder text.
                    MyTextRange.collapse(false);
                    MyTextRange.select();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    UpdateWizard(0, false);
                    // An empty CurrentOpenProject marks the message as not tied to any saved file.
                    CurrentOpenProject = "";
                    lblMessageEditor.Text = "    Message Editor - New";
                    HTMLEditorChanged = false;
                }
            }
        }

        /// <summary>
        /// Deletes the saved message fileName and its key file from the Messages folder, as the
        /// open dialog's Delete asks, and says so.
        /// </summary>
        private void DeleteSavedMessage(string fileName)
        {
            string messagesPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\\\Messages\\\\";
            // The key file name drops the last four characters of fileName and adds "-key.prj";
            // for "news.abc" that is "news-key.prj".
            string fkeyname = fileName.Substring(0, fileName.Length - 4) + "-key.prj";
            // File.Delete raises no error for a file that does not exist in an existing folder.
            System.IO.File.Delete(messagesPath + fileName);
            System.IO.File.Delete(messagesPath + fkeyname);
            MessageBox.Show("You have deleted the saved message \"" + fileName.Substring(0, fileName.Length - 4) + "\"", "Delete Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens or deletes a saved message chosen in the dialog, depending on the dialog's
        /// deleteflag.
        /// </summary>
        private void toolOpen_Click(object sender, EventArgs e)
        {
            SaveMessageDialog dlgmessage = new SaveMessageDialog();
            dlgmessage.DialogType = 2;
            if (dlgmessage.ShowDialog() == DialogResult.OK)
            {
                string _MapFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                string fname = _MapFilePath + "\\\\Messages\\\\" + dlgmessage.FileName;
                if (dlgmessage.deleteflag)
                {
                    DeleteSavedMessage(dlgmessage.FileName);
                }
                else
                {
                    OpenMessage(fname);
                    // Keeps the full path of the opened message, while the recent-files entry
                    // below uses the name returned by the dialog.
                    CurrentOpenProject = fname;
                    UpdateWizard(0, true);
                    // Shows the message panel and hides the filtering, recipient and send panels,
                    // so only the editor is visible.
                    panelMessage.Visible = true;
                    panelFiltering.Visible = false;
                    panelRecipient.Visible = false;
                    panelSendMail.Visible = false;
                    SaveRecentFile(dlgmessage.FileName);
                    // Mirrors the loaded body into the source-text editor, wrapped in an HTML
                    // element.
                    textEditorControl1.Text = "<HTML>" + htmldoc.body.outerHTML + "</HTML>";
                }


            }
        }

        private void toolSave_Click(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
