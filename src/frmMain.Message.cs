using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Writes the message to a .tmm file, one value a line: subject, cmbHTML index, the
        /// number of attachments, each attachment path, then the body HTML to the end of the file.
        /// Errors reach the caller, which keeps its previous project path.
        /// </summary>
        private void SaveMessage(string path)
        {
            StreamWriter outputFile = new StreamWriter(path);
            outputFile.WriteLine(txtSubject.Text);
            outputFile.WriteLine(cmbHTML.SelectedIndex);
            outputFile.WriteLine(lstAttachment.Items.Count);
            for (int i = 0; i < lstAttachment.Items.Count; i++)
                outputFile.WriteLine(lstAttachment.Items[i].ToString());
            outputFile.Write(HTMLEditor.Document.Body.OuterHtml);
            outputFile.Close();
            lblMessageEditor.Text = "    Message Editor - " + Path.GetFileNameWithoutExtension(path.Substring(path.LastIndexOf("\\") + 1));
        }

        /// <summary>
        /// Loads a .tmm file written by SaveMessage into the subject, the format box, the
        /// attachment lists and the editor, which is then put back in design mode.
        /// </summary>
        private void OpenMessage(string path)
        {
            try
            {
                StreamReader inputFile = new StreamReader(path);
                string subject = inputFile.ReadLine();
                int format = Convert.ToInt32(inputFile.ReadLine());
                string[] files = new string[Convert.ToInt32(inputFile.ReadLine())];
                for (int i = 0; i < files.Length; i++)
                    files[i] = inputFile.ReadLine();
                string body = inputFile.ReadToEnd();
                inputFile.Close();

                txtSubject.Text = subject;
                cmbHTML.SelectedIndex = format;
                lblMessageEditor.Text = "    Message Editor - " + Path.GetFileNameWithoutExtension(path.Substring(path.LastIndexOf("\\") + 1));

                imageList3.Images.Clear();
                txtAttachment.Items.Clear();
                lstAttachment.Items.Clear();
                foreach (string file in files)
                    AttachFile(file);
                ShowAttachments();

                HTMLEditor.DocumentText = "<html>" + body + "</html>";
                try
                {
                    Application.DoEvents();
                    // Setting DocumentText replaces the DOM, so htmldoc is fetched again and put
                    // back in design mode to stay editable.
                    htmldoc = HTMLEditor.Document.DomDocument as mshtml.IHTMLDocument2;
                    htmldoc.designMode = "On";
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    SystemErrorLogWrite("OpenMessage: " + ex.StackTrace.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open Email Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("OpenMessage: " + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Lets the user pick files and adds each one to the attachments.
        /// </summary>
        private void AddAttachment()
        {
            try
            {
                // A dialog of its own, so that the shared openFileDialog1 keeps its title and mode.
                OpenFileDialog attachDialog = new OpenFileDialog();
                attachDialog.Title = "Add Attachment";
                attachDialog.Filter = "All Files (*.*)|*.*";
                attachDialog.Multiselect = true;
                if (attachDialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (string file in attachDialog.FileNames)
                        AttachFile(file);
                    ShowAttachments();
                    UpdateWizard(0, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Add Attachment", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("AddAttachment: " + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Adds the path to lstAttachment and, at the same index, its name and icon to
        /// txtAttachment.
        /// </summary>
        private void AttachFile(string path)
        {
            lstAttachment.Items.Add(path);
            imageList3.Images.Add(Icon.ExtractAssociatedIcon(path));
            ListViewItem lstItem = new ListViewItem(Path.GetFileName(path));
            lstItem.ImageIndex = imageList3.Images.Count - 1;
            txtAttachment.Items.Add(lstItem);
        }

        /// <summary>
        /// Shows the attachment strip when there are attachments and puts the editor below it,
        /// or below the subject when there are none.
        /// </summary>
        private void ShowAttachments()
        {
            txtAttachment.SmallImageList = imageList3;
            lblAttach.Visible = (lstAttachment.Items.Count > 0);
            txtAttachment.Visible = lblAttach.Visible;
            if (lblAttach.Visible)
                HTMLEditor.Top = txtAttachment.Top + txtAttachment.Height + 15;
            else
                HTMLEditor.Top = txtSubject.Top + txtSubject.Height + 15;
            HTMLEditor.Height = panelMessage.Height - statusStrip2.Height - HTMLEditor.Top - 10;
            textEditorControl1.Top = HTMLEditor.Top;
            textEditorControl1.Height = HTMLEditor.Height;
        }

        /// <summary>
        /// Replaces the merge tokens with the values of recipient row (0-based) of list, by
        /// default the list the send monitor was filled from: "%_COL_title_%" with that column's
        /// cell, "%_EMAILADD_%" with the row's address, the sender tokens with the sender fields
        /// and the date and time tokens with now. "%_RANDOM_…_%" is left to
        /// ConvertMergeRandomData, and a row out of range leaves the text as it is.
        /// </summary>
        private string ConvertMergeData(string content, int row, ListView list = null)
        {
            string textStr = content;
            try
            {
                list = list ?? monitorList;
                if (row < 0 || row >= list.Items.Count)
                    return textStr;

                ListViewItem item = list.Items[row];
                string[] columns = GetColumnFromList(list.Columns.Count, list);
                for (int j = 0; j < columns.Length; j++)
                {
                    string cell = (j < item.SubItems.Count) ? item.SubItems[j].Text : "";
                    textStr = textStr.Replace("%_COL_" + columns[j] + "_%", cell);
                }

                // The address the send monitor takes: the first column if it is valid, otherwise
                // the last valid one.
                string emailadd = "";
                for (int j = 0; j < item.SubItems.Count; j++)
                {
                    if (ValidEmail.IsValidEmailAddress(item.SubItems[j].Text.Trim()))
                    {
                        emailadd = item.SubItems[j].Text.Trim();
                        if (j == 0)
                            break;
                    }
                }
                textStr = textStr.Replace("%_EMAILADD_%", emailadd);

                textStr = textStr.Replace("%_SENDERNAME_%", SenderName);
                textStr = textStr.Replace("%_SENDEREMAIL_%", SenderEmail);
                textStr = textStr.Replace("%_SENDERCOM_%", SenderCompany);

                DateTime now = DateTime.Now;
                textStr = textStr.Replace("%_CURRENTDATELONG_%", now.ToLongDateString());
                textStr = textStr.Replace("%_CURRENTTIMELONG_%", now.ToLongTimeString());
                textStr = textStr.Replace("%_CURRENTDATESHORT_%", now.ToShortDateString());
                textStr = textStr.Replace("%_CURRENTTIMESHORT_%", now.ToShortTimeString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Convert Merge Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("ConvertMergeData: " + ex.StackTrace.ToString());
            }
            return textStr;
        }

        /// <summary>
        /// True when a "%_COL_title_%" token names no column of the list the send monitor was
        /// filled from; adds the line
        /// "COL_title- Not Found" to messageStr for each such token.
        /// </summary>
        private bool CheckMergeData(string content, ref string messageStr)
        {
            bool notfound = false;
            try
            {
                List<string> columns = new List<string>(GetColumnFromList(monitorList.Columns.Count, monitorList));
                int a = content.IndexOf("%_COL_");
                while (a >= 0)
                {
                    int b = content.IndexOf("_%", a + 6);
                    if (b < 0)
                        break;
                    string str1 = content.Substring(a + 2, b - (a + 2));
                    if (!columns.Contains(str1.Substring(4)))
                    {
                        string line = str1 + "- Not Found" + System.Environment.NewLine;
                        if (messageStr.IndexOf(line) < 0)
                            messageStr += line;
                        notfound = true;
                    }
                    a = content.IndexOf("%_COL_", b + 2);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Check Merge Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemErrorLogWrite("CheckMergeData: " + ex.StackTrace.ToString());
            }
            return notfound;
        }

        /// <summary>
        /// Points every &lt;img src&gt; that names a local file at "cid:pic1", "cid:pic2", … in
        /// order of first use, and returns those files in the same order (none: empty).
        /// </summary>
        private void ConvertImages(ref string htmlOut, string htmlIn, ref string[] files)
        {
            List<string> pictures = new List<string>();
            htmlOut = Regex.Replace(htmlIn, "(<img\\b[^>]*?\\bsrc\\s*=\\s*)(\"[^\"]*\"|'[^']*'|[^\\s>]+)", delegate (Match m)
            {
                string value = m.Groups[2].Value;
                string quote = (value[0] == '"' || value[0] == '\'') ? value.Substring(0, 1) : "";
                string src = value.Trim('"', '\'');
                string path = src.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(src).LocalPath : src;
                if (!File.Exists(path))
                    return m.Value;
                if (!pictures.Contains(path))
                    pictures.Add(path);
                return m.Groups[1].Value + quote + "cid:pic" + (pictures.IndexOf(path) + 1).ToString() + quote;
            }, RegexOptions.IgnoreCase);
            files = pictures.ToArray();
        }
    }
}
