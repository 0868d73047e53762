using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Siemens.OptiClient.Hfa
{
	/// <summary>
	/// Encrypts the passwords the provider stores: AES with a key derived from the provider's
	/// pass phrase, a new IV for every text; the result is Base64 text.
	/// </summary>
	internal static class StringCipher
	{
		private const string PASS_PHRASE = "Siemens.OptiClient.Hfa.Param.Connection";
		private static readonly byte[] s_arrSalt = Encoding.ASCII.GetBytes("HiPath-HFA");
		/// <summary>
		/// Leads every plain text before encryption, so a text that was not made by Encrypt is
		/// recognized on decryption.
		/// </summary>
		private const string MARKER = "HFA1";

		public static string Encrypt(string sPlainText)
		{
			using (Aes aes = CreateAes())
			{
				aes.GenerateIV();
				byte[] arrPlain = Encoding.UTF8.GetBytes(MARKER + sPlainText);
				using (MemoryStream stream = new MemoryStream())
				{
					stream.Write(aes.IV, 0, aes.IV.Length);
					using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						crypto.Write(arrPlain, 0, arrPlain.Length);
						crypto.FlushFinalBlock();
					}
					return System.Convert.ToBase64String(stream.ToArray());
				}
			}
		}

		/// <summary>
		/// Throws when the text is no result of Encrypt.
		/// </summary>
		public static string Decrypt(string sCipherText)
		{
			byte[] arrCipher = System.Convert.FromBase64String(sCipherText);
			using (Aes aes = CreateAes())
			{
				if (arrCipher.Length <= aes.IV.Length)
				{
					throw new CryptographicException("text too short");
				}
				byte[] arrIV = new byte[aes.IV.Length];
				Array.Copy(arrCipher, arrIV, arrIV.Length);
				aes.IV = arrIV;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] arrPlain = decryptor.TransformFinalBlock(arrCipher, arrIV.Length, arrCipher.Length - arrIV.Length);
					string sPlain = Encoding.UTF8.GetString(arrPlain);
					if (!sPlain.StartsWith(MARKER))
					{
						throw new CryptographicException("not encrypted by StringCipher");
					}
					return sPlain.Substring(MARKER.Length);
				}
			}
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(PASS_PHRASE, s_arrSalt, 1000))
			{
				aes.Key = key.GetBytes(32);
			}
			return aes;
		}
	}
}
