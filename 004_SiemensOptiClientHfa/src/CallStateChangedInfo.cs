namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Represents information associated with the Call State Changed event.
    /// </summary>
    public class CallStateChangedInfo
	{
		/// <summary>
		/// Values are given once in the constructor and are read-only afterwards.
		/// </summary>
		private int m_iTapiId;
		private int m_iState;
		/// <summary>
		/// Relates the call to the call it came from, by the TAPI id of that call.
		/// </summary>
		private int m_iTapiOrigin;

		/// <summary>
		/// Represents information associated with the Call State Changed event.
		/// </summary>
        public CallStateChangedInfo(int iTapiId, int iState, int iTapiOrigin)
		{
			m_iTapiId     = iTapiId;
			// The state is kept as a raw int; no range is checked here.
			m_iState      = iState;
			m_iTapiOrigin = iTapiOrigin;
		}

		/// <summary>Gets the tapi call Id.</summary>
		public int TapiId
		{
			get {return m_iTapiId;}
		}

		/// <summary>Gets the call state.</summary>
		public int State
		{
			get {return m_iState;}
		}

		/// <summary>Gets the tapi call Id of the Originating Call.</summary>
		public int TapiOrigin
		{
			get {return m_iTapiOrigin;}
		}

		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
			return "CallStateChangedInfo - TapiId = " + m_iTapiId + " - State = " + m_iState + " - TapiOrigin = " + m_iTapiOrigin;
		}
	}
}
