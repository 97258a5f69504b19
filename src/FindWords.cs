using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Asks for the words to look for in the recipients' addresses; on OK FindString holds them
    /// as typed, separated by commas.
    /// </summary>
    public partial class FindWords : Form
    {
        public string FindString = "";

        public FindWords()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                FindString = txtWords.Text;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Delete Recipients Containing Text");
            }
        }
    }
}
