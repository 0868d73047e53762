/*
 * An immutable event payload carrying the UCGroup that UCGroupCollection added, changed, removed
 * or announced for removal.
 */
using System;
namespace Siemens.OptiClient.Base.Contacts
{
    public class UCGroupEventArgs : EventArgs
    {
        public UCGroupEventArgs(UCGroup ucGroup)
        {
            m_ucGroup = ucGroup;
        }

        public UCGroup UCGroup
        {
            get { return m_ucGroup; }
        }

        private readonly UCGroup m_ucGroup;
    }
}
