/*
 * Shows a tab-separated log of sent mailings, read from the file at FileName, in one of two
 * overlaid list views, and lets the user tick and delete rows. Load reads every line into logs and
 * into the full list, then fills the second list with the rows of the last seven days through
 * FilterByDate. The View All radio button decides which list is visible and which list the
 * select-all box and the two delete buttons act on. Each delete rewrites the file from the full
 * list and rebuilds logs, which is the source the full list is rebuilt from when View All is
 * chosen again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Summary description for SentItemsReport.
    /// </summary>
    public class SentItemsReport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Full list of every log row, shown while View All is selected.
        /// </summary>
        private AutoMailer.DoubleBufferedListView lstview_sent;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Button btnClearSelected;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.RadioButton option_ViewSelected;
        private System.Windows.Forms.RadioButton option_ViewAll;
        /// <summary>
        /// Filtered list of rows between the two date pickers; Load places it exactly over
        /// lstview_sent, so the two views swap by visibility alone.
        /// </summary>
        private AutoMailer.DoubleBufferedListView lstTemp;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Path of the log file; it must be set before the form loads, since Load opens it at once.
        /// Each line needs at least seven tab-separated fields: date, time, sender name, sender
        /// email, total recipients, bad and good counts.
        /// </summary>
        public string FileName;
        /// <summary>
        /// One tab-separated string per row of the full list, kept in step with the file after each
        /// delete; option_ViewAll_CheckedChanged rebuilds lstview_sent from it and reads only the
        /// first seven fields of each entry.
        /// </summary>
        public string[] logs;
        /// <summary>
        /// Last state of the select-all box while the full list was shown; it is reapplied to every
        /// row whenever the full list is rebuilt from logs.
        /// </summary>
        private bool checkedFlag_All = false;
        /// <summary>
        /// Last state of the select-all box while the filtered list was shown.
        /// </summary>
        private bool checkedFlag_Filter = false;

        public SentItemsReport()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The file is read twice: File.ReadAllLines only sizes logs, then a StreamReader fills it
        /// line by line, so a file of three lines gives logs of length three and three rows. An
        /// empty file leaves both lists empty, and a line with fewer than seven tab fields throws
        /// on tempTab[j].
        /// </summary>
        private void SentItemsReport_Load(object sender, System.EventArgs e)
        {
            // Moves the filtered list onto the full list's area so switching views only has to
            // swap visibility.
            lstTemp.Left = lstview_sent.Left;
            lstTemp.Top = lstview_sent.Top;
            lstTemp.Height = lstview_sent.Height;
            lstTemp.Width = lstview_sent.Width;

            int i = 0;
            StreamReader sr = new StreamReader(FileName);
            lstview_sent.Items.Clear();

            int count = File.ReadAllLines(FileName).Length;
            logs = new string[count];

            while (!sr.EndOfStream)
            {
                string temp = sr.ReadLine();
                string[] tempTab = temp.Split('\t');
                logs[i] = temp;
                // The first field becomes the item text, which FilterByDate and the date-based
                // selection later parse as a date.
                ListViewItem listItem = new ListViewItem(tempTab[0]);

                // Fields 1 to 6 become sub-items; anything after the seventh field is left out of
                // the view but stays in logs.
                for (int j = 1; j <= 6; j++)
                    listItem.SubItems.Add(tempTab[j]);

                lstview_sent.Items.Add(listItem);
                i++;
            }

            sr.Close();

            lblTotal.Text = "Total Entries: " + lstview_sent.Items.Count.ToString();
            // The default filter window runs from seven days before today to the second picker's
            // value, and lstTemp is filled even though the full list is the one shown.
            dateTimePicker1.Value = DateTime.Today.AddDays(-7.0);
            FilterByDate();
        }

        /// <summary>
        /// Rebuilds lstTemp from the rows of lstview_sent whose date column falls between the two
        /// pickers, both ends included. Matching rows are joined into tab strings and then split
        /// back into new items, so the filtered rows are separate items from those in the full list
        /// and start unticked.
        /// </summary>
        private void FilterByDate()
        {
            string fromDate;
            string toDate;
            DateTime fromDateTime;
            DateTime toDateTime;

            // Converting to a long date string and back drops the time of day, so a picker set to
            // 3:45 PM compares as midnight of that day; a row on the To day is kept only if its
            // date text also parses to no later than midnight.
            fromDate = dateTimePicker1.Value.ToLongDateString();
            fromDateTime = Convert.ToDateTime(fromDate);
            toDate = dateTimePicker2.Value.ToLongDateString();
            toDateTime = Convert.ToDateTime(toDate);

            List<string> tmpSource = new List<string>();

            for (int i = 0; i < lstview_sent.Items.Count; i++)
            {
                string itemDate = lstview_sent.Items[i].Text;
                // Each row's date text is parsed with the current culture; text that does not
                // parse throws here.
                if (Convert.ToDateTime(itemDate) >= fromDateTime && Convert.ToDateTime(itemDate) <= toDateTime)
                {
                    string tmp = lstview_sent.Items[i].Text + "\t";
                    for (int j = 1; j <= 6; j++)
                        tmp = tmp + lstview_sent.Items[i].SubItems[j].Text + "\t";

                    tmpSource.Add(tmp);
                }
            }

            ListViewItem[] listItem = new ListViewItem[tmpSource.Count];
            int k = 0;
            for (int i = 0; i < tmpSource.Count; i++)
            {
                string[] tempTab = tmpSource[i].Split('\t');
                ListViewItem item = new ListViewItem(tempTab[0]);

                for (int j = 1; j <= 6; j++)
                    item.SubItems.Add(tempTab[j]);

                listItem[k] = item;

                k++;
            }

            lstTemp.Items.Clear();
            lstTemp.BeginUpdate();
            lstTemp.Items.AddRange(listItem);
            lstTemp.EndUpdate();

            // If the box was ticked, setting it to false fires chkSelectAll_CheckedChanged, which
            // unticks every row of whichever list option_ViewAll selects, the full list included
            // when View All is on.
            chkSelectAll.Checked = false;
        }
            

        /// <summary>
        /// Acts on the visible list. In View All mode it empties the file and both lists; in date
        /// view it removes from the full list the rows matching those shown in lstTemp, rewrites
        /// the file from what remains and reloads logs from it.
        /// </summary>
        private void btnClearAll_Click(object sender, System.EventArgs e)
        {
            if (option_ViewAll.Checked)
            {
                if (lstview_sent.Items.Count > 0)
                {
                    if (MessageBox.Show("Are you sure to delete all the Sent Emails Log?", "Sent Emails Log", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        lstview_sent.Items.Clear();

                        // Opening a StreamWriter on the path without append truncates the file, so
                        // opening and closing it leaves the file empty.
                        StreamWriter sw = new StreamWriter(FileName);
                        sw.Close();

                        logs = new string[0];
                        FilterByDate();

                        lblTotal.Text = "Total Entries: " + lstview_sent.Items.Count.ToString();
                        chkSelectAll.Checked = (lstview_sent.CheckedItems.Count > 0);
                    }
                }
            }
            else
            {
                if (lstTemp.Items.Count > 0)
                {
                    if (MessageBox.Show("Are you sure to delete all the Sent Emails Log (view by date)?", "Sent Emails Log", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // Dates and times are gathered into two separate lists; below, a full-list
                        // row is removed when its date appears in the first list and its time in
                        // the second.
                        List<string> tmpDate = new List<string>();
                        List<string> tmpTime = new List<string>();

                        for (int i = 0; i < lstTemp.Items.Count; i++)
                        {
                            tmpDate.Add(lstTemp.Items[i].Text);
                            tmpTime.Add(lstTemp.Items[i].SubItems[1].Text);
                        }

                        lstTemp.Items.Clear();

                        for (int i = 0; i < lstview_sent.Items.Count; i++)
                        {
                            if (tmpDate.Contains(lstview_sent.Items[i].Text))
                                if (tmpTime.Contains(lstview_sent.Items[i].SubItems[1].Text))
                                {
                                    lstview_sent.Items[i].Remove();
                                    // Stepping back after Remove keeps the next row, which has
                                    // shifted into index i, from being skipped.
                                    i--;
                                }
                        }

                        StreamWriter sw = new StreamWriter(FileName);
                        sw.Close();

                        sw = new StreamWriter(FileName);
                        for (int j = 0; j < lstview_sent.Items.Count; j++)
                        {
                            string txtLog = lstview_sent.Items[j].Text + "\t";
                            for (int k = 1; k <= 6; k++)
                                txtLog = txtLog + lstview_sent.Items[j].SubItems[k].Text + "\t";

                            sw.WriteLine(txtLog);
                        }

                        // lstTemp was cleared above, so this shows zero entries.
                        lblTotal.Text = "Total Entries: " + lstTemp.Items.Count.ToString();
                        sw.Close();

                        // Rereads the file just written to rebuild logs. Lines were written with a
                        // trailing tab, so Split yields an empty last field and each rebuilt entry
                        // ends in two tabs; only the first seven fields are read later.
                        StreamReader sr = new StreamReader(FileName);
                        List<string> tempList = new List<string>();
                        while (!sr.EndOfStream)
                        {
                            string tmpLog = "";
                            string temp = sr.ReadLine();
                            string[] tempTab = temp.Split('\t');
                            for (int j = 0; j < tempTab.Length; j++)
                                tmpLog = tmpLog + tempTab[j] + "\t";

                            tempList.Add(tmpLog);
                        }

                        sr.Close();

                        logs = new string[tempList.Count];
                        tempList.CopyTo(logs);
                        chkSelectAll.Checked = (lstTemp.CheckedItems.Count > 0);
                    }
                }
            }
        }

        private void btnChoose_Click(object sender, System.EventArgs e)
        {
            ChooseRange cr = new ChooseRange();
            cr.ToMax = lstview_sent.Items.Count;
            cr.ChooseRangeType = 2;

            if (cr.ShowDialog() == DialogResult.OK)
            {
                // With ChooseType 1 the rows are picked by position; any other value picks them by
                // date.
                if (cr.ChooseType == 1)
                {
                    for (int i = 0; i < lstview_sent.Items.Count; i++)
                    {
                        lstview_sent.Items[i].Checked = false;
                    }

                    // SelectedFrom and SelectedTo are taken as 1-based and inclusive: 2 and 4 tick
                    // the rows at indexes 1, 2 and 3, and a value above the row count throws.
                    for (int i = cr.SelectedFrom - 1; i <= cr.SelectedTo - 1; i++)
                    {
                        lstview_sent.Items[i].Checked = true;
                    }
                }
                else
                {
                    // Each row is cleared first and then ticked when its date text lies between
                    // StartDate and EndDate, both included.
                    DateTime fromDate = Convert.ToDateTime(cr.StartDate);
                    DateTime toDate = Convert.ToDateTime(cr.EndDate);

                    for (int i = 0; i < lstview_sent.Items.Count; i++)
                    {
                        lstview_sent.Items[i].Checked = false;

                        if (Convert.ToDateTime(lstview_sent.Items[i].SubItems[0].Text) >= fromDate && Convert.ToDateTime(lstview_sent.Items[i].SubItems[0].Text) <= toDate)
                            lstview_sent.Items[i].Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the ticked rows of the visible list. In View All mode they are removed from the
        /// full list, the file and logs are rewritten from what remains and the filtered list is
        /// rebuilt; in date view the ticked filtered rows and the matching full-list rows are
        /// removed, then the file is rewritten and logs reloaded from it.
        /// </summary>
        private void btnClearSelected_Click(object sender, System.EventArgs e)
        {
            if (option_ViewAll.Checked)
            {
                if (lstview_sent.CheckedItems.Count > 0)
                {
                    if (MessageBox.Show("Are you sure to delete the selected system log?", "System Log Log", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        for (int i = 0; i < lstview_sent.Items.Count; i++)
                        {
                            if (lstview_sent.Items[i].Checked)
                            {
                                // RemoveAt shifts later rows down, so i steps back to examine the
                                // row that now has this index.
                                lstview_sent.Items.RemoveAt(i);
                                i--;
                            }
                        }

                        StreamWriter sw = new StreamWriter(FileName);
                        sw.Close();

                        StreamWriter sw2 = new StreamWriter(FileName);
                        // logs is rebuilt in the same pass that writes the file, so both hold the
                        // same lines in the same order.
                        logs = new string[lstview_sent.Items.Count];

                        for (int i = 0; i < lstview_sent.Items.Count; i++)
                        {
                            string txtLog = lstview_sent.Items[i].Text + "\t";
                            for (int j = 1; j <= 6; j++)
                                txtLog = txtLog + lstview_sent.Items[i].SubItems[j].Text + "\t";

                            logs[i] = txtLog;

                            sw2.WriteLine(txtLog);
                        }

                        lblTotal.Text = "Total Entries: " + lstview_sent.Items.Count.ToString();
                        sw2.Close();

                        // Refilters so lstTemp no longer shows the deleted rows; every remaining
                        // full-list row is unticked at this point.
                        FilterByDate();
                        chkSelectAll.Checked = (lstview_sent.CheckedItems.Count > 0);
                    }
                }
            }
            else
            {
                if (lstTemp.CheckedItems.Count > 0)
                {
                    if (MessageBox.Show("Are you sure to delete the selected system log?", "System Log Log", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        List<string> tmpDate = new List<string>();
                        int counter = 0;

                        // Removing a checked item also drops it from CheckedItems, so with i
                        // stepped back the loop keeps reading index 0 until none are left. Each
                        // removed row is recorded as its date and time joined by a tab, the key
                        // matched against the full list below.
                        for (int i = 0; i < lstTemp.CheckedItems.Count; i++)
                        {
                            tmpDate.Add(lstTemp.CheckedItems[i].Text + "\t" + lstTemp.CheckedItems[i].SubItems[1].Text);
                            lstTemp.CheckedItems[i].Remove();
                            i--;
                            counter++;

                            // Application.DoEvents runs after every hundredth removal, at counts
                            // 100, 200 and so on, letting the window repaint during long
                            // deletions.
                            if (counter % 100 == 0)
                                Application.DoEvents();
                        }

                        counter = 0;

                        // A row is removed when its date and time equal those of a removed row;
                        // each removed row takes away one such row.
                        for (int i = 0; i < lstview_sent.Items.Count; i++)
                        {
                            if (tmpDate.Remove(lstview_sent.Items[i].Text + "\t" + lstview_sent.Items[i].SubItems[1].Text))
                            {
                                lstview_sent.Items[i].Remove();
                                i--;
                                counter++;

                                if (counter % 100 == 0)
                                    Application.DoEvents();
                            }
                        }

                        StreamWriter sw = new StreamWriter(FileName);
                        sw.Close();

                        StreamWriter sw2 = new StreamWriter(FileName);
                        for (int i = 0; i < lstview_sent.Items.Count; i++)
                        {
                            string txtLog = lstview_sent.Items[i].Text + "\t";
                            for (int j = 1; j <= 6; j++)
                                txtLog = txtLog + lstview_sent.Items[i].SubItems[j].Text + "\t";

                            sw2.WriteLine(txtLog);
                        }

                        // Shows the number of rows left in the filtered list, not in the full
                        // list.
                        lblTotal.Text = "Total Entries: " + lstTemp.Items.Count.ToString();
                        sw2.Close();

                        // As in Delete All, logs is reread from the file just written, each entry
                        // ending in two tabs.
                        StreamReader sr = new StreamReader(FileName);
                        List<string> tempList = new List<string>();
                        while (!sr.EndOfStream)
                        {
                            string tmpLog = "";
                            string temp = sr.ReadLine();
                            string[] tempTab = temp.Split('\t');
                            for (int j = 0; j < tempTab.Length; j++)
                                tmpLog = tmpLog + tempTab[j] + "\t";

                            tempList.Add(tmpLog);
                        }

                        sr.Close();

                        logs = new string[tempList.Count];
                        tempList.CopyTo(logs);

                        chkSelectAll.Checked = (lstTemp.CheckedItems.Count > 0);
                    }
                }
            }
        }

        /// <summary>
        /// Ticks or unticks every row of the list chosen by option_ViewAll and records the choice
        /// in that list's flag. option_ViewAll_CheckedChanged detaches this handler when it only
        /// wants the box to reflect the current ticks.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkSelectAll.Checked)
            {
                if (option_ViewAll.Checked)
                {
                    for (int i = 0; i < lstview_sent.Items.Count; i++)
                        lstview_sent.Items[i].Checked = true;

                    checkedFlag_All = true;
                }
                else
                {
                    for (int i = 0; i < lstTemp.Items.Count; i++)
                        lstTemp.Items[i].Checked = true;

                    checkedFlag_Filter = true;
                }
            }
            else
            {
                if (option_ViewAll.Checked)
                {
                    for (int i = 0; i < lstview_sent.Items.Count; i++)
                        lstview_sent.Items[i].Checked = false;

                    checkedFlag_All = false;
                }
                else
                {
                    for (int i = 0; i < lstTemp.Items.Count; i++)
                        lstTemp.Items[i].Checked = false;

                    checkedFlag_Filter = false;
                }
            }
        }

        /// <summary>
        /// Runs on both changes of the View All button, since choosing View By Date clears it.
        /// Turning it on rebuilds the full list from logs, giving every row the tick stored in
        /// checkedFlag_All, and disables the date filters; turning it off shows the filtered list
        /// as it was last built.
        /// </summary>
        private void option_ViewAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (option_ViewAll.Checked)
            {
                lstview_sent.Items.Clear();

                // Items are built into an array first and added with AddRange between BeginUpdate
                // and EndUpdate, so the list is redrawn once.
                ListViewItem[] listItem = new ListViewItem[logs.Length];
                int k = 0;
                for (int i = 0; i < logs.Length; i++)
                {
                    string[] tempTab = logs[i].Split('\t');
                    ListViewItem item = new ListViewItem(tempTab[0]);

                    for (int j = 1; j <= 6; j++)
                        item.SubItems.Add(tempTab[j]);

                    listItem[k] = item;
                    listItem[k].Checked = checkedFlag_All;

                    k++;
                }

                lstview_sent.BeginUpdate();
                lstview_sent.Items.AddRange(listItem);
                lstview_sent.EndUpdate();

                lblTotal.Text = "Total Entries: " + lstview_sent.Items.Count.ToString();
                groupBox1.Enabled = false;
                lstview_sent.Visible = true;
                lstTemp.Visible = false;

                // Setting the box here can fire its handler, which ticks or unticks all rows;
                // since every row carries the same checkedFlag_All, the ticks stay as they are.
                chkSelectAll.Checked = (lstview_sent.CheckedItems.Count > 0);
            }
            else
            {
                groupBox1.Enabled = true;
                lstTemp.Visible = true;
                lstview_sent.Visible = false;

                // The box only shows whether any filtered row is ticked: its handler is held off
                // so that the rows keep their own ticks.
                chkSelectAll.CheckedChanged -= chkSelectAll_CheckedChanged;
                chkSelectAll.Checked = (lstTemp.CheckedItems.Count > 0);
                chkSelectAll.CheckedChanged += chkSelectAll_CheckedChanged;
                lblTotal.Text = "Total Entries: " + lstTemp.Items.Count.ToString();
            }
        }

        /// <summary>
        /// Applies the date pickers to the filtered list after checking that the To date is not
        /// before the From date; only calendar dates are compared.
        /// </summary>
        private void btnFilter_Click(object sender, System.EventArgs e)
        {
            string fromDate;
            string toDate;
            DateTime fromDateTime;
            DateTime toDateTime;

            fromDate = dateTimePicker1.Value.ToLongDateString();
            fromDateTime = Convert.ToDateTime(fromDate);
            toDate = dateTimePicker2.Value.ToLongDateString();
            toDateTime = Convert.ToDateTime(toDate);

            if (toDateTime.Date < fromDateTime.Date)
                MessageBox.Show("To Date cannot be earlier than From Date, please check the dates", "Sent Emails Log", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                FilterByDate();

                // The Filter button sits in groupBox1, which is enabled only in date view, so
                // lstTemp is already the visible list; these lines keep it that way.
                lstTemp.Visible = true;
                lstview_sent.Visible = false;

                lblTotal.Text = "Total Entries: " + lstTemp.Items.Count.ToString();
            }
        }

        #region "Clean up any resources being used."

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, that is, on an explicit Dispose
            // call rather than from the finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SentItemsReport));
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnClearSelected = new System.Windows.Forms.Button();
            this.lblTotal = new System.Windows.Forms.Label();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.option_ViewSelected = new System.Windows.Forms.RadioButton();
            this.option_ViewAll = new System.Windows.Forms.RadioButton();
            this.lstTemp = new AutoMailer.DoubleBufferedListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.lstview_sent = new AutoMailer.DoubleBufferedListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(201, 551);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 31;
            this.btnSave.Text = "Close";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnClearAll
            // 
            this.btnClearAll.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearAll.Location = new System.Drawing.Point(120, 551);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 25);
            this.btnClearAll.TabIndex = 32;
            this.btnClearAll.Text = "Delete All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnClearSelected
            // 
            this.btnClearSelected.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearSelected.Location = new System.Drawing.Point(12, 551);
            this.btnClearSelected.Name = "btnClearSelected";
            this.btnClearSelected.Size = new System.Drawing.Size(102, 25);
            this.btnClearSelected.TabIndex = 33;
            this.btnClearSelected.Text = "Delete Selected";
            this.btnClearSelected.UseVisualStyleBackColor = true;
            this.btnClearSelected.Click += new System.EventHandler(this.btnClearSelected_Click);
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(301, 556);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(42, 14);
            this.lblTotal.TabIndex = 35;
            this.lblTotal.Text = "label1";
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(19, 89);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(15, 14);
            this.chkSelectAll.TabIndex = 36;
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnFilter);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.dateTimePicker2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(188, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(516, 75);
            this.groupBox1.TabIndex = 51;
            this.groupBox1.TabStop = false;
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(258, 15);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 25);
            this.btnFilter.TabIndex = 47;
            this.btnFilter.Text = "Filter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 14);
            this.label5.TabIndex = 43;
            this.label5.Text = "From:";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Location = new System.Drawing.Point(52, 44);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(200, 22);
            this.dateTimePicker2.TabIndex = 46;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 14);
            this.label4.TabIndex = 44;
            this.label4.Text = "To:";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(52, 14);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(200, 22);
            this.dateTimePicker1.TabIndex = 45;
            // 
            // option_ViewSelected
            // 
            this.option_ViewSelected.AutoSize = true;
            this.option_ViewSelected.Location = new System.Drawing.Point(88, 13);
            this.option_ViewSelected.Name = "option_ViewSelected";
            this.option_ViewSelected.Size = new System.Drawing.Size(96, 18);
            this.option_ViewSelected.TabIndex = 50;
            this.option_ViewSelected.Text = "View By Date";
            this.option_ViewSelected.UseVisualStyleBackColor = true;
            // 
            // option_ViewAll
            // 
            this.option_ViewAll.AutoSize = true;
            this.option_ViewAll.Checked = true;
            this.option_ViewAll.Location = new System.Drawing.Point(12, 13);
            this.option_ViewAll.Name = "option_ViewAll";
            this.option_ViewAll.Size = new System.Drawing.Size(70, 18);
            this.option_ViewAll.TabIndex = 49;
            this.option_ViewAll.TabStop = true;
            this.option_ViewAll.Text = "View All";
            this.option_ViewAll.UseVisualStyleBackColor = true;
            this.option_ViewAll.CheckedChanged += new System.EventHandler(this.option_ViewAll_CheckedChanged);
            // 
            // lstTemp
            // 
            this.lstTemp.BackColor = System.Drawing.Color.White;
            this.lstTemp.CheckBoxes = true;
            this.lstTemp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
            this.lstTemp.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstTemp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstTemp.FullRowSelect = true;
            this.lstTemp.GridLines = true;
            this.lstTemp.Location = new System.Drawing.Point(368, 143);
            this.lstTemp.Name = "lstTemp";
            this.lstTemp.Size = new System.Drawing.Size(692, 379);
            this.lstTemp.TabIndex = 52;
            this.lstTemp.UseCompatibleStateImageBehavior = false;
            this.lstTemp.View = System.Windows.Forms.View.Details;
            this.lstTemp.Visible = false;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "       Date";
            this.columnHeader10.Width = 250;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Time";
            this.columnHeader11.Width = 100;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Sender Name";
            this.columnHeader12.Width = 200;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Sender Email";
            this.columnHeader13.Width = 200;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Total recipients";
            this.columnHeader14.Width = 100;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Bad Email";
            this.columnHeader15.Width = 100;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Good Email";
            this.columnHeader16.Width = 100;
            // 
            // lstview_sent
            // 
            this.lstview_sent.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstview_sent.BackColor = System.Drawing.Color.White;
            this.lstview_sent.CheckBoxes = true;
            this.lstview_sent.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader8,
            this.columnHeader2,
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lstview_sent.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstview_sent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstview_sent.FullRowSelect = true;
            this.lstview_sent.GridLines = true;
            this.lstview_sent.Location = new System.Drawing.Point(12, 82);
            this.lstview_sent.Name = "lstview_sent";
            this.lstview_sent.Size = new System.Drawing.Size(1080, 464);
            this.lstview_sent.TabIndex = 2;
            this.lstview_sent.UseCompatibleStateImageBehavior = false;
            this.lstview_sent.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "       Date";
            this.columnHeader6.Width = 250;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Time";
            this.columnHeader8.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Sender Name";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Sender Email";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Total recipients";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Bad Email";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Good Email";
            this.columnHeader5.Width = 100;
            // 
            // SentItemsReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1104, 583);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.lstTemp);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.option_ViewSelected);
            this.Controls.Add(this.option_ViewAll);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnClearSelected);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lstview_sent);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SentItemsReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sent Emails Log";
            this.Load += new System.EventHandler(this.SentItemsReport_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
