using System;

namespace Elmerio.Sip
{
	#region Line (Transport) level delegates

	/// <summary>
	/// This delegate is used to handle changes to a SipLine state.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	[Serializable()]
	public delegate void SipLineStateChangedEventHandler ( object sender, SipLineStateChangedEventArgs e );

	/// <summary>
	/// This delegate is used to handle raw inbound and outbound packets on a Line.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void SipPacketEventHandler ( object sender, SipPacketEventArgs e );

	#endregion

	#region Call Control delegates

	/// <summary>
	/// This delegate is used to handle incoming SIP requests (eg: INVITE).
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void SipIncomingRequestEventHandler ( object sender, SipIncomingRequestEventArgs e );

	/// <summary>
	/// This delegate is used to handle requests on a SIP session (eg: BYE, UPDATE).
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	[Serializable()]
	public delegate void SipSessionEventHandler ( object sender, SipSessionEventArgs e );

	#endregion

	#region Registration delegates

	/// <summary>
	/// This delegate is used to handle REGISTER events.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	[Serializable()]
	public delegate void SipRegisterEventHandler ( object sender, SipRegisterEventArgs e );

	/// <summary>
	/// This delegate is used to track the transaction being used to authenticate a register user.
	/// </summary>
	/// <param name="newTransaction"></param>
	internal unsafe delegate void SipLineDigestClientAuthManagerTransactionChanged ( m5t.ISipClientTransaction *newTransaction );

	#endregion

	#region SUBSCRIBE/NOTIFY delegates

	/// <summary>
	/// This delegate is used to handle NOTIFY events .
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	[Serializable()]
	public delegate void SipNotifyEventHandler ( object sender, SipNotifyEventArgs e );

	/// <summary>
	/// This delegate is used to handle NOTIFY requests.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	[Serializable()]
	public delegate void SipNotifyRequestEventHandler ( object sender, SipNotifyRequestEventArgs e );

	#endregion

	#region Message delegates

	/// <summary>
	/// This delegate is used to handle MESSAGE requests. 
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void SipSessionMessageEventHandler ( object sender, SipSessionMessageEventArgs e );

	#endregion

	#region Incoming Request Delegates
	/// <summary>
	/// This delegate is used to handle session media stream events.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	[Serializable()]
	public delegate void SipSessionMediaStreamEventHandler ( object sender, SipSessionMediaStreamEventArgs e );

	#endregion
}
