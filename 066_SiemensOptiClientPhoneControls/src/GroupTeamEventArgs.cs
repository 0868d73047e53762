using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// Group Team event args
    /// </summary>
    public class GroupTeamEventArgs : EventArgs
    {
        /// <summary>
        /// These values are fixed at construction. The id may be null when the sending button's
        /// GroupTeamId was never set.
        /// </summary>
        private readonly string m_groupTeamId;
        private readonly SelectionType m_selectedType;
        
        /// <summary>
        /// Creates the event args for a group team
        /// </summary>
        /// <param name="groupTeamId">The group team id</param>
        /// <param name="type">The selection type of the group team</param>
        public GroupTeamEventArgs(string groupTeamId, SelectionType type)
        {
            m_groupTeamId = groupTeamId;
            m_selectedType = type;
        }

        /// <summary>
        /// Provides the group team Id
        /// </summary>
        public string GroupTeamId
        {
            get { return m_groupTeamId; }
        }
        
        /// <summary>
        /// Provides the selection type of the group team
        /// </summary>
        public SelectionType SelectedType
        {
            get { return m_selectedType; }
        }
    }
}
