/*
 * ErrorLevel holds one level from 0 to 4; ErrorTreatments is a flags set, so Retry | Log gives
 * 0x3.
 */
using System;

namespace Siemens.Communication.ErrorHandling
{
    public enum ErrorLevel
    {
        None = 0,
        Warning = 1,
        Information = 2,
        Error = 3,
        Crititcal = 4
    }

    [Flags]
    public enum ErrorTreatments
    {
        None = 0x00000000,
        Retry = 0x00000001,
        Log = 0x00000002,
        User = 0x00000004,
        Reinitialize = 0x00000008
    }
}
