/*
 * Shows the device's lines as a drop-down popup list and, for the lines the user picks, as buttons
 * on the main bar. When the control loads, it subscribes to the LinesManager and replays the lines
 * it already holds. Each line always gets a CommandMenuButton in the popup list, and gets a
 * CommandButton in panelButtons when its Id is stored in m_param.LinesBarcontrol.Buttons.
 * Right-clicking either kind of button opens a context menu that adds or removes the bar button
 * and keeps that Id list in step, so the choice is restored the next time the line is added.
 * OnResize sizes the control to the sum of the bar buttons plus the drop-down button.
 */
namespace Siemens.OptiClient.Device.Lines
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Siemens.OptiClient.Plugins;
	using Siemens.OptiClient.Plugins.Controls;
	using Siemens.OptiClient.Device.Params;
	using Siemens.OptiClient.DeviceService;
	using Siemens.OptiClient.Forms;
	using Siemens.OptiClient.Common.Commands;
	using Siemens.Collections.Generic;
	using Siemens.Windows.Forms;

	/// <summary>
	/// Deklaration der <see cref="LinesBarControl"/> Klasse.
	/// </summary>
	internal class LinesBarControl : BarControl
	{
		#region Member Variables

		/// <summary>
		/// Borderless popup form that hosts the menu list; its width and height follow the items
		/// added to the list.
		/// </summary>
		Siemens.Windows.Forms.Form m_formPopupMenu = new Siemens.Windows.Forms.Form();
		/// <summary>
		/// Holds one CommandMenuButton per line known to the LinesManager, in the order the lines
		/// were added.
		/// </summary>
		Controllist m_controllistMenuButtons = new Controllist();
		DeviceService m_serviceDevice;
		/// <summary>
		/// Its LinesBarcontrol.Buttons collection holds the Ids of the lines that are shown on the
		/// main bar.
		/// </summary>
		DeviceParameters m_param;
		/// <summary>
		/// Created on the first drop-down click. The menu button click handlers call Hide on it,
		/// which works because those buttons can only be reached inside the popup it shows.
		/// </summary>
		ShowPopupWindow m_popupwindowMenu;
		System.Windows.Forms.Panel panelButtons;
		private Siemens.OptiClient.Forms.Button buttonDropDown;
		/// <summary>
		/// The mouse button last pressed on a menu button. MouseDown sets it and the Click handlers
		/// read it, since Click carries no button information.
		/// </summary>
		MouseButtons m_eMenuButtonMouseButtons;
		/// <summary>
		/// Keeps OnLoad from subscribing to the manager twice and replaying its lines twice if the
		/// control is loaded again.
		/// </summary>
		bool _bInitialized;
		#endregion


		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="LinesBarControl"/> Klasse.
		/// </summary>
		public LinesBarControl(DeviceParameters param, DeviceService serviceDevice)
		{
			m_param = param;
			m_serviceDevice = serviceDevice;
			InitializeComponent();

			// Replaces the image that InitializeComponent loaded from the resources with the
			// schema image.
			buttonDropDown.BackImage = OptiClientSchema.LoadImage("lines_MainIcon22x22_down_02");

			#region Default BarControl settings

			// Lets the bar show through the control, and stops the control from taking focus when
			// clicked.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.Selectable, false);
			BackColor = Color.Transparent;

			#endregion


			#region Create popup menu content

			// The list fills the popup, and its items act as plain buttons that cannot be selected
			// or reordered.
			m_controllistMenuButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			m_controllistMenuButtons.ItemSelectable = false;
			m_controllistMenuButtons.ItemMoveable = false;
			m_controllistMenuButtons.BackgroundType = Siemens.OptiClient.Forms.ControlListBackgroundTypes.Gradient;
			m_controllistMenuButtons.HelpRequested += new HelpEventHandler(m_controllistMenuButtons_HelpRequested);
			// Widens the popup to fit each new menu entry's text.
			m_controllistMenuButtons.ItemAdded += new Siemens.OptiClient.Forms.ControllistItemEventHandler(m_controllistMenuButtons_ItemAdded);

			m_formPopupMenu.Controls.Add(m_controllistMenuButtons);
			m_formPopupMenu.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			m_formPopupMenu.ShowInTaskbar = false;
			// Starting width; m_controllistMenuButtons_ItemAdded can only widen it, never narrow
			// it.
			m_formPopupMenu.Width = 150;

			#endregion

		} // LinesBarControl
		#endregion


		#region Protected Methods

		/// <summary>
		/// Behandelt das Laden der BarControl.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (_bInitialized) return;
			_bInitialized = true;
            
			// Without a LinesManager the control stays empty, holding only the drop-down button.
			if (m_serviceDevice.LinesManager != null)
			{
				m_serviceDevice.LinesManager.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(LinesManager_ItemAdded);
				m_serviceDevice.LinesManager.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(LinesManager_ItemRemoved);
				
				Siemens.OptiClient.DeviceService.Lines.Line deviceline;

				// Feeds the existing lines, in sorted order, through the same handler that manager
				// events use, with a null sender. This builds the popup list and the saved bar
				// buttons as if each line had just been added. The cast requires every command in
				// the manager to be a Line.
				foreach (Command deviceCommand in m_serviceDevice.LinesManager.ItemsSorted)
				{
					deviceline = (Siemens.OptiClient.DeviceService.Lines.Line)deviceCommand;
					this.LinesManager_ItemAdded(null, new DictionaryManager<string, Command>.ItemEventArgs(deviceline.Id, deviceline));
				}
			}
		} // On Load


		/// <summary>
		/// Ereignishandler für das Hinzufügen von Items in der Liste (Control)
		/// </summary>
		private void m_controllistMenuButtons_ItemAdded(object sender, Siemens.OptiClient.Forms.ControllistItemEventArgs e)
		{
			// Only entries that carry a command are measured.
			if ((e.ControlItem as CommandMenuButton) != null && (e.ControlItem as CommandMenuButton).Command != null)
			{
				// größte Breite ermitteln
				using (Graphics g = this.CreateGraphics()) // Hilfsgraphikobjekt für Messung
				{
					SizeF sizeText = g.MeasureString((e.ControlItem as CommandMenuButton).Command.Text, m_formPopupMenu.Font);
					// Adds 26 pixels to the text width to leave room for the icon and border. For
					// example, text 140.6 pixels wide gives 140 + 26 = 166, which is more than
					// 150, so the popup becomes 166 wide.
					m_formPopupMenu.Width = Math.Max(m_formPopupMenu.Width, (int)sizeText.Width + 24 + 2);
				}
			}
		} // m_controllist ItemAdded


		/// <summary>
		/// Initialisiert das "Lines" BarControl Steuerelement.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinesBarControl));
			this.buttonDropDown = new Siemens.OptiClient.Forms.Button();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.SuspendLayout();
            this.buttonDropDown.BackImage = ((System.Drawing.Image)(resources.GetObject("buttonDropDown.BackImage")));
            this.buttonDropDown.DragSize = new System.Drawing.Size(4, 4);
            this.buttonDropDown.Location = new System.Drawing.Point(416, 2);
            this.buttonDropDown.Name = "buttonDropDown";
            this.buttonDropDown.Size = new System.Drawing.Size(26, 26);
            this.buttonDropDown.TabIndex = 0;
            this.buttonDropDown.TabStop = false;
            this.buttonDropDown.ToolTipText = "Öffnet das Leitungsmenü";
            this.buttonDropDown.Click += new System.EventHandler(this.buttonDropDown_Click);
            this.panelButtons.BackColor = System.Drawing.Color.Transparent;
            this.panelButtons.Location = new System.Drawing.Point(0, 2);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(0, 26);
            this.panelButtons.TabIndex = 1;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.buttonDropDown);
            this.HelpContextId = 44310;
            this.KeyInputBehavior = Siemens.OptiClient.Plugins.Controls.KeyInputBehavior.None;
            this.MainBarOrder = -89;
            this.Name = "LinesBarControl";
            this.Size = new System.Drawing.Size(16, 28);
            this.ResumeLayout(false);

		} // Initialize Component


		/// <summary>
		/// Behandelt die Größenänderung des <see cref="LinesBarControl"/> Steuerelements.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Covers a resize that arrives before InitializeComponent has created the button. The
			// control then gets zero width at the bar height of 28.
			if (buttonDropDown == null)
			{
				this.Size = new Size(0, 28);
			}
			else
			{
				// Total width is the drop-down button plus every bar button. For example, a
				// 26-pixel drop-down and two 30-pixel buttons give 86, so the panel is 60 wide and
				// the drop-down sits at Left 60, to the right of the panel.
				int iWidth = buttonDropDown.Width;

				foreach (Control ctrl in panelButtons.Controls)
				{
					iWidth += ctrl.Width;
				}

				this.Width = iWidth;
				panelButtons.Width = iWidth - buttonDropDown.Width;
				buttonDropDown.Left = panelButtons.Width;
			}

			base.OnResize(e);
		}
		#endregion


		#region Private Methods

		#region Event Handlers

		/// <summary>
		/// Behandelt das <see cref="MouseUp"/>-Ereignis des <see cref="MenuButton"/> Steuerelements.
		/// </summary>
		private void MenuButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;

			MenuButton menuButton = sender as MenuButton;

			BarButton barButton = null;

			foreach (BarButton item in panelButtons.Controls)
			{
				if (item.Line == menuButton.Line)
				{
					barButton = item;
					break;
				}
			}

			Siemens.OptiClient.Forms.ContextMenu cntxt = new Siemens.OptiClient.Forms.ContextMenu();

			if (barButton == null)
			{
				Siemens.OptiClient.Forms.MenuItem menuitemShow = new Siemens.OptiClient.Forms.MenuItem();
				menuitemShow.Text = l_sMenuitemShow;
				menuitemShow.Tag = menuButton.Line;
				menuitemShow.Click += new EventHandler(menuitemShow_Click);
				cntxt.MenuItems.Add(menuitemShow);
			}
			else
			{
				Siemens.OptiClient.Forms.MenuItem menuitemHide = new Siemens.OptiClient.Forms.MenuItem();
				menuitemHide.Text = l_sMenuitemHide;
				menuitemHide.Tag = barButton; 
				menuitemHide.Click += new EventHandler(menuitemHide_Click);
				cntxt.MenuItems.Add(menuitemHide);
			}

			cntxt.Show(menuButton, new Point(e.X, e.Y));
		} // MenuButton_MouseUp
		private void CommandMenuButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Only the right button opens the context menu; a left click goes to the Click
			// handler, which closes the popup.
			if (e.Button != MouseButtons.Right) return;

			CommandMenuButton menuButton = sender as CommandMenuButton;

			CommandButton barButton = null;

			// The match is by reference to the same Command object. Whether a bar button already
			// exists decides whether the menu offers "show" or "hide".
			foreach (Control item in panelButtons.Controls)
			{
				if (item is CommandButton && ((CommandButton)item).Command == menuButton.Command)
				{
					barButton = item as CommandButton;
					break;
				}
			}

			Siemens.OptiClient.Forms.ContextMenu cntxt = new Siemens.OptiClient.Forms.ContextMenu();

			if (barButton == null)
			{
				Siemens.OptiClient.Forms.MenuItem menuitemShow = new Siemens.OptiClient.Forms.MenuItem();
				menuitemShow.Text = l_sMenuitemShow;
				// The show item carries the Command, and the hide item carries the existing bar
				// button, because menuitemShow_Click and menuitemHide_Click look for those tag
				// types.
				menuitemShow.Tag = menuButton.Command;
				menuitemShow.Click += new EventHandler(menuitemShow_Click);
				cntxt.MenuItems.Add(menuitemShow);
			}
			else
			{
				Siemens.OptiClient.Forms.MenuItem menuitemHide = new Siemens.OptiClient.Forms.MenuItem();
				menuitemHide.Text = l_sMenuitemHide;
				menuitemHide.Tag = barButton;
				menuitemHide.Click += new EventHandler(menuitemHide_Click);
				cntxt.MenuItems.Add(menuitemHide);
			}

			// Opens the context menu at the click point, relative to the button that was clicked.
			cntxt.Show(menuButton, new Point(e.X, e.Y));
		} // CommandMenuButton_MouseUp

        
        /// <summary>
		/// Behandelt das <see cref="Click" />-Ereignis des <see cref="Siemens.OptiClient.Forms.MenuItem" />-Steuerelements.
		/// Zeigt die Leitung in der Hauptleiste an.
		/// </summary>
		private void menuitemShow_Click(object sender, EventArgs e)
		{
			Siemens.OptiClient.Forms.MenuItem menuItem = sender as Siemens.OptiClient.Forms.MenuItem;
			Command cmd = menuItem.Tag as Command;

			// Only Line commands get a bar button. Any other tag, including null, is ignored.
			if (cmd is Siemens.OptiClient.DeviceService.Lines.Line)
			{
				CommandButton button = new CommandButton(cmd);
				// The bar button's label is the line's priority number.
				button.Text = cmd.Priority.ToString();

				button.MouseUp += new MouseEventHandler(CommandButton_MouseUp);
				panelButtons.Controls.Add(button);
				// Called directly so the control's width grows to include the new button at once.
				this.OnResize(new EventArgs());

				// Adds the Id only if it is missing, so the list stays free of duplicates even if
				// a line is shown twice.
				if (!m_param.LinesBarcontrol.Buttons.Contains(cmd.Id))
				{
					m_param.LinesBarcontrol.Buttons.Add(cmd.Id);
				}
			}
		} // menuitemShow_Click

        /// <summary>
		/// Behandelt das <see cref="MouseUp"/>-Ereignis des <see cref="BarButton"/> Steuerelements.
		/// </summary>
		private void BarButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;

			BarButton menuButton = sender as BarButton;
			Siemens.OptiClient.Forms.ContextMenu cntxt = new Siemens.OptiClient.Forms.ContextMenu();

			Siemens.OptiClient.Forms.MenuItem menuitemHide = new Siemens.OptiClient.Forms.MenuItem();
			menuitemHide.Text = l_sMenuitemHide;
			menuitemHide.Tag = menuButton;
			menuitemHide.Click += new EventHandler(menuitemHide_Click);
			cntxt.MenuItems.Add(menuitemHide);

			cntxt.Show(menuButton, new Point(e.X, e.Y));

		}
		private void CommandButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Bar buttons only ever offer "hide", since a button on the bar is already shown.
			if (e.Button != MouseButtons.Right) return;

			CommandButton menuButton = sender as CommandButton;
			Siemens.OptiClient.Forms.ContextMenu cntxt = new Siemens.OptiClient.Forms.ContextMenu();

			Siemens.OptiClient.Forms.MenuItem menuitemHide = new Siemens.OptiClient.Forms.MenuItem();
			menuitemHide.Text = l_sMenuitemHide;
			menuitemHide.Tag = menuButton;
			menuitemHide.Click += new EventHandler(menuitemHide_Click);
			cntxt.MenuItems.Add(menuitemHide);

			cntxt.Show(menuButton, new Point(e.X, e.Y));
		}
		/// <summary>
		/// Behandelt das <see cref="Click"/>-Ereignis des <see cref="Siemens.OptiClient.Forms.MenuItem"/>-Steuerelements.
		/// Blendet die Leitung in der Hauptleiste aus.
		/// </summary>
		private void menuitemHide_Click(object sender, EventArgs e)
		{
			Siemens.OptiClient.Forms.MenuItem menuItem = sender as Siemens.OptiClient.Forms.MenuItem;

			// Accepts both button kinds. Removing the Id from the parameters means
			// LinesManager_ItemAdded will not put the line back on the bar the next time it runs.
			if (menuItem.Tag is CommandButton)
			{
				CommandButton button = menuItem.Tag as CommandButton;
				panelButtons.Controls.Remove(button);
				this.OnResize(new EventArgs());

				if (m_param.LinesBarcontrol.Buttons.Contains(button.Command.Id))
				{
					m_param.LinesBarcontrol.Buttons.Remove(button.Command.Id);
				}
			}
			else if (menuItem.Tag is BarButton)
			{
				BarButton button = (BarButton)menuItem.Tag;
				panelButtons.Controls.Remove(button);
				this.OnResize(new EventArgs());

				if (m_param.LinesBarcontrol.Buttons.Contains(button.Line.Id))
				{
					m_param.LinesBarcontrol.Buttons.Remove(button.Line.Id);
				}
			}
		} // menuitemHide_Click


		/// <summary>
		/// Behandelt das <see cref="Click" />-Ereignis des Drop-Down-Buttons.
		/// </summary>
		private void buttonDropDown_Click(object sender, EventArgs e)
		{
            // The popup window is created once, so a second click finds the popup shown and
            // closes it.
            if (m_popupwindowMenu == null)
                m_popupwindowMenu = new ShowPopupWindow(this.FindForm());
			// Set on every click, so the Escape key or a mouse click closes the popup.
			m_popupwindowMenu.HideOption = ShowPopupWindow.HideOptions.KeyEscape | ShowPopupWindow.HideOptions.MouseClick;

			if (m_popupwindowMenu.IsShown)
			{
				m_popupwindowMenu.Hide();
			}
			else
			{
				// Keeps the popup form above the main window while it is open.
				m_formPopupMenu.TopMost = true;
				// Anchors the popup to the drop-down button and places the form at the screen
				// point below the button's left edge.
				m_popupwindowMenu.Show(buttonDropDown, this.PointToScreen(buttonDropDown.Location), m_formPopupMenu, this.PointToScreen(new Point(buttonDropDown.Left, buttonDropDown.Bottom)));
			}
		} // buttonDropDown_Click
		#endregion


		#region Manager ItemEvents

		/// <summary>
		/// Erstellt den Button und das Menü für eine neue Leitung.
		/// </summary>
		private void LinesManager_ItemAdded(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
		{
			// Manager events may arrive on another thread, so the call is redone synchronously on
			// the UI thread before any control is touched.
			if (this.InvokeRequired)
			{
				this.Invoke(new DictionaryManager<string, Command>.ItemEventHandler(this.LinesManager_ItemAdded), new object[] { sender, e });
				return; // Aufruf abbrechen
			} // if InvokeRequired

            CommandMenuButton menuButton = new CommandMenuButton(e.Value);
            menuButton.MouseUp += new MouseEventHandler(this.CommandMenuButton_MouseUp);
            menuButton.MouseDown += new MouseEventHandler(this.CommandMenuButton_MouseDown);
            menuButton.Click += new EventHandler(this.CommandMenuButton_Click);
            m_controllistMenuButtons.AddItem(menuButton);
            // Each entry is 24 pixels tall, plus 4 pixels of margin. For example, three lines give
            // 4 + 3 × 24 = 76.
            m_formPopupMenu.Height = 4 + (m_controllistMenuButtons.ControlItems.Count * 24);
			
			// Button in die Hauptleiste integrieren falls notwendig:
			if (m_param.LinesBarcontrol.Buttons.Contains(e.Value.Id))
			{
				CommandButton button = new CommandButton(e.Value);
				button.Text = e.Value.Priority.ToString();

				if (button != null)
				{
					button.MouseUp += new MouseEventHandler(CommandButton_MouseUp);
					panelButtons.Controls.Add(button);
					this.OnResize(new EventArgs());
				}
			}
		} // LinesManager_ItemAdded
		private void LinesManager_ItemRemoved(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DictionaryManager<string, Command>.ItemEventHandler(this.LinesManager_ItemRemoved), new object[] { sender, e });
				return; // Aufruf abbrechen
			} // if InvokeRequired

			try
			{
				// A removal without a command is logged, when tracing is active, and otherwise
				// ignored.
				if (e.Value == null)
				{
					if (Siemens.Diagnostics.Trace.Active)
					{
						T.W("Manager_CommandRemoved: Command invalid: " + e.Value);
					}

					return;
				}

				CommandMenuButton menuButton = null;

				// MenuButton finden:
				foreach (CommandMenuButton ctrl in m_controllistMenuButtons.ControlItems)
				{
					if (e.Value == ctrl.Command)
					{
						menuButton = ctrl;
						break;
					}
				}

				if (menuButton != null)
				{
					m_controllistMenuButtons.RemoveItem(menuButton);
				}

				// Button finden:
				CommandButton button = null;

				// Looks for the bar button by reference to the same Command object. The Id stays
				// in the parameters, so if the line is added again its bar button comes back.
				foreach (Control ctrl in panelButtons.Controls)
				{
					if (ctrl is CommandButton && ((CommandButton)ctrl).Command == e.Value)
					{
						button = ctrl as CommandButton;
						break;
					}
				}

				if (button != null) // Leitung in Hauptleiste vorhanden
				{
					panelButtons.Controls.Remove(button);
					m_formPopupMenu.Height = 4 + (m_controllistMenuButtons.ControlItems.Count * 24);
					this.OnResize(new EventArgs());
				}

			} // try
			catch (Exception err)
			{
				// Any error while removing is reported with the line's text as context, and the
				// handler does not rethrow it.
				Siemens.Diagnostics.Failure.DoException(err, e.Value.ToString());
			}

		} // LinesManager_ItemRemoved
		#endregion

        #region Event Handlers Menü Detail Ansicht
		
		private void MenuButton_Click(object sender, EventArgs e)
		{
			if (m_eMenuButtonMouseButtons != MouseButtons.Right)
			{
				m_popupwindowMenu.Hide();
			}
		} // MenuButton_Click
        private void CommandMenuButton_Click(object sender, EventArgs e)
        {
            // A left click on an entry closes the popup. A right click keeps it open so the
            // context menu opened by MouseUp can be used.
            if (m_eMenuButtonMouseButtons != MouseButtons.Right)
            {
                m_popupwindowMenu.Hide();
            }
        } // CommandMenuButton_Click

        /// <summary>
		/// Behandelt das <see cref="MouseDown"/>-Ereignis des <see cref="MenuButton"/> Steuerelements.
		/// </summary>
		private void MenuButton_MouseDown(object sender, MouseEventArgs e)
		{
			m_eMenuButtonMouseButtons = e.Button;
		} // MenuButton_MouseDown
        private void CommandMenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown fires before Click, so the Click handler sees the button from this same
            // press.
            m_eMenuButtonMouseButtons = e.Button;
        } // CommandMenuButton_MouseDown
        #endregion

		private void m_controllistMenuButtons_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Marks the request as handled so it does not pass on to parent controls.
			Siemens.Runtime.Htmlhelp.ShowContextIdHelp(0);
			hlpevent.Handled = true;
		}
		#endregion

		#region localized string literals

		/// <summary>
		/// Static readonly, so the text is looked up once and shared by all instances.
		/// </summary>
		private static readonly string l_sMenuitemShow =
			Siemens.Runtime.Lng.GetString("LinesBarControl", "menuitemShow.Text", "Leitung auch in der Hauptleiste anzeigen");


		/// <summary>
		/// Used for every "hide" menu item, whether it is built from a menu entry or from a bar
		/// button.
		/// </summary>
		private static readonly string l_sMenuitemHide =
			Siemens.Runtime.Lng.GetString("LinesBarControl", "menuitemHide.Text", "Leitung in der Hauptleiste ausblenden");

		#endregion
	}
}
