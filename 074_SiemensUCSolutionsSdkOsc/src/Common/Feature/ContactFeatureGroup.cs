/*
 * Holds two switches, one for the contact list window and one for the team window. Both default to
 * true and are fixed once constructed.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class ContactFeatureGroup
    {
        private bool showContactListWindow = true, showTeamWindow = true;

        public ContactFeatureGroup()
        { }

        /// <summary>
        /// The first argument sets the contact list window and the second sets the team window;
        /// FeatureSet passes them in that order.
        /// </summary>
        public ContactFeatureGroup(bool showContactListWindow, bool showTeamWindow)
        {
            this.showContactListWindow = showContactListWindow;
            this.showTeamWindow = showTeamWindow;
        }

        public bool isShowContactListWindowEnabled()
        {
            return showContactListWindow;
        }

        public bool isShowTeamWindowEnabled()
        {
            return showTeamWindow;
        }

        public override string ToString()
        {
            return "\t<ContactFeatureGroup>" +
                    "\t\t<ShowContactListWindow>" + showContactListWindow.ToString() + "</ShowContactListWindow>" +
                    "\t\t<ShowTeamWindow>" + showTeamWindow.ToString() + "</ShowTeamWindow>" +
                    "\t</ContactFeatureGroup>\n";
        }
    }
}
