namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    /// <summary>
    /// Interface for asynchronous <see cref="DeviceFeatureManager"/> request processing.
    /// </summary>
    internal interface IDeviceFeatureManagerDelegate
    {
        /// <summary>
        /// Invokes the action of a device feature.
        /// </summary>
        /// <param name="deviceFeature">the <see cref="DeviceFeature"/> instance to invoke the action of. The device feature must not be null. The device feature must have been received from the <see cref="Siemens.UCSolutions.Sdk.Osc.Client.OscClientContext"/>. The feature must be an <see cref="ActionDeviceFeature"/> or an <see cref="IndicationDeviceFeature"/>.</param>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ParameterException">may be thrown if the parameter is null</exception>
        void InvokeDeviceFeature(DeviceFeature deviceFeature);

        /// <summary>
        /// Adds a forwarding (<see cref="DeviceForward"/>) to the corresponding telephony entity (configured by feature) of the object. The forward will be added locally and remotely. The method waits until the forward has been successfully added or until the request timeout. Use <see cref="RequestParams"/> for defining an asynchronously processed request. The mode must not contain the mode flag 'CALLBACK'. Use the <see cref="AddDeviceForwardWithCallbackMode"/> method in this case.
        /// </summary>
        /// <param name="deviceForward">the <see cref="DeviceForward"/> instance holding the information which forward shall be added. The instance must not be null. The feature Id must not be null. The value must not be null. The parameter must have been received from the <see cref="Siemens.UCSolutions.Sdk.Osc.Client.OscClientContext"/>. The value must not be an empty string (validity check for the date, time and user parameter not done). The mode must not contain the mode flag 'CALLBACK'. Use the <see cref="AddDeviceForwardWithCallbackMode"/> method in this case.</param>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ParameterException">may be thrown if the parameter is null; if the feature Id is null; if the value is null; if the value is an empty string; if the mode contains the flag 'CALLBACK'.</exception>
        void AddDeviceForward(DeviceForward deviceForward);

        /// <summary>
        /// Removes a forwarding related to the device feature with the given id on the corresponding telephony entity (configured by feature) of the object. The forwarding will be removed locally and remotely. The method waits until the forwarding is removed locally and remotely or until the request timeout.
        /// </summary>
        /// <param name="featureId">the feature id to be removed. The feature id must not be null. The feature id must have been received from the <see cref="Siemens.UCSolutions.Sdk.Osc.Client.OscClientContext"/>.</param>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ParameterException">may be thrown if the feature id is null.</exception>
        void RemoveDeviceForward(string featureId);

        /// <summary>
        /// Registers the listener that receives device feature events from the remote side.
        /// </summary>
        void addDeviceFeatureManagerEventListener(IDeviceFeatureManagerEventListener listener);

        /// <summary>
        /// Unregisters a listener earlier passed to addDeviceFeatureManagerEventListener.
        /// </summary>
        void removeDeviceFeatureManagerEventListener(IDeviceFeatureManagerEventListener listener);
    }
}
