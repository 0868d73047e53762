/*
 * Wraps one XML element of the XAML tree and parses it once, when the node is assigned. Child
 * elements become nested XamlElement objects, a Resources child becomes the style collection, Code
 * definitions supply source and reference names, and text becomes the default value. Values come
 * from attributes, falling back to the element's style. References are pooled on the root through
 * the Parent link.
 */
using System;
using System.Xml;
using System.Collections;

namespace Siemens.Windows.Serialization
{
	internal class XamlElement
	{
		private const string c_sTagCodeName							= "Code";
		private const string c_sTagCodeReferenceName				= "Reference";

        private XmlElement              m_xmlElementNode    = null;
		private XamlStyles				m_xamlStyles;
		private XamlStyle				m_xamlStyle			= null;
		private Hashtable				m_ChildElements		= new Hashtable();
		private string					m_sDefaultValue		= "";
		private string					m_sCode				= "";

		private ArrayList				m_aReferences		= new ArrayList();
		private XamlElement				m_xamlParent		= null;

		public XamlElement( XmlElement xmlElementNode )
		{
			XmlElementNode = xmlElementNode;
		}

		public XamlElement( XmlElement xmlElementNode, XamlStyles xamlStyles )
		{
			XmlElementNode = xmlElementNode;
			this.XamlStyles = xamlStyles;
		}

		public string Name
		{
			get
			{
				return this["Name"];
			}
		}

		public string QualifiedName
		{
			get
			{
				if ( m_xmlElementNode != null )
				{
					return m_xmlElementNode.NamespaceURI + "." + m_xmlElementNode.LocalName;
				}
				return "";
			}
		}

		public string Namespace
		{
			get
			{
				if ( m_xmlElementNode != null )
				{
					return m_xmlElementNode.NamespaceURI;
				}
				return "";
			}
		}

		/// <summary>
		/// An attribute wins; otherwise the style is asked, which falls back along its BasedOn
		/// chain. The result is null when neither has the name, and the setter changes only values
		/// that already exist.
		/// </summary>
		public string this[ string propertyName ]
		{
			get
			{
				if ( m_xmlElementNode == null ) return null;

				// --- valus is set inside XAML element
				if ( m_xmlElementNode.Attributes[ propertyName ] != null )
				{
					return m_xmlElementNode.Attributes[ propertyName ].Value;
				}

				// --- value is given by style
				if ( m_xamlStyle != null )
				{
					return m_xamlStyle[ propertyName ];
				}

				// -- not available		
				return null;
			}
			set
			{
				if ( m_xmlElementNode.Attributes[ propertyName ] != null )
				{
					m_xmlElementNode.Attributes[ propertyName ].Value = value;
				}
				// --- update within style
				else if ( m_xamlStyle != null && m_xamlStyle[ propertyName ] != null )
				{
					m_xamlStyle[ propertyName ] = value;
				}
			}
		}

		public string DefaultValue
		{
			get
			{
				return m_sDefaultValue;
			}
		}

		public XamlStyles XamlStyles 
		{
			get
			{
				return m_xamlStyles;
			}
			// Only the first non-null collection is kept. Each assignment re-reads the style
			// attribute with braces removed, so "{Big}" finds style Big.
			set
			{
				// --- targtet already available
				if ( m_xamlStyles == value )
				{
					return;
				}

				// --- first time
				if ( m_xamlStyles == null )
				{
					m_xamlStyles = value;
				}

				foreach ( XmlAttribute xmlAttribute in m_xmlElementNode.Attributes )
				{
					if ( xmlAttribute.LocalName.ToLower() == "style" )
					{
						string styleName	 = xmlAttribute.Value;
						styleName			 = styleName.Replace("{", "");
						styleName			 = styleName.Replace("}", "");

						m_xamlStyle	= m_xamlStyles[ styleName ];

						// --- done
						return;
					}
				}
			}
		}

		private XmlElement XmlElementNode 
		{ 
			set
			{
				// --- targtet already available
				if ( m_xmlElementNode == value )
				{
					return;
				}

				m_xmlElementNode	= value;

				if ( m_xmlElementNode != null )
				{
					// --- create/read child nodes, default values and attributes
					try
					{
						foreach ( XmlNode childNode in m_xmlElementNode.ChildNodes )
						{
							XmlElement xmlElementNode = childNode as XmlElement;
							if ( xmlElementNode != null )
							{
								// For element Form this matches Form.Resources; children read
								// before it were built with whatever collection was set then.
								if ( childNode.LocalName == m_xmlElementNode.LocalName + ".Resources" )
								{
									XamlStyles = new XamlStyles( xmlElementNode );
								}
								else if ( childNode.NamespaceURI == "Definition" )
								{
									// -- definitions
									if ( childNode.LocalName == c_sTagCodeName )
									{
										foreach ( XmlNode sourceNode in childNode.ChildNodes )
										{
											// The first CDATA section ends the scan, so Reference
											// elements after it are not read.
											if ( sourceNode as XmlCDataSection != null )
											{
												// --- get code and go out of this node
												this.Code = sourceNode.Value;
												break;
											}
											else if ( sourceNode as XmlElement != null )
											{
												if ( sourceNode.LocalName == c_sTagCodeReferenceName )
												{
													// --- get reference
													this.References.Add( sourceNode.InnerText );
												}
											}
										}
									}
								}
								else
								{
									XamlElement xamlElement = new XamlElement( xmlElementNode, m_xamlStyles );
									xamlElement.Parent = this;

									string name = xamlElement.Name;
									// Keys must be unique: a repeated or missing name gets the
									// smallest free number appended, so a second "ok" is stored as
									// "ok1" and a nameless child as "1". The element's Name itself
									// is unchanged.
									if ( name == null || name == "" || m_ChildElements.Contains(name))
									{
										int a = 1;
										while ( m_ChildElements.Contains( name + a.ToString() ) ) a++;
										name += a.ToString();
	
									}
									m_ChildElements.Add( name, xamlElement );
								}
							}
							else
							{
								// Any non-element child overwrites the default value, so the last
								// one wins.
								m_sDefaultValue = childNode.Value;
							}
						}
					}
					catch ( Exception  e )
					{
						Trace.WriteLine("XamlElement.XmlElementNode: exception: " + e.Message );
					}
				}
				else
				{
					m_xmlElementNode	= null;
					m_xamlStyles		= null;
					m_xamlStyle			= null;
					m_ChildElements		= new Hashtable();
				}
			}
		}

		public XamlElement[] Elements
		{
			get
			{
				// Order follows Hashtable enumeration, not document order.
				XamlElement [] xamlElements = new XamlElement[m_ChildElements.Count];
				int i = 0;
				foreach ( DictionaryEntry entry in m_ChildElements )
				{
					xamlElements[i++]	= entry.Value as XamlElement;
				}
				return xamlElements;
			}
		}

		public string Code
		{
			get
			{
				if ( m_sCode != null && m_sCode != "" )
				{
					return m_sCode;
				}
				return "";
			}
			set
			{
				m_sCode = value;
			}
		}

		public ArrayList References
		{
			get
			{
				if ( m_xamlParent != null )
				{
					return m_xamlParent.References;
				}
				return m_aReferences;
			}
		}

		public XamlElement Parent
		{
			get
			{
				return m_xamlParent;
			}
			// Code is parsed during construction, before Parent is set, so handing the local
			// references to the parent here is what lifts them to the root.
			set
			{
				m_xamlParent = value;
				if ( m_xamlParent != null && m_aReferences != null )
				{
					m_xamlParent.References.AddRange( m_aReferences );
				}
				m_aReferences = null;
				
			}
		}
	}
}
