/*
 * Implements the device feature callback listener with an empty virtual body for every callback:
 * the six result methods and onFault. A subclass overrides only the callbacks it needs, and any
 * result or fault it leaves alone is dropped without effect.
 */
using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    class DeviceFeatureManagerCallbackListenerImpl : IDeviceFeatureManagerCallbackListener
    {
        public virtual void onCheckedChanged(ExecutionResult result, object context)
        {

        }

        public virtual void onInvokeDeviceFeature(ExecutionResult result, object context)
        {

        }

        public virtual void onAddDeviceForward(ExecutionResult result, object context)
        {

        }

        public virtual void onRemoveDeviceForward(ExecutionResult result, object context)
        {

        }

        public virtual void onDestinationChanged(ExecutionResult result, object context)
        {

        }

        public virtual void onModeChanged(ExecutionResult result, object context)
        {

        }

        public virtual void onFault(Exception exception, object context)
        {

        }
    }
}
