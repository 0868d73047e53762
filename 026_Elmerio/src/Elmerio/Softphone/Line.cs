using System;

namespace Elmerio.Softphone
{
	/// <summary>
	/// Character based class for remote control
	/// </summary>
	public class LineRequest
	{
        /// <summary>
        /// Every line request names its line by this id string; ClearLinesRequest has no base and
        /// carries no id.
        /// </summary>
        public String LineId { get; set; }
	}

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class ClearLinesRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class AddLineRequest : LineRequest
    {
        /// <summary>
        /// Carries the full remote-control line object as well as the inherited LineId.
        /// </summary>
        public Siemens.OptiClient.RemoteControlObjects.Line Line { get; set; }
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class RemoveLineRequest : LineRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class RegisterLineRequest : LineRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class UnregisterLineRequest : LineRequest
    {
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class CanMakeCallRequest : LineRequest 
    {
        /// <summary>
        /// Destination is plain text here, not a remote-control Uri.
        /// </summary>
        public string Destination{ get; set; }
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class MakeCallRequest : LineRequest 
    {
        /// <summary>
        /// As in CanMakeCallRequest, the target is a plain string.
        /// </summary>
        public string Destination { get; set; }
    }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetFocusedCallRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetLineStateRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetLineStateRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetLineConditionsRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetLineConditionsRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetLineDisplayNameRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetLineDisplayNameRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetLineForwardStateRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetLineForwardStateRequest : LineRequest 
    { }


    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class GetLineModesRequest : LineRequest 
    { }

    /// <summary>
    /// Character based class for remote control
    /// </summary>
    public class SetLineModesRequest : LineRequest 
    { }
}
