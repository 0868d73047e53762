using Siemens.OptiClient.RemoteControlObjects;

namespace Elmerio.Softphone
{
    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class ContinueInitializeSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class ForceUnRegisterSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class InitializeSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class RegisterSoftphoneRequest
    {
    }
    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class UnInitializeSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class UnRegisterSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetErrorSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetParametersSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetStateSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetStateTextSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetSupportedProtocolsSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetSupportVideoCallSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetSupportVideoCallSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetUserStateSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetUserStateSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetMobilityEnabledSoftphoneRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetMobilityEnabledSoftphoneRequest
    {
    }
}
