namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Represents information associated with the Device Specific event.
    /// </summary>
    public class CallDevspecificInfo
	{
		private int m_iTapiId;
		/// <summary>
		/// The three values are passed on unchanged as raw ints, without any meaning given here.
		/// </summary>
		private int m_iParam1;
		private int m_iParam2;
		private int m_iParam3;

        /// <summary>
        /// Represents information associated with the Device Specific event.
        /// </summary>
        public CallDevspecificInfo(int iTapiId, int iParam1, int iParam2, int iParam3)
		{
			m_iTapiId = iTapiId;
			m_iParam1 = iParam1;
			m_iParam2 = iParam2;
			m_iParam3 = iParam3;
		}

		/// <summary>Gets the tapi call Id.</summary>
		public int TapiId
		{
			get {return m_iTapiId;}
		}

		/// <summary>Gets param1.</summary>
		public int Param1
		{
			get {return m_iParam1;}
		}

		/// <summary>Gets param2.</summary>
		public int Param2
		{
			get {return m_iParam2;}
		}

		/// <summary>Gets param3.</summary>
		public int Param3
		{
			get {return m_iParam3;}
		}

		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
			// The text lists every field, for trace output.
			return "CallDevspecificInfo - TapiId = " + m_iTapiId + " - Param1 = " + m_iParam1 + " - Param2 = " + m_iParam2 + " - Param3 = " + m_iParam3;
		}
	}
}
