using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
    /// <summary>
    /// Base plugin control.
    /// </summary>
	public class FreeControl : WindowedPluginControl
	{
		#region ************************* constructing/destructing *******************************
        
		/// <summary>
		/// Occurs when the location of the control on the client screen is changing.
		/// </summary>
		public event Siemens.OptiClient.Plugins.Controls.LocationChangingEventHandler ScreenLocationChanging;
        
		/// <summary>
		/// Kept separately from Control.Location; only the ScreenLocation setter changes it.
		/// </summary>
		Point screenLocation = new Point(0, 0);
        /// <summary>
        /// Null until assigned; this property hides Control.Region, so the base region is not set
        /// here.
        /// </summary>
        Region region = null;

		AttachMode firstStartupAttachMode = AttachMode.Bar;
		bool preferDatabaseLocation = true;
		bool preferDatabaseSize = true;

		/// <summary>
		/// Constructs the control.
		/// </summary>
        public FreeControl()
		{
			this.InitializeComponent();
			// Applies the schema background immediately, so the control matches the current focus
			// and toolbar style from the start.
			this.UpdateColorSchema();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                // Goes through the overriding setter, so this clears the user flag and reapplies
                // the schema image rather than leaving a user image referenced.
                this.BackgroundImage = null;
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		void InitializeComponent()
		{
			// 
			// FreeControl
			// 
			this.Name = "FreeControl";
			this.Size = new System.Drawing.Size(192, 232);
			this.ResumeLayout(false);

		}
		#endregion

		void UpdateColorSchema()
		{
			// A BackgroundImage the user sets always wins. Schema images and colors are applied
			// only while none is set.
			if (!this.m_userHasSetBackgroundImage && Siemens.Windows.Forms.WindowManager.ToolBarStyle == Siemens.Windows.Forms.WindowManager.ToolBarStyles.Gradient)
			{
                // Uses the base setter, so clearing the image does not mark it as user set and
                // does not recurse through the override.
                base.BackgroundImage = null;
                base.BackColor = Color.Transparent;
                this.m_userHasSetBackgroundImage = false;
			}
            else if (!this.m_userHasSetBackgroundImage)
            {
				// Uses the base setter with a schema image, so it is not marked as user set and
				// later focus or style changes replace it.
				if (this.FormHasFocus) base.BackgroundImage = Siemens.OptiClient.Forms.OptiClientSchema.FreeFormImageActive;
				else base.BackgroundImage = Siemens.OptiClient.Forms.OptiClientSchema.FreeFormImageInactive;
            }
			base.Invalidate();
		}

		/// <summary>
		/// Paint the rectangle of the board.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			if (!this.m_userHasSetBackgroundImage && Siemens.Windows.Forms.WindowManager.ToolBarStyle == Siemens.Windows.Forms.WindowManager.ToolBarStyles.Gradient)
			{
				if (e.Graphics.ClipBounds.Left == 0 && e.Graphics.ClipBounds.Top == 0)
				{
					// No width or height check is made here. A clip with a zero dimension that is
					// not Empty reaches the gradient brush.
					if (e.Graphics.ClipBounds != Rectangle.Empty)
					{
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(e.Graphics.ClipBounds, OptiClientSchema.BackColorGradientFirst, OptiClientSchema.BackColorGradientLast, System.Drawing.Drawing2D.LinearGradientMode.Vertical), e.Graphics.ClipBounds);
					}
					else
					{
						base.OnPaintBackground(e);
					}
				}
				else
				{
					if (e.ClipRectangle != Rectangle.Empty)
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
		}

		/// <summary>
		/// occurs when user pressed one or more of the mouse buttons.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && m_moveWindowIfMouseIsCaptured)
			{
				// Records the grab point in client coordinates. Each move then shifts the window
				// by the pointer's offset from this point.
				m_ptMouseDown.X = e.X;
				m_ptMouseDown.Y = e.Y;
			}

			base.OnMouseDown (e);
		}

		/// <summary>
		/// Occurs when mouse move
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && m_moveWindowIfMouseIsCaptured)
			{
				Point pt = this.ScreenLocation;
				// Example: a grab at (10,5) and a move event at (14,5) shift ScreenLocation by 4
				// to the right.
				pt.X += e.X - m_ptMouseDown.X;
				pt.Y += e.Y - m_ptMouseDown.Y;
				// Assigns through the property so ScreenLocationChanging handlers can adjust or
				// clamp the new point.
				this.ScreenLocation = pt;
			}

			base.OnMouseMove(e);
		}

		/// <summary>
		/// Occurs when user released the button of the mouse previously pressed.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && m_moveWindowIfMouseIsCaptured)
			{
				// Resets the grab point so a later drag does not use a stale offset.
				m_ptMouseDown = Point.Empty;
			}

			base.OnMouseUp (e);
		}

		/// <summary>
        /// Occurs after the related <see cref="Siemens.OptiClient.Forms.TargetForm"/> got focus.
		/// </summary>
		public override void OnFormGotFocus(System.EventArgs e)
		{
			base.OnFormGotFocus(e);
			this.UpdateColorSchema();
		}

        /// <summary>
        /// Occurs after the related <see cref="Siemens.OptiClient.Forms.TargetForm"/> lost focus.
        /// </summary>
		public override void OnFormLostFocus(System.EventArgs e)
		{
			base.OnFormLostFocus(e);
			this.UpdateColorSchema();
		}

		void OptiClientSchema_Changed(EventArgs e)
		{
			this.UpdateColorSchema();
		}

		
		
		#endregion

		#region ******************************* Event handlers *******************************

		/// <summary>
		/// Occurs when the Region changed.
		/// </summary>
		public event EventHandler RegionChanged;
		#endregion

		#region ************************ Local event handlers ***************************

		/// <summary>
		/// Raises the <see cref="RegionChanged" /> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnRegionChanged(System.EventArgs e)
		{
			if (RegionChanged != null)
				RegionChanged(this, e);
		}

		
		/// <summary>
		/// occurs when window state changed.
		/// </summary>
		public event EventHandler WindowStateChanged;

		/// <summary>
		/// Raises the <see cref="WindowStateChanged" /> event.
		/// </summary>
		protected void OnWindowStateChanged()
		{
			if (this.WindowStateChanged != null)
				this.WindowStateChanged(this, new EventArgs());
		}

		/// <summary>
		/// Occurs when fullscreen changed.
		/// </summary>
		public event EventHandler FullScreenChanged;

		/// <summary>
		/// Raises the <see cref="FullScreenChanged" /> event.
		/// </summary>
		protected void OnFullScreenChanged()
		{
			if (this.FullScreenChanged != null)
				this.FullScreenChanged(this, new EventArgs());
		}
		
		/// <summary>
		/// Raised when <see cref="BorderStyle"/> changed.
		/// </summary>
		public event EventHandler BorderStyleChanged;

		/// <summary>
		/// Raises the <see cref="BorderStyleChanged" /> event.
		/// </summary>
		protected void OnBorderStyleChanged()
		{
			if (this.BorderStyleChanged != null)
				this.BorderStyleChanged(this, new EventArgs());
		}

		/// <summary>
		/// Occurs when <see cref="MinimizeBox"/> Changed.
		/// </summary>
		public event EventHandler MinimizeBoxChanged;

		/// <summary>
		/// Raises the <see cref="MinimizeBoxChanged" /> event.
		/// </summary>
		protected void OnMinimizeBoxChanged()
		{
			if (this.MinimizeBoxChanged != null)
				this.MinimizeBoxChanged(this, new EventArgs());
		}

		/// <summary>
		/// Occurs when <see cref="HelpButton"/> changed.
		/// </summary>
		public event EventHandler HelpButtonChanged;

		/// <summary>
		/// Raises the <see cref="HelpButtonChanged" /> event.
		/// </summary>
		protected void OnHelpButtonChanged()
		{
			if (this.HelpButtonChanged != null)
				this.HelpButtonChanged(this, new EventArgs());
		}

		/// <summary>
		/// Raised when <see cref="CloseButton"/> Changed.
		/// </summary>
		public event EventHandler CloseButtonChanged;

		/// <summary>
		/// Raises the <see cref="CloseButtonChanged" /> event.
		/// </summary>
		protected void OnCloseButtonChanged()
		{
			if (this.CloseButtonChanged != null)
				this.CloseButtonChanged(this, new EventArgs());
		}
		#endregion

		#region ************************* public interface ***************************
		/// <summary>
		/// Retrieves or specify the location of the control on the client screen.
		/// </summary>
		public Point ScreenLocation
		{
			get
			{
				return this.screenLocation;
			}
			set
			{
				// Handlers get the value by ref; whatever they leave in it is what gets stored.
				if (this.ScreenLocationChanging != null) 
					this.ScreenLocationChanging(this, ref value);
                this.screenLocation = value;
			}
		}

		/// <summary>
		/// Define a region with the allowed form shape
		/// </summary>
		public System.Drawing.Region Region
		{
			get
			{
				return this.region;
			}
			set
			{
				// RegionChanged fires even when the same region object is assigned again.
				this.region = value;
				this.OnRegionChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether and a form will receive key events.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
        [System.Obsolete ("Remove", true)]
		public bool KeyPreview
		{
			get
			{
				// Always false; the setter discards the value. The property is marked obsolete
				// with an error, so compiled callers cannot use it.
				return false;
			}
			set
			{
			}
		}
		
		/// <summary>
		/// Gets or sets state of a form at start.
		/// </summary>
        [System.ComponentModel.DefaultValue(AttachMode.Bar)]
        public AttachMode FirstStartupAttachMode
		{
			get
			{
				return this.firstStartupAttachMode;
			}
			set
			{
				this.firstStartupAttachMode = value;
			}
		}

		/// <summary>
		/// Specify if the location at the database must be preferred to the form Location.
		/// </summary>
        [System.ComponentModel.DefaultValue(true)]
		public bool PreferDatabaseLocation
		{
			get
			{
				return this.preferDatabaseLocation;
			}
			set
			{
				this.preferDatabaseLocation = value;
			}
		}

		/// <summary>
		/// Specify if the size at the database must be preferred to the form size.
		/// </summary>
        [System.ComponentModel.DefaultValue(true)]
		public bool PreferDatabaseSize
		{
			get
			{
				return this.preferDatabaseSize;
			}
			set
			{
				this.preferDatabaseSize = value;
			}
		}
		
		/// <summary>
		/// Retrieves or specify the border layout of the form.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(FreeControlBorderStyle.None)]
		public FreeControlBorderStyle BorderStyle
		{
			get
			{
				return this.m_BorderStyle;
			}
			set
			{
				this.m_BorderStyle = value;
				this.OnBorderStyleChanged();
			}
		}

		/// <summary>
		/// This property determines whether the form is a normal window, minimized to an icon, or maximized to fill the screen.
		/// </summary>
        [System.ComponentModel.DefaultValueAttribute(System.Windows.Forms.FormWindowState.Normal)]
		public System.Windows.Forms.FormWindowState WindowState
		{
			get
			{
				return this.m_WindowState;
			}
			set
			{
				this.m_WindowState = value;
				this.OnWindowStateChanged();
			}
		}

		/// <summary>
		/// Hide the formborder and extend the window to the desktop bounds.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool FullScreen
		{
			get
			{
				return this.m_bFullScreen;
			}
			set
			{
				// Returns early on an equal value, so FullScreenChanged fires only on a real
				// change.
				if (this.m_bFullScreen == value) return;
				this.m_bFullScreen = value;
				this.OnFullScreenChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the form has a Help button.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool HelpButton
		{
			get
			{
				return this.m_bHelpButton;
			}
			set
			{
				this.m_bHelpButton = value;
				this.OnHelpButtonChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the form has a Close button.
		/// </summary>
        [System.ComponentModel.DefaultValue(true)]
		public bool CloseButton
		{
			get
			{
				return this.m_bCloseButton;
			}
			set
			{
				this.m_bCloseButton = value;
				this.OnCloseButtonChanged();
			}
		}

		/// <summary>
		/// Gets a value indicating whether the minimize button displayed in the caption bar of the form is enabled.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool MinimizeBox
		{
			get
			{
				return this.m_bMinimieBox;
			}
			set
			{
				this.m_bMinimieBox = value;
				this.OnMinimizeBoxChanged();
			}
		}

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
        public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Fires the hidden TextChanged event on every assignment, in addition to any base
				// notification the base Text setter may raise.
				OnTextChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Raised when the <see cref="Text"/> property changed.
		/// </summary>
		public event System.EventHandler TextChanged;

		/// <summary>
		/// Occurs when text visible changed.
		/// </summary>
		public event System.EventHandler TextVisibleChanged;

		bool m_bTextVisible = true;

        /// <summary>
        /// Specify if <see cref="Text"/> must be visible.
        /// </summary>
		public bool TextVisible
		{
			get
			{
				return this.m_bTextVisible;
			}
			set
			{
				if (this.m_bTextVisible != value) 
				{
					this.m_bTextVisible = value;
					if (this.TextVisibleChanged != null) 
						this.TextVisibleChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Set to true if the window should be moved if the mouse is captured und moved.
		/// </summary>
		public bool MoveWindowIfMouseIsCaptured
		{
			get
			{
				return m_moveWindowIfMouseIsCaptured;
			}
			set
			{
				m_moveWindowIfMouseIsCaptured = value;
			}
		}

		/// <summary>
		/// Raise event when TransparencyKey is changed.
		/// </summary>
		public event System.EventHandler TransparencyKeyChanged;
		System.Drawing.Point m_ptMouseDown = System.Drawing.Point.Empty;
		protected FreeControlBorderStyle m_BorderStyle;
		protected System.Windows.Forms.FormWindowState m_WindowState;
		protected bool m_bFullScreen;
		/// <summary>
		/// Starts true although the designer default is false, so the designer serializes this
		/// value.
		/// </summary>
		protected bool m_bHelpButton = true;
		protected bool m_bCloseButton = true;
		protected bool m_bMinimieBox;
		bool m_userHasSetBackgroundImage;
        bool m_moveWindowIfMouseIsCaptured;

		/// <summary>
		/// Fore system framework use only.
		/// </summary>
		public override System.Drawing.Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				// Assigning null means revert to the schema image, not clear the background.
				if (value == null)
				{
					this.m_userHasSetBackgroundImage = false;
					this.UpdateColorSchema();
				}
				else
				{
					// The flag is set before storing, so later schema updates leave the user image
					// in place.
					this.m_userHasSetBackgroundImage = true;
					base.BackgroundImage = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the color that will represent transparent areas of the form.
		/// </summary>
		public Color TransparencyKey
		{
			get
			{
				return this.m_transparencyKey;
			}
			set
			{
				this.m_transparencyKey = value;
				if (this.TransparencyKeyChanged != null) this.TransparencyKeyChanged(this, new EventArgs());
			}
		}
		Color m_transparencyKey = Color.Empty;

		/// <summary>
		/// Raises the <see cref="TextChanged" /> event.
		/// </summary>
		protected new void OnTextChanged(System.EventArgs e)
		{
			if (TextChanged != null)
				this.TextChanged(this, new EventArgs());

			// Calls the base handler afterwards so the standard Control.TextChanged also fires.
			base.OnTextChanged(e);
		}
		#endregion
	}
}
