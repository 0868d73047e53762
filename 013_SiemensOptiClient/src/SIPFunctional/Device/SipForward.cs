using Siemens.Runtime;
using Siemens.OptiClient.DeviceService.Forwards;

namespace Siemens.OptiClient.SIPFunctional.Device
{
  /// <summary>
  /// Represents one forward of the SIP-Device.
  /// </summary>
  internal class SipForward : Forward
  {
    #region Public Methods --------------------------------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the SipForward class.
    /// </summary>
    /// <param name="sMode">The mode of this forward.</param>
    /// <param name="sDestination">The destination to forward the calls to.</param>
    /// <param name="sAutoText">The AutoText of this forward.</param>
    /// <param name="sUserText">The UserText of this forward.</param>
    public SipForward(string sMode, string sDestination, string sAutoText, string sUserText)
      : base(sMode, sDestination, sAutoText, sUserText)
    {
    }
    #endregion Public Methods -----------------------------------------------------------------------------------

    #region Internal Methods ------------------------------------------------------------------------------------

    /// <summary>
    /// Sets the check state.
    /// This method should only be called by the SIP-Device.
    /// </summary>
    /// <param name="bChecked">The new check state.</param>
    internal void SetCheckedTo(bool bChecked)
    {
      // Setting the check state also clears State to an empty string, so any state text left from
      // the previous check state is not kept. The two assignments belong together and should stay
      // in this order, since Checked and State are only changed here for this forward.
      Checked = bChecked;
      State = "";
    }

    /// <summary>
    /// Sets the enabled state.
    /// This method should only be called by the SIP-Device.
    /// </summary>
    /// <param name="bEnabled">The new enabled state.</param>
    internal void SetEnabledTo(bool bEnabled)
    {
      // Only the enabled flag changes here; the check state and State text stay as they were.
      // Callers that need both must call SetCheckedTo as well.
      Enabled = bEnabled;
    }
    #endregion Internal Methods ---------------------------------------------------------------------------------
  }
}
