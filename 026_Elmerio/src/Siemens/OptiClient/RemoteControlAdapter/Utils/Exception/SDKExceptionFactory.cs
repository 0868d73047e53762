/*
 * Builds the exception objects that are returned to remote clients inside replies. Each message is
 * prefixed with Class.Method of the code that asked for it, found by skipping a fixed number of
 * stack frames. Each type is a fixed namespace prefix plus the given name. The public getSDK
 * methods go through getCommonSDKException, so they skip one more frame than getDelegateException
 * does.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Exception
{
	public static class SDKExceptionFactory
	{
		private const int COMMON_STACKTRACE_OFFSET = 2; // call level between StackTrace is in-class-method and getCommonSDKException
		private const int DELEGATE_STACKTRACE_OFFSET = 1; // call level between StackTrace is in-class-method and getDelegateException, if the method is calling from the class directly
		private const int DELEGATE_STACKTRACE_OFFSET_UTIL = 2; // call level between StackTrace is in-class-method and getDelegateExceptionUtil, if the method is calling from the class's util class
		
		private const String COMMON_EXECEPTION_PACKAGE = "Siemens.UCSolutions.Sdk.Osc.Common.Exception.";
		private const String DELEGATE_EXECEPTION_PACKAGE = "Siemens.UCSolutions.Sdk.Osc.Delegates.";

		private static Siemens.OptiClient.RemoteControlObjects.Exception getCommonSDKException(string exceptionType, string message) 
		{
			Siemens.OptiClient.RemoteControlObjects.Exception ex = new Siemens.OptiClient.RemoteControlObjects.Exception();

			// Frame 0 is this method, frame 1 the public getSDK wrapper and frame 2 its caller. A
			// call from InvokeCallCommandRequestProcessor.ProcessRequest therefore yields the
			// prefix InvokeCallCommandRequestProcessor.ProcessRequest.
			StackFrame stackFrame = new StackFrame(COMMON_STACKTRACE_OFFSET, false); 
			ex.message = getLocationInfo(stackFrame) + " : " + message;
			ex.type = COMMON_EXECEPTION_PACKAGE + exceptionType.ToString();
			return ex;
		}

		public static Siemens.OptiClient.RemoteControlObjects.Exception getSDKServiceNotFoundException(String msg)
		{
			return getCommonSDKException(SDKExceptions.SDK_SERVICE_NOT_FOUND_EXCEPTION, msg);			
		}

		public static Siemens.OptiClient.RemoteControlObjects.Exception getSDKNotAuthorizedException(String msg)
		{
			return getCommonSDKException(SDKExceptions.SDK_NOT_AUTHORIZED_EXCEPTION, msg);			
		}

		public static Siemens.OptiClient.RemoteControlObjects.Exception getSDKRequestFailedException(String msg)
		{
			return getCommonSDKException(SDKExceptions.SDK_REQUEST_FAILED_EXCEPTION, msg);			
		}

		public static Siemens.OptiClient.RemoteControlObjects.Exception getSDKUnsupportedOperationException(String msg)
		{
			return getCommonSDKException(SDKExceptions.SDK_UNSUPPORTED_OPERATION_EXCEPTION, msg);			
		}

		public static Siemens.OptiClient.RemoteControlObjects.Exception getDelegateException(String exceptionClass, String message)
		{
			Siemens.OptiClient.RemoteControlObjects.Exception ex = new Siemens.OptiClient.RemoteControlObjects.Exception();
			
			// Skipping one frame lands on the direct caller, so the call in ProcessRequest
			// produces a message beginning InvokeCallCommandRequestProcessor.ProcessRequest
			// followed by the colon and the given text.
			StackFrame stackFrame = new StackFrame(DELEGATE_STACKTRACE_OFFSET, false); 
			ex.message = getLocationInfo(stackFrame) + " : " + message;
			ex.type = DELEGATE_EXECEPTION_PACKAGE + exceptionClass;
			return ex;			
		}

		internal static Siemens.OptiClient.RemoteControlObjects.Exception getDelegateExceptionUtil(String exceptionClass, String message)
		{
		   Siemens.OptiClient.RemoteControlObjects.Exception ex = new Siemens.OptiClient.RemoteControlObjects.Exception(); 

		   StackFrame stackFrame = new StackFrame(DELEGATE_STACKTRACE_OFFSET_UTIL, false); 
		   ex.message = getLocationInfo(stackFrame) + " : " + message;
		   ex.type = DELEGATE_EXECEPTION_PACKAGE + exceptionClass;
		   return ex;
		}

		/// <summary>
		/// Constructors report their type name instead of the .ctor method name. If the frame
		/// cannot be resolved, for example when the offset reaches past the top of the stack and
		/// GetMethod returns null, the exception message takes the method's place. className may
		/// then stay empty, so the result is a dot followed by that message.
		/// </summary>
		private static String getLocationInfo(StackFrame stackFrame)
		{			
			String methodName = "";
			String className = "";

			try 
			{
				className = stackFrame.GetMethod().DeclaringType.Name;
				MethodBase methodBase = stackFrame.GetMethod();
				if(methodBase.IsConstructor == true)
				{
					methodName = methodBase.ReflectedType.Name;
				}
				else
				{
					methodName = methodBase.Name;
				}
			}
			catch(System.Exception e)
			{
				methodName = e.Message;
			}

			return className + "." + methodName;
		}
	}
}
