using System.Collections.Generic;

using Siemens.Audio;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.SoundService.Audio {
    /// <summary>
    /// If the corresponding sound device of the particular group is not found
    /// or cannot be activated then this class will be created.
    /// </summary>
    public class NotFoundController : IController {
        /// <summary>
        /// The only state the class keeps; Text returns it, and ToString returns it wrapped in
        /// parentheses.
        /// </summary>
        private string m_sText = "";

        public NotFoundController(string sText) {
            m_sText = sText;
        }

        public virtual void Dispose() {
        }

        public string Text { get { return m_sText; } }
        public string ActiveDeviceName { get { return ""; } }
        /// <summary>
        /// Builds a new one-element list holding the empty ActiveDeviceName on each call, so
        /// callers get a list with one blank entry rather than an empty list.
        /// </summary>
        public IList<string> DeviceNameList { get { List<string> names = new List<string>(1); names.Add(ActiveDeviceName); return names; } }

        public bool IsAvailable { get { return false; } }
        public bool FreesetAvailable { get { return false; } }
        public bool FreesetButtonVisible { get { return false; } }
        public bool HandsetAvailable { get { return false; } }
        public bool HeadsetAvailable { get { return false; } }
        public bool IsDetectable { get { return false; } }

        /// <summary>
        /// The setter discards its value, so reading this back always gives Channels.None.
        /// </summary>
        public Channels OutChannels { get { return Channels.None; } set {} }

        public Channels InChannel { get { return Channels.None; } }

        public Channel ChannelMicrophone { get { return null; } }
        public Channel ChannelRinger { get { return null; } }
        public Channel ChannelFreeset { get { return null; } }
        public Channel ChannelHandset { get { return null; } }
        public Channel ChannelHeadset { get { return null; } }

        public bool UseRinger { get { return false; } }
        public bool UseMixerForVoice { get { return false; } }
        public bool AllowToSetWaveOutMixerToMax { get {return false; }}
        public bool AllowToSetWaveInMixerToMax { get {return false; }}

        public void Save() {
        }

        /// <summary>
        /// Always returns false, so callers see activation fail; the device names are only read
        /// when tracing is active.
        /// </summary>
        public bool Activate( Device deviceVoiceIn, Device deviceVoiceOut ) {
            if (Trace.Active) {
                TW("Activate - VoiceInDevice = '" + deviceVoiceIn.Name + "' - VoiceOutDevice = '" + deviceVoiceOut.Name + "'");
            }
            return false;
        }

        public void Deactivate() {
            if (Trace.Active) {
                TW("Deactivate");
            }
        }

        public void SetRinging(bool bIsRinging) {
        }

        public void SetRinging(bool bIsRinging, string sRemote) {
        }

        public override string ToString() {
            return "(" + m_sText + ")";
        }

        /// <summary>
        /// Reports failure and changes nothing.
        /// </summary>
        public bool SetAudioChannels(Channels fOutChannels, Channels fInChannels) {
            return false;
        }

        public Channel VolumeChannel() {
            return null;
        }

        /// <summary>
        /// All four volumes read as 32768 and discard writes.
        /// </summary>
        public int RingerVolume { get { return 32768; } set { } }
        public int SpeakerVolume { get { return 32768; } set { } }
        public int HandsetVolume { get { return 32768; } set { } }
        public int HeadsetVolume { get { return 32768; } set { } }
        public bool MicrophoneMute { get { return false; } set { } }

        public void SetMainTrackbar(Trackbar trackbarMain) {
        }

        public void RefreshStatus() {
        }

        public void SetIdleStatus() {
        }

        public void SetClientCapability(CapabilityFlags capabilityFlags) {
        }

        /// <summary>
        /// Writes under the "NOTFC" category; callers check Trace.Active first, so message strings
        /// are only built while tracing.
        /// </summary>
        private void TW(string sMsg) {
            Trace.WriteLine(sMsg, "NOTFC");
        }
    }
}
