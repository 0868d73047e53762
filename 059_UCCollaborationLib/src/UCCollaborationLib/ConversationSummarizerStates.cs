/*
 * Summarized conversation states. Most members are single bits that can be OR-ed together, and
 * three members are ready-made combinations: LocalP2POnHold = 512 | 1024 = 1536, LocalOnHold = 512
 * | 1024 | 2048 = 3584, and InConversation = 64 | 128 | 256 | 32768 | 65536 = 98752. AllStates =
 * -1 sets every bit, and NoSummarizedState = 0 sets none.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ConversationSummarizerStates")]
    public enum ConversationSummarizerStates
    {
        ucConversationSummarizerNoSummarizedState = 0,
        ucConversationSummarizerLocalOutgoing = 1,
        ucConversationSummarizerLocalRinging = 2,
        ucConversationSummarizerRemoteRinging = 4,
        ucConversationSummarizerLocalJoining = 8,
        ucConversationSummarizerLocalTransferring = 16,
        ucConversationSummarizerRemoteTransferring = 32,
        ucConversationSummarizerInConversationSip = 64,
        ucConversationSummarizerInConversationTel = 128,
        ucConversationSummarizerInConferenceCall = 256,
        ucConversationSummarizerLocalP2PSipOnHold = 512,
        ucConversationSummarizerLocalP2PTelOnHold = 1024,
        ucConversationSummarizerLocalConfOnHold = 2048,
        ucConversationSummarizerAllRemoteOnHold = 4096,
        ucConversationSummarizerRemoteJoining = 8192,
        ucConversationSummarizerRemoteForwarding = 16384,
        ucConversationSummarizerEarlyMediaSip = 32768,
        ucConversationSummarizerEarlyMediaTel = 65536,
        ucConversationSummarizerPairedCall = 131072,
        ucConversationSummarizerConnectingToCaller = 262144,
        ucConversationSummarizerInConversationUSB = 524288,
        ucConversationSummarizerRemoteP2POnHoldWithoutMusic = 1048576,
        ucConversationSummarizerLocalScreenSharing = 2097152,
        ucConversationSummarizerLocalP2POnHold = 1536,
        ucConversationSummarizerLocalOnHold = 3584,
        /// <summary>
        /// Test membership with (state &amp; ucConversationSummarizerInConversation) != 0; plain
        /// equality matches only when all five bits are set at once.
        /// </summary>
        ucConversationSummarizerInConversation = 98752,
        ucConversationSummarizerAllStates = -1,
    }

}
