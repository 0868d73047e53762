/*
 * Availability levels whose values rise from Free through Busy, DoNotDisturb and Away to Offline,
 * so a numeric comparison follows that listed order; None is 0.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ContactAvailability")]
    public enum ContactAvailability
    {
        ucAvailabilityNone = 0,
        ucAvailabilityFree = 3500,
        ucAvailabilityFreeIdle = 5000,
        ucAvailabilityBusy = 6500,
        ucAvailabilityBusyIdle = 7500,
        ucAvailabilityDoNotDisturb = 9500,
        ucAvailabilityTemporarilyAway = 12500,
        ucAvailabilityAway = 15500,
        ucAvailabilityOffline = 18500,
    }
}
