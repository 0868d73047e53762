/*
 * Holds the PBX settings: one Dialup object created with the instance and exposed without a
 * setter, and a replaceable list of Forward entries.
 */
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.PhoneProviderUtils.Param;

namespace Siemens.OptiClient.Hfa.Param
{
	/// <summary>
	/// Parametrierung der TK-Anlage
	/// Für Kompatibilitätsgründe hier ausserhalb von HfaPhone
	/// </summary>
	public class Pbx
	{
		#region Konstruktor

		public Pbx()
		{
		}
		
		#endregion

		#region Konfigurationseinstellungen

		#region Dialup

		private Dialup m_paramDialup = new Dialup();
		[Serialize(StorageRelevancy.IndirectConfig)]
		public Dialup Dialup
		{
			get
			{
				return m_paramDialup;
			}
		}

		#endregion

		#region Forwardings

		/// <summary>
		/// Persisted to the local file, unlike Dialup, which is marked IndirectConfig.
		/// </summary>
		[Serialize(StorageRelevancy.LocalFile)]
		public List<Forward> Forwardings
		{
			get
			{
				return m_colalForward;
			}
			set
			{
				m_colalForward = value;
			}
		}

		private List<Forward> m_colalForward = new List<Forward>();

		#endregion

		#endregion
	}	
}
