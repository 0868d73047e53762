using System;
using System.Collections.Generic;
using System.Text;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Trace = Siemens.Diagnostics.Trace;
using Siemens.Runtime;

namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Represents Web conferences, slides etc. outside the telephone conference. 
    /// The conference contains a AccessNumber that can be dialled to dial-in and join the corporate conference (dial-in from outside).
    /// The conference contains a comunication line (phone). May add new contacts to the conference.
    /// object indepentend from media ... 
    /// participants list, etc. ...
    /// </summary>
    /// 
    public class Conference : Siemens.OptiClient.Base.Connection
    {
        /// <summary>
        /// Sentinel provider name meaning no web part. It is the initial WebProvider value.
        /// </summary>
        public const string WEB_CONF_NONE = "WebConfNone";
        /// <summary>
        /// Sentinel type meaning no web part. It is the initial WebProviderType value and is paired
        /// with WEB_CONF_NONE.
        /// </summary>
        public const int WEB_CONFTYPE_NONE = -1;

        /// <summary>
        /// The web provider type values WebProviderType is compared with.
        /// </summary>
        public static class WebProviderTypes
        {
            /// <summary>
            /// No web part, the same as WEB_CONFTYPE_NONE.
            /// </summary>
            public const int Unknown = WEB_CONFTYPE_NONE;
        }

        #region public events

        public enum JoinOptions
        {
            AddOnAnswer,
            AcceptReject,
            Automatic = AddOnAnswer,
            AddMultipliedNoChoice = AddOnAnswer,
            WaitForAcceptance = AcceptReject
        }
        
        public event EventHandler ActiveChanged;
        public event EventHandler AdhocChanged;
        public event EventHandler DescriptionChanged;
        public event EventHandler ModeratedChanged;
        public event EventHandler MutedChanged;
        public event EventHandler StartTimeChanged;
        public event EventHandler TitleChanged;
        public event EventHandler RecordNameChanged;
        public event EventHandler JoinOptionChanged;
        public event EventHandler PinChanged;
        public event EventHandler BridgeNumberChanged;
        public event EventHandler WebProviderChanged;
        public event EventHandler WebProviderTypeChanged;
        public event EventHandler WebProviderUserIdChanged;
        public event EventHandler WebProviderPasswordChanged;
        public event EventHandler WebProviderAttendURLChanged;
        public event EventHandler CreatorChanged;
        public event EventHandler MyOwnChanged;
        public event EventHandler ChangableChanged;
        public event EventHandler DeletableChanged;
        public event EventHandler JoinableChanged;
        public event EventHandler StartableChanged;
        public event EventHandler PreventServerEmailNotificationChanged;
        #endregion

        #region private fields
        private string m_sTitle = "";
        private string m_sDescription = "";
        private bool m_bDeletable = false;
        private bool m_bJoinable = false;

        private ContactMember m_contactmemberCreator = null;
        private ContactMember m_contactmemberOwn = null;
        private bool m_bChangable = true;
        private bool m_bStartable = true;
        private DateTime m_datetimeStart;
        private ContactMembersManager m_managerContactMembers;
        private ExternalMembersManager m_managerExternalMembers;
        private ArtefactsManager m_managerArtefacts;
        private bool m_bActive = false;
        private JoinOptions m_eJoinOption = JoinOptions.AcceptReject;
        /// <summary>
        /// Unlike the other string fields this one starts as null, so Pin returns null until it is
        /// set.
        /// </summary>
        private string m_sPin;
        private string m_sBridgeNumber = "";
        private bool m_bRecordName = false;
        private string m_sWebProvider = WEB_CONF_NONE;
        private int m_iWebProviderType = WEB_CONFTYPE_NONE;
        private string m_sWebProviderUserId = "";
        private string m_sWebProviderPassword = "";
        private string m_sWebProviderAttendURL = "";
        private bool m_bModerated = false;
        /// <summary>
        /// The default is true, so the server is told not to send e-mail until this is changed.
        /// </summary>
        private bool m_bPreventServerEmailNotification = true;
        private bool m_bAdhoc = false;
        private bool m_bInitiator = false;
        private bool m_bMuted = false;
        private ConferenceService m_serviceConference = null;
        #endregion
        #region constructor/destructor

        /// <summary>
        /// Represents a conference with internal and external members for Web conferences, slides etc. outside the telephone conference.
        /// </summary>
        /// <param name="serviceConference">
        /// interface to access conferences
        /// </param>
        /// <param name="contactmemberCreator">
        /// the creator of the conference
        /// </param>
        /// <param name="managerContactMembers">
        /// the manager for the contact members
        /// </param>
        /// <param name="managerExternalMembers">
        /// the manager for the external members
        /// </param>
        /// <param name="managerArtefacts">
        /// the manager for shared artefacts
        /// </param>
        public Conference(ConferenceService serviceConference, ContactMember contactmemberCreator, ContactMembersManager managerContactMembers, ExternalMembersManager managerExternalMembers, ArtefactsManager managerArtefacts)
            : base(MediaTypes.Audio)
        {
			// Tracing writes an "(E)" entry on entry and an "(L)" entry on leaving, under the
			// "SOCSC" category.
			TWE(@"Conference._ctor", "");

            // The managers must not be null, because they are dereferenced straight away. Each one
            // gets its Conference back-reference before the event handlers are attached.
            m_serviceConference = serviceConference;
            m_managerContactMembers = managerContactMembers;
            m_managerContactMembers.Conference = this;
            m_managerExternalMembers = managerExternalMembers;
            m_managerExternalMembers.Conference = this;
            m_managerArtefacts = managerArtefacts;
            m_managerArtefacts.Conference = this;
            m_contactmemberCreator = contactmemberCreator;

            // Contact and external member managers both feed the single MemberAdded and
            // MemberRemoved events, so subscribers see one combined stream.
            m_managerContactMembers.ItemAdded += new Siemens.Collections.Generic.ListManager<ContactMember>.ItemEventHandler(managerContactMembers_ItemAdded);
            m_managerContactMembers.ItemRemoved += new Siemens.Collections.Generic.ListManager<ContactMember>.ItemEventHandler(managerContactMembers_ItemRemoved);
            m_managerExternalMembers.ItemAdded += new Siemens.Collections.Generic.ListManager<ExternalMember>.ItemEventHandler(managerExternalMembers_ItemAdded);
            m_managerExternalMembers.ItemRemoved += new Siemens.Collections.Generic.ListManager<ExternalMember>.ItemEventHandler(managerExternalMembers_ItemRemoved);
            // Artefact events pass only the URL, which is read at the moment the event is raised.
            m_managerArtefacts.ItemAdded += new Siemens.Collections.Generic.ListManager<Artefact>.ItemEventHandler(managerArtefacts_ItemAdded);
            m_managerArtefacts.ItemRemoved += new Siemens.Collections.Generic.ListManager<Artefact>.ItemEventHandler(managerArtefacts_ItemRemoved);

            TWL(@"Conference._ctor");
        }

        private void managerContactMembers_ItemAdded(object sender, Siemens.Collections.Generic.ListManager<ContactMember>.ItemEventArgs e)
        {
            if (MemberAdded != null)
                MemberAdded(this, new MemberEventArgs(e.Value));
        }

        private void managerContactMembers_ItemRemoved(object sender, Siemens.Collections.Generic.ListManager<ContactMember>.ItemEventArgs e)
        {
            if (MemberRemoved != null)
                MemberRemoved(this, new MemberEventArgs(e.Value));
        }

        private void managerExternalMembers_ItemAdded(object sender, Siemens.Collections.Generic.ListManager<ExternalMember>.ItemEventArgs e)
        {
            if (MemberAdded != null)
                MemberAdded(this, new MemberEventArgs(e.Value));
        }

        private void managerExternalMembers_ItemRemoved(object sender, Siemens.Collections.Generic.ListManager<ExternalMember>.ItemEventArgs e)
        {
            if (MemberRemoved != null)
                MemberRemoved(this, new MemberEventArgs(e.Value));
        }


        /// <summary>
        /// Reads e.Value.Url, so an artefact added with a null value would throw here.
        /// </summary>
        private void managerArtefacts_ItemAdded(object sender, Siemens.Collections.Generic.ListManager<Artefact>.ItemEventArgs e)
        {
            if (ArtefactAdded != null)
                ArtefactAdded(this, new ArtefactEventArgs(e.Value.Url));
        }

        private void managerArtefacts_ItemRemoved(object sender, Siemens.Collections.Generic.ListManager<Artefact>.ItemEventArgs e)
        {
            if (ArtefactRemoved != null)
                ArtefactRemoved(this, new ArtefactEventArgs(e.Value.Url));
        }

        #endregion

        #region public events

        /// <summary>
        /// fires when a new member has been added to the conference
        /// </summary>
        public event System.EventHandler<MemberEventArgs> MemberAdded;

        /// <summary>
        /// fires when a member has been removed from the conference
        /// </summary>
        public event System.EventHandler<MemberEventArgs> MemberRemoved;

        /// <summary>
        /// Occurs when an artefact is added to the conference.
        /// </summary>
        public event System.EventHandler<ArtefactEventArgs> ArtefactAdded;

        /// <summary>
        /// Occurs when an artefact is removed from the conference.
        /// </summary>
        public event System.EventHandler<ArtefactEventArgs> ArtefactRemoved;
        #endregion

        #region public available methods

        /// <summary>
        /// The Creator bracket is opened but never closed. The Title part appears only when the
        /// title is non-empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringb = new StringBuilder("Conference: ");
            stringb.Append("' - Active = '");
            stringb.Append(m_bActive.ToString());
            if (m_contactmemberCreator != null)
            {
                stringb.Append("' - Creator = [");
                stringb.Append(m_contactmemberCreator.ToString());
            }
            if (m_sTitle != null && m_sTitle.Length > 0)
            {
                stringb.Append(" - Title = '");
                stringb.Append(m_sTitle);
                stringb.Append("'");
            }
            return stringb.ToString();
        }

        private bool TraceActive
        {
            get
            {
                return Trace.Active;
            }
        }

        private void TWE(string sText)
        {
            TW(sText + " (E)");
        }

        private void TWE(string sText, string additionalText)
        {
            TW(sText + " (E) - " + additionalText);
        }

        private void TWL(string sText)
        {
            TW(sText + " (L)");
        }

        private void TWL(string sText, string additionalText)
        {
            TW(sText + " (L) - " + additionalText);
        }

        /// <summary>
        /// All trace output from this class goes through here with the "SOCSC" category.
        /// </summary>
        private void TW(string sText)
        {
            Trace.WriteLine(sText, "SOCSC");
        }

        /// <summary>
        /// interface to access conferences
        /// </summary>
        public ConferenceService ConferenceService
        {
            get
            {
                return m_serviceConference;
            }
        }

        /// <summary>
        /// Changes the title of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeTitleRequest(string sTitle)
        {
            // All Change*Request methods in the base class return a failed result. The local
            // property is not changed, and concrete providers must override them.
            return new ResultArgs("Method 'ChangeTitleRequest' isnot implemented.");
        }

        /// <summary>
        /// Changes the description of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeDescriptionRequest(string sDescription)
        {
            return new ResultArgs("Method 'ChangeDescriptionRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the Moderator flag of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeModeratedRequest(bool bModerated)
        {
            return new ResultArgs("Method 'ChangeModeratedRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the adhoc flag of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeAdhocRequest(bool bAdhoc)
        {
            return new ResultArgs("Method 'ChangeAdhocRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the join option of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeJoinOptionRequest(JoinOptions eJoinOption)
        {
            return new ResultArgs("Method 'ChangeJoinOptionRequest' is not implemented.");
        }
        /// <summary>
        /// Changes the record flag of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeRecordNameRequest(bool bRecordName)
        {
            return new ResultArgs("Method 'ChangeRecordNameRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the PIN of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangePinRequest(string sPin)
        {
            return new ResultArgs("Method 'ChangePinRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the Provider of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeWebProviderRequest(string sProvider)
        {
            return new ResultArgs("Method 'ChangeWebProviderRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the ProviderType of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeWebProviderTypeRequest(int iType)
        {
            return new ResultArgs("Method 'ChangeWebProviderTypeRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the Attend URL of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeWebProviderAttendURLRequest(string sURL)
        {
            return new ResultArgs("Method 'ChangeWebProviderAttendURLRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the User ID of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeWebProviderUserIDRequest(string sID)
        {
            return new ResultArgs("Method 'ChangeWebProviderUserIDRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the Provider password of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangeWebProviderPasswordRequest(string sPassword)
        {
            return new ResultArgs("Method 'ChangeWebProviderPasswordRequest' is not implemented.");
        }

        /// <summary>
        /// Changes the Prevent Server Email Notification of the conference of the server. All participants will see the request.
        /// </summary>
        public virtual ResultArgs ChangePreventServerEmailNotificationRequest(bool bPreventServerEmailNotification)
        {
            return new ResultArgs("Method 'ChangePreventServerEmailNotificationRequest' is not implemented.");
        }

        /// <summary>
        /// Base commit and rollback both fail. Providers decide what is batched between them.
        /// </summary>
        public virtual ResultArgs SaveChanges()
        {
            return new ResultArgs("Method 'SaveChanges' is not implemented.");
        }

        public virtual ResultArgs DiscardChanges()
        {
            return new ResultArgs("Method 'DiscardChanges' is not implemented.");
        }

        /// <summary>
        /// Called when the start button gets pressed. Checks if all necessary data and state for a start is available. Returns an error message, if not.
        /// </summary>
        public virtual ResultArgs CanStart()
        {
            return new ResultArgs("Method 'CanStart' is not implemented.");
        }

        /// <summary>
        /// Checks whether the own member is currently taking part in the conference.
        /// </summary>
        public bool AmIInConference()
        {
            if (m_contactmemberOwn != null)
            {
                if (m_contactmemberOwn.MemberState == Member.MemberStates.Connected
                    || m_contactmemberOwn.MemberState == Member.MemberStates.Muted
                    || m_contactmemberOwn.MemberState == Member.MemberStates.MutedByModerator
                    || m_contactmemberOwn.MemberState == Member.MemberStates.Speaking)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Start the conference
        /// Informs the conference server to start the conference.
        /// </summary>
        public virtual ResultArgs Start()
        {
            // The cast picks the string overload over the bool one. A null call-out address
            // together with no web part goes to the four-argument form.
            return Start((string)null, false);
        }

        /// <summary>
        /// Start the conference
        /// Informs the conference server to start the conference.
        /// </summary>
        public virtual ResultArgs Start(string callOutAddress)
        {
            return Start(callOutAddress, false);
        }

        /// <summary>
        /// Start the conference
        /// Informs the conference server to start the conference.
        /// </summary>
        public virtual ResultArgs Start(bool bWithWebPart)
        {
            return Start((string)null, bWithWebPart);
        }

        /// <summary>
        /// Start the conference
        /// Informs the conference server to start the conference.
        /// </summary>
        public virtual ResultArgs Start(string callOutAddress, bool bWithWebPart)
        {
            // Every Start overload ends here, so overriding this one method covers all four.
            return new ResultArgs("Method 'Start(string callOutAddress, bool bWithWebPart)' is not implemented.");
        }

        /// <summary>
        /// Start the another WebPart for the conference
        /// Informs the conference server to start the webparts request.
        /// </summary>
        public virtual ResultArgs AddWebPartToRunningConference(string sWebConferenceProvider, int iWebConferenceProviderType)
        {
            return new ResultArgs("Method 'AddWebPartToRunningConference(string sWebConferenceProvider, int iWebConferenceProviderType)' is not implemented.");
        }

        /// <summary>
        /// Starts the joining the conference.
        /// Informs the conference server to join to the conference.
        /// </summary>
        public virtual ResultArgs Join()
        {
            return new ResultArgs("Method 'Join' is not implemented.");
        }

        /// <summary>
        /// Starts the joining the conference.
        /// Informs the conference server to join to the conference.
        /// </summary>
        public virtual ResultArgs Join(bool bWithWebPart)
        {
            return new ResultArgs("Method 'Join' is not implemented.");
        }

        /// <summary>
        /// join the conference with a specific contact
        /// </summary>
        public virtual ResultArgs JoinContactMember(ContactMember contactmember)
        {
            return new ResultArgs("Method 'JoinContactmember' is not implemented.");
        }

        /// <summary>
        /// join the conference with a specific external member
        /// </summary>
        public virtual ResultArgs JoinExternalMember(ExternalMember externalmember)
        {
            return new ResultArgs("Method 'JoinExternalMember' is not implemented.");
        }

        /// <summary>
        /// Create and returns a new external member from the server.         
        /// </summary>
        public virtual ExternalMember NewExternalMember(string sText, string sTel, string sEmail)
        {
            return null;
        }

        /// <summary>
        /// Linear search over Members, which rebuilds an array on each call. It returns the first
        /// Id match by string equality, or null.
        /// </summary>
        public virtual Member GetMember(string sId)
        {
            foreach (Member child in Members)
            {
                if (child.Id == sId)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares by reference, not by value. Members without a contact never match, even when
        /// the contact passed in is null.
        /// </summary>
        public virtual Member GetMember(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            foreach (Member child in Members)
            {
                // The object casts force reference comparison even if Contact overloads ==.
                if ((object)child.Contact != null && (object)child.Contact == (object)contact)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Informs the server that no other process will access the conference, so all internal resources may be freed. After calling this method other method calls to the conference may not work anymore.         
        /// </summary>
        public virtual ResultArgs Clear2()
        {
            return new ResultArgs("Method 'Clear' is not implemented");
        }

        /// <summary>
        /// Join a member to this conference. The member will get a call request
        /// from his mobile phone when the member is already in  conference
        /// </summary>
        /// <param name="contact">The Joining member Contact from  PNP</param>
        /// <returns></returns>
        public virtual ResultArgs JoinMember(Contact contact)
        {
            return new ResultArgs("Method 'JoinMember' is not implemented.");
        }
        /// <summary>
        /// Join a member to this conference.
        /// </summary>        
        /// <returns></returns>
        public virtual ResultArgs JoinMember(string sNumber)
        {
            return new ResultArgs("Method 'JoinMember' is not implemented.");
        }
        #endregion

        #region public available properties

        /// <summary>
        /// gets or sets the my title of the conference
        /// </summary>
        public virtual string Title
        {
            get
            {
                return m_sTitle;
            }
            set
            {
                if (m_sTitle == value)
                    return;

                m_sTitle = value;

                OnTitleChanged();
            }
        }

        protected virtual void OnTitleChanged()
        {
            if (TitleChanged != null)
                TitleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets or sets the my description of the conference
        /// </summary>
        public virtual string Description
        {
            get
            {
                return m_sDescription;
            }
            set
            {
                if (m_sDescription == value)
                    return;

                m_sDescription = value;

                OnDescriptionChanged();
            }
        }

        protected virtual void OnDescriptionChanged()
        {
            if (DescriptionChanged != null)
                DescriptionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets or sets the starttime of the conference
        /// </summary>
        public virtual DateTime StartTime
        {
            get
            {
                return m_datetimeStart;
            }
            set
            {
                // Compares ticks only, so two values with the same ticks but a different Kind
                // count as equal and raise no event.
                if (m_datetimeStart.Ticks == value.Ticks)
                    return;

                m_datetimeStart = value;

                OnStartTimeChanged();
            }
        }

        protected virtual void OnStartTimeChanged()
        {
            if (StartTimeChanged != null)
                StartTimeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the duration of the conference
        /// </summary>
        public virtual TimeSpan Duration
        {
            get
            {
                // Measured against local now. Before the start time it is negative, and with
                // StartTime unset it is the time since DateTime.MinValue.
                return DateTime.Now - m_datetimeStart;
            }
        }

        /// <summary>
        /// gets the my marker if the conferenc is active
        /// </summary>
        public bool Active
        {
            get
            {
                return m_bActive;
            }
            protected set
            {
                if (m_bActive == value)
                    return;

                m_bActive = value;

                // The trace line is written before handlers run, so it appears even if a handler
                // throws.
                TW("Conference '" + Title + "': Active is changed to " + value.ToString());

                OnActiveChanged();
            }
        }

        protected virtual void OnActiveChanged()
        {
            if (ActiveChanged != null)
                ActiveChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the the creator of this conference
        /// </summary>
        public ContactMember Creator
        {
            get
            {
                return m_contactmemberCreator;
            }
            protected set
            {
                // Compares by reference, so an equal but different ContactMember instance still
                // raises CreatorChanged.
                if ((object)m_contactmemberCreator == (object)value)
                    return;

                m_contactmemberCreator = value;

                OnCreatorChanged();
            }
        }


        protected virtual void OnCreatorChanged()
        {
            if (CreatorChanged != null)
                CreatorChanged(this, EventArgs.Empty);
        }

        public ContactMember MyOwn
        {
            get
            {
                return m_contactmemberOwn;
            }
            protected set
            {
                // Compares by reference like Creator. AmIInConference reads this member's state.
                if ((object)m_contactmemberOwn == (object)value)
                    return;

                m_contactmemberOwn = value;

                OnMyOwnChanged();
            }
        }

        protected virtual void OnMyOwnChanged()
        {
            if (MyOwnChanged != null)
                MyOwnChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets or sets the  PIN to this conference
        /// </summary>        
        public virtual string Pin
        {
            get
            {
                return m_sPin;
            }
            set
            {
                if (m_sPin == value)
                    return;

                m_sPin = value;

                OnPinChanged();
            }
        }

        protected virtual void OnPinChanged()
        {
            if (PinChanged != null)
                PinChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets the number to start the conference for external member
        /// </summary>
        public virtual string BridgeNumber
        {
            get
            {
                return m_sBridgeNumber;
            }
            protected set
            {
                if (m_sBridgeNumber == value)
                    return;

                m_sBridgeNumber = value;

                OnBridgeNumberChanged();
            }
        }

        protected virtual void OnBridgeNumberChanged()
        {
            if (BridgeNumberChanged != null)
                BridgeNumberChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets all contact members which are connected to this conference
        /// </summary>
        public virtual Member[] Members
        {
            get
            {
                // A fresh array is built on each read: contact members first, then external
                // members. Changing the array does not change the managers.
                List<Member> members = new List<Member>();

                foreach (ContactMember child in m_managerContactMembers.Items)
                {
                    members.Add(child);
                }

                foreach (ExternalMember child in m_managerExternalMembers.Items)
                {
                    members.Add(child);
                }

                return members.ToArray();
            }
        }

        /// <summary>
        /// gets the contact members manager which are connected to this conference
        /// </summary>
        public ContactMembersManager ContactMembersManager
        {
            get
            {
                return m_managerContactMembers;
            }
        }


        /// <summary>
        /// gets the external members manager of this conference
        /// </summary>
        public ExternalMembersManager ExternalMembersManager
        {
            get
            {
                return m_managerExternalMembers;
            }
        }


        /// <summary>
        /// gets the artefacts manager of this conference
        /// </summary>
        public ArtefactsManager ArtefactsManager
        {
            get
            {
                return m_managerArtefacts;
            }
        }

        /// <summary>
        /// gets the Join option of this conference
        /// </summary>
        public virtual JoinOptions JoinOption
        {
            get
            {
                return m_eJoinOption;
            }
            protected set
            {
                if (m_eJoinOption == value)
                    return;

                m_eJoinOption = value;

                OnJoinOptionChanged();
            }
        }

        protected virtual void OnJoinOptionChanged()
        {
            if (JoinOptionChanged != null)
                JoinOptionChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets the record conference name
        /// </summary>
        public virtual bool RecordName
        {
            get
            {
                return m_bRecordName;
            }
            protected set
            {
                if (m_bRecordName == value)
                    return;

                m_bRecordName = value;

                OnRecordNameChanged();
            }
        }
        /// <summary>
        /// Not virtual, unlike some other On*Changed methods, so subclasses cannot hook this
        /// notification.
        /// </summary>
        protected void OnRecordNameChanged()
        {
            if (RecordNameChanged != null)
                RecordNameChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets the web Conference Name        
        /// </summary>
        public virtual string WebProvider
        {
            get
            {
                return m_sWebProvider;
            }
            protected set
            {
                if (m_sWebProvider == value)
                    return;

                m_sWebProvider = value;

                OnWebProviderChanged();
            }
        }
        protected void OnWebProviderChanged()
        {
            if (WebProviderChanged != null)
                WebProviderChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets the web Conference URL        
        /// </summary>
        public virtual string WebProviderAttendURL
        {
            get
            {
                return m_sWebProviderAttendURL;
            }
            protected set
            {
                if (m_sWebProviderAttendURL == value)
                    return;

                m_sWebProviderAttendURL = value;

                OnWebProviderAttendURLChanged();
            }
        }
        protected virtual void OnWebProviderAttendURLChanged()
        {
            if (WebProviderAttendURLChanged != null)
                WebProviderAttendURLChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets the web Conference Type Name        
        /// </summary>
        public virtual int WebProviderType
        {
            get
            {
                return m_iWebProviderType;
            }
            protected set
            {
                if (m_iWebProviderType == value)
                    return;

                m_iWebProviderType = value;

                OnWebProviderTypeChanged();
            }
        }
        protected void OnWebProviderTypeChanged()
        {
            if (WebProviderTypeChanged != null)
                WebProviderTypeChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets the web Conference User ID        
        /// </summary>
        public virtual string WebProviderUserId
        {
            get
            {
                return m_sWebProviderUserId;
            }
            protected set
            {
                if (m_sWebProviderUserId == value)
                    return;

                m_sWebProviderUserId = value;

                OnWebProviderUserIdChanged();
            }
        }
        protected void OnWebProviderUserIdChanged()
        {
            if (WebProviderUserIdChanged != null)
                WebProviderUserIdChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets the web Conference password        
        /// </summary>
        public virtual string WebProviderPassword
        {
            get
            {
                return m_sWebProviderPassword;
            }
            protected set
            {
                if (m_sWebProviderPassword == value)
                    return;

                m_sWebProviderPassword = value;

                OnWebProviderPasswordChanged();
            }
        }
        protected void OnWebProviderPasswordChanged()
        {
            if (WebProviderPasswordChanged != null)
                WebProviderPasswordChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the preventing server to send the email notificaion
        /// </summary>        
        public virtual bool PreventServerEmailNotification
        {
            get
            {
                return m_bPreventServerEmailNotification;
            }
            protected set
            {
                if (m_bPreventServerEmailNotification == value)
                    return;

                m_bPreventServerEmailNotification = value;

                OnPreventServerEmailNotificationChanged();
            }
        }

        protected void OnPreventServerEmailNotificationChanged()
        {
            if (PreventServerEmailNotificationChanged != null)
                PreventServerEmailNotificationChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the my interface to access conferences 
        /// </summary>
        public virtual ConferenceService ServiceConference
        {
            get
            {
                return m_serviceConference;
            }
        }

        /// <summary>
        /// gets or sets the my marker to indicate that the ChangableChanged flag of this conference is changable
        /// </summary>
        public bool Changable
        {
            get
            {
                return m_bChangable;
            }
            protected set
            {
                if (m_bChangable == value)
                    return;

                // The trace is written before the field is set and the event raised. Deletable,
                // Startable and Joinable follow the same order.
                TW("Changable is changed to " + value.ToString());

                m_bChangable = value;

                OnChangableChanged();
            }
        }

        protected void OnChangableChanged()
        {
            if (ChangableChanged != null)
                ChangableChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the my marker to indicate that the conference can be deleted
        /// </summary>
        public bool Deletable
        {
            get
            {
                return m_bDeletable;
            }
            protected set
            {
                if (m_bDeletable == value)
                    return;

                TW("Deletable is changed to " + value.ToString());

                m_bDeletable = value;

                OnDeletableChanged();
            }
        }

        protected void OnDeletableChanged()
        {
            if (DeletableChanged != null)
                DeletableChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the my marker to indicate that the conference can be started
        /// </summary>
        public bool Startable
        {
            get
            {
                return m_bStartable;
            }
            protected set
            {
                if (m_bStartable == value)
                    return;

                TW("Startable is changed to " + value.ToString());

                m_bStartable = value;

                OnStartableChanged();
            }
        }

        protected void OnStartableChanged()
        {
            if (StartableChanged != null)
                StartableChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the my marker to indicate that a member can join to the conference when the conference is active
        /// </summary>
        public bool Joinable
        {
            get
            {
                return m_bJoinable;
            }
            protected set
            {
                if (m_bJoinable == value)
                    return;

                TW("Joinable is changed to " + value.ToString());

                m_bJoinable = value;

                OnJoinableChanged();
            }
        }
        /// <summary>
        /// for messed up interface
        /// </summary>
        /// <param name="bJoinable"></param>
        public void SetJoinable(bool bJoinable)
        {
            Joinable = bJoinable;
        }

        protected void OnJoinableChanged()
        {
            if (JoinableChanged != null)
                JoinableChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the my marker to indicate that the moderator is enabled
        /// </summary>
        public bool Moderated
        {
            get
            {
                return m_bModerated;
            }
            protected set
            {
                if (m_bModerated == value)
                    return;

                m_bModerated = value;

                OnModeratedChanged();
            }
        }

        protected void OnModeratedChanged()
        {
            if (ModeratedChanged != null)
                ModeratedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the my marker to indicate that the ChangableChanged is a adhoc conference session
        /// </summary>
        public bool Adhoc
        {
            get
            {
                return m_bAdhoc;
            }
            protected set
            {
                if (m_bAdhoc == value)
                    return;

                m_bAdhoc = value;

                OnAdhocChanged();
            }
        }

        protected virtual void OnAdhocChanged()
        {
            if (AdhocChanged != null)
                AdhocChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// gets the my marker to indicate that the Member is muted
        /// </summary>
        public bool Muted
        {
            get
            {
                return m_bMuted;
            }
            protected set
            {
                if (m_bMuted == value)
                    return;

                TW("Muted is changed to " + value.ToString());

                m_bMuted = value;

                OnMutedChanged();
            }
        }
        
        protected virtual void OnMutedChanged()
        {
            if (MutedChanged != null)
                MutedChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// gets or sets the my marker if this instance of a conference initiated this conference, or not.
        /// </summary>
        public virtual bool Initiator
        {
            get
            {
                return m_bInitiator;
            }
            // No change check and no event, unlike the other properties. Assigning here notifies
            // no one.
            set
            {
                m_bInitiator = value;
            }
        }
        #endregion

        /// <summary>
        /// Exposes the command manager inherited from Connection, which is separate from the
        /// Artefact and ConferenceCommandManager instances.
        /// </summary>
        public Siemens.OptiClient.Common.Commands.CommandManager CommandManager2
        {
            get
            {
                return base.CommandManager;
            }
        }
    }
}
