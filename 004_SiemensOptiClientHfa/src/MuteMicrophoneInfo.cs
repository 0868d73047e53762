namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Mute Microphone Send-Event Argument Type
    /// </summary>
    public class MuteMicrophoneInfo
    {
        /// <summary>
        /// The flag stays false with the one-argument constructor, where both channel counts remain
        /// zero. Check it before trusting InputChannels or OutputChannels.
        /// </summary>
        private bool m_bChannelStateInfo = false;
        private bool m_bMuted;
        private int m_iInputChannels;
        private int m_iOutputChannels;

        public MuteMicrophoneInfo(bool bMuted)
        {
            m_bMuted = bMuted;
        }

        /// <summary>
        /// Only this constructor sets channel counts, and it marks them as valid.
        /// </summary>
        public MuteMicrophoneInfo(bool bMuted, int iInputChannels, int iOutputChannels)
        {
            m_bMuted = bMuted;
            m_iInputChannels = iInputChannels;
            m_iOutputChannels = iOutputChannels;
            // This flag tells a zero channel count that was actually reported apart from one that
            // was never given.
            m_bChannelStateInfo = true;
        }

        /// <summary>
        /// Returns the number of input channels.
        /// </summary>
        public int InputChannels { get { return m_iInputChannels; } }

        /// <summary>
        /// Returns the number of Output channels.
        /// </summary>
        public int OutputChannels { get { return m_iOutputChannels; } }

        /// <summary>
        /// Returns the current mute state
        /// </summary>
        public bool Muted { get { return m_bMuted; } }

        /// <summary>
        /// Returns true if the audio service can provide the current channel state.
        /// </summary>
        public bool ChannelStateInfo { get { return m_bChannelStateInfo; } }
    }
}
