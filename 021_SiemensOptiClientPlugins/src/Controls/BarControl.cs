using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// provides a custom user control for bar controls
	/// </summary>
	public class BarControl : PluginControl
	{
		private System.ComponentModel.IContainer components;
		
		private int mainBarOrder;

		private BarControlAlignment alignment;

		private bool formHasFocus;
		
		#region	Komponenten-Designer-generierter Code

		private void InitializeComponent()
		{
			// 
			// (this)BarControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "BarControl";
			this.Size = new System.Drawing.Size(80, 28);
			this.Load += new System.EventHandler(this.BarControl_Load);
		}

		#endregion

		public event EventHandler MainBarOrderChanged;

		public event EventHandler AlignmentChanged;

		public event EventHandler FormGotFocus;

		public event EventHandler FormLostFocus;

		public event EventHandler RegionChanged;

		public BarControl()
		{
			if (Trace.Active)
			{
				Trace.WriteLine("New BarControl object created", "BARCT");
			}
			// InitializeComponent sets SystemColors.Control, and the following lines replace it.
			// SupportsTransparentBackColor must be enabled before BackColor is set to Transparent,
			// because Windows Forms rejects a transparent back color otherwise.
			this.InitializeComponent();

			// we support creating a 'transparent' mode
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// we want a 'transparent' look as standard
			this.BackColor = Color.Transparent;

			// standard
			UpdateColorSchema();
		}

		protected override void Dispose(bool disposing)
		{
			// das hintergrundbild freigeben
			if (disposing) 
			{
				// The image is assigned from OptiClientSchema and is only detached here, not
				// disposed.
				this.BackgroundImage = null;

				if (components != null) 
				{
					components.Dispose();
				}
			}

			// der basis klasse teilhaftig werden
			base.Dispose(disposing);
		}

		/// <summary>
		/// /overrides to give a hint while debugging
		/// </summary>
		public override string ToString()
		{
			// give a hint
			if (string.IsNullOrEmpty(this.ExtendedId))
			{
				// GetType returns the runtime type, so a subclass shows its own name, e.g.
				// "My.Bar[<no extended id>]".
				return base.GetType().FullName + "[<no extended id>]";
			}
			else
			{
				return base.GetType().FullName + "[" + this.ExtendedId + "]";
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Form, auf der das Control liegt, das Focus erhält.
		/// </summary>
		public void PerformFormGotFocus(EventArgs e)
		{
			// The flag must be set before UpdateColorSchema, which picks the active or inactive
			// image from it. The event is raised last.
			this.formHasFocus = true;
			UpdateColorSchema();
			this.OnFormGotFocus(e);
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Form, auf der das Control liegt, das Focus erhält.
		/// </summary>
		protected virtual void OnFormGotFocus(EventArgs e)
		{
			if (this.FormGotFocus != null)
			{
				this.FormGotFocus(this, e);
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Form, auf der das Control liegt, das Focus verliert.
		/// </summary>
		public void PerformFormLostFocus(EventArgs e)
		{
			this.formHasFocus = false;
			UpdateColorSchema();
			this.OnFormLostFocus(e);
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Form, auf der das Control liegt, das Focus verliert.
		/// </summary>
		protected virtual void OnFormLostFocus(EventArgs e)
		{
			if (this.FormLostFocus != null)
			{
				this.FormLostFocus(this, e);
			}
		}

		/// <summary>
		/// Ermittelt, ob die Form, auf der das Control liegt das Focus hat.
		/// </summary>
		public bool FormHasFocus
		{
			get
			{
				return this.formHasFocus;
			}
		}

		private void OptiClientSchema_Changed(EventArgs e)
		{
			this.UpdateColorSchema();
		}

		private void UpdateColorSchema()
		{
			// Only the Default window style uses bar images. Other styles clear the image and keep
			// the background transparent. ToolTipBackColor always comes from the active color.
			if (WindowManager.WindowStyle == WindowManager.WindowStyles.Default)
			{
				if (this.formHasFocus == true)
				{
					this.BackgroundImage = OptiClientSchema.MainBarImageActive;
				}
				else
				{
					this.BackgroundImage = OptiClientSchema.MainBarImageInactive;
				}
			}
			else
			{
				// remove the big bar
				this.BackgroundImage = null;

				// it shoulöd be clear
				this.BackColor = Color.Transparent;
			}
			this.ToolTipBackColor = OptiClientSchema.BackColorActive;
			Invalidate();
		}

		private string extendedId = "";

		/// <summary>
		/// Gibt die erweiterte Id bzw. einen nur für das Control einmaligen Bezeichner an oder legt ihn fest
		/// </summary>
		[	System.ComponentModel.DefaultValue(""), 
			System.ComponentModel.Browsable(false)]
		public string ExtendedId
		{
			get
			{
				return extendedId;
			}
			set
			{
				extendedId = value;
			}
		}
		
		[	System.ComponentModel.DefaultValue(0) ] 
		public int MainBarOrder 
		{
			get
			{
				return this.mainBarOrder;
			}
			set
			{
				// Setting an equal value raises no event.
				if (mainBarOrder == value)
				{
					return;
				}
				mainBarOrder = value;
				if (this.MainBarOrderChanged != null)
				{
					this.MainBarOrderChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Gibt die Ausrichtung des BarControls auf der MainBar an oder legt sie fest.
		/// </summary>
		[	System.ComponentModel.Description("gibt die ausrichtung des barcontrols auf der mainbar an."),
			System.ComponentModel.DefaultValue(BarControlAlignment.Left) ] 
		public BarControlAlignment Alignment
		{
			get
			{
				return this.alignment;
			}
			set
			{
				if (alignment == value)
				{
					return;
				}
				alignment = value;
				if (this.AlignmentChanged != null)
				{
					this.AlignmentChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// ruft Region ab
		/// 
		/// </summary>
		public virtual Point[] GetRegion(BarAlignment barAlignment)
		{
			// The base returns null, so callers must handle null.
			return null;
		}
		
		/// <summary>
		/// Update Region
		/// 
		/// 
		/// </summary>
		protected virtual void UpdateRegion()
		{
			if (this.RegionChanged != null)
			{
				this.RegionChanged(this, new EventArgs());
			}
		}

		private void BarControl_Load(object sender, System.EventArgs e)
		{
			// must we?
			if (this.Parent == null)
			{
				return;
			}

			// retrieve toplevelcontrol to check for focus
			Control parent = this.Parent;
			// Parent is known to be non-null here, so the walk ends at the top-level control.
			while (parent.Parent != null)
			{
				parent = parent.Parent;
			}
			if (parent != null)
			{
				// wir lassen uns einfach das irgendwie geartete active property wiedergeben...
				PropertyInfo propertyinfo = parent.GetType().GetProperty("Active");
				// Only a public property named Active is found, because of the default binding
				// flags. Without one, the focus flag keeps its value. A non-bool Active makes the
				// cast throw.
				if (propertyinfo != null)
				{
					this.formHasFocus = (bool) propertyinfo.GetValue(parent, null);
					UpdateColorSchema();
				}
			}
		}

		/// <summary>
		/// Liefert eine Instanz dieses Typs zurück
		/// </summary>
		public virtual BarControl CreateNewObject()
		{
			// Every subclass must override this to create its own type; the base always throws.
			throw new InvalidOperationException("The method CreateNewObject must be used/implemented on children classes and not here.");
		}
	}
}
