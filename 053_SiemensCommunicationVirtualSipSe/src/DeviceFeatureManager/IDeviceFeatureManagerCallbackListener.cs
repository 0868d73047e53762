/*
 * Declares the completion callbacks for device feature manager requests: toggling checked state,
 * invoking a feature, and adding, changing or removing a forward. It extends
 * CommonCallbackListener, and each method gets the request's ExecutionResult together with the
 * caller's context object.
 */
using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    /// <summary>
    /// Indicates that a class supports the <see cref="IDeviceFeatureManagerDelegate"/> callback method mechanism.
    /// </summary>
    public interface IDeviceFeatureManagerCallbackListener : CommonCallbackListener
    {
        void onCheckedChanged(ExecutionResult result, object context);

        void onInvokeDeviceFeature(ExecutionResult result, object context);

        void onAddDeviceForward(ExecutionResult result, object context);

        void onDestinationChanged(ExecutionResult result, object context);

        void onModeChanged(ExecutionResult result, object context);

        void onRemoveDeviceForward(ExecutionResult result, object context);
    }
}
