using System;
using System.Threading;
using Siemens.Diagnostics.Logging;
using Siemens.Platform;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base;
using Siemens.Runtime;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Web;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{
    using PluginModel = Siemens.Platform.PluginModel;
    /// <summary>
    /// This class is used to open web control as popup standalone window due to some applications are difficult to communicate with web control.
    /// </summary>
    class WebAccessWrapper
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");
        
        /// <summary>
        /// The string with which to identify this web access object. 
        /// A differnt object is instantiated for each app that uses the webaccess action.
        /// </summary>
        private string id;

        /// <summary>
        /// Windows title, shown in the Windows title bar of the web control.
        /// </summary>
        private string caption;

        /// <summary>
        /// Web URL, which is a customized application URL link path.
        /// </summary>
        private string accessAddress;

        /// <summary>
        /// Customized application's help index.
        /// </summary>
        private int helpIndex;

        /// <summary>
        /// The s customized web control window's width.
        /// </summary>
        private int windowwidth;

        /// <summary>
        /// The s customized web control window's height.
        /// </summary>
        private int windowheight;

        /// <summary>
        /// Constructor to initialize the WebAccessWrapper.
        /// </summary>
        /// <param name="id">The string with which to identify this web access object.</param>
        /// <param name="caption">Windows title, which will be shown in Windows title bar of the web control.</param>
        /// <param name="address">Application URL link, which a customized application to call web control.</param>
        internal WebAccessWrapper(string id, string caption, string address)
        {
            // Width and height stay 0 here, so UseCustomizedSize returns false and the default
            // size is used.
            this.id = id;
            this.caption = caption;
            this.accessAddress = address;
            // A help index of 0 means no help topic; asyncShowWebDialog branches on this value.
            this.helpIndex = 0;
        }

        /// <summary>
        /// Constructor to initialize the WebAccessWrapper.
        /// </summary>
        /// <param name="id">The string with which to identify this web access object.</param>
        /// <param name="caption">Windows title, which will be shown in Windows title bar of the web control.</param>
        /// <param name="address">Application URL link, which is a customized application URL link path.</param>
        /// <param name="width">window width that customer wants</param>
        /// <param name="height">window height that customer wants</param>
        internal WebAccessWrapper(string id, string caption, string address, int width, int height)
        {
            this.id = id;
            this.caption = caption;
            this.accessAddress = address;
            this.helpIndex = 0;
            // A size is only used while helpIndex is 0 and width times height is positive.
            this.windowheight = height;
            this.windowwidth = width;
        }

        /// <summary>
        /// Constructor to initialize the WebAccessWrapper.
        /// </summary>
        /// <param name="id">The string with which to identify this web access object.</param>
        /// <param name="caption">Windows title, which will be shown in Windows title bar of the web control.</param>
        /// <param name="address">Application URL link, which is a customized application URL link path.</param>
        /// <param name="helpIndex">Customized application's help index.</param>
        internal WebAccessWrapper(string id, string caption, string address, int helpIndex)
            : this(id, caption, address)
        {
            // Any non-zero index selects the help topic overload, which ignores a custom width and
            // height.
            this.helpIndex = helpIndex;
        }

        /// <summary>
        /// Open a thread to load web control to appear
        /// </summary>
        internal void showWebDialog()
        {
            System.Threading.Thread oThread = new System.Threading.Thread(asyncShowWebDialog);
            // Background thread, so an open dialog request does not keep the process alive at
            // shutdown.
            oThread.IsBackground = true;
            // STA is set before Start because browser controls require a single-threaded
            // apartment, and the apartment cannot be changed once the thread runs.
            oThread.SetApartmentState(ApartmentState.STA);
            oThread.Name = "Main Pipe Thread";
            oThread.Start();
        }

        /// <summary>
        /// Open a thread to load web control to appear, used for CallControl
        /// </summary>
        internal void showCallControlWebDialog()
        {
            System.Threading.Thread oThread = new System.Threading.Thread(asyncShowCallControlWebDialog);
            oThread.IsBackground = true;
            oThread.SetApartmentState(ApartmentState.STA);
            oThread.Name = "Main Pipe Thread";
            oThread.Start();
        }

        /// <summary>
        /// Async show web control, since web control is to display the same
        /// instance of web control host must use thread synchronization mechanism
        /// </summary>
        private void asyncShowWebDialog()
        {

            // Runs on a worker thread, so every exception is caught and logged here; otherwise it
            // would end the process.
            try
            {
                // Without a plugin model or view manager nothing opens and nothing is logged.
                if (PluginModel.GetInstance() != null)
                {
                    IViewManager viewManager = PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                    if (viewManager != null)
                    {
                        SdkUri sdkUri = null;
                        if (helpIndex == 0)
                        {
                            if (UseCustomizedSize() == true)
                            {
                                // The address is expected to already hold a query string, since
                                // the extra parameters are appended with "&", not "?".
                                sdkUri = new SdkUri(accessAddress + "&var=dcmode:on&language=" + Lng.GetLocaleFromLanguageId(Lng.LngId), caption, id, this.windowwidth, this.windowheight);
                            }
                            else
                            {
                                sdkUri = new SdkUri(accessAddress + "&var=dcmode:on&language=" + Lng.GetLocaleFromLanguageId(Lng.LngId), caption, id);
                            }
                        }
                        else
                        {
                            // A help index takes priority over a custom size.
                            sdkUri = new SdkUri(accessAddress + "&var=dcmode:on&language=" + Lng.GetLocaleFromLanguageId(Lng.LngId), caption, id, this.helpIndex);
                        }
                        // A false result is only logged; the caller of showWebDialog gets no
                        // failure signal.
                        if (!ConnectionServiceManager.InitConnection(MediaTypes.WebBrowser, sdkUri))
                        {
                            log.Error("is it not possible to open the web browser");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.Error("Caught an unexpected exception while performing an asynchronous invocation of the web control.", ex);
            }
        }

        /// <summary>
        /// Async show web control, since web control is to display the same, used for CallControl
        /// instance of webctrl host must use thread synchronization mechanism
        /// </summary>
        private void asyncShowCallControlWebDialog()
        {

            try
            {
                if (PluginModel.GetInstance() != null)
                {
                    IViewManager viewManager = PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                    if (viewManager != null)
                    {
                        // The call control address is used as given, without the display mode and
                        // language parameters added for ordinary dialogs.
                        SdkUri sdkUri = new SdkUri(accessAddress, caption, id);
                        // If a browser view with this id is already shown it is brought forward
                        // rather than a second one being opened, so the id should be unique per
                        // app.
                        if (!viewManager.IsViewShown("Siemens.OptiClient.WebbrowserControls.WebbrowserBoxControl", id))
                        {
                            if (!ConnectionServiceManager.InitConnection(MediaTypes.WebBrowser, sdkUri))
                            {
                                log.Error("is it not possible to open the web browser");
                            }
                            
                        }
                        else
                        {
                            viewManager.ShowView("Siemens.OptiClient.WebbrowserControls.WebbrowserBoxControl", id);
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                log.Error("Caught an unexpected exception while performing an asynchronous invocation of the web control.", ex);
            }
        }

        /// <summary>
        /// If customer wants to customize window size, need to call this function
        /// </summary>
        /// <returns> use customized size or not</returns>
        private bool UseCustomizedSize()
        {
            // True only when both sides are non-zero with the same sign; e.g. 800 by 600 gives
            // 480000 and is used, 800 by 0 gives 0 and falls back to the default. Two negative
            // values also pass, and a very large pair can overflow int.
            if ((this.windowwidth * this.windowheight) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
