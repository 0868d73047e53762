/*
 * Collects workgroup settings, pairing each value with a flag that records whether its setter was
 * called. This lets a caller tell a field that was never assigned from one explicitly set to null,
 * false or zero. Every setter stores the value and sets its flag to true, and getters never touch
 * the flags. The flags only go from false to true, since nothing here clears them, so starting
 * over takes a new instance. Owner, backup owner and the participant arrays hold the
 * WorkgroupParticipant references exactly as given.
 */
namespace Siemens.OptiClient.WorkgroupService
{
    public class WorkgroupProperties
    {
        /// <summary>
        /// Values read back through the properties. Each starts at its type default (null, false or
        /// 0) until its setter runs.
        /// </summary>
        private string externalId;
        private string name;
        private bool allowGuestAccess;
        private string customEmailMessage;
        private string details;
        private string pin;
        private string joinOption;
        private string webConferenceProvider;
        private int webConferenceProviderType;
        private string webConferenceProviderAuthID;
        private string webConferenceProviderAuthPW;
        private string webConferenceProviderAttURL;
        private string workgroupType;
        private WorkgroupParticipant backupOwner;
        private WorkgroupParticipant owner;
        private WorkgroupParticipant[] participants;
        private WorkgroupParticipant[] initialConferenceParticipants;
        private bool isActive;
        private bool isFormalWorkgroup;
        private bool recordName;
        private bool waitingRoom;
        private string bridgeNumber;
        private string workgroupEmail;
        private string defaultDestination;
        private string routingMode;
        private string workgroupPhoneNumber;

        /// <summary>
        /// One flag per value field above. A flag becomes true once that value's setter has run,
        /// even if the setter stored null or the default.
        /// </summary>
        private bool externalIdSet;
        private bool nameSet;
        private bool allowGuestAccessSet;
        private bool customEmailMessageSet;
        private bool detailsSet;
        private bool pinSet;
        private bool joinOptionSet;
        private bool webConferenceProviderSet;
        private bool webConferenceProviderTypeSet;
        private bool webConferenceProviderAuthIDSet;
        private bool webConferenceProviderAuthPWSet;
        private bool webConferenceProviderAttURLSet;
        private bool workgroupTypeSet;
        private bool backupOwnerSet;
        private bool ownerSet;
        private bool participantsSet;
        private bool initialConferenceParticipantsSet;
        private bool isActiveSet;
        private bool isFormalWorkgroupSet;
        private bool recordNameSet;
        private bool waitingRoomSet;
        private bool workgroupEmailSet;
        private bool bridgeNumberSet;
        private bool defaultDestinationSet;
        private bool routingModeSet;
        private bool workgroupPhoneNumberSet;

        /// <summary>
        /// C# already defaults bool fields to false, so these assignments match the defaults.
        /// webConferenceProviderTypeSet is not listed and relies on the default alone.
        /// </summary>
        public WorkgroupProperties()
        {
            externalIdSet = false;
            nameSet = false;
            allowGuestAccessSet = false;
            customEmailMessageSet = false;
            detailsSet = false;
            pinSet = false;
            joinOptionSet = false;
            webConferenceProviderSet = false;
            webConferenceProviderAuthIDSet = false;
            webConferenceProviderAuthPWSet = false;
            webConferenceProviderAttURLSet = false;
            workgroupTypeSet = false;
            backupOwnerSet = false;
            ownerSet = false;
            participantsSet = false;
            initialConferenceParticipantsSet = false;
            isActiveSet = false;
            isFormalWorkgroupSet = false;
            recordNameSet = false;
            waitingRoomSet = false;
            workgroupEmailSet = false;
            bridgeNumberSet = false;
            defaultDestinationSet = false;
            routingModeSet = false;
            workgroupPhoneNumberSet = false;
        }

        public string ExternalID
        {
            get { return externalId; }
            // Setting ExternalID to null still marks it as set, so ExternalIDSet can be true while
            // ExternalID is null.
            set { this.externalId = value; this.externalIdSet = true; }
        }

        public bool ExternalIDSet
        {
            get { return externalIdSet; }
        }
        public string Name
        {
            get { return name; }
            set { this.name = value; this.nameSet = true; }
        }

        public bool NameSet
        {
            get { return nameSet; }
        }

        public string Details
        {
            get { return details; }
            set { this.details = value; this.detailsSet = true; }
        }

        public bool DetailsSet
        {
            get { return detailsSet; }
        }

        public string CustomEmailMessage
        {
            get { return customEmailMessage; }
            set { this.customEmailMessage = value; this.customEmailMessageSet = true; }
        }

        public bool CustomEmailMessageSet
        {
            get { return customEmailMessageSet; }
        }

        /// <summary>
        /// For bool values the flag carries the meaning. AllowGuestAccess false with
        /// AllowGuestAccessSet false means it was never assigned, while false with the flag true
        /// means it was explicitly set to false.
        /// </summary>
        public bool AllowGuestAccess
        {
            get { return allowGuestAccess; }
            set { this.allowGuestAccess = value; this.allowGuestAccessSet = true; }
        }

        public bool AllowGuestAccessSet
        {
            get { return allowGuestAccessSet; }
        }

        public string PIN
        {
            get { return pin; }
            // The PIN is stored and returned unchanged; no length or character check is done here.
            set { this.pin = value; this.pinSet = true; }
        }

        public bool PINSet
        {
            get { return pinSet; }
        }

        public string WorkgroupType
        {
            get { return workgroupType; }
            set { this.workgroupType = value; this.workgroupTypeSet = true; }
        }

        public bool WorkgroupTypeSet
        {
            get { return workgroupTypeSet; }
        }

        public string JoinOption
        {
            get { return joinOption; }
            set { this.joinOption = value; this.joinOptionSet = true; }
        }

        public bool JoinOptionSet
        {
            get { return joinOptionSet; }
        }

        /// <summary>
        /// Each of the five web-conference values keeps its own flag, so setting one does not mark
        /// the others. A caller that needs them together must check each flag separately.
        /// </summary>
        public string WebConferenceProvider
        {
            get { return webConferenceProvider; }
            set { this.webConferenceProvider = value; this.webConferenceProviderSet = true; }
        }

        public int WebConferenceProviderType
        {
            get { return webConferenceProviderType; }
            // An unset int reads as 0, the same as an explicit 0. Only
            // WebConferenceProviderTypeSet tells the two apart.
            set { this.webConferenceProviderType = value; this.webConferenceProviderTypeSet = true; }
        }

        public string WebConferenceProviderAuthID
        {
            get { return webConferenceProviderAuthID; }
            set { this.webConferenceProviderAuthID = value; this.webConferenceProviderAuthIDSet = true; }
        }

        public string WebConferenceProviderAuthPW
        {
            get { return webConferenceProviderAuthPW; }
            set { this.webConferenceProviderAuthPW = value; this.webConferenceProviderAuthPWSet = true; }
        }

        public string WebConferenceProviderAttURL
        {
            get { return webConferenceProviderAttURL; }
            set { this.webConferenceProviderAttURL = value; this.webConferenceProviderAttURLSet = true; }
        }

        /// <summary>
        /// The web-conference flag getters are grouped here, after all five values. Only the
        /// matching setters above change them.
        /// </summary>
        public bool WebConferenceProviderSet
        {
            get { return webConferenceProviderSet; }
        }

        public bool WebConferenceProviderAuthIDSet
        {
            get { return webConferenceProviderAuthIDSet; }
        }

        public bool WebConferenceProviderAuthPWSet
        {
            get { return webConferenceProviderAuthPWSet; }
        }

        public bool WebConferenceProviderAttURLSet
        {
            get { return webConferenceProviderAttURLSet; }
        }

        public bool WebConferenceProviderTypeSet
        {
            get { return webConferenceProviderTypeSet; }
        }

        public WorkgroupParticipant[] Participants
        {
            get { return participants; }
            // Stores the array reference given, not a copy. Changes made later to its elements
            // show through Participants without touching ParticipantsSet. Assigning null still
            // sets the flag.
            set { this.participants = value; this.participantsSet = true; }
        }

        public bool ParticipantsSet
        {
            get { return participantsSet; }
        }

        public WorkgroupParticipant Owner
        {
            get { return owner; }
            // Keeps the same WorkgroupParticipant reference that was passed in. Later changes to
            // that participant show through Owner.
            set { this.owner = value; this.ownerSet = true; }
        }

        public bool OwnerSet
        {
            get { return ownerSet; }
        }

        public WorkgroupParticipant BackupOwner
        {
            get { return backupOwner; }
            // Works like Owner and is tracked by its own flag, so setting Owner does not mark
            // BackupOwner as set.
            set { this.backupOwner = value; this.backupOwnerSet = true; }
        }

        public bool BackupOwnerSet
        {
            get { return backupOwnerSet; }
        }

        public bool IsActive
        {
            get { return isActive; }
            // As with the other bool values, the default false cannot be told apart from an
            // explicit false without IsActiveSet.
            set { this.isActive = value; this.isActiveSet = true; }
        }

        public bool IsActiveSet
        {
            get { return isActiveSet; }
        }

        public WorkgroupParticipant[] InitialConferenceParticipants
        {
            get { return initialConferenceParticipants; }
            // Like Participants, the array is held by reference, and its flag is independent of
            // ParticipantsSet.
            set { this.initialConferenceParticipants = value; this.initialConferenceParticipantsSet = true; }
        }

        public bool InitialConferenceParticipantsSet
        {
            get { return initialConferenceParticipantsSet; }
        }
        public bool IsFormalWorkgroup
        {
            get { return isFormalWorkgroup; }
            // Setting this to false still sets IsFormalWorkgroupSet to true.
            set { this.isFormalWorkgroup = value; this.isFormalWorkgroupSet = true; }
        }

        public bool IsFormalWorkgroupSet
        {
            get { return isFormalWorkgroupSet; }
        }

        public bool RecordName
        {
            get { return recordName; }
            // The bool default false applies until the setter runs; RecordNameSet shows whether it
            // has run.
            set { this.recordName = value; this.recordNameSet = true; }
        }

        public bool RecordNameSet
        {
            get { return recordNameSet; }
        }

        public string WorkgroupPhoneNumber
        {
            get { return workgroupPhoneNumber; }
            // Stored as given, with no format check on the number.
            set { this.workgroupPhoneNumber = value; this.workgroupPhoneNumberSet = true; }
        }

        public bool WorkgroupPhoneNumberSet
        {
            get { return workgroupPhoneNumberSet; }
        }
        public string RoutingMode
        {
            get { return routingMode; }
            // RoutingMode and DefaultDestination are independent strings with separate flags.
            // Nothing here requires one to be set when the other is.
            set { this.routingMode = value; this.routingModeSet = true; }
        }

        public bool RoutingModeSet
        {
            get { return routingModeSet; }
        }

        public string DefaultDestination
        {
            get { return defaultDestination; }
            set { this.defaultDestination = value; this.defaultDestinationSet = true; }
        }

        public bool DefaultDestinationSet
        {
            get { return defaultDestinationSet; }
        }

        public string WorkgroupEmail
        {
            get { return workgroupEmail; }
            // Stored as given, with no format check. An empty string still counts as set.
            set { this.workgroupEmail = value; this.workgroupEmailSet = true; }
        }

        public bool WorkgroupEmailSet
        {
            get { return workgroupEmailSet; }
        }

        public bool WaitingRoom
        {
            get { return waitingRoom; }
            // The default false is indistinguishable from an explicit false unless WaitingRoomSet
            // is checked.
            set { this.waitingRoom = value; this.waitingRoomSet = true; }
        }

        public bool WaitingRoomSet
        {
            get { return waitingRoomSet; }
        }

        public string BridgeNumber
        {
            get { return bridgeNumber; }
            // An empty string or null is stored as given and still marks BridgeNumberSet true.
            set { this.bridgeNumber = value; this.bridgeNumberSet = true; }
        }

        public bool BridgeNumberSet
        {
            get { return bridgeNumberSet; }
        }

    }
}
