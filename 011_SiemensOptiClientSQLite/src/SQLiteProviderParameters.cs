/*
 * Holds the serialized list of SQLite directory service entries and builds descriptions of them
 * for the host. LoadDefaultDB finds the install path in the registry and builds two default
 * database paths. For each path it creates tables where needed and adds a new enabled entry when
 * no existing entry points at that file. While the option control exists, descriptions come from
 * it; otherwise they are built from the stored entries, which loads each database's settings.
 */
#region Usings

using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using Siemens.Diagnostics;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Serialization;

#endregion

namespace Siemens.OptiClient.SQLite
{
    public class SQLiteProviderParameters : DirectoryProviderParameter
    {
        /// <summary>
        /// Untyped list whose elements are cast to SQLiteDirectoryServiceParameters wherever it is
        /// read.
        /// </summary>
        private readonly ArrayList _sqliteServices = new ArrayList();

        /// <summary>
        /// Set by CreateOptionControls and cleared again when the control's handle is destroyed.
        /// </summary>
        private SQLiteDirectoryOptionControl _optionControl;

        #region Overrides

        public override Serialization.OptionControl[] CreateOptionControls()
        {
            _optionControl = new SQLiteDirectoryOptionControl(this);
            _optionControl.HandleDestroyed += delegate { _optionControl = null; };
            return new Serialization.OptionControl[] { _optionControl };
        }

        #endregion
        #region Properties

        [CollectionElementType(typeof (SQLiteDirectoryServiceParameters))]
        [SerializeAttribute(StorageRelevancy.RoamingData)]
        public ArrayList SQLiteServices
        {
            get { return _sqliteServices; }
        }

        #endregion

        #region Public Methods

        public override IEnumerable<DirectoryServiceInfo> GetDirectoryServiceInfos()
        {
            // While the option control exists, descriptions come from the control instead of the
            // stored entries.
            if (_optionControl != null)
            {
                foreach (DirectoryServiceInfo info in _optionControl.GetDirectoryServiceInfos())
                {
                    yield return info;
                }
            }
            else
            {
                foreach (SQLiteDirectoryServiceParameters serviceParameters in _sqliteServices)
                {
                    yield return serviceParameters.GetDirectoryServiceInfo();
                }
            }
        }

        public void LoadDefaultDB()
        {
            string dbFilePath = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Siemens\Openscape"))
            {
                if (key != null) dbFilePath = (string)key.GetValue("optiClientAppPath");
            }

            // getPath receives null when the registry key or value is missing.
            string db_file = SQLiteDirectoryOptionControl.getPath(dbFilePath, "sametime");
            
            TestAndCreateServiceParameters(Localization.ServiceName_Sametime, db_file);
            // The second path is built by replacing the first database name with the second one
            // wherever it appears in the first path.
            db_file = db_file.Replace("sametime", "outlook");
            TestAndCreateServiceParameters(Localization.ServiceName_Outlook, db_file);

        }

        /// <summary>
        /// Adds an entry for a database file if no entry uses that file yet, and gives it a unique
        /// name. For example, with entries "X" and "X(1)" in that order, the name "X" becomes
        /// "X(1)" and then "X(1)(2)" in one pass, and the next pass finds no match.
        /// </summary>
        private void TestAndCreateServiceParameters(string name, string db_file)
        {
            if (Trace.Active)
            {
                Trace.WriteLine("TestAndCreateServiceParameters (E) - name: " + name + "DB File: " + db_file, "");
            }
            SQLiteDBConnector connector = new SQLiteDBConnector(db_file);
            // Tables are created only when all three are missing and the path ends with
            // outlook.db3; the other default database is never created here.
            if (connector.hasTable("contacts") == false && connector.hasTable("numbers") == false && connector.hasTable("settings") == false && db_file.EndsWith("outlook.db3"))
            {
                Trace.WriteLine("TestAndCreateServiceParameters - Create Data tables", "");
                // Create database file
                System.Data.DataTable dataTable = new System.Data.DataTable();
                if (!string.IsNullOrEmpty(db_file))
                {
                    using (System.Data.SQLite.SQLiteConnection m_dbConnection = new System.Data.SQLite.SQLiteConnection("Data Source=" + db_file, true))
                    {
                        using (System.Data.SQLite.SQLiteCommand command = m_dbConnection.CreateCommand())
                        {
                            // Columns are declared without types; UID and SHORTUID in contacts and
                            // NUMBER in numbers are unique.
                            string sql = "CREATE TABLE contacts (FIRSTNAME, LASTNAME, FULLNAME, UID UNIQUE, SHORTUID UNIQUE, ADDRESS, CITY, CNT, COMPANY, COUNTRY, DEPARTMENT, HOMEPAGE, ROOMNUMBER, STATE, ZIPCODE,XML, CONTACT, TITLE, LOCATION, MAIL)";
                            m_dbConnection.Open();
                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                            sql = "CREATE TABLE numbers (NUMBER UNIQUE,UID, SHORTUID, NUMBERNORMALIZED)";
                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                            sql = "CREATE TABLE settings (Key unique, value)";
                            command.CommandText = sql;
                            command.ExecuteNonQuery();

                            m_dbConnection.Close();
                        }
                    }
                }
            }
            // A new connector checks the tables again, so tables created just above count as well.
            connector = new SQLiteDBConnector(db_file);
            if (connector.hasTable("contacts") && connector.hasTable("numbers") && connector.hasTable("settings"))
            {
                Trace.WriteLine("TestAndCreateServiceParameters - Test database files", "");
                bool dbExists = false;

                foreach (SQLiteDirectoryServiceParameters additionalParameters in SQLiteServices)
                {
                    Trace.WriteLine("serviceParameters.DB_File: " + additionalParameters.DB_File, "");
                    // Paths are compared trimmed and case-insensitively.
                    if (db_file.Trim().ToLower().Equals(additionalParameters.DB_File.Trim().ToLower()))
                    {
                        dbExists = true;
                    }
                }


                // An existing entry for the same file stops a second one from being added, so
                // repeated calls add nothing new.
                if (!dbExists)
                {
                    int n = 1;
                    bool nameExists;
                    do
                    {
                        nameExists = false;
                        foreach (SQLiteDirectoryServiceParameters additionalParameters in SQLiteServices)
                        {
                            if (name.Trim().ToLower().Equals(additionalParameters.Name.Trim().ToLower()))
                            {
                                nameExists = true;
                                // The counter n keeps rising across passes, so each clash appends
                                // a higher number to the clashing entry's name.
                                name = additionalParameters.Name + string.Format("({0})", n++);
                            }
                        }
                    } while (nameExists);

                    SQLiteDirectoryServiceParameters parameters = new SQLiteDirectoryServiceParameters();
                    parameters.Name = name;
                    parameters.DB_File = db_file;
                    // Each new entry gets a fresh GUID text, which the provider later compares
                    // with each service's ConfigId.
                    parameters.ExternalSource = "SQLite:" + System.Guid.NewGuid();
                    parameters.serviceEnabled = true;
                    SQLiteServices.Add(parameters);
                }
            }
            if (Trace.Active)
            {
                Trace.WriteLine("TestAndCreateServiceParameters (L)", "");
            }
        }
        #endregion
    }
}
