namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Represents information associated with the Create Call event.
    /// </summary>
    public class CallCreateInfo
	{
		/// <summary>
		/// The empty default is replaced by the constructor argument, so Number can still be null.
		/// </summary>
		private string m_sNumber = "";

        /// <summary>
        /// Represents information associated with the Create Call event.
        /// </summary>
        public CallCreateInfo( string sNumber )
		{
			m_sNumber = sNumber;
		}

		/// <summary>Gets the number.</summary>
		public string Number
		{
			get {return m_sNumber;}
		}

		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
			return "CallCreateInfo - Number = '" + m_sNumber + "'";
		}
	}
}
