/*
 * Shows the calls that the state wrapper follows at the phone as connections for the rest of the
 * client. Each CallStateChangeInfo that the provider's received pump passes to DoCallStateChange
 * creates, updates or ends one StateConnection, kept in a locked dictionary by call leg number.
 * Outgoing calls run the other way: InitConnection queues a CallCreateInfo on the provider's send
 * queue, and the active wrapper turns it into phone actions. SetIsConnected(false) ends every
 * connection before the service reports itself as disconnected; the provider calls it on logon, on
 * logoff and on stop.
 */
namespace Siemens.OptiClient.Hfa.Audio
{
    using System;
    using System.Collections.Generic;
    using Siemens.Diagnostics;
    using Siemens.OptiClient.Audio;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Hfa.Connection;
    using Siemens.OptiClient.PhoneProviderUtils;
    using Elmerio.OptiClient.HiPath.TapiWrapper;
    using Siemens.Runtime;

    /// <summary>
    /// The calls of the HFA phone as the state wrapper follows them from the phone itself, when
    /// no TAPI is at hand: one StateConnection per call leg.
    /// </summary>
    public class StateConnectionService : ConnectionService
    {
        /// <summary>
        /// Texts from the language file, with German defaults; the two texts below are the reasons
        /// CanInitConnection gives back.
        /// </summary>
        private static readonly string l_sText = Lng.GetString("StateConnectionService", "Text", "HiPath-Telefon");
        private static readonly string l_sNotConnected = Lng.GetString("StateConnectionService", "NotConnected.Text", "Das Telefon ist nicht angemeldet.");
        private static readonly string l_sNoNumber = Lng.GetString("StateConnectionService", "NoNumber.Text", "Das Ziel ist keine Rufnummer.");

        private HfaProvider m_provider;
        /// <summary>
        /// Keyed by call leg: the state wrapper numbers outgoing legs from 10000 up and uses the
        /// phone's call id for incoming ones. Every access takes the lock, because calls arrive
        /// from the received pump and from Stopp.
        /// </summary>
        private Dictionary<int, StateConnection> m_dictConnections = new Dictionary<int, StateConnection>();

        public StateConnectionService(HfaProvider provider)
            : base(provider, false, MediaTypes.Audio, "StateConnectionService", l_sText)
        {
            m_provider = provider;
        }

        internal HfaProvider HfaProvider
        {
            get { return m_provider; }
        }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            if (!IsConnected)
            {
                return new ResultArgs(l_sNotConnected);
            }
            // A request is refused when it has no audio bit, no destination, or a destination
            // whose address gives an empty local number under the dialup rules. A mixed media type
            // that includes Audio still passes.
            if ((eMediaType & MediaTypes.Audio) == MediaTypes.None || uriDestination == null || string.IsNullOrEmpty(GetLocalNumber(uriDestination)))
            {
                return new ResultArgs(l_sNoNumber);
            }
            return new ResultArgs(true);
        }

        /// <summary>
        /// The phone dials the destination in its local form.
        /// </summary>
        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            ResultArgs result = CanInitConnection(eMediaType, uriDestination);
            if (result.Successful)
            {
                // DoSend hands this to the active wrapper's CallCreate. With the state wrapper,
                // that queues off-hook, one numpad key per digit and the Select key, all through
                // the same send queue and in that order.
                m_provider.QueueSendEnque(new CallCreateInfo(GetLocalNumber(uriDestination)));
            }
            return result;
        }

        /// <summary>
        /// The same commands as the TAPI calls offer.
        /// </summary>
        internal HfaCommand GetHfaCommand(TapiCallFunctions eFunction)
        {
            // The command table is shared with the TAPI-based connection service, so both kinds of
            // connection offer the same commands.
            return m_provider.HFAConnectionService.GetHfaCommand(eFunction);
        }

        private string GetLocalNumber(Siemens.Runtime.Uri uriDestination)
        {
            // Conversion uses the dialup parameters of the system the phone is logged on to.
            return E164Convert.ToLocal(uriDestination.Address, m_provider.DialupParam);
        }

        internal void SetIsConnected(bool bIsConnected)
        {
            if (!bIsConnected)
            {
                lock (m_dictConnections)
                {
                    // The values are copied because RemoveConnection removes entries while this
                    // loop runs. Its nested lock on the same dictionary does not block, because C#
                    // locks can be re-entered by the thread that holds them.
                    foreach (StateConnection connection in new List<StateConnection>(m_dictConnections.Values))
                    {
                        RemoveConnection(connection);
                    }
                }
            }
            // The flag changes only after the old connections are gone, so nothing sees a
            // disconnected service that still holds calls.
            IsConnected = bIsConnected;
        }

        /// <summary>
        /// A call leg changed state; a new leg gets its connection, a disconnected one ends.
        /// </summary>
        internal void DoCallStateChange(CallStateChangeInfo info)
        {
            StateConnection connection;
            lock (m_dictConnections)
            {
                // Only the lookup is locked; creating, updating and removing the connection happen
                // outside the lock.
                m_dictConnections.TryGetValue(info.CallLeg, out connection);
            }
            if (connection == null)
            {
                // A Disconnected report for a leg with no connection is ignored, so no connection
                // is made only to end it again.
                if (info.CallState == CallStates.Disconnected)
                {
                    return;
                }
                // The logged-on user id serves as both line arguments of the new connection.
                string sLine = m_provider.Parameters.Connection.UserId;
                connection = new StateConnection(this, info.CallLeg, info.Origin, AudioConnection.Modes.None, sLine, sLine);
                lock (m_dictConnections)
                {
                    m_dictConnections[info.CallLeg] = connection;
                }
                // The connection is registered with ConnectionManager only after it is in the
                // dictionary, so a later report for the same leg finds it.
                ConnectionManager.Add(connection);
            }
            if (!string.IsNullOrEmpty(info.Number))
            {
                // For a dialing leg, the state wrapper reports the number as it grows, one digit
                // per report, so the remote text is refreshed each time.
                connection.DoCallTextChanged("", info.Number, info.InternationalNumber);
            }
            connection.TapiCallState = info.CallState;
            // UpdateCallState runs after TapiCallState is set, so it works from the new state.
            connection.UpdateCallState();
            if (info.CallState == CallStates.Disconnected)
            {
                // The connection is removed after UpdateCallState, so listeners see the
                // Disconnected state before the connection is cleared and disposed.
                RemoveConnection(connection);
            }
        }

        internal void DoCallName(CallNameInfo info)
        {
            StateConnection connection;
            lock (m_dictConnections)
            {
                m_dictConnections.TryGetValue(info.CallLeg, out connection);
            }
            // A name goes only to a known connection that already has a remote party. The state
            // wrapper queues the name after the ring's state report, so the connection normally
            // exists by then.
            if (connection != null && connection.Remote != null)
            {
                connection.DoCallTextChanged(info.Name);
            }
        }

        private void RemoveConnection(StateConnection connection)
        {
            lock (m_dictConnections)
            {
                m_dictConnections.Remove(connection.CallLeg);
            }
            // The entry leaves the dictionary first, so a report that arrives during Clear or
            // Dispose does not find a half-ended connection.
            connection.Clear();
            connection.Dispose();
        }
    }
}
