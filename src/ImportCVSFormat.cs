using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Asks how the CSV file FileName (full path) being imported is laid out: shows its first
    /// lines; on OK splitstr holds the chosen field separators (for String.Split) and
    /// firstRowTitle whether its first row holds the column titles.
    /// </summary>
    public partial class ImportCVSFormat : Form
    {
        public string FileName = "";
        public string[] splitstr = new string[0];
        public bool firstRowTitle = true;

        public ImportCVSFormat()
        {
            InitializeComponent();
        }

        private void ImportCVSFormat_Load(object sender, EventArgs e)
        {
            try
            {
                lblFile.Text = FileName;
                chkFirstRow.Checked = firstRowTitle;
                // Preview of the first 10 lines
                using (StreamReader sr = new StreamReader(FileName))
                {
                    List<string> lines = new List<string>();
                    while (lines.Count < 10 && !sr.EndOfStream)
                        lines.Add(sr.ReadLine());
                    txtPreview.Text = String.Join(Environment.NewLine, lines.ToArray());
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Import Mailing List");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> separators = new List<string>();
                if (chkComma.Checked)
                    separators.Add(",");
                if (chkSemicolon.Checked)
                    separators.Add(";");
                if (chkTab.Checked)
                    separators.Add("\t");
                if (chkSpace.Checked)
                    separators.Add(" ");
                if (chkOther.Checked && txtOther.Text != "")
                    separators.Add(txtOther.Text);
                splitstr = separators.ToArray();
                firstRowTitle = chkFirstRow.Checked;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Import Mailing List");
            }
        }
    }
}
