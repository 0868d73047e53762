/*
 * Applies configuration text from a remote-control client to a named plugin. ProcessRequest builds
 * the reply with the correlation id and passes the request's name and text to
 * OutlookConfiguration. That method queries the configuration object through OdcHelper, parses the
 * name into the PluginName enum, and hands the text over with FromRemoteAdapterString. The reply
 * carries no result flag. It carries only the correlation id and, on success, the echoed plugin
 * name.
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
  internal class PutODCConfigurationRequestProcessor : ConfigurationRequestProcessor
    {
        /// <summary>
        /// Because this logger is declared here, calls to log in this class write under the UCSDK
        /// category.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor
                (typeof(PutODCConfigurationRequest), new PutODCConfigurationRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            log.Info("PutODCConfigurationRequest");
            PutODCConfigurationRequest request = requestToProcess as PutODCConfigurationRequest;

            if (request != null)
            {
                PutODCConfigurationReply reply = new PutODCConfigurationReply();
                reply.correlationId = request.correlationId;
                try
                {
                    // The configuration text is passed on unchanged, with no check here, so its
                    // format is left to FromRemoteAdapterString.
                    OutlookConfiguration(request.pluginName, request.pluginConfiguration, reply);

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

        private void OutlookConfiguration(string pluginName, string pluginConfiguration, PutODCConfigurationReply reply)
        {
            var outlookConfigurationObject = OdcHelper.queryOutlookConfiguration();
            // With no configuration object, nothing is written, pluginName stays unset, and
            // nothing is logged.
            if (outlookConfigurationObject != null)
            {
                // Enum.Parse throws on an unknown or null name. Trimming and ignoring case let
                // " outlookcalendarplugin " match its enum member.
                outlookConfigurationObject.FromRemoteAdapterString
                    ((PluginName)Enum.Parse(typeof(PluginName), pluginName.Trim(), true), pluginConfiguration);

                // This is set only after FromRemoteAdapterString returns. A present pluginName
                // therefore tells the client that the parse and the write finished without an
                // exception.
                reply.pluginName = pluginName;
            }
        }
    }
}
