/*
 * Builds a toolbar strip that shows device features in two places: each command from the device
 * service's action and state managers that is not on the excluded list, plus the unpark feature,
 * gets an entry in a drop-down popup list, and those whose ids are in m_param.Buttons also get a
 * button on the bar itself. The constructor prepares the tooltip, designer controls and popup
 * form, and the Load handler ActionBarControl_Load creates the popup window and the park popup.
 * OnLoad then fills the list and subscribes to manager events, so later additions and removals
 * keep the list and the bar in step. Right-click context menus move features onto or off the bar
 * and update m_param.Buttons. Parking-manager events, marshalled to the UI thread, feed the park
 * popup.
 */
using System;
using System.Text;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Actions;
using Siemens.OptiClient.DeviceService.States;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.DeviceService.Parking;
using System.Resources;
using Siemens.OptiClient.Device.Params;
using Siemens.Collections.Generic;
using Form = System.Windows.Forms.Form;
using Panel = System.Windows.Forms.Panel;


namespace Siemens.OptiClient.Device.Features
{
	
	/// <summary>
	/// A bar control whose visible part is panelButtons followed by buttonDropDown, and whose full
	/// feature list lives in a separate rounded popup form opened from that button.
	/// </summary>
	public class FeaturesBarControl : BarControl, ICommandValue
	{
	    /// <summary>
	    /// Supplies the ActionsManager, StatesManager and ParkingManager read in OnLoad and in the
	    /// excluded-feature handlers; the constructor dereferences it for AcdId, so it must not be
	    /// null.
	    /// </summary>
	    private Siemens.OptiClient.DeviceService.DeviceService m_serviceDevice = null;
	    
		/// <summary>
		/// Localized caption for the context-menu entry that puts a feature on the bar, looked up
		/// once per process by section and key, with the given fallback text.
		/// </summary>
		private static readonly string l_sMenuitemShow = Siemens.Runtime.Lng.GetString("FeaturesBarControl", "menuitemShow.Text", "Funktion auch in der Hauptleiste anzeigen");
		private static readonly string l_sMenuitemHide = Siemens.Runtime.Lng.GetString("FeaturesBarControl", "menuitemHide.Text", "Funktion in der Hauptleiste ausblenden");
		private static readonly string l_sUnparkNoCalls = Siemens.Runtime.Lng.GetString("FeaturesBarControl", "msgboxUnparkNoCalls.Text", "Es sind zur Zeit keine geparkten Rufe vorhanden.");
        private static readonly string l_sTooltipText = Siemens.Runtime.Lng.GetString("FeaturesBarControl", "OpenMenueToolTip.Text", "Öffnet das Telefonmenü");
		
		/// <summary>
		/// Holds the list of feature ids that get a bar button; menuitemShow_Click adds to it and
		/// menuitemHide_Click removes from it, while RemoveCommand leaves it alone.
		/// </summary>
		private FeaturesBarcontrolParams m_param = null;
		private static string m_sAcdId = "";
		
		private Siemens.Windows.Forms.ShowPopupWindow m_popupwindowMenu = null;
		/// <summary>
		/// Popup form that hosts m_controllistMenuButtons; its height is recomputed after each add
		/// or remove as 4 plus 24 per list item.
		/// </summary>
		private RoundedForm m_formPopupMenu = new RoundedForm();
        /// <summary>
        /// Holds one menu button per feature in the drop-down; IsChecked and RemoveCommand scan its
        /// ControlItems.
        /// </summary>
        private Controllist m_controllistMenuButtons = new Controllist();

        /// <summary>
        /// Created in ActionBarControl_Load, so it stays null until the Load event has run; the
        /// parking handlers check for null for that reason.
        /// </summary>
        private FormPopupPark m_formPopupParkNew = null;

        private Panel panelButtons;
        private Siemens.OptiClient.Forms.Button buttonDropDown;
        private System.ComponentModel.IContainer components;
        private MenuButton menubuttonUnpark;
        /// <summary>
        /// Delays hiding the park popup by 500 ms after the feature menu closes; see
        /// m_popupwindowMenu_WindowHide.
        /// </summary>
        private System.Windows.Forms.Timer timerHidePopupPark;

		/// <summary>
		/// Last mouse button pressed on a menu entry, recorded on MouseDown so the later Click
		/// handler can tell a right-click from a left-click.
		/// </summary>
		private MouseButtons m_eMenuButtonMouseButtons = MouseButtons.None;
        private string sTooltipText = "";
        private ToolTip _tooltip;
        /// <summary>
        /// Ids kept off both the menu and the bar; exposed through CommandIds, and its
        /// ItemAdded/ItemRemoved events drive live removal and re-insertion.
        /// </summary>
        private List<string> _listExcludedFeatures = new List<string>();
		
		/// <summary>
		/// Delegate types matching the *_Invoked methods so Invoke can marshal parking events to
		/// the UI thread with the right signature.
		/// </summary>
		private delegate void ParkingCallAdded(Call call);
	    private delegate void ParkingCallRemoved(Call call);
	    private delegate void ParkingCallsRefreshed();

        /// <summary>
        /// Subscribes to the three parking-manager events; called from OnLoad only after the unpark
        /// menu entry exists.
        /// </summary>
        private void InitializeParkManager()
        {
            if (m_serviceDevice.ParkingManager != null)
            {
                m_serviceDevice.ParkingManager.CallAdded += new EventHandler(ParkingManager_CallAdded);
                m_serviceDevice.ParkingManager.CallRemoved += new EventHandler(ParkingManager_CallRemoved);
                m_serviceDevice.ParkingManager.CallsRefreshed += new EventHandler(ParkingManager_CallsRefreshed);
            }
        }

	    /// <summary>
		/// Initializes a new instance of the FeaturesBarControl.
		/// </summary>
		public FeaturesBarControl(FeaturesBarcontrolParams param, DeviceService.DeviceService serviceDevice)
		{
		    // The tooltip must be created and sTooltipText set before InitializeComponent, because
		    // InitializeComponent attaches the tooltip to buttonDropDown using both.
		    m_param = param;
            m_serviceDevice = serviceDevice;
            sTooltipText = l_sTooltipText;

            _tooltip = new ToolTip();
            _tooltip.BackColor = OptiClientSchema.BackColorActive;
            _tooltip.IsBalloon = true;
            _tooltip.ShowAlways = true;
			InitializeComponent();

            // Runs after InitializeComponent, so this schema image replaces the resource image the
            // designer code assigned.
            buttonDropDown.BackImage = OptiClientSchema.LoadImage("OfficePhoneToolbar_down_24x24_32");
		    
			// WinForms rejects a transparent BackColor unless SupportsTransparentBackColor is set,
			// so this style must come before the BackColor assignment.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Keeps the bar itself from taking focus.
            SetStyle(ControlStyles.Selectable, false);
			BackColor = System.Drawing.Color.Transparent;

            m_controllistMenuButtons.Dock = DockStyle.Fill;
		    m_controllistMenuButtons.ItemSelectable = false;
            m_controllistMenuButtons.ItemMoveable = false;
            m_controllistMenuButtons.BackgroundType = ControlListBackgroundTypes.Rounded;
            // The ItemAdded and ItemRemoved handlers attach and detach the CheckedChanged listener
            // that keeps the drop-down button's checked state in sync.
            m_controllistMenuButtons.HelpRequested += new HelpEventHandler(m_controllistMenuButtons_HelpRequested);
            m_controllistMenuButtons.ItemAdded += new ControllistItemEventHandler(m_controllistMenuButtons_ItemAdded);
            m_controllistMenuButtons.ItemRemoved += new ControllistItemEventHandler(m_controllistMenuButtons_ItemRemoved);
		    // Matches the 15 used for the popup form's corners in InitializeFormPopupMenu.
		    m_controllistMenuButtons.RoundedValue = 15;

		    InitializeFormPopupMenu(m_controllistMenuButtons);

		    // Subscribes before any command is added; OnLoad later relies on the list to skip
		    // excluded ids.
		    InitializeExcludeFeatures();

		    m_sAcdId = m_serviceDevice.AcdId;
	    }

        private void ButtonTool_CheckedChanged(object sender, EventArgs e)
	    {
            // Re-evaluates across all menu entries rather than using the sender's state, so the
            // button stays checked while any one command is checked.
            buttonDropDown.Checked = IsChecked();
        }

	    private void InitializeExcludeFeatures()
	    {
            // The field initializer already creates the list, so this only matters if the field is
            // cleared before this call.
            if (_listExcludedFeatures == null)
            {
                _listExcludedFeatures = new List<string>();
            }

            _listExcludedFeatures.ItemAdded +=new List<string>.ItemEventHandler(ExcludedFeatures_ItemAdded);
            _listExcludedFeatures.ItemRemoved += new List<string>.ItemEventHandler(ExcludedFeatures_ItemRemoved);
	    }

        /// <summary>
        /// Fires when an id leaves the excluded list; the matching command is looked up in the
        /// actions manager first and then the states manager, and fed back through
        /// Manager_ItemAdded as if the manager had just added it.
        /// </summary>
        void ExcludedFeatures_ItemRemoved(object sender, List<string>.ItemEventArgs e)
        {
            if (m_serviceDevice != null && m_serviceDevice.ActionsManager != null && m_serviceDevice.ActionsManager.ContainsKey(e.Value))
            {
                var command = m_serviceDevice.ActionsManager[e.Value];
                // Uses command.Id as the event key, which is what Manager_ItemAdded checks against
                // the excluded list; the id was removed from it already, so the command is
                // accepted.
                Manager_ItemAdded(null, new DictionaryManager<string, Command>.ItemEventArgs(command.Id, command));

            }
            else if (m_serviceDevice != null && m_serviceDevice.StatesManager != null && m_serviceDevice.StatesManager.ContainsKey(e.Value))
            {
                var command = m_serviceDevice.StatesManager[e.Value];
                Manager_ItemAdded(null, new DictionaryManager<string, Command>.ItemEventArgs(command.Id, command));
            }
            return;
            
        }

        /// <summary>
        /// Fires when an id joins the excluded list; its command, if either manager knows it, is
        /// pulled from the menu and the bar through RemoveCommand, while its id stays in
        /// m_param.Buttons.
        /// </summary>
        void ExcludedFeatures_ItemAdded(object sender, List<string>.ItemEventArgs e)
        {
            if (m_serviceDevice != null && m_serviceDevice.ActionsManager != null && m_serviceDevice.ActionsManager.ContainsKey(e.Value))
            {
                T.W(String.Format("Command[{0}] removed because belongs to the ExcludeFeatures list", e.Value));
                RemoveCommand(m_serviceDevice.ActionsManager[e.Value]);
            }

            else if (m_serviceDevice != null && m_serviceDevice.StatesManager != null && m_serviceDevice.StatesManager.ContainsKey(e.Value))
            {
                T.W(String.Format("Command[{0}] removed because belongs to the ExcludeFeatures list", e.Value));
                RemoveCommand(m_serviceDevice.StatesManager[e.Value]);
            }
        }

        /// <summary>
        /// Builds the popup form around the given control: under the refresh schema, four 1-pixel
        /// panels in translucent grey (alpha 204) are docked to the edges as a border. Then the
        /// form is made borderless, kept off the taskbar, given a starting width of 271 and rounded
        /// corners.
        /// </summary>
        private void InitializeFormPopupMenu(Control control)
		{
            if(OptiClientSchema.ClientRefreshSchema==true)
            {
                Panel panelLeft = new Panel();
                Panel panelRight = new Panel();
                Panel panelTop= new Panel();
                Panel panelBottom = new Panel();

                panelLeft.BackColor = Color.FromArgb(204, 150, 150, 150);
                panelLeft.Size = new Size(1, 1);
                panelLeft.Dock = DockStyle.Left;

                panelRight.BackColor = Color.FromArgb(204, 150, 150, 150);
                panelRight.Size = new Size(1, 1);
                panelRight.Dock=DockStyle.Right;

                panelTop.BackColor = Color.FromArgb(204, 150, 150, 150);
                panelTop.Size = new Size(1, 1);
                panelTop.Dock = DockStyle.Top;

                panelBottom.BackColor = Color.FromArgb(204, 150, 150, 150);
                panelBottom.Size = new Size(1, 1);
                panelBottom.Dock = DockStyle.Bottom;

                m_formPopupMenu.Controls.Add(panelLeft);
                m_formPopupMenu.Controls.Add(panelTop);
                m_formPopupMenu.Controls.Add(panelRight);
                m_formPopupMenu.Controls.Add(panelBottom);
            }

		    m_formPopupMenu.Controls.Add(control);
            m_formPopupMenu.FormBorderStyle = FormBorderStyle.None;
			m_formPopupMenu.ShowInTaskbar = false;
			// Starting width; m_controllistMenuButtons_ItemAdded only widens it for long captions
			// and nothing narrows it again.
			m_formPopupMenu.Width = 271;
            m_formPopupMenu.RoundedValue = 15;
		}

        /// <summary>
        /// Guards OnLoad so subscriptions and initial population run once per instance; a second
        /// pass would duplicate every menu entry and event handler.
        /// </summary>
        bool _bInitialized = false;

        protected override void OnLoad(EventArgs e)
        {
            // Called before the guard so base load behaviour, including the Load event that runs
            // ActionBarControl_Load, still happens on every call.
            base.OnLoad(e);

            if (_bInitialized)
                return;

            // capture all changes in the device manager and insert this features
            _bInitialized = true;

            if (m_serviceDevice.ActionsManager != null)
            {
                // Subscribing before replaying the existing items means an item added by the
                // manager during the loop also gets an entry, though it may then appear twice.
                m_serviceDevice.ActionsManager.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemAdded);
                m_serviceDevice.ActionsManager.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemRemoved);
                // Existing actions are replayed in ItemsSorted order, then the unpark entry, then
                // states, which fixes the order of entries in the popup list.
                foreach (Siemens.OptiClient.Common.Commands.Command command in m_serviceDevice.ActionsManager.ItemsSorted)
                {
                    // Every item in ActionsManager must be an Action and every item in
                    // StatesManager a State, or these casts throw InvalidCastException.
                    Siemens.OptiClient.DeviceService.Actions.Action el = (Siemens.OptiClient.DeviceService.Actions.Action)command;
                    Manager_ItemAdded(null, new DictionaryManager<string, Command>.ItemEventArgs(el.Id, el));
                }
            }

            // The unpark entry and the parking event subscriptions exist only when the parking
            // manager offers an UnparkAction.
            if (m_serviceDevice.ParkingManager != null && m_serviceDevice.ParkingManager.UnparkAction != null)
            {
                ParkManager_UnParkAdded(m_serviceDevice.ParkingManager.UnparkAction);
                InitializeParkManager();
            }

            if (m_serviceDevice.StatesManager != null)
            {
                m_serviceDevice.StatesManager.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemAdded);
                m_serviceDevice.StatesManager.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemRemoved);
                foreach (Siemens.OptiClient.Common.Commands.Command command in m_serviceDevice.StatesManager.ItemsSorted)
                {
                    State el = (State)command;
                    Manager_ItemAdded(null, new DictionaryManager<string, Command>.ItemEventArgs(el.Id, el));
                }
            }
        }

        /// <summary>
        /// Raised by the list for each added entry; it widens the popup to fit the caption and
        /// hooks the command's CheckedChanged. Example: a caption measuring 180 px needs 180 + 24 +
        /// 32 = 236, so the width stays 271; one of 250 px gives 306.
        /// </summary>
        private void m_controllistMenuButtons_ItemAdded(object sender, ControllistItemEventArgs e)
		{
			CommandMenuButton commandmenubutton = e.ControlItem as CommandMenuButton;
			if (commandmenubutton != null && commandmenubutton.Command != null)
			{
			    // CreateGraphics returns a new Graphics that must be disposed; the using block
			    // does that after the measurement.
			    using (Graphics g = CreateGraphics())
			    {
                    SizeF sizef = g.MeasureString(commandmenubutton.Command.Text, m_formPopupMenu.Font);
                    m_formPopupMenu.Width = Math.Max(m_formPopupMenu.Width, (int)sizef.Width + 24 + 32); //24: width menuitembutton, 32: padding
			    }
                
				commandmenubutton.Command.CheckedChanged += new EventHandler(ButtonTool_CheckedChanged);
                // Calls the handler once directly so the drop-down button reflects an entry that
                // is already checked when added.
                ButtonTool_CheckedChanged(commandmenubutton, new EventArgs());

			}
		}
        
        private void m_controllistMenuButtons_ItemRemoved(object sender, ControllistItemEventArgs e)
		{
			CommandMenuButton commandmenubutton = e.ControlItem as CommandMenuButton;
			if (commandmenubutton != null && commandmenubutton.Command != null)
			{
				// A new delegate for the same target and method compares equal, so this removes
				// the handler added in the ItemAdded handler.
				commandmenubutton.Command.CheckedChanged -= new EventHandler(ButtonTool_CheckedChanged);
			}

		}

		/// <summary>
		/// Attached to Load in InitializeComponent; FindForm is only meaningful once the control
		/// sits on a form, which is why the popup window and park popup are created here and not in
		/// the constructor.
		/// </summary>
		private void ActionBarControl_Load(object sender, System.EventArgs e)
		{

			m_popupwindowMenu = new Siemens.Windows.Forms.ShowPopupWindow(FindForm());
			// When the feature menu hides, the park popup is hidden after the timer delay.
			m_popupwindowMenu.WindowHide += new Siemens.Windows.Forms.ShowPopupWindow.WindowHideHandler(m_popupwindowMenu_WindowHide);
			m_formPopupParkNew = new FormPopupPark(this, FindForm());
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FeaturesBarControl));
            this.buttonDropDown = new Siemens.OptiClient.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();            
            this.timerHidePopupPark = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // buttonDropDown
            // 
            this.buttonDropDown.BackImage = ((System.Drawing.Image)(resources.GetObject("buttonDropDown.BackImage")));
            this.buttonDropDown.Location = new System.Drawing.Point(416, 2);            
            this.buttonDropDown.Name = "buttonDropDown";
            this.buttonDropDown.Size = new System.Drawing.Size(26, 26);
            this.buttonDropDown.TabIndex = 0;
            this.buttonDropDown.TabStop = false;
            _tooltip.SetToolTip(buttonDropDown, sTooltipText);

            this.buttonDropDown.Click += new System.EventHandler(this.buttonDropDown_Click);
            this.buttonDropDown.Checked = IsChecked();
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.Color.Transparent;
            this.panelButtons.Location = new System.Drawing.Point(0, 2);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(416, 26);
            this.panelButtons.TabIndex = 1;
            // 
            // timerHidePopupPark
            // 
            this.timerHidePopupPark.Interval = 500;
            this.timerHidePopupPark.Tick += new System.EventHandler(this.timerHidePopupPark_Tick);
            // 
            // FeaturesBarControl
            // 
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.buttonDropDown);
            this.HelpContextId = 44310;
            this.KeyInputBehavior = ((Siemens.OptiClient.Plugins.Controls.KeyInputBehavior)(Siemens.OptiClient.Plugins.Controls.KeyInputBehavior.PassAll));
            this.MainBarOrder = -89;
            this.Name = "FeaturesBarControl";
            this.Size = new System.Drawing.Size(432, 28);
            this.Load += new System.EventHandler(this.ActionBarControl_Load);
           
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Sizes the bar to fit its content: the total is the drop-down width plus every bar
		/// button's width, the panel gets all but the drop-down, and the drop-down sits right after
		/// the panel. Example: drop-down 26 and buttons 60 and 80 give Width 166, panel 140 and
		/// drop-down Left 140.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
            // While buttonDropDown is still null the bar gets zero width and the 28-pixel bar
            // height.
            if (buttonDropDown == null)
                Size = new Size(0, 28);
            else
            {
                int iNewWidth = buttonDropDown.Width;
                foreach (Control control in panelButtons.Controls)
                {
                    iNewWidth += control.Width;
                }

                Width = iNewWidth;
                panelButtons.Width = iNewWidth - buttonDropDown.Width;
                buttonDropDown.Left = panelButtons.Width;
            }
            
			base.OnResize(e);
	   	}

        /// <summary>
        /// Right-click menu for the unpark menu entry: it offers to hide the entry when a BarButton
        /// with the same Feature is already on the bar, and to show it otherwise.
        /// </summary>
        private void MenuButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            MenuButton menubutton = sender as MenuButton;
            BarButton barButton = null;

            foreach (Control control in panelButtons.Controls)
            {
                if (control is BarButton && ((BarButton)control).Feature == menubutton.Feature)
                {
                    barButton = control as BarButton;
                    break;
                }
            }

            Siemens.OptiClient.Forms.ContextMenu contextmenu = new Siemens.OptiClient.Forms.ContextMenu();
            if (barButton == null)
            {
                Siemens.OptiClient.Forms.MenuItem menuitem = new Siemens.OptiClient.Forms.MenuItem();
                menuitem.Text = l_sMenuitemShow;
                // The show item carries the feature itself and the hide item the existing bar
                // button, which is what menuitemShow_Click and menuitemHide_Click each expect in
                // Tag.
                menuitem.Tag = menubutton.Feature;
                menuitem.Click += new EventHandler(menuitemShow_Click);
                contextmenu.MenuItems.Add(menuitem);
            }
            else
            {
                Siemens.OptiClient.Forms.MenuItem menuitem = new Siemens.OptiClient.Forms.MenuItem();
                menuitem.Text = l_sMenuitemHide;
                menuitem.Tag = barButton;
                menuitem.Click += new EventHandler(menuitemHide_Click);
                contextmenu.MenuItems.Add(menuitem);
            }
            contextmenu.Show(menubutton, new Point(e.X, e.Y));
        }
        
        /// <summary>
        /// Right-click menu for a command menu entry; the bar is searched for a CommandButton
        /// wrapping the same Command instance, and the result picks between the show and hide
        /// items.
        /// </summary>
        private void CommandMenuButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            CommandMenuButton commandMenubutton = sender as CommandMenuButton;
            CommandButton commandButton = null;

            foreach (Control control in panelButtons.Controls)
            {
                if (control is CommandButton && ((CommandButton)control).Command == commandMenubutton.Command)
                {
                    commandButton = control as CommandButton;
                    break;
                }
            }

            Siemens.OptiClient.Forms.ContextMenu contextmenu = new Siemens.OptiClient.Forms.ContextMenu();
            Siemens.OptiClient.Forms.MenuItem menuitem = null;
            if (commandButton == null)
            {
                menuitem = new Siemens.OptiClient.Forms.MenuItem();
                menuitem.Text = l_sMenuitemShow;
                menuitem.Tag = commandMenubutton.Command;
                menuitem.Click += new EventHandler(menuitemShow_Click);
                contextmenu.MenuItems.Add(menuitem);
            }
            else
            {
                menuitem = new Siemens.OptiClient.Forms.MenuItem();
                menuitem.Text = l_sMenuitemHide;
                menuitem.Tag = commandButton;
                menuitem.Click += new EventHandler(menuitemHide_Click);
                contextmenu.MenuItems.Add(menuitem);
            }
            contextmenu.Show(commandMenubutton, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Creates a bar button for the feature in the menu item's Tag and records its id in
        /// m_param.Buttons. A State gets a plain CommandButton, an Action an ActionButton, an
        /// Unpark an UnparkBarButton wired to the park popup; the Contains check keeps the id from
        /// being listed twice.
        /// </summary>
        private void menuitemShow_Click(object sender, EventArgs e)
        {
            Siemens.OptiClient.Forms.MenuItem menuitem = sender as Siemens.OptiClient.Forms.MenuItem;
            // Stays null when Tag is not a Command, in which case only the Unpark branch can
            // match.
            Command command = menuitem.Tag as Command;

            if (command is State)
            {
                CommandButton commandbutton = new CommandButton(command);
                commandbutton.MouseUp += new MouseEventHandler(CommandButton_MouseUp);
                panelButtons.Controls.Add(commandbutton);
                // Adding to the panel does not resize the bar by itself, so the width is
                // recalculated explicitly.
                this.OnResize(new EventArgs());

                if (!m_param.Buttons.Contains(command.Id))
                {
                    m_param.Buttons.Add(command.Id);
                }
            }
            else if (command is Siemens.OptiClient.DeviceService.Actions.Action)
            {
                CommandButton commandbutton = new ActionButton(command as Siemens.OptiClient.DeviceService.Actions.Action);
                commandbutton.MouseUp += new MouseEventHandler(CommandButton_MouseUp);
                panelButtons.Controls.Add(commandbutton);
                this.OnResize(new EventArgs());

                if (!m_param.Buttons.Contains(command.Id))
                {
                    m_param.Buttons.Add(command.Id);
                }

            }
            else if (menuitem.Tag is Unpark)
            {
                // Gets the same right-click and click handlers as the one created in
                // ParkManager_UnParkAdded, so both paths yield identical buttons.
                UnparkBarButton barbuttonunpark = new UnparkBarButton(menuitem.Tag as Unpark); 
                barbuttonunpark.MouseUp += new MouseEventHandler(BarButton_MouseUp);
                barbuttonunpark.Click += new EventHandler(menubuttonUnpark_Click);
                panelButtons.Controls.Add(barbuttonunpark);
                this.OnResize(new EventArgs());

                if (!m_param.Buttons.Contains((menuitem.Tag as Unpark).Id))
                {
                    m_param.Buttons.Add((menuitem.Tag as Unpark).Id);
                }
            }
            
        }

        /// <summary>
        /// Right-click on an unpark bar button offers only the hide entry, since the button is
        /// already on the bar.
        /// </summary>
        private void BarButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            BarButton barbutton = sender as BarButton;

            Siemens.OptiClient.Forms.ContextMenu contextmenu = new Siemens.OptiClient.Forms.ContextMenu();
            Siemens.OptiClient.Forms.MenuItem menuitem = new Siemens.OptiClient.Forms.MenuItem();
            menuitem.Text = l_sMenuitemHide;
            menuitem.Tag = barbutton;
            menuitem.Click += new EventHandler(menuitemHide_Click);
            contextmenu.MenuItems.Add(menuitem);

            contextmenu.Show(barbutton, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Right-click on a command bar button, likewise offering only the hide entry.
        /// </summary>
        private void CommandButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            CommandButton commandbutton = sender as CommandButton;

            Siemens.OptiClient.Forms.ContextMenu contextmenu = new Siemens.OptiClient.Forms.ContextMenu();
            Siemens.OptiClient.Forms.MenuItem menuitem = new Siemens.OptiClient.Forms.MenuItem();
            menuitem.Text = l_sMenuitemHide;
            menuitem.Tag = commandbutton;
            menuitem.Click += new EventHandler(menuitemHide_Click);
            contextmenu.MenuItems.Add(menuitem);

            contextmenu.Show(commandbutton, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Removes the bar button in Tag and drops its id from m_param.Buttons. CommandButton is
        /// tested first so command buttons are matched by Command.Id; any other BarButton is
        /// matched by Feature.Id.
        /// </summary>
        private void menuitemHide_Click(object sender, EventArgs e)
        {
            Siemens.OptiClient.Forms.MenuItem menuitem = sender as Siemens.OptiClient.Forms.MenuItem;

            if (menuitem.Tag is CommandButton)
            {
                CommandButton commandbutton = menuitem.Tag as CommandButton;
                panelButtons.Controls.Remove(commandbutton);
                this.OnResize(new EventArgs());

                if (m_param.Buttons.Contains(commandbutton.Command.Id))
                {
                    m_param.Buttons.Remove(commandbutton.Command.Id);
                }
            }
            else if (menuitem.Tag is BarButton)
            {
                BarButton barbutton = menuitem.Tag as BarButton;
                panelButtons.Controls.Remove(barbutton);
                this.OnResize(new EventArgs());

                if (m_param.Buttons.Contains(barbutton.Feature.Id))
                {
                    m_param.Buttons.Remove(barbutton.Feature.Id);
                }
            }
        }

        private void MenuButton_Click(object sender, EventArgs e)
        {
            if (m_eMenuButtonMouseButtons != MouseButtons.Right)
            {
                m_popupwindowMenu.Hide();
            }
        }

        /// <summary>
        /// Closes the feature menu after a click, except when the click came from the right button,
        /// so the popup stays open while its context menu is used.
        /// </summary>
        private void CommandMenuButton_Click(object sender, EventArgs e)
        {
            if (m_eMenuButtonMouseButtons != MouseButtons.Right)
            {
                m_popupwindowMenu.Hide();
            }
        }

        private void MenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            m_eMenuButtonMouseButtons = e.Button;
        }

        /// <summary>
        /// Recorded here because Click carries no button information.
        /// </summary>
        private void CommandMenuButton_MouseDown(object sender, MouseEventArgs e)
        {
            m_eMenuButtonMouseButtons = e.Button;
        }

        private Image GetImageFromAction(Siemens.OptiClient.DeviceService.Actions.Action action)
        {
            return null;
        }

        /// <summary>
        /// Toggles the feature popup: an open one is hidden, a closed one is shown topmost below
        /// the drop-down button, or moved if that would leave the screen. The tooltip is inactive
        /// while this runs and is reactivated at the end.
        /// </summary>
        private void buttonDropDown_Click(object sender, EventArgs e)
        {
            _tooltip.Active = false;
            // The popup closes when the form loses activation or on a click outside it.
            m_popupwindowMenu.HideOption = Siemens.Windows.Forms.ShowPopupWindow.HideOptions.Deactivate | Siemens.Windows.Forms.ShowPopupWindow.HideOptions.ClickOutside;
            if (m_popupwindowMenu.IsShown)
            {
                m_popupwindowMenu.Hide();
            }
            else
            {
                m_formPopupMenu.TopMost = true;
                Point locationScreen = GetPopupWindowScreenLocation(m_formPopupMenu, buttonDropDown);
                // The second argument is the button's screen position, since Location is in this
                // control's coordinates; the fourth is the computed popup position.
                m_popupwindowMenu.Show(buttonDropDown, PointToScreen(buttonDropDown.Location), m_formPopupMenu, locationScreen);
            }
            _tooltip.Active = true;
        }

        /// <summary>
        /// Calculates the location for a popup window based on the screens of the 
        /// specified control. Checks the right and down for exceeding screen boundaries 
        /// and bounces the window back into visible area.
        /// </summary>
        private Point GetPopupWindowScreenLocation(Form form, Control owner)
        {
            // determine window y location
            Point location = owner.PointToScreen(new Point(0, 0));
            // Starts directly below the owner control.
            location.Offset(0, owner.Height);
            Screen screen = Screen.FromControl(owner);
            // Example: owner at y 900, 26 high, form 300 high, working area bottom 1040: 926 + 300
            // overflows, so the form moves to 926 - 26 - 300 = 600, directly above the owner.
            if (location.Y + form.Height > screen.WorkingArea.Bottom)
            {
                location.Offset(0, -owner.Height);  // check above parent control
                location.Offset(0, -form.Height);
            }
            // Example: x 1000, form 271 wide, right edge 1200: dX = 1200 - 1000 - 271 = -71, so x
            // becomes 929 and the form ends at the edge.
            if (location.X + form.Width > screen.WorkingArea.Right)
            {
                int dX = screen.WorkingArea.Right - location.X - form.Width;
                location.Offset(dX, 0);
            }
            // Applied last, so a form wider than the working area is pinned to the left edge and
            // may still overflow on the right.
            if (location.X < screen.WorkingArea.Left)
                location.X = screen.WorkingArea.Left;
            return location;
        }
	  
		/// <summary>
		/// Adds the unpark entry to the popup list and, when its id is in m_param.Buttons, also to
		/// the bar; its click opens the park popup via menubuttonUnpark_Click.
		/// </summary>
		private void ParkManager_UnParkAdded(Unpark unparkAdded)
		{
            menubuttonUnpark = new MenuButton(unparkAdded);
            ((MenuButton)menubuttonUnpark).MouseUp +=new MouseEventHandler(MenuButton_MouseUp);
			((MenuButton)menubuttonUnpark).Click +=new EventHandler(menubuttonUnpark_Click);
			
			m_controllistMenuButtons.AddItem(menubuttonUnpark);
			// Example: with three list items the popup is 4 + 3 * 24 = 76 pixels high.
			m_formPopupMenu.Height = 4 + m_controllistMenuButtons.ControlItems.Count * 24;
			
			if (m_param.Buttons.Contains(unparkAdded.Id))
			{
			    UnparkBarButton barButtonunpark = new UnparkBarButton(unparkAdded);
			    barButtonunpark.MouseUp += new MouseEventHandler(BarButton_MouseUp);
			    barButtonunpark.Click += new EventHandler(menubuttonUnpark_Click);
                panelButtons.Controls.Add(barButtonunpark);
				this.OnResize(new EventArgs());
			}
		}
		
		/// <summary>
		/// Adds a menu entry for a command from either manager and, when its id is in
		/// m_param.Buttons, a bar button as well; it is used both for live manager events and for
		/// replays from OnLoad and the excluded-list handler.
		/// </summary>
		private void Manager_ItemAdded(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
		{

            // Checked before the thread switch, so excluded ids are rejected on the calling
            // thread.
            if (this._listExcludedFeatures.Contains(e.Key))
            {
                T.W(String.Format("Command[{0}] not added because belongs to the ExcludeFeatures list", e.Value.ToString()));
                return;

            }

			if (InvokeRequired == true)
			{
				// Manager events may arrive on another thread; Invoke re-runs this handler on the
				// UI thread and blocks until it finishes.
				Invoke(new DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemAdded), new object[] { sender, e });
				return;
			}
			CommandMenuButton commandmenubutton = new CommandMenuButton(e.Value);
            commandmenubutton.MouseUp +=new MouseEventHandler(CommandMenuButton_MouseUp);
			commandmenubutton.MouseDown +=new MouseEventHandler(CommandMenuButton_MouseDown);
			commandmenubutton.Click += new EventHandler(CommandMenuButton_Click);
			// RemoveCommand detaches this handler; without that, a removed command would keep
			// updating the drop-down button.
			commandmenubutton.Command.CheckedChanged += Command_CheckedChanged;
			
			m_controllistMenuButtons.AddItem(commandmenubutton);
			m_formPopupMenu.Height = 4 + m_controllistMenuButtons.ControlItems.Count * 24;
			
			if (m_param.Buttons.Contains(e.Value.Id))
			{
				CommandButton commandbutton;
				// Actions get an ActionButton and everything else a plain CommandButton, matching
				// the choice in menuitemShow_Click.
				if (e.Value is Siemens.OptiClient.DeviceService.Actions.Action)
				{
				
				    commandbutton = new ActionButton(e.Value as Siemens.OptiClient.DeviceService.Actions.Action);
				}
				else
				{
				    commandbutton = new CommandButton(e.Value);
				}
                
				if (commandbutton != null)
				{
                    commandbutton.MouseUp += new MouseEventHandler(CommandButton_MouseUp);
                    panelButtons.Controls.Add(commandbutton);
					this.OnResize(new EventArgs());
				}
			}
		}

        /// <summary>
        /// True as soon as any menu entry's command is checked; an empty list gives false.
        /// </summary>
        private bool IsChecked()
        {
            foreach (Control control in m_controllistMenuButtons.ControlItems)
            {
                var item = control as CommandMenuButton;
                if (item != null && item.Command != null && item.Command.Checked) return true;
            }

            return false;
        }

        private void Command_CheckedChanged(object sender, EventArgs e)
	    {
	        buttonDropDown.Checked = IsChecked();
        }
		
		/// <summary>
		/// Marshals removal to the UI thread the same way Manager_ItemAdded does, then delegates to
		/// RemoveCommand.
		/// </summary>
		private void Manager_ItemRemoved(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
		{
			if (InvokeRequired == true)
			{
				Invoke(new DictionaryManager<string, Command>.ItemEventHandler(Manager_ItemRemoved), new object[] { sender, e });
				return;
			}
			
			RemoveCommand(e.Value);
		}
		
		/// <summary>
		/// Removes a command's menu entry and bar button, found by reference equality with the
		/// given Command, and leaves m_param.Buttons unchanged so the bar button returns if the
		/// command is added again. A null command returns early; any exception is passed to
		/// Failure.DoException with the command's text.
		/// </summary>
		private void RemoveCommand(Command command)
		{
		    try
		    {
                if (command == null)
                {
                    if (Siemens.Diagnostics.Trace.Active)
                    {
                        T.W("Manager_CommandRemoved: Command invalid: " + command);
                    }

                    return;
                }

                CommandMenuButton commandmenubutton = null;
                foreach (Control control in m_controllistMenuButtons.ControlItems)
                {
                    var item = control as CommandMenuButton;
                    if (item != null && command == item.Command)
                    {
                        commandmenubutton = item;
                        break;
                    }
                }

                if (commandmenubutton != null)
                {
                    commandmenubutton.Command.CheckedChanged -= Command_CheckedChanged;
                    m_controllistMenuButtons.RemoveItem(commandmenubutton);
                    // The popup height is recomputed from the remaining item count, keeping the 4
                    // + 24 per item rule.
                    m_formPopupMenu.Height = 4 + m_controllistMenuButtons.ControlItems.Count * 24;
                    this.OnResize(new EventArgs());

                }
                
                CommandButton commandbutton = null;
                foreach (Control control in panelButtons.Controls)
                {
                    if (control is CommandButton && ((CommandButton)control).Command == command)
                    {
                        commandbutton = control as CommandButton;
                        break;
                    }
                }

                // The bar button is removed even when no menu entry was found, so the two removals
                // are independent.
                if (commandbutton != null)
                {
                    panelButtons.Controls.Remove(commandbutton);
                }
		    }
		    catch (Exception ex)
		    {
		        Siemens.Diagnostics.Failure.DoException(ex, command + "");
		    }
		}
		
		/// <summary>
		/// Opens the park popup, cleared, and marks that it must be shown. A click from an
		/// UnparkBarButton places it below the button and sets MustPopup; a click from anything
		/// else, such as the menu entry, places it to the right of the sender and clears MustPopup.
		/// </summary>
		private void menubuttonUnpark_Click(object sender, EventArgs e)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("menubuttonUnpark_Click");
            }

			if (m_formPopupParkNew != null)
			{
				m_formPopupParkNew.MustShow = true;
				m_formPopupParkNew.Clear();


				// An exact type comparison, so a subclass of UnparkBarButton would take the
				// menu-entry branch.
				if (sender.GetType() == typeof(UnparkBarButton))
				{
				    m_formPopupParkNew.Location = ((UnparkBarButton)sender).PointToScreen(new Point(0, ((UnparkBarButton)sender).Height));
					m_formPopupParkNew.MustPopup = true;
				}
				else
				{
				    m_formPopupParkNew.Location = ((Control)sender).PointToScreen(new Point(((Control)sender).Width, 0));
					m_formPopupParkNew.MustPopup = false;
				}				 
            }

		}

		/// <summary>
		/// Starts the 500 ms delay after which timerHidePopupPark_Tick hides the park popup and
		/// clears MustShow.
		/// </summary>
		private void m_popupwindowMenu_WindowHide(System.Windows.Forms.Form window)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("m_popupwindowMenu_WindowHide barcontrolFeatures");
            }

			timerHidePopupPark.Start();
		}
		
		private void ParkingManager_CallAdded_Invoked(Call call)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("ParkingManager_CallAdded_Invoked");
            }

			if (m_formPopupParkNew != null)
			{
				m_formPopupParkNew.AddCall(call);
			}
		}
		
		private void ParkingManager_RemoveAll_Invoked()
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("ParkingManager_RemoveAll_Invoked");
            }

			if (m_formPopupParkNew != null)
			{
				m_formPopupParkNew.Clear();
			}
		}

		/// <summary>
		/// The parking manager passes the call as the event sender; it is forwarded, on the UI
		/// thread, to the park popup.
		/// </summary>
		private void ParkingManager_CallAdded(object sender, EventArgs e)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("ParkingManager_CallAdded");
            }

			if (InvokeRequired == true)
			{
				// Invoke blocks until the UI thread has added the call to the park popup.
				Invoke(new ParkingCallAdded(ParkingManager_CallAdded_Invoked), new object[] { sender });
				return;
			}
			
			ParkingManager_CallAdded_Invoked(sender as Call);
		}
		
		private void ParkingManager_CallRemoved_Invoked(Call call)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("ParkingManager_CallRemoved_Invoked");
            }

			if (m_formPopupParkNew != null)
			{
				m_formPopupParkNew.RemoveCall(call);
			}
		}
       
		/// <summary>
		/// Same pattern as ParkingManager_CallAdded, removing the call given as sender from the
		/// park popup.
		/// </summary>
		private void ParkingManager_CallRemoved(object sender, EventArgs e)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("ParkingManager_CallRemoved");
            }

			if (InvokeRequired == true)
			{
				Invoke(new ParkingCallRemoved(ParkingManager_CallRemoved_Invoked), new object[]{ sender });
				return;
			}
			
			ParkingManager_CallRemoved_Invoked(sender as Call);
		}
		
		/// <summary>
		/// Shows the no-calls message and hides the park popup when a refresh leaves it empty while
		/// MustShow is set, that is after an unpark click and before the hide timer's next tick.
		/// </summary>
		private void ParkingManager_CallsRefreshed_Invoked()
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("ParkingManager_CallsRefreshed_Invoked");
            }

			if (m_formPopupParkNew != null && m_formPopupParkNew.Count <= 0 && m_formPopupParkNew.MustShow == true)
			{
				Siemens.OptiClient.Forms.MessageBox.Show(l_sUnparkNoCalls);
				m_formPopupParkNew.Hide(); 
			}
		}
		
		private void ParkingManager_CallsRefreshed(object sender, EventArgs e)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("ParkingManager_CallsRefreshed");
            }

			if (InvokeRequired == true)
			{
				// This delegate takes no arguments, so no argument array is passed.
				Invoke(new ParkingCallsRefreshed(ParkingManager_CallsRefreshed_Invoked));
				return;
			}
			
			ParkingManager_CallsRefreshed_Invoked();
		}
		
		/// <summary>
		/// Stopping first makes the timer one-shot per menu close; m_popupwindowMenu_WindowHide
		/// restarts it.
		/// </summary>
		private void timerHidePopupPark_Tick(object sender, EventArgs e)
		{
            if (Siemens.Diagnostics.Trace.Active)
            {
				T.W("timerHidePopupPark_Tick");
            }

			timerHidePopupPark.Stop();
			// Assumes the park popup exists, which holds once ActionBarControl_Load has run, since
			// only the menu window created there starts this timer.
			m_formPopupParkNew.MustShow = false;
			m_formPopupParkNew.Hide();
		}
        
        /// <summary>
        /// Shows help for context id 0 and marks the event handled so it does not travel further up
        /// to parent controls.
        /// </summary>
        private void m_controllistMenuButtons_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Siemens.Runtime.Htmlhelp.ShowContextIdHelp(0);
            hlpevent.Handled = true;
        }
        
		#region ICommandValue Members
		
        public void SetCommandValue(string sCommandId, bool bValue)
        {
            Siemens.Diagnostics.Failure.DoDevelopmentRequest(new NotImplementedException(), "SetCommandValue");
        }

        /// <summary>
        /// Opens or closes the features menu, as a click on its drop-down button does.
        /// </summary>
        public void ClickButtonSelector()
        {
            buttonDropDown_Click(buttonDropDown, EventArgs.Empty);
        }

        /// <summary>
        /// The form argument is ignored; this behaves exactly like the parameterless overload.
        /// </summary>
        public void ClickButtonSelector(Form form)
        {
            ClickButtonSelector();
        }
		
		#endregion

        #region ICommandValue Members

        /// <summary>
        /// Returns the live excluded-features list, not a copy, so callers that add or remove ids
        /// trigger ExcludedFeatures_ItemAdded and ExcludedFeatures_ItemRemoved.
        /// </summary>
        public List<string> CommandIds
        {
            get { return _listExcludedFeatures; }
        }

        #endregion

        public string ToolTipText
        {
            // Each read clears the current tooltip's assignments, builds a new balloon tooltip and
            // attaches the stored text to buttonDropDown; the setter only stores the text, so a
            // new value reaches the button on the next read.
            get
            {
                if (_tooltip != null)
                    _tooltip.RemoveAll();
                _tooltip = new ToolTip();
                _tooltip.BackColor = OptiClientSchema.BackColorActive;
                _tooltip.IsBalloon = true;
                _tooltip.ShowAlways = true;
                _tooltip.Active = true;
                _tooltip.SetToolTip(buttonDropDown, sTooltipText);
                return sTooltipText;
            }
            set
            {
                // Equal text is ignored; nothing is rebuilt here in either case.
                if (sTooltipText == value) return;
                sTooltipText = value;
            }
        }
	}
}
