namespace AutoMailer
{
    partial class SaveMessageDialog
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
            this.lblPrompt = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.lstProps = new System.Windows.Forms.ListView();
            this.colList = new System.Windows.Forms.ColumnHeader();
            this.colSenderName = new System.Windows.Forms.ColumnHeader();
            this.colSenderEmail = new System.Windows.Forms.ColumnHeader();
            this.colSenderCompany = new System.Windows.Forms.ColumnHeader();
            this.chkRowTitle = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(12, 12);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(396, 18);
            this.lblPrompt.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(12, 34);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(396, 20);
            this.txtName.TabIndex = 1;
            this.txtName.Visible = false;
            // 
            // lstFiles
            // 
            this.lstFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFiles.Location = new System.Drawing.Point(12, 34);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(396, 212);
            this.lstFiles.TabIndex = 2;
            this.lstFiles.Visible = false;
            this.lstFiles.DoubleClick += new System.EventHandler(this.lstFiles_DoubleClick);
            // 
            // lstProps
            // 
            this.lstProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstProps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colList,
            this.colSenderName,
            this.colSenderEmail,
            this.colSenderCompany});
            this.lstProps.FullRowSelect = true;
            this.lstProps.Location = new System.Drawing.Point(12, 34);
            this.lstProps.Name = "lstProps";
            this.lstProps.Size = new System.Drawing.Size(396, 212);
            this.lstProps.TabIndex = 3;
            this.lstProps.View = System.Windows.Forms.View.Details;
            this.lstProps.Visible = false;
            this.colList.Text = "Mailing List";
            this.colList.Width = 100;
            this.colSenderName.Text = "Sender Name";
            this.colSenderName.Width = 95;
            this.colSenderEmail.Text = "Sender Email";
            this.colSenderEmail.Width = 100;
            this.colSenderCompany.Text = "Sender Company";
            this.colSenderCompany.Width = 95;
            // 
            // chkRowTitle
            // 
            this.chkRowTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkRowTitle.Checked = true;
            this.chkRowTitle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRowTitle.Location = new System.Drawing.Point(12, 254);
            this.chkRowTitle.Name = "chkRowTitle";
            this.chkRowTitle.Size = new System.Drawing.Size(396, 20);
            this.chkRowTitle.TabIndex = 4;
            this.chkRowTitle.Text = "The first row holds the column titles";
            this.chkRowTitle.Visible = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(12, 284);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(80, 26);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(242, 284);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(328, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // SaveMessageDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 320);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.lstProps);
            this.Controls.Add(this.chkRowTitle);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveMessageDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Message";
            this.Load += new System.EventHandler(this.SaveMessageDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.ListBox lstFiles;
        private System.Windows.Forms.ListView lstProps;
        private System.Windows.Forms.ColumnHeader colList;
        private System.Windows.Forms.ColumnHeader colSenderName;
        private System.Windows.Forms.ColumnHeader colSenderEmail;
        private System.Windows.Forms.ColumnHeader colSenderCompany;
        private System.Windows.Forms.CheckBox chkRowTitle;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
