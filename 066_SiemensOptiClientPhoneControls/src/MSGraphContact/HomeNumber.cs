/*
 * Holds a typed phone number read from the JSON keys "type" and "number" and renders it as labeled
 * text.
 */
using Newtonsoft.Json;

namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
   public class HomeNumber
   {
      [JsonProperty("type")]
      public string Type { get; set; }
      [JsonProperty("number")]
      public string Number { get; set; }

      public override string ToString()
      {
         string homeTxt = "";
         homeTxt = homeTxt + "{";
         if (Type != null && Type.Length > 0)
            homeTxt = homeTxt + "Type: " + Type + ", ";
         // Only a null Type gets the default label HomePhone; an empty Type adds no Type entry.
         // The number is labeled "Address".
         if (Type == null)
            homeTxt = homeTxt + "Type: HomePhone, ";
         if (Number != null && Number.Length > 0)
            homeTxt = homeTxt + "Address: " + Number;
         homeTxt = homeTxt + "}";
         return homeTxt;
      }
   }
}
