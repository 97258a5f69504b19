/*
 * Exercises frmMain's recipient panel end to end. Lists are written into MailingList as CSV text
 * or as minimal .xlsx packages, then opened, appended, cleaned, edited, sorted, searched, sent to
 * the monitor, saved and annotated through the panel's click handlers. Each dialog a handler opens
 * is answered in turn by a delegate passed to Modal, whose Seen list lets a test check which
 * prompts appeared. Rows and Columns read the main list back as comma-joined cell texts and
 * trimmed header texts, which the asserts compare. Every test starts from a clean app folder and
 * stops the program at the end.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class RecipientTests
    {
        /// <summary>
        /// A title row and two recipients, each line ended by a bare newline.
        /// </summary>
        const string Titled = "Email,Name\nbob@example.com,Bob\nalice@example.com,Alice\n";

        static string ListDir
        {
            get { return Path.Combine(AppDir, "MailingList"); }
        }

        /// <summary>Starts the program on the recipient panel with the given lists in MailingList.</summary>
        static Form Start(params string[] nameAndText)
        {
            // Cleaning before start-up keeps earlier tests' lists and settings from being read
            // when the program starts.
            CleanAppDir();
            Form main = StartMain();
            Click(main, "toolbarrecipient_Click");
            // Arguments come as name, text pairs, and an odd count runs the index past the array.
            // File.WriteAllText creates no folders, so this relies on MailingList being there once
            // the panel is open.
            for (int i = 0; i < nameAndText.Length; i += 2)
                File.WriteAllText(Path.Combine(ListDir, nameAndText[i]), nameAndText[i + 1]);
            return main;
        }

        /// <summary>A one-sheet .xlsx of inline-string cells.</summary>
        static void Xlsx(string name, params string[] rows)
        {
            // The package is built as loose files in a fresh temporary folder, zipped into
            // MailingList under the given name, and then the folder is removed.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The shared start of both relationship files; each write appends the last segment of
            // the relationship type and its target.
            string rel = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
            // Each argument is one row and each comma-separated field one inline-string cell.
            // Cells carry no references, so columns follow field order and an empty field gives an
            // empty cell. Fields are inserted as they are, so they must hold no markup characters
            // such as < or &.
            string sheet = string.Concat(rows.Select(r => "<row>" + string.Concat(r.Split(',').Select(c => "<c t=\"inlineStr\"><is><t>" + c + "</t></is></c>")) + "</row>"));
            Directory.CreateDirectory(Path.Combine(dir, "_rels"));
            Directory.CreateDirectory(Path.Combine(dir, "xl", "_rels"));
            Directory.CreateDirectory(Path.Combine(dir, "xl", "worksheets"));
            File.WriteAllText(Path.Combine(dir, "[Content_Types].xml"), "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/></Types>");
            // The root relationship points at the workbook, the workbook's rId1 points at sheet1,
            // and the workbook's single sheet refers to rId1.
            File.WriteAllText(Path.Combine(dir, "_rels", ".rels"), rel + "officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            File.WriteAllText(Path.Combine(dir, "xl", "_rels", "workbook.xml.rels"), rel + "worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            File.WriteAllText(Path.Combine(dir, "xl", "workbook.xml"), "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"S\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            File.WriteAllText(Path.Combine(dir, "xl", "worksheets", "sheet1.xml"), "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + sheet + "</sheetData></worksheet>");
            // This overload zips the folder's contents without the folder itself, so the parts sit
            // at the archive root where the package paths expect them.
            ZipFile.CreateFromDirectory(dir, Path.Combine(ListDir, name));
            Directory.Delete(dir, true);
        }

        /// <summary>Answers a SaveMessageDialog: picks a list and the row-title option.</summary>
        static Action<Form> Pick(string file, bool titleRow = true)
        {
            return form =>
            {
                ListBox files = Get<ListBox>(form, "lstFiles");
                // IndexOf gives -1 for a name that is not listed, which leaves nothing selected.
                files.SelectedIndex = files.Items.IndexOf(file);
                // Unticked, the first row is read as data and the columns get generated titles, as
                // the first test shows.
                Get<CheckBox>(form, "chkRowTitle").Checked = titleRow;
                Click(form, "btnOK_Click");
            };
        }

        /// <summary>Sets the named text boxes of a dialog (name, text, ...) and clicks its OK.</summary>
        static Action<Form> Fill(params string[] nameAndText)
        {
            return form =>
            {
                // Texts come as pairs: a text box name, then its value.
                for (int i = 0; i < nameAndText.Length; i += 2)
                    Get<TextBox>(form, nameAndText[i]).Text = nameAndText[i + 1];
                Click(form, "btnOK_Click");
            };
        }

        static void Accept(Form form)
        {
            // Used for dialogs whose default settings are wanted as they are.
            Click(form, "btnOK_Click");
        }

        static ListView List(Form main)
        {
            return Get<ListView>(main, "lstview_recipients");
        }

        static string[] Rows(Form main)
        {
            // Cells are joined with commas, so a cell that holds a comma can't be told apart here;
            // the asserts compare whole rows.
            return List(main).Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        static string[] Columns(Form main)
        {
            // Header texts are trimmed, so padding around a title does not affect comparisons.
            return List(main).Columns.Cast<ColumnHeader>().Select(c => c.Text.Trim()).ToArray();
        }

        static void Open(Form main, string file, bool titleRow)
        {
            using (new Modal(Pick(file, titleRow)))
                Click(main, "toolRecipient_Open_Click");
        }

        [Fact]
        public void CsvAndWorkbookOpenWithAndWithoutTitleRow()
        {
            Sta(() =>
            {
                Form main = Start("a.csv", Titled);
                Xlsx("b.xlsx", "Email,Name", "bob@example.com,Bob", "alice@example.com,Alice");
                string[] rows = { "bob@example.com,Bob", "alice@example.com,Alice" };
                // Both formats must give the same headers and rows, once with the first row as
                // titles and once as data.
                foreach (string file in new[] { "a.csv", "b.xlsx" })
                {
                    Open(main, file, true);
                    Assert.Equal(new[] { "Email", "Name" }, Columns(main));
                    Assert.Equal(rows, Rows(main));
                    Open(main, file, false);
                    // Without a title row the columns are named Column-00, Column-01 by index, and
                    // the title line becomes the first data row.
                    Assert.Equal(new[] { "Column-00", "Column-01" }, Columns(main));
                    Assert.Equal(new[] { "Email,Name" }.Concat(rows), Rows(main));
                }
                // The last open was without a title row, so the title line counts as a third
                // address row.
                Assert.Equal("3 email(s)", Get<ToolStripStatusLabel>(main, "toolStripRecipient_EmailNo").Text);

                // A blank title between two others gives an untitled column.
                Xlsx("gap.xlsx", "Email,,Name", "bob@example.com,x,Bob");
                Open(main, "gap.xlsx", true);
                Assert.Equal(new[] { "Email", "", "Name" }, Columns(main));
                Assert.Equal(new[] { "bob@example.com,x,Bob" }, Rows(main));
                Stop(main);
            });
        }

        [Fact]
        public void ImportWithSemicolonSeparatorStoresCommaListAndRenamesOnClash()
        {
            Sta(() =>
            {
                Form main = Start();
                // The source sits outside MailingList, so the import has to copy it in.
                string source = Path.Combine(Path.GetTempPath(), "recipient-import");
                Directory.CreateDirectory(source);
                File.WriteAllText(Path.Combine(source, "semi.csv"), "Email;Name\nzed@example.com;Zed\n");
                // Types the path into Mono's file dialog, as Mono gives it, and presses Open.
                Action<Form> chooseFile = form =>
                {
                    FileDialog dialog = Get<FileDialog>(form, "owner");
                    // The file-name box and the open button are private fields of FileDialog,
                    // reached through reflection.
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = Path.Combine(source, "semi.csv");
                    ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
                };
                Action<Form> semicolon = form =>
                {
                    // The comma option is cleared and the semicolon one set as the field
                    // separator.
                    Get<CheckBox>(form, "chkComma").Checked = false;
                    Get<CheckBox>(form, "chkSemicolon").Checked = true;
                    Click(form, "btnOK_Click");
                };
                // The answers, in order: the file dialog, the separator dialog, the message after
                // the import, and the picker that opens the imported list.
                using (new Modal(chooseFile, semicolon, Ok, Pick("semi.csv")))
                    Click(main, "btnImport_Click");
                // The stored list keeps the source's name and is rewritten with commas.
                Assert.Equal(new[] { "Email,Name", "zed@example.com,Zed" }, File.ReadAllLines(Path.Combine(ListDir, "semi.csv")));
                Assert.Equal(new[] { "Email", "Name" }, Columns(main));
                Assert.Equal(new[] { "zed@example.com,Zed" }, Rows(main));

                // Declining to overwrite asks for another name; its extension becomes the source's.
                using (Modal modal = new Modal(chooseFile, No, Fill("txtName", "copy.txt"), semicolon, Ok))
                {
                    Click(main, "btnImport_Click");
                    Assert.Contains("semi.csv is already in the system. Do you want to overwrite it?", modal.Seen);
                }
                Assert.Equal(new[] { "Email,Name", "zed@example.com,Zed" }, File.ReadAllLines(Path.Combine(ListDir, "copy.csv")));
                Stop(main);
            });
        }

        [Fact]
        public void CleaningRemovesDuplicatesSuspiciousWordMatchesAndAddressesOfAnotherList()
        {
            Sta(() =>
            {
                Form main = Start("a.csv", "Name,Email\nB,b@example.com\nA,a@example.com\nB2,b@example.com\nX,bad@@x\nS,spam@junk.com\nE,eve@example.com\nC,c@example.com\n",
                    "other.csv", "c@example.com\n");
                Open(main, "a.csv", true);
                using (Modal modal = new Modal(Ok))
                {
                    Click(main, "toolRecipient_Duplicate_Click");
                    Assert.Equal(new[] { "There is a duplicate email deleted" }, modal.Seen);
                }
                Assert.Equal(new[] { "a@example.com", "b@example.com", "bad@@x", "c@example.com", "eve@example.com", "spam@junk.com" },
                    Rows(main).Select(r => r.Split(',')[1]).OrderBy(r => r, StringComparer.Ordinal));

                // The suspicious-address dialog is accepted with its defaults and its result
                // message dismissed, after which the malformed address is gone.
                using (new Modal(Accept, Ok))
                    Click(main, "toolRecipient_Suspicious_Click");
                Assert.DoesNotContain("X,bad@@x", Rows(main));

                // The words are JUNK, an empty entry and eve. Two rows go, so matching ignores
                // case and the empty entry removes nothing.
                using (Modal modal = new Modal(Fill("txtWords", "JUNK,,eve"), Accept, Ok))
                {
                    Click(main, "toolRecipient_Words_Click");
                    Assert.Contains("There are 2 matching emails deleted", modal.Seen);
                }
                using (new Modal(Pick("other.csv")))
                    Click(main, "toolRecipient_Remove_Click");
                Assert.Equal(new[] { "a@example.com", "b@example.com" }, Rows(main).Select(r => r.Split(',')[1]));

                // A row shorter than the list, from a narrower workbook, stays through the duplicate check.
                Xlsx("z.xlsx", "Zed");
                // The one-column workbook is appended without a title row, and Yes accepts the
                // column mismatch.
                using (new Modal(Pick("z.xlsx", false), Yes))
                    Click(main, "btnAppend_Click");
                using (new Modal(Ok))
                    Click(main, "toolRecipient_Duplicate_Click");
                // The appended row shows as Zed with an empty second cell, and it survives the
                // duplicate check next to the two addressed rows.
                Assert.Equal(new[] { "A,a@example.com", "B,b@example.com", "Zed," }, Rows(main).OrderBy(r => r, StringComparer.Ordinal));
                Stop(main);
            });
        }

        [Fact]
        public void EditAddsAndEditsRowsThenDeletesCheckedAndClears()
        {
            Sta(() =>
            {
                Form main = Start("a.csv", Titled);
                Open(main, "a.csv", true);
                Action<Form> add = form =>
                {
                    // The add dialog keeps one text box per column in its fields array, in column
                    // order.
                    TextBox[] fields = Get<TextBox[]>(form, "fields");
                    fields[0].Text = "new@example.com";
                    fields[1].Text = "New";
                    Click(form, "btnOK_Click");
                };
                using (new Modal(add))
                    Click(main, "toolRecipeint_Add_Click");
                // The new row is appended after the two opened ones.
                Assert.Equal("new@example.com,New", Rows(main)[2]);

                // A click on a cell puts the edit box over it; leaving the box writes it back.
                ListView list = List(main);
                // These are the bounds of the first row's Name cell. The click point lies 5 by 3
                // pixels inside them, so the hit test lands on that cell.
                System.Drawing.Rectangle cell = list.Items[0].SubItems[1].Bounds;
                Call(main, "lstview_recipients_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 3, 0));
                TextBox edit = Get<TextBox>(main, "TxtEdit");
                Assert.Equal("Bob", edit.Text);
                edit.Text = "Robert";
                // Leaving the edit box is what writes its text back into the cell.
                Call(main, "TxtEdit_MouseLeave", edit, EventArgs.Empty);
                Assert.Equal("bob@example.com,Robert", Rows(main)[0]);

                // Select all ticks all three rows. Unticking the second leaves the first row and
                // the new row to be deleted, so only the second row remains.
                Get<CheckBox>(main, "chkSelectAll").Checked = true;
                Assert.Equal(3, list.CheckedItems.Count);
                list.Items[1].Checked = false;
                using (new Modal(Yes))
                    Click(main, "toolRecipient_Delete_Click");
                Assert.Equal(new[] { "alice@example.com,Alice" }, Rows(main));

                using (new Modal(Yes))
                    Click(main, "toolRecipient_Clear_Click");
                Assert.Empty(Rows(main));
                // A cleared list falls back to one Email Address column and a count of zero.
                Assert.Equal(new[] { "Email Address" }, Columns(main));
                Assert.Equal("0 email(s)", Get<ToolStripStatusLabel>(main, "toolStripRecipient_EmailNo").Text);
                Stop(main);
            });
        }

        [Fact]
        public void SortOrdersByTheChosenColumnAndShuffleKeepsEveryRow()
        {
            Sta(() =>
            {
                // Thirty rows named N plus (i*7)%30 in two digits. 7 and 30 share no factor, so
                // each name from N00 to N29 occurs once in scrambled order: i=1 gives N07 and i=13
                // gives N01. The zero padding makes ordinal order match numeric order.
                Form main = Start("a.csv", "Email,Name\n" + string.Concat(Enumerable.Range(0, 30).Select(i => "u" + i + "@example.com,N" + (i * 7 % 30).ToString("00") + "\n")));
                Open(main, "a.csv", true);
                string[] rows = Rows(main);
                Action<Form> byName = form =>
                {
                    // Column index 1 is Name.
                    Get<ComboBox>(form, "cmbColumns").SelectedIndex = 1;
                    Click(form, "btnOK_Click");
                };
                using (new Modal(byName))
                    Click(main, "toolRecipient_SortASC_Click");
                // The names are unique, so the expected order is the same whichever sort the
                // handler uses.
                Assert.Equal(rows.OrderBy(r => r.Split(',')[1], StringComparer.Ordinal), Rows(main));
                using (new Modal(byName))
                    Click(main, "toolRecipient_SortDesc_Click");
                Assert.Equal(rows.OrderByDescending(r => r.Split(',')[1], StringComparer.Ordinal), Rows(main));

                Click(main, "toolRecipient_Random_Click");
                // A shuffle may change the order, so both sides are sorted and only the set of
                // rows, duplicates included, is compared.
                Assert.Equal(rows.OrderBy(r => r), Rows(main).OrderBy(r => r));
                Stop(main);
            });
        }

        [Fact]
        public void FindHonoursMatchCaseAndWholeWord()
        {
            Sta(() =>
            {
                // Row 0 holds Zurich and row 1 zurich, so the index found tells which spelling
                // matched.
                Form main = Start("a.csv", "Email,City\nbob@example.com,Zurich\nann@example.com,zurich\n");
                Open(main, "a.csv", true);
                Click(main, "toolRecipient_Find_Click");
                ListView list = List(main);
                // Each search starts with Refresh, types the text, runs the search while answering
                // its message box, and returns the first selected row, or -1 when none is
                // selected.
                Func<string, int> find = text =>
                {
                    Click(main, "btnRefresh_Click");
                    Get<TextBox>(main, "txtSearchtext").Text = text;
                    using (new Modal(Ok))
                        Click(main, "btnStartSearch_Click");
                    return list.SelectedIndices.Count > 0 ? list.SelectedIndices[0] : -1;
                };
                // With no options set, ZURICH matches row 0 regardless of case.
                Assert.Equal(0, find("ZURICH"));
                Get<CheckBox>(main, "chkMatchCase").Checked = true;
                Assert.Equal(1, find("zurich"));
                // With match case on, zurich finds only row 1 and ZURICH finds nothing.
                Assert.Equal(-1, find("ZURICH"));
                Get<CheckBox>(main, "chkWholeWord").Checked = true;
                // With whole word and match case on, zuric, being part of a word, finds nothing,
                // while Zurich finds row 0.
                Assert.Equal(-1, find("zuric"));
                Assert.Equal(0, find("Zurich"));
                Stop(main);
            });
        }

        [Fact]
        public void AppendAddsTheRowsOfASecondList()
        {
            Sta(() =>
            {
                // c.csv has no title row, and d.csv has three untitled columns where the open list
                // has two.
                Form main = Start("a.csv", Titled, "c.csv", "carl@example.com,Carl\n", "d.csv", "x,y,z\n");
                Xlsx("b.xlsx", "Email,Name", "dan@example.com,Dan");
                Open(main, "a.csv", true);
                using (Modal modal = new Modal(Pick("b.xlsx")))
                {
                    // The only window seen is the picker, so matching columns need no
                    // confirmation.
                    Click(main, "btnAppend_Click");
                    Assert.Equal(new[] { "Append Mailing List" }, modal.Seen);
                }
                using (Modal modal = new Modal(Pick("c.csv", false)))
                {
                    // The combine handler shows the same picker and appends the same way.
                    Click(main, "toolRecipient_Combine_Click");
                    Assert.Equal(new[] { "Append Mailing List" }, modal.Seen);
                }
                string[] rows = { "bob@example.com,Bob", "alice@example.com,Alice", "dan@example.com,Dan", "carl@example.com,Carl" };
                // Appended rows follow the opened ones, in the order they were added.
                Assert.Equal(rows, Rows(main));

                // A list of other columns is appended only when the user agrees.
                using (Modal modal = new Modal(Pick("d.csv", false), No))
                {
                    Click(main, "btnAppend_Click");
                    // The picker is the first window and the mismatch question the second; No
                    // leaves the rows unchanged.
                    Assert.StartsWith("The mailing list that you want to load does not match", modal.Seen[1]);
                }
                Assert.Equal(rows, Rows(main));
                Xlsx("w.xlsx", "Email,Name,City", "eve@example.com,Eve,Rome");
                using (Modal modal = new Modal(Pick("w.xlsx"), Yes))
                {
                    Click(main, "btnAppend_Click");
                    // After the picker and the mismatch question, Yes appends the three-column row
                    // whole.
                    Assert.Equal(2, modal.Seen.Count);
                }
                Assert.Equal(rows.Concat(new[] { "eve@example.com,Eve,Rome" }), Rows(main));
                Stop(main);
            });
        }

        [Fact]
        public void CheckedRecipientsGoToTheSendMonitorAlsoFromARowShorterThanTheList()
        {
            Sta(() =>
            {
                // The open list has three columns with Email at index 1. The workbook adds a
                // two-column row, and c.csv is then appended with only its picker answered.
                Form main = Start("w.csv", "Name,Email,City\nAnn,ann@example.com,Rome\n", "c.csv", "Name,Email,City\nCid,cid@example.com,Oslo\n");
                Xlsx("n.xlsx", "Name,Email", "Bob,bob@example.com");
                Open(main, "w.csv", true);
                using (new Modal(Pick("n.xlsx"), Yes))
                    Click(main, "btnAppend_Click");
                using (new Modal(Pick("c.csv")))
                    Click(main, "btnAppend_Click");
                Assert.Equal(new[] { "Ann,ann@example.com,Rome", "Bob,bob@example.com", "Cid,cid@example.com,Oslo" }, Rows(main));

                foreach (ListViewItem item in List(main).Items)
                    item.Checked = true;
                using (Modal modal = new Modal())
                {
                    // With every row ticked, the send handler shows no window.
                    Click(main, "sendSelectedToolStripMenuItem1_Click");
                    Assert.Empty(modal.Seen);
                }
                // The monitor's second cell holds each ticked row's address, including the
                // two-cell workbook row's, and the label counts three.
                Assert.Equal(new[] { "ann@example.com", "bob@example.com", "cid@example.com" }, Get<ListView>(main, "lstMonitor").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Assert.Equal("Total email addresses: 3", Get<Label>(main, "label8").Text);
                Stop(main);
            });
        }

        [Fact]
        public void SavedListReadsBackTheSameWithItsSenderProperties()
        {
            Sta(() =>
            {
                Form main = Start("a.csv", Titled);
                Open(main, "a.csv", true);
                // The name cell gets a value containing a comma, so the save has to quote it.
                List(main).Items[0].SubItems[1].Text = "Bob, Jr";
                string[] rows = Rows(main);
                // The first dialog takes the file name, the second the sender's name, address and
                // company.
                using (new Modal(Fill("txtName", "saved"), Fill("txtSenderName", "Sam", "txtSenderEmail", "sam@example.com", "txtSenderCompany", "Acme")))
                    Click(main, "toolRecipient_save_Click");
                // The saved file keeps the title row and wraps the comma field in double quotes.
                Assert.Equal(new[] { "Email,Name", "bob@example.com,\"Bob, Jr\"", "alice@example.com,Alice" }, File.ReadAllLines(Path.Combine(ListDir, "saved.csv")));
                // One line per saved list: file name, sender name, sender address and company,
                // separated by semicolons.
                Assert.Equal(new[] { "saved.csv;Sam;sam@example.com;Acme" }, File.ReadAllLines(Path.Combine(AppDir, "settings", "recipientprop.db")));

                // Declining to overwrite asks for a name again, and a Cancel there: no sender properties are asked for.
                using (Modal modal = new Modal(Fill("txtName", "saved"), No))
                {
                    Click(main, "toolRecipient_save_Click");
                    // Three windows are seen: the name dialog, the overwrite question answered No,
                    // and the name dialog again, which gets no answer.
                    Assert.Equal(3, modal.Seen.Count);
                }
                // The properties file still holds one line, so nothing was added for the abandoned
                // save.
                Assert.Single(File.ReadAllLines(Path.Combine(AppDir, "settings", "recipientprop.db")));
                // A new name saves without an overwrite question.
                using (new Modal(Fill("txtName", "ab")))
                    Click(main, "toolRecipient_save_Click");
                Assert.True(File.Exists(Path.Combine(ListDir, "ab.csv")));

                Open(main, "saved.csv", true);
                Assert.Equal(new[] { "Email", "Name" }, Columns(main));
                // Read back with a title row, the quoted field is one cell again and the rows
                // match those before the save.
                Assert.Equal(rows, Rows(main));
                Stop(main);
            });
        }

        [Fact]
        public void NotesAreWrittenReadBackAtStartAndGoWithTheirList()
        {
            Sta(() =>
            {
                Form main = Start("a.csv", Titled, "b.csv", Titled);
                Action<Form> note = form =>
                {
                    ListBox lists = Get<ListBox>(form, "lstLists");
                    // The note dialog lists the files, and the note goes to b.csv.
                    lists.SelectedIndex = lists.Items.IndexOf("b.csv");
                    Get<TextBox>(form, "txtNote").Text = "From the fair";
                    Click(form, "btnOK_Click");
                };
                using (new Modal(note))
                    Click(main, "btnAddNotes_Click");
                string remarks = Path.Combine(AppDir, "settings", "recipientremarks.db");
                // The remarks file holds one line: list name, note and today's short date,
                // separated by semicolons.
                Assert.Equal("b.csv;From the fair;" + DateTime.Now.ToShortDateString(), File.ReadAllLines(remarks).Single());
                Stop(main);

                // A fresh start reads the remarks back into RecipientComment, with row 0 holding
                // the list name and the note.
                main = StartMain();
                string[,] comments = Get<string[,]>(main, "RecipientComment");
                Assert.Equal(new[] { "b.csv", "From the fair" }, new[] { comments[0, 0], comments[0, 1] });

                // The answers pick b.csv, confirm the delete and dismiss the result message.
                using (new Modal(Pick("b.csv"), Yes, Ok))
                    Click(main, "btnDeleteFromRep_Click");
                Assert.False(File.Exists(Path.Combine(ListDir, "b.csv")));
                // ReadAllLines throws on a missing file, so the remarks file still exists but no
                // longer holds a line for the deleted list.
                Assert.Empty(File.ReadAllLines(remarks));
                Stop(main);
            });
        }
    }
}
