using System;
using DevSvc = Siemens.OptiClient.DeviceService;

namespace Siemens.OptiClient.Hfa.Device
{
	// ------------------------------------------------------------------------
	/// <summary>
	/// Diverse Funktionen sind über Actions konfigurierbar
	/// </summary>
	internal class HfaAction : DevSvc.Actions.Action
	{
		// --------------------------------------------------------------------
		/// <summary>
		/// Der CTor
		/// </summary>
		/// <param name="sId">Id der Action</param>
		/// <param name="sText">Text der Action</param>
		/// <param name="sTooltipText">Tooltiptext</param>
		public HfaAction( string sId, string sText, string sTooltipText ) : base( sId, sText, sTooltipText )
		{
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// internes Enable der Action
		/// </summary>
		/// <param name="bEnabled">true = enable false = disable</param>
		internal void SetEnabledTo( bool bEnabled ) 
		{
			// Enabled is set through base, so the change goes to the inherited Action property,
			// not to any member a derived class declares with the same name.
			base.Enabled = bEnabled;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// internes Checken der Action
		/// </summary>
		/// <param name="bChecked">true = check false = uncheck</param>
		internal void SetCheckedTo( bool bChecked )
		{
			// Checked is set through base in the same way, letting the provider check or uncheck
			// the action internally, apart from the user's own clicks.
			base.Checked = bChecked;
		}

		// --------------------------------------------------------------------
	}

	// ------------------------------------------------------------------------
}
