using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using mshtml;
using System.Net.Mail;
using System.Security.Cryptography;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Drawing;
using System.Drawing.Printing;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        #region EditorRTBEvents
        /// <summary>
        /// This is the redo event from the menu, the function links
        /// to the html editor (ActiveX)
        /// </summary>
        private void reToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // UpdateWizard runs after the redo, so it sees the document as the redo left it.
            HTMLEditor.Document.ExecCommand("Redo", false, null);
            UpdateWizard(0, true);
        }
        #endregion
        private void lblAttach_MouseHover(object sender, EventArgs e)
        {
            lblAttach.BackColor = Color.BlueViolet;
        }

        private void lblAttach_MouseLeave(object sender, EventArgs e)
        {
            lblAttach.BackColor = Color.FromKnownColor(KnownColor.Control);
        }


        private void lblAttach_Click(object sender, EventArgs e)
        {
            AddAttachment();
        }

        private void userManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string exePath = Path.GetDirectoryName(Application.ExecutablePath);
            // The help path is built from the executable folder, not the working directory, so it
            // still resolves when the program is started from elsewhere.
            Help.ShowHelp(this, exePath + "\\\\Help\\\\ThunderMailer.chm");
        }

        /// <summary>
        /// Acts only when both the thundermailer folder under the all-users application data folder
        /// and com.db exist. It reads the whole file, deletes it and creates it again empty, so
        /// afterwards com.db exists with zero length. Errors are logged with their stack trace and
        /// shown to the user.
        /// </summary>
        private void CheckUpdate()
        {
            try
            {
                string commonFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                if (System.IO.Directory.Exists(commonFolder + "\\\\thundermailer\\\\"))
                {
                    if (System.IO.File.Exists(commonFolder + "\\\\thundermailer\\\\com.db"))
                    {
                        using (StreamReader sr = new StreamReader(commonFolder + "\\\\thundermailer\\\\com.db"))
                        {
                            sr.ReadToEnd();
                            // The reader is closed here, before the Delete, because an open handle
                            // would keep the file from being deleted. The using block would only
                            // close it after the block ends.
                            sr.Close();
                            System.IO.File.Delete(commonFolder + "\\\\thundermailer\\\\com.db");
                            if (!System.IO.File.Exists(commonFolder + "\\\\thundermailer\\\\com.db"))
                            {
                                System.IO.FileStream F = System.IO.File.Create(commonFolder + "\\\\thundermailer\\\\com.db");
                                F.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("CheckUpdate: " + ex.StackTrace);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {

        }

        #region panelMessage Methods

        /// <summary>
        /// Does nothing while SendingFlag is set. A non-empty recipient list is replaced only after
        /// the user confirms, and an empty list is replaced without asking.
        /// </summary>
        private void btnMessage_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean overwriteRecipients = false;
                if (!SendingFlag)
                {
                    if (lstview_recipients.Items.Count > 0)
                    {
                        if (MessageBox.Show("Emails imported from Thunder Email Hunter, do you want to overwrite the current recipient list?", "Imported Emails from Thunder Email Hunter", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            overwriteRecipients = true;
                        }
                    }
                    else
                    {
                        overwriteRecipients = true;
                    }
                    if (overwriteRecipients)
                    {
                        ServerSend("Done");
                        panelRecipient.Visible = true;
                        panelMessage.Visible = false;
                        panelFiltering.Visible = false;
                        panelSendMail.Visible = false;
                        panelSearch.Visible = false;
                        // Unlike the append path, the first argument here is true.
                        Readrecipient(true, Transfer_NewFileName, false, 0, 0);
                        btnMessage.Visible = false;
                        // StartListen runs last, after ServerSend, the panel switch and the read
                        // of Transfer_NewFileName.
                        StartListen();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("btnMessage_Click: " + ex.StackTrace);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            panelMessage.Visible = false;
            panelFiltering.Visible = false;
            panelSendMail.Visible = false;
            panelRecipient.Visible = true;
            panelSearch.Visible = false;
        }
        #endregion

        #region panelRecipient Methods
        /// <summary>
        /// Handles each selected file in turn. If a list of the same lowercased name already
        /// exists, Yes overwrites it and No asks for a new name. CSV files are converted to
        /// comma-separated form, and other files (XLS) are copied unchanged. An IOException is
        /// caught per file, so the remaining files are still imported.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            openFileDialog1.Multiselect = true;
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "CSV (*.CSV)|*.CSV;*.csv|Excel Files (*.XLS)|*.XLS;*.xls";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {

                string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                {
                    try
                    {
                        string SourceF;
                        // Keeps the file name, e.g. "C:\Lists\Clients.CSV" gives "Clients.CSV",
                        // which is lowercased next to "clients.csv".
                        SourceF = Path.GetFileName(openFileDialog1.FileNames[i]);
                        SourceF = SourceF.ToLower();
                        // The extension is taken as the last three characters ("clients.csv" gives
                        // "csv"). A renamed copy gets the same extension.
                        string extension = SourceF.Substring(SourceF.Length - 3, 3);

                        if (System.IO.File.Exists(exePath + "\\\\MailingList\\\\" + SourceF))
                        {
                            if (MessageBox.Show(SourceF + " is already in the system. Do you want to overwrite it?", "Import Mailing List to Repository", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                if (SourceF.Substring(SourceF.Length - 3, 3).ToUpper() == "CSV")
                                {
                                    ImportCVSFormat F1 = new ImportCVSFormat();
                                    F1.FileName = openFileDialog1.FileNames[i];
                                    if (F1.ShowDialog() == DialogResult.OK)
                                    {
                                        // CSV import order: copy the source into the repository,
                                        // convert that copy into temp.csv, delete the copy, copy
                                        // temp.csv back under the list name, and delete temp.csv.
                                        // The repository file ends up holding the comma-separated
                                        // form. temp.csv is a fixed scratch name in the same
                                        // MailingList folder.
                                        System.IO.File.Copy((openFileDialog1.FileNames[i]), exePath + "\\\\MailingList\\\\" + SourceF, true);
                                        ImportCSVFormat(exePath + "\\\\MailingList\\\\" + SourceF, exePath + "\\\\MailingList\\\\temp.csv", F1.splitstr, F1.firstRowTitle);
                                        System.IO.File.Delete(exePath + "\\\\MailingList\\\\" + SourceF);
                                        // File.Copy without overwrite only works because the
                                        // destination was deleted on the line before.
                                        System.IO.File.Copy(exePath + "\\\\MailingList\\\\temp.csv", exePath + "\\\\MailingList\\\\" + SourceF);
                                        System.IO.File.Delete(exePath + "\\\\MailingList\\\\temp.csv");
                                        MessageBox.Show("Successfully imported mailing list: '" + SourceF + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        OpenRecipient();
                                    }
                                }
                                else
                                {
                                    System.IO.File.Copy((openFileDialog1.FileNames[i]), exePath + "\\\\MailingList\\\\" + SourceF, true);
                                    MessageBox.Show("Successfully imported mailing list: '" + SourceF + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    OpenRecipient();
                                }
                            }
                            else
                            {
                                // Rename loop. countfail only picks the prompt text: the first
                                // prompt is generic and later ones name the clashing file.
                                // difnamefail is set true only when the chosen name already
                                // exists, which repeats the loop. Cancel sets it false and skips
                                // this file.
                                string newFileName = "";
                                int countfail = 0;
                                bool difnamefail = false;
                                do
                                {
                                    EnterName OpenEnterFileName = new EnterName();
                                    OpenEnterFileName.Text = "Import Mailing List to Repositry";
                                    if (countfail == 0)
                                        OpenEnterFileName.InforString = "Please enter a name for your mailing list";
                                    else OpenEnterFileName.InforString = "\"" + newFileName + "\" is already in the system. Please enter a different name";
                                    countfail++;
                                    OpenEnterFileName.sourceFolder = exePath + "\\\\MailingList\\\\";
                                    if (OpenEnterFileName.ShowDialog() == DialogResult.OK)
                                    {
                                        // An empty name shows a message and leaves difnamefail
                                        // unchanged, so on the first pass the loop ends and this
                                        // file is not imported.
                                        if (OpenEnterFileName.filename != "")
                                        {
                                            // Everything from the first dot of the typed name is
                                            // dropped and the source extension is appended, e.g.
                                            // "march.list" with extension "csv" becomes "march.csv".
                                            if (OpenEnterFileName.filename.IndexOf(".") > -1)
                                                newFileName = OpenEnterFileName.filename.Substring(0, OpenEnterFileName.filename.IndexOf(".")) + "." + extension;
                                            else newFileName = OpenEnterFileName.filename + "." + extension;
                                            newFileName = newFileName.ToLower();
                                            if (!System.IO.File.Exists(OpenEnterFileName.sourceFolder + newFileName))
                                            {
                                                difnamefail = false;
                                                if (newFileName.Substring(newFileName.Length - 3, 3).ToUpper() == "CSV")
                                                {
                                                    ImportCVSFormat F1 = new ImportCVSFormat();
                                                    F1.FileName = openFileDialog1.FileNames[i];
                                                    if (F1.ShowDialog() == DialogResult.OK)
                                                    {
                                                        System.IO.File.Copy((openFileDialog1.FileNames[i]), exePath + "\\\\MailingList\\\\" + newFileName, true);
                                                        ImportCSVFormat(exePath + "\\\\MailingList\\\\" + newFileName, exePath + "\\\\MailingList\\\\temp.csv", F1.splitstr, F1.firstRowTitle);
                                                        System.IO.File.Delete(exePath + "\\\\MailingList\\\\" + newFileName);
                                                        System.IO.File.Copy(exePath + "\\\\MailingList\\\\temp.csv", exePath + "\\\\MailingList\\\\" + newFileName);
                                                        System.IO.File.Delete(exePath + "\\\\MailingList\\\\temp.csv");
                                                        MessageBox.Show("Successfully imported mailing list: '" + newFileName + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                        OpenRecipient();

                                                    }
                                                }
                                                else
                                                {
                                                    System.IO.File.Copy((openFileDialog1.FileNames[i]), exePath + "\\\\MailingList\\\\" + newFileName, true);
                                                    MessageBox.Show("Successfully imported mailing list: '" + newFileName + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    OpenRecipient();
                                                }
                                            }
                                            else
                                            {
                                                difnamefail = true;
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show("Please enter a valid file name", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        }
                                    }
                                    else
                                    {
                                        newFileName = "";
                                        difnamefail = false;
                                    }
                                } while (difnamefail);
                            }
                        }
                        else
                        {
                            if (SourceF.Substring(SourceF.Length - 3, 3).ToUpper() == "CSV")
                            {
                                ImportCVSFormat F1 = new ImportCVSFormat();
                                F1.FileName = openFileDialog1.FileNames[i];
                                if (F1.ShowDialog() == DialogResult.OK)
                                {
                                    System.IO.File.Copy((openFileDialog1.FileNames[i]), exePath + "\\\\MailingList\\\\" + SourceF, true);
                                    ImportCSVFormat(exePath + "\\\\MailingList\\\\" + SourceF, exePath + "\\\\MailingList\\\\temp.csv", F1.splitstr, F1.firstRowTitle);
                                    System.IO.File.Delete(exePath + "\\\\MailingList\\\\" + SourceF);
                                    System.IO.File.Copy(exePath + "\\\\MailingList\\\\temp.csv", exePath + "\\\\MailingList\\\\" + SourceF);
                                    System.IO.File.Delete(exePath + "\\\\MailingList\\\\temp.csv");
                                    MessageBox.Show("Successfully imported mailing list: '" + SourceF + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    OpenRecipient();
                                }
                            }
                            else
                            {
                                System.IO.File.Copy((openFileDialog1.FileNames[i]), exePath + "\\\\MailingList\\\\" + SourceF, true);
                                MessageBox.Show("Successfully imported mailing list: '" + SourceF + "'", "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                OpenRecipient();
                            }
                        }
                    }
                    catch (IOException IO)
                    {
                        MessageBox.Show(IO.Message, "Import Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        SystemErrorLogWrite("btnDeleteFromRep_Click: " + IO.StackTrace);
                    }
                }
            }
        }

        private void ImportCSVFormat(string inFileName, string outFileName, string[] splitstr, bool FirstRowTitle)
        {
            System.IO.StreamReader rd = null;
            System.IO.StreamWriter wt = null;
            try
            {

                rd = new System.IO.StreamReader(inFileName);
                // Opening the writer creates or truncates outFileName before any input is read.
                wt = new System.IO.StreamWriter(outFileName);
                int noRow;
                string[] lines = System.IO.File.ReadAllLines(inFileName);
                noRow = lines.Length;
                if (noRow > 0)
                {
                    for (int v = 0; v < noRow; v++)
                    {
                        string[] items2;
                        // StringSplitOptions.None keeps empty fields, so "a;;b" becomes "a,,b" and
                        // column positions are kept. With no separators each line is copied
                        // unchanged.
                        if (splitstr.Length >= 1) items2 = lines[v].Split(splitstr, StringSplitOptions.None); else
                        {
                            items2 = new string[1];
                            items2[0] = lines[v];
                        }

                        if (items2.Length > 0)
                        {
                            string tempstr = "";
                            // The loop puts a comma after all fields but the last and then appends
                            // the last field, so three fields give two commas, the same result as
                            // string.Join(",", items2).
                            for (int n = 0; n < items2.Length - 1; n++)
                                tempstr = tempstr + items2[n] + ",";
                            tempstr = tempstr + items2[items2.Length - 1];
                            wt.WriteLine(tempstr);
                        }

                    }
                }
                rd.Close();
                rd.Dispose();
                wt.Close();
                wt.Dispose();

            }
            catch (System.IO.IOException IO)
            {
                SystemErrorLogWrite("ImportCSVFormat: " + IO.StackTrace);
                if (rd != null)
                {
                    rd.Close();
                    rd.Dispose();
                }
                if (wt != null)
                {
                    wt.Close();
                    wt.Dispose();
                }
                // The caller's catch reports it, and the list is not replaced by a partial copy.
                throw;
            }
        }

        #region btnDeleteFromRep Click Method
        /// <summary>
        /// The display name drops the last four characters, e.g. "clients.csv" shows as "clients".
        /// The file is deleted only if it exists, but DeleteRecipientRemark runs either way. Errors
        /// are only logged.
        /// </summary>
        private void btnDeleteFromRep_Click(object sender, EventArgs e)
        {
            try
            {
                SaveMessageDialog fileSaveDialog = new SaveMessageDialog();
                fileSaveDialog.DialogType = 8;
                if (fileSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                    string filePath = exePath + "\\\\MailingList\\\\" + fileSaveDialog.FileName;
                    string fileName = fileSaveDialog.FileName.Substring(fileSaveDialog.FileName.LastIndexOf("\\") + 1, fileSaveDialog.FileName.Length - fileSaveDialog.FileName.LastIndexOf("\\") - 1);
                    if (MessageBox.Show("Are you sure you want to delete the mailing list: '" + fileName.Substring(0, fileName.Length - 4) + "'?", "Delete Mailing List From Repository", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        if (System.IO.File.Exists(filePath))
                        {
                            System.IO.File.Delete(filePath);
                        }
                        DeleteRecipientRemark(fileName);
                        MessageBox.Show("Successfully deleted mailing list: '" + fileName.Substring(0, fileName.Length - 4) + "'", "Delete Mailing List From Repository", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

            }
            catch (Exception dr)
            {
                SystemErrorLogWrite("btnDeleteFromRep_Click: " + dr.StackTrace);
            }
        }
        #endregion

        #region btnAppend_Click
        /// <summary>
        /// With an empty recipient view the user is warned and OpenRecipient runs. If that returns
        /// false, the append is dropped.
        /// </summary>
        private void btnAppend_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lstview_recipients.Items.Count == 0)
                {
                    MessageBox.Show("Please open a mailing list before you choose another mailing list to append", "Append Mailing List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (OpenRecipient() == false) return;
                }
                SaveMessageDialog fileSaveDialog = new SaveMessageDialog();
                fileSaveDialog.DialogType = 5;
                if (fileSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                    string filePath = exePath + "\\\\MailingList\\\\" + fileSaveDialog.FileName;
                    // Files ending in "CSV" (any case) go to Readrecipient and all others to
                    // ProcessWorkbook. Both get false as the first argument and the row-title
                    // option from the dialog.
                    string extname = fileSaveDialog.FileName.Substring(fileSaveDialog.FileName.Length - 3, 3);
                    if (extname.ToUpper() == "CSV") Readrecipient(false, filePath, false, 0, fileSaveDialog.RowTitleOpt);
                    else ProcessWorkbook(false, filePath, false, 0, fileSaveDialog.RowTitleOpt);
                }
            }
            catch (Exception dr)
            {
                SystemErrorLogWrite("btnAppend_Click: " + dr.StackTrace);
            }
        }
        #endregion

        #region btnDeleteFromMailingList_Click
        private void btnDeleteFromMailingList_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveMessageDialog fileSaveDialog = new SaveMessageDialog();
                fileSaveDialog.DialogType = 7;
                if (fileSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                    string filePath = exePath + "\\\\MailingList\\\\" + fileSaveDialog.FileName;
                    RemoveFromEmailList(filePath);
                    // Recipient buttons are disabled once the removal leaves the view empty.
                    if (lstview_recipients.Items.Count == 0) DisableButtons_Recipient(false);
                }
            }
            catch (Exception dr)
            {
                SystemErrorLogWrite("btnDeleteFromMailingList_Click: " + dr.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// The dialog works on a copy of RecipientComment, so Cancel leaves the form's array
        /// untouched. On OK the array is replaced by a new N-by-3 array and UpdateRecipientComments
        /// runs. GetUpperBound(0) + 1 is the row count, e.g. 5 rows are indices 0 to 4.
        /// </summary>
        private void btnAddNotes_Click(object sender, System.EventArgs e)
        {
            try
            {
                RecipientComments F = new RecipientComments();
                // The copy sizes its second dimension from the source but fills only columns 0 to
                // 2, so the source needs at least three columns.
                F.RecipientComment = new string[RecipientComment.GetUpperBound(0) + 1, RecipientComment.GetUpperBound(1) + 1];
                int i = 0;
                while (i <= RecipientComment.GetUpperBound(0))
                {
                    F.RecipientComment[i, 0] = RecipientComment[i, 0];
                    F.RecipientComment[i, 1] = RecipientComment[i, 1];
                    F.RecipientComment[i, 2] = RecipientComment[i, 2];
                    i++;
                }
                if (F.ShowDialog() == DialogResult.OK)
                {
                    RecipientComment = new string[F.RecipientComment.GetUpperBound(0) + 1, 3];
                    int i2 = 0;
                    while (i2 <= F.RecipientComment.GetUpperBound(0))
                    {
                        RecipientComment[i2, 0] = F.RecipientComment[i2, 0];
                        RecipientComment[i2, 1] = F.RecipientComment[i2, 1];
                        RecipientComment[i2, 2] = F.RecipientComment[i2, 2];
                        i2++;
                    }
                    UpdateRecipientComments();
                }

            }
            catch (Exception dr)
            {
                SystemErrorLogWrite("btnAddNotes_Click: " + dr.StackTrace);
            }
        }

        /// <summary>
        /// The colour is swapped only between Silver and White, so a button shown in any other
        /// colour keeps it. The other hover and leave handlers follow the same rule.
        /// </summary>
        private void btnImport_MouseHover(object sender, EventArgs e)
        {
            if (btnImport.ForeColor == Color.Silver)
            {
                btnImport.ForeColor = Color.White;
            }
        }

        private void btnImport_MouseLeave(object sender, EventArgs e)
        {
            if (btnImport.ForeColor == Color.White)
            {
                btnImport.ForeColor = Color.Silver;
            }
        }

        private void btnDeleteFromRep_MouseHover(object sender, EventArgs e)
        {
            if (btnDeleteFromRep.ForeColor == Color.Silver)
            {
                btnDeleteFromRep.ForeColor = Color.White;
            }
        }

        private void btnDeleteFromRep_MouseLeave(object sender, EventArgs e)
        {
            if (btnDeleteFromRep.ForeColor == Color.White)
            {
                btnDeleteFromRep.ForeColor = Color.Silver;
            }
        }

        private void btnAppend_MouseLeave(object sender, EventArgs e)
        {
            if (btnAppend.ForeColor == Color.White)
            {
                btnAppend.ForeColor = Color.Silver;
            }
        }

        private void btnAppend_MouseHover(object sender, EventArgs e)
        {
            if (btnAppend.ForeColor == Color.Silver)
            {
                btnAppend.ForeColor = Color.White;
            }
        }

        private void btnAddNotes_MouseLeave(object sender, EventArgs e)
        {
            if (btnAddNotes.ForeColor == Color.White)
            {
                btnAddNotes.ForeColor = Color.Silver;
            }
        }

        private void btnAddNotes_MouseHover(object sender, EventArgs e)
        {
            if (btnAddNotes.ForeColor == Color.Silver)
            {
                btnAddNotes.ForeColor = Color.White;
            }
        }
        #endregion

        #region panelSendMail Methods
        /// <summary>
        /// Delegates to the menu handler, so the button and the menu share one send path.
        /// </summary>
        private void btnSendMail_Click(object sender, EventArgs e)
        {
            sendMailToolStripMenuItem_Click(sender, e);
        }

        private void btnSendMail_MouseHover(object sender, EventArgs e)
        {
            if (btnSendMail.ForeColor == Color.Silver)
            {
                btnSendMail.ForeColor = Color.White;
            }
        }

        private void btnSendMail_MouseLeave(object sender, EventArgs e)
        {
            if (btnSendMail.ForeColor == Color.White)
            {
                btnSendMail.ForeColor = Color.Silver;
            }
        }

        #endregion

        /// <summary>
        /// With DeliveryOption 1 an SMTP server must be selected. If CheckMailServer returns no
        /// entries, the connection settings open and no dialog is shown. Only the first returned
        /// entry is used. Other delivery options leave the SMTP fields of the dialog unset.
        /// </summary>
        private void btnSendTestMessage_Click(object sender, EventArgs e)
        {
            try
            {
                string tempattachments = "";
                int[] mails = new int[0];
                if (DeliveryOption == 1)
                {
                    mails = CheckMailServer();
                    int mailno = mails.Length;
                    if (mailno == 0)
                    {
                        MessageBox.Show("There is no SMTP server selected. Please click on the Connections icon on the toolbar and select one SMTP Server", "Send Test Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ConnectionSettings();
                        return;
                    }
                }
                frmTestMessage frm = new frmTestMessage();
                frm.subject = txtSubject.Text;
                frm.SenderEmail = SenderEmail;
                frm.SenderName = SenderName;
                frm.SenderCompany = SenderCompany;
                if (DeliveryOption == 1)
                {
                    frm.smtpserver = listsmtpserver[mails[0]].SmtpServer;
                    frm.smtpusername = listsmtpserver[mails[0]].SmtpUserName;
                    frm.smtppassword = listsmtpserver[mails[0]].SmtpPassword;
                    frm.smtpport = listsmtpserver[mails[0]].SmtpPort;
                }
                frm.UserAuth = checkBoxUseAuth.Checked;

                // Editor index 0 means HTML: the body's OuterHtml is sent. Any other index sends
                // OuterText.
                frm.HTMLFlag = cmbHTML.SelectedIndex == 0;
                frm.wordlistgroup = wordlistgroup;
                frm.wordlist2d = wordlist2d;
                frm.maxitemno = maxitemno;
                frm.totalgroup = totalgroup;
                frm.deliveryOption = DeliveryOption;
                frm.DeliveryTimeout = DeliveryTimeout;
                string outMessage;
                if (cmbHTML.SelectedIndex == 0)
                    outMessage = HTMLEditor.Document.Body.OuterHtml;
                else outMessage = HTMLEditor.Document.Body.OuterText;
                // The body goes through ConvertMergeRandomData before the dialog receives it.
                outMessage = ConvertMergeRandomData(outMessage);
                frm.outmessage = outMessage;
                for (int i = 0; i < lstAttachment.Items.Count; i++)
                    tempattachments = tempattachments + lstAttachment.Items[i] + ";";
                frm.attachment = tempattachments;
                frm.ShowDialog();
            }
            catch (Exception E)
            {
                SystemErrorLogWrite("btnSendTestMessage_Click: " + E.StackTrace);
            }
        }

        /// <summary>
        /// Sends only to checked recipients. An empty recipient list shows the recipient panel
        /// sized to the message panel's bounds. A list with nothing checked only shows a message.
        /// </summary>
        private void btnSendSelected_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstview_recipients.Items.Count == 0)
                {
                    MessageBox.Show("There is no emails in Recipients Editor. Please import a mailing list, or add some email addresses.", "Send Mail Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    panelRecipient.Top = panelMessage.Top;
                    panelRecipient.Left = panelMessage.Left;
                    panelRecipient.Width = panelMessage.Width;
                    panelRecipient.Height = panelMessage.Height;
                    lstview_recipients.Width = panelRecipient.Width - lstview_recipients.Left - 10;
                    lstview_recipients.Height = panelRecipient.Height - toolStripRecipient.Height - lblRecipients.Height - 55;
                    toolStripRecipient_Filename.Width = statusStrip3.Width - 200;
                    toolStripRecipient_EmailNo.Width = 200;
                    panelMessage.Visible = false;
                    panelFiltering.Visible = false;
                    panelSendMail.Visible = false;
                    panelRecipient.Visible = true;
                }
                else
                {
                    if (lstview_recipients.CheckedItems.Count == 0)
                        MessageBox.Show("Please select at least one email address.", "Send Mail Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                    {
                        // outInt encodes subject state and body state. A blank subject gives 1 for
                        // an empty body, 2 for the placeholder body and 0 for an edited body. The
                        // subject "message subject" (trimmed, any case) gives 3, 4 and 5 in the
                        // same order. Any other subject gives 6 or 7, or stays -1 for an edited
                        // body; -1 matches no case and goes straight to sending.
                        int outInt;
                        outInt = -1;
                        string outMessage;
                        // Blank and placeholder checks use OuterText even when HTML is sent, so
                        // only the visible text decides.
                        outMessage = HTMLEditor.Document.Body.OuterText;
                        if (txtSubject.Text.Trim() == "")
                        {
                            if (string.IsNullOrEmpty(outMessage))
                            {
                                outInt = 1;
                            }
                            else if (HTMLEditor.Document.Body.OuterText == "Please enter your message here! ")
                                outInt = 2;
                            else outInt = 0;
                        }
                        else if (txtSubject.Text.Trim().ToLower() == "message subject")
                        {
                            if (string.IsNullOrEmpty(outMessage))
                                outInt = 3;
                            else if (HTMLEditor.Document.Body.OuterText == "Please enter your message here! ")
                                outInt = 4;
                            else outInt = 5;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(outMessage))
                                outInt = 6;
                            else if (HTMLEditor.Document.Body.OuterText == "Please enter your message here! ")
                                outInt = 7;
                        }
                        // Cases 0 and 1 always stop the send. Cases 2 to 7 ask, and return to the
                        // message panel only on No.
                        switch (outInt)
                        {
                            case 0:
                                MessageBox.Show("The message subject is blank, please enter a subject", "Sending Email Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                panelMessage.Visible = true;
                                panelFiltering.Visible = false;
                                panelSendMail.Visible = false;
                                panelRecipient.Visible = false;
                                txtSubject.Focus();
                                return;
                            case 1:
                                MessageBox.Show("The message subject and message are blank, please enter a subject", "Sending Email Monitor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                panelMessage.Visible = true;
                                panelFiltering.Visible = false;
                                panelSendMail.Visible = false;
                                panelRecipient.Visible = false;
                                txtSubject.Focus();
                                return;
                            case 2:
                                if (MessageBox.Show("The message subject is blank and you have not edited the message, are you sure you want to continue?", "Sending Email Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    panelMessage.Visible = true;
                                    panelFiltering.Visible = false;
                                    panelSendMail.Visible = false;
                                    panelRecipient.Visible = false;
                                    txtSubject.Focus();
                                    return;
                                }
                                break;
                            case 3:
                                if (MessageBox.Show("The message is blank and you have not edited the message subject, are you sure you want to continue?", "Sending Email Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    panelMessage.Visible = true;
                                    panelFiltering.Visible = false;
                                    panelSendMail.Visible = false;
                                    panelRecipient.Visible = false;
                                    txtSubject.Focus();
                                    return;
                                }
                                break;
                            case 4:
                                if (MessageBox.Show("You have not edited the message subject and message, are you sure you want to continue?", "Sending Email Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    panelMessage.Visible = true;
                                    panelFiltering.Visible = false;
                                    panelSendMail.Visible = false;
                                    panelRecipient.Visible = false;
                                    txtSubject.Focus();
                                    return;
                                }
                                break;
                            case 5:
                                if (MessageBox.Show("You have not edited the message subject, are you sure you want to continue?", "Sending Email Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    panelMessage.Visible = true;
                                    panelFiltering.Visible = false;
                                    panelSendMail.Visible = false;
                                    panelRecipient.Visible = false;
                                    txtSubject.Focus();
                                    return;
                                }
                                break;
                            case 6:
                                if (MessageBox.Show("The message is blank, are you sure you want to continue?", "Sending Email Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    panelMessage.Visible = true;
                                    panelFiltering.Visible = false;
                                    panelSendMail.Visible = false;
                                    panelRecipient.Visible = false;
                                    HTMLEditor.Focus();
                                    return;
                                }
                                break;
                            case 7:
                                if (MessageBox.Show("You have not edited the message, are you sure you want to continue?", "Sending Email Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    panelMessage.Visible = true;
                                    panelFiltering.Visible = false;
                                    panelSendMail.Visible = false;
                                    panelRecipient.Visible = false;
                                    HTMLEditor.Focus();
                                    return;
                                }
                                break;
                        }
                        DisplaySelectedEmailMonitor();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("btnSendSelected_Click: " + ex.StackTrace);
            }
        }

        private void btnSendTestMessage_MouseLeave(object sender, EventArgs e)
        {
            if (btnSendTestMessage.ForeColor == Color.White)
            {
                btnSendTestMessage.ForeColor = Color.Silver;
            }
        }

        private void btnSendTestMessage_MouseHover(object sender, EventArgs e)
        {
            if (btnSendTestMessage.ForeColor == Color.Silver)
            {
                btnSendTestMessage.ForeColor = Color.White;
            }
        }

        private void btnSendSelected_MouseHover(object sender, EventArgs e)
        {
            if (btnSendSelected.ForeColor == Color.Silver)
            {
                btnSendSelected.ForeColor = Color.White;
            }
        }

        private void btnSendSelected_MouseLeave(object sender, EventArgs e)
        {
            if (btnSendSelected.ForeColor == Color.White)
            {
                btnSendSelected.ForeColor = Color.Silver;
            }
        }

        private void lstview_recipients_SelectedIndexChanged(object sender, EventArgs e) { }

        private void HTMLEditor_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) { }

        private void HTMLEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The wizard is updated only while the message panel is visible.
            if (panelMessage.Visible) UpdateWizard(0, true);
        }

        /// <summary>
        /// If the current file still exists, it is saved in place without asking. If the path is
        /// set but the file is gone, the dialog opens prefilled with the subject. With no current
        /// file the dialog opens empty. Names of only whitespace are ignored.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (CurrentOpenProject != "")
                {
                    if (System.IO.File.Exists(CurrentOpenProject))
                        SaveMessage(CurrentOpenProject);
                    else
                    {
                        SaveMessageDialog fileSaveDialog = new SaveMessageDialog();
                        fileSaveDialog.FileName = txtSubject.Text;
                        fileSaveDialog.DialogType = 1;
                        if (fileSaveDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (fileSaveDialog.FileName.Trim() != "")
                            {
                                string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                                // Messages are stored as Messages\<name>.tmm under the executable
                                // folder. CurrentOpenProject changes only after SaveMessage
                                // returns, so a save that throws keeps the previous path.
                                string filePath = exePath + "\\\\Messages\\\\" + fileSaveDialog.FileName + ".tmm";
                                SaveMessage(filePath);
                                CurrentOpenProject = filePath;
                            }
                        }
                    }
                }
                else
                {
                    SaveMessageDialog fileSaveDialog = new SaveMessageDialog();
                    fileSaveDialog.DialogType = 1;
                    if (fileSaveDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (fileSaveDialog.FileName.Trim() != "")
                        {
                            string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                            string filePath = exePath + "\\\\Messages\\\\" + fileSaveDialog.FileName + ".tmm";
                            SaveMessage(filePath);
                            CurrentOpenProject = filePath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SystemErrorLogWrite("saveToolStripMenuItem_Click: " + ex.StackTrace);
            }
        }



    }
}
