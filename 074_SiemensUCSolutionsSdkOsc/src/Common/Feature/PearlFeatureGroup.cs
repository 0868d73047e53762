/*
 * Holds five display switches for the pearl feature. Four default to true, and showErrorWarning
 * defaults to false. The values are fixed at construction, read through is...Enabled getters and
 * rendered by ToString as tag-wrapped text.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class PearlFeatureGroup
    {
        /// <summary>
        /// showErrorWarning is the only switch that starts false, so an instance from the empty
        /// constructor hides error warnings.
        /// </summary>
        private bool showPearl = true, showHelp = true, showInfo = true, showUpdate = true, showErrorWarning = false;

        public PearlFeatureGroup()
        { }

        /// <summary>
        /// Here showInfo comes before showHelp, which is the reverse of the field declaration
        /// order. FeatureSet passes pearl, info, help, update, error warning to match this order.
        /// </summary>
        public PearlFeatureGroup(bool showPearl, bool showInfo, bool showHelp, bool showUpdate, bool showErrorWarning)
        {
            this.showInfo = showInfo;
            this.showHelp = showHelp;
            this.showUpdate = showUpdate;
            this.showPearl = showPearl;
            this.showErrorWarning = showErrorWarning;
        }

        public bool isShowPearlEnabled()
        {
            return showPearl;
        }

        public bool isShowHelpEnabled()
        {
            return showHelp;
        }

        /// <summary>
        /// The method name is spelled exactly as it stands, and callers must use that spelling.
        /// </summary>
        public bool isShowInfonabled()
        {
            return showInfo;
        }

        public bool isShowUpdateEnabled()
        {
            return showUpdate;
        }

        public bool isShowErrorWarningEnabled()
        {
            return showErrorWarning;
        }

        public override string ToString()
        {
            return "\t<PearlFeatureGroup>" +
                    "\t\t<ShowPearl>" + showPearl.ToString() + "</ShowPearl>" +
                    "\t\t<ShowInfo>" + showInfo.ToString() + "</ShowInfo>" +
                    "\t\t<ShowHelp>" + showHelp.ToString() + "</ShowHelp>" +
                    "\t\t<ShowUpdate>" + showUpdate.ToString() + "</ShowUpdate>" +
                    "\t\t<ShowErrorWarning>" + showErrorWarning.ToString() + "</ShowErrorWarning>" +
                    "\t</PearlFeatureGroup>\n";
        }
    }
}
