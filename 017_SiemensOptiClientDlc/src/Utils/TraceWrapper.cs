/*
 * Writes trace messages, tagged with a module string, through the Trace class only while
 * Trace.Active is set. The E and L variants append " (E)" or " (L)", optionally followed by " - "
 * and a second text, and hand the result to TW or uTW, which do the write.
 */
using System;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.Dlc.Utils
{
   internal class TraceWrapper
   {
      public String ModuleStr
      {
         get { return m_moduleStr; }
         set { m_moduleStr = value; }
      }

      public Boolean Verbose
      {
         get { return m_bVerbose; }
         set { m_bVerbose = value; }
      }

      /// <summary>
      /// Without a module name, lines are tagged "UNKNOWN".
      /// </summary>
      public TraceWrapper()
      {
         m_moduleStr = "UNKNOWN";
      }

      public TraceWrapper(String moduleStr)
      {
         m_moduleStr = moduleStr;
      }


      public void TWE(String sText)
      {
         TW(sText + " (E)");
      }

      public void TWE(String sText, String sText2)
      {
         TW(sText + " (E) - " + sText2);
      }

      public void TWL(String sText)
      {
         TW(sText + " (L)");
      }

      /// <summary>
      /// Checks Trace.Active before concatenating, so nothing is built while tracing is off; uTW
      /// then checks it again.
      /// </summary>
      public void TWL(String sText, String sText2)
      {
         if (Trace.Active)
         {
            uTW(sText + " (L) - " + sText2);
         }
      }

      public void TW(String sText)
      {
         if (Trace.Active)
         {
            Trace.WriteLine(sText, m_moduleStr);
         }
      }

      /// <summary>
      /// Testing Trace.Active first skips String.Format entirely when tracing is off, so a format
      /// string with more placeholders than args throws FormatException only while tracing is
      /// active.
      /// </summary>
      public void TW(String format, params object[] args)
      {
         if (Trace.Active)
         {
            uTW(String.Format(format, args));
         }
      }

      public void uTWE(String sText)
      {
         uTW(sText + " (E)");
      }

      public void uTWE(String sText, String sText2)
      {
         uTW(sText + " (E) - " + sText2);
      }

      public void uTWL(String sText)
      {
         uTW(sText + " (L)");
      }

      public void uTWL(String sText, String sText2)
      {
         uTW(sText + " (L) - " + sText2);
      }

      public void uTW(String sText)
      {
         if (Trace.Active)
         {
            Trace.WriteLine(sText, m_moduleStr);
         }
      }

      public void uTW(String format, params object[] args)
      {
         if (Trace.Active)
         {
            uTW(String.Format(format, args));
         }
      }

      // --------------
      // - debug TW -
      // --------------
      public void dTW(String format, params object[] args)
      {
         // nothing 
      }

      /// <summary>
      /// Each constructor assigns this, so the empty default is never kept.
      /// </summary>
      private String m_moduleStr = "";
      private Boolean m_bVerbose = false;
   }
}
