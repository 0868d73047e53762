/*
 * Event data that carries an array of Contact objects; the array reference is kept as passed, not
 * copied.
 */
using System;
namespace Siemens.OptiClient.Base.Contacts
{
    public class ContactsEventArgs : EventArgs
    {
        private Contact[] m_acontacts;

        public ContactsEventArgs(Contact[] acontacts)
        {
            m_acontacts = acontacts;
        }

        public Contact[] Contacts
        {
            get
            {
                return m_acontacts;
            }
            // Replaces the array reference, so every later reader of this args instance sees the
            // new array.
            set
            {
                m_acontacts = value;
            }
        }
    }
}
