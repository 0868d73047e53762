namespace Siemens.UCSolutions.Sdk.Osc.Communication.Request
{

	using Siemens.OptiClient.RemoteControlObjects;
	using System;
	using Exception = System.Exception;

	///
	/// <summary>
	/// This is a request handle for an asynchronous request. It is in fact
	/// 4 'context-less' variables that you can set
	/// 1. a timeout value (int)
	/// 2. the RequestParams ref
	/// 3. the callback listener (usually a delegate)
	/// 4. the request and its reply
	/// </summary>
	public interface RequestHandle
	{

		void setCallbackListener(CallbackListener listener);

		CallbackListener getCallbackListener();

		/// <summary>
		/// The timeout is a plain int; its unit and what zero or negative values mean are left to
		/// implementations.
		/// </summary>
		void setTimeout(int timeout);

		int getTimeout();

		bool isTimedOut();

		void setRequestParams(RequestParams reqParams);

		RequestParams getRequestParams();

		/// <summary>
		/// Only a setter is declared for the request, so callers of the handle read back the reply,
		/// not the request.
		/// </summary>
		void setRequest(Request request);

		void setReply(Reply reply);

		Reply getReply();

		Exception getFault();

		int getResult();

		Reply awaitReply();

		void invokeCallbackListener();

		void startTimeoutObserver();
	}

}
