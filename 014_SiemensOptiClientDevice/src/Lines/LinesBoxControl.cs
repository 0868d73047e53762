/*
 * Shows one LineControl per visible line from the device service's lines manager, stacked top to
 * bottom in a scrolling panel. The constructor creates the window handle first, then subscribes to
 * the parameter events and the service's Connected event. Each of these runs UpdateLineList, which
 * marshals to the UI thread and matches the panel's children against the manager's sorted lines,
 * adding and disposing controls as needed. UpdateLineDisplayMode then picks the docked or undocked
 * display mode, applies it to every child and restacks them. Background painting tiles an active
 * or inactive image depending on form focus, and focus changes are passed down to the children.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Device.Params;
using Siemens.OptiClient.Device;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Serialization;

using Lng=Siemens.Runtime.Lng;

/*************************************************/
namespace Siemens.OptiClient.Device.Lines
/*************************************************/
{
	/// <summary>
	/// Linien Boxcontrol
	/// </summary>
  public class LinesBoxControl : BoxControl
	{
        /*************************************************/

		private System.ComponentModel.Container components = null;
        private Siemens.OptiClient.Forms.Panel panelLineButtons;
    
		/// <summary>
		/// Gerätedienst
		/// </summary>
		private Siemens.OptiClient.DeviceService.DeviceService m_serviceDevice;

		/// <summary>
		/// Device parameters
		/// </summary>
		private LinesBoxcontrolParams m_param;

    /// <summary>
    /// Both arguments are dereferenced unconditionally, so neither may be null.
    /// </summary>
    public LinesBoxControl(LinesBoxcontrolParams param, Siemens.OptiClient.DeviceService.DeviceService serviceDevice)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text=Lng.GetString(this.Name, "Text","Leitungen");
			
			m_param = param;
			m_serviceDevice = serviceDevice;
			
			// Ensure that the handle is created BEFORE the device/manager generate their
			// "update" events, because otherwise the events are handled only after the 
			// handle is created the first time, e.g. when the form is shown. Before that
			// though new lines could have arrived that are not part of the command
			// manager iterator in UpdateLineLists, because the command manager events
			// are not yet hooked up!
			IntPtr handle = this.Handle;

			// Transparenter Recthintergrund
			this.panelLineButtons.BackColor = Color.Transparent;
			
			// These handlers are added before the lines-manager check, so display-option changes
			// are still tracked when there is no manager; Dispose removes them again.
			param.InVisibleLinesChanged  += new EventHandler(param_InVisibleLinesChanged);
			param.LineDisplayModeDockedChanged += new EventHandler(param_LineDisplayModeDockedChanged);
		  param.LineDisplayModeNotDockedChanged += new EventHandler(param_LineDisplayModeNotDockedChanged);

			// With no lines manager, the constructor returns before Connected is hooked, and the
			// panel is never filled by a later connect.
			if(m_serviceDevice.LinesManager==null)
				return;

			m_serviceDevice.Connected+=new EventHandler(DeviceService_Connected);
		  this.UpdateLineList();
		}
		/*************************************************/
		private void DeviceService_Connected(object sender, EventArgs e)
		{
			// UpdateLineList itself switches to the UI thread if Connected is raised from another
			// thread.
			this.UpdateLineList();
		}
		/*************************************************/
		private void panelLineButtons_Paint(object sender, PaintEventArgs e)
		{
			Image tileImage;
			if (this.FormHasFocus == true)
			{
				tileImage = OptiClientSchema.CommandBarImageActive;
			}
			else
			{
				tileImage = OptiClientSchema.CommandBarImageInactive;
			}

			// Tiles from the top-left corner without scaling; for example, a 32x32 image on the
			// 240x320 panel gives 8 columns by 10 rows of draws, and the last tiles are clipped at
			// the edges.
			for (int left = panelLineButtons.ClientRectangle.Left;
				left < panelLineButtons.ClientRectangle.Right;
				left += tileImage.Width)
			{
				for(int top = panelLineButtons.ClientRectangle.Top;
					top < panelLineButtons.ClientRectangle.Bottom;
					top += tileImage.Height)
				{
					e.Graphics.DrawImageUnscaled(tileImage,left,top);
				}
			}
		}


		#region Clean up any resources being used.
        /*************************************************/
		protected override void Dispose( bool disposing )
        /*************************************************/
		{
			// The handlers removed here compare equal to the ones added in the constructor because
			// they share the same target and method.
			if( disposing )
			{
				this.m_param.InVisibleLinesChanged  -= new EventHandler(param_InVisibleLinesChanged);
				this.m_param.LineDisplayModeDockedChanged -= new EventHandler(param_LineDisplayModeDockedChanged);
			  this.m_param.LineDisplayModeNotDockedChanged -= new EventHandler(param_LineDisplayModeNotDockedChanged);
				this.m_serviceDevice.Connected -= new EventHandler(DeviceService_Connected);

				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Property changed in Manager
		/// <summary>
		/// Reagiert auf das Ändern der Linienliste
		/// </summary>
		/************************************************************************************/
		private void param_InVisibleLinesChanged(object sender, EventArgs e)
		{
			this.UpdateLineList(); // Gesamte Liste aktualisieren
		}
		/// <summary>
		/// Reagiert auf Ändern der Display-Optionen
		/// </summary>
		/************************************************************************************/
    private void param_LineDisplayModeNotDockedChanged(object sender, EventArgs e)
    {
        this.UpdateLineDisplayMode();
    }
    /************************************************************************************/
    private void param_LineDisplayModeDockedChanged(object sender, EventArgs e)
    {
        this.UpdateLineDisplayMode();
    }
		#endregion

		/************************************************************************************/
		private void InitializeComponent()
		{
      this.panelLineButtons = new Siemens.OptiClient.Forms.Panel();
      this.SuspendLayout();
      // 
      // panelLineButtons
      // 
      this.panelLineButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panelLineButtons.AutoScroll = true;
      this.panelLineButtons.Location = new System.Drawing.Point(8, 8);
      this.panelLineButtons.Name = "panelLineButtons";
      this.panelLineButtons.Size = new System.Drawing.Size(240, 320);
      this.panelLineButtons.TabIndex = 0;
      // 
      // LinesBoxControl
      // 
      this.Controls.Add(this.panelLineButtons);
      this.DockLeftAllowed = true;
      this.DockRightAllowed = true;
      this.Icon = global::Siemens.OptiClient.Device.Properties.Resources.lines_MainIcon22x22_02;
      this.KeyInputBehavior = Siemens.OptiClient.Plugins.Controls.KeyInputBehavior.Tab;
      this.Name = "LinesBoxControl";
      this.Size = new System.Drawing.Size(256, 336);
      this.ResumeLayout(false);
		}

    /// <summary>
    /// Aktualisieren des Controls (Löschen, Erstellen, Anordnen)
    /// </summary>
    /************************************************************************************/
	private void UpdateLineList()
	{
			// Invoke is synchronous, so the caller waits until the panel's child list has been
			// updated on the UI thread; InvokeRequired works here because the constructor already
			// forced the handle.
			if (this.InvokeRequired)
			{
				this.Invoke(new ThreadStart(this.UpdateLineList));
				return;
			}

		// Maps line Id to its existing control. Any entry still in the table after the next loop
		// is a control whose line is gone or now hidden. Add would throw on a duplicate Id, but
		// this method creates at most one control per Id.
		Hashtable uiLines = new Hashtable();
		foreach (LineControl displayedLineButton in this.panelLineButtons.Controls)
		{
			Siemens.OptiClient.DeviceService.Lines.Line l = (Siemens.OptiClient.DeviceService.Lines.Line)displayedLineButton.Tag;
			uiLines.Add(l.Id, displayedLineButton);
		}
		if (m_serviceDevice.LinesManager != null)
		foreach (Siemens.OptiClient.DeviceService.Lines.Line line in m_serviceDevice.LinesManager.ItemsSorted)
		{
			// A hidden line is skipped here, so its control, if any, stays in uiLines and is
			// removed below.
			if (this.m_param.InvisibleLines.Contains(line.Id))
				continue;

			// Suche auf dem UI
			if (uiLines.ContainsKey(line.Id))
			{
				// Removing the entry marks the existing control as still wanted, so it keeps its
				// place in the panel.
				uiLines.Remove(line.Id);

				continue;
			}

			// Erzeuge Linienbutton
			uiLines.Remove(line.Id);
			// New controls are appended to the end of the panel. If A and C are shown and the
			// manager's sorted list is A, B, C, the panel ends up in the order A, C, B.
			LineControl newLinieControl = new LineControl(line, this.m_param);
			newLinieControl.Tag = line;
			this.panelLineButtons.Controls.Add(newLinieControl);
		}
		// The loop runs over the hashtable, not the panel's Controls, so removing and disposing
		// controls here does not change the collection being enumerated.
		foreach (LineControl lineControl in uiLines.Values)
		{
			// Entfernen
			this.panelLineButtons.Controls.Remove(lineControl);
			lineControl.Dispose();
		}

		// New controls still have their default mode and position, so the display mode is applied
		// and the list restacked every time.
		this.UpdateLineDisplayMode();
	}

	/************************************************************************************/
	private void RepositionLineControls()
	{
		// Each control is placed directly under the previous one, and its height is left unchanged
		// because Height is not in BoundsSpecified. Heights of 24, 24 and 40 give tops of 0, 24
		// and 48.
		int posY = 0;
		foreach (LineControl lineControl in this.panelLineButtons.Controls)
		{
			lineControl.Anchor = AnchorStyles.Top|AnchorStyles.Right|AnchorStyles.Left;
			lineControl.SetBounds(0, posY, this.panelLineButtons.Width, 0, BoundsSpecified.X|BoundsSpecified.Y|BoundsSpecified.Width);
			posY += lineControl.Height;
		}
		// Sets each width again once the whole stack has been placed, using the panel width at
		// that moment.
		foreach (LineControl lineControl in this.panelLineButtons.Controls)
			lineControl.Width = this.panelLineButtons.Width;
	}

	/************************************************************************************/
	protected override void OnDockStateChanged(EventArgs e)
	{
		base.OnDockStateChanged (e);
		// A docking change can switch between the docked and undocked display modes.
		this.UpdateLineDisplayMode();
	}
	/************************************************************************************/
	private void UpdateLineDisplayMode()
		{
			// Only Left or Right counts as docked; every other dock state uses the undocked mode.
			bool isDocked = this.DockState == DockStyle.Left || this.DockState == DockStyle.Right;
			LineDisplayMode displayMode = isDocked ? this.m_param.LineDisplayModeDocked : this.m_param.LineDisplayModeNotDocked;
			this.SuspendLayout();
			foreach (LineControl lineControl in this.panelLineButtons.Controls)
			{
        lineControl.DisplayMode = displayMode;
			}
      this.ResumeLayout();
			// Restacking follows the mode change because each top position is taken from the
			// controls' current heights.
			this.RepositionLineControls();
		}

		/// <summary>
		/// Zeichenroutine 
		/// </summary>
		/// <param name="e"></param>
    /************************************************************************************/
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Image tileImage;
			// Same tiling as the panel's paint handler, here covering the whole client area of
			// this control.
			if (this.FormHasFocus == true)
			{
				tileImage = OptiClientSchema.CommandBarImageActive;
			}
			else
			{
				tileImage = OptiClientSchema.CommandBarImageInactive;
			}

			for (int left = this.ClientRectangle.Left;
				left < this.ClientRectangle.Right;
				left += tileImage.Width)
			{
				for(int top = this.ClientRectangle.Top;
					top < this.ClientRectangle.Bottom;
					top += tileImage.Height)
				{
					e.Graphics.DrawImageUnscaled(tileImage,left,top);
				}
			}
		}
		/************************************************************************************/
	  public override void OnFormGotFocus(EventArgs e)
	  {
	    // Children get the flag before the panel is invalidated, so the repaint uses the active
	    // tile and the updated child state.
	    foreach (LineControl lineControl in this.panelLineButtons.Controls)
	    {
	      lineControl.formHasFocus = true;
	    }
	    base.OnFormGotFocus(e);
	    this.panelLineButtons.Invalidate();
	  }
		/************************************************************************************/
	  public override void OnFormLostFocus(EventArgs e)
	  {
	    foreach (LineControl lineControl in this.panelLineButtons.Controls)
	    {
	      lineControl.formHasFocus = false;
	    }
	    base.OnFormLostFocus(e);
	    panelLineButtons.Invalidate();
	  }
	}
}
