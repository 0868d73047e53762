// Stand-in for the collaboration server (see ServerProvider.cs): its conference servlet, the call
// control that the remote-control adapter reaches conferences through (ICallControl of the UC
// server's proxies, stubs/symphonia). It works on the conferences of the stand-in's conference
// service: a conference created here is a template until it starts, like one made in the
// conference dialog. The stand-in keeps no series and grants no web conference licence.
using System;
using System.Collections.Generic;
using net.openscape.clientapi.ServletConnector.proto;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Symphonia.Services.CallControl;
using Conference = Siemens.OptiClient.ConferenceService.Conference;
using ConferenceState = net.openscape.clientapi.ServletConnector.proto.ConferenceState;
using ResultArgs = Siemens.Runtime.ResultArgs;

namespace CollaborationServer
{
    public class ServerCallControl : Service, ICallControl
    {
        private static readonly DateTime s_dateEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly ServerProvider m_provider;

        public ServerCallControl(ServerProvider provider)
            : base(provider, "CallControl", "Conference servlet", false)
        {
            m_provider = provider;
        }

        internal void Start()
        {
            IsConnected = true;
        }

        private ConferenceService Conferences
        {
            get { return m_provider.ConferenceService; }
        }

        public ConferenceData CreateConference(ConferenceData conferenceData, bool preventEMailNotification)
        {
            Conference conference = Conferences.NewTemplate();
            Apply(conference, conferenceData, preventEMailNotification);
            return ToData(conference);
        }

        /// <summary>
        /// Null for an unknown conference.
        /// </summary>
        public ConferenceData UpdateConference(ConferenceData conferenceData, bool preventEMailNotification)
        {
            Conference conference = conferenceData == null ? null : Find(conferenceData.conferenceId);
            if (conference == null)
            {
                return null;
            }
            Apply(conference, conferenceData, preventEMailNotification);
            return ToData(conference);
        }

        /// <summary>
        /// The templates, then the running conferences.
        /// </summary>
        public List<ConferenceData> GetAllConferences()
        {
            List<ConferenceData> list = new List<ConferenceData>();
            foreach (Conference conference in All())
            {
                list.Add(ToData(conference));
            }
            return list;
        }

        public ConferenceData GetConferenceById(string conferenceId, bool withParticipants)
        {
            Conference conference = Find(conferenceId);
            return conference == null ? null : ToData(conference);
        }

        public ConferenceData SnapshotConference(string conferenceId, bool withParticipants)
        {
            return GetConferenceById(conferenceId, withParticipants);
        }

        public bool DeleteConference(string conferenceId)
        {
            Conference conference = Find(conferenceId);
            return conference != null && Conferences.DeleteConferenceRequest(conference).Successful;
        }

        /// <summary>
        /// The server keeps no series, so there is no occurrence to delete.
        /// </summary>
        public bool DeleteConferenceOccurance(string conferenceId, string recurrenceId)
        {
            return false;
        }

        public bool JoinConference(string conferenceId)
        {
            Conference conference = Find(conferenceId);
            return conference != null && conference.Join().Successful;
        }

        /// <summary>
        /// A web part needs the web conference licence.
        /// </summary>
        public bool AddWebConference(string conferenceId)
        {
            return Find(conferenceId) != null && Conferences.LicenseWebConference;
        }

        /// <summary>
        /// Without a web part there is no viewer to download.
        /// </summary>
        public string GetFastviewerExecutableLink(string conferenceId)
        {
            return null;
        }

        /// <summary>
        /// Ad hoc conferences are entered when they start, without an early entrance.
        /// </summary>
        public int GetEntranceGracePeriod()
        {
            return 0;
        }

        /// <summary>
        /// The invitation: the title as subject; description, dial-in number, PIN and members as
        /// the body. Null for an unknown conference.
        /// </summary>
        public MailContent GetMailContent(string conferenceId, string locales)
        {
            Conference conference = Find(conferenceId);
            if (conference == null)
            {
                return null;
            }
            MailContent content = new MailContent();
            content.subject = conference.Title;
            System.Text.StringBuilder body = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(conference.Description))
            {
                body.AppendLine(conference.Description);
            }
            if (!string.IsNullOrEmpty(conference.BridgeNumber))
            {
                body.AppendLine("Dial-in: " + conference.BridgeNumber);
            }
            if (!string.IsNullOrEmpty(conference.Pin))
            {
                body.AppendLine("PIN: " + conference.Pin);
            }
            foreach (Member member in conference.Members)
            {
                body.AppendLine("- " + member.Text);
            }
            content.body = body.ToString();
            return content;
        }

        /// <summary>
        /// Unless members of moderated conferences dial in, the bridge calls the moderator.
        /// </summary>
        public bool GetModeratedConferenceRequiresDialoutModerator()
        {
            return !Conferences.DialInDefaultModeratedConference;
        }

        private IEnumerable<Conference> All()
        {
            List<Conference> list = new List<Conference>(Conferences.TemplatesManager.Items);
            foreach (Conference conference in Conferences.ConferencesManager.Items)
            {
                if (!list.Contains(conference))
                {
                    list.Add(conference);
                }
            }
            return list;
        }

        private Conference Find(string conferenceId)
        {
            foreach (Conference conference in All())
            {
                if (conference.Guid.ToString() == conferenceId)
                {
                    return conference;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes over the settings and the participants: a participant with the id or mail address
        /// of a contact joins as that contact, any other by its number; members no longer listed
        /// leave.
        /// </summary>
        private void Apply(Conference conference, ConferenceData data, bool preventEMailNotification)
        {
            if (data.title != null)
            {
                conference.ChangeTitleRequest(data.title);
            }
            if (data.additionalInfo != null)
            {
                conference.ChangeDescriptionRequest(data.additionalInfo);
            }
            if (data.pin != null)
            {
                conference.ChangePinRequest(data.pin);
            }
            conference.ChangeModeratedRequest(data.isModerated);
            conference.ChangeRecordNameRequest(data.nameRecordingRequested);
            conference.ChangePreventServerEmailNotificationRequest(preventEMailNotification);

            List<Member> listKept = new List<Member>();
            listKept.Add(conference.Creator);
            foreach (Participant participant in data.participants ?? new Participant[0])
            {
                Contact contact = FindContact(participant);
                Member member = contact != null ? conference.GetMember(contact) : FindExternal(conference, participant.address);
                if (member == null)
                {
                    ResultArgs result = contact != null
                        ? (ResultArgs)conference.ContactMembersManager.AddContactMemberRequest(contact)
                        : conference.ExternalMembersManager.AddExternalMemberRequest(participant.user == null ? participant.address : participant.user.display, participant.address, participant.email);
                    member = contact != null ? conference.GetMember(contact) : FindExternal(conference, participant.address);
                    if (!result.Successful || member == null)
                    {
                        continue;
                    }
                }
                if (member.DialIn != participant.dialIn)
                {
                    member.ChangeDialInRequest(participant.dialIn);
                }
                listKept.Add(member);
            }
            foreach (Member member in conference.Members)
            {
                if (listKept.Contains(member))
                {
                    continue;
                }
                if (member is ContactMember)
                {
                    conference.ContactMembersManager.RemoveContactMemberRequest((ContactMember)member);
                }
                else
                {
                    conference.ExternalMembersManager.RemoveExternalMemberRequest((ExternalMember)member);
                }
            }
        }

        private static Contact FindContact(Participant participant)
        {
            string sUserId = participant.user == null ? null : participant.user.userId;
            foreach (Contact contact in ContactManager.Contacts.Items)
            {
                if (!string.IsNullOrEmpty(contact.ExternalId)
                    && (string.Equals(contact.ExternalId, sUserId, StringComparison.OrdinalIgnoreCase) || string.Equals(contact.ExternalId, participant.email, StringComparison.OrdinalIgnoreCase)))
                {
                    return contact;
                }
            }
            return null;
        }

        /// <summary>
        /// The external member with the number; the server keeps numbers international, so the
        /// number is compared in that form.
        /// </summary>
        private Member FindExternal(Conference conference, string sAddress)
        {
            if (string.IsNullOrEmpty(sAddress))
            {
                return null;
            }
            Siemens.Runtime.UriResultArgs result = m_provider.AddressTranslator.ConvertToInternational(sAddress, AddressTranslatorService.InputModes.AllNumbers);
            string sTel = result.Successful ? result.Uri.Address : sAddress;
            foreach (ExternalMember member in conference.ExternalMembersManager.Items)
            {
                if (member.Tel == sTel)
                {
                    return member;
                }
            }
            return null;
        }

        private static ConferenceData ToData(Conference conference)
        {
            ConferenceData data = new ConferenceData();
            data.conferenceId = conference.Guid.ToString();
            data.title = conference.Title;
            data.additionalInfo = conference.Description;
            data.pin = conference.Pin;
            data.isModerated = conference.Moderated;
            data.nameRecordingRequested = conference.RecordName;
            data.isDeletable = conference.Deletable;
            data.readOnly = !conference.Changable;
            data.state = conference.Active ? ConferenceState.Active : ConferenceState.Scheduled;
            if (conference.Active)
            {
                data.startTime = data.realStartTime = (long)(conference.StartTime.ToUniversalTime() - s_dateEpoch).TotalMilliseconds;
                data.duration = (long)conference.Duration.TotalMilliseconds;
            }
            data.bridgeNumbers = new BridgeNumbers();
            data.bridgeNumbers.toll = conference.BridgeNumber;
            data.creator = conference.Creator == null ? null : ToUser(conference.Creator);
            List<Participant> listParticipants = new List<Participant>();
            foreach (Member member in conference.Members)
            {
                Participant participant = new Participant();
                participant.id = member.Id;
                participant.user = ToUser(member);
                participant.dialIn = member.DialIn;
                participant.state = (int)member.MemberState;
                participant.isModerator = member is ContactMember && ((ContactMember)member).Moderator;
                participant.isDeviceA = member == conference.MyOwn;
                ExternalMember external = member as ExternalMember;
                participant.address = external != null ? external.Tel : PhoneOf(member.Contact);
                participant.email = external != null ? external.Email : member.Contact.ExternalId;
                listParticipants.Add(participant);
            }
            data.participants = listParticipants.ToArray();
            data.participantCount = data.participants.Length;
            return data;
        }

        private static UserInfo ToUser(Member member)
        {
            UserInfo user = new UserInfo();
            user.display = member.Text;
            if (member is ContactMember)
            {
                user.userId = user.contactId = member.Contact.ExternalId;
                user.firstName = member.Contact.FirstName;
                user.lastName = member.Contact.Name;
                user.domainUser = true;
            }
            return user;
        }

        private static string PhoneOf(Contact contact)
        {
            if (contact != null)
            {
                foreach (Siemens.OptiClient.Base.CommAddr commAddr in contact.CommAddrs)
                {
                    if (commAddr.IsPhoneAddress())
                    {
                        return commAddr.InternationalValue;
                    }
                }
            }
            return null;
        }
    }
}
