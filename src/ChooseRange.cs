using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Picks the rows to check: a range of entry numbers (1 to ToMax) or, when ChooseRangeType is 2,
    /// a date range. The caller reads the outputs after OK.
    /// </summary>
    public partial class ChooseRange : Form
    {
        /// <summary>Number of rows; the highest entry number offered.</summary>
        public int ToMax;
        /// <summary>2 offers a date range besides the entry numbers; any other value offers numbers only.</summary>
        public int ChooseRangeType;
        /// <summary>1 = by entry number (SelectedFrom, SelectedTo), 2 = by date (StartDate, EndDate).</summary>
        public int ChooseType;
        /// <summary>1-based, inclusive.</summary>
        public int SelectedFrom;
        public int SelectedTo;
        /// <summary>Whole days (time 00:00), both inclusive.</summary>
        public DateTime StartDate;
        public DateTime EndDate;

        public ChooseRange()
        {
            InitializeComponent();
        }

        private void ChooseRange_Load(object sender, EventArgs e)
        {
            try
            {
                numFrom.Maximum = ToMax;
                numTo.Maximum = ToMax;
                numTo.Value = ToMax;
                optDate.Enabled = (ChooseRangeType == 2);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Choose Range");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ChooseType = optNumber.Checked ? 1 : 2;
                SelectedFrom = (int)numFrom.Value;
                SelectedTo = (int)numTo.Value;
                StartDate = dtpFrom.Value.Date;
                EndDate = dtpTo.Value.Date;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Choose Range");
            }
        }
    }
}
