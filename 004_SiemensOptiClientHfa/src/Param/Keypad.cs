namespace Siemens.OptiClient.Hfa.Param
{
	using Siemens.OptiClient.Serialization;

	/// <summary>Parameters to describe a key of the user keypad.</summary> 
	public class Key
	{
		/// <summary>System displayed text.</summary>
		private string m_sSystemText = "";

		/// <summary>System displayed text.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public string SystemText
		{
			// Every key string defaults to empty, never null.
			get { return m_sSystemText; }
			set { m_sSystemText = value; }
		}


		/// <summary>User displayed text.</summary>
		private string m_sUserText = "";

		/// <summary>User displayed text.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public string UserText
		{
			get { return m_sUserText; }
			set { m_sUserText = value; }
		}
	}


	/// <summary>Parameters to describe the user keypad.</summary> 
	public class Keypad
	{
		/// <summary>Memory to save the keys.</summary>
		private Dictionary<Key> m_colKeys = new Dictionary<Key>();


		/// <summary>Memory to save the keys.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public Dictionary<Key> Keys
		{
			// There is no setter, so the collection is always the one created here. Callers change
			// its contents and cannot replace it.
			get { return m_colKeys; }
		}
	}
}
