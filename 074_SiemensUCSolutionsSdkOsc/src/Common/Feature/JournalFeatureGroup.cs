/*
 * Holds three journal switches: window display, the journal indicator and fetching records. All
 * three default to true and are fixed at construction. ToString renders them as tag-wrapped text
 * for logging.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class JournalFeatureGroup
    {
        private bool showJournalWindow = true, journalIndicator = true, getJournalRecords = true;

        public JournalFeatureGroup()
        { }

        /// <summary>
        /// Arguments map one-to-one, in order, onto the three fields, and FeatureSet passes the
        /// journal configuration values in that same order.
        /// </summary>
        public JournalFeatureGroup(bool showJournalWindow, bool journalIndicator,
            bool getJournalRecords)
        {
            this.showJournalWindow = showJournalWindow;
            this.journalIndicator = journalIndicator;
            this.getJournalRecords = getJournalRecords;
        }

        public bool isShowJournalWindowEnabled()
        {
            return showJournalWindow;
        }

        public bool isJournalIndicatorEnabled()
        {
            return journalIndicator;
        }

        public bool isGetJournalRecordsEnabled()
        {
            return getJournalRecords;
        }

        public override string ToString()
        {
            return "\t<JournalFeatureGroup>" +
                    "\t\t<ShowJournalWindow>" + showJournalWindow.ToString() + "</ShowJournalWindow>" +
                    "\t\t<JournalIndicator>" + journalIndicator.ToString() + "</JournalIndicator>" +
                    "\t\t<GetJournalRecords>" + getJournalRecords.ToString() + "</GetJournalRecords>" +
                    "\t</JournalFeatureGroup>\n";
        }
    }
}
