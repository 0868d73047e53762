using System;

namespace Siemens.OptiClient.Hfa.Connection
{
    /// <summary>
    /// TAPI functions of a line
    /// </summary> 
    [Flags()]
    public enum TapiCallFunctions
    {
        /// <summary>Release function</summary>
        Clear = 1 ,

        /// <summary>Dial function</summary>
        Callback = 2 ,

        /// <summary>Parking not supported (HiPath)</summary>
        Park = 4 ,

        /// <summary>Hold function</summary>
        Hold = 8,

        /// <summary>Dialing digits during a call not possible for ADS</summary>
        Dtmf = 16 ,

        /// <summary>Double call not supported (HiPath)</summary>
        Return = 64 ,

        /// <summary>Transfer function</summary>
        Transfer = 128 ,

        /// <summary>Accept incoming call</summary>
        Accept = 256 ,

        /// <summary>Add a call to a conference</summary>
        ConferenceAdd = 512 ,

        /// <summary>Remove a call from a conference</summary>
        ConferenceRemove = 1024 ,

        /// <summary>Release conference</summary>
        ConferenceRelease = 2048 ,

        /// <summary>Start conference</summary>
        ConferenceCreate = 4096 ,

        /// <summary>Call state Active / Hold (it is not sure if Clear is valid!)</summary>
        Toggle = 8192 ,

        /// <summary>"Consultation" or "New call" choice before Consultation</summary>
        Consultation = 16384 ,

        /// <summary>Remove subscriber from conference</summary>
        ConferenceLeave = 65536 ,

        /// <summary>TransferTo (ConsultationTransfer)</summary>
        TransferTo = 131072 
    };
}
