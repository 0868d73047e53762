/*
 * Lifecycle values an Application moves through; None is the default.
 */
namespace Siemens.Platform
{
    public enum ApplicationStates
    {
        None,
        Initialized,
        Started,
        Stopped,
        Failed,
    }
}
