/*
 * Answers a request to show the e-mail notification configuration window, returning a reply with
 * the request's correlation id. It follows the same dispatch as the directory search processor.
 * Only the web path opens anything, using the address from GeneralSettingsWebAddressBuilder. The
 * native path always sets an unsupported-operation exception on the reply.
 */
using Siemens.Diagnostics.Logging;

using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Web;
using Siemens.OptiClient.RemoteControlObjects;



namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.CallControl
{
    class ShowEMailNotificationConfigWindowRequestProcessor : CallControlRequestProcessor
    {
        static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal static void register()
        {
            // Registers one shared instance for ShowEMailConfigurationWindowRequest, which is the
            // request type this processor casts to.
            RequestProcessorFactory.registerProcessor(typeof(ShowEMailConfigurationWindowRequest), new ShowEMailNotificationConfigWindowRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            // Any other request type yields null, and then no reply is stored.
            ShowEMailConfigurationWindowRequest request = requestToProcess as ShowEMailConfigurationWindowRequest;
            if (request != null)
            {
                ShowEMailConfigurationWindowReply reply = new ShowEMailConfigurationWindowReply();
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
                    log.Error("Caught an unexpected exception while trying to show the CallControl view", ex);

                }
                finally
                {
                    // Ensures responseMessage.Item holds the reply on every path, including when
                    // an exception escaped.
                    responseMessage.Item = reply;
                }
            }
        }

        private void showOdcView(ShowEMailConfigurationWindowReply reply)
        {
            // No native view is shown; the caller gets an unsupported-operation exception on the
            // reply, and a warning is logged.
            string errMsg = "unsupported request";
            reply.exceptionOccured = SDKExceptionFactory.getSDKUnsupportedOperationException(errMsg);
            log.Warn(errMsg);
        }

        private void showWebView(ShowEMailConfigurationWindowReply reply)
        {
            try
            {
                // The dialog address comes from the general settings builder, not from a builder
                // specific to e-mail.
                GeneralSettingsWebAddressBuilder addressBuilder = new GeneralSettingsWebAddressBuilder();
                WebAccessWrapper webAccessWrapper = new WebAccessWrapper(addressBuilder.getKey(), addressBuilder.getBrowserControlCaption(), addressBuilder.getWebAddress());
                webAccessWrapper.showWebDialog();
            }
            catch (System.Exception e)
            {
                string errMsg = "unexpected exception during handle ShowRulesConfigurationWindowRequest";
                log.Error(errMsg, e);
                // Web failures are turned into a CallControl delegate exception on the reply
                // instead of being thrown.
                reply.exceptionOccured = SDKExceptionFactory.getDelegateException("CallControl.CallControlDelegateException", errMsg);
            }
        }
    }
}
