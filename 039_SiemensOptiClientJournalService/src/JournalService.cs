using Siemens.Runtime;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.JournalService
{
    /// <summary>
    /// base Journal Service
    /// </summary>
    public abstract class JournalService : Service 
    {
        private JournalManager m_managerJournal;

        /// <summary>
        /// Implemented by each concrete service; this base class never reads or enforces it, so any
        /// range check belongs to the subclass.
        /// </summary>
        public abstract int MaxRecords{get;set;}

        /// <summary>
        /// raised when a journal entry has been received
        /// </summary>
        public event System.EventHandler<JournalReceivedEventArgs> JournalReceived;

        /// <summary>
        /// raised when a journal entry has been received
        /// </summary>
        public event System.EventHandler<JournalReceivedEventArgs> JournalReceivedWithArgs;

        /// <summary>
        /// constructor
        /// </summary>
        public JournalService(Plugin plugin, JournalManager managerJournal)
            : base(plugin)
        {
            // Stored as given with no null check; subclasses reach it through the JournalManager
            // property.
            m_managerJournal = managerJournal;
        }

        /// <summary>
        /// journal manager
        /// </summary>
        public JournalManager JournalManager
        {
            get{return m_managerJournal;}
        }

        /// <summary>
        /// request journal item uri
        /// </summary>
        public virtual ResultArgs JournalItemUriRequest(JournalItem journalitem)
        {
            // Default reports failure so a service without journal links answers a request instead
            // of throwing; override to supply the link.
            return new ResultArgs(false);
        }

        /// <summary>
        /// request journal item delete
        /// </summary>
        public virtual ResultArgs JournalItemsDeleteRequest(JournalItem[] ajournalitemsDelete)
        {
            // Default reports failure and deletes nothing; override to remove the given entries.
            return new ResultArgs(false);
        }

        /// <summary>
        /// request journal item delete
        /// </summary>
        public virtual ResultArgs JournalItemsDeleteRequest(System.DateTime datetimeTo)
        {
            // Default reports failure; override to delete entries up to the given time.
            return new ResultArgs(false);
        }

        /// <summary>
        /// raises the JournalReceived event
        /// </summary>
        protected virtual void OnJournalReceived(JournalReceivedEventArgs e)
        {
            // The null test skips raising when no handler is attached, since invoking a null
            // delegate throws.
            if (JournalReceived != null)
            {
                JournalReceived(this, e);
            }
        }

        /// <summary>
        /// raises the JournalReceivedWithArgs event
        /// </summary>
        protected virtual void OnJournalReceivedWithArgs(JournalReceivedEventArgs e)
        {
            // Same null test as OnJournalReceived; the two events are raised independently, so a
            // subclass decides which one or both to raise.
            if (JournalReceivedWithArgs != null)
            {
                JournalReceivedWithArgs(this, e);
            }
        }
    }
}
