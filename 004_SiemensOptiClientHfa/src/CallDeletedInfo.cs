namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Represents information associated with the Call Deleted event.
    /// </summary>
    public class CallDeletedInfo
	{
		/// <summary>
		/// The only payload is the id of the removed call; it is never checked.
		/// </summary>
		private int m_iTapiId;

        /// <summary>
        /// Represents information associated with the Call Deleted event.
        /// </summary>
        public CallDeletedInfo(int iTapiId)
		{
			m_iTapiId = iTapiId;
		}

		/// <summary>Gets the tapi call Id.</summary>
		public int TapiId
		{
			get {return m_iTapiId;}
		}

		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
			return "CallDeletedInfo - TapiId = " + m_iTapiId;
		}
	}
}
