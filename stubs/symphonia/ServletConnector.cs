// Stand-in for the UC server's conference servlet connector (net.openscape.clientapi), which
// cannot be had: the data it exchanges, with the fields the conference processors copy. The
// server's side is the call control service of the collaboration stand-in (stubs/collaboration).
using System.Collections.Generic;

namespace net.openscape.clientapi.ServletConnector.proto
{
    /// <summary>
    /// A conference as the conference servlet describes it.
    /// </summary>
    public class ConferenceData
    {
        public string additionalInfo;
        public BridgeNumbers bridgeNumbers;
        public string conferenceId;
        public UserInfo creator;
        public long duration;
        public string fastviewerParticipantLink;
        public string fastviewerSessionId;
        public string fastviewerWebLink;
        public bool isDeletable;
        public bool isModerated;
        public string moderatorPin;
        public bool nameRecordingRequested;
        public int? participantCount;
        public Participant[] participants;
        public string pin;
        public bool readOnly;
        public long realStartTime;
        public ConferenceRecurrenceInformation recurrenceInformation;
        public string sourceId;
        public long startTime;
        public ConferenceState? state;
        public string title;
        public bool? videoEnabled;
        public string webConferenceId;
        public string webConferenceLink;
        public string webConferencePassword;
        public ConferenceState? webConferenceState;
        public string webConferenceUrl;
        public WebConferenceState? webState;
    }

    public class BridgeNumbers
    {
        public string other;
        public string toll;
        public string tollfree;
    }

    public class UserInfo
    {
        public string contactId;
        public string display;
        public bool domainUser;
        public string firstName;
        public string lastName;
        public string userId;
    }

    public class Participant
    {
        public UserInfo user;
        public string address;
        public bool dialIn;
        public string displayNumber;
        public string email;
        public string id;
        public string intAddress;
        public bool isDeviceA;
        public bool isModerator;
        public PermittedService[] servicePermitted;
        public int state;
        public string webUserLink;
        public string webUserWebLink;
    }

    public class ConferenceRecurrenceInformation
    {
        public byte[] calendarData;
        public int[] changeMask;
        public long duration;
        public List<ConferenceRecurrenceException> exceptions;
        public bool isSeries;
        public long scheduleTime;
    }

    public class ConferenceRecurrenceException
    {
        public long duration;
        public string recurrenceId;
        public long scheduleTime;
        public int type;
    }

    /// <summary>
    /// The invitation mail of a conference.
    /// </summary>
    public class MailContent
    {
        public string body;
        public string subject;
    }

    public enum ConferenceState
    {
        Unknown,
        Scheduled,
        Active,
        Ended
    }

    public enum WebConferenceState
    {
        Unknown,
        Scheduled,
        Active,
        Ended
    }

    public enum PermittedService
    {
        Audio,
        Video,
        Web
    }
}

namespace Siemens.Symphonia.Services.CallControl
{
    using net.openscape.clientapi.ServletConnector.proto;

    /// <summary>
    /// The conference operations of the UC server's call control; a service of the client that
    /// talks to the server implements it.
    /// </summary>
    public interface ICallControl
    {
        ConferenceData CreateConference(ConferenceData conferenceData, bool preventEMailNotification);
        ConferenceData UpdateConference(ConferenceData conferenceData, bool preventEMailNotification);
        List<ConferenceData> GetAllConferences();
        ConferenceData GetConferenceById(string conferenceId, bool withParticipants);
        ConferenceData SnapshotConference(string conferenceId, bool withParticipants);
        bool DeleteConference(string conferenceId);
        bool DeleteConferenceOccurance(string conferenceId, string recurrenceId);
        bool JoinConference(string conferenceId);
        bool AddWebConference(string conferenceId);
        string GetFastviewerExecutableLink(string conferenceId);
        int GetEntranceGracePeriod();
        MailContent GetMailContent(string conferenceId, string locales);
        bool GetModeratedConferenceRequiresDialoutModerator();
    }
}
