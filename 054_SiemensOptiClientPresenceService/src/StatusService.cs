/*
 * Base presence service built on ConnectionService. It keeps a list of known statuses, each unique
 * by its lowercased id, together with the user's own status and additional text. Subclasses fill
 * the list through AddStatus and clear it with FlushStatus. They change the own status and text
 * through protected setters, which raise OwnStatusChanged and OwnAdditionalTextChanged only when
 * the value really changes. The virtual subscription and change methods report failure unless a
 * subclass overrides them. Connection requests are always refused, and tracing goes through the
 * TWE/TWL/TW helpers.
 */
using System;
using System.Collections.Generic;

using Siemens.Runtime;
using String = System.String;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.PresenceService
{
  public class StatusService : ConnectionService
  {
    public event EventHandler OwnStatusChanged;
    public event EventHandler OwnAdditionalTextChanged;

    string m_sFormat = "";
    /// <summary>
    /// Holds the known statuses, with ids kept unique by AddStatus; GetStatus searches it in order.
    /// </summary>
    Siemens.Collections.Generic.List<Status> m_listPresenceStatus = new Siemens.Collections.Generic.List<Status>();
    Status m_statusOwn;
    string m_sOwnAdditionalText;
    bool m_bSetAwayWhenHibernate;
    bool m_bSyncLyncStatus;
    bool m_bSyncLyncStatusAfterResume;

    public StatusService( Plugin plugin,
                          bool bIsConnected,
                          string sFormat,
                          string sId,
                          string sText )
    : base( plugin, bIsConnected, MediaTypes.InternalInterface, sId, sText )
    {
      m_sFormat = sFormat.ToLowerInvariant();
      m_sOwnAdditionalText = string.Empty;
      // The own status starts as a placeholder with id "unknown", so OwnStatus is not null before
      // a subclass sets it.
      m_statusOwn = new Status( m_sFormat,
                                false,
                                "unknown",
                                "Unknown" );
    }

    /// <summary>
    /// Returns the existing object when the id is already known; the new availability and text are
    /// then ignored. Example: AddStatus(true, "Away", "Away") followed by AddStatus(false, "AWAY",
    /// "Gone") returns the first object, which still has Available true and text "Away".
    /// </summary>
    protected Status AddStatus( bool bAvailable,
                                 string sId,
                                 string sText )
    {
      this.TWE( "AddStatus", "Id = '" + sId + "' - Text = '" + sText + "' - Available = " + bAvailable.ToString() );

      sId = sId.ToLowerInvariant();

      // Look up status Id
      Status status = GetStatus( sId );
      if ( status == null )
      {
        // Status was not found

        this.TW( "Creating new status object for Id = '" + sId + "'" );

        // Create new status object
        status = new Status( m_sFormat,
                             bAvailable,
                             sId,
                             sText );

        // Add status object
        m_listPresenceStatus.Add( status );
      }

      this.TWL( "AddStatus", status );
      // Return status object
      return status;
    }

    protected void FlushStatus()
    {
      this.TWE( "FlushStatus", "flushing all status" );
      // Replaces the list rather than clearing it. Status objects already handed out stay usable,
      // but GetStatus no longer finds them.
      m_listPresenceStatus = new Siemens.Collections.Generic.List<Status>();
      this.TWL( "FlushStatus", "done!" );
    }

    /// <summary>
    /// Linear search that ignores case, because both sides are lowercased. Returns null when the id
    /// is unknown; a null sId throws.
    /// </summary>
    protected Status GetStatus( string sId )
    {
      this.TWE( "GetStatus", "Id = '" + sId + "'" );

      sId = sId.ToLowerInvariant();

      // Iterate through all status objects
      foreach ( Status status in m_listPresenceStatus )
      {
        // Check for status Id
        if ( status.Id == sId )
        {
          this.TWL( "GetStatus", "Status was found - Id = '" + status.Id + "'" );
          // Return status object
          return status;
        }
      }

      this.TWL( "GetStatus", "Status was not found" );
      return null;
    }

    /// <summary>
    /// The known status with the Id, see GetStatus.
    /// </summary>
    public Status GetStatusByString( string sId )
    {
      return GetStatus( sId );
    }

    /// <summary>
    /// Subclasses override the three subscription hooks; here false means the operation was not
    /// done.
    /// </summary>
    protected virtual bool SubscribePresenceStatus( string sId )
    {
      return false;
    }

    protected virtual bool UnsubscribePresenceStatus( string sId )
    {
      return false;
    }

    protected virtual bool ReciprocateSubscription( string sId )
    {
      return false;
    }

    public Status OwnStatus
    {
      get
      {
        // Return current value 
        return m_statusOwn;
      }

      protected set
      {
        // value must not be null, because ToString is called on it for the trace before any check.
        this.TWE( "OwnStatus - protected set", value.ToString() );

        if ( m_statusOwn == null )
        {
          this.TW( "OwnStatus - protected set - m_statusOwn = null" );
          return;
        }

        // This is a reference comparison, so a different Status object with the same id still
        // counts as a change and raises the event.
        if ( m_statusOwn == value )
        {
          this.TW( "OwnStatus - protected set - m_statusOwn == value" );
          return;
        }

        m_statusOwn = value;

        // The field is assigned before the event is raised, so handlers that read OwnStatus see
        // the new value.
        if ( this.OwnStatusChanged != null )
        {
          this.OwnStatusChanged( this, EventArgs.Empty );
        }
        else
        {
          this.TW( "OwnStatus - protected set - OwnStatusChanged == null" );
        }

        this.TWL( "OwnStatus - protected set", value.ToString() );
      }
    }

    public string OwnAdditionalText
    {
      get
      {
        // Return current value 
        return m_sOwnAdditionalText;
      }

      protected set
      {
        // null is turned into an empty string, so the getter never returns null and a change from
        // "" to null raises no event.
        if ( value == null )
        {
          value = "";
        }

        if ( m_sOwnAdditionalText == value )
        {
          return;
        }

        m_sOwnAdditionalText = value;

        if ( this.OwnAdditionalTextChanged != null )
        {
          this.OwnAdditionalTextChanged( this, EventArgs.Empty );
        }
      }
    }

    /// <summary>
    /// Without an override, both change requests report failure through ResultArgs(false).
    /// </summary>
    public virtual ResultArgs ChangeOwnStatus( Status status )
    {
      return new ResultArgs( false );
    }

    public virtual ResultArgs ChangeOwnAdditionalText( string sAdditionalText )
    {
      return new ResultArgs( false );
    }

    public virtual bool SetUserPreferenceReciprocate( bool bReciprocate )
    {
      return false;
    }

    public string Format
    {
      get
      {
        return m_sFormat;
      }
    }

    /// <summary>
    /// Lets other code in the assembly reach the protected virtual ReciprocateSubscription,
    /// including any subclass override.
    /// </summary>
    internal bool ReciprocateSubscriptionInternal( string sId )
    {
      return ReciprocateSubscription( sId );
    }

    public Status[] Statuses
    {
      get
      {
        // Return current value 
        return this.m_listPresenceStatus.Items;
      }
    }

    public bool SetAwayWhenHibernate
    {
      get
      {
        // Return current value 
        return m_bSetAwayWhenHibernate;
      }

      set
      {
        m_bSetAwayWhenHibernate = value;
      }
    }

    public bool SyncLyncStatus
    {
      get
      {
        // Return current value 
        return m_bSyncLyncStatus;
      }

      set
      {
        m_bSyncLyncStatus = value;
      }
    }

    public bool SyncLyncStatusAfterResume
    {
      get
      {
        // Return current value 
        return m_bSyncLyncStatusAfterResume;
      }

      set
      {
        m_bSyncLyncStatusAfterResume = value;
      }
    }

    /// <summary>
    /// This service never opens connections, so both the check and the attempt report false.
    /// </summary>
    public override ResultArgs CanInitConnection( MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination )
    {
      return new ResultArgs( false );				
    }

    public override ResultArgs InitConnection( MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination )
    {
      return new ResultArgs( false );				
    }

    /// <summary>
    /// Writes an entry trace line. Example: TWE("GetStatus", "Id = 'x'") writes "GetStatus (E) - Id
    /// = 'x'", and an empty parameter string drops the suffix.
    /// </summary>
    private void TWE( string sName, string sParameters )
    {
      if ( String.IsNullOrEmpty( sParameters ) )
      {
        this.TW( sName + " (E)" );
      }
      else
      {
        this.TW( sName + " (E) - " + sParameters );
      }
    }

    /// <summary>
    /// Writes an exit trace line, adding the returned object's ToString only when that object is
    /// not null.
    /// </summary>
    private void TWL( string sName, object oReturn )
    {
      if ( oReturn == null )
      {
        this.TW( sName + " (L)" );
      }
      else
      {
        this.TW( sName + " (L) - Return = " + oReturn.ToString() );
      }
    }

    private void TW( string sText )
    {
      // Writes only while tracing is active, under the category "SOPSS"; callers still build the
      // message text either way.
      if ( Trace.Active == true )
      {
        Trace.WriteLine( sText, "SOPSS" );
      }
    }
  }
}
