namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// A named group of the contact list, e.g. "OpenScape". Each group gets a unique Cnt when it
    /// is created.
    /// </summary>
    public class Group
    {
        public event GroupEventHandler NameChanged;
        public event GroupEventHandler CollapseChanged;

        private static int s_iCntLast = 0;

        private readonly int m_iCnt;
        private string m_sName;
        private CollapseArrow m_eCollapseMain = CollapseArrow.Opened;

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
                    NameChanged(this, new GroupEventArgs(this));
                }
            }
        }

        /// <summary>
        /// Whether the group is shown opened or collapsed in the main contact list.
        /// </summary>
        public CollapseArrow CollapseMain
        {
            get { return m_eCollapseMain; }
            set
            {
                if (m_eCollapseMain == value)
                {
                    return;
                }
                m_eCollapseMain = value;
                if (CollapseChanged != null)
                {
                    CollapseChanged(this, new GroupEventArgs(this));
                }
            }
        }

        public override string ToString()
        {
            return m_sName;
        }
    }
}
