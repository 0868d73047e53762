using System;
using System.Text;
using System.Security.Cryptography;

namespace Siemens.OptiClient.Config
{
    /// <summary>
    /// Supply static function for caluculating a hash value of a given string
    /// </summary>
	public class Hash
	{
		#region [GetHashString]

		/// <summary>
		/// Returns Base64 of a 16-byte MD5 digest (24 chars), or of a 20-byte SHA-1 digest (28
		/// chars) after fallback, so stored values are comparable only when produced by the same
		/// algorithm.
		/// </summary>
		public static string GetHashString(String sSource)
		{
            //Encode the string:
            UnicodeEncoding asciiEncoding = new UnicodeEncoding();
            // UnicodeEncoding yields UTF-16 little-endian, two bytes per char, without a byte
            // order mark; changing the encoding changes every stored hash.
            byte[] bTmpSource = asciiEncoding.GetBytes(sSource);

            //MD5 can crash with InvalidOperationException "SHA1Managed..."
            //   - if the framwork is load in the 1.0v  and the Application is .NET 1.0.3205
            byte[] arrayHash = null;
            try
            {   //Compute the MD5 hash:
                MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
                arrayHash = md5Hasher.ComputeHash(bTmpSource);
            }
            catch (InvalidOperationException)
            {
                // WriteTraceAlways skips the Active check, so it is tested here instead.
                if (Siemens.Diagnostics.Trace.Active)
                {
                    TraceHelper.WriteTraceAlways("Got an 'InvalidOperationException' while initializing 'MD5CryptoServiceProvider' --> Using SHA1 instead");
                }
                // Only InvalidOperationException triggers the fallback; other exceptions
                // propagate.
                SHA1CryptoServiceProvider oHasher = new SHA1CryptoServiceProvider();
                arrayHash = oHasher.ComputeHash(bTmpSource);
            }
            //Return the hash-based string:
            return Convert.ToBase64String(arrayHash);
		}
		#endregion
	}

    /// ----------------------------------------------------------------------------------
    /// <summary>
    /// A private trace utility class
    /// </summary>
    class TraceHelper
    {
        /// <summary>
        /// Private constructor prevents instances; only the static members are used.
        /// </summary>
        private TraceHelper() { }

        internal static void WriteTrace(string sText)
        {
            if (Siemens.Diagnostics.Trace.Active)
                Siemens.Diagnostics.Trace.WriteLine(sText, "CONFG");
        }

        internal static void WriteTraceAlways(string sText)
        {
            Siemens.Diagnostics.Trace.WriteLine(sText, "CONFG");
        }
    }
}
