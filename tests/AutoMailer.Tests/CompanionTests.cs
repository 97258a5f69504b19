/*
 * Drives the main form as the companion program would. Each test cleans the app folder, starts the
 * form and connects to its listener. It then writes framed text and pumps messages until the form
 * offers the list through btnMessage. Clicking that button loads the list, and the form answers
 * with a framed "Done". The Harness helpers (Sta, StartMain, Modal, Click, Get, Pump, Stop) are
 * shared by all three tests, and every test ends by closing its clients and stopping the form.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    /// <summary>
    /// Job 29: the test plays the companion program on port 1980 (4-byte little-endian length
    /// frames of UTF-8 text).
    /// </summary>
    public class CompanionTests
    {
        const string List1 = "ann@example.test,Ann\r\nbob@example.test,Bob\r\n";
        const string List2 = "xena@example.test,Xena,Oslo\r\n";

        [Fact]
        public void ListFromTheCompanionIsWrittenUnderMailingListAndLoadedIntoTheRecipientsOnClick()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                TcpClient companion = Connect(main);
                Send(main, companion, List1);
                // The list must arrive as exactly one file in MailingList with the sent text byte
                // for byte; the test does not check the file's name.
                string[] files = Directory.GetFiles(Path.Combine(AppDir, "MailingList"));
                Assert.Single(files);
                Assert.Equal(List1, File.ReadAllText(files[0]));

                // A Modal given no answers, with Seen still empty afterwards, shows that the first
                // list on a connection is loaded without any dialog.
                using (Modal modal = new Modal())
                {
                    Click(main, "btnMessage_Click");
                    Assert.Empty(modal.Seen);
                }
                Assert.Equal("Done", Read(companion));
                Assert.True(Get<Panel>(main, "panelRecipient").Visible);
                Assert.False(Get<Button>(main, "btnMessage").Visible);
                Assert.Equal(new[] { "ann@example.test Ann", "bob@example.test Bob" }, Rows(main));
                companion.Close();
                Pump(300);
                Stop(main);
            });
        }

        [Fact]
        public void SecondListOnTheSameConnectionAsksFirst_NoKeepsTheListAndSendsNothing_YesReplacesIt()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                TcpClient companion = Connect(main);
                Send(main, companion, List1);
                Click(main, "btnMessage_Click");
                Assert.Equal("Done", Read(companion));

                // The second list arrives while the first is loaded, so the click below must ask
                // before replacing it.
                Send(main, companion, List2);
                using (Modal modal = new Modal(No))
                {
                    Click(main, "btnMessage_Click");
                    Assert.Contains("overwrite the current recipient list", modal.Seen[0]);
                }
                Pump(300);
                // After the No answer and a pause, no reply bytes are waiting, the old rows
                // remain, and btnMessage still offers the new list.
                Assert.Equal(0, companion.Available);
                Assert.Equal(new[] { "ann@example.test Ann", "bob@example.test Bob" }, Rows(main));
                Assert.True(Get<Button>(main, "btnMessage").Visible);

                using (new Modal(Yes))
                    Click(main, "btnMessage_Click");
                Assert.Equal("Done", Read(companion));
                Assert.Equal(new[] { "xena@example.test Xena Oslo" }, Rows(main));
                companion.Close();
                Pump(300);
                Stop(main);
            });
        }

        [Fact]
        public void CompanionSayingCloseIsLetGoAndTheNextCompanionIsHeard()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                TcpClient first = Connect(main);
                // "close" is sent in the same length-prefixed frame as a list, not as a bare word.
                Write(first, "close");
                WaitFor(() => Get<bool>(main, "closesuccess"));
                // A read of 0 bytes means the form closed its end of the connection. With no
                // close, the 5000 ms timeout makes this Read throw instead of hanging.
                Assert.Equal(0, first.GetStream().Read(new byte[1], 0, 1));

                TcpClient second = Connect(main);
                Send(main, second, List2);
                // Transfer_NewFileName holds the path of the file the form just wrote, so this
                // shows the second companion's list reached disk.
                Assert.Equal(List2, File.ReadAllText(Get<string>(main, "Transfer_NewFileName")));
                second.Close();
                Pump(300);
                Stop(main);
            });
        }

        static TcpClient Connect(Form main)
        {
            // Checked before connecting: if the form could not bind the port, connecting could
            // reach another program that holds it, so the test fails here with that reason
            // instead.
            Assert.True(Get<TcpListener>(main, "server").Server.IsBound, "port 1980 is held by another program");
            TcpClient client = new TcpClient("127.0.0.1", 1980);
            // Reads that get no reply fail after 5 seconds instead of blocking the test forever.
            client.GetStream().ReadTimeout = 5000;
            return client;
        }

        /// <summary>Sends a list and waits for the program to offer it (btnMessage).</summary>
        static void Send(Form main, TcpClient client, string list)
        {
            Write(client, list);
            WaitFor(() => Get<Button>(main, "btnMessage").Visible);
        }

        static void Write(TcpClient client, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            // BitConverter uses the machine's byte order, which is little-endian on the usual x86
            // and x64 hosts. For example, List2 is 29 ASCII bytes, so the prefix is 1D 00 00 00
            // and the text follows.
            client.GetStream().Write(BitConverter.GetBytes(data.Length), 0, 4);
            client.GetStream().Write(data, 0, data.Length);
        }

        static string Read(TcpClient client)
        {
            BinaryReader reader = new BinaryReader(client.GetStream());
            // BinaryReader.ReadInt32 always reads little-endian. ReadBytes returns fewer bytes if
            // the stream ends early. The reader is never disposed, so the socket's stream stays
            // open for later reads.
            return Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
        }

        static void WaitFor(Func<bool> condition)
        {
            // The condition is pumped for at most 50 rounds and then asserted once more, so a
            // condition that never comes true fails the test instead of looping.
            for (int i = 0; i < 50 && !condition(); i++)
                Pump();
            Assert.True(condition());
        }

        /// <summary>
        /// Each row is the item's text followed by its other subitems, joined with single spaces.
        /// </summary>
        static string[] Rows(Form main)
        {
            ListView list = Get<ListView>(main, "lstview_recipients");
            string[] rows = new string[list.Items.Count];
            for (int i = 0; i < rows.Length; i++)
            {
                string[] cells = new string[list.Items[i].SubItems.Count];
                for (int j = 0; j < cells.Length; j++)
                    cells[j] = list.Items[i].SubItems[j].Text;
                rows[i] = string.Join(" ", cells);
            }
            return rows;
        }
    }
}
