/*
 * Builds a ribbon group with a localized "Calls" caption that shows buttons for the sound
 * service's call and audio-device commands. The constructor fetches the sound service from the
 * plugin manager. The toolbars manager is reached only through the group's parent collection, tab
 * and ribbon, so tools can be registered only after the group has been added to a collection.
 * OnAddedToCollection wraps each available command in a CommandButtonTool, registers it with the
 * manager, references it in the group, and then sets the collapsed image.
 */
using System.Drawing;
using System.Resources;
using Infragistics.Win.UltraWinToolbars;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.UltraWinToolbars;
using Siemens.Runtime;

namespace Siemens.OptiClient.Sound.Tools {
    public class CallsRibbonGroup : RibbonGroup {
        private const string _sKey = "Siemens.OptiClient.Sound.Tools.CallsRibbonGroup";
        private SoundService.SoundService m_serviceSound;

        private Image _imageCallsRibbonGroup = null;

        public CallsRibbonGroup()
            : base(_sKey) {
            this.Caption = Lng.GetString("CallsRibbonGroup", "callsRibbonGroup.Caption", "Calls");

            // The `as` cast leaves this null when no matching service is registered, and
            // OnAddedToCollection then adds no tools.
            m_serviceSound = PluginManager.GetService(typeof(SoundService.SoundService)) as SoundService.SoundService;
        }

        private UltraToolbarsManager UltraToolbarsManager {
            get {
                // Follows parent collection, tab and ribbon in turn and returns null at the first
                // missing link, so it stays null until the group sits inside a ribbon.
                return (this.ParentCollection == null) ? null :this.ParentCollection.Tab == null?null:this.ParentCollection.Tab.Ribbon == null?null:this.ParentCollection.Tab.Ribbon.ToolbarsManager;
            }
        }

        private Image Image {
            get {
                // The image is loaded once from the resources beside SoundDescription and cached,
                // with its magenta pixels made transparent.
                if (null == _imageCallsRibbonGroup) {
                    ResourceManager _oResourceManager = new ResourceManager(typeof(SoundDescription));
                    _imageCallsRibbonGroup = _oResourceManager.GetObject("Image") as Image;

                    (_imageCallsRibbonGroup as Bitmap).MakeTransparent(Color.Magenta);
                    
                }
                return _imageCallsRibbonGroup;
            }
        }

        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection) {
            base.OnAddedToCollection(primaryCollection);

            // With no manager there is nowhere to register tools, so nothing is added and the
            // collapsed image is left unset.
            if (null == UltraToolbarsManager) return;

            // Buttons appear in this fixed order, and any command the service leaves null is
            // skipped.
            if (null != m_serviceSound) {
                if (null != m_serviceSound.GreenCommand) 
                    AddTool(m_serviceSound.GreenCommand);
                if (null != m_serviceSound.RedCommand) 
                    AddTool(m_serviceSound.RedCommand);
                if (null != m_serviceSound.MuteCommand) 
                    AddTool(m_serviceSound.MuteCommand);
                if (null != m_serviceSound.FreesetCommand) 
                    AddTool(m_serviceSound.FreesetCommand);
                if (null != m_serviceSound.HeadsetCommand) 
                    AddTool(m_serviceSound.HeadsetCommand);
                if (null != m_serviceSound.SecondsetCommand) 
                    AddTool(m_serviceSound.SecondsetCommand);
                if (null != m_serviceSound.RecordCommand)
                    AddTool(m_serviceSound.RecordCommand);
            }

            this.Settings.CollapsedAppearance.Image = this.Image;
        }



        private void AddTool(ToolBase tool) {
            if (null == UltraToolbarsManager) {
                if (Siemens.Diagnostics.Trace.Active) {
                    Siemens.Diagnostics.Failure.DoFailure("Unable to add the [Tool]='" + tool.Key + "' to the " + "CallsRibbonGroup" + " because it doesn't have a UltraToolbarsManager");
                }
                return;
            }

            // The manager must hold the tool before the group can reference it by key. Keys that
            // already exist are reused, so adding the group again does not duplicate tools and the
            // new tool object is dropped.
            if (false == UltraToolbarsManager.Tools.Exists(tool.Key)) UltraToolbarsManager.Tools.Add(tool);
            if (false == Tools.Exists(tool.Key)) this.Tools.AddTool(tool.Key);
        }

        private void AddTool(Command command) {
            if (null == command) {
                if (Siemens.Diagnostics.Trace.Active) {
                    Siemens.Diagnostics.Failure.DoFailure("Unable to add the [Command]='null' to the " + "CallsRibbonGroup" + " because command is null.");
                }
                return;
            }

            // Images are looked up by the command id plus suffixes. For example, id "X" loads "X",
            // "X.Checked" and "X.Unchecked".
            CommandButtonTool tool = new CommandButtonTool(command,
                                                           Siemens.OptiClient.Forms.OptiClientSchema.LoadImage(command.Id),
                                                           Siemens.OptiClient.Forms.OptiClientSchema.LoadImage(command.Id + ".Checked"),
                                                           Siemens.OptiClient.Forms.OptiClientSchema.LoadImage(command.Id + ".Unchecked"));
            AddTool(tool);
        }

        private void RemoveTool(ToolBase tool) {
            if (null == UltraToolbarsManager) {
                if (Siemens.Diagnostics.Trace.Active) {
                    Siemens.Diagnostics.Failure.DoFailure("Unable to remove the [Tool]='" + tool.Key + "' from the " + "CallsRibbonGroup" + " because it doesn't have a UltraToolbarsManager");
                }
                return;
            }
            // Mirrors AddTool, removing the tool from the manager and from this group only where
            // its key is present.
            if (UltraToolbarsManager.Tools.Exists(tool.Key)) UltraToolbarsManager.Tools.Remove(tool);
            if (this.Tools.Exists(tool.Key)) this.Tools.Remove(tool);
        }
    }
}
