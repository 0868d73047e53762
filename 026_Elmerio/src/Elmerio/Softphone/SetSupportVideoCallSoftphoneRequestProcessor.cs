/*
 * Declares a processor type deriving from SoftphoneRequestProcessor whose own code is just a
 * private SetSupportVideoCallSoftphoneRequest field and an empty constructor, so any request
 * handling comes from the base class.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.Communication.SipServiceProvider;
using Siemens.Diagnostics;

namespace Elmerio.Softphone
{
	/// <summary>
	/// This class processes the request - SetSupportVideoCallSoftphoneRequest. To set a SupportVideoCall for the user
	/// </summary>
	[CLSCompliant(false)]
	public class SetSupportVideoCallSoftphoneRequestProcessor : SoftphoneRequestProcessor
	{
		private SetSupportVideoCallSoftphoneRequest continueInitializeRequest;
		/// <summary>
		/// The constructor is empty, so an instance is built only through the base class.
		/// </summary>
		public SetSupportVideoCallSoftphoneRequestProcessor()
		{
		}
	}
}
