/*
 * Operations that can be applied to a contact group, numbered 1 to 4, with no zero member.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.GroupAction")]
    public enum GroupAction
    {
        ucGroupAddContact = 1,
        ucGroupRemoveContact = 2,
        ucGroupDeleteGroup = 3,
        ucGroupRenameGroup = 4,
    }

}
