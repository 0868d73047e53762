/*
 * Kinds of contact group, numbered 1 to 7; no member is 0, so a zero-initialized GroupType matches
 * none of them.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.GroupType")]
    public enum GroupType
    {
        ucCustomGroup = 1,
        ucRecentContacts = 2,
        ucDistributionGroup = 3,
        ucFrequentContacts = 4,
        ucFavoriteContacts = 5,
        ucDelegateGroup = 6,
        ucResponseServiceGroup = 7,
    }

}
