// Stand-in for the collaboration server (see ServerProvider.cs): workgroups, the journal and the
// voicemail count. Workgroups live in 034's WorkgroupManager; their conferences are ad hoc
// conferences of the conference service. The journal records the members of each conference
// started.
using System;
using System.Collections.Generic;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.JournalService;
using Siemens.OptiClient.MailboxService;
using Siemens.OptiClient.WorkgroupService;
using Siemens.Runtime;

namespace CollaborationServer
{
    public class ServerWorkgroupService : Siemens.OptiClient.WorkgroupService.WorkgroupService
    {
        private readonly ServerProvider m_provider;
        /// <summary>
        /// The running conference of each workgroup, by external id.
        /// </summary>
        private readonly Dictionary<string, Conference> m_dictionaryConferences = new Dictionary<string, Conference>();

        public ServerWorkgroupService(ServerProvider provider)
            : base(provider, "WorkgroupService", "Workgroups")
        {
            m_provider = provider;
        }

        internal void Stop()
        {
            Stopp();
        }

        public override void CreateWorkGroup(Workgroup workGrp)
        {
            workGrp.SetConferenceParameter(string.IsNullOrEmpty(workGrp.ExternalID) ? Guid.NewGuid().ToString() : workGrp.ExternalID, workGrp.BridgeNumber, workGrp.PIN);
            WorkgroupManager.AddWorkgroup(this, workGrp);
        }

        public override void UpdateWorkgroup(Workgroup workgroup, WorkgroupProperties updatedWorkgroupProps)
        {
            workgroup.Update(this, updatedWorkgroupProps);
        }

        /// <summary>
        /// Replaces the participant with the same member id.
        /// </summary>
        public override bool UpdateWorkgroupMember(Workgroup workgroup, WorkgroupParticipant participant)
        {
            WorkgroupParticipant[] participants = workgroup.Participants;
            int iIndex = Array.FindIndex(participants, delegate(WorkgroupParticipant p) { return p.MemberID == participant.MemberID; });
            if (iIndex < 0)
            {
                return false;
            }
            WorkgroupProperties properties = new WorkgroupProperties();
            if (participants[iIndex] == workgroup.Owner)
            {
                properties.Owner = participant;
            }
            participants[iIndex] = participant;
            properties.Participants = participants;
            workgroup.Update(this, properties);
            return true;
        }

        public override void DeleteWorkGroup(string externalId)
        {
            WorkgroupManager.RemoveWorkgroupByExternalID(this, externalId);
        }

        /// <summary>
        /// The server has no free numbers of its own to hand out.
        /// </summary>
        public override string[] GetFreeONSNumbers()
        {
            return new string[0];
        }

        public override void StartConference(string workGroupId, int mediaMode, string starterMemberId)
        {
            Workgroup workgroup = GetByWorkGroupID(workGroupId);
            if (workgroup == null)
            {
                return;
            }
            WorkgroupParticipant[] participants = workgroup.InitialConferenceParticipants.Length > 0 ? workgroup.InitialConferenceParticipants : workgroup.Participants;
            List<CollabMemberInfo> members = new List<CollabMemberInfo>();
            foreach (WorkgroupParticipant participant in participants)
            {
                if (participant.MemberID != starterMemberId)
                {
                    members.Add(new CollabMemberInfo { MemberID = participant.MemberID, Name = participant.Name, Phone = participant.Phone, Email = participant.Email });
                }
            }
            m_dictionaryConferences[workGroupId] = Start(workgroup.Name, members.ToArray());
        }

        public override void StartConferenceFromCollab(int collabId)
        {
            Workgroup workgroup = GetByID(collabId);
            if (workgroup != null)
            {
                StartConference(workgroup.ExternalID, 0, m_provider.UserId);
            }
        }

        public override void StartVoiceConference(CollabMemberInfo[] collabMembInfo)
        {
            Start("", collabMembInfo);
        }

        /// <summary>
        /// The external ids of the contacts, separated by ';'.
        /// </summary>
        public override void StartVoiceConference(string ContactExternalIdList)
        {
            List<CollabMemberInfo> members = new List<CollabMemberInfo>();
            foreach (string sExternalId in ContactExternalIdList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                members.Add(new CollabMemberInfo { MemberID = sExternalId.Trim() });
            }
            Start("", members.ToArray());
        }

        public override void JoinWorkgroupConference(string workGroupId, string joinMemberId)
        {
            Conference conference;
            if (m_dictionaryConferences.TryGetValue(workGroupId, out conference) && conference.Active)
            {
                conference.Join();
            }
        }

        /// <summary>
        /// Web conferences need the web conference licence, which the server does not grant.
        /// </summary>
        public override void StartWebConferenceFromCollab(int collabID, bool haveReceivedTheVoiceConf)
        {
        }

        /// <summary>
        /// An ad hoc conference with the members: contacts of the contact list by external id, the
        /// others by number.
        /// </summary>
        private Conference Start(string sTitle, CollabMemberInfo[] members)
        {
            Conference conference = m_provider.ConferenceService.NewTemplate();
            conference.ChangeTitleRequest(sTitle);
            foreach (CollabMemberInfo member in members)
            {
                Contact contact = ContactManager.Contacts.GetItemByExternalId(member.MemberID);
                if (contact != null)
                {
                    conference.ContactMembersManager.AddContactMemberRequest(contact);
                }
                else if (!string.IsNullOrEmpty(member.Phone))
                {
                    conference.ExternalMembersManager.AddExternalMemberRequest(member.Name, member.Phone, member.Email);
                }
            }
            conference.Start();
            return conference;
        }
    }

    public class ServerJournalService : Siemens.OptiClient.JournalService.JournalService
    {
        private int m_iMaxRecords = 100;

        public ServerJournalService(ServerProvider provider)
            : base(provider, new JournalManager())
        {
        }

        public override int MaxRecords
        {
            get { return m_iMaxRecords; }
            set { m_iMaxRecords = value; }
        }

        /// <summary>
        /// Adds an entry; the oldest ones go beyond MaxRecords.
        /// </summary>
        internal void Record(Contact contact, DateTime dateTime, string sMediaType)
        {
            JournalItem item = new JournalItem(Guid.NewGuid().ToString(), contact, dateTime);
            JournalManager.Add(item);
            JournalItem[] items = JournalManager.Items;
            for (int i = 0; i < items.Length - m_iMaxRecords; i++)
            {
                JournalManager.Remove(items[i]);
            }
            JournalReceivedEventArgs e = new JournalReceivedEventArgs(contact, dateTime, sMediaType, item.RecordId);
            OnJournalReceived(e);
            OnJournalReceivedWithArgs(e);
        }

        public override ResultArgs JournalItemsDeleteRequest(JournalItem[] ajournalitemsDelete)
        {
            foreach (JournalItem item in ajournalitemsDelete)
            {
                JournalManager.Remove(item);
            }
            return new ResultArgs(true);
        }

        public override ResultArgs JournalItemsDeleteRequest(DateTime datetimeTo)
        {
            foreach (JournalItem item in JournalManager.Items)
            {
                if (item.DateTime <= datetimeTo)
                {
                    JournalManager.Remove(item);
                }
            }
            return new ResultArgs(true);
        }
    }

    public class ServerVoicemailService : VoicemailService
    {
        public ServerVoicemailService(ServerProvider provider)
            : base(provider, "VoicemailService")
        {
        }

        internal void SetCount(int iCount)
        {
            VoiceMailCount = iCount;
        }
    }
}
