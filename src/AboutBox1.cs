using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// The standard about box: product, version, copyright, company and description, read from
    /// the assembly's attributes.
    /// </summary>
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            this.Text = String.Format("About {0}", AssemblyTitle);
            this.labelProductName.Text = AssemblyAttribute<AssemblyProductAttribute>(a => a.Product);
            this.labelVersion.Text = String.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            this.labelCopyright.Text = AssemblyAttribute<AssemblyCopyrightAttribute>(a => a.Copyright);
            this.labelCompanyName.Text = AssemblyAttribute<AssemblyCompanyAttribute>(a => a.Company);
            this.textBoxDescription.Text = AssemblyAttribute<AssemblyDescriptionAttribute>(a => a.Description);
        }

        // The title attribute, or the assembly's file name when it has none.
        private string AssemblyTitle
        {
            get
            {
                string title = AssemblyAttribute<AssemblyTitleAttribute>(a => a.Title);
                return (title != "" ? title : Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase));
            }
        }

        // The value of the assembly's attribute T, or "" when it has none.
        private static string AssemblyAttribute<T>(Func<T, string> value) where T : Attribute
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            return (attributes.Length == 0 ? "" : value((T)attributes[0]));
        }
    }
}
