namespace AutoMailer
{
    partial class frmTemplatePreview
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTemplatePreview));
            this.HTMLPreview = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // HTMLPreview
            // 
            this.HTMLPreview.Location = new System.Drawing.Point(440, 83);
            this.HTMLPreview.MinimumSize = new System.Drawing.Size(20, 20);
            this.HTMLPreview.Name = "HTMLPreview";
            this.HTMLPreview.Size = new System.Drawing.Size(100, 100);
            this.HTMLPreview.TabIndex = 35;
            // 
            // frmTemplatePreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 336);
            this.Controls.Add(this.HTMLPreview);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplatePreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Templates - Preview";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmTemplatePreview_Load);
            this.Resize += new System.EventHandler(this.frmTemplatePreview_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser HTMLPreview;
    }
}
