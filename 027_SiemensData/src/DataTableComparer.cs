/*
 * Ranks data tables for DataManager's ItemComparer; Compare returns 0 for every pair, so all
 * tables rank equal.
 */
namespace Siemens.Data
{
  using System.Collections;

  internal class DataTableComparer: IComparer
  {
    internal DataTableComparer()
    {
    }
    
    public int Compare(object firstDataTable, object secondDataTable)
    {
      int iResult = 0;
      return iResult;
    }
  }
}
