/*
 * Keeps named XamlStyle objects in a Hashtable. From a resources node, each child element becomes
 * one style keyed by its def:Name. With duplicate names, Add keeps the first while the indexer
 * setter overwrites. A node is accepted only if "Resources" occurs at or after its last dot, as in
 * Form.Resources; otherwise the collection stays empty.
 */
using System;
using System.Xml;
using System.Collections;

namespace Siemens.Windows.Serialization
{
	internal class XamlStyles
	{
		internal const string					TagName				= "Resources";

		private Hashtable						m_aStyles			= new Hashtable();

		public XamlStyles()
		{
		}

		public XamlStyles( XmlElement xamlStylesNode )
		{
			SetStyles( xamlStylesNode );
		}

		public XamlStyle this[ string xamlStyleName ]
		{
			get
			{
				// --- get style by name
				return m_aStyles[ xamlStyleName ] as XamlStyle;
			}
			set
			{
				// --- update index by name
				if ( m_aStyles.Contains( xamlStyleName ) )
				{
					// --- overwrite 
					m_aStyles[ xamlStyleName ] = value;
				}
				// --- else add
				else
				{
					m_aStyles.Add( xamlStyleName, value );
				}
			}
		}

		public void Add( XamlStyle xamlStyle )
		{
			if ( m_aStyles.Contains( xamlStyle.Name ) == false )
			{
				m_aStyles.Add( xamlStyle.Name, xamlStyle );
			}
		}

		private void SetStyles( XmlElement xamlStylesNode )
		{
			// --- check if node is a known node
			if ( xamlStylesNode == null || xamlStylesNode.Name.IndexOf( TagName, xamlStylesNode.Name.LastIndexOf('.') ) < 0 )
			{
				return;
			}
		
			foreach ( XmlNode node in xamlStylesNode.ChildNodes ) 
			{
				// --- only elements describe styles
				XmlElement styleElement = node as XmlElement;
				if ( styleElement == null )
				{
					continue;
				}

				XamlStyle xamlStyle = new XamlStyle( styleElement );

				// --- add to list
				this.Add( xamlStyle );
			}
		}

	}
}
