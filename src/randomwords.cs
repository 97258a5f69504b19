/*
 * Copies the caller's arrays into two lists, names and words, and keeps them in step with the list
 * box: index i means the same group in all three. Add, Rename and Remove change the lists and the
 * list box together. The selected group's words are edited straight into words through txtWords.
 * FormClosing then packs the lists back into the public fields on every close. OK only records
 * which group was picked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Edits the random-word groups and picks one of them. The edited groups are written back to
    /// wordgroup, wordlist, groups and maxitemno whenever the dialog closes, OK or not.
    /// </summary>
    public partial class randomwords : Form
    {
        // Group names, indexed like the rows of wordlist.
        public string[] wordgroup;
        // [group, item]; each row holds its words from index 0, the rest null.
        public string[,] wordlist;
        public int groups;
        public int maxitemno;
        // Index into wordgroup of the group picked on OK.
        public int selectedgroup;

        // Working copy: one entry per group, its words as typed, one per line.
        private List<string> names = new List<string>();
        private List<string[]> words = new List<string[]>();

        public randomwords()
        {
            InitializeComponent();
        }

        private void randomwords_Load(object sender, EventArgs e)
        {
            try
            {
                // Reads groups rows and maxitemno columns of wordlist; null cells are skipped, so
                // a row with gaps loads packed.
                for (int i = 0; i < groups; i++)
                {
                    List<string> items = new List<string>();
                    for (int j = 0; j < maxitemno; j++)
                    {
                        if (wordlist[i, j] != null)
                            items.Add(wordlist[i, j]);
                    }
                    names.Add(wordgroup[i]);
                    words.Add(items.ToArray());
                    lstGroups.Items.Add(wordgroup[i]);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Random Words");
            }
        }

        private void lstGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstGroups.SelectedIndex >= 0)
            {
                // Setting Lines fires txtWords_TextChanged, which stores the same lines back under
                // this same index, so nothing changes.
                txtGroup.Text = names[lstGroups.SelectedIndex];
                txtWords.Lines = words[lstGroups.SelectedIndex];
            }
            // With no selection the box is disabled, so no typing can happen without a group to
            // store it in.
            txtWords.Enabled = (lstGroups.SelectedIndex >= 0);
        }

        private void txtWords_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke replaces the selected group's whole array with the current lines.
            if (lstGroups.SelectedIndex >= 0)
                words[lstGroups.SelectedIndex] = txtWords.Lines;
        }

        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            // Blank names are ignored; a name already in the list is still added.
            if (txtGroup.Text.Trim() == "")
                return;
            names.Add(txtGroup.Text.Trim());
            words.Add(new string[0]);
            lstGroups.Items.Add(txtGroup.Text.Trim());
            // Selecting the new row fires SelectedIndexChanged, which loads its empty word list
            // and enables txtWords.
            lstGroups.SelectedIndex = lstGroups.Items.Count - 1;
        }

        private void btnRenameGroup_Click(object sender, EventArgs e)
        {
            if (lstGroups.SelectedIndex < 0 || txtGroup.Text.Trim() == "")
                return;
            names[lstGroups.SelectedIndex] = txtGroup.Text.Trim();
            lstGroups.Items[lstGroups.SelectedIndex] = txtGroup.Text.Trim();
        }

        private void btnRemoveGroup_Click(object sender, EventArgs e)
        {
            int index = lstGroups.SelectedIndex;
            if (index < 0)
                return;
            names.RemoveAt(index);
            words.RemoveAt(index);
            lstGroups.Items.RemoveAt(index);
            // The selection is set to -1 before txtWords is cleared, so the TextChanged fired by
            // clearing finds no selected group and writes nothing.
            lstGroups.SelectedIndex = -1;
            txtGroup.Text = "";
            txtWords.Text = "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstGroups.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a group.", "Random Words");
                return;
            }
            // The index is into names; FormClosing copies names to wordgroup in the same order, so
            // it indexes wordgroup too.
            selectedgroup = lstGroups.SelectedIndex;
            // Setting DialogResult closes the form, which runs FormClosing and writes the groups
            // back.
            this.DialogResult = DialogResult.OK;
        }

        // Writes the working copy back, blank lines dropped and each row's words packed from 0.
        private void randomwords_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                List<List<string>> rows = new List<List<string>>();
                // Example: lines {"a", " ", "b"} and {"c"} become rows [a, b] and [c], so
                // maxitemno is 2 and wordlist is 2×2 with [1,1] left null.
                maxitemno = 0;
                foreach (string[] lines in words)
                {
                    List<string> row = new List<string>();
                    foreach (string line in lines)
                    {
                        if (line.Trim() != "")
                            row.Add(line.Trim());
                    }
                    rows.Add(row);
                    maxitemno = Math.Max(maxitemno, row.Count);
                }

                // names and words always have the same length, so rows[i] exists for every i below
                // groups.
                groups = names.Count;
                wordgroup = names.ToArray();
                wordlist = new string[groups, maxitemno];
                for (int i = 0; i < groups; i++)
                {
                    for (int j = 0; j < rows[i].Count; j++)
                        wordlist[i, j] = rows[i][j];
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Random Words");
            }
        }
    }
}
