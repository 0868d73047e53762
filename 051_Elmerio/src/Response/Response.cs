using System.Collections.Generic;
using System.Threading;

namespace Response
{
    /// <summary>
    /// Pairs the commands sent to the evrovik engine with their replies: per command name a
    /// response and a result event the sender waits on, and the XML of the last reply.
    /// </summary>
    public class Response
    {
        /// <summary>
        /// Commands whose replies are awaited; "Configuration" is the root of the configuration
        /// document SetConfiguration sends.
        /// </summary>
        private static readonly string[] l_arrCommands = new string[]
        {
            "Configuration", "ChangeSoundDevices", "ConfigureEchoCancelling", "CreateVoiceRecordingFile",
            "EnableAdditionalSpeaker", "FastConnect", "GetActiveControl", "GetCodecList", "GetFailureReason",
            "GetLogoffCause", "GetLogonRejCause", "GetNumberOfActiveDssModules", "GetRrjCause", "GetSpeakerVolume",
            "GetSystemIdentifier", "GetSystemVersion", "GetTime", "GetVersionInfo", "HeartbeatRequest",
            "InitializeOption", "IsVoiceRecordingActive", "LanguageId", "MuteCall", "SendAlphaKey", "SendCorNetT",
            "SendCorNetTs", "SendDTMFCommand", "SendFunctionKey", "SendHookState", "SendIpPhoneInitData",
            "SendMenuKey", "SendNumPad", "SendWaveFile", "SetAdditionalSpeakerVolume", "SetHeadSetState",
            "SetLicenseInformation", "SetMCallMicrophoneVolume", "SetNotificationVolume", "SetNumberOfActiveDssModules",
            "SetSimpleDialerOperationMode", "SetSipSec1Parameters", "SetSpeakerVolume", "SetSpecialSoundDevice",
            "SetUseCornetMessages", "SetVoiceRecordingBeep", "Start", "StartVoiceRecording", "Stop", "StopRinger",
            "StopVoiceRecording", "Test", "UnmuteCall", "UseSpeakerOnly", "isCallActive"
        };

        /// <summary>
        /// Waiting state of one command.
        /// </summary>
        private class Entry
        {
            public ManualResetEvent ResponseEvent = new ManualResetEvent(false);
            public ManualResetEvent ResultEvent = new ManualResetEvent(false);
            public string XmlString = "";
        }

        private Dictionary<string, Entry> m_dictEntries = new Dictionary<string, Entry>();

        /// <summary>
        /// Registers every command the client sends.
        /// </summary>
        public void AddAll()
        {
            lock (m_dictEntries)
            {
                foreach (string sCommand in l_arrCommands)
                {
                    if (!m_dictEntries.ContainsKey(sCommand))
                    {
                        m_dictEntries.Add(sCommand, new Entry());
                    }
                }
            }
        }

        /// <summary>
        /// True for a registered command name, so its message is a reply and not an event.
        /// </summary>
        public bool isCommand(string sCommand)
        {
            return GetEntry(sCommand) != null;
        }

        /// <summary>
        /// Prepares a command for sending: no reply received yet.
        /// </summary>
        public bool ResetEvents(string sCommand)
        {
            Entry entry = GetEntry(sCommand);
            if (entry == null)
            {
                return false;
            }
            entry.XmlString = "";
            entry.ResponseEvent.Reset();
            entry.ResultEvent.Reset();
            return true;
        }

        public bool WaitResponseEvent(string sCommand, int iTimeout)
        {
            Entry entry = GetEntry(sCommand);
            return entry != null && entry.ResponseEvent.WaitOne(iTimeout, false);
        }

        public bool WaitResultEvent(string sCommand, int iTimeout)
        {
            Entry entry = GetEntry(sCommand);
            return entry != null && entry.ResultEvent.WaitOne(iTimeout, false);
        }

        /// <summary>
        /// XML of the last reply to the command; "" before one arrived.
        /// </summary>
        public string getXmlString(string sCommand)
        {
            Entry entry = GetEntry(sCommand);
            return entry == null ? "" : entry.XmlString;
        }

        public void SetResponseEvents(string sCommand, string sXml)
        {
            Entry entry = GetEntry(sCommand);
            if (entry != null)
            {
                entry.XmlString = sXml;
                entry.ResponseEvent.Set();
            }
        }

        public void SetResultEvents(string sCommand, string sXml)
        {
            Entry entry = GetEntry(sCommand);
            if (entry != null)
            {
                entry.XmlString = sXml;
                entry.ResultEvent.Set();
            }
        }

        private Entry GetEntry(string sCommand)
        {
            Entry entry = null;
            lock (m_dictEntries)
            {
                m_dictEntries.TryGetValue(sCommand, out entry);
            }
            return entry;
        }
    }
}
