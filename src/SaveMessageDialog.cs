using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Names or picks a file in the Messages or MailingList folder beside the executable, by
    /// DialogType: 1 enter a message name; 2 pick a message to open or delete; 3 pick a list to
    /// open; 4 enter a list name; 5 pick a list to append; 7 pick a list whose addresses are
    /// removed; 8 pick a list to delete; 9 show the sender properties of each list; 10 pick a
    /// message to delete. Entered names come back in FileName without extension, picked files
    /// with it.
    /// </summary>
    public partial class SaveMessageDialog : Form
    {
        public int DialogType;
        public string FileName = "";
        public string FileTitle = "";
        public int RowTitleOpt = (int)RecipientHeaderRows.RecipientHeaderRowsYes;
        public bool deleteflag = false;
        public recipientProp recipientProperties;
        public List<recipientProp> listrecipientProp = new List<recipientProp>();

        // File names (with extension) behind the rows of lstFiles
        private List<string> files = new List<string>();

        public SaveMessageDialog()
        {
            InitializeComponent();
        }

        private void SaveMessageDialog_Load(object sender, EventArgs e)
        {
            try
            {
                string exePath = Path.GetDirectoryName(Application.ExecutablePath);
                string messageFolder = exePath + "\\\\Messages\\\\";
                string listFolder = exePath + "\\\\MailingList\\\\";
                string[] messageTypes = { ".tmm" };
                string[] listTypes = { ".csv", ".xls", ".xlsx" };

                switch (DialogType)
                {
                    case 1:
                        ShowNameEntry("Save Message", "Enter a name for the message:", FileName);
                        break;
                    case 2:
                        ShowFiles("Open Message", "Choose a saved message to open or delete:", messageFolder, messageTypes, false);
                        btnDelete.Visible = true;
                        break;
                    case 3:
                        ShowFiles("Open Mailing List", "Choose a mailing list to open:", listFolder, listTypes, true);
                        chkRowTitle.Visible = true;
                        break;
                    case 4:
                        ShowNameEntry("Save Mailing List", "Enter a name for the mailing list:", FileTitle);
                        break;
                    case 5:
                        ShowFiles("Append Mailing List", "Choose a mailing list to append:", listFolder, listTypes, true);
                        chkRowTitle.Visible = true;
                        break;
                    case 7:
                        ShowFiles("Remove Recipients", "Choose a mailing list whose addresses are removed from the recipients:", listFolder, listTypes, true);
                        break;
                    case 8:
                        ShowFiles("Delete Mailing List", "Choose a mailing list to delete:", listFolder, listTypes, true);
                        btnOK.Text = "Delete";
                        break;
                    case 9:
                        Text = "Mailing List Properties";
                        lblPrompt.Text = "Sender details kept for each mailing list:";
                        lstProps.Visible = true;
                        foreach (recipientProp prop in listrecipientProp)
                        {
                            lstProps.Items.Add(new ListViewItem(new string[] { prop.recipientname, prop.sendername, prop.senderemail, prop.sendercompany }));
                        }
                        break;
                    case 10:
                        ShowFiles("Delete Message", "Choose a saved message to delete:", messageFolder, messageTypes, false);
                        btnOK.Text = "Delete";
                        break;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Text);
            }
        }

        /// <summary>
        /// Shows the name box alone and shrinks the form to it.
        /// </summary>
        private void ShowNameEntry(string title, string prompt, string name)
        {
            Text = title;
            lblPrompt.Text = prompt;
            txtName.Visible = true;
            txtName.Text = name;
            ClientSize = new System.Drawing.Size(ClientSize.Width, 100);
        }

        /// <summary>
        /// Lists the files of folder whose extension is one of extensions (any case), sorted by
        /// name; message names are shown without their extension.
        /// </summary>
        private void ShowFiles(string title, string prompt, string folder, string[] extensions, bool showExtension)
        {
            Text = title;
            lblPrompt.Text = prompt;
            lstFiles.Visible = true;
            if (!Directory.Exists(folder))
                return;
            string[] found = Directory.GetFiles(folder);
            Array.Sort(found, StringComparer.OrdinalIgnoreCase);
            foreach (string path in found)
            {
                if (Array.IndexOf(extensions, Path.GetExtension(path).ToLower()) >= 0)
                {
                    files.Add(Path.GetFileName(path));
                    lstFiles.Items.Add(showExtension ? Path.GetFileName(path) : Path.GetFileNameWithoutExtension(path));
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstFiles.Visible)
                {
                    // Nothing happens until a file is chosen.
                    if (lstFiles.SelectedIndex < 0)
                        return;
                    FileName = files[lstFiles.SelectedIndex];
                }
                else if (txtName.Visible)
                {
                    FileName = txtName.Text.Trim();
                }
                RowTitleOpt = chkRowTitle.Checked ? (int)RecipientHeaderRows.RecipientHeaderRowsYes : (int)RecipientHeaderRows.RecipientHeaderRowsNo;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Text);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstFiles.SelectedIndex < 0)
                    return;
                FileName = files[lstFiles.SelectedIndex];
                deleteflag = true;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Text);
            }
        }

        private void lstFiles_DoubleClick(object sender, EventArgs e)
        {
            btnOK_Click(sender, e);
        }
    }
}
