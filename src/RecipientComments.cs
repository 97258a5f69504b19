using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Edits the notes kept for the mailing lists in the MailingList folder. RecipientComment has
    /// one row per note: column 0 the list file name (e.g. "clients.csv"), column 1 the note,
    /// column 2 the date it was last changed. On OK it holds the edited rows, N by 3; clearing a
    /// note removes its row.
    /// </summary>
    public partial class RecipientComments : Form
    {
        public string[,] RecipientComment = new string[0, 3];

        // Working copy of the rows, each { list file name, note, date }
        private List<string[]> rows = new List<string[]>();
        // True while txtNote is filled from rows, so TextChanged does not count as an edit
        private bool loading = false;

        public RecipientComments()
        {
            InitializeComponent();
        }

        private void RecipientComments_Load(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i <= RecipientComment.GetUpperBound(0); i++)
                {
                    rows.Add(new string[] { RecipientComment[i, 0], RecipientComment[i, 1], RecipientComment[i, 2] });
                }

                string listFolder = Path.GetDirectoryName(Application.ExecutablePath) + "\\\\MailingList\\\\";
                string[] listTypes = { ".csv", ".xls", ".xlsx" };
                if (Directory.Exists(listFolder))
                {
                    string[] found = Directory.GetFiles(listFolder);
                    Array.Sort(found, StringComparer.OrdinalIgnoreCase);
                    foreach (string path in found)
                    {
                        if (Array.IndexOf(listTypes, Path.GetExtension(path).ToLower()) >= 0)
                            lstLists.Items.Add(Path.GetFileName(path));
                    }
                }
                if (lstLists.Items.Count > 0)
                    lstLists.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Mailing List Notes");
            }
        }

        /// <summary>
        /// Index in rows of the note for list file name, or -1.
        /// </summary>
        private int FindRow(string name)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i][0] == name)
                    return i;
            }
            return -1;
        }

        private void lstLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int r = FindRow(lstLists.SelectedItem.ToString());
                loading = true;
                txtNote.Text = (r >= 0 ? rows[r][1] : "");
                lblDate.Text = (r >= 0 ? "Last changed: " + rows[r][2] : "");
                loading = false;
                txtNote.Enabled = true;
            }
            catch (Exception exp)
            {
                loading = false;
                MessageBox.Show(exp.Message, "Mailing List Notes");
            }
        }

        private void txtNote_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (loading || lstLists.SelectedIndex < 0)
                    return;
                string name = lstLists.SelectedItem.ToString();
                int r = FindRow(name);
                if (r < 0)
                {
                    rows.Add(new string[] { name, "", "" });
                    r = rows.Count - 1;
                }
                rows[r][1] = txtNote.Text;
                rows[r][2] = DateTime.Now.ToShortDateString();
                lblDate.Text = "Last changed: " + rows[r][2];
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Mailing List Notes");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                List<string[]> kept = rows.FindAll(row => row[1] != null && row[1].Trim() != "");
                RecipientComment = new string[kept.Count, 3];
                for (int i = 0; i < kept.Count; i++)
                {
                    RecipientComment[i, 0] = kept[i][0];
                    RecipientComment[i, 1] = kept[i][1];
                    RecipientComment[i, 2] = kept[i][2];
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Mailing List Notes");
            }
        }
    }
}
