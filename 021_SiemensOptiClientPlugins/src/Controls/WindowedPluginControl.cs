using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;

namespace Siemens.OptiClient.Plugins.Controls
{
	[LngText("Text"), LngSection(true)]
	public class WindowedPluginControl : PluginControl
	{
		public event EventHandler FormLostFocus;
		
		public event EventHandler FormGotFocus;

		public event EventHandler Flash;

		/// <summary>
		/// Wird erzeugt, wenn das Fenster in den Vordergrund geholt werden soll
		/// </summary>
		public event EventHandler BringWindowToFrontRequest;

		public event EventHandler BroughtToFront;

		private string extendedId = "";

		private System.Drawing.Image icon;
		
		private System.Drawing.Size startupSize;

		/// <summary>
		/// Always by default until it is set.
		/// </summary>
		private SaveSettingsType saveOnClosing = SaveSettingsType.Always;

		private bool formHasFocus;

		private void InitializeComponent()
		{
			// 
			// WindowedPluginControl
			// 
			this.Name = "PluginControlBase";
			this.Size = new System.Drawing.Size(152, 184);
		}

		[System.ComponentModel.Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			// Equal text skips the base setter entirely.
			set
			{
				// only change, if there IS a change
				if (base.Text == value)
				{
					return;
				}

				// overwrite base text
				base.Text = value;
			}
		}

		public WindowedPluginControl()
		{
			InitializeComponent();
			// The schema tooltip color is applied once, at construction.
			this.OptiClientSchema_Changed(new System.EventArgs());
		}
		
		private void OptiClientSchema_Changed(EventArgs e)
		{
			this.ToolTipBackColor = OptiClientSchema.BackColorActive;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wird aufgerufen, wenn eine Taste gedrückt wurde.
		/// </summary>
		public void PerformKeyDown(KeyEventArgs e)
		{
			// PreventLocal sends keys straight to the broadcast without local handling. Every
			// other behaviour handles them locally only, with no broadcast.
			if (KeyInputBehavior == KeyInputBehavior.PreventLocal)
			{
				InvokeBroadcastInputEvent(new GlobalInputEventArgs(e.KeyCode, true));
			}
			else
			{
				this.OnKeyDown(e);
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn eine Taste losgelassen wurde.
		/// </summary>
		public void PerformKeyUp(KeyEventArgs e)
		{
			if (KeyInputBehavior == KeyInputBehavior.PreventLocal)
			{
				InvokeBroadcastInputEvent(new GlobalInputEventArgs(e.KeyCode, false));
			}
			else
			{
				this.OnKeyUp(e);
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn eine Taste gedrückt wurde.
		/// </summary>
		public void PerformKeyPress(KeyPressEventArgs e)
		{
			if (KeyInputBehavior == KeyInputBehavior.PreventLocal)
			{
				InvokeBroadcastInputEvent(new GlobalInputEventArgs(e.KeyChar));
			}
			else
			{
				this.OnKeyPress(e);
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Form den Focus verliert.
		/// </summary>
		public virtual void OnFormLostFocus(EventArgs e)
		{
			// The flag is updated before the event, so handlers see the new FormHasFocus.
			// Overrides must call the base method to keep the flag correct.
			this.formHasFocus = false;
			if (this.FormLostFocus != null)
			{
				this.FormLostFocus(this, e);
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Form den Focus erhält.
		/// </summary>
		public virtual void OnFormGotFocus(EventArgs e)
		{
			this.formHasFocus = true;
			if (this.FormGotFocus != null)
			{
				this.FormGotFocus(this, e);
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn der Hilfe-Knopf gedrückt wurde.
		/// </summary>
		public void PerformHelpRequested(System.Windows.Forms.HelpEventArgs e)
		{
			this.OnHelpRequested(e);
		}

		/// <summary>
		/// Löst das Ereignis 'Flash' aus
		/// </summary>
		public void PerformFlash()
		{
			if(Flash != null)
			{
				Flash(this, new System.EventArgs());
			}
		}

		/// <summary>
		/// Bringt das verknüfte Fenster in den Vordergrund
		/// </summary>
		public void BringWindowToFront()
		{
			if (BringWindowToFrontRequest != null)
			{
				// This only raises a request; the control does not move any window itself.
				BringWindowToFrontRequest(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn das Fenster in den Vordergrund geholt wurde.
		/// </summary>
		public virtual void OnBroughtToFront(System.EventArgs e)
		{
			if (BroughtToFront != null)
			{
				BroughtToFront(this, e);
			}
		}

		public bool FormHasFocus
		{
			get
			{
				return this.formHasFocus;
			}
		}

		public string ExtendedId
		{
			get
			{
				return this.extendedId;
			}
			set
			{
				this.extendedId = value;
			}
		}

		public System.Drawing.Image Icon
		{
			get
			{
				return icon;
			}
			set
			{
				icon = value;
			}
		}
		
		/// <summary>
		/// Size.Empty (0 by 0) until set.
		/// </summary>
		public System.Drawing.Size StartupSize
		{
			get
			{
				return startupSize;
			}
			set
			{
				startupSize = value;
			}
		}

		/// <summary>
		/// Gibt an, ob die Einstellungen beim Schließen des Fensters gespeichert werden sollen oder nicht.
		/// </summary>
		public SaveSettingsType SaveOnClosing
		{
			get
			{
				return this.saveOnClosing;
			}
			set
			{
				this.saveOnClosing = value;
			}
		}
	} // class WindowedPluginControl
} // namespace Siemens.OptiClient.Plugins.Controls
