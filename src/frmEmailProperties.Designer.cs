namespace AutoMailer
{
    partial class frmEmailProperties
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
            this.lblSenderEmail = new System.Windows.Forms.Label();
            this.txtSenderEmail = new System.Windows.Forms.TextBox();
            this.lblSenderName = new System.Windows.Forms.Label();
            this.txtSenderName = new System.Windows.Forms.TextBox();
            this.lblSenderCompany = new System.Windows.Forms.Label();
            this.txtSenderCompany = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSenderEmail
            // 
            this.lblSenderEmail.AutoSize = true;
            this.lblSenderEmail.Location = new System.Drawing.Point(12, 15);
            this.lblSenderEmail.Name = "lblSenderEmail";
            this.lblSenderEmail.Text = "Sender e-mail:";
            // 
            // txtSenderEmail
            // 
            this.txtSenderEmail.Location = new System.Drawing.Point(110, 12);
            this.txtSenderEmail.Name = "txtSenderEmail";
            this.txtSenderEmail.Size = new System.Drawing.Size(260, 20);
            this.txtSenderEmail.TabIndex = 0;
            // 
            // lblSenderName
            // 
            this.lblSenderName.AutoSize = true;
            this.lblSenderName.Location = new System.Drawing.Point(12, 44);
            this.lblSenderName.Name = "lblSenderName";
            this.lblSenderName.Text = "Sender name:";
            // 
            // txtSenderName
            // 
            this.txtSenderName.Location = new System.Drawing.Point(110, 41);
            this.txtSenderName.Name = "txtSenderName";
            this.txtSenderName.Size = new System.Drawing.Size(260, 20);
            this.txtSenderName.TabIndex = 1;
            // 
            // lblSenderCompany
            // 
            this.lblSenderCompany.AutoSize = true;
            this.lblSenderCompany.Location = new System.Drawing.Point(12, 73);
            this.lblSenderCompany.Name = "lblSenderCompany";
            this.lblSenderCompany.Text = "Company:";
            // 
            // txtSenderCompany
            // 
            this.txtSenderCompany.Location = new System.Drawing.Point(110, 70);
            this.txtSenderCompany.Name = "txtSenderCompany";
            this.txtSenderCompany.Size = new System.Drawing.Size(260, 20);
            this.txtSenderCompany.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(214, 106);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(295, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // frmEmailProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.Controls.Add(this.lblSenderEmail);
            this.Controls.Add(this.txtSenderEmail);
            this.Controls.Add(this.lblSenderName);
            this.Controls.Add(this.txtSenderName);
            this.Controls.Add(this.lblSenderCompany);
            this.Controls.Add(this.txtSenderCompany);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEmailProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Properties";
            this.Load += new System.EventHandler(this.frmEmailProperties_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSenderEmail;
        private System.Windows.Forms.TextBox txtSenderEmail;
        private System.Windows.Forms.Label lblSenderName;
        private System.Windows.Forms.TextBox txtSenderName;
        private System.Windows.Forms.Label lblSenderCompany;
        private System.Windows.Forms.TextBox txtSenderCompany;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
