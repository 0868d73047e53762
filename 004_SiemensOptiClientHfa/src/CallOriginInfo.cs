namespace Siemens.OptiClient.Hfa
{
	/// <summary>
	/// Represents information associated with the Create Call event.
	/// </summary>
	public class CallOriginInfo
	{
        /// <summary>
        /// Set once in the constructor; no value is checked.
        /// </summary>
        private int m_iTapiCallId;
		private int m_iOrigin;

		/// <summary>
		/// Represents information associated with the Create Call event.
		/// </summary>
		public CallOriginInfo( int iTapiCallId, int iOrigin )
        {
            m_iTapiCallId = iTapiCallId;
			m_iOrigin     = iOrigin;
		}

    
        /// <summary>Gets the tapi Call Id</summary>
        public int TapiCallId
        {
            get { return m_iTapiCallId; }
        }

        /// <summary>Gets the Origin</summary>
        public int Origin
        {
            get { return m_iOrigin; }
        }


		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
            // Origin is read through its property, which returns the same field.
            return "CallOriginInfo - TapiCallId = " + m_iTapiCallId + " - Origin = " + Origin;
		}
	}
}
