/*
 * Shows three numbered step rows, each with a button and a hidden picture box over the button's
 * area. Buttons and picture boxes are public so the owning form can wire their clicks and show a
 * tick when a step is done. StartPosition is Manual, so the owner places the window.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// The step-by-step window beside the main window: 1 message, 2 recipients, 3 send. Each step
    /// has a button that opens its panel and, in the same place, a tick shown once it is done;
    /// frmMain.CreateWizard wires them (btnStep, picWizard).
    /// </summary>
    public class wizards : Form
    {
        public wizards()
        {
            InitializeComponent();

            // One 16×16 bitmap is shared by all three picture boxes. The tick is a line with
            // anti-aliasing and a 3-pixel green pen, drawn from (2,8) down to (6,12) and then up
            // to (14,3).
            Bitmap tick = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(tick))
            using (Pen pen = new Pen(Color.Green, 3))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLines(pen, new Point[] { new Point(2, 8), new Point(6, 12), new Point(14, 3) });
            }
            picStep1.Image = tick;
            picStep2.Image = tick;
            picStep3.Image = tick;
        }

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
            this.lblStep1 = new System.Windows.Forms.Label();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.lblStep3 = new System.Windows.Forms.Label();
            this.btnStep1 = new System.Windows.Forms.Button();
            this.btnStep2 = new System.Windows.Forms.Button();
            this.btnStep3 = new System.Windows.Forms.Button();
            this.picStep1 = new System.Windows.Forms.PictureBox();
            this.picStep2 = new System.Windows.Forms.PictureBox();
            this.picStep3 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // lblStep1
            // 
            this.lblStep1.Location = new System.Drawing.Point(10, 14);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(130, 20);
            this.lblStep1.Text = "1. Write the message";
            // 
            // lblStep2
            // 
            this.lblStep2.Location = new System.Drawing.Point(10, 49);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(130, 20);
            this.lblStep2.Text = "2. Load the recipients";
            // 
            // lblStep3
            // 
            this.lblStep3.Location = new System.Drawing.Point(10, 84);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(130, 20);
            this.lblStep3.Text = "3. Send";
            // 
            // btnStep1
            // 
            this.btnStep1.Location = new System.Drawing.Point(145, 10);
            this.btnStep1.Name = "btnStep1";
            this.btnStep1.Size = new System.Drawing.Size(75, 25);
            this.btnStep1.TabIndex = 0;
            this.btnStep1.Text = "Message";
            // 
            // btnStep2
            // 
            this.btnStep2.Location = new System.Drawing.Point(145, 45);
            this.btnStep2.Name = "btnStep2";
            this.btnStep2.Size = new System.Drawing.Size(75, 25);
            this.btnStep2.TabIndex = 1;
            this.btnStep2.Text = "Recipients";
            // 
            // btnStep3
            // 
            this.btnStep3.Location = new System.Drawing.Point(145, 80);
            this.btnStep3.Name = "btnStep3";
            this.btnStep3.Size = new System.Drawing.Size(75, 25);
            this.btnStep3.TabIndex = 2;
            this.btnStep3.Text = "Send";
            // 
            // picStep1
            // 
            this.picStep1.Location = new System.Drawing.Point(174, 14);
            this.picStep1.Name = "picStep1";
            this.picStep1.Size = new System.Drawing.Size(16, 16);
            this.picStep1.Visible = false;
            // 
            // picStep2
            // 
            this.picStep2.Location = new System.Drawing.Point(174, 49);
            this.picStep2.Name = "picStep2";
            this.picStep2.Size = new System.Drawing.Size(16, 16);
            this.picStep2.Visible = false;
            // 
            // picStep3
            // 
            this.picStep3.Location = new System.Drawing.Point(174, 84);
            this.picStep3.Name = "picStep3";
            this.picStep3.Size = new System.Drawing.Size(16, 16);
            this.picStep3.Visible = false;
            // 
            // wizards
            // 
            this.ClientSize = new System.Drawing.Size(230, 115);
            this.Controls.Add(this.lblStep1);
            this.Controls.Add(this.lblStep2);
            this.Controls.Add(this.lblStep3);
            this.Controls.Add(this.btnStep1);
            this.Controls.Add(this.btnStep2);
            this.Controls.Add(this.btnStep3);
            this.Controls.Add(this.picStep1);
            this.Controls.Add(this.picStep2);
            this.Controls.Add(this.picStep3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wizards";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Wizard";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblStep1;
        private System.Windows.Forms.Label lblStep2;
        private System.Windows.Forms.Label lblStep3;
        public System.Windows.Forms.Button btnStep1;
        public System.Windows.Forms.Button btnStep2;
        public System.Windows.Forms.Button btnStep3;
        public System.Windows.Forms.PictureBox picStep1;
        public System.Windows.Forms.PictureBox picStep2;
        public System.Windows.Forms.PictureBox picStep3;
    }
}
