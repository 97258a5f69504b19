/*
 * Drives the mailer's main form through saved settings, bulk sending, retries, pausing, filtering,
 * the free-version limit and test messages, using SmtpSink listeners on loopback and, for direct
 * delivery, a dnsmasq process. Each test cleans the app directory and starts the main form. It
 * then configures the form with Connect, loads recipients and a merged message with Prepare, and
 * runs Start, which installs a ThreadContext so the program's posted completions run on the test's
 * own thread. Assertions compare what the sinks recorded, reduced by Summary to RCPT lines,
 * subject and body, with Delivery's expectations, the monitor columns and the sent log. Each
 * SmtpSink shares state across its connection threads: Messages is added to under a lock,
 * Connections is counted with Interlocked, and Refuse is changed by tests while sending runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static AutoMailer.Tests.Harness;

namespace AutoMailer.Tests
{
    /// <summary>
    /// Connection settings, sender, sending through SMTP servers and by direct delivery, and the
    /// test message, against servers on loopback. SMTP servers that take mail listen on port 25,
    /// since the program asks for TLS on every other port. Direct delivery still wants a chosen
    /// SMTP server, given as 127.0.0.1:2531, where nothing listens.
    /// </summary>
    public class SendingTests
    {
        [Fact]
        public void ConnectionSettingsAndSenderAreSavedAndReadBackAtTheNextStart()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                // Direct delivery at 500 an hour with one server on port 587; Connect marks each
                // added server chosen, which the restart reads back as ChosenFlag true.
                Connect(main, true, 500, false, "smtp.example.test:587");
                using (new Modal(form =>
                {
                    Get<TextBox>(form, "txtSenderEmail").Text = "ann@sender.test";
                    Get<TextBox>(form, "txtSenderName").Text = "Ann";
                    Get<TextBox>(form, "txtSenderCompany").Text = "Ann Ltd";
                    Click(form, "btnOK_Click");
                }))
                    Click(main, "toolbarEmail_Click");
                Stop(main);

                // The second StartMain finds what the first run saved, because CleanAppDir is not
                // called between the two starts.
                main = StartMain();
                SMTPServer server = Get<List<SMTPServer>>(main, "listsmtpserver").Single();
                Assert.Equal(("smtp.example.test", 587, true), (server.SmtpServer, server.SmtpPort, server.ChosenFlag));
                // DeliveryTimeout 2 and RetryInterval 1 are the values Connect always sets, 500
                // and false are this call's rate and throttle, and the last three are the sender
                // typed into the dialog above.
                Assert.Equal(new object[] { 2, 2, 1, 500, false, "ann@sender.test", "Ann", "Ann Ltd" },
                    new[] { "DeliveryOption", "DeliveryTimeout", "RetryInterval", "TotalMessagePerhour", "UseDomainThrottle", "SenderEmail", "SenderName", "SenderCompany" }.Select(f => Get<object>(main, f)));
                // The saved sender address is also shown on the main window after the restart.
                Assert.Equal("ann@sender.test", Get<Label>(main, "lblSendFrom").Text);
                Stop(main);
            });
        }

        [Fact]
        public void StartSendsEachRecipientItsMergedMessageThroughTheServersInTurnAndLogsOneLine()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (SmtpSink first = new SmtpSink("127.0.0.1", 25), second = new SmtpSink("127.0.0.2", 25) { Refuse = "dan" })
                {
                    // The two servers sit on different loopback addresses so that both sinks can
                    // bind port 25 at the same time.
                    Connect(main, false, 200, false, "127.0.0.1:25", "127.0.0.2:25");
                    Prepare(main, "Ann", "Bob", "Cid", "Dan");
                    Start(main);
                    List<string> report = new List<string>();
                    // The lambda reads every row of the log window the click opens, pairing the
                    // address with its status, then closes it with Ok.
                    using (new Modal(form =>
                    {
                        foreach (ListViewItem item in Get<ListView>(form, "lstSystemLog").Items)
                            report.Add(item.Text + " " + item.SubItems[1].Text);
                        Ok(form);
                    }))
                        Click(main, "btnError_Click");
                    // The servers take turns: Ann and Cid go to the first, Bob and Dan to the
                    // second, which refuses Dan's RCPT line, so only Bob's message is kept there.
                    Assert.Equal(Delivery("ann", "Ann").Concat(Delivery("cid", "Cid")), first.Messages.Select(Summary));
                    Assert.Equal(Delivery("bob", "Bob"), second.Messages.Select(Summary));
                    // Dan's refusal at the second server is reported in the system log with the
                    // text asserted here.
                    Assert.Equal(new[] { "ann@example.test Sent", "bob@example.test Sent", "cid@example.test Sent", "dan@example.test SMTP user name, password or port incorrect" }, report);
                    // As every test here reads it, a sent-log line ends in total, bad and good
                    // counts: 4 recipients, 1 bad, 3 good.
                    Assert.Equal(new[] { "My Name\tmyemail@emailhost.com\t4\t1\t3" }, SentLog(main));
                }
                Stop(main);
            });
        }

        [Fact]
        public void ARecipientWhoseServerRefusesIsRetriedCountedBadAndRetryFailedSendsItWithItsOwnData()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (new DnsServer())
                using (SmtpSink exchanger = new SmtpSink("127.0.0.1", 25) { Refuse = "bob" })
                {
                    Connect(main, true, 200, false, "127.0.0.1:2531");
                    Prepare(main, "Ann", "Bob");
                    Start(main);
                    // Three connections for two recipients: one for Ann and two for Bob, whose
                    // refused delivery is attempted again after the retry interval.
                    Assert.Equal(3, exchanger.Connections);
                    Assert.Equal(new[] { "Sent", "failed recipients" }, Column(main, 2));
                    Assert.Equal("Bad (1)", Get<Label>(main, "lblBad").Text);

                    // The refusal is lifted before Retry so that Bob's resend is accepted.
                    exchanger.Refuse = null;
                    Click(main, "btnRetry_Click");
                    // After Retry the monitor holds a single row, numbered 2, Bob's place in the
                    // first run.
                    Assert.Equal(new[] { "2" }, Column(main, 0));
                    Start(main);
                    Assert.Equal(Delivery("ann", "Ann").Concat(Delivery("bob", "Bob")), exchanger.Messages.Select(Summary));
                    // One sent-log line per Start: 2 total, 1 bad and 1 good, then 1, 0 and 1 for
                    // the retry run.
                    Assert.Equal(new[] { "My Name\tmyemail@emailhost.com\t2\t1\t1", "My Name\tmyemail@emailhost.com\t1\t0\t1" }, SentLog(main));
                }
                Stop(main);
            });
        }

        [Fact]
        public void APauseDuringTheRetryWaitStillCountsTheNextAttemptsDeliveryAndSendsItOnce()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (new DnsServer())
                using (SmtpSink exchanger = new SmtpSink("127.0.0.1", 25) { Refuse = "bob" })
                using (System.Windows.Forms.Timer pause = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    Connect(main, true, 200, false, "127.0.0.1:2531");
                    Prepare(main, "Bob");
                    // Polls every 50 ms until tmrRetryInterval runs, that is, after Bob has been
                    // refused once and the retry is waiting; only then does it pause, lift the
                    // refusal and start the watcher thread.
                    pause.Tick += (s, e) =>
                    {
                        if (Get<System.Windows.Forms.Timer>(main, "tmrRetryInterval").Enabled)
                        {
                            pause.Stop();
                            Click(main, "btnPause_Click");
                            exchanger.Refuse = null;
                            // A delivery left uncounted would be sent again at once; refusing the
                            // repeats ends such a run.
                            new Thread(() => { while (exchanger.Messages.Count == 0) Thread.Sleep(1); exchanger.Refuse = "bob"; }) { IsBackground = true }.Start();
                        }
                    };
                    pause.Start();
                    Start(main);
                    // A single message, the Sent status and Good (1) together show that the
                    // attempt after the pause was delivered and counted exactly once.
                    Assert.Equal(Delivery("bob", "Bob"), exchanger.Messages.Select(Summary));
                    Assert.Equal(new[] { "Sent" }, Column(main, 2));
                    Assert.Equal("Good (1)", Get<Label>(main, "lblGood").Text);
                }
                Stop(main);
            });
        }

        [Fact]
        public void AListFilteredAndSentToTheMonitorFromTheFilteringPanelGivesEachRecipientItsOwnRow()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (SmtpSink sink = new SmtpSink("127.0.0.1", 25))
                {
                    Connect(main, false, 200, false, "127.0.0.1:25");
                    // Prepare loads Zed and opens the monitor; the assertion below shows that
                    // after the transfer only Ann and Cid are sent and Zed is not.
                    Prepare(main, "Zed");
                    // The filtered list has a header row, which is why chkRowTitle is checked when
                    // it is opened.
                    File.WriteAllLines(Path.Combine(AppDir, "MailingList", "filtered.csv"), new[] { "Email,Name", "ann@example.test,Ann", "bob@example.test,Bob", "cid@example.test,Cid" });
                    string bounces = Path.Combine(AppDir, "settings", "bounces.csv");
                    // Bob is the only bounce, so removing bounces leaves Ann and Cid.
                    File.WriteAllText(bounces, "bob@example.test\n");
                    using (new Modal(form =>
                    {
                        ListBox files = Get<ListBox>(form, "lstFiles");
                        files.SelectedIndex = files.Items.IndexOf("filtered.csv");
                        Get<CheckBox>(form, "chkRowTitle").Checked = true;
                        Click(form, "btnOK_Click");
                    }))
                        Click(main, "toolFiltering_Open_Click");
                    using (new Modal(form =>
                    {
                        Get<TextBox>(form, "txtBounces").Text = bounces;
                        Click(form, "btnOK_Click");
                    }))
                        Click(main, "toolbarBadEmails_Click");
                    Click(main, "btnBouncesEmail_Click");
                    // Yes answers the question the transfer raises.
                    using (new Modal(Yes))
                        Click(main, "toolFiltering_Transfer_Click");
                    Start(main);
                    Assert.Equal(Delivery("ann", "Ann").Concat(Delivery("cid", "Cid")), sink.Messages.Select(Summary));
                }
                Stop(main);
            });
        }

        [Fact]
        public void TheFreeVersionSendsTheFirst100Of101RecipientsThenAsksToUpgrade()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (SmtpSink sink = new SmtpSink("127.0.0.1", 25))
                {
                    Connect(main, false, 200, false, "127.0.0.1:25");
                    Prepare(main, Enumerable.Range(1, 101).Select(n => "R" + n).ToArray());
                    // Start returns the text of each window seen while sending; here the only one
                    // is the free-version notice.
                    Assert.Equal(new[] { "Sending is now stopped, because this is a free version. Upgrade now to lift this restriction." }, Start(main));
                    Assert.Equal(Enumerable.Range(1, 100).Select(n => "RCPT TO:<r" + n + "@example.test>"), sink.Messages.Select(m => m.Split('\r')[0]));
                    // Index 100 is the 101st recipient, whose status stays empty because it was
                    // never sent.
                    Assert.Equal("", Column(main, 2)[100]);
                    // 100 total, 0 bad and 100 good.
                    Assert.Equal(new[] { "My Name\tmyemail@emailhost.com\t100\t0\t100" }, SentLog(main));
                }
                Stop(main);
            });
        }

        [Fact]
        public void DirectDeliveryReachesTheExchangerTheDnsNamesAndAPauseInTheThrottleWaitResumesWithTheNextRecipient()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (new DnsServer())
                using (SmtpSink exchanger = new SmtpSink("127.0.0.1", 25))
                using (System.Windows.Forms.Timer pause = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    // 1801 an hour spaces the messages 2 seconds apart.
                    Connect(main, true, 1801, true, "127.0.0.1:2531");
                    Prepare(main, "Ann", "Bob");
                    pause.Tick += (s, e) =>
                    {
                        // tmrWait runs in the gap the hourly rate puts between messages, here
                        // after Ann, so pausing at that point leaves Bob unsent.
                        if (Get<System.Windows.Forms.Timer>(main, "tmrWait").Enabled)
                        {
                            pause.Stop();
                            Click(main, "btnPause_Click");
                        }
                    };
                    pause.Start();
                    Start(main);
                    Assert.Equal(new[] { "Sent", "" }, Column(main, 2));
                    // After the pause, preview and filtering are enabled again.
                    Assert.True(Get<Button>(main, "btnPreview").Enabled && Get<ToolStripButton>(main, "toolbarFiltering").Enabled);

                    // The second Start resumes with Bob and does not send Ann again, as the two
                    // messages in the sink show.
                    Start(main);
                    Assert.Equal(new[] { "Sent", "Sent" }, Column(main, 2));
                    Assert.Equal(Delivery("ann", "Ann").Concat(Delivery("bob", "Bob")), exchanger.Messages.Select(Summary));
                }
                Stop(main);
            });
        }

        [Fact]
        public void ATestMessageArrivesByDirectDeliveryFromEachEntryPoint()
        {
            Sta(() =>
            {
                CleanAppDir();
                Form main = StartMain();
                using (new DnsServer())
                using (SmtpSink exchanger = new SmtpSink("127.0.0.1", 25))
                {
                    Connect(main, true, 200, false, "127.0.0.1:2531");
                    Prepare(main, "Ann");
                    // Each of these handlers opens the test-message dialog, and each must lead to
                    // its own delivery.
                    string[] entries = { "sendTestMessageToolStripMenuItem1_Click", "toolbarTest_Click", "sendTestMessageToolStripMenuItem_Click", "btnSendTestMessage_Click" };
                    foreach (string entry in entries)
                    {
                        // Send is clicked after the answer returns, since Mono runs no timer
                        // inside its own tick, where the message box that follows would wait.
                        using (Modal modal = new Modal(form =>
                        {
                            Get<TextBox>(form, "txtTestEmail").Text = "test@example.test";
                            form.BeginInvoke(new Action(() =>
                            {
                                Click(form, "btnSend_Click");
                                Ok(form);
                            }));
                        }, Ok))
                        {
                            Click(main, entry);
                            // Seen records the test dialog first and then the confirmation box, in
                            // that order.
                            Assert.Equal(new[] { "Send Test Message", "The test message was sent to test@example.test." }, modal.Seen);
                        }
                    }
                    // A test message merges no recipient's data.
                    Assert.Equal(entries.Select(e => "RCPT TO:<test@example.test>\r\nSubject: Hello %_COL_Name_%\r\n<body><p>Dear %_COL_Name_%</p></body>"), exchanger.Messages.Select(Summary));
                }
                Stop(main);
            });
        }

        /// <summary>
        /// Opens the connection settings from the menu and fills the dialog: the servers
        /// ("host:port", each chosen), SMTP or direct delivery, a timeout of 2 seconds and a retry
        /// interval of 1, messages an hour and the throttle.
        /// </summary>
        static void Connect(Form main, bool direct, int perHour, bool throttle, params string[] servers)
        {
            using (new Modal(form =>
            {
                foreach (string server in servers)
                {
                    Get<TextBox>(form, "txtServer").Text = server.Split(':')[0];
                    Get<NumericUpDown>(form, "numPort").Value = int.Parse(server.Split(':')[1]);
                    Click(form, "btnAdd_Click");
                }
                Get<RadioButton>(form, direct ? "rbDirect" : "rbSMTP").Checked = true;
                // These two values are the ones the first test reads back as DeliveryTimeout and
                // RetryInterval.
                Get<NumericUpDown>(form, "numDeliveryTimeout").Value = 2;
                Get<NumericUpDown>(form, "numRetryInterval").Value = 1;
                Get<NumericUpDown>(form, "numMessagePerhour").Value = perHour;
                Get<CheckBox>(form, "chkDomainThrottle").Checked = throttle;
                Click(form, "btnOK_Click");
            }))
                Click(main, "commonSettingsToolStripMenuItem_Click");
        }

        /// <summary>
        /// Loads recipients "name@example.test" with their names, writes a message that greets
        /// each by name and opens the send monitor for all of them.
        /// </summary>
        static void Prepare(Form main, params string[] names)
        {
            string list = Path.Combine(AppDir, "MailingList", "list.csv");
            File.WriteAllLines(list, new[] { "Email,Name" }.Concat(names.Select(n => n.ToLower() + "@example.test," + n)));
            Call(main, "Readrecipient", true, list, false, 0, 1);
            Get<TextBox>(main, "txtSubject").Text = "Hello %_COL_Name_%";
            // Setting DocumentText loads the page asynchronously, which is why Pump runs before
            // the send monitor reads the message.
            Get<WebBrowser>(main, "HTMLEditor").DocumentText = "<html><body><p>Dear %_COL_Name_%</p></body></html>";
            Pump();
            // Opens the send monitor with every loaded recipient.
            Click(main, "sendMailToolStripMenuItem_Click");
        }

        /// <summary>
        /// Clicks Start, with each send's completion posted to this thread, as it is to the
        /// program's UI thread (Mono's WinForms context posts to the first UI thread of the
        /// process, and each test has a thread of its own). Returns the texts of the windows seen.
        /// </summary>
        static List<string> Start(Form main)
        {
            // The context is set on every call because it belongs to the calling thread; the
            // program's posted completions then run on this thread's message loop.
            SynchronizationContext.SetSynchronizationContext(new ThreadContext());
            using (Modal modal = new Modal())
            {
                // Sending runs within this click, and the Modal records the text of each window
                // that opens meanwhile.
                Click(main, "btnStartSend_Click");
                return modal.Seen;
            }
        }

        /// <summary>
        /// Posts callbacks to the thread that created it: the control gets its handle on that
        /// thread, and BeginInvoke queues each call to that thread's message loop. Send is not
        /// overridden, so the base class runs it directly on the caller.
        /// </summary>
        sealed class ThreadContext : SynchronizationContext
        {
            readonly Control control = new Control();

            public ThreadContext()
            {
                // BeginInvoke needs a window handle, so without CreateControl, Post would throw
                // InvalidOperationException.
                control.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                control.BeginInvoke(d, state);
            }
        }

        /// <summary>What a server should get for one recipient: its RCPT line, subject and greeting.</summary>
        static string[] Delivery(string address, string name)
        {
            // Returned as a one-element array so that the expectations for several recipients can
            // be joined with Concat in sending order.
            return new[] { "RCPT TO:<" + address + "@example.test>\r\nSubject: Hello " + name + "\r\n<body><p>Dear " + name + "</p></body>" };
        }

        /// <summary>A message's RCPT lines, its subject line and its body.</summary>
        static string Summary(string message)
        {
            // Splits at the first blank line into headers, with the sink's RCPT lines in front,
            // and body.
            string[] parts = message.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None);
            string subject = parts[0].Split(new[] { "\r\n" }, StringSplitOptions.None).First(line => line.StartsWith("Subject: "));
            return parts[0].Substring(0, parts[0].IndexOf("Date:")) + subject + "\r\n" + parts[1].Trim();
        }

        static string[] Column(Form main, int column)
        {
            // One entry per monitor row; the tests read column 0 as the row number and column 2 as
            // the status.
            return Get<ListView>(main, "lstMonitor").Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        /// <summary>The sent log's lines without their date and time.</summary>
        static string[] SentLog(Form main)
        {
            return File.ReadAllLines(Get<string>(main, "LogSendingFileName")).Select(l => string.Join("\t", l.Split('\t').Skip(2))).ToArray();
        }
    }

    /// <summary>
    /// dnsmasq on 127.0.0.1:5353, the DnsServer of the tests' App.config: example.test's mail
    /// exchanger is mx.example.test at 127.0.0.1.
    /// </summary>
    sealed class DnsServer : IDisposable
    {
        /// <summary>
        /// The field initializer starts dnsmasq before the constructor body runs, so the sleep
        /// below gives it time to bind port 5353 before a test asks it anything.
        /// </summary>
        readonly Process process = Process.Start(new ProcessStartInfo("dnsmasq", "--no-daemon --port=5353 --listen-address=127.0.0.1 --bind-interfaces --no-resolv --mx-host=example.test,mx.example.test --host-record=mx.example.test,127.0.0.1") { UseShellExecute = false });

        public DnsServer()
        {
            Thread.Sleep(300);
        }

        public void Dispose()
        {
            // Waiting for the exit after Kill frees port 5353 before the next test starts another
            // dnsmasq.
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// A loopback SMTP server that keeps each message it receives as its RCPT lines followed by
    /// its data, and refuses recipients whose RCPT line holds Refuse.
    /// </summary>
    sealed class SmtpSink : IDisposable
    {
        readonly TcpListener listener;
        /// <summary>
        /// Added to by connection threads under a lock on the list itself and read by the test.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// The number of accepted connections, counted with Interlocked because the accept thread
        /// raises it while tests read it.
        /// </summary>
        public int Connections;
        /// <summary>
        /// Matched as a case-sensitive substring of each RCPT line as it arrives, so a change takes
        /// effect in a session that is already open; null refuses nothing.
        /// </summary>
        public string Refuse;

        public SmtpSink(string address, int port)
        {
            // Listening starts in the constructor, so the port accepts connections as soon as the
            // sink exists.
            listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    // Once Dispose stops the listener, AcceptTcpClient throws, and the catch below
                    // ends this thread.
                    TcpClient client = listener.AcceptTcpClient();
                    Interlocked.Increment(ref Connections);
                    // One thread per connection, so several clients can be served at once.
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    // AutoFlush sends each reply at once, and NewLine gives the CRLF line ends
                    // that SMTP uses.
                    StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine("220 sink");
                    // Holds the accepted RCPT lines of the message in progress.
                    string to = "", line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string reply = "250 ok";
                        if (line == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            // The message starts with its RCPT lines and continues with each data
                            // line ended by CRLF, which is the shape Summary expects.
                            StringBuilder data = new StringBuilder(to);
                            // Data ends at a line holding only "." or when the client closes the
                            // stream.
                            while ((line = reader.ReadLine()) != "." && line != null)
                                data.Append(line + "\r\n");
                            lock (Messages)
                                Messages.Add(data.ToString());
                            // Cleared so that the next message in the same session starts with no
                            // recipients.
                            to = "";
                        }
                        else if (line.StartsWith("RCPT") && Refuse != null && line.Contains(Refuse))
                            reply = "550 no such user";
                        else if (line.StartsWith("RCPT"))
                            to += line + "\r\n";
                        else if (line.StartsWith("QUIT"))
                            reply = "221 bye";
                        // One reply per command; after DATA this 250 acknowledges the stored
                        // message, and commands not matched above, such as MAIL, also get 250.
                        writer.WriteLine(reply);
                    }
                }
                catch (IOException)
                {
                    // The client hung up.
                }
            }
        }

        public void Dispose()
        {
            // Stopping the listener ends the accept loop, while open connections keep being served
            // until their clients close.
            listener.Stop();
        }
    }
}
