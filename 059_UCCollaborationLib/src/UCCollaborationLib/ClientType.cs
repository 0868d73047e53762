/*
 * Kinds of client instance, numbered 1 to 4; ClientPridalor.Type always reports ucClientTypeUC.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ClientType")]
    public enum ClientType
    {
        ucClientTypeUC = 1,
        ucClientTypeDelegator = 2,
        ucClientTypeResponseGroup = 3,
        ucClientTypeAnonymous = 4,
    }

}
