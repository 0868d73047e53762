using System;

namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// A named group of the contact list, e.g. "OpenScape". Each group gets a unique Cnt when it
    /// is created.
    /// </summary>
    public class Group
    {
        public event EventHandler NameChanged;
        public event EventHandler CollapseChanged;

        private static int s_iCntLast = 0;

        private readonly int m_iCnt;
        private string m_sName;
        private bool m_bCollapseMain;

        public Group(string sName)
        {
            m_iCnt = System.Threading.Interlocked.Increment(ref s_iCntLast);
            m_sName = sName == null ? "" : sName;
        }

        public int Cnt
        {
            get { return m_iCnt; }
        }

        public string Name
        {
            get { return m_sName; }
            set
            {
                value = value == null ? "" : value;
                if (m_sName == value)
                {
                    return;
                }
                m_sName = value;
                if (NameChanged != null)
                {
                    NameChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// True while the group is shown collapsed in the main contact list.
        /// </summary>
        public bool CollapseMain
        {
            get { return m_bCollapseMain; }
            set
            {
                if (m_bCollapseMain == value)
                {
                    return;
                }
                m_bCollapseMain = value;
                if (CollapseChanged != null)
                {
                    CollapseChanged(this, EventArgs.Empty);
                }
            }
        }

        public override string ToString()
        {
            return m_sName;
        }
    }
}
