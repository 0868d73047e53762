using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.Runtime;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The client's main window: it shows what the controls plug-ins offer (menu, tool bars, the bar,
	/// docked box controls, free controls as floating windows) and follows their collections while
	/// the plug-ins add and remove controls. It is also the indicator and window manager service.
	/// </summary>
	public class MainForm : Form, IIndicator, IWindowManager
	{
		#region Fields
		private MenuStrip m_menu = new MenuStrip();
		private ToolStripMenuItem m_menuClient = new ToolStripMenuItem();
		private ToolStripPanel m_toolBars = new ToolStripPanel();
		private Panel m_bar = new Panel();
		private Panel m_boxes = new Panel();
		private StatusStrip m_status = new StatusStrip();

		/// <summary>
		/// The box controls shown, each with the collection it came from (null for a view the host
		/// created itself) and its splitter or window.
		/// </summary>
		private Dictionary<BoxControl, PluginControlCollection> m_boxCollections = new Dictionary<BoxControl, PluginControlCollection>();
		private Dictionary<PluginControl, Control> m_boxFrames = new Dictionary<PluginControl, Control>();
		private Dictionary<MenuControl, ToolStripMenuItem> m_menuItems = new Dictionary<MenuControl, ToolStripMenuItem>();
		private Dictionary<MenuControlCollection, ToolStripItemCollection> m_menuParents = new Dictionary<MenuControlCollection, ToolStripItemCollection>();
		#endregion

		#region Construction
		public MainForm()
		{
			Text = Siemens.OptiClient.Runtime.Application.GetApplicationName();
			Size = new Size(800, 600);
			StartPosition = FormStartPosition.CenterScreen;

			m_menuClient.Text = Lng.GetString("MainForm", "menuClient.Text", "&Client");
			m_menuClient.DropDownItems.Add(Lng.GetString("MainForm", "menuOptions.Text", "&Options..."), null, delegate { ShowOptions(); });
			m_menuClient.DropDownItems.Add(new ToolStripSeparator());
			m_menuClient.DropDownItems.Add(Lng.GetString("MainForm", "menuExit.Text", "E&xit"), null, delegate { Close(); });
			m_menu.Items.Add(m_menuClient);
			m_toolBars.Dock = DockStyle.Top;
			m_bar.Dock = DockStyle.Top;
			m_bar.Height = 0;
			m_boxes.Dock = DockStyle.Fill;

			// Docking goes from the last control to the first, so the box area comes first and
			// fills what the menu, the tool bars, the bar and the status bar leave.
			Controls.Add(m_boxes);
			Controls.Add(m_bar);
			Controls.Add(m_toolBars);
			Controls.Add(m_status);
			Controls.Add(m_menu);
			MainMenuStrip = m_menu;

			PluginManager.ControlsPlugins.Added += new ControlsPluginEventHandler(ControlsPlugins_Added);
			PluginManager.ControlsPlugins.Removed += new ControlsPluginEventHandler(ControlsPlugins_Removed);
			// The handle makes InvokeRequired work for plug-ins that add controls from other threads.
			CreateHandle();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				PluginManager.ControlsPlugins.Added -= new ControlsPluginEventHandler(ControlsPlugins_Added);
				PluginManager.ControlsPlugins.Removed -= new ControlsPluginEventHandler(ControlsPlugins_Removed);
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Plug-ins
		private void ControlsPlugins_Added(object sender, ControlsPluginEventArgs e)
		{
			ControlsPlugin plugin = e.ControlsPlugin;
			plugin.BoxControls.Added += new PluginControlEventHandler(PluginControls_Added);
			plugin.BoxControls.Removed += new PluginControlEventHandler(PluginControls_Removed);
			plugin.FreeControls.Added += new PluginControlEventHandler(PluginControls_Added);
			plugin.FreeControls.Removed += new PluginControlEventHandler(PluginControls_Removed);
			plugin.BarControls.Added += new PluginControlEventHandler(PluginControls_Added);
			plugin.BarControls.Removed += new PluginControlEventHandler(PluginControls_Removed);
			plugin.ToolBarControls.Added += new ToolBarControlEventHandler(ToolBarControls_Added);
			plugin.ToolBarControls.Removed += new ToolBarControlEventHandler(ToolBarControls_Removed);
			AttachMenu(plugin.MenuControls, m_menu.Items);

			// What the plug-in holds already is shown as if it was added now.
			foreach (PluginControlCollection collection in new PluginControlCollection[] { plugin.BoxControls, plugin.FreeControls, plugin.BarControls })
				foreach (PluginControl control in new System.Collections.ArrayList(collection))
					PluginControls_Added(collection, new PluginControlEventArgs(control, PluginControlReason.ApplicationStartup));
			foreach (ToolBarControl toolBar in new System.Collections.ArrayList(plugin.ToolBarControls))
				ToolBarControls_Added(plugin.ToolBarControls, new ToolBarControlEventArgs(toolBar, PluginControlReason.ApplicationStartup));
		}

		private void ControlsPlugins_Removed(object sender, ControlsPluginEventArgs e)
		{
			ControlsPlugin plugin = e.ControlsPlugin;
			plugin.BoxControls.Added -= new PluginControlEventHandler(PluginControls_Added);
			plugin.BoxControls.Removed -= new PluginControlEventHandler(PluginControls_Removed);
			plugin.FreeControls.Added -= new PluginControlEventHandler(PluginControls_Added);
			plugin.FreeControls.Removed -= new PluginControlEventHandler(PluginControls_Removed);
			plugin.BarControls.Added -= new PluginControlEventHandler(PluginControls_Added);
			plugin.BarControls.Removed -= new PluginControlEventHandler(PluginControls_Removed);
			plugin.ToolBarControls.Added -= new ToolBarControlEventHandler(ToolBarControls_Added);
			plugin.ToolBarControls.Removed -= new ToolBarControlEventHandler(ToolBarControls_Removed);
			DetachMenu(plugin.MenuControls);

			foreach (PluginControlCollection collection in new PluginControlCollection[] { plugin.BoxControls, plugin.FreeControls, plugin.BarControls })
				foreach (PluginControl control in new System.Collections.ArrayList(collection))
					PluginControls_Removed(collection, new PluginControlEventArgs(control, PluginControlReason.ApplicationShutdown));
			foreach (ToolBarControl toolBar in new System.Collections.ArrayList(plugin.ToolBarControls))
				m_toolBars.Controls.Remove(toolBar);
		}

		private void PluginControls_Added(object sender, PluginControlEventArgs e)
		{
			if (Marshal(new PluginControlEventHandler(PluginControls_Added), sender, e))
				return;
			if (Trace.Active)
				Trace.WriteLine("Control '" + e.Control.GetType().FullName + "' added (" + e.Reason + ")", "CLNTM");

			if (e.Control is BoxControl)
			{
				BoxControl box = (BoxControl)e.Control;
				m_boxCollections[box] = (PluginControlCollection)sender;
				box.RequestDock += new RequestDockEventHandler(BoxControl_RequestDock);
				box.DockSizeChanged += new EventHandler(BoxControl_DockSizeChanged);
				PlaceBox(box);
			}
			else if (e.Control is FreeControl)
			{
				FreeControl free = (FreeControl)e.Control;
				HostForm form = new HostForm(free, (PluginControlCollection)sender);
				m_boxFrames[free] = form;
				form.Show(this);
			}
			else if (e.Control is BarControl)
			{
				BarControl bar = (BarControl)e.Control;
				bar.MainBarOrderChanged += new EventHandler(BarControl_Changed);
				bar.AlignmentChanged += new EventHandler(BarControl_Changed);
				m_bar.Controls.Add(bar);
				LayoutBar();
			}
		}

		private void PluginControls_Removed(object sender, PluginControlEventArgs e)
		{
			if (Marshal(new PluginControlEventHandler(PluginControls_Removed), sender, e))
				return;

			if (e.Control is BoxControl)
			{
				BoxControl box = (BoxControl)e.Control;
				box.RequestDock -= new RequestDockEventHandler(BoxControl_RequestDock);
				box.DockSizeChanged -= new EventHandler(BoxControl_DockSizeChanged);
				UnplaceBox(box);
				m_boxCollections.Remove(box);
			}
			else if (e.Control is FreeControl)
			{
				UnplaceBox(e.Control);
			}
			else if (e.Control is BarControl)
			{
				BarControl bar = (BarControl)e.Control;
				bar.MainBarOrderChanged -= new EventHandler(BarControl_Changed);
				bar.AlignmentChanged -= new EventHandler(BarControl_Changed);
				m_bar.Controls.Remove(bar);
				LayoutBar();
			}
		}

		private void ToolBarControls_Added(object sender, ToolBarControlEventArgs e)
		{
			if (Marshal(new ToolBarControlEventHandler(ToolBarControls_Added), sender, e))
				return;
			m_toolBars.Join(e.ToolBarControl);
		}

		private void ToolBarControls_Removed(object sender, ToolBarControlEventArgs e)
		{
			if (Marshal(new ToolBarControlEventHandler(ToolBarControls_Removed), sender, e))
				return;
			m_toolBars.Controls.Remove(e.ToolBarControl);
		}
		#endregion

		#region Box controls
		/// <summary>
		/// Shows a box control: in a window of its own when it starts free, else docked to the
		/// side its dock state names (beside a splitter) or filling the middle.
		/// </summary>
		private void PlaceBox(BoxControl box)
		{
			if (box.StartupAttachMode == AttachMode.Free || box.StartupAttachMode == AttachMode.CenterScreen)
			{
				HostForm form = new HostForm(box, m_boxCollections[box]);
				if (box.StartupAttachMode == AttachMode.CenterScreen)
					form.StartPosition = FormStartPosition.CenterScreen;
				m_boxFrames[box] = form;
				form.Show(this);
				return;
			}

			DockStyle dock = box.StartupAttachMode == AttachMode.PermanentRight ? DockStyle.Right : box.DockState;
			box.Dock = dock == DockStyle.None ? DockStyle.Fill : dock;
			if (box.Dock == DockStyle.Fill)
			{
				m_boxes.Controls.Add(box);
				m_boxes.Controls.SetChildIndex(box, 0);
				return;
			}
			if (box.Dock == DockStyle.Left || box.Dock == DockStyle.Right)
				box.Width = box.DockSize.Width;
			else
				box.Height = box.DockSize.Height;
			DockFormSplitter splitter = new DockFormSplitter();
			splitter.Dock = box.Dock;
			m_boxFrames[box] = splitter;
			// The splitter goes in first so that the box, docked before it, lies outside of it.
			m_boxes.Controls.Add(splitter);
			m_boxes.Controls.Add(box);
		}

		/// <summary>
		/// Takes a box or free control out of the window, with its splitter or its own window.
		/// </summary>
		private void UnplaceBox(PluginControl control)
		{
			Control frame;
			if (m_boxFrames.TryGetValue(control, out frame))
			{
				m_boxFrames.Remove(control);
				if (frame is HostForm)
					((HostForm)frame).CloseHost();
				else
					frame.Dispose();
			}
			m_boxes.Controls.Remove(control);
		}

		private void BoxControl_RequestDock(object sender, DockStyleEventArgs e)
		{
			BoxControl box = (BoxControl)sender;
			UnplaceBox(box);
			box.StartupAttachMode = e.DockStyle == DockStyle.None ? AttachMode.Free : AttachMode.Bar;
			box.DockState = e.DockStyle;
			PlaceBox(box);
		}

		private void BoxControl_DockSizeChanged(object sender, EventArgs e)
		{
			BoxControl box = (BoxControl)sender;
			if (box.Dock == DockStyle.Left || box.Dock == DockStyle.Right)
				box.Width = box.DockSize.Width;
			else if (box.Dock == DockStyle.Top || box.Dock == DockStyle.Bottom)
				box.Height = box.DockSize.Height;
		}

		/// <summary>
		/// The first box control shown whose type name or form id is <paramref name="sViewId"/>
		/// and, if given, whose extended id is <paramref name="sSecondaryId"/>; null if none.
		/// </summary>
		public BoxControl FindBox(string sViewId, string sSecondaryId)
		{
			foreach (BoxControl box in m_boxCollections.Keys)
			{
				if ((box.GetType().FullName == sViewId || box.FormID == sViewId)
					&& (sSecondaryId == null || box.ExtendedId == sSecondaryId))
					return box;
			}
			return null;
		}

		/// <summary>
		/// Shows a box control that no plug-in's collection holds (a view the host created).
		/// </summary>
		public void AddView(BoxControl box)
		{
			m_boxCollections[box] = null;
			PlaceBox(box);
		}

		/// <summary>
		/// Brings a shown box control to the front, restoring its window.
		/// </summary>
		public void ShowBox(BoxControl box)
		{
			Control frame;
			if (m_boxFrames.TryGetValue(box, out frame) && frame is Form)
				Siemens.Windows.Forms.WindowManager.BringFormToFront((Form)frame);
			else
			{
				Siemens.Windows.Forms.WindowManager.BringFormToFront(this);
				if (box.Dock == DockStyle.Fill)
					box.BringToFront();
			}
			box.OnBroughtToFront(EventArgs.Empty);
		}

		/// <summary>
		/// Closes a shown box control: it leaves its plug-in's collection, a view of the host's own
		/// is disposed.
		/// </summary>
		public void CloseBox(BoxControl box)
		{
			PluginControlCollection collection = m_boxCollections[box];
			if (collection != null)
			{
				collection.Remove(box, PluginControlReason.ApplicationRuntime);
				return;
			}
			UnplaceBox(box);
			m_boxCollections.Remove(box);
			box.Dispose();
		}
		#endregion

		#region Bar controls
		private void BarControl_Changed(object sender, EventArgs e)
		{
			LayoutBar();
		}

		/// <summary>
		/// Lines the bar controls up in their order, left or right as each is aligned; the bar is
		/// as high as the highest of them.
		/// </summary>
		private void LayoutBar()
		{
			List<BarControl> bars = new List<BarControl>();
			foreach (Control control in m_bar.Controls)
				bars.Add((BarControl)control);
			bars.Sort(delegate(BarControl a, BarControl b) { return a.MainBarOrder.CompareTo(b.MainBarOrder); });
			// A docked control takes the bar's height, so the height is taken before docking.
			int iHeight = 0;
			foreach (BarControl bar in bars)
				iHeight = Math.Max(iHeight, bar.Height);
			m_bar.Height = iHeight;
			for (int i = 0; i < bars.Count; i++)
			{
				bars[i].Dock = bars[i].Alignment == BarControlAlignment.Right ? DockStyle.Right : DockStyle.Left;
				// The control docked first (the last one) sits outermost.
				m_bar.Controls.SetChildIndex(bars[i], bars.Count - 1 - i);
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			foreach (Control control in m_bar.Controls)
				((BarControl)control).PerformFormGotFocus(e);
			foreach (Control control in m_boxes.Controls)
				if (control is BoxControl)
					((BoxControl)control).OnFormGotFocus(e);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			foreach (Control control in m_bar.Controls)
				((BarControl)control).PerformFormLostFocus(e);
			foreach (Control control in m_boxes.Controls)
				if (control is BoxControl)
					((BoxControl)control).OnFormLostFocus(e);
		}
		#endregion

		#region Menu controls
		/// <summary>
		/// Shows the menu controls of <paramref name="collection"/> in <paramref name="items"/> and
		/// follows the collection.
		/// </summary>
		private void AttachMenu(MenuControlCollection collection, ToolStripItemCollection items)
		{
			m_menuParents[collection] = items;
			collection.Added += new MenuControlEventHandler(MenuControls_Added);
			collection.Removed += new MenuControlEventHandler(MenuControls_Removed);
			foreach (MenuControl menuControl in new System.Collections.ArrayList(collection))
				MenuControls_Added(collection, new MenuControlEventArgs(menuControl));
		}

		private void DetachMenu(MenuControlCollection collection)
		{
			collection.Added -= new MenuControlEventHandler(MenuControls_Added);
			collection.Removed -= new MenuControlEventHandler(MenuControls_Removed);
			foreach (MenuControl menuControl in new System.Collections.ArrayList(collection))
				MenuControls_Removed(collection, new MenuControlEventArgs(menuControl));
			m_menuParents.Remove(collection);
		}

		private void MenuControls_Added(object sender, MenuControlEventArgs e)
		{
			if (Marshal(new MenuControlEventHandler(MenuControls_Added), sender, e))
				return;
			MenuControl menuControl = e.MenuControl;
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.Click += delegate { menuControl.Invoke(); };
			m_menuItems[menuControl] = item;
			MenuControl_Changed(menuControl, EventArgs.Empty);
			menuControl.TextChanged += new EventHandler(MenuControl_Changed);
			menuControl.CheckedChanged += new EventHandler(MenuControl_Changed);
			menuControl.EnabledChanged += new EventHandler(MenuControl_Changed);
			menuControl.ImageChanged += new EventHandler(MenuControl_Changed);
			m_menuParents[(MenuControlCollection)sender].Add(item);
			AttachMenu(menuControl.MenuControls, item.DropDownItems);
		}

		private void MenuControls_Removed(object sender, MenuControlEventArgs e)
		{
			if (Marshal(new MenuControlEventHandler(MenuControls_Removed), sender, e))
				return;
			MenuControl menuControl = e.MenuControl;
			ToolStripMenuItem item;
			if (!m_menuItems.TryGetValue(menuControl, out item))
				return;
			DetachMenu(menuControl.MenuControls);
			menuControl.TextChanged -= new EventHandler(MenuControl_Changed);
			menuControl.CheckedChanged -= new EventHandler(MenuControl_Changed);
			menuControl.EnabledChanged -= new EventHandler(MenuControl_Changed);
			menuControl.ImageChanged -= new EventHandler(MenuControl_Changed);
			m_menuItems.Remove(menuControl);
			m_menuParents[(MenuControlCollection)sender].Remove(item);
			item.Dispose();
		}

		private void MenuControl_Changed(object sender, EventArgs e)
		{
			if (Marshal(new EventHandler(MenuControl_Changed), sender, e))
				return;
			MenuControl menuControl = (MenuControl)sender;
			ToolStripMenuItem item;
			if (!m_menuItems.TryGetValue(menuControl, out item))
				return;
			item.Text = menuControl.Text;
			item.Checked = menuControl.Checked;
			item.Enabled = menuControl.Enabled;
			item.Image = menuControl.Image;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Posts the call to the window's thread when it comes from another; true if it did.
		/// </summary>
		private bool Marshal(Delegate method, params object[] args)
		{
			if (!InvokeRequired)
				return false;
			BeginInvoke(method, args);
			return true;
		}

		private void ShowOptions()
		{
			IParameterService parameterService = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService)) as IParameterService;
			if (parameterService != null)
				parameterService.ShowOptionDialog(true, this);
		}
		#endregion

		#region IIndicator
		public void Start(string sId, string sText, string sTooltipText)
		{
			Start(sId, sText, sTooltipText, IndicatorType.Info);
		}

		/// <summary>
		/// Shows the indicator <paramref name="sId"/> in the status bar, or updates it; errors in red.
		/// </summary>
		public void Start(string sId, string sText, string sTooltipText, IndicatorType indicatorType)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(delegate { Start(sId, sText, sTooltipText, indicatorType); }));
				return;
			}
			ToolStripItem label = m_status.Items[sId];
			if (label == null)
			{
				label = new ToolStripStatusLabel();
				label.Name = sId;
				m_status.Items.Add(label);
			}
			label.Text = sText;
			label.ToolTipText = sTooltipText;
			label.ForeColor = (indicatorType & IndicatorType.Error) != 0 ? Color.Red : SystemColors.ControlText;
		}

		public void Stop(string sId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(delegate { Stop(sId); }));
				return;
			}
			m_status.Items.RemoveByKey(sId);
		}
		#endregion

		#region IWindowManager
		public event EventHandler HideRequested;

		/// <summary>
		/// Hides the main window with the windows of its free controls and tells the others.
		/// </summary>
		public void HideAll()
		{
			foreach (Form form in OwnedForms)
				form.Hide();
			Hide();
			if (HideRequested != null)
				HideRequested(this, EventArgs.Empty);
		}
		#endregion
	}
}
