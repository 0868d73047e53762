using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Xml.Serialization;
using contactcard.remote;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Adapters;
using Parameter = Siemens.OptiClient.Serialization.Parameter;
using ParameterAttribute = Siemens.OptiClient.Serialization.ParameterAttribute;
using Application = Siemens.OptiClient.Runtime.Application;

namespace occaInterface
{
    /// <summary>
    /// The client's side of the Office contact card, an adapter of the client. It finds the
    /// client's contacts and their presence and starts conversations through the client's
    /// connection services. A contact card provider in the client's process reaches it through
    /// getInstance; one in Office is reached through the provider's remoting endpoint
    /// (contactcard.remote): the connector subscribes there, starts the conversations published
    /// there and publishes the presence of the client's contacts.
    /// </summary>
    [PluginDescription("Office contact card", "Shows the client's presence on Office contact cards and starts their conversations")]
    [Parameter(typeof(Parameter))]
    public class Connector : Adapter
    {
        public delegate void PresenceHandler(object sender, PresenceData evt);
        public delegate void PresenceServiceHandler(object sender, int state);

        /// <summary>
        /// A subscribed user's presence changed.
        /// </summary>
        public event PresenceHandler PresenceHasChanged;

        /// <summary>
        /// The client's presence service is connecting (-1), disconnected (0) or connected (1).
        /// </summary>
        public event PresenceServiceHandler PresenceServiceStateHasChanged;

        private const string Category = "OCCA";
        private const string PresenceFormat = "presence";
        private const string SERVER_URI = "contactcard.server.remote";
        private const int RETRY_INTERVAL = 5000;

        private static Connector _instance = null;
        private static TcpChannel _channel = null;

        private List<string> _subscribedIds = new List<string>();
        private IServerObject _server = null;
        private string _serverRun = null;
        private RemotableContactCardObjectProxy _proxy = null;
        private Timer _linkTimer = null;

        public Connector(Parameter param)
            : base(param)
        {
        }

        /// <summary>
        /// The connector of the client running in this process; null in any other application.
        /// </summary>
        public static Connector getInstance()
        {
            return _instance;
        }

        public override void Start()
        {
            _instance = this;
            ContactManager.CommAddrs.Added += new CommAddrEventHandler(CommAddrs_Added);
            foreach (CommAddr commAddr in ContactManager.CommAddrs.Items)
            {
                CommAddrs_Added(this, new CommAddrEventArgs(commAddr));
            }
            foreach (ConnectionService service in PluginManager.GetServices<ConnectionService>())
            {
                if ((service.MediaTypes & MediaTypes.Presence) != MediaTypes.None)
                    service.StateChanged += new EventHandler(PresenceService_StateChanged);
            }
            _linkTimer = new Timer(new TimerCallback(Link), null, 0, RETRY_INTERVAL);
            IsConnected = true;
            base.Start();
        }

        public override void Stopp()
        {
            _instance = null;
            ContactManager.CommAddrs.Added -= new CommAddrEventHandler(CommAddrs_Added);
            _linkTimer.Dispose();
            Unlink();
            IsConnected = false;
            base.Stopp();
        }

        /// <summary>
        /// The name of the application that hosts the connector.
        /// </summary>
        public string GetHostApplicationName()
        {
            System.Reflection.Assembly entry = System.Reflection.Assembly.GetEntryAssembly();
            return entry == null ? "Unknown" : entry.GetName().Name;
        }

        /// <summary>
        /// The first of the client's contacts with the mail address, the phone number or a name
        /// containing the search text.
        /// </summary>
        public bool FindContact(searchType mode, string searchParameter, ref ContactObject contactRef)
        {
            foreach (Contact contact in ContactManager.Contacts.Items)
            {
                if (Matches(contact, mode, searchParameter))
                {
                    contactRef = ToContactObject(contact);
                    return true;
                }
            }
            Trace.WriteLine("Contact not found: " + mode + " " + searchParameter, Category);
            return false;
        }

        /// <summary>
        /// Adds every contact of the client that matches, all of them for an empty name.
        /// </summary>
        public bool FindAllPersonalContacts(searchType mode, string address, ref List<ContactObject> _contactsCollection)
        {
            bool found = false;
            foreach (Contact contact in ContactManager.Contacts.Items)
            {
                if (Matches(contact, mode, address))
                {
                    _contactsCollection.Add(ToContactObject(contact));
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Starts an "audio", "video" or "chat" conversation with the contact on the client's
        /// connection service for it; an audio or video call that no service takes for a
        /// contact's IM address goes to the contact's phone number.
        /// </summary>
        public void StartConversation(string _contact, string _mode)
        {
            MediaTypes media = _mode == "chat" ? MediaTypes.Chat : _mode == "video" ? MediaTypes.Video : MediaTypes.Audio;
            Application.SyncContext.Post(delegate
            {
                bool started = ConnectionServiceManager.InitConnection(media, _contact);
                string number = started || media == MediaTypes.Chat ? null : GetPhoneNumber(_contact);
                if (number != null)
                    started = ConnectionServiceManager.InitConnection(media, number);
                Trace.WriteLine("Start conversation (" + _mode + ") with " + _contact + (started ? "" : ": no connection service takes it"), Category);
            }, null);
        }

        /// <summary>
        /// The users' presence is reported now and on every change.
        /// </summary>
        public void SubscribePresenceForAll(string[] _userIDs)
        {
            foreach (string id in _userIDs)
            {
                lock (_subscribedIds)
                {
                    if (!_subscribedIds.Contains(id.ToLowerInvariant()))
                        _subscribedIds.Add(id.ToLowerInvariant());
                }
                foreach (CommAddr commAddr in ContactManager.CommAddrs.GetItemsByInternationalId(id, PresenceFormat))
                {
                    OnPresenceChanged(commAddr);
                }
            }
        }

        private static bool Matches(Contact contact, searchType mode, string text)
        {
            if (mode == searchType.ContactName)
                return contact.FullName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            string format = mode == searchType.eMail ? CommAddr.PredefinedFormats.Mail : mode == searchType.phoneNumber ? CommAddr.PredefinedFormats.PhoneNumber : null;
            foreach (CommAddr commAddr in contact.CommAddrs)
            {
                if (string.Compare(commAddr.Format, format, true) == 0
                    && (string.Compare(commAddr.InternationalValue, text, true) == 0 || string.Compare(commAddr.UserValue, text, true) == 0))
                    return true;
            }
            return false;
        }

        private static ContactObject ToContactObject(Contact contact)
        {
            ContactObject contactObject = new ContactObject();
            contactObject.Name = contact.FullName;
            contactObject.Id = contact.ExternalId;
            contactObject.NumberList = GetAddresses(contact, CommAddr.PredefinedFormats.PhoneNumber);
            contactObject.EmailList = GetAddresses(contact, CommAddr.PredefinedFormats.Mail);
            contactObject.IMList = GetAddresses(contact, PresenceFormat);
            if (contactObject.NumberList.Length > 0)
                contactObject.PrimaryNumber = contactObject.NumberList[0];
            if (contactObject.EmailList.Length > 0)
                contactObject.PrimaryEmail = contactObject.EmailList[0];
            if (contactObject.IMList.Length > 0)
            {
                contactObject.PrimaryIMaddress = contactObject.IMList[0];
                contactObject.Id = contactObject.IMList[0];
                foreach (CommAddr commAddr in ContactManager.CommAddrs.GetItemsByFormat(contact.Cnt, PresenceFormat))
                    contactObject.PresenceStatus = GetState(commAddr);
            }
            return contactObject;
        }

        /// <summary>
        /// The first phone number of the contact with the IM address; null when there is none.
        /// </summary>
        private static string GetPhoneNumber(string imAddress)
        {
            foreach (CommAddr commAddr in ContactManager.CommAddrs.GetItemsByInternationalId(imAddress, PresenceFormat))
            {
                if (commAddr.Contact == null)
                    continue;
                foreach (CommAddr phone in ContactManager.CommAddrs.GetItemsByFormat(commAddr.Contact.Cnt, CommAddr.PredefinedFormats.PhoneNumber))
                    return phone.InternationalValue;
            }
            return null;
        }

        private static string[] GetAddresses(Contact contact, string format)
        {
            List<string> addresses = new List<string>();
            foreach (CommAddr commAddr in contact.CommAddrs)
            {
                if (string.Compare(commAddr.Format, format, true) == 0)
                    addresses.Add(commAddr.InternationalValue);
            }
            return addresses.ToArray();
        }

        /// <summary>
        /// A numeric user state of the server gets its API name, the status catalogue's "dnd"
        /// the API's DoNotDisturb; any other status id is passed on as it is.
        /// </summary>
        private static string GetState(CommAddr commAddr)
        {
            int code;
            string id = commAddr.Status.Id;
            if (int.TryParse(id, out code))
                return DataMapperEx.mapToAPIState(code);
            return string.Compare(id, "dnd", true) == 0 ? "DoNotDisturb" : id;
        }

        private void CommAddrs_Added(object sender, CommAddrEventArgs e)
        {
            if (string.Compare(e.CommAddr.Format, PresenceFormat, true) == 0)
                e.CommAddr.StatusChanged += new CommAddrEventHandler(CommAddr_StatusChanged);
        }

        private void CommAddr_StatusChanged(object sender, CommAddrEventArgs e)
        {
            bool subscribed;
            lock (_subscribedIds)
            {
                subscribed = _subscribedIds.Contains(e.CommAddr.InternationalValue.ToLowerInvariant());
            }
            if (subscribed)
                OnPresenceChanged(e.CommAddr);
            Publish(e.CommAddr);
        }

        private void OnPresenceChanged(CommAddr commAddr)
        {
            PresenceData presence = new PresenceData();
            presence.UserId = commAddr.InternationalValue;
            presence.PresenceStatus = GetState(commAddr);
            if (PresenceHasChanged != null)
                PresenceHasChanged(this, presence);
        }

        private void PresenceService_StateChanged(object sender, EventArgs e)
        {
            if (PresenceServiceStateHasChanged != null)
                PresenceServiceStateHasChanged(this, (int)((Siemens.OptiClient.Plugins.Services.Service)sender).State);
        }

        #region remoting endpoint of the provider
        /// <summary>
        /// Subscribes at the provider's endpoint of remoteconfiguration.xml (localhost:8383 when
        /// there is none) and publishes the presence of every contact; retried while the provider
        /// is not there, and done again when a new run of the provider is there.
        /// </summary>
        private void Link(object state)
        {
            lock (this)
            {
                if (_server != null)
                {
                    if (GetServerRun(_server) == _serverRun)
                        return;
                    Trace.WriteLine("The contact card provider is new or gone", Category);
                    Unlink();
                }
                settings remote = ReadRemoteSettings();
                try
                {
                    if (_channel == null)
                    {
                        Hashtable properties = new Hashtable();
                        properties["port"] = 0;
                        properties["name"] = "contactcard.client.remote";
                        // The provider calls back on this machine; no other may connect.
                        properties["rejectRemoteRequests"] = true;
                        BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
                        provider.TypeFilterLevel = TypeFilterLevel.Full;
                        _channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), provider);
                        ChannelServices.RegisterChannel(_channel, false);
                    }
                    IServerObject server = (IServerObject)Activator.GetObject(typeof(IServerObject), "tcp://" + remote.server + ":" + remote.port + "/" + SERVER_URI);
                    _proxy = new RemotableContactCardObjectProxy();
                    _proxy.MessageArrived += new MessageArrivedEvent(Proxy_MessageArrived);
                    server.MessageArrived += new MessageArrivedEvent(_proxy.LocallyHandleMessageArrived);
                    _serverRun = GetServerRun(server);
                    _server = server;
                    Trace.WriteLine("Linked to the contact card provider at " + remote.server + ":" + remote.port, Category);
                }
                catch (Exception)
                {
                    return;
                }
            }
            foreach (CommAddr commAddr in ContactManager.CommAddrs.Items)
            {
                if (string.Compare(commAddr.Format, PresenceFormat, true) == 0)
                    Publish(commAddr);
            }
        }

        private void Unlink()
        {
            lock (this)
            {
                if (_server == null)
                    return;
                try
                {
                    _server.MessageArrived -= new MessageArrivedEvent(_proxy.LocallyHandleMessageArrived);
                }
                catch (Exception)
                {
                }
                _server = null;
            }
        }

        /// <summary>
        /// Tells one run of the provider from the next at the same endpoint: the lease of its
        /// object is made anew in each run, and so is the lease's address; null when the
        /// provider is not there.
        /// </summary>
        private static string GetServerRun(IServerObject server)
        {
            try
            {
                object lease = ((MarshalByRefObject)server).GetLifetimeService();
                return lease == null ? "" : RemotingServices.GetObjectUri((MarshalByRefObject)lease);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void Publish(CommAddr commAddr)
        {
            IServerObject server = _server;
            if (server == null)
                return;
            string id = commAddr.InternationalValue;
            string presence = GetState(commAddr);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    server.PublishMessage("setPresence", id, presence, "");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Contact card provider is gone: " + ex.Message, Category);
                    lock (this)
                    {
                        if (_server == server)
                            _server = null;
                    }
                }
            });
        }

        private void Proxy_MessageArrived(string Message, string ContactID, string Mode, string Dest)
        {
            if (Message == "startconversation")
                StartConversation(string.IsNullOrEmpty(Dest) ? ContactID : Dest, Mode);
        }

        private static settings ReadRemoteSettings()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Fabrikam", "contactcardapplication", "remoteconfiguration.xml");
            try
            {
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    return (settings)new XmlSerializer(typeof(settings)).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                settings remote = new settings();
                remote.server = "localhost";
                remote.port = "8383";
                return remote;
            }
        }
        #endregion
    }
}
