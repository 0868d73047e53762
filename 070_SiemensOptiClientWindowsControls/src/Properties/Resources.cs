/*
 * Gives typed access to bitmaps embedded in the assembly, in the resource set named in the
 * ResourceManager property. The manager is created on first use and then reused. Each bitmap
 * property asks it for the object stored under the property's own name, in the culture set through
 * Culture. A name that is not in the resources gives null, and an object of another type makes the
 * cast throw.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Siemens.OptiClient.Windows.Properties
{
    /// <summary>
    /// The images of the video toolbar and its menus (blank placeholders).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// While this is null, the ResourceManager falls back to the current UI culture for each
        /// lookup.
        /// </summary>
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the name of the embedded resource set, and the
                    // manager reads from this class's assembly.
                    resourceMan = new ResourceManager("Siemens.OptiClient.Windows.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            // A new value affects every later lookup by every bitmap property; bitmaps already
            // returned are not changed.
            set { resourceCulture = value; }
        }

        internal static Bitmap activeSpeakerLayoutWhite
        {
            // Nothing is cached in this class, so each read goes back to the manager.
            get { return (Bitmap)ResourceManager.GetObject("activeSpeakerLayoutWhite", resourceCulture); }
        }

        internal static Bitmap fullScreen
        {
            get { return (Bitmap)ResourceManager.GetObject("fullScreen", resourceCulture); }
        }

        internal static Bitmap presentationLayout
        {
            get { return (Bitmap)ResourceManager.GetObject("presentationLayout", resourceCulture); }
        }

        internal static Bitmap recording
        {
            get { return (Bitmap)ResourceManager.GetObject("recording", resourceCulture); }
        }

        internal static Bitmap recordingWhite
        {
            get { return (Bitmap)ResourceManager.GetObject("recordingWhite", resourceCulture); }
        }

        /// <summary>
        /// A name with underscores is looked up with exactly that spelling.
        /// </summary>
        internal static Bitmap refresh_OpenCallControlDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh_OpenCallControlDisabled", resourceCulture); }
        }

        internal static Bitmap refresh_OpenCallControl_green
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh_OpenCallControl_green", resourceCulture); }
        }

        internal static Bitmap refresh_VideoService_MoreOptions
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh_VideoService_MoreOptions", resourceCulture); }
        }

        internal static Bitmap refresh_VideoService_Preview
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh_VideoService_Preview", resourceCulture); }
        }

        internal static Bitmap refresh_VideoService_Streaming
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh_VideoService_Streaming", resourceCulture); }
        }

        internal static Bitmap refresh_VideoService_StreamingChecked
        {
            // The checked and disabled variants are separate resources, each looked up under its
            // full name.
            get { return (Bitmap)ResourceManager.GetObject("refresh_VideoService_StreamingChecked", resourceCulture); }
        }

        internal static Bitmap refresh_VideoService_StreamingDisabled
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh_VideoService_StreamingDisabled", resourceCulture); }
        }

        internal static Bitmap selfView
        {
            get { return (Bitmap)ResourceManager.GetObject("selfView", resourceCulture); }
        }

        internal static Bitmap singleLayout
        {
            get { return (Bitmap)ResourceManager.GetObject("singleLayout", resourceCulture); }
        }

        internal static Bitmap singleLayoutWhite
        {
            get { return (Bitmap)ResourceManager.GetObject("singleLayoutWhite", resourceCulture); }
        }

        internal static Bitmap tileBasedLayout
        {
            get { return (Bitmap)ResourceManager.GetObject("tileBasedLayout", resourceCulture); }
        }

        internal static Bitmap tileBasedLayoutWhite
        {
            get { return (Bitmap)ResourceManager.GetObject("tileBasedLayoutWhite", resourceCulture); }
        }

        internal static Bitmap videoInfo
        {
            get { return (Bitmap)ResourceManager.GetObject("videoInfo", resourceCulture); }
        }

        /// <summary>
        /// As with the others, the key must match the property name exactly, including case,
        /// because ResourceManager lookups are case-sensitive by default.
        /// </summary>
        internal static Bitmap videoInfoWhite
        {
            get { return (Bitmap)ResourceManager.GetObject("videoInfoWhite", resourceCulture); }
        }
    }
}
