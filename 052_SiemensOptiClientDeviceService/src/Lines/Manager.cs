using System;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.DeviceService.Lines
{
    /// <summary>Associates Lines for a Device Service</summary>
    public abstract class Manager : CommandManager
    {
        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        public Manager(string sText)
            : base("Device.Line", sText)
        {
            // Each Line is watched for mode changes while it is in the manager, which keeps
            // Primary and both Preselected modes unique across all lines.
            this.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemAdded);
            this.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemRemoved);
        }

        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        /// <param name="bAddToGlobal">False keeps the manager out of the global list, which holds one manager per id, e.g. for the device of a second provider</param>
        public Manager(string sText, bool bAddToGlobal)
            : base("Device.Line", sText, bAddToGlobal)
        {
            this.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemAdded);
            this.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemRemoved);
        }

        /// <summary>Handles the ItemAdded event of the items collection</summary>
        /// <param name="sender">Object which raised the ItemAdded event</param>
        /// <param name="e">EventData of the ItemAdded event</param>
        private void Manager_ItemAdded(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            Line lineAdded = e.Value as Line;
            if (null == lineAdded) return;

            lineAdded.ModeChanged += new CommandManager.CommandEventHandler(Line_ModeChanged);
            // The check runs once when a line is added, so a newly added Primary line takes that
            // mode away from the line that held it before.
            this.Line_ModeChanged(sender, new CommandEventArgs(e.Value));
        }

        /// <summary>Handles the ItemRemoved event of the items collection</summary>
        /// <param name="sender">Object which raised the ItemRemoved event</param>
        /// <param name="e">EventData of the ItemRemoved event</param>
        private void Manager_ItemRemoved(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            Line lineRemoved = e.Value as Line;
            if (null == lineRemoved) return;

            // This unsubscribes by an equal delegate to the same method on the same instance,
            // which removes the handler added in Manager_ItemAdded.
            lineRemoved.ModeChanged -= new CommandManager.CommandEventHandler(Line_ModeChanged);
        }

        /// <summary>Called after a Line is changed</summary>
        /// <param name="sender">Object which raised the event</param>
        /// <param name="e">EventData</param>
        protected virtual void Line_ModeChanged(object sender, CommandEventArgs e)
        {
            Line line = e.Command as Line;
            if (null == line) return;

            // Each exclusive flag is handled on its own; a line may hold all three, and it takes
            // each one away from every other line.
            if ((line.Mode & Line.Modes.Primary) == Line.Modes.Primary)
            {
                // Remove all others
                foreach (Line lineOther in this.Items)
                {
                    if (lineOther == line) continue;

                    // XOR is safe here only because this branch already knows the flag is set, so
                    // XOR clears it; setting Mode then raises ModeChanged on the other line, which
                    // re-enters this method harmlessly because that line no longer holds the flag.
                    if (0 != (lineOther.Mode & Line.Modes.Primary))
                    {
                        // Mode on this line is set. But this line is primary! Remove other mode
                        lineOther.Mode = lineOther.Mode ^ Line.Modes.Primary;
                    }
                }
            }

            if ((line.Mode & Line.Modes.PreselectedOutgoing) == Line.Modes.PreselectedOutgoing)
            {
                // Remove all others
                foreach (Line lineOther in this.Items)
                {
                    if (lineOther == line) continue;

                    if (0 != (lineOther.Mode & Line.Modes.PreselectedOutgoing))
                    {
                        // Mode on this line is set. But this line is preselected! Remove other mode
                        lineOther.Mode = lineOther.Mode ^ Line.Modes.PreselectedOutgoing;
                    }
                }
            }

            if ((line.Mode & Line.Modes.PreselectedIncoming) == Line.Modes.PreselectedIncoming)
            {
                // Remove all others
                foreach (Line lineOther in this.Items)
                {
                    if (lineOther == line) continue;

                    if (0 != (lineOther.Mode & Line.Modes.PreselectedIncoming))
                    {
                        // Mode on this line is set. But this line is preselected! Remove other mode
                        lineOther.Mode = lineOther.Mode ^ Line.Modes.PreselectedIncoming;
                    }
                }
            }
        }
    }
}
