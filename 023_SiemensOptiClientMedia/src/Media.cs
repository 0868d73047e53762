/*
 * Wraps one media type as a command named after that type, and exposes internal setters that let
 * the media manager change its state.
 */
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Media
{
    public class Media : Command
    {
        #region Constructor
        public Media(MediaTypes eMediaType, string sText, string sTooltipText) : base(eMediaType.ToString(), 0, sText, sTooltipText)
        {
            m_eMediaType = eMediaType;

            // New media start checked; SetMedia then overwrites this with its own bChecked
            // argument.
            Checked = true;
        }
        #endregion

        #region Mediatype read access property
        public MediaTypes MediaType => m_eMediaType;
        private MediaTypes m_eMediaType = MediaTypes.Invalid;
        #endregion

        #region Internal methods
        /// <summary>
        /// These setters are internal, so only code in this assembly, such as
        /// MediaManager.SetMedia, can change a media's state.
        /// </summary>
        internal void SetEnabledTo2(bool bEnabled)
        {
            Enabled = bEnabled;
        }

        internal void SetCheckedTo2(bool bChecked)
        {
            Checked = bChecked;
        }

        internal void SetTextTo2(string sText)
        {
            Text = sText;
        }

        internal void SetTooltipTextTo2(string sTooltipText)
        {
            TooltipText = sTooltipText;
        }

        #endregion
    }
}
