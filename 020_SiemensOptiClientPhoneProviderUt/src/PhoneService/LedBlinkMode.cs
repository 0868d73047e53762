namespace Siemens.OptiClient.PhoneService
{
    /// <summary>
    /// How the LED of a function key shines.
    /// </summary>
    public enum LedBlinkMode
    {
        LedModeOff = 0,
        LedModeOn = 1,
        LedModeFlash = 2,
        LedModeSpecial = 3
    }
}
