/*
 * Builds the call-forwarding popup menu: three fixed command buttons (add, manage, deactivate all)
 * followed by one entry per forward held by the device service's forwards manager.
 * InitializeCommands looks up the service, creates the buttons, adds the existing forwards, and
 * then subscribes to the manager's ItemAdded and ItemRemoved events so the entries follow the
 * collection. Those events are passed through Application.SyncContext before AddTool or RemoveTool
 * touches the menu. The click handlers show the manager dialog, run a modal add form that posts an
 * add request, or invoke every checked forward.
 */
using System;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Device.Forward;
using Siemens.OptiClient.DeviceService.Forwards;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.UltraWinToolbars;

namespace Siemens.OptiClient.Device.Tools
{
	class ForwardPopupMenuTool : CommandsPopupMenuTool
	{
		/// <summary>
		/// Passed to the base constructor as this menu's key.
		/// </summary>
		private const string _sKey = "Siemens.OptiClient.Device.Tools.ForwardPopupMenuTool";
		
		/// <summary>
		/// Stays null if the plugin manager has no DeviceService, and then no buttons or forward
		/// entries are created.
		/// </summary>
		DeviceService.DeviceService	_deviceService = null;
		/// <summary>
		/// Loaded once per instance and passed to AddTool for every forward entry, both the initial
		/// ones and those arriving through ItemAdded.
		/// </summary>
		Image	_imageForward = OptiClientSchema.LoadImage("Forward_24x24");

		/// <summary>
		/// Each text is resolved once, when the type is initialized, by section name and key
		/// through Lng.GetString.
		/// </summary>
		private static readonly string l_sPopupMenuTooltipText		= Siemens.Runtime.Lng.GetString("ForwardPopupMenuTool", "ForwardPopupMenuTool31.TooltipText", "Öffnet ein Menü zur Verwaltung von Anrufumleitungen.");
		private static readonly string l_sPopupMenuTooltipTitle		= Siemens.Runtime.Lng.GetString("ForwardPopupMenuTool", "ForwardPopupMenuTool.TooltipTitle", "Anrufumleitungen");
		private static readonly string l_sPopupMenuText 			= Siemens.Runtime.Lng.GetString("ForwardPopupMenuTool", "ForwardPopupMenuTool.Text", "Anrufumleitungen");

		private static readonly string l_sAddForwardText 			= Siemens.Runtime.Lng.GetString("AddForwardCommandButton", "AddForwardCommandButton31.Text", "Anrufumleitung hinzufügen...");
		private static readonly string l_sAddForwardTooltipText 	= Siemens.Runtime.Lng.GetString("AddForwardCommandButton", "AddForwardCommandButton.TooltipText", "Adds a new Forward");

		private static readonly string l_sManageForwardsText 		= Siemens.Runtime.Lng.GetString("ManageForwardCommandButton", "ManageForwardCommandButton31.Text", "Manage Forwardings...");
		private static readonly string l_sManageForwardsTooltipText = Siemens.Runtime.Lng.GetString("ManageForwardCommandButton", "ManageForwardCommandButton.TooltipText", "Opens the Forward Management dialog");

		private static readonly string l_sDeactivateForwardsText = Siemens.Runtime.Lng.GetString("DeactivateForwardsCommandButton", "DeactivateForwardsCommandButton.Text", "Deactivate All Forwards");
		private static readonly string l_sDeactivateForwardsTooltipText = Siemens.Runtime.Lng.GetString("DeactivateForwardsCommandButton", "DeactivateForwardsCommandButton.TooltipText", "Zur Zeit sind keine Anrufumleitungen aktiv");

		public ForwardPopupMenuTool()
			: base(_sKey, "FWPMT")
		{
			// Sets only the menu's own caption, tooltip and icon; its entries are built in
			// InitializeCommands.
			InitializeComponent();
		}

		protected override void InitializeCommands()
		{
			_deviceService = PluginManager.GetService(typeof(DeviceService.DeviceService)) as DeviceService.DeviceService;
			// Without the service the method returns at once, leaving the menu empty but still
			// visible.
			if (_deviceService == null) return;
			if (_deviceService.ForwardsManager != null)
			{
				CreateCommandButtonAddForward ();
				CreateCommandButtonManageForwards();
				CreateCommandButtonDeactivateAllForwards();

				foreach (DeviceService.Forwards.Forward fw in _deviceService.ForwardsManager.Items)
				{
					AddTool(fw, _imageForward);
				}
				// Subscribing only after the loop means forwards already present come from the
				// loop and later ones from the events.
				_deviceService.ForwardsManager.ItemAdded += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemAdded);
				_deviceService.ForwardsManager.ItemRemoved += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemRemoved);
			}
		}
		
		/// <summary>
		/// Each button's key comes from its Command. It is registered in the owning toolbars
		/// manager's Tools (the shared definition) and then placed in this menu's Tools. The Exists
		/// checks stop a repeated run from adding the same key twice. If the owner is not a
		/// toolbars manager, the button is created but never shown.
		/// </summary>
		private void CreateCommandButtonAddForward()
		{
			Command command = new Command(l_sAddForwardText, 0, l_sAddForwardText, l_sAddForwardTooltipText);
			CommandButtonTool tool = new CommandButtonTool(command);
			tool.SharedProps.Enabled = true;
			tool.SharedProps.AppearancesLarge.Appearance.Image = OptiClientSchema.LoadImage("ForwardAdd_24x24_32");
			tool.SharedProps.AppearancesSmall.Appearance.Image = OptiClientSchema.LoadImage("ForwardAdd_24x24_32");
			tool.ToolClick += new ToolClickEventHandler(commandbuttontoolAddForward_ToolClick);
			if (OwnerIsToolbarsManager)
			{
				UltraToolbarsManager ultraToolbarsManager = Owner as UltraToolbarsManager;
				if (!ultraToolbarsManager.Tools.Exists(tool.Key))
				{
					ultraToolbarsManager.Tools.Add(tool);
				}
				if (!Tools.Exists(tool.Key))
				{
					Tools.AddTool(tool.Key);
				}
			}
		}
		
		/// <summary>
		/// Same registration as the add button, except that the menu instance is marked
		/// IsFirstInGroup when first added, which draws a separator above it and sets it apart from
		/// the add and manage buttons created before it.
		/// </summary>
		private void CreateCommandButtonDeactivateAllForwards()
		{
			Command command = new Command(l_sDeactivateForwardsText, 0, l_sDeactivateForwardsText, l_sDeactivateForwardsTooltipText);
			bool bIsSeparatorSetInCommandsCollection = true;				
			CommandButtonTool tool = new CommandButtonTool(command);
			tool.SharedProps.Enabled = true;
			tool.SharedProps.AppearancesLarge.Appearance.Image = OptiClientSchema.LoadImage("Forward_Clear_en_24x24_32");
			tool.SharedProps.AppearancesSmall.Appearance.Image = OptiClientSchema.LoadImage("Forward_Clear_en_24x24_32");
			tool.ToolClick += new ToolClickEventHandler(commandbuttontoolDeactivateForwards_ToolClick);
			if (OwnerIsToolbarsManager)
			{
				UltraToolbarsManager ultraToolbarsManager = Owner as UltraToolbarsManager;
				if (!ultraToolbarsManager.Tools.Exists(tool.Key))
				{
					ultraToolbarsManager.Tools.Add(tool);
				}
				if (!Tools.Exists(tool.Key))
				{
					Tools.AddTool(tool.Key);
					if(bIsSeparatorSetInCommandsCollection)
					{
						if(Tools.Exists(tool.Key))
						{
							Tools[tool.Key].InstanceProps.IsFirstInGroup = true;
							bIsSeparatorSetInCommandsCollection = false;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Created second in InitializeCommands, so it follows the add button in the menu.
		/// </summary>
		private void CreateCommandButtonManageForwards()
		{
			Command command = new Command(l_sManageForwardsText, 0, l_sManageForwardsText, l_sManageForwardsTooltipText);
			CommandButtonTool tool = new CommandButtonTool(command);
			tool.SharedProps.Enabled = true;
			tool.SharedProps.AppearancesLarge.Appearance.Image = OptiClientSchema.LoadImage("Forward.EditPencil");
			tool.SharedProps.AppearancesSmall.Appearance.Image = OptiClientSchema.LoadImage("Forward.EditPencil");
			tool.ToolClick += new ToolClickEventHandler(commandbuttontoolManageForwards_ToolClick);
			if (OwnerIsToolbarsManager)
			{
				UltraToolbarsManager ultraToolbarsManager = Owner as UltraToolbarsManager;
				if (!ultraToolbarsManager.Tools.Exists(tool.Key))
				{
					ultraToolbarsManager.Tools.Add(tool);
				}
				if (!Tools.Exists(tool.Key))
				{
					Tools.AddTool(tool.Key);
				}
			}
		}
		
		/// <summary>
		/// One image fills all eight appearance slots, so the same icon shows on ribbon groups,
		/// menus and toolbars at both large and small sizes.
		/// </summary>
		private void InitializeComponent()
		{
			this.SharedProps.Caption		= l_sPopupMenuText;
			this.SharedProps.ToolTipText	= l_sPopupMenuTooltipText;
			this.SharedProps.ToolTipTitle	= l_sPopupMenuTooltipTitle;
			
			Image	image  = OptiClientSchema.LoadImage("ForwardSettings_en_24x24_32");

			this.SharedProps.AppearancesLarge.Appearance.Image				= image;
			this.SharedProps.AppearancesLarge.AppearanceOnRibbonGroup.Image	= image;
			this.SharedProps.AppearancesLarge.AppearanceOnMenu.Image		= image;
			this.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image		= image;

			this.SharedProps.AppearancesSmall.Appearance.Image				= image;
			this.SharedProps.AppearancesSmall.AppearanceOnRibbonGroup.Image	= image;
			this.SharedProps.AppearancesSmall.AppearanceOnMenu.Image		= image;
			this.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image		= image;
		}
		
		private void Manager_ItemRemoved(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
		{
			if (TraceActive) TWE("Manager_ItemRemoved", e.Value.ToString());
			// e.Value is handed to the callback through Send, so the menu change runs through the
			// synchronization context rather than directly on the thread that raised the event.
			Application.SyncContext.Send(Manager_ItemRemoved_Callback, e.Value);
			if (TraceActive) TWL("Manager_ItemRemoved", e.Value.ToString());
		}
		
		private void Manager_ItemAdded(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
		{
			if (TraceActive) TWE("Manager_ItemAdded", e.Value.ToString());
			Application.SyncContext.Send(Manager_ItemAdded_Callback, e.Value);
			if (TraceActive) TWL("Manager_ItemAdded", e.Value.ToString());
		}
		
		private void Manager_ItemAdded_Callback(object state)
		{
			// A value that is not a Command is ignored.
			Command fw = (state as Command);
			if (fw == null) return;
			AddTool(fw, _imageForward);						
		}

		private void Manager_ItemRemoved_Callback(object state)
		{
			Command fw = (state as Command);
			if (fw == null) return;
			RemoveTool(fw);
		}

		private void commandbuttontoolManageForwards_ToolClick(object sender, ToolClickEventArgs e)
		{
			// If the sender is a state button, it is reset to unchecked so it does not stay
			// pressed.
			StateButtonTool	toolClicked = sender as StateButtonTool;
			if(toolClicked != null)
			{
				toolClicked.InitializeChecked(false);
			}		 

			// getInstance yields a single dialog. If it is already visible, it is only brought to
			// the front; otherwise it is shown modeless.
			ForwardManagerDialog frm = ForwardManagerDialog.getInstance();
			if (frm.Visible)
			{
				frm.BringToFront();
				return;
			}
			else
			{
				frm.Show();
			}
		}

		private void commandbuttontoolAddForward_ToolClick(object sender, ToolClickEventArgs e)
		{
			StateButtonTool	toolClicked = sender as StateButtonTool;
			if(toolClicked != null)
			{
				toolClicked.InitializeChecked(false);
			}

			ForwardAddForm form = new ForwardAddForm (_deviceService.ForwardsManager);
			// Blocks until the form closes. Cancel or any result other than OK sends nothing.
			System.Windows.Forms.DialogResult result = form.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				DeviceService.Forwards.Mode mode = form.comboboxType.SelectedItem as DeviceService.Forwards.Mode;
				// The selected type's Mode.Id, the destination text and the trimmed description go
				// to AddRequest.
				_deviceService.ForwardsManager.AddRequest(mode.Id , form.textboxDestination.Text, form.textboxText.Text.Trim());
			}
		}

		private void commandbuttontoolDeactivateForwards_ToolClick(object sender, ToolClickEventArgs e)
		{
			StateButtonTool	toolClicked = sender as StateButtonTool;
			if(toolClicked != null)
			{
				toolClicked.InitializeChecked(false);
			}

			// Returns early when the service is missing or holds no forwards.
			if(_deviceService == null || _deviceService.ForwardsManager.Items.Length == 0)
			{
				return;
			}

			foreach (DeviceService.Forwards.Forward fw in _deviceService.ForwardsManager.Items)
			{
				// Only checked forwards are invoked. The mode test ignores case, so "UNAVAIL" is
				// skipped just like "unavail".
				if(fw.Checked && fw.Mode.ToLowerInvariant() != "unavail")
				{
					fw.Invoke();
				}
			}
		}
	}
}
