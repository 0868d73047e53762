/*
 * Exposes the _ISelfEvents COM source interface as two .NET events, so callers subscribe with the
 * delegates declared above instead of implementing the sink interface.
 */
namespace UCCollaborationLib
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.Expando;

    [ComEventInterface(typeof(_ISelfEvents), typeof(_ISelfEvents)), TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._ISelfEvents_Event")]
    public interface _ISelfEvents_Event
    {
        event _ISelfEvents_OnPhonesChangedEventHandler OnPhonesChanged;
        event _ISelfEvents_OnResiliencyModeChangedEventHandler OnResiliencyModeChanged;
    }
}
