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
	/// This class processes the request - SetMobilityEnabledSoftphoneRequest. This request is used to set a MobilityEnabled for the user.
	/// </summary>
	[CLSCompliant(false)]
	public class SetMobilityEnabledSoftphoneRequestProcessor : SoftphoneRequestProcessor
	{
		/// <summary>
		/// Typed to SetMobilityEnabledSoftphoneRequest despite the field name. Nothing in this
		/// class reads or writes it.
		/// </summary>
		private SetMobilityEnabledSoftphoneRequest continueInitializeRequest;
		public SetMobilityEnabledSoftphoneRequestProcessor()
		{
		}
	}
}
