/*
 * Exercises the message editor of the main form: subject, HTML body, attachments, saving and
 * reopening .tmm files under Messages, the recent list, import, merge tokens and templates.
 * Dialogs are answered by a Modal that is given one answer per dialog, in the order they appear.
 * Name, Pick and Choose build the answers for the save-name, file-list and open-file dialogs.
 * Under Mono the editor's mshtml document cannot be had, so tests that need it place an
 * EditorDocument into the form's htmldoc field first.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    public class EditorTests
    {
        /// <summary>Answers SaveMessageDialog's name entry (save) with the name.</summary>
        static Action<Form> Name(string name)
        {
            // The answer types the name into txtName and then presses OK through its click
            // handler.
            return form =>
            {
                Get<TextBox>(form, "txtName").Text = name;
                Click(form, "btnOK_Click");
            };
        }

        /// <summary>Answers SaveMessageDialog's file list (open, delete) by picking the entry.</summary>
        static Action<Form> Pick(string entry)
        {
            return form =>
            {
                ListBox files = Get<ListBox>(form, "lstFiles");
                // IndexOf gives -1 for an entry that is not listed, which leaves nothing selected
                // when OK is clicked.
                files.SelectedIndex = files.Items.IndexOf(entry);
                Click(form, "btnOK_Click");
            };
        }

        /// <summary>Answers an open-file dialog (Mono draws it as a form): types the path, clicks Open.</summary>
        static Action<Form> Choose(string file)
        {
            return form =>
            {
                // The path goes into the first editable combo box whose type is exactly ComboBox,
                // which skips subclasses. The dialog's AcceptButton must be a Button, or the cast
                // throws.
                form.Controls.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)form.AcceptButton).PerformClick();
            };
        }

        static string TempFile(string name, string text)
        {
            // The file is written into the temp folder and overwritten on each run. It is never
            // deleted, and its content does not matter to the tests.
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, text);
            return path;
        }

        static WebBrowser Editor(Form main)
        {
            return Get<WebBrowser>(main, "HTMLEditor");
        }

        static void SetBody(Form main, string html)
        {
            // The body is wrapped in an html element, and pumping lets the page load before the
            // test reads it. The tests expect Body.OuterHtml to return the given body text
            // unchanged.
            Editor(main).DocumentText = "<html>" + html + "</html>";
            Pump();
        }

        /// <summary>
        /// Plays the editor's mshtml document, which Mono never hands out (HtmlDocument.DomDocument
        /// throws), so that code written against it can run: its body is the editor's body.
        /// </summary>
        class EditorDocument : mshtml.IHTMLDocument2, mshtml.IHTMLElement
        {
            /// <summary>
            /// Its body is the object itself, so writes to body.innerHTML reach the WebBrowser.
            /// selection, designMode and bgColor are only stored and never passed to the editor.
            /// </summary>
            readonly WebBrowser editor;
            public EditorDocument(WebBrowser editor) { this.editor = editor; }
            public mshtml.IHTMLElement body => this;
            public mshtml.IHTMLSelectionObject selection { get; set; }
            public string designMode { get; set; }
            public string bgColor { get; set; }
            public string innerHTML { get => editor.Document.Body.InnerHtml; set => editor.Document.Body.InnerHtml = value; }
            /// <summary>
            /// Text is HTML-encoded on the way in, so it shows literally: "1 &lt; 2" becomes "1
            /// &amp;lt; 2", which the import test expects.
            /// </summary>
            public string innerText { get => editor.Document.Body.InnerText; set => innerHTML = WebUtility.HtmlEncode(value); }
            public string outerHTML { get => editor.Document.Body.OuterHtml; set => throw new NotSupportedException(); }
            public string outerText { get => editor.Document.Body.OuterText; set => throw new NotSupportedException(); }
        }

        /// <summary>An image selected in the editor: its range is a control range, not a text range.</summary>
        class ImageSelected : mshtml.IHTMLSelectionObject
        {
            /// <summary>
            /// A plain object implements none of mshtml's range interfaces, so no text range can be
            /// got from this selection.
            /// </summary>
            public object createRange() { return new object(); }
        }

        [Fact]
        public void SavedMessageOpensAgainWithSubjectModeBodyAndAttachmentsAndIsTheOneSavedNext()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                string file = TempFile("editor-offer.pdf", "pdf");
                Get<TextBox>(main, "txtSubject").Text = "Offer";
                SetBody(main, "<body><p>Hi %_SENDERNAME_%</p></body>");
                // Choose answers the open-file dialog raised by the attachment menu item.
                using (new Modal(Choose(file)))
                    Click(main, "fileToolStripMenuItem1_Click");
                using (new Modal(Name("offer")))
                    Click(main, "toolbarSave_Click");
                string path = Path.Combine(AppDir, "Messages", "offer.tmm");

                // New asks about plain text; under Mono it then stops at the mshtml document.
                using (new Modal(Yes, Ok))
                    Click(main, "toolbarNew_Click");
                // Index 1 follows the Yes to plain text, and opening the saved message below sets
                // it back to 0.
                Assert.Equal(1, Get<ComboBox>(main, "cmbHTML").SelectedIndex);
                SetBody(main, "<body>other</body>");

                using (new Modal(Pick("offer")))
                    Click(main, "toolbarOpen_Click");
                Assert.Equal("Offer", Get<TextBox>(main, "txtSubject").Text);
                Assert.Equal(0, Get<ComboBox>(main, "cmbHTML").SelectedIndex);
                // The body comes back exactly as saved, with its merge token still intact.
                Assert.Equal("<body><p>Hi %_SENDERNAME_%</p></body>", Editor(main).Document.Body.OuterHtml);
                // lstAttachment keeps full paths, while the txtAttachment strip shows only file
                // names.
                Assert.Equal(new object[] { file }, Get<ListBox>(main, "lstAttachment").Items.Cast<object>().ToArray());
                Assert.Equal("editor-offer.pdf", Get<ListView>(main, "txtAttachment").Items[0].Text);

                // Save writes over the opened message without asking.
                Get<TextBox>(main, "txtSubject").Text = "Offer 2";
                using (Modal modal = new Modal())
                {
                    Click(main, "toolbarSave_Click");
                    Assert.Empty(modal.Seen);
                }
                // The first line of a .tmm file is the subject, so this shows the opened file was
                // written over in place.
                Assert.Equal("Offer 2", File.ReadAllLines(path)[0]);
                Stop(main);
            });
        }

        [Fact]
        public void RecentListInTheFileMenuReopensTheMessageAndTheDeleteToolRemovesIt()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                Get<TextBox>(main, "txtSubject").Text = "Newsletter";
                using (new Modal(Name("news")))
                    Click(main, "toolbarSave_Click");
                // A file dialog may have moved the current folder; the list stays beside the exe.
                string current = Environment.CurrentDirectory;
                // The current folder becomes a fresh, empty temp folder. A Recent.txt written
                // relative to it would land there, not under AppDir, and the assert below would
                // fail. The folder is restored right after.
                Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
                using (new Modal(Pick("news")))
                    Click(main, "openToolStripMenuItem1_Click");
                Environment.CurrentDirectory = current;
                // Recent.txt lists the file names, one per line.
                Assert.Equal(new[] { "news.tmm" }, File.ReadAllLines(Path.Combine(AppDir, "settings", "Recent.txt")));
                // Recent entries appear after Save As, at index 4, ahead of the separator (text
                // "") and Exit.
                Assert.Equal(new[] { "&New", "&Open...", "&Save", "Save &As...", "news.tmm", "", "Exit" }, Get<ToolStripMenuItem>(main, "fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));
                Stop(main);
                // After a restart, index 4 again holds the entry, so the list is read back when
                // the form starts.
                main = StartMain();
                ToolStripItem recent = Get<ToolStripMenuItem>(main, "fileToolStripMenuItem").DropDownItems[4];
                Assert.Equal("news.tmm", recent.Text);
                // Clicking a recent entry opens the message with no dialog.
                recent.PerformClick();
                Assert.Equal("Newsletter", Get<TextBox>(main, "txtSubject").Text);
                Get<TextBox>(main, "txtSubject").Text = "Newsletter 2";
                using (Modal modal = new Modal())
                {
                    Click(main, "toolbarSave_Click");
                    Assert.Empty(modal.Seen);
                }
                string path = Path.Combine(AppDir, "Messages", "news.tmm");
                Assert.Equal("Newsletter 2", File.ReadAllLines(path)[0]);

                // Pick answers the file list and Ok answers the confirmation, which is the second
                // message seen.
                using (Modal modal = new Modal(Pick("news"), Ok))
                {
                    Click(main, "toolDeleteMessage_Click");
                    Assert.Equal("You have deleted the saved message \"news\"", modal.Seen[1]);
                }
                Assert.False(File.Exists(path));

                // The open dialog's Delete from the main toolbar deletes too, and opens nothing.
                using (new Modal(Name("news")))
                    Click(main, "toolbarSave_Click");
                Get<TextBox>(main, "txtSubject").Text = "Unsaved";
                // The only saved message is at index 0. Delete is pressed in the open dialog, and
                // Ok answers its message.
                using (new Modal(form => { Get<ListBox>(form, "lstFiles").SelectedIndex = 0; Click(form, "btnDelete_Click"); }, Ok))
                    Click(main, "toolbarOpen_Click");
                Assert.False(File.Exists(path));
                // The unchanged subject shows that Delete opened nothing.
                Assert.Equal("Unsaved", Get<TextBox>(main, "txtSubject").Text);
                Stop(main);
            });
        }

        [Fact]
        public void NewMessageStartsEmptyAndIsNotSavedOverThePreviousOne()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                Get<TextBox>(main, "txtSubject").Text = "Old";
                SetBody(main, "<body><p>old</p></body>");
                using (new Modal(Choose(TempFile("editor-old.txt", "old"))))
                    Click(main, "lblAttach_Click");
                using (new Modal(Name("old")))
                    Click(main, "toolbarSave_Click");

                // No keeps HTML; under Mono New then stops at the mshtml document.
                using (new Modal(No, Ok))
                    Click(main, "toolbarNew_Click");
                // "Message Subject" is the subject New puts in place.
                Assert.Equal("Message Subject", Get<TextBox>(main, "txtSubject").Text);
                Assert.Empty(Get<ListBox>(main, "lstAttachment").Items);
                Assert.Empty(Get<ListView>(main, "txtAttachment").Items);
                Assert.Equal("<body></body>", Editor(main).Document.Body.OuterHtml);

                using (new Modal(Name("new")))
                    Click(main, "toolbarSave_Click");
                // The saved lines are the subject, two "0" lines and the body. The old message
                // keeps "Old", so the new one went to its own file.
                Assert.Equal(new[] { "Message Subject", "0", "0", "<body></body>" }, File.ReadAllLines(Path.Combine(AppDir, "Messages", "new.tmm")));
                Assert.Equal("Old", File.ReadAllLines(Path.Combine(AppDir, "Messages", "old.tmm"))[0]);
                Stop(main);
            });
        }

        [Fact]
        public void AttachmentsAreAddedAndRemovedInStep()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                string a = TempFile("editor-a.txt", "a"), b = TempFile("editor-b.txt", "b");
                // Attachments can be added from the label or from the menu item. Either way, the
                // path list and the strip gain one entry each, at matching positions.
                using (new Modal(Choose(a)))
                    Click(main, "lblAttach_Click");
                using (new Modal(Choose(b)))
                    Click(main, "addToolStripMenuItem_Click");
                ListBox paths = Get<ListBox>(main, "lstAttachment");
                ListView strip = Get<ListView>(main, "txtAttachment");
                Assert.Equal(new object[] { a, b }, paths.Items.Cast<object>().ToArray());
                Assert.Equal(new[] { "editor-a.txt", "editor-b.txt" }, strip.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray());
                Assert.True(strip.Visible);

                strip.Items[0].Selected = true;
                // Deleting the selected strip item also removes the path at the same index.
                Click(main, "deleteToolStripMenuItem2_Click");
                Assert.Equal(new object[] { b }, paths.Items.Cast<object>().ToArray());
                Assert.Single(strip.Items);

                strip.Items[0].Selected = true;
                Click(main, "deleteToolStripMenuItem2_Click");
                Assert.Empty(paths.Items);
                // Once the last attachment is gone, the strip and lblAttach are hidden.
                Assert.False(strip.Visible);
                Assert.False(Get<Label>(main, "lblAttach").Visible);
                Stop(main);
            });
        }

        [Fact]
        public void BodyIsImportedFromAnHtmlOrTextFile()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                // The import writes through htmldoc, so it is first given a document backed by the
                // editor.
                Set(main, "htmldoc", new EditorDocument(Editor(main)));
                using (new Modal(Choose(TempFile("editor-body.html", "<p>Sale <b>today</b></p>"))))
                    Click(main, "toolImportMessage_Click");
                Assert.Equal("<p>Sale <b>today</b></p>", Editor(main).Document.Body.InnerHtml);
                // statusStrip2 shows after an HTML import and is hidden again after a text import.
                Assert.True(Get<StatusStrip>(main, "statusStrip2").Visible);

                using (new Modal(Choose(TempFile("editor-body.txt", "1 < 2"))))
                    Click(main, "toolImportMessage_Click");
                Assert.Equal("1 &lt; 2", Editor(main).Document.Body.InnerHtml);
                Assert.False(Get<StatusStrip>(main, "statusStrip2").Visible);
                Stop(main);
            });
        }

        [Fact]
        public void MergeDataIsFilledInForARecipientRowAndUnknownColumnsAndGroupsAreReported()
        {
            Sta(() =>
            {
                CleanAppDir();
                Directory.CreateDirectory(Path.Combine(AppDir, "settings"));
                // The random list has the line "Group1:Greeting" followed by "Hello", and the
                // merge below turns %_RANDOM_Greeting_% into Hello.
                File.WriteAllLines(Path.Combine(AppDir, "settings", "randomlist.db"), new[] { "Group1:Greeting", "Hello" });
                Form main = StartMain();
                string list = Path.Combine(AppDir, "MailingList", "merge.csv");
                // The first row of merge.csv holds the column titles, and Ann and Bob follow as
                // data rows.
                File.WriteAllLines(list, new[] { "Email,Name", "ann@example.test,Ann", "bob@example.test,Bob" });
                Call(main, "Readrecipient", true, list, false, 0, 1);

                string text = "%_RANDOM_Greeting_% %_COL_Name_% <%_EMAILADD_%> from %_SENDERNAME_%: %_COL_City_% %_RANDOM_Nope_%";
                string merged = (string)Call(main, "ConvertMergeRandomData", (string)Call(main, "ConvertMergeData", text, 1, null));
                Assert.Equal("Hello Bob <bob@example.test> from My Name: %_COL_City_% %_RANDOM_Nope_%", merged);

                string nl = Environment.NewLine;
                // The report slot starts empty and is read back after the call. For random tokens
                // it gets one line per token, each ending in Environment.NewLine.
                object[] random = { text, "" };
                // The check returns true even though one token is reported "Not Found".
                Assert.True((bool)Call(main, "CheckMergeRandomData", random));
                Assert.Equal("RANDOM_Greeting- Found" + nl + "RANDOM_Nope- Not Found" + nl, random[1]);
                object[] columns = { text, "" };
                Assert.True((bool)Call(main, "CheckMergeData", columns));
                // Only the unknown column is reported; Name is not listed.
                Assert.Equal("COL_City- Not Found" + nl, columns[1]);

                // With an image selected a token has no place to go, and the body stays as it is.
                Set(main, "htmldoc", new EditorDocument(Editor(main)) { selection = new ImageSelected() });
                SetBody(main, "<body><img src=\"a.png\"></body>");
                // Inserting the sender-name token while an image is selected must leave the body
                // untouched.
                Click(main, "senderNameToolStripMenuItem_Click");
                Assert.Equal("<body><img src=\"a.png\"></body>", Editor(main).Document.Body.OuterHtml);
                Stop(main);
            });
        }

        [Fact]
        public void TemplatesAreRefusedInTheFreeVersion()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (Modal modal = new Modal())
                {
                    // The export shows only the free-version refusal and nothing else.
                    Click(main, "toolExport_Click");
                    Assert.Equal(new[] { "Email templates are not available, because this is a free version. Upgrade now to lift this restriction." }, modal.Seen);
                }
                Stop(main);
            });
        }
    }
}
