/*
 * Holds one directory configuration: server and database names, view and form names, an enabled
 * flag, and a map from search criteria to field names. Properties marked Serialize are stored by
 * the serialization framework. The map itself is stored through EncodedColumnMapping, which
 * flattens it to text and parses it back. GetDirectoryServiceInfo derives the capability flags and
 * the identifier used to register the configuration as a directory service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Siemens.Diagnostics;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.NotesDirectory
{
	[SplitInMembers]
	public class paramNotesDirectory
	{
		/// <summary>
		/// One image shared by every instance and passed to each DirectoryServiceInfo.
		/// </summary>
		private static readonly Image		_notesImage = ImageResource.GetImage("notes.png");

		private string _name  = null;
		private bool   _useServerDatabase = false;
		private string _serverName = null;
		private string _additionServerList = null;
		private string _dbName = null;
		private string _viewNameNumber = null;
		private string _viewNameName = null;
		private string _viewAliasNumber = null;
		private string _viewAliasName = null;
		private string _formName = null;
		private string _formAlias = null;
		private bool   _serviceEnabled = true;
		private Dictionary<Siemens.OptiClient.DirectoryService.Criterions, string>  _attributeMapping = new Dictionary<Criterions, string>();

		/// <summary>
		/// Leaves the attribute map empty; a later EncodedColumnMapping assignment fills it.
		/// </summary>
		public paramNotesDirectory()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="createNewTable">initialize attribute mapping</param>
		public paramNotesDirectory( bool createNewTable )
		{
			// Default map from criteria to field names. Add throws on a duplicate key, so each
			// criterion appears only once.
			if ( createNewTable )
			{
				_attributeMapping.Add( Criterions.FullName, "FullName" );
				_attributeMapping.Add( Criterions.LastName, "LastName" );
				_attributeMapping.Add( Criterions.FirstName, "FirstName" );
				_attributeMapping.Add( Criterions.City, "OfficeCity" );
				_attributeMapping.Add( Criterions.ZIP, "OfficeZip" );
				_attributeMapping.Add( Criterions.PostalAddress, "OfficeStreetAddress" );
				_attributeMapping.Add( Criterions.Country, "OfficeCountry" );
				_attributeMapping.Add( Criterions.State, "OfficeState" );
				_attributeMapping.Add( Criterions.CompanyName, "CompanyName" );
				_attributeMapping.Add( Siemens.OptiClient.DirectoryService.Criterions.Mail, "MailAddress" );
				_attributeMapping.Add( Criterions.Telephone, "OfficePhoneNumber" );
				_attributeMapping.Add( Criterions.Mobile, "CellPhoneNumber" );
				_attributeMapping.Add( Siemens.OptiClient.DirectoryService.Criterions.Fax, "OfficeFAXPhoneNumber" );
			}
		}

		[Serialize( StorageRelevancy.Essential )]
		public string ConfigurationName
		{
			get { return _name; }
			set { _name = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public bool UseServerDatabase
		{
			get { return _useServerDatabase; }
			set { _useServerDatabase = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string ServerName
		{
			get { return _serverName; }
			set { _serverName = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string AdditionalServerList
		{
			get { return _additionServerList; }
			set { _additionServerList = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string DatabaseName
		{
			get { return _dbName; }
			set { _dbName = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string ViewNameNumberResolution
		{
			get { return _viewNameNumber; }
			set { _viewNameNumber = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string ViewNameNameResolution
		{
			get { return _viewNameName; }
			set { _viewNameName = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string ViewAliasNumberResolution
		{
			get { return _viewAliasNumber; }
			set { _viewAliasNumber = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string ViewAliasNameResolution
		{
			get { return _viewAliasName; }
			set { _viewAliasName = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string FormName
		{
			get { return _formName; }
			set { _formName = value; }
		}

		[Serialize( StorageRelevancy.Essential )]
		public string FormAlias
		{
			get { return _formAlias; }
			set { _formAlias = value; }
		}

		/// <summary>
		/// Not serialized directly; EncodedColumnMapping carries its contents. Setting it to null
		/// makes the encoded form an empty string.
		/// </summary>
		public Dictionary<Siemens.OptiClient.DirectoryService.Criterions, string> AttributeMapping
		{
			get { return _attributeMapping; }
			set { _attributeMapping = value; }
		}
		[Serialize( StorageRelevancy.Essential )]
		public bool serviceEnabled
		{
			get { return _serviceEnabled; }
			set { _serviceEnabled = value; }
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		[Serialize( StorageRelevancy.Essential )]
		public string EncodedColumnMapping
		{
			get 
			{ 
				// Each pair becomes Key:Value, using the enum member name, and the pairs are
				// joined by '#'. For example, FullName→FullName and City→OfficeCity give
				// FullName:FullName#City:OfficeCity, in dictionary enumeration order.
				System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

				if ( _attributeMapping != null )
				{
					foreach ( KeyValuePair<Criterions, string> kvp in _attributeMapping )
					{
						list.Add( String.Concat( kvp.Key, ":", kvp.Value ) );
					}
				}
				return String.Join( "#", list.ToArray() );
			}
			set 
			{ 
				// Entries are merged into the existing map, overwriting matching keys rather than
				// clearing it first. Defaults from the constructor therefore survive for criteria
				// the text leaves out.
				string value2Split = value;

				// A null value throws here. Pieces that do not split into exactly two parts are
				// skipped without notice, such as an empty piece or a field name containing ':'.
				foreach ( string attribute in value2Split.Split( '#' ) )
				{
					string[] kvp = attribute.Split( ':' );

					if ( kvp.Length == 2 )
					{
						try
						{
							// Enum.Parse is case-sensitive and also accepts numeric text. An
							// unknown name throws; the error is reported through
							// Failure.DoException and the loop carries on.
							Criterions key = (Criterions) Enum.Parse( typeof( Criterions ), kvp[0] );
							_attributeMapping[key] = kvp[1];
						}
						catch ( Exception e )
						{
							Failure.DoException( e, "Error reading attribute mapping" );
						}
					}
				}
			}
		}

		internal DirectoryServiceInfo GetDirectoryServiceInfo()
		{
			// Starts with no flags; each pair of views adds one capability when either its alias
			// or its name is set. For example, setting only ViewNameNumberResolution gives
			// PhoneNumberResolution alone.
			DirectoryServiceCapabilities caps = 0;

			if ( !String.IsNullOrEmpty( ViewAliasNumberResolution ) || !String.IsNullOrEmpty(ViewNameNumberResolution) )
				caps |= DirectoryServiceCapabilities.PhoneNumberResolution;

			if ( !String.IsNullOrEmpty( ViewAliasNameResolution ) || !String.IsNullOrEmpty( ViewNameNameResolution ) )
				caps |= DirectoryServiceCapabilities.NameLookup;

			// A configuration named Main gets the id LN-Main; a null name gives LN-.
			string serviceId = String.Format( "LN-{0}", ConfigurationName );

			return new DirectoryServiceInfo( ConfigurationName, serviceId, _notesImage, caps, serviceEnabled );
		}
	}
}
