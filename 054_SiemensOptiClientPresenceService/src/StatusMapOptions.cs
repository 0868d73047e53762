/*
 * Options page that edits the mapping from internal presence statuses to server statuses. The
 * provider's parameter object supplies the server status list and the stored mapping. The
 * constructor adds one StatusMapControl for each status from PresenceStatusManager, preselecting
 * the stored server status where there is one. ApplyChanges writes every row's pair back through
 * UpdateStatusMap before the base applies.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;

namespace Siemens.OptiClient.PresenceService
{
  public class StatusMapOptions : OptionControl
  {
		private System.ComponentModel.Container components = null;
    private Siemens.OptiClient.Forms.Frame groupBox1;
    private Siemens.OptiClient.Forms.Label labelInternalStatus;
    private Siemens.OptiClient.Forms.Label labelServerStatus;
    private Siemens.OptiClient.Forms.Panel panelStatusMap;
    PresenceStatusParams m_param;

		private void InitializeComponent()
    {
      this.groupBox1 = new Siemens.OptiClient.Forms.Frame();
      this.panelStatusMap = new Siemens.OptiClient.Forms.Panel();
      this.labelInternalStatus = new Siemens.OptiClient.Forms.Label();
      this.labelServerStatus = new Siemens.OptiClient.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.panelStatusMap);
      this.groupBox1.Controls.Add(this.labelInternalStatus);
      this.groupBox1.Controls.Add(this.labelServerStatus);
      this.groupBox1.Location = new System.Drawing.Point(8, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(352, 328);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Status Map";
      // 
      // panelStatusMap
      // 
      this.panelStatusMap.AutoScroll = true;
      this.panelStatusMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelStatusMap.Location = new System.Drawing.Point(8, 40);
      this.panelStatusMap.Name = "panelStatusMap";
      this.panelStatusMap.Size = new System.Drawing.Size(320, 272);
      this.panelStatusMap.TabIndex = 2;
      // 
      // labelInternalStatus
      // 
      this.labelInternalStatus.Location = new System.Drawing.Point(8, 16);
      this.labelInternalStatus.Name = "labelInternalStatus";
      this.labelInternalStatus.TabIndex = 1;
      this.labelInternalStatus.Text = "Internal Status";
      // 
      // labelServerStatus
      // 
      this.labelServerStatus.Location = new System.Drawing.Point(120, 16);
      this.labelServerStatus.Name = "labelServerStatus";
      this.labelServerStatus.TabIndex = 1;
      this.labelServerStatus.Text = "Server Status";
      // 
      // StatusMapOptions
      // 
      this.Controls.Add(this.groupBox1);
      this.EnabledMode = Siemens.OptiClient.Serialization.EnabledModes.Uninstalled;
      this.Name = "StatusMapOptions";
      this.Text = "Status Map";
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    public StatusMapOptions( Provider provider )
    {
      // The provider's Parameter must be a PresenceStatusParams; otherwise m_param is null and
      // building the map fails.
      m_param = provider.Parameter as PresenceStatusParams;

      InitializeComponent();

      // Runs after InitializeComponent because it adds rows to panelStatusMap, which must exist by
      // then.
      InitializeStatusMap();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
      {
        if ( components != null )
				{
				  components.Dispose();
        }
      }

			base.Dispose( disposing );
		}

    public override void ApplyChanges()
    {
      foreach( Control control in this.panelStatusMap.Controls )
      {        
        StatusMapControl statusMapControl = control as StatusMapControl;
        if ( statusMapControl != null )
        {
          // StatusServer may be null for a row with nothing selected, and it is passed on as it
          // is.
          this.m_param.UpdateStatusMap( statusMapControl.StatusInternal, statusMapControl.StatusServer );
        }
      }

      base.ApplyChanges();
    }

    private void AddPresenceStatus( PresenceStatus presenceStatus )
    {
      StatusMapControl statusMapControl = new StatusMapControl( presenceStatus, m_param.ServerStatus);

      if ( this.m_param.HtInternalToServer.Contains( presenceStatus.Id ) )
      {
        // The stored mapping value is read as a string id. A row whose status has no entry starts
        // with no selection.
        statusMapControl.ChangeSelectedStatus( this.m_param.HtInternalToServer[ presenceStatus.Id ] as string );
      }
      
      statusMapControl.Dock = DockStyle.Top;

      this.panelStatusMap.Controls.Add( statusMapControl );
      // WinForms docks controls in reverse z-order, so putting each new top-docked row at index 0
      // lays the rows out top to bottom in the manager's order.
      this.panelStatusMap.Controls.SetChildIndex( statusMapControl, 0 );
    }

    private void InitializeStatusMap()
    {
      foreach( PresenceStatus presenceStatus in PresenceStatusManager.PresenceStati)
      {
        AddPresenceStatus( presenceStatus );
      }
    }
  }
}
