/*
 * Converts a library call (Siemens.Communication.Call) into the remote control Call object, and
 * declares the event and request types exchanged about calls. CreateObject fills each field of the
 * new remote object through small helpers. Enums are mapped case by case with a fallback value,
 * some values are sent as their ToString text, and URIs and commands are passed to
 * Uri.CreateObject and CallCommand.CreateObject. The event classes extend the remote CallEvent
 * with one changed value each, or with none. The request classes are mostly empty subclasses of
 * CallRequest, so the type alone names the operation.
 */
using System;
using Siemens.Communication;
using Siemens.Platform.VirtualChannel.Communication;

namespace Elmerio.Softphone
{
	/// <summary>
	/// Character based class for remote control
	/// </summary>
	public class Call
	{
        /// <summary>
        /// Builds a fresh remote object on every call, with no caching. call must be non-null, and
        /// so must call.Line and both URIs, because their members are read without a check.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.Call CreateObject(Siemens.Communication.Call call)
        {
            return new Siemens.OptiClient.RemoteControlObjects.Call()
            {
                CallModes = GetCallModes(call), // enum
                CreationTime = call.CreationTime.ToString(), // DateTime
                DefaultCommand = GetCommand(call.DefaultCommand), //callCommand
                Commands = GetCommands(call.Commands), // Array
                DestinationUri = GetUri(call.DestinationUri), // Object
                Direction = GetDirection(call.Direction), // Enum
                DisconnectReason = GetReason(call.DisconnectReason), // Enum
                Id = call.Id,
                IsCallbackCall = call.IsCallbackCall,
                Line = call.Line.Id,
                MediaTypes = Siemens.Platform.VirtualChannel.Communication.MediaTypeHelper.ToRemoteMediaTypes(call.MediaTypes), // Enum
                Reason = GetCallReason(call.Reason), // Enum
                RemoteUri = GetUri(call.RemoteUri), // Object
                State = GetState(call.State), // enum
                StateTime = call.StateTime.ToString(), // DateTime
                ThirdPartyControlled = call.ThirdPartyControlled,
            };
        }

        /// <summary>
        /// Maps the array element by element, keeping the length and order; an empty array gives an
        /// empty array, and a null element gives a null entry because CallCommand.CreateObject
        /// returns null for it.
        /// </summary>
        private static Siemens.OptiClient.RemoteControlObjects.CallCommand[] GetCommands(Siemens.Communication.CallCommand[] callCommand)
        {
            Siemens.OptiClient.RemoteControlObjects.CallCommand[] commands = new Siemens.OptiClient.RemoteControlObjects.CallCommand[callCommand.Length];
            for(int i = 0; i < callCommand.Length; i++)
            {
                commands[i] = CallCommand.CreateObject(callCommand[i]);
            }
            return commands;
        }

        /// <summary>
        /// Maps by matching names. Any library state not listed here, such as a value added in a
        /// later library, becomes Unknown rather than throwing.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.CallState GetState(Siemens.Communication.CallState callState)
        {
            // The unqualified CallState in the case labels must resolve to
            // Siemens.Communication.CallState, since each label has to be a constant of the
            // switched type.
            switch (callState)
            {
                case (CallState.WaitOutgoingAnswered):       // WaitOutgoingAnswered(waitOutgoingAnswered)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitOutgoingAnswered;
                case (CallState.RemotelyOnHold):             // RemotelyOnHold(remotelyOnHold)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.RemotelyOnHold;
                case (CallState.WaitRingback):               // WaitRingback(waitRingback)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitRingback;
                case (CallState.Connected):                  // Connected(connected)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.Connected;
                case CallState.None:                         // None(none)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.None;
                case (CallState.WaitOutgoingConference):     // WaitOutgoingConference(waitOutgoingConference)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitOutgoingConference;
                case (CallState.WaitDialtone):               // WaitDialtone(waitDialtone)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitDialtone;
                case (CallState.WaitOutgoing):               // WaitOutgoing(waitOutgoing)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitOutgoing;
                case (CallState.Disconnected):               // Disconnected(disconnected)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.Disconnected;
                case (CallState.WaitOutgoingDivert):         // WaitOutgoingDivert(waitOutgoingDivert)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitOutgoingDivert;
                case (CallState.WaitDestinationAnswered):    // WaitDestinationAnswered(waitDestinationAnswered)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitDestinationAnswered;
                case (CallState.WaitDestHold):               // WaitDestHold(waitDestHold)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitDestHold;
                case (CallState.ExclusivelyHeld):            // ExclusivelyHeld(exclusivelyHeld)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.ExclusivelyHeld;
                case (CallState.Alerting):                   // Alerting(alerting)
                    return   Siemens.OptiClient.RemoteControlObjects.CallState.Alerting;
                case (CallState.HotlineAlerting):            // HotlineAlerting(hotlineAlerting)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.HotlineAlerting;
                case (CallState.WaitTransfer):               // WaitTransfer(waitTransfer)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitTransfer;
                case (CallState.WaitConference):             // WaitConference(waitConference)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitConference;
                case (CallState.WaitDestRelease):            // WaitDestRelease(waitDestRelease)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitDestRelease;
                case (CallState.Held):                       // Held(held)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.Held;
                case (CallState.WaitRelease):                // WaitRelease(waitRelease)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitRelease;
                case (CallState.WaitCallerAnswered):         // WaitCallerAnswered(waitCallerAnswered)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.WaitCallerAnswered;
                case (CallState.Queued):                     // Queued(queued)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.Queued;
                case (CallState.DestinationHeld):            // DestinationHeld(destinationHeld)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.DestinationHeld;
                case (CallState.CallerHeld):                 // CallerHeld(callerHeld)
                    return Siemens.OptiClient.RemoteControlObjects.CallState.CallerHeld;
                // Catches every value without a case, including numeric values outside the enum.
                default:
                    return Siemens.OptiClient.RemoteControlObjects.CallState.Unknown;
            }
        }

        /// <summary>
        /// Returns the reason for call reason (enumerator)
        /// </summary>
        /// <param name="callReason"></param>
        /// <returns></returns>
        internal static string GetCallReason(Siemens.Communication.CallReason callReason)
        {
            // Every listed case breaks to the final return, and the default returns the same text,
            // so every value yields its enum name; for example CallReason.Callback gives
            // "Callback".
            switch (callReason)
            {
                case (CallReason.Unknown):          // Unknown(unknown)
                    break;
                case (CallReason.Other):            // Other(other)
                    break;
                case (CallReason.None):             // None(none)
                    break;
                case (CallReason.Contact):          // Contact(contact)
                    break;
                case (CallReason.Callback):         // Callback(callback)
                    break;
                case (CallReason.ContactAllocation):// ContactAllocation(contactAllocation)
                    break;
                case (CallReason.BackupSwitch):     // BackupSwitch(backupSwitch)
                    break;
                case (CallReason.RemoteSetup):      // RemoteSetup(remoteSetup)
                    break;
                case (CallReason.RecoverLinkup):    // RecoverLinkup(recoverLinkup)
                    break;
                default:
                    return callReason.ToString();
            }
            return callReason.ToString(); ;
        }

        /// <summary>
        /// Sends the reason as its enum name text; a numeric value with no defined name comes out
        /// as its digits.
        /// </summary>
        internal static string GetReason(Siemens.Communication.DisconnectReason disconnectReason)
        {
            return disconnectReason.ToString();
        }

        /// <summary>
        /// All three branches return direction.ToString(), so Incoming gives "Incoming" and any
        /// other value gives its own name or number.
        /// </summary>
        internal static string GetDirection(Siemens.Communication.Direction direction)
        {
            switch (direction)
            {
                case Siemens.Communication.Direction.Outgoing:
                    return direction.ToString();
                case Siemens.Communication.Direction.Incoming:
                    return direction.ToString();
                default:
                    return direction.ToString();
            }
        }

        /// <summary>
        /// Uri here resolves to Elmerio.Softphone.Uri, because a type in the enclosing namespace
        /// takes precedence over System.Uri brought in by the using directive.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.Uri GetUri(Siemens.Communication.Uri uri)
        {
            // uri must be non-null, because Uri.CreateObject copies its members without a check.
            return Uri.CreateObject(uri);
        }

        internal static Siemens.OptiClient.RemoteControlObjects.CallCommand GetCommand(Siemens.Communication.CallCommand callCommand)
        {
            // Null passes through as null, because CallCommand.CreateObject checks for it.
            return CallCommand.CreateObject(callCommand);
        }

        /// <summary>
        /// Takes the whole call rather than its CallModes value, and reads only call.CallModes.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.CallModes GetCallModes(Siemens.Communication.Call call)
        {
            switch (call.CallModes)
            {
                case (Siemens.Communication.CallModes.Hotline):
                    return Siemens.OptiClient.RemoteControlObjects.CallModes.Hotline;
                case (Siemens.Communication.CallModes.Hotkey):
                    return Siemens.OptiClient.RemoteControlObjects.CallModes.Hotkey;
                // Anything other than exactly Hotline or Hotkey maps to None.
                default:
                    return Siemens.OptiClient.RemoteControlObjects.CallModes.None;
            }
        }
    }

    /// <summary>
    /// Character Events.  They are what we correspond to when events are raised on the Softphone. So when you
    /// call Softphone.LineAdded, our proxy code is raising a LineAdded event which we correspond to.
    /// </summary>
    public class CallModesChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        /// <summary>
        /// Holds the already converted remote CallModes, the same type GetCallModes produces.
        /// </summary>
        public Siemens.OptiClient.RemoteControlObjects.CallModes CallMode { get; set; }
    }

    public class CallCommandsChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        // Just a flag with no value, dont need anything else in this class
    }

    /// <summary>
    /// Unlike CallModesChangedEvent, this event carries the library's own CallState. GetState
    /// converts it when a remote value is needed.
    /// </summary>
    public class CallStateChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        public Siemens.Communication.CallState State { get; set; }
    }

    public class CallDestinationChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        /// <summary>
        /// Holds a remote Uri, as produced by GetUri.
        /// </summary>
        public Siemens.OptiClient.RemoteControlObjects.Uri DestinationUri { get; set; }
    }

    public class CallVideoCallAcceptedChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        // This one doesnt hold any values, it is missing from socket clients Softphone SDK
    }

    public class CallMediaTypesChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        /// <summary>
        /// Holds the library MediaTypes value. MediaTypeHelper.ToRemoteMediaTypes converts it, as
        /// CreateObject does.
        /// </summary>
        public Siemens.Communication.MediaTypes MediaType { get; set; }
    }

    public class CallRemoteUriChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        public Siemens.OptiClient.RemoteControlObjects.Uri Uri { get; set; }
    }

    public class CallMediaHandlerChangedEvent : Siemens.OptiClient.RemoteControlObjects.CallEvent
    {
        /// <summary>
        /// Carries the library MediaHandler object itself, with no conversion.
        /// </summary>
        public Siemens.Communication.MediaHandler MediaHandler { get; set; }
    }

    /// <summary>
    /// Call specific char based events
    /// </summary>
    public class CallRequest
    {
        /// <summary>
        /// Holds the library Call, not the remote object. CreateObject is the conversion from it.
        /// </summary>
        public Siemens.Communication.Call call { get; set; }
    }

    //binary
    public class AcceptCallRequest: CallRequest { }
    /// <summary>
    /// These subclasses add no members: the type marks which operation applies to the call in the
    /// inherited call property.
    /// </summary>
    public class AddCallRequest:CallRequest { }
    public class RemoveCallRequest:CallRequest { }
    public class GetCallStateRequest:CallRequest { }
    public class SetCallStateRequest:CallRequest { }

    public class GetCallModesRequest:CallRequest { }
    public class SetCallModesRequest:CallRequest { }
    public class GetCallCommandsRequest : CallRequest { }
    public class GetCallDestinationURIRequest:CallRequest { }
    public class SetCallDestinationURIRequest:CallRequest { }
    public class GetCallMediaHandlerRequest:CallRequest { }
    public class GetCallMediaTypesRequest:CallRequest { }
    public class SetCallMediaTypesRequest:CallRequest { }
    public class GetCallRemoteURIRequest:CallRequest { }
    public class SetCallRemoteURIRequest:CallRequest { }

    //char based synchronized commands
    public class ClearCallsRequest
	{
	}

    /// <summary>
    /// Names the call and the command by string ids. This type is not the base of the two request
    /// classes below, which derive from the remote control CallCommandRequest instead.
    /// </summary>
    public class CallCommandRequest
	{
		public string commandId { get; set; }
        public string callId { get; set; }
    }

    /// <summary>
    /// Carries a library CallCommand; CallCommand.CreateObject converts such a value for remote
    /// use.
    /// </summary>
    public class CommandRequest
    {
        public Siemens.Communication.CallCommand command { get; set; }
    }

    /// <summary>
    /// Derives from the remote control CallCommandRequest, not from the CallCommandRequest declared
    /// in this namespace.
    /// </summary>
    public class AddCallCommandRequest : Siemens.OptiClient.RemoteControlObjects.CallCommandRequest
    {
        /// <summary>
        /// The new modifier makes this property hide any inherited member named command, so this
        /// type exposes the library CallCommand under that name.
        /// </summary>
        public new Siemens.Communication.CallCommand command { get; set; }
    }

    /// <summary>
    /// Adds nothing to the remote control CallCommandRequest; the type alone marks the removal.
    /// </summary>
    public class RemoveCallCommandRequest: Siemens.OptiClient.RemoteControlObjects.CallCommandRequest
	{
	}
}
