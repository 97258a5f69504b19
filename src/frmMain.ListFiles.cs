/*
 * Loads comma-separated mailing lists into two list views, removes the addresses named in filter
 * files from one of them, and rewrites the settings and recipient-remark files. Readrecipient
 * fills lstview_recipients and ReadFromCSV fills lstMaillingList; both split each line with
 * CsvComma, build the columns from the first kept line when the list is cleared, and add the
 * remaining lines as rows in one batch. Each Filter method reads the first field of every line of
 * its file and shows those entries in its own list box. It then deletes from lstMaillingList every
 * row whose address, taken from the column in the shared emailaddresscol field, equals one of them
 * exactly. listBox1 and lblTotalMissed are shared by all five filters, so they show only the
 * result of the last one run. The settings writers rebuild settings.db line by line and then hand
 * it to EncryptFile.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net.Mail;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;

#endregion

namespace AutoMailer
{
	public partial class frmMain : Form
	{
		// Commas outside double quotes, where the fields of a list line end.
		private static readonly Regex CsvComma = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

		/// <summary>
		/// A list cell as written to a list file: in double quotes when it holds a comma, so that
		/// the readers keep it as one field.
		/// </summary>
		private static string CsvField(string text)
		{
			return text.Contains(",") ? "\"" + text + "\"" : text;
		}

		/// <summary>
		/// Fills lstview_recipients from a list file. With clearflag the list and its columns are
		/// emptied and rebuilt from the file's first kept line. Without it, rows are appended under
		/// the existing columns, padded or cut to their count, after the user confirms any
		/// column-count mismatch. RowTitleOpt says whether the first kept line is a header, and
		/// Sort and OrderType are passed on to Sorting once loading is done. Only IOException is
		/// caught here; other exceptions reach the caller.
		/// </summary>
		private void Readrecipient(bool clearflag, string filename, bool Sort, int OrderType, int RowTitleOpt)
		{
			StreamReader objrecipientsfile = null;
			try
			{
				objrecipientsfile = new StreamReader(filename);
				bool firstline = true;
				int j = 0;
				int recipients;
				// Kept lines in file order; entry 0 is the header when RowTitleOpt says there is
				// one.
				List<string[]> CSVLines = new List<string[]>();
				int columnnumber = 0;

				if (clearflag)
				{
					lstview_recipients.Items.Clear();
					lstview_recipients.Columns.Clear();
				}

				// Centers the loading panel over the list view; a list at Left 10 with Width 400
				// and a panel of Width 100 gives 10 + 200 - 50 = 160. The label is centered in the
				// part of the panel right of pictureBox2, and DoEvents lets the form repaint
				// before the file is read.
				panelLoading.Left = lstview_recipients.Left + (lstview_recipients.Width / 2) - (panelLoading.Width / 2);
				panelLoading.Top = lstview_recipients.Top + (lstview_recipients.Height / 2) - (panelLoading.Height / 2);
				lblRecipient.Text = "Loading ... ";
				lblRecipient.Left = pictureBox2.Width + ((panelLoading.Width - pictureBox2.Width) / 2) - (lblRecipient.Width / 2);
				Application.DoEvents();

				// The whole file is read at once. Each kept line becomes one string array in
				// CSVLines, and these same arrays are edited in place later when quotes are
				// stripped.
				string[] lines = File.ReadAllLines(filename);
				recipients = 0;
				foreach (string line in lines)
				{
					// Fields are split on the commas outside double quotes, so a quoted field keeps
					// its commas. A line is kept only if at least one field is non-empty, so blank
					// lines and lines like ",,," are dropped and never become the header row.
					string[] columns = CsvComma.Split(line);
					for (int i = 0; i < columns.Length; i++)
						if (!String.IsNullOrEmpty(columns[i]))
						{
							CSVLines.Add(columns);
							recipients++;
							break;
						}
				}
				// From here on, recipients counts the kept lines, including the header line if
				// there is one.
				recipients = CSVLines.Count;

				if (recipients > 0)
				{
					string[] colstring = CSVLines[0];
					if (clearflag)
					{
						if (firstline)
						{
							// A trailing comma gives an empty last field that is not counted as a
							// column, so "a,b," splits into three fields and columnnumber is 2. A
							// first line that is only whitespace gives 0, and the single-column
							// branch below still adds one column.
							if (colstring[colstring.Length - 1].Trim() == "")
								columnnumber = colstring.Length - 1;
							else
								columnnumber = colstring.Length;
							if (columnnumber > 1)
							{
								// With a header, the first line's fields become the titles with
								// their quotes removed, the first one indented by seven spaces.
								// Without one, columns are numbered with two digits, so four
								// columns give Column-00 to Column-03.
								if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
								{
									colstring[0] = colstring[0].Replace("\"", "");
									lstview_recipients.Columns.Add("       " + colstring[0]);
									j = 1;
									for (; j < columnnumber; j++)
									{
										colstring[j] = colstring[j].Replace("\"", "");
										lstview_recipients.Columns.Add(colstring[j]);
									}
								}
								else
								{
									lstview_recipients.Columns.Add("       Column-00");
									j = 1;
									for (; j < columnnumber; j++)
										lstview_recipients.Columns.Add("Column-" + j.ToString("00"));
								}
							}
							else
							{
								// A one-column list takes its title from the header line or,
								// without one, is named Email Address.
								if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
									lstview_recipients.Columns.Add("       " + colstring[0]);
								else
									lstview_recipients.Columns.Add("        Email Address");
								lstview_recipients.Columns[0].Width = 200;
							}
							j = 0;
							for (; j < columnnumber; j++)
								lstview_recipients.Columns[j].Width = 200;
							firstline = false;
						}
					}
					else
					{
						if (firstline)
						{
							if (colstring[colstring.Length - 1].Trim() == "")
								columnnumber = colstring.Length - 1;
							else
								columnnumber = colstring.Length;
							// When appending, the file's column count is compared with the columns
							// already shown. On No the method returns before any row is added, so
							// the list keeps its earlier contents.
							if (columnnumber != lstview_recipients.Columns.Count)
							{
								if (MessageBox.Show("The mailing list that you want to load does not match with the previously loaded mailing list! Do you want to continue?", "Open Mailing List from Repository", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
								{
									panelLoading.Visible = false;
									objrecipientsfile.Close();
									return;
								}
							}
							firstline = false;
						}
					}

					// The panel is made visible only after the mismatch prompt and stays up while
					// the rows are built.
					panelLoading.Visible = true;

					int counter = 0;

					int irow;
					// With a header the first kept line is skipped and ItemArray is one shorter.
					// For example, 101 kept lines with a header give 100 rows, read from CSVLines
					// indexes 1 to 100 into ItemArray indexes 0 to 99. A file whose only kept line
					// is the header gives an empty array, and no rows are added or sorted.
					if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
						irow = 1;
					else
						irow = 0;

					ListViewItem[] ItemArray;
					if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
						ItemArray = new ListViewItem[recipients - 1];
					else
						ItemArray = new ListViewItem[recipients];

					for (int i = irow; i < recipients; i++)
					{
						// The label shows the CSVLines index, which counts the header line when
						// there is one. DoEvents and recentering run only on every 100th index, so
						// the form repaints and handles input at that rate during a long load.
						lblRecipient.Text = "Loading ... " + i.ToString();
						if (i % 100 == 0)
						{
							Application.DoEvents();
							lblRecipient.Left = pictureBox2.Width + ((panelLoading.Width - pictureBox2.Width) / 2) - (lblRecipient.Width / 2);
						}
						colstring = CSVLines[i];
						// Every double quote in the field is removed, not only the outer pair, and
						// the change is written back into the CSVLines array.
						colstring[0] = colstring[0].Replace("\"", "");

						ListViewItem item = new ListViewItem(colstring[0]);
						if (colstring.Length > 1)
						{
							j = 1;
							// Cells are laid out against the list's current column count. A short
							// line is padded with empty cells, and a long one loses any fields at
							// or past columnnumber or that count. For example, three columns and
							// the line a,b give a, b and an empty third cell.
							for (; j < lstview_recipients.Columns.Count; j++)
							{
								if (j < columnnumber && j < colstring.Length)
								{
									colstring[j] = colstring[j].Replace("\"", "");
									item.SubItems.Add(colstring[j]);
								}
								else
									item.SubItems.Add("");
							}
						}
						else
						{
							// A one-field line still gets an empty cell for every other column, so
							// each row has one cell per column.
							j = 1;
							for (; j < lstview_recipients.Columns.Count; j++)
								item.SubItems.Add("");
						}
						// Every loaded row gets image index 1 from the list view's image list.
						item.ImageIndex = 1;
						ItemArray[counter] =  item;
						counter++;
					}

					int checkcounter = 0;
					if (counter > 0)
					{
						if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
							recipients--;

						if (recipients > counter)
						{
							counter--;
							checkcounter = recipients - counter;
							for (int i = 0; i < checkcounter; i++)
							{
								ListViewItem item = new ListViewItem("");
								j = 1;
								for (; j < lstview_recipients.Columns.Count; j++)
									item.SubItems.Add("");
								item.ImageIndex = 1;
								ItemArray[counter + i] =  item;
							}
						}

						// BeginUpdate and EndUpdate wrap the batch add, so the list view redraws
						// once rather than once per row.
						lstview_recipients.BeginUpdate();
						lstview_recipients.Items.AddRange(ItemArray);
						lstview_recipients.EndUpdate();

						if (checkcounter > 0)
						{
							for (int i = counter; i < (counter + checkcounter); i++)
								lstview_recipients.Items.RemoveAt(counter);
						}

						// Sorting works on the whole list, which after an append includes rows
						// from earlier loads.
						if (Sort)
						{
							if (lstview_recipients.Items.Count > 0)
							{
								// emailaddresscol is a field that the Filter methods also read to
								// pick the address column.
								emailaddresscol = ReturnEmailAddressColumn(lstview_recipients);
								Sorting(emailaddresscol, lstview_recipients, OrderType);
							}
						}
					}
				}
				objrecipientsfile.Close();
				objrecipientsfile.Dispose();
				// Both reflect the whole list, so after an append the email count includes earlier
				// rows. Select All is hidden when the list is empty.
				chkSelectAll.Visible = (lstview_recipients.Items.Count > 0);
				toolStripRecipient_EmailNo.Text = lstview_recipients.Items.Count.ToString() + " email(s)";

				panelLoading.Visible = false;
			}
			catch (IOException ex)
			{
				// IOException includes a missing or locked file. Any other exception type leaves
				// this method unhandled, with the loading panel left as it was.
				MessageBox.Show(ex.Message, "Open Mailing List from Repository", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("Readrecipient: " + ex.StackTrace);
				
				if (objrecipientsfile != null)
				{
					panelLoading.Visible = false;
					objrecipientsfile.Close();
					objrecipientsfile.Dispose();
				}
			}
		}

		/// <summary>
		/// Same parsing and column rules as Readrecipient, but for lstMaillingList, which is always
		/// cleared first. It does not sort and does not set emailaddresscol; the filters find this
		/// list's address column before they run.
		/// </summary>
		private void ReadFromCSV(string filename, int RowTitleOpt)
		{
			StreamReader objrecipientsfile = null;
			try
			{
				objrecipientsfile = new StreamReader(filename);
				bool firstline = true;
				int j = 0;
				int recipients;
				List<string[]> CSVLines = new List<string[]>();
				int columnnumber = 0;

				lstMaillingList.Items.Clear();
				lstMaillingList.Columns.Clear();

				panelLoading_Filter.Left = lstMaillingList.Left + (lstMaillingList.Width / 2) - (panelLoading_Filter.Width / 2);
				panelLoading_Filter.Top = lstMaillingList.Top + (lstMaillingList.Height / 2) - (panelLoading_Filter.Height / 2);
				lblFilter.Text = "Loading ... ";
				lblFilter.Left = pictureBox2.Width + ((panelLoading_Filter.Width - pictureBox2.Width) / 2) - (lblFilter.Width / 2);
				// Unlike Readrecipient, the panel is shown before the file is read, because there
				// is no mismatch prompt in this path.
				panelLoading_Filter.Visible = true;
				Application.DoEvents();

				string[] lines = File.ReadAllLines(filename);
				recipients = 0;
				foreach (string line in lines)
				{
					string[] columns = CsvComma.Split(line);
					for (int i = 0; i < columns.Length; i++)
						if (!String.IsNullOrEmpty(columns[i]))
						{
							CSVLines.Add(columns);
							recipients++;
							break;
						}
				}

				if (recipients > 0)
				{
					string[] colstring = CSVLines[0];
					if (firstline)
					{
						if (colstring[colstring.Length - 1].Trim() == "")
							columnnumber = colstring.Length - 1;
						else
							columnnumber = colstring.Length;
						if (columnnumber > 1)
						{
							if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
							{
								colstring[0] = colstring[0].Replace("\"", "");
								lstMaillingList.Columns.Add("       " + colstring[0]);
								j = 1;
								for (; j < columnnumber; j++)
								{
									colstring[j] = colstring[j].Replace("\"", "");
									lstMaillingList.Columns.Add(colstring[j]);
								}
							}
							else
							{
								lstMaillingList.Columns.Add("       Column-00");
								j = 1;
								for (; j < columnnumber; j++)
									lstMaillingList.Columns.Add("Column-" + j.ToString("00"));
							}
						}
						else
						{
							if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
								lstMaillingList.Columns.Add("       " + colstring[0]);
							else
								lstMaillingList.Columns.Add("        Email Address");
							lstMaillingList.Columns[0].Width = 200;
						}
						j = 0;
						for (; j < columnnumber; j++)
							lstMaillingList.Columns[j].Width = 200;
						firstline = false;
					}

					int counter = 0;

					int irow;
					if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
						irow = 1;
					else
						irow = 0;

					ListViewItem[] ItemArray;
					if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
						ItemArray = new ListViewItem[recipients - 1];
					else
						ItemArray = new ListViewItem[recipients];

					// Rows are built as in Readrecipient, but the label is not updated per row;
					// DoEvents still runs on every 100th index.
					for (int i = irow; i < recipients; i++)
					{
						if (i % 100 == 0)
							Application.DoEvents();
						colstring = CSVLines[i];
						colstring[0] = colstring[0].Replace("\"", "");

						ListViewItem item = new ListViewItem(colstring[0]);
						if (colstring.Length > 1)
						{
							j = 1;
							for (; j < lstMaillingList.Columns.Count; j++)
							{
								if (j < columnnumber && j < colstring.Length)
								{
									colstring[j] = colstring[j].Replace("\"", "");
									item.SubItems.Add(colstring[j]);
								}
								else
									item.SubItems.Add("");
							}
						}
						else
						{
							j = 1;
							for (; j < lstMaillingList.Columns.Count; j++)
								item.SubItems.Add("");
						}
						item.ImageIndex = 1;
						ItemArray[counter] =  item;
						counter++;
					}

					int checkcounter = 0;
					if (counter > 0)
					{
						if (RowTitleOpt == (int)RecipientHeaderRows.RecipientHeaderRowsYes)
							recipients--;

						if (recipients > counter)
						{
							counter--;
							checkcounter = recipients - counter;
							for (int i = 0; i < checkcounter; i++)
							{
								ListViewItem item = new ListViewItem("");
								j = 1;
								for (; j < lstMaillingList.Columns.Count; j++)
									item.SubItems.Add("");
								item.ImageIndex = 1;
								ItemArray[counter + i] =  item;
							}
						}

						lstMaillingList.BeginUpdate();
						lstMaillingList.Items.AddRange(ItemArray);
						lstMaillingList.EndUpdate();

						if (checkcounter > 0)
						{
							for (int i = counter; i < (counter + checkcounter); i++)
								lstMaillingList.Items.RemoveAt(counter);
						}
					}
				}
				objrecipientsfile.Close();
				objrecipientsfile.Dispose();
				// lblTotalRecipients starts at the loaded row count, and each Filter method
				// rewrites it after removing rows.
				lblTotalRecipients.Text = lstMaillingList.Items.Count.ToString();

				panelLoading_Filter.Visible = false;
			}
			catch (IOException ex)
			{
				MessageBox.Show(ex.Message, "Open Mailing List from Repository", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("ReadFromCSV: " + ex.StackTrace);
				if (objrecipientsfile != null)
				{
					panelLoading_Filter.Visible = false;
					objrecipientsfile.Close();
					objrecipientsfile.Dispose();
				}
			}
		}

		/// <summary>
		/// Removes from lstMaillingList every row whose address appears in the spam file. The
		/// file's entries are listed in listBox5, and lblTotalRecipients, lblTotalSpam and
		/// lblTotalMissed are updated. On any exception the error is shown and logged and the
		/// reader is closed; rows already removed stay removed.
		/// </summary>
		private void FilterSpam(string FileName)
		{
			StreamReader objSpamsfile = null;
			try
			{
				objSpamsfile = new StreamReader(FileName);
				int RowCount = 0;
				
				List<string> serverEntries = new List<string>();
				List<string> lstRecipients = new List<string>();
				string quote = Convert.ToString('"');

				while (!objSpamsfile.EndOfStream)
				{
					var line = objSpamsfile.ReadLine();
					var values = line.Split(',');
					string emailaddress = values[0];
					if (emailaddress != "")
					{
						if ((emailaddress.Substring(0, 1) == quote) && (emailaddress.Substring(emailaddress.Length - 1) == quote))
							serverEntries.Add(emailaddress.Substring(1, emailaddress.Length - 2));
						else
							serverEntries.Add(emailaddress);
						// serverEntries[RowCount] is the entry just added, because RowCount counts
						// the entries kept so far.
						listBox5.Items.Add(serverEntries[RowCount]);
						RowCount++;
					}
				}
				objSpamsfile.Close();

                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    // emailaddresscol gives the address column; 0 reads the item's own text, which
                    // is the first column.
                    if (emailaddresscol == 0)
                        lstRecipients.Add(lstMaillingList.Items[i].Text);
                    else
                        lstRecipients.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                }

                // Except returns the list's addresses that are not in the file, with duplicates
                // collapsed and an exact, case-sensitive match. For example, list a, b, c and file
                // b, d give a and c.
                List<string> result = lstRecipients.Except(serverEntries).ToList();
                // listBox1 is shared by all five filters and cleared here, so it lists only this
                // run's removals, and its count feeds the totals below.
                listBox1.Items.Clear();
                // A row is removed when its address is absent from result, meaning the file names
                // it. The index steps back after RemoveAt so the row that slid into position i is
                // checked too. For example, rows a, b, b with file b remove both b rows and put b
                // into listBox1 twice.
                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    int index = 0;
                    if (emailaddresscol == 0)
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].SubItems[emailaddresscol].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                }
				lblTotalRecipients.Text = lstMaillingList.Items.Count.ToString();
				lblTotalSpam.Text = listBox1.Items.Count.ToString();
				// Missed is the number of file entries minus the rows removed, so 10 entries that
				// removed 7 rows give 3. Duplicate rows each count as removed, so the figure can
				// fall below the number of entries that matched nothing, even below zero.
				lblTotalMissed.Text = (RowCount - listBox1.Items.Count).ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Filtering Spam email", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("FilterSpam: " + ex.StackTrace);
				if (objSpamsfile != null)
					objSpamsfile.Close();
			}
		}

		/// <summary>
		/// Same steps as FilterSpam for the unsubscribe file, with the entries shown in listBox6
		/// and the removed count in lblTotalUnsubscribe.
		/// </summary>
		private void FilterUnsubscribe(string FileName)
		{
			StreamReader objUnsubscribesfile = null;
			try
			{
				objUnsubscribesfile = new StreamReader(FileName);
				int RowCount = 0;
				
				List<string> serverEntries = new List<string>();
				List<string> lstRecipients = new List<string>();
				string quote = Convert.ToString('"');

				while (!objUnsubscribesfile.EndOfStream)
				{
					var line = objUnsubscribesfile.ReadLine();
					var values = line.Split(',');
					string emailaddress = values[0];
					if (emailaddress != "")
					{
						if ((emailaddress.Substring(0, 1) == quote) && (emailaddress.Substring(emailaddress.Length - 1) == quote))
							serverEntries.Add(emailaddress.Substring(1, emailaddress.Length - 2));
						else
							serverEntries.Add(emailaddress);
						listBox6.Items.Add(serverEntries[RowCount]);
						RowCount++;
					}
				}
				objUnsubscribesfile.Close();

                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    if (emailaddresscol == 0)
                        lstRecipients.Add(lstMaillingList.Items[i].Text);
                    else
                        lstRecipients.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                }

                List<string> result = lstRecipients.Except(serverEntries).ToList();
                listBox1.Items.Clear();
                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    int index = 0;
                    if (emailaddresscol == 0)
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].SubItems[emailaddresscol].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                }
				lblTotalRecipients.Text = lstMaillingList.Items.Count.ToString();
				lblTotalUnsubscribe.Text = listBox1.Items.Count.ToString();
				lblTotalMissed.Text = (RowCount - listBox1.Items.Count).ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Filtering unsubscribe email", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("FilterUnsubscribe: " + ex.StackTrace);
				if (objUnsubscribesfile != null)
					objUnsubscribesfile.Close();
			}
		}

		/// <summary>
		/// Same steps as FilterSpam for the blocked file, with the entries shown in listBox2 and
		/// the removed count in lblTotalBlocked.
		/// </summary>
		private void FilterBlocked(string FileName)
		{
			StreamReader objBlockedsfile = null;
			try
			{
				objBlockedsfile = new StreamReader(FileName);
				int RowCount = 0;
				
				List<string> serverEntries = new List<string>();
				List<string> lstRecipients = new List<string>();
				string quote = Convert.ToString('"');

				while (!objBlockedsfile.EndOfStream)
				{
					var line = objBlockedsfile.ReadLine();
					var values = line.Split(',');
					string emailaddress = values[0];
					if (emailaddress != "")
					{
						if ((emailaddress.Substring(0, 1) == quote) && (emailaddress.Substring(emailaddress.Length - 1) == quote))
							serverEntries.Add(emailaddress.Substring(1, emailaddress.Length - 2));
						else
							serverEntries.Add(emailaddress);
						listBox2.Items.Add(serverEntries[RowCount]);
						RowCount++;
					}
				}
				objBlockedsfile.Close();

                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    if (emailaddresscol == 0)
                        lstRecipients.Add(lstMaillingList.Items[i].Text);
                    else
                        lstRecipients.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                }

                List<string> result = lstRecipients.Except(serverEntries).ToList();
                listBox1.Items.Clear();
                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    int index = 0;
                    if (emailaddresscol == 0)
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].SubItems[emailaddresscol].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                }
				lblTotalRecipients.Text = lstMaillingList.Items.Count.ToString();
				lblTotalBlocked.Text = listBox1.Items.Count.ToString();
				lblTotalMissed.Text = (RowCount - listBox1.Items.Count).ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Filtering Blocked email", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("FilterBlocked: " + ex.StackTrace);
				if (objBlockedsfile != null)
					objBlockedsfile.Close();
			}
		}

		/// <summary>
		/// Returns the position of search in _list by exact, case-sensitive comparison, or -1 when
		/// it is absent or the list is null. Each call scans from the start, so a filter over n
		/// rows and m kept addresses does up to n times m comparisons.
		/// </summary>
		private int GetItemIndex(string search, List<string> _list)
		{
			if (_list == null)
				return -1;
			else
				return _list.IndexOf(search);
		}

		/// <summary>
		/// Like FilterSpam for the bounces file, but an entry is kept only if
		/// ValidEmail.IsValidEmailAddress accepts it after quote removal. Kept entries are shown in
		/// listBox3 and the removed count goes to lblTotalBounces. Rejected entries are not counted
		/// in RowCount, so they do not raise the missed total.
		/// </summary>
		private void FilterBounces(string FileName)
		{
			try
			{
				StreamReader objBounces = new StreamReader(FileName);
				int RowCount = 0;

				List<string> serverEntries = new List<string>();
				List<string> lstRecipients = new List<string>();
				string quote = Convert.ToString('"');
				while (!objBounces.EndOfStream)
				{
					// An error on one line is shown and logged, and reading goes on with the next
					// line. The FilterBounces-1 and FilterBounces-2 log tags tell a single-line
					// error apart from a failure of the whole filter.
					try
					{
						var line = objBounces.ReadLine();
						var values = line.Split(',');
						string emailaddress = values[0];
						if (emailaddress != "")
						{
							if ((emailaddress.Substring(0, 1) == quote) && (emailaddress.Substring(emailaddress.Length - 1) == quote))
							{
								if (ValidEmail.IsValidEmailAddress(emailaddress.Substring(1, emailaddress.Length - 2)))
								{
									serverEntries.Add(emailaddress.Substring(1, emailaddress.Length - 2));
									listBox3.Items.Add(serverEntries[RowCount]);
									RowCount++;
								}
							}
							else
							{
								if (ValidEmail.IsValidEmailAddress(emailaddress))
								{
									serverEntries.Add(emailaddress);
									listBox3.Items.Add(serverEntries[RowCount]);
									RowCount++;
								}
							}
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "Filtering Bounces email", MessageBoxButtons.OK, MessageBoxIcon.Error);
						SystemErrorLogWrite("FilterBounces-1: " + ex.StackTrace);
					}
				}
				objBounces.Close();

                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    if (emailaddresscol == 0)
                        lstRecipients.Add(lstMaillingList.Items[i].Text);
                    else
                        lstRecipients.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                }

                List<string> result = lstRecipients.Except(serverEntries).ToList();
                listBox1.Items.Clear();
                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    int index = 0;
                    if (emailaddresscol == 0)
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].SubItems[emailaddresscol].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                }
                lblTotalRecipients.Text = lstMaillingList.Items.Count.ToString();
                lblTotalBounces.Text = listBox1.Items.Count.ToString();
                lblTotalMissed.Text = (RowCount - listBox1.Items.Count).ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Filtering Bounces email", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("FilterBounces-2: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// True only when both strings are equal by ordinal, case-sensitive comparison; two nulls
		/// also count as equal.
		/// </summary>
		private static bool FindItem(String bk, String listtofind)
		{
			if (bk == listtofind)
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Same steps as FilterSpam for the invalid-address file, with entries shown in listBox4
		/// and the removed count in lblTotalInvalid. Entries are not checked with ValidEmail here.
		/// </summary>
		private void FilterInvalid(string FileName)
		{
			StreamReader objInvalidsfile = null;
			try
			{
				objInvalidsfile = new StreamReader(FileName);
				int RowCount = 0;

				List<string> serverEntries = new List<string>();
				List<string> lstRecipients = new List<string>();
				string quote = Convert.ToString('"');
				while (!objInvalidsfile.EndOfStream)
				{
					var line = objInvalidsfile.ReadLine();
					var values = line.Split(',');
					string emailaddress = values[0];
					if (emailaddress != "")
					{
						if ((emailaddress.Substring(0, 1) == quote) && (emailaddress.Substring(emailaddress.Length - 1) == quote))
							serverEntries.Add(emailaddress.Substring(1, emailaddress.Length - 2));
						else
							serverEntries.Add(emailaddress);
						listBox4.Items.Add(serverEntries[RowCount]);
						RowCount++;
					}
				}
				objInvalidsfile.Close();

                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    if (emailaddresscol == 0)
                        lstRecipients.Add(lstMaillingList.Items[i].Text);
                    else
                        lstRecipients.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                }

                List<string> result = lstRecipients.Except(serverEntries).ToList();
                listBox1.Items.Clear();
                for (int i = 0; i < lstMaillingList.Items.Count; i++)
                {
                    int index = 0;
                    if (emailaddresscol == 0)
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        index = GetItemIndex(lstMaillingList.Items[i].SubItems[emailaddresscol].Text, result);
                        if (index == -1)
                        {
                            listBox1.Items.Add(lstMaillingList.Items[i].SubItems[emailaddresscol].Text);
                            lstMaillingList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                }
				lblTotalRecipients.Text = lstMaillingList.Items.Count.ToString();
				lblTotalInvalid.Text = listBox1.Items.Count.ToString();
				lblTotalMissed.Text = (RowCount - listBox1.Items.Count).ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Filtering invalid email", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("FilterInvalid: " + ex.StackTrace);
				if (objInvalidsfile != null)
					objInvalidsfile.Close();
			}
		}

		/// <summary>
		/// Hides the five list boxes that show filter-file entries; listBox1, which holds the
		/// removed addresses, is left as it is.
		/// </summary>
		private void switchoffcriteria()
		{
			listBox2.Visible = false;
			listBox3.Visible = false;
			listBox4.Visible = false;
			listBox5.Visible = false;
			listBox6.Visible = false;
		}

		/// <summary>
		/// Rewrites recipientremarks.db in the settings folder next to the executable, one line per
		/// row of RecipientComment with its three columns joined by semicolons. GetUpperBound(0) is
		/// the last row index, so a table of 3 rows writes rows 0 to 2.
		/// </summary>
		private void UpdateRecipientComments()
		{
			try
			{
				string dirpath = Path.GetDirectoryName(Application.ExecutablePath);
				DirectoryInfo dirsettings = new DirectoryInfo(dirpath + @"\\settings\\");
				// Creating the StreamWriter empties any existing file at once, so if writing fails
				// part-way the earlier contents are already gone.
				StreamWriter outputFile = new StreamWriter(dirsettings + "recipientremarks.db");
				if (File.Exists(dirsettings + "recipientremarks.db"))
				{
					for (int i = 0; i <= RecipientComment.GetUpperBound(0); i++)
					{
						outputFile.WriteLine(RecipientComment[i, 0] + ";" + RecipientComment[i, 1] + ";" + RecipientComment[i, 2]);
					}
				}
				outputFile.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Update Recipient Comments", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("UpdateRecipientComments: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Rewrites settings.db from the current fields and then passes it to EncryptFile. Each
		/// section starts with a header line and its values follow by position, so changing the
		/// order or count of lines changes the file's format.
		/// </summary>
		private void UpdateSettings()
		{
			try
			{
				string dirpath = Path.GetDirectoryName(Application.ExecutablePath);
				DirectoryInfo dirsettings = new DirectoryInfo(dirpath + @"\\settings\\");
				StreamWriter outputFile = new StreamWriter(dirsettings + "settings.db");
				if (File.Exists(dirsettings + "settings.db"))
				{
					// Connections
					for (int i = 0; i < listsmtpserver.Count; i++)
					{
						// The Connections: marker is written before each server, so n servers give
						// n blocks of six lines, and no servers give no such block.
						outputFile.WriteLine("Connections:");
						outputFile.WriteLine(listsmtpserver[i].SmtpServer);
						outputFile.WriteLine(listsmtpserver[i].SmtpUserName);
						outputFile.WriteLine(listsmtpserver[i].SmtpPassword);
						outputFile.WriteLine(listsmtpserver[i].SmtpPort.ToString());
						outputFile.WriteLine(listsmtpserver[i].ChosenFlag);
					}

					// Email
					outputFile.WriteLine("Email:");
					outputFile.WriteLine(SenderEmail);
					outputFile.WriteLine(SenderName);
					outputFile.WriteLine(SenderCompany);

					// Mailer
					outputFile.WriteLine("Mailer:");
					outputFile.WriteLine(DeliveryTimeout);
					outputFile.WriteLine(RetryInterval);
					outputFile.WriteLine(AttemptsSend);
					outputFile.WriteLine(TotalMessagePerhour);
					outputFile.WriteLine(UseDomainThrottle.ToString());
					outputFile.WriteLine(DeliveryOption);
					// Wizard
					outputFile.WriteLine("wizardshow:");
					outputFile.WriteLine(WizardShow);
					// Filter files
					outputFile.WriteLine("Filter:");
					outputFile.WriteLine(blockedFName);
					outputFile.WriteLine(bouncesFName);
					outputFile.WriteLine(invalidFName);
					outputFile.WriteLine(spamFName);
					outputFile.WriteLine(unsubscribeFName);
				}
				outputFile.Close();
				// The writer is closed first, so every line is flushed and the file released
				// before its path is given to EncryptFile.
				EncryptFile(dirsettings + "settings.db");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Update Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("UpdateSettings: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Rewrites settings.db with fixed starting values and no Connections or Filter sections,
		/// then encrypts it as UpdateSettings does. The six Mailer lines fill, in order, the
		/// positions UpdateSettings uses for DeliveryTimeout, RetryInterval, AttemptsSend,
		/// TotalMessagePerhour, UseDomainThrottle and DeliveryOption.
		/// </summary>
		private void UpdateDefaultSettings()
		{
			try
			{
				string dirpath = Path.GetDirectoryName(Application.ExecutablePath);
				DirectoryInfo dirsettings = new DirectoryInfo(dirpath + @"\\settings\\");
				StreamWriter outputFile = new StreamWriter(dirsettings + "settings.db");
				if (File.Exists(dirsettings + "settings.db"))
				{
					// Email
					outputFile.WriteLine("Email:");
					outputFile.WriteLine("myemail@emailhost.com");
					outputFile.WriteLine("My Name");
					outputFile.WriteLine("My Company");

					// Mailer
					outputFile.WriteLine("Mailer:");
					outputFile.WriteLine("30");
					outputFile.WriteLine("5");
					outputFile.WriteLine("2");
					outputFile.WriteLine("200");
					outputFile.WriteLine("True");
					outputFile.WriteLine("1");
					// Wizard
					outputFile.WriteLine("wizardshow:");
					outputFile.WriteLine("True");
				}
				outputFile.Close();
				EncryptFile(dirsettings + "settings.db");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Update Default Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemErrorLogWrite("UpdateDefaultSettings: " + ex.StackTrace);
			}
		}


		/// <summary>
		/// Reports whether the file can be opened for reading and writing; an IOException, such as
		/// a sharing violation from another open handle, gives true. FileMode.OpenOrCreate makes an
		/// empty file when none exists. Exceptions that are not IOException, such as
		/// UnauthorizedAccessException, go to the caller.
		/// </summary>
		private static bool FileInUse(string path)
		{
			try
			{
				using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate))
				{
				}
				return false;
			}
			catch (IOException)
			{
				return true;
			}
		}
	}
}
