namespace Siemens.OptiClient.Forms
{
	#region Using
	using System;
	using System.Xml;
	using System.Windows.Forms;
	using System.Data;
	#endregion

	#region Siemens.OptiClient.XmlColorSchemeDataSet class
	/// <summary>
	/// This class is used to read the XML file provided and return the appropriate type of data.
	/// </summary>
	public class XmlColorSchemeDataSet
	{
		#region Fields
		private XmlDataDocument xmldataColorScheme;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public XmlColorSchemeDataSet()
		{
			xmldataColorScheme = new XmlDataDocument();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Function takes the XML file name as input and
		/// and puts the XML data in to the XMLDataDocument and DataSet
		/// for using the data in XML files.
		/// </summary>
		/// <param name="sXmlFileName"></param>
		public void LoadXml(string sXmlFileName)
		{
			try
			{
				XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
				// DTDs are ignored and no resolver is set, so the scheme file cannot pull in
				// external entities or documents.
				xmlReaderSettings.DtdProcessing = DtdProcessing.Ignore;
				xmlReaderSettings.XmlResolver = null;
				//Loads the data in to the XMLDataDocument
				using (XmlReader xmlReader = XmlReader.Create(sXmlFileName, xmlReaderSettings))
				{
					// The schema is inferred from the file itself, so no schema has to be
					// supplied. The data goes into the DataSet that is bound to the document,
					// which makes it visible to later XPath queries on the document.
					xmldataColorScheme.DataSet.ReadXml(xmlReader, XmlReadMode.InferSchema);
				}
			}
			catch
			{
				// Any read or parse failure is reported as an ArgumentException, and the original
				// exception is discarded.
				throw new ArgumentException("Unable to read the Xml file.");
			}
		}

		/// <summary>
		/// This function is used to get the value for the key mentioned in 
		/// XML file as string.
		/// </summary>
		/// <param name="sKey"></param>
		/// <returns></returns>
		public string GetString(string sKey)
		{
			XmlNode xmlNode = null;
			// Only data elements that carry a name attribute and sit anywhere under a root element
			// are searched.
			XmlNodeList xmlNodes = xmldataColorScheme.SelectNodes("//root//data[@name]");
			if (xmlNodes != null)
			{
				foreach (XmlNode xmlCandidate in xmlNodes)
				{
					XmlAttribute xmlNameAttribute = xmlCandidate.Attributes["name"];
					// A null key is matched as an empty name. The comparison is ordinal and
					// case-sensitive, and the first match in document order wins.
					if (xmlNameAttribute != null && string.Equals(xmlNameAttribute.Value, sKey ?? ""))
					{
						xmlNode = xmlCandidate;
						break;
					}
				}
			}
			// If no element matches, an empty string is returned rather than null.
			if (xmlNode != null)
				return xmlNode.InnerText;
			else
				return "";
		}
		#endregion
	}
	#endregion
}
