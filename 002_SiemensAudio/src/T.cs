namespace Siemens.Audio
{
	/// <summary>
	/// Writes the mixer wrapper's trace under the AUDIO category.
	/// </summary>
	internal class T
	{
		public static void W(string message)
		{
			Siemens.Diagnostics.Trace.WriteLine(message, "AUDIO");
		}
	}
}
