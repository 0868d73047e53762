/*
 * Lifecycle states of the client. The numbers do not follow lifecycle order, since Initializing is
 * 6 while Uninitialized is 0, so compare states by equality, not by size.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ClientState")]
    public enum ClientState
    {
        ucClientStateUninitialized = 0,
        ucClientStateSignedOut = 1,
        ucClientStateSigningIn = 2,
        ucClientStateSignedIn = 3,
        ucClientStateSigningOut = 4,
        ucClientStateShuttingDown = 5,
        ucClientStateInitializing = 6,
    }
}
