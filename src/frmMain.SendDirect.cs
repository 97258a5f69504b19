using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Mail;
using System.Threading;
using System.Security.Cryptography;
using ICSharpCode.TextEditor;
using System.Timers;
using QiHe.CodeLib.Net;
using mshtml;
using System.IO;
using System.Web.Services.Protocols;
using System.Web.Services;
using AutoMailer;
namespace AutoMailer
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		private void SendEmailDirectly()
		{
			try
			{
                int TotalGood = 0;
                int TotalBad = 0;
				double TimeBegin;
                double SpentTime;
                double TimeLeft = 0;
                double AverageTime = 0;
                double StartTimeBegin = 0;
                string MessageText = "";
                int TotalCount = 0;
                int AttemptsCount = 0;
                // There is one slot per list row, indexed by i, holding each recipient's send time
                // in seconds.
                double[] TimePerEmail = new double[lstMonitor.Items.Count];
                if (lblSendFrom.Text.Trim() == "")
				{
					MessageBox.Show("Please enter Sender Email in Email Properties before sending out the email", "Sending Email Monitor");
				}
                else
                {
                    
                    if (!ValidEmail.IsValidEmailAddress(lblSendFrom.Text.Trim()))
                    {
                        MessageBox.Show("Invalid Sender Email, please enter a valid sender email in Email Properties", "Sending Email Monitor");

                    }
                    else
                    {
                        double tVal;
                        string MsgToCheck = "";
                        // Index 0 of cmbHTML is HTML mode, where outer HTML is sent. Any other
                        // index is plain text, where only the text is sent.
                        if (this.cmbHTML.SelectedIndex == 0)
                            MsgToCheck = this.HTMLEditor.Document.Body.OuterHtml;
                        else
                            MsgToCheck = this.HTMLEditor.Document.Body.OuterText;

                        string LineMessageLoc = "";
                        // Both checks write into the same LineMessageLoc through ref. A true from
                        // either one blocks sending and returns to the editor.
                        bool mrandom = CheckMergeRandomData(MsgToCheck, ref LineMessageLoc);
                        bool mdata = CheckMergeData(MsgToCheck, ref LineMessageLoc);

                        if (mrandom || mdata)
                        {


                            MessageBox.Show("Warning!  Merge data keyword(s) cannot be found. Check the following:" + System.Environment.NewLine + System.Environment.NewLine + LineMessageLoc, "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            panelMessage.Visible = true;
                            panelFiltering.Visible = false;
                            panelSendMail.Visible = false;
                            panelRecipient.Visible = false;
                            return;
                        }
                        
                        int[] SMTPServers = CheckMailServer();
                        int intCheckServer = SMTPServers.Length;
                         
                        
                       
                        if (intCheckServer == 0)
						{
							MessageBox.Show("There is no SMTP server selected. Please click on the Connection icon on the toolbar and select one SMTP Server", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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

                        // This is the first estimate of seconds between sends to stay within
                        // TotalMessagePerhour. Example: 61 per hour gives 3600 / 60 = 60 s. It is
                        // recomputed after the first send, below.
                        tVal = 3600 / (TotalMessagePerhour - 1);

                        // When resuming after a pause, the bars and labels keep their values so
                        // the earlier totals stay visible.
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
                        System.Net.Mail.MailMessage Msg = new System.Net.Mail.MailMessage();
                        try
                        {

                            if (cmbHTML.SelectedIndex == 0)
                            {

                                // Attachments are added once and shared by every message sent in
                                // this run.
                                for (int i = 0; i < lstAttachment.Items.Count; i++)
                                    Msg.Attachments.Add(new System.Net.Mail.Attachment(this.lstAttachment.Items[i].ToString()));
                                Msg.IsBodyHtml = true;
                                MessageText = this.HTMLEditor.Document.Body.OuterHtml;
                            }
                            else
                            {

                                for (int i = 0; i < lstAttachment.Items.Count; i++)
                                    Msg.Attachments.Add(new System.Net.Mail.Attachment(this.lstAttachment.Items[i].ToString()));
                                Msg.IsBodyHtml = false;
                                Msg.Body = this.HTMLEditor.Document.Body.OuterText;
                                MessageText = this.HTMLEditor.Document.Body.OuterText;
                            }



                            Msg.Subject = this.txtSubject.Text;

                            Msg.From = new MailAddress(SenderEmail, SenderName);

                            lstLogView.Items.Clear();

                            SendingFlag = true;

                            // A fresh start rebuilds the recipient list and begins at 0. A resume
                            // keeps the list and restores the good and bad totals from the pause.
                            if (!PauseSendingFlag)
                            {
                                stopatitem = 0;
                                RelistRecipients();

                            }
                            else
                            {
                                TotalGood = PrevGood;
                                TotalBad = PrevBad;
                            }

                            UpdateWizard(2, true);

                            if (RegisteredLicense)
                            {
                                if (MaxEmailCount == 1)
                                    TotalCount = this.lstMonitor.Items.Count;


                            }
                            else
                            {
                                // our free version allows only 100 emails to be sent out
                                if (lstMonitor.Items.Count <= 100)
                                    TotalCount = lstMonitor.Items.Count;
                                else
                                    TotalCount = 100;
                            }


                            TimeBegin = System.DateTime.Now.Ticks;

                            btnError.Enabled = false;

                            for (int i = stopatitem; i < TotalCount; i++)
                            {
                                try
                                {
                                    AttemptsCount = 0;
                                    WaitCount = 0;
                                    mailSent = false;
                                    mailsentstatus = false;
                                    errormessage = "";

                                    lstMonitor.EnsureVisible(i);
                                    Rectangle r = lstMonitor.GetItemRect(i);


                                    // The animation is placed beside the status column of the
                                    // current row. During retries it is moved 50 pixels further
                                    // right.
                                    pictureBox1.Left = lstMonitor.Left + lstMonitor.Columns[0].Width + lstMonitor.Columns[1].Width + 95 + r.Left;
                                    pictureBox1.Top = lstMonitor.Top + r.Top + 2;
                                    pictureBox1.Visible = true;

                                    string emailSendTo = lstMonitor.Items[i].SubItems[1].Text;

                                    StartTimeBegin = System.DateTime.Now.Ticks;
                                    if (ValidEmail.IsValidEmailAddress(emailSendTo))
                                    {
                                        string sMessage = "";
                                        if (cmbHTML.SelectedIndex == 0)
                                        {
                                            // The first column holds a 1-based row number, and
                                            // merge data is looked up zero-based. Example: row "5"
                                            // reads merge record 4.
                                            sMessage = ConvertMergeData(MessageText, Convert.ToInt32(lstMonitor.Items[i].Text) - 1);

                                            sMessage = ConvertMergeRandomData(sMessage);

                                            string NewMessageBody = "";
                                            string[] Imgfilename = new string[0];

                                            ConvertImages(ref NewMessageBody, sMessage, ref Imgfilename);


                                            if (Imgfilename.Length > 0)
                                            {
                                                // Inline images are used only when ConvertImages
                                                // returned file names. In that case the converted
                                                // body goes out as an HTML alternate view instead of
                                                // Msg.Body.
                                                AlternateView plainView =
                                                     AlternateView.CreateAlternateViewFromString(NewMessageBody, null, "text/html");



                                                for (int k = 0; k < Imgfilename.Length; k++)
                                                {
                                                    LinkedResource mailimage = new LinkedResource(Imgfilename[k], "image/jpg");
                                                    mailimage.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                                                    // Content IDs run pic1, pic2, … in the order of
                                                    // Imgfilename. An HTML body can reference them as
                                                    // cid:pic1 and so on.
                                                    mailimage.ContentId = "pic" + (k + 1).ToString();
                                                    plainView.LinkedResources.Add(mailimage);
                                                }

                                                Msg.AlternateViews.Add(plainView);
                                            }
                                            else
                                            {
                                                Msg.Body = sMessage;
                                            }
                                        }
                                        else
                                        {
                                            sMessage = ConvertMergeData(MessageText, Convert.ToInt32(lstMonitor.Items[i].Text) - 1);
                                            sMessage = ConvertMergeRandomData(sMessage);
                                            Msg.Body = sMessage;

                                        }
                                        Msg.Subject = ConvertMergeRandomData(ConvertMergeData(this.txtSubject.Text, Convert.ToInt32(lstMonitor.Items[i].Text) - 1));
                                        // To is cleared before the current address is added
                                        // because Msg is shared across the loop. Without the
                                        // clear, each send would go to every earlier recipient
                                        // too.
                                        Msg.To.Clear();
                                        Msg.To.Add(emailSendTo);

                                        lstMonitor.Items[i].SubItems[2].Text = "Sending..";
                                        // Everything runs on the UI thread, so this DoEvents is
                                        // the only point where a Pause or Stop click can run
                                        // before the send. The SendingFlag test just below depends
                                        // on it.
                                        Application.DoEvents();

                                        if (!SendingFlag)
                                        {
                                            if (PauseSendingFlag)
                                            {
                                                // A pause caught here comes before this recipient is
                                                // sent, so resuming starts again at index i. The
                                                // totals so far are kept in PrevGood and PrevBad.
                                                stopatitem = i;
                                                PrevGood = TotalGood;
                                                PrevBad = TotalBad;
                                            }

                                            lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                            lstMonitor.Items[i].SubItems[2].ForeColor = Color.Black;
                                            lstMonitor.Items[i].ForeColor = Color.Black;
                                            lstMonitor.Items[i].SubItems[2].Text = "";
                                            lstMonitor.Items[i].SubItems[3].Text = "";
                                            goto ExitSending;

                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Each recipient gets up to AttemptsSend tries.
                                                // Every failed try waits on tmrRetryInterval before
                                                // the next one. errormessage keeps the text from the
                                                // last failure.
                                                while (AttemptsCount < AttemptsSend && !mailSent)
                                                {
                                                    errormessage = "";

                                                    EmailSender.DeliveryTimeout = DeliveryTimeout;
                                                    EmailSender.SendingFlag = true;



                                                    bool retSend = EmailSender.Send(Msg, ref errormessage);

                                                    if (!retSend)
                                                    {
                                                        AttemptsCount = AttemptsCount + 1;
                                                        RetryIntervalCount = 0;
                                                        RetryIntervalFlag = false;

                                                        tmrRetryInterval.Interval = 1000;
                                                        tmrRetryInterval.Enabled = true;
                                                        mailSent = false;

                                                        // This loop spins until RetryIntervalFlag turns
                                                        // true, which is set outside this method. DoEvents
                                                        // keeps the window responsive during the retry
                                                        // delay.
                                                        while (!RetryIntervalFlag)
                                                        {

                                                            Application.DoEvents();
                                                        }


                                                        pictureBox1.Left = lstMonitor.Left + lstMonitor.Columns[0].Width + lstMonitor.Columns[1].Width + 145 + r.Left;

                                                        lstMonitor.Items[i].SubItems[2].Text = "Sending..Retry " + AttemptsCount.ToString();

                                                    }
                                                    else
                                                    {
                                                        // A success is counted even when Pause or Stop
                                                        // came during the retry wait: the message has
                                                        // gone, and the loop ends here.
                                                        TotalGood = TotalGood + 1;

                                                        lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                                        lstMonitor.Items[i].SubItems[1].ForeColor = Color.Green;
                                                        lstMonitor.Items[i].SubItems[2].ForeColor = Color.Green;
                                                        lstMonitor.Items[i].SubItems[2].Text = "Sent";
                                                        lstMonitor.Items[i].ForeColor = Color.Green;
                                                        lstMonitor.Items[i].ImageIndex = 2;
                                                        lstMonitor.Items[i].SubItems[1].Text = Msg.To.ToString();
                                                        Application.DoEvents();

                                                        lstMonitor.Items[i].SubItems[3].Text = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString();

                                                        mailSent = true;
                                                    }
                                                }

                                                // All attempts were used without success, so the
                                                // recipient is counted as bad. The last error text
                                                // is shown in the row and written to the error log.
                                                if (AttemptsCount >= AttemptsSend)
                                                {
                                                    TotalBad = TotalBad + 1;

                                                    lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                                    lstMonitor.Items[i].SubItems[2].ForeColor = Color.Red;
                                                    lstMonitor.Items[i].SubItems[2].Text = errormessage;
                                                    lstMonitor.Items[i].ForeColor = Color.Red;
                                                    lstMonitor.Items[i].ImageIndex = 3;

                                                    Application.DoEvents();
                                                    LogEmailSendingErrorWrite("Failed to send email to " + lstMonitor.Items[i].SubItems[1].Text + ", because " + errormessage, (System.DateTime.Now.ToLongDateString() + "\t" + System.DateTime.Now.ToLongTimeString()));
                                                    Application.DoEvents();
                                                }
                                            }
                                            catch (Exception ey)
                                            {
                                                TotalBad++;

                                                lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                                lstMonitor.Items[i].SubItems[2].ForeColor = Color.Red;
                                                lstMonitor.Items[i].SubItems[2].Text = "SMTP host not found";
                                                lstMonitor.Items[i].ForeColor = Color.Red;
                                                lstMonitor.Items[i].ImageIndex = 3;

                                                Application.DoEvents();
                                                LogEmailSendingErrorWrite("Failed to send email to " + emailSendTo + ", " + ey.Message, (System.DateTime.Now.ToLongDateString() + "\t" + System.DateTime.Now.ToLongTimeString()));
                                                Application.DoEvents();
                                            }

                                        }
                                    }
                                    else
                                    {

                                        TotalBad++;


                                        lstMonitor.Items[i].UseItemStyleForSubItems = false;
                                        lstMonitor.Items[i].SubItems[2].ForeColor = Color.Red;
                                        lstMonitor.Items[i].SubItems[2].Text = "Invalid email address";
                                        lstMonitor.Items[i].ForeColor = Color.Red;
                                        lstMonitor.Items[i].ImageIndex = 3;

                                        LogEmailSendingErrorWrite("Failed to send email to " + emailSendTo + ", because the email address is invalid", (System.DateTime.Now.ToLongDateString() + "\t" + System.DateTime.Now.ToLongTimeString()));

                                        Application.DoEvents();
                                        lstMonitor.Items[i].SubItems[3].Text = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString();


                                    }

                                    // The percentages use the whole list count, not TotalCount.
                                    // With a limited TotalCount, the bars stop short of 100.
                                    // Example: 50 of 200 gives 25.
                                    double Percents = Convert.ToDouble(i + 1) / Convert.ToDouble(lstMonitor.Items.Count) * 100.00;


                                    prgProgress.Value = Convert.ToInt32(Percents);



                                    Percents = Convert.ToDouble(TotalGood) / Convert.ToDouble(lstMonitor.Items.Count) * 100.00;
                                    prgGood.Value = Convert.ToInt32(Percents);


                                    Percents = Convert.ToDouble(TotalBad) / Convert.ToDouble(lstMonitor.Items.Count) * 100.00;
                                    prgBad.Value = Convert.ToInt32(Percents);

                                    lblProgress.Text = "Progress (" + (i + 1) + "/" + lstMonitor.Items.Count.ToString() + ")";


                                    lblGood.Text = "Good (" + TotalGood + ")";
                                    lblBad.Text = "Bad (" + TotalBad + ")";


                                    double currTime = System.DateTime.Now.Ticks;


                                    // DateTime ticks are 100 ns, so dividing by 10,000,000 gives
                                    // seconds.
                                    SpentTime = (currTime - TimeBegin) / 10000000;
                                    TimePerEmail[i] = (currTime - StartTimeBegin) / 10000000;

                                    SpentTime = Math.Abs(SpentTime);
                                    // Example: 3725 s is 1 h, 125 s left, so 2 min 5 s, shown as
                                    // 01:02:05.
                                    int h = (int)(SpentTime / 3600);
                                    int hh = (int)(SpentTime % 3600);
                                    int mn = hh / 60;
                                    int ss = hh % 60;

                                    lblSpentTime.Text = h.ToString("00") + ":" + mn.ToString("00") + ":" + ss.ToString("00");

                                     if (!UseDomainThrottle)
                                    {
                                        // Without throttling, the remaining time is the average of
                                        // the first i+1 send times multiplied by the recipients
                                        // still to go in this run.
                                        AverageTime = GetAverageTime((i + 1), TimePerEmail);
                                        TimeLeft = AverageTime * (TotalCount - (i + 1));

                                    }
                                    else
                                    {
                                        
                                        // The throttled estimate is computed only once, after the
                                        // first send. Later iterations keep that TimeLeft and do
                                        // not count it down.
                                        if (i == 0)
                                        {

                                            if (TotalCount < TotalMessagePerhour)
                                            {
                                                // Example: 100 per hour with a first send of 36 s
                                                // gives tVal = (3600 - 36) / 99 = 36. With 50
                                                // recipients, TimeLeft = 36 * 49 + 36 = 1800 s.
                                                tVal = (3600 - TimePerEmail[0]) / (TotalMessagePerhour - 1);

                                                TimeLeft = (tVal * (TotalCount - 1)) + TimePerEmail[0];

                                            }
                                            else
                                            {
                                                int t1 = 0;
                                                tVal = (3600 - TimePerEmail[0]) / (TotalMessagePerhour - 1);
                                                // Full hours come first, then the remainder at tVal
                                                // each. Example: 250 recipients at 100 per hour
                                                // gives 2 * 3600 + 50 * 36 = 9000 s.
                                                if (TotalCount % TotalMessagePerhour > 0)
                                                {
                                                    t1 = Math.Abs(TotalCount / TotalMessagePerhour);

                                                    int t2 = (TotalCount % TotalMessagePerhour);

                                                    TimeLeft = (t1 * 3600) + (t2 * tVal);


                                                }
                                                else
                                                {
                                                    t1 = Math.Abs(TotalCount / TotalMessagePerhour);
                                                    TimeLeft = (t1 * 3600) ;
                                                }
                                            }
                                        }




                                    }
                                    h = (int)(TimeLeft / 3600);
                                    hh = (int)(TimeLeft % 3600);
                                    mn = hh / 60;
                                    ss = hh % 60;

                                    lblLeftTime.Text = h.ToString("00") + ":" + mn.ToString("00") + ":" + ss.ToString("00");


                                    // The same MailMessage is reused for every recipient, so the
                                    // inline-image view built for this recipient is removed here.
                                    // Without this, the next recipient would also receive every
                                    // earlier recipient's view.
                                    foreach (AlternateView view in Msg.AlternateViews) view.Dispose();
                                    Msg.AlternateViews.Clear();

                                    Application.DoEvents();

                               


                                    if (!SendingFlag)
                                    {
                                        if (PauseSendingFlag)
                                        {
                                            // A pause caught here comes after this recipient is
                                            // finished, so resuming starts at the next index.
                                            stopatitem = i + 1;
                                            PrevGood = TotalGood;
                                            PrevBad = TotalBad;
                                        }

                                        goto ExitSending;
                                    }
                                    
                                    

                                    if (UseDomainThrottle)
                                    {
                                        // With throttling on, a send that finished faster than the
                                        // slot tVal is followed by a wait for the rest of the
                                        // slot. No wait follows the last recipient.
                                        if (TimePerEmail[i] < tVal)
                                        {
                                            if (!(i == TotalCount - 1))
                                            {
                                                double timevalue = 0;
                                                if (TimePerEmail[i] > Math.Abs(TimePerEmail[i]))
                                                    timevalue = Math.Abs(TimePerEmail[i]) + 1;
                                                else
                                                    timevalue = Math.Abs(TimePerEmail[i]);
                                                // The wait is in whole seconds, counted by tmrWait
                                                // at 1000 ms, and WaitFlag is set outside this
                                                // method. Example: tVal 36 and a send of 4 s give 36
                                                // - 4 - 1 = 31.
                                                TotalWaitSending = Convert.ToInt32(tVal - timevalue - 1);
                                                WaitFlag = false;
                                                WaitCount = 0;

                                                tmrWait.Interval = 1000;
                                                tmrWait.Enabled = true;
                                                pictureBox1.Visible = false;
                                                while (!WaitFlag)
                                                {
                                                    Application.DoEvents();
                                                    Application.DoEvents();

                                                    if (!SendingFlag)
                                                    {
                                                        if (PauseSendingFlag)
                                                        {
                                                            stopatitem = i + 1;
                                                            PrevGood = TotalGood;
                                                            PrevBad = TotalBad;
                                                        }

                                                        goto ExitSending;

                                                    }
                                                }
                                                currTime = System.DateTime.Now.Ticks;
                                                SpentTime = (currTime - TimeBegin) / 10000000;


                                                SpentTime = Math.Abs(SpentTime);
                                                h = (int)(SpentTime / 3600);
                                                hh = (int)(SpentTime % 3600);
                                                mn = hh / 60;
                                                ss = hh % 60;

                                                lblSpentTime.Text = h.ToString("00") + ":" + mn.ToString("00") + ":" + ss.ToString("00");


                                            }

                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    LogEmailSendingErrorWrite(ex.Message, (System.DateTime.Now.ToLongDateString() + "\t" + System.DateTime.Now.ToLongTimeString()));


                                }
                            }

                            if (!RegisteredLicense)
                            {
                                string msgLIc = "";
                                if (lstMonitor.Items.Count > 100)
                                {
                                    msgLIc = "Sending is now stopped, because this is a free version. Upgrade now to lift this restriction.";

                                }
                                else
                                    msgLIc = "This is a free version. Upgrade now to enjoy full features.";

                                if (MessageBox.Show(msgLIc, "Send Email Monitor", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                {
                                    // OK opens the purchase page in the default browser.
                                    Process.Start("https://www.vendor.example/buy-now.php");

                                }
                            }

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

                            // Retry is offered only when at least one recipient failed in this
                            // run.
                            btnRetry.Visible = TotalBad > 0;


                            pictureBox1.Visible = false;
                            btnError.Enabled = true;


                        }
                        catch (Exception es)
                        {
                            LogEmailSendingErrorWrite(es.Message, (System.DateTime.Now.ToLongDateString() + "\t" + System.DateTime.Now.ToLongTimeString()));
                        }

                    // This point is reached in two ways: by falling through after the send loop,
                    // and by goto when sending is stopped or paused. Controls are re-enabled and
                    // all three timers are turned off in both cases.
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


                        btnRetry.Visible = TotalBad > 0;
                        btnError.Enabled = true;
                        pictureBox1.Visible = false;
                        tmrWait.Enabled = false;
                        tmrRetryInterval.Enabled = false;
                        tmrCheckTimeOut.Enabled = false;
                        // Releases the attachment files the message holds open.
                        Msg.Dispose();
                        LogSending(SenderName, SenderEmail, TotalBad, TotalGood, TotalCount);

                        return;
                    }
                }
				// This is reached only when the sender address is empty or invalid. Every other
				// path returns earlier.
				panelMessage.Visible = true;
				panelFiltering.Visible = false;
				panelSendMail.Visible = false;
				panelRecipient.Visible = false;
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Send Email Directly", MessageBoxButtons.OK, MessageBoxIcon.Error);
				 SystemErrorLogWrite("SendEmailDirectly: " + ex.StackTrace);
			}

		}

		private void LogSending(string SenderName, string SenderEmail, int Bad, int Good, int TotalRecipient)
		{
			try
			{
				System.IO.StreamWriter log = System.IO.File.AppendText(LogSendingFileName);

				// The line is tab-separated: long date, long time, sender name, sender email,
				// total, bad, good.
				string s = SenderName + "\t" + SenderEmail + "\t" + TotalRecipient.ToString() + "\t" +  Bad.ToString() + "\t" + Good.ToString();

				log.WriteLine(System.DateTime.Now.ToLongDateString() + "\t" + System.DateTime.Now.ToLongTimeString() + "\t" + s);
				log.Close();
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Log Sending", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
		}
		private void LogEmailSendingErrorWrite(string Message, string Time)
		{
			try
			{
				// Tabs are stripped because the log splits time and message with a tab.
				string strMsg = Message.Replace("\t","");

				System.IO.StreamWriter log = System.IO.File.AppendText(LogSendingEmailError);
				log.WriteLine(Time + "\t" + strMsg);
				log.Close();

			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message,"Log Email Sending",MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void SystemErrorLogWrite(string Message)
		{
			try
			{
                long length = new System.IO.FileInfo(LogSystemErrorFileName).Length;
                // Above 1 MiB (1,048,576 bytes), the first 5000 characters are dropped before
                // appending. Example: a 1,100,000-character log keeps its last 1,095,000.
                if (length > 1048576)
                {
                    string f = System.IO.File.ReadAllText(LogSystemErrorFileName);
                    f = f.Substring(5000, f.Length - 5000);
                    System.IO.File.WriteAllText(LogSystemErrorFileName, f);
                }

				AppendLogLine(LogSystemErrorFileName, Message);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, "System Error Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnCloseSend_Click(object sender, System.EventArgs e)
		{
			panelFiltering.Visible = false;
			panelMessage.Visible = true;
			panelRecipient.Visible = false;
			panelSendMail.Visible = false;
			prgProgress.Value = 0;
			prgGood.Value = 0;
			prgBad.Value = 0;
			lblProgress.Text = "Progress (0)";
			lblGood.Text = "Good (0)";
			lblBad.Text = "Bad (0)";
			lblSpentTime.Text = "";
			lblLeftTime.Text = "";
		}

		/// <summary>
		/// Clearing SendingFlag ends the send loop at its next check. PauseSendingFlag tells the
		/// loop to save its position and totals so the next start resumes.
		/// </summary>
		private void btnPause_Click(object sender, System.EventArgs e)
		{
				
			SendingFlag = false;
			PauseSendingFlag = true;
		}


		private void toolStripMenuItem_cut_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Cut", false,null);
			UpdateWizard(0,true);
		}

		private void toolStripMenuItem_copy_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Copy", false,null);
			UpdateWizard(0,true);
		}

		private void toolStripMenuItem_paste_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Paste", false,null);
			UpdateWizard(0,true);
		}

		private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Delete", false,null);
			UpdateWizard(0,true);
		}

		private void selectAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("SelectAll", false,null);
			UpdateWizard(0,true);
		}

		private void findToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Ctrl+F is sent to the focused control, so the control's own find command handles it.
			SendKeys.Send("^f");
		}

		private void pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Paste", false,null);
			UpdateWizard(0,true);
		}

		private void deleteToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Delete", false,null);
			UpdateWizard(0,true);
		}

		private void selectAllToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("SelectAll", false,null);
			UpdateWizard(0,true);
		}

		private void findToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			
			SendKeys.Send("^f");
			UpdateWizard(0,true);
		}

		private void undoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Undo", false,null);
			UpdateWizard(0,true);
		}

		private void redoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Redo", false,null);
			UpdateWizard(0,true);
		}

		private void undoToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Undo", false,null);
			UpdateWizard(0,true);
		}

		private void redoToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("Redo", false,null);
			UpdateWizard(0,true);
		}

		private void newToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.txtSubject.Text = "Message Subject";
				imageList3.Images.Clear();
				txtAttachment.Items.Clear();
				lstAttachment.Items.Clear();
				// Index 1 is plain-text mode, so the body is cleared with innerText.
				this.cmbHTML.SelectedIndex = 1;
				this.HTMLEditor.Top = txtSubject.Top + txtSubject.Height + 15;
				this.HTMLEditor.Height = this.panelMessage.Height - statusStrip2.Height - HTMLEditor.Top - 10;
				this.textEditorControl1.Top = HTMLEditor.Top;
				this.textEditorControl1.Height = HTMLEditor.Height;
				lblAttach.Visible = false;
				txtAttachment.Visible = false;
				if (this.cmbHTML.SelectedIndex == 0)
					this.htmldoc.body.innerHTML = "";
				else
					this.htmldoc.body.innerText = "";
				this.htmldoc.bgColor = "";
				// The document is emptied and the UI pumped before the new skeleton is loaded, so
				// the replacement document is fully in place.
				this.HTMLEditor.DocumentText = "";
				Application.DoEvents();
				this.HTMLEditor.DocumentText = "<html><body></body></html>";
				Application.DoEvents();
				// Setting DocumentText replaces the DOM, so htmldoc is fetched again once it has
				// loaded. designMode "On" makes the new body editable.
				this.htmldoc = HTMLEditor.Document.DomDocument as IHTMLDocument2;
				this.htmldoc.designMode = "On";

				
				this.toolFontSize.SelectedIndex = 2;
				string s="Please enter your message here!\n";
				IHTMLTxtRange MyTextRange =htmldoc.selection.createRange() as IHTMLTxtRange;
				// Pasting an empty string first clears any selected content. collapse(false) then
				// puts the caret after the inserted placeholder.
				MyTextRange.pasteHTML("");
				MyTextRange.pasteHTML(s);
				MyTextRange.collapse(false);
				MyTextRange.select();

				UpdateWizard(0,false);

				CurrentOpenProject = "";
				this.lblMessageEditor.Text = "    Message Editor - New";
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Create New Message", MessageBoxButtons.OK,MessageBoxIcon.Error);
				SystemErrorLogWrite("newToolStripMenuItem_Click: " + ex.StackTrace);
			}
		}


		private void openToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			try
			{
				AutoMailer.SaveMessageDialog dlgMessage=new  AutoMailer.SaveMessageDialog();
				dlgMessage.DialogType=2;
				if (dlgMessage.ShowDialog()==DialogResult.OK)
				{

					string appstartupPath= System.IO.Path.GetDirectoryName( System.Windows.Forms.Application.ExecutablePath);

					string tempFileName = appstartupPath + "\\\\Messages\\\\" + dlgMessage.FileName;
					// The dialog's Delete removes the message, as the editor's Open does.
					if (dlgMessage.deleteflag)
					{
						DeleteSavedMessage(dlgMessage.FileName);
						return;
					}

					OpenMessage(tempFileName);

					CurrentOpenProject = tempFileName;
					UpdateWizard(0,true);

					panelMessage.Visible = true;
					panelFiltering.Visible = false;
					panelRecipient.Visible = false;
					panelSendMail.Visible = false;
					SaveRecentFile(dlgMessage.FileName);
	

				}

			}
			catch (System.Exception ex)
			{
				 SystemErrorLogWrite("openToolStripMenuItem1_Click: " + ex.StackTrace);
			}
		}

		private void openToolStripMenuItem2_Click(object sender, System.EventArgs e)
		{
			if (this.txtAttachment.SelectedItems.Count>0)
			{
				// The two attachment lists are kept index-parallel: the row index in txtAttachment
				// is the path index in lstAttachment.
				System.Diagnostics.Process.Start(lstAttachment.Items[this.txtAttachment.SelectedItems[0].Index].ToString());
			}
		}

		private void deleteToolStripMenuItem2_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.txtAttachment.SelectedItems.Count>0)
				{
					// The path is removed by the selected index before the row is removed, while
					// that index is still valid.
					lstAttachment.Items.RemoveAt(txtAttachment.SelectedIndices[0]);
					txtAttachment.SelectedItems[0].Remove();
				
					// The rows and icons are rebuilt from the remaining paths so each ImageIndex
					// matches its position in imageList3.
					txtAttachment.Items.Clear();
					txtAttachment.SmallImageList = this.imageList3;
					imageList3.Images.Clear();

					// With no attachments left, the editor grows back over the attachment strip
					// and the strip is hidden.
					if (lstAttachment.Items.Count==0)
					{
						this.HTMLEditor.Top = this.txtSubject.Top + txtSubject.Height + 15;
						this.HTMLEditor.Height = this.panelMessage.Height - statusStrip2.Height - HTMLEditor.Top - 10;
						textEditorControl1.Top = HTMLEditor.Top;
						textEditorControl1.Height = HTMLEditor.Height;
						lblAttach.Visible = false;
						txtAttachment.Visible = false;
					}
					else
					{
						
						
				
						for (int i = 0; i < lstAttachment.Items.Count; i++)
						{
							string s = lstAttachment.Items[i].ToString();

							// Example: "C:\docs\a.pdf" gives "a.pdf".
							string strShortName = Path.GetFileName(s);

							ListViewItem lstItem = new ListViewItem();
							lstItem.Text = strShortName;
							txtAttachment.Items.Add(lstItem);
							Icon iconForFile = Icon.ExtractAssociatedIcon(s);

							imageList3.Images.Add(iconForFile);
							lstItem.ImageIndex = imageList3.Images.Count -1;


						}
					}

					
				}
				
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Delete Attachment", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("deleteToolStripMenuItem2_Click: " + ex.StackTrace);
			}
			
		}

		private void actualDateToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// A merge keyword is inserted at the caret as text, and the caret is then moved after
			// it.
			string s="%_CURRENTDATELONG_%";
			IHTMLTxtRange MyTextRange =htmldoc.selection.createRange() as IHTMLTxtRange;
			if (MyTextRange == null) return;
			MyTextRange.pasteHTML(s);
			MyTextRange.collapse(false);
			MyTextRange.select();
		}

		private void fileToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			AddAttachment();
		}

		private void hyperlinkToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			HTMLEditor.Document.ExecCommand("CreateLink", true,null);
			UpdateWizard(0,true);
		}


	
	
	}
	
}
