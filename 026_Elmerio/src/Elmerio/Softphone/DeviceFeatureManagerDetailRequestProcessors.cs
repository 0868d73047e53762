/*
 * Declares eleven processors for device-feature requests: adding, removing and clearing features,
 * and getting or setting a feature's checked flag, description, enabled flag and text. Each
 * derives from DeviceFeatureManagerRequestProcessor, so every instance also carries that base's
 * private DeviceFeatureManager field. Each class stores the request it is named after in its own
 * private field called deviceFeatureRequest.
 */
using System;
using Siemens.Communication;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using AddDeviceFeatureRequest = Siemens.OptiClient.RemoteControlObjects.AddDeviceFeatureRequest;
using ClearDeviceFeaturesRequest = Siemens.OptiClient.RemoteControlObjects.ClearDeviceFeaturesRequest;
using GetDeviceFeatureCheckedRequest = Siemens.OptiClient.RemoteControlObjects.GetDeviceFeatureCheckedRequest;
using GetDeviceFeatureDescriptionRequest = Siemens.OptiClient.RemoteControlObjects.GetDeviceFeatureDescriptionRequest;
using GetDeviceFeatureEnabledRequest = Siemens.OptiClient.RemoteControlObjects.GetDeviceFeatureEnabledRequest;
using GetDeviceFeatureTextRequest = Siemens.OptiClient.RemoteControlObjects.GetDeviceFeatureTextRequest;
using RemoveDeviceFeatureRequest = Siemens.OptiClient.RemoteControlObjects.RemoveDeviceFeatureRequest;
using SetDeviceFeatureCheckedRequest = Siemens.OptiClient.RemoteControlObjects.SetDeviceFeatureCheckedRequest;
using SetDeviceFeatureDescriptionRequest = Siemens.OptiClient.RemoteControlObjects.SetDeviceFeatureDescriptionRequest;
using SetDeviceFeatureEnabledRequest = Siemens.OptiClient.RemoteControlObjects.SetDeviceFeatureEnabledRequest;
using SetDeviceFeatureTextRequest = Siemens.OptiClient.RemoteControlObjects.SetDeviceFeatureTextRequest;

namespace Elmerio.Softphone
{
    /// <summary>
    /// Every request type in this file is named through a using alias that pins it to the
    /// RemoteControlObjects namespace. Because an alias wins over plain namespace imports, a
    /// same-named type from the other imported namespaces is never picked up instead.
    /// </summary>
    [System.CLSCompliant(false)]
    public class AddDeviceFeatureRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        /// <summary>
        /// The field is private to this class, so neither the base nor any other processor can read
        /// or write it.
        /// </summary>
        private AddDeviceFeatureRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class RemoveDeviceFeatureRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private RemoveDeviceFeatureRequest deviceFeatureRequest;
    }

    /// <summary>
    /// This is the only processor here whose request type has a plural name.
    /// </summary>
    [System.CLSCompliant(false)]
    public class ClearDeviceFeaturesRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private ClearDeviceFeaturesRequest deviceFeatureRequest;
    }

    /// <summary>
    /// From here on the getters and setters come in pairs, one pair per feature property: checked,
    /// description, enabled and text. Each processor has its own request type.
    /// </summary>
    [System.CLSCompliant(false)]
    public class GetDeviceFeatureCheckedRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private GetDeviceFeatureCheckedRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class SetDeviceFeatureCheckedRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private SetDeviceFeatureCheckedRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class GetDeviceFeatureDescriptionRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private GetDeviceFeatureDescriptionRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class SetDeviceFeatureDescriptionRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private SetDeviceFeatureDescriptionRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class GetDeviceFeatureEnabledRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private GetDeviceFeatureEnabledRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class SetDeviceFeatureEnabledRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private SetDeviceFeatureEnabledRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class GetDeviceFeatureTextRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        private GetDeviceFeatureTextRequest deviceFeatureRequest;
    }

    [System.CLSCompliant(false)]
    public class SetDeviceFeatureTextRequestProcessor : DeviceFeatureManagerRequestProcessor
    {
        /// <summary>
        /// SetDeviceFeatureTextRequestProcessor is the last of the pairs, matching
        /// GetDeviceFeatureTextRequestProcessor above.
        /// </summary>
        private SetDeviceFeatureTextRequest deviceFeatureRequest;
    }
}
