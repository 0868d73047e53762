/*
 * Builds a bar of buttons for the video service's commands and keeps each button's visibility and
 * the bar's width in step with configuration and command availability. On the first load it
 * creates one left-docked button per command except DTMF, keyed by command Id, and sizes the bar.
 * OnCommandVisibleChanged decides visibility from a per-Id setting, which defaults to true,
 * combined with the command's Available flag. SetCommandValue updates that setting for four known
 * Ids. Each button's VisibleChanged event re-runs the check and then narrows the width to the
 * visible, available buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.VideoService;
using Command = Siemens.OptiClient.Common.Commands.Command;

namespace Siemens.OptiClient.VideoViewer
{
    public class VideoCommandBarControl : BarControl, ICommandValue
    {
        /// <summary>
        /// Ensures the buttons are built only on the first load.
        /// </summary>
        private bool _bLoaded;
        private Trace _trace = new Trace("SOVVW", "VideoViewer.VideoCommandBarControl");
        private VideoService.VideoService _videoService;
        /// <summary>
        /// Configured visibility per command Id. Keys use the exact casing written by
        /// SetCommandValue, and the default comparer is case-sensitive, so a command Id must match
        /// that casing to be affected.
        /// </summary>
        private Dictionary<string, bool> _dictCommandVisible = new Dictionary<string, bool>();
        /// <summary>
        /// One button per command Id. A later command with the same Id replaces the earlier entry
        /// here, while both buttons stay in Controls.
        /// </summary>
        private Dictionary<string, BarControlCommandButton> _dictCommandButton = new Dictionary<string,BarControlCommandButton>();
        private Collections.Generic.List<string> _listCommandIds = new Collections.Generic.List<string>();
        private Collections.Generic.List<string> _listExcludedCommands = new Collections.Generic.List<string>();


        //-----------------------------------------------------------------------------
        //
        //  public VideoCommandBarControl
        //
        //-----------------------------------------------------------------------------
        public VideoCommandBarControl()
            : base()
        {

            // Looked up once per instance; if it is null, InitializeCommand adds no buttons.
            _videoService = PluginManager.GetService(typeof(VideoService.VideoService)) as VideoService.VideoService;

            InitializeComponent();
        }

        //-----------------------------------------------------------------------------
        //
        //  InitializeComponent
        //
        //-----------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.Name = "VideoCommandBarControl";
        }

        //-----------------------------------------------------------------------------
        //
        //  OnCommandVisibleChanged
        //
        //-----------------------------------------------------------------------------
        private void OnCommandVisibleChanged(string sCommandId)
        {
            // per default on the client (especially on the client config form) the cameras should be visible
            // the event is fired on changing the visibility of the cameras within the client config
            bool bValue = true;

            // Ids with no entry keep the default of true.
            if (_dictCommandVisible.ContainsKey(sCommandId))
            {
                bValue = _dictCommandVisible[sCommandId];
            }

            if (_dictCommandButton.ContainsKey(sCommandId))
            {
                // Example: SetCommandValue("preview", false) stores false under "Preview", so that
                // button is hidden even if its command is available. With true stored, an
                // unavailable command still hides it.
                bool bVisible = bValue && _dictCommandButton[sCommandId].Command.Available;

                // Assigning Visible raises the button's VisibleChanged, which calls back into this
                // method. When the re-entered call finds the button already matching, nothing is
                // set again.
                if (bVisible != _dictCommandButton[sCommandId].Visible)
                {
                    if (_trace.IsActive)
                    {
                        _trace.WriteLine(string.Format("_dictCommandButton['{0}'].Visible: {1}, bValue: {2}, Command.Available: {3}.", sCommandId, _dictCommandButton[sCommandId].Visible, bValue, _dictCommandButton[sCommandId].Command.Available));
                    }

                    _dictCommandButton[sCommandId].Visible = bVisible;

                    if (_trace.IsActive)
                    {
                        _trace.WriteLine(string.Format("_dictCommandButton['{0}'].Visible changed to {1}.", sCommandId, bVisible));
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------
        //
        //  OnLoad
        //
        //-----------------------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Later loads only call the base, so buttons are never added twice.
            if (!_bLoaded)
            {
                InitializeCommand();

                // Runs after all buttons exist, so the final width counts only visible, available
                // buttons and replaces the sum ResizeControl computed.
                ResizeWhenInvisibleChanged();
            }

            _bLoaded = true;
        }

        //-----------------------------------------------------------------------------
        //
        //  InitializeCommand
        //
        //-----------------------------------------------------------------------------
        private void InitializeCommand()
        {
            if (_videoService == null)
            {
                if (_trace.IsActive)
                {
                    _trace.WriteLine("VideoService isn't available.");
                }
                return;
            }

            if (_videoService.CommandManager == null)
            {
                if (_trace.IsActive)
                {
                    _trace.WriteLine("VideoService doens't have CommandManager available.");
                }
                return;
            }

            foreach (Command command in _videoService.CommandManager.Items)
            {
                // DTMF never gets a button, whatever its casing.
                if (command.Id.Equals("DTMF", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                // The image key combines the manager and command Id, while the dictionaries use
                // the bare Id.
                string commandId = string.Format("{0}.{1}", command.ManagerId, command.Id);
                Image image = OptiClientSchema.LoadImage(commandId);
                BarControlCommandButton button = new BarControlCommandButton(command, image);
                button.Dock = DockStyle.Left;

                button.VisibleChanged += new EventHandler(CommandButton_VisibleChanged);

                if (_dictCommandButton != null)
                {
                    _dictCommandButton[button.Command.Id] = button;
                }


                Controls.Add(button);
                // Called after the button is added and registered so it finds its entry; setting
                // Visible here may already trigger CommandButton_VisibleChanged.
                OnCommandVisibleChanged(button.Command.Id);  // determine visibility according to the command id via the dictionary _dictCommandVisible
                ResizeControl();
            }
        }

        //-----------------------------------------------------------------------------
        //
        //  ResizeControl
        //
        //-----------------------------------------------------------------------------
        private void ResizeControl()
        {
            // Sums every child's width, hidden ones included, at a fixed height of 30. For
            // example, three 40-pixel buttons give 120 by 30 even if one is hidden.
            int width = 0;
            foreach (Control control in Controls)
            {
                width += control.Width;
            }

            Size = new Size(width, 30);
        }

        //-----------------------------------------------------------------------------
        //
        //  CommandButton_VisibleChanged
        //
        //-----------------------------------------------------------------------------
        private void CommandButton_VisibleChanged(object sender, EventArgs e)
        {
            // Marshals to the control's thread with a blocking Invoke, then returns, so the work
            // below runs once and only on that thread.
            if (InvokeRequired)
            {
                EventHandler del = new EventHandler(CommandButton_VisibleChanged);
                Invoke(del, new object[] { sender, e });
                return;
            }

            // The sender is expected to be a command button, since only those are subscribed in
            // InitializeCommand.
            BarControlCommandButton button = sender as BarControlCommandButton;
            OnCommandVisibleChanged(button.Command.Id);
            ResizeWhenInvisibleChanged();
        }

        //-----------------------------------------------------------------------------
        //
        //  ResizeWhenInvisibleChanged
        //
        //-----------------------------------------------------------------------------
        private void ResizeWhenInvisibleChanged()
        {
            int width = 0;
            // Example: with three 40-pixel buttons and one hidden, Width becomes 80, while the
            // height set by ResizeControl stays.
            foreach (BarControlCommandButton button in _dictCommandButton.Values)
            {
                if (button.Visible && button.Command.Available)
                {
                    width += button.Width;
                }
            }
            Width = width;
        }

        //-----------------------------------------------------------------------------
        //
        //  ExcludedCommands
        //
        //-----------------------------------------------------------------------------
        public Collections.Generic.List<string> ExcludedCommands
        {
            // Returns the live list, so callers change it in place.
            get { return _listExcludedCommands; }

        }


        //-----------------------------------------------------------------------------
        //
        //  CreateNewObject
        //
        //-----------------------------------------------------------------------------
        public override BarControl CreateNewObject()
        {
            // The new instance looks up the service itself and starts with empty settings;
            // visibility values set on this instance are not carried over.
            return new VideoCommandBarControl();
        }

        //-----------------------------------------------------------------------------
        //
        //  CommandIds
        //
        //-----------------------------------------------------------------------------
        public Collections.Generic.List<string> CommandIds
        {
            get { return _listCommandIds; }
        }

        //-----------------------------------------------------------------------------
        //
        //  ClickButtonSelector
        //
        //-----------------------------------------------------------------------------
        /// <summary>
        /// The video bar has no selector button to open; only the volume bar has one.
        /// </summary>
        public void ClickButtonSelector()
        {
        }

        /// <summary>
        /// Does nothing, like the parameterless overload.
        /// </summary>
        public void ClickButtonSelector(Form form)
        {
        }

        //-----------------------------------------------------------------------------
        //
        //  SetCommandValue
        //
        //-----------------------------------------------------------------------------
        public void SetCommandValue(string sName, bool bValue)
        {
            // Matching ignores case. Each case writes the dictionary key in fixed casing and
            // reapplies visibility at once. If the buttons don't exist yet, the value waits for
            // InitializeCommand.
            switch (sName.ToLowerInvariant())
            {
                case "changelayout":
                    _dictCommandVisible["ChangeLayout"] = bValue;
                    OnCommandVisibleChanged("ChangeLayout");
                    break;
                case "streaming":
                    _dictCommandVisible["Streaming"] = bValue;
                    OnCommandVisibleChanged("Streaming");
                    break;
                case "preview":
                    _dictCommandVisible["Preview"] = bValue;
                    OnCommandVisibleChanged("Preview");
                    break;
                case "videocall":
                    _dictCommandVisible["VideoCall"] = bValue;
                    OnCommandVisibleChanged("VideoCall");
                    break;
                default:
                    // Any other name throws, so callers may pass only the four names above; a null
                    // name already throws on ToLowerInvariant.
                    throw new NotImplementedException("Invalid parameters on SetCommandValue method: sName='" + sName + "', bValue='" + bValue + "'.");
            }
        }
    }
}
