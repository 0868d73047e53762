namespace Siemens.OptiClient.Device.Properties
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The images of the line controls and the lines box (Resources.resx).
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.OptiClient.Device.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap icon_line_private
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_line_private", resourceCulture); }
        }

        internal static Bitmap icon_line_shared
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_line_shared", resourceCulture); }
        }

        internal static Bitmap icon_pref_inc_line
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_pref_inc_line", resourceCulture); }
        }

        internal static Bitmap icon_pref_out_line
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_pref_out_line", resourceCulture); }
        }

        internal static Bitmap icon_primary
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_primary", resourceCulture); }
        }

        internal static Bitmap icon_ringer_off
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_ringer_off", resourceCulture); }
        }

        internal static Bitmap icon_ringer_on
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_ringer_on", resourceCulture); }
        }

        internal static Bitmap icon_ringer_on_delay
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_ringer_on_delay", resourceCulture); }
        }

        internal static Bitmap icon_secondary
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_secondary", resourceCulture); }
        }

        internal static Bitmap lines_MainIcon22x22_02
        {
            get { return (Bitmap)ResourceManager.GetObject("lines_MainIcon22x22_02", resourceCulture); }
        }
    }
}
