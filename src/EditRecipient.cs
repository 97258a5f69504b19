using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// Lists the addresses of arrchecklist, all checked, and returns the checked ones in
    /// confirmchecklist for deletion. DisplayType 1 is for suspicious addresses, 2 for addresses
    /// matching search words; type 2 also shows AlertFlag (confirm matches before deleting).
    /// </summary>
    public partial class EditRecipient : Form
    {
        public List<string> arrchecklist = new List<string>();
        public List<string> confirmchecklist = new List<string>();
        public int DisplayType;
        public bool AlertFlag;

        public EditRecipient()
        {
            InitializeComponent();
        }

        private void EditRecipient_Load(object sender, EventArgs e)
        {
            try
            {
                chkAlert.Checked = AlertFlag;
                if (DisplayType == 1)
                {
                    Text = "Delete Suspicious Emails";
                    lblInfo.Text = "These addresses look suspicious. The checked ones will be deleted:";
                }
                else
                {
                    Text = "Delete Recipients Containing Text";
                    lblInfo.Text = "These addresses contain the words. The checked ones will be deleted:";
                    chkAlert.Visible = true;
                }
                // arrchecklist may repeat an address; it is listed once.
                HashSet<string> listed = new HashSet<string>();
                foreach (string address in arrchecklist)
                {
                    if (listed.Add(address))
                        chkList.Items.Add(address, true);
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
                confirmchecklist = new List<string>();
                foreach (object item in chkList.CheckedItems)
                    confirmchecklist.Add(item.ToString());
                AlertFlag = chkAlert.Checked;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Text);
            }
        }
    }
}
