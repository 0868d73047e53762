namespace Siemens.OptiClient.Hfa.Param
{
	using Siemens.OptiClient.Serialization;

	/// <summary>Parameters to establish the connection to the port.</summary>
	public class Ports
	{
		/// <summary>Memory to store Cornet parameters.</summary>
		private Cornet m_paramsCornet = new Cornet();

		/// <summary>Memory to store Cornet parameters.</summary>
		[Serialize(StorageRelevancy.Session)]
		public Cornet Cornet
		{
			// The port groups are created once and have no setters; only their fields change. Each
			// range below counts as From to To.
			get { return m_paramsCornet; }
		}


		/// <summary>Memory to store RTP parameters.</summary>
		private Rtp m_paramsRtp = new Rtp();

		/// <summary>Memory to store RTP parameters.</summary>
		[Serialize(StorageRelevancy.Session)]
		public Rtp Rtp
		{
			get { return m_paramsRtp; }
		}


		/// <summary>Memory to store H.225 parameters.</summary>
		private H225 m_paramsH225 = new H225();

		/// <summary>Memory to store H.225 parameters.</summary>
		[Serialize(StorageRelevancy.Session)]
		public H225 H225
		{
			get { return m_paramsH225; }
		}


		/// <summary>Memory to store H.245 parameters.</summary>
		private H245 m_paramsH245 = new H245();

		/// <summary>Memory to store H.245 parameters.</summary>
		[Serialize(StorageRelevancy.Session)]
		public H245 H245
		{
			get { return m_paramsH245; }
		}
	}


	/// <summary>Parameters for a set of Cornet ports.</summary>
	public class Cornet
	{
		/// <summary>Restrict the port usage?</summary>
		private bool m_bRestricted = false;

		/// <summary>Restrict the port usage?</summary>
		[Serialize(StorageRelevancy.Session)]
		public bool Restricted
		{
			// Defaults to unrestricted over 7000 to 7010.
			get { return m_bRestricted; }
			set { m_bRestricted = value; }
		}


		/// <summary>First port to be used.</summary>
		private int m_iFrom = 7000;

		/// <summary>First port to be used.</summary>
		[Serialize(StorageRelevancy.Session)]
		public int From
		{
			get { return m_iFrom; }
			set { m_iFrom = value; }
		}


		/// <summary>Last port to be used.</summary>
		private int m_iTo = 7010;

		/// <summary>Last port to be used.</summary>
		[Serialize(StorageRelevancy.Session)]
		public int To
		{
			get { return m_iTo; }
			set { m_iTo = value; }
		}
	}


	/// <summary>Parameters for a set of H.225 ports.</summary>
	public class H225
	{
		/// <summary>Allow the port usage?</summary>
		private bool m_bEnabled = false;

		/// <summary>Allow the port usage?</summary>
		[Serialize(StorageRelevancy.Session)]
		public bool Enabled
		{
			// Unlike the ranged groups, H.225 uses one fixed port, 11720, and is off by default.
			get { return m_bEnabled; }
			set { m_bEnabled = value; }
		}


		/// <summary>Port to be used.</summary>
		private int m_iPort = 11720;

		/// <summary>Port to be used.</summary>
		[Serialize(StorageRelevancy.Session)]
		public int Port
		{
			get { return m_iPort; }
			set { m_iPort = value; }
		}
	}


	/// <summary>Parameters for a set of H.245 ports.</summary>
	public class H245
	{
		/// <summary>Restrict the port usage?</summary>
		private bool m_bRestricted = false;

		/// <summary>Restrict the port usage?</summary>
		[Serialize(StorageRelevancy.Session)]
		public bool Restricted
		{
			// Defaults to unrestricted over 12000 to 12100.
			get { return m_bRestricted; }
			set { m_bRestricted = value; }
		}


		/// <summary>First port to be used.</summary>
		private int m_iFrom = 12000;

		/// <summary>First port to be used.</summary>
		[Serialize(StorageRelevancy.Session)]
		public int From
		{
			get { return m_iFrom; }
			set { m_iFrom = value; }
		}


		/// <summary>Last port to be used.</summary>
		private int m_iTo = 12100;

		/// <summary>Last port to be used.</summary>
		[Serialize(StorageRelevancy.Session)]
		public int To
		{
			get { return m_iTo; }
			set { m_iTo = value; }
		}
	}


	/// <summary>Parameters for a set of RTP ports.</summary>
	public class Rtp
	{
		/// <summary>Restrict the port usage?</summary>
		private bool m_bRestricted = true;

		/// <summary>Restrict the port usage?</summary>
		[Serialize(StorageRelevancy.Session)]
		public bool Restricted
		{
			// RTP is the only group restricted by default: 29131 - 29100 + 1 = 32 ports.
			get { return m_bRestricted; }
			set { m_bRestricted = value; }
		}


		/// <summary>First port to be used.</summary>
		private int m_iFrom = 29100;

		/// <summary>First port to be used.</summary>
		[Serialize(StorageRelevancy.Session)]
		public int From
		{
			// Nothing here checks that From is not greater than To.
			get { return m_iFrom; }
			set { m_iFrom = value; }
		}


		/// <summary>Last port to be used.</summary>
		private int m_iTo = 29131;

		/// <summary>Last port to be used.</summary>
		[Serialize(StorageRelevancy.Session)]
		public int To
		{
			get { return m_iTo; }
			set { m_iTo = value; }
		}
	}
}
