using System;
using System.Windows.Forms;

namespace AutoMailer
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Opens the wizard beside the main window. Its buttons open the message, recipients and
        /// send panels; btnStep and picWizard take its buttons and ticks so UpdateWizard shows
        /// the steps done.
        /// </summary>
        private void CreateWizard()
        {
            try
            {
                frmwizards = new wizards();
                btnStep[0] = frmwizards.btnStep1;
                btnStep[1] = frmwizards.btnStep2;
                btnStep[2] = frmwizards.btnStep3;
                picWizard[0] = frmwizards.picStep1;
                picWizard[1] = frmwizards.picStep2;
                picWizard[2] = frmwizards.picStep3;
                btnStep[0].Click += new EventHandler(editorToolStripMenuItem_Click);
                btnStep[1].Click += new EventHandler(recipeintsToolStripMenuItem_Click);
                btnStep[2].Click += new EventHandler(sendMailToolStripMenuItem_Click);
                for (int i = 0; i < wizardstep.Length; i++)
                    UpdateWizard(i, wizardstep[i]);
                frmwizards.FormClosed += new FormClosedEventHandler(frmwizards_FormClosed);

                // Top-right of the main window, where frmMain_Resize keeps it.
                frmwizards.Left = this.Width - frmwizards.Width + this.Left - 5;
                frmwizards.Top = this.Top + 20;
                frmwizards.Show(this);
                WizardCreated = true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Wizard");
                SystemErrorLogWrite("CreateWizard: " + exp.StackTrace.ToString());
            }
        }

        private void frmwizards_FormClosed(object sender, FormClosedEventArgs e)
        {
            WizardCreated = false;
            toolbarWizard.Visible = true;
        }
    }
}
