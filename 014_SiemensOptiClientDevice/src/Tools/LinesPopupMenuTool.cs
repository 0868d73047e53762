/*
 * Builds the line popup menu, with one entry per line from the device service's lines manager. If
 * the service or its manager is missing, the menu is hidden instead of filled. Otherwise the
 * existing lines are added in ItemsSorted order, and the manager's ItemAdded and ItemRemoved
 * events keep the entries current. Those events are passed through Application.SyncContext before
 * AddTool or RemoveTool runs.
 */
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.UltraWinToolbars;

namespace Siemens.OptiClient.Device.Tools
{
	class LinesPopupMenuTool : CommandsPopupMenuTool
	{
		private const string _sKey = "Siemens.OptiClient.Device.Tools.LinesPopupMenuTool";

		DeviceService.DeviceService _deviceService = null;

		private static readonly string l_sTooltipText = Siemens.Runtime.Lng.GetString("LinesPopupMenuTool", "LinesPopupMenuTool.TooltipText", "Öffnet das Leitungsmenü");
		private static readonly string l_sText = Siemens.Runtime.Lng.GetString("LinesPopupMenuTool", "LinesPopupMenuTool.Text", "Leitung");

		public LinesPopupMenuTool()
			: base(_sKey, "LIPMT")
		{
			InitializeComponent();
		}

		protected override void InitializeCommands()
		{
			// Both a missing service and a missing LinesManager hide the menu, and no events are
			// subscribed.
			_deviceService = PluginManager.GetService(typeof(DeviceService.DeviceService)) as DeviceService.DeviceService;
			if (_deviceService == null)
			{
				this.SharedProps.Visible = false;
			}
			else
			{
				if (_deviceService.LinesManager != null)
				{
					foreach (Line line in _deviceService.LinesManager.ItemsSorted)
					{
						// Initial entries are added without an image argument, while entries from
						// ItemAdded get _imageLines.
						AddTool(line);
					}
					_deviceService.LinesManager.ItemAdded += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemAdded);
					_deviceService.LinesManager.ItemRemoved += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemRemoved);
				}
				else
				{
					this.SharedProps.Visible = false;
				}
			}
		}

		/// <summary>
		/// Set in the constructor through InitializeComponent and reused for every line added later
		/// by event.
		/// </summary>
		Image _imageLines = null;

		private void InitializeComponent()
		{
			this.SharedProps.Caption = LinesPopupMenuTool.l_sText;
			this.SharedProps.ToolTipText = LinesPopupMenuTool.l_sTooltipText;

			this._imageLines = OptiClientSchema.LoadImage("lines_MainIcon22x22_02");
		
			this.SharedProps.AppearancesLarge.Appearance.Image = this._imageLines;
			this.SharedProps.AppearancesLarge.AppearanceOnRibbonGroup.Image = this._imageLines;
			this.SharedProps.AppearancesLarge.AppearanceOnMenu.Image = this._imageLines;
			this.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = this._imageLines;

			this.SharedProps.AppearancesSmall.Appearance.Image = this._imageLines;
			this.SharedProps.AppearancesSmall.AppearanceOnRibbonGroup.Image = this._imageLines;
			this.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = this._imageLines;
			this.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = this._imageLines;

		}

		private void Manager_ItemRemoved(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
		{
			if (TraceActive) TWE("Manager_ItemRemoved", e.Value.ToString());
			// Send runs the removal through the synchronization context before the trace call that
			// follows it.
			Application.SyncContext.Send(Manager_ItemRemoved_Callback, e.Value);
			if (TraceActive) TWL("Manager_ItemRemoved", e.Value.ToString());
		}

		private void Manager_ItemRemoved_Callback(object args)
		{
			Command line = args as Command;
			// Values that are not a Command are dropped.
			if (null == line) return;
			RemoveTool(line);
		}

		private void Manager_ItemAdded(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
		{
			if (TraceActive) TWE("Manager_ItemAdded", e.Value.ToString());
			Application.SyncContext.Send(Manager_ItemAdded_Callback, e.Value);
			if (TraceActive) TWL("Manager_ItemAdded", e.Value.ToString());
		}

		private void Manager_ItemAdded_Callback(object state)
		{
			Command line = state as Command;
			if (line == null) return;
			AddTool(line, this._imageLines);
		}
	}
}
