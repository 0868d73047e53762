using System.Drawing;
namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
    /// <summary>
    /// This class is used for creating URI which use to open web browser through connection service manager.
    /// </summary>
    class SdkUri : Siemens.Runtime.Uri
    {
        /// <summary>
        /// Create a instance of class <code>SdkUri</code>.
        /// </summary>
        /// <param name="sInput">Original web URI without parameter.</param>
        /// <param name="sWindowTitle">Window title.</param>
        /// <param name="sExtentedId">Extented Id which make Windows title is unique and easy to distinguish with other windows.</param>
        internal SdkUri(string sInput, string sWindowTitle, string sExtentedId)
            : base(sInput)
        {
            // The navigation bar is always hidden for windows built here; only size, title, id and
            // help topic vary.
            bool bShownNavigateBar = false;
            // Fixed default window of 600 by 650 pixels, used whenever the caller gives no size.
            Size wSize = new Size(600, 650);
            base.SetParam("windowwidth", wSize.Width.ToString());
            base.SetParam("windowheight", wSize.Height.ToString());
            base.SetParam("windowtitle", sWindowTitle);
            // The extended id is passed alongside the title so windows sharing a title can still
            // be told apart.
            base.SetParam("extendedid", sExtentedId);
            base.SetParam("shownavigationbar", bShownNavigateBar.ToString());
        }

        /// <summary>
        /// Create a instance of class<code>SdkUri</code>.
        /// </summary>
        /// <param name="sInput">Original web URI without parameter.</param>
        /// <param name="sWindowTitle">Window title.</param>
        /// <param name="sExtentedId">Extented Id which make Windows title is unique and easy to distinguish with other windows.</param>
        /// <param name="wwidth">window width that customer wants</param>
        /// <param name="wheight">window height that customer wants</param>
        internal SdkUri(string sInput, string sWindowTitle, string sExtentedId, int wwidth, int wheight)
            : base(sInput)
        {
            bool bShownNavigateBar = false;
            // The size is passed through unchecked; callers decide whether a custom size applies
            // (see UseCustomizedSize).
            Size wSize = new Size(wwidth, wheight);
            base.SetParam("windowwidth", wSize.Width.ToString());
            base.SetParam("windowheight", wSize.Height.ToString());
            base.SetParam("windowtitle", sWindowTitle);
            base.SetParam("extendedid", sExtentedId);
            base.SetParam("shownavigationbar", bShownNavigateBar.ToString());
        }

        /// <summary>
        /// Create a instance of class <code>SdkUri</code>.
        /// </summary>
        /// <param name="sInput">Original web URI without parameter.</param>
        /// <param name="sWindowTitle">Window title.</param>
        /// <param name="sExtentedId">Extented Id which make Windows title is unique and easy to distinguish with other windows.</param>
        /// <param name="helpIndex">Customized application's help index.</param>
        internal SdkUri(string sInput, string sWindowTitle, string sExtentedId, int helpIndex)
            : this(sInput, sWindowTitle, sExtentedId)
        {
            // Chains to the default-size constructor, so a help topic window is always 600 by 650
            // and cannot also take a custom size.
            base.SetParam("helpcontextid", helpIndex.ToString());
        }
    }
}
