/*
 * Runs the SQLite directory provider. On construction it registers the default databases and
 * builds one directory service per enabled parameter entry. For any database whose settings table
 * is still empty, it starts a thread-pool poll that waits for data and then raises that service's
 * change notification. Start initializes every service before marking the provider connected, and
 * Stopp disposes and clears them. A separate timer routine, started once on a server-connected
 * event, fills missing normalized phone numbers in one database whose path is found through the
 * registry.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.SQLite.Properties;
using Registry = Microsoft.Win32.Registry;
using RegistryKey = Microsoft.Win32.RegistryKey;

#endregion

namespace Siemens.OptiClient.SQLite
{
    /// <summary>
    /// The parameters type named in the attribute is the one the constructor receives and also
    /// hands to the base class.
    /// </summary>
    [Serialization.ParameterAttribute(typeof (SQLiteProviderParameters))]
    [SQLiteProviderDescription]
    public class SQLiteProvider : Provider
    {
        #region Static Methods
        private static void TW(string format, params object[] args)
        {
            if (Trace.Active)
            {
                Trace.WriteLine(string.Format(format, args), "SQLiteProvider");
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Thread-pool callback that returns at once for any state that is not a parameters object.
        /// It returns only once the settings table has rows and an icon is set.
        /// </summary>
        private void DBIsReady(object stateInfo)
        {
            SQLiteDirectoryServiceParameters serviceParameter;
            if (stateInfo is SQLiteDirectoryServiceParameters)
            {
                serviceParameter = ((SQLiteDirectoryServiceParameters)stateInfo);
            } else
            {
                return;
            }

            // Polls every 15 seconds until settings rows exist and an icon is set.
            while (!serviceParameter.TableHasData("settings") || serviceParameter.Icon == null)
            {
                Thread.Sleep(15000);
                // Each round reloads the settings; the reload does nothing again only after one
                // attempt has found rows.
                serviceParameter.LoadDataFromDB();
            }

            if (serviceParameter.TableHasData("settings") && serviceParameter.Icon != null)
            {
                foreach (SQLiteDirectoryService sql in _services)
                {
                    // Services are matched by ConfigId against ExternalSource, which
                    // TestAndCreateServiceParameters sets to a GUID text for each new entry.
                    if (sql.ConfigId.Equals(serviceParameter.ExternalSource))
                    {
                        TW("Database has been loaded. ConfigId: " + sql.ConfigId);
                        sql.ServiceParameters.LoadDataFromDB();
                        // The change notification is queued on its own pool thread instead of
                        // running inside this polling thread.
                        ThreadPool.QueueUserWorkItem(SQLiteDirectoryServiceChanged, sql);
                    }
                }
            }
        }

        private void SQLiteDirectoryServiceChanged(object obj)
        {
            // The cast expects a directory service object, as queued by DBIsReady.
            SQLiteDirectoryService dirService = (SQLiteDirectoryService)obj;
            TW("Event SQLiteDirectoryService service_changed fired");
            dirService.OnServiceChanged(dirService.ServiceParameters);

        }

        #endregion
        /// <summary>
        /// Filled only in the constructor and cleared by Stopp, so a Start after Stopp has no
        /// services to initialize.
        /// </summary>
        private readonly List<SQLiteDirectoryService> _services = new List<SQLiteDirectoryService>();
        private readonly SQLiteProviderParameters _providerParameters;
        /// <summary>
        /// Created on the first server-connected event and kept from then on.
        /// </summary>
        private Timer _normalizeContactsTimer;

        #region Ctor

        public SQLiteProvider(SQLiteProviderParameters parameters)
            : base(parameters)
        {
            _providerParameters = parameters;
            // Default databases are added to the parameter list before the loop, so they get
            // services in the same pass.
            _providerParameters.LoadDefaultDB();
            foreach (SQLiteDirectoryServiceParameters serviceParameter in _providerParameters.SQLiteServices)
            {
                if (serviceParameter.serviceEnabled)
                {
                    serviceParameter.LoadDataFromDB();
                    _services.Add(new SQLiteDirectoryService(this, serviceParameter));
                    // Databases that are not ready yet still get a service now; the poll reloads
                    // and announces them later.
                    if (!serviceParameter.TableHasData("settings"))
                    {
                        ThreadPool.QueueUserWorkItem(DBIsReady, serviceParameter);
                    }


                }
            }

        }

        #endregion

        #region Provider Overrides

        /// <summary>
        /// Every service is initialized before the provider is marked connected and the base start
        /// runs.
        /// </summary>
        public override void Start()
        {
            foreach (SQLiteDirectoryService service in _services)
            {
                service.Init();
            }
            IsConnected = true;
            IsConnected = true;
            base.Start();
        }

        #endregion

        #region Event Handlers

        private void OnConnected()
        {
        }

        private void OnDisconnected()
        {
        }

        private void Instance_ServerConnected(object sender, EventArgs e)
        {
            if (_normalizeContactsTimer == null)
            {
                // The null check keeps a single timer; it fires at once and then every 1000 ms.
                _normalizeContactsTimer = new Timer(normalizeContacts, null, 0, 1000);
            }
        }

        /// <summary>
        /// Any exception is only traced, so a failing round is tried again on the next tick.
        /// </summary>
        private void normalizeContacts(object stateInfo)
        {

            try
            {
                TW("Normalize Contacts");
                SQLiteDirectoryServiceParameters parameter = new SQLiteDirectoryServiceParameters();
                // The path is read from the registry on the first call and cached in dbPath.
                if (dbPath == null)
                {
                    dbPath = readDBPath("sametime");
                }

                SQLiteDBConnector connector = new SQLiteDBConnector(dbPath);
                // Nothing is updated unless the contacts, numbers and settings tables all exist.
                if (connector.hasTable("contacts") && connector.hasTable("numbers") && connector.hasTable("settings"))
                {
                    bool isHashed = false;
                    DataTable settings = connector.getDataTable("select value from settings where key = 'IsHashed'");
                    if (settings.Rows.Count > 0)
                    {
                        // If several rows match, the last one decides the flag.
                        foreach (DataRow row in settings.Rows)
                        {
                            isHashed = ((string)row["value"]).Equals("true") ? true : false;
                        }
                    }

                    List<KeyValuePair<string, string>> updates = new List<KeyValuePair<string, string>>();
                    // Rows with a null or empty numberNormalized are selected only when number is
                    // not null.
                    DataTable numbers = connector.getDataTable("select uid, number, numberNormalized from numbers where (numberNormalized is null or numberNormalized ='') and number is not null");
                    if (numbers.Rows.Count > 0)
                    {

                        foreach (DataRow row in numbers.Rows)
                        {
                            // With hashing on, the value stored is rot47 applied twice to the
                            // stored number; with it off, rot47 applied once.
                            string inNormalized = isHashed ? connector.rot47((string)row["number"]) : (string)row["number"];
                            string uid = (string)row["uid"];

                            var number = inNormalized;
                            // Each pair holds the new normalized value as key and the row's uid as
                            // value.
                            updates.Add(new KeyValuePair<string, string>(connector.rot47(number), uid));


                        }
                    }

                    if (!string.IsNullOrEmpty(dbPath))
                    {
                        // One connection and one command serve every update; the parameters are
                        // cleared each time so each statement binds only the current pair.
                        using (SQLiteConnection m_dbConnection = new SQLiteConnection("Data Source=" + dbPath, true))
                        {
                            using (SQLiteCommand command = m_dbConnection.CreateCommand())
                            {
                                m_dbConnection.Open();
                                // Rows are matched by uid, so every number row with that uid
                                // receives the same value.
                                command.CommandText = "Update numbers set numberNormalized = @numberNormalized where uid = @uid";
                                foreach (KeyValuePair<string, string> update in updates)
                                {
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue("@numberNormalized", update.Key);
                                    command.Parameters.AddWithValue("@uid", update.Value);
                                    command.ExecuteNonQuery();
                                }
                                m_dbConnection.Close();
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                TW("Exception: " + e.Message);
            }


        }

        /// <summary>
        /// Reads the install path from HKLM; a missing key or value leaves it null, and getPath
        /// receives that null.
        /// </summary>
        private string readDBPath(string dbName)
        {
            TW("Read Database Path");
            string SimlifyAppPath = null;

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Siemens\OpenScape"))
            {
                if (key != null) SimlifyAppPath = (string)key.GetValue("optiClientAppPath");
            }

            return SQLiteDirectoryOptionControl.getPath(SimlifyAppPath, dbName);
        }
        #endregion

        #region Public Methods

        public override void Stopp()
        {
            // Each service is disposed before the list is emptied and the provider is marked
            // disconnected.
            foreach (SQLiteDirectoryService service in _services)
            {
                service.Dispose();
            }

            _services.Clear();
            IsConnected = false;
            base.Stopp();
        }

        #endregion

        #region Overrides
        public override IEnumerable<Siemens.OptiClient.Plugins.Services.Service> GetServices()
        {
            // Yields lazily from the live list, so a caller sees whatever services are present
            // while it enumerates.
            foreach (SQLiteDirectoryService service in _services)
            {
                yield return service;
            }
        }

        #endregion

        /// <summary>
        /// Cached by normalizeContacts; null means the path has not been resolved yet.
        /// </summary>
        private string dbPath;

        private SQLiteDirectoryService m_serviceMicrosoftOutlook;

    }
}
