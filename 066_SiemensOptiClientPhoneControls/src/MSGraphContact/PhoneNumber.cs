/*
 * Holds one typed phone number bound to the JSON keys "type" and "number". Contact renders each
 * PhoneNumbers entry through this ToString.
 */
using Newtonsoft.Json;

namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
   public class PhoneNumber
   {
      [JsonProperty("type")]
      public string Type { get; set; }
      [JsonProperty("number")]
      public string Number { get; set; }

      public override string ToString()
      {
         string busPhoTxt = "";
         busPhoTxt = busPhoTxt + "{";
         if (Type != null && Type.Length > 0)
            busPhoTxt = busPhoTxt + "Type: " + Type + ", ";
         // Only a null Type falls back to BusinessPhone; an empty Type writes no Type entry. The
         // number is labeled "Address".
         if(Type == null)
            busPhoTxt = busPhoTxt + "Type: BusinessPhone, ";
         if (Number != null && Number.Length > 0)
            busPhoTxt = busPhoTxt + "Address: " + Number;
         busPhoTxt = busPhoTxt + "}";
         return busPhoTxt;
      }
   }
}
