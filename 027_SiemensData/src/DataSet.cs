/*
 * Extends the ADO.NET DataSet so the tables it holds are Siemens.Data.DataTable instances. A
 * CollectionChanged handler swaps each plain table added to Tables for a wrapper built from it,
 * then relinks sync tables by name. Schema and XML loading detach that handler and set each
 * table's change tracking themselves, so loaded data is not recorded as offline edits.
 */
namespace Siemens.Data
{
  using System;
  using System.Data;
  using System.Reflection;
  using System.ComponentModel;

  /// <summary>
  /// Summary description for DataSet.
  /// </summary>
  public class DataSet:System.Data.DataSet
  {
    /// <summary>
    /// A plain flag; unlike DataTable.IsOnline, setting it has no side effects.
    /// </summary>
    private bool m_bIsOnline;

    public DataSet():base()
    {
      this.Initialize();
    }

    public DataSet(string sName):base(sName)
    {
      this.Initialize();
    }

    private void Initialize()
    {
      this.Tables.CollectionChanged += new CollectionChangeEventHandler(this.Tables_CollectionChanged);
    }
    
    #region PROPERTIES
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

    /// <summary>
    /// The handler is detached during the read so tables from the schema are not swapped one at a
    /// time. Afterwards every table, old or new, is rebuilt as a wrapper in one pass, and then sync
    /// tables are linked.
    /// </summary>
    public new void ReadXmlSchema(string fileName)
    {
      Tables.CollectionChanged -= new CollectionChangeEventHandler(this.Tables_CollectionChanged);
      foreach (DataTable dataTable in this.Tables)
      {
        dataTable.TrackChanges = true;
      }
      base.ReadXmlSchema(fileName);
      System.Data.DataTable[] allTables = new System.Data.DataTable[Tables.Count];
      Tables.CopyTo(allTables,0);
      // Clearing first lets each wrapper be added under the same name; each wrapper takes the old
      // table's columns, constraints and rows.
      this.Tables.Clear();
      foreach (System.Data.DataTable dataTable in allTables)
      {
        DataTable newDataTable = new DataTable(dataTable);
        this.Tables.Add(newDataTable);
      }
      // Tracking stays off on every table until ReadXml or IsOnline turns it back on.
      foreach (DataTable dataTable in this.Tables)
      {
        dataTable.TrackChanges = false;
      }
      this.SetSyncTables();
      Tables.CollectionChanged += new CollectionChangeEventHandler(this.Tables_CollectionChanged);
    }

    public new XmlReadMode ReadXml(string fileName)
    {
      foreach (DataTable dataTable in this.Tables)
      {
        dataTable.TrackChanges = false;
      }
      // With tracking and the handler off, rows loaded from the file are not logged as offline
      // changes.
      Tables.CollectionChanged -= new CollectionChangeEventHandler(this.Tables_CollectionChanged);
      XmlReadMode xmlReadMode = base.ReadXml(fileName);
      Tables.CollectionChanged += new CollectionChangeEventHandler(this.Tables_CollectionChanged);
      // Afterwards tracking is turned on for every wrapper, sync tables included, whatever it was
      // before.
      foreach (System.Data.DataTable sDataTable in this.Tables)
      {
        DataTable dataTable = sDataTable as DataTable;
        if (dataTable != null)
        {
          dataTable.TrackChanges = true;
        }
      }
      return xmlReadMode;
    }
    
    /// <summary>
    /// Builds a table from a type's settable public properties: each becomes a column of the same
    /// name and type, and properties marked with PrimaryKeyAttribute, including inherited marks,
    /// are appended to the key. For example, a type with a settable Id marked as key and a Name
    /// gives columns Id and Name with key {Id}.
    /// </summary>
    private DataTable AddTable(string name, Type type)
    {
      // Adding by name creates a plain table, which the CollectionChanged handler replaces with a
      // wrapper, so the lookup below finds the wrapper.
      this.Tables.Add(name);
      DataTable dataTable = this.Tables[name] as DataTable;
      PropertyInfo[] columnPropertyInfos = type.GetProperties();
      if (columnPropertyInfos.Length > 0)
      {
        foreach (PropertyInfo columnPropertyInfo in columnPropertyInfos)
        {
          if (columnPropertyInfo.GetSetMethod() != null)
          {
            DataColumn newColumn = new DataColumn(columnPropertyInfo.Name);
            dataTable.Columns.Add (newColumn);
            newColumn.DataType = columnPropertyInfo.PropertyType;

            object[] attributes = columnPropertyInfo.GetCustomAttributes(typeof (PrimaryKeyAttribute), true);
            if (attributes.Length > 0)
            {
              newColumn.AllowDBNull = false;
              newColumn.Unique = true;
              DataColumn[] primaryKey = new DataColumn[dataTable.PrimaryKey.Length + 1];
              dataTable.PrimaryKey.CopyTo (primaryKey, 0);
              primaryKey[primaryKey.Length - 1] = newColumn;
              dataTable.PrimaryKey = primaryKey;
            }
          }
        }
      }
      // A composite key is unique only as a whole, not per column.
      if (dataTable.PrimaryKey.Length > 1)
      {
        foreach (DataColumn keyColumn in dataTable.PrimaryKey)
        {
          keyColumn.Unique = false;
        }
      }
      // With no marked property, a column "<name>_Id" that auto-increments from 1 becomes the sole
      // key.
      if (dataTable.PrimaryKey.Length == 0)
      {
        DataColumn pkColumn = new DataColumn(name + "_Id");
        pkColumn.AllowDBNull = false;
        pkColumn.AutoIncrement = true;
        pkColumn.AutoIncrementSeed = 1;
        pkColumn.AutoIncrementStep = 1;
        pkColumn.Unique = true;
        dataTable.Columns.Add(pkColumn);
        dataTable.PrimaryKey = new DataColumn[1] {pkColumn};
      }
      return dataTable;
    }

    /// <summary>
    /// A table named, for example, "Orders___Sync___" is the change log of "Orders", because the
    /// owner's name is everything before the last postfix. The log itself does not track changes,
    /// and a log without an owner is left alone.
    /// </summary>
    private void SetSyncTables()
    {
      foreach (DataTable dataTable in this.Tables)
      {
        if (dataTable.TableName.EndsWith(DataTable.SyncTablePostfix))
        {
          dataTable.TrackChanges = false;
          string tableName = dataTable.TableName.Substring(0, dataTable.TableName.LastIndexOf(DataTable.SyncTablePostfix));
          DataTable refreshDataTable = Tables[tableName] as DataTable;
          if (refreshDataTable != null)
          {
            refreshDataTable.dt_Sync = dataTable;
          }
        }
      }
    }

    /// <summary>
    /// Only additions of tables that are not wrappers are replaced. Re-adding the wrapper raises
    /// the event again, but it passes the type check, so the handler does not loop.
    /// </summary>
    private void Tables_CollectionChanged(object sender, CollectionChangeEventArgs e)
    {
      if ((e.Action == CollectionChangeAction.Add) && !(e.Element is DataTable))
      {
        System.Data.DataTable sDataTable = e.Element as System.Data.DataTable;
        this.Tables.Remove(sDataTable);
        DataTable dataTable = new DataTable(sDataTable);
        this.Tables.Add(dataTable);
        this.SetSyncTables();
      }
    }
  }
}
