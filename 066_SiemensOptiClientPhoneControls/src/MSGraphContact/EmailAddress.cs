/*
 * Holds one e-mail entry, taking Type from the JSON key "name" and Address from "address".
 * ToString renders it as "{Type: x, Address: y}" and leaves out empty parts.
 */
using Newtonsoft.Json;

namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
   public class EmailAddress
   {
      [JsonProperty("name")]
      public string Type { get; set; }
      [JsonProperty("address")]
      public string Address { get; set; }

      public override string ToString()
      {
         string emailTxt = "";
         emailTxt = emailTxt + "{";
         if (Type != null && Type.Length > 0)
            emailTxt = emailTxt + "Type: " + Type + ", ";
         if (Address != null && Address.Length > 0)
            emailTxt = emailTxt + "Address: " + Address;
         emailTxt = emailTxt + "}";
         return emailTxt;
      }
   }
}
