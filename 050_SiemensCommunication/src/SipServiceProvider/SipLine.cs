/*
 * Wraps a SIP library line for one configured user. Registration changes come back as events that
 * update the line's state and text and notify the provider, and incoming sessions are handed to
 * the provider. A station line has no SIP line of its own, so Register and UnRegister do nothing
 * for it and its calls go out through the provider's outgoing line. Calls are placed only while
 * the line is registered: PlaceCall creates the session, adds a SipCall to the call manager in
 * WaitOutgoing and then sends the INVITE.
 */
using System;
using Elmerio.Sip;
using Siemens.Runtime;
using LineParameter = Siemens.Communication.SipServiceProvider.Parameters.Line;

namespace Siemens.Communication.SipServiceProvider
{
    /// <summary>
    /// A line of the SIP provider: the user it registers at the registrar and places calls from.
    /// A station line is not registered: it calls the station from the primary line.
    /// </summary>
    internal class SipLine : Siemens.Communication.Line
    {
        private ServiceProvider _provider;
        private Elmerio.Sip.SipLine _sipLine;
        /// <summary>
        /// The expiry passed to every REGISTER, taken from the line parameters.
        /// </summary>
        private int _registrationExpire;
        private bool _station;

        public SipLine(ServiceProvider provider, LineParameter parameter, bool station)
            : base(parameter.User)
        {
            _provider = provider;
            _station = station;
            _registrationExpire = parameter.RegistrationExpire;
            UserId = parameter.User;
            DisplayName = parameter.DisplayName;
            Description = parameter.Description;
            IsPrivate = parameter.IsPrivate;
            LineModes = parameter.LineModes;
            SupportedMediaTypes = MediaTypes.Audio;
            SupportedProtocols = new string[] { "sip", "tel" };
            StateText = TextOf(LineState.Unregistered);
            if (!station)
            {
                // Only a non-station line gets a SIP line and its event handlers; for a station
                // _sipLine stays null.
                _sipLine = provider.Engine.CreateLine(parameter.User, parameter.Registrar.Host);
                _sipLine.RegisterStateChanged += SipLine_RegisterStateChanged;
                _sipLine.IncomingSession += SipLine_IncomingSession;
            }
        }

        public bool IsStation
        {
            get { return _station; }
        }

        internal void Register()
        {
            if (_sipLine == null)
                return;
            SetState(LineState.Registering);
            _sipLine.Register(_registrationExpire);
        }

        internal void UnRegister()
        {
            // Skips a line that is already unregistered.
            if (_sipLine == null || State == LineState.Unregistered)
                return;
            SetState(LineState.Unregistering);
            _sipLine.Unregister();
        }

        public override bool MakeCall(string destination, MediaTypes mediaTypes)
        {
            if (_station)
            {
                SipLine line = _provider.OutgoingLine;
                // A station call goes out through the outgoing line, and an empty destination
                // dials the station's own user id; the result is false when there is no outgoing
                // line.
                return line != null && line.MakeCall(string.IsNullOrEmpty(destination) ? UserId : destination, mediaTypes);
            }
            return PlaceCall(destination) != null;
        }

        /// <summary>
        /// Sends the INVITE for the number (translated by the dial plan) and adds the call; null
        /// while the line is not registered.
        /// </summary>
        internal SipCall PlaceCall(string destination)
        {
            if (State != LineState.Registered || string.IsNullOrEmpty(destination))
                return null;

            // The session targets the dial-plan translation, while the call's remote URI keeps the
            // number as entered.
            SipSession session = _sipLine.CreateSession(_provider.ToDialString(destination));
            SipCall call = new SipCall(_provider, this, session, Direction.Outgoing, new Uri(destination, ""));
            // The call joins the manager and gets its WaitOutgoing commands before the INVITE goes
            // out, so it is in place when the INVITE's responses arrive.
            _provider.CallManager.Add(call);
            call.SetState(CallState.WaitOutgoing, DisconnectReason.None);
            session.Invite();
            return call;
        }

        internal void SetConditions(LineConditions conditions, bool forwarded)
        {
            Conditions = conditions;
            ForwardState = forwarded;
        }

        private void SetState(LineState state)
        {
            StateText = TextOf(state);
            State = state;
        }

        private void SipLine_RegisterStateChanged(object sender, SipRegisterEventArgs e)
        {
            // Code 200 means registered and 0 means unregistered; any other code, such as 403,
            // marks the line Failed.
            if (e.ErrorCode == 200)
                SetState(LineState.Registered);
            else if (e.ErrorCode == 0)
                SetState(LineState.Unregistered);
            else
                SetState(LineState.Failed);
            _provider.OnLineStateChanged();
        }

        private void SipLine_IncomingSession(object sender, SipSessionEventArgs e)
        {
            _provider.OnIncomingSession(this, e.Session);
        }

        private static string TextOf(LineState state)
        {
            // Falls back to the enum name when no translation exists.
            return Lng.GetString("SipServiceProvider", "LineState." + state, state.ToString());
        }
    }

    /// <summary>
    /// A secondary line of a keyset.
    /// </summary>
    internal class SipKeysetLine : SipLine, IKeyset
    {
        /// <summary>
        /// Passes false for station, so a keyset line gets its own SIP line and registers like a
        /// primary line.
        /// </summary>
        public SipKeysetLine(ServiceProvider provider, LineParameter parameter)
            : base(provider, parameter, false)
        {
        }
    }
}
