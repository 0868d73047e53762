/*
 * Passes the result of a device feature request to the matching listener callback. onResult checks
 * the reply's runtime type against six reply classes and calls the callback for that type, or logs
 * a warning for any other type. The base class holds the listener, and this handler clears it
 * after handling a reply.
 */
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    sealed class DeviceFeatureManagerCallbackHandler : AbstractCallbackHandler
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal DeviceFeatureManagerCallbackHandler(IDeviceFeatureManagerCallbackListener listener)
                    : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            IDeviceFeatureManagerCallbackListener l = (IDeviceFeatureManagerCallbackListener)this.listener;
            if (reply is DeviceFeatureCheckedChangedReply)
            {
                // The context argument given to onResult is not passed on; every branch hands null
                // to the listener as its context.
                l.onCheckedChanged(result, null);
            }
            else if (reply is InvokeDeviceFeatureReply)
            {
                l.onInvokeDeviceFeature(result, null);
            }
            else if (reply is AddDeviceForwardReply)
            {
                l.onAddDeviceForward(result, null);
            }
            else if (reply is DeviceForwardDestinationChangedReply)
            {
                l.onDestinationChanged(result, null);
            }
            else if (reply is DeviceForwardModeChangedReply)
            {
                l.onModeChanged(result, null);
            }
            else if (reply is RemoveDeviceForwardReply)
            {
                l.onRemoveDeviceForward(result, null);
            }
            else
            {
                log.Warn("Received unknown Reply: " + reply.ToString());
            }
            // From here on the handler has no listener, so it serves a single reply; a later reply
            // of a known type would reach a null listener.
            listener = null;
        }
    }
}
