using System;
using System.Drawing;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// One text box per column title in Key, filled from and returned in Value (same length);
    /// the title of column emailcol (the address column, -1 if none) is shown in bold. The same
    /// instance may be shown again and then shows the values last entered.
    /// </summary>
    public partial class frmColumn : Form
    {
        public string[] Key = new string[0];
        public string[] Value = new string[0];
        public int emailcol = -1;

        private TextBox[] fields = new TextBox[0];

        public frmColumn()
        {
            InitializeComponent();
        }

        private void frmColumn_Load(object sender, EventArgs e)
        {
            try
            {
                pnlFields.Controls.Clear();
                fields = new TextBox[Key.Length];
                for (int i = 0; i < Key.Length; i++)
                {
                    Label lbl = new Label();
                    lbl.Location = new Point(0, i * 28 + 3);
                    lbl.Size = new Size(130, 18);
                    lbl.Text = Key[i];
                    if (i == emailcol)
                        lbl.Font = new Font(lbl.Font, FontStyle.Bold);

                    fields[i] = new TextBox();
                    fields[i].Location = new Point(136, i * 28);
                    fields[i].Size = new Size(220, 20);
                    fields[i].Text = Value[i];

                    pnlFields.Controls.Add(lbl);
                    pnlFields.Controls.Add(fields[i]);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Add Recipient");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < fields.Length; i++)
                    Value[i] = fields[i].Text;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Add Recipient");
            }
        }
    }
}
