/*
 * Holds the string identifiers of the two application-sharing exception kinds as
 * namespace-qualified names, so request-processing code can refer to them by constant instead of
 * literal.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.AppSharing;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.AppSharing
{
    class AppSharingDelegateExceptions
    {
        internal const string APP_SHARING_DELEGATE_EXCEPTION = "AppSharing.AppSharingDelegateException";
        internal const string APP_SHARING_INVALID_ADDRESS_EXCEPTION = "AppSharing.AppSharingInvalidAddressException";
    }
}
