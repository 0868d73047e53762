
/*
 * Holds internal string constants, each a dot-separated key made of the "TellMeWhen" prefix and an
 * exception name; the class carries no state or methods.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.TellMeWhen
{
    internal class TellMeWhenDelegateExceptions
    {
        internal const string TELL_ME_WHEN_DELEGATE_EXCEPTION = "TellMeWhen.TellMeWhenDelegateException";
        /// <summary>
        /// The value's wording differs from this constant's identifier, so any comparison against
        /// the literal text must use "TellMeWhenConditionAlreadyMetException".
        /// </summary>
        internal const string TELL_ME_WHEN_CONDITIONAL_READY_MET_EXCEPTION = "TellMeWhen.TellMeWhenConditionAlreadyMetException";
        internal const string TELL_ME_WHEN_USER_ALREADY_OBSERVED_EXCEPTION = "TellMeWhen.TellMeWhenUserAlreadyObservedException";
        internal const string TELL_ME_WHEN_INVALID_ADDRESS_EXCEPTION = "TellMeWhen.TellMeWhenInvalidAddressException";

    }
}
