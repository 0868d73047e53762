
/*
 * Holds internal string constants, each a dot-separated key made of the "Target" prefix and an
 * exception name, with no other members or behavior.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Target
{
    internal class TargetDelegateExceptions
    {
        /// <summary>
        /// Being const, each value is inlined into the referencing code when it compiles.
        /// </summary>
        internal const string TARGET_DELEGATE_EXCEPTION = "Target.TargetDelegateException";
        internal const string TARGET_INVALID_ARGUMENT_EXCEPTION = "Target.TargetInvalidArgumentException";
        internal const string TARGET_NAMED_DEVICE_LISTS_EXCEPTION = "Target.NamedDeviceListsException";

    }
}
