using System;
using System.Data;
using System.Data.SQLite;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.SQLite
{
    /// <summary>
    /// Reads the tables of one SQLite contact database (.db3): contacts, numbers and the
    /// key/value settings table. A file that is missing or cannot be read gives no tables.
    /// </summary>
    public class SQLiteDBConnector
    {
        private readonly string _dbFile;

        public SQLiteDBConnector(string dbFile)
        {
            _dbFile = dbFile;
        }

        /// <summary>
        /// True when the database file exists and holds the table.
        /// </summary>
        public bool hasTable(string table)
        {
            if (string.IsNullOrEmpty(_dbFile) || !System.IO.File.Exists(_dbFile))
            {
                return false;
            }
            using (SQLiteConnection connection = Open())
            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = "select count(*) from sqlite_master where type = 'table' and name = @name collate nocase";
                command.Parameters.AddWithValue("@name", table);
                return System.Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// The rows of the query; an empty table when the query fails.
        /// </summary>
        public DataTable getDataTable(string sql)
        {
            DataTable table = new DataTable();
            try
            {
                using (SQLiteConnection connection = Open())
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                TW("getDataTable failed: {0} - {1}", sql, ex.Message);
            }
            return table;
        }

        /// <summary>
        /// The value stored under the key in the settings table (text or image bytes); null when
        /// there is none.
        /// </summary>
        public object getSettingValue(string key)
        {
            using (SQLiteConnection connection = Open())
            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = "select value from settings where key = @key";
                command.Parameters.AddWithValue("@key", key);
                object value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        /// <summary>
        /// Stores the value under the key in the settings table.
        /// </summary>
        public void setSettingValue(string key, string value)
        {
            using (SQLiteConnection connection = Open())
            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = "insert or replace into settings (key, value) values (@key, @value)";
                command.Parameters.AddWithValue("@key", key);
                command.Parameters.AddWithValue("@value", value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Rotates each printable ASCII character by 47 places, e.g. "abc" gives "234"; applied
        /// twice it gives the text back. Other characters stay as they are.
        /// </summary>
        public string rot47(string text)
        {
            if (text == null)
            {
                return null;
            }
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= '!' && chars[i] <= '~')
                {
                    chars[i] = (char)('!' + (chars[i] - '!' + 47) % 94);
                }
            }
            return new string(chars);
        }

        private SQLiteConnection Open()
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + _dbFile, true);
            connection.Open();
            return connection;
        }

        private static void TW(string format, params object[] args)
        {
            if (Trace.Active)
            {
                Trace.WriteLine(string.Format(format, args), "SQLiteProvider");
            }
        }
    }
}
