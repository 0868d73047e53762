/*
 * Stores one key/value string pair, serialized under the XML root ProviderPara. The parameterless
 * constructor leaves both values null for deserialization.
 */
using System;


namespace OCDIAG.Data
{
	[Serializable()]
	[System.Xml.Serialization.XmlRoot("ProviderPara")]
	public class ProviderPara
	{
		
		private String _key;
		private String _value;
		public ProviderPara() {
		}
		public ProviderPara( String k, String v) {
			_key = k;
			_value = v;
		}
		

		public string Value
		{
			get
			{
				return this._value;
			}
			
			set
			{
				this._value = value;
			}
		}

		public string Key
		{
			get
			{
				return this._key;
			}
			
			set
			{
				this._key = value;
			}
		}
	}
}
