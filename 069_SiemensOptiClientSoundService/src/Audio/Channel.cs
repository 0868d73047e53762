using System;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// A volume of the active audio schema (e.g. the free set or the ringer) on 0..65535; it
    /// sets the mixer line it controls, or keeps the value when it controls none.
    /// </summary>
    public class Channel
    {
        protected ChannelTypes m_channelType;
        protected int m_iVolume;
        protected string m_sText = "";
        private Siemens.Audio.Channel m_channelControlled;

        /// <summary>Raised when the volume changes.</summary>
        public event EventHandler ValueChanged;

        protected Channel()
        {
        }

        public Channel(ChannelTypes channelType, string sText, Siemens.Audio.Channel channelControlled)
        {
            m_channelType = channelType;
            m_sText = sText;
            m_channelControlled = channelControlled;
            m_iVolume = channelControlled != null ? Volume : 32768;
        }

        public ChannelTypes ChannelType
        {
            get { return m_channelType; }
        }

        public string Text
        {
            get { return m_sText; }
        }

        /// <summary>
        /// The text with the sound card the channel belongs to.
        /// </summary>
        public string TooltipText
        {
            get { return m_channelControlled == null ? m_sText : m_sText + " (" + m_channelControlled.TargetName + ")"; }
        }

        /// <summary>
        /// The mixer line the channel sets; null for none.
        /// </summary>
        public Siemens.Audio.Channel ChannelControlled
        {
            get { return m_channelControlled; }
        }

        /// <summary>
        /// The microphones among the sources of the controlled line.
        /// </summary>
        public virtual int NumberMicrophones
        {
            get
            {
                int iCount = 0;
                if (m_channelControlled != null && m_channelControlled.Controls != null)
                {
                    for (int i = 0; i < m_channelControlled.Controls.Count; i++)
                    {
                        if (m_channelControlled.Controls[i].ComponentType == 0x1003) // MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE
                            iCount++;
                    }
                }
                return iCount;
            }
        }

        /// <summary>
        /// The volume on 0..65535, mapped onto the range of the controlled line.
        /// </summary>
        public int Volume
        {
            get
            {
                if (m_channelControlled == null)
                    return m_iVolume;
                int iRange = m_channelControlled.MaxVolume - m_channelControlled.MinVolume;
                return iRange <= 0 ? 0 : (int)((long)(m_channelControlled.Volume - m_channelControlled.MinVolume) * 65535 / iRange);
            }
            set
            {
                int iVolume = Math.Max(0, Math.Min(65535, value));
                if (m_channelControlled != null)
                {
                    int iRange = m_channelControlled.MaxVolume - m_channelControlled.MinVolume;
                    m_channelControlled.Volume = m_channelControlled.MinVolume + (int)((long)iVolume * iRange / 65535);
                    iVolume = Volume;
                }
                if (iVolume == m_iVolume)
                    return;
                m_iVolume = iVolume;
                if (Trace.Active)
                    Trace.WriteLine(m_channelType + " volume set to " + iVolume);
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return m_sText;
        }
    }
}
