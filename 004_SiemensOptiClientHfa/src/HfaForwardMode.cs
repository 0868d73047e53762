using Elmerio.OptiClient.HiPath.TapiWrapper;
using DevSvc = Siemens.OptiClient.DeviceService;

namespace Siemens.OptiClient.Hfa
{
	/// <summary>
	/// CForwardMode-Klasse für die Hfa-Provider-Weiterschaltungsarten
	/// </summary>
	public class HfaForwardMode : DevSvc.Forwards.Mode
	{
		/// <summary>
		/// Keeps the TAPI forward mode that belongs to this mode's id and text, so a selected mode
		/// can be turned back into the value TAPI expects.
		/// </summary>
		private ForwardMode m_eTapiForwardMode;

		/// <summary>
		/// Public-Ctor
		/// </summary>
		/// <param name="eTapiForwardMode">die TapiForwardMode (Enum)</param>
		/// <param name="sId">Die Id</param>
		/// <param name="sText">Die (anzuzeigende) Beschreibung</param>
		public HfaForwardMode( ForwardMode eTapiForwardMode, string sId, string sText ) : base( sId, sText )
		{
			// The TAPI mode is fixed here and exposed only through a read-only property, so it
			// stays the same for the object's lifetime.
			m_eTapiForwardMode = eTapiForwardMode;
		}

		/// <summary>
		/// read-only Zugriffsmethode auf die TapiForwardMode
		/// </summary>
		public ForwardMode TapiForwardMode { get { return m_eTapiForwardMode; } }
	}
}
