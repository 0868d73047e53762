/*
 * Binds an Infragistics state button tool to a Command. The constructor copies the command's text,
 * tooltip, enabled, checked and available state onto the tool and subscribes to the command's
 * change events. Each of those events is forwarded through Application.SyncContext before it
 * updates the tool. The command owns the checked state: when the tool's own Checked changes,
 * OnObjectPropChanged resets it to the command's value. The click handler prompts for parameters
 * and invokes the command only during that reset, and two flags guard these paths against
 * re-entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Runtime;
using Siemens.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;

using Application = Siemens.OptiClient.Runtime.Application;

namespace Siemens.OptiClient.UltraWinToolbars
{
    public class CommandButtonTool : StateButtonTool
    {
        private Command _command;
        /// <summary>
        /// The default image, plus optional images for the checked and unchecked states; SetImage
        /// falls back to the default when a variant is missing.
        /// </summary>
        private Image _image;
        private Image _uncheckedImage;
        private Image _checkedImage;

        public event EventHandler CheckedChanged;

        public CommandButtonTool(Command command) : this(command, null)
        {
        }

        public CommandButtonTool(Command command, Image image)
            : this(command, image, null, null)
        {
        }

        /// <summary>
        /// False only while OnObjectPropChanged writes the command's state back into Checked.
        /// During that time the nested property-change call returns early, and this is also the
        /// only window in which ToolClick acts.
        /// </summary>
        private bool m_bHandleCheckedChanged = true;
        /// <summary>
        /// Cleared while Command_CheckedChanged copies the command's state into the tool, so that
        /// ToolClick does not invoke the command during that update.
        /// </summary>
        private bool m_bHandleToolClick = true;

        /// <summary>
        /// The tool key is ManagerId and Id joined by a dot; for example, manager 3 and id Save
        /// give 3.Save. A null command gives the key unknown.
        /// </summary>
        public CommandButtonTool(Command command, Image image, Image checkedImage, Image uncheckedImage)
            : base(command != null ? "" + command.ManagerId + "." + command.Id : "unknown")
        {
            // With a null command, the failure is reported only when tracing is active. The tool
            // is then left with no command, no images and no event subscriptions, a case the
            // handlers' null checks cover.
            if (command == null)
            {
                if (Trace.Active)
                {
                    Failure.DoFailure("CommandButtonTool: command object can't be null");
                }
                return;
            }
            _command = command;
            _image = image;
            _checkedImage = checkedImage;
            _uncheckedImage = uncheckedImage;

            command.EnabledChanged += Command_EnabledChanged;
            command.CheckedChanged += Command_CheckedChanged;
            command.AvailableChanged += Command_AvailableChanged;
            command.TooltipTextChanged += Command_TooltipTextChanged;
            command.TextChanged += Command_TextChanged;

            // Images not passed in are loaded from the schema by command id, with .Checked and
            // .Unchecked suffixes for the variants. Magenta pixels of each loaded bitmap become
            // transparent.
            if (_image == null)
            {
                _image = OptiClientSchema.LoadImage(command.Id); 
            }
            if (_image!=null)
            {
                ((Bitmap)_image).MakeTransparent(Color.Magenta);
            }
            if (_checkedImage == null)
            {
                _checkedImage = OptiClientSchema.LoadImage(command.Id + ".Checked");
            }
            if (_checkedImage != null)
            {
                ((Bitmap)_checkedImage).MakeTransparent(Color.Magenta);
            }
            if (_uncheckedImage == null)
            {
                _uncheckedImage = OptiClientSchema.LoadImage(command.Id + ".Unchecked");
            }
            if (_uncheckedImage != null)
            {
                ((Bitmap)_uncheckedImage).MakeTransparent(Color.Magenta);
            }

            // The initial state is copied from the command; later changes arrive through the
            // subscribed events.
            SharedProps.Caption = _command.Text;

            SharedProps.ToolTipTitle = _command.Text;
            SharedProps.ToolTipText = _command.TooltipText;

            SharedProps.Enabled = _command.Enabled;
            Checked = _command.Checked;
            SharedProps.Visible = _command.Available;
            Checked = _command.Checked;

            SetImage();

            ToolClick += CommandButtonTool_ToolClick;
        }

        /// <summary>
        /// Chooses the variant matching the command's state when that variant exists, else the
        /// default image, and applies it to the large appearances and the small default appearance.
        /// For example, a checked command with only an unchecked variant shows the default image.
        /// </summary>
        private void SetImage()
        {
            Image image = _image;
            if (_checkedImage!=null && _command!=null && _command.Checked)
            {
                image = _checkedImage;
            }
            if (_uncheckedImage != null && _command != null && !_command.Checked)
            {
                image = _uncheckedImage;
            }

            SharedProps.AppearancesLarge.Appearance.Image = image;
            SharedProps.AppearancesLarge.AppearanceOnRibbonGroup.Image = image;
            SharedProps.AppearancesLarge.AppearanceOnMenu.Image = image;
            SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = image;
            SharedProps.AppearancesSmall.Appearance.Image = image;
        }

        public Command Command
        {
            get
            {
                return _command;
            }
        }

        /// <summary>
        /// Prompts for each parameter in turn, starting from an empty value and applying its
        /// length, casing and character limits. Cancelling any prompt returns without invoking the
        /// command, and values already given for earlier parameters stay assigned.
        /// </summary>
        private void CommandButtonTool_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (_command != null && m_bHandleToolClick && !m_bHandleCheckedChanged)
            {
                if (_command.Params!=null && _command.Params.Length > 0)
                {
                    string value;

                    foreach (CommandParam param in _command.Params)
                    {
                        value = "";
                        if (Inputbox.Show(WindowManager.MainForm, _command.Text, param.Text, ref value,param.MinLength,param.MaxLength, param.CharacterCasing,param.CharacterRestriction,param.CharacterRestrictionsAlsoAllowed,param.CharacterRestrictionsAlsoRestricted) != DialogResult.OK)
                        {
                            return;
                        }
                        param.Value = value;
                    }
                }
                _command.Invoke();
            }
        }

        private void Command_EnabledChanged(object sender, EventArgs e)
        {
            // Forwards to the overload taking state through Application.SyncContext; the event
            // args are passed as state but never read. The other change handlers below follow the
            // same pattern.
            Application.SyncContext.Send(Command_EnabledChanged, e);
        }
        private void Command_EnabledChanged(object state)
        {
            if (_command != null)
            {
                SharedProps.Enabled = _command.Enabled;
            }
        }

        private void Command_CheckedChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Send(Command_CheckedChanged, e);
        }
        /// <summary>
        /// Mirrors the command's checked state into the tool. CheckedChanged is raised only when
        /// the two values differed, and the image is refreshed either way.
        /// </summary>
        private void Command_CheckedChanged(object state)
        {
            if (_command != null)
            {
                m_bHandleToolClick = false;
                if (Checked != _command.Checked)
                {
                    Checked = _command.Checked;
                    OnCheckedChanged();
                }
                SetImage();
                m_bHandleToolClick = true;
            }
        }

        private void Command_TextChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Send(Command_TextChanged, e);
        }
        private void Command_TextChanged(object state)
        {
            if (_command != null)
            {
                SharedProps.Caption = _command.Text;
                SharedProps.ToolTipTitle = _command.Text;
            }
        }

        private void Command_TooltipTextChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Send(Command_TooltipTextChanged, e);
        }
        private void Command_TooltipTextChanged(object state)
        {
            if (_command != null)
            {
                SharedProps.ToolTipText = _command.TooltipText;
            }
        }

        private void Command_AvailableChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Send(Command_AvailableChanged, e);
        }
        private void Command_AvailableChanged(object state)
        {
            if (_command != null)
            {
                SharedProps.Visible = _command.Available;
            }
        }

        /// <summary>
        /// A Checked change that disagrees with the command is reverted to the command's value,
        /// while one that agrees is forwarded as CheckedChanged. During the revert, the cleared
        /// flag makes the nested call return before it reaches the base method.
        /// </summary>
        protected override void OnObjectPropChanged(PropChangeInfo propChange)
		{
            if (propChange.PropId.ToString() == "Checked")
            {
                if (!m_bHandleCheckedChanged)
                {
                    return;
                }
                if (_command!=null && _command.Checked != Checked)
                {
                    m_bHandleCheckedChanged = false;
                    Checked = _command.Checked;
                    m_bHandleCheckedChanged = true;
                }
                else
                {
                    OnCheckedChanged();
                }
            }
            base.OnObjectPropChanged(propChange);
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        private void OnCheckedChanged()
        {
            EventHandler handler = CheckedChanged;
            if (handler!=null)
            {
                handler(this, new EventArgs() );    
            }
        }
    }
}
