/*
 * Models a contact as JSON-bound properties, some renamed from their keys (givenName to firstName,
 * surname to lastName, mobilePhone to MobileNumber), plus arrays of EmailAddress, PhoneNumber and
 * Address objects. ToString builds one labeled line from the members that are filled in and calls
 * ToString on each nested object, so the whole record can be shown or logged as a string.
 * ContactWC carries the same core fields but uses flat phone strings instead of these arrays.
 */
using Newtonsoft.Json;

namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
   public class Contact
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
      /// Each element is rendered through EmailAddress.ToString, whose Type comes from the JSON key
      /// "name".
      /// </summary>
      [JsonProperty("emailAddresses")]
      public EmailAddress[] EmailAddresses { get; set; }
      [JsonProperty("phoneNumbers")]
      public PhoneNumber[] PhoneNumbers { get; set; }
      /// <summary>
      /// Business and home phones arrive as bare strings, unlike PhoneNumbers, whose entries carry
      /// both a type and a number.
      /// </summary>
      [JsonProperty("businessPhones")]
      public string[] BusinessPhones { get; set; }
      [JsonProperty("homePhones")]
      public string[] HomePhones { get; set; }
      [JsonProperty("mobilePhone")]
      public string MobileNumber { get; set; }
      [JsonProperty("addresses")]
      public Address[] Addresses { get; set; }
      /// <summary>
      /// removed, the out-of-office pair and BusinessPhones are bound for JSON, but ToString leaves
      /// them out of its text.
      /// </summary>
      [JsonProperty("removed")]
      public Removed removed { get; set; }
      [JsonProperty("outofofficestatus")]
      public bool outofofficestatus { get; set; }
      [JsonProperty("outofofficemessage")]
      public string outofofficemessage { get; set; }

      /// <summary>
      /// Appends each non-empty member followed by ", " inside one outer pair of braces. Null or
      /// empty strings and null or empty arrays are skipped.
      /// </summary>
      public override string ToString()
      {
         string contactTxt = "";
         contactTxt = contactTxt + "{";
         // name itself is never printed. When it is null, DisplayName is written under "Name" and
         // again under "Display Name", so DisplayName "Ann" gives "{Name: Ann, Display Name: Ann,
         // ".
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

         if (EmailAddresses != null && EmailAddresses.Length != 0)
         {
            contactTxt = contactTxt + "E-Mail Addresses: {";
            // A null element adds only its ", " separator, because string concatenation treats
            // null as empty.
            foreach (EmailAddress address in EmailAddresses)
               contactTxt = contactTxt + address + ", ";
            contactTxt = contactTxt + "} ";
         }

         if (PhoneNumbers != null && PhoneNumbers.Length != 0)
         {
            contactTxt = contactTxt + "Phone Numbers: {";
            foreach (PhoneNumber number in PhoneNumbers)
               contactTxt = contactTxt + number + ", ";
            contactTxt = contactTxt + "} ";
         }

         if (HomePhones != null && HomePhones.Length != 0)
         {
            contactTxt = contactTxt + "Home Numbers: {";
            foreach (string hp in HomePhones)
               contactTxt = contactTxt + hp + ", ";
            contactTxt = contactTxt + "} ";
         }

         if (MobileNumber != null && MobileNumber.Length > 0)
            contactTxt = contactTxt + "MobileNumber: " + MobileNumber + ", ";

         if (Addresses != null && Addresses.Length != 0)
         {
            contactTxt = contactTxt + "Adresses: {";
            foreach (Address address in Addresses)
               contactTxt = contactTxt + address + ", ";
            contactTxt = contactTxt + "}";
         }
         contactTxt = contactTxt + "}";
         return contactTxt;
      }
   }

}
