using System;
using System.Data;
using System.Collections;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;

namespace Siemens.Data
{
    /// <summary>
    /// Manages multiple <see cref="Siemens.Data.DataTable"/> objects collected under an identifier
    /// for easy access.
    /// </summary>
    public class DataManager : DictionaryManager<string, DataTable>
    {
        /// <summary>
        /// Delegate to define event handler for DataTable events.
        /// </summary>
        public delegate void DataTableEventHandler(object sender, DataTableEventArgs e);

        #region Members
        
        private string m_sId = "Unknown";
        private string m_sText = "Unknown";

        /// <summary>
        /// Registry shared by all instances: every manager id is unique across the process and
        /// stays registered for its lifetime.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, DataManager> s_dictionaryManagers = new System.Collections.Generic.Dictionary<string, DataManager>();

        #endregion

        #region Construction

        /// <summary>
        /// Constructor, used to create a new instance of the <see cref="Siemens.Data.DataManager"/> class.
        /// </summary>
        /// <param name="sId">Unique identifier for this instance</param>
        /// <param name="sText">Additional text wich could be used for further description</param>
        public DataManager(string sId, string sText)
        {
            if(string.IsNullOrEmpty(sId))
            {
                throw new ArgumentException("Id must be set.", "sId");
            }
            m_sId = sId;
            m_sText = sText;
            // The comparer always reports equality, so any ordering the base class does with it
            // leaves tables in their existing order.
            ItemComparer = new DataTableComparer();

            // The uniqueness check comes after the fields are set, but an exception here still
            // leaves the registry unchanged.
            if(s_dictionaryManagers.ContainsKey(m_sId) == true)
            {
                throw new ArgumentException("Id must be unique.", "sId");
            }
            s_dictionaryManagers.Add(m_sId, this);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Handles that a <see cref="Siemens.Data.DataTable"/> object has
        /// been removed from the <see cref="Siemens.Data.DataManager"/>.
        /// </summary>
        /// <param name="key">Unique key of the <see cref="Siemens.Data.DataTable"/> object</param>
        /// <param name="value">Reference of the removed <see cref="Siemens.Data.DataTable"/> object </param>
        protected override void OnItemRemoved(string key, DataTable value)
        {
            base.OnItemRemoved(key, value);
        }

        /// <summary>
        /// Handles that a <see cref="Siemens.Data.DataTable"/> object has
        /// been added to the <see cref="Siemens.Data.DataManager"/>.
        /// </summary>
        /// <param name="key">Unique key of the <see cref="Siemens.Data.DataTable"/> object</param>
        /// <param name="value">Reference of the added <see cref="Siemens.Data.DataTable"/> object </param>
        protected override void OnItemAdded(string key, DataTable value)
        {
            base.OnItemAdded(key, value);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unique identifier of this instance.
        /// </summary>
        public string Id
        {
            get
            {
                return m_sId;
            }
        }

        /// <summary>
        /// Additional text wich could be used for further description.
        /// </summary>
        public string Text
        {
            get
            {
                // An empty text falls back to the id in brackets, so id "Orders" shows as
                // "[Orders]"; null is returned as it is.
                if(m_sText == "")
                {
                    return "[" + m_sId + "]";
                }
                return m_sText; 
            }
        }

        /// <summary>
        /// Returns list of all available instances of this class.
        /// </summary>
        public static DataManager[] Managers
        {
            get
            {
                // A copy is returned, so callers cannot change the registry through the array.
                System.Collections.Generic.List<DataManager> listManagers = new System.Collections.Generic.List<DataManager>(s_dictionaryManagers.Values);
                return listManagers.ToArray();
            }
        }
        #endregion

        #region Management Methods

        /// <summary>
        /// Adds a new <see cref="Siemens.Data.DataTable"/> reference to the 
        /// <see cref="Siemens.Data.DataManager"/> instance.
        /// </summary>
        /// <param name="datatableAdd">
        /// Reference to a <see cref="Siemens.Data.DataTable"/> or decendant which should be added.
        /// </param>
        public void Add(DataTable datatableAdd)
        {
            // Tables are keyed by their TableName, so two tables with the same name cannot both be
            // held.
            Add(datatableAdd.TableName, datatableAdd);
        }

        /// <summary>
        /// Removes a <see cref="Siemens.Data.DataTable"/> (or decendant) from the 
        /// <see cref="Siemens.Data.DataManager"/> instance.
        /// </summary>
        /// <param name="datatableRemove">The DataTable which should be removed.</param>
        public void Remove(DataTable datatableRemove)
        {
            if(datatableRemove == null)
            {
                return;
            }
            base.Remove(datatableRemove.TableName);
        }

        /// <summary>
        /// Returns reference to a <see cref="Siemens.Data.DataManager"/> with a specific unique identifier.
        /// </summary>
        /// <param name="sId">Unique key of the instance</param>
        /// <returns>Reference of the instance or null</returns>
        public static DataManager GetManager(string sId)
        {
            // Unlike the indexer, an unknown id gives null instead of throwing.
            if(s_dictionaryManagers.ContainsKey(sId) == false)
            {
                return null;
            }
            return s_dictionaryManagers[sId];
        }

        private void Add(string sId, DataTable datatableAdd)
        {
            // Add check..
            if(ContainsKey(sId))
            {
                Failure.DoDevelopmentRequest("DataTable already existing!");
                return;
            }
            // The key is taken from the table name, not from sId.
            base.Add(datatableAdd.TableName, datatableAdd);
        }

        #endregion
    }

    /// <summary>
    /// Always reports equality; no table ordering depends on it.
    /// </summary>
    class DataTableComparer : IComparer
    {
        internal DataTableComparer()
        {
        }
        
        public int Compare(object firstDataTable, object secondDataTable)
        {
            int iCompareTo = 0;
            return iCompareTo;
        }
    }

}
