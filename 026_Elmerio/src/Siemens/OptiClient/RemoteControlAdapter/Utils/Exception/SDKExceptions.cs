/*
 * Holds the type-name suffixes that SDKExceptionFactory appends to its common prefix; each public
 * getSDK method there passes one of them.
 */
using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Exception
{
	internal class SDKExceptions
	{
		internal const String SDK_SERVICE_NOT_FOUND_EXCEPTION = "SDKServiceNotFoundException";
		internal const String SDK_REQUEST_FAILED_EXCEPTION = "SDKRequestFailedException";
		internal const String SDK_UNSUPPORTED_OPERATION_EXCEPTION = "SDKUnsupportedOperationException";
		internal const String SDK_NOT_AUTHORIZED_EXCEPTION = "SDKNotAuthorizedException";
	}
}
