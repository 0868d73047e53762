/*
 * Holds the identifier string given to delegate exceptions by the SIP service processors.
 */
namespace Elmerio.Softphone.SipServiceProvider
{
    class SipServiceDelegateExceptions
    {
        internal const string SIPSERVICE_DELEGATE_EXCEPTION = "SipService.SipServiceDelegateException";
    }
}
