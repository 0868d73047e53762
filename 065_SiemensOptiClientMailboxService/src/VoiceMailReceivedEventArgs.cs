using System;


namespace Siemens.OptiClient.MailboxService
{
    /// <summary>
    /// It is passed if a voice mail is received.
    /// Its purpose is to hold newest date time of mailbox message.
    /// </summary>
    public class VoiceMailReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructs a <see cref="VoiceMailReceivedEventArgs"/> object with no initial content.
        /// </summary>
        public VoiceMailReceivedEventArgs()
        {
            
        }

        /// <summary>
        /// Constructs a <see cref="VoiceMailReceivedEventArgs"/> object with the given values.
        /// </summary>
        /// <param name="dateTimeOfLastVoiceMail">Last received voice mail date time.</param>
        public VoiceMailReceivedEventArgs(DateTime dateTimeOfLastVoiceMail)
        {
            // The parameterless constructor leaves this field at DateTime.MinValue, so handlers
            // cannot tell "no time given" from a real value except by that default.
            _dateTimeOfLastVoiceMail = dateTimeOfLastVoiceMail;
        }

        /// <summary>
        /// Gets date time of last received voice mail.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                // Returns the stored time unchanged; the shown code does not convert it to local
                // or UTC time.
                return _dateTimeOfLastVoiceMail;
            }
        }

        /// <summary>
        /// Date time of the last received voice mail.
        /// </summary>
        private DateTime _dateTimeOfLastVoiceMail;
    }
}
