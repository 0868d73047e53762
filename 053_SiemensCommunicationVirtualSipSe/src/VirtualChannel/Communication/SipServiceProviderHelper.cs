/*
 * Builds the events that report the SIP service provider's state, state text and user state. Each
 * event gets a new object with one value set.
 */
using Siemens.Communication;
using Remote = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Platform.VirtualChannel.Communication
{
    /// <summary>
    /// The events of the SIP service provider. Its state is converted by value, since some
    /// states have two names.
    /// </summary>
    public static class SipServiceProviderHelper
    {
        public static Remote.SipServiceProviderStateChangedEvent CreateOnStateChanged(ServiceProviderState state)
        {
            Remote.SipServiceProviderStateChangedEvent evt = new Remote.SipServiceProviderStateChangedEvent();
            // The cast through int keeps the numeric value, so each core state maps to the remote
            // member with the same number. A number with no remote member passes through as an
            // unnamed value rather than failing.
            evt.State = (Remote.ServiceProviderState)(int)state;
            return evt;
        }

        public static Remote.SipServiceProviderStateTextChangedEvent CreateOnStateTextChanged(string stateText)
        {
            Remote.SipServiceProviderStateTextChangedEvent evt = new Remote.SipServiceProviderStateTextChangedEvent();
            evt.StateText = stateText;
            return evt;
        }

        public static Remote.SipServiceProviderUserStateChangedEvent CreateOnUserStateChanged(LineConditions userState)
        {
            Remote.SipServiceProviderUserStateChangedEvent evt = new Remote.SipServiceProviderUserStateChangedEvent();
            // The user state uses the same comma-joined condition names as a line's conditions.
            evt.UserState = LineConditionHelper.ToRemoteLineConditions(userState);
            return evt;
        }
    }
}
