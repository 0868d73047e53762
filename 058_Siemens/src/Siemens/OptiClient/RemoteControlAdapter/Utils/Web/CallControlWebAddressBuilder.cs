/*
 * Builds the call control web address from the rules service address and port plus the current
 * authentication token.
 */
using System;
using System.Text;
using Siemens.Diagnostics;
using Siemens.Symphonia.Services;
using Siemens.Runtime;
using System.Web;


namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
    internal class CallControlWebAddressBuilder : AbstractWebAddressBuilder
    {
        private static readonly string KEY = "Siemens.OptiClient.RemoteControlAdapter.CallControl"; 
        private static readonly string WEB_DIALOG_CAPTION = Lng.GetString("Siemens.OptiClient.Plugins.Action", "Siemens.OptiClient.WebHidden.Actions.CallControlAction.Text", "Call Control");
        private static readonly string ADDRESS_ID = "RulesService.RulesConfiguration";
        private static readonly string PORT_ID = "RulesService.RulesPort";

        internal override string getWebAddress()
        {
            // && short-circuits, so the port lookup runs only after a non-empty base address; if
            // either value is empty, accessAddress is returned as it stands.
            if (setBaseAddress(ADDRESS_ID) && setPort(PORT_ID))
            {
                // The result has the form
                // base:port/tweb/portal/req?clickToDial&var=fusionmode:on&symauthstmt= followed by
                // the token, URL-encoded so characters such as + or & in it cannot break the query
                // string.
                accessAddress += baseAddress + ":" + port + "/tweb/portal/req?clickToDial&var=fusionmode:on&symauthstmt=" + HttpUtility.UrlEncode(Siemens.Symphonia.Services.Service.AuthenticationToken);                
            }                       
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
    }
}
