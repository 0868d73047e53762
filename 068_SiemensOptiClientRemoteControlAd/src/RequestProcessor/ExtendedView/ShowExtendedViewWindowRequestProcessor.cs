/*
 * Handles requests to show the desktop client's extended view window, choosing a view from the
 * request's tab name. A null or empty tab opens the default external call control. The value
 * "connectTo" opens the search-or-dial view at the request's coordinates. Any other name opens the
 * call control for that tab and reads back its window handle and title. Each helper resolves
 * `IViewManager` from the plugin model's service manager, writing missing services or exceptions
 * onto the reply, while `ProcessRequest` fills in the process id and publishes the reply in its
 * `finally` block.
 */
using System;
using System.Drawing;
using System.Reflection;

using Siemens.Diagnostics.Logging;
using Siemens.Platform;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Exception = System.Exception;


namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.ExtendedView
{
    using PluginModel = Siemens.Platform.PluginModel;
    /// <summary>
    /// Processes the request for showing the Extended View window of the desktop client
    /// </summary>
    class ShowExtendedViewWindowRequestProcessor : ExtendedViewRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        #region internal methods

        /// <summary>
        /// Gives the factory an instance created here for the `ShowExtendedViewWindowRequest` type.
        /// </summary>
        internal static void register()
        {
          RequestProcessorFactory.registerProcessor( typeof( ShowExtendedViewWindowRequest ), new ShowExtendedViewWindowRequestProcessor() );
        }

        #endregion internal methods

        #region implementation of RequestProcessor

        public override void ProcessRequest(Request requestToProcess)
        {
          ShowExtendedViewWindowRequest request = requestToProcess as ShowExtendedViewWindowRequest;
          if( null != request )
          {
            ShowExtendedViewWindowReply reply = new ShowExtendedViewWindowReply();
            reply.correlationId = request.correlationId;
            
            // The process id is set before any view work, so it is present even when a helper
            // fails.
            reply.windowProcessId = (long)System.Diagnostics.Process.GetCurrentProcess().Id;

            string _sTabName =request.tabname;

            try
            {
                // Both null and empty tab names take the parameterless overload, which reports no
                // window handle or title.
                if (String.IsNullOrEmpty(_sTabName))
                    showOdcView(reply);
                else
                {
                    // `CompareTo` returning 0 means an exact, case-sensitive culture match, so
                    // "connectTo" opens search-or-dial while "ConnectTo" is passed on as an
                    // ordinary tab name.
                    if (_sTabName.CompareTo("connectTo") == 0) //show SOD Search view
                    {
                        // The coordinates are only read for the search-or-dial branch and become
                        // the screen point passed to the view manager.
                        int xPosition = request.positionX;
                        int yPosition = request.positionY;
                        ShowOdcSearchOrDial(reply, xPosition, yPosition);
                    }
                    else
                    showOdcView(reply, _sTabName);
                }
            }
            catch ( Exception ex )
            {
                // will handle in finaly block sending the response
              log.Error( "Caught an unexpected exception while trying to show the Extended View window", ex );
            }
            finally
            {
              // Each helper catches its own exceptions, so anything reaching the outer catch is
              // only logged, and the reply published here then carries no `exceptionOccured`.
              responseMessage.Item = reply;
            }
          }
        }
        #endregion implementation of RequestProcessor

        #region private methods

        /// <summary>
        /// Creates the call control for the named tab, then reads its window handle and title by
        /// property name from the view manager's runtime type rather than through `IViewManager`.
        /// </summary>
        private void showOdcView(ShowExtendedViewWindowReply reply, string _sTabName)
        {
            try
            {
                // `GetInstance` is called again on the next line; this check only guards against
                // the plugin model being absent.
                if (null != PluginModel.GetInstance())
                {
                    IViewManager odcViewManager = PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                    if (null != odcViewManager)
                    {
                            odcViewManager.CreateExternalCallControl(_sTabName);

                            // If the property is missing or its value is null, the reflection call
                            // or the `IntPtr` unboxing throws, and the catch below turns that into
                            // a delegate exception, leaving `windowHandle` unset.
                            IntPtr windowHandle = (IntPtr)odcViewManager.GetType().GetProperty("ExternalAppCallControlWindowHandle",
                              BindingFlags.Instance | BindingFlags.Public).GetValue(odcViewManager, null);
                            // `ToInt64` gives the reply the same handle width whether the process
                            // is 32- or 64-bit.
                            reply.windowHandle = windowHandle.ToInt64();
                            log.Info("extendedview window handle: " +reply.windowHandle.ToString());

                            // The `as` cast yields null if the property's value is not a string,
                            // so the title can be null without an error being reported.
                            reply.windowTitle = odcViewManager.GetType().GetProperty("ExternalAppCallControlWindowTitle",
                              BindingFlags.Instance | BindingFlags.Public).GetValue(odcViewManager, null) as string;
                            log.Info("extendedview window title: " + reply.windowTitle);

                    }
                    else
                    {
                        string errMessage = "No ViewManager available";
                        log.Error(errMessage);
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMessage);
                    }
                }
                else
                {
                    string errMessage = "No PluginModel vailable";
                    log.Error(errMessage);
                    reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMessage);
                }
            }
            catch (Exception ex)
            {
                string errMessage = "unexpected exception during handle ShowCallControlWindowRequest";
                log.Error(errMessage, ex);
                // Exceptions from this helper are reported under the "ExtendedView" category, with
                // the same message used by the other two helpers.
                reply.exceptionOccured = SDKExceptionFactory.getDelegateException("ExtendedView", errMessage);
            }
        }

        /// <summary>
        /// Opens the default call control without a tab, and the reply gets no window handle or
        /// title.
        /// </summary>
        private void showOdcView(ShowExtendedViewWindowReply reply)
        {
            try
            {
                if (null != PluginModel.GetInstance())
                {
                    IViewManager odcViewManager = PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                    if (null != odcViewManager)
                        odcViewManager.CreateExternalCallControl();
                    else
                    {
                        string errMessage = "No ViewManager available";
                        log.Error(errMessage);
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMessage);
                    }
                }
                else
                {
                    string errMessage = "No PluginModel vailable";
                    log.Error(errMessage);
                    reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMessage);
                }
            }
            catch (Exception ex)
            {
                string errMessage = "unexpected exception during handle ShowCallControlWindowRequest";
                log.Error(errMessage, ex);
                reply.exceptionOccured = SDKExceptionFactory.getDelegateException("ExtendedView", errMessage);
            }
        }

        /// <summary>
        /// Shows the search-or-dial view at the given screen point; like the default overload, it
        /// sets only `exceptionOccured`, and only on failure.
        /// </summary>
        private void ShowOdcSearchOrDial(ShowExtendedViewWindowReply reply, int positionX, int positionY)
        {
            try
            {
                if (null != PluginModel.GetInstance())
                {
                    IViewManager odcViewManager = PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                    if (null != odcViewManager)
                        odcViewManager.ShowSearchOrDialOutlook(new Point (positionX, positionY));
                    else
                    {
                        string errMessage = "No ViewManager available";
                        log.Error(errMessage);
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMessage);
                    }
                }
                else
                {
                    string errMessage = "No PluginModel vailable";
                    log.Error(errMessage);
                    reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMessage);
                }
            }
            catch (Exception ex)
            {
                string errMessage = "unexpected exception during handle ShowCallControlWindowRequest";
                log.Error(errMessage, ex);
                reply.exceptionOccured = SDKExceptionFactory.getDelegateException("ExtendedView", errMessage);
            }
        }
        #endregion private methods
    }
}
