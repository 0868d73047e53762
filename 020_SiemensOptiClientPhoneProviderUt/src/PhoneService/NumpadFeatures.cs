/*
 * Each dial pad key is one bit, so a set of keys is their bitwise OR. Digit n is bit n, which lets
 * a typed digit map to its key by shifting 1 left by the digit: '5' gives 1 << 5 = 0x0020, which
 * is Number_5. The later groups are aliases with the same values, so each of their names compares
 * equal to its base name.
 */
using System;

namespace Siemens.OptiClient.PhoneService
{
    /// <summary>
    /// Keys of the dial pad. The names of the phone providers and of the softphone keypad stand
    /// for the same keys.
    /// </summary>
    [Flags]
    public enum NumpadFeatures
    {
        None = 0,
        Number_0 = 0x0001,
        Number_1 = 0x0002,
        Number_2 = 0x0004,
        Number_3 = 0x0008,
        Number_4 = 0x0010,
        Number_5 = 0x0020,
        Number_6 = 0x0040,
        Number_7 = 0x0080,
        Number_8 = 0x0100,
        Number_9 = 0x0200,
        Star = 0x0400,
        SquareBracket = 0x0800,
        /// <summary>
        /// All twelve key bits, 0 through 11, are set.
        /// </summary>
        AllValues = 0x0FFF,

        Numpad0 = Number_0,
        Numpad1 = Number_1,
        Numpad2 = Number_2,
        Numpad3 = Number_3,
        Numpad4 = Number_4,
        Numpad5 = Number_5,
        Numpad6 = Number_6,
        Numpad7 = Number_7,
        Numpad8 = Number_8,
        Numpad9 = Number_9,
        Hex = SquareBracket,

        DialTasteNullFeature = Number_0,
        DialTasteEinsFeature = Number_1,
        DialTasteZweiFeature = Number_2,
        DialTasteDreiFeature = Number_3,
        DialTasteVierFeature = Number_4,
        DialTasteFuenfFeature = Number_5,
        DialTasteSechsFeature = Number_6,
        DialTasteSiebenFeature = Number_7,
        DialTasteAchtFeature = Number_8,
        DialTasteNeunFeature = Number_9,
        DialTasteAsteriskFeature = Star,
        DialTasteRhombusFeature = SquareBracket
    }
}
