/*
 * Mirrors a Command on a WinForms button. Setting the Command property moves three change
 * subscriptions from the old command to the new one, then copies the new command's availability,
 * enabled state and text onto the button's Visible, Enabled and Text. A click invokes the command
 * if it is available, then raises the normal Click event.
 */
using Elmerio.Softphone;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using System;
using System.Windows.Forms;

namespace Elmerio.Softphone.InternalControls
{
    /// <summary>
    /// Internal wrapper class for the Command class. This class provides a .NET Button control and connects
    /// it to an underlying Command object.
    /// </summary>
    internal class CommandButton : Button
    {
        private Command _command;

        /// <summary>
        /// This is the underlying command that this object mirrors.
        /// </summary>
        public Command Command
        {
            get { return _command; }
            set
            {
                // Assigning the same command again returns early, so its handlers are not attached
                // a second time.
                if (_command == value)
                    return;

                // Detaches from the old command first, so its later changes no longer update this
                // button and its events no longer hold a reference to it.
                if (_command != null)
                {
                    _command.AvailableChanged -= Command_AvailableChanged;
                    _command.EnabledChanged -= Command_EnabledChanged;
                    _command.TextChanged -= Command_TextChanged;
                }

                _command = value;

                // Assigning null only detaches; the button keeps the last Text, Enabled and
                // Visible values it copied.
                if (_command != null)
                {
                    _command.AvailableChanged += Command_AvailableChanged;
                    _command.EnabledChanged += Command_EnabledChanged;
                    _command.TextChanged += Command_TextChanged;

                    // The handlers fire only on later changes, so they are called once here to
                    // copy the current values; they ignore the sender they are given.
                    Command_AvailableChanged(_command, new EventArgs());
                    Command_EnabledChanged(_command, new EventArgs());
                    Command_TextChanged(_command, new EventArgs());
                }
            }
        }

        #region Private methods

        private void Command_TextChanged(object sender, EventArgs e)
        {
            if (_command != null)
            {
                Text = _command.Text;
            }
        }

        private void Command_EnabledChanged(object sender, EventArgs e)
        {
            if (_command != null)
            {
                Enabled = _command.Enabled;
            }
        }

        private void Command_AvailableChanged(object sender, EventArgs e)
        {
            if (_command != null)
            {
                Visible = _command.Available;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Only Available is checked here, while Enabled is mirrored onto the button itself.
            // Base.OnClick still raises Click even when no command is set or the command did not
            // run.
            if (_command != null && _command.Available)
            {
                _command.Invoke();
            }

            base.OnClick(e);
        }

        #endregion
    }
}
