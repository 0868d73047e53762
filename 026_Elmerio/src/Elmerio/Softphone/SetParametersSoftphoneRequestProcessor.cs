/*
 * Declares a processor type deriving from SoftphoneRequestProcessor whose own code is just a
 * private SetParametersSoftphoneRequest field and an empty constructor, so any request handling it
 * performs comes from the base class.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SIPFunctional;
using System;
using Siemens.OptiClient.Communication;
using Siemens.OptiClient.RemoteControlAdapter.Utils.StateMachine;
using Siemens.Runtime;
using Siemens.OptiClient.OpenScape;
using Siemens.Communication.SipServiceProvider;
using Siemens.OptiClient.RemoteControlObjects.Helper;
using Siemens.Diagnostics;
namespace Elmerio.Softphone
{
	/// <summary>
	/// This class processes the request - SetParametersSoftphoneRequest. This request is used to set Parameters for Softphone.
	/// </summary>
	[CLSCompliant(false)]
	public class SetParametersSoftphoneRequestProcessor : SoftphoneRequestProcessor
	{
		private SetParametersSoftphoneRequest continueInitializeRequest;
		/// <summary>
		/// Adds no setup of its own: the field keeps its default value, and construction runs only
		/// the implicit base constructor.
		/// </summary>
		public SetParametersSoftphoneRequestProcessor()
		{
		}

	}
}
