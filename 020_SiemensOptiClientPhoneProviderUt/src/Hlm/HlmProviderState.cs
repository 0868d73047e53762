namespace Siemens.OptiClient.PhoneProviderUtils.Hlm
{
	/// <summary>
	/// This enum defines the display severity state of the HlmProvider. 
	/// </summary>
	public enum HlmProviderState
	{
		/// <summary>
		/// None is -1, below Ok, so the remaining values rise with severity from Ok to Failed.
		/// </summary>
		None	= -1,
		Ok		= 0,
		Warning	= 1,
		Failed	= 2
	};
}
