namespace Siemens.OptiClient.Hfa.Param
{
	using Siemens.OptiClient.Serialization;

	/// <summary>Parameters for Hipath3000 devices.</summary>
	public class Hipath3000
	{
		/// <summary>Direct access enabled?</summary>
		private bool m_bDirectAccess = false;

		/// <summary>Direct access enabled?</summary>
		[Serialize(StorageRelevancy.Session)]
		public bool DirectAccess
		{
			// Session-only, unlike most user settings, which are kept per user and machine.
			get { return m_bDirectAccess; }
			set { m_bDirectAccess = value; }
		}
	}


	/// <summary>Parameters for Hipath4000 devices.</summary>
	public class Hipath4000
	{
		/// <summary>
		/// The private constructor blocks creating this class from outside it.
		/// </summary>
		private Hipath4000()
		{
		}
	}
}
