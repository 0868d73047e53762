namespace Elmerio.Softphone
{
    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class DeviceFeatureRequest
    {
        /// <summary>
        /// Every feature request except ClearDeviceFeaturesRequest addresses its feature by this
        /// id. The Get and Set requests declare no members of their own.
        /// </summary>
        public string DeviceFeatureId { get; set; }
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class AddDeviceFeatureRequest : DeviceFeatureRequest
    {
        /// <summary>
        /// Carries the whole remote-control feature object along with the inherited id.
        /// </summary>
        public Siemens.OptiClient.RemoteControlObjects.DeviceFeature DeviceFeature { get; set; }
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class RemoveDeviceFeatureRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class ClearDeviceFeaturesRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetDeviceFeatureCheckedRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetDeviceFeatureCheckedRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetDeviceFeatureDescriptionRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetDeviceFeatureDescriptionRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetDeviceFeatureEnabledRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetDeviceFeatureEnabledRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetDeviceFeatureTextRequest : DeviceFeatureRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetDeviceFeatureTextRequest : DeviceFeatureRequest
    {
    }
}
