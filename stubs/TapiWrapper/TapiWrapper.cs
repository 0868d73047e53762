// Stand-in for the COM object TapiWrapper.dll (Elmerio.OptiClient.HiPath.TapiWrapper), the TAPI
// side of the HFA phone: it needs Windows TAPI and a HiPath TSP, which Debian lacks. Here the PBX
// is the evrovik stand-in (stubs/evrovik): the wrapper connects to it on 127.0.0.1 at the port in
// EVROVIK_PORT (6763 when unset), sends the calls' and features' commands there and keeps the
// lines' state (calls, features, forwards, message waiting) from the engine's events; queries are
// answered from that state and every change raises the wrapper's callbacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace Elmerio.OptiClient.HiPath.TapiWrapper
{
    public enum FeatureId
    {
        DontDisturb = 0,
        Codelock = 1,
        HuntingGroup = 2,
        Silence = 3,
        NightMode = 4,
        CosSwitch = 5,
        HideCallNumber = 6,
        CallWithoutNumber = 7,
        AcdNotAvail = 8,
        AcdInWork = 9,
        AcdLogin = 10,
        SecondCallWaiting = 11,
        AcdNightService = 12,
        AlertingWithoutTone = 13,
        PickupDirect = 14,
        FirstSecondCallChange = 15,
        BlockRemoteActiveCallEstablish = 16,
        OnHookLocalPhone = 17,
        OnHookRemotePhone = 18,
        FID_KEYPHONE_MUTE = 19
    }

    public enum ForwardMode
    {
        AllForwardingOff = 0,
        Unconditional = 1,
        UnconditionalExtern = 2,
        UnconditionalIntern = 3,
        Busy = 4,
        NoAnswer = 5,
        BusyNoAnswer = 6,
        Unavail = 7
    }

    public enum CallStates
    {
        Idle = 0,
        Disconnected = 1,
        Queued = 2,
        Ringing = 3,
        Offered = 4,
        Connected = 5,
        OnHold = 6,
        Transferred = 7,
        BusyQueued = 8,
        InProgress = 9,
        Dialing = 10,
        Busy = 11,
        Unknown = 12,
        HostDeviceMigrate = 13,
        Conferenced = 14
    }

    public delegate void _IWrapperEvents_CallCreatedEventHandler(int iTapiId, int iTapiOrigin);
    public delegate void _IWrapperEvents_CallStateChangedEventHandler(int iTapiId, int iState, int iTapiOrigin);
    public delegate void _IWrapperEvents_CallTextChangedEventHandler(int iTapiId, string sText, string sNumber);
    public delegate void _IWrapperEvents_CallDeletedEventHandler(int iTapiId);
    public delegate void _IWrapperEvents_CallOriginEventHandler(int iTapiId, int iOrigin);
    public delegate void _IWrapperEvents_CallDevspecificEventHandler(int iTapiId, int iParam1, int iParam2, int iParam3);
    public delegate void _IWrapperEvents_CheckedChangedEventHandler(FeatureId eFeatureId, int iChecked);
    public delegate void _IWrapperEvents_EnabledChangedEventHandler(FeatureId eFeatureId, int iEnabled);
    public delegate void _IWrapperEvents_FeaturesReplyEventHandler(sbyte Avail);
    public delegate void _IWrapperEvents_AnrufuebernahmeGruppeEventHandler(sbyte Aktiviert);
    public delegate void _IWrapperEvents_DebugTextEventHandler(int iTyp, string sText);
    public delegate void _IWrapperEvents_InServiceEventHandler(sbyte InService);
    public delegate void _IWrapperEvents_LineClosedEventHandler();
    public delegate void _IWrapperEvents_ParkPositionsEventHandler(int iParkPositions);
    public delegate void _IWrapperEvents_ErgebnisVonParkenEventHandler(short iParkPos);
    public delegate void _IWrapperEvents_ErgebnisVonEntparkenEventHandler(short Erfolg);
    public delegate void _IWrapperEvents_AnrufumleitungEventHandler(ForwardMode FwMode, sbyte Aktiv, string ForwardDestination);
    public delegate void _IWrapperEvents_MsgWaitingEventHandler(sbyte Aktiv);

    /// <summary>
    /// The calls the client makes on the wrapper.
    /// </summary>
    public interface IWrapper
    {
        int StartWrapper(int iLine, int iNoWait, short iPhoneId);
        void Stop();
        void ReadFeatures();
        int IsAvail(FeatureId eFeature);
        int IsEnabled(FeatureId eFeature);
        int IsChecked(FeatureId eFeature);
        void ChangeCheckedTo(FeatureId eFeature, int iChecked, string sParam);
        void Anrufumleitung(ForwardMode eMode, int iActive, string sDestination);
        void Dial(string sNumber);
        void SetFunction(int iTapiId, int iFunctions, string sParam);
        int GetFunctions(int iTapiId);
        int Nachwahl(int iTapiId, string sDigits);
        uint GetConferenceParent(uint iTapiId);
        int IsAnrufuebernahmeAvail();
        int AnrufuebernahmeGezielt(string sExtension);
        int AnrufuebernahmeGruppe();
        int IsMsgWaitingOn();
        int InfoEmpfangeneAbfragen();
        int GetParkPositions();
        int UnParken(string sParkPos);
        void SetHeadsetAvail(int iAvail);
        void Stummschaltung(int iMicrophoneOn);
    }

    /// <summary>
    /// The wrapper of both system families; see the file header.
    /// </summary>
    public class Wrapper : IWrapper
    {
        // call functions (HFA TapiCallFunctions)
        private const int Clear = 1, Park = 4, Hold = 8, Dtmf = 16, Transfer = 128, Accept = 256, Toggle = 8192, TransferTo = 131072;

        public event _IWrapperEvents_CallCreatedEventHandler CallCreated;
        public event _IWrapperEvents_CallStateChangedEventHandler CallStateChanged;
        public event _IWrapperEvents_CallTextChangedEventHandler CallTextChanged;
        public event _IWrapperEvents_CallDeletedEventHandler CallDeleted;
        public event _IWrapperEvents_CallOriginEventHandler CallOrigin;
        public event _IWrapperEvents_CallDevspecificEventHandler CallDevspecific;
        public event _IWrapperEvents_CheckedChangedEventHandler CheckedChanged;
        public event _IWrapperEvents_EnabledChangedEventHandler EnabledChanged;
        public event _IWrapperEvents_FeaturesReplyEventHandler FeaturesReply;
        public event _IWrapperEvents_AnrufuebernahmeGruppeEventHandler AnrufuebernahmeGruppe;
        public event _IWrapperEvents_DebugTextEventHandler DebugText;
        public event _IWrapperEvents_InServiceEventHandler InService;
        public event _IWrapperEvents_LineClosedEventHandler LineClosed;
        public event _IWrapperEvents_ParkPositionsEventHandler ParkPositions;
        public event _IWrapperEvents_ErgebnisVonParkenEventHandler ErgebnisVonParken;
        public event _IWrapperEvents_ErgebnisVonEntparkenEventHandler ErgebnisVonEntparken;
        public event _IWrapperEvents_AnrufumleitungEventHandler Anrufumleitung;
        public event _IWrapperEvents_MsgWaitingEventHandler MsgWaiting;

        private readonly object m_lock = new object();
        private Socket m_socket;
        private Thread m_threadReader;
        private Thread m_threadCallbacks;
        private readonly Queue<ThreadStart> m_queueCallbacks = new Queue<ThreadStart>();
        private string m_sAwaited;
        private string m_sReply;
        private readonly AutoResetEvent m_eventReply = new AutoResetEvent(false);

        // [avail, enabled, checked] per feature, state and origin per call
        private readonly Dictionary<FeatureId, bool[]> m_dictFeatures = new Dictionary<FeatureId, bool[]>();
        private readonly Dictionary<int, int[]> m_dictCalls = new Dictionary<int, int[]>();
        private bool m_bMsgWaiting;
        private int m_iHeadsetAvail;

        public int StartWrapper(int iLine, int iNoWait, short iPhoneId)
        {
            int iPort = 6763;
            int.TryParse(Environment.GetEnvironmentVariable("EVROVIK_PORT"), out iPort);
            if (iPort == 0)
            {
                iPort = 6763;
            }
            try
            {
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IPAddress.Loopback, iPort);
                m_socket = socket;
            }
            catch (SocketException)
            {
                // no system to reach: as a TSP that is not installed
                return -1;
            }
            m_threadReader = new Thread(Read);
            m_threadReader.IsBackground = true;
            m_threadReader.Start();
            m_threadCallbacks = new Thread(RaiseCallbacks);
            m_threadCallbacks.IsBackground = true;
            m_threadCallbacks.Start();
            return ToInt(Request("TapiStart", iPhoneId), -2);
        }

        public void Stop()
        {
            Socket socket = m_socket;
            if (socket == null)
            {
                return;
            }
            Request("TapiStop");
            m_socket = null;
            socket.Close();
            lock (m_queueCallbacks)
            {
                m_queueCallbacks.Enqueue(null);
                Monitor.Pulse(m_queueCallbacks);
            }
            lock (m_lock)
            {
                m_dictCalls.Clear();
            }
        }

        public void ReadFeatures()
        {
            string sFeatures = Request("TapiReadFeatures");
            lock (m_lock)
            {
                foreach (string sFeature in sFeatures.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] arrParts = sFeature.Split(':');
                    m_dictFeatures[(FeatureId)int.Parse(arrParts[0])] = new bool[] { arrParts[1] == "1", arrParts[2] == "1", arrParts[3] == "1" };
                }
            }
        }

        public int IsAvail(FeatureId eFeature)
        {
            return Feature(eFeature, 0);
        }

        public int IsEnabled(FeatureId eFeature)
        {
            return Feature(eFeature, 1);
        }

        public int IsChecked(FeatureId eFeature)
        {
            return Feature(eFeature, 2);
        }

        public void ChangeCheckedTo(FeatureId eFeature, int iChecked, string sParam)
        {
            Request("TapiChangeChecked", (int)eFeature, iChecked, sParam);
        }

        void IWrapper.Anrufumleitung(ForwardMode eMode, int iActive, string sDestination)
        {
            Request("TapiForward", (int)eMode, iActive, sDestination);
        }

        public void Dial(string sNumber)
        {
            Request("TapiDial", sNumber);
        }

        public void SetFunction(int iTapiId, int iFunctions, string sParam)
        {
            Request("TapiFunction", iTapiId, iFunctions, sParam);
        }

        /// <summary>
        /// The functions the call's state allows: an offered call can be accepted or refused, a
        /// connected one cleared, held, transferred, parked or sent digits, a held one cleared or
        /// taken back; with a second call on hold a connected call toggles and transfers to it.
        /// </summary>
        public int GetFunctions(int iTapiId)
        {
            lock (m_lock)
            {
                int[] arrCall;
                if (!m_dictCalls.TryGetValue(iTapiId, out arrCall))
                {
                    return 0;
                }
                bool bOtherHeld = false;
                foreach (KeyValuePair<int, int[]> pair in m_dictCalls)
                {
                    bOtherHeld |= pair.Key != iTapiId && pair.Value[0] == (int)CallStates.OnHold;
                }
                switch ((CallStates)arrCall[0])
                {
                    case CallStates.Offered:
                        return Accept | Clear;
                    case CallStates.Connected:
                        return Clear | Hold | Dtmf | TransferTo | Park | (bOtherHeld ? Toggle | Transfer : 0);
                    case CallStates.OnHold:
                        return Clear | Toggle;
                    case CallStates.InProgress:
                    case CallStates.Ringing:
                    case CallStates.Dialing:
                        return Clear;
                    default:
                        return 0;
                }
            }
        }

        public int Nachwahl(int iTapiId, string sDigits)
        {
            return ToInt(Request("TapiDtmf", iTapiId, sDigits), -1);
        }

        /// <summary>
        /// The stand-in system holds no conferences.
        /// </summary>
        public uint GetConferenceParent(uint iTapiId)
        {
            return 0;
        }

        /// <summary>
        /// A call can be picked up while one is offered.
        /// </summary>
        public int IsAnrufuebernahmeAvail()
        {
            lock (m_lock)
            {
                foreach (int[] arrCall in m_dictCalls.Values)
                {
                    if (arrCall[0] == (int)CallStates.Offered)
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        public int AnrufuebernahmeGezielt(string sExtension)
        {
            return ToInt(Request("TapiPickupDirect", sExtension), -1);
        }

        int IWrapper.AnrufuebernahmeGruppe()
        {
            return ToInt(Request("TapiPickupGroup"), -1);
        }

        public int IsMsgWaitingOn()
        {
            return m_bMsgWaiting ? 1 : 0;
        }

        /// <summary>
        /// Asking the messages clears the indication.
        /// </summary>
        public int InfoEmpfangeneAbfragen()
        {
            if (m_bMsgWaiting)
            {
                m_bMsgWaiting = false;
                Raise(delegate { if (MsgWaiting != null) MsgWaiting(0); });
            }
            return 0;
        }

        public int GetParkPositions()
        {
            return ToInt(Request("TapiParkPositions"), -1);
        }

        public int UnParken(string sParkPos)
        {
            int iResult = ToInt(Request("TapiUnpark", sParkPos), 0);
            Raise(delegate { if (ErgebnisVonEntparken != null) ErgebnisVonEntparken((short)iResult); });
            return iResult;
        }

        public void SetHeadsetAvail(int iAvail)
        {
            m_iHeadsetAvail = iAvail;
        }

        public void Stummschaltung(int iMicrophoneOn)
        {
            Request("TapiChangeChecked", (int)FeatureId.FID_KEYPHONE_MUTE, iMicrophoneOn, "");
        }

        private int Feature(FeatureId eFeature, int iIndex)
        {
            lock (m_lock)
            {
                bool[] arrFeature;
                return m_dictFeatures.TryGetValue(eFeature, out arrFeature) && arrFeature[iIndex] ? 1 : 0;
            }
        }

        /// <summary>
        /// Applies an event of the system to the state and queues the callback it raises.
        /// </summary>
        private void OnEvent(string sName, List<string> listParams)
        {
            int i0 = listParams.Count > 0 ? ToInt(listParams[0], 0) : 0;
            int i1 = listParams.Count > 1 ? ToInt(listParams[1], 0) : 0;
            int i2 = listParams.Count > 2 ? ToInt(listParams[2], 0) : 0;
            switch (sName)
            {
                case "TapiInService":
                    Raise(delegate { if (InService != null) InService((sbyte)i0); });
                    break;
                case "TapiLineClosed":
                    lock (m_lock)
                    {
                        m_dictCalls.Clear();
                    }
                    Raise(delegate { if (LineClosed != null) LineClosed(); });
                    break;
                case "TapiFeaturesReply":
                    Raise(delegate { if (FeaturesReply != null) FeaturesReply((sbyte)i0); });
                    break;
                case "TapiCheckedChanged":
                    lock (m_lock)
                    {
                        bool[] arrFeature;
                        if (m_dictFeatures.TryGetValue((FeatureId)i0, out arrFeature))
                        {
                            arrFeature[2] = i1 != 0;
                        }
                    }
                    Raise(delegate { if (CheckedChanged != null) CheckedChanged((FeatureId)i0, i1); });
                    break;
                case "TapiForwardChanged":
                    string sDestination = listParams[2];
                    Raise(delegate { if (Anrufumleitung != null) Anrufumleitung((ForwardMode)i0, (sbyte)i1, sDestination); });
                    break;
                case "TapiCallCreated":
                    lock (m_lock)
                    {
                        m_dictCalls[i0] = new int[] { (int)CallStates.Unknown, i1 };
                    }
                    Raise(delegate { if (CallCreated != null) CallCreated(i0, i1); });
                    break;
                case "TapiCallStateChanged":
                    lock (m_lock)
                    {
                        m_dictCalls[i0] = new int[] { i1, i2 };
                    }
                    Raise(delegate { if (CallStateChanged != null) CallStateChanged(i0, i1, i2); });
                    break;
                case "TapiCallTextChanged":
                    string sText = listParams[1];
                    string sNumber = listParams[2];
                    Raise(delegate { if (CallTextChanged != null) CallTextChanged(i0, sText, sNumber); });
                    break;
                case "TapiCallDeleted":
                    lock (m_lock)
                    {
                        m_dictCalls.Remove(i0);
                    }
                    Raise(delegate { if (CallDeleted != null) CallDeleted(i0); });
                    break;
                case "TapiParkPositions":
                    Raise(delegate { if (ParkPositions != null) ParkPositions(i0); });
                    break;
                case "TapiParkResult":
                    Raise(delegate { if (ErgebnisVonParken != null) ErgebnisVonParken((short)i0); });
                    break;
                case "TapiMsgWaiting":
                    m_bMsgWaiting = i0 != 0;
                    Raise(delegate { if (MsgWaiting != null) MsgWaiting((sbyte)i0); });
                    break;
            }
        }

        #region Connection to the system

        /// <summary>
        /// Sends a command and waits up to 5 s for its reply; "" without one.
        /// </summary>
        private string Request(string sName, params object[] arrParams)
        {
            Socket socket = m_socket;
            if (socket == null)
            {
                return "";
            }
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(sName);
            doc.AppendChild(root);
            foreach (object o in arrParams)
            {
                XmlElement param = doc.CreateElement("ParamList");
                param.InnerText = Convert.ToString(o, CultureInfo.InvariantCulture);
                root.AppendChild(param);
            }
            root.AppendChild(doc.CreateElement("Result"));
            byte[] arrBody = Encoding.UTF8.GetBytes(doc.OuterXml);
            byte[] arrHead = Encoding.ASCII.GetBytes("POST / HTTP/1.1\r\nHost: 127.0.0.1\r\nContent-Type: text/plain; charset=UTF-8\r\nContent-Length: " + arrBody.Length + "\r\n\r\n");
            lock (this)
            {
                m_sAwaited = sName;
                m_sReply = "";
                m_eventReply.Reset();
                try
                {
                    socket.Send(arrHead);
                    socket.Send(arrBody);
                }
                catch (Exception)
                {
                    return "";
                }
                m_eventReply.WaitOne(5000);
                return m_sReply;
            }
        }

        private void Read()
        {
            byte[] arrBuffer = new byte[4096];
            List<byte> listReceived = new List<byte>();
            Socket socket = m_socket;
            while (true)
            {
                int iRead;
                try
                {
                    iRead = socket.Receive(arrBuffer);
                }
                catch (Exception)
                {
                    iRead = 0;
                }
                if (iRead <= 0)
                {
                    if (m_socket == socket)
                    {
                        // the system is gone: the line closes
                        OnEvent("TapiLineClosed", new List<string>());
                    }
                    return;
                }
                for (int i = 0; i < iRead; i++)
                {
                    listReceived.Add(arrBuffer[i]);
                }
                string sBody;
                while ((sBody = TakeMessage(listReceived)) != null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(sBody);
                    List<string> listParams = new List<string>();
                    string sResult = "";
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        if (node.Name == "ParamList")
                        {
                            listParams.Add(node.InnerText);
                        }
                        else if (node.Name == "Result")
                        {
                            sResult = node.InnerText;
                        }
                    }
                    if (doc.DocumentElement.Name == m_sAwaited)
                    {
                        m_sAwaited = null;
                        m_sReply = sResult;
                        m_eventReply.Set();
                    }
                    else
                    {
                        OnEvent(doc.DocumentElement.Name, listParams);
                    }
                }
            }
        }

        private static string TakeMessage(List<byte> listReceived)
        {
            string sText = Encoding.ASCII.GetString(listReceived.ToArray());
            int iHeaderEnd = sText.IndexOf("\r\n\r\n");
            if (iHeaderEnd < 0)
            {
                return null;
            }
            int iLength = 0;
            foreach (string sLine in sText.Substring(0, iHeaderEnd).Split(new string[] { "\r\n" }, StringSplitOptions.None))
            {
                if (sLine.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    iLength = int.Parse(sLine.Substring(15).Trim());
                }
            }
            int iStart = iHeaderEnd + 4;
            if (listReceived.Count < iStart + iLength)
            {
                return null;
            }
            string sBody = Encoding.UTF8.GetString(listReceived.GetRange(iStart, iLength).ToArray());
            listReceived.RemoveRange(0, iStart + iLength);
            return sBody;
        }

        /// <summary>
        /// Callbacks run one after the other on their own thread, as COM events on the client's
        /// apartment, so a handler may call the wrapper again.
        /// </summary>
        private void Raise(ThreadStart callback)
        {
            lock (m_queueCallbacks)
            {
                m_queueCallbacks.Enqueue(callback);
                Monitor.Pulse(m_queueCallbacks);
            }
        }

        private void RaiseCallbacks()
        {
            while (true)
            {
                ThreadStart callback;
                lock (m_queueCallbacks)
                {
                    while (m_queueCallbacks.Count == 0)
                    {
                        Monitor.Wait(m_queueCallbacks);
                    }
                    callback = m_queueCallbacks.Dequeue();
                }
                if (callback == null)
                {
                    return;
                }
                try
                {
                    callback();
                }
                catch (Exception ex)
                {
                    if (DebugText != null)
                    {
                        DebugText(2, ex.ToString());
                    }
                }
            }
        }

        private static int ToInt(string sValue, int iDefault)
        {
            int iValue;
            return int.TryParse(sValue, out iValue) ? iValue : iDefault;
        }

        #endregion Connection to the system
    }

    /// <summary>
    /// The wrapper for HiPath 3000 systems.
    /// </summary>
    public class WrapperHp3000Class : Wrapper
    {
    }

    /// <summary>
    /// The wrapper for HiPath 4000 systems.
    /// </summary>
    public class WrapperHp4000Class : Wrapper
    {
    }
}
