/*
 * Shows the strings in columns in a drop-down and, when OK is pressed with an entry selected,
 * stores that entry's index in colno and closes with DialogResult.OK. The caller must fill columns
 * before the form loads, since they are copied into the list only on Load.
 */
using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Picks one of the column titles in columns; on OK colno is its 0-based index.
    /// </summary>
    public partial class InputBox : Form
    {
        public string[] columns = new string[0];
        public int colno = 0;

        public InputBox()
        {
            InitializeComponent();
        }

        private void InputBox_Load(object sender, EventArgs e)
        {
            try
            {
                cmbColumns.Items.AddRange(columns);
                if (cmbColumns.Items.Count > 0)
                    cmbColumns.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Sort Recipients");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // When columns was empty nothing is selected, so the click does nothing, the
                // dialog stays open and colno keeps 0.
                if (cmbColumns.SelectedIndex < 0)
                    return;
                colno = cmbColumns.SelectedIndex;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Sort Recipients");
            }
        }
    }
}
