/*
 * Builds one row of the status map: a label showing an internal presence status and a combo box
 * listing the server statuses that status can map to. The combo items are the PresenceStatus
 * objects themselves, so StatusServer reads the chosen object straight back. Any change of
 * selection, whether made by the user or by ChangeSelectedStatus, is passed on through
 * SelectedChanged. The owner usually calls ChangeSelectedStatus once after construction to
 * preselect the stored mapping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Base;
using Label = Siemens.OptiClient.Forms.Label;

namespace Siemens.OptiClient.PresenceService
{
	public class StatusMapControl : UserControl
  {
    Combobox comboBoxServer;
    Siemens.OptiClient.Forms.Label labelInternal;
    private System.ComponentModel.Container components = null;

    PresenceStatus m_statusInternal;
    PresenceStatus[] m_arrStatusServer;

    public event EventHandler SelectedChanged;

    public StatusMapControl( PresenceStatus statusInternal, PresenceStatus[] statusServer )
    {
      m_statusInternal = statusInternal;
      m_arrStatusServer = statusServer;

      InitializeComponent();
      // SupportsTransparentBackColor has to be set before BackColor is set to Transparent, because
      // WinForms rejects a transparent back colour otherwise.
      this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
      this.SetStyle( ControlStyles.Selectable, false );
      this.BackColor = Color.Transparent; 

      this.labelInternal.Text = this.m_statusInternal.Text;
      // The items are shown through their ToString, and SelectedItem returns the same instances
      // that were passed in.
      this.comboBoxServer.Items.AddRange( m_arrStatusServer );

      this.comboBoxServer.SelectedIndexChanged += new EventHandler( comboBoxServer_SelectedIndexChanged );
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.comboBoxServer = new Siemens.OptiClient.Forms.Combobox();
      this.labelInternal = new Siemens.OptiClient.Forms.Label();
      this.SuspendLayout();
      // 
      // comboBoxServer
      // 
      this.comboBoxServer.Location = new System.Drawing.Point(104, 4);
      this.comboBoxServer.Name = "comboBoxServer";
      this.comboBoxServer.Size = new System.Drawing.Size(128, 21);
      this.comboBoxServer.TabIndex = 0;
      this.comboBoxServer.Text = "comboBox1";
      // 
      // labelInternal
      // 
      this.labelInternal.Location = new System.Drawing.Point(8, 4);
      this.labelInternal.Name = "labelInternal";
      this.labelInternal.Size = new System.Drawing.Size(96, 24);
      this.labelInternal.TabIndex = 1;
      this.labelInternal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // StatusMapControl
      // 
      this.Controls.Add(this.labelInternal);
      this.Controls.Add(this.comboBoxServer);
      this.Name = "StatusMapControl";
      this.Size = new System.Drawing.Size(240, 28);
      this.ResumeLayout(false);
    }
    #endregion

    public PresenceStatus StatusInternal
    {
      get
      {
        return m_statusInternal;
      }
    }

    public PresenceStatus StatusServer
    {
      get
      {
        // Returns null while nothing is selected, for example when no stored mapping matched.
        return this.comboBoxServer.SelectedItem as PresenceStatus;
      }
    }

    private void comboBoxServer_SelectedIndexChanged(object sender, EventArgs e)
    {
      if ( this.SelectedChanged != null )
      {
        this.SelectedChanged( this, new EventArgs() );
      }
    }

    public void ChangeSelectedStatus( string sStatusId )
    {
      // Returns early when the wanted id is already selected, so the selection is not set again.
      if ( this.comboBoxServer.SelectedItem != null &&
           ( this.comboBoxServer.SelectedItem as PresenceStatus ).Id == sStatusId )
      {
        return;
      }

      // The id comparison is exact and case-sensitive. An id with no match leaves the current
      // selection as it is.
      foreach ( PresenceStatus status in this.comboBoxServer.Items )
      {
        if ( status.Id == sStatusId )
        {
          this.comboBoxServer.SelectedItem = status;
          return;
        }
      }
    }
  }
}
