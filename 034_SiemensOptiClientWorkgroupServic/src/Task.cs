namespace Siemens.OptiClient.WorkgroupService
{
	/// <summary>
	/// A unit of work processed by a WorkerThread
	/// </summary>
	public interface Task
	{
		/// <summary>
		/// Called on the worker thread for each dequeued task, unless shutdown has started.
		/// </summary>
		void Handle();
		/// <summary>
		/// Called instead of Handle for tasks dequeued after shutdown was requested.
		/// </summary>
		void Cancel();
	}
}
