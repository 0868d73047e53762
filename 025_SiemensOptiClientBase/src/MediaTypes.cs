using System;
namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Create combinationsd of these media types that you want to register for
    /// in the contact service
    /// </summary>
    [Flags]
    public enum MediaTypes
    {
        /// <summary>
        /// Flag values are powers of two, so they combine with bitwise OR, for example Audio | Chat
        /// gives 9.
        /// </summary>
        None    = 0,
        Audio   = 1,
        Video   = 2,
        MailTo  = 4,
        Chat    = 8,
        Www     = 16,
        Conference = 32,
        SmartWebCollaboration = 64,
        DesktopSharing = 128,
        Presence = 256,
        InternalInterface = 512,
        /// <summary>
        /// Names other parts use for the values above.
        /// </summary>
        Invalid = None,
        Phone   = Audio,
        Call    = Audio,
        Voice   = Audio,
        Telephony = Audio,
        VoIP    = Audio,
        Mail    = MailTo,
        Text    = Chat,
        InstantMessaging = Chat,
        WebBrowser = Www,
        
        /// <summary>
        /// Use this for contact filtering
        /// </summary>
        All     = Int32.MaxValue
    }
}
