namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// The interface of an action plugin.
	/// </summary>
	public interface IAction
	{
		void Run();
	}
}
