/*
 * Drives the wizard's recipient and send steps on a fresh application folder seeded with a one-row
 * CSV mailing list. Opening that list through the file dialog marks the recipient step done, hides
 * its button and shows its wizard picture. The send step is then clicked with a yes answer
 * supplied, and the test checks that the send-mail panel opens.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class WizardTests
    {
        [Fact]
        public void RecipientsStepOpensItsPanelAndIsMarkedDoneWhenAListIsOpenedThenTheSendStepOpensItsPanel()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                File.WriteAllText(Path.Combine(AppDir, "MailingList", "list.csv"), "Email,Name\r\na@example.test,A\r\n");
                // Index 1 of the step button array is the recipient step; index 2 further down is
                // the send step.
                Button step = Get<Button[]>(main, "btnStep")[1];
                step.PerformClick();
                Assert.True(Get<Panel>(main, "panelRecipient").Visible);
                Assert.False(Get<Panel>(main, "panelMessage").Visible);

                using (new Modal(open =>
                {
                    Get<ListBox>(open, "lstFiles").SelectedIndex = 0;
                    Click(open, "btnOK_Click");
                }))
                    Click(main, "toolRecipient_Open_Click");
                Assert.True(Get<bool[]>(main, "wizardstep")[1]);
                Assert.False(step.Visible);
                Assert.True(Get<PictureBox[]>(main, "picWizard")[1].Visible);

                // The send step still reads the editor's page after that dialog.
                using (new Modal(Yes))
                    Get<Button[]>(main, "btnStep")[2].PerformClick();
                Assert.True(Get<Panel>(main, "panelSendMail").Visible);
                Stop(main);
            });
        }
    }
}
