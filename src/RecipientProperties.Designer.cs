namespace AutoMailer
{
    partial class RecipientProperties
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
            this.lblSenderName = new System.Windows.Forms.Label();
            this.txtSenderName = new System.Windows.Forms.TextBox();
            this.lblSenderEmail = new System.Windows.Forms.Label();
            this.txtSenderEmail = new System.Windows.Forms.TextBox();
            this.lblSenderCompany = new System.Windows.Forms.Label();
            this.txtSenderCompany = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSenderName
            // 
            this.lblSenderName.Location = new System.Drawing.Point(12, 15);
            this.lblSenderName.Name = "lblSenderName";
            this.lblSenderName.Size = new System.Drawing.Size(100, 18);
            this.lblSenderName.TabIndex = 0;
            this.lblSenderName.Text = "Sender name:";
            // 
            // txtSenderName
            // 
            this.txtSenderName.Location = new System.Drawing.Point(118, 12);
            this.txtSenderName.Name = "txtSenderName";
            this.txtSenderName.Size = new System.Drawing.Size(250, 20);
            this.txtSenderName.TabIndex = 1;
            // 
            // lblSenderEmail
            // 
            this.lblSenderEmail.Location = new System.Drawing.Point(12, 45);
            this.lblSenderEmail.Name = "lblSenderEmail";
            this.lblSenderEmail.Size = new System.Drawing.Size(100, 18);
            this.lblSenderEmail.TabIndex = 2;
            this.lblSenderEmail.Text = "Sender e-mail:";
            // 
            // txtSenderEmail
            // 
            this.txtSenderEmail.Location = new System.Drawing.Point(118, 42);
            this.txtSenderEmail.Name = "txtSenderEmail";
            this.txtSenderEmail.Size = new System.Drawing.Size(250, 20);
            this.txtSenderEmail.TabIndex = 3;
            // 
            // lblSenderCompany
            // 
            this.lblSenderCompany.Location = new System.Drawing.Point(12, 75);
            this.lblSenderCompany.Name = "lblSenderCompany";
            this.lblSenderCompany.Size = new System.Drawing.Size(100, 18);
            this.lblSenderCompany.TabIndex = 4;
            this.lblSenderCompany.Text = "Sender company:";
            // 
            // txtSenderCompany
            // 
            this.txtSenderCompany.Location = new System.Drawing.Point(118, 72);
            this.txtSenderCompany.Name = "txtSenderCompany";
            this.txtSenderCompany.Size = new System.Drawing.Size(250, 20);
            this.txtSenderCompany.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(202, 106);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(288, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // RecipientProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 144);
            this.Controls.Add(this.lblSenderName);
            this.Controls.Add(this.txtSenderName);
            this.Controls.Add(this.lblSenderEmail);
            this.Controls.Add(this.txtSenderEmail);
            this.Controls.Add(this.lblSenderCompany);
            this.Controls.Add(this.txtSenderCompany);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecipientProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mailing List Properties";
            this.Load += new System.EventHandler(this.RecipientProperties_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSenderName;
        private System.Windows.Forms.TextBox txtSenderName;
        private System.Windows.Forms.Label lblSenderEmail;
        private System.Windows.Forms.TextBox txtSenderEmail;
        private System.Windows.Forms.Label lblSenderCompany;
        private System.Windows.Forms.TextBox txtSenderCompany;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
