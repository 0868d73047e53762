using System;
using System.Collections;
using System.Threading;
using Siemens.OptiClient;

namespace Siemens.OptiClient.WorkgroupService
{
	/// <summary>
	/// Categories used to tag trace output. WorkerThread uses its category only for tracing, and
	/// CALL also turns off the second trace in Enqueue.
	/// </summary>
	internal enum TraceCategory { WRKGP, DEVLIST, CALL, USRDATA, LOOKUP, CALLHIST, OSPRV, OSCSR, OSCIF, OSPRE}; 

	/// <summary>
	/// Every service has a WorkerThread to handle queued events
	/// </summary>	
	internal class WorkerThread
	{
		/// <summary>
		/// Reference to own Thread
		/// </summary>
		protected Thread myThread = null;

		/// <summary>
		/// Queue for pending events
		/// </summary>
		private ArrayList taskList = new ArrayList();

		/// <summary>
		/// Boolean to switch the run mode of the worker thread. True == single step, False == continously.
		/// </summary>
		private bool singleStep = false;

		/// <summary>
		/// Controls the shutdown process of the WorkerThread.
		/// If set to true, the thread main loop will be
		/// ended on the next iteration.
		/// </summary>
		private bool shutdown = false;

		/// <summary>
		/// Trace category for this thread.
		/// Used to differentiate traces for namespaces.
		/// </summary>
		private TraceCategory category;
		#region ctor
		public WorkerThread(TraceCategory category)
		{
			this.category = category;
			taskList = new ArrayList();
		}
		#endregion
		#region Public operations
		/// <summary>
		/// Start the Thread
		/// </summary>
		public void Start()
		{
			// Starts a foreground thread, which keeps the process alive until Shutdown ends its
			// loop.
			myThread = new Thread( new ThreadStart(Run));
			myThread.Start ();
			Trace.WriteLine(category, GetType().Name + ".Start", "Worker Thread started.");
		}

		/// <summary>
		/// Enqueue an Event-Token, which has to be handled by the worker thread.
		/// Handle() will be called by the worker thread
		/// </summary>
		/// <param name="newTask">the task to enqueue</param>
		public void Enqueue(Task newTask)
		{
			Trace.WriteLine(category, String.Format("{0}.Enqueue{1}{1}***** STATE CHANGED *****{1}{2}{1}", GetType().Name, Environment.NewLine, newTask), "");			
			lock(taskList.SyncRoot)
			{
				taskList.Add(newTask);
				// Pulse wakes the Run loop if it is blocked in Monitor.Wait on the same object.
				Monitor.Pulse(taskList.SyncRoot);			
			}
			if (category != TraceCategory.CALL)
				Trace.WriteLine(category, String.Format("{0}.Enqueue{1}***** STATE CHANGED *****{1}{2}{1}", GetType().Name, Environment.NewLine, newTask), "");
		}

		/// <summary>
		/// Shutdown the Thread
		/// </summary>
		public void Shutdown ()
		{
			Trace.WriteLine(category, GetType().Name + ".Shutdown", "Triggered shutdown flag.");
			if (myThread != null)
			{
				// The flag is set before the pulse, so the loop sees it after it wakes. The
				// pulse is issued under the list lock, and the loop checks the flag under the
				// same lock before its Wait, so the pulse cannot be lost.
				shutdown = true;
				lock(taskList.SyncRoot)
				{
					// need to wake thread while it is waiting for events!
					Monitor.Pulse(taskList.SyncRoot);
				}
			}
		}
		#endregion
		#region private operations		
		/// <summary>
		/// Performs Thread handling, processes Events out of its queue
		/// </summary>
		private void Run ()
		{
			Task task = null;
			singleStep = false;
			while (!shutdown)
			{
				if (!singleStep)
				{
					// process all events; continuously
					task = null;
					lock(taskList.SyncRoot)
					{
						if (taskList.Count == 0 && !shutdown)
						{
							try
							{
								// Wait releases the lock while blocked. It returns because of a
								// Pulse, which during shutdown comes with the list empty, so the
								// count is checked again below.
								Monitor.Wait(taskList.SyncRoot);
							}
							catch (ThreadInterruptedException)
							{
								// Ignore interrupted exception for now
							}
						}
						// The count is checked again because a shutdown pulse can end the wait
						// with the list still empty.
						if (taskList.Count > 0)
						{
							task = (Task)taskList[0];
							taskList.RemoveAt(0);
						}
					}
					if (task != null)
					{
						Trace.WriteLine(category, GetType().Name + ".Run", String.Format("Handling task:{0}{1}{0}", Environment.NewLine, task.ToString()), "");
                        // Shutdown can be requested while a task is being dequeued. Such a task
                        // gets Cancel instead of Handle.
                        if (shutdown == false)
                        {
                            task.Handle();
                            Trace.WriteLine(category, GetType().Name + ".Run", "Handling task completed.", "");
                        }
                        else
                        {
                            task.Cancel();
                            Trace.WriteLine(category, GetType().Name + ".Run", "Cancelled task.", "");
                        }
					}						
				}
				else
				{
					// process only one event (one event was enqueued while processing the last event)
					task = null;
					lock(taskList.SyncRoot)
					{
						if (taskList.Count > 0)
						{
							task = (Task)taskList[0];
							taskList.RemoveAt(0);
						}
						if (taskList.Count == 0)
						{
							singleStep = false;
						}
					}
					if (task != null)
					{
						Trace.WriteLine(category, GetType().Name + ".Run", String.Format("Handling task:{0}{1}{0}", Environment.NewLine, task.ToString()), "");
                        if (shutdown == false)
                        {
                            task.Handle();
                            Trace.WriteLine(category, GetType().Name + ".Run", "Handling task completed.", "");
                        }
                        else
                        {
                            task.Cancel();
                            Trace.WriteLine(category, GetType().Name + ".Run", "Cancelled task.", "");
                        }
					}
				}			
			}
			
			// We are out of the thread main loop.
			// Cancel all remaining tasks!
			Trace.WriteLine(category, GetType().Name + ".Run", "WorkerThread main loop ended. Cancelling remaining tasks...");
			// Drain loop: every task still queued at exit gets Cancel exactly once. The loop stops
			// at the first empty dequeue.
			do
			{
				task = null;
				lock(taskList.SyncRoot)
				{
					if (taskList.Count > 0)
					{
						task = (Task)taskList[0];
						taskList.RemoveAt(0);
					}
				}

				if (task != null)
				{
					Trace.WriteLine(category, GetType().Name + ".Run", "Cancelling task...");
					task.Cancel();
				}
			} while (task != null);
			Trace.WriteLine(category, GetType().Name + ".Run", "No more tasks. Worker Thread ending.");
		}		
		#endregion
	}
}
