/*
 * Represents one call leg as an audio connection, turning the call state and allowed functions
 * reported by the provider's merged state wrapper into connection state, audio state and a set of
 * commands. The owning service builds it with a call leg id and an origin, then sets TapiCallState
 * or TapiConferenceCallState and calls UpdateCallState to publish the result. Commands added
 * during UpdateCallState are wired to Command_Invoked, which sends the chosen action back to the
 * wrapper for this leg. Caller-text updates rebuild the remote endpoint as an HfaUri, except for
 * conferenced legs.
 */
namespace Siemens.OptiClient.Hfa.Audio
{
    using System;
    using Siemens.Diagnostics;
    using Siemens.OptiClient.Audio;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.Config;
    using Siemens.OptiClient.Hfa.Connection;
    using Elmerio.OptiClient.HiPath.TapiWrapper;
    using Siemens.Runtime;
    using T = Siemens.OptiClient.Hfa.T;

    public class StateConnection : AudioConnection, IDisposable
    {
        /// <summary>
        /// Call leg id passed to the wrapper on every query and action for this connection; set
        /// once in the constructor and exposed read-only through CallLeg.
        /// </summary>
        private int m_iCallLeg;
        /// <summary>
        /// State that UpdateCallState reads instead of m_eTapiCallState once ConferenceId is
        /// non-zero; it starts as Dialing.
        /// </summary>
        private CallStates m_eTapiConferenceCallState = CallStates.Dialing;
        /// <summary>
        /// Per-leg call state; the constructor seeds it from the origin, and Outgoing leaves it at
        /// the enum's default value.
        /// </summary>
        private CallStates m_eTapiCallState;
        private TapiOrigin m_eTapiOrigin;
        private StateConnectionService m_service;

        /// <summary>
        /// The start time is the current UTC time. Incoming origins start as Offered, while
        /// Unknown, Unavailable, Conferenced and any unlisted origin start as Dialing.
        /// </summary>
        public StateConnection(StateConnectionService service, int iTapiId, TapiOrigin eTapiOrigin, Modes efMode, string sLineId, string sLineText)
            : base(DateTime.Now.ToUniversalTime(), efMode, sLineId, sLineText)
        {
            m_iCallLeg = iTapiId;
            m_eTapiOrigin = eTapiOrigin;
            m_service = service;
            switch (m_eTapiOrigin)
            {
                case TapiOrigin.Outgoing:
                    Direction = "O";
                    break;
                case TapiOrigin.InternalIncoming:
                case TapiOrigin.ExternalIncoming:
                case TapiOrigin.UndefinedIncoming:
                    m_eTapiCallState = CallStates.Offered;
                    break;
                case TapiOrigin.Unknown:
                case TapiOrigin.Unavailable:
                    m_eTapiCallState = CallStates.Dialing;
                    break;
                case TapiOrigin.Conferenced:
                    m_eTapiCallState = CallStates.Dialing;
                    break;
                default:
                    if (Trace.Active)
                    {
                        T.W("HfaConnection Constructor - TapiOrigin = " + m_eTapiOrigin + " - unknown chose default case!!");
                    }
                    m_eTapiCallState = CallStates.Dialing;
                    break;
            }
            UpdateCallDirection();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Brings the connection in line with the wrapper's current view of the leg. It first syncs
        /// the command set, then maps the effective call state to connection state, audio state and
        /// default command. It reads the stored call state fields, so changes to them take effect
        /// only when this runs.
        /// </summary>
        internal void UpdateCallState()
        {
            // GetFunctions returns a bit mask of the functions currently allowed on this leg.
            TapiCallFunctions functions = (TapiCallFunctions)m_service.HfaProvider.MergedStateWrapper.GetFunctions(CallLeg);
            // Each enum member is tested as a flag. For example, a mask holding Accept and Clear
            // adds those two commands if they are absent and removes any other command that is
            // present.
            foreach (TapiCallFunctions function in Enum.GetValues(typeof(TapiCallFunctions)))
            {
                // Commands are looked up by the enum member's name, so command ids must match the
                // member names.
                HfaCommand command = CommandManager[function.ToString()] as HfaCommand;
                if ((functions & function) == function)
                {
                    if (command == null)
                    {
                        // The service supplies the command object; if it returns null, that
                        // function gets no command.
                        command = m_service.GetHfaCommand(function);
                        if (command != null)
                        {
                            // The handler is attached before the command is added and detached
                            // again on removal, so a removed command no longer acts on this leg.
                            command.Invoked += Command_Invoked;
                            command.Enabled = true;
                            base.AddCommand(command);
                        }
                    }
                }
                else if (command != null)
                {
                    command.Invoked -= Command_Invoked;
                    base.RemoveCommand(command);
                }
            }
            // A non-zero ConferenceId makes the conference call state decide the mapping.
            switch ((ConferenceId == 0) ? m_eTapiCallState : m_eTapiConferenceCallState)
            {
                // Disconnected sets Cleared and then Disconnected, recording DisconnectedByPeer
                // between the two.
                case CallStates.Disconnected:
                    base.AudioState = AudioConnectionState.Stopped;
                    base.State = ConnectionState.Cleared;
                    base.AudioDisconnectReason = AudioDisconnectReasons.DisconnectedByPeer;
                    base.State = ConnectionState.Disconnected;
                    base.DefaultCommand = null;
                    return;

                case CallStates.Dialing:
                case CallStates.Idle:
                    base.AudioState = AudioConnectionState.Stopped;
                    base.State = ConnectionState.Dialing;
                    base.DefaultCommand = null;
                    return;

                case CallStates.Connected:
                    base.AudioState = AudioConnectionState.Stopped;
                    base.State = ConnectionState.Connected;
                    base.DefaultCommand = null;
                    return;

                // Offered is the only state that makes Accept the default command.
                case CallStates.Offered:
                    base.AudioState = AudioConnectionState.Stopped;
                    base.State = ConnectionState.Offered;
                    base.DefaultCommand = CommandManager["Accept"];
                    return;

                // OnHold reports State as Dialing but marks audio as Streaming and makes Toggle
                // the default command.
                case CallStates.OnHold:
                    base.State = ConnectionState.Dialing;
                    base.AudioState = AudioConnectionState.Streaming;
                    base.DefaultCommand = CommandManager["Toggle"];
                    return;

                case CallStates.Busy:
                    base.AudioState = AudioConnectionState.Stopped;
                    base.State = ConnectionState.Cleared;
                    base.DefaultCommand = null;
                    return;

                case CallStates.Unknown:
                    base.AudioState = AudioConnectionState.Stopped;
                    base.State = ConnectionState.Disconnected;
                    base.DefaultCommand = null;
                    return;

                case CallStates.HostDeviceMigrate:
                    base.AudioState = AudioConnectionState.Stopped;
                    base.State = ConnectionState.Connected;
                    base.DefaultCommand = null;
                    return;

                // Conferenced leaves the switch and reaches the shared tail below, which sets
                // Dialing, Stopped and no default command.
                case CallStates.Conferenced:
                    break;

                // Any other state leaves the connection unchanged.
                default:
                    return;
            }
            base.State = ConnectionState.Dialing;
            base.AudioState = AudioConnectionState.Stopped;
            base.DefaultCommand = null;
        }

        internal void UpdateCallDirection()
        {
            TapiOrigin eTapiOrigin = m_eTapiOrigin;
            if (eTapiOrigin == TapiOrigin.Outgoing)
            {
                base.Direction = "O";
            }
            else
            {
                base.Direction = "I";
            }
        }

        /// <summary>
        /// Changing the id does not republish state; UpdateCallState must run afterwards for the
        /// switch between call state and conference state to take effect.
        /// </summary>
        internal void ChangeConferenceId(int id)
        {
            base.ConferenceId = id;
        }

        internal TapiOrigin TapiOrigin
        {
            get
            {
                return this.m_eTapiOrigin;
            }
            set
            {
                this.m_eTapiOrigin = value;
            }
        }

        internal CallStates TapiCallState
        {
            get
            {
                return this.m_eTapiCallState;
            }
            set
            {
                this.m_eTapiCallState = value;
            }
        }

        internal CallStates TapiConferenceCallState
        {
            get
            {
                return this.m_eTapiConferenceCallState;
            }
            set
            {
                this.m_eTapiConferenceCallState = value;
            }
        }

        internal int CallLeg
        {
            get
            {
                return this.m_iCallLeg;
            }
        }

        /// <summary>
        /// Replaces only the display name of the remote endpoint and keeps its current address and
        /// local number; conferenced legs ignore the update, and an unlisted origin is reported.
        /// </summary>
        internal void DoCallTextChanged(string sText)
        {
            if (Trace.Active)
            {
                T.W("Connection.DoCallTextChanged - Text = '" + sText + "'");
            }
            TapiOrigin eTapiOrigin = m_eTapiOrigin;
            switch (eTapiOrigin)
            {
                case TapiOrigin.Outgoing:
                case TapiOrigin.InternalIncoming:
                case TapiOrigin.ExternalIncoming:
                case TapiOrigin.Unknown:
                case TapiOrigin.Unavailable:
                case TapiOrigin.UndefinedIncoming:
                {
                    HfaUri uri = new HfaUri(base.Remote.Uri.Address, base.Remote.Uri.Local, sText);
                    base.ChangeRemoteEndPoint(uri);
                    break;
                }
                case TapiOrigin.Conferenced:
                    break;

                default:
                    Failure.DoDevelopmentRequest("unknown TapiOrigin: " + m_eTapiOrigin);
                    break;
            }
        }

        /// <summary>
        /// Replaces the whole remote endpoint with the given numbers and text; conferenced legs
        /// ignore the update.
        /// </summary>
        internal void DoCallTextChanged(string sText, string sNumber, string sNumberInternational)
        {
            if (Trace.Active)
            {
                T.W("Connection.DoCallTextChanged - Text = '" + sText + "' - Number = '" + sNumber + "' - NumberInternational = '" + sNumberInternational + "' - base.Remote.Uri.Adress = '" + (base.Remote == null ? "" : base.Remote.Uri.Address + "' - base.Remote.Text        = '" + base.Remote.Text) + "'");
            }
            // Keeps a known name when a number-only update arrives for the same number. For
            // example, a remote with address 100 and text Desk, updated with ('', '0100', '100'),
            // keeps the text Desk.
            if (((base.Remote != null) && (base.Remote.Uri != null)) && ((base.Remote.Uri.Address != null) && (sNumberInternational == base.Remote.Uri.Address)) && (string.IsNullOrEmpty(sText) && !string.IsNullOrEmpty(base.Remote.Text)))
            {
                sText = base.Remote.Text;
            }
            TapiOrigin eTapiOrigin = m_eTapiOrigin;
            switch (eTapiOrigin)
            {
                case TapiOrigin.Outgoing:
                case TapiOrigin.InternalIncoming:
                case TapiOrigin.ExternalIncoming:
                case TapiOrigin.Unknown:
                case TapiOrigin.Unavailable:
                case TapiOrigin.UndefinedIncoming:
                {
                    // The international number becomes the address and the plain number becomes
                    // the local id.
                    HfaUri uri = new HfaUri(sNumberInternational, sNumber, sText);
                    base.ChangeRemoteEndPoint(uri);
                    break;
                }
                case TapiOrigin.Conferenced:
                    break;

                default:
                    Failure.DoDevelopmentRequest("unknown TapiOrigin: " + m_eTapiOrigin);
                    break;
            }
        }

        private void SendDtmfThread(object digits)
        {
        }

        /// <summary>
        /// Sends each invoked command to the wrapper for this leg, chosen by command id; ids
        /// without a case raise a development request.
        /// </summary>
        private void Command_Invoked(object sender, InvokedEventArgs e)
        {
            T.W("Command_Invoked - e.Id = '" + e.Command.Id + "'");
            switch (e.Command.Id)
            {
                case "Accept":
                    m_service.HfaProvider.m_objMergedWrapper.SetFunctions(m_iCallLeg, TapiCallFunctions.Accept, "");
                    break;

                case "Clear":
                    m_service.HfaProvider.m_objMergedWrapper.SetFunctions(m_iCallLeg, TapiCallFunctions.Clear, "");
                    break;

                case "Consultation":
                    m_service.HfaProvider.m_objMergedWrapper.SetFunctions(m_iCallLeg, TapiCallFunctions.Consultation, "");
                    break;

                case "Dtmf":
                {
                    // Dtmf needs a Digit parameter with a non-empty value; a missing parameter or
                    // an empty value is reported instead of sent.
                    CommandParam param = e.Command.GetParam("Digit");
                    if (param == null)
                    {
                        Failure.DoDevelopmentRequest("No Param-Object for Dtmf-Command");
                    }
                    else if (param.Value == "")
                    {
                        Failure.DoDevelopmentRequest("No value in Param-Object for Dtmf-Command");
                    }
                    else
                    {
                        m_service.HfaProvider.m_objMergedWrapper.SendDtmf(m_iCallLeg, param.Value);
                    }
                    break;
                }
                case "Return":
                    m_service.HfaProvider.m_objMergedWrapper.SetFunctions(m_iCallLeg, TapiCallFunctions.Return, "");
                    break;

                case "Toggle":
                    m_service.HfaProvider.m_objMergedWrapper.SetFunctions(m_iCallLeg, TapiCallFunctions.Toggle, "");
                    break;

                case "Transfer":
                    m_service.HfaProvider.m_objMergedWrapper.SetFunctions(m_iCallLeg, TapiCallFunctions.Transfer, "");
                    break;

                default:
                    Failure.DoDevelopmentRequest("Unknown command.Id = " + e.Command.Id);
                    break;
            }
        }

        /// <summary>
        /// Sends the park position as text to audio listeners under the PARKRESULT message.
        /// </summary>
        internal void OnParkResultReceived(int iParkPos)
        {
            Messenger.SendMessage(MediaTypes.Audio, "PARKRESULT", iParkPos.ToString());
        }
    }
}
