namespace Siemens.OptiClient.Hfa
{
	/// <summary>
	/// Messages for Logging 
	/// </summary>
	internal sealed class T
	{
		/// <summary>
		/// don't instantiate class
		/// </summary>
		private T()
		{
		}

		/// <summary>
		/// Write a trace message
		/// </summary>
		/// <param name="sMsg">Format string of the message.</param>
		/// <returns>-</returns>
		public static void W(string sMsg)
		{
			// Every message goes out under the "HFAPV" category. sMsg is written unchanged, with
			// no formatting applied.
			Siemens.Diagnostics.Trace.WriteLine(sMsg,"HFAPV");
		}

	}
}
