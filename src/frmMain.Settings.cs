using System;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Whether the wizard opens at start-up; saved by UpdateSettings under "wizardshow:".
        /// </summary>
        private bool WizardShow = true;

        /// <summary>
        /// Key of the settings.db cipher (CEncryption); it guards nothing of the licence.
        /// </summary>
        private const string SettingsKey = "AutoMailer settings";

        /// <summary>
        /// Appends "long date \t long time \t message" to the system log (LogFileName), the three
        /// fields SystemLogReport shows.
        /// </summary>
        private void SystemLogWrite(string Message)
        {
            try
            {
                AppendLogLine(LogFileName, Message);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "System Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Appends "long date \t long time \t message" to the log fileName, as the system log and
        /// the system error log keep their entries.
        /// </summary>
        private static void AppendLogLine(string fileName, string Message)
        {
            // Newlines and tabs are removed so each entry stays on one tab-separated line.
            string s = Message.Replace(System.Environment.NewLine, "");
            s = s.Replace("\t", "");
            s = s.Replace("\n", "");

            System.IO.StreamWriter log = System.IO.File.AppendText(fileName);
            log.WriteLine(System.DateTime.Now.ToLongDateString() + "\t" + System.DateTime.Now.ToLongTimeString() + "\t" + s);
            log.Close();
        }

        /// <summary>
        /// Encrypts a text file in place; DecryptFile reads it back.
        /// </summary>
        private void EncryptFile(string path)
        {
            File.WriteAllText(path, CEncryption.Encode(File.ReadAllText(path), SettingsKey));
        }

        /// <summary>
        /// The plain text of a file written by EncryptFile.
        /// </summary>
        private string DecryptFile(string path)
        {
            return CEncryption.Decode(File.ReadAllText(path), SettingsKey);
        }

        /// <summary>
        /// Reads settings\settings.db in the layout UpdateSettings writes: per server
        /// "Connections:" and five lines, "Email:" and three, "Mailer:" and six, "wizardshow:" and
        /// one. A section that is missing leaves its fields as they are.
        /// </summary>
        private void ReadSettings()
        {
            string dirpath;
            try
            {
                dirpath = Path.GetDirectoryName(Application.ExecutablePath);
                DirectoryInfo dirsettings = new DirectoryInfo(dirpath + @"\\settings\\");
                string[] lines = DecryptFile(dirsettings + "settings.db").Replace("\r", "").Split('\n');

                listsmtpserver.Clear();
                for (int i = 0; i < lines.Length; i++)
                {
                    // Each tag's values are skipped over, so a value is never read as a tag.
                    if (lines[i] == "Connections:")
                    {
                        SMTPServer connection = new SMTPServer();
                        connection.SmtpServer = lines[i + 1];
                        connection.SmtpUserName = lines[i + 2];
                        connection.SmtpPassword = lines[i + 3];
                        connection.SmtpPort = Convert.ToInt32(lines[i + 4]);
                        connection.ChosenFlag = Convert.ToBoolean(lines[i + 5]);
                        listsmtpserver.Add(connection);
                        i += 5;
                    }
                    else if (lines[i] == "Email:")
                    {
                        SenderEmail = lines[i + 1];
                        SenderName = lines[i + 2];
                        SenderCompany = lines[i + 3];
                        i += 3;
                    }
                    else if (lines[i] == "Mailer:")
                    {
                        DeliveryTimeout = Convert.ToInt32(lines[i + 1]);
                        RetryInterval = Convert.ToInt32(lines[i + 2]);
                        AttemptsSend = Convert.ToInt32(lines[i + 3]);
                        TotalMessagePerhour = Convert.ToInt32(lines[i + 4]);
                        UseDomainThrottle = Convert.ToBoolean(lines[i + 5]);
                        DeliveryOption = Convert.ToInt32(lines[i + 6]);
                        i += 6;
                    }
                    else if (lines[i] == "wizardshow:")
                    {
                        WizardShow = Convert.ToBoolean(lines[i + 1]);
                        i += 1;
                    }
                    else if (lines[i] == "Filter:")
                    {
                        blockedFName = lines[i + 1];
                        bouncesFName = lines[i + 2];
                        invalidFName = lines[i + 3];
                        spamFName = lines[i + 4];
                        unsubscribeFName = lines[i + 5];
                        i += 5;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Read Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("ReadSettings: " + ex.StackTrace.ToString());
            }
        }
    }
}
