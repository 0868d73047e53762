namespace Siemens.OptiClient.Utilities
{
    /// <summary>
    /// The screen-saver manager accepted the connection (CONNOK).
    /// </summary>
    public delegate void DelegateConnected();
    /// <summary>
    /// A call came in: number and date.
    /// </summary>
    public delegate void DelegateCallIncoming(string sNumber, string sDate);
    /// <summary>
    /// A call goes out: number and date.
    /// </summary>
    public delegate void DelegateCallOutgoing(string sNumber, string sDate);
    /// <summary>
    /// The emergency number was sent.
    /// </summary>
    public delegate void DelegateEmergencyNumber(string sNumber);
    /// <summary>
    /// A bypass number was sent: number and description.
    /// </summary>
    public delegate void DelegateByPassNumber(string sNumber, string sDescription);
    /// <summary>
    /// The client's language id was sent.
    /// </summary>
    public delegate void DelegateLanguageId(string sLngId);
    /// <summary>
    /// The client's color scheme was sent.
    /// </summary>
    public delegate void DelegateColorScheme(string sColorScheme);
    /// <summary>
    /// The call ended or did not connect.
    /// </summary>
    public delegate void DelegateCallNotConnected();
    /// <summary>
    /// The call is connected.
    /// </summary>
    public delegate void DelegateCallConnected();
    /// <summary>
    /// The call provider is gone.
    /// </summary>
    public delegate void DelegateReceiverDisconnected();
    /// <summary>
    /// The call provider is present.
    /// </summary>
    public delegate void DelegateReceiverConnected();
}
