/*
 * Displays one ComponentItem as a block made of its name, a state icon and one InfoItemControl for
 * each info item that passes the state filter. The control subscribes to the item's count and
 * change events. It posts each update to the application's synchronization context, where the
 * icon, the visibility and the child controls are refreshed. Afterward ResizeItem recomputes the
 * height from the children. Mouse input on the label and the icon is forwarded to this control in
 * its own coordinates, so a parent list can treat the whole block as one item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Forms;
using ContextMenu = System.Windows.Forms.ContextMenu;

namespace Siemens.OptiClient.Common.ComponentInfo
{
	/// <summary>
	/// Summary description for ComponentItemControl.
	/// </summary>
	public class ComponentItemControl : System.Windows.Forms.UserControl
	{
		#region Member variables
		/// <summary>
		/// Unit spacing used in ResizeItem: the info panel is 6 units narrower than the control,
		/// and the control is 3 units taller than the panel's bottom.
		/// </summary>
		private const int c_iBorder = 2;

		private ComponentItem m_componentitem;
		private Siemens.OptiClient.Forms.Panel pnlBottom;
		private Siemens.OptiClient.Forms.Panel pnlTop;
		private Siemens.OptiClient.Forms.Simplelabel labelText;
		private Siemens.OptiClient.Forms.Panel panelImage;
		/// <summary>
		/// Bit mask of the states to show; a state passes when all of its bits lie within this
		/// mask.
		/// </summary>
		private ComponentStates m_eComponentStatesFilter = ComponentStates.Ok | 
			ComponentStates.Warning |
			ComponentStates.Error;


		private System.Windows.Forms.Panel panelInfoItems;
		private System.ComponentModel.Container components = null;
		#endregion

		public ComponentItemControl(ComponentItem componentitem, 
			ComponentStates eComponentStatesFilter)
		{
			// Designerunterstützung - InitializeComponent
			InitializeComponent();
			this.SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			this.BackColor = Color.Transparent;
			this.pnlBottom.BackColor = OptiClientSchema.TabColorSelected;
			this.pnlTop.BackColor = OptiClientSchema.TabColorSelected;
			this.labelText.Font = new Font(
				this.labelText.Font.FontFamily,
				this.labelText.Font.Size, 
				FontStyle.Bold);
			this.Dock = DockStyle.Top;
			m_eComponentStatesFilter = eComponentStatesFilter;
			m_componentitem = componentitem;
			this.labelText.Text = m_componentitem.ComponentName;
			this.AutoScroll = true;
			m_componentitem.InfoItemCountChanged +=new EventHandler(ComponentItem_InfoItemChanged);
			m_componentitem.InfoItemChanged +=new EventHandler(ComponentItem_InfoItemChanged);
			// Runs the handler once right away so that the icon and the info items are filled
			// before any event arrives.
			this.ComponentItem_InfoItemChanged(null, new EventArgs());
		}

		/// <summary>
		/// Speicherbereinigung durchführen
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Detaches from the ComponentItem, which can outlive this control, so that later
				// item events no longer reach a disposed control.
				m_componentitem.InfoItemCountChanged -= new EventHandler(ComponentItem_InfoItemChanged);
				m_componentitem.InfoItemChanged -= new EventHandler(ComponentItem_InfoItemChanged);
				this.panelInfoItems.Controls.Clear();

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Benötigte Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelText = new Siemens.OptiClient.Forms.Simplelabel();
			this.pnlBottom = new Siemens.OptiClient.Forms.Panel();
			this.pnlTop = new Siemens.OptiClient.Forms.Panel();
			this.panelImage = new Siemens.OptiClient.Forms.Panel();
			this.panelInfoItems = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// labelText
			// 
			this.labelText.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.labelText.Location = new System.Drawing.Point(4, 4);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(172, 24);
			this.labelText.TabIndex = 1;
			this.labelText.Click += new EventHandler(Control_Click);
			this.labelText.MouseUp += new MouseEventHandler(Control_MouseUp);
			this.labelText.MouseMove += new MouseEventHandler(Control_MouseMove);
			this.labelText.MouseDown += new MouseEventHandler(Control_MouseDown);
			// 
			// pnlBottom
			// 
			this.pnlBottom.Dock = DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 39);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(208, 1);
			this.pnlBottom.TabIndex = 2;
			// 
			// pnlTop
			// 
			this.pnlTop.Dock = DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(208, 1);
			this.pnlTop.TabIndex = 3;
			// 
			// panelImage
			// 
			this.panelImage.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
			this.panelImage.BackColor = System.Drawing.Color.Transparent;
			this.panelImage.Location = new System.Drawing.Point(180, 4);
			this.panelImage.Name = "panelImage";
			this.panelImage.Size = new System.Drawing.Size(24, 24);
			this.panelImage.TabIndex = 4;
			this.panelImage.Click += new EventHandler(Control_Click);
			this.panelImage.MouseUp += new MouseEventHandler(Control_MouseUp);
			this.panelImage.MouseMove += new MouseEventHandler(Control_MouseMove);
			this.panelImage.MouseDown += new MouseEventHandler(Control_MouseDown);
			// 
			// panelInfoItems
			// 
			this.panelInfoItems.Location = new System.Drawing.Point(4, 32);
			this.panelInfoItems.Name = "panelInfoItems";
			this.panelInfoItems.Size = new System.Drawing.Size(200, 64);
			this.panelInfoItems.TabIndex = 5;
			// 
			// ComponentItemControl
			// 
			this.Controls.Add(this.panelInfoItems);
			this.Controls.Add(this.panelImage);
			this.Controls.Add(this.labelText);
			this.Name = "ComponentItemControl";
			this.Size = new System.Drawing.Size(208, 100);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// returns ComponentItem object 
		/// </summary>
		public ComponentItem ComponentItem
		{
			get{return this.m_componentitem;}
		}

		#region EventHandler
		/// <summary>
		/// Eventhandler
		/// </summary>
		private void ComponentItem_InfoItemChanged(object sender, EventArgs e)
		{
			// Item events may come from any thread, so the refresh is posted to the UI
			// synchronization context and not run in place.
			Siemens.OptiClient.Runtime.Application.SyncContext.Post(
				new System.Threading.SendOrPostCallback(ComponentItem_InfoItemChangedCallback), e);
		}
		/// <summary>
		/// Eventhandler
		/// </summary>
		private void ComponentItem_InfoItemChangedCallback(object args)
		{
			try
			{
				#region component state
				switch (m_componentitem.State)
				{
					case ComponentStates.Ok:
						this.panelImage.BackgroundImage = new System.Drawing.Bitmap(
							SystemIcons.Information.ToBitmap(),
							new Size(24,24));
						break;
					case ComponentStates.Warning:
						this.panelImage.BackgroundImage = new System.Drawing.Bitmap(
							SystemIcons.Warning.ToBitmap(),
							new Size(24,24));
						break;
					case ComponentStates.Error:
						this.panelImage.BackgroundImage = new System.Drawing.Bitmap(
							SystemIcons.Error.ToBitmap(),
							new Size(24,24));
						break;
					default:
						if (Diagnostics.Trace.Active)
						{
							Diagnostics.Failure.DoDevelopmentRequest(
								"Unknown ComponentState: " + 
								m_componentitem.State.ToString(),
								"");
						}
						break;
				}
				#endregion
				// Hides the whole block when the component's state lies outside the filter mask.
				this.Visible = 
					(((this.m_eComponentStatesFilter & 
					m_componentitem.State) == 
					m_componentitem.State)?true:false);

				if (m_componentitem.InfoItems.Count > 0)
				{
					// Iterates a copied array so the table may change during the loop without
					// disturbing the enumeration.
					InfoItem[] infoItems = new InfoItem[m_componentitem.InfoItems.Count];
					m_componentitem.InfoItems.CopyTo(infoItems,0);
					foreach(InfoItem infoitem in infoItems)
					{
						if (infoitem != null)
						{
							if((infoitem.State & 
								this.m_eComponentStatesFilter) == 
								infoitem.State)
							{
								// add the infoitem to this item
								if(!this.RemoveIfIsIn(infoitem, false))
								{
									InfoItemControl control = 
										new InfoItemControl(infoitem);
									control.SizeChanged += new EventHandler(InfoItemControl_SizeChanged);
									this.panelInfoItems.Controls.Add(control);
								}
							}
							else
							{
								// Items whose state has left the filter lose their control.
								this.RemoveIfIsIn(infoitem, true);
							}
						}
					}
				}
				this.ResizeItem();
			}
			catch(Exception ex)
			{
				if (Diagnostics.Trace.Active)
				{
					Diagnostics.Failure.DoDevelopmentRequest(ex);
				}
			}
		}
		#endregion
		/// <summary>
		/// checks whether the infoitem is already displayed, removes its control if requested
		/// </summary>
		private bool RemoveIfIsIn(InfoItem infoitem, bool bDoRemove)
		{
			// Matches by reference, and returns after the first match, so only one control per
			// InfoItem is considered.
			foreach(Control ctrl in this.panelInfoItems.Controls)
			{
				InfoItemControl infoItemControl = ctrl as InfoItemControl;
				if (infoItemControl != null && object.ReferenceEquals(infoitem, infoItemControl.InfoItem))
				{
					if (bDoRemove)
					{
						this.panelInfoItems.Controls.Remove(infoItemControl);
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Get /Set the context menu, also set on the info item controls
		/// </summary>
		public override ContextMenu ContextMenu
		{
			set
			{
				base.ContextMenu = value;
				foreach(Control ctrl in this.panelInfoItems.Controls)
				{
					ctrl.ContextMenu = value;
				}
			}
			get
			{
				return base.ContextMenu;
			}
		}
		/// <summary>
		/// Example: two child controls of heights 20 and 30 with the panel at top 32 give a panel
		/// height of 54 and a control height of 54 + 32 + 6 = 92. With no children, the panel is
		/// hidden and the height becomes 38.
		/// </summary>
		private void ResizeItem()
		{
			this.SuspendLayout();
			if(this.panelInfoItems.Controls.Count > 0)
			{
				this.panelInfoItems.Visible = true;
				this.panelInfoItems.Width = this.Width - (6 * c_iBorder);
				int i = 0;
				foreach(Control ctrl in this.panelInfoItems.Controls)
				{
					i = i + ctrl.Height;
				}
				this.panelInfoItems.Height = i + 4;
			}
			else
			{
				this.panelInfoItems.Visible = false;
				this.panelInfoItems.Height = 0;
			}
			this.Height = this.panelInfoItems.Height + this.panelInfoItems.Top + (3 *c_iBorder);
			this.ResumeLayout(true);
		}
		/// <summary>
		/// Inserts a one-pixel separator panel before every info item control except the first.
		/// </summary>
		private void AddInfoItem(InfoItem infoItem)
		{
			InfoItemControl infoItemControl = new InfoItemControl(infoItem);
			if (infoItemControl != null)
			{
				if (this.panelInfoItems.Controls.Count > 0)
				{
					Siemens.OptiClient.Forms.Panel pnl = 
						new Siemens.OptiClient.Forms.Panel();
					pnl.BackColor = OptiClientSchema.TabColorSelected;
					pnl.Size = new Size(this.panelInfoItems.Width, 1);
					this.panelInfoItems.Controls.Add(pnl);
				}
				infoItemControl.SizeChanged +=new EventHandler(InfoItemControl_SizeChanged);
				this.panelInfoItems.Controls.Add(infoItemControl);
			}
		}

		#region overrode
		/// <summary>
		/// The panel width depends on this control's width, so each resize recomputes the layout
		/// before the base class raises SizeChanged.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			ResizeItem();
			base.OnSizeChanged (e);
		}
		#endregion
		#region local event-handler
		private void Control_Click(object sender, EventArgs e)
		{
			this.OnClick(e);
		}

		private void Control_MouseDown(object sender, MouseEventArgs e)
		{
			// Shifts the child-relative position by the child's offset. For example, a press at
			// (3, 5) on the icon panel located at (180, 4) arrives here as (183, 9).
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks,
				e.X + ((Control)sender).Left, 
				e.Y + ((Control)sender).Top,
				e.Delta);
			this.OnMouseDown(args);
		}

		private void Control_MouseMove(object sender, MouseEventArgs e)
		{
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks,
				e.X + ((Control)sender).Left, 
				e.Y + ((Control)sender).Top,
				e.Delta);
			this.OnMouseMove(args);
		}

		private void Control_MouseUp(object sender, MouseEventArgs e)
		{
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks,
				e.X + ((Control)sender).Left, 
				e.Y + ((Control)sender).Top,
				e.Delta);
			this.OnMouseUp(args);
		}

		private void InfoItemControl_SizeChanged(object sender, EventArgs e)
		{
			// Update UI in the UI thread
			Siemens.OptiClient.Runtime.Application.SyncContext.Post(
				new System.Threading.SendOrPostCallback(InfoItemControl_SizeChangedCallBack), e);
		}
		private void InfoItemControl_SizeChangedCallBack(object args)
		{
			ResizeItem();
		}
		#endregion
	}
}
