/*
 * Extends the ADO.NET DataTable with offline change tracking. When offline sync is on, a companion
 * log table named with SyncTablePostfix records the key values and an action for each added,
 * changed or deleted row through the RowChanged and RowDeleting handlers. Synchronize applies an
 * incoming row unless the log holds pending local actions for its key, in which case it marks
 * those actions as seen. FinishSynchronizing then replays logged additions and purges marked
 * entries. TrackChanges gates the logging and is switched off while synchronizing or loading.
 */
namespace Siemens.Data
{
  using System;
  using System.Data;

  /// <summary>
  /// Summary description for DataTable.
  /// </summary>
  public class DataTable:System.Data.DataTable
  {
    /// <summary>
    /// Appended to a table's name to name its log; DataSet.SetSyncTables relies on it to pair the
    /// two tables.
    /// </summary>
    internal static string   SyncTablePostfix = "___Sync___";
    /// <summary>
    /// Log column holding the action text, such as "Added", "Changed", "Deleted" or the underscored
    /// forms set by Synchronize.
    /// </summary>
    internal static string   ActionColumnName = "_Action";
    /// <summary>
    /// Auto-increment key of the log, so entries keep the order in which they were written.
    /// </summary>
    internal static string   PKColumnName     = "_Id";

    bool         m_bIsOnline;
    /// <summary>
    /// The log table; null means offline sync is off.
    /// </summary>
    internal DataTable dt_Sync;
    bool         m_bTrackChanges = true;

    public DataTable():base()
    {
      this.Initialize();
    }

    public DataTable(string tableName):base(tableName)
    {
      this.Initialize();
    }

    /// <summary>
    /// Moves the source's columns and constraints into this table and copies its rows; the source
    /// is left with no columns or constraints.
    /// </summary>
    public DataTable(System.Data.DataTable dataTable):base(dataTable.TableName)
    {
      // Moving a column drops its values, so the rows are copied first and merged back below.
      System.Data.DataTable rows = dataTable.Copy();
      // Constraints come off first because a column still used by a constraint cannot be removed,
      // and they are re-added once all columns have moved.
      Constraint[] allConstraints = new Constraint[dataTable.Constraints.Count];
      dataTable.Constraints.CopyTo(allConstraints,0);
      dataTable.Constraints.Clear();
      // Always taking index 0 until none remain keeps the source's column order.
      while (dataTable.Columns.Count > 0)
      {
        System.Data.DataColumn column = dataTable.Columns[0];
        dataTable.Columns.Remove(column);
        this.Columns.Add(column);
      }
      foreach (Constraint constraint in allConstraints)
      {
        this.Constraints.Add(constraint);
      }
      this.Merge(rows);
      // Handlers are attached only after the merge, so the copied rows are not logged.
      this.Initialize();
    }

    private void Initialize()
    {
      this.RowChanged += new System.Data.DataRowChangeEventHandler(this.DataTable_RowChanged);
      this.RowDeleting += new System.Data.DataRowChangeEventHandler(this.DataTable_RowDeleting);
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
        // Going online first settles pending log entries. Tracking is then off while online and on
        // while offline, which overwrites FinishSynchronizing's own reset of it.
        if (value)
        {
          this.FinishSynchronizing();
        }
        this.TrackChanges = !value;
        m_bIsOnline = value;
      }
    }

    public bool OfflineSyncEnabled
    {
      get
      {
        return this.dt_Sync != null;
      }
      // Setting true creates the log only if it is missing, and setting false drops it; repeating
      // a value changes nothing.
      set
      {
        if (this.dt_Sync != null && value == false)
        {
          this.RemoveSyncTable();
        }
        if (this.dt_Sync == null)
        {
          if (value == true)
          {
            this.AddSyncTable();
          }
        }
      }
    }

    internal bool TrackChanges
    {
      get
      {
        return m_bTrackChanges;
      }
      set
      {
        m_bTrackChanges = value;
      }
    }
    #endregion

    #region METHODS
    /// <summary>
    /// The log holds its own _Id key, one column for each current key column of this table with the
    /// same name and type, and the action column, and it does not track changes itself. If this
    /// table belongs to a DataSet, the log is added there too, which lets SetSyncTables relink it
    /// after a schema read.
    /// </summary>
    private void AddSyncTable()
    {
      if (this.dt_Sync == null)
      {
        this.dt_Sync = new DataTable(this.TableName + DataTable.SyncTablePostfix);
        this.dt_Sync.TrackChanges = false;
        DataColumn pkColumn = new DataColumn(DataTable.PKColumnName);
        pkColumn.AllowDBNull = false;
        pkColumn.AutoIncrement = true;
        pkColumn.AutoIncrementSeed = 1;
        pkColumn.AutoIncrementStep = 1;
        pkColumn.Unique = true;
        this.dt_Sync.Columns.Add(pkColumn);
        this.dt_Sync.PrimaryKey = new DataColumn[1] {pkColumn};
        foreach (DataColumn pkPClumn in this.PrimaryKey)
        {
          DataColumn sColumn = new DataColumn(pkPClumn.ColumnName, pkPClumn.DataType);
          this.dt_Sync.Columns.Add(sColumn);
        }
        DataColumn actionColumn = new DataColumn(DataTable.ActionColumnName, typeof(string));
        this.dt_Sync.Columns.Add(actionColumn);
        if (this.DataSet != null)
        {
          this.DataSet.Tables.Add(this.dt_Sync);
        }
      }
    }

    private void RemoveSyncTable()
    {
      if (this.dt_Sync != null)
      {
        if (this.DataSet != null)
        {
          this.DataSet.Tables.Remove(this.dt_Sync);
        }
        this.dt_Sync = null;
      }
    }

    /// <summary>
    /// Writes one log entry per event: a change to the row with key OrderNo 7 appends (next _Id,
    /// OrderNo 7, _Action "Changed"). AcceptChanges on the log keeps its rows in the unchanged
    /// state.
    /// </summary>
    private void TrackRowChanges(DataRow row, string action)
    {
      if (this.dt_Sync == null || !m_bTrackChanges)
      {
        return;
      }
      DataRow sRow = this.dt_Sync.NewRow();
      foreach (DataColumn pkColumn in this.PrimaryKey)
      {
        sRow[pkColumn.ColumnName] = row[pkColumn.ColumnName];
      }
      sRow[DataTable.ActionColumnName] = action;
      this.dt_Sync.Rows.Add(sRow);
      this.dt_Sync.AcceptChanges();
      if (Trace.IsActive) 
      {
        Trace.WriteLine("TrackRowChanges:  <"+action+"> - "+TraceRow(row));
      }
    }

    public override string ToString()
    {
      // Each cell is 15 characters wide; cells end in "|", and border lines use 15 dashes plus "+"
      // per column.
      int Length = 15;
      string Result = Environment.NewLine+TableName+":"+Environment.NewLine;
      for (int Idx = 0; Idx < Columns.Count; Idx++)
      {
        Result += new string('-', Length);
        Result += "+";
      }
      Result += Environment.NewLine;
      foreach (DataColumn Column in Columns)
      {
        Result += Stretch(Column.Caption.ToUpper(), Length);
        Result += "|";
      }
      Result += Environment.NewLine;
      for (int Idx = 0; Idx < Columns.Count; Idx++)
      {
        Result += new string('-', Length);
        Result += "+";
      }
      foreach (DataRow Row in Rows)
      {
        Result += Environment.NewLine;
        foreach (DataColumn Column in Columns)
        {
          Result += Stretch(Row[Column.ColumnName].ToString(), Length)+"|";
        }
      }
      Result += Environment.NewLine;
      for (int Idx = 0; Idx < Columns.Count; Idx++)
      {
        Result += new string('-', Length);
        Result += "+";
      }
      Result += Environment.NewLine;
      return Result;
    }

    private string Stretch(string text, int length)
    {
      // Longer text is cut to length minus 3 and ends in "...", so 17 characters become 12 plus
      // "..." for 15 in total; shorter text is padded with spaces to the length.
      if(text.Length > length)
      {
        text = text.Substring(0, length - 3);
        text += "...";
      }
      return text.PadRight(length, ' ');
    }
    
    private string TraceRow(DataRow row)
    {
      string traceString = "";
      foreach (DataColumn dataColumn in row.Table.Columns)
      {
        // Produces "[Name] = 'value' " for each column, used only in trace lines.
        traceString += "[" + dataColumn.ColumnName + "] = '" + row[dataColumn.ColumnName] + "' ";
      }
      return traceString;
    }
    #endregion

    #region EVENT HANDLERS
    /// <summary>
    /// Applies one incoming row, matched to local data by its key values. Tracking is off meanwhile
    /// so this work is not logged, and its prior value is restored on both exits.
    /// </summary>
    public void Synchronize(DataRow row)
    {
      if (!this.OfflineSyncEnabled)
      {
        return;
      }
      if (Trace.IsActive)
      {
        Trace.WriteLine("Synchronize: (E) " + TraceRow(row));
      }
      bool bTrackChanges = this.TrackChanges;
      this.TrackChanges = false;
      string rowFilter = "";
      // For key (Region, No) with values 'N' and 5, the filter is "Region = 'N' AND No = '5'".
      foreach (DataColumn dataColumn in this.PrimaryKey)
      {
        // Single quotes are doubled to keep the value valid inside the filter literal. Key columns
        // are joined with AND, as in FinishSynchronizing.
        rowFilter += dataColumn.ColumnName + " = '" + row[dataColumn].ToString().Replace("'", "''") + "'";
        if (dataColumn != this.PrimaryKey[this.PrimaryKey.Length - 1])
        {
          rowFilter += " AND ";
        }
      }
      // Log entries for this key, oldest first.
      DataRow[] sRows = this.dt_Sync.Select(rowFilter, DataTable.PKColumnName + " ASC");
      // With no pending local action, a missing row is added, and the incoming row must not belong
      // to another table. A single matching row takes each value whose text differs, and more than
      // one match does nothing.
      if (sRows.Length == 0)
      {
        DataRow[] dRows = this.Select(rowFilter);
        if (dRows.Length == 0)
        {
          this.Rows.Add(row);
        }
        else if (dRows.Length == 1)
        {
          bool hasChanges = false;
          foreach (DataColumn dataColumn in this.Columns)
          {
            if (dRows[0][dataColumn].ToString() != row[dataColumn].ToString())
            {
              dRows[0][dataColumn] = row[dataColumn];
              hasChanges = true;
            }
          }
          if (hasChanges)
          {
            // AcceptChanges commits every pending change in the table, not only this row's.
            this.AcceptChanges();
          }
        }
        this.TrackChanges = bTrackChanges;
        if (Trace.IsActive)
        {
          Trace.WriteLine("Synchronize: (L)");
        }
        return;
      }
      // Pending local actions win, so incoming values are not applied. Each deleted or changed
      // entry gets a leading underscore so FinishSynchronizing removes it, and the matching event
      // is raised; with tracking off, the handlers do not log it again. ToLower makes "Deleted"
      // match "deleted", and "Added" entries are left for FinishSynchronizing.
      foreach (DataRow sRow in sRows)
      {
        switch (sRow[DataTable.ActionColumnName].ToString().ToLower())
        {
          case "deleted":
            sRow[DataTable.ActionColumnName] = "_deleted";
            this.OnRowDeleted(new DataRowChangeEventArgs(row, DataRowAction.Delete));
            break;
          case "_deleted":
            sRow[DataTable.ActionColumnName] = "_deleted";
            this.OnRowDeleted(new DataRowChangeEventArgs(row, DataRowAction.Delete));
            break;
          case "changed":
            sRow[DataTable.ActionColumnName] = "_changed";
            DataRow[] dRows = this.Select(rowFilter);
            if (dRows.Length > 0)
            {
              this.OnRowChanged(new DataRowChangeEventArgs(dRows[0], DataRowAction.Change));
            }
            break;
          case "_changed":
            sRow[DataTable.ActionColumnName] = "_changed";
            DataRow[] cRows = this.Select(rowFilter);
            if (cRows.Length > 0)
            {
              this.OnRowChanged(new DataRowChangeEventArgs(cRows[0], DataRowAction.Change));
            }
            break;
        }
      }
      this.TrackChanges = bTrackChanges;
      if (Trace.IsActive)
      {
        Trace.WriteLine("Synchronize: (L)");
      }
    }

    /// <summary>
    /// Loops over a snapshot array of the log, so entries can be removed inside the loop.
    /// </summary>
    public void FinishSynchronizing()
    {
      if (!this.OfflineSyncEnabled)
      {
        return;
      }
      if (Trace.IsActive)
      {
        Trace.WriteLine("FinishSynchronizing: (E)");
      }
      this.TrackChanges = false;
      DataRow[] sRows = this.dt_Sync.Select();
      foreach (DataRow sRow in sRows)
      {
        switch (sRow[DataTable.ActionColumnName].ToString().ToLower())
        {
          // A logged addition raises RowChanged with Add for the local row if exactly one row has
          // that key. The entry is removed either way.
          case "added":
            string rowFilter = "";
            for (int idx = 0; idx < this.PrimaryKey.Length; idx++)
            {
              rowFilter += this.PrimaryKey[idx].ColumnName + " = '" + sRow[this.PrimaryKey[idx].ColumnName].ToString().Replace("'", "''") + "'";
              if (idx < this.PrimaryKey.Length - 1)
              {
                rowFilter += " AND ";
              }
            }
            DataRow[] dRows = this.Select(rowFilter);
            if (dRows.Length == 1)
            {
              this.OnRowChanged(new DataRowChangeEventArgs(dRows[0], DataRowAction.Add));
            }
            this.dt_Sync.Rows.Remove(sRow);
            break;
          // Only underscored entries, already seen by Synchronize, are purged; unmarked "deleted"
          // and "changed" entries stay.
          case "_deleted":
            this.dt_Sync.Rows.Remove(sRow);
            break;
          case "_changed":
            this.dt_Sync.Rows.Remove(sRow);
            break;
        }
      }
      // Tracking ends up on, whatever its value was before the call.
      this.TrackChanges = true;
      if (Trace.IsActive)
      {
        Trace.WriteLine("FinishSynchronizing: (L)");
      }
    }

    /// <summary>
    /// Reuses a column of that name with its settings unchanged, or creates one that is unique and,
    /// if asked, auto-increments from 1. The column goes to the front of the key, so key {B} plus
    /// "A" gives {A, B}.
    /// </summary>
    public DataColumn AddPrimaryKey(string name, bool allowDBNull, bool autoIncrement)
    {
      DataColumn pkColumn = this.Columns[name];
      if (pkColumn == null)
      {
        pkColumn = new DataColumn(name);
        pkColumn.Unique = true;
        pkColumn.AllowDBNull = allowDBNull;
        pkColumn.AutoIncrement = autoIncrement;
        if (autoIncrement)
        {
          pkColumn.AutoIncrementSeed = 1;
          pkColumn.AutoIncrementStep = 1;
        }
        this.Columns.Add(pkColumn);
      }
      DataColumn[] newPrimaryKey = new DataColumn[this.PrimaryKey.Length + 1];
      newPrimaryKey[0] = pkColumn;
      this.PrimaryKey.CopyTo(newPrimaryKey,1);
      this.PrimaryKey = newPrimaryKey;
      return pkColumn;
    }

    private void DataTable_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
    {
      if (m_bTrackChanges && this.OfflineSyncEnabled)
      {
        switch (e.Action)
        {
          // DataRowAction is a flags enum; this combined value is ignored, and each single action
          // is handled below.
          case DataRowAction.Delete | DataRowAction.Change:
            break;
          case DataRowAction.Add:
            this.TrackRowChanges(e.Row, "Added");
            break;
          case DataRowAction.Change:
            this.TrackRowChanges(e.Row, "Changed");
            break;
          case DataRowAction.Delete:
            this.TrackRowChanges(e.Row, "Deleted");
            break;
          // A rollback is logged with an empty action, which neither Synchronize nor
          // FinishSynchronizing acts on.
          case DataRowAction.Rollback:
            this.TrackRowChanges(e.Row, "");
            break;
        }
      }
    }

    private void DataTable_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
    {
    }

    /// <summary>
    /// Runs before the delete, while the row's key values can still be read for the log entry.
    /// </summary>
    private void DataTable_RowDeleting(object sender, System.Data.DataRowChangeEventArgs e)
    {
      if (m_bTrackChanges && this.OfflineSyncEnabled)
      {
        this.TrackRowChanges(e.Row, "Deleted");
      }
    }
    #endregion
  }
}
