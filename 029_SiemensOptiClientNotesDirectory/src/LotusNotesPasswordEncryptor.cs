/*
 * Turns a password into Base64 text by DES-encrypting its characters, and turns that text back
 * into the password, so it can be stored as a string setting. Both methods build the cipher from
 * the same ASCII byte array, used as both key and IV, so only text made by
 * EncryptLotusNotesPassword decrypts back correctly. Null or empty input, and any exception along
 * the way, yield an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Siemens.OptiClient.NotesDirectory
{
	public class LotusNotesPasswordEncryptor
	{
		public static string EncryptLotusNotesPassword( string notesPassword )
		{
			string encryptedPwd = "";

			string orgPassword = notesPassword;

			if ( !String.IsNullOrEmpty(orgPassword) )
			{
				try
				{
					byte[] VI = Encoding.ASCII.GetBytes( "<DESKEY>" );
					DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
					MemoryStream ms = new MemoryStream();
					CryptoStream cs = new CryptoStream( ms, cryptoProvider.CreateEncryptor( VI, VI ), CryptoStreamMode.Write );
					StreamWriter sw = new StreamWriter( cs );
					sw.Write( orgPassword );
					sw.Flush();
					cs.FlushFinalBlock();
					sw.Flush();

					// GetBuffer returns the whole internal array, which can be longer than the
					// bytes written, so only the first ms.Length bytes are encoded.
					encryptedPwd = Convert.ToBase64String( ms.GetBuffer(), 0, (int)ms.Length );
				}
				catch ( Exception )
				{
					encryptedPwd = "";
				}
			}
			
			return encryptedPwd;
		}

		public static string DecryptLotusNotesPassword( string notesPassword )
		{
			string encryptedPwd = notesPassword;

			string orgPassword = "";

			if ( !String.IsNullOrEmpty(encryptedPwd) )
			{
				try
				{
					byte[] VI = Encoding.ASCII.GetBytes( "<DESKEY>" );
					DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
					MemoryStream ms = new MemoryStream( Convert.FromBase64String( encryptedPwd ) );
					CryptoStream cs = new CryptoStream( ms, cryptoProvider.CreateDecryptor( VI, VI ), CryptoStreamMode.Read );
					StreamReader sr = new StreamReader( cs );
					// Disposing the reader also closes the crypto stream beneath it. Invalid
					// Base64 or bad padding throws, and the catch turns that into an empty string.
					orgPassword = sr.ReadToEnd();
					sr.Dispose();
				}
				catch ( Exception )
				{
					orgPassword = "";
				}
			}

			return orgPassword;	
		}
	}
}
