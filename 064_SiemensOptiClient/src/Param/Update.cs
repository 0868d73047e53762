using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Param
{
	/// <summary>
	/// Where the client looks for a newer program version (read by <see cref="UpdateF4O"/>).
	/// </summary>
	public class Update
	{
		private string m_sPath = "";

		/// <summary>
		/// The folder holding the version info and the setup; empty for none.
		/// </summary>
		[Serialize(StorageRelevancy.MustPersist)]
		public string Path
		{
			get { return m_sPath; }
			set { m_sPath = value; }
		}
	}
}
