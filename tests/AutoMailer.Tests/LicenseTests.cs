using Microsoft.Win32;
using System;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void EveryKeyIsRefusedAndNothingIsStored()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                string[] parts = { "ABCDEFGHIJ", "KLMNOPQR", "STUVWXYZ", "123456", "789012" };
                Form shown = null;
                Modal modal;
                // The key is typed and validated from the License window's own message loop; the
                // refusal's message box takes the second answer, then the window is closed.
                using (modal = new Modal(license => license.BeginInvoke(new Action(() =>
                {
                    shown = license;
                    try
                    {
                        for (int i = 0; i < 5; i++)
                            Get<TextBox>(license, "txtLicense" + (i + 1)).Text = parts[i];
                        Click(license, "btnValidate_Click");
                    }
                    finally { license.Close(); }
                })), Ok))
                    Click(main, "registerToolStripMenuItem_Click");
                Assert.Contains("Invalid license key!", modal.Seen[1]);
                Assert.Null(Registry.GetValue("HKEY_CURRENT_USER\\MailerTest", "Secret", null));
                // After the dialog the program reads the registration again and stays unregistered.
                Assert.EndsWith("(Unregistered Version)", main.Text);
                Assert.False(Get<bool>(main, "RegisteredLicense"));
                Assert.Equal(0, Get<int>(main, "MaxEmailCount"));
                // A closed dialog stays undisposed; disposing it now lets go of the message box
                // it owns, whose finalizer would lay out its disposed controls when the run ends.
                shown.Dispose();
                Stop(main);
            });
        }
    }
}
