/*
 * Gives typed access to the soft phone's bitmaps, loaded by name from the assembly's embedded
 * resources through one shared, lazily created ResourceManager.
 */
namespace Siemens.OptiClient.SoftPhone.Properties {
    /// <summary>
    /// The images of the soft phone's resources.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource file's name, or lookups
                    // through this manager fail.
                    resourceMan = new global::System.Resources.ResourceManager("Siemens.OptiClient.SoftPhone.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Background {
            // GetObject returns null for a name not in the resources, so a wrongly spelled key
            // yields a null bitmap rather than an exception.
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Background"); }
        }

        internal static System.Drawing.Bitmap BackgroundButton {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BackgroundButton"); }
        }

        internal static System.Drawing.Bitmap ButtonGreenHook {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ButtonGreenHook"); }
        }

        internal static System.Drawing.Bitmap ButtonRedHook {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ButtonRedHook"); }
        }
    }
}
