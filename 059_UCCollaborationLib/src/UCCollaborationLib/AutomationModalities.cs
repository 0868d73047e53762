/*
 * Lists conversation modes as distinct bit values, so modes can be combined with bitwise OR, e.g.
 * InstantMessage | Audio = 1 | 2 = 3; None is 0.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.AutomationModalities")]
    public enum AutomationModalities
    {
        uiaConversationModeInstantMessage = 1,
        uiaConversationModeAudio = 2,
        uiaConversationModeVideo = 4,
        uiaConversationModeFileTransfer = 8,
        uiaConversationModeApplicationSharing = 16,
        uiaConversationModeNone = 0,
    }

}
