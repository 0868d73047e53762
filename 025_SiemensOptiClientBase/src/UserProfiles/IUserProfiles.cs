/*
 * A read-only contract for the user's profile settings, such as feature switches, call forwarding
 * targets, video layout codes, toaster switches and tenant identifiers. ProfilesLoaded tells
 * whether the profile data is available, and ProfilesLoadedEvent signals when loading happens.
 * Most values are plain getters, while profile names, the web client version and a few permissions
 * are exposed as methods.
 */
using System;

namespace Siemens.OptiClient.Base.UserProfiles
{
    public interface IUserProfiles
    {
        Boolean ProfilesLoaded { get; }
        event EventHandler ProfilesLoadedEvent;

        /// <summary>
        /// Returns the profile names as a string array, while FindUserProfile answers for one given
        /// name.
        /// </summary>
        String[] GetUserProfiles();

        String GetWebClientVersion();

        Boolean FindUserProfile(String profile);

        Boolean UserHasVoicemail();
        Boolean UserCallOutAllowed();
        bool UsePresenceUnknown { get; }
        Boolean EnableSipUriDialing { get; }
        Boolean EnableWebRTCScreenSharing { get; }
        Boolean AllowStartScreenShareOnlyAsModerator { get; }
        Boolean AllowStartVideoOnlyAsModerator { get; }
        Boolean AllowConferenceRecording { get; }
        Boolean AllowConvertPBXConfToMSConf { get; }
        Boolean AllowHandoverWarning { get; }
        Boolean AllowPersonalvideolayout { get; }
        /// <summary>
        /// Each forwarding setting is a string, one for each condition: busy, after a time, and
        /// unconditional.
        /// </summary>
        String ForwardOnBusy { get; }
        String ForwardAfterTime { get; }
        String ForwardUnconditionally { get; }

		// Tile-Based Layout (Adaptive Filling Screen)
		String CodeTileBasedLayout { get; }
		// Active Speaker Layout (Active speaker shows full Screen)
		String CodeActiveSpeakerLayout { get; }
		// Single Layout (Centered high quality video)
		String CodeSingleLayout { get; }
        // Presentation Layout
        String CodePresentationLayout { get; }
        // Self View Layout
        String CodeSelfView { get; }
        // Video Recording
        String CodeVideoRecording { get; }
        // Video Info
        String CodeVideoInfo { get; }
        
        //ToasterSettings
        String HandyContacts { get; }
        /// <summary>
        /// Toaster switches: each Boolean enables or disables one kind of toaster.
        /// </summary>
        String HandyContactsTitle { get; }
        Boolean EnableAlertCallToaster { get; }
        Boolean EnableChatToaster { get; }
        Boolean EnableTeamToaster { get; }
        Boolean EnableTeamInvitationToaster { get; }
        Boolean EnableWebCollabToaster { get; }
        Boolean EnableTellMeWhenToaster { get; }
        Boolean EnablePresenceRequestToaster { get; }
        Boolean EnableVoiceMailToaster { get; }
        Boolean EnableGroupPickupToaster { get; }
        Boolean EnableAccessibility { get; }

        /// <summary>
        /// The application and tenant identifiers, both exposed as strings.
        /// </summary>
        String OpenScapeAppId { get; }
        String OpenScapeTenantId { get; }

        String OfficeIntegrationProcessLogin { get; }
        String OfficeIntegrationLoginStatus { get; }
        Boolean EnableHighContrast { get; }
        Boolean DisableEnterKey { get; }
        Boolean RecordInStereo { get; }
        int     TargetSampleRate { get; }
        bool IsSimultaneousRingEnabled { get; }
        /// <summary>
        /// An int code rather than an enum, so its meaning comes from the implementing class.
        /// </summary>
        int PreferredWayOutgoingCall { get; }
        bool ConferenceInviteHTMLMode { get; }
        bool IsAutoAnswerConferenceCallEnabled { get; }
        bool IsConferenceColoredAvatarEnabled { get; }
        bool IsSurveyEnabled { get; }
        bool AllowChatView { get; }
    }
}
