/*
 * Shows one Command as a 26x26 image button in a bar. Clicking it runs the command, but first
 * gathers any input the command needs through a DTMF popup or input boxes. Dragging it hands the
 * command to a drop target as XML. The command's Available, Enabled and TooltipText events drive
 * the panel's visibility, the button's enabled state and the balloon tooltip. Those handlers are
 * attached only while a window handle exists and are moved onto the UI thread with Invoke. Setting
 * Command swaps the subscriptions and refreshes the state, and handle creation and destruction
 * attach and detach them for the current command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.Windows.Forms;

using Siemens.OptiClient.Base.Interoperation;
using Siemens.Runtime;

using Button = Siemens.OptiClient.Forms.Button;
using Panel = Siemens.OptiClient.Forms.Panel;
using String = System.String;
using Trace = Siemens.Platform.Trace;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    [LngText(false)]
    public class BarControlCommandButton : Panel
    {

        /// <summary>
        /// Set to the command id in the constructor before LoadImage runs, so image ids take the
        /// form "id.id".
        /// </summary>
        private String m_sImagePreffix = "";
        private String _sCommandId = string.Empty;
        /// <summary>
        /// Cached tooltip text: it starts as the constructor argument and is replaced by the
        /// command's text whenever TooltipTextChanged is handled.
        /// </summary>
        private String _sTooltipText;
        /// <summary>
        /// Gates RegisterEvents, UnRegisterEvents and OnCommandChanged. Command handlers are
        /// attached only while a handle exists, and the same flag check on both sides keeps attach
        /// and detach balanced.
        /// </summary>
        private Boolean _bHandleCreated = false;
        private Command _command = null;
        private Button _button = null;
        private System.Windows.Forms.ToolTip _tooltip = null;
        private Trace _trace = new Trace("SOWND", "Controls.BarControl");
        /// <summary>
        /// Press point of the last left button down, in this control's coordinates.
        /// BarButton_MouseMove measures drag distance from it.
        /// </summary>
        private Point m_pointMouseLeftDown = Point.Empty;
        /// <summary>
        /// System drag threshold. A move of at least its width or its height from the press point
        /// starts a drag.
        /// </summary>
        private Size m_sizeDrag = SystemInformation.DragSize;
        /// <summary>
        /// The open DTMF popup, or null. Its presence makes a DTMF click close the popup instead of
        /// opening another.
        /// </summary>
        private DtmfInputForm _dtmfInputForm = null;

        private WindowsFormsSynchronizationContext m_context = new WindowsFormsSynchronizationContext();

        /// <summary>
        /// Chains with no image and empty tooltip text, so the image is loaded from disk by command
        /// id.
        /// </summary>
        public BarControlCommandButton(String scommandId)
            : this(scommandId, null, String.Empty)
        {

        }

        public BarControlCommandButton(String sCommandId, Image image, String sTooltipText)
        {
            _sTooltipText = sTooltipText;
            _sCommandId = sCommandId;
            // Must be set before LoadImage below, which builds the file id from it.
            m_sImagePreffix = sCommandId;

            _tooltip = new System.Windows.Forms.ToolTip();
            _tooltip.BackColor = OptiClientSchema.BackColorActive;
            _tooltip.IsBalloon = true;
            _tooltip.ShowAlways = true;
            _tooltip.Active = true;

            _button = new Button();
            _button.Dock = System.Windows.Forms.DockStyle.Fill;

            // With no supplied image, LoadImage looks for "<id>.<id>" under the application's
            // Images folder; for id "dtmf" that is "dtmf.dtmf".
            if (image == null)
            {
                _button.BackImage = LoadImage(sCommandId);
            }
            else
            {
                _button.BackImage = image;
            }
            // Starts disabled, and only Command_EnabledChanged turns it on once a command with
            // Enabled true is attached and a handle exists.
            _button.Enabled = false;
            _button.TabStop = false;
            _button.BackgroundType = ButtonBackgroundTypes.HighlightOnMouseOver;
            _button.Visible = true;
            _button.Click += new EventHandler(buttonBarButton_Click);
            _button.DragStart += new EventHandler(buttonBarButton_DragStart);
            _button.QueryContinueDrag += new QueryContinueDragEventHandler(buttonBarButton_QueryContinueDrag);
            // The button's mouse down and up are forwarded to this panel's own events.
            // BarButton_MouseDown therefore records the press point even when the press lands on
            // the child button.
            _button.MouseDown += new MouseEventHandler(buttonBarButton_MouseDown);
            _button.MouseUp += new MouseEventHandler(buttonBarButton_MouseUp);
            _tooltip.SetToolTip(_button, this._sTooltipText);
            MouseMove += new MouseEventHandler(BarButton_MouseMove);
            MouseDown += new MouseEventHandler(BarButton_MouseDown);
            _button.MouseHover += new EventHandler(_button_MouseHover);
            HandleCreated += new EventHandler(BarControlCommandButton_HandleCreated);
            // Reading Handle creates the window handle if it does not exist yet. The handler then
            // marks the handle as created; with no command attached, it only leaves the button
            // disabled.
            if (this.Handle.ToInt32() != 0)
            {
                BarControlCommandButton_HandleCreated(this, EventArgs.Empty);
            }
            HandleDestroyed += new EventHandler(BarControlCommandButton_HandleDestroyed);

            Size = new Size(26, 26);
            base.TabStop = false;
            Controls.Add(_button);
            base.Enabled = true;
        }

        private void _button_MouseHover(object sender, EventArgs e)
        {
            // Rebuilds the tooltip from the command's current text. Turning Active off and on
            // makes the control show the new text on this hover.
            if (_tooltip != null)
            {
                _tooltip.RemoveAll();
                _tooltip.SetToolTip(_button, _command.TooltipText);
                _tooltip.Active = false;
                _tooltip.Active = true;
            }
        }

        private void BarControlCommandButton_HandleCreated(Object sender, EventArgs e)
        {
            _bHandleCreated = true;
            RegisterEvents(_command);
            OnCommandChanged();
        }

        private void BarControlCommandButton_HandleDestroyed(Object sender, EventArgs e)
        {
            _bHandleCreated = false;
            UnRegisterEvents(_command);
        }

        protected virtual void OnInvokeCommand()
        {
            if (_trace.IsActive) _trace.Enter("OnInvokeCommand");
            bool bProcess = false;

            // Disabling the button while dialogs or popups are open keeps a second click from
            // starting another invocation. The prior state is restored afterwards.
            Boolean bIsCommandEnabled = _button.Enabled;
            _button.Enabled = false;

            // Nothing runs unless a command is attached and it is both available and enabled.
            if (_command != null && _command.Available && _command.Enabled)
            {

                // Compared in lower case, so ids such as "Dtmf" or "DTMF" take the DTMF path.
                switch (_command.Id.ToLowerInvariant())
                {

                    case "dtmf":
                        bProcess = ProcessDTMFCommand(_command);
                        break;

                    case "transferto":
                        bProcess = ProcessNameOrNumber(_command);
                        break;

                    default:
                        bProcess = ProcessInputBox(_command);
                        break;
                }
                // A true result means the helper already handled the click, or the user cancelled;
                // only false lets the command run.
                if (bProcess == false)
                {
                    if (_trace.IsActive) _trace.WriteLine("Invoking the Command[{0}]...", _command.ToString());
                    _command.Invoke();
                }
            }
            _button.Enabled = bIsCommandEnabled;
            if (_trace.IsActive) _trace.Leave("OnInvokeCommand");
        }

        /// <summary>
        /// Prompts once per parameter, in order, and stores each entry in the parameter's Value. A
        /// cancel returns true so OnInvokeCommand skips the command. Otherwise it returns false and
        /// the command runs with the filled parameters; a command with no parameters runs at once.
        /// </summary>
        private bool ProcessInputBox(Command command)
        {
            if (_trace.IsActive) _trace.Enter("ProcessInputBox", command);
            bool bProcessed = false;
            foreach (CommandParam p in command.Params)
            {
                String sInputText = "";
                DialogResult dResult = Inputbox.Show(this, _command.Text, p.Text, ref sInputText,
                            p.MinLength, p.MaxLength, p.CharacterCasing, p.CharacterRestriction,
                            p.CharacterRestrictionsAlsoAllowed, p.CharacterRestrictionsAlsoRestricted);
                if (dResult != DialogResult.OK)
                {
                    if (_trace.IsActive) _trace.Leave("ProcessInputBox", true);
                    return true;
                }
                p.Value = sInputText;
            }
            if (_trace.IsActive) _trace.Leave("ProcessInputBox", bProcessed);
            return bProcessed;
        }


        /// <summary>
        /// Always returns false, so "transferto" commands run directly without any prompt.
        /// </summary>
        private bool ProcessNameOrNumber(Command command)
        {
            if (_trace.IsActive) _trace.Enter("ProcessNameOrNumber", command);
            if (_trace.IsActive) _trace.WriteLine("ProcessNameOrNumber does nothing...", command);
            bool bProcessed = false;

            if (_trace.IsActive) _trace.Leave("ProcessNameOrNumber", command);
            return bProcessed;
        }

        private Boolean ProcessDTMFCommand(Command command)
        {
            bool bProcessed = false;
            if (_trace.IsActive) _trace.Enter("ProcessDTMFCommand", command);

            #region DTMF processing of connection

            // Prefers the focused connection's own command. When that yields null, it falls back
            // to the last audio connection in the list that offers a "Dtmf" command.
            AudioConnection audioConnection = GetFocusedConnection(command);
            if (audioConnection == null)
            {
                Boolean bAudioConnectionNotFound = true;
                foreach (Connection connection in ConnectionManager.Connections)
                {
                    AudioConnection audioCon = connection as AudioConnection;
                    if (audioCon != null && audioCon.CommandManager.ContainsKey("Dtmf"))
                    {
                        if (_trace.IsActive) _trace.WriteLine("ProcessDTMFCommand", command);
                        audioConnection = connection as AudioConnection;
                        if (audioConnection != null)
                        {
                            bAudioConnectionNotFound = false;
                        }
                    }
                }
                if (bAudioConnectionNotFound == false)
                {
                    if (_trace.IsActive) _trace.WriteLine("ProcessDTMFCommand - Connection with DTMF found - Command[{0}]", command);
                }
                else
                {
                    if (_trace.IsActive) _trace.WriteLine("Command[{0}] object doesn't belong to the Focused Connection", command);
                    // No connection can take DTMF, so false is returned and OnInvokeCommand
                    // invokes the command directly.
                    return bProcessed;

                }
            }

            // A second click while the popup is open closes it. The FormClosed handler is detached
            // first so the closing does not run DtmfInputForm_FormClosed, and true keeps the
            // command from being invoked.
            if (_dtmfInputForm != null)
            {
                _dtmfInputForm.FormClosed -= new FormClosedEventHandler(DtmfInputForm_FormClosed);
                _dtmfInputForm.ClosePopup();
                _dtmfInputForm = null;
                return true;
            }

            if (audioConnection != null)
            {
                if (audioConnection != null)
                {
                    _dtmfInputForm = new DtmfInputForm();

                    _dtmfInputForm.FormClosed += new FormClosedEventHandler(DtmfInputForm_FormClosed);
                    PopupFormStartPositon popupFormStart = PopupFormStartPositon.STARTAT_BUTTON_ABOVE;
                    // If the button's screen top plus the popup height passes the screen bottom,
                    // the left-aligned start is used and the popup is made topmost. For example, Y
                    // 1000 plus height 200 is 1200, which passes a bottom of 1080.
                    if (_button.PointToScreen(_button.Location).Y + _dtmfInputForm.Height >
                        Screen.GetBounds(this).Bottom)
                    {
                        popupFormStart = PopupFormStartPositon.STARTAT_BUTTON_ABOVE_LEFTALIGN;
                        _dtmfInputForm.TopMost = true;
                    }

                    _dtmfInputForm.ShowPopup(audioConnection, command, (Control)this._button,
                                            this._button.FindForm(), popupFormStart);
                    bProcessed = true;
                }
            }
            if (_trace.IsActive) _trace.Leave("ProcessDTMFCommand", command);
            return bProcessed;
            #endregion
        }

        /// <summary>
        /// When the popup closes because the user clicked this button, the reference is kept so
        /// that click's ProcessDTMFCommand sees it and treats the click as a close. A close from
        /// anywhere else clears the reference so the next click opens a new popup.
        /// </summary>
        private void DtmfInputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Point ptMousePosAtKlick = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            Rectangle buttonArea = this.RectangleToScreen(_button.ClientRectangle);
            if (buttonArea.Contains(ptMousePosAtKlick))
            {
                _trace.WriteLine("DTMF form event will be handled on ProcessDTMFCommand!");
            }
            else
            {
                _dtmfInputForm.FormClosed -= new FormClosedEventHandler(DtmfInputForm_FormClosed);
                _dtmfInputForm = null;
            }
        }

        /// <summary>
        /// Returns the focused connection only if it owns this very command instance. When any
        /// connection offers "TeamPickUp", the last audio connection without it is returned
        /// instead, and that may be null.
        /// </summary>
        private AudioConnection GetFocusedConnection(Command command)
        {
            if (_trace.IsActive) _trace.Enter("GetFocusedConnection", command);
            AudioConnection focusedConnection = AudioConnectionManager.GetFocusedConnection();
            if (focusedConnection == null)
            {
                return null;
            }

            // Records whether any audio connection offers "TeamPickUp". Meanwhile ownConnection
            // ends up as the last audio connection without it.
            bool bTeamConnectionExists = false;
            AudioConnection ownConnection = null;
            foreach (Connection con in ConnectionManager.Connections)
            {
                AudioConnection ownCon = con as AudioConnection;
                if (ownCon != null && ownCon.CommandManager.ContainsKey("TeamPickUp"))
                    bTeamConnectionExists = true;
                else if (ownCon != null)
                    ownConnection = ownCon;
            }

            if (bTeamConnectionExists)
            {
                if (_trace.IsActive) _trace.Leave("GetFocusedConnection - There is a Team connection, return the other connection", ownConnection);
                return ownConnection;
            }

            // Is this command part of the focused connection Commands?
            Command connectionCommand = focusedConnection.CommandManager.GetCommand(command.Id);
            if (connectionCommand == command)
            {
                if (_trace.IsActive) _trace.Leave("GetFocusedConnection", focusedConnection);
                return focusedConnection;
            }
            if (_trace.IsActive) _trace.Leave("GetFocusedConnection", "NULL");
            return null;
        }

        #region Command

        public Command Command
        {
            get { return _command; }
            set
            {
                // Assigning the same command again does nothing. A new one has its handlers moved
                // from the old command to the new one, and visibility and enabled state are
                // refreshed.
                if (_command != value)
                {
                    UnRegisterEvents(_command);
                    _command = value;
                    RegisterEvents(_command);
                    OnCommandChanged();
                }
            }
        }

        private void RegisterEvents(Command command)
        {
            if (command == null) return;
            if (_bHandleCreated == false) return;
            command.AvailableChanged += Command_AvailableChanged;
            command.EnabledChanged += Command_EnabledChanged;
            command.TooltipTextChanged += Command_TooltipTextChanged;
        }

        private void UnRegisterEvents(Command command)
        {
            if (command == null) return;
            if (_bHandleCreated == false) return;
            command.AvailableChanged -= Command_AvailableChanged;
            command.EnabledChanged -= Command_EnabledChanged;
            command.TooltipTextChanged -= Command_TooltipTextChanged;
        }

        /// <summary>
        /// Pulls the current Available and Enabled values once, because the change events only
        /// report later changes. It does nothing without a handle.
        /// </summary>
        private void OnCommandChanged()
        {
            if (_bHandleCreated == false) return;
            Command_AvailableChanged(this, EventArgs.Empty);
            Command_EnabledChanged(this, EventArgs.Empty);
        }

        private void Command_AvailableChanged(object sender, System.EventArgs e)
        {
            if (_command == null) return;
            // Command events may come from another thread. Invoke reruns the handler on the UI
            // thread, which needs the handle that RegisterEvents waits for.
            if (InvokeRequired)
                Invoke(new EventHandler(Command_AvailableChanged), sender, e);
            else
                Visible = _command.Available;
        }

        private void Command_EnabledChanged(object sender, System.EventArgs e)
        {
            if (InvokeRequired)
                Invoke(new EventHandler(Command_EnabledChanged), sender, e);
            else
            {
                // With no command, the button is forced off, so a cleared Command leaves an inert
                // cell.
                if (_command == null)
                    _button.Enabled = false;
                else
                    _button.Enabled = _command.Enabled;
            }
        }

        private void Command_TooltipTextChanged(object sender, System.EventArgs e)
        {
            if (InvokeRequired)
                Invoke(new EventHandler(Command_TooltipTextChanged), sender, e);
            else
            {
                // Replaces the ToolTip component with a freshly configured one rather than only
                // changing its text.
                _tooltip.RemoveAll();
                _tooltip = new System.Windows.Forms.ToolTip();
                _tooltip.BackColor = OptiClientSchema.BackColorActive;
                _tooltip.IsBalloon = true;
                _tooltip.ShowAlways = true;
                _tooltip.Active = true;
                this.ToolTipText = "";
                if (_command == null)
                {
                    this.ToolTipText = _sTooltipText;
                    _tooltip.SetToolTip(_button, _sTooltipText);
                }
                else
                {
                    _sTooltipText = _command.TooltipText;
                    // An empty command tooltip leaves both tooltips blank, although the empty text
                    // is still cached in _sTooltipText.
                    if (String.IsNullOrEmpty(_command.TooltipText) == false)
                    {
                        this.ToolTipText = _sTooltipText;
                        _tooltip.SetToolTip(_button, _command.TooltipText);
                    }
                }
            }
        }

        #endregion

        private void buttonBarButton_Click(object sender, EventArgs e)
        {
            OnInvokeCommand();
            // Toggling Active resets the tooltip after the click, which may have opened dialogs
            // over it.
            _tooltip.Active = false;
            _tooltip.Active = true;
        }

        private void buttonBarButton_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        private void buttonBarButton_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        private void buttonBarButton_DragStart(object sender, EventArgs e)
        {
            // Serializes the current command as XML of the Command source type. The drop target
            // receives that string with all drop effects allowed.
            Encoder encoder = new Encoder(SourceTypes.Command);
            encoder.Add(_command);
            base.DoDragDrop(encoder.ToXml(), System.Windows.Forms.DragDropEffects.All);
        }

        private void buttonBarButton_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
            // Cancels every drag that the inner button runs itself. Dragging goes through this
            // panel's DoDragDrop instead.
            e.Action = System.Windows.Forms.DragAction.Cancel;
        }

        private void BarButton_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Distance from the press point on each axis. With a 4x4 drag size, a press at
                // (10,10) and a move to (14,11) gives 4x1, and the width of 4 starts a drag.
                Size sizeCompare = new Size(
                                Math.Abs(e.X - m_pointMouseLeftDown.X),
                                    Math.Abs(e.Y - m_pointMouseLeftDown.Y));
                if (m_sizeDrag.Width <= sizeCompare.Width ||
                    m_sizeDrag.Height <= sizeCompare.Height)
                {
                    buttonBarButton_DragStart(this, new EventArgs());
                }
            }
        }

        void BarButton_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                m_pointMouseLeftDown = new System.Drawing.Point(e.X, e.Y);
            }
        }

        private Image LoadImage(String sId)
        {
            // Images are read from the "Images" folder next to the application path.
            String sPath = Siemens.Runtime.Application.GetPath() + "Images\\";
            String sImageId = "";
            if (String.IsNullOrEmpty(m_sImagePreffix))
            {
                sImageId = sId;
            }
            else
            {
                sImageId = m_sImagePreffix + "." + sId;
            }

            Image _image = Siemens.Drawing.ImageUtilities.LoadImage(sPath, sImageId);
            return _image;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            this.ToolTipText = _sTooltipText;
            base.OnMouseHover(e);
        }


    }
}
