/*
 * Forwards each message to the Trace.WriteLine of the imported diagnostics namespace, passing
 * Category as its category.
 */
namespace Siemens.Runtime.Serialization
{
   using Siemens.Diagnostics;

   internal sealed class Trace
   {
      #region Methods

      public static void WriteLine(string sMessage)
      {
         Siemens.Diagnostics.Trace.WriteLine(sMessage, Category);
      }

      #endregion

      #region Fields

      private    static string     Category = "SRLZR";

      #endregion
   }
}
