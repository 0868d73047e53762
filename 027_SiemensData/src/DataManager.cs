/*
 * Keeps a registry of named managers for the whole process, each a dictionary of data tables keyed
 * by table name. The constructor registers the instance under its Id in a static Hashtable, which
 * GetManager and Managers read. Add and Remove key tables by their TableName.
 */
#define TRACE

namespace Siemens.Data{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using Siemens.Collections.Generic;
  

  /// <summary>
  /// Summary description for DataManager.
  /// </summary>
  public class DataManager:DictionaryManager<string,DataTable> {
    /// <summary>
    /// Shared by every instance and maps each Id to its manager; this class only ever adds to it.
    /// </summary>
    static Hashtable  s_hashtableManagers = new Hashtable();
    string m_sId     = "Unknown";
    string m_sText   = "Unknown";

    #region CONSTRUCTOR(S)
    /// <summary>
    /// The fields are set before the uniqueness check, so a duplicate Id throws after assigning
    /// them but leaves the registry unchanged. A null or empty Id throws before anything is
    /// registered.
    /// </summary>
    public DataManager(string sId,string sText){
      if(sId == null||sId == "") {
        throw new ArgumentException("Id must be set.","sId");
      }
      this.m_sId = sId;
      this.m_sText = sText;
      this.ItemComparer = new DataTableComparer();
      if(!DataManager.s_hashtableManagers.Contains(m_sId)) {
        DataManager.s_hashtableManagers.Add(m_sId,this);
      }
      else {
        throw new ArgumentException("Id must be unique.","sId");
      }
    }

    protected override void OnItemRemoved(string key,DataTable value) {
      base.OnItemRemoved(key,value);
    }

    protected override void OnItemAdded(string key,DataTable value) {
      base.OnItemAdded(key,value);
    }
    #endregion
    
    #region EVENTS & DELEGATES
    public delegate void DataTableEventHandler(object sender,DataTableEventArgs e);
    #endregion
    
    #region PROPERTIES
    public string Id {
      get {
        return m_sId;
      }
    }

    public string Text {
      get {
        // Only the empty string falls back: Id "Orders" with Text "" gives "[Orders]", while a
        // null Text is returned as null.
        if(m_sText=="") {
          return "["+m_sId+"]";
        }
        else {
          return m_sText;
        }
      }
    }

    public static DataManager[] Managers {
      get {
        // Returns a fresh array snapshot whose order follows the Hashtable and is not defined.
        DataManager[] Managers = new DataManager[DataManager.s_hashtableManagers.Count];
        DataManager.s_hashtableManagers.Values.CopyTo(Managers,0);
        return Managers;
      }
    }
    #endregion

    #region METHODS
    public void Add(DataTable datatable) {
      this.Add(datatable.TableName,datatable);
    }
    
    /// <summary>
    /// The id argument is not read, and the key is always the table's TableName. A table whose name
    /// is already present is not added, and the failure is reported instead.
    /// </summary>
    private void Add(string id,DataTable datatable) {
      if(this[datatable.TableName]==null) {
        base.Add(datatable.TableName,datatable);
      }
      else {
        Siemens.Diagnostics.Failure.DoDevelopmentRequest("DataTable already existing!");
      }
    }
    
    /// <summary>
    /// A null table is ignored; otherwise removal is by TableName.
    /// </summary>
    public void Remove(DataTable removeDataTable) {
      if(removeDataTable != null) {
        base.Remove(removeDataTable.TableName);
      }
    }
    #endregion

    #region STATIC METHODS
    /// <summary>
    /// An id that was never registered yields null.
    /// </summary>
    public static DataManager GetManager(string id) {
      return DataManager.s_hashtableManagers[id] as DataManager;
    }
    #endregion
  }
}
