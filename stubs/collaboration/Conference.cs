// Stand-in for the collaboration server (see ServerProvider.cs): conferences. A new conference is
// a template on the server until it starts; starting lists it among the conferences and the
// connections, calls out the members that do not dial in and records them in the journal. The
// server takes every change at once, so saving and discarding have nothing left to do. Meet-me
// and web conferences need the server's licences, which the stand-in does not grant: its
// conferences are ad hoc ones.
using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using Siemens.Runtime;

namespace CollaborationServer
{
    public class ServerConferenceService : Siemens.OptiClient.ConferenceService.ConferenceService
    {
        internal readonly ServerProvider Provider;

        public ServerConferenceService(ServerProvider provider)
            : base(provider)
        {
            Provider = provider;
        }

        public override Conference NewTemplate()
        {
            Conference conference = NewConference();
            AddTemplate(conference);
            return conference;
        }

        protected override Conference NewConference()
        {
            return new ServerConference(this, Provider.OwnContact, !LicenseMeetMeConference);
        }

        public override ResultArgs DeleteConferenceRequest(Conference conference)
        {
            conference.Clear2();
            RemoveConference(conference);
            RemoveTemplate(conference);
            return new ResultArgs(true);
        }

        public override ResultArgs RemoveTemplateRequest(Conference conferenceTemplate)
        {
            RemoveTemplate(conferenceTemplate);
            return new ResultArgs(true);
        }

        internal void OnStarted(ServerConference conference)
        {
            AddConference(conference);
        }

        internal void OnEnded(ServerConference conference)
        {
            RemoveConference(conference);
        }
    }

    public class ServerConference : Conference
    {
        public ServerConference(ServerConferenceService service, Contact contactOwn, bool bAdhoc)
            : base(service, null, new ServerContactMembersManager(), new ServerExternalMembersManager(), new ServerArtefactsManager())
        {
            ServerContactMember own = new ServerContactMember(this, contactOwn);
            ((ServerContactMembersManager)ContactMembersManager).AddOwn(own);
            Creator = own;
            MyOwn = own;
            Adhoc = bAdhoc;
            Deletable = true;
        }

        private ServerProvider Provider
        {
            get { return ((ServerConferenceService)ConferenceService).Provider; }
        }

        public override ResultArgs ChangeTitleRequest(string sTitle) { Title = sTitle; return new ResultArgs(true); }
        public override ResultArgs ChangeDescriptionRequest(string sDescription) { Description = sDescription; return new ResultArgs(true); }
        public override ResultArgs ChangeModeratedRequest(bool bModerated) { Moderated = bModerated; return new ResultArgs(true); }
        public override ResultArgs ChangeAdhocRequest(bool bAdhoc) { Adhoc = bAdhoc; return new ResultArgs(true); }
        public override ResultArgs ChangeJoinOptionRequest(JoinOptions eJoinOption) { JoinOption = eJoinOption; return new ResultArgs(true); }
        public override ResultArgs ChangeRecordNameRequest(bool bRecordName) { RecordName = bRecordName; return new ResultArgs(true); }
        public override ResultArgs ChangePinRequest(string sPin) { Pin = sPin; return new ResultArgs(true); }
        public override ResultArgs ChangeWebProviderRequest(string sProvider) { WebProvider = sProvider; return new ResultArgs(true); }
        public override ResultArgs ChangeWebProviderTypeRequest(int iType) { WebProviderType = iType; return new ResultArgs(true); }
        public override ResultArgs ChangeWebProviderAttendURLRequest(string sURL) { WebProviderAttendURL = sURL; return new ResultArgs(true); }
        public override ResultArgs ChangeWebProviderUserIDRequest(string sID) { WebProviderUserId = sID; return new ResultArgs(true); }
        public override ResultArgs ChangeWebProviderPasswordRequest(string sPassword) { WebProviderPassword = sPassword; return new ResultArgs(true); }
        public override ResultArgs ChangePreventServerEmailNotificationRequest(bool bPrevent) { PreventServerEmailNotification = bPrevent; return new ResultArgs(true); }
        public override ResultArgs SaveChanges() { return new ResultArgs(true); }
        public override ResultArgs DiscardChanges() { return new ResultArgs(true); }

        public override ResultArgs CanStart()
        {
            if (Members.Length < 2)
            {
                return new ResultArgs("A conference needs a member besides you.", "Add a contact or a number.");
            }
            return new ResultArgs(true);
        }

        /// <summary>
        /// Starts the conference on the bridge: members that dial in are awaited, the others
        /// called; no web part is offered.
        /// </summary>
        public override ResultArgs Start(string callOutAddress, bool bWithWebPart)
        {
            if (!Startable)
            {
                return new ResultArgs("The conference is running.", "");
            }
            ResultArgs result = CanStart();
            if (!result.Successful)
            {
                return result;
            }
            StartTime = DateTime.Now;
            Active = true;
            Startable = false;
            Joinable = true;
            State = ConnectionState.Connected;
            ConnectionManager.Add(this);
            foreach (Member member in Members)
            {
                Connect(member);
                if (member != MyOwn)
                {
                    Provider.JournalService.Record(member.Contact, StartTime, "conference");
                }
            }
            ((ServerConferenceService)ConferenceService).OnStarted(this);
            return new ResultArgs(true);
        }

        public override ResultArgs Join()
        {
            if (!Active)
            {
                return new ResultArgs("The conference is not running.", "");
            }
            Connect(MyOwn);
            return new ResultArgs(true);
        }

        public override ResultArgs Join(bool bWithWebPart)
        {
            return Join();
        }

        public override ResultArgs JoinContactMember(ContactMember contactmember)
        {
            Connect(contactmember);
            return new ResultArgs(true);
        }

        public override ResultArgs JoinExternalMember(ExternalMember externalmember)
        {
            Connect(externalmember);
            return new ResultArgs(true);
        }

        public override ResultArgs JoinMember(Contact contact)
        {
            ContactMembersManager.ContactMemberResultArgs result = ContactMembersManager.AddContactMemberRequest(contact);
            return result;
        }

        public override ResultArgs JoinMember(string sNumber)
        {
            return ExternalMembersManager.AddExternalMemberRequest(sNumber, sNumber, "");
        }

        public override ExternalMember NewExternalMember(string sText, string sTel, string sEmail)
        {
            return new ServerExternalMember(this, sText, sTel, sEmail);
        }

        /// <summary>
        /// Ends the conference; it can be started again.
        /// </summary>
        public override ResultArgs Clear2()
        {
            if (!Active)
            {
                return new ResultArgs(true);
            }
            foreach (Member member in Members)
            {
                ((IServerMember)member).SetState(Member.MemberStates.None);
            }
            Active = false;
            Joinable = false;
            Startable = true;
            Clear();
            ((ServerConferenceService)ConferenceService).OnEnded(this);
            return new ResultArgs(true);
        }

        /// <summary>
        /// A member of a running conference is called, or awaited when it dials in.
        /// </summary>
        internal void Connect(Member member)
        {
            if (Active)
            {
                ((IServerMember)member).SetState(member.DialIn && member != MyOwn ? Member.MemberStates.Connecting : Member.MemberStates.Connected);
            }
        }
    }

    internal interface IServerMember
    {
        void SetState(Member.MemberStates eState);
    }

    public class ServerContactMember : ContactMember, IServerMember
    {
        public ServerContactMember(Conference conference, Contact contact)
            : base(conference, contact)
        {
        }

        public override ResultArgs ChangeModeratorRequest(bool bModerator) { Moderator = bModerator; return new ResultArgs(true); }
        public override ResultArgs ChangeDialInRequest(bool bDialIn) { DialIn = bDialIn; return new ResultArgs(true); }

        public void SetState(MemberStates eState)
        {
            MemberState = eState;
        }
    }

    public class ServerExternalMember : ExternalMember, IServerMember
    {
        public ServerExternalMember(Conference conference, string sText, string sTel, string sEmail)
            : base(conference, sText, sTel, sEmail)
        {
        }

        public override ResultArgs ChangeDialInRequest(bool bDialIn) { DialIn = bDialIn; return new ResultArgs(true); }

        public override ResultArgs ChangeToRequest(string sText, string sTel, string sEmail)
        {
            Text = sText;
            Tel = sTel;
            Email = sEmail;
            return new ResultArgs(true);
        }

        public void SetState(MemberStates eState)
        {
            MemberState = eState;
        }
    }

    public class ServerContactMembersManager : ContactMembersManager
    {
        internal void AddOwn(ServerContactMember own)
        {
            AddContactMember(own);
        }

        public override ContactMemberResultArgs AddContactMemberRequest(Contact contact)
        {
            if (Conference.GetMember(contact) != null)
            {
                return new ContactMemberResultArgs("The contact is a member already.", "");
            }
            ServerContactMember member = new ServerContactMember(Conference, contact);
            AddContactMember(member);
            ((ServerConference)Conference).Connect(member);
            return new ContactMemberResultArgs(member);
        }

        public override ResultArgs RemoveContactMemberRequest(ContactMember contactmember)
        {
            if (contactmember == Conference.Creator)
            {
                return new ResultArgs("The creator stays in the conference.", "");
            }
            contactmember.UnregisterEvents();
            RemoveContactMember(contactmember);
            return new ResultArgs(true);
        }
    }

    public class ServerExternalMembersManager : ExternalMembersManager
    {
        /// <summary>
        /// The server keeps numbers in the international form; a number it cannot convert is
        /// refused.
        /// </summary>
        public override ExternalMemberResultArgs AddExternalMemberRequest(string sText, string sTel, string sEmail)
        {
            if (!string.IsNullOrEmpty(sTel))
            {
                UriResultArgs result = ((ServerConferenceService)Conference.ConferenceService).Provider.AddressTranslator.ConvertToInternational(sTel, AddressTranslatorService.InputModes.AllNumbers);
                if (!result.Successful)
                {
                    return new ExternalMemberResultArgs(result.ProblemText, result.SolutionText);
                }
                sTel = result.Uri.Address;
                foreach (ExternalMember other in Items)
                {
                    if (other.Tel == sTel)
                    {
                        return new ExternalMemberResultArgs("The number is a member already.", "");
                    }
                }
            }
            ServerExternalMember member = new ServerExternalMember(Conference, sText, sTel, sEmail);
            AddExternalMember(member);
            ((ServerConference)Conference).Connect(member);
            return new ExternalMemberResultArgs(member);
        }

        public override ResultArgs RemoveExternalMemberRequest(ExternalMember externalmember)
        {
            RemoveExternalMember(externalmember);
            return new ResultArgs(true);
        }
    }

    public class ServerArtefactsManager : ArtefactsManager
    {
        public override ArtefactResultArgs AddArtefactRequest(string sUrl)
        {
            ServerArtefact artefact = new ServerArtefact(Conference, sUrl);
            AddArtefact(artefact);
            return new ArtefactResultArgs(artefact);
        }

        public override ResultArgs RemoveArtefactRequest(Artefact artefact)
        {
            RemoveArtefact(artefact);
            return new ResultArgs(true);
        }
    }

    public class ServerArtefact : Artefact
    {
        public ServerArtefact(Conference conference, string sUrl)
            : base(conference, sUrl)
        {
        }

        public override bool ChangeToRequest(string sUrl)
        {
            Url = sUrl;
            return true;
        }
    }

    /// <summary>
    /// The server's numbering plan: numbers become international with the dialing rules of the
    /// store.
    /// </summary>
    public class ServerAddressTranslator : AddressTranslatorService
    {
        private Siemens.OptiClient.PhoneProviderUtils.AddressTranslatorService m_translator;

        public ServerAddressTranslator(ServerProvider provider)
            : base(provider)
        {
        }

        internal void Load(ServerStore store)
        {
            m_translator = new Siemens.OptiClient.PhoneProviderUtils.AddressTranslatorService(Plugin, store.Dialup);
        }

        public override UriResultArgs ConvertToInternational(string sId, InputModes eInputMode)
        {
            UriResultArgs result = m_translator == null ? null : m_translator.ConvertToInternational(sId, Siemens.OptiClient.PhoneProviderUtils.AddressTranslatorService.InputModes.Manual);
            if (result == null || result.Uri == null || !result.Uri.Address.StartsWith("+"))
            {
                return new UriResultArgs("The number cannot be converted to the international form.", "Enter it with + and the country code.");
            }
            return result;
        }
    }
}
