namespace Siemens.Diagnostics
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Writes warnings and errors of the client to the system's application event log under the
    /// application's name; where there is no event log, the entry goes to the trace only.
    /// </summary>
    public sealed class EventLog
    {
        private EventLog()
        {
        }

        public static void Write(string sText, EventLogEntryType eType)
        {
            if (Trace.Active)
                Trace.WriteLine(eType.ToString() + ": " + sText, "EVLOG");
            try
            {
                System.Diagnostics.EventLog.WriteEntry(Siemens.OptiClient.Runtime.Application.GetApplicationName(), sText, eType);
            }
            catch (Exception ex)
            {
                if (Trace.Active)
                    Trace.WriteLine("EventLog.Write failed: " + ex.Message, "EVLOG");
            }
        }
    }
}
