namespace AutoMailer
{
    partial class ImportCVSFormat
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
            this.lblFile = new System.Windows.Forms.Label();
            this.txtPreview = new System.Windows.Forms.TextBox();
            this.grpSeparators = new System.Windows.Forms.GroupBox();
            this.chkComma = new System.Windows.Forms.CheckBox();
            this.chkSemicolon = new System.Windows.Forms.CheckBox();
            this.chkTab = new System.Windows.Forms.CheckBox();
            this.chkSpace = new System.Windows.Forms.CheckBox();
            this.chkOther = new System.Windows.Forms.CheckBox();
            this.txtOther = new System.Windows.Forms.TextBox();
            this.chkFirstRow = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSeparators.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Location = new System.Drawing.Point(12, 12);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(456, 18);
            this.lblFile.TabIndex = 0;
            // 
            // txtPreview
            // 
            this.txtPreview.Location = new System.Drawing.Point(12, 34);
            this.txtPreview.Multiline = true;
            this.txtPreview.Name = "txtPreview";
            this.txtPreview.ReadOnly = true;
            this.txtPreview.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtPreview.Size = new System.Drawing.Size(456, 150);
            this.txtPreview.TabIndex = 1;
            this.txtPreview.TabStop = false;
            this.txtPreview.WordWrap = false;
            // 
            // grpSeparators
            // 
            this.grpSeparators.Controls.Add(this.chkComma);
            this.grpSeparators.Controls.Add(this.chkSemicolon);
            this.grpSeparators.Controls.Add(this.chkTab);
            this.grpSeparators.Controls.Add(this.chkSpace);
            this.grpSeparators.Controls.Add(this.chkOther);
            this.grpSeparators.Controls.Add(this.txtOther);
            this.grpSeparators.Location = new System.Drawing.Point(12, 192);
            this.grpSeparators.Name = "grpSeparators";
            this.grpSeparators.Size = new System.Drawing.Size(456, 50);
            this.grpSeparators.TabIndex = 2;
            this.grpSeparators.TabStop = false;
            this.grpSeparators.Text = "Fields are separated by";
            // 
            // chkComma
            // 
            this.chkComma.Checked = true;
            this.chkComma.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkComma.Location = new System.Drawing.Point(10, 20);
            this.chkComma.Name = "chkComma";
            this.chkComma.Size = new System.Drawing.Size(70, 20);
            this.chkComma.TabIndex = 0;
            this.chkComma.Text = "Comma";
            // 
            // chkSemicolon
            // 
            this.chkSemicolon.Location = new System.Drawing.Point(82, 20);
            this.chkSemicolon.Name = "chkSemicolon";
            this.chkSemicolon.Size = new System.Drawing.Size(82, 20);
            this.chkSemicolon.TabIndex = 1;
            this.chkSemicolon.Text = "Semicolon";
            // 
            // chkTab
            // 
            this.chkTab.Location = new System.Drawing.Point(166, 20);
            this.chkTab.Name = "chkTab";
            this.chkTab.Size = new System.Drawing.Size(50, 20);
            this.chkTab.TabIndex = 2;
            this.chkTab.Text = "Tab";
            // 
            // chkSpace
            // 
            this.chkSpace.Location = new System.Drawing.Point(220, 20);
            this.chkSpace.Name = "chkSpace";
            this.chkSpace.Size = new System.Drawing.Size(62, 20);
            this.chkSpace.TabIndex = 3;
            this.chkSpace.Text = "Space";
            // 
            // chkOther
            // 
            this.chkOther.Location = new System.Drawing.Point(286, 20);
            this.chkOther.Name = "chkOther";
            this.chkOther.Size = new System.Drawing.Size(60, 20);
            this.chkOther.TabIndex = 4;
            this.chkOther.Text = "Other:";
            // 
            // txtOther
            // 
            this.txtOther.Location = new System.Drawing.Point(350, 19);
            this.txtOther.Name = "txtOther";
            this.txtOther.Size = new System.Drawing.Size(96, 20);
            this.txtOther.TabIndex = 5;
            // 
            // chkFirstRow
            // 
            this.chkFirstRow.Location = new System.Drawing.Point(12, 250);
            this.chkFirstRow.Name = "chkFirstRow";
            this.chkFirstRow.Size = new System.Drawing.Size(456, 20);
            this.chkFirstRow.TabIndex = 3;
            this.chkFirstRow.Text = "The first row holds the column titles";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(302, 280);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(388, 280);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // ImportCVSFormat
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 318);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtPreview);
            this.Controls.Add(this.grpSeparators);
            this.Controls.Add(this.chkFirstRow);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportCVSFormat";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Mailing List - CSV Format";
            this.Load += new System.EventHandler(this.ImportCVSFormat_Load);
            this.grpSeparators.ResumeLayout(false);
            this.grpSeparators.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtPreview;
        private System.Windows.Forms.GroupBox grpSeparators;
        private System.Windows.Forms.CheckBox chkComma;
        private System.Windows.Forms.CheckBox chkSemicolon;
        private System.Windows.Forms.CheckBox chkTab;
        private System.Windows.Forms.CheckBox chkSpace;
        private System.Windows.Forms.CheckBox chkOther;
        private System.Windows.Forms.TextBox txtOther;
        private System.Windows.Forms.CheckBox chkFirstRow;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
