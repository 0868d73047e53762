/*
 * Shows one button per configured command id and binds each button to the matching command of
 * whichever audio connection has focus. On first load it builds the buttons, subscribes to
 * connection-manager events (undone on dispose) and registers each audio connection's command and
 * audio-state events. Most events re-read the focused connection from AudioConnectionManager and
 * assign it to FocusedConnection, whose setter clears every button and re-binds it from that
 * connection's commands. Removing a single command only clears the button that still shows it.
 * Handlers raised off the UI thread re-invoke themselves on it before they touch any button.
 */
using Siemens.Collections.Generic;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    /// <summary>
    /// Defines a bar control to provide basis commands for calls.
    /// </summary>
    public class CommandBarControl : Plugins.Controls.BarControl
    {
        #region Private Members

        /// <summary>
        /// Saves the commands to show.
        /// </summary>
        private System.Collections.Generic.Dictionary<string,string> _dictCommandsToShow;

        /// <summary>
        /// Saves the command and control mapping.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, BarControlCommandButton> _dictCommands = new System.Collections.Generic.Dictionary<string, BarControlCommandButton>();

        /// <summary>
        /// Saves the initialized state.
        /// </summary>
        private bool _bInitialized = false;

        /// <summary>
        /// Saves the focused connection.
        /// </summary>
        private AudioConnection _focusedConnection = null;
        
        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Defines the constructor.
        /// </summary>
        /// <param name="dictCommandsToShow"></param>
        public CommandBarControl(System.Collections.Generic.Dictionary<string,string> dictCommandsToShow)
        {
            // Maps command ids to the string passed as each button's third constructor argument.
            // Its keys become the keys of _dictCommands and are matched against lowercased command
            // ids.
            _dictCommandsToShow = dictCommandsToShow;

            InitializeComponent();

            // SupportsTransparentBackColor has to be enabled before BackColor is set to
            // Transparent, because Windows Forms rejects a transparent back colour otherwise.
            // Turning Selectable off keeps the bar from taking focus.
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.SetStyle(ControlStyles.Selectable, false);
            this.BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Intiializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CommandBarControl
            // 
            this.MainBarOrder = -90;
            this.Name = "CommandBarControl";
            this.Size = new System.Drawing.Size(164, 28);
            this.ResumeLayout(false);
        }
        #endregion // Constructor

        #region Internal Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialize guards itself, so a repeated load adds no second set of buttons or
            // handlers.
            Initialize();
        }

        /// <summary>
        /// Initializes for the first time.
        /// </summary>
        private void Initialize()
        {
            if (_bInitialized)
                return;

            _bInitialized = true;

            // Buttons are built before any connection is registered, so the first focus assignment
            // below already has buttons to bind to.
            InitializeBarControlButtons();
            InitializeConnectionManager();
            foreach (AudioConnection connection in AudioConnectionManager.AudioConnections)
            {
                RegisterConnection(connection);
            }
            // With no connections, FocusedConnection is not assigned here and no command is bound.
            if (AudioConnectionManager.AudioConnections.Length > 0)
                FocusedConnection = AudioConnectionManager.GetFocusedConnection();
        }

        /// <summary>
        /// Initializes the bar control buttons.
        /// </summary>
        private void InitializeBarControlButtons()
        {
            int iWidth = 0;

            foreach (string id in _dictCommandsToShow.Keys)
            {
                // This check guards Dictionary.Add, which would throw on a key that is already
                // present.
                if (_dictCommands.ContainsKey(id))
                {
                    continue;
                }

                // The image resource name comes from the id, so an id "mute" loads
                // "CallControl.mute".
                BarControlCommandButton control = new BarControlCommandButton(id, OptiClientSchema.LoadImage("CallControl." + id), _dictCommandsToShow[id]);
                control.Dock = DockStyle.Left;

                base.Controls.Add(control);
                // Buttons dock left in the order the keys are enumerated. The bar's width is the
                // sum of their widths, so three 40-pixel buttons give 120, and with no ids the
                // width becomes 0.
                iWidth += control.Width;

                _dictCommands.Add(id, control);
            }

            base.Width = iWidth;
        }

        /// <summary>
        /// Initializes the connection manager.
        /// </summary>
        private void InitializeConnectionManager()
        {
            ConnectionManager.ConnectionAdded   += new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
            ConnectionManager.ConnectionRemoved += new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
            ConnectionManager.ConnectionStateChanged += new ConnectionEventHandler(ConnectionManager_ConnectionStateChanged);
            // Removing a newly created delegate still detaches the handler, because delegates with
            // the same target and method compare equal.
            this.Disposed += (s, args) =>
            {
                ConnectionManager.ConnectionAdded   -= new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
                ConnectionManager.ConnectionRemoved -= new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
                ConnectionManager.ConnectionStateChanged -= new ConnectionEventHandler(ConnectionManager_ConnectionStateChanged);
            };
        }

        private void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            // Invoke blocks until the UI thread has run this same handler with the same arguments,
            // and then the off-thread call simply returns. The other event handlers here follow
            // the same pattern.
            if (this.InvokeRequired)
            {
                this.Invoke(new ConnectionEventHandler(ConnectionManager_ConnectionAdded), new object[] { sender, e });
                return;
            }


            AudioConnection connection = e.Connection as AudioConnection;
            if (connection != null)
            {
                RegisterConnection(connection);
            }

            FocusedConnection = AudioConnectionManager.GetFocusedConnection();
        }

        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ConnectionEventHandler(ConnectionManager_ConnectionRemoved), new object[] { sender, e });
                return;
            }

            // A connection that is not an AudioConnection is not unregistered, but the focus is
            // still refreshed.
            if (e.Connection as AudioConnection != null)
            {
                UnRegisterConnection(e.Connection as AudioConnection);
            }

            FocusedConnection = AudioConnectionManager.GetFocusedConnection();
        }

        private void ConnectionManager_ConnectionStateChanged(object sender, ConnectionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ConnectionEventHandler(ConnectionManager_ConnectionStateChanged), new object[] { sender, e });
                return;
            }

            FocusedConnection = AudioConnectionManager.GetFocusedConnection();
        }

        #endregion // Methods

        #region Internal Properties

        /// <summary>
        /// Gets the focused connection.
        /// </summary>
        private AudioConnection FocusedConnection
        {
            get
            {
                return _focusedConnection; ;
            }
            set
            {
                // The setter re-binds even when the value has not changed, so every event that
                // re-reads focus resets all buttons.
                _focusedConnection = value;
                OnFocusedConnectionChanged();
                
            }
        }

        #endregion // Internal Properties

        #region Event Handling

        private void OnFocusedConnectionChanged()
        {
            // With no focused connection, every button is left without a command.
            if (FocusedConnection == null)
            {
                ClearCommands();
                return;
            }

            // Only commands present on the connection are written to buttons. A button whose
            // command is missing is left without a command.
            ClearCommands();
            foreach (Command command in FocusedConnection.CommandManager.Items)
            {
                OnCommandAdded(command);
            }
        }

        private void RegisterConnection(AudioConnection connection)
        {
            if (connection == null)
                return;

            // These handlers are marshalled to the UI thread before they update buttons.
            connection.CommandManager.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(CommandManager_ItemAdded);
            connection.CommandManager.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(CommandManager_ItemRemoved);
            connection.AudioStateChanged += new EventHandler(AudioConnection_AudioStateChanged);
        }

        private void AudioConnection_AudioStateChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(AudioConnection_AudioStateChanged), new object[] { sender, e });
                return;
            }

            // A change in audio state can move focus to another connection, so focus is read
            // again.
            FocusedConnection = AudioConnectionManager.GetFocusedConnection();
        }

        private void UnRegisterConnection(AudioConnection connection)
        {
            if (connection == null)
                return;

            connection.CommandManager.ItemAdded   -= new DictionaryManager<string, Command>.ItemEventHandler(CommandManager_ItemAdded);
            connection.CommandManager.ItemRemoved -= new DictionaryManager<string, Command>.ItemEventHandler(CommandManager_ItemRemoved);
            connection.AudioStateChanged -= new EventHandler(AudioConnection_AudioStateChanged);
        }

        private void CommandManager_ItemAdded(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DictionaryManager<string, Command>.ItemEventHandler(CommandManager_ItemAdded), new object[] { sender, e });
                return;
            }

            // An added command triggers a full re-bind through the setter instead of binding only
            // that command.
            FocusedConnection = AudioConnectionManager.GetFocusedConnection();
        }

        private void CommandManager_ItemRemoved(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DictionaryManager<string, Command>.ItemEventHandler(CommandManager_ItemRemoved), new object[] { sender, e });
                return;
            }

            // Only the removed command is handled here, and focus is not read again.
            OnCommandRemoved(e.Value);
        }

        /// <summary>
        /// Puts a command of the focused connection on its button.
        /// </summary>
        private void OnCommandAdded(Command command)
        {
            // change command, if displayed command changes
            if (_dictCommands.ContainsKey(command.Id.ToLowerInvariant()))
            {
                // The lookup uses the lowercased id against the dictionary's default
                // case-sensitive comparer. A key "mute" therefore matches command ids "Mute" or
                // "MUTE", while a key containing capitals matches no id.
                _dictCommands[command.Id.ToLowerInvariant()].Command = command;
            }
        }

        private void OnCommandRemoved(Command command)
        {
            // change command, if displayed command .changed
            if (_dictCommands.ContainsKey(command.Id.ToLowerInvariant())&&(_dictCommands[command.Id.ToLowerInvariant()].Command == command))
            {
                // The button is cleared only while it still holds this command, so removing a
                // command that was already replaced leaves the newer one in place.
                _dictCommands[command.Id.ToLowerInvariant()].Command = null;
            }
        }

        private void SetFocusedConnectionCommands()
        {
            // Unlike OnFocusedConnectionChanged, this binds without clearing first. A button whose
            // id has no command on the connection keeps whatever command it had.
            AudioConnection connection = AudioConnectionManager.GetFocusedConnection();
            if (connection == null)
            {
                ClearCommands();
                return;
            }

            foreach (Command command in connection.CommandManager.Items)
            {
                string id = command.Id.ToLowerInvariant();
                // change command, if displayed command .changed
                if (_dictCommands.ContainsKey(id))
                {
                    _dictCommands[id].Command = command;
                }
            }
        }

        /// <summary>
        /// Clears the displayed commands.
        /// </summary>
        private void ClearCommands()
        {
            // Only the bound commands are cleared; the buttons stay in place with their images and
            // sizes.
            foreach (BarControlCommandButton control in _dictCommands.Values)
            {
                control.Command = null;
            }
        }

        /// <summary>
        /// The new control receives the same dictionary instance, not a copy of it.
        /// </summary>
        public override Plugins.Controls.BarControl CreateNewObject()
            => new CommandBarControl(_dictCommandsToShow);
        #endregion // Event Handling
    }
}
