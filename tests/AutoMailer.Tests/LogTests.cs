/*
 * Drives frmMain's log writers through reflection, then opens each log viewer from the menu or
 * toolbar handler and checks what its list shows and what the files hold afterwards. Each viewer
 * is modal, so the Modal harness hands it the next answer. Read turns such an answer into a
 * delegate that runs on the viewer's own message loop, copies the rows out, presses buttons and
 * closes the viewer. Failures inside those delegates land in the error field, which each test
 * checks is still null before it compares the copied rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    /// <summary>
    /// The log jobs through frmMain's own entry points: what the program writes to a log is what
    /// the viewer opened from each entry point lists.
    /// </summary>
    public class LogTests
    {
        // A failure in a window's answer, which runs outside the test's own calls
        Exception error;

        // Answers a window from its own message loop: keeps the texts of its list's rows, runs its
        // buttons (their message boxes and dialogs take the next answers), then closes it.
        Action<Form> Read(string list, Action<string[][]> keep, params string[] buttons)
        {
            // BeginInvoke queues the work on the form's message loop, so it runs once the form is
            // being shown rather than inside the call that opened it.
            return form => form.BeginInvoke(new Action(() =>
            {
                try
                {
                    keep(Get<ListView>(form, list).Items.Cast<ListViewItem>()
                        .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToArray());
                    foreach (string button in buttons)
                        Click(form, button);
                }
                catch (Exception exp)
                {
                    // A failure here is thrown on the form's loop, away from the test's own calls,
                    // so it is kept and checked after the modal call returns.
                    error = exp;
                }
                // Setting DialogResult on a modally shown form closes it; this also runs after a
                // failure, so no window is left open.
                form.DialogResult = DialogResult.Cancel;
            }));
        }

        static string[] Messages(string[][] rows)
        {
            // Rows are date, time, message, so index 2 is the message; a row with fewer than three
            // cells would throw here.
            return rows.Select(row => row[2]).ToArray();
        }

        [Fact]
        public void SystemLogFromMenuAndToolbarListsWhatSystemLogWriteWroteAndTheToolbarsDeleteRewritesTheFile()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                Call(main, "SystemLogWrite", "Update connection settings");
                // The tab inside this message is gone from both the listed row and the file, which
                // show it as Systemstopped.
                Call(main, "SystemLogWrite", "System\tstopped.");
                // The error line goes to a separate technical log that only the debug viewer
                // lists.
                Call(main, "SystemErrorLogWrite", "btnRetry_Click: trace");
                string[][] menu = null, toolbar = null, debug = null;

                using (new Modal(Read("lstSystemLog", rows => menu = rows)))
                    Click(main, "systemLogsToolStripMenuItem_Click");
                using (new Modal(form =>
                {
                    // The first row is ticked before Read copies the rows, so toolbar still holds
                    // both lines. Apply then deletes the ticked line once the queued Yes confirms,
                    // and Save Debug opens the technical-log viewer that the third delegate
                    // answers.
                    Get<ListView>(form, "lstSystemLog").Items[0].Checked = true;
                    Read("lstSystemLog", rows => toolbar = rows, "btnApply_Click", "btnSaveDebug_Click")(form);
                }, Yes, Read("lstDebug", rows => debug = rows)))
                    Click(main, "toolbarLogs_Click");
                Assert.Null(error);

                Assert.Equal(new[] { "Update connection settings", "Systemstopped." }, Messages(menu));
                Assert.Equal(Messages(menu), Messages(toolbar));
                // After the delete the file keeps only the second line, whose third tab-separated
                // field is the message.
                Assert.Equal("Systemstopped.", File.ReadAllLines(Get<string>(main, "LogFileName")).Single().Split('\t')[2]);
                Assert.Contains("btnRetry_Click: trace", Messages(debug));
                Stop(main);
            });
        }

        [Fact]
        public void SentLogListsTheRunLogSendingWrote()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                // The counts go in as 1, 2, 3 and the row shows them as 3, 1, 2.
                Call(main, "LogSending", "Me", "me@example.test", 1, 2, 3);
                string[][] runs = null;
                // sentEmailsToolStripMenuItem_Click runs the same code as the toolbar button.
                using (new Modal(Read("lstview_sent", rows => runs = rows)))
                    Click(main, "toolbarSents_Click");
                // Skip(2) drops the date and time cells, leaving the name, the address and the
                // three counts.
                Assert.Equal(new[] { "Me", "me@example.test", "3", "1", "2" }, runs.Single().Skip(2));
                Stop(main);
            });
        }

        [Fact]
        public void SendingErrorLogListsTheFailuresAndOpensTheTechnicalLog()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                // The second argument supplies the line's date and time fields; the tab inside the
                // message is removed in the listed row.
                Call(main, "LogEmailSendingErrorWrite", "Failed to send email to a@example.test,\tbecause of time out", DateTime.Now.ToLongDateString() + "\t" + DateTime.Now.ToLongTimeString());
                Call(main, "SystemErrorLogWrite", "SendEmail: trace");
                string[][] failures = null, debug = null;
                // The sending-error viewer uses the same list control as the system-log viewer.
                // Its Save Debug button opens the viewer of the SystemErrorLogWrite lines, which
                // the second delegate answers.
                using (new Modal(Read("lstSystemLog", rows => failures = rows, "btnSaveDebug_Click"), Read("lstDebug", rows => debug = rows)))
                    Click(main, "emailSendingErrorLogToolStripMenuItem_Click");
                Assert.Null(error);
                Assert.Equal(new[] { "Failed to send email to a@example.test,because of time out" }, Messages(failures));
                Assert.Contains("SendEmail: trace", Messages(debug));
                Stop(main);
            });
        }
    }
}
