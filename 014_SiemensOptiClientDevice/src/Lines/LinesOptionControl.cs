/*
 * Options page for the lines box. It has a checked list of lines, where a checked line is visible,
 * plus combo boxes for the docked mode, the undocked mode and the state-icon theme. The
 * constructor fills the combo boxes and selects entries from the stored parameters. OnLoad finds
 * the lines manager through the plugin service and lists its lines. ApplyChanges writes everything
 * back into the parameters and raises the visible-lines event once after rebuilding the invisible
 * list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Device.Params;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;

/************************************************************/
namespace Siemens.OptiClient.Device.Lines
/************************************************************/
{



	/// <summary>
	/// Summary description for LinesOptionControl.
	/// </summary>
	public class LinesOptionControl : OptionControl
	{
		/// <summary>
		/// Wraps a Line so the checked list shows its text followed by the Id in brackets; a line
		/// with text "Main" and Id "7" appears as "Main (7)".
		/// </summary>
		private class LineListItem
		{
			public readonly Siemens.OptiClient.DeviceService.Lines.Line Line;

		  public LineListItem(Siemens.OptiClient.DeviceService.Lines.Line line)
			{
			  this.Line = line;
			}

		  public override string ToString()
			{
			  return this.Line.Text + " (" + this.Line.Id + ")";
			}
		}

		#region Private Fields
		
		/// <summary>
		/// Device parameters
		/// </summary>
		private DeviceParameters m_param = null;
		
		/// <summary>
		/// Lines manager
		/// </summary>
		private Siemens.OptiClient.DeviceService.Lines.Manager m_managerLines;

		private System.ComponentModel.IContainer components = null;
		private CheckedListBox checkedlistboxLines;
		private Siemens.OptiClient.Forms.Label labelLines;
		private Siemens.OptiClient.Forms.Frame frameDisplayModes;
		private Siemens.OptiClient.Forms.Label labelDisplayModeIfDocked;
		private Siemens.OptiClient.Forms.Combobox comboboxDisplayModeNotDocked;
		private Siemens.OptiClient.Forms.Label labelDisplayModeIfNotDocked;
		private Siemens.OptiClient.Forms.Combobox comboboxDisplayModeDocked;
		private Siemens.OptiClient.Forms.Combobox comboboxStateIconTheme;
		private Siemens.OptiClient.Forms.Label labelStateIconTheme;

		#endregion

		#region OptionControl Implementation
		/************************************************************/
		public LinesOptionControl(DeviceParameters param) : base()
		{
			
			InitializeComponent();

			
			// The page is hidden when no lines manager exists at construction; OnLoad looks the
			// manager up again.
			if(SearchManager()==null)
			{
				VisibleMode=VisibleModes.Hidden;
			}
			
			m_param = param;

      // Add items to combobox for Display-Mode
      this.comboboxDisplayModeNotDocked.Items.Add(Lng.GetString(
        this.Name, "comboboxDisplayModeNotDocked.itemSmall.Text", "Kleine Symbole"));
      // Item order matters: index 0 means Small and index 1 means Normal, matching the switches in
      // ApplyChanges.
      this.comboboxDisplayModeNotDocked.Items.Add(Lng.GetString(
        this.Name, "comboboxDisplayModeNotDocked.itemNormal.Text", "Große Symbole"));

      this.comboboxDisplayModeDocked.Items.Add(Lng.GetString(
        this.Name, "comboboxDisplayModeDocked.itemSmall.Text", "Kleine Symbole"));
      this.comboboxDisplayModeDocked.Items.Add(Lng.GetString(
        this.Name, "comboboxDisplayModeDocked.itemNormal.Text", "Große Symbole"));

      // Index 0 is Gold and index 1 is Silver; ApplyChanges reads the indices in this order.
      this.comboboxStateIconTheme.Items.Add(Lng.GetString(this.Name, 
        "comboboxStateIconTheme.itemGold.Text", 
        "Gold"));
      this.comboboxStateIconTheme.Items.Add(Lng.GetString(this.Name, 
        "comboboxStateIconTheme.itemSilver.Text", 
        "Silber-Grau"));

      // Display-Mode validate and select
      LineDisplayMode displayModeNotDocked = m_param.LinesBoxcontrol.LineDisplayModeNotDocked;
      // Any mode other than Small selects index 1.
      if (displayModeNotDocked == LineDisplayMode.Small)
      {
        this.comboboxDisplayModeNotDocked.SelectedIndex = 0;
      }
      else
      {
        this.comboboxDisplayModeNotDocked.SelectedIndex = 1;
      }

      LineDisplayMode displayModeDocked = m_param.LinesBoxcontrol.LineDisplayModeDocked;
      if (displayModeDocked == LineDisplayMode.Small)
      {
        this.comboboxDisplayModeDocked.SelectedIndex = 0;
      }
      else
      {
        this.comboboxDisplayModeDocked.SelectedIndex = 1;
      }

      // StateIconTheme select
      switch (param.LinesBoxcontrol.LineStateIconTheme)
      {
        case LineStateIconTheme.Gold:
          this.comboboxStateIconTheme.SelectedIndex = 0;
          break;
        // Any theme other than Gold selects index 1.
        default:
          this.comboboxStateIconTheme.SelectedIndex = 1;
          break;
      }
		}
		/************************************************************/
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// When disabled, m_managerLines stays null and the list stays empty, so ApplyChanges
			// leaves the stored invisible list as it is.
			if(Enabled==false)
				return;

			// This is the only place m_managerLines is set, which is what lets ApplyChanges
			// rewrite the invisible list.
			m_managerLines =SearchManager();

			if(m_managerLines!=null)
			{
				foreach (Command command in m_managerLines.ItemsSorted)
				{
					// Every manager item is cast to Line; a command of another type would throw
					// InvalidCastException here.
					Siemens.OptiClient.DeviceService.Lines.Line line = (Siemens.OptiClient.DeviceService.Lines.Line)command;
					LineListItem lli = new LineListItem(line);
					// A line is checked, and so shown, unless its Id is in the stored invisible
					// list.
					bool isVisible = m_param.LinesBoxcontrol.InvisibleLines.Contains(line.Id) == false;
					this.checkedlistboxLines.Items.Add(lli, isVisible);
				}
			}
		}
		/************************************************************/
		private Siemens.OptiClient.DeviceService.Lines.Manager SearchManager()
		{
			// Returns null when no DeviceService is registered, because "as" gives null instead of
			// throwing.
			Siemens.OptiClient.DeviceService.DeviceService service=Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(Siemens.OptiClient.DeviceService.DeviceService)) as Siemens.OptiClient.DeviceService.DeviceService;
			if (service == null)
			{
				return null;
			}

			return (Siemens.OptiClient.DeviceService.Lines.Manager)service.LinesManager;
		}

		#endregion

		#region OptionControlControl (Elementary control)


		/// <summary>
		/// Wert übernehmen
		/// </summary>
		/************************************************************/
		public override void ApplyChanges()
		{
			if (m_managerLines != null)
			{
				List<string> lstInvisibleLines = m_param.LinesBoxcontrol.InvisibleLines;
        // The invisible list is rebuilt from scratch from the unchecked items. Ids of lines that
        // were hidden before but are no longer listed by the manager are dropped.
        lstInvisibleLines.Clear();

        foreach (LineListItem lineListItem in this.checkedlistboxLines.Items)
				{
					// LineListItem does not override Equals, so IndexOf finds the item by
					// reference; each line has its own item object.
					int itemPos = this.checkedlistboxLines.Items.IndexOf(lineListItem);
					bool isChecked = this.checkedlistboxLines.GetItemChecked(itemPos);
					if (isChecked == false)
					{
            lstInvisibleLines.Add(lineListItem.Line.Id);
					}
				}

				// Raised once after the whole list is rebuilt, not once per line.
				m_param.LinesBoxcontrol.FireVisibleInLinesChangedEvent();
			}

			int selIndex = this.comboboxDisplayModeNotDocked.SelectedIndex;
			// Index 0 maps to Small; index 1, or -1 when nothing is selected, maps to Normal.
			switch(selIndex)
			{
				case 0:
				{
					m_param.LinesBoxcontrol.LineDisplayModeNotDocked=LineDisplayMode.Small;
					break;
				}

				default:
				{
					m_param.LinesBoxcontrol.LineDisplayModeNotDocked=LineDisplayMode.Normal;
					break;
				}
			}

			selIndex = this.comboboxDisplayModeDocked.SelectedIndex;
			switch(selIndex)
			{
				case 0:
				{
					m_param.LinesBoxcontrol.LineDisplayModeDocked=LineDisplayMode.Small;
					break;
				}

				default:
				{
					m_param.LinesBoxcontrol.LineDisplayModeDocked=LineDisplayMode.Normal;
					break;
				}
			}

      // Iconstil
      switch (this.comboboxStateIconTheme.SelectedIndex)
      {
        // Only index 1 gives Silver; any other index, including -1, gives Gold.
        case 1:
          m_param.LinesBoxcontrol.LineStateIconTheme = LineStateIconTheme.Silver;
          break;

        default:
          m_param.LinesBoxcontrol.LineStateIconTheme = LineStateIconTheme.Gold;
          break;
      }

      // The base implementation runs after all parameter values have been written.
      base.ApplyChanges();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkedlistboxLines = new CheckedListBox();
			this.labelLines = new Siemens.OptiClient.Forms.Label();
			this.frameDisplayModes = new Frame();
      this.comboboxStateIconTheme = new Combobox();
			this.comboboxDisplayModeNotDocked = new Combobox();
			this.labelDisplayModeIfNotDocked = new Siemens.OptiClient.Forms.Label();
      this.labelStateIconTheme = new Siemens.OptiClient.Forms.Label();
			this.comboboxDisplayModeDocked = new Combobox();
			this.labelDisplayModeIfDocked = new Siemens.OptiClient.Forms.Label();
			this.frameDisplayModes.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkedlistboxLines
			// 
			this.checkedlistboxLines.FormattingEnabled = true;
			this.checkedlistboxLines.Location = new System.Drawing.Point(8, 160);
			this.checkedlistboxLines.Name = "checkedlistboxLines";
			this.checkedlistboxLines.Size = new System.Drawing.Size(352, 169);
			this.checkedlistboxLines.TabIndex = 2;
			// 
			// labelLines
			// 
			this.labelLines.Location = new System.Drawing.Point(8, 140);
			this.labelLines.Name = "labelLines";
			this.labelLines.Size = new System.Drawing.Size(348, 20);
			this.labelLines.TabIndex = 1;
			this.labelLines.Text = "Anzuzeigende Leitungen:";
			// 
			// frameDisplayModes
			// 
			this.frameDisplayModes.Controls.Add(this.comboboxStateIconTheme);
			this.frameDisplayModes.Controls.Add(this.comboboxDisplayModeNotDocked);
			this.frameDisplayModes.Controls.Add(this.labelDisplayModeIfNotDocked);
			this.frameDisplayModes.Controls.Add(this.labelStateIconTheme);
			this.frameDisplayModes.Controls.Add(this.comboboxDisplayModeDocked);
			this.frameDisplayModes.Controls.Add(this.labelDisplayModeIfDocked);
			this.frameDisplayModes.Location = new System.Drawing.Point(8, 8);
			this.frameDisplayModes.Name = "frameDisplayModes";
			this.frameDisplayModes.Size = new System.Drawing.Size(352, 120);
			this.frameDisplayModes.TabIndex = 0;
			this.frameDisplayModes.TabStop = false;
			this.frameDisplayModes.Text = "Anzeige Leitungszustand";
			// 
		  // comboboxStateIconTheme
		  // 
      this.comboboxStateIconTheme.FormattingEnabled = true;
      this.comboboxStateIconTheme.Location = new System.Drawing.Point(184, 88);
      this.comboboxStateIconTheme.Name = "comboboxStateIconTheme";
      this.comboboxStateIconTheme.Size = new System.Drawing.Size(160, 21);
      this.comboboxStateIconTheme.TabIndex = 5;
		  // 
			// comboboxDisplayModeNotDocked
			// 
			this.comboboxDisplayModeNotDocked.FormattingEnabled = true;
			this.comboboxDisplayModeNotDocked.Location = new System.Drawing.Point(184, 24);
			this.comboboxDisplayModeNotDocked.Name = "comboboxDisplayModeNotDocked";
			this.comboboxDisplayModeNotDocked.Size = new System.Drawing.Size(160, 21);
			this.comboboxDisplayModeNotDocked.TabIndex = 1;
			// 
			// labelDisplayModeIfNotDocked
			// 
			this.labelDisplayModeIfNotDocked.Location = new System.Drawing.Point(8, 56);
			this.labelDisplayModeIfNotDocked.Name = "labelDisplayModeIfNotDocked";
			this.labelDisplayModeIfNotDocked.Size = new System.Drawing.Size(160, 20);
			this.labelDisplayModeIfNotDocked.TabIndex = 2;
			this.labelDisplayModeIfNotDocked.Text = "Verankerte Ansicht:";
		  // 
			// labelStateIconTheme
			// 
      this.labelStateIconTheme.Location = new System.Drawing.Point(8, 88);
      this.labelStateIconTheme.Name = "labelStateIconTheme";
      this.labelStateIconTheme.Size = new System.Drawing.Size(160, 20);
      this.labelStateIconTheme.TabIndex = 4;
      this.labelStateIconTheme.Text = "Symbole:";
      // 
      // comboboxDisplayModeDocked
      // 
      this.comboboxDisplayModeDocked.FormattingEnabled = true;
      this.comboboxDisplayModeDocked.Location = new System.Drawing.Point(184, 56);
      this.comboboxDisplayModeDocked.Name = "comboboxDisplayModeDocked";
      this.comboboxDisplayModeDocked.Size = new System.Drawing.Size(160, 21);
      this.comboboxDisplayModeDocked.TabIndex = 3;
      // 
      // labelDisplayModeIfDocked
      // 
      this.labelDisplayModeIfDocked.Location = new System.Drawing.Point(8, 24);
      this.labelDisplayModeIfDocked.Name = "labelDisplayModeIfDocked";
      this.labelDisplayModeIfDocked.Size = new System.Drawing.Size(160, 20);
      this.labelDisplayModeIfDocked.TabIndex = 0;
      this.labelDisplayModeIfDocked.Text = "Normale Ansicht:";
      // 
      // LinesOptionControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.frameDisplayModes);
      this.Controls.Add(this.labelLines);
      this.Controls.Add(this.checkedlistboxLines);
      this.VisibleMode = Siemens.OptiClient.Serialization.VisibleModes.Enabled;
      this.EnabledMode = Siemens.OptiClient.Serialization.EnabledModes.Serializable;
      this.Name = "LinesOptionControl";
      this.Text = "Leitungen";
      this.HelpContextId = 44100;
      this.frameDisplayModes.ResumeLayout(false);
      this.ResumeLayout(false);

		}
		#endregion


		
	}
}
