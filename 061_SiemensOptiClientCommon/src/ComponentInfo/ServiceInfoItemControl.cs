/*
 * Shows one ServiceInfoItem as a strip docked to the top. It has a 16x16 state icon, the item
 * text, and an optional solution text marked by an arrow. The control subscribes to the item's
 * Changed and StateChanged events and marshals each update onto the UI thread through the
 * application's SyncContext. It then refreshes the icon and texts, hides itself when the item's
 * state lies outside a filter, re-lays out, and raises ItemChanged. ResizeItem sizes the labels to
 * their measured text and sets the control's own height. Mouse and click events from the child
 * controls are raised again as the control's own events. Dispose detaches from the item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Siemens.Diagnostics;
using Siemens.Platform.Services;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Common.ComponentInfo
{
	/// <summary>
	/// Zusammenfassung für ServicveInfoItemControl.
	/// </summary>
	public class ServiceInfoItemControl : UserControl
	{
		// ======================================================================
		#region Members

		// Das Infoobjekt dass dieses Control 
		// anzeigen soll
		private ServiceInfoItem m_infoitem;

		// Rand zwischen Steuerelementrand und den Componenten
		private const int c_iBorder = 2;

		private Siemens.OptiClient.Forms.Simplelabel labelText;
		private Siemens.OptiClient.Forms.Simplelabel labelSolution;
		private System.Windows.Forms.Panel panelImage;
		private System.Windows.Forms.Panel panelArrow;
		
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// This default filter shows warnings and errors; the constructor always overwrites it with
		/// its argument.
		/// </summary>
		private ServiceInfoState m_eServiceInfoStateFilter = ServiceInfoState.Warning | ServiceInfoState.Error;
		

		#endregion Members
		// ======================================================================
		#region Events

		// Ereignis für geänderte item-properties
		public event EventHandler ItemChanged;

		#endregion Events
		// ======================================================================
		#region Constructors

		/// <overloads>Initializes a new instance of the ServiceInfoItemControl class. </overloads>
		/// <summary>
		/// Initializes a new instance of the ServiceInfoItemControl class.
		/// </summary>
		/// <param name="infoitem">Information object that is described. </param>
		public ServiceInfoItemControl(ServiceInfoItem infoitem, ServiceInfoState eServiceInfoStateFilter)
		{
			// The filter is stored before the first InfoItem_Changed call so that the initial
			// visibility check already uses it.
			m_eServiceInfoStateFilter = eServiceInfoStateFilter;
			InitializeComponent();
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = System.Drawing.Color.Transparent;
			this.Dock = System.Windows.Forms.DockStyle.Top;
			m_infoitem = infoitem;
						
			// Aktualisiert das Piktogramm transparenz-enabled
			System.Drawing.Bitmap transparentPanelArrow = (Bitmap) panelArrow.BackgroundImage;
			// Magenta pixels in the arrow bitmap become transparent so the background shows
			// through.
			transparentPanelArrow.MakeTransparent(Color.Magenta);
			panelArrow.BackgroundImage = transparentPanelArrow;
			
			// Registriert sich bei Veraenderungen von ComponentInfo
			m_infoitem.Changed += new EventHandler(this.InfoItem_Changed);
			// Both item events go to the same handler, which redraws everything.
			m_infoitem.StateChanged += new EventHandler(this.InfoItem_Changed);
			
			// Setzt die Properties
			this.InfoItem_Changed(null, new EventArgs());
		}
		
		#endregion Constructors
		// ======================================================================
		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_infoitem != null)
				{
					// Removing a newly created delegate works because delegates compare equal by
					// target and method. Detaching stops the item from calling into a disposed
					// control.
					m_infoitem.Changed -= new EventHandler(this.InfoItem_Changed);
					m_infoitem.StateChanged -= new EventHandler(this.InfoItem_Changed);
				}
				m_infoitem = null;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Dispose
		// ======================================================================
		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceInfoItemControl));
			this.labelText = new Siemens.OptiClient.Forms.Simplelabel();
			this.labelSolution = new Siemens.OptiClient.Forms.Simplelabel();
			this.panelImage = new System.Windows.Forms.Panel();
			this.panelArrow = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// labelText
			// 
			this.labelText.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelText.Location = new System.Drawing.Point(0, 2);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(182, 16);
			this.labelText.TabIndex = 0;
			this.labelText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.labelText.Click += new System.EventHandler(this.Control_Click);
			this.labelText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			this.labelText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
			this.labelText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
			// 
			// labelSolution
			// 
			this.labelSolution.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelSolution.Location = new System.Drawing.Point(18, 22);
			this.labelSolution.Name = "labelSolution";
			this.labelSolution.Size = new System.Drawing.Size(182, 16);
			this.labelSolution.TabIndex = 1;
			this.labelSolution.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.labelSolution.Click += new System.EventHandler(this.Control_Click);
			this.labelSolution.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			this.labelSolution.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
			this.labelSolution.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
			// 
			// panelImage
			// 
			this.panelImage.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.panelImage.BackColor = System.Drawing.Color.Transparent;
			this.panelImage.Location = new System.Drawing.Point(186, 4);
			this.panelImage.Name = "panelImage";
			this.panelImage.Size = new System.Drawing.Size(16, 16);
			this.panelImage.TabIndex = 4;
			this.panelImage.Visible = false;
			this.panelImage.Click += new System.EventHandler(this.Control_Click);
			this.panelImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
			this.panelImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
			this.panelImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
			// 
			// panelArrow
			// 
			this.panelArrow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelArrow.BackgroundImage")));
			this.panelArrow.Location = new System.Drawing.Point(4, 22);
			this.panelArrow.Name = "panelArrow";
			this.panelArrow.Size = new System.Drawing.Size(12, 8);
			this.panelArrow.TabIndex = 5;
			this.panelArrow.Visible = false;
			// 
			// ServiceInfoItemControl
			// 
			this.Controls.Add(this.panelArrow);
			this.Controls.Add(this.panelImage);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.labelSolution);
			this.Name = "ServiceInfoItemControl";
			this.Size = new System.Drawing.Size(204, 40);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code		
		// ======================================================================
		#region Properties

		/// <summary>
		/// Returns the ServiceInfoItem object that is be described by this control.
		/// </summary>
		public ServiceInfoItem InfoItem
		{
			get
			{
				return m_infoitem;
			}
		}
		
		
		#endregion Properties
		// ======================================================================
		#region Callbacks

		// Diese Methode bereitet die Darstellung des Items auf 
		// der Graphik vor
		private void ResizeItem()
		{
			// Layout starts 4 pixels down. With the designer width of 204, labelText gets 204-16-6
			// = 182 and labelSolution gets 204-12-12-16 = 164. Setting Height at the end raises
			// OnSizeChanged, which runs this method again; the nested pass computes the same
			// height, so it stops there.
			int posy = c_iBorder * 2;

			// Schaltet das Layout repaint AUS
			this.SuspendLayout();

			// Breite von labelText anpassen
			labelText.Width = this.Width - panelImage.Width - (c_iBorder * 3);
			// Das gleiche gilt für labelSolution
			labelSolution.Width = this.Width - panelArrow.Width - (c_iBorder * 6) - panelImage.Width;			
			
			// Breite von den Labels übernehmen
			SizeF sizefText;
			SizeF sizefSolution;
			using (Bitmap bm = new Bitmap(10,10))
			{
				using (Graphics g = Graphics.FromImage(bm))
				{
					// Measuring with a fixed width makes the text wrap, so the height covers all
					// wrapped lines, capped at 85% of the primary screen's working area. A
					// throwaway 10x10 bitmap supplies the Graphics object.
					sizefText     = g.MeasureString(labelText.Text, this.Font, new SizeF(labelText.Width, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 0.85F));
					sizefSolution = g.MeasureString(labelSolution.Text, this.Font, new SizeF(labelSolution.Width, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 0.85F));
				}
			}
			if (labelText.Text != null && labelText.Text != "")
			{
				// Text measured at 15.4 pixels high gives a label height of 16, so posy becomes
				// 4+16 = 20.
				labelText.Height = (int)sizefText.Height + 1;
				labelText.Visible = true;
			}
			else
			{
				labelText.Height = 0;
				labelText.Visible = false;
			}
			posy += labelText.Height;

			if (labelSolution.Text != null && labelSolution.Text != "")
			{
				panelArrow.Visible = true;
				// The arrow sits 3 pixels below the solution label's top, level with its first
				// line.
				panelArrow.Top = posy + 3;
				labelSolution.Visible = true;
				labelSolution.Top = posy;
				labelSolution.Height = (int)sizefSolution.Height + 1;

				// With a solution height of 16, posy becomes 20+2+16 = 38, and that is the final
				// control height.
				posy += c_iBorder;
				posy += labelSolution.Height;
			}
			else
			{
				panelArrow.Visible = false;
				labelSolution.Visible = false;
			}
			// Troz der vorhandenen feste Formatierung wird hier die Groesse des Steuerelements eingestellt
			this.Height = posy;

			// Need resume
			this.ResumeLayout(true);
		}
		
		#endregion Callbacks
		// ======================================================================
		#region EventHandlers
				
		protected override void OnSizeChanged(EventArgs e)
		{
			// Aktualisiert das Item
			ResizeItem();
			
			// WeiterReichen des Ereignisses
			base.OnSizeChanged (e);
		}
		
		private void OnItemChanged()
		{
			if (this.ItemChanged != null)
				this.ItemChanged(this, EventArgs.Empty);
		}
		
		// Alle Maus Ereignisse spiegeln auf das Control
		private void Control_Click(object sender, EventArgs e)
		{
			base.OnClick(e);
		}
		
		private void Control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Child coordinates are shifted by the child's position to become control coordinates.
			// A press at (5,3) on labelSolution at (18,22) is reported as (23,25).
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
			base.OnMouseDown(args);
		}
		
		private void Control_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
			base.OnMouseMove(args);
		}
		
		private void Control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
			base.OnMouseUp(args);
		}

		
		private void InfoItem_Changed(object sender, EventArgs e)
		{
			// Send blocks until the callback has run on the UI thread, so ItemChanged is raised
			// only after the display is updated.
			Siemens.OptiClient.Runtime.Application.SyncContext.Send(new SendOrPostCallback(InfoItem_ChangedCallBack), e);

			// Weiterreichen
			OnItemChanged();
		}

		// Kümmert sich synchron zum Hauptthread um Updateereignisse der
		// ComponentInfo
		private void InfoItem_ChangedCallBack( object args )
		{
			// System icons are scaled to 16x16 to fit panelImage.
			switch(m_infoitem.State)
			{
				case ServiceInfoState.Ok:
					panelImage.BackgroundImage = new Bitmap(SystemIcons.Information.ToBitmap(), new Size(16, 16));
					break;
				case ServiceInfoState.Warning:
					panelImage.BackgroundImage = new Bitmap(SystemIcons.Warning.ToBitmap(), new Size(16, 16));
					break;
				case ServiceInfoState.Error:
					panelImage.BackgroundImage = new Bitmap(SystemIcons.Error.ToBitmap(), new Size(16, 16));
					break;
				default:
					// For an unknown state, the request is reported and the previous icon stays.
					Failure.DoDevelopmentRequest("Unknown ComponentState: " + m_infoitem.State.ToString(), "");
					break;
			}
			panelImage.Visible = true;
			labelText.Text = m_infoitem.Text;
			labelSolution.Text = m_infoitem.AdditionalText;
			
			// The control is visible only if every bit of the state is in the filter. With the
			// filter Warning|Error, the state Error gives Error & filter == Error, so the control
			// shows.
			this.Visible = (m_infoitem.State & m_eServiceInfoStateFilter) == m_infoitem.State;

			if (labelSolution.Text != null && labelSolution.Text != "")
			{
				panelArrow.Visible = true;
			}
			else
			{
				panelArrow.Visible = false;
			}
			
			// Aktualisiert das Item
			ResizeItem();
		}

		#endregion EventHandlers
		// ======================================================================
	}
}
