/*
 * Answers a request to show the directory search window by opening it either as a web dialog or as
 * a native view, then handing back a reply that carries the request's correlation id.
 * ProcessRequest picks the path from OdcHelper.shouldUseWebView(). Each path catches its own
 * exceptions and records them on the reply's exceptionOccured. The finally block then stores the
 * reply in the inherited responseMessage.Item, so a reply is produced even on failure.
 */
using Siemens.Diagnostics.Logging;

using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Web;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Plugins;
using Siemens.Platform;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.CallControl
{
    using PluginModel = Siemens.Platform.PluginModel;
    class ShowDirectorySearchWindowRequestProcessor : CallControlRequestProcessor
    {
        static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Registers a single instance under the ShowDirectorySearchWindowRequest type, so every
        /// request dispatched through the factory for that type reuses this object and its
        /// inherited responseMessage.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(ShowDirectorySearchWindowRequest), new ShowDirectorySearchWindowRequestProcessor());
        }

        //Constant view id
        private static readonly string VIEW_ID_DIRECTORYSEARCH = "Siemens.OptiClient.DirectorySearch.DirectorySearchBoxControl";

        public override void ProcessRequest(Request requestToProcess)
        {
            // The as-cast gives null for any other request type, and then nothing at all is
            // written to responseMessage.Item.
            ShowDirectorySearchWindowRequest request = requestToProcess as ShowDirectorySearchWindowRequest;
            if (request != null)
            {
                ShowDirectorySearchWindowReply reply = new ShowDirectorySearchWindowReply();
                // Copying the correlation id lets the caller match this reply to its request.
                reply.correlationId = request.correlationId;
                try
                {
                    if (OdcHelper.shouldUseWebView())
                    {
                        showWebView(reply);
                    }
                    else
                    {
                        showOdcView(reply);
                    }
                }
                catch (System.Exception ex)
                {
                    // Exceptions that get this far are only logged and leave exceptionOccured
                    // unset, so the reply carries no error details.
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);

                }
                finally
                {
                    // Runs on both success and failure, so the reply is assigned even when an
                    // exception escaped the try block.
                    responseMessage.Item = reply;
                }
            }
        }

        private void showOdcView(ShowDirectorySearchWindowReply reply)
        {
            try
            {
                // A missing plugin model and a missing view manager are both reported on the reply
                // as a service-not-found exception instead of being thrown.
                if(PluginModel.GetInstance() != null)
                {
                    IViewManager viewManager = PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                    if (viewManager != null)
                    {
                        // Opens the view by its fixed id string, VIEW_ID_DIRECTORYSEARCH.
                        viewManager.ShowView(VIEW_ID_DIRECTORYSEARCH);
                    }
                    else
                    {
                        string errMsg = "No ViewManager available";
                        log.Error(errMsg);
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                    }
                }
                else
                {
                    string errMsg = "No PluginModel vailable";
                    log.Error(errMsg);
                    reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                }
               
            }
            catch (System.Exception e)
            {
                string errMsg = "unexpected exception during handle ShowDirectorySearchWindowRequest";
                log.Error(errMsg, e);
                // Any other failure becomes a delegate exception with the CallControl category
                // string, so the caller sees an error instead of an empty reply.
                reply.exceptionOccured = SDKExceptionFactory.getDelegateException("CallControl.CallControlDelegateException", errMsg);
            }
        }

        private void showWebView(ShowDirectorySearchWindowReply reply)
        {
            try
            {
                // The builder supplies the key, caption and address; the wrapper is built from
                // these three and then opens the web dialog.
                DirectorySearchWebAddressBuilder addressBuilder = new DirectorySearchWebAddressBuilder();
                WebAccessWrapper webAccessWrapper = new WebAccessWrapper(addressBuilder.getKey(), addressBuilder.getBrowserControlCaption(), addressBuilder.getWebAddress());
                webAccessWrapper.showWebDialog();
            }
            catch (System.Exception e)
            {
                string errMsg = "unexpected exception during handle ShowRulesConfigurationWindowRequest";
                log.Error(errMsg, e);
                reply.exceptionOccured = SDKExceptionFactory.getDelegateException("CallControl.CallControlDelegateException", errMsg);
            }
        }

    }
}
