/*
 * Starts the main form on a cleaned application folder and checks what a first run leaves behind:
 * the decrypted settings file with its default lines, the sender label, the four log files, the
 * Messages and MailingList folders, and the message panel shown rather than the recipient panel.
 * While that form is still open, a second instance of the same form type must report that the
 * application is already running; only after that is the first form stopped.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOnAnEmptyFolderWritesDefaultSettingsAndLogsAndShowsTheMessagePanel()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                string settings = Path.Combine(AppDir, "settings");
                string text = (string)Call(main, "DecryptFile", Path.Combine(settings, "settings.db"));
                // Carriage returns and trailing newlines are stripped before splitting, so the
                // test compares the thirteen entries in order, not just the set of values.
                Assert.Equal(new[] { "Email:", "myemail@emailhost.com", "My Name", "My Company", "Mailer:", "30", "5", "2", "200", "True", "1", "wizardshow:", "True" },
                    text.Replace("\r", "").TrimEnd('\n').Split('\n'));
                Assert.Equal("myemail@emailhost.com", Get<Label>(main, "lblSendFrom").Text);
                foreach (string log in new[] { "LogFileName", "LogSendingFileName", "LogSystemErrorFileName", "LogSendingEmailError" })
                    Assert.True(File.Exists(Get<string>(main, log)), log);
                Assert.True(Directory.Exists(Path.Combine(AppDir, "Messages")));
                Assert.True(Directory.Exists(Path.Combine(AppDir, "MailingList")));
                Assert.True(Get<Panel>(main, "panelMessage").Visible);
                Assert.False(Get<Panel>(main, "panelRecipient").Visible);
                Assert.True(Get<bool>(main, "WizardCreated"));

                // A second copy started while this one runs finds it running.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Form second = (Form)Activator.CreateInstance(main.GetType());
                Assert.True((bool)Call(second, "IsAlreadyRunning"));
                second.Dispose();
                Stop(main);
            });
        }
    }
}
