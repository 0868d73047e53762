/*
 * Runs queued tasks one at a time on a background thread, with a watchdog timer that aborts a task
 * that runs too long. Enqueue adds a task under the queue's SyncRoot and pulses it; Run waits on
 * that same monitor, dequeues, and calls HandleTask, which arms a one-shot 30-second timer around
 * task.Handle. If the timer fires while a task is still recorded, HandleClientTimeout cancels it,
 * aborts the running thread, waits up to two minutes and starts a fresh Run thread. Tasks run only
 * after Start; Stop cancels pending tasks and wakes the loop, and Shutdown stops, joins for 5
 * seconds, then aborts.
 */
using System;
using System.Collections;
using System.Threading;

namespace Siemens.OptiClient.WorkgroupService
{
    /// <summary>
    /// Categories used to tag trace output. WorkerThread uses its category only for tracing.
    /// </summary>
    internal enum TraceCategory { WRKGP, DEVLIST, CALL, USRDATA, LOOKUP, CALLHIST, OSPRV, OSCSR, OSCIF, OSPRE}; 

    // defines a generic worker thread.  handles task requests
    // by placing them on a queue.  Tasks are then handled in
    // the worker thread, one at a time.

    internal class WorkerThread
    {
        /// <summary>
        /// Milliseconds a single task may run before the watchdog fires; maxTimeToAbort is how long
        /// the timeout handler waits for the aborted thread to end.
        /// </summary>
        private const int maxTimeToSend = 30000;
        private const int maxTimeToAbort = 120000;

        protected TraceCategory traceCategory;
        protected Thread taskProcessor;
        protected Thread curTaskProcessor;
        /// <summary>
        /// Every access locks SyncRoot because that object is also the monitor Run waits on and
        /// Enqueue and Stop pulse.
        /// </summary>
        protected Queue taskQueue;
        /// <summary>
        /// Only the constructor sets this to true; once Stop clears it, Enqueue, HandleTask and Run
        /// cancel tasks instead of running them.
        /// </summary>
        protected bool proceed;
        protected bool started;
        /// <summary>
        /// The task under the watchdog, read and written only under lock(clientTimer); null means
        /// no task is being timed.
        /// </summary>
        protected Task clientMsg;
        protected TimerCallback clientTimerHandler;
        protected System.Threading.Timer clientTimer;

        public WorkerThread(TraceCategory traceCategory)
        {
            this.traceCategory = traceCategory;

            proceed = true;
            started = false;

            taskQueue = Queue.Synchronized(new Queue());
            taskProcessor = new Thread(new ThreadStart(Run));
            taskProcessor.IsBackground = true;
            taskProcessor.Name = String.Format("{0}.workerThread", this.traceCategory.ToString());

            clientTimerHandler = new TimerCallback(HandleClientTimeout);
            // The timer is created disarmed (Infinite due time and period); HandleTask arms it per
            // task, and the callback reads the clientMsg field rather than its state argument.
            clientTimer = new System.Threading.Timer(clientTimerHandler, clientMsg, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        public virtual void Stop()
        {
            // Clearing proceed and pulsing under the monitor wakes a Run waiting on an empty queue
            // so it sees the flag and exits; a task already running is not cancelled here.
            lock( taskQueue.SyncRoot )
            {
                proceed = false;

                IEnumerator itr = taskQueue.GetEnumerator();
                while (itr.MoveNext())
                {
                    Task task  = (Task)(itr.Current);
                    task.Cancel();
                }

                taskQueue.Clear();
    
                System.Threading.Monitor.Pulse( taskQueue.SyncRoot );
            }
        }

        public virtual void Start()
        {
            if (!started)
            {
                taskProcessor.Start();
                started = true;
            }
        }


        public virtual void Shutdown()
        {
            if (started && taskProcessor.IsAlive)
            {
                Stop();
                // Waits up to 5000 ms; if the thread is neither unstarted nor stopped by then, it
                // is aborted.
                taskProcessor.Join(1000 * 5);

                if ((taskProcessor.ThreadState & (ThreadState.Unstarted | ThreadState.Stopped)) == 0)
                {
                    taskProcessor.Abort();
                }

                started = false;
            }
        }

        // Run loops while proceed is true, processing requests on the task queue.
        protected virtual void Run()
        {
            Task msg = null;

            Trace.WriteLine(traceCategory, "WorkerThread", "Run (E)");

            try
            {
                while (proceed)
                {
                    lock (taskQueue.SyncRoot)
                    {
                        // Wait releases the lock until a pulse arrives; the queue may still be
                        // empty afterwards because Stop cleared it, so msg becomes null and the
                        // loop rechecks proceed.
                        if( taskQueue.Count == 0)
                        {
                            // wait for a new item
                            System.Threading.Monitor.Wait( taskQueue.SyncRoot );
                            if (taskQueue.Count > 0)
                            {
                                msg = (Task)taskQueue.Dequeue();
                            }
                            else
                            {
                                msg = null;
                            }
                        }
                        else
                        {
                            msg = (Task)taskQueue.Dequeue();
                        }
                    }

                    // A task dequeued just as Stop ran is cancelled instead of handled.
                    if (!proceed)
                    {
                        if (msg == null)
                        {
                            break;
                        }

                        msg.Cancel();
                        break;
                    }

                    if (msg != null)
                    {
                        long tStart = DateTime.Now.Ticks;
                        HandleTask(msg);
                        long tFinished = DateTime.Now.Ticks;
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception escaping HandleTask, such as the watchdog's abort, ends this
                // thread's loop; the timeout handler starts a replacement.
                Trace.WriteLine(traceCategory, "WorkerThread", "Exception while running Worker thread: ", exc.ToString());
            }
            finally
            {
                Trace.WriteLine(traceCategory, "WorkerThread", "Run (L)");
            }
        }

        public virtual void Enqueue(Task request)
        {
            lock (taskQueue.SyncRoot)
            {
                // After Stop, new requests are cancelled at once instead of being queued.
                if (proceed)
                {
                    taskQueue.Enqueue(request);
                    System.Threading.Monitor.Pulse(taskQueue.SyncRoot);
                }
                else
                {
                    // Cancel if thread is shutting down.
                    request.Cancel();
                }
            }
        }

        /// <summary>
        /// Same cancel-and-clear as Stop, but leaves proceed set and does not pulse, so the worker
        /// keeps running.
        /// </summary>
        protected void ClearTasks()
        {
            lock (taskQueue.SyncRoot)
            {
                IEnumerator itr = taskQueue.GetEnumerator();
                while (itr.MoveNext())
                {
                    Task task = (Task)(itr.Current);
                    task.Cancel();
                }

                taskQueue.Clear();
            }
        }

        public virtual void HandleTask(Task task)
        {
            if (!proceed)
            {
                // shutting down
                task.Cancel();
                return;
            }

            // Recorded so the timer callback, which runs on another thread, knows which thread to
            // abort; it differs from taskProcessor when HandleTask is called from another thread.
            curTaskProcessor = Thread.CurrentThread;

            try
            {
                // Setting clientMsg and arming the timer under the same lock the callback takes
                // keeps it from seeing one without the other; due 30000 ms with Infinite period
                // fires once.
                lock (clientTimer)
                {
                    clientMsg = task;
                    clientTimer.Change(maxTimeToSend, System.Threading.Timeout.Infinite);
                }

                task.Handle();
            }
            catch (Exception exc)
            {
                Trace.WriteLine(traceCategory, "WorkerThread", "HandleSendRequest(): Task '", task.GetType().ToString(), "' caused an exception: ", exc.ToString());
            }
            finally
            {
                // Cancel timer.
                lock (clientTimer)
                {
                    // Runs even when Handle throws, so a late timer callback finds clientMsg null
                    // and returns.
                    clientTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                    clientMsg = null;
                }
            }
        }

        protected void HandleClientTimeout(object state)
        {
            bool kill = true;
            
            lock( clientTimer )
            {
                // Null means the task finished and HandleTask already disarmed the timer.
                if (clientMsg == null)
                {
                    return;
                }

                Trace.WriteLine(traceCategory, "WorkerThread", "Timeout processing task '", clientMsg.GetType().ToString(), "'.  Restarting WorkerThread.");
                
                clientMsg.Cancel();
                clientTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                clientMsg = null;

                // The worker loop is restarted only when the aborted thread is the worker itself;
                // a caller's thread running HandleTask is aborted without a replacement loop.
                kill = (taskProcessor == curTaskProcessor);

                Trace.WriteLine(traceCategory, "WorkerThread", "RequestProcessor.Abort");

                curTaskProcessor.Abort();
            }

            // Joined outside the lock so the aborted thread's finally in HandleTask, which needs
            // lock(clientTimer), can complete.
            if (!curTaskProcessor.Join(maxTimeToAbort))
            {
                Trace.WriteLine(traceCategory, "WorkerThread", "RequestProcessor abort timed out.");
            }

            if (kill == true)
            {
                taskProcessor = null;
                // The replacement runs Run on the same taskQueue, so tasks still queued are picked
                // up by it.
                taskProcessor = new Thread(new ThreadStart(Run));
                taskProcessor.IsBackground = true;
                taskProcessor.Name = String.Format("{0}.workerThread", this.traceCategory.ToString());
                taskProcessor.Start();
            }
        }
    }
}
