/*
 * Carries which ActionButtonType was clicked to event handlers; the constructor always overwrites
 * the search default.
 */
using System;

namespace Siemens.OptiClient.PhoneControls
{
    public class ActionButtonEventArgs : EventArgs
    {
        public ActionButtonType type = ActionButtonType.search;
        public ActionButtonEventArgs(ActionButtonType type)
        {
            this.type = type;
        }
    }
}
