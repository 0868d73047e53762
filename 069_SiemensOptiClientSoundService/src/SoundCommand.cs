/*
 * A command whose constructors pass straight to the base Command. It adds virtual setters for
 * Checked, Enabled and Available, so derived sound commands can override how these states change.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SoundService
{
    public class SoundCommand : Command
    {
        #region Constructors and Destructors

        public SoundCommand(string sId, int iOrder, string sText, string sTooltipText) : base(sId, iOrder, sText, sTooltipText)
        {
        }

        public SoundCommand(string sId, int iOrder, string sText, string sTooltipText, CommandParam[] commandParams) : base(sId, iOrder, sText, sTooltipText, commandParams)
        {
        }

        #endregion 

        #region Public Methods

        public virtual void SetCheckedTo(bool bChecked)
        {
            Checked = bChecked;
        }


        public virtual void SetEnabledTo(bool bEnabled)
        {
            Enabled = bEnabled;
        }

        public virtual void SetAvailableTo(bool bAvailable)
        {
            Available = bAvailable;
        }

        #endregion
    }
}
