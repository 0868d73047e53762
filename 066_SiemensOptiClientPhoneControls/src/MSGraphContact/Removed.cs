/*
 * Holds the reason string from a contact's "removed" JSON object. ToString gives "{Reason: x, }",
 * or "{}" when the reason is empty.
 */
using Newtonsoft.Json;

namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
   public class Removed
   {
      [JsonProperty("reason")]
      public string Reason { get; set; }

      public override string ToString()
      {
         string removeTxt = "";
         removeTxt = removeTxt + "{";
         if (Reason != null && Reason.Length > 0)
            removeTxt = removeTxt + "Reason: " + Reason + ", ";
         removeTxt = removeTxt + "}";
         return removeTxt;
      }
   }
}
