// Stand-in for the HFA engine "evrovik" together with the PBX it logs the phone on to (Debian has
// neither). It keeps one system phone: its display, function keys with LEDs, hook, dialled digits,
// calls, features (do-not-disturb, code lock...), forwards and parked calls. The phone side is
// driven by the commands of 051's EvrovikClient; the TAPI side by the commands of the TapiWrapper
// stand-in (names "Tapi..."); the far end by "Pbx..." commands (evrovik -ring/-hangup/-state, and
// -park for the phone's user parking the connected call).
// State changes go out as events to the connections of each side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

namespace Evrovik
{
    public class Engine
    {
        // values of the TapiWrapper enums CallStates, FeatureId, ForwardMode and of HFA's TapiOrigin
        const int Disconnected = 1, Ringing = 3, Offered = 4, Connected = 5, OnHold = 6, Transferred = 7, InProgress = 9;
        const int DontDisturb = 0, Codelock = 1, CallWithoutNumber = 7, SecondCallWaiting = 11, PickupDirect = 14, KeyphoneMute = 19;
        const int AllForwardingOff = 0, Unconditional = 1;
        const int Outgoing = 1, InternalIncoming = 2, ExternalIncoming = 4;
        // TAPI call functions
        const int Clear = 1, Park = 4, Hold = 8, Dtmf = 16, Transfer = 128, Accept = 256, Toggle = 8192, TransferTo = 131072;
        // function keys of module 0
        const int KeyDnd = 1, KeyForward = 2, KeyRelease = 3;

        class Client
        {
            public Channel Channel;
            public bool Phone;
            public bool Tapi;
        }

        class Call
        {
            public int Id;
            public int State;
            public int Origin;
            public string Number = "";
            public string Name = "";
        }

        class Feature
        {
            public bool Avail;
            public bool Enabled;
            public bool Checked;
            public Feature(bool bAvail, bool bChecked) { Avail = bAvail; Enabled = true; Checked = bChecked; }
        }

        private readonly object m_lock = new object();
        private readonly List<Client> m_listClients = new List<Client>();
        private readonly List<Call> m_listCalls = new List<Call>();
        private readonly Dictionary<int, Feature> m_dictFeatures = new Dictionary<int, Feature>();
        private readonly SortedDictionary<int, string> m_dictForwards = new SortedDictionary<int, string>();
        private readonly Dictionary<int, Call> m_dictParked = new Dictionary<int, Call>();
        private readonly List<string> m_listLog = new List<string>();
        private readonly string[] m_arrDisplay = new string[] { "", "" };

        private string m_sPhoneNumber = "";
        private bool m_bLoggedIn = false;
        private bool m_bOffHook = false;
        private bool m_bDialing = false;
        private string m_sDialed = "";
        private int m_iMenu = -1;
        private int m_iNextCallId = 1;
        private Timer m_timerDial;

        public Engine()
        {
            m_dictFeatures[DontDisturb] = new Feature(true, false);
            m_dictFeatures[Codelock] = new Feature(true, false);
            m_dictFeatures[CallWithoutNumber] = new Feature(true, false);
            m_dictFeatures[SecondCallWaiting] = new Feature(true, true);
            m_dictFeatures[PickupDirect] = new Feature(true, false);
            // checked means the microphone is on
            m_dictFeatures[KeyphoneMute] = new Feature(false, true);
        }

        /// <summary>
        /// Serves one connection until it closes.
        /// </summary>
        public void Serve(Channel channel)
        {
            Client client = new Client();
            client.Channel = channel;
            lock (m_lock)
            {
                m_listClients.Add(client);
            }
            Message message;
            while ((message = channel.Receive()) != null)
            {
                Message reply = new Message(message.Name, message.Params.ToArray());
                lock (m_lock)
                {
                    Log("<- " + message.Name + "(" + string.Join(", ", message.Params.ToArray()) + ")");
                    // the reply goes out before the events the command causes
                    List<Message> listEvents = new List<Message>();
                    m_listPending = listEvents;
                    reply.Result = Handle(client, message);
                    channel.Send(reply, false);
                    m_listPending = null;
                    foreach (Message e in listEvents)
                    {
                        Deliver(e);
                    }
                }
            }
            lock (m_lock)
            {
                m_listClients.Remove(client);
                if (client.Phone && m_bLoggedIn && !m_listClients.Exists(c => c.Phone))
                {
                    LogOff();
                }
            }
            channel.Close();
        }

        private List<Message> m_listPending;

        private void ToPhone(string sName, params object[] arrParams)
        {
            Queue(new Message(sName, arrParams), true);
        }

        private void ToTapi(string sName, params object[] arrParams)
        {
            Queue(new Message(sName, arrParams), false);
        }

        private void Queue(Message message, bool bPhone)
        {
            message.Result = bPhone ? "phone" : "tapi";
            if (m_listPending != null)
            {
                m_listPending.Add(message);
            }
            else
            {
                Deliver(message);
            }
        }

        private void Deliver(Message message)
        {
            bool bPhone = message.Result == "phone";
            message.Result = "";
            foreach (Client client in m_listClients.ToArray())
            {
                if (bPhone ? client.Phone : client.Tapi)
                {
                    client.Channel.Send(message, false);
                }
            }
            if (bPhone)
            {
                // the client raises each event on a pool thread; a short gap keeps them in order
                Thread.Sleep(5);
            }
        }

        private void Log(string sText)
        {
            string sLine = DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + sText;
            m_listLog.Add(sLine);
            if (m_listLog.Count > 200)
            {
                m_listLog.RemoveAt(0);
            }
            Console.WriteLine(sLine);
        }

        #region Commands

        private string Handle(Client client, Message m)
        {
            switch (m.Name)
            {
                // phone side (051 EvrovikClient)
                case "Configuration":
                    client.Phone = true;
                    int iStart = m.Xml.IndexOf("<phone-number>") + "<phone-number>".Length;
                    if (iStart >= "<phone-number>".Length)
                    {
                        m_sPhoneNumber = m.Xml.Substring(iStart, m.Xml.IndexOf("</phone-number>", iStart) - iStart);
                    }
                    return "";
                case "Test":
                    client.Phone = true;
                    return "";
                case "Start":
                    client.Phone = true;
                    LogOn();
                    return "";
                case "Stop":
                    LogOff();
                    return "";
                case "SendNumPad":
                    NumPad((char)m.IntParam(0));
                    return "";
                case "SendMenuKey":
                    MenuKey(m.IntParam(0));
                    return "";
                case "SendHookState":
                    Hook(m.IntParam(0) == 1);
                    return "";
                case "SendFunctionKey":
                    if (m.IntParam(2) == 1)
                    {
                        FunctionKey(m.IntParam(1));
                    }
                    return "";
                case "SendDTMFCommand":
                    Log("DTMF " + (char)m.IntParam(0));
                    return "";
                case "MuteCall":
                case "UnmuteCall":
                    SetChecked(KeyphoneMute, m.Name == "UnmuteCall", "");
                    ToPhone(m.Name == "MuteCall" ? "MuteMicrophone" : "UnmuteMicrophone");
                    return "";
                case "GetSystemIdentifier":
                    return "1";
                case "GetSystemVersion":
                    return "7;0";
                case "GetTime":
                    DateTime now = DateTime.Now;
                    return now.Hour + ";" + now.Minute + ";" + now.Second + ";1";
                case "GetLogoffCause":
                    return "32";
                case "GetLogonRejCause":
                case "GetFailureReason":
                case "GetNumberOfActiveDssModules":
                case "GetRrjCause":
                    return "0";
                case "GetCodecList":
                    return "8;0;4;18";
                case "GetActiveControl":
                    return "1";
                case "GetVersionInfo":
                    return "evrovik stand-in";
                case "isCallActive":
                    return m_listCalls.Exists(c => c.State == Connected) ? "true" : "false";
                case "LanguageId":
                    return "0";
                case "GetSpeakerVolume":
                    return "50";
                case "IsVoiceRecordingActive":
                    return "0";

                // TAPI side (TapiWrapper stand-in)
                case "TapiStart":
                    client.Tapi = true;
                    if (m_bLoggedIn)
                    {
                        ToTapi("TapiInService", 1);
                    }
                    return "0";
                case "TapiStop":
                    client.Tapi = false;
                    return "";
                case "TapiReadFeatures":
                    ToTapi("TapiFeaturesReply", 1);
                    return Features();
                case "TapiChangeChecked":
                    return SetChecked(m.IntParam(0), m.IntParam(1) != 0, m.Param(2)) ? "0" : "-1";
                case "TapiForward":
                    SetForward(m.IntParam(0), m.IntParam(1) != 0, m.Param(2));
                    return "0";
                case "TapiDial":
                    return Dial(m.Param(0)) ? "0" : "-1";
                case "TapiFunction":
                    return Function(m.IntParam(0), m.IntParam(1), m.Param(2)) ? "0" : "-1";
                case "TapiDtmf":
                    Log("DTMF " + m.Param(1) + " on call " + m.Param(0));
                    return "0";
                case "TapiParkPositions":
                    // one bit for each position that holds a parked call, position 1 is bit 0
                    int iParked = 0;
                    foreach (int iPos in m_dictParked.Keys)
                    {
                        iParked |= 1 << (iPos - 1);
                    }
                    ToTapi("TapiParkPositions", iParked);
                    return "0";
                case "TapiUnpark":
                    return Unpark(m.IntParam(0)) ? "1" : "0";
                case "TapiPickupDirect":
                case "TapiPickupGroup":
                    Call offered = m_listCalls.Find(c => c.State == Offered);
                    if (offered == null)
                    {
                        return "-1";
                    }
                    SetState(offered, Connected);
                    return "0";

                // far end (evrovik -ring/-hangup/-state)
                case "PbxRing":
                    return Ring(m.Param(0), m.Param(1));
                case "PbxHangup":
                    foreach (Call call in m_listCalls.ToArray())
                    {
                        Release(call);
                    }
                    return "";
                case "PbxState":
                    return State();
                case "PbxPark":
                    // the phone's user parks the connected call
                    Call current = m_listCalls.Find(c => c.State == Connected);
                    if (current == null)
                    {
                        return "no call";
                    }
                    int iParkPos = ParkCall(current);
                    return iParkPos > 0 ? "parked at " + iParkPos : "no park position free";

                default:
                    return "";
            }
        }

        #endregion Commands

        #region Phone

        private void LogOn()
        {
            m_bLoggedIn = true;
            ToPhone("EvrovikStatusChanged", 2);
            ToPhone("StatusChanged", 3);
            ToPhone("StatusChanged", 4);
            ToTapi("TapiInService", 1);
            Label(KeyDnd, "Do not disturb");
            Label(KeyForward, "Forwarding");
            Label(KeyRelease, "Release");
            ShowIdle();
        }

        private void LogOff()
        {
            if (!m_bLoggedIn)
            {
                return;
            }
            m_bLoggedIn = false;
            ToPhone("StatusChanged", 6);
            ToTapi("TapiLineClosed");
        }

        private void Label(int iKey, string sText)
        {
            ToPhone("LabelChanged", 0, iKey, Convert.ToBase64String(Encoding.Unicode.GetBytes(sText)));
        }

        private void Display(int iLine, string sText)
        {
            m_arrDisplay[iLine] = sText;
            ToPhone("SetDisplay", iLine, Convert.ToBase64String(Encoding.Unicode.GetBytes(sText.PadRight(24).Substring(0, 24))));
        }

        /// <summary>
        /// Date and time, and on the second line what is switched: do-not-disturb, a forward or
        /// the own number.
        /// </summary>
        private void ShowIdle()
        {
            if (m_listCalls.Count > 0 || m_bDialing)
            {
                return;
            }
            DateTime now = DateTime.Now;
            ToPhone("DisableLocalTime", 1);
            Display(0, now.ToString("ddd dd.MM.yy", CultureInfo.InvariantCulture));
            ToPhone("SetLocalTime", now.Hour, now.Minute, now.Second, 2);
            ToPhone("EnableLocalTime", 0, 0, 19);
            string sStatus = "Number " + m_sPhoneNumber;
            if (m_iMenu >= 0)
            {
                sStatus = MenuText();
            }
            else if (m_dictFeatures[DontDisturb].Checked)
            {
                sStatus = "Do not disturb";
            }
            else if (m_dictForwards.Count > 0)
            {
                foreach (KeyValuePair<int, string> pair in m_dictForwards)
                {
                    sStatus = "Forwarding to " + pair.Value;
                    break;
                }
            }
            Display(1, sStatus);
            ToPhone("LedChanged", 0, KeyDnd, m_dictFeatures[DontDisturb].Checked ? 1 : 0);
            ToPhone("LedChanged", 0, KeyForward, m_dictForwards.Count > 0 ? 1 : 0);
        }

        private string MenuText()
        {
            if (m_iMenu == 0)
            {
                return m_dictFeatures[DontDisturb].Checked ? "Do not disturb off?" : "Do not disturb on?";
            }
            return "Forwarding off?";
        }

        private void NumPad(char cKey)
        {
            Log("key " + cKey);
            Call connected = m_listCalls.Find(c => c.State == Connected);
            if (connected != null)
            {
                Log("DTMF " + cKey + " on call " + connected.Id);
                return;
            }
            if (m_listCalls.Count > 0)
            {
                return;
            }
            m_bDialing = true;
            m_iMenu = -1;
            m_sDialed += cKey;
            ToPhone("DisableLocalTime", 0);
            Display(0, "Dial: " + m_sDialed);
            Display(1, "");
            if (m_timerDial != null)
            {
                m_timerDial.Dispose();
            }
            // the system dials the number 4 s after the last digit
            m_timerDial = new Timer(delegate { lock (m_lock) { DialCollected(); } }, null, 4000, Timeout.Infinite);
        }

        private void DialCollected()
        {
            if (m_timerDial != null)
            {
                m_timerDial.Dispose();
                m_timerDial = null;
            }
            if (!m_bDialing)
            {
                return;
            }
            string sNumber = m_sDialed;
            m_bDialing = false;
            m_sDialed = "";
            if (sNumber.Length > 0)
            {
                Dial(sNumber);
            }
            else
            {
                ShowIdle();
            }
        }

        private void MenuKey(int iKey)
        {
            Log("menu key " + iKey);
            Call call = m_listCalls.Find(c => c.State == Offered);
            if (iKey == 17)
            {
                if (m_bDialing)
                {
                    DialCollected();
                }
                else if (call != null)
                {
                    SetState(call, Connected);
                }
                else if ((call = m_listCalls.Find(c => c.State == Connected)) != null)
                {
                    Release(call);
                }
                else if (m_iMenu == 0)
                {
                    m_iMenu = -1;
                    SetChecked(DontDisturb, !m_dictFeatures[DontDisturb].Checked, "");
                }
                else if (m_iMenu == 1)
                {
                    m_iMenu = -1;
                    SetForward(AllForwardingOff, false, "");
                }
                return;
            }
            if (m_listCalls.Count == 0 && !m_bDialing)
            {
                int iItems = m_dictForwards.Count > 0 ? 2 : 1;
                m_iMenu = (m_iMenu + (iKey == 15 ? iItems - 1 : 1) + iItems) % iItems;
                ShowIdle();
            }
        }

        private void Hook(bool bOffHook)
        {
            Log(bOffHook ? "off hook" : "on hook");
            m_bOffHook = bOffHook;
            if (bOffHook)
            {
                Call offered = m_listCalls.Find(c => c.State == Offered);
                if (offered != null)
                {
                    SetState(offered, Connected);
                }
                else if (m_listCalls.Count == 0 && !m_bDialing)
                {
                    m_bDialing = true;
                    ToPhone("DisableLocalTime", 0);
                    Display(0, "Please dial");
                    Display(1, "");
                }
                return;
            }
            m_bDialing = false;
            m_sDialed = "";
            Call active = m_listCalls.Find(c => c.State != Offered && c.State != OnHold);
            if (active != null)
            {
                Release(active);
            }
            ShowIdle();
        }

        private void FunctionKey(int iKey)
        {
            Log("function key " + iKey);
            switch (iKey)
            {
                case KeyDnd:
                    SetChecked(DontDisturb, !m_dictFeatures[DontDisturb].Checked, "");
                    break;
                case KeyForward:
                    SetForward(AllForwardingOff, false, "");
                    break;
                case KeyRelease:
                    Hook(false);
                    break;
            }
        }

        #endregion Phone

        #region Features and forwards

        /// <summary>
        /// "id:avail:enabled:checked;..." of every feature the system knows.
        /// </summary>
        private string Features()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<int, Feature> pair in m_dictFeatures)
            {
                sb.Append(pair.Key + ":" + (pair.Value.Avail ? 1 : 0) + ":" + (pair.Value.Enabled ? 1 : 0) + ":" + (pair.Value.Checked ? 1 : 0) + ";");
            }
            return sb.ToString();
        }

        private bool SetChecked(int iFeature, bool bChecked, string sParam)
        {
            Feature feature;
            if (!m_dictFeatures.TryGetValue(iFeature, out feature) || !feature.Enabled)
            {
                return false;
            }
            // the code lock is switched by the five digit code, a pickup needs the extension
            if ((iFeature == Codelock && sParam.Length != 5) || (iFeature == PickupDirect && sParam.Length == 0))
            {
                Log("feature " + iFeature + " refused, parameter '" + sParam + "'");
                return false;
            }
            Log("feature " + iFeature + (bChecked ? " on" : " off"));
            if (iFeature == PickupDirect)
            {
                Call offered = m_listCalls.Find(c => c.State == Offered);
                if (offered != null)
                {
                    SetState(offered, Connected);
                }
                return true;
            }
            feature.Checked = bChecked;
            ToTapi("TapiCheckedChanged", iFeature, bChecked ? 1 : 0);
            ShowIdle();
            return true;
        }

        private void SetForward(int iMode, bool bActive, string sDestination)
        {
            Log("forward " + iMode + (bActive ? " to " + sDestination : " off"));
            if (iMode == AllForwardingOff)
            {
                m_dictForwards.Clear();
                ToTapi("TapiForwardChanged", AllForwardingOff, 0, "");
            }
            else if (bActive)
            {
                // one unconditional forward at a time
                m_dictForwards.Remove(Unconditional);
                m_dictForwards[iMode] = sDestination;
                ToTapi("TapiForwardChanged", iMode, 1, sDestination);
            }
            else
            {
                // the report names the destination of the forward switched off, as the switch's does
                string sActive;
                if (m_dictForwards.TryGetValue(iMode, out sActive))
                    sDestination = sActive;
                m_dictForwards.Remove(iMode);
                ToTapi("TapiForwardChanged", iMode, 0, sDestination);
            }
            m_iMenu = -1;
            ShowIdle();
        }

        #endregion Features and forwards

        #region Calls

        private bool Dial(string sNumber)
        {
            if (!m_bLoggedIn || sNumber.Length == 0)
            {
                return false;
            }
            Log("call to " + sNumber);
            m_bDialing = false;
            m_sDialed = "";
            m_iMenu = -1;
            Call call = new Call();
            call.Id = m_iNextCallId++;
            call.Origin = Outgoing;
            call.Number = sNumber;
            m_listCalls.Add(call);
            ToTapi("TapiCallCreated", call.Id, call.Origin);
            ToTapi("TapiCallTextChanged", call.Id, "", sNumber);
            SetState(call, InProgress);
            // the far end rings after 1 s and answers 2 s later
            After(1000, delegate { if (call.State == InProgress) { SetState(call, Ringing); } });
            After(3000, delegate { if (call.State == Ringing) { SetState(call, Connected); } });
            return true;
        }

        /// <summary>
        /// A call from the far end; refused under do-not-disturb, diverted by an unconditional
        /// forward.
        /// </summary>
        private string Ring(string sNumber, string sName)
        {
            if (!m_bLoggedIn)
            {
                return "not logged on";
            }
            if (m_dictFeatures[DontDisturb].Checked)
            {
                Log("call from " + sNumber + " refused: do not disturb");
                return "busy";
            }
            foreach (KeyValuePair<int, string> pair in m_dictForwards)
            {
                if (pair.Key <= 3)
                {
                    Log("call from " + sNumber + " forwarded to " + pair.Value);
                    return "forwarded to " + pair.Value;
                }
            }
            Call call = new Call();
            call.Id = m_iNextCallId++;
            call.Origin = sNumber.Length > 4 ? ExternalIncoming : InternalIncoming;
            call.Number = sNumber;
            call.Name = sName;
            m_listCalls.Add(call);
            Log("call from " + sNumber + " " + sName);
            ToTapi("TapiCallCreated", call.Id, call.Origin);
            ToTapi("TapiCallTextChanged", call.Id, sName, sNumber);
            SetState(call, Offered);
            ToPhone("RingerRequest", call.Id, "ring", "", "", 5);
            return "ringing " + call.Id;
        }

        private void SetState(Call call, int iState)
        {
            int iOld = call.State;
            call.State = iState;
            Log("call " + call.Id + " state " + iState);
            ToTapi("TapiCallStateChanged", call.Id, iState, call.Origin);
            if (iState == Connected && iOld == Offered)
            {
                ToPhone("SoundRequstStop");
            }
            if (iState == Connected && iOld != OnHold)
            {
                ToPhone("SessionActive");
            }
            string sParty = call.Name.Length > 0 ? call.Name : call.Number;
            switch (iState)
            {
                case InProgress:
                    ToPhone("DisableLocalTime", 0);
                    Display(0, call.Number);
                    Display(1, "Calling...");
                    break;
                case Ringing:
                    Display(1, "Ringing");
                    break;
                case Offered:
                    ToPhone("DisableLocalTime", 0);
                    Display(0, "Call from " + sParty);
                    Display(1, call.Number);
                    break;
                case Connected:
                    // the duration runs on the partner's row, the one the client mirrors as it ticks
                    Display(0, sParty);
                    Display(1, "");
                    ToPhone("EnableLocalTime", 1, 0, 16);
                    break;
                case OnHold:
                    Display(1, "On hold");
                    break;
            }
        }

        private void Release(Call call)
        {
            if (!m_listCalls.Contains(call))
            {
                return;
            }
            Log("call " + call.Id + " released");
            bool bActive = call.State == Connected || call.State == OnHold;
            SetState(call, Disconnected);
            m_listCalls.Remove(call);
            ToTapi("TapiCallDeleted", call.Id);
            if (bActive)
            {
                ToPhone("SessionClosed");
            }
            else
            {
                ToPhone("SoundRequstStop");
            }
            if (m_listCalls.Count == 0)
            {
                ToPhone("DisableLocalTime", 1);
                ShowIdle();
            }
        }

        private void Remove(Call call, int iState)
        {
            SetState(call, iState);
            m_listCalls.Remove(call);
            ToTapi("TapiCallDeleted", call.Id);
            ToPhone("SessionClosed");
            if (m_listCalls.Count == 0)
            {
                ToPhone("DisableLocalTime", 1);
                ShowIdle();
            }
        }

        /// <summary>
        /// Runs a TAPI call function on a call.
        /// </summary>
        private bool Function(int iCallId, int iFunction, string sParam)
        {
            Call call = m_listCalls.Find(c => c.Id == iCallId);
            if (call == null)
            {
                return false;
            }
            Call other = m_listCalls.Find(c => c != call);
            switch (iFunction)
            {
                case Accept:
                    if (call.State != Offered)
                    {
                        return false;
                    }
                    if (other != null && other.State == Connected)
                    {
                        SetState(other, OnHold);
                    }
                    SetState(call, Connected);
                    return true;
                case Clear:
                    Release(call);
                    return true;
                case Hold:
                    SetState(call, OnHold);
                    return true;
                case Toggle:
                    if (call.State == OnHold)
                    {
                        if (other != null && other.State == Connected)
                        {
                            SetState(other, OnHold);
                        }
                        SetState(call, Connected);
                    }
                    else if (other != null && other.State == OnHold)
                    {
                        SetState(call, OnHold);
                        SetState(other, Connected);
                    }
                    return true;
                case TransferTo:
                    Log("call " + call.Id + " transferred to " + sParam);
                    Remove(call, Transferred);
                    return true;
                case Transfer:
                    if (other == null)
                    {
                        return false;
                    }
                    Log("call " + call.Id + " and " + other.Id + " connected to each other");
                    Remove(call, Transferred);
                    Remove(other, Transferred);
                    return true;
                case Park:
                    return ParkCall(call) > 0;
                default:
                    Log("call function " + iFunction + " not offered");
                    return false;
            }
        }

        /// <summary>
        /// Parks the call at the first free position (1 to 10); 0 when all are taken.
        /// </summary>
        private int ParkCall(Call call)
        {
            for (int iPos = 1; iPos <= 10; iPos++)
            {
                if (!m_dictParked.ContainsKey(iPos))
                {
                    m_dictParked[iPos] = call;
                    Log("call " + call.Id + " parked at " + iPos);
                    ToTapi("TapiParkResult", iPos);
                    Remove(call, Disconnected);
                    return iPos;
                }
            }
            return 0;
        }

        private bool Unpark(int iPos)
        {
            Call call;
            if (!m_dictParked.TryGetValue(iPos, out call))
            {
                return false;
            }
            m_dictParked.Remove(iPos);
            call.Id = m_iNextCallId++;
            m_listCalls.Add(call);
            ToTapi("TapiCallCreated", call.Id, call.Origin);
            ToTapi("TapiCallTextChanged", call.Id, call.Name, call.Number);
            SetState(call, Connected);
            return true;
        }

        private void After(int iMilliseconds, ThreadStart action)
        {
            Timer timer = null;
            timer = new Timer(delegate
            {
                lock (m_lock)
                {
                    timer.Dispose();
                    action();
                }
            }, null, iMilliseconds, Timeout.Infinite);
        }

        #endregion Calls

        /// <summary>
        /// What the phone shows and holds, with the latest log lines.
        /// </summary>
        private string State()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("logged on: " + m_bLoggedIn + ", number " + m_sPhoneNumber + ", off hook: " + m_bOffHook);
            sb.AppendLine("display: [" + m_arrDisplay[0] + "] [" + m_arrDisplay[1] + "]");
            foreach (Call call in m_listCalls)
            {
                sb.AppendLine("call " + call.Id + ": " + call.Number + " " + call.Name + " state " + call.State + " origin " + call.Origin);
            }
            foreach (KeyValuePair<int, Feature> pair in m_dictFeatures)
            {
                if (pair.Value.Checked && pair.Key != KeyphoneMute)
                {
                    sb.AppendLine("feature " + pair.Key + " on");
                }
            }
            foreach (KeyValuePair<int, string> pair in m_dictForwards)
            {
                sb.AppendLine("forward " + pair.Key + " to " + pair.Value);
            }
            foreach (string sLine in m_listLog)
            {
                sb.AppendLine(sLine);
            }
            return sb.ToString();
        }
    }
}
