using System.Runtime.InteropServices;

namespace Elmerio.Sip
{
	/// <summary>
	/// This delegate is used to send a response to an incoming SIP request.
	/// </summary>
	/// <param name="code"></param>
	/// <param name="content"></param>
	/// <param name="contentType"></param>
	internal delegate void SipIncomingRequest_InternalSendResponseDelegate ( uint code, [MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.U1, SizeParamIndex=1)] byte[] content, [MarshalAs(UnmanagedType.LPStr)] string contentType );
}
