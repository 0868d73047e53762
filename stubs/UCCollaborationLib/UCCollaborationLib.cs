// Stand-in for the part of Lync's UCCollaborationLib interop types that the Outlook contact-card
// provider (059) uses and the first commit does not hold. The library is Microsoft's COM type
// library that Outlook talks to its instant-messaging provider through; its types are embedded
// into the assembly that uses them, so this file is compiled into 059's assembly beside 059's own
// part of them (src/UCCollaborationLib). Plain interfaces with the members that are called.
using System;

namespace UCCollaborationLib
{
    public interface IClient { }
    public interface Client : IClient { }
    public interface LyncClient : ILyncClient { }

    public interface IAutomation { }

    public interface AsynchronousOperation : IAsynchronousOperation { }

    public interface IContact
    {
        string Uri { get; }
    }
    public interface Contact : IContact, _IContactEvents_Event { }

    public interface IContactManager { }
    public interface ContactManager : IContactManager, _IContactManagerEvents_Event { }

    public interface IContactCollection { }
    public interface Group : IGroup { }
    public interface GroupCollection : IGroupCollection { }
    public interface DistributionGroup : Group { }

    public interface IContactEndpoint { }
    public interface ContactEndpoint : IContactEndpoint { }
    public interface Phone : IPhone { }
    public interface Self : ISelf, _ISelfEvents_Event { }
    public interface SearchResults : ISearchResults { }

    public interface IContactInformationDictionary { }
    public interface ContactInformationDictionary : IContactInformationDictionary { }
    public interface IContactSettingDictionary { }
    public interface ContactSettingDictionary : IContactSettingDictionary { }

    public interface IContactSubscription
    {
        Array Contacts { get; }
        Array LastSubscribedContactInformation { get; }
    }
    public interface ContactSubscription : IContactSubscription { }

    public interface Conversation { }
    public interface ConversationCollection { }
    public interface ConversationManager : _IConversationManagerEvents_Event { }
    public interface ConversationWindow : IConversationWindow, _IConversationWindowEvents_Event { }

    public interface IContactInformationChangedEventData { }
    public interface ContactInformationChangedEventData : IContactInformationChangedEventData { }
    public interface IClientStateChangedEventData
    {
        ClientState OldState { get; }
    }
    public interface ClientStateChangedEventData : IClientStateChangedEventData { }
    public interface ContactSettingChangedEventData { }
    public interface UriChangedEventData { }
    public interface GroupCollectionChangedEventData { }
    public interface SearchProviderStateChangedEventData { }
    public interface ConversationManagerEventData { }
    public interface SummarizerStatesChangedEventData { }
    public interface ConversationWindowNeedsAttentionEventData { }
    public interface ConversationWindowNeedsSizeChangeEventData { }
    public interface DelegatorClientCollectionEventData { }
    public interface CredentialRequestedEventData { }
    public interface LyncClientNotificationReceivedEventData { }
    public interface PreferredCapabilitiesChangedEventData { }
    public interface SignInDelayedEventData { }
    public interface PhonesChangedEventData { }
    public interface ResiliencyModeChangedEventData { }

    public interface ApplicationRegistration { }
    public interface ConferenceScheduler { }
    public interface DelegatorClient { }
    public interface DeviceManager { }
    public interface SignInConfiguration { }
    public interface Utilities { }
    public interface VoiceMailsManager { }
    public interface PreviousConversationsManagerDictionary { }
}
