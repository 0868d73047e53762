/*
 * Defines the shared value sets that describe calls, lines, media and service providers in this
 * communication layer. Enums marked Flags give each member its own bit, so several can be OR-ed
 * into one value and tested with bitwise AND. The other enums hold one value at a time and are
 * compared by equality. CallState and ServiceProviderState each carry names for an older and a
 * newer interface: the call states get separate values, while the provider states reuse values as
 * aliases.
 */
using System;

namespace Siemens.Communication
{
    /// <summary>
    /// Each member is a separate bit, so Conference | Hotline is 0x2 | 0x4 = 0x6. HasFlag(None) is
    /// true for every value, so test for None by comparing with zero.
    /// </summary>
    [Flags]
    public enum CallModes
    {
        None            = 0x00000000,
        Anonymous       = 0x00000001,
        Conference      = 0x00000002,
        Hotline         = 0x00000004,
        Hotkey          = 0x00000008,
    }

    /// <summary>
    /// Twelve bits from 0x1 to 0x800; for example 0x82 is CallWaiting together with Callback.
    /// </summary>
    [Flags]
    public enum CallReason
    {
        None            = 0x00000000,
        Standard        = 0x00000001,
        CallWaiting     = 0x00000002,
        PickUp          = 0x00000004,
        Parked          = 0x00000008,
        Unknown         = 0x00000010,
        Other           = 0x00000020,
        Contact         = 0x00000040,
        Callback        = 0x00000080,
        ContactAllocation = 0x00000100,
        BackupSwitch    = 0x00000200,
        RemoteSetup     = 0x00000400,
        RecoverLinkup   = 0x00000800,
    }

    /// <summary>
    /// Not a flags type: a call has one state at a time. No member has the value 24, so check an
    /// outside integer with Enum.IsDefined before casting, or it becomes a nameless value whose
    /// ToString is just the number.
    /// </summary>
    public enum CallState
    {
        None            = 0,
        Clearing        = 1,
        Transfering     = 2,
        Cleared         = 3,
        New             = 4,
        Rejected        = 5,
        Unreachable     = 6,
        Failed          = 7,
        Busy            = 8,
        Retrieving      = 9,
        Holding         = 10,
        Held            = 11,
        RemoteHeld      = 12,
        Connecting      = 13,
        Connected       = 14,
        Conferenced     = 15,
        Recall          = 16,
        Proceeding      = 17,
        Dialtone        = 18,
        Initiated       = 19,
        Ringback        = 20,
        RingbackInPayload = 21,
        Offering        = 22,
        Alerting        = 23,
        Callback        = 25,

        // The states of the newer interface: the SIP provider reports these, and the remote-control
        // messages carry them by name, so none of them shares a value with the states above.
        WaitDialtone    = 26,
        WaitOutgoing    = 27,
        WaitRingback    = 28,
        WaitOutgoingAnswered = 29,
        WaitOutgoingConference = 30,
        WaitOutgoingDivert = 31,
        WaitDestinationAnswered = 32,
        WaitCallerAnswered = 33,
        WaitDestHold    = 34,
        WaitDestRelease = 35,
        WaitRelease     = 36,
        WaitTransfer    = 37,
        WaitConference  = 38,
        RemotelyOnHold  = 39,
        ExclusivelyHeld = 40,
        DestinationHeld = 41,
        CallerHeld      = 42,
        HotlineAlerting = 43,
        Queued          = 44,
        Disconnected    = 45,
    }

    public enum Direction
    {
        None = 0,
        Incoming = 1,
        Outgoing = 2,
    }

    public enum DisconnectReason
    {
        None = 0,
        NormalCleared = 1,
        LocalCleared = 2,
        RemoteCleared = 3,
        Failed = 4,
        Busy = 5,
        Rejected = 6,
        Unreachable = 7,
        ForwardBusy = 8,
        ForwardNoAnswer = 9,
        ForwardUnconditional = 10,
        NotPossible = 11
    }

    /// <summary>
    /// Local conditions use bits 0x1 to 0x100 and remote ones 0x200 to 0x8000, so value &amp;
    /// 0xFE00 keeps only the remote part; Busy | RemoteRinging is 0x0804, and the mask leaves
    /// 0x0800.
    /// </summary>
    [Flags]
    public enum LineConditions
    {
        None = 0x00000000,
        Idle = 0x00000001,
        Forwarded = 0x00000002,
        Busy = 0x00000004,
        Prompting = 0x00000008,
        Ringing = 0x00000010,
        Connected = 0x00000020,
        Alerting = 0x00000040,
        Held = 0x00000080,
        Occupied = 0x00000100,
        RemoteBusy = 0x00000200,
        RemotePrompting = 0x00000400,
        RemoteRinging = 0x00000800,
        RemoteConnected = 0x00001000,
        RemoteAlerting = 0x00002000,
        RemoteHeld = 0x00004000,
        RemoteOccupied = 0x00008000,
    }

    [Flags]
    public enum LineModes
    {
        None                = 0x00000000,
        Primary             = 0x00000001,
        PreferedOutgoing    = 0x00000002,
        PreferedIncoming    = 0x00000004,
        Ringer              = 0x00000008,
        RingerDelayed       = 0x00000010,
        Limited             = 0x00000020,
    }

    /// <summary>
    /// Numeric order is not lifecycle order: a check like state &gt;= Registered also holds for
    /// Unregistering, Failed and Reregistering.
    /// </summary>
    public enum LineState
    {
        None = 0,
        Unregistered = 1,
        Registering = 2,
        Registered = 3,
        Unregistering = 4,
        Failed = 5,
        Reregistering = 6
    }

    [Flags]
    public enum MediaDirections
    {
        None = 0x00000000,
        Send = 0x00000001,
        Receive = 0x00000002,
    }

    /// <summary>
    /// All is 0x7fffffff, every bit but the sign bit, so it includes FeatureActivation.
    /// HasFlag(All) needs all 31 bits set, so Audio | Video (0x3) fails it while (x &amp; All) != 0
    /// passes.
    /// </summary>
    [Flags]
    public enum MediaTypes
    {
        None = 0x00000000,
        Audio = 0x00000001,
        Video = 0x00000002,
        MailTo = 0x00000004,
        Chat = 0x00000008,

        FeatureActivation = 0x40000000,
        All = 0x7fffffff,
    }

    /// <summary>
    /// The declared order follows a provider's lifecycle, from initializing through registering
    /// down to uninitialized; Failed and LoadingError are end states outside that sequence.
    /// Aliases share a value, so ToString may give either name: convert by value, not by name.
    /// </summary>
    public enum ServiceProviderState
    {
        None            = 0,
        Initializing    = 1,
        Initialized     = 2,
        Registering     = 3,
        Registered      = 4,
        UnRegistering   = 5,
        UnRegistered    = 6,
        UnInitializing  = 7,
        UnInitialized   = 8,
        Failed          = 9,
        LoadingError    = 10,

        // Names of the newer interface for the same states: connected to the server once
        // initialized, active once registered.
        Connected       = Initialized,
        Active          = Registered,
        Disconnected    = UnRegistered,
        Uninitialized   = UnInitialized,
    }
}
