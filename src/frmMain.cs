/*
 * A Windows Forms window whose shown part holds the form's state and three helpers. Its fields
 * cover editor documents, recipient and SMTP server lists, delivery counters and flags, log file
 * names and a TCP listener, all held per window except two static fields. IsAlreadyRunning detects
 * a second running copy through a named mutex, DownloadSecretKey fetches a text file over HTTP
 * with credentials, and Sorting orders a ListView by one column through an ItemComparer. Each
 * helper catches its own exceptions and passes the stack trace to SystemErrorLogWrite, so failures
 * are logged rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        private ListViewItem.ListViewSubItem SelectedLSI;
        private string lastSaved;
        private bool HTMLEditorChanged;
        /// <summary>
        /// Static, so this value and errormessage are shared by every frmMain instance and can be
        /// reached from static code.
        /// </summary>
        private static bool mailsentstatus;
        private static string errormessage;

        public string OriginalMailList;
        public string NewMailList;

        public bool displayCriteria;
        public bool stepbystepCriteria;

        private string blockedFName;
        private string bouncesFName;
        private string invalidFName;
        private string spamFName;
        private string unsubscribeFName;

        private int PrevBad;
        private int PrevGood;

        private string SenderEmail;
        private string SenderName;
        private string SenderCompany;

        private mshtml.IHTMLDocument2 htmldoc;
        private mshtml.IHTMLDocument2 htmlprev;
        private mshtml.IHTMLDocument2 sendprev;

        private int MessageEditorDisplay;

        private string CurrentOpenProject;

        private bool waittimeout;
        private int datai;
        private NetworkStream stream;
        private TcpClient client;
        private Thread serverthread;
        private bool closesuccess;

        /// <summary>
        /// Listens on every local IPv4 interface on port 1980; constructing a TcpListener does not
        /// open the port, which happens only once Start is called.
        /// </summary>
        private TcpListener server = new TcpListener(IPAddress.Any, 1980);
        /// <summary>
        /// Fixed four-byte buffer, allocated once with the form and reused.
        /// </summary>
        private byte[] datalength = new byte[4];

        private string Transfer_NewFileName;

        // Delivery options
        private int DeliveryOption;
        private int DeliveryTimeout;
        private int RetryInterval;
        private int AttemptsSend;
        private int TotalMessagePerhour;
        private bool UseDomainThrottle;

        private int TimeOutCount;
        private bool TimeOutFlag;

        private int RetryIntervalCount;
        private bool RetryIntervalFlag;

        private int WaitCount;
        private bool WaitFlag;
        private int TotalWaitSending;

        // Log files
        private string LogFileName;
        private string LogSendingFileName;
        private string LogSystemErrorFileName;
        private string LogSendingEmailError;

        private string[] wordlistgroup;
        private string[,] wordlist2d;

        public wizards frmwizards;
        public bool WizardCreated;

        private string licensekey;

        private int MessagePosition = 0;
        private int BrowserPosition = 0;
        private bool AlertMatchedFlag = true;
        private int CurrentFindIndex = 0;

        private Queue<string> MRUlist = new Queue<string>();
        private int MRUnumber = 10;

        private string[,] RecipientComment = new string[0, 0];

        /// <summary>
        /// All three arrays start empty rather than null, so their Length is zero and loops over
        /// them do nothing until they are replaced.
        /// </summary>
        private string[] MailServerUserName = new string[0];
        private string[] MailServerPassword = new string[0];
        private string[] MailServer = new string[0];

        private recipientProp recipientProperties;
        private List<recipientProp> listrecipientProp = new List<recipientProp>();

        private int emailaddresscol = 0;
        private bool SendingFlag = false;
        private bool PauseSendingFlag = false;

        private int stopatitem = 0;

        /// <summary>
        /// Field initializers run before the constructor body, so this editor already exists when
        /// InitializeComponent executes.
        /// </summary>
        private ICSharpCode.TextEditor.TextEditorControl textEditorControl1 = new ICSharpCode.TextEditor.TextEditorControl();

        private SMTPServer smtpserver;
        private List<SMTPServer> listsmtpserver = new List<SMTPServer>();

        private List<string> fonts = new List<string>();

        private int maxitemno = 0;
        private int totalgroup = 0;

        /// <summary>
        /// Three slots each; the bool array starts all false and both control arrays hold null
        /// until they are filled.
        /// </summary>
        public bool[] wizardstep = new bool[3];
        public PictureBox[] picWizard = new PictureBox[3];
        public Button[] btnStep = new Button[3];

        private bool RegisteredLicense = false;
        private int MaxEmailCount = 0;
        private string CurrentOpenRecipient = "";
        private int SearchCount = 0;

        public frmMain()
        {
            InitializeComponent();
        }

        private Mutex mutex;

        private bool IsAlreadyRunning()
        {
            // Stays false if the Mutex constructor throws, so the catch block then returns true
            // and the caller treats the program as already running.
            bool createdNew = false;
            try
            {
                string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                FileInfo fi = new FileInfo(path);
                string name = fi.Name;
                // The "Global\" prefix makes the mutex visible across all sessions on the machine,
                // so a second copy started from another logon is also detected. The name comes
                // from the executable's file name, so a renamed copy gets its own mutex.
                // The field keeps the mutex, and so its name, for as long as this window lives.
                mutex = new Mutex(true, "Global\\" + name, out createdNew);
                // Ownership is requested at creation and released at once; the named mutex still
                // exists while this handle stays open, which is what a later copy sees as
                // createdNew being false.
                if (createdNew) { mutex.ReleaseMutex(); }
                return !createdNew;
            }
            catch (Exception exp)
            {
                SystemErrorLogWrite("IsAlreadyRunning: " + exp.StackTrace);
                return !createdNew;
            }
        }

        private void DownloadSecretKey()
        {
            try
            {
                // DownloadData blocks the calling thread until the whole response arrives or an
                // exception reaches the catch block.
                WebClient client = new WebClient();
                client.Credentials = new NetworkCredential("USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER");
                byte[] result = client.DownloadData(
                    "http://www.keyhost.example/fashion/serialnumber/secretkey.txt");
                string datastring = System.Text.Encoding.ASCII.GetString(result);
            }
            catch (Exception exp)
            {
                // Network and authentication failures alike are shown to the user and logged, and
                // the method then returns normally.
                MessageBox.Show(exp.Message, "Error Read Secret Key");
                SystemErrorLogWrite("IsAlreadyRunning: " + exp.StackTrace.ToString());
            }
        }

        private void Sorting(int emailaddresscol, ListView lstview, int OrderType)
        {
            try
            {
                // The as cast yields null both when no sorter is set and when a different
                // IComparer type is assigned, and both cases build a new ItemComparer.
                ItemComparer lvic = lstview.ListViewItemSorter as ItemComparer;
                if (lvic == null)
                {
                    lvic = new ItemComparer(emailaddresscol);
                    // SortOrder.Ascending is 1, so an OrderType of 1 sorts ascending and any other
                    // value, such as 0 for None or 2, sorts descending.
                    if (OrderType == (int)SortOrder.Ascending)
                        lvic.Order = SortOrder.Ascending;
                    else
                        lvic.Order = SortOrder.Descending;

                    lstview.ListViewItemSorter = lvic;
                }
                else
                {
                    // An existing comparer keeps its current Order and only its column changes, so
                    // OrderType has no effect on this path.
                    lvic.Column = emailaddresscol;
                }

                lstview.Sort();
                // While a sorter is assigned the ListView sorts again as items are added; clearing
                // it fixes the order as of this Sort, and the next call builds a new comparer.
                lstview.ListViewItemSorter = null;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Sorting",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                SystemErrorLogWrite("Sorting: " + exp.StackTrace);
            }
        }
    }
}
