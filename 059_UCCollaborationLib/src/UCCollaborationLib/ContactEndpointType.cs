/*
 * Kinds of contact endpoint, numbered from 0 without gaps; ucContactEndpointTypeMax = 6 equals the
 * count of real kinds and can size an array indexed by kind.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ContactEndpointType")]
    public enum ContactEndpointType
    {
        ucContactEndpointTypeWorkPhone = 0,
        ucContactEndpointTypeMobilePhone = 1,
        ucContactEndpointTypeHomePhone = 2,
        ucContactEndpointTypeOtherPhone = 3,
        ucContactEndpointTypeLync = 4,
        ucContactEndpointTypeVoiceMail = 5,
        ucContactEndpointTypeMax = 6,
    }

}
