namespace Siemens.Audio
{
	/// <summary>
	/// Component types of mixer destination lines (MIXERLINE_COMPONENTTYPE_DST_*).
	/// </summary>
	public enum Destinations : uint
	{
		Undefined = 0,
		Digital = 1,
		Line = 2,
		Monitor = 3,
		Speakers = 4,
		Headphones = 5,
		Telephone = 6,
		WaveIn = 7,
		VoiceIn = 8
	}
}
