/*
 * A ribbon group that, once placed into a ribbon tab, fills itself with one command button per
 * command of the video service's command manager. The constructor reads the viewer parameters,
 * sets the caption, looks up the video service and hides the group when VDI is supported. The
 * toolbars manager can only be reached through the parent tab and ribbon, so tools are added in
 * OnAddedToCollection rather than in the constructor. Each tool goes into the manager's shared
 * Tools collection and is then referenced by key from this group. The tracing helpers write entry
 * and leave lines under the "SIRBG" category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.UltraWinToolbars;
using Siemens.OptiClient.VideoService;
using Siemens.PluginModel;
using Siemens.OptiClient.Runtime;
using Siemens.Runtime;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.VideoViewer.Tools
{
    using Application = Siemens.OptiClient.Runtime.Application;
    using Command = Siemens.OptiClient.Common.Commands.Command;
    using String = System.String;
    using Trace = Siemens.Diagnostics.Trace;


    /// <summary>
    /// Ribbon group holding the commands of the Video Service.
    /// </summary>
    public class VideoRibbonGroup : RibbonGroup
    {

        #region ///////// Private Variables /////////
        /// <summary>
        /// The Key for this Ribbon Group.
        /// </summary>
        private const string _sKey = "Siemens.OptiClient.VideoViewer.Tools.VideoRibbonGroup";

        /// <summary>
        /// An instance of the Video Service.
        /// </summary>
        private Siemens.OptiClient.VideoService.VideoService _videoService;

        /// <summary>
        /// Contains the settings for the VideoViewer
        /// </summary>
        private VideoViewerParameter _param;

        /// <summary>
        /// Loaded lazily by the Image property and kept for the lifetime of the group.
        /// </summary>
        private System.Drawing.Image _imageVideoRibbonGroup;

        #endregion

        #region ///////// Public Constructors /////////
        
        public VideoRibbonGroup( IPluginContext context )
            : base(_sKey)
        {
            // If no parameter service is registered, _param stays null.
            IParameterService parameterservice =
              context.ServiceManager.GetService(typeof(IParameterService)) as IParameterService;
            if (parameterservice != null)
            _param = parameterservice.GetParameter(typeof(VideoViewerParameter)) as VideoViewerParameter;

             Caption = Lng.GetString("VideoRibbonGroup", "VideoRibbonGroup.Caption", "Video");

            // If the service cannot be found, _videoService stays null and OnAddedToCollection
            // adds no command buttons.
            _videoService = PluginManager.GetService(typeof(Siemens.OptiClient.VideoService.VideoService))
                as Siemens.OptiClient.VideoService.VideoService;

            // Only Visible is set here, so command buttons are still added later when the group
            // joins a ribbon.
            if(Application.IsVDISupported == true)
                Visible = false;
        }

        #endregion

        #region ///////// Properties /////////
        /// <summary>
        /// Returns null at the first missing link of ParentCollection, Tab and Ribbon, so it is
        /// null until the group sits in a tab of a ribbon.
        /// </summary>
        private UltraToolbarsManager UltraToolbarsManager
        {
            get
            {
                if (ParentCollection == null)
                    return null;

                if (ParentCollection.Tab == null)
                    return null;

                if (ParentCollection.Tab.Ribbon == null)
                    return null;

                return ParentCollection.Tab.Ribbon.ToolbarsManager;
            }
        }

        private System.Drawing.Image Image
        {
            get
            {
                // On first use, the "Image" resource is read from the resources of
                // VideoViewerDescription, its magenta pixels are made transparent, and the result
                // is cached so later calls return the same image.
                if (_imageVideoRibbonGroup == null)
                {
                     System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VideoViewerDescription));
                     _imageVideoRibbonGroup =  resources.GetObject("Image") as System.Drawing.Image;
                     (_imageVideoRibbonGroup as System.Drawing.Bitmap).MakeTransparent(System.Drawing.Color.Magenta);
                }
                return _imageVideoRibbonGroup;
            }
        }
        #endregion

        #region ///////// Protected Methods /////////
        protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
            // The base call runs first so that ParentCollection is set before UltraToolbarsManager
            // is resolved below.
            base.OnAddedToCollection(primaryCollection);

            if (UltraToolbarsManager == null)
                return;


            // Set the image for this Ribbon Group.
           Settings.CollapsedAppearance.Image = Image;

            // The collapsed image has already been set at this point, so a group without a video
            // service still shows it.
            if (_videoService == null)
                return;
            if (_videoService.CommandManager == null)
                return;

            // Now, iterrate through all the commands in the CommandManager and
            // add a Tool for each Command in the Tools collection of this Ribbon Group.
            System.Drawing.Image image;
            string sKey;
            CommandButtonTool ToolCommand;
            foreach (Command command in _videoService.CommandManager.Items)
            {
                // The DTMF and ChangeLayout commands do not have to be added to this RibbonGroup
                if (command.Id.Equals("DTMF", StringComparison.InvariantCultureIgnoreCase) ||
                    command.Id.Equals("ChangeLayout", StringComparison.InvariantCultureIgnoreCase))
                    continue;

                // The key joins the manager id and the command id with a dot: manager "Video" and
                // id "Mute" give "Video.Mute". The same key is used to load the button image.
                sKey = command.ManagerId + "." + command.Id;
                image = OptiClientSchema.LoadImage(sKey);

                ToolCommand = new CommandButtonTool(command, image);
                AddTool(ToolCommand);
            }
        }
        #endregion

        #region ///////// Private Methods /////////
        /// <summary>
        /// Existence checks make a repeated call with the same key a no-op. If the manager already
        /// holds a tool with that key, the new instance is not added and the group refers to the
        /// existing tool.
        /// </summary>
        private void AddTool(ToolBase tool)
        {
            if (TraceActive)
                TWE("AddTool", tool.ToString());

            if (UltraToolbarsManager == null)
            {
                if (Trace.Active)
                    Failure.DoFailure("Unable to add the [Tool]='" + tool.Key + "' to the CallsRibbonGroup because it doesn't have a UltraToolbarsManager");
                return;
            }

            if (UltraToolbarsManager.Tools.Exists(tool.Key) == false)
                UltraToolbarsManager.Tools.Add(tool);

            if (Tools.Exists(tool.Key) == false)
                Tools.AddTool(tool.Key);

            if (TraceActive)
                TWL("AddTool", tool.ToString());
        }
        /// <summary>
        /// Mirrors AddTool: the tool is removed from the manager first, then from this group, and
        /// each step only runs when the key is present.
        /// </summary>
        private void RemoveTool(ToolBase tool)
        {
            if (UltraToolbarsManager == null)
            {
                if (Trace.Active)
                    Failure.DoFailure("Unable to remove the [Tool]='" + tool.Key + "' from the CallsRibbonGroup because it doesn't have a UltraToolbarsManager");
                return;
            }

            if (UltraToolbarsManager.Tools.Exists(tool.Key) == true)
                UltraToolbarsManager.Tools.Remove(tool);

            if (Tools.Exists(tool.Key) == true)
                Tools.Remove(tool);
        }
        
        #endregion

        #region ///////// Event Handlers /////////
        void ButtonTool_Changed(object sender, EventArgs e)
        {
          
        }
        #endregion

        #region ///////// Tracing /////////
        /// <summary>
        /// Writes an entry line: TWE("AddTool", "x") writes "AddTool (E) - x", and an empty
        /// parameter string gives only "AddTool (E)".
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (Trace.Active == false)
                return;

            if (String.IsNullOrEmpty(sParameters) == true)
            {

                TW(sName + " (E)");
                return;
            }

            TW(sName + " (E) - " + sParameters);
        }
        /// <summary>
        /// Writes a leave line in the same form, using " (L) - Return = " and the value's
        /// ToString(), or only the name when the value is null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (Trace.Active == false)
                return;

            if (oReturn == null)
            {
                TW(sName + " (L)");
                return;
            }

            TW(sName + " (L) - Return = " + oReturn.ToString());
        }
        private void TW(string sText)
        {
            if (Trace.Active == false)
                return;

            // Every trace line from this group goes out under the "SIRBG" category.
            Trace.WriteLine(sText, "SIRBG");
        }
        private bool TraceActive
        {
            get { return (Trace.Active); }
        }
        #endregion
    }
}
