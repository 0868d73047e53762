/*
 * Receives the call events that CallManagerDelegate.handleEvent forwards, one method per concrete
 * call event type. The delegate tests the runtime type of each incoming event in a fixed order and
 * calls the matching method on the single listener set by addCallManagerEventListener. Events of
 * any other type are only logged as a warning, and nothing is forwarded while no listener is set.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    internal interface ICallManagerEventListener
    {
        /// <summary>
        /// Each method gets the event already cast to its own type, and since handleEvent only
        /// calls it after a successful type test, the argument is never null.
        /// </summary>
        void OnCallAdded(CallAddedEvent callAddedEvent);

        void OnCallRemoved(CallRemovedEvent callRemovedEvent);

        void OnCallStateChanged(CallStateChangedEvent callStateChangedEvent);

        void OnCallIdChanged(CallIdChangedEvent callIdChangedEvent);

        void OnCallModesChanged(CallModesChangedEvent callModesChangedEvent);

        void OnCallCommandsChanged(CallCommandsChangedEvent callCommandsChangedEvent);

        void OnCallDestinationURIChanged(CallDestinationURIChangedEvent callDestinationURIChangedEvent);

        void OnCallMediaHandlerChanged(CallMediaHandlerChangedEvent callMediaHandlerChangedEvent);

        void OnCallMediaHandlerMediaDirectionsChanged(CallMediaHandlerMediaDirectionsChangedEvent callMediaHandlerMediaDirectionsChangedEvent);

        void OnCallMediaHandlerSecureChanged(CallMediaHandlerSecureChangedEvent callMediaHandlerSecureChangedEvent);

        void OnCallMediaTypesChanged(CallMediaTypesChangedEvent callMediaTypesChangedEvent);

        void OnCallRemoteURIChanged(CallRemoteURIChangedEvent callRemoteURIChangedEvent);

        void OnCallVideoCallAcceptedChanged(CallVideoCallAcceptedChangedEvent callVideoCallAcceptedChangedEvent);

        void OnCallCommandInvoked(CallCommandInvokedEvent callCommandInvokedEvent);

        void OnCallCommandEnabledChanged(CallCommandEnabledChangedEvent callCommandEnabledChangedEvent);
    }
}
