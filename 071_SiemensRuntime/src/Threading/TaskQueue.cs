using System;
using System.Collections.Generic;
using System.Threading;

namespace Siemens.Runtime.Threading
{
	/// <summary>
	/// A method without arguments, as a task of a <see cref="TaskQueue"/>.
	/// </summary>
	public delegate void MethodDelegate();

	/// <summary>
	/// Signature of <see cref="TaskQueue.Data"/>.
	/// </summary>
	public delegate void DataDelegate(object sender, object taskObject);

	/// <summary>
	/// Runs the tasks handed to it one after the other, in the order they came, on a thread of its
	/// own; a task that throws is reported and the next one runs.
	/// </summary>
	public class TaskQueue
	{
		/// <summary>
		/// Raised with data handed to the queue.
		/// </summary>
		public event DataDelegate Data;

		private readonly string m_sName;
		private readonly Queue<KeyValuePair<Delegate, object[]>> m_queueTasks = new Queue<KeyValuePair<Delegate, object[]>>();
		private Thread m_thread;
		private bool m_bStopped;

		public TaskQueue(string sName)
		{
			m_sName = sName;
		}

		/// <summary>
		/// Starts the queue's thread; tasks handed in before run now.
		/// </summary>
		public void Start()
		{
			lock (m_queueTasks)
			{
				if (m_thread != null)
				{
					return;
				}
				m_thread = new Thread(new ThreadStart(Run));
				m_thread.Name = m_sName;
				m_thread.IsBackground = true;
				m_thread.Start();
			}
		}

		/// <summary>
		/// Ends the queue's thread after the task it runs now; queued tasks are dropped.
		/// </summary>
		public void Stop()
		{
			lock (m_queueTasks)
			{
				m_bStopped = true;
				Monitor.Pulse(m_queueTasks);
			}
		}

		/// <summary>
		/// Queues the method with its arguments; it runs on the queue's thread after the tasks
		/// before it.
		/// </summary>
		public void Invoke(Delegate method, params object[] args)
		{
			lock (m_queueTasks)
			{
				m_queueTasks.Enqueue(new KeyValuePair<Delegate, object[]>(method, args));
				Monitor.Pulse(m_queueTasks);
			}
		}

		private void Run()
		{
			while (true)
			{
				KeyValuePair<Delegate, object[]> task;
				lock (m_queueTasks)
				{
					while (m_queueTasks.Count == 0 && !m_bStopped)
					{
						Monitor.Wait(m_queueTasks);
					}
					if (m_bStopped)
					{
						return;
					}
					task = m_queueTasks.Dequeue();
				}
				try
				{
					task.Key.DynamicInvoke(task.Value);
				}
				catch (Exception ex)
				{
					Siemens.Diagnostics.Failure.DoException(ex.InnerException ?? ex);
				}
			}
		}
	}
}
