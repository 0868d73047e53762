namespace Siemens.OptiClient.Ldap.Param
{
	/// <summary>
	/// 
	/// holds column information for mapping between an attribute name and a display name
	/// 
	/// </summary>
	public class Column
	{
		/// <summary>
		/// Both start as empty strings, so an unset column reads as empty text, not null.
		/// </summary>
		private string m_sId = "";
		private string m_sName = "";

		/// <summary>
		/// internal ID of the column
		/// </summary>
		public string Id 
		{
			get { return this.m_sId; } 
			set { this.m_sId = value; }
		} // Id

		/// <summary>
		/// displayname of the column
		/// </summary>
		public string Name 
		{
			get { return this.m_sName; } 
			set { this.m_sName = value; }
		} // Name
	}
}
