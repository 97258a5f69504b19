using System;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Asks for a new file name: InforString is the prompt, sourceFolder the folder whose file
    /// names are already taken (listed for reference); on OK filename holds the typed name.
    /// </summary>
    public partial class EnterName : Form
    {
        public string InforString = "";
        public string sourceFolder = "";
        public string filename = "";

        public EnterName()
        {
            InitializeComponent();
        }

        private void EnterName_Load(object sender, EventArgs e)
        {
            try
            {
                lblInfo.Text = InforString;
                if (Directory.Exists(sourceFolder))
                {
                    string[] found = Directory.GetFiles(sourceFolder);
                    Array.Sort(found, StringComparer.OrdinalIgnoreCase);
                    foreach (string path in found)
                        lstExisting.Items.Add(Path.GetFileName(path));
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Text);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                filename = txtName.Text.Trim();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Text);
            }
        }
    }
}
