/*
 * Gives a unit of work retry scheduling and a one-shot result listener. A subclass implements
 * execute and, from it, reports an outcome with onExecutionSucceeded or rescheduleTask. Otherwise
 * a thrown exception counts as a failure. runAfterDelay and every retry stamp the current time and
 * register the task with TaskScheduler, which calls run once the delay has passed. Failures retry
 * until maxAttempts runs are used up, or forever when maxAttempts is UNLIMITED_ATTEMPTS. The
 * listener hears exactly one of succeeded, failed or stopped, because each notification nulls it
 * under syncLock. Once stop has run, later outcome reports are ignored.
 */
using OpenScape.Logger;
using System;

namespace Siemens.UCSolutions.Sdk.Osc.Common.Scheduling
{
    using Exception = System.Exception;

    public abstract class Task : Runnable
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Zero disables the attempt limit, so a task that keeps failing is rescheduled
        /// indefinitely.
        /// </summary>
        public const int UNLIMITED_ATTEMPTS = 0;

        private static readonly int DEFAULT_DELAY = 60;

        private int attempts;
        /// <summary>
        /// TaskScheduler adds this value as milliseconds to the creation time before it runs the
        /// task.
        /// </summary>
        private int delay = DEFAULT_DELAY;

        private int maxAttempts;
        private bool scheduled;
        private bool stopped;
        private bool success;
        protected TaskExecutionListener executionListener;

        /// <summary>
        /// Guards the read, notify and clear of executionListener, so stop and an outcome on
        /// another thread cannot both notify it.
        /// </summary>
        private object syncLock = new object();
        // Time when task has been added to the scheduler
        private DateTime taskCreationTime;

        protected abstract void execute();

        /*
	     * Default constructor.
	     * Default delay Default maxAttempts is set.
	     * 
	     */
        private Task() { }

        /// <summary>
        /// The attempt limit is UNLIMITED_ATTEMPTS here, so the listener can only end up notified
        /// of success or of a stop.
        /// </summary>
        public Task(int delay, TaskExecutionListener resultListener) : this(delay, UNLIMITED_ATTEMPTS, resultListener)
        {
        }

        public Task(int delay, int attempts, TaskExecutionListener resultListener)
        {
            this.delay = delay;
            this.maxAttempts = attempts;
            this.executionListener = resultListener;
        }

        public void run()
        {
            try
            {
                // The counter is incremented before execute, so the first run sees attempts == 1.
                // With maxAttempts 3, the third failure reaches 3 >= 3 and notifies the listener.
                attempts++;
                // If execute returns without reporting an outcome, the task is left successful and
                // unscheduled, and the listener is not notified.
                success = true; // Success==true when execute is called.
                scheduled = false;
                execute();
            }
            catch (Exception e)
            {
                // An exception is treated exactly like a reported failure and can trigger a retry.
                onExecutionFailed(e);
            }
        }

        public void runAfterDelay()
        {
            try
            {
                scheduled = true;
                // The timestamp marks when the delay starts counting.
                taskCreationTime = DateTime.Now;
                TaskScheduler.addTask(this);
            }
            catch (Exception e)
            {
                log.error("Exception during task scheduling {0}", e);
                // This is reached when the scheduler refuses the task because it is stopped; the
                // listener then receives onExecutionStopped instead of waiting forever.
                stop();
            }
        }

        public virtual void stop()
        {
            // Setting this first makes any later onExecutionFailed or onExecutionSucceeded return
            // early.
            stopped = true;
            success = false; // If success was true before, it now transits to false because of stop
            scheduled = false;
            lock (syncLock)
            {
                if (executionListener != null)
                {
                    executionListener.onExecutionStopped(attempts);
                    executionListener = null; // Prevent further execution result processing
                }
            }
        }

        /// <summary>
        /// Lets execute request a retry without an exception: it follows the failure path with
        /// nothing to log.
        /// </summary>
        protected void rescheduleTask()
        {
            onExecutionFailed(null);
        }

        protected void onExecutionFailed(Exception e)
        {
            if (stopped)
            {
                return;
            }
            if (e != null)
            {
                log.error("Exception during task execution {0}", e);
            }
            success = false; // Not successful 
            // Only a bounded task whose used attempts reached the limit gives up here, and the
            // listener receives the exception, which is null when the failure came from
            // rescheduleTask.
            if ((maxAttempts != UNLIMITED_ATTEMPTS) && (attempts >= maxAttempts))
            {
                lock (syncLock)
                {
                    if (executionListener != null)
                    {
                        executionListener.onExecutionFailed(e);
                        executionListener = null; // Prevent further execution result processing
                    }
                }
                return;
            }

            // The task is re-registered with a fresh timestamp, so each retry waits the full delay
            // again.
            try
            {
                scheduled = true;
                taskCreationTime = DateTime.Now;
                TaskScheduler.addTask(this);
            }
            catch (Exception ex)
            {
                log.error("Exception during task scheduling {0}", ex);
                stop();
            }
        }

        protected void onExecutionSucceeded(Object result)
        {
            // A stopped task neither notifies the listener nor changes its flags.
            if (stopped)
            {
                return;
            }
            // Always successful if execute is called, will be set back to false if task stop or execution failed
            success = true;
            scheduled = false;

            lock (syncLock)
            {
                if (executionListener != null)
                {
                    executionListener.onExecutionSucceeded(result);
                    executionListener = null; // Prevent further execution result processing
                }
            }
        }

        public bool isScheduled()
        {
            return scheduled;
        }

        public bool isSuccessful()
        {
            return success;
        }

        public int getAttempts()
        {
            return attempts;
        }

        public int getMaxAttempts()
        {
            return maxAttempts;
        }

        /// <summary>
        /// TaskScheduler reads these two values to decide whether the delay has expired.
        /// </summary>
        internal DateTime getCreationTime()
        {
            return taskCreationTime;
        }

        internal int getDelay()
        {
            return delay;
        }

    }

}
