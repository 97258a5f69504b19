using System;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Shows the technical error log: one row per line "date \t time \t message", as
    /// frmMain.SystemErrorLogWrite writes it.
    /// </summary>
    public partial class frmDebug : Form
    {
        /// <summary>Path of the error log; set before ShowDialog.</summary>
        public string SystemErrorLogFileName;

        public frmDebug()
        {
            InitializeComponent();
        }

        private void frmDebug_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (string line in File.ReadAllLines(SystemErrorLogFileName))
                {
                    lstDebug.Items.Add(new ListViewItem(line.Split('\t')));
                }
                lblTotal.Text = "Total entries: " + lstDebug.Items.Count.ToString();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Technical Debugging Log");
            }
        }
    }
}
