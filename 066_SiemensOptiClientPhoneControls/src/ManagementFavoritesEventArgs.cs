/*
 * Carries one row action and the id it applies to, from a favorites management row to its handler;
 * both values are fixed at construction.
 */
using System;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// A row of the favorites management was shown, hidden or selected.
    /// </summary>
    public class ManagementFavoritesEventArgs : EventArgs
    {
        private readonly ManagementFavoritesAction m_action;
        private readonly string m_groupTeamId;

        public ManagementFavoritesEventArgs(ManagementFavoritesAction action, string groupTeamId)
        {
            m_action = action;
            m_groupTeamId = groupTeamId;
        }

        public ManagementFavoritesAction Action
        {
            get { return m_action; }
        }

        /// <summary>
        /// The id keys GroupTeamHideList and GroupTeamOrderList and is stored as given, null
        /// included.
        /// </summary>
        public string GroupTeamId
        {
            get { return m_groupTeamId; }
        }
    }
}
