using System;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.JournalService
{
    /// <summary>
    /// one journal entry: who, when and its record id
    /// </summary>
    public class JournalItem
    {
        private Contact _contact;
        private DateTime _dateTime;
        private string _recordId;

        /// <summary>
        /// constructor
        /// </summary>
        public JournalItem(string recordId, Contact contact, DateTime dateTime)
        {
            _recordId = recordId;
            _contact = contact;
            _dateTime = dateTime;
        }

        /// <summary>
        /// record id
        /// </summary>
        public string RecordId
        {
            get{return _recordId;}
        }

        /// <summary>
        /// caller or callee
        /// </summary>
        public Contact Contact
        {
            get{return _contact;}
        }

        /// <summary>
        /// call time
        /// </summary>
        public DateTime DateTime
        {
            get{return _dateTime;}
        }
    }
}
