/*
 * Each list file is read whole by ReadLines, which turns a missing file into zero lines. The file
 * is then parsed into fields that the rest of frmMain shares: RecipientComment, listrecipientProp,
 * and the word-list arrays built by ReadWordList. Any exception ends the sequence at that step; it
 * is shown in a message box and written to the system error log. The editor setup has its own
 * catch, so if design mode cannot be switched on, the listener and the wizard still start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Start-up: folders and log files beside the exe, the settings and the list files in the
        /// settings folder, the recent-message list, an empty message, the listener and the wizard.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                string dirpath = Path.GetDirectoryName(Application.ExecutablePath);
                Directory.CreateDirectory(dirpath + "\\\\settings");
                Directory.CreateDirectory(dirpath + "\\\\Messages");
                Directory.CreateDirectory(dirpath + "\\\\MailingList");
                string dirsettings = dirpath + "\\\\settings\\\\";

                // These paths are assigned before any step that can throw, so SystemErrorLogWrite
                // in the outer catch is always handed an assigned path name.
                LogFileName = dirsettings + "system.log";
                LogSendingFileName = dirsettings + "sending.log";
                LogSystemErrorFileName = dirsettings + "systemerror.log";
                LogSendingEmailError = dirsettings + "sendingerror.log";
                foreach (string logfile in new string[] { LogFileName, LogSendingFileName, LogSystemErrorFileName, LogSendingEmailError })
                {
                    // File.AppendText creates a missing file and leaves existing content alone.
                    // Close releases the handle at once, so nothing stays open.
                    File.AppendText(logfile).Close();
                }

                // The folders and log files exist even when a second instance stops here; Close
                // then ends the form before any settings are read.
                if (IsAlreadyRunning())
                {
                    MessageBox.Show("The program is already running.", "AutoMailer", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.Close();
                    return;
                }

                // Defaults are written only when settings.db is absent, so ReadSettings runs
                // against a file in either case.
                if (!File.Exists(dirsettings + "settings.db"))
                    UpdateDefaultSettings();
                ReadSettings();

                string[] lines = ReadLines(dirsettings + "recipientremarks.db");
                // There is one row per line and always three columns. A line "a;b" gives the row
                // a, b, null; fields after the third are dropped, and an absent file gives a 0 by
                // 3 array.
                RecipientComment = new string[lines.Length, 3];
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] cols = lines[i].Split(';');
                    for (int j = 0; j < 3 && j < cols.Length; j++)
                        RecipientComment[i, j] = cols[j];
                }

                listrecipientProp.Clear();
                foreach (string line in ReadLines(dirsettings + "recipientprop.db"))
                {
                    // The padding guarantees at least four fields, so cols[3] never goes out of
                    // range. For example, "Ann;Bob" becomes "Ann;Bob;;;", which leaves the sender
                    // e-mail and company empty. Fields after the fourth are ignored.
                    string[] cols = (line + ";;;").Split(';');
                    recipientProp prop = new recipientProp();
                    prop.recipientname = cols[0];
                    prop.sendername = cols[1];
                    prop.senderemail = cols[2];
                    prop.sendercompany = cols[3];
                    listrecipientProp.Add(prop);
                }

                ReadWordList(ReadLines(dirsettings + "randomlist.db"));
                monitorList = lstview_recipients;

                LoadRecentList();
                // The recent messages stand above the separator and Exit, as SaveRecentFile lists them.
                foreach (string item in MRUlist)
                    fileToolStripMenuItem.DropDownItems.Insert(fileToolStripMenuItem.DropDownItems.Count - 2, new ToolStripMenuItem(item, null, new EventHandler(recentToolStripMenuItem_Click)));

                // These values come from whatever ReadSettings has loaded into the sender fields.
                lblSendFrom.Text = SenderEmail;
                linkLabel1.Text = SenderName + " <" + SenderEmail + ">";

                txtSubject.Text = "Message Subject";
                cmbHTML.SelectedIndex = 0;
                HTMLEditor.DocumentText = "<html><body></body></html>";
                try
                {
                    // Setting DocumentText loads the page asynchronously, so DoEvents lets the
                    // control process it before Document is read. If the document is not ready,
                    // the exception lands in the catch below.
                    Application.DoEvents();
                    // The as cast gives null if the DOM is not an IHTMLDocument2; setting
                    // designMode then throws into the same catch. With design mode on, the user
                    // can edit the page directly.
                    htmldoc = HTMLEditor.Document.DomDocument as mshtml.IHTMLDocument2;
                    htmldoc.designMode = "On";
                }
                catch (Exception exp)
                {
                    SystemErrorLogWrite("frmMain_Load: " + exp.StackTrace.ToString());
                }
                CurrentOpenProject = "";

                ResizeForm();
                StartListen();

                if (WizardShow)
                    toolbarWizard_Click(this, EventArgs.Empty);
            }
            catch (Exception exp)
            {
                // Steps that ran before the exception keep their effect; the form stays open with
                // whatever was loaded.
                MessageBox.Show(exp.Message, "Start", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("frmMain_Load: " + exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Base address of SendGrid's web API, from the program's .config.
        /// </summary>
        private static string SendgridApi
        {
            // When the .config has no SendgridApi key, the built-in address is used.
            get { return System.Configuration.ConfigurationManager.AppSettings["SendgridApi"] ?? "https://sendgrid.com/api/"; }
        }

        private static string[] ReadLines(string path)
        {
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        /// <summary>
        /// Reads randomlist.db as UpdateWordList writes it: "GroupN:name", then that group's items.
        /// </summary>
        private void ReadWordList(string[] lines)
        {
            List<string> groups = new List<string>();
            List<List<string>> items = new List<List<string>>();
            foreach (string line in lines)
            {
                int colon = line.IndexOf(':');
                // A header counts only when its number is the next one expected. After two groups,
                // "Group3:Colors" starts group 3 named Colors, but "Group5:x" or a second
                // "Group1:x" is stored as an item of the current group.
                if (line.StartsWith("Group") && colon > 0 && line.Substring(5, colon - 5) == (groups.Count + 1).ToString())
                {
                    groups.Add(line.Substring(colon + 1));
                    items.Add(new List<string>());
                }
                else if (items.Count > 0)
                {
                    // Lines before the first valid header have no group and are dropped.
                    items[items.Count - 1].Add(line);
                }
            }
            totalgroup = groups.Count;
            maxitemno = 0;
            foreach (List<string> list in items)
                maxitemno = Math.Max(maxitemno, list.Count);
            wordlistgroup = groups.ToArray();
            // The array is rectangular, with each row as wide as the largest group. For groups of
            // 3 and 1 items, the array is 2 by 3, and row 1 holds its item followed by two nulls.
            wordlist2d = new string[totalgroup, maxitemno];
            for (int i = 0; i < totalgroup; i++)
                for (int j = 0; j < items[i].Count; j++)
                    wordlist2d[i, j] = items[i][j];
        }
    }
}
