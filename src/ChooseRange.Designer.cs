namespace AutoMailer
{
    partial class ChooseRange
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
            this.optNumber = new System.Windows.Forms.RadioButton();
            this.numFrom = new System.Windows.Forms.NumericUpDown();
            this.lblNumberTo = new System.Windows.Forms.Label();
            this.numTo = new System.Windows.Forms.NumericUpDown();
            this.optDate = new System.Windows.Forms.RadioButton();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTo)).BeginInit();
            this.SuspendLayout();
            // 
            // optNumber
            // 
            this.optNumber.Checked = true;
            this.optNumber.Location = new System.Drawing.Point(12, 14);
            this.optNumber.Name = "optNumber";
            this.optNumber.Size = new System.Drawing.Size(90, 20);
            this.optNumber.TabIndex = 0;
            this.optNumber.TabStop = true;
            this.optNumber.Text = "Entries from";
            this.optNumber.UseVisualStyleBackColor = true;
            // 
            // numFrom
            // 
            this.numFrom.Location = new System.Drawing.Point(108, 13);
            this.numFrom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFrom.Name = "numFrom";
            this.numFrom.Size = new System.Drawing.Size(110, 22);
            this.numFrom.TabIndex = 1;
            this.numFrom.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblNumberTo
            // 
            this.lblNumberTo.Location = new System.Drawing.Point(224, 16);
            this.lblNumberTo.Name = "lblNumberTo";
            this.lblNumberTo.Size = new System.Drawing.Size(22, 16);
            this.lblNumberTo.TabIndex = 2;
            this.lblNumberTo.Text = "to";
            // 
            // numTo
            // 
            this.numTo.Location = new System.Drawing.Point(252, 13);
            this.numTo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTo.Name = "numTo";
            this.numTo.Size = new System.Drawing.Size(110, 22);
            this.numTo.TabIndex = 3;
            this.numTo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // optDate
            // 
            this.optDate.Location = new System.Drawing.Point(12, 46);
            this.optDate.Name = "optDate";
            this.optDate.Size = new System.Drawing.Size(90, 20);
            this.optDate.TabIndex = 4;
            this.optDate.Text = "Dates from";
            this.optDate.UseVisualStyleBackColor = true;
            // 
            // dtpFrom
            // 
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(108, 45);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(110, 22);
            this.dtpFrom.TabIndex = 5;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Location = new System.Drawing.Point(224, 48);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(22, 16);
            this.lblDateTo.TabIndex = 6;
            this.lblDateTo.Text = "to";
            // 
            // dtpTo
            // 
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Location = new System.Drawing.Point(252, 45);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(110, 22);
            this.dtpTo.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(206, 84);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(287, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ChooseRange
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(374, 119);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.optDate);
            this.Controls.Add(this.numTo);
            this.Controls.Add(this.lblNumberTo);
            this.Controls.Add(this.numFrom);
            this.Controls.Add(this.optNumber);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseRange";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Range";
            this.Load += new System.EventHandler(this.ChooseRange_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton optNumber;
        private System.Windows.Forms.NumericUpDown numFrom;
        private System.Windows.Forms.Label lblNumberTo;
        private System.Windows.Forms.NumericUpDown numTo;
        private System.Windows.Forms.RadioButton optDate;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label lblDateTo;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
