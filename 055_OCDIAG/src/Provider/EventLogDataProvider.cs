/*
 * Writes the entries of one Windows event log, filtered by source, to a text file at the WinFile
 * path and returns that path for zipping. provideInfoToZip opens the shared writer and writes a
 * header, then calls provideInfoAsText to fill it. Any exception is swallowed, and the list then
 * stays empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using OCDIAG.Data;

namespace OCDIAG.Provider
{
    class EventLogDataProvider : AbstractDataProvider
    {
        private TextWriter textWriter;
        private string category = null;
        private string source = null;

        public EventLogDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
        }

        public override IList<string> provideInfoToZip()
        {
            var retList = new List<string>();

            try
            {
                string nfo = this.winFile.getFile();
                // The writer is kept in a field because provideInfoAsText writes into it, so that
                // method works only while this call holds the writer open.
                textWriter = new StreamWriter(nfo);
                textWriter.WriteLine("EventLog: " + DateTime.Now + "\r\n");

                category = null;
                // Parameters are read by position: index 0 must have the key EventCategory and
                // index 1 the key Source. Any other key leaves the value null, and fewer than two
                // parameters throws, which returns an empty list.
                if (this.parameters[0].Key.Equals("EventCategory"))
                {
                    category = this.parameters[0].Value;
                }

                source = null;
                if (this.parameters[1].Key.Equals("Source"))
                {
                    source = this.parameters[1].Value;
                }

                textWriter.WriteLine("EventCategory: " + category + ", Source: " + source + "\r\n");

                provideInfoAsText();

                textWriter.Close();
                retList.Add(nfo);
            }
            catch (Exception)
            {
            }

            return retList;
        }

        public override string provideInfoAsText()
        {
            try
            {
                EventLog appLog = new EventLog();
                // The category value is used as the event log name.
                appLog.Log = this.category;

                foreach (EventLogEntry entry in appLog.Entries)
                {

                    // string.Equals compares ordinally, so the source must match exactly,
                    // including case.
                    if (entry.Source.Equals(this.source))
                    {
                        string msg = entry.Message;
                        // Line breaks inside a message become spaces, so each entry fills a single
                        // line of the file.
                        msg = msg.Replace("\r", " ");
                        msg = msg.Replace("\n", " ");

                        string type = "" + entry.EntryType;
                        type += "                          ";
                        // Padding and then cutting to 10 characters gives a fixed-width column,
                        // for example "Error" becomes "Error" plus five spaces, and "Information"
                        // becomes "Informatio".
                        type = type.Substring(0, 10);

                        textWriter.WriteLine(entry.TimeGenerated + "  " + type + msg + "\n");
                    }
                }

            }
            catch (Exception)
            {
            }

            // The entries go to the file, not the return value, so this always returns an empty
            // string.
            return "";

        }
    }
}
