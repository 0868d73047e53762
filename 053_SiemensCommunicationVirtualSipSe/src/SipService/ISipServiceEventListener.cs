/*
 * Receives SIP service events, with one method per event type: provider state, state text and user
 * state changes, the start of a voice recording, and a message send.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.SipService
{
    internal interface ISipServiceEventListener
    {
        void OnStateChanged(SipServiceProviderStateChangedEvent sipServiceChangedEvent);

        void OnStateTextChanged(SipServiceProviderStateTextChangedEvent sipServiceChangedEvent);

        void OnUserStateChanged(SipServiceProviderUserStateChangedEvent sipServiceChangedEvent);

        void OnVoiceRecordingStarted(VoiceRecordingStartedEvent voiceRecordingStartedEvent);

		void OnSendMessage(SendMessageSipServiceEvent sendMessageSipServiceEvent);
    }
}
