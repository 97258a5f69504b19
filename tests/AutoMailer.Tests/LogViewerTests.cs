using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class LogViewerTests
    {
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
                report.logs = lines;
                report.FileName = file;
                report.Show();
                ListView all = Get<ListView>(report, "lstSystemLog");
                Assert.Equal(3, all.Items.Count);
                Assert.Equal("old", all.Items[1].SubItems[2].Text);
                Assert.Equal(2, Get<ListView>(report, "lstTemp").Items.Count);

                all.Items[1].Checked = true;
                using (new Modal(Yes))
                    Click(report, "btnApply_Click");
                Assert.Equal(new[] { lines[0], lines[2] }, File.ReadAllLines(file));
                report.Close();
            });
        }

        [Fact]
        public void SentLogViewerShowsTheSevenFieldsOfEachRun()
        {
            Sta(() =>
            {
                string file = Path.GetTempFileName();
                File.WriteAllLines(file, new[] { Line(DateTime.Now, "Me\tme@example.test\t3\t1\t2") });
                SentItemsReport report = new SentItemsReport();
                report.FileName = file;
                report.Show();
                ListViewItem row = Get<ListView>(report, "lstview_sent").Items[0];
                Assert.Equal(7, row.SubItems.Count);
                Assert.Equal("me@example.test", row.SubItems[3].Text);
                Assert.Equal("2", row.SubItems[6].Text);
                report.Close();
            });
        }
    }
}
