/*
 * Builds the features popup menu, whose buttons mirror the commands of the device service's
 * actions and states managers. The constructor sets the caption, the tooltip and one phonebook
 * image on every large and small appearance. InitializeCommands then adds a tool for each current
 * command in sorted order and subscribes to ItemAdded and ItemRemoved on both managers. Those
 * events hand the command to Application.SyncContext through Send, and the callbacks add or remove
 * the matching tool.
 */
using Infragistics.Win.UltraWinToolbars;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.States;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Runtime;
using Siemens.Runtime;
using Application = Siemens.OptiClient.Runtime.Application;

namespace Siemens.OptiClient.Device.Tools
{
  class FeaturesPopupMenuTool : CommandsPopupMenuTool
  {
    private const string            _sKey = @"Siemens.OptiClient.Device.Tools.FeaturesPopupMenuTool";

    DeviceService.DeviceService     _deviceService;

    public FeaturesPopupMenuTool() : base(_sKey, @"FEPMT")
    {
			InitializeComponent();
		}

		/// <summary>
		/// The caption and tooltip come from the static fields at the end of the class.
		/// </summary>
		private void InitializeComponent()
		{
      SharedProps.Caption = l_sText;
      SharedProps.ToolTipText = l_sTooltipText;

      System.Drawing.Image phonebook = Siemens.OptiClient.Forms.OptiClientSchema.LoadImage("OfficePhoneToolbar_en_24x24_32");
      this.SharedProps.AppearancesLarge.Appearance.Image = phonebook;
      this.SharedProps.AppearancesLarge.AppearanceOnRibbonGroup.Image = phonebook;
      this.SharedProps.AppearancesLarge.AppearanceOnMenu.Image = phonebook;
      this.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = phonebook;
      this.SharedProps.AppearancesSmall.Appearance.Image = phonebook;
      this.SharedProps.AppearancesSmall.AppearanceOnRibbonGroup.Image = phonebook;
      this.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = phonebook;
      this.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = phonebook;
    }

    protected override void InitializeCommands()
    {
      _deviceService = PluginManager.GetService(typeof(Siemens.OptiClient.DeviceService.DeviceService)) as Siemens.OptiClient.DeviceService.DeviceService;

      // The menu is set hidden here, whatever commands are added below.
      SharedProps.Visible = false;

      if (_deviceService == null)
        return;

      if (_deviceService.ActionsManager != null)
      {
        // ItemsSorted sets the order in which the buttons are added.
        foreach (Command command in _deviceService.ActionsManager.ItemsSorted)
          AddTool(command);

        _deviceService.ActionsManager.ItemAdded += Manager_ItemAdded;
        _deviceService.ActionsManager.ItemRemoved += Manager_ItemRemoved;
      }

      if (_deviceService.StatesManager != null)
      {
        foreach (Command command in _deviceService.StatesManager.ItemsSorted)
        {
          State state = (State)command;
          AddTool(state);
        }

        // Both managers feed the same two handlers, so later additions and removals from either
        // are handled alike.
        _deviceService.StatesManager.ItemAdded += Manager_ItemAdded;
        _deviceService.StatesManager.ItemRemoved += Manager_ItemRemoved;
      }
    }

    void Manager_ItemRemoved(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
    {
      if (TraceActive) TWE("Manager_ItemRemoved", e.Value.ToString());
      // Uses Send rather than Post and passes e.Value as the state, so the callback receives the
      // removed command.
      Application.SyncContext.Send(Manager_ItemRemoved_Callback, e.Value);
      if (TraceActive) TWL("Manager_ItemRemoved", e.Value.ToString());
    }

    void Manager_ItemRemoved_Callback(object args)
    {
      Command command = args as Command;
      // A state that is not a Command is ignored.
      if (command == null)
        return;
      RemoveTool(command);
    }

    void Manager_ItemAdded(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
    {
      if (TraceActive) TWE("Manager_ItemAdded", e.Value.ToString());
      Application.SyncContext.Send(Manager_ItemAdded_Callback, e.Value);
      if (TraceActive) TWL("Manager_ItemAdded", e.Value.ToString());
    }

    void Manager_ItemAdded_Callback(object state)
    {
      Command command = state as Command;
      if (command == null) return;
      AddTool(command);
    }

    /// <summary>
    /// Static readonly fields, read from the language strings once per type, before the constructor
    /// uses them.
    /// </summary>
    private static readonly string l_sTooltipText = Lng.GetString(@"FeaturesPopupMenuTool", @"FeaturesPopupMenuTool.TooltipText", "Öffnet das Telefonmenü");
    private static readonly string l_sText = Lng.GetString(@"FeaturesPopupMenuTool", @"FeaturesPopupMenuTool.Text", "Funktionen");
  }
}
