/*
 * Gives the browser control the address, key and caption of the server's general settings page,
 * read from the same rules service settings as the directory search builder.
 */
using Siemens.Runtime;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
  /// <summary>
  /// Shows the server's general settings, with the e-mail notification, in a browser control.
  /// </summary>
  internal class GeneralSettingsWebAddressBuilder : AbstractWebAddressBuilder
  {
    internal override string getWebAddress()
    {
      // Builds "<base>:<port>/tweb/portal/req?generalSettings" only when both settings resolve.
      if (setBaseAddress(ADDRESS_ID) && setPort(PORT_ID))
      {
        // Differs from the directory search address only in the query after req?; for base B and
        // port 8080 it is B:8080/tweb/portal/req?generalSettings.
        accessAddress = baseAddress + ":" + port + "/tweb/portal/req?generalSettings";
      }
      // Not rebuilt when either setting fails to resolve.
      return accessAddress;
    }

    internal override string getKey()
    {
      return KEY;
    }

    internal override string getBrowserControlCaption()
    {
      return WEB_DIALOG_CAPTION;
    }

    private static readonly string KEY = "Siemens.OptiClient.RemoteControlAdapter.GeneralSettings";
    private static readonly string ADDRESS_ID = "RulesService.RulesConfiguration";
    private static readonly string PORT_ID = "RulesService.RulesPort";
    private static readonly string WEB_DIALOG_CAPTION = Lng.GetString("Siemens.OptiClient.RemoteControlAdapter", "GeneralSettings.Caption", "General Settings");
  }
}
