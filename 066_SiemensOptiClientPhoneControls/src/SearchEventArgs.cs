using System;
using System.Drawing;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// What the user chose in the search panel, its menus and boards: the action, the number,
    /// address or list it applies to (ActionValue), and where it came from.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        private readonly SearchAction m_action;
        private readonly string m_actionValue;
        private readonly Participant m_contact;
        private readonly Point m_point;
        private readonly MenuType m_menuType = MenuType.Hamburger;
        private readonly ConferenceSettingsParticipant[] m_conferenceSettingsParticipant;

        public SearchEventArgs(SearchAction action, string actionValue)
        {
            m_action = action;
            m_actionValue = actionValue;
        }

        public SearchEventArgs(SearchAction action, string actionValue, Participant contact)
            : this(action, actionValue)
        {
            m_contact = contact;
        }

        public SearchEventArgs(SearchAction action, string actionValue, Point point, MenuType menuType = MenuType.Hamburger)
            : this(action, actionValue)
        {
            m_point = point;
            m_menuType = menuType;
        }

        public SearchEventArgs(SearchAction action, string actionValue, ConferenceSettingsParticipant[] conferenceSettingsParticipant)
            : this(action, actionValue)
        {
            m_conferenceSettingsParticipant = conferenceSettingsParticipant;
        }

        public SearchEventArgs(SearchAction action, ConferenceSettingsParticipant[] conferenceSettingsParticipant, MenuType menuType = MenuType.Hamburger)
            : this(action, (string)null, conferenceSettingsParticipant)
        {
            m_menuType = menuType;
        }

        public SearchEventArgs(SearchAction action, ConferenceSettingsParticipant[] conferenceSettingsParticipant, Point point, MenuType menuType)
            : this(action, conferenceSettingsParticipant, menuType)
        {
            m_point = point;
        }

        public SearchAction Action
        {
            get { return m_action; }
        }

        /// <summary>
        /// The number or address to dial, the mail/chat addresses (';' separated) of a group.
        /// </summary>
        public string ActionValue
        {
            get { return m_actionValue; }
        }

        /// <summary>
        /// The contact the action was chosen for; null when it came from typed text.
        /// </summary>
        public Participant Contact
        {
            get { return m_contact; }
        }

        /// <summary>
        /// The screen point of the click, where a make-call menu opens.
        /// </summary>
        public Point Point
        {
            get { return m_point; }
        }

        public MenuType SearchMenuType
        {
            get { return m_menuType; }
        }

        public ConferenceSettingsParticipant[] ConferenceSettingsParticipant
        {
            get { return m_conferenceSettingsParticipant; }
        }

        /// <summary>
        /// The group or team the action was chosen for (edit group/team).
        /// </summary>
        public string GroupTeamId { get; set; }
    }
}
