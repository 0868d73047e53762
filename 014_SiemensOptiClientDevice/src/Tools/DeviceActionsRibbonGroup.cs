/*
 * Builds a ribbon group that, once it sits in a ribbon tab, shows a features popup menu and lines
 * and forward popup menus. The visibility and enabled state of the lines and forward menus follow
 * the device service's lines and forwards managers. The constructor only looks up the device
 * service. The real setup happens in OnAddedToCollection, because adding tools needs the toolbars
 * manager, which is reached through the parent tab and ribbon. Manager events arrive at
 * two-argument handlers that post a one-argument overload of the same name to
 * Application.SyncContext, where the popup tools are created lazily and updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Siemens.Collections.Generic;
using Siemens.Runtime;
using Siemens.Diagnostics;
using Siemens.OptiClient;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Common.Commands;
using Infragistics.Win.UltraWinToolbars;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.UltraWinToolbars;

using ToolBase = Infragistics.Win.UltraWinToolbars.ToolBase;
using ToolsCollectionBase = Infragistics.Win.UltraWinToolbars.ToolsCollectionBase;
using Application = Siemens.OptiClient.Runtime.Application;
using String = System.String;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Device.Features;
using Siemens.OptiClient.DeviceService.States;

namespace Siemens.OptiClient.Device.Tools
{
  public class DeviceActionsRibbonGroup : Infragistics.Win.UltraWinToolbars.RibbonGroup
  {
    /// <summary>
    /// Key passed to the base constructor to identify this group.
    /// </summary>
    const string _sKey = "Siemens.OptiClient.Device.Tools.DeviceActionsRibbonGroup";

    /// <summary>
    /// Null when the plugin manager has no such service; then OnAddedToCollection sets only the
    /// collapsed image and adds no tools.
    /// </summary>
    DeviceService.DeviceService     _deviceService; 

    /// <summary>
    /// Cached by the Image property, so the resource is loaded and made transparent only once.
    /// </summary>
    Image                           _imageDeviceActionsRibbonGroup;

    /// <summary>
    /// Created on the first availability callback and reused afterwards; _forwardPopupMenuTool is
    /// shared by both forward handlers, and whichever runs first creates it.
    /// </summary>
    LinesPopupMenuTool              _linesPopupMenuTool;
    ForwardPopupMenuTool            _forwardPopupMenuTool;

    /// <summary>
    /// Created on the first AddTool(Command) call and reused for the button images of later
    /// commands.
    /// </summary>
    ResourceManager                 _resources;
 
    public DeviceActionsRibbonGroup() : base(_sKey)
    {
      Caption = Lng.GetString(@"DeviceActionsRibbonGroup",@"DeviceActionsRibbonGroup.Caption", @"Device Feature");
      // The as cast leaves _deviceService null instead of throwing when the service is missing or
      // of another type.
      _deviceService = PluginManager.GetService(typeof(DeviceService.DeviceService)) as DeviceService.DeviceService;

    }
    /// <summary>
    /// Walks ParentCollection, Tab and Ribbon and returns null at the first missing link, so it
    /// stays null until the group sits in a tab of a ribbon.
    /// </summary>
    UltraToolbarsManager UltraToolbarsManager 
    {
      get
      {
        if (ParentCollection == null) return null;
        if (ParentCollection.Tab == null) return null;
        if (ParentCollection.Tab.Ribbon == null) return null;
        return ParentCollection.Tab.Ribbon.ToolbarsManager;
      }
    }

    Image Image
    {
      get
      {
        if (_imageDeviceActionsRibbonGroup == null)
        {
          // Reads the object named Image from the resources of DeviceDescription, then turns its
          // magenta pixels transparent.
          ResourceManager resources = new ResourceManager(typeof(DeviceDescription));
          _imageDeviceActionsRibbonGroup = resources.GetObject("Image") as Image;
          (_imageDeviceActionsRibbonGroup as Bitmap).MakeTransparent(Color.Magenta);
        }
        return _imageDeviceActionsRibbonGroup;
      }
    }

    protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
    {
      base.OnAddedToCollection(primaryCollection);

      // Without a toolbars manager no tool can be registered, so setup stops after the base call.
      if (UltraToolbarsManager == null) return;
 
      Settings.CollapsedAppearance.Image = Image;

      if(_deviceService == null)
        return;

      FeaturesPopupMenuTool featuresPopupMenuTool = new FeaturesPopupMenuTool();
      // Checks this group's own list by key, so a repeated add does not duplicate the features
      // menu.
      if(!Tools.Exists(featuresPopupMenuTool.Key))
        AddTool(featuresPopupMenuTool);

      if (_deviceService.LinesManager != null)
      {
        _deviceService.LinesManager.AvailableChanged += LinesManager_AvailableChanged;
        // Subscribing first and then calling the handler directly with null creates the lines menu
        // and sets its visibility at once, instead of waiting for the first change.
        LinesManager_AvailableChanged(null);
      }

      if (_deviceService.ForwardsManager != null)
      {
        _deviceService.ForwardsManager.AvailableChanged += ForwardsManager_AvailableChanged;
        _deviceService.ForwardsManager.EnabledChanged += ForwardsManager_EnabledChanged;
        // Creates the forward menu and sets its visibility now; its Enabled flag is set only by
        // ForwardsManager_EnabledChanged.
        ForwardsManager_AvailableChanged(null);
      }
    }

    /// <summary>
    /// Registers a tool in two places: the toolbars manager's global tool collection receives the
    /// instance, and this group's Tools gets a reference by key. Each step is skipped when the key
    /// already exists, so a second call for the same key adds nothing.
    /// </summary>
    void AddTool(ToolBase tool)
    {
      if (TraceActive) TWE(@"AddTool", tool.ToString());

      // With no toolbars manager the tool is dropped, and the failure is reported only while
      // tracing is active.
      if (UltraToolbarsManager == null)
      {
        if(Siemens.Diagnostics.Trace.Active)
          Failure.DoFailure("Unable to add the [Tool]='" + tool.Key + "' to the CallsRibbonGroup because it doesn't have a UltraToolbarsManager");
        return;
      }

      if (!UltraToolbarsManager.Tools.Exists(tool.Key))
        UltraToolbarsManager.Tools.Add(tool);

      if (!Tools.Exists(tool.Key))
        Tools.AddTool(tool.Key);

      if (TraceActive) TWL(@"AddTool", tool.ToString());
    }

    /// <summary>
    /// Wraps a command in a CommandButtonTool with an image and registers it through
    /// AddTool(ToolBase).
    /// </summary>
    void AddTool(Command command)
    {
      if (TraceActive) TWE(@"AddTool", command.ToString());

      if (command == null)
      {
        if(Siemens.Diagnostics.Trace.Active)
          Failure.DoFailure("Unable to add the [DeviceFeature]='null' to the DeviceActionsRibbonGroup because DeviceFeature is null.");
        return;
      }

      if(_resources == null)
        _resources = new ResourceManager(typeof(Siemens.OptiClient.Device.Features.FeaturesBarControl));

      // The comparison is case-sensitive, so only the exact id Record loads its image from
      // OptiClientSchema.
      if (command.Id.Equals("Record") == true)
      {
        Image image = Siemens.OptiClient.Forms.OptiClientSchema.LoadImage(command.Id);
        CommandButtonTool commandButtonTool = new CommandButtonTool(command, image);
        AddTool(commandButtonTool);
      }
      else
      {
        // Other ids read the resource named "button" + id + ".BackImage" from the
        // FeaturesBarControl resources; for example, id Hold gives buttonHold.BackImage. A missing
        // resource makes GetObject return null, so the button gets no image.
        CommandButtonTool commandButtonTool = new CommandButtonTool(command, _resources.GetObject(@"button" + command.Id + @".BackImage") as Image);
        AddTool(commandButtonTool);
      }

      if (TraceActive) TWL(@"AddTool", command.ToString());
    }
    /// <summary>
    /// Mirrors AddTool: it removes the tool from the global collection and then from this group,
    /// each only when the key is present.
    /// </summary>
    void RemoveTool(ToolBase tool)
    {
      if (UltraToolbarsManager == null)
      {
        if(Siemens.Diagnostics.Trace.Active)
          Failure.DoFailure("Unable to remove the [Tool]='" + tool.Key + "' from the CallsRibbonGroup because it doesn't have a UltraToolbarsManager");
        return;
      }

      if (UltraToolbarsManager.Tools.Exists(tool.Key))
        UltraToolbarsManager.Tools.Remove(tool);

      if (Tools.Exists(tool.Key))
        Tools.Remove(tool);
    }

    void LinesManager_AvailableChanged(object sender, EventArgs e)
    {
      // Passes null as the state, so the one-argument overload runs on the sync context with a
      // null sender.
      Application.SyncContext.Post(LinesManager_AvailableChanged, null);
    }

    /// <summary>
    /// Creates the lines menu on the first call, then copies LinesManager.Available into its shared
    /// Visible flag. OnAddedToCollection also calls it directly.
    /// </summary>
    void LinesManager_AvailableChanged(object sender)
    {
      if (_linesPopupMenuTool == null)
      {
        _linesPopupMenuTool = new LinesPopupMenuTool();
        if (!Tools.Exists(_linesPopupMenuTool.Key))
          AddTool(_linesPopupMenuTool);
      }

      if (_deviceService != null)
      {
        if (_deviceService.LinesManager != null)
          _linesPopupMenuTool.SharedProps.Visible = _deviceService.LinesManager.Available;
      }
    }

    void ForwardsManager_AvailableChanged(object sender, EventArgs e)
    {
      Application.SyncContext.Post(ForwardsManager_AvailableChanged, null);
    }

    /// <summary>
    /// Creates the forward menu if neither forward handler has done so yet, then copies
    /// ForwardsManager.Available into its shared Visible flag.
    /// </summary>
    void ForwardsManager_AvailableChanged(object sender)
    {
      if (_forwardPopupMenuTool == null)
      {
        _forwardPopupMenuTool = new ForwardPopupMenuTool();
        if (!Tools.Exists(_forwardPopupMenuTool.Key))
          AddTool(_forwardPopupMenuTool);
      }

      if (_deviceService != null)
      {
        if (_deviceService.ForwardsManager != null)
          _forwardPopupMenuTool.SharedProps.Visible = _deviceService.ForwardsManager.Available;
      }
    }

    void ForwardsManager_EnabledChanged(object sender, EventArgs e)
    {
      Application.SyncContext.Post(ForwardsManager_EnabledChanged, null);
    }

    /// <summary>
    /// Same lazy creation as the availability handler, but it copies ForwardsManager.Enabled into
    /// the shared Enabled flag.
    /// </summary>
    void ForwardsManager_EnabledChanged(object sender)
    {
      if (_forwardPopupMenuTool == null)
      {
        _forwardPopupMenuTool = new ForwardPopupMenuTool();
        if (!Tools.Exists(_forwardPopupMenuTool.Key))
          AddTool(_forwardPopupMenuTool);
      }

      if (_deviceService != null)
      {
        if (_deviceService.ForwardsManager != null)
          _forwardPopupMenuTool.SharedProps.Enabled = _deviceService.ForwardsManager.Enabled;
      }
    }

    /// <summary>
    /// Formats an entry line as "name (E)", adding " - " and the parameters when they are not
    /// empty. TWL builds the matching "(L)" line with the return value.
    /// </summary>
    void TWE(string sName, string sParameters)
    {
      if (String.IsNullOrEmpty(sParameters))
        TW(sName + " (E)");
      else
        TW(sName + " (E) - " + sParameters);
    }

    void TWL(string sName, object oReturn)
    {
      if (oReturn == null)
        TW(sName + " (L)");
      else
        TW(sName + " (L) - Return = " + oReturn.ToString());
    }

    void TW(string sText)
    {
      // Checked here as well as at the callers, so TW writes nothing while tracing is off, even
      // when it is called directly.
      if (!Siemens.Diagnostics.Trace.Active) return;
      Siemens.Diagnostics.Trace.WriteLine(sText, "DARBG");
    }

    bool TraceActive { get { return Siemens.Diagnostics.Trace.Active; } }
  }
}
