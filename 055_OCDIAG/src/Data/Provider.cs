/*
 * Holds one provider entry with a property for each value. It stores a type string, a WinFile, a
 * directory inside the zip, a label, an optional target collection, a delete-after-zip flag and an
 * array of custom key/value parameters.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization ;

namespace OCDIAG.Data
{
	[Serializable()]
	public class Provider
	{
		/// <summary>
		/// Delegates to the full constructor with an empty target collection, so TargetCollection
		/// is "" rather than null.
		/// </summary>
		public Provider( String type, WinFile wFile, String zipDir, String label, Boolean deleteAfterZip, ProviderPara[] custom)
			: this( type, wFile, zipDir, label, deleteAfterZip, "", custom)
		{
			
		}
		
		
		private string _providerType = null ; 
		private string _innerZipDir = null ; 
		private string _label = null ; 
		private string _targetCollection = null;
		private Boolean _deleteAfterZip=false;
		private WinFile _providerFile = null ; 
		private ProviderPara[] _custom ; 
		
		public Provider( String type, WinFile wFile, String zipDir, String label, Boolean deleteAfterZip, String targetCollection, ProviderPara[] custom) {
			_providerType = type;
			_providerFile = wFile;
			_innerZipDir = zipDir;
			_label = label;
			_custom = custom;
			_deleteAfterZip = deleteAfterZip;
			_targetCollection = targetCollection;
		}

		/// <summary>
		/// Leaves every reference field null and DeleteAfterZip false. XmlSerializer needs a public
		/// parameterless constructor to create an instance before it sets the properties.
		/// </summary>
		public Provider() {
		}

		public string ProvderType
		{
			get
			{
				return this._providerType;
			}
			
			set
			{
				this._providerType = value;
			}
		}

		public WinFile ProviderFile
		{
			get
			{
				return this._providerFile;
			}
			
			set
			{
				this._providerFile = value;
			}
		}
		
		public string InnerZipDir
		{
			get
			{
				return this._innerZipDir;
			}
			
			set
			{
				this._innerZipDir = value;
			}
		}
		
		public string Label
		{
			get
			{
				return this._label;
			}
			
			set
			{
				this._label = value;
			}
		}
		
		public string TargetCollection
		{
			get
			{
				return this._targetCollection;
			}
			
			set
			{
				this._targetCollection = value;
			}
		}
		
		/// <summary>
		/// Getter and setter pass the array reference itself, so changes to its elements are shared
		/// between the caller and this object.
		/// </summary>
		public ProviderPara[] Custom
		{
			get
			{
				return this._custom;
			}
			
			set
			{
				this._custom = value;
			}
		}
		
		public Boolean DeleteAfterZip
		{
			get
			{
				return this._deleteAfterZip;
			}
			
			set
			{
				this._deleteAfterZip = value;
			}
		}
	}
}
