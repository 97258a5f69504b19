/*
 * Shows a log made of tab-separated date, time and status lines in checkbox list views and lets
 * the user delete entries, either from the full list or from a date-filtered copy. Two list views
 * sit in the same place: lstSystemLog holds every entry and lstTemp holds the rows that
 * FilterByDate picks out of it. The View All radio button decides which of the two is shown and
 * acted on. Each delete wired to a button removes rows from lstSystemLog, rewrites FileName from
 * the rows left and rebuilds logs, which is what View All reloads the list from. The caller sets
 * FileName and logs, or sets Report and leaves logs null, before the form loads.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

namespace AutoMailer
{
	public class SystemLogReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds every entry; FilterByDate reads from it, and its rows are what get written back to
		/// FileName after a delete.
		/// </summary>
		private DoubleBufferedListView lstSystemLog;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblTotal;
		private System.Windows.Forms.RadioButton option_ViewAll;
		private System.Windows.Forms.RadioButton option_ViewSelected;
		private System.Windows.Forms.CheckBox chkSelectAll;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.DateTimePicker dateTimePicker2;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnFilter;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button btnClearAll;
		/// <summary>
		/// Holds only the rows whose date falls within the picked range; Load moves it over
		/// lstSystemLog, so the two views swap by visibility alone.
		/// </summary>
		private DoubleBufferedListView lstTemp;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Button btnSaveDebug;

		/// <summary>
		/// File that deletes rewrite: a StreamWriter opened on a path replaces its contents, so the
		/// file ends up holding only the rows left in lstSystemLog.
		/// </summary>
		public string FileName;
		/// <summary>
		/// Handed on to frmDebug when the debugging log button is pressed.
		/// </summary>
		public string SystemErrorLogFileName;
		/// <summary>
		/// Read only when logs is null.
		/// </summary>
		public SendingReport[] Report;
		public int ReportType;
		/// <summary>
		/// Lines of date, tab, time, tab, status. Each line needs at least three fields, or the
		/// Split-based parsing throws an index error.
		/// </summary>
		public string[] logs;

		private System.ComponentModel.IContainer components = null;

		public SystemLogReport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Parses logs the same way Load does and appends the rows to lstTemp without clearing it
		/// first, so calling it on a filled list duplicates rows.
		/// </summary>
		private void UpdateTempList()
		{
			ListViewItem[] tempItems = new ListViewItem[logs.Length];
			int j = 0;

			for (int i = 0; i < logs.Length; i++)
			{
				string[] vals = logs[i].Split('\t');
				ListViewItem item1 = new ListViewItem(vals[0]);
				item1.SubItems.Add(vals[1]);
				item1.SubItems.Add(vals[2]);
				tempItems[j] = item1;
				j++;
			}

			lstTemp.BeginUpdate();
			// add items to list
			lstTemp.Items.AddRange(tempItems);
			lstTemp.EndUpdate();
		}

		/// <summary>
		/// Last select-all state for each view. When View All rebuilds its rows, it ticks them from
		/// checkedFlag_All, so ticking all and switching views keeps them ticked.
		/// </summary>
		private bool checkedFlag_All=false;
		private bool checkedFlag_Filter = false;
		private void SystemLogReport_Load(object sender, EventArgs e)
		{
			try
			{
				// Overlaying lstTemp on lstSystemLog means switching views only has to toggle
				// Visible.
				lstTemp.Left = lstSystemLog.Left;
				lstTemp.Top = lstSystemLog.Top;
				lstTemp.Height = lstSystemLog.Height;
				lstTemp.Width = lstSystemLog.Width;

				if (logs == null)
				{
					// Given Report instead of logs: one row per address with its send status, and
					// no file behind it to filter or delete from.
					columnHeader2.Text = "       Email Address";
					columnHeader3.Text = "Status";
					columnHeader3.Width = 400;
					columnHeader1.Text = "";
					foreach (SendingReport r in Report)
					{
						ListViewItem item1 = new ListViewItem(r.EmailAddress);
						item1.SubItems.Add(r.Status);
						lstSystemLog.Items.Add(item1);
					}
					lblTotal.Text = "Total entries: " + lstSystemLog.Items.Count.ToString();
					option_ViewSelected.Enabled = false;
					btnApply.Enabled = false;
					btnClearAll.Enabled = false;
					return;
				}

				// Each line becomes one row: the first field is the row text, and the second and
				// third become sub-items. For example, a line with date D, time T and status S
				// gives the row D, T, S.
				ListViewItem[] items = new ListViewItem[logs.Length];
				int j = 0;

				for (int i = 0; i < logs.Length; i++)
				{
					string[] vals = logs[i].Split('\t');
					ListViewItem item1 = new ListViewItem(vals[0]);
					item1.SubItems.Add(vals[1]);
					item1.SubItems.Add(vals[2]);
					items[j] = item1;
					j++;
				}

				// BeginUpdate holds off repainting until all rows are added, so a long log is not
				// redrawn once per row.
				lstSystemLog.BeginUpdate();
				// add items to list
				lstSystemLog.Items.AddRange(items);
				lstSystemLog.EndUpdate();

				lblTotal.Text = "Total entries: " + lstSystemLog.Items.Count.ToString();

				// Presets the date view to the last seven days through today and fills lstTemp
				// now, so it is ready when the user switches views; a date text that can't be
				// parsed throws and lands in the catch below.
				dateTimePicker1.Value = DateTime.Today.AddDays(-7);
				FilterByDate();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace);
			}

		}

		/// <summary>
		/// Also fires when View All is unchecked by picking View By Date. Checking View All reloads
		/// lstSystemLog from logs rather than from the file, so logs must match the file after
		/// every delete.
		/// </summary>
		private void option_ViewAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if (option_ViewAll.Checked)
			{
				lstSystemLog.Items.Clear();
				ListViewItem[] items = new ListViewItem[logs.Length];
				int j = 0;

				for (int i = 0; i < logs.Length; i++)
				{
					string[] vals = logs[i].Split('\t');
					ListViewItem item1 = new ListViewItem(vals[0]);
					item1.SubItems.Add(vals[1]);
					item1.SubItems.Add(vals[2]);
					items[j] = item1;
					items[j].Checked = checkedFlag_All;
					j++;
				}

				lstSystemLog.BeginUpdate();
				// add items to list
				lstSystemLog.Items.AddRange(items);
				lstSystemLog.EndUpdate();

				lblTotal.Text = "Total entries: " + lstSystemLog.Items.Count.ToString();
				groupBox1.Enabled = false;

				lstSystemLog.Visible = true;
				lstTemp.Visible = false;

				// Setting the box runs its handler when the value changes, which ticks or unticks
				// every row; the rows already carry checkedFlag_All, so they stay as they are.
				chkSelectAll.Checked = (lstSystemLog.CheckedItems.Count > 0);
			}
			else
			{
				groupBox1.Enabled = true;
				lstTemp.Visible = true;
				lstSystemLog.Visible = false;

				// The box only shows whether any filtered row is ticked: its handler is held off
				// so that the rows keep their own ticks.
				chkSelectAll.CheckedChanged -= chkSelectAll_CheckedChanged;
				chkSelectAll.Checked = (lstTemp.CheckedItems.Count > 0);
				chkSelectAll.CheckedChanged += chkSelectAll_CheckedChanged;
				lblTotal.Text = "Total entries: " + lstTemp.Items.Count.ToString();
			}
		}

		/// <summary>
		/// After a confirmation, removes the ticked rows of lstSystemLog, empties FileName and
		/// writes the remaining rows back; logs and lstTemp are not refreshed here.
		/// </summary>
		private void btnClearSelected_Click(object sender, EventArgs e)
		{
			if (lstSystemLog.CheckedItems.Count > 0) // at least one checked
			{
				if (MessageBox.Show("Are you sure to clear the selected system logs?", "System Logs", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// Stepping i back after RemoveAt keeps the next row, which has shifted into
					// slot i, from being skipped.
					for (int i = 0; i < lstSystemLog.Items.Count; i++)
					{
						if (lstSystemLog.Items[i].Checked)
						{
							lstSystemLog.Items.RemoveAt(i);
							i--;
						}
					}					

					// Opening and closing a writer empties the file before it is reopened for the
					// rewrite.
					StreamWriter SW = new StreamWriter(FileName);
					SW.Close();
				

					StreamWriter NSW = new StreamWriter(FileName);
					for (int i = 0; i < lstSystemLog.Items.Count; i++)
					{
						string date;
						string status;
						string time;
						
						string lstView = lstSystemLog.Items[i].ToString();

						int s = lstView.IndexOf("\t"); // SubItems tab spot in string
						date = lstView.Substring(0, s);
						int e1 = lstView.IndexOf("\t", s+1);
						time = lstView.Substring(s + 1, e1 - s - 1);
						status = lstView.Substring(e1 + 1, lstView.Length - e1 - 1);
						
						string saveLog = date + "\t" + time + "\t" + status;
						NSW.WriteLine(saveLog);
					}

					lblTotal.Text = "Total Entries: " + lstSystemLog.Items.Count.ToString();
					NSW.Close();
				}
			}
		}

		/// <summary>
		/// After a confirmation, empties lstSystemLog and the file, leaving logs and lstTemp
		/// untouched.
		/// </summary>
		private void btnClearAll_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Are you sure to clear all the system log?", "System Log", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				lstSystemLog.Items.Clear();
				StreamWriter SW = new StreamWriter(FileName);
				SW.Close();
				lblTotal.Text = "Total Entries: " + lstSystemLog.Items.Count.ToString();
			}
		}

		/// <summary>
		/// Ticks or unticks every row of whichever list is showing and records the choice for that
		/// view. Code that sets chkSelectAll.Checked also runs this, whenever the value changes.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkSelectAll.Checked)
			{
				if (option_ViewAll.Checked)
				{
					for (int i = 0; i < lstSystemLog.Items.Count; i++)
						lstSystemLog.Items[i].Checked = true;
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
					for (int i = 0; i < lstSystemLog.Items.Count; i++)
						lstSystemLog.Items[i].Checked = false;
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
		/// Deletes the ticked rows of the list on show. In View All, rows are removed straight from
		/// lstSystemLog; in the date view, the ticked lstTemp rows are matched back to lstSystemLog
		/// by their text. Both branches then rewrite FileName from lstSystemLog and refresh logs.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if (option_ViewAll.Checked)
			{
				if (lstSystemLog.CheckedItems.Count>0)
				{
					if(MessageBox.Show("Are you sure to delete the selected system log?", "System Log", MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation)==DialogResult.Yes)
					{
						for (int i = 0; i < lstSystemLog.Items.Count; i++)
						{
							if (lstSystemLog.Items[i].Checked)
							{
								lstSystemLog.Items.RemoveAt(i);
								i--;
							}
						}

						StreamWriter SW = new StreamWriter(FileName);
						SW.Close();

						StreamWriter NSW = new StreamWriter(FileName);

						// Rebuilding logs from the remaining rows makes a later switch to View All
						// reload exactly what was written.
						logs = new string[lstSystemLog.Items.Count];

						for (int i = 0; i < lstSystemLog.Items.Count; i++)
						{
							string status = lstSystemLog.Items[i].SubItems[2].Text;
							string date = lstSystemLog.Items[i].Text;
							string time = lstSystemLog.Items[i].SubItems[1].Text;
							string saveLog = date + "\t" + time + "\t" + status;
							logs[i] = saveLog;
							NSW.WriteLine(saveLog);
						}
						lblTotal.Text = "Total Entries: " + lstSystemLog.Items.Count.ToString();
						NSW.Close();
						// Refiltering makes lstTemp drop the deleted rows too.
						FilterByDate();
						chkSelectAll.Checked = (lstSystemLog.CheckedItems.Count > 0);
					}
				}
			}
			else
			{
				if (lstTemp.CheckedItems.Count > 0)
				{
					if (MessageBox.Show("Are you sure to clear the selected system log?", "System Log", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						List<string> checkedItems = new List<string>();
						int i=0;
						// Each Remove takes the row out of CheckedItems, so k-- brings k back to
						// zero and the loop keeps reading the first ticked row left until none
						// remain.
						for (int k = 0; k < lstTemp.CheckedItems.Count; k++)
						{
							checkedItems.Add(lstTemp.CheckedItems[k].Text + "\t" + lstTemp.CheckedItems[k].SubItems[1].Text + "\t" + lstTemp.CheckedItems[k].SubItems[2].Text);
							lstTemp.CheckedItems[k].Remove();
							k--;
							// Calling Application.DoEvents every 100 rows lets the window repaint
							// and answer input during a long delete.
							if (++i % 100 == 0) Application.DoEvents();
						}


						i = 0;
						for (int j = 0; j < lstSystemLog.Items.Count; j++)
						{
							// A row is removed when its date, time and status equal those of a
							// deleted row; each deleted row takes away one such row.
							if (checkedItems.Remove(lstSystemLog.Items[j].Text + "\t" + lstSystemLog.Items[j].SubItems[1].Text + "\t" + lstSystemLog.Items[j].SubItems[2].Text))
							{
								lstSystemLog.Items[j].Remove();
								j--;
								if (++i % 100 == 0) Application.DoEvents();
							}
						}

						StreamWriter SW = new StreamWriter(FileName);
						SW.Close();
						SW = new StreamWriter(FileName);
						for (int j = 0; j < lstSystemLog.Items.Count; j++)
						{
							string status = lstSystemLog.Items[j].SubItems[2].Text;
							string date = lstSystemLog.Items[j].Text;
							string time = lstSystemLog.Items[j].SubItems[1].Text;
							string saveLog = date + "\t" + time + "\t" + status;
							SW.WriteLine(saveLog);
						}
						// The total shown is the date view's row count, not the file's.
						lblTotal.Text = "Total Entries: " + lstTemp.Items.Count.ToString();
						SW.Close();

						// Reloads logs from the file just written. Every field is re-joined with a
						// trailing tab, so date, time and status come back as date tab time tab
						// status tab; a later Split gives an empty fourth field, which the parsing
						// ignores.
						StreamReader SR = new StreamReader(FileName);
						List<string> tempLog = new List<string>();
						while (!SR.EndOfStream)
						{
							string line1 = "";
							string line = SR.ReadLine();
							string[] vals = line.Split('\t');
							for (int j = 0; j < vals.Length; j++)
								line1 = line1 + vals[j] + "\t";
							tempLog.Add(line1);

						}
						SR.Close();
						logs = new string[tempLog.Count];
						tempLog.CopyTo(logs);

						chkSelectAll.Checked = (lstTemp.CheckedItems.Count > 0);
					}
				}
			}
		}


		/// <summary>
		/// Converting each picker's long date string back to a DateTime drops the time of day, so
		/// both bounds are midnight of the picked days and the test includes both ends. For
		/// example, with From 1 March and To 7 March, a row dated 7 March at midnight is kept, but
		/// a row text that parses to a later hour on 7 March fails the upper bound.
		/// </summary>
		private void FilterByDate()
		{
			string dt1 = dateTimePicker1.Value.ToLongDateString();
			string dt2 = dateTimePicker2.Value.ToLongDateString();
			DateTime fDate = Convert.ToDateTime(dt1);
			DateTime tDate = Convert.ToDateTime(dt2);
			List<string> filteredItems = new List<string>();

			for (int i = 0; i < lstSystemLog.Items.Count; i++)
			{
				string itemDate = lstSystemLog.Items[i].Text;
				if (Convert.ToDateTime(itemDate) >= fDate && Convert.ToDateTime(itemDate) <= tDate)
				{
					string output = lstSystemLog.Items[i].Text + "\t" + lstSystemLog.Items[i].SubItems[1].Text + "\t" + lstSystemLog.Items[i].SubItems[2].Text;
					filteredItems.Add(output);
				}
			}

			ListViewItem[] items = new ListViewItem[filteredItems.Count];
			int j = 0;

			for (int i = 0; i < filteredItems.Count; i++)
			{
				string[] vals = filteredItems[i].Split('\t');
				ListViewItem item1 = new ListViewItem(vals[0]);
				item1.SubItems.Add(vals[1]);
				item1.SubItems.Add(vals[2]);
				items[j] = item1;
				j++;
			}

			// Clearing first makes each refilter replace the rows rather than append to them.
			lstTemp.Items.Clear();
			lstTemp.BeginUpdate();
			// add items to list
			lstTemp.Items.AddRange(items);
			lstTemp.EndUpdate();

			// If the box was ticked, unticking it runs its handler, which unticks every row of the
			// list on show.
			chkSelectAll.Checked = false;
		}

		/// <summary>
		/// Checks that To is not before From, comparing whole days, then refilters and switches to
		/// the date view.
		/// </summary>
		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			string dt1 = dateTimePicker1.Value.ToLongDateString();
			string dt2 = dateTimePicker2.Value.ToLongDateString();
			DateTime fDate = Convert.ToDateTime(dt1);
			DateTime tDate = Convert.ToDateTime(dt2);

			if (tDate.Date < fDate.Date)
				MessageBox.Show("To Date cannot be earlier than From Date, please check the dates", "System Log", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			else
			{
				FilterByDate();

				lstTemp.Visible = true;
				lstSystemLog.Visible = false;

				lblTotal.Text = "Total Entries: " + lstTemp.Items.Count.ToString();
			}
		}

		/// <summary>
		/// Deletes every row of the list on show. In View All this empties lstSystemLog, the file
		/// and logs; in the date view it removes the lstTemp rows from lstSystemLog, then rewrites
		/// the file and logs from what is left.
		/// </summary>
		private void btnClearAll_Click_1(object sender, EventArgs e)
		{
			if (option_ViewAll.Checked)
			{
				if (lstSystemLog.Items.Count > 0)
				{
					if (MessageBox.Show("Are you sure to delete all the system log?", "System Log", MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						lstSystemLog.Items.Clear();
						StreamWriter SW = new StreamWriter(FileName);
						SW.Close();

						lblTotal.Text = "Total Entries: " + lstSystemLog.Items.Count.ToString();
						logs = new string[0];
						// With lstSystemLog empty, filtering leaves lstTemp empty as well.
						FilterByDate();
						chkSelectAll.Checked = (lstSystemLog.CheckedItems.Count > 0);
					}
				}
			}
			else
			{
				if (lstTemp.Items.Count > 0)
				{
					if (MessageBox.Show("Are you sure to delete all the system log (view by date)?", "System Log", MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						List<string> tmpDate = new List<string>();
						List<string> tmpTime = new List<string>();

						for (int i = 0; i < lstTemp.Items.Count; i++)
						{
							tmpDate.Add(lstTemp.Items[i].Text);
							tmpTime.Add(lstTemp.Items[i].SubItems[1].Text);
						}
						lstTemp.Items.Clear();

						for (int i = 0; i < lstSystemLog.Items.Count; i++)
						{
							// Date and time are matched against separate lists, so a row goes
							// when both texts appear somewhere among the cleared rows.
							if (tmpDate.Contains(lstSystemLog.Items[i].Text))
							{
								// For example, clearing rows D1 T1 and D2 T2 also removes a row D1
								// T2, because D1 and T2 each appear in one of the lists.
								if (tmpTime.Contains(lstSystemLog.Items[i].SubItems[1].Text))
								{
									lstSystemLog.Items[i].Remove();
									i--;
								}
							}
						}

						StreamWriter SW = new StreamWriter(FileName);
						SW.Close();
						SW = new StreamWriter(FileName);
						logs = new string[lstSystemLog.Items.Count];
						for (int i = 0; i < lstSystemLog.Items.Count; i++)
						{
							string status = lstSystemLog.Items[i].SubItems[2].Text;
							string date = lstSystemLog.Items[i].Text;
							string time = lstSystemLog.Items[i].SubItems[1].Text;
							string saveLog = date + "\t" + time + "\t" + status;
							logs[i] = saveLog;
							SW.WriteLine(saveLog);
						}
						// lstTemp was cleared above, so this shows zero.
						lblTotal.Text = "Total Entries: " + lstTemp.Items.Count.ToString();
						SW.Close();

						chkSelectAll.Checked = (lstTemp.CheckedItems.Count > 0);
					}
				}
			}
		}

		/// <summary>
		/// Opens the debugging log window modally, handing it the error log file name.
		/// </summary>
		private void btnSaveDebug_Click(object sender, EventArgs e)
		{
			frmDebug objfrmDebug = new frmDebug();
			objfrmDebug.SystemErrorLogFileName = this.SystemErrorLogFileName;
			objfrmDebug.ShowDialog();
		}


		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the controls with View All ticked, the date group disabled and lstTemp hidden, so
		/// the form opens on the full list. Close returns DialogResult OK, Delete Selected is bound
		/// to btnApply_Click and Delete All to btnClearAll_Click_1.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemLogReport));
			this.btnSave = new System.Windows.Forms.Button();
			this.lblTotal = new System.Windows.Forms.Label();
			this.option_ViewAll = new System.Windows.Forms.RadioButton();
			this.option_ViewSelected = new System.Windows.Forms.RadioButton();
			this.chkSelectAll = new System.Windows.Forms.CheckBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.btnFilter = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnClearAll = new System.Windows.Forms.Button();
			this.btnSaveDebug = new System.Windows.Forms.Button();
			this.lstTemp = new DoubleBufferedListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.lstSystemLog = new DoubleBufferedListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSave.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSave.Location = new System.Drawing.Point(396, 376);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 31;
			this.btnSave.Text = "Close";
			this.btnSave.UseVisualStyleBackColor = true;
			// 
			// lblTotal
			// 
			this.lblTotal.AutoSize = true;
			this.lblTotal.Location = new System.Drawing.Point(549, 381);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new System.Drawing.Size(73, 14);
			this.lblTotal.TabIndex = 32;
			this.lblTotal.Text = "Total Enties:";
			// 
			// option_ViewAll
			// 
			this.option_ViewAll.AutoSize = true;
			this.option_ViewAll.Checked = true;
			this.option_ViewAll.Location = new System.Drawing.Point(7, 7);
			this.option_ViewAll.Name = "option_ViewAll";
			this.option_ViewAll.Size = new System.Drawing.Size(70, 18);
			this.option_ViewAll.TabIndex = 33;
			this.option_ViewAll.TabStop = true;
			this.option_ViewAll.Text = "View All";
			this.option_ViewAll.UseVisualStyleBackColor = true;
			this.option_ViewAll.CheckedChanged += new System.EventHandler(this.option_ViewAll_CheckedChanged);
			// 
			// option_ViewSelected
			// 
			this.option_ViewSelected.AutoSize = true;
			this.option_ViewSelected.Location = new System.Drawing.Point(83, 7);
			this.option_ViewSelected.Name = "option_ViewSelected";
			this.option_ViewSelected.Size = new System.Drawing.Size(96, 18);
			this.option_ViewSelected.TabIndex = 34;
			this.option_ViewSelected.Text = "View By Date";
			this.option_ViewSelected.UseVisualStyleBackColor = true;
			// 
			// chkSelectAll
			// 
			this.chkSelectAll.AutoSize = true;
			this.chkSelectAll.Location = new System.Drawing.Point(12, 78);
			this.chkSelectAll.Name = "chkSelectAll";
			this.chkSelectAll.Size = new System.Drawing.Size(15, 14);
			this.chkSelectAll.TabIndex = 40;
			this.chkSelectAll.UseVisualStyleBackColor = true;
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(7, 376);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(127, 23);
			this.btnApply.TabIndex = 42;
			this.btnApply.Text = "Delete Selected";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.Location = new System.Drawing.Point(52, 41);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.Size = new System.Drawing.Size(200, 22);
			this.dateTimePicker2.TabIndex = 46;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(52, 13);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(200, 22);
			this.dateTimePicker1.TabIndex = 45;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 44);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(22, 14);
			this.label4.TabIndex = 44;
			this.label4.Text = "To:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(37, 14);
			this.label5.TabIndex = 43;
			this.label5.Text = "From:";
			// 
			// btnFilter
			// 
			this.btnFilter.Location = new System.Drawing.Point(258, 14);
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.Size = new System.Drawing.Size(75, 23);
			this.btnFilter.TabIndex = 47;
			this.btnFilter.Text = "Filter";
			this.btnFilter.UseVisualStyleBackColor = true;
			this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnFilter);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.dateTimePicker2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.dateTimePicker1);
			this.groupBox1.Enabled = false;
			this.groupBox1.Location = new System.Drawing.Point(183, -4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(516, 70);
			this.groupBox1.TabIndex = 48;
			this.groupBox1.TabStop = false;
			// 
			// btnClearAll
			// 
			this.btnClearAll.Location = new System.Drawing.Point(140, 376);
			this.btnClearAll.Name = "btnClearAll";
			this.btnClearAll.Size = new System.Drawing.Size(87, 23);
			this.btnClearAll.TabIndex = 49;
			this.btnClearAll.Text = "Delete All";
			this.btnClearAll.UseVisualStyleBackColor = true;
			this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click_1);
			// 
			// btnSaveDebug
			// 
			this.btnSaveDebug.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSaveDebug.Location = new System.Drawing.Point(233, 376);
			this.btnSaveDebug.Name = "btnSaveDebug";
			this.btnSaveDebug.Size = new System.Drawing.Size(157, 23);
			this.btnSaveDebug.TabIndex = 51;
			this.btnSaveDebug.Text = "Technical Debugging Log";
			this.btnSaveDebug.UseVisualStyleBackColor = true;
			this.btnSaveDebug.Click += new System.EventHandler(this.btnSaveDebug_Click);
			// 
			// lstTemp
			// 
			this.lstTemp.AllowDrop = true;
			this.lstTemp.BackColor = System.Drawing.Color.White;
			this.lstTemp.CheckBoxes = true;
			this.lstTemp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
			this.lstTemp.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstTemp.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstTemp.FullRowSelect = true;
			this.lstTemp.GridLines = true;
			this.lstTemp.HideSelection = false;
			this.lstTemp.Location = new System.Drawing.Point(8, 72);
			this.lstTemp.Name = "lstTemp";
			this.lstTemp.Size = new System.Drawing.Size(171, 218);
			this.lstTemp.TabIndex = 50;
			this.lstTemp.UseCompatibleStateImageBehavior = false;
			this.lstTemp.View = System.Windows.Forms.View.Details;
			this.lstTemp.Visible = false;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "       Date";
			this.columnHeader4.Width = 300;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Time";
			this.columnHeader5.Width = 150;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Status";
			this.columnHeader6.Width = 250;
			// 
			// lstSystemLog
			// 
			this.lstSystemLog.AllowDrop = true;
			this.lstSystemLog.BackColor = System.Drawing.Color.White;
			this.lstSystemLog.CheckBoxes = true;
			this.lstSystemLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader1});
			this.lstSystemLog.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstSystemLog.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstSystemLog.FullRowSelect = true;
			this.lstSystemLog.GridLines = true;
			this.lstSystemLog.HideSelection = false;
			this.lstSystemLog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lstSystemLog.Location = new System.Drawing.Point(7, 72);
			this.lstSystemLog.Name = "lstSystemLog";
			this.lstSystemLog.Size = new System.Drawing.Size(692, 299);
			this.lstSystemLog.TabIndex = 3;
			this.lstSystemLog.UseCompatibleStateImageBehavior = false;
			this.lstSystemLog.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "       Date";
			this.columnHeader2.Width = 300;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Time";
			this.columnHeader3.Width = 150;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Status";
			this.columnHeader1.Width = 250;
			// 
			// SystemLogReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(711, 401);
			this.Controls.Add(this.btnSaveDebug);
			this.Controls.Add(this.chkSelectAll);
			this.Controls.Add(this.lstTemp);
			this.Controls.Add(this.btnClearAll);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.option_ViewSelected);
			this.Controls.Add(this.option_ViewAll);
			this.Controls.Add(this.lblTotal);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lstSystemLog);
			this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SystemLogReport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "System Log";
			this.Load += new System.EventHandler(this.SystemLogReport_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}




		#endregion

		/// <summary>
		/// One row of the send report, shown as address and status when the form is given no logs.
		/// </summary>
		public struct SendingReport
		{
			public string EmailAddress;
			public string Status;
		}
	}
}
