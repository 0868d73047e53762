namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Event argument class for channels changed events.
    /// </summary>
    public class ChannelsChangedInfo
    {
        /// <summary>
        /// The value is stored as given, with no check that the channel count is positive.
        /// </summary>
        private int m_iOutputChannels;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ChannelsChangedInfo(int iOutputChannels)
        {
            m_iOutputChannels = iOutputChannels;
        }

        /// <summary>
        /// Returns the number of output channels.
        /// </summary>
        public int OutputChannels { get { return m_iOutputChannels;} }
    }
}
