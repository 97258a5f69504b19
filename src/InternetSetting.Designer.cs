namespace AutoMailer
{
    partial class InternetSetting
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
            this.grpServers = new System.Windows.Forms.GroupBox();
            this.lstServers = new System.Windows.Forms.ListView();
            this.colServer = new System.Windows.Forms.ColumnHeader();
            this.colPort = new System.Windows.Forms.ColumnHeader();
            this.colUserName = new System.Windows.Forms.ColumnHeader();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.grpDelivery = new System.Windows.Forms.GroupBox();
            this.rbSMTP = new System.Windows.Forms.RadioButton();
            this.rbDirect = new System.Windows.Forms.RadioButton();
            this.lblRetryInterval = new System.Windows.Forms.Label();
            this.numRetryInterval = new System.Windows.Forms.NumericUpDown();
            this.lblDeliveryTimeout = new System.Windows.Forms.Label();
            this.numDeliveryTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblAttemptsSend = new System.Windows.Forms.Label();
            this.numAttemptsSend = new System.Windows.Forms.NumericUpDown();
            this.lblMessagePerhour = new System.Windows.Forms.Label();
            this.numMessagePerhour = new System.Windows.Forms.NumericUpDown();
            this.chkDomainThrottle = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpServers.SuspendLayout();
            this.grpDelivery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRetryInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeliveryTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAttemptsSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMessagePerhour)).BeginInit();
            this.SuspendLayout();
            // 
            // grpServers
            // 
            this.grpServers.Controls.Add(this.lstServers);
            this.grpServers.Controls.Add(this.lblServer);
            this.grpServers.Controls.Add(this.txtServer);
            this.grpServers.Controls.Add(this.lblPort);
            this.grpServers.Controls.Add(this.numPort);
            this.grpServers.Controls.Add(this.lblUserName);
            this.grpServers.Controls.Add(this.txtUserName);
            this.grpServers.Controls.Add(this.lblPassword);
            this.grpServers.Controls.Add(this.txtPassword);
            this.grpServers.Controls.Add(this.btnAdd);
            this.grpServers.Controls.Add(this.btnUpdate);
            this.grpServers.Controls.Add(this.btnRemove);
            this.grpServers.Location = new System.Drawing.Point(12, 12);
            this.grpServers.Name = "grpServers";
            this.grpServers.Size = new System.Drawing.Size(456, 260);
            this.grpServers.TabIndex = 0;
            this.grpServers.Text = "SMTP servers (tick the ones to send through)";
            // 
            // lstServers
            // 
            this.lstServers.CheckBoxes = true;
            this.lstServers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colServer, this.colPort, this.colUserName });
            this.lstServers.FullRowSelect = true;
            this.lstServers.HideSelection = false;
            this.lstServers.Location = new System.Drawing.Point(10, 20);
            this.lstServers.MultiSelect = false;
            this.lstServers.Name = "lstServers";
            this.lstServers.Size = new System.Drawing.Size(436, 120);
            this.lstServers.TabIndex = 0;
            this.lstServers.View = System.Windows.Forms.View.Details;
            this.lstServers.SelectedIndexChanged += new System.EventHandler(this.lstServers_SelectedIndexChanged);
            // 
            // colServer
            // 
            this.colServer.Text = "Server";
            this.colServer.Width = 220;
            // 
            // colPort
            // 
            this.colPort.Text = "Port";
            this.colPort.Width = 60;
            // 
            // colUserName
            // 
            this.colUserName.Text = "User name";
            this.colUserName.Width = 150;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(10, 151);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server:";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(80, 148);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(200, 20);
            this.txtServer.TabIndex = 1;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(290, 151);
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Port:";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(325, 148);
            this.numPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(70, 20);
            this.numPort.TabIndex = 2;
            this.numPort.Value = new decimal(new int[] { 25, 0, 0, 0 });
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(10, 177);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(80, 174);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(200, 20);
            this.txtUserName.TabIndex = 3;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(10, 203);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(80, 200);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            this.txtPassword.TabIndex = 4;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(80, 228);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(161, 228);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 6;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(242, 228);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // grpDelivery
            // 
            this.grpDelivery.Controls.Add(this.rbSMTP);
            this.grpDelivery.Controls.Add(this.rbDirect);
            this.grpDelivery.Controls.Add(this.lblRetryInterval);
            this.grpDelivery.Controls.Add(this.numRetryInterval);
            this.grpDelivery.Controls.Add(this.lblDeliveryTimeout);
            this.grpDelivery.Controls.Add(this.numDeliveryTimeout);
            this.grpDelivery.Controls.Add(this.lblAttemptsSend);
            this.grpDelivery.Controls.Add(this.numAttemptsSend);
            this.grpDelivery.Controls.Add(this.lblMessagePerhour);
            this.grpDelivery.Controls.Add(this.numMessagePerhour);
            this.grpDelivery.Controls.Add(this.chkDomainThrottle);
            this.grpDelivery.Location = new System.Drawing.Point(12, 280);
            this.grpDelivery.Name = "grpDelivery";
            this.grpDelivery.Size = new System.Drawing.Size(456, 150);
            this.grpDelivery.TabIndex = 1;
            this.grpDelivery.Text = "Delivery";
            // 
            // rbSMTP
            // 
            this.rbSMTP.AutoSize = true;
            this.rbSMTP.Location = new System.Drawing.Point(10, 20);
            this.rbSMTP.Name = "rbSMTP";
            this.rbSMTP.TabIndex = 0;
            this.rbSMTP.Text = "Send through the chosen SMTP servers";
            // 
            // rbDirect
            // 
            this.rbDirect.AutoSize = true;
            this.rbDirect.Location = new System.Drawing.Point(10, 43);
            this.rbDirect.Name = "rbDirect";
            this.rbDirect.TabIndex = 1;
            this.rbDirect.Text = "Deliver directly to the recipients' mail servers";
            // 
            // lblRetryInterval
            // 
            this.lblRetryInterval.AutoSize = true;
            this.lblRetryInterval.Location = new System.Drawing.Point(10, 73);
            this.lblRetryInterval.Name = "lblRetryInterval";
            this.lblRetryInterval.Text = "Retry interval (seconds):";
            // 
            // numRetryInterval
            // 
            this.numRetryInterval.Location = new System.Drawing.Point(160, 71);
            this.numRetryInterval.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numRetryInterval.Name = "numRetryInterval";
            this.numRetryInterval.Size = new System.Drawing.Size(70, 20);
            this.numRetryInterval.TabIndex = 2;
            // 
            // lblDeliveryTimeout
            // 
            this.lblDeliveryTimeout.AutoSize = true;
            this.lblDeliveryTimeout.Location = new System.Drawing.Point(10, 99);
            this.lblDeliveryTimeout.Name = "lblDeliveryTimeout";
            this.lblDeliveryTimeout.Text = "Delivery timeout (seconds):";
            // 
            // numDeliveryTimeout
            // 
            this.numDeliveryTimeout.Location = new System.Drawing.Point(160, 97);
            this.numDeliveryTimeout.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numDeliveryTimeout.Name = "numDeliveryTimeout";
            this.numDeliveryTimeout.Size = new System.Drawing.Size(70, 20);
            this.numDeliveryTimeout.TabIndex = 3;
            // 
            // lblAttemptsSend
            // 
            this.lblAttemptsSend.AutoSize = true;
            this.lblAttemptsSend.Location = new System.Drawing.Point(250, 73);
            this.lblAttemptsSend.Name = "lblAttemptsSend";
            this.lblAttemptsSend.Text = "Attempts to send:";
            // 
            // numAttemptsSend
            // 
            this.numAttemptsSend.Location = new System.Drawing.Point(376, 71);
            this.numAttemptsSend.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numAttemptsSend.Name = "numAttemptsSend";
            this.numAttemptsSend.Size = new System.Drawing.Size(70, 20);
            this.numAttemptsSend.TabIndex = 4;
            // 
            // lblMessagePerhour
            // 
            this.lblMessagePerhour.AutoSize = true;
            this.lblMessagePerhour.Location = new System.Drawing.Point(250, 99);
            this.lblMessagePerhour.Name = "lblMessagePerhour";
            this.lblMessagePerhour.Text = "Messages per hour:";
            // 
            // numMessagePerhour
            // 
            this.numMessagePerhour.Location = new System.Drawing.Point(376, 97);
            this.numMessagePerhour.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numMessagePerhour.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numMessagePerhour.Name = "numMessagePerhour";
            this.numMessagePerhour.Size = new System.Drawing.Size(70, 20);
            this.numMessagePerhour.TabIndex = 5;
            // 
            // chkDomainThrottle
            // 
            this.chkDomainThrottle.AutoSize = true;
            this.chkDomainThrottle.Location = new System.Drawing.Point(10, 123);
            this.chkDomainThrottle.Name = "chkDomainThrottle";
            this.chkDomainThrottle.TabIndex = 6;
            this.chkDomainThrottle.Text = "Throttle per domain";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(312, 442);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(393, 442);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // InternetSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 477);
            this.Controls.Add(this.grpServers);
            this.Controls.Add(this.grpDelivery);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InternetSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Settings";
            this.Load += new System.EventHandler(this.InternetSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRetryInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeliveryTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAttemptsSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMessagePerhour)).EndInit();
            this.grpServers.ResumeLayout(false);
            this.grpServers.PerformLayout();
            this.grpDelivery.ResumeLayout(false);
            this.grpDelivery.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpServers;
        private System.Windows.Forms.ListView lstServers;
        private System.Windows.Forms.ColumnHeader colServer;
        private System.Windows.Forms.ColumnHeader colPort;
        private System.Windows.Forms.ColumnHeader colUserName;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.GroupBox grpDelivery;
        private System.Windows.Forms.RadioButton rbSMTP;
        private System.Windows.Forms.RadioButton rbDirect;
        private System.Windows.Forms.Label lblRetryInterval;
        private System.Windows.Forms.NumericUpDown numRetryInterval;
        private System.Windows.Forms.Label lblDeliveryTimeout;
        private System.Windows.Forms.NumericUpDown numDeliveryTimeout;
        private System.Windows.Forms.Label lblAttemptsSend;
        private System.Windows.Forms.NumericUpDown numAttemptsSend;
        private System.Windows.Forms.Label lblMessagePerhour;
        private System.Windows.Forms.NumericUpDown numMessagePerhour;
        private System.Windows.Forms.CheckBox chkDomainThrottle;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
