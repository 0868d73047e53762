using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Siemens.Runtime
{
	/// <summary>
	/// A communication address with its format, the lower-case URI scheme such as "tel", "sip",
	/// "mailto" or "https". The string form is "format:address;param=value", e.g.
	/// "tel:+498912345" or "mailto:john@example.com".
	/// </summary>
	public class Uri
	{
		/// <summary>
		/// Parses a full or bare URI. "tel:+4989123" and "+4989123" both give format "tel" and
		/// address "+4989123"; "https://host/page" gives format "https" and address "//host/page".
		/// </summary>
		public Uri(string sUri)
		:	this(sUri, "", "")
		{
		}

		/// <summary>
		/// Builds a URI from an address and a format. A scheme in front of the address is taken
		/// as the format when no format is given, and dropped when it equals the given one. When
		/// the address has no "@", the default domain is added, except for "tel" addresses:
		/// ("alice", "SIP", "example.com") gives "sip:alice@example.com".
		/// </summary>
		public Uri(string sAddress, string sFormat, string sDefaultDomain)
		{
			Init(sFormat, sAddress, sDefaultDomain);
		}

		/// <summary>
		/// Builds a URI from its parts, e.g. ("tel", "+4989123", "", "", "John Doe"). The address
		/// is user@domain, or the user alone when the domain is empty. A password only shows in
		/// FullUri.
		/// </summary>
		public Uri(string sFormat, string sUser, string sDomain, string sPassword, string sName)
		{
			Init(sFormat, sUser, sDomain);

			m_sPassword = sPassword == null ? "" : sPassword;
			m_sName     = sName == null ? "" : sName;
		}


		/// <summary>
		/// The lower-case scheme, e.g. "tel", "sip" or "mailto"; empty when it is unknown.
		/// </summary>
		public virtual string Format
		{
			get
			{
				return m_sFormat;
			}
		}

		/// <summary>
		/// The address without scheme and parameters, e.g. "+4989123" or "alice@example.com".
		/// </summary>
		public virtual string Address
		{
			get
			{
				return m_sAddress;
			}
		}

		/// <summary>
		/// The part of Address in front of the "@", or the whole address when it has none.
		/// </summary>
		public string User
		{
			get
			{
				string sAddress = Address == null ? "" : Address;
				int    iAt      = sAddress.IndexOf('@');

				return iAt < 0 ? sAddress : sAddress.Substring(0, iAt);
			}
		}

		/// <summary>
		/// The address as dialled locally, e.g. "3456" for "+49893456"; Address when none was set.
		/// </summary>
		public string Local
		{
			get
			{
				return string.IsNullOrEmpty(m_sLocal) ? Address : m_sLocal;
			}
			protected set
			{
				m_sLocal = value;
			}
		}

		/// <summary>
		/// The display name of the partner; empty when none is known.
		/// </summary>
		public string Name
		{
			get
			{
				return m_sName;
			}
		}

		/// <summary>
		/// The text shown for this URI, which is the display name.
		/// </summary>
		public string Text
		{
			get
			{
				return Name;
			}
		}

		/// <summary>
		/// The complete string form, e.g. "tel:+4989123;normalize=false". Web URIs ("http",
		/// "https") carry their parameters in the query instead: "https://host/page?a=1&amp;b=2".
		/// Without a format this is the address alone.
		/// </summary>
		public string FullUri
		{
			get
			{
				string sFormat  = Format == null ? "" : Format;
				string sAddress = Address == null ? "" : Address;
				var    sb       = new StringBuilder();

				if (sFormat.Length > 0)
				{
					sb.Append(sFormat);
					sb.Append(':');
				}

				if (m_sPassword.Length > 0)
				{
					// The password goes between user and domain: "sip:alice:secret@example.com".
					int iAt = sAddress.IndexOf('@');

					sb.Append(iAt < 0 ? sAddress : sAddress.Substring(0, iAt));
					sb.Append(':');
					sb.Append(m_sPassword);
					if (iAt >= 0) sb.Append(sAddress.Substring(iAt));
				}
				else
				{
					sb.Append(sAddress);
				}

				bool bWeb   = IsWebFormat(sFormat);
				bool bQuery = sAddress.IndexOf('?') >= 0;

				foreach (KeyValuePair<string, string> param in m_listParams)
				{
					if (bWeb)
					{
						sb.Append(bQuery ? '&' : '?');
						bQuery = true;

						sb.Append(Escape(param.Key));
						sb.Append('=');
						sb.Append(Escape(param.Value));
					}
					else
					{
						sb.Append(';');
						sb.Append(Escape(param.Key));

						// A parameter without value is a flag, e.g. ";lr".
						if (param.Value.Length > 0)
						{
							sb.Append('=');
							sb.Append(Escape(param.Value));
						}
					}
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// Sets a parameter that FullUri carries; an existing one of the same name (any case) is
		/// replaced in place.
		/// </summary>
		public void SetParam(string sName, string sValue)
		{
			if (string.IsNullOrEmpty(sName)) return;

			var param = new KeyValuePair<string, string>(sName, sValue == null ? "" : sValue);

			for (int i = 0; i < m_listParams.Count; i++)
			{
				if (string.Compare(m_listParams[i].Key, sName, true) == 0)
				{
					m_listParams[i] = param;
					return;
				}
			}

			m_listParams.Add(param);
		}


		/// <summary>
		/// Splits scheme and ";name=value" parameters off the address (not for web URIs, whose
		/// ";" belongs to the path), gives a bare phone number the format "tel" and completes a
		/// domain-less address with the default domain.
		/// </summary>
		private void Init(string sFormat, string sAddress, string sDefaultDomain)
		{
			string sScheme = sFormat == null ? "" : sFormat.Trim().ToLowerInvariant();
			string sRest   = sAddress == null ? "" : sAddress.Trim();

			Match match = s_regexScheme.Match(sRest);
			if (match.Success)
			{
				string sFound = match.Groups[1].Value.ToLowerInvariant();

				// A different scheme than the given format stays part of the address.
				if (sScheme.Length == 0  ||  sScheme == sFound)
				{
					sScheme = sFound;
					sRest   = match.Groups[2].Value;
				}
			}

			if (!IsWebFormat(sScheme))
			{
				int iParams = sRest.IndexOf(';');
				if (iParams >= 0)
				{
					foreach (string sParam in sRest.Substring(iParams + 1).Split(';'))
					{
						if (sParam.Length == 0) continue;

						int iEquals = sParam.IndexOf('=');
						if (iEquals < 0)
						{
							SetParam(Unescape(sParam), "");
						}
						else
						{
							SetParam(Unescape(sParam.Substring(0, iEquals)), Unescape(sParam.Substring(iEquals + 1)));
						}
					}

					sRest = sRest.Substring(0, iParams).Trim();
				}
			}

			if (sScheme.Length == 0  &&  IsPhoneNumber(sRest))
			{
				sScheme = "tel";
			}

			if (!string.IsNullOrEmpty(sDefaultDomain)  &&  sScheme != "tel"  &&  sRest.Length > 0  &&  sRest.IndexOf('@') < 0)
			{
				sRest = sRest + "@" + sDefaultDomain.Trim();
			}

			m_sFormat  = sScheme;
			m_sAddress = sRest;
		}

		/// <summary>
		/// True for "+49 (89) 123-45", "0049891234" or "**21#": an optional "+" and then digits,
		/// "*" and "#", ignoring blanks and the separators "-./()".
		/// </summary>
		private static bool IsPhoneNumber(string sText)
		{
			string sDialable = s_regexSeparators.Replace(sText, "");

			return s_regexPhoneNumber.IsMatch(sDialable);
		}

		private static bool IsWebFormat(string sFormat)
		{
			return sFormat == "http"  ||  sFormat == "https";
		}

		private static string Escape(string sText)
		{
			return global::System.Uri.EscapeDataString(sText);
		}

		/// <summary>
		/// Invalid escapes are kept as they are.
		/// </summary>
		private static string Unescape(string sText)
		{
			return global::System.Uri.UnescapeDataString(sText);
		}

		/// <summary>
		/// A scheme is a letter followed by letters, digits, "+" or "-", then ":".
		/// </summary>
		private static readonly Regex s_regexScheme      = new Regex(@"^([A-Za-z][A-Za-z0-9+\-]*):(.*)$", RegexOptions.Singleline);
		private static readonly Regex s_regexSeparators  = new Regex(@"[\s\-./()]");
		private static readonly Regex s_regexPhoneNumber = new Regex(@"^\+?[0-9*#]*[0-9][0-9*#]*$");

		private string  m_sFormat   = "";
		private string  m_sAddress  = "";
		private string  m_sPassword = "";
		private string  m_sName     = "";
		private string  m_sLocal    = null;

		private readonly List<KeyValuePair<string, string>> m_listParams = new List<KeyValuePair<string, string>>();
	} // class Uri

}
