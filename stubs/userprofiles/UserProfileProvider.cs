// Stand-in for the UC server's side of the user: the profile it hands the client (permissions,
// handy contacts, how outgoing calls are placed...) and the user's devices for the device
// choice of outgoing calls and handovers. The server cannot be had here; this provider plug-in
// serves both from its parameters in the settings file (UserProfileParameters), which the
// administrator of the server would set.
using System;
using System.Collections.Generic;
using System.Linq;

using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.UserDeviceService;

namespace UserProfileServer
{
    /// <summary>
    /// The user's profile as the server keeps it.
    /// </summary>
    public class UserProfileParameters : Parameter
    {
        private string m_sProfiles = "";
        private string m_sWebClientVersion = "";
        private int m_iPreferredWayOutgoingCall = 0;
        private string m_sHandyContacts = "";
        private string m_sHandyContactsTitle = "";
        private bool m_bEnableSipUriDialing = false;
        private bool m_bDisableEnterKey = false;
        private bool m_bAllowPersonalVideoLayout = false;
        private bool m_bUserCallOutAllowed = true;
        private bool m_bIsSurveyEnabled = false;
        private string m_sDevices = "";

        /// <summary>
        /// The profiles (permissions) of the user, separated by commas, e.g. "PERM-IM,PERM-ADHOCCONF".
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public string Profiles { get { return m_sProfiles; } set { m_sProfiles = value ?? ""; } }

        [Serialize(StorageRelevancy.Settings)]
        public string WebClientVersion { get { return m_sWebClientVersion; } set { m_sWebClientVersion = value ?? ""; } }

        /// <summary>
        /// 2 opens a menu of the user's devices for each outgoing call; any other value calls
        /// from the preferred device.
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public int PreferredWayOutgoingCall { get { return m_iPreferredWayOutgoingCall; } set { m_iPreferredWayOutgoingCall = value; } }

        /// <summary>
        /// The department whose members are the handy contacts.
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public string HandyContacts { get { return m_sHandyContacts; } set { m_sHandyContacts = value ?? ""; } }

        [Serialize(StorageRelevancy.Settings)]
        public string HandyContactsTitle { get { return m_sHandyContactsTitle; } set { m_sHandyContactsTitle = value ?? ""; } }

        [Serialize(StorageRelevancy.Settings)]
        public bool EnableSipUriDialing { get { return m_bEnableSipUriDialing; } set { m_bEnableSipUriDialing = value; } }

        [Serialize(StorageRelevancy.Settings)]
        public bool DisableEnterKey { get { return m_bDisableEnterKey; } set { m_bDisableEnterKey = value; } }

        /// <summary>
        /// The user may choose the layout of a video conference (the conference's tone codes).
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public bool AllowPersonalVideoLayout { get { return m_bAllowPersonalVideoLayout; } set { m_bAllowPersonalVideoLayout = value; } }

        /// <summary>
        /// The user may call out of the company's network.
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public bool UserCallOutAllowed { get { return m_bUserCallOutAllowed; } set { m_bUserCallOutAllowed = value; } }

        /// <summary>
        /// The server's survey is switched on; a user takes part when his profiles also hold PERM-SURVEY.
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public bool IsSurveyEnabled { get { return m_bIsSurveyEnabled; } set { m_bIsSurveyEnabled = value; } }

        /// <summary>
        /// The user's devices as "name=number" separated by semicolons; the first is the
        /// preferred one for outgoing calls.
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public string Devices { get { return m_sDevices; } set { m_sDevices = value ?? ""; } }
    }

    [Parameter(typeof(UserProfileParameters))]
    [PluginDescription("User profile", "Stand-in for the UC server's user profile and devices")]
    public class UserProfileProvider : Provider
    {
        private readonly UserProfileService m_profiles;
        private readonly ProfileDeviceService m_devices;

        public UserProfileProvider(UserProfileParameters param)
            : base(param)
        {
            m_profiles = new UserProfileService(this, param);
            m_devices = new ProfileDeviceService(this, param);
        }

        public override IEnumerable<Service> GetServices()
        {
            yield return m_profiles;
            yield return m_devices;
        }

        public override void Start()
        {
            base.Start();
            IsConnected = true;
            m_profiles.OnLoaded();
        }
    }

    /// <summary>
    /// The profile from the parameters; everything the parameters do not hold is off or empty.
    /// </summary>
    public class UserProfileService : Service, IUserProfiles
    {
        /// <summary>
        /// What the server gives for a video conference code the administrator set none of; the
        /// client then sends its built-in code.
        /// </summary>
        private const string NotConfigured = "NOTCONFIGURED";

        private readonly UserProfileParameters m_param;
        private bool m_bLoaded;

        public event EventHandler ProfilesLoadedEvent;

        public UserProfileService(Plugin plugin, UserProfileParameters param)
            : base(plugin, "UserProfiles", "User profile", true)
        {
            m_param = param;
        }

        internal void OnLoaded()
        {
            m_bLoaded = true;
            if (ProfilesLoadedEvent != null)
                ProfilesLoadedEvent(this, EventArgs.Empty);
        }

        public bool ProfilesLoaded { get { return m_bLoaded; } }

        public string[] GetUserProfiles()
        {
            return m_param.Profiles.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        public bool FindUserProfile(string profile)
        {
            return GetUserProfiles().Contains(profile, StringComparer.OrdinalIgnoreCase);
        }

        public string GetWebClientVersion() { return m_param.WebClientVersion; }
        public bool UserHasVoicemail() { return false; }
        public bool UserCallOutAllowed() { return m_param.UserCallOutAllowed; }
        public bool UsePresenceUnknown { get { return false; } }
        public bool EnableSipUriDialing { get { return m_param.EnableSipUriDialing; } }
        public bool EnableWebRTCScreenSharing { get { return false; } }
        public bool AllowStartScreenShareOnlyAsModerator { get { return false; } }
        public bool AllowStartVideoOnlyAsModerator { get { return false; } }
        public bool AllowConferenceRecording { get { return false; } }
        public bool AllowConvertPBXConfToMSConf { get { return false; } }
        public bool AllowHandoverWarning { get { return false; } }
        public bool AllowPersonalvideolayout { get { return m_param.AllowPersonalVideoLayout; } }
        public string ForwardOnBusy { get { return ""; } }
        public string ForwardAfterTime { get { return ""; } }
        public string ForwardUnconditionally { get { return ""; } }
        public string CodeTileBasedLayout { get { return NotConfigured; } }
        public string CodeActiveSpeakerLayout { get { return NotConfigured; } }
        public string CodeSingleLayout { get { return NotConfigured; } }
        public string CodePresentationLayout { get { return NotConfigured; } }
        public string CodeSelfView { get { return NotConfigured; } }
        public string CodeVideoRecording { get { return NotConfigured; } }
        public string CodeVideoInfo { get { return NotConfigured; } }
        public string HandyContacts { get { return m_param.HandyContacts; } }
        public string HandyContactsTitle { get { return m_param.HandyContactsTitle; } }
        public bool EnableAlertCallToaster { get { return true; } }
        public bool EnableChatToaster { get { return true; } }
        public bool EnableTeamToaster { get { return true; } }
        public bool EnableTeamInvitationToaster { get { return true; } }
        public bool EnableWebCollabToaster { get { return true; } }
        public bool EnableTellMeWhenToaster { get { return true; } }
        public bool EnablePresenceRequestToaster { get { return true; } }
        public bool EnableVoiceMailToaster { get { return true; } }
        public bool EnableGroupPickupToaster { get { return true; } }
        public bool EnableAccessibility { get { return false; } }
        public string OpenScapeAppId { get { return ""; } }
        public string OpenScapeTenantId { get { return ""; } }
        public string OfficeIntegrationProcessLogin { get { return ""; } }
        public string OfficeIntegrationLoginStatus { get { return ""; } }
        public bool EnableHighContrast { get { return false; } }
        public bool DisableEnterKey { get { return m_param.DisableEnterKey; } }
        public bool RecordInStereo { get { return false; } }
        public int TargetSampleRate { get { return 0; } }
        public bool IsSimultaneousRingEnabled { get { return false; } }
        public int PreferredWayOutgoingCall { get { return m_param.PreferredWayOutgoingCall; } }
        public bool ConferenceInviteHTMLMode { get { return false; } }
        public bool IsAutoAnswerConferenceCallEnabled { get { return false; } }
        public bool IsConferenceColoredAvatarEnabled { get { return false; } }
        public bool IsSurveyEnabled { get { return m_param.IsSurveyEnabled; } }
        public bool AllowChatView { get { return false; } }
    }

    /// <summary>
    /// The user's devices from the parameters.
    /// </summary>
    public class ProfileDeviceService : UserDeviceService
    {
        private readonly UserProfileParameters m_param;

        public ProfileDeviceService(Plugin plugin, UserProfileParameters param)
            : base(plugin, "UserDevices", "User devices", true)
        {
            m_param = param;
        }

        public override DeviceInfo[] GetAllDevices()
        {
            System.Collections.Generic.List<DeviceInfo> devices = new System.Collections.Generic.List<DeviceInfo>();
            foreach (string entry in m_param.Devices.Split(';'))
            {
                int i = entry.IndexOf('=');
                if (i > 0)
                    devices.Add(new DeviceInfo(entry.Substring(0, i).Trim(), entry.Substring(i + 1).Trim(), "0", "0", false));
            }
            return devices.ToArray();
        }

        public override object GetPreferredDeviceForOutgoingCall()
        {
            return GetAllDevices().FirstOrDefault();
        }
    }
}
