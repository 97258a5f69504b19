/*
 * A dialog that takes five filter-list file names, two flags and three parallel mail-server arrays
 * through public fields. Load puts them into the controls. Each browse button picks a file for the
 * text box held in its Tag. OK copies only the five paths back and closes with DialogResult.OK,
 * while Cancel leaves every field as it was handed in.
 */
using System;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Chooses the five filter-list files (blocked, bounces, invalid, spam reports, unsubscribes).
    /// The filter criteria and mail servers handed in are only shown.
    /// </summary>
    public partial class frmSetting_Filter : Form
    {
        public string blockedFName;
        public string bouncesFName;
        public string invalidFName;
        public string spamFName;
        public string unsubscribeFName;
        public bool stepbystepcriteria;
        public bool showfiltercriteria;
        public string[] mailserver;
        public string[] mailserverUserName;
        public string[] mailserverPassword;

        public frmSetting_Filter()
        {
            InitializeComponent();
        }

        private void frmSetting_Filter_Load(object sender, EventArgs e)
        {
            try
            {
                txtBlocked.Text = blockedFName;
                txtBounces.Text = bouncesFName;
                txtInvalid.Text = invalidFName;
                txtSpam.Text = spamFName;
                txtUnsubscribe.Text = unsubscribeFName;
                chkStepByStep.Checked = stepbystepcriteria;
                chkShowCriteria.Checked = showfiltercriteria;
                // The server and user name at the same index are shown as one entry, and the
                // passwords are never displayed. If mailserver is null or mailserverUserName is
                // shorter, the exception shows a message box; the controls filled before it keep
                // their values.
                for (int i = 0; i < mailserver.Length; i++)
                    lstMailServer.Items.Add(mailserver[i] + "  (" + mailserverUserName[i] + ")");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Filter Settings");
            }
        }

        // Each browse button's Tag is the text box it fills.
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                TextBox target = (TextBox)((Button)sender).Tag;
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                // Presetting FileName opens the dialog on the current path. If the user cancels,
                // the text box is unchanged.
                dlg.FileName = target.Text;
                if (dlg.ShowDialog() == DialogResult.OK)
                    target.Text = dlg.FileName;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Filter Settings");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            blockedFName = txtBlocked.Text;
            bouncesFName = txtBounces.Text;
            invalidFName = txtInvalid.Text;
            spamFName = txtSpam.Text;
            unsubscribeFName = txtUnsubscribe.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
