/*
 * Runs a license dialog that checks an entered key and registers this machine. The key is checked
 * first against serial numbers embedded in the resources, then against a remote endpoint that
 * receives an encrypted MD5 hash of the key. On success the registration is stored in
 * HKEY_CURRENT_USER as the first network address, the key and four serial characters, all encoded
 * with an embedded secret. License_Load decodes that value and matches its address prefix against
 * every local adapter to show either the registered or the unregistered layout. A reversal path
 * deletes the registration, stores an encrypted reversal code and shows it in another form. Timer
 * ticks set shared flags that the retry loops in btnValidate_Click poll.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace AutoMailer
{
    public class License : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by CheckTimeOut; btnValidate_Click clears it, starts the timer and pumps messages
        /// until it turns true, giving about a one-second pause between connection attempts without
        /// freezing the window.
        /// </summary>
        private bool waittimeout;
        /// <summary>
        /// Same role as waittimeout, but for the loop that retries reading and decrypting the
        /// server reply.
        /// </summary>
        private bool waitanothertimeout;
        /// <summary>
        /// The part of the stored registration after the machine address, filled in License_Load
        /// when an address matches.
        /// </summary>
        private string serial = "";
        /// <summary>
        /// Set only in License_Load; License_KeyDown offers the Ctrl+Alt+X reversal only when it is
        /// true.
        /// </summary>
        private bool RegisteredLicense = false;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox maskedTextBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox txtLicense1;
        private System.Windows.Forms.TextBox txtLicense2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtLicense3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLicense5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtLicense4;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// textBox1 and textBox2 are hidden and receive the encrypted request and the MD5 hash
        /// during validation.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button btnReversalCode;
        /// <summary>
        /// Spinner shown while btnValidate_Click is working and hidden again at its end.
        /// </summary>
        private PictureBox picLoading;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only builds the controls; registry state is read later, in License_Load.
        /// </summary>
        public License()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
        }
        /// <summary>
        /// Tick handler for the one-second timer; it only flips the flag that the waiting loop
        /// polls.
        /// </summary>
        private void CheckTimeOut(System.Object myObject, EventArgs myEventArgs)
        {
            waittimeout = true;
        }
        /// <summary>
        /// Tick handler for the reply-retry timer, paired with waitanothertimeout.
        /// </summary>
        private void CheckAnotherTimeOut(System.Object myObject, EventArgs myEventArgs)
        {
            waitanothertimeout = true;
        }
        /// <summary>
        /// Rijndael with a 256-bit block, CBC mode and zero padding. Key and IV are the ASCII bytes
        /// of the strings, so the IV must be 32 characters to match the block size. The input is
        /// Base64 and the result is the plaintext with every zero byte removed.
        /// </summary>
        public static string DecryptRJ256(string prm_key, string prm_iv, string prm_text_to_decrypt)
        {
            string sEncryptedString = prm_text_to_decrypt;
            RijndaelManaged myRijndael = new RijndaelManaged();
            myRijndael.Padding = PaddingMode.Zeros;
            myRijndael.Mode = CipherMode.CBC;
            myRijndael.KeySize = 256;
            myRijndael.BlockSize = 256;
            byte[] key = System.Text.Encoding.ASCII.GetBytes(prm_key);
            byte[] IV = System.Text.Encoding.ASCII.GetBytes(prm_iv);
            ICryptoTransform decryptor = myRijndael.CreateDecryptor(key, IV);
            byte[] sEncrypted = Convert.FromBase64String(sEncryptedString);
            byte[] fromEncrypt = new byte[sEncrypted.Length];
            MemoryStream msDecrypt = new MemoryStream(sEncrypted);
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
            // A single Read fills the buffer from the front, and any unused tail stays zero. Zero
            // padding adds trailing zeros as well; both are dropped below.
            csDecrypt.Read(fromEncrypt, 0, fromEncrypt.Length);
            string result11 = System.Text.Encoding.ASCII.GetString(fromEncrypt);
            string result = "";
            // Every zero byte is removed, not only the trailing ones. Example: decrypted bytes
            // "OK" followed by 30 zeros give "OK".
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(result11.ToCharArray()))
            {
                if (b != 0)
                    result = result + Convert.ToChar(b);
            }
            return result;

        }
        /// <summary>
        /// Mirror of DecryptRJ256 with the same cipher settings. Zero padding rounds the plaintext
        /// up to 32-byte blocks. Example: 36 ASCII bytes become 64 cipher bytes, which become 88
        /// Base64 characters.
        /// </summary>
        public static string EncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt)
        {
            string sToEncrypt = prm_text_to_encrypt;
            RijndaelManaged myRijndael = new RijndaelManaged();
            myRijndael.Padding = PaddingMode.Zeros;
            myRijndael.Mode = CipherMode.CBC;
            myRijndael.KeySize = 256;
            myRijndael.BlockSize = 256;
            byte[] key = System.Text.Encoding.ASCII.GetBytes(prm_key);
            byte[] IV = System.Text.Encoding.ASCII.GetBytes(prm_iv);
            ICryptoTransform encryptor = myRijndael.CreateEncryptor(key, IV);
            MemoryStream msEncrypt = new MemoryStream();
            CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
            // ASCII encoding turns any non-ASCII character into '?', so only ASCII text
            // round-trips.
            byte[] toEncrypt = System.Text.Encoding.ASCII.GetBytes(sToEncrypt);
            csEncrypt.Write(toEncrypt, 0, toEncrypt.Length);
            csEncrypt.FlushFinalBlock();
            byte[] encrypted = msEncrypt.ToArray();
            return (Convert.ToBase64String(encrypted));
        }
        private void License_Load(object sender, System.EventArgs e)
        {
            string rKey = "";
            rKey = AutoMailer.Properties.Resources.secretkey;
            // An empty result means no registration: the value is missing, or reading or decoding
            // failed.
            string secretkeys = ReadRegistryKey("HKEY_CURRENT_USER\\MailerTest", "Secret", rKey);
            // Default layout, with Close under Validate; the unregistered branch moves it down
            // when the Reversal Code button appears.
            btnClose.Left = 485;
            btnClose.Top = 85;
            this.Height = 176;
            if (secretkeys == "")
            {
                RegisteredLicense = false;
                // A reversal code stored by an earlier reversal brings back the button that lets
                // the user view it again.
                string tReverse = ReadReversalKey("HKEY_CURRENT_USER\\BraviRa", "Reversal");
                if (tReverse != "")
                {
                    btnClose.Left = 485;
                    btnClose.Top = 114;
                    this.Height = 176;
                    btnReversalCode.Visible = true;
                }
                else
                {
                    btnClose.Left = 485;
                    btnClose.Top = 85;
                    btnReversalCode.Visible = false;
                }
            }
            else
            {
                // The stored value is the address, then the 38-character key from the five boxes
                // (10+8+8+6+6), then 4 serial characters. Dropping the last 42 characters leaves
                // the address; for a 12-character address the value is 54 long and Substring(0,
                // 12) yields it. Values shorter than 42 characters make Substring throw.
                List<string> sAddress = GetMacAddress();
                foreach (string s in sAddress)
                {
                    // A match on any adapter counts, not only the one whose address was stored
                    // first.
                    if (s == secretkeys.Substring(0, secretkeys.Length - 42))
                    {
                        RegisteredLicense = true;
                        // The remainder is the 42 characters after the address; boxes 1 to 3 show
                        // its first 26 characters and the last two groups are masked.
                        serial = secretkeys.Substring(s.Length, secretkeys.Length - s.Length);
                        txtLicense1.Text = serial.Substring(0, 10);
                        txtLicense2.Text = serial.Substring(10, 8);
                        txtLicense3.Text = serial.Substring(18, 8);
                        txtLicense4.Text = "******";
                        txtLicense5.Text = "******";
                        label2.Visible = false;
                        btnValidate.Enabled = false;
                    }
                }
            }

            if (!RegisteredLicense)
            {
                // The link data is what linkLabel1_LinkClicked later passes to Process.Start.
                LinkLabel.Link linkCheckIn = new LinkLabel.Link();
                linkCheckIn.LinkData = "https://www.mailer-vendor.example/buy-now.php";
                linkLabel1.Text = "Get your License Key by upgrading";
                linkLabel1.Links.Add(linkCheckIn);
                linkLabel1.Visible = true;
                linkLabel2.Visible = false;
                panel1.Enabled = true;
                label7.Visible = false;
            }
            else
            {
                // The registered view swaps to linkLabel2, locks the key boxes in panel1 and shows
                // the thank-you text.
                LinkLabel.Link linkCheckIn = new LinkLabel.Link();
                linkCheckIn.LinkData = "https://www.mailer-vendor.example";
                linkLabel2.Text = "mailer-vendor.example";
                linkLabel2.Links.Add(linkCheckIn);
                linkLabel1.Visible = false;
                linkLabel2.Visible = true;
                panel1.Enabled = false;
                label7.Text = "You have registerd, thank you very much." + Environment.NewLine + "Please click here to visit ";
            }
        }

        /// <summary>
        /// Creates the HKCU subkey if needed so that it exists, then deletes the whole subkey,
        /// which removes every value under it. DeleteSubKey throws if the key has child subkeys,
        /// which leads to the error message and false.
        /// </summary>
        internal static bool DeleteRegistryKey(string KeyName, string ValueName)
        {
            try
            {
                RegistryKey myNewKey = Registry.CurrentUser.CreateSubKey(KeyName);
                if (myNewKey != null)
                {
                    myNewKey.Close();
                    Registry.CurrentUser.DeleteSubKey(KeyName);
                }
                return true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Delete Registry Keys", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// KeyName must include the hive, as Registry.GetValue requires. A missing key or value
        /// gives null and an empty result. A non-string value fails the cast, and a failing
        /// CEncryption.Decode also ends with a message box and "".
        /// </summary>
        internal static string ReadRegistryKey(string KeyName, string ValueName, string secretkey)
        {
            string rString = "";
            try
            {
                string myKey = (string)Registry.GetValue(KeyName, ValueName, null);
                if (myKey != null)
                    rString = CEncryption.Decode(myKey, secretkey);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Check Registry Keys", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return rString;
        }
        /// <summary>
        /// GetValue returns the "" default when the value is missing but null when the key itself
        /// is missing, so both cases end as "".
        /// </summary>
        private string ReadReversalKey(string KeyName, string ValueName)
        {
            string rString = "";
            try
            {
                rString = (string)Registry.GetValue(KeyName, ValueName, "");
                if (rString == null)
                {
                    rString = "";
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Check Reversal Keys", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return rString;
        }
        /// <summary>
        /// Replaces the caller's array with a larger copy; desiredSize must be at least the old
        /// length or Array.Copy throws. New slots start as null.
        /// </summary>
        public static void Redim(ref string[] origArray, int desiredSize)
        {
            string[] newArray = new string[desiredSize];
            Array.Copy(origArray, newArray, origArray.Length);
            origArray = newArray;
        }
        /// <summary>
        /// Writes the embedded serial list to a file in the settings folder beside the executable,
        /// reads it back line by line and deletes the file. If the folder is missing or any step
        /// throws, a message is shown and the lines read so far are returned, possibly none.
        /// </summary>
        private string[] ReadSerialNumber()
        {
            string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
            DirectoryInfo tempDir = new DirectoryInfo(exeDir + "\\\\settings\\\\");
            string[] serialnumber = new string[0];
            try
            {
                // The file is overwritten each time, so its content always matches the resource.
                File.WriteAllBytes(tempDir + "serialnumber.txt", System.Text.Encoding.ASCII.GetBytes(AutoMailer.Properties.Resources.SerialNumber));
                if (File.Exists(tempDir + "serialnumber.txt"))
                {
                    StreamReader sr = new StreamReader(tempDir + "serialnumber.txt");
                    int ss = 0;
                    while (!sr.EndOfStream)
                    {
                        string stemp = sr.ReadLine();
                        // The array grows by one slot per line before the line is stored.
                        Redim(ref serialnumber, ss + 1);
                        serialnumber[ss] = stemp;
                        ss = ss + 1;
                    }
                    sr.Close();
                    File.Delete(tempDir + "serialnumber.txt");
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Read Serial Number");
            }
            return serialnumber;
        }
        /// <summary>
        /// Adds an address only when its adapter is faster than every adapter added before it. The
        /// list is therefore in rising speed order: speeds 100, 1000 and 10 add only the first two.
        /// Adapters with an empty or short address, such as loopback, are skipped.
        /// </summary>
        internal static List<string> GetMacAddress()
        {
            List<string> sMac = new List<string>();
            long maxSpeed = -1;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                var tempMac = nic.GetPhysicalAddress().ToString();
                // The speed check runs before the address checks, but maxSpeed changes only when
                // an address is actually added.
                if (nic.Speed > maxSpeed && !string.IsNullOrEmpty(tempMac) && tempMac.Length >= 12)
                {
                    maxSpeed = nic.Speed;
                    sMac.Add(tempMac);
                }
            }
            return sMac;
        }
        /// <summary>
        /// Runs three stages in order: a local match against the embedded serials, a connection
        /// with up to four attempts, and reading the reply with up to four attempts. Only two reply
        /// codes store the registration and exit the application.
        /// </summary>
        private void btnValidate_Click(object sender, System.EventArgs e)
        {
            btnClose.Enabled = false;
            btnReversalCode.Enabled = false;
            btnValidate.Enabled = false;
            panel1.Enabled = false;
            picLoading.Visible = true;
            // Pumping messages lets the disabled controls and the spinner repaint before the
            // long-running work starts.
            Application.DoEvents();
            Application.DoEvents();
            string serialkey = "";
            bool match = false;
            // A full entry gives 38 characters; the same string later becomes part of the stored
            // registration.
            serialkey = txtLicense1.Text + txtLicense2.Text + txtLicense3.Text + txtLicense4.Text + txtLicense5.Text;
            string secretkey = DownloadSecretKey();
            // Uses the same embedded secret that License_Load uses, because DownloadSecretKey
            // returns that resource.
            string serialNumber = CEncryption.Decode(serialkey, secretkey);
            string[] snum = ReadSerialNumber();
            // The decoded key must exactly equal one whole line of the embedded list.
            for (int i = 0; i < snum.Length; i++)
            {
                if (snum[i] == serialNumber)
                {
                    match = true;
                    break;
                }
            }
            if (!match)
            {
                MessageBox.Show("Invalid license key! Please make sure you enter the license key correctly.", "License Manager");
            }
            else
            {
                // Set kay and vector for encryption
                string key = AutoMailer.Properties.Resources.sKy;
                string vek = AutoMailer.Properties.Resources.sIV;
                // Unlike serialkey, this joins trimmed groups with hyphens; its hash is what the
                // server receives.
                string lic = txtLicense1.Text.Trim() + "-" + txtLicense2.Text.Trim() + "-" + txtLicense3.Text.Trim() + "-" + txtLicense4.Text.Trim() + "-" + txtLicense5.Text.Trim();
                string t = "";
                using (MD5 md5Hash = MD5.Create())
                {
                    t = GetMd5Hash(md5Hash, lic);
                }
                textBox2.Text = t;
                // "UJI@" plus the 32 hex characters makes 36 ASCII bytes, padded to 64, giving 88
                // Base64 characters in the query string.
                string textToEncrypt = EncryptRJ256(key, vek, "UJI@" + t);
                textBox1.Text = textToEncrypt;
                WebClient client = new WebClient();
                client.Headers.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; rv:2.0) 3:Gecko/20100101 Firefox/4.0");
                Stream data = null;
                // A Windows Forms timer ticks on the UI thread, so it fires only while the
                // DoEvents loop below pumps messages.
                Timer TimeOutTimer = new Timer();
                TimeOutTimer.Tick += new EventHandler(CheckTimeOut);
                TimeOutTimer.Interval = 1000; // 1 sec
                bool doit = false;
                // Attempts 0 and 1 use the first host and attempts 2 and 3 the second; doit
                // becomes true at the first OpenRead that succeeds and ends the loop.
                for (int i = 0; i < 4; i++)
                {
                    if (doit) { break; }
                    try
                    {
                        ServicePointManager.Expect100Continue = true;
                        // Sets TLS 1.2 process-wide for later ServicePointManager connections.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        if (i <= 1)
                            data = client.OpenRead(new Uri("https://www.mailer-vendor.example/keys/access.php?s=" + textToEncrypt));
                        else
                            data = client.OpenRead(new Uri("https://www2.mailer-vendor.example/keys/access.php?s=" + textToEncrypt));
                        doit = true;
                    }
                    catch (Exception) 
                    { 
                        // After each failure the loop pauses about one second before the next
                        // attempt, and it pauses after the last one too.
                        if (i <= 3)
                        {
                            doit = false;
                            waittimeout = false;
                            TimeOutTimer.Start();
                            while (!waittimeout)
                            {
                                Application.DoEvents();
                            }
                            TimeOutTimer.Stop();
                        }
                        else
                        {
                            doit = false;
                        }
                    }
                }
                if (doit)
                {
                    Timer AnotherTimeOutTimer = new Timer();
                    AnotherTimeOutTimer.Tick += new EventHandler(CheckAnotherTimeOut);
                    AnotherTimeOutTimer.Interval = 1000; // 1 sec
                    bool dot = false;
                    // Each pass reads the whole reply and decrypts it with the same key and IV
                    // used for the request.
                    for (int i = 0; i < 4; i++)
                    {
                        if (dot) { break; }
                        try
                        {
                            StreamReader reader = new StreamReader(data);
                            string slines = reader.ReadToEnd();
                            // The stream and reader are closed here, so every retry below opens a
                            // fresh stream.
                            data.Close();
                            reader.Close();
                            string dec = DecryptRJ256(key, vek, slines);
                            double nNumeric;
                            // Characters 6 and 7 of the decrypted text are read as a number giving
                            // the offset of a 5-character status code. Example: if they are "12",
                            // the code is dec.Substring(12, 5). Fewer than 8 characters makes
                            // Substring throw, which goes to the catch retry.
                            bool isNum = double.TryParse(dec.Substring(6, 2), out nNumeric);
                            if (isNum)
                            {
                                switch (dec.Substring(Convert.ToInt32(nNumeric), 5))
                                {
                                    case "Oxe01":
                                        MessageBox.Show("Successfully validated license key! Please restart PelviFen.", "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        // Stores the first address, the 38-character key and
                                        // characters 15 to 18 of the serial, which is the layout
                                        // License_Load splits. The serial must be at least 19
                                        // characters long.
                                        UpdateRegistryKey("MailerTest", "Secret", secretkey, GetMacAddress().FirstOrDefault() + serialkey + serialNumber.Substring(15, 4));
                                        // Clears any pending reversal code so the next load does
                                        // not show the Reversal Code button.
                                        DeleteRegistryKey("BraviRa", "Reversal");
                                        // Exits so that a restart reads the new registration in
                                        // License_Load.
                                        Application.Exit();
                                        break;
                                    case "Knfnd":
                                        MessageBox.Show("Invalid license key! Please make sure you enter the license key correctly.", "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        break;
                                    case "Act>5":
                                        MessageBox.Show("You have activated more than five times, please contact us.", "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        UpdateRegistryKey("MailerTest", "Secret", secretkey, GetMacAddress().FirstOrDefault() + serialkey + serialNumber.Substring(15, 4));
                                        DeleteRegistryKey("BraviRa", "Reversal");
                                        Application.Exit();
                                        break;
                                    case "Refnd":
                                        MessageBox.Show("This license key is not valid anymore, please contact us.", "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        break;
                                    case "CuBA1":
                                        MessageBox.Show("You have tried to validate too many times, please contact us.", "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        break;
                                }
                                // Any numeric offset ends the retries, even when the code matches
                                // no case and no message is shown.
                                dot = true;
                            }
                            else
                            {
                                // A reply whose characters 6 and 7 are not numeric triggers a
                                // one-second pause and a new request; the host rule matches the
                                // connection loop.
                                if (i <= 3)
                                {
                                    dot = false;
                                    waitanothertimeout = false;
                                    AnotherTimeOutTimer.Start();
                                    while (!waitanothertimeout)
                                    {
                                        Application.DoEvents();
                                    }
                                    AnotherTimeOutTimer.Stop();
                                    if (i <= 1)
                                        data = client.OpenRead(new Uri("https://www.mailer-vendor.example/keys/access.php?s=" + textToEncrypt));
                                    else
                                        data = client.OpenRead(new Uri("https://www2.mailer-vendor.example/keys/access.php?s=" + textToEncrypt));
                                }
                                else
                                {
                                    dot = false;
                                }
                            }
                        }
                        catch (Exception) 
                        {
                            // Decryption or read errors follow the same pause-and-reopen path; an
                            // exception thrown by OpenRead here is not caught inside this loop.
                            if (i <= 3)
                            {
                                dot = false;
                                waitanothertimeout = false;
                                AnotherTimeOutTimer.Start();
                                while (!waitanothertimeout)
                                {
                                    Application.DoEvents();
                                }
                                AnotherTimeOutTimer.Stop();
                                if (i <= 1)
                                {
                                    data = client.OpenRead(new Uri("https://www.mailer-vendor.example/keys/access.php?s=" + textToEncrypt));
                                }
                                else
                                    data = client.OpenRead(new Uri("https://www2.mailer-vendor.example/keys/access.php?s=" + textToEncrypt));
                            }
                            else
                            {
                                dot = false;
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when all four connection attempts threw.
                    MessageBox.Show("Error: Cannot connect to the License Manager. Check your Internet Connection", "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Restores the controls after every outcome that does not exit the application.
            picLoading.Visible = false;
            btnClose.Enabled = true;
            btnValidate.Enabled = true;
            btnReversalCode.Enabled = true;
            panel1.Enabled = true;
        }
        // Verify a hash against a string.
        static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetMd5Hash(md5Hash, input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // Ignoring case lets upper-case hex still match the lower-case output of GetMd5Hash.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of the input and returns 32 lowercase hex characters, two per
        /// digest byte.
        /// </summary>
        static string GetMd5Hash(MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" gives two lowercase digits with a leading zero, so byte 0x0A becomes "0a".
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }
        /// <summary>
        /// KeyName is relative to HKCU, unlike ReadRegistryKey, which needs the full path. The
        /// value is encoded with CEncryption.Encode under the same secret that ReadRegistryKey
        /// decodes with, and errors are only shown, never thrown.
        /// </summary>
        private void UpdateRegistryKey(string KeyName, string ValueName, string secretkey, string data)
        {
            try
            {
                RegistryKey myNewKey = Registry.CurrentUser.CreateSubKey(KeyName);
                if (myNewKey != null)
                {
                    string encrypted = CEncryption.Encode(data, secretkey);
                    myNewKey.SetValue(ValueName, encrypted);
                }
                myNewKey.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Update Registry Key");
            }
        }
        /// <summary>
        /// Stores the reversal code as plain text, which ReadReversalKey reads back unchanged.
        /// </summary>
        private void UpdateReversalKey(string KeyName, string ValueName, string data)
        {
            try
            {
                RegistryKey myNewKey = Registry.CurrentUser.CreateSubKey(KeyName);
                if (myNewKey != null)
                {
                    myNewKey.SetValue(ValueName, data);
                }
                myNewKey.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Update Reversal Key");
            }
        }
        /// <summary>
        /// Returns the embedded resource and does no network access; on failure it shows the error
        /// and returns "".
        /// </summary>
        private string DownloadSecretKey()
        {
            string rString = "";
            try
            {
                rString = AutoMailer.Properties.Resources.secretkey;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error Read Secret Key");
            }
            return rString;
        }
        /// <summary>
        /// KeyPress fires before the typed character is added, so the length seen here is the text
        /// before the key; each threshold equals that box's MaxLength.
        /// </summary>
        private void txtLicense1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (txtLicense1.Text.Length >= 10)
                txtLicense2.Focus();
        }
        /// <summary>
        /// Moves to the third box once the second holds its 8 characters.
        /// </summary>
        private void txtLicense2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (txtLicense2.Text.Length >= 8)
                txtLicense3.Focus();
        }
        /// <summary>
        /// Moves to the fourth box once the third holds its 8 characters.
        /// </summary>
        private void txtLicense3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (txtLicense3.Text.Length >= 8)
                txtLicense4.Focus();
        }
        /// <summary>
        /// Moves to the fifth box once the fourth holds its 6 characters.
        /// </summary>
        private void txtLicense4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (txtLicense4.Text.Length >= 6)
                txtLicense5.Focus();
        }
        /// <summary>
        /// Moves focus to Validate once the last group is full.
        /// </summary>
        private void txtLicense5_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (txtLicense5.Text.Length >= 6)
                btnValidate.Focus();
        }
        /// <summary>
        /// TextChanged also covers pasted text and the character that fills a box, moving focus as
        /// soon as the length is reached.
        /// </summary>
        private void txtLicense1_TextChanged(object sender, System.EventArgs e)
        {
            if (txtLicense1.Text.Length >= 10)
                txtLicense2.Focus();
        }
        private void txtLicense2_TextChanged(object sender, System.EventArgs e)
        {
            if (txtLicense2.Text.Length >= 8)
                txtLicense3.Focus();
        }
        private void txtLicense3_TextChanged(object sender, System.EventArgs e)
        {
            if (txtLicense3.Text.Length >= 8)
                txtLicense4.Focus();
        }
        private void txtLicense4_TextChanged(object sender, System.EventArgs e)
        {
            if (txtLicense4.Text.Length >= 6)
                txtLicense5.Focus();
        }
        /// <summary>
        /// Full last group moves focus to the Validate button.
        /// </summary>
        private void txtLicense5_TextChanged(object sender, System.EventArgs e)
        {
            if (txtLicense5.Text.Length >= 6)
                btnValidate.Focus();
        }
        /// <summary>
        /// Opens the link data through the shell's default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(e.Link.LinkData as string);
        }
        /// <summary>
        /// After a Yes from frmReverseTo, hashes the whole decoded registration and encrypts it
        /// with the sRV key. It then deletes the registration, stores the result as the reversal
        /// code and shows it.
        /// </summary>
        private void btnReverse_Click(object sender, System.EventArgs e)
        {
            frmReverseTo fRev = new frmReverseTo();
            DialogResult dr = fRev.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                string rKey = "";
                rKey = AutoMailer.Properties.Resources.secretkey;
                string secretKeys = ReadRegistryKey("HKEY_CURRENT_USER\\MailerTest", "Secret", rKey);
                // Set kay and vector for encryption
                string key = AutoMailer.Properties.Resources.sRV;
                string vek = AutoMailer.Properties.Resources.sIV;
                string reverseTxt = "";
                using (MD5 md5Hash = MD5.Create())
                {
                    reverseTxt = GetMd5Hash(md5Hash, secretKeys);
                }
                string t = EncryptRJ256(key, vek, "UJI@" + reverseTxt);
                // With the subkey gone, the next load decodes "" and shows the Reversal Code
                // button because of the code stored next.
                DeleteRegistryKey("MailerTest", "Secret");
                rKey = AutoMailer.Properties.Resources.secretkey;
                UpdateReversalKey("BraviRa", "Reversal", t.ToString());
                frmReversalCode fRevCode = new frmReversalCode();
                fRevCode.reversalcode = t;
                fRevCode.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the stored reversal code again; an empty string is passed if none exists.
        /// </summary>
        private void btnReversalCode_Click(object sender, System.EventArgs e)
        {
            string rCode = ReadReversalKey("HKEY_CURRENT_USER\\BraviRa", "Reversal");
            frmReversalCode fRevCode = new frmReversalCode();
            fRevCode.reversalcode = rCode;
            fRevCode.ShowDialog();
        }
        /// <summary>
        /// KeyPreview is set on the form, so Ctrl+Alt+X reaches this handler even while a text box
        /// has focus.
        /// </summary>
        private void License_KeyDown(object sender, KeyEventArgs e)
        {
            if (RegisteredLicense)
            {
                if (e.Control && e.Alt && e.KeyCode == Keys.X)
                {
                    frmReverseTo fRev = new frmReverseTo();
                    DialogResult dr = fRev.ShowDialog();
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        string rKey = "";
                        rKey = AutoMailer.Properties.Resources.secretkey;
                        string secretKeys = ReadRegistryKey("HKEY_CURRENT_USER\\MailerTest", "Secret", rKey);
                        // Drops the first 12 and last 4 characters. With a 12-character address a
                        // 54-character value keeps Substring(12, 38), the entered key; values
                        // shorter than 16 characters make it throw.
                        secretKeys = secretKeys.Substring(12, secretKeys.Length - 16);
                        // Set kay and vector for encryption
                        string key = AutoMailer.Properties.Resources.sRV;
                        string vek = AutoMailer.Properties.Resources.sIV;
                        string reverseTxt = "";
                        using (MD5 md5Hash = MD5.Create())
                        {
                            reverseTxt = GetMd5Hash(md5Hash, secretKeys);
                        }
                        string t = EncryptRJ256(key, vek, "UJI@" + reverseTxt);
                        DeleteRegistryKey("MailerTest", "Secret");
                        rKey = AutoMailer.Properties.Resources.secretkey;
                        UpdateReversalKey("BraviRa", "Reversal", t.ToString());
                        frmReversalCode fRevCode = new frmReversalCode();
                        fRevCode.reversalcode = t;
                        DialogResult drx = fRevCode.ShowDialog();
                        // The license form closes only when the reversal-code dialog returns OK.
                        if (drx == System.Windows.Forms.DialogResult.OK)
                        {
                            this.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Empty because the button's DialogResult of OK already closes the form when it is shown
        /// modally.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
        }
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(e.Link.LinkData as string);
        }
        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer setup. The five key boxes sit in panel1 with MaxLength 10, 8, 8, 6 and 6, which
        /// the focus handlers and License_Load's substrings rely on; KeyPreview is enabled for
        /// License_KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(License));
            this.label1 = new System.Windows.Forms.Label();
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.txtLicense1 = new System.Windows.Forms.TextBox();
            this.txtLicense2 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLicense5 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtLicense4 = new System.Windows.Forms.TextBox();
            this.txtLicense3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.btnReversalCode = new System.Windows.Forms.Button();
            this.picLoading = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "License Key";
            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.AsciiOnly = true;
            this.maskedTextBox1.Location = new System.Drawing.Point(107, 18);
            this.maskedTextBox1.Mask = "aaaa-aaaa-aaaa-aaaa-aaaa-aaaa-aaaa-aaaa-aaaa-aa";
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.Size = new System.Drawing.Size(298, 22);
            this.maskedTextBox1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.label2.Location = new System.Drawing.Point(105, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(310, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "Please enter the License Key and click on \"Validate Key\"";
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(485, 56);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(92, 28);
            this.btnValidate.TabIndex = 3;
            this.btnValidate.Text = "Validate Key";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(485, 114);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(92, 28);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtLicense1
            // 
            this.txtLicense1.Location = new System.Drawing.Point(5, 3);
            this.txtLicense1.MaxLength = 10;
            this.txtLicense1.Name = "txtLicense1";
            this.txtLicense1.Size = new System.Drawing.Size(103, 22);
            this.txtLicense1.TabIndex = 5;
            this.txtLicense1.TextChanged += new System.EventHandler(this.txtLicense1_TextChanged);
            this.txtLicense1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLicense1_KeyPress);
            // 
            // txtLicense2
            // 
            this.txtLicense2.Location = new System.Drawing.Point(123, 3);
            this.txtLicense2.MaxLength = 8;
            this.txtLicense2.Name = "txtLicense2";
            this.txtLicense2.Size = new System.Drawing.Size(89, 22);
            this.txtLicense2.TabIndex = 6;
            this.txtLicense2.TextChanged += new System.EventHandler(this.txtLicense2_TextChanged);
            this.txtLicense2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLicense2_KeyPress);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.txtLicense5);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtLicense4);
            this.panel1.Controls.Add(this.txtLicense3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtLicense2);
            this.panel1.Controls.Add(this.txtLicense1);
            this.panel1.Location = new System.Drawing.Point(108, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(472, 32);
            this.panel1.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(395, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 14);
            this.label6.TabIndex = 13;
            this.label6.Text = "-";
            // 
            // txtLicense5
            // 
            this.txtLicense5.Location = new System.Drawing.Point(407, 3);
            this.txtLicense5.MaxLength = 6;
            this.txtLicense5.Name = "txtLicense5";
            this.txtLicense5.Size = new System.Drawing.Size(62, 22);
            this.txtLicense5.TabIndex = 12;
            this.txtLicense5.TextChanged += new System.EventHandler(this.txtLicense5_TextChanged);
            this.txtLicense5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLicense5_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(318, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 14);
            this.label5.TabIndex = 11;
            this.label5.Text = "-";
            // 
            // txtLicense4
            // 
            this.txtLicense4.Location = new System.Drawing.Point(330, 3);
            this.txtLicense4.MaxLength = 6;
            this.txtLicense4.Name = "txtLicense4";
            this.txtLicense4.Size = new System.Drawing.Size(62, 22);
            this.txtLicense4.TabIndex = 10;
            this.txtLicense4.TextChanged += new System.EventHandler(this.txtLicense4_TextChanged);
            this.txtLicense4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLicense4_KeyPress);
            // 
            // txtLicense3
            // 
            this.txtLicense3.Location = new System.Drawing.Point(226, 3);
            this.txtLicense3.MaxLength = 8;
            this.txtLicense3.Name = "txtLicense3";
            this.txtLicense3.Size = new System.Drawing.Size(89, 22);
            this.txtLicense3.TabIndex = 9;
            this.txtLicense3.TextChanged += new System.EventHandler(this.txtLicense3_TextChanged);
            this.txtLicense3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLicense3_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(214, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 14);
            this.label4.TabIndex = 8;
            this.label4.Text = "-";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(111, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 14);
            this.label3.TabIndex = 7;
            this.label3.Text = "-";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(107, 84);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(190, 14);
            this.linkLabel1.TabIndex = 9;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Get your License Key by upgrading";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel2.Location = new System.Drawing.Point(177, 97);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(132, 19);
            this.linkLabel2.TabIndex = 10;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Mailer-vendor.example";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(12, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(274, 19);
            this.label7.TabIndex = 11;
            this.label7.Text = "You have registerd, thank you very much.";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(325, 94);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 22);
            this.textBox1.TabIndex = 12;
            this.textBox1.Visible = false;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(32, 101);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(100, 22);
            this.textBox2.TabIndex = 13;
            this.textBox2.Visible = false;
            // 
            // btnReversalCode
            // 
            this.btnReversalCode.Location = new System.Drawing.Point(485, 85);
            this.btnReversalCode.Name = "btnReversalCode";
            this.btnReversalCode.Size = new System.Drawing.Size(92, 28);
            this.btnReversalCode.TabIndex = 15;
            this.btnReversalCode.Text = "Reversal Code";
            this.btnReversalCode.UseVisualStyleBackColor = true;
            this.btnReversalCode.Visible = false;
            this.btnReversalCode.Click += new System.EventHandler(this.btnReversalCode_Click);
            // 
            // picLoading
            // 
            this.picLoading.Image = ((System.Drawing.Image)(resources.GetObject("picLoading.Image")));
            this.picLoading.InitialImage = ((System.Drawing.Image)(resources.GetObject("picLoading.InitialImage")));
            this.picLoading.Location = new System.Drawing.Point(438, 50);
            this.picLoading.Name = "picLoading";
            this.picLoading.Size = new System.Drawing.Size(41, 41);
            this.picLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLoading.TabIndex = 16;
            this.picLoading.TabStop = false;
            this.picLoading.Visible = false;
            // 
            // License
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 148);
            this.Controls.Add(this.picLoading);
            this.Controls.Add(this.btnReversalCode);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.maskedTextBox1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "License";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License Manager";
            this.Load += new System.EventHandler(this.License_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.License_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
