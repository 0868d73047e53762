/*
 * Define the object shape that XmlSerializer maps the feature configuration XML onto. It is one
 * root element with a child per feature group, plus a list of applications with key/value
 * properties. The members are public fields whose names serve as element names. A bool missing
 * from the XML stays false, unlike the true defaults of the FeatureGroup classes.
 */
using System.Xml.Serialization;

namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The feature configuration file: the switches of each feature group and the properties of
    /// the applications.
    /// </summary>
    [XmlRoot(Namespace="http://www.siemens.com/Siemens.UCSolutions.Sdk.Osc.Common", IsNullable=false)]
    public class SdkFeatureConfiguration
    {
        /// <summary>
        /// Each group appears as an element named after its field, e.g. &lt;pearl&gt;. A group
        /// missing from the XML leaves its field null.
        /// </summary>
        public PearlFeatures pearl;
        public CallControlFeatures callControl;
        public ConferenceFeatures conference;
        public ContactFeatures contact;
        public EndpointFeatures endpoint;
        public InstantMessagingFeatures instantMessaging;
        public JournalFeatures journal;
        public PresenceFeatures presence;
        public RulesFeatures rules;
        public TargetFeatures target;
        public TellMeWhenFeatures tellMeWhen;
        /// <summary>
        /// The array is written as an &lt;applicationConfigurations&gt; wrapper holding one
        /// &lt;applicationConfiguration&gt; element per entry.
        /// </summary>
        [XmlArrayItem("applicationConfiguration", IsNullable=false)]
        public ApplicationConfiguration[] applicationConfigurations;
    }

    public class PearlFeatures
    {
        /// <summary>
        /// Each field in this combined declaration maps to its own child element.
        /// </summary>
        public bool showPearl, showInfo, showHelp, showUpdate, showErrorWarning;
    }

    public class CallControlFeatures
    {
        public bool showCallControlWindow, showCallCommandWindow, voiceMailIndicator, showVoiceMailAccess, showDirectorySearch;
    }

    public class ConferenceFeatures
    {
        public bool showConferenceWindow, startAdHocConference, createConference, noConferenceInRightClick;
    }

    public class ContactFeatures
    {
        public bool showContactListWindow, showTeamWindow;
    }

    public class EndpointFeatures
    {
        public bool answerAndReleaseCall, directCallPickup, activateDoNotDisturb, activateSecondCall, activateSilence, activateCamera,
            activateMute, activateCallRecording, activateSecondSet, changeAudioSettings, showExternalCommandBarButton, activateVideoCall;
    }

    public class InstantMessagingFeatures
    {
        public bool createIMSession, alwaysChatable, noChatInRightClick;
    }

    public class JournalFeatures
    {
        public bool showJournalWindow, journalIndicator, getJournalRecords;
    }

    public class PresenceFeatures
    {
        public bool showAccessControlListWindow, showPresenceSettingsWindow, setLocation, setNote, setTimeZone, setPresenceState,
            showProfiles, showCallCommand, showCallCommandText;
        /// <summary>
        /// This is a string element; when it is absent, the field stays null.
        /// </summary>
        public string showCallCommandTextValue;
    }

    public class RulesFeatures
    {
        /// <summary>
        /// The XML element must use exactly this field name as spelled here.
        /// </summary>
        public bool showRulesConfiguartion, setRules;
    }

    public class TargetFeatures
    {
        public bool showTargetConfigurationWindow, setPreferredTarget;
    }

    public class TellMeWhenFeatures
    {
        public bool createObservation;
    }

    public class ApplicationConfiguration
    {
        public string applicationName;
        /// <summary>
        /// XmlElement drops the array wrapper, so the applicationProperty elements repeat directly
        /// inside applicationConfiguration.
        /// </summary>
        [XmlElement("applicationProperty")]
        public ApplicationProperty[] applicationProperty;
    }

    public class ApplicationProperty
    {
        /// <summary>
        /// With no XmlAttribute set, key and value are child elements rather than attributes.
        /// </summary>
        public string key;
        public string value;
    }
}
