/*
 * Serves as the base for a toolbar or ribbon popup menu whose entries are state buttons bound to
 * commands. When the tool joins a collection and a toolbars manager can be reached, either as its
 * direct owner or through the owning ribbon group, tab and ribbon, the subclass's
 * InitializeCommands runs and calls AddTool for its commands. AddTool wraps a command in a
 * CommandButtonTool, registers it in the manager's shared Tools collection and then by key in this
 * menu, and records the command-to-key pair that RemoveTool uses to undo both steps. The menu's
 * own Checked state is held equal to whether any entry is checked, and writes that disagree are
 * reset. Entry and exit of these steps are traced under the category passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Siemens.OptiClient.Common.Commands;
using Infragistics.Win.UltraWinToolbars;
using Siemens.OptiClient.UltraWinToolbars;
using Siemens.OptiClient.Forms;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.Device.Tools
{
    internal abstract class CommandsPopupMenuTool : Infragistics.Win.UltraWinToolbars.PopupMenuTool
    {
        #region private methods
        /// <summary>
        /// Called from OnAddedToCollection once a toolbars manager is reachable; implementations
        /// add their commands through AddTool.
        /// </summary>
        protected abstract void InitializeCommands();
        #endregion

        #region Constructor and Destructor

        public CommandsPopupMenuTool(string sKey, string sTraceCategory)
            : base(sKey)
        {
            // Replaces the field default, because field initialisers run before the constructor
            // body.
            _sCategory = sTraceCategory;
        }
        #endregion // Constructor and Destructor

        /// <summary>
        /// Finds the manager that holds the shared tool definitions; any missing link in the ribbon
        /// chain gives null instead of throwing.
        /// </summary>
        protected UltraToolbarsManager UltraToolbarsManager
        {
            get
            {
                if (OwnerIsToolbarsManager == true)
                {
                    // The as cast gives null if the owner is not an UltraToolbarsManager.
                    return this.Owner as UltraToolbarsManager;
                }
                else if (OwnerIsRibbonGroup == true)
                {
                    if (OwningRibbonGroup == null)
                    {
                        return null;
                    }
                    if (OwningRibbonGroup.ParentCollection == null)
                    {
                        return null;
                    }
                    if (OwningRibbonGroup.ParentCollection.Tab == null)
                    {
                        return null;
                    }
                    if (OwningRibbonGroup.ParentCollection.Tab.Ribbon == null)
                    {
                        return null;
                    }

                    return OwningRibbonGroup.ParentCollection.Tab.Ribbon.ToolbarsManager;
                }
                return null;
            }
        }

        #region overrides
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase collection)
        {
            base.OnAddedToCollection(collection);

            // Without a manager the tools could not be registered, so commands are not set up;
            // InitializeCommands runs on every addition where a manager is found.
            if (this.UltraToolbarsManager == null)
            {
                return;
            }

            this.InitializeCommands();
        }
        #endregion // overrides

        protected void AddTool(Command command)
        {
            if (command == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                    Failure.DoFailure("Unable to add the [Command]='null' to the PopupMenuTool because DeviceFeature is null.");

                if (TraceActive)
                    TWL("AddTool", null);

                return;
            }

            // The image is looked up by the command's Id; if the lookup gives null, the overload
            // below uses the 1x1 bitmap instead.
            AddTool(command, OptiClientSchema.LoadImage(command.Id));
        }

        protected void AddTool(Command command, Image image)
        {
            if (command == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                    Failure.DoFailure("Unable to add the [Command]='null' to the PopupMenuTool because DeviceFeature is null.");

                if (TraceActive)
                    TWL("AddTool", null);

                return;
            }

            if (TraceActive)
                TWE("AddTool", command.ToString());

            // A null image falls back to the shared 1x1 bitmap, so the button is always created
            // with an image.
            var commandButtonTool = new CommandButtonTool(command, (image != null ? image : _bitmapEmtpy));
            commandButtonTool.CheckedChanged += new EventHandler(ButtonTool_CheckedChanged);
            // Calling the handler once brings the menu's Checked state in line with the new button
            // before any change event fires.
            this.ButtonTool_CheckedChanged(commandButtonTool, new EventArgs());
            // Dictionary.Add throws on a command that is already present, so each command can be
            // added only once; that throw happens before the tool reaches any collection.
            _dictCommands.Add(command, commandButtonTool.Key);
            AddTool(commandButtonTool);

            if (TraceActive)
                TWL("AddTool", command.ToString());
        }

        #region fields
        private string _sCategory = "COPMT";
        private Dictionary<Command, string> _dictCommands = new Dictionary<Command, string>();
        private Bitmap _bitmapEmtpy = new Bitmap(1, 1);
        /// <summary>
        /// This flag is false only while OnObjectPropChanged writes Checked itself, so the nested
        /// change notification passes through without being checked again.
        /// </summary>
        private bool m_bHandleCheckedChanged = true;
        #endregion  //fields

        #region overrides

        protected override void OnObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {

            // A Checked value that disagrees with the entries is written back to the computed
            // value. For example, setting Checked = true on a menu with no checked entry resets it
            // to false.
            if (propChange.PropId.ToString() == "Checked")
            {
                if (!m_bHandleCheckedChanged)
                    return;

                if (IsChecked() != this.Checked)
                {
                    m_bHandleCheckedChanged = false;
                    this.Checked = IsChecked();
                    m_bHandleCheckedChanged = true;
                }
            }

            base.OnObjectPropChanged(propChange);
        }

        #endregion //overrides

        #region private methods

        private bool IsChecked()
        {
            // The loop casts each entry to StateButtonTool; an empty menu counts as unchecked.
            foreach (StateButtonTool commandButtonTool in this.Tools)
            {
                if (commandButtonTool.Checked == true)
                {
                    return true;
                }
            }
            return false;
        }

        private void ButtonTool_CheckedChanged(object sender, EventArgs e)
        {
            // This write goes through OnObjectPropChanged, which finds it consistent and keeps it.
            this.Checked = IsChecked();
            // If Item behind tools are checked then we change the Color
            if (this.Checked == true && this.Key == "Siemens.OptiClient.Device.Tools.ForwardPopupMenuTool")
            {
                // Only the menu with this exact key changes its icon, in all eight large and small
                // appearance slots, switching between the checked image and the default image;
                // other menus skip both branches.
                Image image = OptiClientSchema.LoadImage("ForwardSettings_en_24x24_32_Checked");
                this.SharedProps.AppearancesLarge.Appearance.Image = image;
                this.SharedProps.AppearancesLarge.AppearanceOnRibbonGroup.Image = image;
                this.SharedProps.AppearancesLarge.AppearanceOnMenu.Image = image;
                this.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = image;

                this.SharedProps.AppearancesSmall.Appearance.Image = image;
                this.SharedProps.AppearancesSmall.AppearanceOnRibbonGroup.Image = image;
                this.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = image;
                this.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = image;
            }
            //default color
            else if (this.Key == "Siemens.OptiClient.Device.Tools.ForwardPopupMenuTool")
            {
                Image image = OptiClientSchema.LoadImage("ForwardSettings_en_24x24_32");
                this.SharedProps.AppearancesLarge.Appearance.Image = image;
                this.SharedProps.AppearancesLarge.AppearanceOnRibbonGroup.Image = image;
                this.SharedProps.AppearancesLarge.AppearanceOnMenu.Image = image;
                this.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = image;

                this.SharedProps.AppearancesSmall.Appearance.Image = image;
                this.SharedProps.AppearancesSmall.AppearanceOnRibbonGroup.Image = image;
                this.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = image;
                this.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = image;
            }
        }

        /// <summary>
        /// Adds a tool to the underlying tools collection.
        /// </summary>
        /// <param name="tool">ToolBase object</param>
        private void AddTool(ToolBase tool)
        {
            if (TraceActive)
                TWE("AddTool", tool.ToString());

            if (UltraToolbarsManager == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    Failure.DoFailure(
                        "Unable to add the [Tool]='" + tool.Key + "' to the CallsRibbonGroup because it doesn't have a UltraToolbarsManager"
                    );
                }
                return;
            }

            // Tools are defined once in the manager and referenced by key from menus, so the
            // definition must exist there before this menu adds its reference; both checks make a
            // repeated key a no-op.
            if (!UltraToolbarsManager.Tools.Exists(tool.Key))
            {
                UltraToolbarsManager.Tools.Add(tool);
            }
            if (!Tools.Exists(tool.Key))
            {
                Tools.AddTool(tool.Key);
            }
            // Any added entry makes the menu visible; RemoveTool hides it again when the last
            // entry is removed.
            this.SharedProps.Visible = true;

            if (TraceActive)
                TWL("AddTool", tool.ToString());
        }

        #endregion // private methods



        protected void RemoveTool(Command command)
        {
            // A null command is traced with no parameter text.
            if (TraceActive)
                TWE("RemoveTool", command != null ? command.ToString() : null);

            if (command == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                    Failure.DoFailure("Unable to remove the [Command]='null' to the PopupMenuTool because DeviceFeature is null.");

                if (TraceActive)
                    TWL("RemoveTool", null);

                return;
            }



            // Commands that were not added through AddTool are ignored, apart from the exit trace.
            if (_dictCommands.ContainsKey(command) == true)
            {
                string commandKey = _dictCommands[command];
                if (this.Tools.Exists(commandKey) == true)
                {
                    this.Tools.Remove(this.Tools[commandKey]);
                    if (this.Tools.Count == 0)
                    {
                        this.SharedProps.Visible = false;
                    }
                }

                // If the manager can no longer be reached, only this menu's reference and the map
                // entry are removed.
                if (UltraToolbarsManager != null)
                {
                    if (UltraToolbarsManager.Tools.Exists(commandKey) == true)
                    {
                        UltraToolbarsManager.Tools.Remove(UltraToolbarsManager.Tools[commandKey]);
                    }
                }
                _dictCommands.Remove(command);
            }

            if (TraceActive)
                TWL("RemoveTool", command.ToString());

        }




        ///
        ///  Simple trace and diagsnostics methods
        /// 
        #region trace and diagnostics 
        protected void TWE(string sName, string sParameters)
        {
            // For example, TWE("AddTool", "X") writes "AddTool (E) - X", and a null or empty
            // parameter writes "AddTool (E)".
            if (string.IsNullOrEmpty(sParameters) == true)
            {
                this.TW(sName + " (E)");
                return;
            }
            this.TW(sName + " (E) - " + sParameters);
        }

        protected void TWL(string sName, object oReturn)
        {
            // A null return writes "Name (L)"; otherwise the value's ToString is appended after
            // "Return = ".
            if (oReturn == null)
            {
                this.TW(sName + " (L)");
                return;
            }
            this.TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        protected void TW(string sText)
        {
            // Text is written only while tracing is active, under the category set in the
            // constructor.
            if (Siemens.Diagnostics.Trace.Active == true)
            {
                Siemens.Diagnostics.Trace.WriteLine(sText, _sCategory);
            }
        }

        protected bool TraceActive
        {
            get { return (Siemens.Diagnostics.Trace.Active); }
        }
        #endregion //trace and diagnostics 
    }
}
