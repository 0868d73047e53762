using System;
using Siemens.OptiClient.Hfa.Phone;
using static Siemens.OptiClient.PhoneProviderUtils.Param.Pbx.Connection;
using DevSvc = Siemens.OptiClient.DeviceService;

namespace Siemens.OptiClient.Hfa.Device
{
	// ------------------------------------------------------------------------
	/// <summary>
	/// Diverse Funktionen sind über Actions konfigurierbar
	/// </summary>
	internal class GroupPickupAction : HfaAction, DevSvc.Actions.IGroupPickupAction
	{
		/// <summary>
		/// Cached display texts start empty, so before any update every user property returns an
		/// empty string, because splitting "" gives a single empty token.
		/// </summary>
		private string DisplayLine1 = "";
		private string DisplayLine2 = "";
		private HfaPhoneService m_phoneService;
		private PbxTypes m_ePbxType;

		// --------------------------------------------------------------------
		/// <summary>
		/// Der CTor
		/// </summary>
		/// <param name="sId">Id der Action</param>
		/// <param name="sText">Text der Action</param>
		/// <param name="sTooltipText">Tooltiptext</param>
		public GroupPickupAction( string sId, string sText, string sTooltipText ) : base( sId, sText, sTooltipText )
		{
		}

		// --------------------------------------------------------------------
		private void PhoneService_DisplayLine1Changed(object sender, string sText)
		{
			DisplayLine1 = m_phoneService.DisplayLine1;
			if( m_ePbxType == PbxTypes.HIPATH_5000_SIP_V5 )
			{
				if (LocalUserChanged != null)
					LocalUserChanged( this, null );
			}
			else
			{
				if (RemoteUserChanged != null)
					RemoteUserChanged(this, null);
			}
		}

		// --------------------------------------------------------------------
		private void PhoneService_DisplayLine2Changed(object sender, string sText)
		{
			DisplayLine2 = m_phoneService.DisplayLine2;
			if( m_ePbxType == PbxTypes.HIPATH_5000_SIP_V5 )
			{
				if (RemoteUserChanged != null)
					RemoteUserChanged(this, null);
			}
			else
			{
				if (LocalUserChanged != null)
					LocalUserChanged(this, null);
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// aktuellen Text holen
		/// </summary>
		/// <returns>false, wenn kein Phoneservice</returns>
		public bool ConvertDisplayStrings()
		{
            // Refreshes both cached lines without raising any changed event, and returns false
            // while no phone service is assigned.
            if (m_phoneService == null) return false;

			DisplayLine1 = m_phoneService.DisplayLine1;
			DisplayLine2 = m_phoneService.DisplayLine2;

			return true;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// Connectiontyp setzen
		/// </summary>
		/// <param name="ePbxType">Connectiontyp</param>
		public void SetPbxType( PbxTypes ePbxType )
		{
			// The type is checked on every property read and line event, so changing it swaps the
			// local and remote mapping at once.
			m_ePbxType = ePbxType;
		}
        
        // --------------------------------------------------------------------
		/// <summary>
		/// Text in seine Bestandteile zerlegen
		/// </summary>
		/// <param name="displayText">Text</param>
		/// <returns>Array mit den Textteilen</returns>
		private string[] SplitDisplayText(string displayText)
		{
			// Drops everything up to the first colon, then the first "->" and then the first ">".
			// The code removes "->" before ">" so that no lone "-" is left. It then splits on
			// single spaces: "Pickup: 1234 John Doe" gives ["1234","John","Doe"]. Repeated spaces
			// give empty tokens.
			string str = displayText;
			if (str.Contains(":"))
				str = str.Remove(0, str.IndexOf(":") + 1);
			if (str.Contains("->"))
				str = str.Remove(str.IndexOf("->"), 2);
			if (str.Contains(">"))
				str = str.Remove(str.IndexOf(">"), 1);
			str = str.Trim();
			return str.Split(' ');
		}

		// --------------------------------------------------------------------
		#region IGroupPickupAction Member

		public new event EventHandler RemoteUserChanged;
		public new event EventHandler LocalUserChanged;

		public string LocalUser
		{
			get
			{
				string displayText = this.DisplayLine2;
				if( m_ePbxType == PbxTypes.HIPATH_5000_SIP_V5 )
					displayText = this.DisplayLine1;
				string[] parts = this.SplitDisplayText( displayText );
				// The first token is the user identifier, or an empty string when the text is
				// empty.
				return parts[ 0 ];
			}
		}

		public string LocalDisplayName
		{
			get
			{
				string displayText = this.DisplayLine2;
				if( m_ePbxType == PbxTypes.HIPATH_5000_SIP_V5 )
					displayText = DisplayLine1;
				return this.getDisplayName( displayText );
			}
		}

		public string RemoteUser
		{
			get
			{
				string displayText = this.DisplayLine1;
				if( m_ePbxType == PbxTypes.HIPATH_5000_SIP_V5 )
					displayText = this.DisplayLine2;
				string[] parts = this.SplitDisplayText( displayText );
				return parts[0];
			}
		}

		public string RemoteDisplayName
		{
			get
			{
				string displayText = this.DisplayLine1;
				if( m_ePbxType == PbxTypes.HIPATH_5000_SIP_V5 )
					displayText = this.DisplayLine2;
				return getDisplayName( displayText );
			}
		}

		/// <summary>
		/// gibt den Namen aus dem displayText raus
		/// nach dem 2 Token wird der Rest als Name zurückgegeben
		/// </summary>
		/// <param name="displayText"></param>
		/// <returns></returns>
		private string getDisplayName(string displayText)
		{
			string[] parts = this.SplitDisplayText(displayText);
			string displayName = "";
			if (parts.Length > 1)
			{
				// Joins every token after the first with single spaces, so ["1234","John","Doe"]
				// gives "John Doe". Text with a single token yields "".
				for (int i = 1; i < parts.Length-1; i++)
				{
					displayName += parts[i] + " ";
				}
				displayName += parts[parts.Length - 1];
			}
			return displayName;
		}

		public HfaPhoneService PhoneService
		{
			set
			{
				// The new service's lines are not copied here; the cache fills on its next line
				// change or on a ConvertDisplayStrings call.
				m_phoneService = value;
				m_phoneService.DisplayLine1Changed += new Siemens.OptiClient.PhoneService.PhoneService.DisplayLineChangedEventHandler( this.PhoneService_DisplayLine1Changed );
				m_phoneService.DisplayLine2Changed += new Siemens.OptiClient.PhoneService.PhoneService.DisplayLineChangedEventHandler( this.PhoneService_DisplayLine2Changed );
			}
		}

		#endregion
		// --------------------------------------------------------------------
	}
	// ------------------------------------------------------------------------
}
