namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Represents information associated with the Name event.
    /// </summary>
    public class CallNameInfo
	{
		private int    m_iCallLeg;
		/// <summary>
		/// The empty default is replaced by the constructor argument, so Name can be null.
		/// </summary>
		private string m_sName     = "";

        /// <summary>
        /// Represents information associated with the Name event.
        /// </summary>
        public CallNameInfo(int iCallLeg, string sName)
		{
			m_iCallLeg = iCallLeg;
			m_sName    = sName;
		}
		/// <summary>Gets the calleg.</summary>
		public int CallLeg
		{
			get {return m_iCallLeg;}
		}

		/// <summary>Gets the name.</summary>
		public string Name
		{
			get {return m_sName;}
		}

		/// <summary>Overriden method that returns a string that represents the current object.</summary>
		public override string ToString()
		{
			return "CallNameInfo CallLeg: " + m_iCallLeg + " - Name = '" + (m_sName == null ? "null" : m_sName) + "'";
		}
	}
}
