/*
 * Wraps a remote-control Call so it can stand in as a Siemens.Communication.Call. Most properties
 * read straight through to the wrapped remote object with helper conversions, and setters write
 * back to it and raise the base change notification. VirtualCallManager applies remote events
 * through the internal Set methods, and each of these goes through a property setter so
 * subscribers are notified. Commands and media handlers are kept as local wrapper objects, rebuilt
 * or reconciled from the remote arrays. Equals against a remote Call checks each field, mostly
 * through string forms or converted values, to decide whether the wrapper still matches it.
 */
using System;
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using RemoteControlObjects = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    class VirtualCall : Siemens.Communication.Call
    {
        /// <summary>
        /// Source of truth for almost every property. The two URI fields below are caches built
        /// from it.
        /// </summary>
        private RemoteControlObjects.Call _remoteCall;
        private VirtualUri _remoteUri;
        private VirtualUri _destinationUri;

        /// <summary>
        /// _remoteCall must be assigned first because both SetCallCommands and SetMediaHandlers
        /// read it.
        /// </summary>
        public VirtualCall(RemoteControlObjects.Call remoteCall)
        {
            _remoteCall = remoteCall;
            SetCallCommands();
            SetMediaHandlers(remoteCall.MediaHandler);
        }

        public override CallModes CallModes
        {
            get
            {
                return (CallModes)CallModeHelper.ToCallModes(_remoteCall.CallModes);
            }
            protected set
            {
                // The converted modes are stored on the remote call before OnCallModesChanged
                // runs, so handlers of that notification read the new value.
                _remoteCall.CallModes = CallModeHelper.ToRemoteCallModes(value);
                OnCallModesChanged();
            }
        }

        public event EventHandler<CallCommandEventArgs> CommandInvoked;

        public override Uri DestinationUri
        {
            get
            {
                // Built lazily from the remote URI on first read and then reused. Only the setter
                // below rebuilds it, so a change made directly on the remote object is not picked
                // up here.
                if (_destinationUri == null)
                {
                    _destinationUri = new VirtualUri(_remoteCall.DestinationUri);
                }
                return _destinationUri;
            }
            protected set
            {
                // Converts the value to the remote form and stores it. The cached wrapper is then
                // rebuilt from the stored remote value so both agree before the change is
                // announced.
                _remoteCall.DestinationUri = (Siemens.Platform.VirtualChannel.Communication.UriHelper.ToRemoteUri(value));
                _destinationUri = new VirtualUri(_remoteCall.DestinationUri);
                OnDestinationUriChanged();
            }
        }

        public override CallCommand[] Commands
        {
            get
            {
                return base.Commands;
            }
        }

        /// <summary>
        /// Rebuilds the local command list from scratch by clearing it and wrapping each remote
        /// command in a VirtualCallCommand tied to this call. OnCommandsChanged is raised even when
        /// the remote array is null and the list stays empty.
        /// </summary>
        private void SetCallCommands()
        {
            CommandCollection.Clear();
            if (_remoteCall.Commands != null)
            {
                foreach (RemoteControlObjects.CallCommand remoteCallCommand in _remoteCall.Commands)
                {
                    Siemens.Communication.CallCommand callCommand = new VirtualCallCommand(remoteCallCommand, this);
                    CommandCollection.Add(callCommand);
                }
            }
            OnCommandsChanged();
        }

        /// <summary>
        /// The remote array is replaced first because the private overload reads
        /// _remoteCall.Commands to rebuild the local list.
        /// </summary>
        internal void SetCallCommands(RemoteControlObjects.CallCommand[] commands)
        {
            _remoteCall.Commands = commands;
            SetCallCommands();
        }

        public override CallCommand DefaultCommand
        {
            get
            {
                // Finds the local wrapper by the remote default command's Id. Without a remote
                // default command, the base value is returned.
                if (_remoteCall != null && _remoteCall.DefaultCommand != null)
                {
                    return CommandCollection[_remoteCall.DefaultCommand.Id];
                }
                return base.DefaultCommand;
            }
            protected set
            {
                // Reuses the remote command matching the value when the remote call already has
                // one. Otherwise a freshly converted remote command becomes the default.
                Siemens.OptiClient.RemoteControlObjects.CallCommand remoteCallCommand = CallCommandHelper.GetRemoteCallCommand(_remoteCall, value);
                if (remoteCallCommand == null)
                {
                    _remoteCall.DefaultCommand = CallCommandHelper.ToRemoteCallCommand(value);
                }
                else
                    _remoteCall.DefaultCommand = remoteCallCommand;
            }
        }

        public override Direction Direction
        {
            get
            {
                return (Direction)DirectionHelper.ToCallDirection(_remoteCall.Direction);
            }
            set
            {
                _remoteCall.Direction = (DirectionHelper.ToString(value));
            }
        }

        public override string Id
        {
            get
            {
                return _remoteCall.Id;
            }
            protected set
            {
                // The getter reads the remote Id, but base.Id is updated alongside so both carry
                // the same value.
                _remoteCall.Id = value;
                base.Id = value;
            }
        }

        public override bool IsCallbackCall
        {
            get
            {
                return _remoteCall.IsCallbackCall;
            }
            protected set
            {
                _remoteCall.IsCallbackCall = value;
            }
        }

        public override Line Line
        {
            get
            {
                return base.Line;
            }
            protected set
            {
                base.Line = value;
            }
        }

        public override IMediaHandler[] MediaHandler
        {
            get
            {
                return base.MediaHandler;
            }
        }

        public override MediaTypes MediaTypes
        {
            get
            {
                return (MediaTypes)MediaTypeHelper.ToMediaTypes(_remoteCall.MediaTypes);
            }
            protected set
            {
                _remoteCall.MediaTypes = MediaTypeHelper.ToRemoteMediaTypes(value);
                OnMediaTypesChanged();
            }
        }

        public override CallReason Reason
        {
            get
            {
                return (CallReason)CallReasonHelper.ToCallReason(_remoteCall.Reason);
            }
            set
            {
                _remoteCall.Reason = CallReasonHelper.ToString(value);
            }
        }

        protected override void OnVideoCallAcceptedChanged(bool accept, string description)
        {
            base.OnVideoCallAcceptedChanged(accept, description);
        }

        public override Uri RemoteUri
        {
            get
            {
                if (_remoteUri == null)
                {
                    _remoteUri = new VirtualUri(_remoteCall.RemoteUri);
                }
                return _remoteUri;
            }
            protected set
            {
                _remoteCall.RemoteUri = UriHelper.ToRemoteUri(value);
                _remoteUri = new VirtualUri(_remoteCall.RemoteUri);
                OnRemoteUriChanged();
            }
        }

        public override CallState State
        {
            get
            {
                return (CallState)CallStateHelper.ToCallState(_remoteCall.State);
            }
            set
            {
                _remoteCall.State = CallStateHelper.ToRemoteCallState(value);
                OnStateChanged();
            }
        }

        public override bool ThirdPartyControlled
        {
            get
            {
                return _remoteCall.ThirdPartyControlled;
            }
            protected set
            {
                _remoteCall.ThirdPartyControlled = value;
            }
        }
        /// <summary>
        /// These internal setters go through the protected property setters. Updates coming from
        /// the call manager therefore get the same write-back and change notifications as direct
        /// assignments.
        /// </summary>
        internal void SetCallId(string newid)
        {
            Id = newid;
        }

        internal void SetRemoteUri(Uri uri)
        {
            RemoteUri = uri;
        }

        /// <summary>
        /// Converts the remote state to the local enum and assigns State. Its setter converts the
        /// value back for the remote object and raises OnStateChanged.
        /// </summary>
        internal void SetCallState(RemoteControlObjects.CallState callState)
        {
            State = CallStateHelper.ToCallState(callState);
        }

        /// <summary>
        /// Only the first command with a matching Id is changed, and an unknown Id changes nothing.
        /// </summary>
        internal void SetCommandEnabled(string commandId, bool enabled)
        {
            foreach (CallCommand cmd in Commands)
            {
                if (cmd.Id.Equals(commandId))
                {
                    cmd.Enabled = enabled;
                    return;
                }
            }
        }

        internal void SetVideoCallAccepted(bool b, string description)
        {
            OnVideoCallAcceptedChanged(b, description);
        }

        /// <summary>
        /// Reconciles the handlers, starting with every current handler as a removal candidate. A
        /// remote entry whose type already has a handler updates that handler and keeps it. A new
        /// audio, chat or video type gets a new handler. Whatever candidates remain are removed.
        /// Example: local audio and video with remote audio and chat leaves audio updated, chat
        /// added and video removed. A null remote array removes every handler.
        /// </summary>
        internal void SetMediaHandlers(RemoteControlObjects.MediaHandler[] remoteMediaHandlers)
        {
            List<IMediaHandler> removeHandlers = new List<IMediaHandler>(MediaHandler);
            if (remoteMediaHandlers != null)
            {
                foreach (RemoteControlObjects.MediaHandler remMedia in remoteMediaHandlers)
                {
                    IMediaHandler media = GetMediaHandler(remMedia.Type);
                    if (media == null)
                    {
                        // Remote types other than these three leave media null, so the entry is
                        // skipped.
                        switch (remMedia.Type)
                        {
                            case RemoteControlObjects.MediaHandlerType.Audio:
                                media = new VirtualAudioMediaHandler();
                                break;
                            case RemoteControlObjects.MediaHandlerType.Chat:
                                media = new VirtualChatMediaHandler();
                                break;
                            case RemoteControlObjects.MediaHandlerType.Video:
                                media = new VirtualVideoMediaHandler();
                                break;
                        }
                        if (media != null)
                        {
                            // The remote directions value is cast numerically onto the local
                            // MediaDirections enum.
                            media.MediaDirections = (MediaDirections)remMedia.MediaDirections;
                            media.Secure = remMedia.Secure;
                            AddMediaHandler(media);
                        }
                    }
                    else
                    {
                        removeHandlers.Remove(media);
                        media.MediaDirections = (MediaDirections)remMedia.MediaDirections;
                        media.Secure = remMedia.Secure;
                    }
                }
            }

            foreach (IMediaHandler media in removeHandlers)
            {
                RemoveMediaHandler(media);
            }
        }

        /// <summary>
        /// Maps the remote media type to the local handler interface and asks the base lookup for
        /// it. Any other type gives null.
        /// </summary>
        internal IMediaHandler GetMediaHandler(Siemens.OptiClient.RemoteControlObjects.MediaHandlerType remoteType)
        {
            switch (remoteType)
            {
                case Siemens.OptiClient.RemoteControlObjects.MediaHandlerType.Audio: return GetMediaHandler(typeof(IAudioMediaHandler));
                case Siemens.OptiClient.RemoteControlObjects.MediaHandlerType.Chat: return GetMediaHandler(typeof(IChatMediaHandler));
                case Siemens.OptiClient.RemoteControlObjects.MediaHandlerType.Video: return GetMediaHandler(typeof(IVideoMediaHandler));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Nothing is raised without subscribers. Otherwise the event fires once for each command
        /// whose Id matches.
        /// </summary>
        internal void FireCommandInvoked(string commandId)
        {
            if (CommandInvoked != null)
            {
                foreach (CallCommand cmd in Commands)
                {
                    if (cmd.Id.Equals(commandId))
                    {
                        CommandInvoked(this, new CallCommandEventArgs(cmd));
                    }
                }
            }
        }

        internal void SetMediaTypes(MediaTypes mediaTypes)
        {
            MediaTypes = mediaTypes;
        }

        internal void SetDestinationUri(Uri uri)
        {
            DestinationUri = uri;
        }

        internal void SetCallModes(CallModes callModes)
        {
            CallModes = callModes;
        }

        /// <summary>
        /// A remote Call is compared field by field through CompareTo. Any other object falls back
        /// to base equality, and GetHashCode likewise stays with the base.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is RemoteControlObjects.Call)
            {
                return CompareTo(obj as RemoteControlObjects.Call);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first mismatch. Most fields go through the
        /// overloads below, which compare string forms or converted values.
        /// </summary>
        private bool CompareTo(RemoteControlObjects.Call call)
        {
            if (call == null)
                return false;

            if (Id.CompareTo(call.Id) != 0) //check id
                return false;

            if (Compare(CallModes, call.CallModes) != 0) //check call modes
                return false;

            if (Compare(Direction, call.Direction) != 0) //check direction
                return false;

            if (Compare(DisconnectReason, call.DisconnectReason) != 0) //check disconnect reason
                return false;

            if (Compare(MediaTypes, call.MediaTypes) != 0) //check media types
                return false;


            if (Compare(Reason, call.Reason) != 0) //check call reason
                return false;

            if (Compare(State, call.State) != 0) //check call state
                return false;

            if (ThirdPartyControlled.CompareTo(call.ThirdPartyControlled) != 0)
                return false;

            // Uses the CallCommandCollection overload, which checks each remote command against
            // the local command with the same Id.
            if (!Compare(CommandCollection, call.Commands)) //check call commands
                return false;

            if (Compare(StateTime, call.StateTime) != 0) //check state time
                return false;

            if (Compare(CreationTime, call.CreationTime) != 0) //check creation time
                return false;

            if (IsCallbackCall.CompareTo(call.IsCallbackCall) != 0)
                return false;

            if (Compare(DestinationUri, call.DestinationUri) != 0)
                return false;

            if (Compare(RemoteUri, call.RemoteUri) != 0)
                return false;

            return true;
        }

        public override CallCommandCollection CommandCollection
        {
            get
            {
                return base.CommandCollection;
            }
            set
            {
                base.CommandCollection = value;
            }
        }

        /// <summary>
        /// Both null counts as equal and one null as unequal. Each remote command must have a local
        /// command with the same Id that equals it through VirtualCallCommand.Equals. Local
        /// commands without a remote counterpart are not examined.
        /// </summary>
        private bool Compare(CallCommandCollection callCommands, RemoteControlObjects.CallCommand[] remoteCallCommands)
        {
            if (callCommands == null && remoteCallCommands == null)
                return true;

            if (callCommands == null) 
                return false;

            if (remoteCallCommands == null)
                return false;

            foreach (RemoteControlObjects.CallCommand remoteCallCommand in remoteCallCommands)
            {
                CallCommand _callCommand = callCommands[remoteCallCommand.Id];
                if (_callCommand == null)
                    return false;
                else
                {
                    if (!_callCommand.Equals(remoteCallCommand)) 
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides on nulls alone: both null or both non-null gives true, and elements are never
        /// compared.
        /// </summary>
        private bool Compare(CallCommand[] callCommands, RemoteControlObjects.CallCommand[] remoteCallCommands)
        {
            if (callCommands == null && remoteCallCommands == null)
                return true;

            if (callCommands == null) 
                return false;

            if (remoteCallCommands == null)
                return false;

            return true;
        }

        /// <summary>
        /// Compares the DateTime's default ToString text with the remote string, so equality needs
        /// the remote text in that same format.
        /// </summary>
        private int Compare(DateTime dateTime, string sDateTime)
        {
            return dateTime.ToString().CompareTo(sDateTime);
        }

        /// <summary>
        /// The two state enums are compared by member name, so they match only where the names are
        /// identical.
        /// </summary>
        private int Compare(CallState callState, RemoteControlObjects.CallState remoteCallState)
        {
            return callState.ToString().CompareTo(remoteCallState.ToString());
        }

        private int Compare(CallReason callReason, string sCallReason)
        {
            return callReason.ToString().CompareTo(sCallReason);
        }

        /// <summary>
        /// Converts the remote array to the local flags and returns 1 on any difference, otherwise
        /// 0, with no ordering.
        /// </summary>
        private int Compare(MediaTypes mediaTypes, RemoteControlObjects.MediaTypes[] remoteMediaTypes)
        {
            if (mediaTypes != MediaTypeHelper.ToMediaTypes(remoteMediaTypes))
                return 1;

            return 0;
        }

        private int Compare(DisconnectReason disconnectReason, string sDisconnectReason)
        {
            return disconnectReason.ToString().CompareTo(sDisconnectReason);
        }

        private int Compare(Direction direction, string sDirection)
        {
            return direction.ToString().CompareTo(sDirection);
        }

        private int Compare(CallModes callModes, RemoteControlObjects.CallModes remoteCallModes)
        {
            return callModes.ToString().CompareTo(remoteCallModes.ToString());
        }

        /// <summary>
        /// Compares nine URI fields in a fixed order and returns the first non-zero string.Compare
        /// result. The sign therefore reflects the earliest differing field, and 0 means all nine
        /// match.
        /// </summary>
        private int Compare(Siemens.Communication.Uri uri, Siemens.OptiClient.RemoteControlObjects.Uri remoteuri)
        {
            int r;

            if ((r = string.Compare(uri.Address, remoteuri.Address)) != 0)
                return r;

            if ((r = string.Compare(uri.Domain, remoteuri.Domain)) != 0)
                return r;

            if ((r = string.Compare(uri.Format, remoteuri.Format)) != 0)
                return r;

            if ((r = string.Compare(uri.FullUri, remoteuri.FullUri)) != 0)
                return r;

            if ((r = string.Compare(uri.Local, remoteuri.Local)) != 0)
                return r;

            if ((r = string.Compare(uri.Name, remoteuri.Name)) != 0)
                return r;

            if ((r = string.Compare(uri.Password, remoteuri.Password)) != 0)
                return r;

            if ((r = string.Compare(uri.QualifiedAddress, remoteuri.QualifiedAddress)) != 0)
                return r;

            r = string.Compare(uri.User, remoteuri.User);
            return r;
        }
    }
}
