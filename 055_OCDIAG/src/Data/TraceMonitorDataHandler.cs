/*
 * Streams a text file into a trace monitor form with line numbers, in the manner of tail. The
 * constructor starts a background thread right away. That thread sends the file's existing lines
 * as one batch, then follows lines appended later. The volatile flags are set from other threads:
 * start and stop control whether new lines are followed, and close ends the thread. Each state
 * change is reported to the listener.
 */
using System;
using OCDIAG.Forms;
using System.Collections.Generic;
using System.Threading;
using System.IO;

namespace OCDIAG.Data
{
    /// <summary>
    /// Summary description for TraceMonitorDataHandler.
    /// </summary>
    internal class TraceMonitorDataHandler
    {
        private Thread _thread = null;
        private TraceMonitor _monitor = null;
        private string _file = null;
        /// <summary>
        /// stopped gates following new lines; threadStopped ends the thread. Both are volatile fields
        /// shared across threads without locking.
        /// </summary>
        private volatile bool stopped = true;
        private volatile bool threadStopped = false;
        private ITraceMonitorDataHandlerListener _listener = null;

        public TraceMonitorDataHandler(TraceMonitor form, string file, ITraceMonitorDataHandlerListener l)
        {
            _monitor = form;
            _listener = l;
            _file = file;
            _thread = new Thread(new ThreadStart(getData));
            _thread.Start();
        }

        /// <summary>
        /// This only changes the flag. The background thread is already running and resumes reading
        /// on its next pass.
        /// </summary>
        public void start()
        {
            stopped = false;
            _listener.isStarted();
        }

        /// <summary>
        /// The thread stops only after stopped is set here. Until then it stays inside the inner
        /// loop and never rechecks threadStopped.
        /// </summary>
        public void close()
        {
            stop();
            threadStopped = true;
        }

        public void stop()
        {
            stopped = true;
            _listener.isStopped();
        }

        /// <summary>
        /// The file is opened with ReadWrite sharing, so another process can keep writing to it.
        /// Any exception, such as a missing file, ends the thread without notifying the listener.
        /// </summary>
        private void getData()
        {
            try
            {
                String line = "";
                using (FileStream fs = new FileStream(_file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    int lineCounter = 1;
                    StreamReader sr = new StreamReader(fs);
                    List<String> list = new List<String>();
                    _listener.isReading();
                    String lineAddition = "";
                    while (line != null)
                    {
                        line = sr.ReadLine();
                        lineAddition = lineCounter + "      " + line + System.Environment.NewLine;
                        list.Add(lineAddition);
                        lineCounter++;
                    }
                    list.Remove(lineAddition);
                    _monitor.writeLines(list);
                    _monitor.writeLine(lineAddition);
                    _listener.isWaitingForInput();
                    // When ReadLine returns null, the loops poll again straight away with no
                    // sleep. New lines are numbered on from where the initial read stopped.
                    while (!threadStopped)
                    {
                        while (!stopped)
                        {
                            line = sr.ReadLine();
                            if (line != null)
                            {
                                _monitor.writeLine(lineCounter + "      " + line + System.Environment.NewLine);
                                lineCounter++;
                            }
                        }

                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
