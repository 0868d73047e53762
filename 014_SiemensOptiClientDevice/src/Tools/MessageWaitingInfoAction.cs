/*
 * Exposes a device's "MessageWaiting" command as an info action whose visibility follows that
 * command's checked state. The constructor fetches the DeviceService from the plugin manager and
 * scans its existing commands for an Id matching "MessageWaiting" case-insensitively. It then
 * subscribes to the actions manager's add and remove events so it can bind or drop the command
 * later. The add, remove and CheckedChanged handlers post their work through
 * Application.SyncContext, so property changes and their events happen on that context. Run
 * invokes the bound command once one has been found.
 */
using System;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Device.Tools
{
    internal class MessageWaitingInfoAction :
        IInfoAction
    {
        /// <summary>
        /// Nothing in this class changes it, so it stays true unless an outside caller sets it.
        /// </summary>
        private bool _bEnabled = true;
        /// <summary>
        /// Starts hidden; it is only set to true on binding when the command is already
        /// checked, so an unchecked command leaves this default in place until CheckedChanged
        /// fires.
        /// </summary>
        private bool _bVisible = false;
        private string _sText = string.Empty;
        private string _sTooltipText = string.Empty;
        private string _sTooltipTitle = string.Empty;

        private DeviceService.DeviceService _deviceService = null;
        private Command _commandMessageWaiting = null;

        /// <summary>
        /// Binding happens here at once. If the DeviceService cannot be obtained, no command is
        /// bound and no add or remove events are hooked.
        /// </summary>
        public MessageWaitingInfoAction()
        {
            InitializeMessageWaitingIndicator();
        }

        #region IInfoAction Members

        public bool Enabled
        {
            get
            {
                return _bEnabled;
            }
            set
            {
                // Every setter compares before it assigns, so listeners only hear real changes.
                // Assigning the same value twice raises the event once.
                if (_bEnabled != value)
                {
                    _bEnabled = value;
                    OnEnabledChanged();
                }
            }
        }

        private void OnEnabledChanged()
        {
            if (this.EnabledChanged != null)
                this.EnabledChanged(this, new EventArgs());
        }

        public event EventHandler EnabledChanged;

        public string Text
        {
            get
            {
                return _sText;
            }
            set
            {
                if (_sText != value)
                {
                    _sText = value;
                    OnTextChanged();
                }
            }
        }

        private void OnTextChanged()
        {
            if (this.TextChanged != null)
                this.TextChanged(this, new EventArgs());
        }

        public event EventHandler TextChanged;

        public string TooltipText
        {
            get
            {
                return _sTooltipText;
            }
            set
            {
                if (_sTooltipText != value)
                {
                    _sTooltipText = value;
                    OnTooltipTextChanged();
                }
            }
        }

        private void OnTooltipTextChanged()
        {
            if (this.TooltipTextChanged != null)
                this.TooltipTextChanged(this, new EventArgs());
        }

        public event EventHandler TooltipTextChanged;

        public string TooltipTitle
        {
            get
            {
                return _sTooltipTitle;
            }
            set
            {
                if (_sTooltipTitle != value)
                {
                    _sTooltipTitle = value;
                    OnTooltipTitleChanged();
                }
            }
        }

        private void OnTooltipTitleChanged()
        {
            if (this.TooltipTitleChanged != null)
                this.TooltipTitleChanged(this, new EventArgs());
        }

        public event EventHandler TooltipTitleChanged;

        public bool Visible
        {
            get
            {
                return _bVisible;
            }
            set
            {
                if (_bVisible != value)
                {
                    _bVisible = value;
                    OnVisibleChanged();
                }
            }
        }

        private void OnVisibleChanged()
        {
            if (this.VisibleChanged != null)
                this.VisibleChanged(this, new EventArgs());
        }

        public event EventHandler VisibleChanged;

        #endregion

        #region IAction Members

        /// <summary>
        /// Does nothing until a MessageWaiting command has been bound.
        /// </summary>
        public void Run()
        {
            if (_commandMessageWaiting != null)
                _commandMessageWaiting.Invoke();
        }

        #endregion

        private void InitializeMessageWaitingIndicator()
        {
            _deviceService = Plugins.PluginManager.GetService(typeof(DeviceService.DeviceService)) as DeviceService.DeviceService;

            if (_deviceService == null)
                return;

            // Scanning stops at the first match, so only one command is bound even if several ids
            // match.
            foreach (Command command in _deviceService.ActionsManager.Items)
            {
                if (AddMessageWaitingDeviceAction(command))
                    break;
            }

            _deviceService.ActionsManager.ItemAdded += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(ActionsManager_ItemAdded);
            _deviceService.ActionsManager.ItemRemoved += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(ActionsManager_ItemRemoved);
        }

        /// <summary>
        /// Returns true only when the id matches, case-insensitively, and the command is bound.
        /// Text joins the command's text and tooltip: a command with text "Messages" and tooltip "2
        /// new" gives "Messages: 2 new".
        /// </summary>
        private bool AddMessageWaitingDeviceAction(Command command)
        {
            if (String.Compare(command.Id, "MessageWaiting", true) == 0)
            {
                _commandMessageWaiting = command;
                if (_commandMessageWaiting != null)
                {
                    TooltipText = _commandMessageWaiting.TooltipText;
                    Text = String.Format("{0}: {1}", _commandMessageWaiting.Text, _commandMessageWaiting.TooltipText);

                    // Visible is only raised here, never lowered. An unchecked command leaves the
                    // current visibility as it is.
                    if (_commandMessageWaiting.Checked)
                        Visible = true;

                    _commandMessageWaiting.CheckedChanged += new EventHandler(CommandMessageWaiting_CheckedChanged);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs on the thread raising the event, so the id is checked there. The command itself is
        /// then posted as state so that binding happens on the SyncContext.
        /// </summary>
        private void ActionsManager_ItemAdded(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
        {
            if (String.Compare(e.Value.Id, "MessageWaiting", true) != 0)
                return;

            Application.SyncContext.Post(new System.Threading.SendOrPostCallback(ActionsManager_ItemAdded), e.Value);
        }

        /// <summary>
        /// Receives the posted state. The cast guard ignores anything that is not a Command.
        /// </summary>
        private void ActionsManager_ItemAdded(object state)
        {
            Command command = state as Command;

            if (command == null)
                return;

            AddMessageWaitingDeviceAction(command);
        }

        /// <summary>
        /// Reference comparison: only removal of the exact instance currently bound is acted on.
        /// </summary>
        private void ActionsManager_ItemRemoved(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
        {
            if (_commandMessageWaiting != e.Value)
                return;

            Application.SyncContext.Post(new System.Threading.SendOrPostCallback(ActionsManager_ItemRemoved), e.Value);
        }

        /// <summary>
        /// Detaches from the command and hides the indicator. The field still holds the reference
        /// afterwards, so Run keeps targeting that command.
        /// </summary>
        private void ActionsManager_ItemRemoved(object state)
        {
            if (_commandMessageWaiting != null)
                _commandMessageWaiting.CheckedChanged -= new EventHandler(CommandMessageWaiting_CheckedChanged);

            Visible = false;
        }

        /// <summary>
        /// The event args are posted only as state. The posted overload ignores them.
        /// </summary>
        void CommandMessageWaiting_CheckedChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Post(new System.Threading.SendOrPostCallback(CommandMessageWaiting_CheckedChanged), e);
        }

        private void CommandMessageWaiting_CheckedChanged(object state)
        {
            // Checked is read when the posted callback runs, not when the event fired. Visibility
            // therefore reflects the command's state at that later moment.
            Visible = _commandMessageWaiting.Checked;
        }
    }
}
