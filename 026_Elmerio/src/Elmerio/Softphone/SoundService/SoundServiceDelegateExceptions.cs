/*
 * Holds the exception identifier that SoundService processors pass to getDelegateException.
 */
namespace Elmerio.Softphone.SoundService
{
    internal class SoundServiceDelegateExceptions
    {
        internal const string SOUNDSERVICE_DELEGATE_EXCEPTION = "SoundService.SoundServiceDelegateException";
    }
}
