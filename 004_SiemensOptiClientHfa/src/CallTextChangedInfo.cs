namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Represents information associated with the Text Changed event.
    /// </summary>
    public class CallTextChangedInfo
	{
		/// <summary>
		/// All values are given once in the constructor and can be null, since none are checked.
		/// </summary>
		private int    m_iTapiId;
		private string m_sText;
		private string m_sNumber;
		/// <summary>
		/// Carries the number a second time in international format next to Number.
		/// </summary>
		private string m_sNumberInternational;

        /// <summary>
        /// Represents information associated with the Text Changed event.
        /// </summary>
        public CallTextChangedInfo(int iTapiId, string sText, string sNumber, string sNumberInternational )
		{
			m_iTapiId              = iTapiId;
			m_sText                = sText;
			m_sNumber              = sNumber;
			m_sNumberInternational = sNumberInternational;
		}

		/// <summary>Gets the tapi call Id.</summary>
		public int TapiId
		{
			get {return m_iTapiId;}
		}

		/// <summary>Gets the text.</summary>
		public string Text
		{
			get {return m_sText;}
		}

		/// <summary>Gets the number.</summary>
		public string Number
		{
			get {return m_sNumber;}
		}

		/// <summary>Gets the number in international format.</summary>
		public string NumberInternational
		{
			get {return m_sNumberInternational;}
		}

		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
			// Null fields print as empty text between the quotes.
			return "CallTextChangedInfo - TapiId = " + m_iTapiId + " - Text = '" + m_sText + "' - Number = '" + m_sNumber + "' - NumberInternational = '" + m_sNumberInternational + "'";
		}
	}
}
