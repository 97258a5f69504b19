/*
 * Shows the system-log and sent-log viewer forms directly over temporary files, without frmMain.
 * The tests check how the full list and the by-date list show the lines, and which lines are left
 * in the file after a delete. Each test writes the file in the date, time, message layout the
 * program uses and sets FileName, plus logs for the system log, before Show. Deletes are confirmed
 * through the Modal harness. Lines that share a date and time show that only the ticked lines go.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class LogViewerTests
    {
        /// <summary>
        /// Long date, long time and then the message, tab-separated; the message may itself hold
        /// further tab-separated fields.
        /// </summary>
        static string Line(DateTime when, string message)
        {
            return when.ToLongDateString() + "\t" + when.ToLongTimeString() + "\t" + message;
        }

        [Fact]
        public void SystemLogViewerListsFiltersByDateAndDeletesCheckedRows()
        {
            Sta(() =>
            {
                string file = Path.GetTempFileName();
                string[] lines = { Line(DateTime.Now, "first"), Line(DateTime.Now.AddDays(-30), "old"), Line(DateTime.Now, "third") };
                File.WriteAllLines(file, lines);
                SystemLogReport report = new SystemLogReport();
                // Both are set before Show, so they are in place when the form fills its lists.
                report.logs = lines;
                report.FileName = file;
                report.Show();
                ListView all = Get<ListView>(report, "lstSystemLog");
                Assert.Equal(3, all.Items.Count);
                Assert.Equal("old", all.Items[1].SubItems[2].Text);
                // The by-date list holds two of the three lines and leaves out the one dated 30
                // days back.
                Assert.Equal(2, Get<ListView>(report, "lstTemp").Items.Count);

                // Ticking the old line and confirming Apply rewrites the file with the other two
                // lines, in their original order.
                all.Items[1].Checked = true;
                using (new Modal(Yes))
                    Click(report, "btnApply_Click");
                Assert.Equal(new[] { lines[0], lines[2] }, File.ReadAllLines(file));
                report.Close();
            });
        }

        [Fact]
        public void SystemLogViewerByDateDeletesOnlyTheTickedRowsAndFollowsViewAllDeletes()
        {
            Sta(() =>
            {
                string file = Path.GetTempFileName();
                DateTime nine = DateTime.Today.AddHours(9), ten = DateTime.Today.AddHours(10);
                // x and w share today 9:00, z is today 10:00, y is yesterday 10:00 and v is two
                // days back at 9:00; v is deleted first, from the full list.
                string[] lines = { Line(nine, "x"), Line(ten.AddDays(-1), "y"), Line(ten, "z"), Line(nine, "w"), Line(nine.AddDays(-2), "v") };
                File.WriteAllLines(file, lines);
                SystemLogReport report = new SystemLogReport();
                report.logs = lines;
                report.FileName = file;
                report.Show();
                ListView all = Get<ListView>(report, "lstSystemLog"), byDate = Get<ListView>(report, "lstTemp");
                all.Items[4].Checked = true;
                using (new Modal(Yes))
                    Click(report, "btnApply_Click");
                Get<RadioButton>(report, "option_ViewSelected").Checked = true;
                // Four rows, so the by-date view reflects the delete made in the full view.
                Assert.Equal(4, byDate.Items.Count);

                byDate.Items[0].Checked = true;
                Get<RadioButton>(report, "option_ViewAll").Checked = true;
                Get<RadioButton>(report, "option_ViewSelected").Checked = true;
                // Switching away and back leaves exactly the one tick, so a view switch neither
                // drops nor adds ticks.
                Assert.Equal(1, byDate.CheckedItems.Count);

                // Rows 0 and 1 of the by-date view are x and y. After the delete w is still there
                // although it has x's date and time, so the delete does not remove every line that
                // matches a ticked timestamp.
                byDate.Items[1].Checked = true;
                using (new Modal(Yes))
                    Click(report, "btnApply_Click");
                Assert.Equal(new[] { lines[2], lines[3] }, File.ReadAllLines(file));
                report.Close();
            });
        }

        [Fact]
        public void SentLogViewerByDateDeletesOnlyTheTickedRuns()
        {
            Sta(() =>
            {
                string file = Path.GetTempFileName();
                DateTime nine = DateTime.Today.AddHours(9), ten = DateTime.Today.AddHours(10);
                // After its date and time, each sent line carries a name, an address and three
                // counts; A and C are dated today and B yesterday.
                string[] lines = { Line(nine, "A\ta@example.test\t1\t0\t1"), Line(ten.AddDays(-1), "B\tb@example.test\t1\t0\t1"), Line(ten, "C\tc@example.test\t1\t0\t1") };
                File.WriteAllLines(file, lines);
                SentItemsReport report = new SentItemsReport();
                report.FileName = file;
                report.Show();
                Get<RadioButton>(report, "option_ViewSelected").Checked = true;
                ListView byDate = Get<ListView>(report, "lstTemp");
                byDate.Items[0].Checked = true;
                byDate.Items[1].Checked = true;
                using (new Modal(Yes))
                    Click(report, "btnClearSelected_Click");
                // The first two by-date rows were A and B. The surviving line C is written back
                // with a trailing tab, which the expected text adds.
                Assert.Equal(new[] { lines[2] + "\t" }, File.ReadAllLines(file));
                report.Close();
            });
        }

        [Fact]
        public void SentLogViewerShowsTheSevenFieldsOfEachRun()
        {
            Sta(() =>
            {
                string file = Path.GetTempFileName();
                // A single run line whose name, address and counts 3, 1, 2 follow the date and
                // time.
                File.WriteAllLines(file, new[] { Line(DateTime.Now, "Me\tme@example.test\t3\t1\t2") });
                SentItemsReport report = new SentItemsReport();
                report.FileName = file;
                report.Show();
                ListViewItem row = Get<ListView>(report, "lstview_sent").Items[0];
                // Date, time, name, address and the three counts make seven cells; cell 6 holds 2,
                // so the counts keep their file order.
                Assert.Equal(7, row.SubItems.Count);
                Assert.Equal("me@example.test", row.SubItems[3].Text);
                Assert.Equal("2", row.SubItems[6].Text);
                report.Close();
            });
        }
    }
}
