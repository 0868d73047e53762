/*
 * Holds the settings of one SQLite directory service: a few serialized fields (name, external
 * source, database path, enabled flag) plus values read from the database's settings table.
 * LoadDataFromDB reads that table until one read finds rows. It maps known keys onto fields,
 * parses comma-separated capability lists into criteria and decodes the stored icon. SyncNow and
 * ViewContact take a stored command text and pass it through CallExternalSource to SendKey, which
 * brings a window named by title to the front and sends it one key press. GetDirectoryServiceInfo
 * loads the settings before describing the service, so the icon it reports comes from the database
 * when one is stored.
 */
#region Usings

using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SQLite.Properties;

#endregion

namespace Siemens.OptiClient.SQLite
{
    /// <summary>
    /// Instances start empty from the parameterless constructor and are filled through the
    /// serialized setters, then by LoadDataFromDB. The read-only properties keep their defaults
    /// until a load finds settings rows.
    /// </summary>
    [SplitInMembers]
    public class SQLiteDirectoryServiceParameters
    {
        #region Static Methods
        /// <summary>
        /// Win32 calls used by SendKey to find a window by its title, restore it and give it the
        /// focus.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(System.IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Win32 ShowWindow command that restores a minimized or maximized window to its normal
        /// size and position.
        /// </summary>
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Writes a formatted trace line under the category shown, and skips the formatting
        /// entirely when tracing is off.
        /// </summary>
        private static void TW(string format, params object[] args)
        {
            if (Trace.Active)
            {
                Trace.WriteLine(string.Format(format, args), "SQLiteProvider");
            }
        }
        #endregion

        private string _name = string.Empty;
        private string _externalSource = string.Empty;
        private string _db_file = string.Empty;
        /// <summary>
        /// True by default; the provider builds services only for entries where this is true.
        /// </summary>
        private bool _serviceEnabled = true;
        /// <summary>
        /// Stays true until an IsHashed settings row with a different value is loaded.
        /// </summary>
        private bool _isHashed = true;
        /// <summary>
        /// Set only after a load that found settings rows; from then on LoadDataFromDB returns at
        /// once.
        /// </summary>
        private bool _isUpdated = false;

        private string _last_sync_time = string.Empty;
        private string _force_to_sync = string.Empty;
        private string _show_contact = string.Empty;
        /// <summary>
        /// Default icon, which SetIcon also restores when a stored icon is missing or unreadable.
        /// </summary>
        private Image _icon = Resources.book_angle;
        private CriterionCollection _searchCapabilities = new CriterionCollection();
        private CriterionCollection _searchResultCapabilities = new CriterionCollection();
        private string _version = string.Empty;

        #region Ctors

        public SQLiteDirectoryServiceParameters()
        {
        }

        #endregion
        /// <summary>
        /// Falls back to the default resource image for null, so a failed icon load still leaves
        /// that image in place.
        /// </summary>
        private void SetIcon(Image img)
        {
            if (img != null)
            {
                this._icon = img;
            }
            else
            {
                _icon = Resources.book_angle;
            }
        }

        #region Properties

        [SerializeAttribute(StorageRelevancy.RoamingData)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// An empty stored value falls back to Name, so an entry without its own source still has
        /// an identifier. For example, Name "Contacts" with no source returns "Contacts".
        /// </summary>
        [SerializeAttribute(StorageRelevancy.RoamingData)]
        public string ExternalSource
        {
            get
            {
                if (string.IsNullOrEmpty(_externalSource))
                {
                    return _name;
                }
                return _externalSource;
            }
            set { _externalSource = value; }
        }

        [SerializeAttribute(StorageRelevancy.RoamingData)]
        public string DB_File
        {
            get { return _db_file; }
            set { _db_file = value; }
        }

        [SerializeAttribute(StorageRelevancy.RoamingData)]
        public bool serviceEnabled
        {
            get { return _serviceEnabled; }
            set { _serviceEnabled = value; }
        }

        /// <summary>
        /// Command text from the forcetosync settings row; SyncNow passes it to CallExternalSource.
        /// </summary>
        public string ForceToSync
        {
            get { return _force_to_sync; }
        }

        /// <summary>
        /// Command text from the showcontact settings row; ViewContact passes it to
        /// CallExternalSource.
        /// </summary>
        public string ShowContact
        {
            get { return _show_contact; }
        }

        public bool IsHashed
        {
            get { return _isHashed; }
        }

        /// <summary>
        /// Set by LoadDataFromDB or LoadLastSyncTime, and replaced by a localized text whenever a
        /// key event is sent.
        /// </summary>
        public string LastSyncTime
        {
            get { return _last_sync_time; }
        }

        public Image Icon
        {
            get { return _icon; }
        }

        public CriterionCollection searchCapabilities
        {
            get { return _searchCapabilities; }
        }

        public CriterionCollection searchResultCapabilities
        {
            get { return _searchResultCapabilities; }
        }

        public string Version
        {
            get { return _version; }
        }

        #endregion


        #region Public Methods


        /// <summary>
        /// Turns a comma-separated list into criteria in input order. For example, "FirstName,
        /// Mail, foo" yields FirstName and Email, and foo is dropped. An empty string splits into
        /// one empty item, which matches nothing and gives an empty collection.
        /// </summary>
        private CriterionCollection getCapabilities(string capabilities)
        {
            CriterionCollection criterionCollection = new CriterionCollection();
            string[] arrCapabilities = capabilities.Split(',');
            foreach (string cap in arrCapabilities)
            {
                // Each item is trimmed and lower-cased before matching, and unknown names reach
                // the default branch and add nothing.
                switch (cap.Trim().ToLower())
                {
                    case "firstname":
                        criterionCollection.Add(Criterions.FirstName);
                        break;
                    case "lastname":
                        criterionCollection.Add(Criterions.LastName);
                        break;
                    case "fullname":
                        criterionCollection.Add(Criterions.Name);
                        break;
                    case "address":
                        criterionCollection.Add(Criterions.Address);
                        break;
                    case "city":
                        criterionCollection.Add(Criterions.City);
                        break;
                    case "company":
                        criterionCollection.Add(Criterions.Company);
                        break;
                    case "country":
                        criterionCollection.Add(Criterions.Country);
                        break;
                    case "state":
                        criterionCollection.Add(Criterions.State);
                        break;
                    case "zipcode":
                        criterionCollection.Add(Criterions.ZipCode);
                        break;
                    case "mail":
                        criterionCollection.Add(Criterions.Email);
                        break;
                    case "phone":
                        criterionCollection.Add(Criterions.Telephone);
                        break;
                    case "businessphone":
                        criterionCollection.Add(Criterions.BusinessPhone);
                        break;
                    case "privatephone":
                        criterionCollection.Add(Criterions.PrivatePhone);
                        break;
                    case "mobilephone":
                        criterionCollection.Add(Criterions.MobilePhone);
                        break;
                    case "otherphone":
                        criterionCollection.Add(Criterions.OtherPhone);
                        break;
                    case "carphone":
                        criterionCollection.Add(Criterions.CarPhone);
                        break;
                    case "companyphone":
                        criterionCollection.Add(Criterions.CompanyPhone);
                        break;
                    case "primaryphone":
                        criterionCollection.Add(Criterions.PrimaryPhone);
                        break;
                    case "pager":
                        criterionCollection.Add(Criterions.Pager);
                        break;
                    case "voice":
                        criterionCollection.Add(Criterions.Voice);
                        break;
                    case "fax":
                        criterionCollection.Add(Criterions.Fax);
                        break;
                    case "otherfax":
                        criterionCollection.Add(Criterions.OtherFax);
                        break;
                    case "privatefax":
                        criterionCollection.Add(Criterions.PrivateFax);
                        break;
                    default:
                        break;
                }
            }
            return criterionCollection;
        }

        /// <summary>
        /// Does nothing when no forcetosync command was loaded. Otherwise it runs the command, and
        /// a key event also replaces the last sync time with a localized text.
        /// </summary>
        public void SyncNow()
        {
            if (!string.IsNullOrEmpty(_force_to_sync))
            {
                CallExternalSource(_force_to_sync);
            }
        }
        public void ViewContact(string externalID)
        {
            if (!string.IsNullOrEmpty(_show_contact))
            {
                // SelectedPerson is written to the database before the key is sent, so the setting
                // is already stored when the target window reacts.
                SQLiteDBConnector connector = new SQLiteDBConnector(_db_file);
                connector.setSettingValue("SelectedPerson", externalID);
                CallExternalSource(_show_contact);
            }
        }

        /// <summary>
        /// Rereads only the last sync time, whatever the value of _isUpdated; the cast expects the
        /// stored value to be a string.
        /// </summary>
        public void LoadLastSyncTime()
        {
            SQLiteDBConnector connector = new SQLiteDBConnector(_db_file);
            _last_sync_time = (string)connector.getSettingValue("LastSyncTime");
        }

        /// <summary>
        /// Returns true only when a database path is set, a settings table exists and it holds at
        /// least one row. The check is made against the settings table.
        /// </summary>
        public bool TableHasData(string table)
        {
            bool isReady = false;
            if (!string.IsNullOrEmpty(_db_file))
            {
                SQLiteDBConnector connector = new SQLiteDBConnector(_db_file);
                if (connector.hasTable("settings"))
                {
                    DataTable settings = connector.getDataTable("select * from settings");

                    if (settings.Rows.Count > 0)
                    {
                        isReady = true;
                    }
                    else
                    {
                        isReady = false;
                    }
                }
            }

            return isReady;
        }

        public void LoadDataFromDB()
        {
            // _isUpdated makes this a one-time load. A database whose settings table is empty
            // leaves it false, so a later call tries again.
            if (!string.IsNullOrEmpty(_db_file) && !_isUpdated)
            {
                SQLiteDBConnector connector = new SQLiteDBConnector(_db_file);
                if (connector.hasTable("settings"))
                {
                    DataTable settings = connector.getDataTable("select * from settings");

                    if (settings.Rows.Count > 0)
                    {

                        // Keys are lower-cased before matching and unlisted keys are ignored. A
                        // later row whose lowered key matches an earlier one overwrites the
                        // earlier value.
                        foreach (DataRow row in settings.Rows)
                        {
                            switch (((string)row["key"]).ToLower())
                            {
                                case "forcetosync":
                                    _force_to_sync = (string)row["value"];
                                    break;
                                case "showcontact":
                                    _show_contact = (string)row["value"];
                                    break;
                                case "lastsynctime":
                                    _last_sync_time = (string)row["value"];
                                    break;
                                case "searchcapabilities":
                                    _searchCapabilities = getCapabilities((string)row["value"]);
                                    break;
                                case "searchresultcapabilities":
                                    _searchResultCapabilities = getCapabilities((string)row["value"]);
                                    break;
                                case "ishashed":
                                    // Only the exact lower-case text "true" sets the flag; "True"
                                    // or "1" clear it.
                                    _isHashed = ((string)row["value"]).Equals("true");
                                    break;
                                case "icon":
                                    // The icon bytes are fetched again through getSettingValue by
                                    // name rather than taken from this row's value column.
                                    byte[] rawData = (byte[])connector.getSettingValue("Icon");
                                    if (rawData.Length > 0)
                                    {
                                        try
                                        {
                                            MemoryStream memStream = new MemoryStream(rawData);
                                            Bitmap img = new Bitmap(memStream);
                                            // Black pixels of the decoded bitmap become
                                            // transparent before it is stored as the icon.
                                            img.MakeTransparent(Color.Black);
                                            this.SetIcon(img);
                                        }
                                        catch (System.Exception ex)
                                        {
                                            // An undecodable image is traced and replaced by the
                                            // default icon instead of failing the whole load.
                                            TW("Error loading Icon from sqlite DB: " + ex.Message);
                                            this.SetIcon(null);

                                        }
                                    } else
                                    {
                                        this.SetIcon(null);
                                    }
                                    break;
                                case "version":
                                    _version = (string)row["value"];
                                    break;
                            }
                        }
                        // Marked only after all rows are processed; an exception thrown earlier
                        // leaves the flag false.
                        _isUpdated = true;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the settings first so Icon reflects the database. The capabilities passed are
        /// fixed and do not use the loaded search capability lists.
        /// </summary>
        internal DirectoryServiceInfo GetDirectoryServiceInfo()
        {
            LoadDataFromDB();
            return new DirectoryServiceInfo(Name, ExternalSource, Icon, DirectoryServiceCapabilities.LdapSearch | DirectoryServiceCapabilities.MatchingSearch, true);
        }

        #endregion

        /// <summary>
        /// Expects text of the form Key:name=window,name=key. For example, "KEY_EVENT: window=Sync,
        /// key=F5" gives Key "KEY_EVENT", window "Sync" and key "F5", and sends {F5} to that
        /// window. Empty text does nothing.
        /// </summary>
        private void CallExternalSource(string setting)
        {
            if (setting.Length > 0)
            {
                string[] Settings = setting.Split(':');
                string Key = Settings[0].Trim();
                string Values = Settings[1].Trim();
                // Only KEY_EVENT is handled; any other key text does nothing.
                switch (Key)
                {
                    case "KEY_EVENT":
                        string[] Value = Values.Split(',');
                        // Each part is split on '=' and only the text after it is used, so the
                        // name in front of it is not checked.
                        string window = Value[0].Trim().Split('=')[1].Trim();
                        string key = Value[1].Trim().Split('=')[1].Trim();
                        SendKey(window, key);
                        // After the key is sent, the last sync time shows a localized text instead
                        // of a time value.
                        _last_sync_time = Localization.RefreshLastSyncTimeText;
                        break;
                }
            }
        }

        private static void SendKey(string window, string key)
        {
            // A null class name makes FindWindow match on the window title alone.
            IntPtr hWindow = FindWindow(null, window);
            if (hWindow == IntPtr.Zero)
            {
                // When no window has that title, a warning naming the title is shown and no key is
                // sent.
                Siemens.OptiClient.Forms.MessageBox.Show((IWin32Window)null, window + " " + Localization.WindowIsNotRunningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The window is restored before it is brought to the front. The 100 ms pause gives the
            // focus change time before SendKeys types into the foreground window.
            ShowWindow(hWindow, SW_RESTORE);
            SetForegroundWindow(hWindow);
            Thread.Sleep(100);
            // The braces make SendKeys treat the text as a named key, so F5 is sent as {F5}.
            SendKeys.Send("{" + key + "}");
        }
    }
}
