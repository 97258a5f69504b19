namespace AutoMailer
{
    partial class frmSetting_Filter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblBlocked = new System.Windows.Forms.Label();
            this.txtBlocked = new System.Windows.Forms.TextBox();
            this.btnBlocked = new System.Windows.Forms.Button();
            this.lblBounces = new System.Windows.Forms.Label();
            this.txtBounces = new System.Windows.Forms.TextBox();
            this.btnBounces = new System.Windows.Forms.Button();
            this.lblInvalid = new System.Windows.Forms.Label();
            this.txtInvalid = new System.Windows.Forms.TextBox();
            this.btnInvalid = new System.Windows.Forms.Button();
            this.lblSpam = new System.Windows.Forms.Label();
            this.txtSpam = new System.Windows.Forms.TextBox();
            this.btnSpam = new System.Windows.Forms.Button();
            this.lblUnsubscribe = new System.Windows.Forms.Label();
            this.txtUnsubscribe = new System.Windows.Forms.TextBox();
            this.btnUnsubscribe = new System.Windows.Forms.Button();
            this.grpCriteria = new System.Windows.Forms.GroupBox();
            this.chkStepByStep = new System.Windows.Forms.CheckBox();
            this.chkShowCriteria = new System.Windows.Forms.CheckBox();
            this.grpMailServer = new System.Windows.Forms.GroupBox();
            this.lstMailServer = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpCriteria.SuspendLayout();
            this.grpMailServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBlocked
            // 
            this.lblBlocked.AutoSize = true;
            this.lblBlocked.Location = new System.Drawing.Point(12, 18);
            this.lblBlocked.Name = "lblBlocked";
            this.lblBlocked.Text = "Blocked e-mails:";
            // 
            // txtBlocked
            // 
            this.txtBlocked.Location = new System.Drawing.Point(110, 15);
            this.txtBlocked.Name = "txtBlocked";
            this.txtBlocked.Size = new System.Drawing.Size(320, 20);
            this.txtBlocked.TabIndex = 0;
            // 
            // btnBlocked
            // 
            this.btnBlocked.Location = new System.Drawing.Point(436, 14);
            this.btnBlocked.Name = "btnBlocked";
            this.btnBlocked.Size = new System.Drawing.Size(30, 22);
            this.btnBlocked.TabIndex = 1;
            this.btnBlocked.Tag = this.txtBlocked;
            this.btnBlocked.Text = "...";
            this.btnBlocked.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblBounces
            // 
            this.lblBounces.AutoSize = true;
            this.lblBounces.Location = new System.Drawing.Point(12, 47);
            this.lblBounces.Name = "lblBounces";
            this.lblBounces.Text = "Bounces:";
            // 
            // txtBounces
            // 
            this.txtBounces.Location = new System.Drawing.Point(110, 44);
            this.txtBounces.Name = "txtBounces";
            this.txtBounces.Size = new System.Drawing.Size(320, 20);
            this.txtBounces.TabIndex = 2;
            // 
            // btnBounces
            // 
            this.btnBounces.Location = new System.Drawing.Point(436, 43);
            this.btnBounces.Name = "btnBounces";
            this.btnBounces.Size = new System.Drawing.Size(30, 22);
            this.btnBounces.TabIndex = 3;
            this.btnBounces.Tag = this.txtBounces;
            this.btnBounces.Text = "...";
            this.btnBounces.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblInvalid
            // 
            this.lblInvalid.AutoSize = true;
            this.lblInvalid.Location = new System.Drawing.Point(12, 76);
            this.lblInvalid.Name = "lblInvalid";
            this.lblInvalid.Text = "Invalid e-mails:";
            // 
            // txtInvalid
            // 
            this.txtInvalid.Location = new System.Drawing.Point(110, 73);
            this.txtInvalid.Name = "txtInvalid";
            this.txtInvalid.Size = new System.Drawing.Size(320, 20);
            this.txtInvalid.TabIndex = 4;
            // 
            // btnInvalid
            // 
            this.btnInvalid.Location = new System.Drawing.Point(436, 72);
            this.btnInvalid.Name = "btnInvalid";
            this.btnInvalid.Size = new System.Drawing.Size(30, 22);
            this.btnInvalid.TabIndex = 5;
            this.btnInvalid.Tag = this.txtInvalid;
            this.btnInvalid.Text = "...";
            this.btnInvalid.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblSpam
            // 
            this.lblSpam.AutoSize = true;
            this.lblSpam.Location = new System.Drawing.Point(12, 105);
            this.lblSpam.Name = "lblSpam";
            this.lblSpam.Text = "Spam reports:";
            // 
            // txtSpam
            // 
            this.txtSpam.Location = new System.Drawing.Point(110, 102);
            this.txtSpam.Name = "txtSpam";
            this.txtSpam.Size = new System.Drawing.Size(320, 20);
            this.txtSpam.TabIndex = 6;
            // 
            // btnSpam
            // 
            this.btnSpam.Location = new System.Drawing.Point(436, 101);
            this.btnSpam.Name = "btnSpam";
            this.btnSpam.Size = new System.Drawing.Size(30, 22);
            this.btnSpam.TabIndex = 7;
            this.btnSpam.Tag = this.txtSpam;
            this.btnSpam.Text = "...";
            this.btnSpam.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblUnsubscribe
            // 
            this.lblUnsubscribe.AutoSize = true;
            this.lblUnsubscribe.Location = new System.Drawing.Point(12, 134);
            this.lblUnsubscribe.Name = "lblUnsubscribe";
            this.lblUnsubscribe.Text = "Unsubscribes:";
            // 
            // txtUnsubscribe
            // 
            this.txtUnsubscribe.Location = new System.Drawing.Point(110, 131);
            this.txtUnsubscribe.Name = "txtUnsubscribe";
            this.txtUnsubscribe.Size = new System.Drawing.Size(320, 20);
            this.txtUnsubscribe.TabIndex = 8;
            // 
            // btnUnsubscribe
            // 
            this.btnUnsubscribe.Location = new System.Drawing.Point(436, 130);
            this.btnUnsubscribe.Name = "btnUnsubscribe";
            this.btnUnsubscribe.Size = new System.Drawing.Size(30, 22);
            this.btnUnsubscribe.TabIndex = 9;
            this.btnUnsubscribe.Tag = this.txtUnsubscribe;
            this.btnUnsubscribe.Text = "...";
            this.btnUnsubscribe.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // grpCriteria
            // 
            this.grpCriteria.Controls.Add(this.chkStepByStep);
            this.grpCriteria.Controls.Add(this.chkShowCriteria);
            this.grpCriteria.Location = new System.Drawing.Point(12, 165);
            this.grpCriteria.Name = "grpCriteria";
            this.grpCriteria.Size = new System.Drawing.Size(180, 100);
            this.grpCriteria.Text = "Filter criteria";
            // 
            // chkStepByStep
            // 
            this.chkStepByStep.AutoCheck = false;
            this.chkStepByStep.AutoSize = true;
            this.chkStepByStep.Location = new System.Drawing.Point(10, 25);
            this.chkStepByStep.Name = "chkStepByStep";
            this.chkStepByStep.Text = "Step by step";
            // 
            // chkShowCriteria
            // 
            this.chkShowCriteria.AutoCheck = false;
            this.chkShowCriteria.AutoSize = true;
            this.chkShowCriteria.Location = new System.Drawing.Point(10, 50);
            this.chkShowCriteria.Name = "chkShowCriteria";
            this.chkShowCriteria.Text = "Show filter criteria";
            // 
            // grpMailServer
            // 
            this.grpMailServer.Controls.Add(this.lstMailServer);
            this.grpMailServer.Location = new System.Drawing.Point(200, 165);
            this.grpMailServer.Name = "grpMailServer";
            this.grpMailServer.Size = new System.Drawing.Size(266, 100);
            this.grpMailServer.Text = "Mail servers";
            // 
            // lstMailServer
            // 
            this.lstMailServer.Location = new System.Drawing.Point(10, 20);
            this.lstMailServer.Name = "lstMailServer";
            this.lstMailServer.Size = new System.Drawing.Size(246, 69);
            this.lstMailServer.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(310, 280);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(391, 280);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            // 
            // frmSetting_Filter
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 315);
            this.Controls.Add(this.lblBlocked);
            this.Controls.Add(this.txtBlocked);
            this.Controls.Add(this.btnBlocked);
            this.Controls.Add(this.lblBounces);
            this.Controls.Add(this.txtBounces);
            this.Controls.Add(this.btnBounces);
            this.Controls.Add(this.lblInvalid);
            this.Controls.Add(this.txtInvalid);
            this.Controls.Add(this.btnInvalid);
            this.Controls.Add(this.lblSpam);
            this.Controls.Add(this.txtSpam);
            this.Controls.Add(this.btnSpam);
            this.Controls.Add(this.lblUnsubscribe);
            this.Controls.Add(this.txtUnsubscribe);
            this.Controls.Add(this.btnUnsubscribe);
            this.Controls.Add(this.grpCriteria);
            this.Controls.Add(this.grpMailServer);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetting_Filter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Settings";
            this.Load += new System.EventHandler(this.frmSetting_Filter_Load);
            this.grpCriteria.ResumeLayout(false);
            this.grpCriteria.PerformLayout();
            this.grpMailServer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblBlocked;
        private System.Windows.Forms.TextBox txtBlocked;
        private System.Windows.Forms.Button btnBlocked;
        private System.Windows.Forms.Label lblBounces;
        private System.Windows.Forms.TextBox txtBounces;
        private System.Windows.Forms.Button btnBounces;
        private System.Windows.Forms.Label lblInvalid;
        private System.Windows.Forms.TextBox txtInvalid;
        private System.Windows.Forms.Button btnInvalid;
        private System.Windows.Forms.Label lblSpam;
        private System.Windows.Forms.TextBox txtSpam;
        private System.Windows.Forms.Button btnSpam;
        private System.Windows.Forms.Label lblUnsubscribe;
        private System.Windows.Forms.TextBox txtUnsubscribe;
        private System.Windows.Forms.Button btnUnsubscribe;
        private System.Windows.Forms.GroupBox grpCriteria;
        private System.Windows.Forms.CheckBox chkStepByStep;
        private System.Windows.Forms.CheckBox chkShowCriteria;
        private System.Windows.Forms.GroupBox grpMailServer;
        private System.Windows.Forms.ListBox lstMailServer;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
