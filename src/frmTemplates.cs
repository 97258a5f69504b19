/*
 * Lets the user pick an email template from the Templates folder beside the executable, where each
 * subfolder is one template with its own Thumbnail.jpg and the folder also holds a shared
 * Cover.jpg. Templates_Load builds a clickable name list and numbered page labels.
 * DisplayPreviewPage shows up to six thumbnails per page in rows of three, rebuilt from scratch
 * whenever a name label, list-view item or page label changes PageNo. Hovering a thumbnail raises
 * a cover strip with the template name and Use This and Preview buttons, and PageNo, PrevMove and
 * PrevListMove track the current page, the highlighted slot and the selected name. Use This
 * confirms through frmWarning, stores the folder name in selectedHTML and closes the dialog with
 * OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AutoMailer
{
    public class frmTemplates : Form
    {
        /// <summary>
        /// Template folder name chosen with Use This; set only after the warning dialog returns OK,
        /// just before this form's DialogResult becomes OK.
        /// </summary>
        public string selectedHTML;
        /// <summary>
        /// Per-slot controls for the page now shown, indexed by slot 0 to 5, which is also the Tag
        /// of each thumbnail and button; DisplayPreviewPage replaces all five arrays together, so
        /// they always share one length.
        /// </summary>
        private PictureBox[] htmlprev = new PictureBox[0];
        private PictureBox[] htmlcover = new PictureBox[0];
        private Button[] btnUseThis = new Button[0];
        private Button[] btnPreview = new Button[0];
        private Label[] lblName = new Label[0];
        /// <summary>
        /// One label per template folder in panel2, indexed and tagged by the folder's position in
        /// the directory listing, which is also its position in listView1.
        /// </summary>
        private Label[] lblTemplateName = new Label[0];
        /// <summary>
        /// 1-based page number; page P covers folder indexes (P-1)*6 to (P-1)*6+5.
        /// </summary>
        private int PageNo = 1;
        /// <summary>
        /// Count of thumbnails built on the current page, so the next rebuild knows how many to
        /// dispose; zero before the first build.
        /// </summary>
        private int ItemNo;
        /// <summary>
        /// Ceiling of the folder count over six; set in Templates_Load only after the first page
        /// build.
        /// </summary>
        private int totalpage;
        private Label[] lblPage = new Label[0];
        /// <summary>
        /// Index of the name label shown as selected in SteelBlue, or -1 before any has been
        /// clicked.
        /// </summary>
        private int PrevListMove = -1;
        /// <summary>
        /// Slot whose cover strip is showing, or -1 after a page rebuild when none is.
        /// </summary>
        private int PrevMove = -1;
        /// <summary>
        /// Reset to "" together with PrevMove = -1 on every page build; the hover handler uses that
        /// value to skip clearing a previous slot when there is none.
        /// </summary>
        private string PrevFileName = "";
        /// <summary>
        /// Set by a name-label click; it suppresses hover coloring until the next MouseLeave, which
        /// clears it without changing colors.
        /// </summary>
        private bool ClickAction;
        /// <summary>
        /// Set while a page build lets other events run; a page or list click then waits for the
        /// build to end instead of starting another one inside it.
        /// </summary>
        private bool BuildingPage;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Panel panel2;

        public frmTemplates()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the name list, shows page 1, then adds the page labels; the page labels are
        /// placed from label2's designer position before label2 itself is moved below panel1.
        /// </summary>
        private void Templates_Load(object sender, EventArgs e)
        {
            int PositionX, PositionY;

            string ApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
            // Each subfolder of Templates is one template, and its position in this array is the
            // index used throughout the form.
            string[] dirs = Directory.GetDirectories(ApplicationPath + "\\\\" + "Templates\\\\");


            // Kept disabled while items are added and the first page is built, so the user cannot
            // select in it meanwhile.
            listView1.Enabled = false;

            lblTemplateName = new Label[dirs.Length];
            PositionY = 0;
            for (int x = 0; x < dirs.Length; x++)
            {
                // Takes the text after the last backslash, e.g. a folder path ending in
                // \Newsletter gives Newsletter.
                string TemplateName = dirs[x].Substring(dirs[x].LastIndexOf("\\") + 1, dirs[x].Length - dirs[x].LastIndexOf("\\") - 1);
                listView1.Items.Add(TemplateName);

                lblTemplateName[x] = new Label();
                lblTemplateName[x].Font = new Font("Calibri", 12);
                lblTemplateName[x].TextAlign = ContentAlignment.MiddleLeft;
                lblTemplateName[x].Text = TemplateName;
                lblTemplateName[x].BackColor = Color.Gray;
                lblTemplateName[x].ForeColor = Color.White;
                lblTemplateName[x].Left = 0;
                lblTemplateName[x].Top = PositionY;
                lblTemplateName[x].Height = 32;
                lblTemplateName[x].Width = panel2.Width;
                lblTemplateName[x].Tag = x.ToString();
                lblTemplateName[x].Click += new EventHandler(lblTemplateName_Click);
                lblTemplateName[x].MouseMove += new MouseEventHandler(lblTemplateName_MouseMove);
                lblTemplateName[x].MouseLeave += new EventHandler(lblTemplateName_MouseLeave);
                panel2.Controls.Add(lblTemplateName[x]);

                // Stacks labels 33 pixels apart: 32 of height plus a 1-pixel gap.
                PositionY = PositionY + lblTemplateName[x].Height + 1;

     
            }

            // totalpage is still zero here, so this first build takes the six-slot array branch in
            // DisplayPreviewPage.
            DisplayPreviewPage();
            listView1.Enabled = true;

            // Ceiling division: 14 folders give 14 / 6 = 2 with remainder 2, so 3 pages.
            totalpage = dirs.Length / 6;
            if (dirs.Length % 6 > 0) totalpage++;

            // Page labels start 10 pixels right of label2 and 5 below panel1, each 40 apart (36
            // wide plus a 4-pixel gap).
            PositionX = label2.Left + label2.Width + 10;
            PositionY = panel1.Top + panel1.Height + 5;
            lblPage = new Label[totalpage];
            for (int x = 0; x < totalpage; x++)
            {
                lblPage[x] = new Label();
                lblPage[x].AutoSize = false;
                lblPage[x].BackColor = Color.White;
                lblPage[x].Font = new Font("Calibri", 12);
                lblPage[x].Click += new EventHandler(lblPage_Click);
                lblPage[x].MouseMove += new MouseEventHandler(lblPage_MouseMove);
                lblPage[x].MouseLeave += new EventHandler(lblPage_MouseLeave);
                lblPage[x].Width = 36;
                lblPage[x].Height= 36;
                lblPage[x].BorderStyle = BorderStyle.FixedSingle;
                lblPage[x].TextAlign = ContentAlignment.MiddleCenter;
                lblPage[x].Left = PositionX ;
                lblPage[x].Top = PositionY;
                lblPage[x].Text = (x + 1).ToString();
                PositionX = PositionX + 40;
                this.Controls.Add(lblPage[x]);
            }

            // Page 1 starts highlighted to match the first build; with no template folders there
            // are no page labels to mark.
            if (totalpage>0)
            {
                lblPage[0].BackColor = Color.SteelBlue;
                lblPage[0].ForeColor = Color.White;
            }

            label2.Left = panel1.Left;
            label2.Top = panel1.Top + panel1.Height + 10;

        }

        /// <summary>
        /// Tears down the previous page's thumbnails and rebuilds the slots for PageNo from a fresh
        /// directory listing, loading each thumbnail through DisplayWeb; callers set PageNo first.
        /// </summary>
        private void DisplayPreviewPage()
        {
            string ApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
            string[] dirs = Directory.GetDirectories(ApplicationPath + "\\\\" + "Templates\\\\");

            int X, Y,n;

            // Disposing each thumbnail also disposes the cover, buttons and name label nested in
            // it, since WinForms disposes child controls with their parent, and takes it out of
            // panel1.
            for (int x = ItemNo-1; x >= 0; x--)
            {
                // The removed thumbnail and its cover give back the image files they hold open.
                if (htmlprev[x].BackgroundImage != null) htmlprev[x].BackgroundImage.Dispose();
                if (htmlcover[x] != null && htmlcover[x].Image != null) htmlcover[x].Image.Dispose();
                htmlprev[x].Dispose();
            }

            // The last page holds only the remainder, e.g. 14 folders on page 3 give 14 % 6 = 2
            // slots; a remainder of zero means the last page is full.
            if (PageNo==totalpage)
            {
                if (dirs.Length % 6 > 0)
                {
                    htmlprev = new PictureBox[dirs.Length % 6];
                    htmlcover = new PictureBox[dirs.Length % 6];
                    btnUseThis = new Button[dirs.Length % 6];
                    btnPreview = new Button[dirs.Length % 6];
                    lblName = new Label[dirs.Length % 6];
                }
                else
                {
                    htmlprev = new PictureBox[6];
                    htmlcover = new PictureBox[6];
                    btnUseThis = new Button[6];
                    btnPreview = new Button[6];
                    lblName = new Label[6];
                }
            }
            else 
            {
                htmlprev = new PictureBox[6];
                htmlcover = new PictureBox[6];
                btnUseThis = new Button[6];
                btnPreview = new Button[6];
                lblName = new Label[6];
            }
            // Slots start at (50,10) and step 350 pixels across; after the third, X reaches 1100,
            // past 950, so the row wraps 320 pixels down, giving two rows of three.
            X = 50;
            Y = 10;
            n = 0;
            for (int x = 0; x < dirs.Length; x++)
            {
                string TemplateName = dirs[x].Substring(dirs[x].LastIndexOf("\\") + 1, dirs[x].Length - dirs[x].LastIndexOf("\\") - 1);

                // Only folders in this page's window of six are built, e.g. page 2 takes indexes 6
                // to 11, while n counts slots from zero within the page.
                if ((x >= (PageNo - 1) * 6) && (x < ((PageNo - 1) * 6) + 6))
                {
                    htmlprev[n] = new PictureBox();
                    htmlprev[n].Width = 310;
                    htmlprev[n].Height = 310;
                    htmlprev[n].Left = X;
                    htmlprev[n].Top = Y;
                    htmlprev[n].BorderStyle = BorderStyle.FixedSingle;
                    htmlprev[n].Tag = n.ToString();
                    htmlprev[n].SizeMode = PictureBoxSizeMode.CenterImage ;
                    htmlprev[n].MouseMove += new MouseEventHandler(htmlprev_MouseMove);
                    panel1.Controls.Add(htmlprev[n]);
                    // Updated per slot as well as after the loop, so ItemNo matches the slots
                    // built so far while DisplayWeb's DoEvents runs.
                    ItemNo = n + 1;

                    htmlcover[n] = new PictureBox();
                    htmlcover[n].Width = 310;
                    htmlcover[n].Height = 80;
                    htmlcover[n].Left = 0;
                    // The cover sits over the bottom 80 pixels of the 310-pixel thumbnail (230 +
                    // 80 = 310) and stays hidden until that slot is hovered or clicked.
                    htmlcover[n].Top = 230;
                    // A separate Cover.jpg image is loaded per slot, and each is released by the
                    // disposal loop at the top of the next rebuild.
                    htmlcover[n].Image = Image.FromFile(ApplicationPath + "\\\\" + "Templates\\\\" + "Cover.jpg");
                    htmlcover[n].SizeMode = PictureBoxSizeMode.StretchImage;


                    lblName[n] = new Label();
                    lblName[n].Width = 90;
                    lblName[n].Height = 30;
                    lblName[n].Top = 5;
                    lblName[n].ForeColor = Color.LightGray;
                    lblName[n].BackColor = Color.Transparent;
                    lblName[n].AutoSize = true;
                    lblName[n].TextAlign = ContentAlignment.MiddleCenter;
                    lblName[n].Font = new Font("Calibri", 18, FontStyle.Bold);
                    lblName[n].Visible = false;
                    lblName[n].FlatStyle = FlatStyle.Flat;
                    lblName[n].BorderStyle = BorderStyle.None;
                    lblName[n].Text = TemplateName;


                    SizeF TextSize;
                    using (Graphics g = lblName[n].CreateGraphics())
                        TextSize = g.MeasureString(lblName[n].Text, lblName[n].Font);
                    // Centers the name within 300 pixels from its measured width, e.g. text 120
                    // wide gives Left = 90; AutoSize then sizes the label to its text.
                    lblName[n].Left = (300 - Convert.ToInt32(TextSize.Width)) / 2;



                    btnUseThis[n] = new Button();
                    btnPreview[n] = new Button();
                    btnUseThis[n].Width = 90;
                    btnUseThis[n].Height = 30;
                    btnPreview[n].Width = 90;
                    btnPreview[n].Height = 30;
                    // Use This at 60 and Preview at 150, each 90 wide, sit side by side from 60 to
                    // 240 inside the cover, below the name label.
                    btnUseThis[n].Left = 60;
                    btnPreview[n].Left = 150;
                    btnUseThis[n].Top = 40;
                    btnPreview[n].Top = 40;
                    btnPreview[n].Text = "Preview";
                    btnUseThis[n].Text = "Use This";
                    btnUseThis[n].ForeColor = Color.White;
                    btnPreview[n].ForeColor = Color.White;
                    btnUseThis[n].BackColor = Color.DimGray;
                    btnUseThis[n].Font = new Font("Calibri", 10);
                    btnPreview[n].BackColor = Color.DimGray;
                    btnPreview[n].Font = new Font("Calibri", 10);
                    btnUseThis[n].FlatStyle = FlatStyle.Flat;
                    btnUseThis[n].FlatAppearance.BorderSize = 0;
                    btnPreview[n].FlatStyle = FlatStyle.Flat;
                    btnPreview[n].FlatAppearance.BorderSize = 0;
                    // Tags carry the slot number, which the click handlers use to read the
                    // template name from lblName.
                    btnUseThis[n].Tag = n.ToString();
                    btnPreview[n].Tag = n.ToString();
                    btnUseThis[n].Click += new EventHandler(btnUseThis_Click);
                    btnPreview[n].Click += new EventHandler(btnPreview_Click);

                    htmlcover[n].Visible = false;
                    htmlcover[n].Controls.Add(btnUseThis[n]);
                    htmlcover[n].Controls.Add(btnPreview[n]);
                    htmlcover[n].Controls.Add(lblName[n]);
                    // Nesting makes the cover's coordinates relative to the thumbnail, and mouse
                    // moves over the cover go to the cover, not to htmlprev_MouseMove.
                    htmlprev[n].Controls.Add(htmlcover[n]);

                    X = X + 350;
                    if (X >= 950)
                    {
                        Y = Y + 320;
                        X = 50;

                    }

                    DisplayWeb(TemplateName ,n);

                    n++;
                }
            }

            // Hover state is cleared because the old slot controls are gone and PrevMove would
            // otherwise point into the new arrays.
            ItemNo = n;
            PrevMove = -1;
            PrevFileName = "";
        }

        /// <summary>
        /// Only when frmWarning returns OK does it record the slot's template name and set
        /// DialogResult, which closes this form when shown modally; cancelling leaves this form
        /// open.
        /// </summary>
        private void btnUseThis_Click(object sender, EventArgs e)
        {
            frmWarning frmwarning = new frmWarning();
            if (frmwarning.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Button b = sender as Button;
                int idx = Convert.ToInt32(b.Tag.ToString());
                selectedHTML = lblName[idx].Text;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            frmwarning.Dispose();
        }

        /// <summary>
        /// Opens the modal preview for the slot's template name and disposes it on return, leaving
        /// this form's state unchanged.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            Button b = sender as Button;
            int idx = Convert.ToInt32(b.Tag.ToString());

            frmTemplatePreview frmtemplatepreview = new frmTemplatePreview();
            frmtemplatepreview.selectedHTML = lblName[idx].Text;
            frmtemplatepreview.ShowDialog();
            frmtemplatepreview.Dispose();
        }

        /// <summary>
        /// Moves the hover highlight to the thumbnail under the mouse: hides the previous slot's
        /// cover and restores its white back color, then shows this slot's cover, name and buttons
        /// on dim gray. Repeated moves within the same slot do nothing.
        /// </summary>
        private void htmlprev_MouseMove(object sender, EventArgs e)
        {
            string ApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
            string[] dirs = Directory.GetDirectories(ApplicationPath + "\\\\" + "Templates\\\\");

            PictureBox p = sender as PictureBox;
            if (Convert.ToInt32(p.Tag.ToString()) != PrevMove)
            {
                // PrevFileName is "" right after a page build, while PrevMove is -1, so this skips
                // clearing when no slot was highlighted.
                if (PrevFileName != "")
                {
                    htmlprev[PrevMove].BackColor = Color.White;
                    htmlcover[PrevMove].Visible = false;
                }

                PrevMove = Convert.ToInt32(p.Tag.ToString());
                PrevFileName = p.ImageLocation;

                btnUseThis[PrevMove].Visible = true;
                btnPreview[PrevMove].Visible = true;
                lblName[PrevMove].Visible = true;
                htmlcover[PrevMove].Visible = true;
                // The back color shows wherever the centered thumbnail does not fill the 310-pixel
                // box.
                p.BackColor = Color.DimGray;
                // Pumps pending messages so the cover is painted at once.
                Application.DoEvents();
                Application.DoEvents();

            }
        }

        /// <summary>
        /// Jumps to the page holding the clicked template, rebuilds it, shows that template's cover
        /// as if hovered and marks its name label as selected; returns at once while a build is
        /// pumping events.
        /// </summary>
        private void lblTemplateName_Click(object sender, EventArgs e)
        {
            if (BuildingPage) return;
            try 
            {
                Label b = sender as Label;
                int idx = Convert.ToInt32(b.Tag.ToString());

                // Page is the ceiling of (idx+1)/6, e.g. idx 6 gives 7 / 6 = 1 plus 1 for the
                // remainder, page 2, while idx 5 gives 6 / 6 = 1 with no remainder, page 1.
                PageNo = ((idx+1) / 6);
                if ((idx + 1) % 6 > 0 ) PageNo++;

                for (int x = 0; x < totalpage; x++)
                {
                    lblPage[x].BackColor = Color.White;
                    lblPage[x].ForeColor = Color.Black;
                }
                lblPage[PageNo - 1].BackColor = Color.SteelBlue;
                lblPage[PageNo - 1].ForeColor = Color.White;

                DisplayPreviewPage();

                string ApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
                string[] dirs = Directory.GetDirectories(ApplicationPath + "\\\\" + "Templates\\\\");

                int slot;
                // Slot within the page equals idx mod 6, e.g. idx 11 gives 12 % 6 = 0 so slot 5,
                // and idx 7 gives 8 % 6 - 1 = 1.
                if ((idx + 1) % 6 != 0) slot = ((idx + 1) % 6) - 1; else slot = 5;
                    
                // Set after DisplayPreviewPage because the rebuild resets PrevMove to -1; with it
                // set, the next hover clears this slot.
                PrevMove = slot;
                PrevFileName = htmlprev[slot].ImageLocation;

                btnUseThis[slot].Visible = true;
                btnPreview[slot].Visible = true;
                lblName[slot].Visible = true;
                htmlcover[slot].Visible = true;
                htmlprev[slot].BackColor = Color.DimGray;
                Application.DoEvents();
                Application.DoEvents();


                if (PrevListMove>=0)
                {
                    lblTemplateName[PrevListMove].BackColor = Color.Gray;
                    lblTemplateName[PrevListMove].ForeColor = Color.White;
                }

                b.BackColor = Color.SteelBlue;
                b.ForeColor = Color.White;
                PrevListMove = Convert.ToInt32(b.Tag.ToString());
                ClickAction = true;

            }
            catch (Exception ex)
            {
                // Failures such as a missing Thumbnail.jpg or Cover.jpg during the rebuild are
                // shown to the user instead of propagating.
                MessageBox.Show(ex.Message, "Templates", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Restores gray on leaving an unselected label; the first leave after a click only clears
        /// ClickAction and leaves colors as they are.
        /// </summary>
        private void lblTemplateName_MouseLeave(object sender, EventArgs e)
        {
            Label b = sender as Label;
            if (!ClickAction)
            {
                if (Convert.ToInt32(b.Tag.ToString()) != PrevListMove)
                {
                    b.BackColor = Color.Gray;
                    b.ForeColor = Color.White;
                }
            }
            else ClickAction = false;
        }

        /// <summary>
        /// Light gray hover on unselected labels, skipped while ClickAction is set.
        /// </summary>
        private void lblTemplateName_MouseMove(object sender, EventArgs e)
        {
            if (!ClickAction)
            {
                Label b = sender as Label;
                if (Convert.ToInt32(b.Tag.ToString()) != PrevListMove)
                {
                    b.BackColor = Color.LightGray;
                    b.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Clears any other hover first, so at most one non-current page label is light gray while
        /// the current page keeps SteelBlue; a label's Text is its 1-based page number.
        /// </summary>
        private void lblPage_MouseMove(object sender, EventArgs e)
        {
            for (int x = 0; x < lblPage.Length; x++)
            {
                if (PageNo != x + 1)
                {
                    lblPage[x].BackColor = Color.White;
                    lblPage[x].ForeColor = Color.Black;
                }
            }

            Label b = sender as Label;
            if (Convert.ToInt32(b.Text) != PageNo) b.BackColor = Color.LightGray;


        }

        private void lblPage_MouseLeave(object sender, EventArgs e)
        {
            for (int x = 0; x < lblPage.Length; x++)
            {
                if (PageNo != x + 1)
                {
                    lblPage[x].BackColor = Color.White;
                    lblPage[x].ForeColor = Color.Black;
                }
            }

        }

        /// <summary>
        /// Returns during a build's DoEvents; otherwise marks the clicked label current, takes
        /// PageNo from its text and rebuilds, even when that page is already shown.
        /// </summary>
        private void lblPage_Click(object sender, EventArgs e)
        {
            if (BuildingPage) return;
            for (int x = 0; x < lblPage.Length; x++)
            {
                lblPage[x].BackColor = Color.White;
                lblPage[x].ForeColor = Color.Black;
            }
            Label b = sender as Label;
            b.BackColor = Color.SteelBlue;
            b.ForeColor = Color.White;
            PageNo = Convert.ToInt32(b.Text);
            DisplayPreviewPage();


        }

        /// <summary>
        /// Loads the template's Thumbnail.jpg as the slot's centered background on white, then
        /// pumps events so the page fills in slot by slot.
        /// </summary>
        private void DisplayWeb(string TemplateName, int Index)
        {
            string ApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);

            htmlprev[Index].BackgroundImage = Image.FromFile(ApplicationPath + "\\\\" + "Templates\\\\" + TemplateName + "\\Thumbnail.jpg");
            htmlprev[Index].BackgroundImageLayout = ImageLayout.Center;

            htmlprev[Index].BackColor = Color.White;

            Padding p = new Padding();
            p.All = 5;
            htmlprev[Index].Padding = p;

            // Clicks queued during a build are handled inside this DoEvents and dropped by the
            // guard, not replayed after the build.
            BuildingPage = true;
            Application.DoEvents();
            BuildingPage = false;
        }

        /// <summary>
        /// Prefixes every "images/" in the text with foldername, e.g. foldername "Basic/" turns
        /// "images/a.png" into "Basic/images/a.png"; foldername is joined as is, so it must end
        /// with its own separator.
        /// </summary>
        private string ConvertImages(string foldername, string originalText)
        {
            string result = originalText.Replace("images/", foldername + "images/");
            return result;
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fits the list, name panel and preview panel to the form height less 100 pixels, puts
        /// panel1 5 pixels right of the list filling the remaining width less 20, and aligns Cancel
        /// to panel1's right edge just below it; page labels placed in Templates_Load are not moved
        /// here.
        /// </summary>
        private void Templates_Resize(object sender, EventArgs e)
        {
            panel2.Height = this.Height - listView1.Top - 100;            

            listView1.Height = this.Height - listView1.Top - 100;
            panel1.Width = this.Width - listView1.Width - 20;
            panel1.Height = listView1.Height;
            panel1.Left = listView1.Left + listView1.Width + 5;
            panel1.Top = listView1.Top;

            btnCancel.Left = panel1.Left + panel1.Width - btnCancel.Width;
            btnCancel.Top = panel1.Top + panel1.Height + 5;

        }

        /// <summary>
        /// Same page arithmetic as lblTemplateName_Click for the selected item, without the slot
        /// highlight; nothing happens when the selection is cleared, and any exception is
        /// discarded.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (listView1.SelectedItems.Count >= 1)
                {
                    int idx = listView1.SelectedIndices[0];

                    PageNo = ((idx + 1) / 6);
                    if ((idx + 1) % 6 > 0) PageNo++;

                    for (int x = 0; x < totalpage; x++)
                    {
                        lblPage[x].BackColor = Color.White;
                        lblPage[x].ForeColor = Color.Black;
                    }
                    lblPage[PageNo - 1].BackColor = Color.SteelBlue;
                    lblPage[PageNo - 1].ForeColor = Color.White;

                    DisplayPreviewPage();
                }

            }
            catch (Exception)
            { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel2 is added to Controls ahead of listView1 at the same location and size, so it lies
        /// above it in z-order and its name labels are what the user sees.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTemplates));
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(832, 545);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Close this window";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(221, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(809, 490);
            this.panel1.TabIndex = 10;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "itemback.jpg");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(218, 637);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 23);
            this.label2.TabIndex = 11;
            this.label2.Text = "Page :";
            // 
            // listView1
            // 
            this.listView1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView1.BackColor = System.Drawing.Color.DimGray;
            this.listView1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.ForeColor = System.Drawing.Color.White;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(5, 12);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(210, 150);
            this.listView1.StateImageList = this.imageList1;
            this.listView1.TabIndex = 12;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(5, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(210, 150);
            this.panel2.TabIndex = 13;
            // 
            // frmTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(983, 660);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Templates";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Templates_Load);
            this.Resize += new System.EventHandler(this.Templates_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
