/*
 * Event data carrying one DataTable, fixed at construction and read-only, for
 * DataManager.DataTableEventHandler.
 */
namespace Siemens.Data
{
  using System;

  /// <summary>
  /// Summary description for DataTableEventArgs.
  /// </summary>
  public class DataTableEventArgs:EventArgs
  {
    private DataTable m_datatable;
    
    public DataTableEventArgs(DataTable datatable)
    {
      m_datatable = datatable;
    }
    
    public DataTable DataTable
    {
      get
      {
        return m_datatable;
      }
    }  
  }
}
