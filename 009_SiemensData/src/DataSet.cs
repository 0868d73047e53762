using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Xml;

namespace Siemens.Data
{
    /// <summary>
    /// Data set which keeps all of its tables as <see cref="Siemens.Data.DataTable"/> objects.
    /// </summary>
    public class DataSet : System.Data.DataSet
    {
        #region Members

        private bool m_bIsOnline;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public DataSet() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sName">Name of the new data set</param>
        public DataSet(string sName) : base(sName)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes object, called from all constructors.
        /// </summary>
        private void Initialize()
        {
            // Every table added later is swapped for a tracking-capable DataTable by the handler
            // below.
            Tables.CollectionChanged += new CollectionChangeEventHandler(Tables_CollectionChanged);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the data set is online.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return m_bIsOnline;
            }
            set
            {
                m_bIsOnline = value;
            }
        }

        #endregion

        #region Reading

        /// <summary>
        /// Reads the schema from the reader and turns every table into a <see cref="Siemens.Data.DataTable"/>.
        /// </summary>
        /// <param name="reader">Reader to read the schema from</param>
        public void ReadXmlSchema(XmlTextReader reader)
        {
            // The handler is detached while reading so the bulk replacement in ReplaceTables does
            // not also trigger per-table swapping.
            Tables.CollectionChanged -= new CollectionChangeEventHandler(Tables_CollectionChanged);
            SetTrackChanges(true);
            // Tables created by the schema read are plain System.Data tables, so tracking is set
            // only on those already of this class.
            base.ReadXmlSchema(reader);
            // Replacement must come before SetSyncTables, which only looks at tables of this
            // class.
            ReplaceTables();
            SetTrackChanges(false);
            // Pairs each "___Sync___" table with its owner once all tables have their final class.
            SetSyncTables();
            Tables.CollectionChanged += new CollectionChangeEventHandler(Tables_CollectionChanged);
        }

        /// <summary>
        /// Reads data from the reader without tracking the changes.
        /// </summary>
        /// <param name="reader">Reader to read the data from</param>
        /// <returns>Mode used to read the data</returns>
        public XmlReadMode ReadXml(XmlTextReader reader)
        {
            // Tracking is off during the load so rows read from XML are not logged as offline
            // changes, then turned back on.
            SetTrackChanges(false);
            // The handler is detached so tables inferred while reading are not swapped mid-read.
            Tables.CollectionChanged -= new CollectionChangeEventHandler(Tables_CollectionChanged);
            XmlReadMode xmlreadmode = base.ReadXml(reader);
            Tables.CollectionChanged += new CollectionChangeEventHandler(Tables_CollectionChanged);
            SetTrackChanges(true);
            return xmlreadmode;
        }

        /// <summary>
        /// Reads the schema from a file and turns every table into a <see cref="Siemens.Data.DataTable"/>.
        /// </summary>
        /// <param name="fileName">File to read the schema from</param>
        public new void ReadXmlSchema(string fileName)
        {
            Tables.CollectionChanged -= new CollectionChangeEventHandler(Tables_CollectionChanged);
            SetTrackChanges(true);
            base.ReadXmlSchema(fileName);
            ReplaceTables();
            SetTrackChanges(false);
            SetSyncTables();
            Tables.CollectionChanged += new CollectionChangeEventHandler(Tables_CollectionChanged);
        }

        /// <summary>
        /// Reads data from a file without tracking the changes.
        /// </summary>
        /// <param name="fileName">File to read the data from</param>
        /// <returns>Mode used to read the data</returns>
        public new XmlReadMode ReadXml(string fileName)
        {
            SetTrackChanges(false);
            Tables.CollectionChanged -= new CollectionChangeEventHandler(Tables_CollectionChanged);
            XmlReadMode xmlreadmode = base.ReadXml(fileName);
            Tables.CollectionChanged += new CollectionChangeEventHandler(Tables_CollectionChanged);
            SetTrackChanges(true);
            return xmlreadmode;
        }

        #endregion

        #region Table Handling

        private void SetTrackChanges(bool bTrackChanges)
        {
            // Tables of the base type, e.g. those inferred by ReadXml, are skipped.
            foreach(System.Data.DataTable datatable in Tables)
            {
                DataTable datatableTrack = datatable as DataTable;
                if(datatableTrack != null)
                {
                    datatableTrack.TrackChanges = bTrackChanges;
                }
            }
        }

        private void ReplaceTables()
        {
            // Tables are copied out before Clear because a collection cannot be changed while it
            // is enumerated.
            System.Data.DataTable[] adatatable = new System.Data.DataTable[Tables.Count];
            Tables.CopyTo(adatatable, 0);
            Tables.Clear();
            foreach(System.Data.DataTable datatable in adatatable)
            {
                // The new table takes over the columns and constraints of the old one, leaving the
                // old table empty.
                DataTable datatableNew = new DataTable(datatable);
                Tables.Add(datatableNew);
            }
        }

        private DataTable AddTable(string sName, Type type)
        {
            // The handler swaps the added table, so the instance placed in the collection is
            // looked up by name.
            Tables.Add(sName);
            DataTable datatable = Tables[sName] as DataTable;
            PropertyInfo[] aproperty = type.GetProperties();
            foreach(PropertyInfo property in aproperty)
            {
                // Only properties with a public setter become columns.
                if(property.GetSetMethod() == null)
                {
                    continue;
                }
                DataColumn datacolumn = new DataColumn(property.Name);
                datatable.Columns.Add(datacolumn);
                datacolumn.DataType = property.PropertyType;

                object[] aattribute = property.GetCustomAttributes(typeof(PrimaryKeyAttribute), true);
                if(aattribute.Length > 0)
                {
                    datacolumn.AllowDBNull = false;
                    datacolumn.Unique = true;
                    // Each marked property extends the key by one column, e.g. two marked
                    // properties give a two-column composite key in declaration order.
                    DataColumn[] adatacolumnKey = new DataColumn[datatable.PrimaryKey.Length + 1];
                    datatable.PrimaryKey.CopyTo(adatacolumnKey, 0);
                    adatacolumnKey[adatacolumnKey.Length - 1] = datacolumn;
                    datatable.PrimaryKey = adatacolumnKey;
                }
            }

            // A composite key is unique only as a whole, not per column.
            if(datatable.PrimaryKey.Length > 1)
            {
                foreach(DataColumn datacolumnKey in datatable.PrimaryKey)
                {
                    datacolumnKey.Unique = false;
                }
            }

            // With no marked property a surrogate key is added, e.g. name "Order" gives an
            // auto-increment column "Order_Id" starting at 1.
            if(datatable.PrimaryKey.Length == 0)
            {
                DataColumn datacolumnPrimaryKey = new DataColumn(sName + "_Id");
                datacolumnPrimaryKey.AllowDBNull = false;
                datacolumnPrimaryKey.AutoIncrement = true;
                datacolumnPrimaryKey.AutoIncrementSeed = 1;
                datacolumnPrimaryKey.AutoIncrementStep = 1;
                datacolumnPrimaryKey.Unique = true;
                datatable.Columns.Add(datacolumnPrimaryKey);
                datatable.PrimaryKey = new DataColumn[]{datacolumnPrimaryKey};
            }
            return datatable;
        }

        private void SetSyncTables()
        {
            foreach(DataTable datatableSync in Tables)
            {
                if(datatableSync.TableName.EndsWith(DataTable.SyncTablePostfix))
                {
                    datatableSync.TrackChanges = false;
                    // LastIndexOf strips the final postfix, so "Order___Sync___" links to the
                    // table "Order".
                    string sTableName = datatableSync.TableName.Substring(0, datatableSync.TableName.LastIndexOf(DataTable.SyncTablePostfix));
                    DataTable datatableOwner = Tables[sTableName] as DataTable;
                    if(datatableOwner != null)
                    {
                        // A sync table whose owner is missing stays unlinked and is not reported.
                        datatableOwner.m_datatableSync = datatableSync;
                    }
                }
            }
        }

        private void Tables_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Only plain tables are swapped; adding a table of this class is left alone, which
            // also stops the handler reacting to its own Add.
            if(e.Action == CollectionChangeAction.Add && !(e.Element is DataTable))
            {
                System.Data.DataTable datatableAdded = e.Element as System.Data.DataTable;
                // The plain table must leave the collection before its replacement with the same
                // name can be added.
                Tables.Remove(datatableAdded);
                DataTable datatableNew = new DataTable(datatableAdded);
                Tables.Add(datatableNew);
                // Linking is redone so a newly arrived sync table or owner is paired right away.
                SetSyncTables();
            }
        }

        #endregion
    }
}
