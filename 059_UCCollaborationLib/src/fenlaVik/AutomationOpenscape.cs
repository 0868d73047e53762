/*
 * Answers IAutomation requests from a COM host by working out whom to call, chat or video with,
 * then handing the request either to the occaInterface connector on a background thread or to an
 * extension connector. getInstance creates the shared instance and the static connector, extension
 * connector and address-book search, and registers the host application name through registry when
 * the connector reports one. The instance methods read those static collaborators. Contact
 * lookups, loading personal contacts and bulk presence subscription are forwarded to the
 * connector. Once SubscriberForEvents has attached handlers, presence and service-state events
 * from the connector are relayed to the extension connector, and a reconnect renews all
 * subscriptions.
 */
using System;
using UCCollaborationLib;
using occaInterface;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;

namespace fenlaVik
{
    /// <summary>
    /// Exposed to COM as the IAutomation object; getInstance hands out one shared instance, and the
    /// static collaborators it creates are shared by every caller in the process.
    /// </summary>
    [ComVisible(true)]
    public class AutomationOpenscape : UCCollaborationLib.IAutomation, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Automation");
        /// <summary>
        /// Holds only the most recent worker started by StartConversation; each new call replaces
        /// the reference without waiting for the previous thread.
        /// </summary>
        private Thread conversation_worker;
        /// <summary>
        /// Set lazily by getInstance and null until its first call.
        /// </summary>
        private static AutomationOpenscape _automation = null;
        private static string _hostapplicationname = null;
        /// <summary>
        /// Exchange address-book search, used only by the video fallback in StartConversation to
        /// find a number to dial.
        /// </summary>
        private static AddressBookSearch _exchangeServer = null;
        /// <summary>
        /// When non-null, conversations go to this connector on a worker thread; when null,
        /// StartConversation publishes them through _extensionConnector instead.
        /// </summary>
        private static occaInterface.Connector _connector = null;
        /// <summary>
        /// Target for presence updates and for conversation requests when no connector exists.
        /// </summary>
        private static extensionConnector _extensionConnector = null;
        /// <summary>
        /// The numeric values match the int state passed to
        /// _connector_PresenceServiceStateHasChanged, which casts it directly, so an int outside
        /// -1..1 is stored as an unnamed value.
        /// </summary>
        private enum PresenceServiceStates
        {
            Connecting = -1,
            Disconnected = 0,
            Connected = 1
        }
        /// <summary>
        /// Starts as Connecting, so the first Connected event does not count as a reconnect and
        /// does not trigger resubscription.
        /// </summary>
        private PresenceServiceStates currentPresenceServiceState = PresenceServiceStates.Connecting;

        /// <summary>
        /// Carries destination, mode and originator from StartConversation to the worker thread as
        /// the single object argument of PerformConversation(Object).
        /// </summary>
        public class ConversationJob {
            private string originator;
            private string destination;
            private string mode;

            public string Originator {
                get { return originator; }
                set { originator = value; }
            }
            public string Destination {
                get { return destination; }
                set { destination = value; }
            }
            public string Mode {
                get { return mode; }
                set { mode = value; }
            }
        }
        
        /// <summary>
        /// Each collaborator is checked separately on every call, so one that came back null, for
        /// example when Connector.getInstance returned null, is retried on the next call while the
        /// existing instance is still returned.
        /// </summary>
        public static AutomationOpenscape getInstance()
        {
            if (_automation == null)
            {
                log.Debug("Create the automation");
                _automation = new AutomationOpenscape();
            }
            if (_connector == null)
            {
                log.Debug("Create the conector");
                _connector = occaInterface.Connector.getInstance();
                // Host registration runs only when the connector reports a non-empty name; the
                // registry steps are the same three as in SetHostApplicationName, in the same
                // order.
                if (_connector != null) {
                    string current_app_name = _connector.GetHostApplicationName();
                    if (!string.IsNullOrEmpty(current_app_name)) {
                        log.Debug("Host application identified: " + current_app_name);
                        registry.SetHostAppName(current_app_name);
                        registry.SetDefaultIMProvider();

                        registry.SetIMProviderStatusStarting();
                    }
                }
            }
            if (_extensionConnector == null) {
                log.Debug("Create the extension conector");
                _extensionConnector = new extensionConnector();
            }
            if (_exchangeServer == null) {
                log.Debug("Create the exchange search mechanism");
                _exchangeServer = AddressBookSearch.getInstance();
            }
            log.Debug("Automation instance: " + _automation.GetHashCode());
            return _automation;
        }

        /// <summary>
        /// Stores the name and records it through registry, then sets the default IM provider and
        /// marks its status as starting; none of this creates the connector.
        /// </summary>
        public static void SetHostApplicationName(string host)
        {
            _hostapplicationname = host;
            registry.SetHostAppName(_hostapplicationname);
            registry.SetDefaultIMProvider();

            registry.SetIMProviderStatusStarting();
        }
        /// <summary>
        /// The argument is not read; the result is the name last passed to SetHostApplicationName,
        /// or null if that was never called.
        /// </summary>
        public static string GetHostApplicationName(string host)
        {
            return _hostapplicationname;
        }

        #region implements IAutomation

        public ConversationWindow GetConversationWindow(Conversation _conversation)
        {
            log.Debug("GetConversationWindow");
            throw new System.NotSupportedException();
        }

        public ConversationWindow JoinConference(string _conferenceUrl)
        {
            log.Debug("JoinConference");
            throw new System.NotSupportedException();
        }

        public AsynchronousOperation JoinConferenceEx(string _conferenceUrl, int _parentHWND = 0, [MarshalAs(UnmanagedType.IUnknown)] object _callback = null, object _state = null)
        {
            log.Debug("JoinConferenceEx");
            throw new System.NotSupportedException();
        }

        public void LaunchAddContactWizard(string _contactEmail = "0")
        {
            log.Debug("LaunchAddContactWizard");
            throw new System.NotSupportedException();
        }

        public ConversationWindow StartConversation(UCCollaborationLib.AutomationModalities _conversationModes, string[] _participantUris, UCCollaborationLib.AutomationModalitySettings[] _contextTypes, Object[] _contextDatas)
        {
            log.Debug("StartConversation");
            throw new System.NotSupportedException();
        }

        public AsynchronousOperation StartConversationEx(UCCollaborationLib.AutomationModalities _conversationModes, string[] _participantUris, UCCollaborationLib.AutomationModalitySettings[] _contextTypes, Object[] _contextDatas, [MarshalAs(UnmanagedType.IUnknown), Optional] object _callback, [Optional] object _state)
        {
            log.Debug("StartConversationEx");
            throw new System.NotSupportedException();
        } 

        /// <summary>
        /// Works out destination and mode from the modality and the parallel arrays, then
        /// dispatches. The returned window is created before any processing and is returned even
        /// when dispatch fails or no destination was found. Modalities other than audio, instant
        /// message and video keep mode "audio" and an empty destination.
        /// </summary>
        public ConversationWindow StartConversation(UCCollaborationLib.AutomationModalities _conversationModes, Array _participantUris, Array _contextTypes, Array _contextDatas)
        {
            ConversationWindow conversationwindow = new ConversationWindowOpenScape();
            string list = "";
            string originator = "";
            string mode = "audio";
            string destination = "";
            string voicemail = "";
            log.Debug("StartConversation: " + _conversationModes.ToString());
            // Besides logging, this loop keeps the first non-empty participant URI in voicemail,
            // which the audio path falls back to when no remote endpoint context is supplied.
            if (_participantUris != null && _participantUris.Length > 0)
            {               
                list = "";
                foreach (string o in _participantUris)
                {
                    if (string.IsNullOrEmpty(voicemail))
                    {
                        voicemail = o;
                    }
                    list += o + " ";
                }
                log.Debug("Participants: " + list);
            }
            if (_contextTypes != null && _contextTypes.Length > 0)
            {
                list = "";
                foreach (Object o in _contextTypes)
                {
                    list += o.ToString() + " ";
                }
                log.Debug("Context types: " + list);
            }
            if (_contextDatas != null && _contextDatas.Length > 0)
            {
                list = "";
                foreach (Object o in _contextDatas)
                {
                    list += o.ToString() + " ";
                }
                log.Debug("Context datas: " + list);
            }
            // From here on, list is reused as the single message logged after the modality
            // branches.
            list = "";

            if (_conversationModes == UCCollaborationLib.AutomationModalities.uiaConversationModeAudio)
            {
                log.Debug("Try to start an audio call");
                mode = "audio";
                // In every modality branch the first participant becomes the originator.
                originator = (string) _participantUris.GetValue(0);
                list = "searching for the number";
                int num = -1;
                bool found = false;
                // The loop stops at the first remote endpoint URI, so num is the index of the
                // matching context type; destination is then read from that same index of
                // _contextDatas.
                foreach (UCCollaborationLib.AutomationModalitySettings o in _contextTypes)
                {
                    num++;
                    if (UCCollaborationLib.AutomationModalitySettings.uiaConversationContextRemoteEndpointUri == o)
                    {
                        found = true;
                        break;
                    }
                }
                // Example: contextTypes [A, RemoteEndpointUri, B] leaves num at 1, so destination
                // is read from contextDatas[1]; the two arrays must line up index by index.
                if (found)
                {
                    destination = (string)_contextDatas.GetValue(num);
                    list =  "Found valid number to call: " + destination;
                }
                // try to call directly the number
                if (!found)
                {
                    // Fallback order: a first participant shaped like a phone number is dialed as
                    // is; otherwise an address that MailAddress accepts becomes the destination;
                    // if neither applies, destination stays empty and mode stays "audio".
                    log.Debug("no valid number found yet (probably it is OLK 2010) - try the first participant: " + voicemail);
                    if (IsValidPhoneNumber(voicemail))
                    {
                        destination = voicemail;
                        list = "Found valid number to call: " + destination;
                    }
                    else
                    {
                        // try direct call to the participant - probably it is a Lync number
                        list = "Try MS Lync call to: " + voicemail;
                        log.Debug(list);
                        if (IsValidEmail(voicemail))
                        {
                            log.Debug("It is probably a Lync number: " + voicemail + " try the MS Lync call");
                            destination = voicemail;
                            found = true;
                        }
                    }
                }
            }
            // Chat targets the first participant itself, so originator and destination are the
            // same string.
            if (_conversationModes == UCCollaborationLib.AutomationModalities.uiaConversationModeInstantMessage)
            {
                log.Debug("Start Chat");
                originator = (string)_participantUris.GetValue(0);
                list = "Start CHAT with: " + originator;
                destination = originator;
                mode = "chat";
            }
            if (_conversationModes == UCCollaborationLib.AutomationModalities.uiaConversationModeVideo)
            {                
                log.Debug("Try to start Video");
                originator = (string)_participantUris.GetValue(0);
                ContactObject myContact = new ContactObject();
                bool success = false;
                // Video is chosen only when FindContact succeeds and the contact's primary number
                // is neither empty nor "0"; the lower-cased URI is what gets classified and
                // searched.
                success = (FindContact(originator.ToLower(), ref myContact) 
                    && !string.IsNullOrEmpty(myContact.PrimaryNumber) 
                    && myContact.PrimaryNumber != "0");
                if (success) {
                    destination = originator;
                    list = "Start Video with: " + originator; 
                    mode = "video";
                }
                else
                    try
                    {                    
                        // The fallback turns the request into an audio call to a number found in
                        // the exchange address book.
                        mode = "audio";
                        log.Debug("Searching in the AD to start an audio call: " + originator.ToLower());
                        if (_exchangeServer.LoggedIn)
                        {
                            // The shared list is cleared so results of an earlier search do not
                            // leak into this one.
                            _exchangeGlobalCollection.Clear();
                            if (_exchangeServer.Search(originator.ToLower(), ref _exchangeGlobalCollection))
                            {
                                log.Debug("Found valid contacts in the exchange server: " + _exchangeGlobalCollection.Count);
                                // Each matching contact with a number overwrites destination, so
                                // the last one wins: results A (no number), B "123", C "456" give
                                // "456".
                                foreach (ContactObject contact in _exchangeGlobalCollection) {
                                    if (!string.IsNullOrEmpty(contact.PrimaryNumber)) {
                                        destination = contact.PrimaryNumber;
                                        list = "Found valid number to call in the exchange server: " + destination;
                                    } 
                                }
                                if (string.IsNullOrEmpty(destination)) {
                                    list = "Not found number to call in the exchange server: " + originator.ToLower();
                                }
                            } else
                            {
                                list = "Not found valid contacts in the exchange server: " + originator.ToLower();
                            }
                        }
                        else
                        {
                            list = "Could not logged in MS exchange: " + originator.ToLower();
                        }                        
                    }
                    catch (Exception er)
                    {
                        // A search failure only changes the logged message; the request is still
                        // dispatched with whatever destination was set.
                        list = "Searching in the AD, error: "+ er.Message;
                    }                
            }
            log.Debug(list);
            string details = "Ansible conversation: " + originator + " mode:" + mode;

            try {
                if (_connector != null) {
                    log.Debug("ACCA and Fusion or 3rd party conversation");

                    ConversationJob job = new ConversationJob();
                    job.Destination = destination;
                    job.Mode = mode;
                    job.Originator = originator;

                    // The connector call runs on a new thread, so StartConversation returns
                    // without waiting for it, and exceptions thrown inside PerformConversation are
                    // not caught by the surrounding try.
                    conversation_worker = new Thread(new ParameterizedThreadStart(this.PerformConversation));
                    conversation_worker.Start(job);                 
                } else {
                    // Without the connector, the same originator, mode and destination are
                    // published to the extension connector.
                    log.Debug("ACCA and Chrome extension conversation");
                    _extensionConnector.PublishMessage("startconversation", originator, mode, destination);
                }            
            } catch (Exception er) {
                // Dispatch errors are logged and swallowed; the caller still receives the window.
                log.Debug("Start conversation error: " + er.Message);
            }
            return conversationwindow;
        }

        private void PerformConversation() {
            if (_connector != null) {
                log.Debug("Start conversation");                
            }
        }
        /// <summary>
        /// Runs on the worker thread. data must be a ConversationJob, and nothing happens if the
        /// connector is null at that moment.
        /// </summary>
        private void PerformConversation(Object data)
        {
            if (_connector != null)
            {
                ConversationJob job = (ConversationJob)data;
                log.Debug("Start conversation");
                _connector.StartConversation(job.Destination, job.Mode);
            }
        }
        #endregion

        #region custom automation
        /// <summary>
        /// The search type is fixed to contact name. Returns true only when a connector exists and
        /// its FindAllPersonalContacts reports success, and the list passed by ref then holds what
        /// the connector put there.
        /// </summary>
        public bool LoadAllPersonalContacts(string address, ref List<ContactObject> _contactsCollection) {
            log.Debug("Load all private contacts from the server");

            occaInterface.searchType searchtype = occaInterface.searchType.ContactName;
            if (_connector != null && searchtype != occaInterface.searchType.notValid)
            {
                if (_connector.FindAllPersonalContacts(searchtype, address, ref _contactsCollection))
                {
                    log.Debug("Server result: " + _contactsCollection.Count);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when a connector is present and its FindContact succeeds; contactInfo
        /// is filled by the connector through ref.
        /// </summary>
        public bool FindContact(
            string address,
            ref ContactObject contactInfo)
        {
            if (string.IsNullOrEmpty(address))
            {
                log.Error("Invalid parameters to search an user - search parameter is null or empty");
                return false;
            }
            
            log.Debug("FindContact in the server: " + address);

            occaInterface.searchType searchtype = occaInterface.searchType.notValid;
            address = address.Trim();
            if (IsValidEmail(address))
            {
                searchtype = occaInterface.searchType.eMail;
            }
            else
            {
                if (IsValidPhoneNumber(address))
                    searchtype = occaInterface.searchType.phoneNumber;
                else
                {
                    if (!string.IsNullOrEmpty(address))
                        searchtype = occaInterface.searchType.ContactName;
                }
            }
            if (searchtype == occaInterface.searchType.notValid)
                log.Error("Invalid parameters to search an user: " + address.ToString());

            if (_connector != null && searchtype != occaInterface.searchType.notValid)
            {
                if (_connector.FindContact(searchtype, address, ref contactInfo))
                {
                    log.Debug("Server result: " + contactInfo.Name + " id (" + contactInfo.Id + ") status (" + contactInfo.PresenceStatus + ")");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Contacts without an Identification are skipped, and duplicates are passed on as they
        /// appear. If no identifier remains, an error is logged and the connector is not called.
        /// </summary>
        public void ForcePresenceSubscriptionForAll(List<ContactOpenScape> contactsCollection)
        {
            log.Debug("ForcePresenceSubscriptionForAll");
            List<string> identifications = new List<string>();
            foreach (ContactOpenScape c in contactsCollection)
            {
                if (!string.IsNullOrEmpty(c.Identification))
                {
                    log.Debug("Force subscription for " + c.Identification);
                    identifications.Add(c.Identification);
                }
            }
            if (identifications == null || identifications.Count == 0)
            {
                log.Error("Invalid parameters for presence subscription - user ID can not be null or empty");
                return;
            }
            
            if (_connector != null)
            {             
                // All identifiers go to the connector in one call, not one subscription per
                // contact.
                _connector.SubscribePresenceForAll(identifications.ToArray());                
            }
        }

        /// <summary>
        /// Each call attaches another pair of handlers, so calling it twice makes every event run
        /// twice. Without a connector nothing is attached and no events arrive.
        /// </summary>
        public void SubscriberForEvents() {
            if (_connector != null) {
                _connector.PresenceHasChanged += new occaInterface.Connector.PresenceHandler(_connector_PresenceHasChanged);
                _connector.PresenceServiceStateHasChanged += new occaInterface.Connector.PresenceServiceHandler(_connector_PresenceServiceStateHasChanged);
            }
        }

        /// <summary>
        /// Relays a presence change to the extension connector, passing user, status and custom
        /// location unchanged with the last flag set to true. Null events are ignored, and failures
        /// are only logged.
        /// </summary>
        public void _connector_PresenceHasChanged(object sender, PresenceData evt)
        {
            log.Debug("_connector_PresenceHasChanged");

            if (evt != null)
            {
                log.Debug("_connector_PresenceHasChanged: " + evt.UserId + " - " + evt.PresenceStatus);
                try
                {                    
                    if (_extensionConnector != null)
                    {
                        _extensionConnector.SetPresence(evt.UserId, evt.PresenceStatus, evt.PresenceCustomLocation, true);
                    }
                }
                catch (Exception er) {
                    log.Debug("Failed to set presence: " + er.Message);
                }
            }
        }

        /// <summary>
        /// State is tracked only while the extension connector exists. Only a move from
        /// Disconnected to Connected renews every presence subscription; Connecting to Connected,
        /// the first connection, only logs, and other transitions do nothing.
        /// </summary>
        public void _connector_PresenceServiceStateHasChanged(object sender, int state)
        {
            log.Debug("_connector_PresenceServiceStateHasChanged");
            if (_extensionConnector != null)
            {
                PresenceServiceStates prev_state = currentPresenceServiceState;
                currentPresenceServiceState = (PresenceServiceStates)state;

                log.Debug("_connector_PresenceServiceStateHasChanged: state was changed from " + prev_state + " to " + currentPresenceServiceState);
                if (currentPresenceServiceState == PresenceServiceStates.Connected)
                {
                    if (prev_state == PresenceServiceStates.Disconnected)
                    {
                        _extensionConnector.SetPresenceSubscriptionForAll();
                    }
                    else
                    {
                        log.Debug(
                            "_connector_PresenceServiceStateHasChanged: Not implemented. Last state: " + prev_state);
                    }
                }
            }
        }

        #endregion

        #region NOT-implemented
        public AsynchronousOperation StartConversationEx(AutomationModalities _conversationModes, Array _participantUris, Array _contextTypes, Array _contextDatas, [MarshalAs(UnmanagedType.IUnknown), Optional] object _callback, [Optional] object _state)
        {
            log.Debug("StartConversationEx");
            throw new System.NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Scratch list reused across video fallbacks in StartConversation; it is cleared before
        /// each exchange search and filled by Search through ref.
        /// </summary>
        List<occaInterface.ContactObject> _exchangeGlobalCollection = new List<occaInterface.ContactObject>();
        List<ContactOpenScape> _exchangeCollection = new List<ContactOpenScape>();

        #region not implemenyed stuff
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new System.NotSupportedException();
        }

        public void FindConnectionPoint(ref System.Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            throw new System.NotSupportedException();
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new System.NotSupportedException();
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new System.NotSupportedException();
        }

        public void GetConnectionInterface(out System.Guid pIID)
        {
            throw new System.NotSupportedException();
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new System.NotSupportedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new System.NotSupportedException();
        }

        public AsynchronousOperation JoinConferenceEx(string _conferenceUrl, long _parentHWND = 0, [MarshalAs(UnmanagedType.IUnknown)] object _callback = null, object _state = null)
        {
            throw new System.NotSupportedException();
        }
        #endregion

        #region tools
        /// <summary>
        /// MailAddress throws on null, empty or malformed input, and any exception here becomes
        /// false; a successful parse is the only check.
        /// </summary>
        private static bool IsValidEmail(string email)
        {
            try
            {
                System.Net.Mail.MailAddress addr = new System.Net.Mail.MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// returns true if the phonenumber is valid
        /// </summary>
        /// <param name="phonenumber">string</param>
        /// <returns>bool</returns>
        private static bool IsValidPhoneNumber(string phonenumber)
        {
            // Any exception from building the pattern or matching, including Trim on a null
            // argument, is logged and reported as false, so callers never see an exception from
            // this check.
            try
            {
                // The leading plus is optional and the input is trimmed first, so surrounding
                // spaces do not affect the result; the last character must be a digit.
                Regex reg = new Regex(@"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$", RegexOptions.IgnoreCase);
                return reg.IsMatch(phonenumber.Trim());
            }
            catch (Exception ex)
            {
                log.Debug("Phone is invalid: " + ex.Message);
                return false;
            }
        }
        #endregion
    }
}
