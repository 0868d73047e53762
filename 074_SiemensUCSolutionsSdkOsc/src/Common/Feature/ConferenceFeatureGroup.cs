/*
 * Holds four conference switches, fixed at construction and read through is...Enabled getters.
 * Three default to true. The fourth, noConferenceInRightClick, defaults to false and works the
 * other way round: true removes the feature instead of enabling it. ToString renders the values as
 * tag-wrapped text for logging.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class ConferenceFeatureGroup
    {
        /// <summary>
        /// noConferenceInRightClick is the only switch that starts false, so by default
        /// conferencing is not suppressed.
        /// </summary>
        private bool noConferenceInRightClick = false, showConferenceWindow = true, startAdhocConference = true,
            createConference = true;

        public ConferenceFeatureGroup()
        { }

        /// <summary>
        /// The arguments are positional bools taken in this order; FeatureSet supplies them from
        /// the conference configuration section in the same order.
        /// </summary>
        public ConferenceFeatureGroup(bool showConferenceWindow, bool startAdhocConference,
            bool createConference, bool noConferenceInRightClick)
        {
            this.showConferenceWindow = showConferenceWindow;
            this.startAdhocConference = startAdhocConference;
            this.createConference = createConference;
            this.noConferenceInRightClick = noConferenceInRightClick;
        }

        public bool isShowConferenceWindowEnabled()
        {
            return showConferenceWindow;
        }

        public bool isStartAdhocConferenceEnabled()
        {
            return startAdhocConference;
        }

        public bool isCreateConferenceEnabled()
        {
            return createConference;
        }

        public bool isNoConferenceInRightClickEnabled()
        {
            return noConferenceInRightClick;
        }

        public override string ToString()
        {
            // Unlike the other tags, the last one starts with a lowercase letter, so any text
            // matching on this output has to use that exact casing.
            return "\t<ConferenceFeatureGroup>" +
                    "\t\t<ShowConferenceWindow>" + showConferenceWindow.ToString() + "</ShowConferenceWindow>" +
                    "\t\t<StartAdhocConference>" + startAdhocConference.ToString() + "</StartAdhocConference>" +
                    "\t\t<CreateConference>" + createConference.ToString() + "</CreateConference>" +
                    "\t\t<noConferenceInRightClick>" + noConferenceInRightClick.ToString() + "</noConferenceInRightClick>" +
                    "\t</ConferenceFeatureGroup>\n";
        }
    }
}
