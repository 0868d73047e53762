/*
 * Models a contact in a second JSON shape, where phones are single strings under businessPhone,
 * phone and mobilePhone and there are no e-mail or phone arrays. ToString renders the filled-in
 * members as one labeled line in the same style and order as Contact, reusing Address.ToString for
 * each address.
 */
using Newtonsoft.Json;

namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
   public class ContactWC
   {
      [JsonProperty("Id")]
      public string Id { get; set; }
      [JsonProperty("contactId")]
      public string contactId { get; set; }
      [JsonProperty("email")]
      public string Email { get; set; }
      [JsonProperty("workEmail")]
      public string workEmail { get; set; }
      [JsonProperty("name")]
      public string name { get; set; }
      [JsonProperty("displayName")]
      public string DisplayName { get; set; }
      [JsonProperty("phoneNumber")]
      public string PhoneNumber { get; set; }
      /// <summary>
      /// businessPhone and phone are bound for JSON, but ToString does not show them.
      /// </summary>
      [JsonProperty("businessPhone")]
      public string businessPhone { get; set; }
      [JsonProperty("phone")]
      public string phone { get; set; }
      [JsonProperty("mobilePhone")]
      public string mobilePhone { get; set; }
      [JsonProperty("givenName")]
      public string firstName { get; set; }
      [JsonProperty("surname")]
      public string lastName { get; set; }
      [JsonProperty("title")]
      public string Title { get; set; }
      [JsonProperty("department")]
      public string department { get; set; }
      [JsonProperty("officeLocation")]
      public string OfficeLocation { get; set; }
      [JsonProperty("location")]
      public string location { get; set; }
      [JsonProperty("companyName")]
      public string CompanyName { get; set; }
      /// <summary>
      /// MobileNumber is an alias for mobilePhone. The serializer ignores it, so the value is read
      /// and written only under the "mobilePhone" key, and setting either property changes both.
      /// </summary>
      [JsonIgnore]
      public string MobileNumber { get { return mobilePhone; } set { mobilePhone = value; } }
      [JsonProperty("addresses")]
      public Address[] Addresses { get; set; }
      [JsonProperty("removed")]
      public Removed removed { get; set; }
      [JsonProperty("outofofficestatus")]
      public bool outofofficestatus { get; set; }
      [JsonProperty("outofofficemessage")]
      public string outofofficemessage { get; set; }

      /// <summary>
      /// Only non-empty strings and a non-empty Addresses array are appended, each followed by ",
      /// ", inside one outer pair of braces. An object with nothing set yields "{}".
      /// </summary>
      public override string ToString()
      {
         string contactTxt = "";
         contactTxt = contactTxt + "{";
         // When name is null, DisplayName fills both the "Name" and the "Display Name" entries.
         // name itself is never printed.
         if (name == null && DisplayName != null && DisplayName.Length > 0)
            contactTxt = contactTxt + "Name: " + DisplayName + ", ";
         if (DisplayName != null && DisplayName.Length > 0)
            contactTxt = contactTxt + "Display Name: " + DisplayName + ", ";
         if (firstName != null && firstName.Length > 0)
            contactTxt = contactTxt + "First Name: " + firstName + ", ";
         if (lastName != null && lastName.Length > 0)
            contactTxt = contactTxt + "Last Name: " + lastName + ", ";
         if (Email != null && Email.Length > 0)
            contactTxt = contactTxt + "E-mail: " + Email + ", ";
         if (Title != null && Title.Length > 0)
            contactTxt = contactTxt + "Title: " + Title + ", ";
         if (department != null && department.Length > 0)
            contactTxt = contactTxt + "Departament: " + department + ", ";

         if (CompanyName != null && CompanyName.Length > 0)
            contactTxt = contactTxt + "Company: " + CompanyName + ", ";
         // MobileNumber reads mobilePhone, so this entry shows the value of the "mobilePhone" JSON
         // key.
         if (MobileNumber != null && MobileNumber.Length > 0)
            contactTxt = contactTxt + "MobileNumber: " + MobileNumber + ", ";

         if (Addresses != null && Addresses.Length != 0)
         {
            contactTxt = contactTxt + "Adresses: {";
            // A null entry contributes only its separator, because string concatenation treats
            // null as empty.
            foreach (Address address in Addresses)
               contactTxt = contactTxt + address + ", ";
            contactTxt = contactTxt + "}";
         }
         contactTxt = contactTxt + "}";
         return contactTxt;
      }
   }
}
