/*
 * Lets the user map each internal presence status to one server status. On construction it copies
 * the internal statuses from PresenceStatusManager and takes the server statuses from the
 * PresenceStatusParams. It then stacks one StatusMapControl per internal status in a scrolling
 * panel, preselecting the server status already mapped. Each selection change is written straight
 * back into the same parameter object through UpdateStatusMap.
 */
namespace Siemens.OptiClient.PresenceService
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Common;
    using Siemens.OptiClient.Forms;

    /// <summary>
    /// Summary description for StatiMapControl.
    /// </summary>
    public class StatiMapControl : System.Windows.Forms.UserControl
    {
        #region Fields
        private Siemens.OptiClient.Base.PresenceStatus[] m_arrStatusInternal;
        private Siemens.OptiClient.Base.PresenceStatus[] m_arrStatusServer;
        private Siemens.OptiClient.Forms.Label labelInternal;
        private Siemens.OptiClient.Forms.Panel panelStatus;
        private Siemens.OptiClient.Forms.Label labelServer;
        /// <summary>
        /// Shared with the caller, so edits land directly in its StatusMap list.
        /// </summary>
        private PresenceStatusParams m_param;
        #endregion

        #region Constructor methods
        private void InitializeStatusMap()
        {
            // Both arrays are filled only when server statuses are known; otherwise
            // m_arrStatusInternal stays null and no rows are built.
            if ((m_param != null) && (m_param.ServerStatus != null) && (m_param.ServerStatus.Length > 0))
            {
                ArrayList arrayList = new ArrayList();
                foreach (Siemens.OptiClient.Base.PresenceStatus status in Siemens.OptiClient.Base.PresenceStatusManager.PresenceStati)
                {
                    arrayList.Add(status);
                }
                this.m_arrStatusInternal = (Siemens.OptiClient.Base.PresenceStatus[])arrayList.ToArray(typeof(Siemens.OptiClient.Base.PresenceStatus));
                this.m_arrStatusServer = m_param.ServerStatus;
            }
        }

        private void InitializeMapControl()
        {
            if (m_arrStatusInternal == null)
            {
                return;
            }
            //Create map for each internal status
            foreach (Siemens.OptiClient.Base.PresenceStatus statusInternal in m_arrStatusInternal)
            {
                // Each row receives the full server list as its choices.
                StatusMapControl smc = new StatusMapControl(statusInternal, m_arrStatusServer);
                smc.Dock = DockStyle.Top;
                // HtInternalToServer rebuilds its table from StatusMap on every access, so it is
                // current but gets built twice here. Hashtable.Add throws if StatusMap holds the
                // same InternalId twice.
                if (m_param.HtInternalToServer.Contains(statusInternal.Id))
                {
                    smc.ChangeSelectedStatus((string)m_param.HtInternalToServer[statusInternal.Id]);
                }
                smc.SelectedChanged += new EventHandler(StatusMapControl_SelectedChanged);

                panelStatus.Controls.Add(smc);
                // Docked controls are laid out from the back of the z-order, so moving each new
                // row to index 0 places it below the rows before it. This keeps the order of
                // m_arrStatusInternal from top to bottom.
                this.panelStatus.Controls.SetChildIndex(smc, 0);
            }
        }

        /// <summary>
        /// Order matters: the arrays are filled before the designer code runs, and rows are added
        /// only after InitializeComponent has created panelStatus.
        /// </summary>
        public StatiMapControl(PresenceStatusParams param)
        {
            this.m_param = param;
            this.InitializeStatusMap();
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = System.Drawing.Color.Transparent;

            InitializeMapControl();
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelInternal = new Siemens.OptiClient.Forms.Label();
            this.labelServer = new Siemens.OptiClient.Forms.Label();
            this.panelStatus = new Siemens.OptiClient.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelInternal
            // 
            this.labelInternal.Location = new System.Drawing.Point(16, 8);
            this.labelInternal.Name = "labelInternal";
            this.labelInternal.Size = new System.Drawing.Size(88, 16);
            this.labelInternal.TabIndex = 0;
            this.labelInternal.Text = "Internal";
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(112, 8);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(100, 16);
            this.labelServer.TabIndex = 0;
            this.labelServer.Text = "Server";
            // 
            // panelStatus
            // 
            this.panelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.panelStatus.AutoScroll = true;
            this.panelStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelStatus.Location = new System.Drawing.Point(8, 24);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(208, 120);
            this.panelStatus.TabIndex = 1;
            // 
            // StatiMapControl
            // 
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.labelInternal);
            this.Controls.Add(this.labelServer);
            this.Name = "StatiMapControl";
            this.Size = new System.Drawing.Size(240, 160);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Rows report changes here; UpdateStatusMap overwrites or adds the mapping and ignores a
        /// null server status.
        /// </summary>
        private void StatusMapControl_SelectedChanged(object sender, EventArgs e)
        {
            StatusMapControl smc = sender as StatusMapControl;
            if (smc != null)
            {
                this.m_param.UpdateStatusMap(smc.StatusInternal, smc.StatusServer);
            }
        }       
    }
}
