/*
 * Translates between the telephony core's Call and the remote-control message objects, and builds
 * one message per kind of call change. ToRemoteCall copies the whole call state into a new
 * Remote.Call, and CallAddedEvent embeds that snapshot. The other events carry the call id plus
 * only the changed part, converted by the same helpers ToRemoteCall uses, so a field looks alike
 * in the snapshot and in its change event. In the other direction, ToCommunicationCall wraps a
 * received message in a VirtualCall.
 */
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.Communication.VirtualSipServiceProvider.CallManager;
using Remote = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Platform.VirtualChannel.Communication
{
    /// <summary>
    /// Calls between the telephony core and the remote-control messages, and the events of a call.
    /// </summary>
    public static class CallHelper
    {
        /// <summary>
        /// Reads call.Id first, so a null call throws NullReferenceException. Times, direction,
        /// disconnect reason and reason go as text, and commands and media handlers go as arrays in
        /// the call's order.
        /// </summary>
        public static Remote.Call ToRemoteCall(Call call)
        {
            Remote.Call remoteCall = new Remote.Call();
            remoteCall.Id = call.Id;
            remoteCall.CallModes = CallModeHelper.ToRemoteCallModes(call.CallModes);
            remoteCall.Commands = ToRemoteCallCommands(call);
            remoteCall.DefaultCommand = CallCommandHelper.ToRemoteCallCommand(call.DefaultCommand);
            remoteCall.CreationTime = call.CreationTime.ToString();
            remoteCall.StateTime = call.StateTime.ToString();
            remoteCall.DestinationUri = UriHelper.ToRemoteUri(call.DestinationUri);
            remoteCall.RemoteUri = UriHelper.ToRemoteUri(call.RemoteUri);
            remoteCall.Direction = DirectionHelper.ToString(call.Direction);
            remoteCall.DisconnectReason = call.DisconnectReason.ToString();
            remoteCall.IsCallbackCall = call.IsCallbackCall;
            // A call without a line sends a null line id instead of failing.
            remoteCall.Line = call.Line != null ? call.Line.Id : null;
            remoteCall.MediaHandler = ToRemoteMediaHandlers(call);
            remoteCall.MediaTypes = MediaTypeHelper.ToRemoteMediaTypes(call.MediaTypes);
            remoteCall.Reason = CallReasonHelper.ToString(call.Reason);
            remoteCall.State = CallStateHelper.ToRemoteCallState(call.State);
            remoteCall.ThirdPartyControlled = call.ThirdPartyControlled;
            return remoteCall;
        }

        /// <summary>
        /// A null message gives null; any other message is wrapped in a new VirtualCall, so the
        /// result is built from the message, not taken from calls known before.
        /// </summary>
        public static Call ToCommunicationCall(Remote.Call remoteCall)
        {
            return remoteCall == null ? null : new VirtualCall(remoteCall);
        }

        public static Remote.CallAddedEvent CreateCallAddedEvent(Call call)
        {
            Remote.CallAddedEvent evt = new Remote.CallAddedEvent();
            evt.callId = call.Id;
            evt.call = ToRemoteCall(call);
            return evt;
        }

        /// <summary>
        /// A removed call is named only by its id; no other call state is sent with it.
        /// </summary>
        public static Remote.CallRemovedEvent CreateCallRemovedEvent(Call call)
        {
            Remote.CallRemovedEvent evt = new Remote.CallRemovedEvent();
            evt.callId = call.Id;
            return evt;
        }

        public static Remote.CallStateChangedEvent CreateCallStateChangedEvent(Call call)
        {
            Remote.CallStateChangedEvent evt = new Remote.CallStateChangedEvent();
            evt.callId = call.Id;
            evt.state = CallStateHelper.ToRemoteCallState(call.State);
            return evt;
        }

        /// <summary>
        /// Names the call by its old id, which the other side still knows it by.
        /// </summary>
        public static Remote.CallIdChangedEvent CreateCallIdChangedEvent(CallIdChangedArgs e)
        {
            Remote.CallIdChangedEvent evt = new Remote.CallIdChangedEvent();
            evt.callId = e.OldId;
            // newid carries the id the call has from now on, next to the old one in callId.
            evt.newid = e.NewId;
            return evt;
        }

        /// <summary>
        /// Carries the call's full current set of modes, not only the modes that changed; the
        /// commands event below does the same with the command list.
        /// </summary>
        public static Remote.CallModesChangedEvent CreateCallModesChangedEvent(Call call)
        {
            Remote.CallModesChangedEvent evt = new Remote.CallModesChangedEvent();
            evt.callId = call.Id;
            evt.modes = CallModeHelper.ToRemoteCallModes(call.CallModes);
            return evt;
        }

        public static Remote.CallCommandsChangedEvent CreateCallCommandsChangedEvent(Call call)
        {
            Remote.CallCommandsChangedEvent evt = new Remote.CallCommandsChangedEvent();
            evt.callId = call.Id;
            evt.commands = ToRemoteCallCommands(call);
            return evt;
        }

        public static Remote.CallDestinationURIChangedEvent CreateCallDestinationURIChangedEvent(Call call)
        {
            Remote.CallDestinationURIChangedEvent evt = new Remote.CallDestinationURIChangedEvent();
            evt.callId = call.Id;
            evt.DestinationUri = UriHelper.ToRemoteUri(call.DestinationUri);
            return evt;
        }

        public static Remote.CallRemoteURIChangedEvent CreateCallRemoteURIChangedEvent(Call call)
        {
            Remote.CallRemoteURIChangedEvent evt = new Remote.CallRemoteURIChangedEvent();
            evt.callId = call.Id;
            evt.RemoteUri = UriHelper.ToRemoteUri(call.RemoteUri);
            return evt;
        }

        public static Remote.CallMediaHandlerChangedEvent CreateCallMediaHandlerChangedEvent(Call call)
        {
            Remote.CallMediaHandlerChangedEvent evt = new Remote.CallMediaHandlerChangedEvent();
            evt.callId = call.Id;
            evt.mediaHandler = ToRemoteMediaHandlers(call);
            return evt;
        }

        /// <summary>
        /// Unlike the call-level events, this one gets the call id and a single handler. The
        /// handler is named only by its type, taken from the same ToRemoteMediaHandlerType that
        /// ToRemoteMediaHandlers uses, and its directions go as the int value of MediaDirections.
        /// </summary>
        public static Remote.CallMediaHandlerMediaDirectionsChangedEvent CreateCallMediaHandlerMediaDirectionsChangedEvent(string callId, IMediaHandler mediaHandler)
        {
            Remote.CallMediaHandlerMediaDirectionsChangedEvent evt = new Remote.CallMediaHandlerMediaDirectionsChangedEvent();
            evt.callId = callId;
            evt.Type = ToRemoteMediaHandlerType(mediaHandler);
            evt.MediaDirections = (int)mediaHandler.MediaDirections;
            return evt;
        }

        public static Remote.CallMediaHandlerSecureChangedEvent CreateCallMediaHandlerSecureChangedEvent(string callId, IMediaHandler mediaHandler)
        {
            Remote.CallMediaHandlerSecureChangedEvent evt = new Remote.CallMediaHandlerSecureChangedEvent();
            evt.callId = callId;
            evt.Type = ToRemoteMediaHandlerType(mediaHandler);
            evt.Secure = mediaHandler.Secure;
            return evt;
        }

        public static Remote.CallMediaTypesChangedEvent CreateCallMediaTypesChangedEvent(Call call)
        {
            Remote.CallMediaTypesChangedEvent evt = new Remote.CallMediaTypesChangedEvent();
            evt.callId = call.Id;
            evt.mediaTypes = MediaTypeHelper.ToRemoteMediaTypes(call.MediaTypes);
            return evt;
        }

        /// <summary>
        /// The accepted flag comes from the caller, not from the call; only the call's id is read.
        /// </summary>
        public static Remote.CallVideoCallAcceptedChangedEvent CreateCallVideoCallAcceptedChangedEvent(Call call, bool accepted)
        {
            Remote.CallVideoCallAcceptedChangedEvent evt = new Remote.CallVideoCallAcceptedChangedEvent();
            evt.callId = call.Id;
            evt.videoCallAccepted = accepted;
            return evt;
        }

        /// <summary>
        /// Keeps the order of call.Commands; a call without commands gives an empty array, not
        /// null.
        /// </summary>
        private static Remote.CallCommand[] ToRemoteCallCommands(Call call)
        {
            List<Remote.CallCommand> commands = new List<Remote.CallCommand>();
            foreach (CallCommand command in call.Commands)
                commands.Add(CallCommandHelper.ToRemoteCallCommand(command));
            return commands.ToArray();
        }

        /// <summary>
        /// Each handler is sent as its type, its direction flags cast to int and its Secure flag;
        /// no other handler state goes across.
        /// </summary>
        private static Remote.MediaHandler[] ToRemoteMediaHandlers(Call call)
        {
            List<Remote.MediaHandler> handlers = new List<Remote.MediaHandler>();
            foreach (IMediaHandler mediaHandler in call.MediaHandler)
            {
                Remote.MediaHandler handler = new Remote.MediaHandler();
                handler.Type = ToRemoteMediaHandlerType(mediaHandler);
                handler.MediaDirections = (int)mediaHandler.MediaDirections;
                handler.Secure = mediaHandler.Secure;
                handlers.Add(handler);
            }
            return handlers.ToArray();
        }

        private static Remote.MediaHandlerType ToRemoteMediaHandlerType(IMediaHandler mediaHandler)
        {
            // Video is tested before chat, so a handler implementing both interfaces is sent as
            // Video; any handler that is neither becomes Audio.
            if (mediaHandler is IVideoMediaHandler)
                return Remote.MediaHandlerType.Video;
            if (mediaHandler is IChatMediaHandler)
                return Remote.MediaHandlerType.Chat;
            return Remote.MediaHandlerType.Audio;
        }
    }
}
