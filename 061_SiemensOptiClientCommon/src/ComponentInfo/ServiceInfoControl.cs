/*
 * Shows a service info as a top-docked block made of a bold name, a 24-pixel state icon and a
 * panel of items. The panel holds one ServiceInfoItemControl per item of the service info,
 * separated by one-pixel lines. The constructor subscribes to the service info's Added and Removed
 * events and then adds controls for the items already present; both events are marshalled to the
 * UI thread before the panel changes. Each item control's ItemChanged event refreshes the icon
 * from the service info's overall state, and its SizeChanged event makes ResizeItem recompute the
 * block's height. The control starts hidden and is shown only while the service info's state
 * passes the filter given to the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using SW = Siemens.Windows.Forms;
using DI = System.Diagnostics;
using Siemens.Platform.Services;
using Siemens.OptiClient.Forms;
using ContextMenu = System.Windows.Forms.ContextMenu;

namespace Siemens.OptiClient.Common.ComponentInfo {
    /// <summary>
    /// Control that shows a service info together with its info items.
    /// </summary>
    public class ServiceInfoControl: UserControl {
        private const Int32 c_iBorder = 2;
        private Siemens.Platform.Services.ServiceInfo _serviceInfo;
        /// <summary>
        /// Flag set of states to show; the constructor overwrites this default with its argument,
        /// and the same value goes to each ServiceInfoItemControl. The block is visible exactly
        /// when (State &amp; filter) == State, i.e. every flag set in the state is also in the
        /// filter.
        /// </summary>
        private ServiceInfoState m_eServiceInfoStateFilter = ServiceInfoState.Ok | ServiceInfoState.Warning | ServiceInfoState.Error;
        #region Windows.Forms.Designer
        private Siemens.OptiClient.Forms.Panel pnlBottom;
        private Siemens.OptiClient.Forms.Panel pnlTop;
        private Siemens.OptiClient.Forms.Simplelabel labelText;
        private Siemens.OptiClient.Forms.Panel panelImage;
        private System.Windows.Forms.Panel panelInfoItems;
                /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        public ServiceInfoControl(Siemens.Platform.Services.ServiceInfo serviceInfo, ServiceInfoState eComponentStatesFilter) {
            InitializeComponent();

            // Let the ComponentItemControl support transparent background colors.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Now set the background color to transparent.
            this.BackColor = System.Drawing.Color.Transparent;

            // The top and bottom one-pixel panels and the separators between items all use the
            // selected-tab colour.
            pnlBottom.BackColor = OptiClientSchema.TabColorSelected;
            pnlTop.BackColor = OptiClientSchema.TabColorSelected;

            // A new Font with the same family and size, differing only in being bold.
            labelText.Font = new System.Drawing.Font(labelText.Font.FontFamily, labelText.Font.Size, FontStyle.Bold);

            Dock = DockStyle.Top;
            // Initialize filter with ComponentStates.
            m_eServiceInfoStateFilter = eComponentStatesFilter;

            // Register to the component.
            _serviceInfo = serviceInfo;

            // Get name.
            this.labelText.Text = _serviceInfo.Name;

            // Autoscrolling
            this.AutoScroll = true;
            // Only AddInfoItem, RemoveInfoItem and UpdateServiceInfoState set visibility from the
            // filter, so a service info with no items stays hidden here.
            this.Visible = false;

            // Add event handlers to track changes.
            _serviceInfo.Added += new EventHandler<ServiceInfoItemEventArgs>(this.ServiceInfo_Added);
            _serviceInfo.Removed += new EventHandler<ServiceInfoItemEventArgs>(this.ServiceInfo_Removed);

            // Attach controls to existing component infos.
            this.InitializeServiceInfo();
        }

        /// <summary>
        /// Adds a control for each item already in the service info; items added later arrive
        /// through ServiceInfo_Added. Does nothing when no service info is set.
        /// </summary>
        private void InitializeServiceInfo() {
            if (null == _serviceInfo) return;

            foreach (ServiceInfoItem item in _serviceInfo) {
                AddInfoItem(item);
            }
        }
        #region WindowsForms.Designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Unsubscribing before the panel is cleared means no Added or Removed call works on
            // the panel while it is being emptied.
            if (disposing) {
                // Clearing the item panel drops the child controls from it; the handlers on the
                // service info are detached.
                _serviceInfo.Added -= new EventHandler<ServiceInfoItemEventArgs>(this.ServiceInfo_Added);
                _serviceInfo.Removed -= new EventHandler<ServiceInfoItemEventArgs>(this.ServiceInfo_Removed);
                panelInfoItems.Controls.Clear();
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.labelText = new Siemens.OptiClient.Forms.Simplelabel();
            this.pnlBottom = new Siemens.OptiClient.Forms.Panel();
            this.pnlTop = new Siemens.OptiClient.Forms.Panel();
            this.panelImage = new Siemens.OptiClient.Forms.Panel();
            this.panelInfoItems = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelText.Location = new System.Drawing.Point(4, 4);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(172, 24);
            this.labelText.TabIndex = 1;
            this.labelText.Click += new System.EventHandler(this.Control_Click);
            this.labelText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            this.labelText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            this.labelText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 39);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(208, 1);
            this.pnlBottom.TabIndex = 2;
            // 
            // pnlTop
            // 
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(208, 1);
            this.pnlTop.TabIndex = 3;
            // 
            // panelImage
            // 
            this.panelImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImage.BackColor = System.Drawing.Color.Transparent;
            this.panelImage.Location = new System.Drawing.Point(180, 4);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(24, 24);
            this.panelImage.TabIndex = 4;
            this.panelImage.Click += new System.EventHandler(this.Control_Click);
            this.panelImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            this.panelImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            this.panelImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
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
        #endregion
        /// <summary>
        /// The component behind the control
        /// </summary>
        /// 
        public Siemens.Platform.Services.ServiceInfo ComponentItem {
            get { return _serviceInfo; }
        }

        /// <summary>
        /// Reports whether any child that is an InfoItemControl wraps this exact InfoItem instance,
        /// compared by reference; separators and other child types are skipped.
        /// </summary>
        private bool RemoveIfIsIn(InfoItem infoitem, bool bDoRemove) {
            foreach (Control control in this.panelInfoItems.Controls) {
                InfoItemControl infocontrol = control as InfoItemControl;
                if (null != infocontrol) {
                    if (infoitem == infocontrol.InfoItem) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets or sets the ContextMenu assigned to the InfoItem.
        /// </summary>
        /// <value>
        /// A ContextMenu associated with the InfoItem.
        /// </value>
        public override ContextMenu ContextMenu {
            get {
                return base.ContextMenu;
            }
            // Assigns the menu to every child present in the item panel at that moment, separators
            // included; children added afterwards keep their own menu.
            set {
                base.ContextMenu = value;
                // Update all associated child controls.
                foreach (Control control in this.panelInfoItems.Controls) {
                    control.ContextMenu = value;
                }
            }
        }

        /// <summary>
        /// Sizes the item panel to the sum of its children's heights, separators included, plus 4,
        /// then sets this control's height below it. Example: two 38-pixel items and one separator
        /// give 77 + 4 = 81; with the panel at top 32 the block is 81 + 32 + 6 = 119 pixels high,
        /// and at width 208 the panel is 196 wide.
        /// </summary>
        private void ResizeItem() {
            this.SuspendLayout();
            // Try to resize control to items.
            if (panelInfoItems.Controls.Count > 0) {
                panelInfoItems.Visible = true;
                panelInfoItems.Width = this.Width - 12;
                int height = 0;
                foreach (Control control in panelInfoItems.Controls) {
                    height = height + control.Height;
                }
                panelInfoItems.Height = height + 4;
            } else {
                // With no children the panel is hidden and zero high, so the block is 0 + 32 + 6 =
                // 38 pixels high.
                panelInfoItems.Visible = false;
                panelInfoItems.Height = 0;
            }
            // Add some offset to overall height.
            this.Height = panelInfoItems.Height + panelInfoItems.Top + 6;

            this.ResumeLayout(true);
        }

        /// <summary>
        /// A separator is inserted before every item except the first, so the panel's children run
        /// item, separator, item. The item control's handlers are attached before it is added.
        /// ItemChanged is then called directly so the icon reflects the service info's state at
        /// once.
        /// </summary>
        private void AddInfoItem(Siemens.Platform.Services.ServiceInfoItem infoItem) {
            ServiceInfoItemControl control = new ServiceInfoItemControl(infoItem, m_eServiceInfoStateFilter);
            if (null != control) {
                if (panelInfoItems.Controls.Count > 0) {
                    Siemens.OptiClient.Forms.Panel pnl = new Siemens.OptiClient.Forms.Panel();
                    pnl.BackColor = OptiClientSchema.TabColorSelected;
                    pnl.Size = new Size(panelInfoItems.Width, 1);
                    panelInfoItems.Controls.Add(pnl);
                }
                control.SizeChanged += new EventHandler(InfoItemControl_SizeChanged);
                control.ItemChanged += new EventHandler(InfoItemControl_ItemChanged);
                panelInfoItems.Controls.Add(control);
                InfoItemControl_ItemChanged(control, EventArgs.Empty);
                // Show control if it's related to relevant component states/filter.
                this.Visible = ((_serviceInfo.State & m_eServiceInfoStateFilter) == _serviceInfo.State);
            }
        }

        /// <summary>
        /// Removes the ServiceInfoItemControl wrapping this exact item, detaching its SizeChanged
        /// handler first, and re-evaluates visibility against the filter.
        /// </summary>
        private void RemoveInfoItem(Siemens.Platform.Services.ServiceInfoItem infoItem) {
            foreach (Control control in panelInfoItems.Controls) {
                ServiceInfoItemControl infoControl = control as ServiceInfoItemControl;
                if ((null != infoControl) && (infoItem == infoControl.InfoItem)) {
                    infoControl.SizeChanged -= new EventHandler(this.InfoItemControl_SizeChanged);
                    panelInfoItems.Controls.Remove(infoControl);
                    // Hide control if it's related to relevant component states/filter.
                    this.Visible = ((_serviceInfo.State & m_eServiceInfoStateFilter) == _serviceInfo.State);

                }
            }

        }

        /// <summary>
        /// The icon follows the service info's overall state, not the item passed in; the item is
        /// read only for the message in the unknown-state branch. Each known state gets its system
        /// icon at 24 x 24.
        /// </summary>
        private void UpdateServiceInfoState(Siemens.Platform.Services.ServiceInfoItem serviceInfoItem) {
            try {
                switch (_serviceInfo.State) {
                    case Siemens.Platform.Services.ServiceInfoState.Ok: {
                            panelImage.BackgroundImage = new System.Drawing.Bitmap(SystemIcons.Information.ToBitmap(), new Size(24, 24));
                        }
                        break;
                    case Siemens.Platform.Services.ServiceInfoState.Warning: {
                            panelImage.BackgroundImage = new System.Drawing.Bitmap(SystemIcons.Warning.ToBitmap(), new Size(24, 24));
                        }
                        break;
                    case Siemens.Platform.Services.ServiceInfoState.Error: {
                            panelImage.BackgroundImage = new System.Drawing.Bitmap(SystemIcons.Error.ToBitmap(), new Size(24, 24));
                        }
                        break;
                    default: {
                            // An unknown state is reported only while tracing is active; otherwise
                            // the previous icon stays with no report.
                            if (Siemens.Diagnostics.Trace.Active == true) {
                                Siemens.Diagnostics.Failure.DoDevelopmentRequest("Unknown ServiceInfoState: " + serviceInfoItem.State.ToString(), "");
                            }
                        }
                        break;
                }
                // Show control if it's related to relevant component states/filter.
                this.Visible = ((_serviceInfo.State & m_eServiceInfoStateFilter) == _serviceInfo.State);
            } catch (Exception ex) {
                // Any exception during the update is caught, and it is reported only while tracing
                // is active.
                if (Siemens.Diagnostics.Trace.Active) {
                    Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e) {
            // A resize from the parent re-lays out the item panel's width and height.
            ResizeItem();
            base.OnSizeChanged(e);
        }

        #region Event handlers
        /// <summary>
        /// Invoke blocks the raising thread until the UI thread has added the item control, so the
        /// service info's event returns only after the panel holds the new control.
        /// </summary>
        private void ServiceInfo_Added(object sender, ServiceInfoItemEventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler<ServiceInfoItemEventArgs>(ServiceInfo_Added), new object[] { sender, e });
            } else {
                AddInfoItem(e.InfoItem);
            }
        }

        /// <summary>
        /// Same marshalling as ServiceInfo_Added: the raising thread waits until the UI thread has
        /// removed the control.
        /// </summary>
        private void ServiceInfo_Removed(object sender, ServiceInfoItemEventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler<ServiceInfoItemEventArgs>(ServiceInfo_Removed), new object[] { sender, e });
            } else {
                RemoveInfoItem(e.InfoItem);
            }
        }

        /// <summary>
        /// Hook up all important mouse events
        /// </summary>
        private void Control_Click(object sender, System.EventArgs e) {
            // Clicks on the name label or the icon are raised as clicks on this control, so the
            // whole block acts as one target.
            this.OnClick(e);
        }

        /// <summary>
        /// Converts child coordinates to this control's: a press at (10, 5) on the name label at
        /// (4, 4) is raised as (14, 9).
        /// </summary>
        private void Control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Adjust values depending on origin.
            MouseEventArgs me = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
            this.OnMouseDown(me);
        }

        private void Control_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Adjust values depending on origin.
            MouseEventArgs me = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
            this.OnMouseMove(me);
        }

        private void Control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Adjust values depending on origin.
            MouseEventArgs me = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta);
            this.OnMouseUp(me);
        }

        /// <summary>
        /// BeginInvoke queues the resize and returns at once, unlike the blocking Invoke used for
        /// adds, removals and item changes.
        /// </summary>
        private void InfoItemControl_SizeChanged(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new EventHandler(InfoItemControl_SizeChanged), new object[] { sender, e });
            } else {
                ResizeItem();
            }
        }

        /// <summary>
        /// Only a ServiceInfoItemControl sender leads to an update; anything else is ignored.
        /// AddInfoItem also calls this directly with the new control.
        /// </summary>
        private void InfoItemControl_ItemChanged(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(InfoItemControl_ItemChanged), new object[] { sender, e });
            } else {
                ServiceInfoItemControl infoItemControl = sender as ServiceInfoItemControl;
                if (null == infoItemControl) return;

                UpdateServiceInfoState(infoItemControl.InfoItem);
            }
        }
        #endregion
    }
}
