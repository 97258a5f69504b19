namespace AutoMailer.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx. The licence strings are the licence's own secrets,
    /// which are not part of these sources: they ship blank.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("AutoMailer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string secretkey
        {
            get { return ResourceManager.GetString("secretkey"); }
        }

        internal static string SerialNumber
        {
            get { return ResourceManager.GetString("SerialNumber"); }
        }

        internal static string sKy
        {
            get { return ResourceManager.GetString("sKy"); }
        }

        internal static string sIV
        {
            get { return ResourceManager.GetString("sIV"); }
        }

        internal static string sRV
        {
            get { return ResourceManager.GetString("sRV"); }
        }
    }
}
