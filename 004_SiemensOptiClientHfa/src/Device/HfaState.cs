using Elmerio.OptiClient.HiPath.TapiWrapper;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;
using DevSvc = Siemens.OptiClient.DeviceService;

namespace Siemens.OptiClient.Hfa.Device
{
	// ------------------------------------------------------------------------
	/// <summary>
	/// Ein Telefonstatus (z.B. Anrufschutz), der über ein TAPI-Feature geschaltet wird
	/// </summary>
	internal class HfaState : DevSvc.States.State
	{
		private FeatureId m_eTapiFeatureId;
		private bool m_bInvalid = false;

		// --------------------------------------------------------------------
		/// <summary>
		/// Der CTor; Text und Tooltip kommen aus der Sprachdatei nach dem Namen des Status
		/// </summary>
		/// <param name="sName">Name (Id) des Status, z.B. "DoNotDisturb"</param>
		/// <param name="eTapiFeatureId">das TAPI-Feature des Status</param>
		/// <param name="commandparams">die Eingaben beim Schalten</param>
		public HfaState( string sName, FeatureId eTapiFeatureId, CommandParam[] commandparams )
			: base( sName, GetText( sName ), GetText( sName ), commandparams )
		{
			m_eTapiFeatureId = eTapiFeatureId;
		}

		/// <summary>
		/// Die TAPI-Feature-Id des Status
		/// </summary>
		internal FeatureId TapiFeatureId
		{
			get { return m_eTapiFeatureId; }
		}

		/// <summary>
		/// Markiert einen Status, den die nächste Feature-Antwort entfernt, wenn sie ihn nicht bestätigt
		/// </summary>
		internal bool Invalid
		{
			get { return m_bInvalid; }
			set { m_bInvalid = value; }
		}

		internal void SetCheckedTo( bool bChecked )
		{
			Checked = bChecked;
		}

		internal void SetEnabledTo( bool bEnabled )
		{
			Enabled = bEnabled;
		}

		/// <summary>
		/// Nimmt eine Eingabe in die Parameter auf
		/// </summary>
		public new void ParamAdd( CommandParam param )
		{
			base.ParamAdd( param );
		}

		/// <summary>
		/// Entfernt eine Eingabe aus den Parametern
		/// </summary>
		public new void ParamRemove( CommandParam param )
		{
			base.ParamRemove( param );
		}

		private static string GetText( string sName )
		{
			string sDefault;
			switch ( sName )
			{
				case "DoNotDisturb":        sDefault = "Anrufschutz"; break;
				case "CodeLock":            sDefault = "Codeschloss"; break;
				case "HuntingGroup":        sDefault = "Sammelanschluss"; break;
				case "Silence":             sDefault = "Ruhe"; break;
				case "NightMode":           sDefault = "Nachtschaltung"; break;
				case "CosSwitch":           sDefault = "Berechtigungsumschaltung"; break;
				case "HideCallNumber":      sDefault = "Rufnummernunterdrückung"; break;
				case "CallWithoutNumber":   sDefault = "Anruf ohne Rufnummer"; break;
				case "AcdNotAvail":         sDefault = "ACD nicht verfügbar"; break;
				case "AcdInWork":           sDefault = "ACD Nachbearbeitung"; break;
				case "AcdLogin":            sDefault = "ACD Anmeldung"; break;
				case "SecondCallWaiting":   sDefault = "Anklopfen"; break;
				case "AcdNightService":     sDefault = "ACD Nachtdienst"; break;
				case "AlertingWithoutTone": sDefault = "Ruf ohne Ton"; break;
				case "PickupDirect":        sDefault = "Gezielte Übernahme"; break;
				default:                    sDefault = sName; break;
			}
			return Lng.GetString( "HfaState", sName + ".Text", sDefault );
		}

		// --------------------------------------------------------------------
	}

	// ------------------------------------------------------------------------
}
