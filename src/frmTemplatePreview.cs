using System;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace AutoMailer
{
    public partial class frmTemplatePreview : Form
    {
        public string selectedHTML;

        public frmTemplatePreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prefixes each relative "images/" link (one that starts right after a quote, "(" or "="),
        /// so foldername must end with a separator. A web address holding an images folder is
        /// left as it is.
        /// </summary>
        private string ConvertImages(string foldername, string originalText)
        {
            //Return modified text
            string newText = Regex.Replace(originalText, "(?<=[\"'(=])images/", m => foldername + "images/");
            return newText;
        }
        private void frmTemplatePreview_Load(object sender, EventArgs e)
        {
            string execFolder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            DirectoryInfo di = new DirectoryInfo(execFolder + "\\\\" + "Templates" + "\\\\" + selectedHTML + "\\");
            // Template "Promo" is read from Templates\Promo\Promo.html.
            string msgPath = di + selectedHTML + ".html";

            // Read the message contents
            StreamReader sr = new StreamReader(msgPath);
            string strmsg = sr.ReadToEnd();

            //Point relative image links in the html template at the template folder
            strmsg = ConvertImages(execFolder + "\\" + "Templates" + "\\" + selectedHTML + "\\", strmsg);

            // Close the file
            sr.Close();

            Application.DoEvents();

            // DocumentText has no base folder, so images load only through the full paths written
            // in above.
            HTMLPreview.DocumentText = strmsg;

            Application.DoEvents();
        }

        private void frmTemplatePreview_Resize(object sender, EventArgs e)
        {
            HTMLPreview.Left = 10;
            HTMLPreview.Top = 10;
            // Form Width and Height include borders and title bar, hence the 50-pixel allowance.
            HTMLPreview.Width = this.Width-50;
            HTMLPreview.Height = this.Height-50;
        }
    }
}
