namespace Siemens.Runtime
{
	/// <summary>
	/// Result of an address conversion: successful with the resulting Uri, or unsuccessful with a
	/// problem text and no Uri.
	/// </summary>
	public class UriResultArgs : ResultArgs
	{
		/// <summary>
		/// A successful result carrying the Uri.
		/// </summary>
		public UriResultArgs(Uri uri)
		:	base(true)
		{
			m_uri = uri;
		}

		/// <summary>
		/// An unsuccessful result; Uri is null.
		/// </summary>
		public UriResultArgs(string sProblemText, string sSolutionText)
		:	base(sProblemText, sSolutionText)
		{
		}

		/// <summary>
		/// The converted Uri; null for an unsuccessful result.
		/// </summary>
		public Uri Uri
		{
			get
			{
				return m_uri;
			}
		}

		private Uri m_uri = null;
	} // class UriResultArgs

}
