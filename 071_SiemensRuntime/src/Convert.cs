using System;
using System.Globalization;
using System.Text;

namespace Siemens.Runtime
{
	/// <summary>
	/// Conversions that give a default instead of throwing on bad input. Files that also import
	/// System must name this class fully or through an alias, because System.Convert has the
	/// same name.
	/// </summary>
	public static class Convert
	{
		/// <summary>
		/// Like ToInt(sValue, 0).
		/// </summary>
		public static int ToInt(string sValue)
		{
			return ToInt(sValue, 0);
		}

		/// <summary>
		/// Reads a decimal integer such as " -12 " (invariant culture); null, empty or invalid text
		/// and values beyond Int32 give iDefault.
		/// </summary>
		public static int ToInt(string sValue, int iDefault)
		{
			int iValue;

			if (sValue != null  &&  int.TryParse(sValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
			{
				return iValue;
			}

			return iDefault;
		}

		/// <summary>
		/// Base64 of the UTF-8 bytes, e.g. "abc" gives "YWJj"; null or empty gives "".
		/// </summary>
		public static string ToBase64(string sText)
		{
			if (string.IsNullOrEmpty(sText)) return "";

			return global::System.Convert.ToBase64String(Encoding.UTF8.GetBytes(sText));
		}

		/// <summary>
		/// Reverses ToBase64, e.g. "YWJj" gives "abc"; null, empty or invalid Base64 gives "".
		/// </summary>
		public static string FromBase64(string sBase64)
		{
			if (string.IsNullOrEmpty(sBase64)) return "";

			try
			{
				return Encoding.UTF8.GetString(global::System.Convert.FromBase64String(sBase64.Trim()));
			}
			catch (FormatException)
			{
				return "";
			}
		}
	} // class Convert

}
