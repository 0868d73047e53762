/*
 * Event arguments that carry an array of contacts; the array passed to the constructor is stored
 * and returned as the same reference.
 */
using System;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.ContactList
{
    public class WorkgroupContactEventArgs : EventArgs
    {
        private Contact[] m_Contacts=null;

        public WorkgroupContactEventArgs(Contact[] contacts)
        {
            m_Contacts = contacts;
        }

        public Contact[] Contacts
        {
            get { return m_Contacts; }
        }
    }
}
