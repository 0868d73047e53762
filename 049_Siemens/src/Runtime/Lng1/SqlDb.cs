/*
 * Adds localized text entries to a SQL Server database through a stored procedure, using a
 * connection string read once from an INI file. The static constructor loads the connection string
 * with GetPrivateProfileString. Add validates its input, calls the procedure, and reports problems
 * through Failure.DoDevelopmentRequest instead of throwing.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Runtime.InteropServices;
using System.Data;
using Siemens.Diagnostics;

namespace Siemens.Runtime.Lng1
{
    class SqlDb
	{
        /// <summary>
        /// Buffer size in characters for GetPrivateProfileString; longer values are cut off.
        /// </summary>
        private const int MAX_ENTRY = 32768; // max return entry for GetIniItem
        private static string m_sDb;
        private static string m_sPath1;

        [DllImport("KERNEL32.DLL")]
		private static extern int WritePrivateProfileString(string lpApplicationName,string lpKeyName,string lpString, string lpFileName);

		[DllImport("KERNEL32.DLL")]
		private static extern int GetPrivateProfileString(string lpApplicationName,string lpKeyName, string lpDefault, 
			StringBuilder lpReturnedString, int nSize, string lpFileName);

        static SqlDb()
        {
            // A missing file or key yields the empty default, which makes Add a silent no-op.
            m_sDb = GetIniItem("SQL", "SQL", "", "C:\\SQL.INI");
            m_sPath1 = Application.AppPath;
        } // SqlDb


        public static void Add(
            string sAssId,
            string sTopicId,
            string sKeyId,
            string sText,
            int iWidth)
        {
            try
                {
                // All four strings must be non-empty; a null or empty one is reported and nothing
                // is written. iWidth is not checked.
                if (sAssId == null || sAssId.Length == 0 ||
                    sTopicId == null || sTopicId.Length == 0 ||
                    sKeyId == null || sKeyId.Length == 0 ||
                    sText == null || sText.Length == 0)
                    {
                    Failure.DoDevelopmentRequest("Fehler bei LngString");
                    return;
                    }
                // With no database configured, Add returns without reporting anything.
                if (string.IsNullOrEmpty(m_sDb))
                    {
                    return;
                    }
                SqlConnection objConnection = new SqlConnection(m_sDb);
                SqlCommand objcommandObj = new SqlCommand();
                objcommandObj.Connection = objConnection;
                objcommandObj.CommandType = CommandType.StoredProcedure;
                objcommandObj.CommandText = "TextAdd";
                objcommandObj.Parameters.Add(new SqlParameter("@AssId", SqlDbType.VarChar, 120)).Value =sAssId;
                objcommandObj.Parameters.Add(new SqlParameter("@TopicId", SqlDbType.VarChar, 120)).Value =sTopicId;
                objcommandObj.Parameters.Add(new SqlParameter("@KeyId", SqlDbType.VarChar, 240)).Value =sKeyId;
                objcommandObj.Parameters.Add(new SqlParameter("@D", SqlDbType.VarChar, 2000)).Value =sText;
                objcommandObj.Parameters.Add(new SqlParameter("@Width", SqlDbType.Int)).Value = iWidth;
                objcommandObj.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
                // The connection is open only around the single call. Any SQL error, including one
                // from Open, lands in the catch, which passes sText along as context.
                objConnection.Open();
                objcommandObj.ExecuteNonQuery();
                objConnection.Close();
                }
            catch (Exception exc)
                {
                Failure.DoDevelopmentRequest(exc, sText);
                }
        } // Add



		private static string GetIniItem(string section, string key, string defVal, string sFilename) 
		{
			// GetPrivateProfileString writes up to MAX_ENTRY characters including the terminator
			// and falls back to defVal when the section or key is missing; its return value is
			// ignored.
			StringBuilder tmp = new StringBuilder(MAX_ENTRY);
			GetPrivateProfileString(section, key, defVal, tmp, MAX_ENTRY, sFilename);
			return tmp.ToString();
		} // GetIniItem


		private static bool WriteIniItem(string section, string key, string value, string sFilename)
		{
			int ret = 0;
			ret = WritePrivateProfileString(section, key, value, sFilename);
			// WritePrivateProfileString returns zero on failure, so any non-zero result maps to
			// true.
			return !(ret == 0);
		} // WriteIniItem
	} // SqlDb
} // Siemens.Runtime.Lng1
