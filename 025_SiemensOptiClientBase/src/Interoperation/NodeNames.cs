using System;


namespace Siemens.OptiClient.Base.Interoperation
{
	/// <summary>
	/// Internal register of Contact XML document node names.
	/// </summary>
	internal class NodeNames
	{
		// Root element node name.
		public const string Root = "interoperation";
		// Contact node name.
		public const string Cnt = "cnt";
		// Contact collection node name.
		public const string Contact = "contact";
		// Node name.
		public const string Name = "name";
		// Usage node name.
		public const string Usage = "usage";
		// FirstName node name.
		public const string FirstName = "firstname";
		// Address node name.
		public const string Address = "address";
		// City node name.
		public const string City = "city";
		// Company node name.
		public const string Company = "company";
		// Country node name.
		public const string Country = "country";
		// Department node name.
		public const string Department = "department";
		// HomePage node name.
		public const string HomePage = "homepage";
		// Node for a notice about the contact.
		public const string Notice = "notice";
		// RoomNumber node name.
		public const string RoomNumber = "roomnumber";
		// State node name.
		public const string State = "state";
		// Zip node name.
		public const string Zip = "zip";
		// Custom field node name.
		public const string CustomField = "customfield";
		// Communication address node name.
		public const string CommAddr = "commaddr";
		// Contact node name.
		public const string CntContact = "cntcontact";
		// Descr node name.
		public const string Descr = "descr";
		// Format node name.
		public const string Format = "format";
		// International value node name.
		public const string InternationalValue = "internationalvalue";
		// User value node name.
		public const string UserValue = "uservalue";
		// Connection node name.
		public const string Connection = "connection";
		// SourceType node name.
		public const string SourceType = "sourcetype";
		// Guid node name.
		public const string Guid = "guid";
		// LineId node name.
		public const string LineId = "lineid";
		// LineText node name.
		public const string LineText = "linetext";
		// Command node name.
		public const string Command = "command";
		// The external id node name.
		public const string Id = "id";
		// The external manager id node name.
		public const string ManagerId = "managerid";
		// Ccustom attribute group node name.
		public const string Group = "group";
		// Key node name.
		public const string Key = "key";
		// Value node name.
		public const string Value = "value";
		// External source node name.
		public const string ExternalSource = "externalsource";
		// External id node name.
		public const string ExternalId = "externalid";
		// External data node name.
		public const string ExternalData = "externaldata";
		// Unicode node name.
		public const string Unicode = "unicode";
		// Image node name.
		public const string Image = "image";
	}
}
