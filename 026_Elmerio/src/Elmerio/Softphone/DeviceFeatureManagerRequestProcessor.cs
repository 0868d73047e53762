/*
 * Base class for the device-feature processors: it derives from AbstractRequestProcessor and keeps
 * one private DeviceFeatureManager field that subclasses cannot reach directly.
 */
using System;
using Siemens.Communication;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;

namespace Elmerio.Softphone
{
    [System.CLSCompliant(false)]
    public class DeviceFeatureManagerRequestProcessor : AbstractRequestProcessor
    {
        private Siemens.Communication.DeviceFeatureManager deviceFeatureManager;
    }
}
