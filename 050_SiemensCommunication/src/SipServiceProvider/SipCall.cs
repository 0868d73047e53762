/*
 * Models one call on a SIP session. The constructor attaches a fixed set of commands and the
 * session's response, termination and remote-hold events to the call, and most of these events end
 * in SetState. SetState replaces the visible commands with those CommandIds lists for the new
 * state, records a disconnect reason and reports the change to the provider. Invoked commands are
 * posted to the provider's SIP engine, where they drive the session, and the session's answers
 * then move the state on. Once Disconnected, the call ignores every further state change.
 */
using System;
using System.Collections.Generic;
using Elmerio.Sip;
using Siemens.Runtime;

namespace Siemens.Communication.SipServiceProvider
{
    /// <summary>
    /// A call over one SIP dialog. The dialog's responses and requests move it through its states;
    /// in each state it offers the commands that state allows (see CommandIds).
    /// </summary>
    internal class SipCall : Call
    {
        internal const string Accept = "Accept";
        internal const string Reject = "Reject";
        internal const string Hold = "Hold";
        internal const string Retrieve = "Retrieve";
        internal const string Clear = "Clear";
        internal const string TransferTo = "TransferTo";

        private ServiceProvider _provider;
        private SipSession _session;
        private AudioMediaHandler _audio = new AudioMediaHandler();
        private SipVideoMediaHandler _video;
        /// <summary>
        /// Holds one command object per id for the call's lifetime; SetState only re-adds these
        /// same instances, so the Invoked handlers attached in the constructor stay in place.
        /// </summary>
        private Dictionary<string, CallCommand> _commands = new Dictionary<string, CallCommand>();

        public SipCall(ServiceProvider provider, Line line, SipSession session, Direction direction, Uri remoteUri)
        {
            _provider = provider;
            _session = session;
            Id = Guid.NewGuid().ToString();
            Line = line;
            Direction = direction;
            Reason = CallReason.Standard;
            MediaTypes = MediaTypes.Audio;
            RemoteUri = remoteUri;
            // For an incoming call the destination is this line's own user; for an outgoing call
            // it is the dialled remote URI.
            DestinationUri = direction == Direction.Outgoing ? remoteUri : new Uri(line.UserId, line.DisplayName);
            AddMediaHandler(_audio);
            _video = provider.CreateVideo(remoteUri.ToString());
            // Video is optional: when the provider returns no video handler, the call stays audio
            // only.
            if (_video != null)
            {
                AddMediaHandler(_video);
                MediaTypes = MediaTypes.Audio | MediaTypes.Video;
            }
            foreach (string id in new string[] { Accept, Reject, Hold, Retrieve, Clear, TransferTo })
            {
                CallCommand command = new SipCallCommand(id);
                command.Invoked += Command_Invoked;
                _commands.Add(id, command);
            }
            session.Response += Session_Response;
            session.Terminated += Session_Terminated;
            session.RemoteHoldChanged += Session_RemoteHoldChanged;
        }

        internal SipSession Session
        {
            get { return _session; }
        }

        /// <summary>
        /// The video of the call; null for an audio call.
        /// </summary>
        internal SipVideoMediaHandler Video
        {
            get { return _video; }
        }

        /// <summary>
        /// The commands of a state, the default command first; a connected call offers the blind
        /// transfer unless it is disabled.
        /// </summary>
        internal static string[] CommandIds(CallState state, bool blindTransferDisabled)
        {
            switch (state)
            {
                case CallState.Alerting:
                    return new string[] { Accept, Reject };
                case CallState.WaitOutgoing:
                case CallState.WaitRingback:
                    return new string[] { Clear };
                case CallState.Connected:
                case CallState.RemotelyOnHold:
                    // Clear comes first, so it is the default command of a connected call; with
                    // blind transfer enabled a connected call gets Clear, Hold, TransferTo.
                    return blindTransferDisabled ? new string[] { Clear, Hold } : new string[] { Clear, Hold, TransferTo };
                case CallState.Held:
                    return new string[] { Retrieve, Clear };
                default:
                    // Any other state, such as Disconnected or WaitRelease, offers no command.
                    return new string[0];
            }
        }

        /// <summary>
        /// Enters the state with its commands; a disconnected call leaves the call manager.
        /// </summary>
        internal void SetState(CallState state, DisconnectReason reason)
        {
            // Repeating the current state does nothing, and Disconnected is final, so a later
            // event such as Terminated after a BYE response is ignored.
            if (State == state || State == CallState.Disconnected)
                return;

            // Commands are rebuilt and announced before State changes, so listeners of the state
            // change already see the new command set.
            CommandCollection.Clear();
            foreach (string id in CommandIds(state, _provider.BlindTransferDisabled))
                CommandCollection.Add(_commands[id]);
            // The first command of the list becomes the default, or null when the state offers
            // none.
            DefaultCommand = CommandCollection.Count > 0 ? Commands[0] : null;
            OnCommandsChanged();

            // The reason argument is kept only when disconnecting and is ignored for every other
            // state.
            if (state == CallState.Disconnected)
                DisconnectReason = reason;
            State = state;
            _provider.OnCallStateChanged(this);
        }

        private void Command_Invoked(object sender, CallCommandEventArgs e)
        {
            string id = e.Command.Id;
            SipEngine engine = _provider.Engine;
            // Without an engine the command stays unhandled and nothing is sent.
            if (engine == null)
                return;
            e.Command.Handled = true;
            // The work runs later on the engine, so the state may have moved on by then; the check
            // below drops a command that is no longer in the current collection.
            engine.Post(delegate
            {
                if (CommandCollection[id] == null)
                    return;
                switch (id)
                {
                    case Accept:
                        _session.Accept();
                        // Accept moves to Connected at once rather than waiting for a response.
                        SetState(CallState.Connected, DisconnectReason.None);
                        break;
                    case Reject:
                        // Declines with 603; the call disconnects locally without waiting for the
                        // far end.
                        _session.Reject(603, "Decline");
                        SetState(CallState.Disconnected, DisconnectReason.Rejected);
                        break;
                    case Hold:
                        _session.Hold();
                        break;
                    case Retrieve:
                        _session.Retrieve();
                        break;
                    case Clear:
                        // WaitRelease is set before terminating, so Clear disappears from the
                        // commands while the session ends; the Terminated event or the BYE
                        // response then disconnects the call.
                        SetState(CallState.WaitRelease, DisconnectReason.None);
                        _session.Terminate();
                        break;
                    case TransferTo:
                        // The first parameter is the Destination entered by the user, translated
                        // by the provider into a dial string.
                        _session.Refer(_provider.ToDialString(e.Command.Parameters[0].Value));
                        break;
                }
            });
        }

        private void Session_Response(object sender, SipResponseEventArgs e)
        {
            if (e.Method == "INVITE")
            {
                // A provisional 1xx response means ringing, 2xx connects, and any code from 300 up
                // ends the call with a mapped reason; for example 486 gives Busy.
                if (e.Code < 200)
                    SetState(CallState.WaitRingback, DisconnectReason.None);
                else if (e.Code < 300)
                    SetState(CallState.Connected, DisconnectReason.None);
                else
                    SetState(CallState.Disconnected, ReasonOf(e.Code));
            }
            else if (e.Code == 200 && e.Method == "HOLD")
            {
                // Holding here leaves the audio sending only.
                _audio.MediaDirections = MediaDirections.Send;
                SetState(CallState.Held, DisconnectReason.None);
            }
            else if (e.Code == 200 && e.Method == "RETRIEVE")
            {
                _audio.MediaDirections = MediaDirections.Send | MediaDirections.Receive;
                // After a retrieve the call returns to RemotelyOnHold if the partner still holds
                // it.
                SetState(_session.RemoteHold ? CallState.RemotelyOnHold : CallState.Connected, DisconnectReason.None);
            }
            else if (e.Code == 202 && e.Method == "REFER")
            {
                // The far end calls the transfer target; the call leaves this line.
                SetState(CallState.WaitRelease, DisconnectReason.None);
                _session.Terminate();
            }
            else if (e.Method == "BYE")
            {
                // A response to BYE counts as a local clear whatever its code.
                SetState(CallState.Disconnected, DisconnectReason.LocalCleared);
            }
        }

        private void Session_Terminated(object sender, EventArgs e)
        {
            // If a BYE response has already disconnected the call, this event changes nothing.
            SetState(CallState.Disconnected, DisconnectReason.RemoteCleared);
        }

        /// <summary>
        /// The partner put the call on hold or took it back; a call held here stays held.
        /// </summary>
        private void Session_RemoteHoldChanged(object sender, EventArgs e)
        {
            if (State == CallState.Held)
                return;
            // A remote hold leaves the audio receiving only; its release restores both directions.
            _audio.MediaDirections = _session.RemoteHold ? MediaDirections.Receive : MediaDirections.Send | MediaDirections.Receive;
            SetState(_session.RemoteHold ? CallState.RemotelyOnHold : CallState.Connected, DisconnectReason.None);
        }

        /// <summary>
        /// Maps final INVITE failure codes to a reason; for example 480 gives Unreachable, and any
        /// unlisted code such as 500 gives Failed.
        /// </summary>
        private static DisconnectReason ReasonOf(int code)
        {
            switch (code)
            {
                case 486:
                case 600:
                    return DisconnectReason.Busy;
                case 403:
                case 603:
                    return DisconnectReason.Rejected;
                case 404:
                case 408:
                case 480:
                    return DisconnectReason.Unreachable;
                default:
                    return DisconnectReason.Failed;
            }
        }

        /// <summary>
        /// A command with its text from the language files; the transfer takes its destination.
        /// </summary>
        private class SipCallCommand : CallCommand
        {
            public SipCallCommand(string id)
                : base(id)
            {
                // When the language files have no entry, the id itself becomes the text.
                Text = Lng.GetString("SipServiceProvider", "Command." + id, id);
                if (id == TransferTo)
                    Parameters = new CallCommandParameter[] { new CallCommandParameter("Destination", Lng.GetString("SipServiceProvider", "Command.TransferTo.Destination", "Destination")) };
            }
        }

        /// <summary>
        /// Adds no members; it gives the call an audio handler of type IAudioMediaHandler with only
        /// the base MediaHandler behaviour.
        /// </summary>
        private class AudioMediaHandler : MediaHandler, IAudioMediaHandler
        {
        }
    }
}
