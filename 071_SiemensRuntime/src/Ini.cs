using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;


namespace Siemens.Runtime
{
	/// <summary>
	/// This module provides INI functions like INI API of Windows.
	/// </summary>
	public sealed class Ini
	{
		/// <summary>
		/// Size in characters of every read buffer; a value longer than this comes back cut short.
		/// </summary>
		private const int MAX_ENTRY = 2048;

		[DllImport("KERNEL32.DLL", EntryPoint="GetPrivateProfileIntW", CharSet=CharSet.Auto)]
		private static extern int GetPrivateProfileInt(string lpApplicationName, 
			string lpsKeyName, int nDefault, string lpFileName);
		[DllImport("KERNEL32.DLL", EntryPoint="WritePrivateProfileStringW", CharSet=CharSet.Auto)]
		private static extern int WritePrivateProfileString(string lpApplicationName,
			string lpsKeyName, string lpString, string lpFileName);
		[DllImport("KERNEL32.DLL", EntryPoint="GetPrivateProfileStringW", CharSet=CharSet.Auto)]
		private static extern int GetPrivateProfileString(string lpApplicationName,
			string lpsKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
		[DllImport("KERNEL32.DLL", EntryPoint="GetPrivateProfileSectionNames", CharSet=CharSet.Auto)]
		private static extern int GetPrivateProfileTopicNames([Out] char[] lpReturnBuffer, 
			int nSize, string lpFileName);
		[DllImport("KERNEL32.DLL", EntryPoint="WritePrivateProfileSectionW", CharSet=CharSet.Auto)]
		private static extern int WritePrivateProfileTopic(string lpAppName, string lpString, string lpFileName);

		/// <summary>
		/// Private constructor to prohibit an instantiation of a static class.
		/// </summary>
		private Ini()
		{
		}

		/// <summary>
		/// Deletes an item that is identified by the topic and the key.
		/// </summary>
		/// <param name="sTopic">The name of a valid section.</param>
		/// <param name="sKey">The name of a valid key.</param>
		/// <param name="sFilename">The name of the initialization file.</param>
		/// <returns>
		/// 	<b>TRUE</b> if successful. 
		///		<b>FALSE</b> if there is an error.
		/// </returns>
		public static bool DeleteItem(string sTopic, string sKey, string sFilename)
		{
			// A null value tells WritePrivateProfileString to remove the key instead of writing
			// it.
			return WritePrivateProfileString(sTopic, sKey, null, sFilename) != 0;
		}

		/// <summary>
		/// Deletes an item that is identified by the topic and all its keys and corresponding values.
		/// </summary>
		/// <param name="sTopic">The name of the topic to delete.</param>
		/// <param name="sFilename">The name of the initialization file.</param>
		/// <returns>
		/// 	<b>TRUE</b> if successful. 
		///		<b>FALSE</b> if there is an error.
		/// </returns>
		public static bool DeleteTopic(string sTopic, string sFilename)
		{
			// A null string tells WritePrivateProfileSection to remove the whole section with all
			// its keys.
			return WritePrivateProfileTopic(sTopic, null, sFilename) != 0;
		}

		/// <summary>
		/// Gets all of the available sections in a private initialization file.
		/// </summary>
		/// <param name="sFilename">The name of the initialization file.</param>
		/// <returns>
		/// An array that contains the sections' names. If unsuccessful, an empty array is returned.
		/// </returns>
		public static string[] GetTopics(string sFilename)
		{
			try
			{
				// The buffer is a char array of MAX_ENTRY characters for the call to fill.
				char[] acReturnBuffer = new char[MAX_ENTRY];
				// The section list is returned as names separated by null characters, and the
				// count excludes the final terminator.
				int iReadNoOfChars = GetPrivateProfileTopicNames(acReturnBuffer, MAX_ENTRY, sFilename);
				// Dropping the last character removes the trailing separator before splitting on
				// the null character. With zero characters read the length becomes -1, the string
				// constructor throws and the catch returns an empty array.
				return new string(acReturnBuffer, 0, iReadNoOfChars - 1).Split(new char[1]);
			}
			catch
			{
				return new string[] { };
			}
		}

		/// <summary>
		/// Reads a string from the specified section in the referenced initialization file.
		/// </summary>
		/// <param name="sTopic">The name of the section containing the key name.</param>
		/// <param name="sKey">The name of the key to be looked up.</param>
		/// <param name="sDefault">The return value if the key name cannot be found in the initialization file.</param>
		/// <param name="sFilename">The name of the initialization file.</param>
		/// <returns>
		/// The string following the specified key name in the specified initialization file.
		/// If the key is not found, the return value is the specified default value.
		/// </returns>
		public static string ReadItem(string sTopic, string sKey, string sDefault, string sFilename)
		{
			StringBuilder ReturnBuffer = new StringBuilder(MAX_ENTRY);
			// If the key or section is missing, the default value is copied into the buffer, so
			// the result is never the raw empty buffer.
			GetPrivateProfileString(sTopic, sKey, sDefault, ReturnBuffer, MAX_ENTRY, sFilename);
			return ReturnBuffer.ToString();
		}

		/// <summary>
		/// Copies the specified string into the specified topic in the referenced initialization file.
		/// </summary>
		/// <param name="sTopic">The name of the topic to which the string is to be copied.</param>
		/// <param name="sKey">The name of the key that is associated with a string.</param>
		/// <param name="sValue">The string to be written to the file.</param>
		/// <param name="sFilename">The name of the initialization file.</param>
		/// <returns>
		/// 	<b>TRUE</b> if new tem succeeded
		///		<b>FALSE</b> if new tem did not succeed
		/// </returns>
		public static bool WriteItem(string sTopic, string sKey, string sValue, string sFilename)
		{
			return WritePrivateProfileString(sTopic, sKey, sValue, sFilename) != 0;
		}

		/// <summary>
		/// Creates a new ini-file.
		/// </summary>
		/// <param name="sFileName">The name of the new file.</param>
		/// <returns>Always <b>TRUE</b>.</returns>
		public static bool CreateFile(string sFileName)
		{
			// Passing false overwrites any existing file. The Unicode encoding writes a byte order
			// mark, which makes the Windows profile functions read and write the file as UTF-16.
			StreamWriter sw = new StreamWriter(sFileName, false, Encoding.Unicode);
			sw.Write("");
			sw.Close();
			// Failures are thrown by StreamWriter, so the method never returns false.
			return true;
		}
	}
}
