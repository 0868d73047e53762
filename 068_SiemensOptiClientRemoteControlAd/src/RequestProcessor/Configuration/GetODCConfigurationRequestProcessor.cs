/*
 * Returns the stored configuration of a named plugin to a remote-control client as a string.
 * ProcessRequest builds the reply with the correlation id and hands it to OutlookConfiguration.
 * That method queries the configuration through OdcHelper, parses the plugin name into the
 * PluginName enum, and fills in the configuration text and the echoed name. Any exception, such as
 * one from an unknown name, is logged, and the reply goes out without those fields.
 */
using System;
using System.Timers;
using System.Web;
using System.Windows.Forms ;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Contact;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.Serialization;
using Elmerio.Symphonia.Services.PluginIntegration;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Configuration
{
  internal class GetODCConfigurationRequestProcessor : ConfigurationRequestProcessor
    {
        /// <summary>
        /// Because this logger is declared here, calls to log in this class write under the UCSDK
        /// category.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(GetODCConfigurationRequest), new GetODCConfigurationRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            log.Info("GetODCConfigurationRequest");
            GetODCConfigurationRequest request = requestToProcess as GetODCConfigurationRequest;

            if (request != null)
            {
                GetODCConfigurationReply reply = new GetODCConfigurationReply();
                reply.correlationId = request.correlationId;
                try
                {
                    // The reply is filled in place, so anything set before an exception stays in
                    // it.
                    OutlookConfiguration(request.pluginName, reply);

                }
                catch (System.Exception ex)
                {
                    log.Error("Caught an unexpected exception while trying to get ODC configuration", ex);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
        }

        private void OutlookConfiguration(string pluginName, GetODCConfigurationReply reply)
        {
          var outlookConfigurationObject = OdcHelper.queryOutlookConfiguration();
          // With no configuration object, the reply carries neither pluginName nor
          // pluginConfiguration, and nothing is logged.
          if (outlookConfigurationObject != null)
          {
            // The name is trimmed and parsed ignoring case, so case and surrounding spaces in
            // the request do not matter. An unknown name throws.
            reply.pluginConfiguration = outlookConfigurationObject.ToRemoteAdapterString
                ((PluginName)Enum.Parse(typeof(PluginName), pluginName.Trim(), true));

            // The name is echoed exactly as sent, without trimming. It is set only after the
            // configuration string is built, so a parse failure leaves it unset.
            reply.pluginName = pluginName;
          }
        }
    }
}
