using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System;

namespace Siemens.OptiClient.WorkgroupService
{
    /// <summary>
    /// Represents a collaboration management workgroup.
    /// </summary>
    public class Workgroup : ICloneable
    {
        /// <summary>
        /// Workgroup RoutingMode constant for the first available member routing mode.
        /// </summary>
        public const string ROUTINGMODE_FIRST_AVAILABLE = "RoutingModeFirstAvailable";

        /// <summary>
        /// Workgroup RoutingMode constant for the next available member routing mode.
        /// </summary>
        public const string ROUTINGMODE_NEXT_AVAILABLE = "RoutingModeNextAvailable";

        /// <summary>
        /// Workgroup JoinOption join option constant for automatically adding participants
        /// to the conference when the invitee answers their phone.
        /// </summary>
        public const string JOINOPTION_ADD_ON_ANSWER = "JoinOptionAddOnAnswer";

        /// <summary>
        /// Workgroup JoinOption join option constant for prompting the invitee
        /// for approval to join the conference.  Options for accepting and rejecting
        /// the call are provided to the invitee.
        /// </summary>
        public const string JOINOPTION_ACCEPT_REJECT = "JoinOptionAcceptReject";

        /// <summary>
        /// Workgroup WorkgroupType constant for a workgroup that occurs on a scheduled basis.
        /// </summary>
        public const string TYPE_RECURRENT = "TypeRecurrent";

        /// <summary>
        /// Workgroup WorkgroupType constant for a workgroup that occurs only one time.
        /// </summary>
        public const string TYPE_ONE_TIME = "TypeOneTime";

        /// <summary>
        /// Web Conference constant for no WebConference
        /// </summary>
        public const string WEB_CONF_NONE = "WebConfNone";
        /// <summary>
        /// Integer counterparts of the WEB_CONF_* strings, kept in WebConferenceType.
        /// </summary>
        public const int WEB_CONFTYPE_NONE = -1;

        /// <summary>
        /// Web Conference constant for SameTime Web Conference
        /// </summary>
        public const string WEB_CONF_SAMETIME = "WebConfSametime";
        public const int WEB_CONFTYPE_SAMETIME = 1;

        /// <summary>
        /// Web Conference constant for LifeMeeting Web Conference
        /// </summary>
        public const string WEB_CONF_LIVEMEETING = "WebConfLifeMeeting";
        public const int WEB_CONFTYPE_LIVEMEETING = 2;

        /// <summary>
        /// Web Conference constant for WebEx Web Conference
        /// </summary>
        public const string WEB_CONF_WEBEX = "WebConfWebEx";
        public const int WEB_CONFTYPE_WEBEX = 3;

        /// <summary>
        /// Shared counter for local IDs. The first workgroup gets 1. The parameterless constructor
        /// leaves ID at 0.
        /// </summary>
        private static int nextId = 0;
        private static object idLock = new object();

        private int id = 0;
        private string externalId;
        private string name;
        private bool allowGuestAccess = false;
        private string details;
        private string customEmailMessage;
        private string pin;
        private string workgroupType;
        private string joinOption;
        private string webConferenceProvider;
        private string webConferenceProviderAuthID;
        private string webConferenceProviderAuthPW;
        private int webConferenceType;

        private WorkgroupParticipant m_participantOwnerSecondary = null;
        private WorkgroupParticipant m_participantOwnerPrimary = null;

        // Collaboration Manager v4.0 functionality
        private bool isActive = false;
        /// <summary>
        /// Defaults apply only to the parameterless constructor. The properties constructor
        /// overwrites every one of them.
        /// </summary>
        private bool isFormalWorkgroup = true;
        private bool recordName = false;
        private bool waitingRoom = false;

        private string bridgeNumber;
        private string workgroupEmail;
        private string defaultDestination;
        private string routingMode;
        private string workgroupPhoneNumber;

        /// <summary>
        /// The current participants of the Workgroup.
        /// </summary>
        private List<WorkgroupParticipant> m_listParticipants = new List<WorkgroupParticipant>();

        /// <summary>
        /// The participants of the Workgroup that will participate in the initial conference.
        /// </summary>
        private List<WorkgroupParticipant> m_listParticipantsInitial = new List<WorkgroupParticipant>();

        /// <summary>
        /// Creates an empty Workgroup.
        /// </summary>
        public Workgroup()
        {
        }

        /// <summary>
        /// get an new id to assign to the next workgroup created.
        /// </summary>
        /// <returns>The new ID.</returns>
        private static int GetNextID()
        {
            // The increment and the read happen under one lock, so two threads never get the same
            // ID.
            int retVal;
            lock (idLock)
            {
                ++nextId;
                retVal = nextId;
            }
            return retVal;
        }

        /// <summary>
        /// Creates a Workgroup from a WorkgroupProperties
        /// instance.  This is mainly used by the WorkgroupManager
        /// to create a new Workgroup instance.
        /// </summary>
        /// <param name="properties">The source WorkgroupProperties.</param>
        public Workgroup(WorkgroupProperties properties)
        {
            // Each constructed workgroup gets a new process-local ID. The external ID is what
            // persists.
            id = GetNextID();
            externalId = properties.ExternalID;
            name = properties.Name;
            allowGuestAccess = properties.AllowGuestAccess;
            customEmailMessage = properties.CustomEmailMessage;
            details = properties.Details;
            pin = properties.PIN;
            joinOption = properties.JoinOption;
            webConferenceProvider = properties.WebConferenceProvider;
            webConferenceProviderAuthID = properties.WebConferenceProviderAuthID;
            webConferenceProviderAuthPW = properties.WebConferenceProviderAuthPW;
            this.WebConferenceType = properties.WebConferenceProviderType;
            workgroupType = properties.WorkgroupType;
            m_participantOwnerSecondary = properties.BackupOwner;
            m_participantOwnerPrimary = properties.Owner;

            // Collaboration Manager v4.0 functions
            isActive = properties.IsActive;
            isFormalWorkgroup = properties.IsFormalWorkgroup;
            routingMode = properties.RoutingMode;
            workgroupPhoneNumber = properties.WorkgroupPhoneNumber;
            defaultDestination = properties.DefaultDestination;
            workgroupEmail = properties.WorkgroupEmail;
            recordName = properties.RecordName;
            waitingRoom = properties.WaitingRoom;
            bridgeNumber = properties.BridgeNumber;

            // Participants is required. An empty array is allowed but then fails the owner check
            // below.
            if (properties.Participants != null)
            {
                foreach (WorkgroupParticipant participant in properties.Participants)
                {
                    if (participant == null )
                        throw new NullReferenceException("Participants must all be non-null.");

                    m_listParticipants.Add(participant);
                }
            }
            else
            {
                throw new NullReferenceException("Participants must not be null.");
            }

            if (properties.InitialConferenceParticipants != null)
            {
                foreach (WorkgroupParticipant participant in properties.InitialConferenceParticipants)
                {
                    if (participant == null)
                        throw new NullReferenceException("InitialConferenceParticipants must all be non-null.");

                    // Membership uses List.Contains, which compares with WorkgroupParticipant's
                    // Equals.
                    if (!m_listParticipants.Contains(participant))
                        throw new ArgumentException("InitialConferenceParticipants must all be contained in Participants array.");

                    m_listParticipantsInitial.Add(participant);
                }
            }

            // The owner checks run after the lists are filled, because they test membership in
            // m_listParticipants.
            if (m_participantOwnerPrimary == null)
            {
                throw new NullReferenceException("Workgroup must have an m_participantOwnerPrimary.");
            }

            // A null backup owner is allowed. A non-null one must be a participant.
            if (m_participantOwnerSecondary != null && !m_listParticipants.Contains(m_participantOwnerSecondary))
            {
                throw new ArgumentException("Backup m_participantOwnerPrimary must be in the m_listParticipants list.");
            }

            if (!m_listParticipants.Contains(m_participantOwnerPrimary))
            {
                throw new ArgumentException("Owner must be in the m_listParticipants list.");
            }
        }

        /// <summary>
        /// Gets the ID.  The ID is locally assigned and should not be
        /// used by code wishing to persist workgroup information.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
            // Setters are protected. Outside code changes a workgroup only through Update or
            // SetConferenceParameter.
            protected set
            {
                id = value;
            }
        }

        /// <summary>
        /// Gets the workgroup name.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            protected set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets the external application-provided ID.
        /// </summary>
        public string ExternalID
        {
            get
            {
                return externalId;
            }
            protected set
            {
                externalId = value;
            }
        }

        /// <summary>
        /// Gets the flag indicating if guest access to this workgroup is allowed.
        /// </summary>
        public bool AllowGuestAccess
        {
            get
            {
                return allowGuestAccess;
            }
            protected set
            {
                allowGuestAccess = value;
            }
        }

        /// <summary>
        /// Gets the workgroup details.
        /// </summary>
        public string Details
        {
            get
            {
                return details;
            }
            protected set
            {
                details = value;
            }
        }

        /// <summary>
        /// Gets the custom workgroup e-mail message.
        /// </summary>
        public string CustomEmailMessage
        {
            get
            {
                return customEmailMessage;
            }
            protected set
            {
                customEmailMessage = value;
            }
        }

        /// <summary>
        /// Gets the PIN for this workgroup.
        /// </summary>
        public string PIN
        {
            get
            {
                return pin;
            }
            protected set
            {
                pin = value;
            }
        }

        /// <summary>
        /// Gets the workgroup type, typically
        /// Workgroup.TYPE_RECURRENT or Workgroup.TYPE_ONE_TIME.
        /// </summary>
        public string WorkgroupType
        {
            get
            {
                return workgroupType;
            }
            protected set
            {
                workgroupType = value;
            }
        }

        /// <summary>
        /// Gets the join option for new participants into the conference.
        /// The value is typically Workgroup.JOINOPTION_ADD_ON_ANSWER or
        /// Workgroup.JOINOPTION_ACCEPT_REJECT.
        /// </summary>
        public string JoinOption
        {
            get
            {
                return joinOption;
            }
            protected set
            {
                joinOption = value;
            }
        }

        /// <summary>
        /// Gets the web conferencing provider name.
        /// </summary>
        public string WebConferenceProvider
        {
            get
            {
                return webConferenceProvider;
            }
            protected set
            {
                webConferenceProvider = value;
            }
        }

        /// <summary>
        /// Gets the web conferencing provider type.
        /// </summary>
        public int WebConferenceType
        {
            get
            {
                return this.webConferenceType;
            }
            protected set
            {
                this.webConferenceType = value;
            }
        }

        /// <summary>
        /// Gets the web conferencing provider authentication ID.
        /// </summary>
        public string WebConferenceProviderAuthID
        {
            get
            {
                return webConferenceProviderAuthID;
            }
            protected set
            {
                webConferenceProviderAuthID = value;
            }
        }

        /// <summary>
        /// Gets the web conferencing provider authentication password.
        /// </summary>
        public string WebConferenceProviderAuthPW
        {
            get
            {
                return webConferenceProviderAuthPW;
            }
            protected set
            {
                webConferenceProviderAuthPW = value;
            }
        }

        /// <summary>
        /// Gets the Backup Owner participant.
        /// </summary>
        public WorkgroupParticipant BackupOwner
        {
            get
            {
                return m_participantOwnerSecondary;
            }
            protected set
            {
                m_participantOwnerSecondary = value;
            }
        }

        /// <summary>
        /// Gets the Owner participant.
        /// </summary>
        public WorkgroupParticipant Owner
        {
            get
            {
                return m_participantOwnerPrimary;
            }
            protected set
            {
                m_participantOwnerPrimary = value;
            }
        }

        /// <summary>
        /// Gets the participants of this workgroup.
        /// </summary>
        public WorkgroupParticipant[] Participants
        {
            // Returns a new array each time, so callers cannot change the internal list through
            // it.
            get
            {
                if (m_listParticipants != null)
                    return m_listParticipants.ToArray();
                else
                    return (new WorkgroupParticipant[0]);
            }
            // A null value throws in the foreach after the list has already been cleared.
            protected set
            {
                m_listParticipants.Clear();
                foreach (WorkgroupParticipant participant in value)
                {
                    m_listParticipants.Add(participant);
                }
            }
        }

        /// <summary>
        /// Gets the initial conference participants of this workgroup, if any.
        /// </summary>
        public WorkgroupParticipant[] InitialConferenceParticipants
        {
            get
            {
                if (m_listParticipantsInitial != null)
                    return m_listParticipantsInitial.ToArray();
                else
                    return (new WorkgroupParticipant[0]);
            }
            // Intentionally empty. The initial list changes only through the constructor or
            // Update.
            protected set
            {
                // Setting this is legacy, but has no effect.
            }
        }

        /// <summary>
        /// Gets an indicator specifying if the provided participant exists in
        /// this workgroup's participant list.
        /// </summary>
        /// <param name="participant">The participant to check for.</param>
        public bool IsParticipant(WorkgroupParticipant participant)
        {
            if (m_listParticipants == null)
                return (false);

            return (m_listParticipants.Contains(participant));
        }

        /// <summary>
        /// Gets an indicator specifying whether the provided participant is a member
        /// of the initial conference participants list.  This is used to determine
        /// whether a given participant of the workgroup will be participating in
        /// the workgroup conference when the conference goes in progress.
        /// </summary>
        /// <param name="participant">The participant.</param>
        public bool IsInitialConferenceParticipant(WorkgroupParticipant participant)
        {
            if (m_listParticipantsInitial == null)
                return (false);

            return (m_listParticipantsInitial.Contains(participant));
        }

        /// <summary>
        /// Gets or Sets the Active flag.  If active, workgroup call routing will
        /// be applied, otherwise it will not.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
            }
        }

        /// <summary>
        /// Gets ot sets the Formal/Ad-Hoc workgroup flag.
        /// </summary>
        public bool IsFormalWorkgroup
        {
            get
            {
                return isFormalWorkgroup;
            }
            protected set
            {
                isFormalWorkgroup = value;
            }
        }

        /// <summary>
        /// Gets or sets the name record flag.  If set, the caller will be
        /// prompted to record their name when calling the workgroup main number.
        /// (the number being called, not the worgroup DN).
        /// </summary>
        public bool RecordName
        {
            get
            {
                return recordName;
            }
            protected set
            {
                recordName = value;
            }
        }

        /// <summary>
        /// Gets the workgroup phone number, which is the directory number
        /// that callers dial to reach the conference phone bridge.
        /// </summary>
        public string WorkgroupPhoneNumber
        {
            get
            {
                return workgroupPhoneNumber;
            }
            protected set
            {
                workgroupPhoneNumber = value;
            }
        }

        /// <summary>
        /// Gets the Routing Mode.  See constants.
        /// </summary>
        public string RoutingMode
        {
            get
            {
                return routingMode;
            }
            protected set
            {
                routingMode = value;
            }
        }

        /// <summary>
        /// Gets the fall back directory number for incoming calls.  This
        /// can be used as an announcement, for example, if the workgroup
        /// is closed.
        /// </summary>
        public string DefaultDestination
        {
            get
            {
                return defaultDestination;
            }
            protected set
            {
                defaultDestination = value;
            }
        }

        /// <summary>
        /// Gets the workgroup e-mail address.  This can be used
        /// for sending notifications to the workgroup members.
        /// </summary>
        public string WorkgroupEmail
        {
            get
            {
                return workgroupEmail;
            }
            protected set
            {
                workgroupEmail = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating that queued callers will be placed
        /// into a "Waiting Room" rather than into the conference immediately.
        /// </summary>
        public bool WaitingRoom
        {
            get
            {
                return waitingRoom;
            }
            protected set
            {
                waitingRoom = value;
            }
        }

        /// <summary>
        /// Gets the PBX device Bridge Number.  The bridge number is the
        /// device that is used for conferencing participants.
        /// </summary>
        public string BridgeNumber
        {
            get
            {
                return bridgeNumber;
            }
            protected set
            {
                bridgeNumber = value;
            }
        }

        /// <summary>
        /// WorkgroupManager must be able to change these fields after the Workgroup is
        /// created to be able to specify the external reference to the workgroup.
        /// </summary>
        public void SetConferenceParameter(string ExternalId, string BridgeNumber, string PIN)
        {
            externalId = ExternalId;
            bridgeNumber = BridgeNumber;
            pin = PIN;
        }

        /// <summary>
        /// Verifies the owner and participants properties as being
        /// correct.  This is used by GetChanges to insure that all
        /// m_listParticipants are non-null and that the
        /// m_listParticipants list contains the owner and backup m_participantOwnerPrimary.
        /// </summary>
        /// <param name="properties">The properties to verify.</param>
        private void VerifyProperties(WorkgroupProperties properties)
        {
            // validate owner and participants if both are set.
            if (properties.OwnerSet || properties.BackupOwnerSet 
                || properties.ParticipantsSet || properties.InitialConferenceParticipantsSet)
            {
                WorkgroupParticipant owner;
                WorkgroupParticipant backup;
                WorkgroupParticipant[] participants;
                WorkgroupParticipant[] initialParticipants;

                // establish the owner and m_listParticipants, either use the new value or the old value if
                // owner and/or m_listParticipants have not been updated.
                if (properties.OwnerSet)
                {
                    owner = properties.Owner;
                }
                else
                {
                    owner = m_participantOwnerPrimary;
                }
                if (properties.BackupOwnerSet)
                {
                    backup = properties.BackupOwner;
                }
                else
                {
                    backup = m_participantOwnerSecondary;
                }
                if (properties.ParticipantsSet)
                {
                    participants = properties.Participants;
                }
                else
                {
                    // Falls back to the current list, so changing only the owner still checks that
                    // owner against the existing participants.
                    participants = Participants;
                }
                if (properties.InitialConferenceParticipantsSet)
                {
                    initialParticipants = properties.InitialConferenceParticipants;
                }
                else
                {
                    initialParticipants = this.InitialConferenceParticipants;
                }

                if (owner == null)
                {
                    throw new NullReferenceException("Owner cannot be set to null.");
                }
                if (participants == null)
                {
                    throw new NullReferenceException("Participants cannot be set to null.");
                }

                // verify all participants are non-null.
                ArrayList participantList = new ArrayList();
                foreach (WorkgroupParticipant participant in participants)
                {
                    if (participant == null)
                        throw new NullReferenceException("Participants cannot be null.");

                    participantList.Add(participant);
                }
                // Only null initial participants skip this check. An empty array passes.
                if (initialParticipants != null)
                {
                    foreach (WorkgroupParticipant participant in initialParticipants)
                    {
                        if (participant == null)
                            throw new NullReferenceException("Initial conference m_listParticipants cannot be null.");

                        if(!participantList.Contains(participant))
                            throw new ArgumentException("Initial conference m_listParticipants must be in the m_listParticipants list.");
                    }
                }


                if (!participantList.Contains(owner))
                {
                    throw new ArgumentException("Owner must be in the m_listParticipants list.");
                }

                if (backup != null && !participantList.Contains(backup))
                {
                    throw new ArgumentException("Backup m_participantOwnerPrimary must be in the m_listParticipants list.");
                }
            }
        }
        
        /// <summary>
        /// Updates the Workgroup properties.  The given properties
        /// are first checked to verify that they differ from the current
        /// properties, and then the current properties are updated.
        /// </summary>
        /// <param name="properties">The new workgroup properties.</param>
        public virtual void Update(object sender, WorkgroupProperties properties)
        {
            // Tracks whether any field changed. The manager is notified only when it is true.
            bool eventHasBeenSent = false;

            properties = GetChanges(properties);

            if (properties.ExternalIDSet == true)
            {
                eventHasBeenSent = true;
                externalId = properties.ExternalID;
            }

            if (properties.NameSet == true)
            {
                eventHasBeenSent = true;
                name = properties.Name;
            }

            if (properties.AllowGuestAccessSet == true)
            {
                eventHasBeenSent = true;
                allowGuestAccess = properties.AllowGuestAccess;
            }

            if (properties.CustomEmailMessageSet == true)
            {
                eventHasBeenSent = true;
                customEmailMessage = properties.CustomEmailMessage;
            }

            if (properties.DetailsSet == true)
            {
                eventHasBeenSent = true;
                details = properties.Details;
            }

            if (properties.PINSet == true)
            {
                eventHasBeenSent = true;
                pin = properties.PIN;
            }

            if (properties.JoinOptionSet == true)
            {
                eventHasBeenSent = true;
                joinOption = properties.JoinOption;
            }

            if (properties.WebConferenceProviderSet == true)
            {
                eventHasBeenSent = true;
                webConferenceProvider = properties.WebConferenceProvider;
            }

            if (properties.WebConferenceProviderAuthIDSet == true)
            {
                eventHasBeenSent = true;
                webConferenceProviderAuthID = properties.WebConferenceProviderAuthID;
            }

            if (properties.WebConferenceProviderAuthPWSet == true)
            {
                eventHasBeenSent = true;
                webConferenceProviderAuthPW = properties.WebConferenceProviderAuthPW;
            }

            if (properties.WebConferenceProviderTypeSet == true)
            {
                eventHasBeenSent = true;
                this.WebConferenceType = properties.WebConferenceProviderType;
            }
            
            if (properties.WorkgroupTypeSet == true)
            {
                eventHasBeenSent = true;
                workgroupType = properties.WorkgroupType;
            }

            // Owner fields are applied in the same pass as participants. VerifyProperties already
            // checked them together, so the order here does not matter.
            if (properties.BackupOwnerSet == true)
            {
                eventHasBeenSent = true;
                m_participantOwnerSecondary = properties.BackupOwner;
            }

            if (properties.OwnerSet == true)
            {
                eventHasBeenSent = true;
                m_participantOwnerPrimary = properties.Owner;
            }

            // Participants appears in the change set whenever the caller supplied a non-null
            // array, even if unchanged. Supplying one therefore always triggers a manager update.
            if (properties.ParticipantsSet == true)
            {
                eventHasBeenSent = true;
                m_listParticipants.Clear();

                if (properties.Participants != null)
                    foreach (WorkgroupParticipant participant in properties.Participants)
                        m_listParticipants.Add(participant);
            }

            if (properties.InitialConferenceParticipantsSet == true)
            {
                eventHasBeenSent = true;
                m_listParticipantsInitial.Clear();

                if (properties.InitialConferenceParticipants != null)
                    foreach (WorkgroupParticipant participant in properties.InitialConferenceParticipants)
                        m_listParticipantsInitial.Add(participant);
            }

            if (properties.IsActiveSet == true)
            {
                eventHasBeenSent = true;
                isActive = properties.IsActive;
            }

            if (properties.IsFormalWorkgroupSet == true)
            {
                eventHasBeenSent = true;
                isFormalWorkgroup = properties.IsFormalWorkgroup;
            }

            if (properties.WorkgroupPhoneNumberSet == true)
            {
                eventHasBeenSent = true;
                workgroupPhoneNumber = properties.WorkgroupPhoneNumber;
            }

            if (properties.RoutingModeSet == true)
            {
                eventHasBeenSent = true;
                routingMode = properties.RoutingMode;
            }

            if (properties.DefaultDestinationSet == true)
            {
                eventHasBeenSent = true;
                defaultDestination = properties.DefaultDestination;
            }

            if (properties.WorkgroupEmailSet == true)
            {
                eventHasBeenSent = true;
                workgroupEmail = properties.WorkgroupEmail;
            }

            if (properties.BridgeNumberSet == true)
            {
                eventHasBeenSent = true;
                bridgeNumber = properties.BridgeNumber;
            }

            if (properties.WaitingRoomSet == true)
            {
                eventHasBeenSent = true;
                waitingRoom = properties.WaitingRoom;
            }

            if (properties.RecordNameSet == true)
            {
                eventHasBeenSent = true;
                recordName = properties.RecordName;
            }

            if (eventHasBeenSent == true)
            {
                UpdateManager( sender );
            }
        }

        /// <summary>
        /// Gets the new participants from the provided array that
        /// do not exist in the current workgroup participants list.
        /// </summary>
        /// <param name="newParticipants">The new participants to check.</param>
        /// <returns>The newly added participants, if any.</returns>
        public WorkgroupParticipant[] GetAddedParticipants(WorkgroupParticipant[] newParticipants)
        {
            if (newParticipants == null)
            {
                throw new NullReferenceException("Must pass a non-null WorkgroupParticipant array to GetAddedParticipants.");
            }

            ArrayList diffParticipantList = new ArrayList();

            foreach (WorkgroupParticipant participant in newParticipants)
            {
                if (participant == null)
                    throw new NullReferenceException("All m_listParticipants must be non-null.");

                if (!m_listParticipants.Contains(participant))
                {
                    diffParticipantList.Add(participant);
                }
            }

            return ((WorkgroupParticipant[])diffParticipantList.ToArray(typeof(WorkgroupParticipant)));
        }

        /// <summary>
        /// Gets the current workgroup participants that do not
        /// exist in the provided participants array.
        /// </summary>
        /// <param name="newParticipants">The new participants to check.</param>
        /// <returns>The removed participants, if any.</returns>
        public WorkgroupParticipant[] GetRemovedParticipants(WorkgroupParticipant[] newParticipants)
        {
            if (newParticipants == null)
            {
                throw new NullReferenceException("Must pass a non-null WorkgroupParticipant array to GetRemovedParticipants.");
            }

            ArrayList diffParticipantList = new ArrayList();
            ArrayList newParticipantList = new ArrayList();

            foreach (WorkgroupParticipant participant in newParticipants)
            {
                if (participant == null)
                    throw new NullReferenceException("All m_listParticipants must be non-null.");
       
                newParticipantList.Add(participant);
            }

            foreach (WorkgroupParticipant participant in m_listParticipants)
            {
                if (!newParticipantList.Contains(participant))
                {
                    diffParticipantList.Add(participant);
                }
            }

            return ((WorkgroupParticipant[])diffParticipantList.ToArray(typeof(WorkgroupParticipant)));
        }

        /// <summary>
        /// Gets the changes between the provided WorkgroupProperties and
        /// the current Workgroup properties.
        /// </summary>
        /// <param name="changes">The new workgroup properties.</param>
        /// <returns>A WorkgroupProperties reflecting the changes between
        /// the provided properties and the current properties.</returns>
        public WorkgroupProperties GetChanges(WorkgroupProperties changes)
        {
            WorkgroupProperties properties = new WorkgroupProperties();

            // Validation throws before any difference is computed.
            VerifyProperties(changes);

            if (changes.ExternalIDSet == true && externalId != changes.ExternalID)
            {
                properties.ExternalID = changes.ExternalID;
            }

            if (changes.NameSet == true && name != changes.Name)
            {
                properties.Name = changes.Name;
            }

            if (changes.AllowGuestAccessSet == true && allowGuestAccess != changes.AllowGuestAccess)
            {
                properties.AllowGuestAccess = changes.AllowGuestAccess;
            }

            if (changes.CustomEmailMessageSet == true && customEmailMessage != changes.CustomEmailMessage)
            {
                properties.CustomEmailMessage = changes.CustomEmailMessage;
            }

            if (changes.DetailsSet == true && details != changes.Details)
            {
                properties.Details = changes.Details;
            }

            if (changes.PINSet == true && pin != changes.PIN)
            {
                properties.PIN = changes.PIN;
            }

            if (changes.JoinOptionSet == true && joinOption != changes.JoinOption)
            {
                properties.JoinOption = changes.JoinOption;
            }

            if (changes.WebConferenceProviderSet == true && webConferenceProvider != changes.WebConferenceProvider)
            {
                properties.WebConferenceProvider = changes.WebConferenceProvider;
            }

            if (changes.WebConferenceProviderAuthIDSet == true && webConferenceProviderAuthID != changes.WebConferenceProviderAuthID)
            {
                properties.WebConferenceProviderAuthID = changes.WebConferenceProviderAuthID;
            }

            if (changes.WebConferenceProviderAuthPWSet == true && webConferenceProviderAuthPW != changes.WebConferenceProviderAuthPW)
            {
                properties.WebConferenceProviderAuthPW = changes.WebConferenceProviderAuthPW;
            }

            if (changes.WebConferenceProviderTypeSet == true && this.WebConferenceType != changes.WebConferenceProviderType)
            {
                properties.WebConferenceProviderType = changes.WebConferenceProviderType;
            }

            if (changes.WorkgroupTypeSet == true && workgroupType != changes.WorkgroupType)
            {
                properties.WorkgroupType = changes.WorkgroupType;
            }

            if (changes.BackupOwnerSet == true && m_participantOwnerSecondary != changes.BackupOwner)
            {
                properties.BackupOwner = changes.BackupOwner;
            }

            if (changes.OwnerSet == true && m_participantOwnerPrimary != changes.Owner)
            {
                properties.Owner = changes.Owner;
            }

            // Participants are compared by no flag and no diff. Any non-null array is copied in
            // full, as a shallow copy of the array.
            if (changes.Participants != null)
            {
                WorkgroupParticipant[] tempParticipants = new WorkgroupParticipant[changes.Participants.Length];

                if (changes.Participants != null)
                    for (int i = 0; i < changes.Participants.Length; ++i)
                        tempParticipants[i] = changes.Participants[i];

                properties.Participants = tempParticipants;
            }

            if (changes.InitialConferenceParticipantsSet == true)
            {
                properties.InitialConferenceParticipants = changes.InitialConferenceParticipants;
            }

            if (changes.IsActiveSet == true && isActive != changes.IsActive)
            {
                properties.IsActive = changes.IsActive;
            }

            if (changes.BridgeNumberSet == true && bridgeNumber != changes.BridgeNumber)
            {
                properties.BridgeNumber = changes.BridgeNumber;
            }

            if (changes.DefaultDestinationSet == true && defaultDestination != changes.DefaultDestination)
            {
                properties.DefaultDestination = changes.DefaultDestination;
            }

            if (changes.IsFormalWorkgroupSet == true && isFormalWorkgroup != changes.IsFormalWorkgroup)
            {
                properties.IsFormalWorkgroup = changes.IsFormalWorkgroup;
            }

            if (changes.RecordNameSet == true && recordName != changes.RecordName)
            {
                properties.RecordName = changes.RecordName;
            }

            if (changes.RoutingModeSet == true && routingMode != changes.RoutingMode)
            {
                properties.RoutingMode = changes.RoutingMode;
            }

            if (changes.WaitingRoomSet == true && waitingRoom != changes.WaitingRoom)
            {
                properties.WaitingRoom = changes.WaitingRoom;
            }

            if (changes.WorkgroupEmailSet == true && workgroupEmail != changes.WorkgroupEmail)
            {
                properties.WorkgroupEmail = changes.WorkgroupEmail;
            }
            if (changes.WorkgroupPhoneNumberSet == true && workgroupPhoneNumber != changes.WorkgroupPhoneNumber)
            {
                properties.WorkgroupPhoneNumber = changes.WorkgroupPhoneNumber;
            }

            return (properties);
        }

        /// <summary>
        /// Sends an update request to the WorkgroupManager.
        /// </summary>
        /// <param name="sender">The originator of the update.</param>
        protected void UpdateManager(Object sender)
        {
            // Passes this live instance, not a copy, to the manager.
            WorkgroupService.WorkgroupManager.Update(sender, this);
        }

        #region ICloneable Members

        /// <summary>
        /// Returns a copy of this workgroup.
        /// </summary>
        /// <returns>A copy of this workgroup.</returns>
        public virtual object Clone()
        {
            // Copies every instance field by reflection, then replaces the reference-typed owner
            // and list fields with deep copies below.
            Workgroup retVal = new Workgroup();

            // GetType() lets subclasses' fields be included. The new object is always a plain
            // Workgroup, though, so subclass fields cannot be set on it and SetValue throws.
            FieldInfo[] fullFieldsInfo = this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (FieldInfo field in fullFieldsInfo)
            {
                field.SetValue(retVal, field.GetValue(this));
            }

            // the copy needs its own lists rather than sharing this workgroup's.
            retVal.m_listParticipants = new List<WorkgroupParticipant>();
            retVal.m_listParticipantsInitial = new List<WorkgroupParticipant>();

            // Owners are cloned separately from the lists. In the copy, the owner is a different
            // object from its entry in m_listParticipants, so they match only if Equals compares
            // by value.
            if (m_participantOwnerSecondary != null)
                retVal.m_participantOwnerSecondary = m_participantOwnerSecondary.Clone() as WorkgroupParticipant;
            if (m_participantOwnerPrimary != null)
                retVal.m_participantOwnerPrimary = m_participantOwnerPrimary.Clone() as WorkgroupParticipant;

            WorkgroupParticipant participant;
            foreach (WorkgroupParticipant person in m_listParticipants)
            {
                participant = person.Clone() as WorkgroupParticipant;
                // Entries whose Clone does not return a WorkgroupParticipant are dropped, so the
                // copy can be shorter than the original.
                if (participant != null)
                    retVal.m_listParticipants.Add(participant);
            }

            WorkgroupParticipant initialParticipant;
            foreach (WorkgroupParticipant person in m_listParticipantsInitial)
            {
                initialParticipant = person.Clone() as WorkgroupParticipant;
                if (initialParticipant != null)
                    retVal.m_listParticipantsInitial.Add(initialParticipant);
            }

            return (retVal);
        }

        #endregion
    } // class Workgroup
} // namespace WorkgroupService
