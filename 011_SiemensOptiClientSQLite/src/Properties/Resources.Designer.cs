namespace Siemens.OptiClient.SQLite.Properties
{
    /// <summary>
    ///   The images of the SQLite provider (blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Siemens.OptiClient.SQLite.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap sqlite
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sqlite"); }
        }

        internal static System.Drawing.Bitmap book_angle
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("book_angle"); }
        }

        internal static System.Drawing.Bitmap enabled
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("enabled"); }
        }

        internal static System.Drawing.Bitmap disabled
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("disabled"); }
        }
    }
}
