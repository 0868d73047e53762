using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
    /// <summary>
    /// The base plugin control. It provides gradient background, various dock styles, an assigned ToolBars and an command bar at the bottom.
    /// </summary>
	public class BoxControl : Controls.WindowedPluginControl
	{
		#region **************************** Constructing/Destructing *****************************

		/// <summary>
		/// Static registry of every live BoxControl. Entries are added in the constructor and
		/// removed only in Dispose(true), so a control that is never disposed stays listed and
		/// reachable.
		/// </summary>
		static System.Collections.Generic.List<Siemens.OptiClient.Plugins.Controls.BoxControl> s_instances = new System.Collections.Generic.List<Siemens.OptiClient.Plugins.Controls.BoxControl>();

		/// <summary>
		/// Retrieves all Instances of this class.
		/// </summary>
        public static Siemens.OptiClient.Plugins.Controls.BoxControl[] Instances
		{
            get
			{
                // Returns a snapshot copy, so callers can iterate while instances are created or
                // disposed without invalidating the enumeration.
                return s_instances.ToArray();
			}
		}

        /// <summary>
        /// Occurs when a new instance from this class was created.
        /// </summary>
        public static event BoxControlEventHandler BoxControlAdded;

        /// <summary>
        /// Occurs when a instance from this class was removed.
        /// </summary>
        public static event BoxControlEventHandler BoxControlRemoved;

		string formID;
		/// <summary>
		/// Default start mode, overwritten whenever a BoxPluginControlEventArgs is constructed for
		/// this control.
		/// </summary>
		AttachMode startupAttachMode = AttachMode.Bar;
		/// <summary>
		/// Initial left/right docked size of 255 by 216; DockSize raises DockSizeChanged only when
		/// a later value differs.
		/// </summary>
		System.Drawing.Size dockSize = new System.Drawing.Size(255, 216);
        ToolBarControlCollection m_toolBarControlCollection = new ToolBarControlCollection();
        bool m_bCommmandBarVisible = true;

        /// <summary>
        /// Constructs an instance of an this class.
        /// </summary>
		public BoxControl()
		{
			// Component setup runs before the instance is published, so BoxControlAdded handlers
			// see a named, sized control.
			this.InitializeComponent();
			this.formID = "";

			// Sets the initial BackColor from the current window and toolbar style before any
			// handler can observe the control.
			this.UpdateColors();

            // Safe the instance
			s_instances.Add(this);

			// Raise the event
            if (Siemens.OptiClient.Plugins.Controls.BoxControl.BoxControlAdded != null) Siemens.OptiClient.Plugins.Controls.BoxControl.BoxControlAdded(null, new BoxPluginControlEventArgs(this));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("BoxControl Dispose (E)");

			// Unregistering and raising BoxControlRemoved happen only on explicit disposal, never
			// on the finalizer path, so handlers still receive a live control.
			if (disposing)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("BoxControl disposing");

                // Remove the instance
				s_instances.Remove(this);

				// Raise the event
                if (Siemens.OptiClient.Plugins.Controls.BoxControl.BoxControlRemoved != null) Siemens.OptiClient.Plugins.Controls.BoxControl.BoxControlRemoved(null, new BoxPluginControlEventArgs(this));
			}

			// The base disposes after the removal event, so handlers can still read the control's
			// state.
			base.Dispose(disposing);

			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("BoxControl Dispose (L)");
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			// 
			// BoxControl
			// 
			this.Name = "BoxControl";
			this.Size = new System.Drawing.Size(300, 200);

		}
		#endregion
		#endregion

		#region ********************************* Event handlers **********************************

		#region Menu
		/// <summary>
        /// Occurs when the menu of the <see cref="Menu"/> is requested.
		/// </summary>
        public new event ShowOptionsPerformedDelegate ShowOptionsPerformed;

        /// <summary>
        /// Occurs when the <see cref="MenuItem"/> is requested.
        /// </summary>
        public event Siemens.OptiClient.Plugins.Controls.MenuItemsRequestedDelegate MenuItemsRequested;
		#endregion

		#region Window
		/// <summary>
		/// Raised when property <see cref="FormID"/> is changed.
		/// </summary>
		public event EventHandler FormIDChanged;

		/// <summary>
		/// Raised when property <see cref="HelpButton"/> is changed.
		/// </summary>
		public event EventHandler HelpButtonChanged;

		/// <summary>
		/// Raised when property <see cref="DockSize"/> is changed.
		/// </summary>
		public event EventHandler DockSizeChanged;
		
		/// <summary>
		/// Raised when the titlebar style <see cref="TitleBarStyle"/> changes.
		/// </summary>
		public event EventHandler TitleBarStyleChanged;

		/// <summary>
		/// Raised when a new dock style is requested for the attached form.
		/// </summary>
		public event RequestDockEventHandler RequestDock;

		/// <summary>
		/// Raised when property <see cref="DefaultButton"/> is changed.
		/// </summary>
		public event EventHandler DefaultButtonChanged;

		/// <summary>
		/// Raised when property <see cref="CancelButton"/> is changed.
		/// </summary>
		public event EventHandler CancelButtonChanged;
		#endregion
		#endregion

		#region ****************************** Local event handlers *******************************
		/// <summary>
		/// Raised to specify a new <see cref="DockState"/> for the attached form.
		/// </summary>
		protected void OnRequestDock(DockStyle dockStyle)
		{
			// Only the four edge styles are checked against their Allowed flags. None, Fill and
			// any other value always pass.
			bool isAllowed;
			switch (dockStyle)
			{
				case DockStyle.Bottom: isAllowed = this.DockBottomAllowed; break;
				case DockStyle.Top: isAllowed = this.DockTopAllowed; break;
				case DockStyle.Right: isAllowed = this.DockRightAllowed; break;
				case DockStyle.Left: isAllowed = this.DockLeftAllowed; break;
				default: isAllowed = true; break;
			}

			if (isAllowed)
			{
				// Call dynamic event
				if (RequestDock != null)
				{
					// Handlers may be absent; an allowed request is then silently dropped and
					// DockState is left unchanged.
					RequestDock(this, new DockStyleEventArgs(dockStyle));
				}
			}
			else
			{
				// Not allowed
				Siemens.Diagnostics.Failure.DoFailure("It was attempt to request a not allowed DockState to the Form."); 
			}
		}

		/// <summary>
		/// Raised when the form <see cref="DockState"/> is changed.
		/// </summary>
		protected virtual void OnDockStateChanged(System.EventArgs e)
		{
		}

		void OptiClientSchema_Changed(EventArgs e)
		{
			this.UpdateColors();
		}

		/// <summary>
        /// Occurs after the related <see cref="Siemens.OptiClient.Forms.TargetForm"/> got focus.
		/// </summary>
		public override void OnFormGotFocus(System.EventArgs e)
		{
			base.OnFormGotFocus(e);
			this.UpdateColors();
		}

		/// <summary>
		/// Occurs after the related <see cref="Siemens.OptiClient.Forms.TargetForm"/> lost focus.
		/// </summary>
		public override void OnFormLostFocus(System.EventArgs e)
		{
			base.OnFormLostFocus(e);
			this.UpdateColors();
		}

		/// <summary>
		/// Paint the rectangle of the board.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			// In gradient toolbar mode the background is a vertical gradient painted over the clip
			// area. Otherwise the base paints the solid BackColor that UpdateColors chose.
			if (Siemens.Windows.Forms.WindowManager.ToolBarStyle == Siemens.Windows.Forms.WindowManager.ToolBarStyles.Gradient)
			{
				// A clip starting at the origin is painted using the graphics clip bounds. Any
				// other clip uses the event's clip rectangle.
				if (e.Graphics.ClipBounds.Left == 0 && e.Graphics.ClipBounds.Top == 0)
				{
					// LinearGradientBrush throws on a zero width or height rectangle, so empty or
					// degenerate clips fall back to the base painting.
					if (e.Graphics.ClipBounds != Rectangle.Empty && e.Graphics.ClipBounds.Height > 0 && e.Graphics.ClipBounds.Width > 0)
					{
						// The gradient spans only the clipped area, so a partial repaint restarts
						// the gradient within that strip rather than across the whole control.
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(e.Graphics.ClipBounds, OptiClientSchema.BackColorGradientFirst, OptiClientSchema.BackColorGradientLast, System.Drawing.Drawing2D.LinearGradientMode.Vertical), e.Graphics.ClipBounds);
					}
					else
					{
						base.OnPaintBackground(e);
					}
				}
				else
				{
					if (e.ClipRectangle != Rectangle.Empty && e.ClipRectangle.Height > 0 && e.ClipRectangle.Width > 0)
					{
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(e.ClipRectangle, OptiClientSchema.BackColorGradientFirst, OptiClientSchema.BackColorGradientLast, System.Drawing.Drawing2D.LinearGradientMode.Vertical), e.ClipRectangle);
					}
					else
					{
						base.OnPaintBackground(e);
					}
				}
			}
			else
			{   
				base.OnPaintBackground (e);
			}

            // Paint the command bar at the bottom
            if (commandBarHeight > 0 && m_bCommmandBarVisible)
            {
                // The command bar is drawn after the background so it stays on top in every
                // toolbar style.
                Image commandBarImage;

                // The image follows the focus state of the form; UpdateColors invalidates on focus
                // changes so the bar swaps images.
                if (this.FormHasFocus) commandBarImage = Siemens.OptiClient.Forms.OptiClientSchema.CommandBarImageActive;
                else commandBarImage = Siemens.OptiClient.Forms.OptiClientSchema.CommandBarImageInactive;

                // Tiles the image across the full width and over the bottom commandBarHeight
                // pixels. For example, a 20-pixel-wide image on a 300-pixel client draws 15
                // columns.
                for (int h = base.ClientRectangle.Left; h < base.ClientRectangle.Right; h += commandBarImage.Width)
                {
                    for (int v = base.ClientRectangle.Bottom - commandBarHeight; v < base.ClientRectangle.Bottom; v += commandBarImage.Height)
                    {
                        e.Graphics.DrawImageUnscaled(commandBarImage, h, v);
                    }
                }
            }
		}

		/// <summary>
		/// Invalidate bottom command bar command bar.
		/// </summary>
		protected override void OnSizeChanged(System.EventArgs e)
		{
            // Only the command bar strip is invalidated on resize, because its position moves with
            // the bottom edge.
            if (commandBarHeight > 0 && m_bCommmandBarVisible)
            {
                Rectangle rect = Rectangle.FromLTRB(base.ClientRectangle.Left, base.ClientRectangle.Bottom - commandBarHeight, base.ClientRectangle.Right, base.ClientRectangle.Bottom);
                base.Invalidate(rect);
            }
            else
            {
                // With the bar hidden this rectangle has zero height.
                Rectangle rect = Rectangle.FromLTRB(base.ClientRectangle.Left, base.ClientRectangle.Bottom, base.ClientRectangle.Right, base.ClientRectangle.Bottom);
                base.Invalidate(rect);
            }

			base.OnSizeChanged (e);
		}

		/// <summary>
		/// Raised when the titlebar style changes.
		/// </summary>
		protected void OnTitleBarStyleChange()
		{
			if (TitleBarStyleChanged != null) 
				TitleBarStyleChanged(this, new System.EventArgs());
		}
		#endregion

		#region ********************************* Local methods ***********************************

		/// <summary>
		/// Update colors.
		/// </summary>
		void UpdateColors()
		{
			// Only the Normal window style uses schema colors; any other window style uses the
			// fixed system light color.
			if (Siemens.Windows.Forms.WindowManager.WindowStyle == Siemens.Windows.Forms.WindowManager.WindowStyles.Normal)
			{
				if (Siemens.Windows.Forms.WindowManager.ToolBarStyle == Siemens.Windows.Forms.WindowManager.ToolBarStyles.Gradient)
				{
					// Transparent lets the gradient painted in OnPaintBackground show through.
					this.BackColor = System.Drawing.Color.Transparent;
				}
				else
				{
					if (this.FormHasFocus) this.BackColor = Siemens.OptiClient.Forms.OptiClientSchema.BackColorActive;
					else this.BackColor = Siemens.OptiClient.Forms.OptiClientSchema.BackColorInactive;
				}
			}
			else
			{
				this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			}

			// Repaints the whole control so both the background and the command bar image pick up
			// the new focus state.
			base.Invalidate();
		}

        /// <summary>
        /// Show options meu of the form.
        /// </summary>
        public void ShowOptions(IWin32Window parent)
		{
			if (ShowOptionsPerformed != null)
			{
				ShowOptionsPerformed(this, parent);
			}
		}

        /// <summary>
        /// Show the main form menu.
        /// </summary>
		public System.Windows.Forms.MainMenu Menu
		{
			get
			{
				return m_MainMenu;
			}
			set
			{
				m_MainMenu = value;
			}
		}

		/// <summary>
        /// Return a list of menu items.
		/// </summary>
		public Siemens.OptiClient.Forms.MenuItem[] MenuItems
		{
			get
			{
                // Starts as an empty array rather than null, so callers always get an array even
                // when no handler is attached.
                Siemens.OptiClient.Forms.MenuItem[] menuItems = new Siemens.OptiClient.Forms.MenuItem[0];
                if (MenuItemsRequested != null)
                {   
                    // Handlers receive the array by ref and may replace it. With several
                    // subscribers, each one sees the array left by the one before it.
                    MenuItemsRequested(this, ref menuItems);
                }

                return menuItems;
			}
		}

		/// <summary>
		/// Specify a unique form id.
		/// </summary>
		public string FormID
		{
			get
			{
				return this.formID;
			}
			set
			{
				// FormIDChanged fires on every assignment, including one that repeats the current
				// value.
				this.formID = value;
				if (FormIDChanged != null) FormIDChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Specify the start mode of the plugin after client start reason is <see cref="StartupReason.Startup"/>.
		/// </summary>
		public AttachMode StartupAttachMode
		{
			get
			{
				return this.startupAttachMode;
			}
			set
			{
				this.startupAttachMode = value;
			}
		}

		/// <summary>
		/// Specify the form size when it is attached as client to the left/right side.
		/// </summary>
		public System.Drawing.Size DockSize
		{
			get
			{
				return this.dockSize;
			}
			set
			{
				// Compares each dimension so that FormIDChanged-style repeat notifications are
				// avoided: an equal size raises nothing.
				if (this.dockSize.Height != value.Height || this.dockSize.Width != value.Width)
				{
					this.dockSize = value;
					if (this.DockSizeChanged != null) this.DockSizeChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Retrieves or specify how the form should to dock.
		/// </summary>
		public DockStyle DockState
		{
			get
			{
				return this.dockState;
			}
			set
			{
				// The notification hook runs even when the value is unchanged, and it does not
				// raise RequestDock.
				this.dockState = value;
				this.OnDockStateChanged(new EventArgs());
			}
		}
		DockStyle dockState;
		
		bool dockRightAllowed;
		bool dockLeftAllowed;
		bool dockTopAllowed;
		bool dockBottomAllowed;

		/// <summary>
		/// Gets or sets a value indicating whether to Right DockStyle of a <see cref="DockLayoutPanel" /> control is allowed.
		/// </summary>
		public bool DockRightAllowed
		{
			get
			{
				return this.dockRightAllowed;
			}
			set
			{
				this.dockRightAllowed = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to Left DockStyle of a <see cref="DockLayoutPanel" /> control is allowed.
		/// </summary>
		public bool DockLeftAllowed
		{
			get
			{
				return this.dockLeftAllowed;
			}
			set
			{
				this.dockLeftAllowed = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to Top DockStyle of a <see cref="DockLayoutPanel" /> control is allowed.
		/// </summary>
		public bool DockTopAllowed
		{
			get
			{
				return this.dockTopAllowed;
			}
			set
			{
				this.dockTopAllowed = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to Bottom DockStyle of a <see cref="DockLayoutPanel" /> control is allowed.
		/// </summary>
		public bool DockBottomAllowed
		{
			get
			{
				return this.dockBottomAllowed;
			}
			set
			{
				this.dockBottomAllowed = value;
			}
		}

        IButtonControl defaultButton;

		/// <summary>
		/// Get or sets the default Button control for the form.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(null)]
        public IButtonControl DefaultButton
		{
			get
			{
				return this.defaultButton;
			}
			set
			{
				this.defaultButton = value;
				if (DefaultButtonChanged != null)
				{
					DefaultButtonChanged(this, new EventArgs());
				}
			}
		}

        IButtonControl cancelButton;

		/// <summary>
		/// Get or sets the cancel Button control for the form.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(null)]
        public IButtonControl CancelButton
		{
			get
			{
				return this.cancelButton;
			}
			set
			{
				this.cancelButton = value;
				if (CancelButtonChanged != null)
				{
					CancelButtonChanged(this, new EventArgs());
				}
			}
		}

        /// <summary>
		/// Gets or sets the Speicfic Help-Button.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(null)]
        public IButtonControl HelpButton
		{
			get
			{
				return this.helpButton;
			}
			set
			{
				this.helpButton = value;
				if (HelpButtonChanged != null) 
				{
					HelpButtonChanged(this, new EventArgs());
				}
			}
		}

        IButtonControl helpButton;

		/// <summary>
		/// Gets or sets the height of the command bar.
		/// </summary>
        [System.ComponentModel.DefaultValueAttribute(0)]        
		public int CommandBarHeight
		{
			get
			{
				return this.commandBarHeight;
			}
			set
			{
				// Equal values are ignored, so the padding and repaint happen only on an actual
				// change.
				if (this.commandBarHeight != value)
				{
					this.commandBarHeight = value;
                    // The padding must be updated before invalidating, so docked children stay
                    // above the command bar.
                    this.OnCommandBarChanged();
					base.Invalidate();
				}
			}
		}
        int commandBarHeight;

        void OnCommandBarChanged()
        {
            if (CommandBarVisible)
            {
                // Reserves the bottom strip so docked child controls do not cover the painted
                // command bar.
                this.DockPadding.Bottom = this.commandBarHeight;
            }
            else
            {
                this.DockPadding.Bottom = 0;
            }
        }

		/// <summary>
		/// Command Bar visibility.
		/// </summary>
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool CommandBarVisible
		{
			get
			{
				return m_bCommmandBarVisible;
			}
			set
			{
                // Returns early on an equal value, so repeating the same assignment neither
                // relayouts nor repaints.
                if (this.m_bCommmandBarVisible == value) return;
				m_bCommmandBarVisible = value;
				OnCommandBarChanged();
				base.Invalidate();
			}
		}

		TitleBarStyle m_TitleBarStyle;

		/// <summary>
		/// Title bar view.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute("Top")]
        [System.ComponentModel.Description("Define how the TitleBar must be shown.")]
		public TitleBarStyle TitleBarStyle
        {
			get
			{
				return this.m_TitleBarStyle;
			}
			set
			{
				if (this.m_TitleBarStyle != value)
				{
					this.m_TitleBarStyle = value;
					this.OnTitleBarStyleChange();
				}
			}
		}

        /// <summary>
        /// Retrieves a reference of the underlaying form <see cref="Siemens.OptiClient.Windows.Forms.TargetForm"/>.
        /// </summary>
        public TargetForm TargetForm
        {
            get
            {
                return m_TargetForm;
            }
            set
            {
                m_TargetForm = value;
            }
        }

		/// <summary>
		/// System MenuBar.
		/// </summary>
        System.Windows.Forms.MainMenu m_MainMenu;

        TargetForm m_TargetForm;

		/// <summary>
		/// The same collection instance is returned for the whole lifetime of the control.
		/// </summary>
		public ToolBarControlCollection ToolBarControls
		{
			get
			{
				return this.m_toolBarControlCollection;
			}
		}
		#endregion
	}
}
