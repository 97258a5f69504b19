/*
 * Tests the filtering panel, which removes from an opened mailing list every address found in
 * SendGrid's five suppression lists or in files the user chose. The SendGrid service is played by
 * a Python stub, started on a fixed port and killed in a finally block. Each test opens
 * customers.csv through the panel's dialog and reads the result from the list view and the total
 * labels. The last test builds a minimal .xlsx by hand, opens it and saves it as CSV.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class FilteringTests
    {
        // App.config beside this file points SendgridApi at this port.
        const int Port = 8031;

        /// <summary>
        /// There is a header row, then eight rows. One row uses each suppressed address (two of
        /// them bounces), and Ann and Gus appear in no list. Lines end in LF only.
        /// </summary>
        const string List = "Name,Email,City\nAnn,ann@example.com,Oslo\nBob,blocked1@example.com,Rome\nCid,bounce1@example.com,Nice\n"
            + "Dee,invalid1@example.com,Bonn\nEve,spam1@example.com,Graz\nFay,unsub1@example.com,Bern\nGus,gus@example.com,Lyon\nHal,bounce2@example.com,Kiel\n";

        /// <summary>The SendGrid stand-in, serving the lists of folder data to user "sguser" with key "sgkey".</summary>
        static Process StartSendgrid(string data)
        {
            // Five folders above AppDir is taken as the root from which the stub's relative script
            // path resolves.
            string root = Path.GetFullPath(Path.Combine(AppDir, "..", "..", "..", "..", ".."));
            ProcessStartInfo start = new ProcessStartInfo("python3", $"stubs/sendgrid/sendgrid_stub.py --port {Port} --user sguser --key sgkey --data \"{data}\"");
            start.WorkingDirectory = root;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            Process stub = Process.Start(start);
            // Standard error is drained asynchronously and discarded. Standard output is kept so
            // the ready line can be read below.
            stub.BeginErrorReadLine();
            // It prints its address once it listens.
            Assert.NotNull(stub.StandardOutput.ReadLine());
            return stub;
        }

        static string DataDir()
        {
            // Each call starts from an empty folder, so list files from an earlier test are never
            // served.
            string dir = Path.Combine(AppDir, "sendgrid-data");
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Adds a chosen smtp.sendgrid.net server with user sguser and the key in the connection settings.</summary>
        static void ChooseSendgrid(Form main, string key)
        {
            using (new Modal(form =>
            {
                // The user and password must match the stub's --user and --key for the download to
                // succeed.
                Get<TextBox>(form, "txtServer").Text = "smtp.sendgrid.net";
                Get<TextBox>(form, "txtUserName").Text = "sguser";
                Get<TextBox>(form, "txtPassword").Text = key;
                Click(form, "btnAdd_Click");
                Click(form, "btnOK_Click");
            }))
                Click(main, "toolMainConnection_Click");
        }

        /// <summary>Opens a list of the MailingList folder in the filtering panel.</summary>
        static void OpenList(Form main, string file, bool titles)
        {
            using (new Modal(form =>
            {
                ListBox files = Get<ListBox>(form, "lstFiles");
                files.SelectedIndex = files.Items.IndexOf(file);
                // chkRowTitle says whether the file's first row holds titles rather than an
                // address.
                Get<CheckBox>(form, "chkRowTitle").Checked = titles;
                Click(form, "btnOK_Click");
            }))
                Click(main, "toolFiltering_Open_Click");
        }

        static string[] Column(Form main, int column)
        {
            // Column 1 is Email, because List's header is Name,Email,City.
            return Get<ListView>(main, "lstMaillingList").Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
        }

        static string Label(Form main, string name)
        {
            return Get<Label>(main, name).Text;
        }

        [Fact]
        public void FilteringAgainstTheFiveSendgridListsRemovesExactlyTheirAddressesShowsTheTotalsAndSendsTheRestToTheMonitor()
        {
            Sta(() =>
            {
                CleanAppDir();
                string data = DataDir();
                File.WriteAllText(Path.Combine(data, "blocks.txt"), "blocked1@example.com\n");
                File.WriteAllText(Path.Combine(data, "bounces.txt"), "bounce1@example.com\nbounce2@example.com\n");
                File.WriteAllText(Path.Combine(data, "invalidemails.txt"), "invalid1@example.com\n");
                File.WriteAllText(Path.Combine(data, "spamreports.txt"), "spam1@example.com\n");
                File.WriteAllText(Path.Combine(data, "unsubscribes.txt"), "unsub1@example.com\ngone@example.com\n");
                Process stub = StartSendgrid(data);
                try
                {
                    Form main = StartMain();
                    File.WriteAllText(Path.Combine(AppDir, "MailingList", "customers.csv"), List);
                    ChooseSendgrid(main, "sgkey");
                    Click(main, "toolbarDownload_Click");
                    Assert.Equal(new object[] { "smtp.sendgrid.net" }, Get<ListBox>(main, "lstMailServer").Items.Cast<object>());
                    OpenList(main, "customers.csv", true);
                    using (Modal modal = new Modal())
                    {
                        Click(main, "toolFiltering_Start_Click");
                        Assert.Empty(modal.Seen);
                    }

                    // Eight rows minus blocked1, bounce1, bounce2, invalid1, spam1 and unsub1
                    // leaves Ann and Gus. That gives totals of 1, 2, 1, 1 and 1, and 2 recipients.
                    Assert.Equal(new[] { "ann@example.com", "gus@example.com" }, Column(main, 1));
                    Assert.Equal(new[] { "1", "2", "1", "1", "1" }, new[] { "lblTotalBlocked", "lblTotalBounces", "lblTotalInvalid", "lblTotalSpam", "lblTotalUnsubscribe" }.Select(name => Label(main, name)));
                    Assert.Equal("2", Label(main, "lblTotalRecipients"));
                    // The last list had one address that is not in the mailing list.
                    Assert.Equal("1", Label(main, "lblTotalMissed"));
                    Assert.Equal(new object[] { "unsub1@example.com" }, Get<ListBox>(main, "listBox1").Items.Cast<object>());

                    // Transfer shows the send panel, and the monitor's second column holds the two
                    // remaining addresses.
                    Click(main, "toolFiltering_Transfer_Click");
                    Assert.True(Get<Panel>(main, "panelSendMail").Visible);
                    Assert.Equal(new[] { "ann@example.com", "gus@example.com" }, Get<ListView>(main, "lstMonitor").Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));
                    Stop(main);
                }
                finally
                {
                    // The stub is killed and awaited even when an assert fails, so the port is
                    // free for the next test.
                    stub.Kill();
                    stub.WaitForExit();
                }
            });
        }

        [Fact]
        public void AWrongKeyOrAnUnreachableServiceStopsTheFilteringWithTheErrorAndLeavesTheListWhole()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                File.WriteAllText(Path.Combine(AppDir, "MailingList", "customers.csv"), List);
                ChooseSendgrid(main, "wrong");
                OpenList(main, "customers.csv", true);
                // The stub starts only after the list is open. With the wrong key, the first
                // download (blocked emails) fails with the stub's error text.
                Process stub = StartSendgrid(DataDir());
                try
                {
                    using (Modal modal = new Modal(Ok))
                    {
                        Click(main, "toolFiltering_Start_Click");
                        Assert.Equal(new[] { "Error downloading blocked emails: error" }, modal.Seen);
                    }

                    // Nothing was removed or counted, blocked.CSV was not written, and the
                    // toolstrip is enabled again.
                    Assert.Equal(8, Get<ListView>(main, "lstMaillingList").Items.Count);
                    Assert.Equal("0", Label(main, "lblTotalBlocked"));
                    Assert.False(File.Exists(Path.Combine(AppDir, "settings", "blocked.CSV")));
                    Assert.True(Get<ToolStrip>(main, "toolstripFiltering").Enabled);
                }
                finally
                {
                    stub.Kill();
                    stub.WaitForExit();
                }

                // With the stub gone the service is unreachable. Only the prefix is checked,
                // because the rest is the connection error.
                using (Modal modal = new Modal(Ok))
                {
                    Click(main, "toolFiltering_Start_Click");
                    Assert.StartsWith("Error downloading blocked emails: ", modal.Seen.Single());
                }
                Assert.Equal(8, Get<ListView>(main, "lstMaillingList").Items.Count);
                Stop(main);
            });
        }

        [Fact]
        public void FilesChosenInTheFilterFilesAreKeptAndTheMailServersButtonsRemoveTheirValidAddresses()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                File.WriteAllText(Path.Combine(AppDir, "MailingList", "customers.csv"), List);
                string bounces = Path.Combine(AppDir, "settings", "my-bounces.csv");
                // The file holds a quoted address followed by a code, a line that is no address,
                // Ann, and an address that is not in the list.
                File.WriteAllText(bounces, "\"bounce2@example.com\",\"5.1.1\"\nnot-an-address\nann@example.com\nnobody@example.com\n");
                string blocked = Path.Combine(AppDir, "settings", "my-blocked.csv");
                File.WriteAllText(blocked, "gus@example.com\n");
                OpenList(main, "customers.csv", true);
                using (new Modal(form =>
                {
                    Get<TextBox>(form, "txtBounces").Text = bounces;
                    Get<TextBox>(form, "txtBlocked").Text = blocked;
                    Click(form, "btnOK_Click");
                }))
                    Click(main, "toolbarBadEmails_Click");
                Click(main, "toolbarDownload_Click");
                // The bounces button removes Ann and Hal, the two valid addresses of the file that
                // are in the list, so 8 rows become 6. The invalid line is ignored.
                Click(main, "btnBouncesEmail_Click");

                Assert.Equal(new[] { "blocked1@example.com", "bounce1@example.com", "invalid1@example.com", "spam1@example.com", "unsub1@example.com", "gus@example.com" }, Column(main, 1));
                Assert.Equal("2", Label(main, "lblTotalBounces"));
                Assert.Equal("6", Label(main, "lblTotalRecipients"));
                // Three valid addresses in the file, two of them removed.
                Assert.Equal("1", Label(main, "lblTotalMissed"));

                // The blocked file removes Gus, which leaves 5 rows.
                Get<Button>(main, "btnBlockedEmails").PerformClick();
                Assert.Equal(new[] { "blocked1@example.com", "bounce1@example.com", "invalid1@example.com", "spam1@example.com", "unsub1@example.com" }, Column(main, 1));
                Get<Button>(main, "btnCloseDownload").PerformClick();
                Assert.False(Get<Panel>(main, "panelMailServer").Visible);
                Stop(main);

                main = StartMain();
                // After a restart the chosen paths are still in blockedFName and bouncesFName, so
                // the choice was saved.
                Assert.Equal(new[] { blocked, bounces }, new[] { "blockedFName", "bouncesFName" }.Select(name => Get<string>(main, name)));
                Stop(main);
            });
        }

        /// <summary>A one-sheet .xlsx workbook of the rows, cells as inline strings.</summary>
        static void WriteWorkbook(string file, string[][] rows)
        {
            // The folder is emptied first, because CreateFromDirectory zips everything in it. It
            // also throws if the target file already exists.
            string dir = Path.Combine(AppDir, "xlsx");
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(Path.Combine(dir, "_rels"));
            Directory.CreateDirectory(Path.Combine(dir, "xl", "_rels"));
            Directory.CreateDirectory(Path.Combine(dir, "xl", "worksheets"));
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            File.WriteAllText(Path.Combine(dir, "[Content_Types].xml"), "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            File.WriteAllText(Path.Combine(dir, "_rels", ".rels"), "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + "<Relationship Id=\"r1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            File.WriteAllText(Path.Combine(dir, "xl", "workbook.xml"), "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + rel + "\">"
                + "<sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"r1\"/></sheets></workbook>");
            File.WriteAllText(Path.Combine(dir, "xl", "_rels", "workbook.xml.rels"), "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + "<Relationship Id=\"r1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Cells go into the XML unescaped, so no cell may hold '<' or '&'. Rows and cells
            // carry no references and are read in order. An empty cell still gives an empty
            // <t></t>.
            string sheet = string.Concat(rows.Select(row => "<row>" + string.Concat(row.Select(cell => "<c t=\"inlineStr\"><is><t>" + cell + "</t></is></c>")) + "</row>"));
            File.WriteAllText(Path.Combine(dir, "xl", "worksheets", "sheet1.xml"), "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + sheet + "</sheetData></worksheet>");
            // Entry names are relative to the folder, so [Content_Types].xml sits at the root of
            // the zip.
            ZipFile.CreateFromDirectory(dir, file);
        }

        [Fact]
        public void AListOpenedFromAWorkbookIsSavedAndReadBack()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                string lists = Path.Combine(AppDir, "MailingList");
                WriteWorkbook(Path.Combine(lists, "people.xlsx"), new[] { new[] { "Name", "Email" }, new[] { "Ivy", "ivy@example.com" }, new[] { "Kim", "kim@example.com" } });
                OpenList(main, "people.xlsx", true);
                Assert.Equal(new[] { "ivy@example.com", "kim@example.com" }, Column(main, 1));

                using (new Modal(form =>
                {
                    Get<TextBox>(form, "txtName").Text = "people-clean";
                    Click(form, "btnOK_Click");
                }))
                    Click(main, "toolFiltering_Save_Click");
                // Rows only: the column titles are not saved.
                Assert.Equal(new[] { "Ivy,ivy@example.com", "Kim,kim@example.com" }, File.ReadAllLines(Path.Combine(lists, "people-clean.csv")));

                // Opened with no title row, both saved lines are read as data.
                OpenList(main, "people-clean.csv", false);
                Assert.Equal(new[] { "Ivy", "Kim" }, Column(main, 0));
                Assert.Equal(new[] { "ivy@example.com", "kim@example.com" }, Column(main, 1));

                // A blank title in the header row gives an untitled column.
                WriteWorkbook(Path.Combine(lists, "gap.xlsx"), new[] { new[] { "Name", "", "Email" }, new[] { "Ivy", "x", "ivy@example.com" } });
                OpenList(main, "gap.xlsx", true);
                // The blank title keeps its column, so Email stays in column 2.
                Assert.Equal(new[] { "ivy@example.com" }, Column(main, 2));
                Stop(main);
            });
        }
    }
}
