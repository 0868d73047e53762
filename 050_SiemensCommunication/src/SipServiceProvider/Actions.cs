using Siemens.Runtime;

namespace Siemens.Communication.SipServiceProvider
{
    /// <summary>
    /// A feature the provider carries out by dialling: an access code of the switch or a server.
    /// </summary>
    internal interface IDialAction
    {
        string Destination { get; }
    }

    /// <summary>
    /// Picks up a call of the pickup group by dialling the pickup code.
    /// </summary>
    public class GroupPickup : ActionGroupPickup, IDialAction
    {
        private string _pickupId;

        public GroupPickup(string pickupId)
        {
            _pickupId = pickupId;
            Text = Lng.GetString("SipServiceProvider", "GroupPickup", "Group pickup");
        }

        public string Destination
        {
            get { return _pickupId; }
        }

        internal void CallAccepted(Call call)
        {
            OnCallAccepted(call);
        }
    }

    /// <summary>
    /// Books a callback (on busy or no answer) or clears the callbacks by dialling the code.
    /// </summary>
    public class ActionCallBack : Siemens.Communication.ActionCallBack, IDialAction
    {
        private string _accessCode;

        public ActionCallBack(CallBackType type, string accessCode)
            : base(type)
        {
            _accessCode = accessCode;
            Text = Lng.GetString("SipServiceProvider", "CallBack." + type, type.ToString());
        }

        public string Destination
        {
            get { return _accessCode; }
        }
    }

    /// <summary>
    /// Starts a large conference by calling the conference server.
    /// </summary>
    public class ActionLargeConference : DeviceAction, IDialAction
    {
        private string _server;

        public ActionLargeConference(string server)
            : base("LargeConference")
        {
            _server = server;
            Text = Lng.GetString("SipServiceProvider", "LargeConference", "Large conference");
        }

        public string Destination
        {
            get { return _server; }
        }
    }

    /// <summary>
    /// Shows whether voice mails wait for the user; checked while the mailbox has new messages.
    /// </summary>
    public class MessageWaiting : DeviceIndication
    {
        private string _userId;

        public MessageWaiting(string userId)
            : base("MessageWaiting")
        {
            _userId = userId;
            Text = Lng.GetString("SipServiceProvider", "MessageWaiting", "Message waiting");
        }

        /// <summary>
        /// The mailbox user the indication is subscribed for.
        /// </summary>
        public string UserId
        {
            get { return _userId; }
        }
    }
}
