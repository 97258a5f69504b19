/*
 * Downloads three suppression lists from the SendGrid web API as XML: invalid addresses, spam
 * reports and unsubscribes. Each list is rewritten as a quoted CSV file under the settings folder.
 * The same part of the form also handles toolbar and menu actions for the log viewer, templates,
 * test messages and the recipient editor. The recipient editor copies its ListView into a 2D
 * string array to reorder rows randomly, and saves rows as CSV under MailingList. It then stores
 * sender details for each saved list in settings\recipientprop.db. Three timers count ticks up to
 * configured limits, then stop themselves and set form-level flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Resources;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using System.Xml;

using mshtml;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services.Protocols;
using ICSharpCode.TextEditor;
using System.Net.Mail;

namespace AutoMailer
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Variables

        // Classes structure variables

        struct downloademail
        {
            /// <summary>
            /// One downloaded record. The email, status, reason and created fields take the text of
            /// the XML element with the same name, and any the reply lacks stay null. Only the
            /// invalid-address download fills status and reason.
            /// </summary>
            public string email;
            public string status;
            public string enabled;
            public string reason;
            public string created;
        }

        #endregion

        /// <summary>
        /// Fetches the invalid-address list from SendGrid as XML and, unless the reply holds an
        /// &lt;error&gt; element, overwrites settings\invalidemail.CSV with it. Returns true when the
        /// service reported an error or the download failed (reported and logged). In that case
        /// the existing CSV is left as it was.
        /// </summary>
        private bool DownloadSendgridInvalid(string Username, string Password)
        {
            // True means failure. It becomes true on an error start tag, on an error end tag, or
            // in the catch block, and the CSV is written only while it stays false.
            bool Error = false;

            try
            {
                // The reader fetches the reply directly from this URL, which is built from the API
                // base, the endpoint name and the account name and key in the query string.
                XmlTextReader reader = new XmlTextReader(SendgridApi + "invalidemails.get.xml?api_user=" + Username + "&api_key=" + Password + "&date=1");
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                // With DTD processing set to Ignore and no resolver, the reader skips any document
                // type declaration and loads no external entity.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;

                // Records are collected here first, so the CSV is opened only after the whole
                // reply has been read without an error element.
                List<downloademail> getemail = new List<downloademail>();
                downloademail temp = new downloademail();

                // Each start tag handled below is followed by one extra Read to reach its text.
                // The end-tag test after the switch then runs on whatever node that extra Read
                // reached.
                while (reader.Read())
                {
                    if (reader.NodeType.ToString() == "Element")
                    {
                        switch (reader.Name)
                        {
                            case "error":
                                // Moves to the error's content. Only a text node is shown to the
                                // user, but the flag is set in either case.
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    MessageBox.Show("Error downloading invalid emails: " + reader.Value, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    
                                };

                                Error = true;
                                break;

                            case "email":
                                // For an empty element such as <email></email>, this Read lands on
                                // the end tag, so the field keeps its previous value.
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.email = reader.Value;
                                }

                                break;

                            case "status":
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.status = reader.Value;
                                }

                                break;

                            case "reason":
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.reason = reader.Value;
                                }

                                break;

                            case "created":
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.created = reader.Value;
                                }

                                break;
                        };
                    }
                    ;

                    if (reader.NodeType.ToString() == "EndElement")
                    {
                        if (reader.Name == "invalidemail")
                        {
                            getemail.Add(temp);
                            // The next record starts empty, so a field it lacks is not taken from this one.
                            temp = new downloademail();
                        }

                        // An error end tag also marks the reply as failed. This covers an empty
                        // error element whose extra Read landed directly on the end tag.
                        if (reader.Name == "error")
                        {
                            Error = true;
                        }
                    }
                }
                reader.Close();

                if (Error == false)
                {
                    string AppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    // DirectoryInfo's string form is the path exactly as it was given, ending in
                    // separators, so the file name is appended to it directly.
                    DirectoryInfo di = new DirectoryInfo(AppPath + "\\" + "\\settings\\\\");
                    // StreamWriter creates or truncates the file, so the previous list is replaced
                    // in full. When the reply held no records, the file ends up empty.
                    StreamWriter sw = new StreamWriter(di + "invalidemail.CSV");
                    string quote = System.Convert.ToString('"');

                    for (int i = 0; i < getemail.Count; i++)
                    {
                        string line = "";
                        line = line + quote + getemail[i].email + quote + ",";
                        line = line + quote + getemail[i].status + quote + ",";
                        line = line + quote + getemail[i].reason + quote + ",";
                        line = line + quote + getemail[i].created + quote + ",";
                        line = line.Substring(0, line.Length - 1);

                        sw.WriteLine(line);
                    }

                    sw.Close();
                }
            }
            catch (Exception ed)
            {
                // A failure in the network fetch, the XML parsing or the file writing lands here.
                // The message is shown, the stack trace goes to the system error log and true is
                // returned.
                MessageBox.Show("Error downloading invalid emails: " + ed.Message, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Error = true;
                SystemErrorLogWrite("DownloadSendgridInvalid: " + ed.StackTrace);
            }

            return Error;
        }

        /// <summary>
        /// Follows the same read-then-write flow as DownloadSendgridInvalid, against the spam
        /// report endpoint. Only email and created are kept for each spamreport element, and they
        /// are written as two quoted columns to settings\spamreports.CSV. It returns true when the
        /// service sent an error element or an exception was caught.
        /// </summary>
        private bool DownloadSendgridSpam(string Username, string Password)
        {
            bool Error = false;

            try
            {
                // The query string carries the account name and key, and the reply is read
                // directly from this URL.
                XmlTextReader reader = new XmlTextReader(SendgridApi + "spamreports.get.xml?api_user=" + Username + "&api_key=" + Password + "&date=1");
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;

                List<downloademail> getemail = new List<downloademail>();
                downloademail temp = new downloademail();

                while (reader.Read())
                {
                    if (reader.NodeType.ToString() == "Element")
                    {
                        switch (reader.Name)
                        {
                            case "error":
                                // Moves to the error's content. Only a text node is shown to the
                                // user, but the flag is set in either case.
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    MessageBox.Show("Error downloading spam reports: " + reader.Value, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    
                                };

                                Error = true;
                                break;

                            case "email":
                                // For an empty element, this Read lands on the end tag, so the
                                // pending field keeps its previous value.
                                reader.Read();
                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.email = reader.Value;
                                }

                                break;

                            case "created":
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.created = reader.Value;
                                }

                                break;
                        };
                    }
                    ;

                    if (reader.NodeType.ToString() == "EndElement")
                    {
                        // Fields read since the previous closing spamreport tag form one row. A
                        // report with only an email gets a null created value, which is written as
                        // empty quotes.
                        if (reader.Name == "spamreport")
                        {
                            getemail.Add(temp);
                            // The next record starts empty, so a field it lacks is not taken from this one.
                            temp = new downloademail();
                        }

                        if (reader.Name == "error")
                        {
                            Error = true;
                        }
                    }
                }
                reader.Close();

                if (Error == false)
                {
                    string AppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    DirectoryInfo di = new DirectoryInfo(AppPath + "\\" + "\\settings\\\\");
                    // Truncating the file means the old spam report list is replaced in full once
                    // the reply has been read without an error.
                    StreamWriter sw = new StreamWriter(di + "spamreports.CSV");
                    string quote = System.Convert.ToString('"');

                    for (int i = 0; i < getemail.Count; i++)
                    {
                        string line = "";
                        line = line + quote + getemail[i].email + quote + ",";
                        line = line + quote + getemail[i].created + quote + ",";
                        line = line.Substring(0, line.Length - 1);

                        sw.WriteLine(line);
                    }

                    sw.Close();
                }
            }
            catch (Exception ed)
            {
                // Network, parse and write failures are shown to the user, logged with their stack
                // trace, and reported to the caller as true.
                MessageBox.Show("Error downloading spam reports: " + ed.Message, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Error = true;
                SystemErrorLogWrite("DownloadSendgridSpam: " + ed.StackTrace);
            }

            return Error;
        }

        private bool DownloadSendgridUnsubscribes(string Username, string Password)
        {
            bool Error = false;

            try
            {
                XmlTextReader reader = new XmlTextReader(SendgridApi + "unsubscribes.get.xml?api_user=" + Username + "&api_key=" + Password + "&date=1");
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;

                List<downloademail> getemail = new List<downloademail>();
                downloademail temp = new downloademail();

                while (reader.Read())
                {
                    if (reader.NodeType.ToString() == "Element")
                    {
                        switch (reader.Name)
                        {
                            case "error":
                                // Moves to the error's content. Only a text node is shown to the
                                // user, but the flag is set in either case.
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    MessageBox.Show("Error downloading unsubscribe emails: " + reader.Value, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    
                                };

                                Error = true;
                                break;

                            case "email":
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.email = reader.Value;
                                }

                                break;

                            case "created":
                                reader.Read();

                                if (reader.NodeType.ToString() == "Text")
                                {
                                    temp.created = reader.Value;
                                }

                                break;
                        };
                    }
                    ;

                    if (reader.NodeType.ToString() == "EndElement")
                    {
                        // A closing unsubscribe tag completes one record, and a fresh empty record
                        // is started after it.
                        if (reader.Name == "unsubscribe")
                        {
                            getemail.Add(temp);
                            // The next record starts empty, so a field it lacks is not taken from this one.
                            temp = new downloademail();
                        }

                        if (reader.Name == "error")
                        {
                            Error = true;
                        }
                    }
                }
                reader.Close();

                if (Error == false)
                {
                    string AppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    DirectoryInfo di = new DirectoryInfo(AppPath + "\\" + "\\settings\\\\");
                    // Truncating the file means the previous unsubscribe list is replaced only
                    // after a reply free of error elements has been read.
                    StreamWriter sw = new StreamWriter(di + "unsubscribes.CSV");
                    string quote = System.Convert.ToString('"');

                    for (int i = 0; i < getemail.Count; i++)
                    {
                        string line = "";
                        line = line + quote + getemail[i].email + quote + ",";
                        // Each row has exactly two quoted columns, because the trailing comma is
                        // removed on the next line.
                        line = line + quote + getemail[i].created + quote + ",";
                        line = line.Substring(0, line.Length - 1);

                        sw.WriteLine(line);
                    }

                    sw.Close();
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show("Error downloading unsubscribe emails: " + ed.Message, "Error downloading", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Error = true;
                SystemErrorLogWrite("DownloadSendgridUnsubscribes: " + ed.StackTrace);
            }

            return Error;
        }

        #region toolbarPanel

        /// <summary>
        /// Reads the whole log file and splits each line on tabs. The pieces are rejoined with a
        /// tab after each one, so "a\tb" becomes "a\tb\t". The lines are then shown in a modal
        /// SystemLogReport, together with both log file names.
        /// </summary>
        private void toolbarLogs_Click(object sender, System.EventArgs e)
        {
            try
            {
                StreamReader sr = new StreamReader(LogFileName);
                List<string> loglist = new List<string>();

                while (!sr.EndOfStream)
                {
                    string linetemp = "";
                    string templine = sr.ReadLine();
                    string[] strarr = templine.Split('\t');

                    for (int j = 0; j < strarr.Length; j++) linetemp = linetemp + strarr[j] + "\t";

                    loglist.Add(linetemp);
                }

                sr.Close();

                SystemLogReport frm = new SystemLogReport();
                // The array is sized to the exact line count before CopyTo, which needs a target
                // at least as long as the list.
                frm.logs = new string[loglist.Count];
                loglist.CopyTo(frm.logs);
                frm.FileName = LogFileName;
                frm.SystemErrorLogFileName = LogSystemErrorFileName;
                frm.Text = "View System Logs";
                frm.ShowDialog();
            }
            catch (Exception et)
            {
                // A missing or locked log file ends up here and is only written to the error log;
                // nothing is shown to the user.
                SystemErrorLogWrite("toolbarLogs_Click: " + et.StackTrace);
            }
        }

        /// <summary>
        /// Places pictureBox1 over the first row of lstMonitor, 382 pixels right of the row's left
        /// edge and 2 pixels below its top. GetItemRect(0) needs at least one row in the list.
        /// </summary>
        private void button1_Click_2(object sender, EventArgs e)
        {
            Rectangle rect = lstMonitor.GetItemRect(0);
            pictureBox1.Left = lstMonitor.Left + 382 + rect.Left;
            pictureBox1.Top = lstMonitor.Top + rect.Top + 2;
            pictureBox1.Visible = true;
        }

        private void newMessageTemplatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmTemplates frm = new frmTemplates();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The chosen template file's full text replaces the editor body. A failure while
                // reading the file is not caught in this method.
                string templatefile = frm.selectedHTML;
                StreamReader sr = new StreamReader(templatefile);
                string content = sr.ReadToEnd();
                htmldoc.body.innerHTML = content;
                sr.Close();

                UpdateWizard(0, true);
            }
        }

        /// <summary>
        /// Brings up the message editor by hiding the filtering, recipient and send panels.
        /// </summary>
        private void toolbarEditor_Click(object sender, EventArgs e)
        {
            panelMessage.Visible = true;
            panelFiltering.Visible = false;
            panelRecipient.Visible = false;
            panelSendMail.Visible = false;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // While sending is under way the user must confirm the exit, and answering No
                // leaves the application running. Otherwise the application logs the stop and
                // exits immediately.
                if (SendingFlag == true)
                {
                    if (System.Windows.Forms.MessageBox.Show("Emails sending is in the progress, do you really want to exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        SystemLogWrite("System stopped.");

                        // Environment.Exit ends the process immediately with code 0, skipping the
                        // normal form closing sequence, so the log line has to be written before
                        // it.
                        Environment.Exit(0);
                    }
                }
                else
                {
                    SystemLogWrite("System stopped.");

                    Environment.Exit(0);
                }
            }
            catch (Exception et)
            {
                SystemErrorLogWrite("exitToolStripMenuItem_Click: " + et.StackTrace);
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HTMLEditor.Print();
        }

        private void toolbarSents_Click(object sender, EventArgs e)
        {
            // Opens the sent-items report modally, pointed at the sending log file.
            SentItemsReport frm = new SentItemsReport();
            frm.FileName = LogSendingFileName;
            frm.ShowDialog();
        }

        private void toolbarScheduler_Click(object sender, EventArgs e)
        {
        }

        private void tmrCheckTimeOut_Tick(object sender, EventArgs e)
        {
            // Counts ticks. Once the count reaches DeliveryTimeout, the timer disables itself and
            // sets TimeOutFlag. For example, with DeliveryTimeout 3 and a count starting at 0, the
            // flag is set on the third tick.
            TimeOutCount = TimeOutCount + 1;
            if (TimeOutCount >= DeliveryTimeout)
            {
                tmrCheckTimeOut.Enabled = false;
                TimeOutFlag = true;
            }
        }

        private void tmrRetryInterval_Tick(object sender, EventArgs e)
        {
            // Same tick counting as the timeout timer: at RetryInterval ticks the timer stops and
            // RetryIntervalFlag is set.
            RetryIntervalCount = RetryIntervalCount + 1;
            if (RetryIntervalCount >= RetryInterval)
            {
                tmrRetryInterval.Enabled = false;
                RetryIntervalFlag = true;
            }
        }

        private void tmrWait_Tick(object sender, EventArgs e)
        {
            // Same tick counting: once WaitCount reaches TotalWaitSending, the timer stops and
            // WaitFlag is set.
            WaitCount = WaitCount + 1;
            if (WaitCount >= TotalWaitSending)
            {
                tmrWait.Enabled = false;
                WaitFlag = true;
            }
        }

        /// <summary>
        /// Returns a row-shuffled copy of arr. Each pass picks a random row from those that remain,
        /// copies its col values into the next output row and removes it, so each input row is
        /// placed at most once. For rows A, B, C, picking index 1 gives B first and leaves A, C;
        /// picking 0 gives A and leaves C; C comes last.
        /// </summary>
        private string[,] ShuffleList(string[,] arr, int row, int col)
        {
            string[,] tempArr = new string[row, col];

            int total = 0;
            // A parameterless Random is seeded from the clock, so separate calls usually produce
            // different orders.
            System.Random ran = new System.Random();
            int intArr = 0;

            // Stops when row rows have been placed or nothing remains; GetUpperBound(0) is -1 for
            // an array with zero rows.
            while ((arr.GetUpperBound(0) >= 0) && (total < row))
            {
                try
                {
                    if (total < row)
                    {
                        // The upper bound passed to Next is exclusive, so adding 1 to
                        // GetUpperBound(0) makes every remaining row a candidate, including the
                        // last.
                        intArr = ran.Next(0, arr.GetUpperBound(0) + 1);

                        for (int i = 0; i < col; i++) tempArr[total, i] = arr[intArr, i];

                        // RemoveArrayItem counts rows from 1, hence intArr + 1. Each removal
                        // copies the remaining array, so the work grows with the square of the row
                        // count.
                        arr = RemoveArrayItem(arr, intArr + 1);

                        total = total + 1;

                        // Every 100 placed rows, pending window messages are processed so the form
                        // keeps repainting during long lists.
                        if ((total % 100) == 0) Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                    // A failure is shown and logged, and the loop then carries on with total
                    // unchanged.
                    MessageBox.Show(ex.Message);
                    SystemErrorLogWrite("ShuffleList: " + ex.StackTrace);

                }
            }

            return tempArr;
        }

        /// <summary>
        /// Copies arr without row deleterow, counting rows from 1. For example, 3 rows with
        /// deleterow 2 keep old rows 0 and 2 as new rows 0 and 1. The array must have at least one
        /// row, and deleterow must lie in 1 to the row count so the smaller array is filled
        /// exactly.
        /// </summary>
        private string[,] RemoveArrayItem(string[,] arr, int deleterow)
        {
            int totalRow = arr.GetUpperBound(0) + 1;
            int totalCol = arr.GetUpperBound(1) + 1;

            int counterRow = 0;

            string[,] returnValue = new string[totalRow - 1, totalCol];

            for (int i = 1; i <= totalRow; i++)
            {
                if (i != deleterow)
                {
                    for (int col = 0; col < totalCol; col++) returnValue[counterRow, col] = arr[i - 1, col];
                    counterRow = counterRow + 1;
                }
            }
            return returnValue;
        }

        private void toolRecipient_Random_Click(object sender, EventArgs e)
        {
            // Centres the loading panel over the recipient list. For example, list Left 10, list
            // Width 400 and panel Width 200 give Left 10 + 200 - 100 = 110.
            panelLoading.Left = lstview_recipients.Left + lstview_recipients.Width / 2 - panelLoading.Width / 2;
            panelLoading.Top = lstview_recipients.Top + lstview_recipients.Height / 2 - panelLoading.Height / 2;

            lblRecipient.Text = "Sorting recipient list randomly ...";
            // Centres the label in the part of the panel right of pictureBox2, offset by that
            // picture's width.
            lblRecipient.Left = pictureBox2.Width + (panelLoading.Width - pictureBox2.Width) / 2 - lblRecipient.Width / 2;
            panelLoading.Visible = true;
            // Lets the panel and label paint before the copy and shuffle hold the UI thread.
            Application.DoEvents();

            try
            {
                // One array row per list item and one column per list column. Column 0 comes from
                // the item's Text and the others from SubItems 1 upward.
                string[,] arrTemp = new string[lstview_recipients.Items.Count, lstview_recipients.Columns.Count];

                for (int i = 0; i < lstview_recipients.Items.Count; i++)
                {
                    arrTemp[i, 0] = lstview_recipients.Items[i].Text;

                    int intCol = 1;
                    while (intCol < lstview_recipients.Columns.Count)
                    {
                        arrTemp[i, intCol] = lstview_recipients.Items[i].SubItems[intCol].Text;
                        intCol = intCol + 1;
                    }
                }

                int row = lstview_recipients.Items.Count;
                int col = lstview_recipients.Columns.Count;

                arrTemp = ShuffleList(arrTemp, row, col);

                // The list is emptied only after the shuffled copy exists, so a failure during the
                // shuffle leaves the original rows in place.
                lstview_recipients.Items.Clear();

                // The rows are rebuilt as ListViewItems first and then added in one AddRange
                // between BeginUpdate and EndUpdate, so the list redraws once.
                ListViewItem[] ar1 = new ListViewItem[arrTemp.GetUpperBound(0) + 1];

                for (int i = 0; i < arrTemp.GetUpperBound(0) + 1; i++)
                {
                    ListViewItem items = new ListViewItem();
                    for (int j = 0; j < col; j++)
                    {
                        // Column 0 creates the item and replaces the empty placeholder made above;
                        // later columns are added as subitems in order.
                        if (j == 0)
                            items = new ListViewItem(arrTemp[i, j].ToString());
                        else
                            items.SubItems.Add(arrTemp[i, j].ToString());
                    }

                    ar1[i] = items;
                }

                lstview_recipients.BeginUpdate();

                lstview_recipients.Items.AddRange(ar1);

                lstview_recipients.EndUpdate();

                toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";
                panelLoading.Visible = false;
            }
            catch (Exception es)
            {
                // A failure is only logged; no message is shown here.
                SystemErrorLogWrite("toolRecipient_Random_Click: " + es.StackTrace);
            }
        }

        private void toolRecipient_Open_Click(object sender, EventArgs e)
        {
            OpenRecipient();
        }

        /// <summary>
        /// Shows the open dialog (type 3), resolves the chosen name under the MailingList folder
        /// and loads it. It returns true only when a list was opened, and false on Cancel or on an
        /// error.
        /// </summary>
        private bool OpenRecipient()
        {
            try
            {
                bool clearflag = true;
                int LastRowCount = 0;

                if (LastRowCount == 0)
                {
                    SaveMessageDialog frm = new SaveMessageDialog();
                    frm.DialogType = 3;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        string filename = frm.FileName;
                        // Keeps the text after the last backslash. With no backslash, LastIndexOf
                        // gives -1 and the whole name is kept. For example, "sub\list.csv" gives
                        // "list.csv", and ext is then "csv".
                        string displayfilename = filename.Substring(filename.LastIndexOf("\\") + 1, filename.Length - filename.LastIndexOf("\\") - 1);
                        string ext = displayfilename.Substring(displayfilename.Length - 3, 3);

                        string AppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

                        // The name from the dialog is treated as relative to the MailingList
                        // folder beside the executable.
                        filename = AppPath + "\\" + "\\MailingList\\\\" + filename;

                        // The recipient toolbar and split container stay disabled while the file
                        // loads, and are re-enabled once loading returns.
                        toolStripRecipient.Enabled = false;
                        splitContainer1.Enabled = false;

                        // Only an extension of CSV, in any letter case, goes to Readrecipient; any
                        // other extension goes to ProcessWorkbook.
                        if (ext.ToUpper() == "CSV") Readrecipient(clearflag, filename, false, 0, frm.RowTitleOpt); else ProcessWorkbook(clearflag, filename, false, 0, frm.RowTitleOpt);

                        // Length - 4 removes a dot plus a three-letter extension, so "list.csv" is
                        // shown as "list".
                        toolStripRecipient_Filename.Text = "Mailing List Loaded: " + displayfilename.Substring(0, displayfilename.Length - 4);
                        toolStripRecipient.Enabled = true;
                        splitContainer1.Enabled = true;
                        lblRecipients.Text = "Recipients Editor - " + displayfilename.Substring(0, displayfilename.Length - 4);

                        if (lstview_recipients.Items.Count > 0) DisableButtons_Recipient(true);
                        else DisableButtons_Recipient(false);

                        // Keeps the full resolved path of the list now open.
                        CurrentOpenRecipient = filename;

                        UpdateWizard(1, true);

                        return true;
                    }
                    else return false;
                }
                else return false;
            }
            catch (Exception ew)
            {
                // Errors from loading are shown in a message box titled Open Mailing List and
                // logged, and the method returns false.
                MessageBox.Show(ew.Message, "Open Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("OpenRecipient: " + ew.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Asks for a name (dialog type 4), writes the recipient list as CSV under MailingList,
        /// then asks once for the sender details of that list. The name dialog repeats, prefilled
        /// with the last name, when the name is blank or an overwrite is declined. Cancel ends the
        /// loop without writing.
        /// </summary>
        private void toolRecipient_save_Click(object sender, EventArgs e)
        {
            try
            {
                bool notFoundFile = false;
                string filename = "";
                string displayfilename = "";
                // Gates the sender-properties step so that it runs only after a file has been
                // saved.
                bool written = false;

                while (!notFoundFile)
                {
                    SaveMessageDialog frm = new SaveMessageDialog();
                    frm.DialogType = 4;
                    frm.FileTitle = displayfilename;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        if (frm.FileName.Trim() != "")
                        {
                            string line = "";
                            string text = "";

                            filename = frm.FileName;

                            string AppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

                            displayfilename = frm.FileName.Substring(frm.FileName.LastIndexOf("\\") + 1, frm.FileName.Length - frm.FileName.LastIndexOf("\\") - 1);

                            // ".csv" is always appended, so the name "list" is saved as
                            // MailingList\list.csv.
                            filename = AppPath + "\\" + "\\MailingList\\\\" + filename + ".csv";

                            if (File.Exists(filename))
                            {
                                // Declining the overwrite leaves notFoundFile false, so the loop
                                // shows the name dialog again.
                                if (System.Windows.Forms.MessageBox.Show(displayfilename + " is already in the system. Do you want to overwrite it?", "Save Recipient List As", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    notFoundFile = true;
                                }
                            }
                            else
                            {
                                notFoundFile = true;
                            }

                            if (notFoundFile)
                            {
                                StreamWriter sw = new StreamWriter(filename);

                                // A header line is written only when the first column's caption is
                                // not "Column-00".
                                if (!lstview_recipients.Columns[0].Text.Trim().Equals("Column-00"))
                                {
                                    int up = lstview_recipients.Columns.Count;
                                    for (int i = 0; i < up; i++)
                                    {
                                        text = CsvField(lstview_recipients.Columns[i].Text.Trim()) + ",";
                                        line = line + text;
                                    }

                                    // Drops the trailing comma left by the header loop.
                                    line = line.Substring(0, line.Length - 1);

                                    sw.WriteLine(line);
                                    line = "";
                                }

                                for (int i = 0; i < lstview_recipients.Items.Count; i++)
                                {
                                    for (int j = 0; j < lstview_recipients.Columns.Count; j++)
                                    {
                                        // Values are joined with commas as shown, a value holding a
                                        // comma in quotes. The final comma is trimmed below.
                                        if (j == 0) text = CsvField(lstview_recipients.Items[i].Text) + ",";
                                        else text = CsvField(lstview_recipients.Items[i].SubItems[j].Text) + ",";

                                        line = line + text;
                                    }

                                    // Drops the row's trailing comma, so each line has one value
                                    // per column.
                                    line = line.Substring(0, line.Length - 1);
                                    sw.WriteLine(line);
                                    line = "";
                                }

                                sw.Close();
                                written = true;
                            }
                        }
                    }
                    else
                    {
                        notFoundFile = true;
                    }

                    // The sender properties are asked for only once the list is written.
                    if (!written)
                        continue;

                    // When this point is reached, notFoundFile is also true, so this step runs
                    // once and the loop ends after it.
                    RecipientProperties frm2 = new RecipientProperties();

                    bool boolAdd = false;
                    int intIndex = -1;

                    if (listrecipientProp.Count == 0)
                    {
                        boolAdd = true;
                    }
                    else
                    {
                        bool blnFound = false;

                        for (int i = 0; i < listrecipientProp.Count; i++)
                        {
                            // Entries are matched on the file name plus ".CSV", ignoring case. If
                            // several match, the last one supplies the prefilled values and the
                            // index to replace.
                            if (listrecipientProp[i].recipientname.ToUpper() == (displayfilename.ToUpper() + ".CSV"))
                            {
                                intIndex = i;
                                blnFound = true;

                                frm2.recipientProperties.sendername = listrecipientProp[i].sendername;
                                frm2.recipientProperties.senderemail = listrecipientProp[i].senderemail;
                                frm2.recipientProperties.sendercompany = listrecipientProp[i].sendercompany;
                            }
                        }

                        if (!blnFound)
                        {
                            // A list with no stored entry starts with placeholder labels and is
                            // appended to the list on OK.
                            frm2.recipientProperties.sendername = "Sender Name";
                            frm2.recipientProperties.senderemail = "Sender Email";
                            frm2.recipientProperties.sendercompany = "Sender Company";

                            boolAdd = true;
                        }
                    }

                    if (frm2.ShowDialog() == DialogResult.OK)
                    {
                        recipientProperties.recipientname = displayfilename + ".csv";
                        recipientProperties.sendername = frm2.recipientProperties.sendername;
                        recipientProperties.senderemail = frm2.recipientProperties.senderemail;
                        recipientProperties.sendercompany = frm2.recipientProperties.sendercompany;

                        if (boolAdd)
                        {
                            listrecipientProp.Add(recipientProperties);
                        }
                        else
                        {
                            // RemoveAt followed by Insert at the same index replaces the entry in
                            // place and keeps the list order.
                            listrecipientProp.RemoveAt(intIndex);
                            listrecipientProp.Insert(intIndex, recipientProperties);
                        }

                        // Saves the whole list to disk immediately. Cancelling the properties
                        // dialog leaves both the list and the file unchanged.
                        UpdateRecipientProp();
                    }
                }
            }
            catch (Exception es)
            {
                SystemErrorLogWrite("toolRecipient_save_Click: " + es.StackTrace);
            }
        }

        private void UpdateRecipientProp()
        {
            try
            {
                string AppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                DirectoryInfo di = new DirectoryInfo(AppPath + "\\" + "\\settings\\\\");
                StreamWriter sw = new StreamWriter(di + "recipientprop.db");

                if (File.Exists(di + "recipientprop.db"))
                {
                    for (int i = 0; i < listrecipientProp.Count; i++)
                    {
                        sw.WriteLine(listrecipientProp[i].recipientname + ";" + listrecipientProp[i].sendername + ";" + listrecipientProp[i].senderemail + ";" + listrecipientProp[i].sendercompany);
                    }
                }

                sw.Close();
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message, "Update Recipient Properties Comments", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("UpdateRecipientProp: " + et.StackTrace);
            }
        }

        /// <summary>
        /// Rewrites settings\recipientremarks.db from RecipientComment. Each row is written as its
        /// first three columns joined by semicolons, for example a;b;c.
        /// </summary>
        private void UpdateRecipientSettings()
        {
            try
            {
                string AppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                DirectoryInfo di = new DirectoryInfo(AppPath + "\\" + "\\settings\\\\");
                StreamWriter sw = new StreamWriter(di + "recipientremarks.db");

                if (File.Exists(di + "recipientremarks.db"))
                {
                    // GetUpperBound(0) is the index of the last row, so the <= test visits every
                    // row.
                    for (int i = 0; i <= RecipientComment.GetUpperBound(0); i++)
                    {
                        sw.WriteLine(RecipientComment[i, 0] + ";" + RecipientComment[i, 1] + ";" + RecipientComment[i, 2]);
                    }
                }

                sw.Close();
            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message, "Update Recipient Comments", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("UpdateRecipientComments: " + es.StackTrace);
            }
        }

        private void sendEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisplayEmailMonitor();
        }

        /// <summary>
        /// Sends a test through the first SMTP server that CheckMailServer returns. When it returns
        /// none, the user is told to pick a server and nothing is sent.
        /// </summary>
        private void sendTestMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string Attach = "";

            int[] t = CheckMailServer();

            int smtpused = t.Length;

            if (smtpused == 0)
            {
                System.Windows.Forms.MessageBox.Show("There is no SMTP server is selected. Please choose one from the Connection", "Send Message");
            }
            else
            {
                // HTMLFlag is true when the first format entry is selected, and the same choice
                // picks OuterHtml or OuterText below.
                frmTestMessage frm = new frmTestMessage() { subject = txtSubject.Text, SenderEmail = SenderEmail, SenderName = SenderName, SenderCompany = SenderCompany, smtpserver = listsmtpserver[t[0]].SmtpServer, smtpusername = listsmtpserver[t[0]].SmtpUserName, smtppassword = listsmtpserver[t[0]].SmtpPassword, smtpport = listsmtpserver[t[0]].SmtpPort, UserAuth = checkBoxUseAuth.Checked, HTMLFlag = (cmbHTML.SelectedIndex == 0) };
                frm.wordlistgroup = this.wordlistgroup;
                frm.wordlist2d = this.wordlist2d;
                frm.maxitemno = maxitemno;
                frm.totalgroup = totalgroup;
                frm.deliveryOption = DeliveryOption;
                frm.DeliveryTimeout = DeliveryTimeout;

                string s;
                if (cmbHTML.SelectedIndex == 0)
                    s = HTMLEditor.Document.Body.OuterHtml;
                else
                    s = HTMLEditor.Document.Body.OuterText;

                // The message text passes through ConvertMergeRandomData before it is handed to
                // the test dialog.
                s = ConvertMergeRandomData(s);

                frm.outmessage = s;

                // Attachment paths are joined with a semicolon after each one; for example, a.pdf
                // and b.doc give "a.pdf;b.doc;".
                for (int i = 0; i < (lstAttachment.Items.Count); i++)
                {
                    Attach = Attach + lstAttachment.Items[i].ToString() + ";";
                }

                frm.attachment = Attach;

                frm.ShowDialog();
            }
        }

        private void sendSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisplaySelectedEmailMonitor();
        }

        /// <summary>
        /// With more than one column, a field dialog collects one value per column and checks the
        /// e-mail column. With one column or none, a placeholder row is added and its label is
        /// opened for editing.
        /// </summary>
        private void toolRecipeint_Add_Click(object sender, EventArgs e)
        {
            if (lstview_recipients.Columns.Count > 1)
            {
                frmColumn frmcolumn = new frmColumn();

                frmcolumn.emailcol = ReturnEmailAddressColumn(lstview_recipients);
                // Key holds the trimmed column captions and Value starts empty, one slot per
                // column, so their indexes match the list's columns.
                frmcolumn.Key = new string[lstview_recipients.Columns.Count];
                frmcolumn.Value = new string[lstview_recipients.Columns.Count];

                for (int i = 0; i < lstview_recipients.Columns.Count; i++)
                {
                    frmcolumn.Key[i] = lstview_recipients.Columns[i].Text.Trim();
                    frmcolumn.Value[i] = "";
                }

                bool done = false;
                // The dialog repeats until a value is accepted or the user cancels.
                while (!done)
                {
                    if (frmcolumn.ShowDialog() == DialogResult.OK)
                    {
                        int emailcol = ReturnEmailAddressColumn(lstview_recipients);
                        if (emailcol >= 0)
                        {
                            // A value passes only if IsValidEmailAddress accepts it and no ".."
                            // appears at or after the @, so a@b..com fails. A failing value can
                            // still be added if the user confirms.
                            if (ValidEmail.IsValidEmailAddress(frmcolumn.Value[emailcol]))
                            {
                                done = true;
                            }
                            else
                            {
                                done = false;
                            }

                            int atpos = 0;

                            if (done)
                            {
                                atpos = frmcolumn.Value[emailcol].IndexOf("@");
                                if (atpos >= 0)
                                {
                                    int dotspos = frmcolumn.Value[emailcol].IndexOf("..", atpos);
                                    if (dotspos >= 0)
                                    {
                                        done = false;
                                    }
                                }
                            }

                            if (!done)
                            {
                                if (System.Windows.Forms.MessageBox.Show("The email seems invalid, are you sure you want to add this recipient?", "Add Recipient", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) done = true;
                            }
                        }
                        else
                        {
                            // When no e-mail column is found, the values are accepted without
                            // checking.
                            done = true;
                        }

                        if (done)
                        {
                            // Value[0] becomes the item text and Value[1] onward become its
                            // subitems, in column order.
                            ListViewItem Items = new ListViewItem(frmcolumn.Value[0]);
                            for (int i = 1; i < lstview_recipients.Columns.Count; i++)
                            {
                                Items.SubItems.Add(frmcolumn.Value[i]);
                            }

                            lstview_recipients.Items.Add(Items);

                            // Scrolls to the new last row and selects it.
                            lstview_recipients.EnsureVisible(lstview_recipients.Items.Count - 1);
                            lstview_recipients.Items[lstview_recipients.Items.Count - 1].Selected = true;
                        }
                    }
                    else done = true;
                }
            }
            else
            {
                int CurrCount = lstview_recipients.Items.Count + 1;
                ListViewItem sitem = new ListViewItem("new@aol.com");
                lstview_recipients.Items.Add(sitem);
                // CurrCount - 1 is the index of the row just added, and BeginEdit opens its label
                // for editing.
                lstview_recipients.Items[CurrCount - 1].BeginEdit();
            }

            toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";

            // DisableButtons_Recipient is called with true whenever at least one row exists.
            if (lstview_recipients.Items.Count > 0) DisableButtons_Recipient(true);
        }

        private void toolRecipient_Delete_Click(object sender, EventArgs e)
        {
            bool CheckFlag = false;
            bool ConfirmFlag = false;

            // Deletion needs at least one checked row and one confirmation covering all of them.
            if (lstview_recipients.CheckedItems.Count > 0)
            {

                if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected recipient(s)?", "Delete Recipients", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) ConfirmFlag = true;
            }
            else System.Windows.Forms.MessageBox.Show("No recipient is selected, please select one or more recipient(s) in the list to delete", "Delete Recipients", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            if (ConfirmFlag == true)
            {
                // Removing a row shifts the later rows down, so i-- checks the same index again.
                // For rows A, B, C with A and B checked, A goes at i = 0, B moves to index 0 and
                // goes next, and C is kept.
                for (int i = 0; i < lstview_recipients.Items.Count; i++)
                {
                    if (lstview_recipients.Items[i].Checked == true)
                    {
                        lstview_recipients.Items[i].Remove();
                        i--;

                        CheckFlag = true;
                    }
                }

                if (CheckFlag == false)
                {
                    System.Windows.Forms.MessageBox.Show("No recipient is selected, please select one or more recipient(s) in the list to delete", "Delete Recipients", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";

                    // The buttons and wizard step are switched back only when no rows remain.
                    if (lstview_recipients.Items.Count == 0)
                    {
                        DisableButtons_Recipient(false);
                        UpdateWizard(1, false);
                    }
                }
            }
        }
        #endregion
    }
}
