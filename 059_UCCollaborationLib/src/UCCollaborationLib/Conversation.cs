/*
 * Declares the handler signatures for two COM events raised by a Self object, one when its phones
 * change and one when its resiliency mode changes. Each handler receives the source object and an
 * event-data object, both marshaled as COM interfaces.
 */
namespace UCCollaborationLib
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.Expando;

    /// <summary>
    /// The scope GUID and full name make this delegate type-equivalent to a type declared with the
    /// same identity in another assembly.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._ISelfEvents_OnPhonesChangedEventHandler")]
    public delegate void _ISelfEvents_OnPhonesChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Self _eventSource, [In, MarshalAs(UnmanagedType.Interface)] PhonesChangedEventData _eventData);

    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._ISelfEvents_OnResiliencyModeChangedEventHandler")]
    public delegate void _ISelfEvents_OnResiliencyModeChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Self _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ResiliencyModeChangedEventData _eventData);
}
