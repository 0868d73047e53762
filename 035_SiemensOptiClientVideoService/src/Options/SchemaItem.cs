/*
 * Shows one video schema as a small transparent tile: a caption from the schema's ToString, a
 * camera label with the device name, and thin top and bottom strips in the selected-tab color.
 * Assigning Schema fills these labels. Clicks and mouse button or move events on any of the three
 * labels are re-raised as the tile's own events, so whoever listens on the tile gets them wherever
 * the user clicks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.VideoService.Params;
using Siemens.Runtime;

namespace Siemens.OptiClient.VideoService.Options
{
	/// <summary>
	///		Summary description for SchemaItem.
	/// </summary>
	internal class SchemaItem : UserControl
	{
		private readonly string l_NotAvailable = Lng.GetString("Schema","globalNotAvailable","(nicht verfügbar)");
		private Schema m_schema = null;
		private Siemens.OptiClient.VideoService.Options.SchemaItem.SimpleLabelex labelexText;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelBottom;
		private Siemens.OptiClient.VideoService.Options.SchemaItem.SimpleLabelex labelexDevice;
		private Siemens.OptiClient.Forms.Label labelDevice;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// SupportsTransparentBackColor must be enabled before BackColor becomes Transparent,
		/// because WinForms otherwise rejects a transparent back color. The setter then
		/// dereferences schemaControl, so it must not be null.
		/// </summary>
		public SchemaItem( Schema schemaControl )
		{
			InitializeComponent();
			SetStyle ( ControlStyles.SupportsTransparentBackColor, true );
			BackColor = Color.Transparent;

			Schema = schemaControl;

			// Each label gets the same four forwarding handlers; without them, a click on a label
			// would not reach the tile's Click listeners.
			labelexText.Click				+= new EventHandler(Labels_Click);
			labelexText.MouseDown			+= new MouseEventHandler(Labels_MouseDown);
			labelexText.MouseMove			+= new MouseEventHandler(labelexText_MouseMove);
			labelexText.MouseUp				+= new MouseEventHandler(labelexText_MouseUp);

			labelDevice.Click				+= new EventHandler(Labels_Click);
			labelDevice.MouseDown			+= new MouseEventHandler(Labels_MouseDown);
			labelDevice.MouseMove			+= new MouseEventHandler(labelexText_MouseMove);
			labelDevice.MouseUp				+= new MouseEventHandler(labelexText_MouseUp);

			labelexDevice.Click				+= new EventHandler(Labels_Click);
			labelexDevice.MouseDown			+= new MouseEventHandler(Labels_MouseDown);
			labelexDevice.MouseMove			+= new MouseEventHandler(labelexText_MouseMove);
			labelexDevice.MouseUp			+= new MouseEventHandler(labelexText_MouseUp);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never creates components, so here it stays null and this branch
			// is skipped.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.labelexText = new Siemens.OptiClient.VideoService.Options.SchemaItem.SimpleLabelex();
			this.labelexDevice = new Siemens.OptiClient.VideoService.Options.SchemaItem.SimpleLabelex();
			this.labelDevice = new Siemens.OptiClient.Forms.Label();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(264, 1);
			this.panelTop.TabIndex = 0;
			// 
			// panelBottom
			// 
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 59);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(264, 4);
			this.panelBottom.TabIndex = 1;
			// 
			// labelexText
			// 
			this.labelexText.CompressType = Siemens.Windows.Forms.CompressTypes.Both;
			this.labelexText.Location = new System.Drawing.Point(8, 8);
			this.labelexText.Name = "labelexText";
			this.labelexText.Size = new System.Drawing.Size(248, 16);
			this.labelexText.TabIndex = 1;
			// 
			// labelexDevice
			// 
			this.labelexDevice.CompressType = Siemens.Windows.Forms.CompressTypes.Both;
			this.labelexDevice.Location = new System.Drawing.Point(112, 32);
			this.labelexDevice.Name = "labelexDevice";
			this.labelexDevice.Size = new System.Drawing.Size(140, 20);
			this.labelexDevice.TabIndex = 3;
			// 
			// labelDevice
			// 
			this.labelDevice.Location = new System.Drawing.Point(8, 32);
			this.labelDevice.Name = "labelDevice";
			this.labelDevice.Size = new System.Drawing.Size(100, 20);
			this.labelDevice.TabIndex = 2;
			this.labelDevice.Text = "Kamera:";
			// 
			// SchemaItem
			// 
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.labelexText);
			this.Controls.Add(this.labelexDevice);
			this.Controls.Add(this.labelDevice);
			this.Name = "SchemaItem";
			this.Size = new System.Drawing.Size(264, 63);
			this.ResumeLayout(false);

		}
		#endregion


		public Schema Schema
		{
			get
			{
				return m_schema;
			}
			set
			{
				// The field is replaced first, so a null value throws at ToString after m_schema
				// is already null and the labels keep their old text.
				m_schema = value;

				panelBottom.BackColor = OptiClientSchema.TabColorSelected;
				panelTop.BackColor = OptiClientSchema.TabColorSelected;

				labelexText.Text = m_schema.ToString();
				labelexDevice.Text = m_schema.Device;
				// The tooltip text is stored in the label's Tag through SimpleLabelex.ToolTipText.
				labelexDevice.ToolTipText = m_schema.Device;
			}
		}

		/// <summary>
		/// Mouse coordinates in the forwarded args stay relative to the label, not the tile.
		/// </summary>
		private void Labels_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		private void Labels_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void labelexText_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		private void labelexText_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		/// <summary>
		/// ToolTipText is kept in Tag, so any other use of Tag on this label overwrites it.
		/// </summary>
		public class SimpleLabelex : Simplelabel
		{
			[DescriptionAttribute("Sets or gets the Text for a ToolTip")]
			[DefaultValue("")]
			public string ToolTipText
			{
				get
				{
					// Returns empty when Tag is null or not a string; for example, Tag = 5 reads
					// back as "".
					if(Tag != null && Tag is string)
						return (string)Tag;
					return "";
				}
				set
				{
					Tag = value;
				}
			}
		}
	}

}
