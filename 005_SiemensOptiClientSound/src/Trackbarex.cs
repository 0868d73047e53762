/*
 * Trackbar that keeps its position and one audio channel's volume in step both ways. Channel
 * changes copy Volume into Value, and slider moves copy Value into Volume.
 */
using System;
using System.Windows.Forms;
using Siemens.Runtime;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Sound
{
    [LngText(false)] 
    internal class Trackbarex : Siemens.OptiClient.Forms.Trackbar
    {
        private SoundService.Audio.Channel m_channel;

        /// <summary>Constructor</summary>
        internal Trackbarex()
        {
            this.ValueChanged += new Siemens.OptiClient.Forms.ValueChangedEventHandler(Trackbarex_ValueChanged);
        }

        internal void SetChannel(SoundService.Audio.Channel channel)
        {
            // Unhooking the previous channel stops a replaced channel from still moving this
            // slider. A fresh delegate removes the old handler because delegates compare by target
            // and method.
            if ( m_channel != null )
            {
                m_channel.ValueChanged -= new EventHandler(m_channel_ValueChanged);
            }

            m_channel = channel;

            if ( m_channel != null ) 
            {
                m_channel.ValueChanged += new EventHandler(m_channel_ValueChanged);
                // Pulls in the current volume at once, since the channel has not raised an event
                // yet.
                m_channel_ValueChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>Handling changes on volume.</summary>
        private void m_channel_ValueChanged(object sender, EventArgs e)
        {
            this.Value = m_channel.Volume;
        }

        /// <summary>Handling changes on trackbar value.</summary>
        private void Trackbarex_ValueChanged(object sender, EventArgs e)
        {
            // Before SetChannel, or after SetChannel(null), slider moves change nothing.
            if ( m_channel == null ) {
                return;
            }

            m_channel.Volume = this.Value;
        }
    }
}
