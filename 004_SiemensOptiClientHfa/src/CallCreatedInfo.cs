namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Represents information associated with the Call Created or Call Modified event.
    /// </summary>
    public class CallCreatedInfo
	{
		/// <summary>
		/// Both ids are set once in the constructor and are never checked.
		/// </summary>
		private int m_iTapiId;
		/// <summary>
		/// Relates the new call to the call it came from.
		/// </summary>
		private int m_iTapiOrigin;

        /// <summary>
        /// Represents information associated with the Call Created or Call Modified event.
        /// </summary>
        public CallCreatedInfo(int iTapiId, int iTapiOrigin)
		{
			m_iTapiId     = iTapiId;
			m_iTapiOrigin = iTapiOrigin;
		}

		/// <summary>Gets the tapi call Id.</summary>
		public int TapiId
		{
			get {return m_iTapiId;}
		}

		/// <summary>Gets the tapi call Id of the Originating Call.</summary>
		public int TapiOrigin
		{
			get {return m_iTapiOrigin;}
		}

		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
			return "CallCreatedInfo - TapiId = " + m_iTapiId + " - TapiOrigin = " + m_iTapiOrigin;
		}
	}
}
