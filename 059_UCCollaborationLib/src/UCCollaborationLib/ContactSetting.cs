/*
 * Contact settings keyed by explicit, widely spaced constants; the values are not contiguous, so
 * treat them as opaque identifiers and do not iterate or range-check them.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ContactSetting")]
    public enum ContactSetting
    {
        ucContactTagged = 268435456,
        ucContactAccessLevel = 805306369,
        ucContactExchangeServiceEntryId = 536870914,
        ucContactSource = 805306371,
        ucContactDefaultContactEndpoint = 1073741828,
    }

}
