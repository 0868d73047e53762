using System.Xml;

namespace Siemens.Windows.Serialization
{
	/// <summary>
	/// One style element from a Resources block. Lookups fall back along BasedOn.
	/// </summary>
	internal class XamlStyle
	{
		private XmlElement		m_xamlStyleNode		= null;
		private XamlStyle		m_xamlBasedOn		= null;

		public XamlStyle( XmlElement xamlStyleNode )
		{
			m_xamlStyleNode = xamlStyleNode;
		}

		public string Name
		{
			get
			{
				// Only the prefixed "def:Name" attribute names a style. Without it the style is
				// stored under "".
				if ( m_xamlStyleNode.Attributes[ "def:Name" ] != null )
				{
					return m_xamlStyleNode.Attributes[ "def:Name" ].Value;
				}
				return "";
			}
		}

		public XamlStyle BasedOn
		{
			// --- get the based on style if availabel
			get
			{
				return m_xamlBasedOn;
			}
			set
			{
				m_xamlBasedOn = value;
			}
		}

		/// <summary>
		/// Own attributes override the BasedOn style. The setter only changes attributes present on
		/// this style.
		/// </summary>
		public string this[ string propertyName ]
		{
			get
			{
				if ( m_xamlStyleNode == null ) return null;

				// --- valus is set inside XAML element which is base of this style
				if ( m_xamlStyleNode.Attributes[ propertyName ] != null )
				{
					return m_xamlStyleNode.Attributes[ propertyName ].Value;
				}

				// --- based on another style
				if ( m_xamlBasedOn != null )
				{
					return m_xamlBasedOn[ propertyName ];
				}

				// -- not available		
				return null;
			}
			set
			{
				if ( m_xamlStyleNode.Attributes[ propertyName ] != null )
				{
					m_xamlStyleNode.Attributes[ propertyName ].Value = value;
				}
			}
		}

	}
}
