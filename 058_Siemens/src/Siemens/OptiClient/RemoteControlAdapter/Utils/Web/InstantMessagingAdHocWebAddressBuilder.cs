/*
 * Supplies the click-to-IM portal address, the key and the dialog caption for a web dialog,
 * building the address from the base address and port set for the RulesService IDs.
 */
using Siemens.OptiClient.RemoteControlAdapter.Utils.Web;
using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
  class InstantMessagingAdHocWebAddressBuilder : AbstractWebAddressBuilder
  {
    internal override String getWebAddress()
    {
      string requestCmd = "/tweb/portal/req?clickToIM";
      // Host, port and request path are appended to accessAddress only when both setBaseAddress
      // and setPort return true; otherwise accessAddress is returned unchanged.
      if (setBaseAddress(ADDRESS_ID) && setPort(PORT_ID))
      {
        accessAddress += baseAddress + ":" + port + requestCmd;
      }
      return accessAddress;
    }

    internal override String getKey()
    {
      return KEY;
    }

    internal override String getBrowserControlCaption()
    {
      return WEB_DIALOG_CAPTION;
    }

    private static readonly string KEY = "Siemens.OptiClient.RemoteControlAdapter.InstantMessenger";
    private static readonly string ADDRESS_ID = "RulesService.RulesConfiguration";
    private static readonly string PORT_ID = "RulesService.RulesPort";
    private static readonly string WEB_DIALOG_CAPTION = "OpenScape Fusion";
  }
}
