/*
 * Carries the data of one journal entry event: a contact, a time, a redirect media type and record
 * ids, all set at construction and exposed through read-only getters. The two filled constructors
 * differ only in whether they store an array of record ids or a single one, and the other field
 * stays null.
 */
using System;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.JournalService
{
    /// <summary>
    /// arguments for a journal entry event
    /// </summary>
    public class JournalReceivedEventArgs : System.EventArgs
    {
        private Contact _contact;
        private System.DateTime _dateTime;
        private string []_recordIds;
        private string _recordId;
        /// <summary>
        /// Starts as an empty string, so the parameterless constructor yields empty rather than
        /// null; the other constructors overwrite it with whatever is passed, null included.
        /// </summary>
        private string _redirectMediaType="";

        /// <summary>
        /// constructor
        /// </summary>
        public JournalReceivedEventArgs()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        public JournalReceivedEventArgs(Contact contact, DateTime dateTime, string redirectMediaType, string [] recordIds)
        {
            _contact = contact;
            _dateTime = dateTime;
            _redirectMediaType = redirectMediaType;
            // Only the array is set here, so RecordId returns null for objects built this way.
            _recordIds = recordIds;
        }

        /// <summary>
        /// constructor
        /// </summary>
        public JournalReceivedEventArgs(Contact contact, DateTime dateTime, string redirectMediaType, string recordId)
        {
            _contact = contact;
            _dateTime = dateTime;
            _redirectMediaType = redirectMediaType;
            // Only the single id is set here, so RecordIds returns null for objects built this
            // way.
            _recordId = recordId;
        }

        /// <summary>
        /// caller id
        /// </summary>
        public Contact Contact
        {
            get{return _contact;}
        }

        /// <summary>
        /// call time
        /// </summary>
        public System.DateTime DateTime
        {
            get{return _dateTime;}
        }

        /// <summary>
        /// redirect media type
        /// </summary>
        public string RedirectMediaType
        {
            get{return _redirectMediaType;}
        }

        /// <summary>
        /// result Ids
        /// </summary>
        public string []RecordIds
        {
            get {return _recordIds; }
        }

        /// <summary>
        /// result Id
        /// </summary>
        public string RecordId
        {
            get {return _recordId; }
        }
    }
}
