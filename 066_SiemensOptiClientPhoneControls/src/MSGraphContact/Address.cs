/*
 * Holds one postal address bound to camel-case JSON keys by Newtonsoft.Json and renders it as
 * labeled text. Contact and ContactWC append this text for each entry in their Addresses arrays.
 */
using Newtonsoft.Json;

namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
   public class Address
   {
      [JsonProperty("type")]
      public string Type;
      [JsonProperty("street")]
      public string Street { get; set; }
      [JsonProperty("city")]
      public string City { get; set; }
      [JsonProperty("state")]
      public string State { get; set; }
      [JsonProperty("countryOrRegion")]
      public string CountryOrRegion { get; set; }
      [JsonProperty("postalCode")]
      public string PostalCode { get; set; }

      /// <summary>
      /// Appends only the non-empty fields, in a fixed order. For example, Type "home" and City
      /// "Paris" alone give "{Type: home, City: Paris,  }", because City's trailing ", " is
      /// followed by " }".
      /// </summary>
      public override string ToString()
      {
         string addressTxt = "";
         if (Type != null && Type.Length > 0)
            addressTxt = addressTxt + "{Type: " + Type + ", ";
         if (Street != null && Street.Length > 0)
            addressTxt = addressTxt + "Street: " + Street + ", ";
         if (City != null && City.Length > 0)
            addressTxt = addressTxt + "City: " + City + ", ";
         if (State != null && State.Length > 0)
            addressTxt = addressTxt + "State: " + State + ", ";
         if (CountryOrRegion != null && CountryOrRegion.Length > 0)
            addressTxt = addressTxt + "CountryOrRegion: " + CountryOrRegion + ", ";
         if (PostalCode != null && PostalCode.Length > 0)
            addressTxt = addressTxt + "PostalCode: " + PostalCode;
         addressTxt = addressTxt + " }";
         return addressTxt;
      }
   }   
}
