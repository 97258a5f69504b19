/*
 * Loads a mailing list from the first worksheet of an Excel workbook through Excel interop and
 * handles several events of the main window. ProcessWorkbook and ReadFromXLS follow the same path.
 * Each starts Excel, opens the file and reads the used range as one object array. It keeps the
 * rows that have any non-empty cell, builds headers from the first kept row or from generic names,
 * bulk-adds the rows to a list view, then quits Excel and releases its COM objects in finally.
 * ProcessWorkbook can append to and sort the recipient list, while ReadFromXLS always replaces
 * lstMaillingList. Both ReturnEmailAddressColumn overloads store their answer in the shared
 * emailaddresscol field, which Sorting and the filter handlers depend on. The two download methods
 * save block and bounce records from a web API as CSV files in the settings folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.Mail;
using System.IO;
using System.Web;
using System.Reflection;
using System.Runtime.InteropServices;
using static AutoMailer.License;
using System.Drawing;
using System.Diagnostics;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;


namespace AutoMailer
{
    public partial class frmMain : Form
    {
        // process .XLSX type

        public void ProcessWorkbook(bool clearflag, string FileName, bool Sort, int OrderType, int RowTitleOpt)
        {
            // When clearflag is true, the rows and columns shown are replaced. When it is false,
            // the new rows are appended under the existing columns, and the column counts are
            // compared further down.
            if (clearflag)
            {
                lstview_recipients.Items.Clear();
                lstview_recipients.Columns.Clear();
            }
            Excel.Application myXLS = new Excel.Application();
            if (myXLS == null)
            {
                MessageBox.Show("ERROR: EXCEL couldn't be started!"); Application.Exit();
            }

            Excel.Workbook myWB;
            try
            {
                myWB = myXLS.Workbooks.Open(FileName, Missing.Value, Missing.Value, true, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
            catch (Exception)
            {
                // A workbook that cannot be opened (locked, missing or damaged) leaves no Excel
                // running.
                myXLS.Quit();
                throw;
            }
            // Only the first worksheet is read; any other sheets in the workbook are ignored.
            Excel.Sheets mySheets = myWB.Worksheets;
            Excel.Worksheet mySheet = (Excel.Worksheet)mySheets.get_Item(1);
            try
            {
                

                // UsedRange runs from the first used cell to the last one, so blank rows inside it
                // come back as rows of nulls, which the row loop below drops.
                Excel.Range UsedRng = mySheet.UsedRange;
                int rows = 0;
                int cols = 0;
                if (UsedRng != null)
                {
                    rows = UsedRng.Rows.Count;
                    cols = UsedRng.Columns.Count;
                }

                // get_Value on a multi-cell range gives a 1-based array indexed [row, column],
                // which is why every index below adds 1.
                object[,] literalArr = (object[,])(UsedRng.get_Value(Missing.Value));

                // The column count runs to the last non-empty cell of the first used row, not to
                // the used range's width. A first row of "Email", "Name", "", "" gives 2 columns
                // even when the range is 4 wide, and "Email", "", "Name" gives 3.
                int titlecols = 0;
                for (int i = 0; i < literalArr.GetLength(1); i++)
                    if (literalArr[1, i + 1] != null)
                        if (literalArr[1, i + 1].ToString() != "")
                            titlecols = i + 1;

                // From here on, cols follows the title-row count rather than the range width, so
                // the headers and the append-mode comparison both use it.
                if (cols != titlecols)
                    cols = titlecols;
                // tall counts the rows kept. idnlist_ holds them as string arrays, with every null
                // cell turned into "".
                int tall = 0;
                List<string[]> idnlist_ = new List<string[]>();
                bool flag_ = false;

                // A row is kept when any cell has non-empty text; the inner loop stops at the
                // first such cell. For example, rows (a, null), (null, null) and ("", x) keep the
                // first and third rows.
                for (int i = 0; i < literalArr.GetLength(0); i++)
                {
                    // An exception while reading one row drops only that row; the rest are still
                    // processed.
                    try
                    {
                        flag_ = false;
                        // d is as wide as the whole used range, not cols, so each kept row carries
                        // every column, including those to the right of the last title cell.
                        string[] d = new string[literalArr.GetLength(1)];
                        for (int j = 0; j < literalArr.GetLength(1); j++)
                        {
                            if (literalArr[i + 1, j + 1] != null)
                                if (literalArr[i + 1, j + 1].ToString() != "")
                                {
                                    flag_ = true;
                                    break;
                                }
                                else
                                {
                                    flag_ = false;
                                }
                        }
                        if (flag_)
                        {
                            for (int j = 0; j < literalArr.GetLength(1); j++)
                                if (literalArr[i + 1, j + 1] != null)
                                    d[j] = literalArr[i + 1, j + 1].ToString();
                                else
                                    d[j] = "";
                            idnlist_.Add(d);
                            tall++;
                        }
                    }
                    catch (Exception)
                    { }
                }
                // Headers are built only when the list was cleared. Appending keeps the columns
                // already shown.
                if (clearflag)
                {
                    if (cols > 1)
                    {
                        // With a title row, each header is that row's cell text with double quotes
                        // removed. The first header is padded with seven leading spaces.
                        if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
                        {
                            lstview_recipients.Columns.Add("       " + Convert.ToString(literalArr[1, 1]).Replace("\"", ""));

                            for (int i = 1; i < cols; i++)
                                lstview_recipients.Columns.Add(Convert.ToString(literalArr[1, i + 1]).Replace("\"", ""));
                        }
                        else
                        {
                            // Without a title row, headers are numbered with two digits. For cols
                            // = 3 this gives "Column-00", "Column-01" and "Column-02", and the
                            // first one is padded.
                            lstview_recipients.Columns.Add("       Column-00");
                            for (int i = 1; i < cols; i++)
                                lstview_recipients.Columns.Add("Column-" + i.ToString("00"));

                        }
                    }
                    else
                    {
                        // With a single column, the header is either the first cell's text or the
                        // fixed "Email Address" label.
                        if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
                            lstview_recipients.Columns.Add("       " + Convert.ToString(literalArr[1, 1]).Replace("\"", ""));
                        else
                            lstview_recipients.Columns.Add("        Email Address");
                    }
                }
                else
                {
                    // Append mode compares this file's column count with the columns already
                    // shown. Answering No returns before any rows are added.
                    if (cols != lstview_recipients.Columns.Count)
                        if (MessageBox.Show("The mailing list that you want to load does not match with the previously loaded mailing list! Do you want to continue?", "Recipient", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                        {
                            myWB.Close(false, Missing.Value, Missing.Value);
                            myXLS.Quit();
                            return;
                        }
                }

                // Every column gets width 200, including columns that were already shown in append
                // mode.
                for (int i = 0; i < lstview_recipients.Columns.Count; i++)
                    lstview_recipients.Columns[i].Width = 200;

                int count = 0;
                // With a title row, the first kept row is taken as the title and skipped. For tall
                // = 5, items has length 4 and is filled from idnlist_[1] to idnlist_[4].
                int start = (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes ? 1 : 0);

                ListViewItem[] items;
                if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
                    items = new ListViewItem[tall - 1];
                else
                    items = new ListViewItem[tall];

                // For each row, the first cell becomes the item text and each later cell a
                // sub-item, across the full array width rather than cols.
                for (int i = start; i < tall; i++)
                {
                    string[] linetext = idnlist_[i];
                    ListViewItem litem = new ListViewItem();
                    // skip repeated title for Excel Sheet
                    for (int j = 0; j < literalArr.GetLength(1); j++)
                    {
                        if (j == 0)
                            litem = new ListViewItem(linetext[j]);
                        else
                            litem.SubItems.Add(linetext[j]);
                    }
                    items[count] = litem;
                    count++;
                }

                // BeginUpdate and EndUpdate hold back repainting while AddRange inserts all the
                // rows in one call.
                lstview_recipients.BeginUpdate();
                lstview_recipients.Items.AddRange(items);
                lstview_recipients.EndUpdate();

                // The count shown is the list's total, so after an append it includes the rows
                // that were loaded earlier.
                toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";
                // Sorting runs only when asked for and when rows exist. The email column is found
                // first, stored in the emailaddresscol field and passed to Sorting with OrderType.
                if (Sort)
                {
                    if (lstview_recipients.Items.Count > 0)
                    {
                        emailaddresscol = ReturnEmailAddressColumn(lstview_recipients);
                        Sorting(emailaddresscol, lstview_recipients, OrderType);
                    }
                }
                chkSelectAll.Visible = (lstview_recipients.Items.Count > 0);
                // The normal path passes Missing for SaveChanges, while the error path passes
                // false.
                myWB.Close(Missing.Value, Missing.Value, Missing.Value);
                myXLS.Quit();
            }
            catch (Exception err)
            { 
                // The error is shown and its stack trace logged, then the workbook is closed
                // unsaved and Excel is quit. The exception is rethrown, so the caller receives it
                // after the user has already seen the message.
                MessageBox.Show(err.Message, "Error Open Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("ProcessWorkbook: "+err.StackTrace);
                myWB.Close(false, Missing.Value, Missing.Value);
                myXLS.Quit();
                throw;
            }
            finally
            {
                // Collecting and waiting for finalizers before the final releases frees the
                // wrappers of intermediate COM objects such as UsedRange and its Rows and Columns.
                // Otherwise the Excel process can stay alive after Quit. Objects that are not COM
                // objects (no Excel process behind them) have nothing to release.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // finally also runs after the early return in append mode and after the rethrow.
                // It releases the sheets, the sheet, the workbook and the application, children
                // before their parents.
                if (Marshal.IsComObject(mySheets)) Marshal.FinalReleaseComObject(mySheets);
                if (Marshal.IsComObject(mySheet)) Marshal.FinalReleaseComObject(mySheet);
                if (Marshal.IsComObject(myWB)) Marshal.FinalReleaseComObject(myWB);
                if (Marshal.IsComObject(myXLS)) Marshal.FinalReleaseComObject(myXLS);
                myXLS = null;
            }

        }

        /// <summary>
        /// Copies each monitor row's address (sub-item 1) and status (sub-item 2) into a
        /// SystemLogReport and shows it modally. An error is shown and its stack trace logged.
        /// </summary>
        private void btnError_Click(object sender, EventArgs e)
        {
            try
            {
                SystemLogReport report = new SystemLogReport();
                // The report array is sized to the row count, and each element is filled in place
                // through its index.
                report.Report = new SystemLogReport.SendingReport[lstMonitor.Items.Count];
                for (int i = 0; i < lstMonitor.Items.Count; i++)
                {
                    report.Report[i].EmailAddress = lstMonitor.Items[i].SubItems[1].Text;
                    report.Report[i].Status = lstMonitor.Items[i].SubItems[2].Text;
                }
                report.Text = "Send Email Log";
                report.ShowDialog();
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "Send Email Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("btnError_Click: "+Err.StackTrace);
            }
        }

        private void btnStopSend_Click(object sender, EventArgs e)
        {
            // Stopping only lowers the two shared flags. Whatever reads SendingFlag and
            // PauseSendingFlag has to notice the change.
            SendingFlag = false;
            PauseSendingFlag = false;
        }

        private void txtSubject_TextChanged(object sender, EventArgs e)
        {
            // "Message Subject" is treated as placeholder text. Any other text, even an empty
            // subject, marks wizard step 0 as done.
            if (txtSubject.Text != "Message Subject")
            {
                UpdateWizard(0, true);
            }
        }

        /// <summary>
        /// wizardstep[step] records whether a step is complete. A pending step shows its button and
        /// a completed step shows its picture. A bad index or a null array is swallowed without
        /// notice.
        /// </summary>
        private void UpdateWizard(int step, bool value)
        {
            try
            {
                wizardstep[step] = value;
                btnStep[step].Visible = !wizardstep[step];
                picWizard[step].Visible = wizardstep[step];
            }
            catch (Exception)
            { }
        }

        private void toolbarWizard_Click(object sender, EventArgs e)
        {
            // The wizard toolbar button hides itself once the wizard has been built.
            CreateWizard();
            toolbarWizard.Visible = false;
        }

        /// <summary>
        /// Rebuilds the monitor list so that it holds only the rows whose status is not exactly
        /// "Sent". Failed rows, error rows and rows with a blank status are all kept for another
        /// attempt.
        /// </summary>
        private void btnRetry_Click(object sender, EventArgs e)
        {
            try
            {
                // Two parallel arrays grow by one slot per kept row through Redim. idnlist holds
                // the address and idnrow holds the row text.
                string[] idnlist = new string[0];
                string[] idnrow = new string[0];
                //reorganize the listview
                int ctr = 0;

                // organize failed and error, and empty/null emails
                for (int i = 0; i < lstMonitor.Items.Count; i++)
                {
                    // The comparison is exact and case-sensitive, so any status text other than
                    // "Sent" counts as not sent.
                    if (lstMonitor.Items[i].SubItems[2].Text != "Sent") // not sent
                    {
                        Redim(ref idnlist, ctr + 1);
                        Redim(ref idnrow, ctr + 1);
                        idnlist[ctr] = lstMonitor.Items[i].SubItems[1].Text;
                        idnrow[ctr] = lstMonitor.Items[i].Text;
                        ctr++;
                    }
                }
                // The list is cleared only after every kept row has been copied out.
                lstMonitor.Items.Clear();

                // Each retried row keeps its own number, which ConvertMergeData uses to find the
                // recipient's data; status columns are cleared and the image reset to index 1.
                for (int i = 0; i < ctr; i++)
                { 
                    ListViewItem item1 = new ListViewItem(idnrow[i]);
                    item1.SubItems.Add(idnlist[i]);
                    item1.SubItems.Add("");
                    item1.SubItems.Add("");
                    lstMonitor.Items.Add(item1);

                    // Turning off UseItemStyleForSubItems lets the status sub-item carry its own
                    // colour, and here it is reset to black.
                    lstMonitor.Items[i].UseItemStyleForSubItems = false;
                    lstMonitor.Items[i].SubItems[2].ForeColor = Color.Black;
                    lstMonitor.Items[i].ForeColor = Color.Black;
                    lstMonitor.Items[i].ImageIndex = 1;
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "Retry Sending Emails", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("btnRetry_Click: " + Err.StackTrace);
            }
            
        }

        /// <summary>
        /// Shows the License dialog modally, then reads the stored value back from the registry and
        /// sets RegisteredLicense, licensekey, MaxEmailCount and the window title from it.
        /// </summary>
        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            License license = new License();
            license.ShowDialog();

            try
            {
                string secretkey = "";
                secretkey = Properties.Resources.secretkey;
                // ReadRegistryKey gets the resource string as its third argument. An empty result
                // means no registration is stored.
                string secretkey2 = ReadRegistryKey(@"HKEY_CURRENT_USER\MailerTest", "Secret", secretkey);
                if (secretkey2 == "")
                {
                    RegisteredLicense = false;
                    this.Text = "Thunder Mailer (Unregistered Version)";
                }
                else
                {
                    // The stored value is read as a MAC address followed by 42 characters. The
                    // first 38 of these form the license key and the last 4 form the email limit,
                    // so a value shorter than 42 characters makes Substring throw, which the catch
                    // reports.
                    List<string> macs = GetMacAddress();
                    foreach (string mac in macs)
                    {
                        if (mac == secretkey2.Substring(0, secretkey2.Length - 42))
                        {
                            string registerlicense = secretkey2.Substring(mac.Length, secretkey2.Length - mac.Length);
                            // The 38 characters are split into groups of 10, 8, 8, 6 and 6 and
                            // joined with hyphens, giving a 42-character display key.
                            licensekey = registerlicense.Substring(0, 10) + "-" + registerlicense.Substring(10, 8) + "-" + registerlicense.Substring(18, 8) + "-" + registerlicense.Substring(26, 6) + "-" + registerlicense.Substring(32, 6);

                            RegisteredLicense = true;
                            // The last four characters must parse as an integer, or
                            // Convert.ToInt32 throws into the catch below.
                            MaxEmailCount = Convert.ToInt32(secretkey2.Substring(secretkey2.Length - 4));
                            this.Text = "Thunder Mailer (Registered Version)";
                        }
                    }
                    // When RegisteredLicense is still false after the loop, the stored value is
                    // logged and deleted from the registry, and the process exits at once with
                    // code 0.
                    if (!RegisteredLicense)
                    {   
                        MessageBox.Show("Fatal Error! Please check with your administrator", "Error");
                        SystemErrorLogWrite("Invalid Registration License: " + secretkey2);
                        DeleteRegistryKey("MailerTest", "Secret");
                        Environment.Exit(0);
                    }
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString(), "Register License", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("registerToolStripMenuItem_click: " + err.StackTrace.ToString());
            }
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddAttachment();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While sending, the user must confirm the exit. Answering No cancels the close.
            if (SendingFlag)
            {
                if (MessageBox.Show("Emails sending is in the progress, do you really want to exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // All three branches log "System stopped." and end with Environment.Exit, which ends
            // the process rather than letting the normal form close finish.
            if (serverthread != null)
            {
                if (serverthread.IsAlive)
                {
                    // After "close" is sent, the loop pumps messages until closesuccess is set
                    // true somewhere else. The loop has no timeout.
                    closesuccess = false;
                    ServerSend("close");

                    while (!closesuccess)
                    {
                        Application.DoEvents();
                    }
                    client.Close();
                    stream.Close();

                    SystemLogWrite("System stopped.");
                    Environment.Exit(0);
                }
                else
                {   
                    client.Close();
                    stream.Close();
                    SystemLogWrite("System stopped.");
                    Environment.Exit(0);
                }
            }
            else
            {
                SystemLogWrite("System stopped.");
                Environment.Exit(0);
            }
        }

        private void btnBouncesEmail_Click(object sender, EventArgs e)
        {
            FilterFromFile(bouncesFName, listBox3, FilterBounces);
        }

        /// <summary>
        /// The Mail Servers panel's lists: filters the mailing list against the file chosen in
        /// Filter Files, listing its entries in the given box.
        /// </summary>
        private void FilterFromFile(string fileName, ListBox entries, Action<string> filter)
        {
            // Filtering runs only when the file exists, and the filter buttons are disabled while
            // it runs.
            if (File.Exists(fileName))
            {
                // The filter buttons stay disabled while the filter runs. ReturnEmailAddressColumn
                // is called first only to set the emailaddresscol field, and its return value is
                // discarded.
                DisabledFilterButtons();
                entries.Items.Clear();
                ReturnEmailAddressColumn(lstMaillingList);
                filter(fileName);
                EnabledFilterButtons();
            }
        }

        private void btnBlockedEmails_Click(object sender, EventArgs e)
        {
            FilterFromFile(blockedFName, listBox2, FilterBlocked);
        }

        private void btnInvalidEmails_Click(object sender, EventArgs e)
        {
            FilterFromFile(invalidFName, listBox4, FilterInvalid);
        }

        private void btnSpamreports_Click(object sender, EventArgs e)
        {
            FilterFromFile(spamFName, listBox5, FilterSpam);
        }

        private void btnUnsubscribes_Click(object sender, EventArgs e)
        {
            FilterFromFile(unsubscribeFName, listBox6, FilterUnsubscribe);
        }

        private void btnCloseDownload_Click(object sender, EventArgs e)
        {
            panelMailServer.Visible = false;
        }
        
        /// <summary>
        /// Like ProcessWorkbook, but it always replaces lstMaillingList, never sorts, and shows a
        /// loading panel while Excel works.
        /// </summary>
        public void ReadFromXLS(string FileName, int RowTitleOpt)
        {
            lstMaillingList.Items.Clear();
            lstMaillingList.Columns.Clear();

            // Centres the loading panel over the list and centres its label in the space to the
            // right of the picture.
            panelLoading_Filter.Left = lstMaillingList.Left + lstMaillingList.Width / 2 - panelLoading_Filter.Width / 2;
            panelLoading_Filter.Top = lstMaillingList.Top + lstMaillingList.Height / 2 - panelLoading_Filter.Height / 2;
            lblFilter.Text = "Loading ... ";
            lblFilter.Left = pictureBox2.Width + (panelLoading_Filter.Width - pictureBox2.Width) / 2 - lblFilter.Width / 2;
            panelLoading_Filter.Visible = true;
            // DoEvents lets the panel paint before the Excel calls block the UI thread.
            Application.DoEvents();

            Excel.Application myXLS = new Excel.Application();
            if (myXLS == null)
            {
                MessageBox.Show("ERROR: EXCEL couldn't be started!"); Application.Exit();
            }

            Excel.Workbook myWB;
            try
            {
                myWB = myXLS.Workbooks.Open(FileName, Missing.Value, Missing.Value, true, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
            catch (Exception)
            {
                // A workbook that cannot be opened (locked, missing or damaged) leaves no Excel
                // running.
                myXLS.Quit();
                // The loading panel is hidden before the open failure is rethrown.
                panelLoading_Filter.Visible = false;
                throw;
            }
            Excel.Sheets mySheets = myWB.Worksheets;
            Excel.Worksheet mySheet = (Excel.Worksheet)mySheets.get_Item(1);

            try
            {
                
                Excel.Range UsedRng = mySheet.UsedRange;
                int rows = 0;
                int cols = 0;
                if (UsedRng != null)
                {
                    rows = UsedRng.Rows.Count;
                    cols = UsedRng.Columns.Count;
                }

                object[,] literalArr = (object[,])(UsedRng.get_Value(Missing.Value));

                int tall_ = 0;
                List<string[]> idnlist_ = new List<string[]>();
                bool flag_ = false;
                for (int i = 0; i < literalArr.GetLength(0); i++)
                {
                    try
                    {
                        flag_ = false;
                        string[] d = new string[literalArr.GetLength(1)];
                        for (int j = 0; j < literalArr.GetLength(1); j++)
                        {
                            if (literalArr[i + 1, j + 1] != null)
                                if (literalArr[i + 1, j + 1].ToString() != "")
                                {
                                    flag_ = true;
                                    break;
                                }
                                else
                                {
                                    flag_ = false;
                                }
                        }
                        if (flag_)
                        {
                            for (int j = 0; j < literalArr.GetLength(1); j++)
                                if (literalArr[i + 1, j + 1] != null)
                                    d[j] = literalArr[i + 1, j + 1].ToString();
                                else
                                    d[j] = "";
                            idnlist_.Add(d);
                            tall_++;
                        }
                    }
                    catch (Exception)
                    { }
                }

                // Here cols is the full used-range width, not the title-row count used by
                // ProcessWorkbook. Blank title cells therefore still produce columns, with empty
                // headers because Convert.ToString(null) gives "".
                if (cols > 1)
                {
                    if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
                    {
                        lstMaillingList.Columns.Add("       " + Convert.ToString(literalArr[1, 1]).Replace("\"", ""));

                        for (int i = 1; i < cols; i++)
                            lstMaillingList.Columns.Add(Convert.ToString(literalArr[1, i + 1]).Replace("\"", ""));
                    }
                    else
                    {
                        lstMaillingList.Columns.Add("       Column-00");
                        for (int i = 1; i < cols; i++)
                            lstMaillingList.Columns.Add("Column-" + i.ToString("00"));
                    }
                }
                else
                {
                    if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
                        lstMaillingList.Columns.Add("       " + Convert.ToString(literalArr[1, 1]).Replace("\"", ""));
                    else
                        lstMaillingList.Columns.Add("        Email Address");
                }

                for (int i = 0; i < cols; i++)
                    lstMaillingList.Columns[i].Width = 200;

                
                int count = 0;
                int start = (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes ? 1 : 0);

                ListViewItem[] items;
                if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
                    items = new ListViewItem[tall_ - 1];
                else
                    items = new ListViewItem[tall_];

                for (int i = start; i < tall_; i++)
                {
                    string[] linetext = idnlist_[i];
                    ListViewItem litem = new ListViewItem();
                    // skip repeated title for Excel Sheet
                    for (int j = 0; j < literalArr.GetLength(1); j++)
                    {
                        if (j == 0)
                            litem = new ListViewItem(linetext[j]);
                        else
                            litem.SubItems.Add(linetext[j]);
                    }
                    items[count] = litem;
                    count++;
                }

                lstMaillingList.BeginUpdate();
                lstMaillingList.Items.AddRange(items);
                lstMaillingList.EndUpdate();
                // The total label shows the number of rows loaded, which excludes the title row
                // when there is one.
                lblTotalRecipients.Text = lstMaillingList.Items.Count.ToString();
                panelLoading_Filter.Visible = false;

                // chkSelectAll follows this list's row count, just as ProcessWorkbook makes it
                // follow the recipient list.
                chkSelectAll.Visible = (lstMaillingList.Items.Count > 0);
                myWB.Close(Missing.Value, Missing.Value, Missing.Value);
                myXLS.Quit();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error Open Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("ReadFromXLS: " + err.StackTrace);
                // The error path closes the workbook unsaved, quits Excel and hides the panel,
                // then rethrows to the caller.
                myWB.Close(false, Missing.Value, Missing.Value);
                myXLS.Quit();
                panelLoading_Filter.Visible = false;
                throw;
            }
            finally
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (Marshal.IsComObject(mySheets)) Marshal.FinalReleaseComObject(mySheets);
                if (Marshal.IsComObject(mySheet)) Marshal.FinalReleaseComObject(mySheet);
                if (Marshal.IsComObject(myWB)) Marshal.FinalReleaseComObject(myWB);
                if (Marshal.IsComObject(myXLS)) Marshal.FinalReleaseComObject(myXLS);
                myXLS = null;
                // The panel is hidden again in finally, so it never stays visible on any path out
                // of the method.
                panelLoading_Filter.Visible = false;
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when the button is checked and when it is unchecked.
            NewMailList = OriginalMailList;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            string text = OriginalMailList;
            // The suggested name drops the last four characters and appends "-bak.csv", so
            // "list.csv" becomes "list-bak.csv".
            saveFileDialog1.FileName = text.Substring(0, text.Length - 4) + "-bak.csv";
            saveFileDialog1.DefaultExt = "*.CSV";

            saveFileDialog1.ShowDialog();
            // The dialog's result is not checked, so NewMailList takes whatever FileName holds
            // after the dialog closes.
            NewMailList = saveFileDialog1.FileName;
            
        }

        private int ReturnEmailAddressColumn(ListView lstview)
        {
            try
            {
                try
                {
                    if (lstview.Items.Count >= 1)
                    {
                        for (int j = 0; j < lstview.Items.Count; j++)
                        {
                            // The field is reset for every row, so a result can only come from the
                            // row where the scan stops.
                            emailaddresscol = -1;
                            if (ValidEmail.IsValidEmailAddress(lstview.Items[j].Text) == true)
                            {
                                emailaddresscol = 0;
                                break;
                            }

                            for (int i = 0; i < lstview.Columns.Count; i++)
                            {
                                // A row with fewer sub-items than columns makes SubItems throw.
                                // The inner catch shows the message and the field keeps whatever
                                // value it had when the exception was thrown.
                                if (ValidEmail.IsValidEmailAddress(lstview.Items[j].SubItems[i].Text) == true)
                                {
                                    emailaddresscol = i;
                                    break;
                                }
                            }

                            if (emailaddresscol != -1)
                            {
                                break;
                            }
                            
                        }
                    }
                    else
                    {
                        emailaddresscol = -1; // no rows
                    }
                }
                catch (Exception Err)
                {
                    MessageBox.Show(Err.Message, "Return Email Address Column", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception Err)
            {
                // The outer catch logs only what escapes the inner catch.
                SystemErrorLogWrite("ReturnEmailAddressColumn->listview: "+ Err.StackTrace);
            }
            return emailaddresscol;
        }

        /// <summary>
        /// Returns the index of the first element that is a valid address, or -1 when none is. It
        /// also stores that index in emailaddresscol.
        /// </summary>
        private int ReturnEmailAddressColumn(string[] arraylist)
        {
            try
            {
                // An empty array leaves emailaddresscol unchanged and returns its current value. A
                // null array throws here, and the error is logged before the current field is
                // returned.
                if (arraylist.Length >= 1)
                {
                    for (int j = 0; j < arraylist.Length; j++)
                    {
                        emailaddresscol = -1;
                        if (ValidEmail.IsValidEmailAddress(arraylist[j]) == true)
                        {
                            emailaddresscol = j;
                            break;
                        }

                        if (emailaddresscol != -1)
                        {
                            break;
                        }

                    }
                }
            }
            catch (Exception err)
            {
                SystemErrorLogWrite("ReturnEmailAddressColumn->string: "+err.StackTrace);
            }
            return emailaddresscol;
        }

        private void toolbarDownload_Click(object sender, EventArgs e)
        {
            // Centres the panel in the form and refills the server list from the MailServer array,
            // which FillMailServers fills first.
            panelMailServer.Left = (this.Width - panelMailServer.Width) / 2;
            panelMailServer.Top = (this.Height - panelMailServer.Height) / 2;

            lstMailServer.Items.Clear();
            FillMailServers();
            for (int i = 0; i < MailServer.Length; i++)
                lstMailServer.Items.Add(MailServer[i]);

            panelMailServer.Visible = true;
        }

        

        /// <summary>
        /// Returns true when the service answered with a message element, or when the download
        /// failed; a failure is reported and logged.
        /// </summary>
        private bool DownloadSendgridBlocked(string Username, string Password)
        {
            bool eror = false;
            try
            {
                // XmlTextReader fetches the XML from the URL built from SendgridApi, the blocks
                // endpoint, the two credentials as query parameters and date=1.
                XmlTextReader reader = new XmlTextReader(SendgridApi + "blocks.get.xml?api_user=" + Username + "&api_key=" + Password + "&date=1");
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.DtdProcessing = DtdProcessing.Ignore;

                // Fields are copied into the current record as their elements appear, and the
                // record is added to the list when its closing block tag is reached.
                List<downloademail> bounce_ = new List<downloademail>();
                downloademail bounce = new downloademail();
                while (reader.Read())
                {
                    // A value is taken only when a text node directly follows the element's start
                    // tag. An empty element leaves the field empty.
                    if (reader.NodeType.ToString() == "Element")
                    {
                        switch (reader.Name)
                        {
                            case "message":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                    MessageBox.Show("Error downloading blocked emails: " + reader.Value, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // An error is flagged even when the message element has no text,
                                // and a later EndElement named message flags it again.
                                eror = true;
                                break;
                            case "email":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.email = reader.Value;
                                }
                                break;
                            case "status":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.status = reader.Value;
                                }
                                break;
                            case "reason":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.reason = reader.Value;
                                }
                                break;
                            case "created":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.created = reader.Value;
                                }
                                break;
                            default:
                                break;
                        }

                    }
                    if (reader.NodeType.ToString() == "EndElement")
                    {
                        if (reader.Name == "block")
                        {
                            bounce_.Add(bounce);
                            // The next record starts empty, so a field it lacks is not taken from this one.
                            bounce = new downloademail();
                        }
                        if (reader.Name == "message")
                        {
                            eror = true;
                        }
                    }
                }
                reader.Close();
                // The CSV is written only when no error was flagged. Otherwise any earlier
                // blocked.CSV is left as it was.
                if (!(eror))
                {

                    string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                    // Adding a string to dir_ yields the path text it was built from, so the file
                    // is written to the settings folder under the executable's folder.
                    DirectoryInfo dir_ = new DirectoryInfo(AppPath + "\\\\" + "settings" + @"\\");

                    // StreamWriter with just a path overwrites any existing file.
                    StreamWriter SendTextFile = new StreamWriter(dir_ + "blocked.CSV");
                    string quote = Convert.ToString('"');
                    // Each record becomes one line of four quoted fields in the order email,
                    // status, reason, created. The last comma is trimmed, giving "e","s","r","c".
                    for (int i = 0; i < bounce_.Count; i++)
                    {
                        string line = "";
                        line = line + quote + bounce_[i].email + quote + ",";
                        line = line + quote + bounce_[i].status + quote + ",";
                        line = line + quote + bounce_[i].reason + quote + ",";
                        line = line + quote + bounce_[i].created + quote + ",";
                        line = line.Substring(0, line.Length - 1);
                        SendTextFile.WriteLine(line);
                    }
                    SendTextFile.Close();
                }
            }
            catch (Exception err)
            {
                // A network, XML or file error is shown and logged, and the method returns true.
                MessageBox.Show("Error downloading blocked emails: " + err.Message, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                eror = true;
                SystemErrorLogWrite("DownloadSendgridBlocked: " + err.StackTrace);
            }
            return eror;
        }

        /// <summary>
        /// Returns true when the service answered with an error element, or when the download
        /// failed; a failure is reported and logged.
        /// </summary>
        private bool DownloadSendgridBounces(string Username, string Password)
        {
            bool eror = false;
            try
            {
                // Works like DownloadSendgridBlocked, except that it reads the bounces endpoint,
                // treats an error element as the failure signal, ends each record at a closing
                // bounce tag and writes bounces.CSV.
                XmlTextReader reader = new XmlTextReader(SendgridApi + "bounces.get.xml?api_user=" + Username + "&api_key=" + Password + "&date=1");
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.DtdProcessing = DtdProcessing.Ignore;

                List<downloademail> bounce_ = new List<downloademail>();
                downloademail bounce = new downloademail();
                while (reader.Read())
                {
                    if (reader.NodeType.ToString() == "Element")
                    {
                        switch (reader.Name)
                        {
                            case "error":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                    MessageBox.Show("Error downloading bounces emails: " + reader.Value, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // As with message in the blocked download, error is flagged even
                                // when the element has no text.
                                eror = true;
                                break;
                            case "email":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.email = reader.Value;
                                }
                                break;
                            case "status":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.status = reader.Value;
                                }
                                break;
                            case "reason":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.reason = reader.Value;
                                }
                                break;
                            case "created":
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    bounce.created = reader.Value;
                                }
                                break;
                            default:
                                break;
                        }

                    }
                    if (reader.NodeType.ToString() == "EndElement")
                    {
                        if (reader.Name == "bounce")
                        {
                            bounce_.Add(bounce);
                            // The next record starts empty, so a field it lacks is not taken from this one.
                            bounce = new downloademail();
                        }
                        if (reader.Name == "error")
                        {
                            eror = true;
                        }
                    }
                }
                reader.Close();
                // The file is written only on success, so any earlier bounces.CSV survives a
                // failed download.
                if (!(eror))
                {

                    string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                    DirectoryInfo dir_ = new DirectoryInfo(AppPath + "\\\\" + "settings" + @"\\");

                    // The file is overwritten in the same settings folder that the blocked
                    // download uses.
                    StreamWriter SendTextFile = new StreamWriter(dir_ + "bounces.CSV");
                    string quote = Convert.ToString('"');
                    for (int i = 0; i < bounce_.Count; i++)
                    {
                        string line = "";
                        line = line + quote + bounce_[i].email + quote + ",";
                        line = line + quote + bounce_[i].status + quote + ",";
                        line = line + quote + bounce_[i].reason + quote + ",";
                        line = line + quote + bounce_[i].created + quote + ",";
                        line = line.Substring(0, line.Length - 1);
                        SendTextFile.WriteLine(line);
                    }
                    SendTextFile.Close();
                }                
            }
            catch (Exception Err)
            {
                // The error is shown and logged, and the method returns true.
                MessageBox.Show("Error downloading bounces emails: " + Err.Message, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                eror = true;
                SystemErrorLogWrite("DownloadSendgridBounces: " + Err.StackTrace);
            }
            return eror;
        }

      
    }
      
    
}
