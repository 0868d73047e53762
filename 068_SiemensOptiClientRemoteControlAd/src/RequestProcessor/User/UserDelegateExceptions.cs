/// <summary>
/// List of exception delegates
/// </summary>
namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.User
{
    class UserDelegateExceptions
    {
        /// <summary>
        /// Shared error key passed to SDKExceptionFactory by every user request processor.
        /// </summary>
        internal const string USER_DELEGATE_EXCEPTION = "User.UserDelegateException";
    }
}
