using System;
using System.Net.Mail;
using System.Drawing.Imaging;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Diagnostics;
using System.Drawing;
using System.Xml.Schema;


namespace AutoMailer
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Runs the whole bulk send on the UI thread. Application.DoEvents is pumped between steps
        /// so the Pause and Stop buttons can clear SendingFlag mid-run. A paused run resumes from
        /// stopatitem, PrevGood and PrevBad on the next call.
        /// </summary>
        private void SendEmailUsingSMTP()
        {

            try
            {
                int BadCount = 0;
                int GoodCount = 0;
                double StartSendingTime = 0;
                double ItemStartTime = 0;
                double CurrentTime = 0;
                double TimeSpan = 0;
                double SpentTimeSpan = 0;

                double AverageTime = 0;
                double TimeLeft = 0;

                string sHtmlBody = "";

                double progress = 0;

                int TotalCount = 0;

                // Indexed by list position i. The loop bound TotalCount never exceeds Items.Count,
                // so i always fits.
                double[] arrIndividualTimeSpent = new double[lstMonitor.Items.Count];

                int mailServerIndex = 0;

                string EmailID = "";
                
                
                    if (lblSendFrom.Text.Trim() == "")
                    {

                        MessageBox.Show("Please enter Sender Email in Email Properties before sending out the email", "Sending Email Monitor");

                    }
                    else if (!ValidEmail.IsValidEmailAddress(lblSendFrom.Text.Trim()))
                    {

                        MessageBox.Show("Invalid Sender Email, please enter a valid sender email in Email Properties", "Sending Email Monitor");

                    }
                    else
                    {
                        int[] selectedconnection;
                        double delay = 0;

                        string sBodyHtml = "";
                        // Index 0 means HTML mode and checks the markup; any other index means
                        // plain text and checks only the text content.
                        if (cmbHTML.SelectedIndex == 0)
                            sBodyHtml = HTMLEditor.Document.Body.OuterHtml;
                        else
                            sBodyHtml = HTMLEditor.Document.Body.OuterText;
                        string errMessage = "";

                        bool bcheckrandom = CheckMergeRandomData(sBodyHtml, ref errMessage);
                        bool bcheckmerge = CheckMergeData(sBodyHtml, ref errMessage);

                        // Both checks return false when every merge keyword resolved. A true from
                        // either means errMessage lists the unknown keywords, and the send is
                        // abandoned.
                        if (!bcheckrandom && !bcheckmerge)
                        {

                        }
                        else
                        {
                            MessageBox.Show("Warning!  Merge data keyword(s) cannot be found. Check the following:" + System.Environment.NewLine + System.Environment.NewLine + errMessage, "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            // Jumps past all send setup, so no buttons are disabled and the
                            // message panel is shown for editing.
                            goto goend;
                        }

                        // Holds indices into listsmtpserver, one per server chosen for rotation.
                        selectedconnection = CheckMailServer();
                        int TotalSelectedConnection = selectedconnection.Length;

                        if (TotalSelectedConnection == 0)
                        {
                            MessageBox.Show("There is no SMTP server selected. Please click on the Connection icon on the toolbar and select one SMTP Server", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Opens the connection settings and returns before any button state is
                            // changed, so nothing needs restoring.
                            ConnectionSettings();

                            return;

                        }


                        btnPreview.Enabled = false;

                        btnStopSend.Enabled = true;
                        btnPause.Enabled = true;
                        btnStartSend.Enabled = false;
                        toolbarSendemail.Enabled = false;
                        toolbarTest.Enabled = false;
                        toolbarEditor.Enabled = false;
                        toolbarrecipient.Enabled = false;
                        toolbarFiltering.Enabled = false;
                        sendMailToolStripMenuItem.Enabled = false;
                        sendTestMessageToolStripMenuItem1.Enabled = false;
                        sendSelectedToolStripMenuItem1.Enabled = false;
                        // Spacing in seconds so TotalMessagePerhour messages fit one hour, with
                        // the first at 0 and the last at 3600. For example, 61 per hour gives 3600
                        // / 60 = 60 s. In throttle mode this is recomputed after the first item.
                        delay = (3600 / (TotalMessagePerhour - 1));

                        // On resume the bars and labels keep the counts from before the pause.
                        if (!PauseSendingFlag)
                        {
                            prgProgress.Value = 0;
                            prgGood.Value = 0;
                            prgBad.Value = 0;

                            lblProgress.Text = "Progress (0)";
                            lblGood.Text = "Good (0)";
                            lblBad.Text = "Bad (0)";
                            lblSpentTime.Text = "";
                            lblLeftTime.Text = "";
                        }

                        // One MailMessage is reused for every recipient. Attachments, Subject
                        // and From are set once here. To, Body and AlternateViews are replaced
                        // or cleared per recipient.
                        MailMessage email = new MailMessage();
                        try
                        {
                            if (cmbHTML.SelectedIndex == 0)
                            {
                                for (int i = 0; i < lstAttachment.Items.Count; i++)
                                    email.Attachments.Add(new Attachment(lstAttachment.Items[i].ToString()));

                                email.IsBodyHtml = true;
                                sHtmlBody = HTMLEditor.Document.Body.OuterHtml;

                            }
                            else
                            {
                                for (int i = 0; i < lstAttachment.Items.Count; i++)
                                    email.Attachments.Add(new Attachment(lstAttachment.Items[i].ToString()));

                                email.IsBodyHtml = false;
                                email.Body = HTMLEditor.Document.Body.OuterText;

                                sHtmlBody = HTMLEditor.Document.Body.OuterText;
                            }

                            email.Subject = txtSubject.Text;
                            email.From = new MailAddress(SenderEmail, SenderName);


                            // Parallel to selectedconnection. mailServerIndex picks the client for
                            // each recipient in round-robin order.
                            SmtpClient[] smtpclient = new SmtpClient[selectedconnection.Length];

                            for (int j = 0; j < selectedconnection.Length; j++)
                            {
                                NetworkCredential basicAuthenticationInfo = new NetworkCredential(listsmtpserver[selectedconnection[j]].SmtpUserName, listsmtpserver[selectedconnection[j]].SmtpPassword);
                                smtpclient[j] = new SmtpClient(listsmtpserver[selectedconnection[j]].SmtpServer, listsmtpserver[selectedconnection[j]].SmtpPort);
                                smtpclient[j].Credentials = basicAuthenticationInfo;
                                // SSL is enabled on every port except 25.
                                smtpclient[j].EnableSsl = smtpclient[j].Port != 25;
                            }

                            lstLogView.Items.Clear();

                            SendingFlag = true;

                            // A fresh start rebuilds the recipient list from item 0. A resume
                            // keeps the list and restores the counters saved when Pause was seen.
                            if (!PauseSendingFlag)
                            {
                                stopatitem = 0;
                                RelistRecipients();
                            }
                            else
                            {
                                GoodCount = PrevGood;
                                BadCount = PrevBad;
                            }


                            UpdateWizard(2, true);

                            // The free edition caps the run at the first 100 items. In the
                            // registered edition TotalCount is set only when MaxEmailCount is 1;
                            // otherwise it stays 0 and the loop sends nothing.
                            if (RegisteredLicense)
                            {
                                if (MaxEmailCount == 1)
                                    TotalCount = lstMonitor.Items.Count;
                            }
                            else
                            {
                                if (lstMonitor.Items.Count > 100)
                                    TotalCount = 100;
                                else
                                    TotalCount = lstMonitor.Items.Count;
                            }

                            StartSendingTime = DateTime.Now.Ticks;
                            btnError.Enabled = false;
                            // Starts at stopatitem, which is 0 for a fresh run or the saved
                            // position after a pause.
                            for (int i = stopatitem; i < TotalCount; i++)
                            {
                                try
                                {
                                    int TimedOutAttempts = 0;
                                    WaitCount = 0;
                                    mailSent = false;
                                    mailsentstatus = false;
                                    errormessage = "";

                                    lstMonitor.EnsureVisible(i);
                                    Rectangle rSubItem = lstMonitor.GetItemRect(i);
                                    // Places the busy indicator on row i's status column. A timeout
                                    // shifts it further right once a retry starts.
                                    pictureBox1.Left = lstMonitor.Left + lstMonitor.Columns[0].Width + lstMonitor.Columns[1].Width + 95 + rSubItem.Left;
                                    pictureBox1.Top = lstMonitor.Top + rSubItem.Top + 2;
                                    pictureBox1.Visible = true;

                                    string RecipientEmail = lstMonitor.Items[i].SubItems[1].Text;
                                    if (ValidEmail.IsValidEmailAddress(RecipientEmail))
                                    {

                                        ItemStartTime = DateTime.Now.Ticks;

                                        string sRecipientHtml = "";

                                        if (cmbHTML.SelectedIndex == 0)
                                        {
                                            // The item text is a 1-based row number, and
                                            // ConvertMergeData takes it 0-based. A non-numeric
                                            // value throws here; the per-item catch logs it and
                                            // moves on to the next item.
                                            sRecipientHtml = ConvertMergeData(sHtmlBody, (Convert.ToInt32(lstMonitor.Items[i].Text)) - 1);
                                            sRecipientHtml = ConvertMergeRandomData(sRecipientHtml);

                                            string sMergeHtml = "";
                                            string[] pictureFiles = new string[0];
                                            // Fills sMergeHtml and pictureFiles. Each image gets
                                            // content ID "pic" plus its 1-based position in
                                            // pictureFiles, so the HTML resolves an image only if
                                            // it uses that same numbering.
                                            ConvertImages(ref sMergeHtml, sRecipientHtml, ref pictureFiles);

                                            if (pictureFiles.Length > 0)
                                            {
                                                AlternateView av1 = AlternateView.CreateAlternateViewFromString(sMergeHtml, null, "text/html");
                                                for (int z = 0; z < pictureFiles.Length; z++)
                                                {
                                                    LinkedResource inline = new LinkedResource(pictureFiles[z], "image/jpg");
                                                    inline.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;


                                                    inline.ContentId = "pic" + (z + 1).ToString();
                                                    av1.LinkedResources.Add(inline);
                                                }

                                                email.AlternateViews.Add(av1);
                                            }
                                            else
                                            {
                                                // Without embedded images the merged HTML goes
                                                // straight into Body, and no alternate view is
                                                // added.
                                                email.Body = sRecipientHtml;
                                            }
                                        }
                                        else
                                        {
                                            sRecipientHtml = ConvertMergeData(sHtmlBody, (Convert.ToInt32(lstMonitor.Items[i].Text)) - 1);
                                            sRecipientHtml = ConvertMergeRandomData(sRecipientHtml);
                                            email.Body = sRecipientHtml;
                                        }
                                        email.Subject = ConvertMergeRandomData(ConvertMergeData(txtSubject.Text, (Convert.ToInt32(lstMonitor.Items[i].Text)) - 1));

                                        email.To.Clear();
                                        email.To.Add(RecipientEmail);

                                        lstMonitor.Items[i].SubItems[2].Text = "Sending..";
                                        // Lets a pending Pause or Stop click take effect before
                                        // anything goes to the server.
                                        Application.DoEvents();
                                        if (SendingFlag == false)
                                        {
                                            if (PauseSendingFlag)
                                            {
                                                // stopatitem stays at i, so this unsent recipient is
                                                // the first one handled on resume.
                                                stopatitem = i;
                                                PrevGood = GoodCount;
                                                PrevBad = BadCount;

                                            }

                                            lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                            lstMonitor.Items[i].SubItems[2].ForeColor = Color.Black;
                                            lstMonitor.Items[i].ForeColor = Color.Black;
                                            lstMonitor.Items[i].SubItems[2].Text = "";
                                            lstMonitor.Items[i].SubItems[3].Text = "";
                                            goto ExitSending;
                                        }
                                        try
                                        {


                                            EmailID = lstMonitor.Items[i].SubItems[1].Text;
                                            // Only timeouts raise TimedOutAttempts. The loop ends once
                                            // mailSent turns true, or after AttemptsSend timed-out
                                            // attempts, with every attempt made on the same
                                            // server.
                                            while (TimedOutAttempts < AttemptsSend && !mailSent)
                                            {
                                                TimeOutCount = 0;
                                                TimeOutFlag = false;
                                                tmrCheckTimeOut.Enabled = true;
                                                mailSent = false;
                                                mailsentstatus = false;
                                                errormessage = "";

                                                // ServicePointManager is process-wide, so this rule
                                                // applies to every SSL connection in the process. It
                                                // accepts only certificates with no policy errors.
                                                System.Net.ServicePointManager.ServerCertificateValidationCallback = ((s, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None);
                                                smtpclient[mailServerIndex].SendCompleted -= new SendCompletedEventHandler(SendCompletedCallback);
                                                smtpclient[mailServerIndex].SendCompleted += new SendCompletedEventHandler(SendCompletedCallback);
                                                smtpclient[mailServerIndex].SendAsync(email, EmailID);

                                                // Nothing in this method sets mailSent or
                                                // TimeOutFlag to true. The loop relies on the
                                                // send-completed and timeout handlers running inside
                                                // DoEvents.
                                                while (!mailSent && !TimeOutFlag)
                                                {
                                                    Application.DoEvents();

                                                    if (SendingFlag == false)
                                                    {
                                                        if (PauseSendingFlag)
                                                        {
                                                            stopatitem = i;
                                                            PrevGood = GoodCount;
                                                            PrevBad = BadCount;
                                                        }
                                                        // Cancels the in-flight send before leaving, so a
                                                        // stopped run sends nothing further.
                                                        smtpclient[mailServerIndex].SendAsyncCancel();
                                                        lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                                        lstMonitor.Items[i].SubItems[2].ForeColor = Color.Black;
                                                        lstMonitor.Items[i].ForeColor = Color.Black;
                                                        lstMonitor.Items[i].SubItems[2].Text = "";
                                                        lstMonitor.Items[i].SubItems[3].Text = "";
                                                        goto ExitSending;
                                                    }
                                                }

                                                // The attempt timed out. It is cancelled and counted
                                                // as a retry, then a 1000 ms retry interval runs
                                                // before the next SendAsync.
                                                if (TimeOutFlag)
                                                {
                                                    tmrCheckTimeOut.Enabled = false;
                                                    smtpclient[mailServerIndex].SendAsyncCancel();
                                                    TimedOutAttempts = TimedOutAttempts + 1;
                                                    lstMonitor.Items[i].SubItems[2].Text = "Retrying: " + TimedOutAttempts.ToString();

                                                    RetryIntervalCount = 0;
                                                    RetryIntervalFlag = false;
                                                    tmrRetryInterval.Interval = 1000;
                                                    tmrRetryInterval.Enabled = true;

                                                    // Spins with DoEvents until RetryIntervalFlag turns
                                                    // true, which keeps the window responsive during the
                                                    // pause.
                                                    while (RetryIntervalFlag == false) { Application.DoEvents(); }

                                                    TimeOutFlag = false;

                                                    pictureBox1.Left = lstMonitor.Left + lstMonitor.Columns[0].Width + lstMonitor.Columns[1].Width + 145 + rSubItem.Left;

                                                    mailSent = false;
                                                    mailsentstatus = false;
                                                    errormessage = "";

                                                }
                                                else
                                                {
                                                    // Reaching here means mailSent is true, so the retry
                                                    // loop ends after this pass. mailsentstatus false
                                                    // marks a completed but failed send. The status text
                                                    // is always the credentials message, while the
                                                    // actual errormessage goes only to the log.
                                                    if (mailsentstatus == false)
                                                    {
                                                        BadCount = BadCount + 1;
                                                        lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                                        lstMonitor.Items[i].SubItems[2].ForeColor = Color.Red;
                                                        lstMonitor.Items[i].SubItems[2].Text = "SMTP user name, password or port incorrect";
                                                        lstMonitor.Items[i].ForeColor = Color.Red;
                                                        lstMonitor.Items[i].ImageIndex = 3;
                                                        Application.DoEvents();
                                                        LogEmailSendingErrorWrite("Failed to send email to " + RecipientEmail
                                                            + " Reason: " + errormessage,
                                                            DateTime.Now.ToLongDateString() + "\t" + DateTime.Now.ToLongTimeString());
                                                        Application.DoEvents();

                                                    }
                                                }


                                            }

                                            // Reached only when every attempt timed out. The
                                            // recipient is counted once as bad, not once per
                                            // attempt.
                                            if (TimedOutAttempts >= AttemptsSend)
                                            {
                                                smtpclient[mailServerIndex].SendAsyncCancel();
                                                BadCount = BadCount + 1;
                                                lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                                lstMonitor.Items[i].SubItems[2].ForeColor = Color.Red;
                                                lstMonitor.Items[i].SubItems[2].Text = "Failed, Time out";
                                                lstMonitor.Items[i].ForeColor = Color.Red;
                                                lstMonitor.Items[i].ImageIndex = 3;
                                                Application.DoEvents();

                                                LogEmailSendingErrorWrite("Failed to send email to " + lstMonitor.Items[i].SubItems[1].Text + ", because of time out", DateTime.Now.ToLongDateString() + "\t" + DateTime.Now.ToLongTimeString());
                                                Application.DoEvents();

                                            }

                                            // The server advances once per recipient, whatever the
                                            // outcome. With three servers the order is 0, 1, 2, 0,
                                            // and so on.
                                            mailServerIndex = mailServerIndex + 1;

                                            if (mailServerIndex >= selectedconnection.Length)
                                                mailServerIndex = 0;

                                        }
                                        catch (Exception exc)
                                        {
                                            smtpclient[mailServerIndex].SendAsyncCancel();
                                            BadCount = BadCount + 1;
                                            lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                            lstMonitor.Items[i].SubItems[2].ForeColor = Color.Red;
                                            lstMonitor.Items[i].SubItems[2].Text = "SMTP host not found";
                                            lstMonitor.Items[i].ForeColor = Color.Red;
                                            lstMonitor.Items[i].ImageIndex = 3;
                                            Application.DoEvents();

                                            LogEmailSendingErrorWrite("Failed to send email to " + lstMonitor.Items[i].SubItems[1].Text + ", " + exc.Message ,
                                                DateTime.Now.ToLongDateString() + "\t" + DateTime.Now.ToLongTimeString());
                                            Application.DoEvents();


                                            mailServerIndex = mailServerIndex + 1;

                                            if (mailServerIndex >= selectedconnection.Length)
                                                mailServerIndex = 0;

                                        }

                                        finally
                                        {

                                            // The recipient counts as good only after a successful
                                            // completion with no pending timeout. It must also not
                                            // have been stopped; the gotos out of the try still
                                            // run this block, but with SendingFlag already false.
                                            if ((!TimeOutFlag) && mailsentstatus)
                                            {
                                                if (SendingFlag)
                                                {
                                                    GoodCount = GoodCount + 1;
                                                    lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                                    lstMonitor.Items[i].SubItems[1].ForeColor = Color.Green;
                                                    lstMonitor.Items[i].SubItems[2].ForeColor = Color.Green;
                                                    lstMonitor.Items[i].SubItems[2].Text = "Sent";
                                                    lstMonitor.Items[i].ForeColor = Color.Green;
                                                    lstMonitor.Items[i].ImageIndex = 2;
                                                    // Shows the address as MailAddressCollection formats
                                                    // it, in place of the raw list text.
                                                    lstMonitor.Items[i].SubItems[1].Text = email.To.ToString();
                                                    Application.DoEvents();
                                                    lstMonitor.Items[i].SubItems[3].Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An invalid address is counted as bad without contacting
                                        // a server. The rotation does not advance.
                                        BadCount = BadCount + 1;
                                        lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                        lstMonitor.Items[i].SubItems[2].ForeColor = Color.Red;
                                        lstMonitor.Items[i].SubItems[2].Text = "Invalid email address";
                                        lstMonitor.Items[i].ForeColor = Color.Red;
                                        lstMonitor.Items[i].ImageIndex = 3;
                                        LogEmailSendingErrorWrite("Failed to send email to " + lstMonitor.Items[i].SubItems[1].Text + ", because the email address is invalid", DateTime.Now.ToLongDateString() + "\t" + DateTime.Now.ToLongTimeString());
                                        Application.DoEvents();
                                        lstMonitor.Items[i].SubItems[3].Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();

                                    }


                                    // All three bars use the full list count, not TotalCount. A
                                    // free run over 250 items ends at 100 / 250 = 40% progress.
                                    progress = ((double)(i + 1) / (double)lstMonitor.Items.Count) * 100;
                                    // Convert.ToInt32 rounds half to even, so 12.5 shows as 12.
                                    prgProgress.Value = Convert.ToInt32(progress);

                                    progress = ((double)GoodCount / (double)lstMonitor.Items.Count) * 100;
                                    prgGood.Value = Convert.ToInt32(progress);

                                    progress = ((double)BadCount / (double)lstMonitor.Items.Count) * 100;
                                    prgBad.Value = Convert.ToInt32(progress);

                                    lblProgress.Text = "Progress (" + (i + 1) + "/" + lstMonitor.Items.Count.ToString() + ")";
                                    lblGood.Text = "Good (" + GoodCount + ")";
                                    lblBad.Text = "Bad (" + BadCount + ")";


                                    CurrentTime = DateTime.Now.Ticks;
                                    // Ticks are 100 ns, so dividing by 10,000,000 gives seconds.
                                    TimeSpan = (CurrentTime - StartSendingTime) / 10000000;

                                    arrIndividualTimeSpent[i] = (CurrentTime - ItemStartTime) / 10000000;

                                    TimeSpan = Math.Abs(TimeSpan);

                                    // Splits seconds into hh:mm:ss. For example, 3725 s gives 1 h,
                                    // then 125 s gives 2 min 5 s, shown as "01:02:05".
                                    int hr = (int)(TimeSpan / 3600);
                                    int seconds = (int)(TimeSpan % 3600);
                                    int minute = seconds / 60;
                                    int second = seconds % 60;

                                    lblSpentTime.Text = hr.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");

                                    if (!UseDomainThrottle)
                                    {
                                        // The estimate multiplies the average per-item time by the
                                        // items still to go in this run. For example, an average of
                                        // 2 s with 50 items left gives 100 s, shown as "00:01:40".
                                        AverageTime = GetAverageTime(i + 1, arrIndividualTimeSpent);

                                        TimeLeft = AverageTime * (TotalCount - (i + 1));


                                    }
                                    else
                                    {

                                        // In throttle mode the estimate is made once, from the
                                        // first item's duration. Later items redisplay the same
                                        // TimeLeft.
                                        if (i == 0)
                                        {

                                            if (TotalCount < TotalMessagePerhour)
                                            {
                                                // The first item's own duration is taken out of the
                                                // hour before spacing the rest. For example, 61 per
                                                // hour with a first item of 0 s gives 60 s. With
                                                // TotalCount 11 that makes TimeLeft 10 × 60 + 0 =
                                                // 600 s.
                                                delay = (3600 - arrIndividualTimeSpent[0]) / (TotalMessagePerhour - 1);
                                                TimeLeft = delay * (TotalCount - 1) + arrIndividualTimeSpent[0];


                                            }
                                            else
                                            {
                                                int quo = 0;
                                                delay = (3600 - arrIndividualTimeSpent[0]) / (TotalMessagePerhour - 1);


                                                // Counts full hours plus a partial hour of spaced
                                                // sends. For example, 130 messages at 60 per hour
                                                // with a first item of 0 s gives a delay of about
                                                // 61.02 s. That is 2 hours plus 10 × 61.02, so about
                                                // 7810 s, shown as "02:10:10". Exactly 120 messages
                                                // gives 7200 s.
                                                if ((TotalCount % TotalMessagePerhour) > 0)
                                                {
                                                    quo = Math.Abs(TotalCount / TotalMessagePerhour);

                                                    int rem = (TotalCount % TotalMessagePerhour);

                                                    TimeLeft = (quo * 3600) + (rem * delay);
                                                }
                                                else
                                                {
                                                    quo = Math.Abs(TotalCount / TotalMessagePerhour);
                                                    TimeLeft = (quo * 3600);
                                                }

                                            }

                                        }
                                    }




                                    hr = (int)(TimeLeft / 3600);
                                    seconds = (int)(TimeLeft % 3600);
                                    minute = seconds / 60;
                                    second = seconds % 60;

                                    lblLeftTime.Text = hr.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");

                                    // Clears this recipient's image view so views do not pile up
                                    // on the shared message.
                                    foreach (AlternateView view in email.AlternateViews) view.Dispose();
                                    email.AlternateViews.Clear();

                                    Application.DoEvents();

                                    if (SendingFlag == false)
                                    {
                                        if (PauseSendingFlag)
                                        {
                                            // Item i is already finished, so resume starts at the
                                            // next one.
                                            stopatitem = i + 1;
                                            PrevGood = GoodCount;
                                            PrevBad = BadCount;
                                        }
                                        goto ExitSending;
                                    }

                                    if (UseDomainThrottle)
                                    {
                                        // Pads only items that took less than the spacing. No wait
                                        // follows the last item.
                                        if (arrIndividualTimeSpent[i] < delay)
                                        {
                                            if (i < TotalCount - 1)
                                            {
                                                double tempTime = 0;
                                                if (arrIndividualTimeSpent[i] > Math.Abs(arrIndividualTimeSpent[i]))
                                                    tempTime = Math.Abs(arrIndividualTimeSpent[i]) + 1;
                                                else
                                                    tempTime = Math.Abs(arrIndividualTimeSpent[i]);

                                                // The wait is in whole seconds. For example, a delay
                                                // of 60 s with an item of 5.4 s gives
                                                // Convert.ToInt32(53.6) = 54.
                                                TotalWaitSending = Convert.ToInt32((delay - tempTime) - 1);

                                                WaitFlag = false;
                                                WaitCount = 0;
                                                tmrWait.Interval = 1000;
                                                tmrWait.Enabled = true;
                                                pictureBox1.Visible = false;

                                                // Exits only once WaitFlag turns true, which nothing
                                                // here sets; it depends on the wait timer started
                                                // with a 1000 ms interval.
                                                while (WaitFlag == false)
                                                {
                                                    Application.DoEvents();

                                                    Application.DoEvents();

                                                    if (SendingFlag == false)
                                                    {

                                                        // Nothing is in flight during the wait, so no
                                                        // SendAsyncCancel is needed. Resume starts after
                                                        // item i.
                                                        if (PauseSendingFlag)
                                                        {
                                                            stopatitem = i + 1;
                                                            PrevGood = GoodCount;
                                                            PrevBad = BadCount;
                                                        }

                                                        goto ExitSending;
                                                    }
                                                }

                                                CurrentTime = DateTime.Now.Ticks;
                                                SpentTimeSpan = (CurrentTime - StartSendingTime) / 10000000;
                                                TimeSpan = Math.Abs(SpentTimeSpan);
                                                hr = (int)(TimeSpan / 3600);
                                                seconds = (int)(TimeSpan % 3600);
                                                minute = seconds / 60;
                                                second = seconds % 60;

                                                lblSpentTime.Text = hr.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
                                            }
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    LogEmailSendingErrorWrite(ex.Message, DateTime.Now.ToLongDateString() + "\t" + DateTime.Now.ToLongTimeString());
                                }
                            }

                            // Shown after every free-edition run. The wording changes when the
                            // list was cut at 100 items.
                            if (!RegisteredLicense)
                            {
                                string strmessage = "";

                                if (lstMonitor.Items.Count > 100)
                                    strmessage = "Sending is now stopped, because this is a free version. Upgrade now to lift this restriction.";
                                else
                                    strmessage = "This is a free version. Upgrade now to enjoy full features.";

                                if (MessageBox.Show(strmessage, "Send Email Monitor", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                {

                                    System.Diagnostics.Process.Start("https://www.vendor-shop.example/buy-now.php");

                                }


                            }

                            // A finished run clears the pause state, so the next start is fresh.
                            // Control then falls through to ExitSending.
                            PauseSendingFlag = false;
                            SendingFlag = false;
                            stopatitem = 0;
                            btnPreview.Enabled = true;
                            btnPause.Enabled = false;
                            btnStopSend.Enabled = false;
                            btnStartSend.Enabled = true;
                            toolbarSendemail.Enabled = true;
                            toolbarTest.Enabled = true;
                            toolbarEditor.Enabled = true;
                            toolbarrecipient.Enabled = true;
                            toolbarFiltering.Enabled = true;
                            sendMailToolStripMenuItem.Enabled = true;
                            sendTestMessageToolStripMenuItem1.Enabled = true;
                            sendSelectedToolStripMenuItem1.Enabled = true;
                            btnRetry.Visible = BadCount > 0;
                            pictureBox1.Visible = false;
                            btnError.Enabled = true;

                        }
                        catch (Exception ex)
                        {
                            LogEmailSendingErrorWrite(ex.Message, DateTime.Now.ToLongDateString() + "\t" + DateTime.Now.ToLongTimeString());
                        }
                        // Reached by every Stop and Pause jump and after a normal finish. All
                        // three timers are disabled so none fires after the run. PauseSendingFlag
                        // is left unchanged here, so a pause survives until the next call.
                        ExitSending:
                        SendingFlag = false;
                        btnPause.Enabled = false;
                        btnStopSend.Enabled = false;
                        btnStartSend.Enabled = true;
                        btnPreview.Enabled = true;
                        toolbarSendemail.Enabled = true;
                        toolbarTest.Enabled = true;
                        toolbarEditor.Enabled = true;
                        toolbarrecipient.Enabled = true;
                        toolbarFiltering.Enabled = true;
                        sendMailToolStripMenuItem.Enabled = true;
                        sendTestMessageToolStripMenuItem1.Enabled = true;
                        sendSelectedToolStripMenuItem1.Enabled = true;
                        btnRetry.Visible = BadCount > 0;
                        btnError.Enabled = true;
                        pictureBox1.Visible = false;
                        tmrWait.Enabled = false;
                        tmrRetryInterval.Enabled = false;
                        tmrCheckTimeOut.Enabled = false;
                        // Releases the attachment files the message holds open.
                        email.Dispose();
                        LogSending(SenderName, SenderEmail, BadCount, GoodCount, TotalCount);
                        return;


                    }

                // Reached only when the sender address is missing or invalid, or a merge keyword
                // is unknown. Every send path returns before this point.
                goend:
                panelMessage.Visible = true;
                panelFiltering.Visible = false;
                panelSendMail.Visible = false;
                panelRecipient.Visible = false;

            }

            catch (Exception ex)
            {
                // Catches failures from the checks and setup before the send. Errors inside the
                // send are logged by the inner catches.
                MessageBox.Show(ex.Message, "Send Email Using SMTP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("SendEmailUsingSMTP: " + ex.StackTrace);
            }
        }
    }
}
