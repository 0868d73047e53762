/*
 * Names the three ringer types for distinctive ringing.
 */
namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
	public enum DistinctiveRingerType
	{
		/// <summary>
		/// Values are implicit: Internal is 0, External 1, AudioFile 2.
		/// </summary>
		Internal,
		External,
		AudioFile
	}
}
