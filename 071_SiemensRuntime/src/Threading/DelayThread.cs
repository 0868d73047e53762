/*
 * Runs one delegate on a named background thread of its own after a sleep. The constructor stores
 * the delay, delegate and arguments and creates the thread, Start launches it, and Run sleeps,
 * invokes, and passes any exception to Failure.DoException.
 */
using System;
using System.Threading;

namespace Siemens.Runtime.Threading
{
    /// <summary>
    /// Calls a method on a background thread of its own once the delay (milliseconds) has passed.
    /// </summary>
    public class DelayThread
    {
        private readonly Thread m_thread;
        private readonly int m_iDelay;
        private readonly Delegate m_method;
        private readonly object[] m_arrArgs;

        public DelayThread(string sName, int iDelay, Delegate method, object[] arrArgs)
        {
            m_iDelay = iDelay;
            m_method = method;
            m_arrArgs = arrArgs;
            m_thread = new Thread(Run);
            m_thread.Name = sName;
            // A background thread does not keep the process alive, so a pending delayed call is
            // dropped at exit.
            m_thread.IsBackground = true;
        }

        public void Start()
        {
            // Call this once only, because a Thread cannot be started a second time.
            m_thread.Start();
        }

        private void Run()
        {
            Thread.Sleep(m_iDelay);
            try
            {
                m_method.DynamicInvoke(m_arrArgs);
            }
            catch (Exception ex)
            {
                // The exception is reported instead of left unhandled, which would end the process
                // from this thread.
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }
    }
}
