using System;

namespace Siemens.OptiClient.PhoneService
{
    /// <summary>
    /// Menu keys of the phone: left, ok and right under the display, and the keys that end or go
    /// back. The names of the phone providers and of the softphone keypad stand for the same keys.
    /// </summary>
    [Flags]
    public enum MenuFeatures
    {
        None = 0,
        PreviousEntry = 0x0001,
        SelectEntry = 0x0002,
        NextEntry = 0x0004,
        Clear = 0x0008,
        Back = 0x0010,
        WhatsThis = 0x0020,

        Delete = PreviousEntry,
        Enter = SelectEntry,
        Down = NextEntry,
        Stop = Clear,

        DialTasteFeinFeature = PreviousEntry,
        DialTasteOkFeature = SelectEntry,
        DialTasteSchabloneFeature = NextEntry
    }
}
