using Microsoft.Win32;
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
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(AppDir, "settings"));
                License license = new License();
                license.Show();
                string[] parts = { "ABCDEFGHIJ", "KLMNOPQR", "STUVWXYZ", "123456", "789012" };
                for (int i = 0; i < 5; i++)
                    Get<TextBox>(license, "txtLicense" + (i + 1)).Text = parts[i];
                Modal modal;
                using (modal = new Modal(Ok))
                    Click(license, "btnValidate_Click");
                Assert.Contains("Invalid license key!", modal.Seen[0]);
                Assert.Null(Registry.GetValue("HKEY_CURRENT_USER\\MailerTest", "Secret", null));
                license.Close();
            });
        }
    }
}
