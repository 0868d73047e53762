namespace Siemens.UCSolutions.Sdk.Osc.Common.Scheduling
{
	/// <summary>
	/// Interface for Runnables to support TaskScheduler
	/// </summary>
	public interface Runnable
	{
		/// <summary> Runnable method for scheduler
		/// </summary>
		void run();
	}
}
