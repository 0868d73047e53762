using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using System;

namespace Siemens.OptiClient.MailboxService
{
    /// <summary>
    /// The base class for a service to get voicemail messages and the status, wether there are voicemail messages left.
    /// </summary>
    public abstract class VoicemailService : Service
    {
        #region Public events

        /// <summary>
        /// is triggered only when the <see cref="HasVoicemailWaiting"/> property changed.
        /// </summary>
        public event EventHandler HasVoiceMailWaitingChanged;
        
        /// <summary>
        /// is triggered inevitably whenever there is a new voice mail count retrieved.
        /// </summary>
        public event EventHandler VoiceMailCountChanged;
        
        /// <summary>
        /// is triggered only when the voice mail count increased.
        /// </summary>
        public event EventHandler NewVoiceMailReceived;

        #endregion

        #region VoicemailService constructors

        /// <summary>
        /// Constructs an instance of a <see cref="VoicemailService"/> with the given Plugin and name.
        /// </summary>
        public VoicemailService(Plugin plugin, string sName) : base(plugin, sName, "VoicemailService", false)
        {
            // Starts with no waiting voicemail, which agrees with the voicemail count starting at
            // zero.
            hasVoicemailWaiting = false;
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether voicemail is waiting.
        /// </summary>
        /// <value>
        /// <c>true</c> if voicemail is waiting; otherwise, <c>false</c>.
        /// </value>
        public bool HasVoicemailWaiting
        {
            get
            {
                return hasVoicemailWaiting;
            }

            protected set
            {
                // Assigning the same value raises no event, so HasVoiceMailWaitingChanged fires
                // only on a real transition.
                if (hasVoicemailWaiting != value)
                {
                    hasVoicemailWaiting = value;

                    // notify change

                    if (HasVoiceMailWaitingChanged != null)
                    {
                        // Handlers receive null instead of EventArgs.Empty and must not read
                        // members of the argument.
                        HasVoiceMailWaitingChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the voice mail count retrieved.
        /// </summary>
        /// <value>
        /// <c>integer</c> with the count of voicemails waiting.
        /// </value>
        public int VoiceMailCount
        {
            get
            {
                return voicemailCount;
            }

            protected set
            {
                // An unchanged count raises none of the three events, even though the event
                // summary says the count event fires on every retrieval.
                if (voicemailCount != value)
                {
                    // The old count is kept so a rise can be detected after the new value is
                    // stored.
                    int lastVoicemailCount = voicemailCount;

                    voicemailCount = value;

                    // notify change

                    if (VoiceMailCountChanged != null)
                    {
                        // This event runs before HasVoicemailWaiting is updated, so a handler here
                        // still reads the old waiting flag.
                        VoiceMailCountChanged(this, null);
                    }

                    // The waiting flag follows the count: zero means false, any other value,
                    // including a negative one, means true. For example, going from 2 to 0 clears
                    // the flag and raises HasVoiceMailWaitingChanged.
                    if (voicemailCount == 0)
                    {
                        HasVoicemailWaiting = false;
                    }
                    else
                    {
                        HasVoicemailWaiting = true;
                    }

                    // Only a rise counts as a new voicemail. Going from 1 to 3 raises it once;
                    // going from 3 to 1 raises only the count and, where needed, the waiting
                    // events.
                    if (NewVoiceMailReceived != null && voicemailCount > lastVoicemailCount)
                    {
                        NewVoiceMailReceived(this, null);
                    }

                }
            }
        }
        
        /// <summary>
        /// The bool which holds the information whether a voicemail is waiting or not.
        /// </summary>
        private bool hasVoicemailWaiting;

        /// <summary>
        /// The carrying integer as backing field for property <see cref="VoiceMailCount"/>.
        /// </summary>
        private int voicemailCount;
    }
}
