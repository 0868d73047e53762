using OpenScape.Logger;
using System;
using System.Collections.Generic;
using System.Threading;
using Timer = System.Timers.Timer;


namespace Siemens.UCSolutions.Sdk.Osc.Common.Scheduling
{
    using Exception = System.Exception;

    /// <summary>
    /// This class implements the scheduler is running in a timer thread. The scheduler basically manages tasks,
    /// checks periodically each task list element if the timer is expired and on expiration dispatches the task to the processing.
    /// </summary>
    public class TaskScheduler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// A task fires on the first poll at or after its due time. A delay of 2500 ms therefore
        /// runs after about 3 s.
        /// </summary>
        private static readonly int TIMER_INTERVAL = 1000; // 1000 ms = 1s poll frequency

        /// <summary>
        /// Set under the INSTANCE lock so that overlapping timer events do not process the list at
        /// the same time.
        /// </summary>
        private static bool busy = false;

        private static Timer timer { get; set; }

        // The only thing that is thread safe for a collection type is synchronisation
        private static List<Task> scheduledTasks { get; set; }

        // When the scheduler is stopped, running is false and tasks are
        // no more added
        private static volatile bool running = false;

        // Singleton instance of the scheduler
        private static TaskScheduler INSTANCE = new TaskScheduler();

        /// <summary>
        /// Runs through the static INSTANCE initializer, so the timer is already running before the
        /// first addTask.
        /// </summary>
        private TaskScheduler()
        {
            log.info("Create the private singleton instance of the TaskScheduler.");

            scheduledTasks = new List<Task>();

            timer = new Timer(TIMER_INTERVAL);
            timer.Elapsed += onTimerElapsed;
            timer.AutoReset = true;
            timer.Enabled = true;
            running = true;

            log.info("Timer created and activated.");
        }

        /// <summary>
        /// Takes a snapshot of the queue and empties it. Due tasks are run on this thread; the
        /// others go back into the queue. Tasks added by a run() in this pass are due no sooner
        /// than the next tick.
        /// </summary>
        private void onTimerElapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            // Only the test and set of busy is locked. The task processing itself runs outside the
            // lock.
            lock (INSTANCE)
            {
                // Guard against timer event calls while still executing
                if (busy == true)
                {
                    log.debug("Scheduler is busy -> return");
                    return;
                }
                busy = true;
            }
            try
            {
                // Name thread for better identification
                DateTime currTime = DateTime.Now;
                Thread currentThread = Thread.CurrentThread;
                if (currentThread.Name == null)
                {
                    currentThread.Name = "TaskScheduler-" + currTime.ToLongTimeString();
                }

                // Create a copy of the task list 
                List<Task> tasks = null;
                // Copying and clearing under the lock lets addTask keep working while tasks run,
                // without changing the list being iterated.
                lock (scheduledTasks)
                {
                    tasks = new List<Task>(scheduledTasks);
                    // Remove tasks from the running task list
                    scheduledTasks.Clear();
                }
                // Browse the task list, check expired tasks and fire execution
                foreach (Task task in tasks)
                {
                    // Check scheduled tasks and fire
                    if (running == false)
                    {
                        log.debug("Terminating task execution due to scheduler stop");
                        tasks.Clear();
                        busy = false;
                        return;
                    }
                    // A task that was stopped has isScheduled false. It is dropped here rather
                    // than run or queued again.
                    if ((task.getCreationTime().AddMilliseconds(task.getDelay()) <= currTime) && task.isScheduled())
                    {
                        try
                        {
                            if (task != null)
                            {
                                log.info("Run task " + task.GetType().ToString());
                                task.run();
                            }
                        }
                        catch (Exception exc)
                        {
                            log.error("Error while executing task " + task.ToString(), exc);
                        }

                    }
                    else {
                        // If Timer still enabled re-add task to schedule
                        if (timer.Enabled && task.isScheduled())
                        {
                            lock (scheduledTasks)
                            {
                                scheduledTasks.Add(task);
                            }
                        }
                    }

                }

                // If no more task no need to set off the timer
                lock (scheduledTasks)
                {
                    timer.Enabled = scheduledTasks.Count != 0;
                }
                tasks.Clear();
            }
            catch (Exception ex)
            {
                log.error("Error {0}", ex);
            }
            busy = false;
        }

        /// <summary>
        /// Throws once the scheduler has been stopped. Task catches this and stops itself.
        /// </summary>
        public static void addTask(Task task)
        {
            if (running == true)
            {
                log.info("Add task " + task.GetType().ToString());
                lock (scheduledTasks)
                {
                    scheduledTasks.Add(task);
                }
                timer.Enabled = true;
            }
            else {
                throw new Exception("Task cannot be scheduled since scheduler is stopped");
            }
        }

        /// <summary>
        /// Restarts the timer and clears busy, so a pass left unfinished by a stop does not block
        /// later ticks.
        /// </summary>
        public static void startScheduling()
        {
            lock (INSTANCE)
            {
                log.info("Start scheduling");
                busy = false;
                timer.Enabled = true;
                running = true;
            }
        }

        /// <summary>
        /// Stops each queued task, so its listener gets onExecutionStopped, and then empties the
        /// queue. Later addTask calls throw until startScheduling.
        /// </summary>
        public static void stopScheduling()
        {
            lock (INSTANCE)
            {
                lock (scheduledTasks)
                {
                    log.info("Stop scheduling");
                    timer.Enabled = false;
                    running = false;
                    busy = false;
                    foreach (Task task in scheduledTasks)
                    {
                        try
                        {
                            if (task != null)
                            {
                                task.stop();
                            }
                        }
                        catch (Exception exc)
                        {
                            log.error("Error stopping task " + task.ToString(), exc);
                        }
                    }
                    scheduledTasks.Clear();
                }
            }
        }

    }
}
