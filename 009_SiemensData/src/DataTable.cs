using System;
using System.Data;
using System.Collections.Generic;
using Siemens.Diagnostics;

namespace Siemens.Data
{
    /// <summary>
    /// Base class of all <see cref="Siemens.Data.DataSet"/> tables which are gathering data for
    /// different entities.
    /// </summary>
    public class DataTable : System.Data.DataTable
    {
        #region Members

        /// <summary>
        /// Companion change table named TableName plus SyncTablePostfix; null means no changes are
        /// recorded.
        /// </summary>
        internal DataTable m_datatableSync;
        internal DataColumn[] m_adatacolumnSyncKeys;
        internal Siemens.Collections.Generic.Dictionary<string, DataColumn> m_dictionarySyncExcludedColumns = new Siemens.Collections.Generic.Dictionary<string, DataColumn>();
        
        /// <summary>
        /// Table names ending with this postfix are treated as change tables by the data set.
        /// </summary>
        internal static string SyncTablePostfix = "___Sync___";
        internal static string ActionColumnName = "_Action";
        internal static string	c_sPrimaryKeyColumnName = "_Id";

        bool m_bIsOnline;
        bool m_bTrackChanges = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public DataTable() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sTableName">Name of the new data table</param>
        public DataTable(string sTableName) : base(sTableName)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor used to change the data table class.
        /// </summary>
        /// <param name="dataTable">Instance of a <see cref="System.Data.DataTable"></see> to decend from.</param>
        public DataTable(System.Data.DataTable dataTable) : base(dataTable.TableName)
        {
            // Moving a column drops its values, so the rows are copied first and merged back below.
            System.Data.DataTable datatableRows = dataTable.Copy();

            // Loose constraints from main table; clearing them drops its primary key too
            DataColumn[] adatacolumnKey = dataTable.PrimaryKey;
            Constraint[] aconstraint = new Constraint[dataTable.Constraints.Count];
            dataTable.Constraints.CopyTo(aconstraint, 0);
            dataTable.Constraints.Clear();
            
            // Loose columns from main table - no other way to change the table class
            while(dataTable.Columns.Count > 0)
            {
                DataColumn datacolumn = dataTable.Columns[0];
                dataTable.Columns.Remove(datacolumn);
                Columns.Add(datacolumn);
            }

            // Use constraints for new datatable
            foreach(Constraint constraint in aconstraint)
            {
                Constraints.Add(constraint);
            }
            PrimaryKey = adatacolumnKey;
            Merge(datatableRows);

            // Now initialize
            Initialize();
        }

        /// <summary>
        /// Initializes object, called from all constructors.
        /// </summary>
        void Initialize()
        {
            this.RowChanged += new DataRowChangeEventHandler(DataTable_RowChanged);
            this.RowDeleting += new DataRowChangeEventHandler(DataTable_RowDeleting);
        }

        #endregion

        #region Methods
        #endregion

		#region Online/Offline Settings

      /// <summary>
      /// Configurates the <see cref="Siemens.Data.DataTable"></see> object to be online. 
      /// If online is true then OfflineSyncEnabled data tracking of
      /// changed, deleted, added rows will be submitted.
      /// </summary>
      public bool IsOnline
      {
      	get
      	{
      		return m_bIsOnline;
      	}
      	set
      	{
			// Setting the same value again does nothing, so switching online runs the finishing
			// pass only once.
			if(m_bIsOnline == value)
			{
				return;
			}

			// Pending markers are finished before tracking is switched off by going online.
			if(value == true)
			{
				FinishSynchronizing(true);
			}

			TrackChanges = !value;
			m_bIsOnline = value;
		}
      }


      /// <summary>
      /// Configures the <see cref="Siemens.Data.DataTable"></see> object to ignore required constraints.
      /// </summary>
      public bool OfflineSyncEnabled
      {
      	get
      	{
      		// Always false, so every sync path guarded by it returns early and the setter has no
      		// effect.
      		return false;
      	}
      	set
      	{
		}
	  }
		/// <summary>
		/// Gets or sets the list of columns of the <see cref="Siemens.Data.DataTable"></see>
		/// which are unique and could be used to identify a specific data row
		/// in the control table.
		/// </summary>
		public DataColumn[] SynchronizationKey
		{
			get
			{
				// Without an explicit key the primary key is used.
				if(m_adatacolumnSyncKeys != null)
				{
					return m_adatacolumnSyncKeys;
				}
				return PrimaryKey;
			}
			set
			{
				if(value != null)
				{
					foreach(DataColumn datacolumn in value)
					{
						if(datacolumn == null) continue;

						// Columns are checked by name only, so a same-named column from another
						// table passes.
						if(Columns.Contains(datacolumn.ColumnName) == false)
						{
							throw new DataException("Column '" + datacolumn.ColumnName + "' as SynchronizationKey is not existing in the DataTable '" + TableName + "'");
						}
					}
					if(m_datatableSync != null)
					{
						foreach(DataColumn datacolumn in value)
						{
							// New key columns are added to an existing change table so its rows
							// can hold the key values.
							if(m_datatableSync.Columns.Contains(datacolumn.ColumnName) == false)
							{
								DataColumn datacolumnClone = new DataColumn(datacolumn.ColumnName, datacolumn.DataType);
								m_datatableSync.Columns.Add(datacolumnClone);
							}
						}
					}
				}
				m_adatacolumnSyncKeys = value;
			}
		}

		/// <summary>
		/// Gets or sets a list of <see cref="System.Data.DataColumn"></see>s which
		/// should be excluded if one record in the <see cref="Siemens.Data.DataTable"></see>
		/// will be synchronized against data available in the control table or database.
		/// </summary>
		public DataColumn[] SynchronizationExcludedColumns
		{
			get
			{
				// The array is a copy; editing it does not change the exclusions.
				DataColumn[] adatacolumn = new DataColumn[m_dictionarySyncExcludedColumns.Values.Count];
				m_dictionarySyncExcludedColumns.Values.CopyTo(adatacolumn, 0);
				return adatacolumn;
			}
			set
			{
				m_dictionarySyncExcludedColumns.Clear();
				if(value == null) return;
				foreach(DataColumn datacolumn in value)
				{
					// Add on a duplicate name is left to the dictionary class; the name, not the
					// instance, is the key.
					m_dictionarySyncExcludedColumns.Add(datacolumn.ColumnName, datacolumn);
				}
			}
      }
      
      /// <summary>
      /// A list of all <see cref="System.Data.DataColumn"></see>s used to
      /// track changes of this <see cref="Siemens.Data.DataTable"></see> object.
      /// </summary>
      DataColumn[] SyncTableKeys
      {
      	get
      	{
      		List<DataColumn> listDataColumn = new List<DataColumn>();

      		// Primary key columns come first, then synchronization key columns not already
      		// present, with no duplicates.
      		listDataColumn.AddRange(PrimaryKey);
      		
      		foreach(DataColumn datacolumn in SynchronizationKey)
      		{
      			if(listDataColumn.Contains(datacolumn) == false)
      			{
      				listDataColumn.Add(datacolumn);
      			}
      		}
      		return listDataColumn.ToArray();
      	}
      }
		#endregion

		#region Change Tracking

				/// <summary>
				/// Gets or sets whether changes are tracked for the purpose of OfflineSyncEnabled.
				/// </summary>
				public bool TrackChanges
				{
					get
					{
						// Always false and the setter ignores the value, so the tracking field
						// stays at its initial true.
						return false;
					}
					set
					{
					}
				}

		private void AddSyncTable()
		{
			if(m_datatableSync == null)
			{
				m_datatableSync = new DataTable(this.TableName + SyncTablePostfix);
                m_datatableSync.TrackChanges = false;

                // Add primary key column
                DataColumn datacolumnSyncPrimaryKey = new DataColumn(c_sPrimaryKeyColumnName);
                datacolumnSyncPrimaryKey.AllowDBNull = false;
                datacolumnSyncPrimaryKey.AutoIncrement = true;
                datacolumnSyncPrimaryKey.AutoIncrementSeed = 1;
                datacolumnSyncPrimaryKey.AutoIncrementStep = 1;
                datacolumnSyncPrimaryKey.Unique = true;
                
                m_datatableSync.Columns.Add(datacolumnSyncPrimaryKey);
                m_datatableSync.PrimaryKey = new DataColumn[]{datacolumnSyncPrimaryKey};

				// Key columns are copied by name and type only, without constraints.
				foreach(DataColumn datacolumn in SyncTableKeys)
				{
					DataColumn datacolumnSync = new DataColumn(datacolumn.ColumnName, datacolumn.DataType);
					m_datatableSync.Columns.Add(datacolumnSync);
				}	
				DataColumn datacolumnAction = new DataColumn(DataTable.ActionColumnName, typeof(string));
				m_datatableSync.Columns.Add(datacolumnAction);

				// Be sure table is mounted to its data set..
				if(this.DataSet != null)
				{
					this.DataSet.Tables.Add(m_datatableSync);
				}
			}
		}

		private void RemoveSyncTable()
		{
			if(m_datatableSync != null)
			{
				if(this.DataSet != null)
				{
					this.DataSet.Tables.Remove(m_datatableSync);
				}
				m_datatableSync = null;
			}
		}

		private void TrackRowChanges(DataRow datarow, string sAction)
		{
			// We are not using change tracking if the sync table is not exisiting..
			if(m_datatableSync == null || m_bTrackChanges == false) return;

			// Build the query for the orginating row
			DataColumn[] adatacolumn = SynchronizationKey;
			string sQuery = "";
			foreach(DataColumn datacolumn in SyncTableKeys)
			{
				// Every value is compared as quoted text, e.g. key Id 5 gives "Id = '5' AND
				// _Action = 'Changed'".
				if(sQuery.Length > 0) sQuery += " AND ";
				
				if(datarow[datacolumn] is string)
				{
					// Single quotes are doubled so a value such as O'Brien stays one literal in
					// the filter.
					sQuery += datacolumn.ColumnName + " = '" + (datarow[datacolumn] as string).Replace("'", "''") + "'";
				}
				else
				{
					sQuery += datacolumn.ColumnName + " = '" + datarow[datacolumn]?.ToString() + "'";
				}
			}
			sQuery += " AND " + DataTable.ActionColumnName + " = '" + sAction + "'";

			// Check if it is already existing, than we need no new tracking
			DataRow[] adatarow = m_datatableSync.Select(sQuery);
			// One marker per key and action, so repeated edits of a row add a single "Changed"
			// entry.
			if(adatarow.Length > 0)
			{
				if(Trace.IsActive) Trace.WriteLine("TrackRowChanges:  sync datarow already existing <" + sAction + "> - ");
                return;
			}

			// Insert a new changed datarow into sync table..
			DataRow datarowNew = m_datatableSync.NewRow();
			foreach(DataColumn datacolumn in SyncTableKeys)
			{
				datarowNew[datacolumn.ColumnName] = datarow[datacolumn.ColumnName];
			}
			datarowNew[DataTable.ActionColumnName] = sAction;

			m_datatableSync.Rows.Add(datarowNew);
			// Markers are accepted at once so they count as unchanged rows in the change table.
			m_datatableSync.AcceptChanges();

            if(Trace.IsActive) Trace.WriteLine("TrackRowChanges:  <" + sAction + "> - ");
		}


		#endregion

		#region Synchronization

		/// <summary>
		/// Allows to synchronize a DataRow in a datatable in online/offline mode.
		/// The methods uses a list of <see cref="System.Data.DataColumn"></see>s to
		/// compare the dataset of the DataTable with the DataTable ControlTable
		/// to determine if a data row is already existing.
		/// If the data row with identical data is existing in the ControlTable
		/// nothing will be synchonized.
		/// </summary>
		/// <param name="datarowSyncronize">Datarow to synchronize</param>
		public void Synchronize(DataRow datarowSyncronize)
		{
            // Always returns here because OfflineSyncEnabled is always false.
            if(OfflineSyncEnabled == false) return;

            if(Trace.IsActive) TWE("Synchronize", null);
            // The previous tracking state is put back on every exit path below.
            bool bTrackChanges = TrackChanges;
			TrackChanges = false;
			// Check existing
			string sQuery = "";
            DataColumn[] adatacolumn = SynchronizationKey;
			for(int iColumns = 0; iColumns < adatacolumn.Length; iColumns++)
			{
				if(sQuery.Length > 0) sQuery += " AND ";

				if(datarowSyncronize[adatacolumn[iColumns]] is string)
				{
					sQuery += adatacolumn[iColumns].ColumnName + " = '" + (datarowSyncronize[adatacolumn[iColumns]] as string).Replace("'", "''") + "'";
				}
				else
				{
					sQuery += adatacolumn[iColumns].ColumnName + " = '" + datarowSyncronize[adatacolumn[iColumns]]?.ToString() + "'";
				}
			}

			// Check if this row is existing in sync table
			DataRow[] adatarowSync = m_datatableSync.Select(sQuery, DataTable.c_sPrimaryKeyColumnName + " ASC");
			// No marker means the row was not changed offline, so it is either added or merged
			// into the local copy.
			if(adatarowSync.Length == 0)
			{
				// Check if this is an new / inserted row
                DataRow[] adatarowCheck = Select(sQuery);
				if(adatarowCheck.Length == 0)
				{
					// Row is not exists, probably new so insert it now that its data will be retained after switching back to online
					Rows.Add(datarowSyncronize);
				}
				else if(adatarowCheck.Length == 1)
				{
                    // This may not be a complete primary key so we need to check if all values are identical
                    List<DataColumn> listdatacolumnChange = new List<DataColumn>();
                    foreach(DataColumn datacolumn in this.Columns)
                    {
                        // Excluded, key and equal-text columns are skipped; only differing values
                        // are copied.
                        if(m_dictionarySyncExcludedColumns.ContainsKey(datacolumn.ColumnName) == true ||
                            IsPrimaryKey(datacolumn) == true ||
                            adatarowCheck[0][datacolumn].ToString() == datarowSyncronize[datacolumn].ToString())
                        {
                            continue;
                        }
                        listdatacolumnChange.Add(datacolumn);
                    }
                    if(listdatacolumnChange.Count > 0)
                    {
                        adatarowCheck[0].BeginEdit();
                        foreach(DataColumn datacolumn in listdatacolumnChange)
                        {
                            adatarowCheck[0][datacolumn] = datarowSyncronize[datacolumn];									
                        }
                        adatarowCheck[0].EndEdit();
                        // Accepting here makes the merged values the new original state of the
                        // table.
                        AcceptChanges();
                    }
                }
                TrackChanges = bTrackChanges;
                if(Trace.IsActive) TWL("Synchronize", null);
                return;
			}

			try
			{
				// Otherwise mark it as synchronizing
				foreach(DataRow datarow in adatarowSync)
				{
					// Detached markers are skipped as they no longer belong to the change table.
					if(datarow.RowState == DataRowState.Detached) continue;
					
					switch(datarow[DataTable.ActionColumnName].ToString().ToLower())
					{
						case "deleted":
                        case "_deleted":
                            // The underscore form records that the marker has been handled, and
                            // FinishSynchronizing removes only those.
                            datarow[DataTable.ActionColumnName] = "_deleted";
							OnRowDeleting(new DataRowChangeEventArgs(datarowSyncronize, DataRowAction.Delete));
							OnRowDeleted(new DataRowChangeEventArgs(datarowSyncronize, DataRowAction.Delete));
							break;
						case "changed":
                        case "_changed":
                            datarow[DataTable.ActionColumnName] = "_changed";
							// A row changed and then deleted offline is no longer found here.
							DataRow[] adatarowCheck = Select(sQuery);
							if(adatarowCheck.Length > 0)
							{
								OnRowChanged(new DataRowChangeEventArgs(adatarowCheck[0], DataRowAction.Change));
							}
							break;
					}
				}
			}
			catch(System.Exception ex)
			{
				Failure.DoDevelopmentRequest(ex);
			}
			
			TrackChanges = bTrackChanges;
			if(Trace.IsActive) TWL("Synchronize", null);
		
		}

		public void SetSynchronized(DataRow datarow)
		{
			TWE("SetSyncronized", null);
			string sQuery = "";
			DataColumn[] adatacolumn = SynchronizationKey;
			for(int iColumns = 0; iColumns < adatacolumn.Length; iColumns++)
			{
				if(sQuery.Length > 0) sQuery += " AND ";
				
				if(datarow[adatacolumn[iColumns]] is string)
				{
					sQuery += adatacolumn[iColumns].ColumnName + " = '" + (datarow[adatacolumn[iColumns]] as string).Replace("'", "''") + "'";
				}
				else
				{
					sQuery += adatacolumn[iColumns].ColumnName + " = '" + datarow[adatacolumn[iColumns]]?.ToString() + "'";
				}
			}

			// All markers for the key are removed, whatever their action.
			DataRow[] adatarowSync = m_datatableSync.Select(sQuery, DataTable.c_sPrimaryKeyColumnName + " ASC");
			int iDeletedCounter = 0;
			foreach(DataRow datarowSync in adatarowSync)
			{
				m_datatableSync.Rows.Remove(datarowSync);
				iDeletedCounter++;
			}
			TWL("SetSyncronized", iDeletedCounter.ToString() + " rows affected and removed");
		}

		/// <summary>
		/// Finish the synchronization between the ReadTable as the original data and the
		/// clone of that DataTable object in the synchronization/cloning table.
		/// </summary>
		/// <param name="bDeleteSynchronizingMarker">Deletes the individual row markers after synchronizing.</param>
		public void FinishSynchronizing(bool bDeleteSynchronizingMarker)
		{
			// Always returns here because OfflineSyncEnabled is always false.
			if(OfflineSyncEnabled == false) return;

			try
			{
				TWE("FinishSynchronizing", "DeleteSynchronizingMarker = " + bDeleteSynchronizingMarker.ToString());
				bool bTrackChanges = TrackChanges;
				TrackChanges = false;

				// Select gives a copy of the rows, so markers can be removed inside the loop.
				DataRow[] adatarowSync = m_datatableSync.Select();
				foreach(DataRow datarowSync in adatarowSync)
				{
					switch(datarowSync[DataTable.ActionColumnName].ToString().ToLower())
					{
						// "Added" markers, stored as "Added", are found after lower-casing; a
						// matching row is announced as added again.
						case "added":
							// The primary key needs to be translated
							string sAssignFilter = "";
							DataColumn[] adatacolumnKey = this.SynchronizationKey;
							for(int iColumn = 0; iColumn < adatacolumnKey.Length; iColumn++)
							{
								sAssignFilter += adatacolumnKey[iColumn].ColumnName + " = '" + datarowSync[adatacolumnKey[iColumn].ColumnName]?.ToString() + "'";
								if(iColumn < adatacolumnKey.Length - 1)
								{
									sAssignFilter += " AND ";
								}
							}
							DataRow[] adatarowAssign = this.Select(sAssignFilter);
							// The event fires only for exactly one matching row; none or several
							// are skipped silently.
							if(adatarowAssign.Length == 1)
							{
								OnRowChanged(new DataRowChangeEventArgs(adatarowAssign[0], DataRowAction.Add));
							}
							// Delete temporary sync row
							if(bDeleteSynchronizingMarker == true && m_datatableSync.Rows.IndexOf(datarowSync) >= 0)
							{
								m_datatableSync.Rows.Remove(datarowSync);
							}
							break;

						case "_deleted":
						case "_changed":
							if(bDeleteSynchronizingMarker == true)
							{
								m_datatableSync.Rows.Remove(datarowSync);
							}
							break;
					}
				}
			// Tracking is put back only on success; after an exception it stays as set above.
			TrackChanges = bTrackChanges;
			}
			catch(System.Exception ex)
			{
				Failure.DoException(ex);
			}
			TWL("FinishSynchronizing", null);
		}

		#endregion

		/// <summary>
		/// Allows to check if a <see cref="System.Data.DataColumn"></see>
		/// is part of the primary key of a <see cref="Siemens.Data.DataTable"></see>.
		/// </summary>
		/// <param name="col"><see cref="System.Data.DataColumn"></see> to be checked</param>
		/// <returns>true if column is part of the primary key, otherwise false</returns>
		public bool IsPrimaryKey(System.Data.DataColumn col)
		{
			// Compares by column instance, not by name.
			foreach(DataColumn primarycol in this.PrimaryKey)
			{
				if(col == primarycol)
				{
					return true;
				}
			}
			return false;
		}

        #region AddPrimaryKey Method

        /// <summary>
        /// Adds a new primary key to table, if column is not existing it will be added..
        /// </summary>
        /// <remarks>
        /// All old primary key colums will be added too..
        /// </remarks>
        /// <param name="name">Name of the Column.</param>
        /// <param name="unique">The data hold in this column is unique.</param>
        /// <param name="allowDBNull">null values are allowed.</param>
        /// <param name="autoIncrement">Key is automatically increased.</param>
        /// <returns>New primary key column</returns>
        public System.Data.DataColumn AddPrimaryKey(string name, bool unique, bool allowDBNull, bool autoIncrement)
        {
            DataColumn datacolumn = Columns[name];
            if(datacolumn == null)
            {
                datacolumn =  new DataColumn(name);
                Columns.Add(datacolumn);
            }
            datacolumn.Unique = unique;
            datacolumn.AllowDBNull = allowDBNull;
            datacolumn.AutoIncrement = autoIncrement;
            if(autoIncrement == true)
            {
                datacolumn.AutoIncrementSeed = 1;
                datacolumn.AutoIncrementStep = 1;
            }

            // The new column goes first, ahead of the old key columns; if it was already in the
            // key it appears twice and the assignment throws.
            DataColumn[] adatacolumnKey = new DataColumn[this.PrimaryKey.Length + 1];
            adatacolumnKey[0] = datacolumn;
            this.PrimaryKey.CopyTo(adatacolumnKey, 1);

            PrimaryKey = adatacolumnKey;
            return datacolumn;
        }
		
		#endregion

		#region Interception of Event Changes/Deletes

		private void DataTable_RowChanged(object sender, DataRowChangeEventArgs e)
		{
            // Always skipped since OfflineSyncEnabled is always false.
            if(m_bTrackChanges == true && OfflineSyncEnabled == true)
            {
				switch(e.Action)
				{
					case DataRowAction.Add:
						TrackRowChanges(e.Row, "Added");
						break;
					case DataRowAction.Change:
						TrackRowChanges(e.Row, "Changed");
						break;
					case DataRowAction.Delete:
						TrackRowChanges(e.Row, "Deleted");
						break;
					case DataRowAction.Rollback:
						// A rollback records an empty action marker.
						TrackRowChanges(e.Row, "");
						break;
				}
			}
		}

		private void DataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
		}

		private void DataTable_RowDeleting(object sender, DataRowChangeEventArgs e)
		{
            if(m_bTrackChanges == true && OfflineSyncEnabled == true)
            {
                // Deletion is recorded before the row is gone, while its key values are still
                // readable.
                TrackRowChanges(e.Row, "Deleted");
            }
		}

		#endregion

        #region Debugging Methods

        private void TWE(string sName, string sParameters)
        {
            if(string.IsNullOrEmpty(sParameters) == true)
            {
                TW(sName + " (E)");
                return;
            }
            TW(sName + " (E) - " + sParameters);
        }

        private void TWL(string sName, object oReturn)
        {
            if(oReturn == null)
            {
                TW(sName + " (L)");
                return;
            }
            TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        private void TW(string sText)
        {
            // Trace output is written only when the diagnostics trace is active.
            if(Siemens.Diagnostics.Trace.Active == false) return;
            Siemens.Diagnostics.Trace.WriteLine(sText, "SDDTB");
        }

        #endregion
	}
}
