/*
 * Declares a COM-hidden item data type that adds nothing to ItemDataBase.
 */
using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Dlc.Mapping
{
   [ComVisible(false)]
   public class ItemDataPlain : ItemDataBase
   {
      public ItemDataPlain()
      {
      }
   }
}
