namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// An action that shows itself with text, tooltip and state.
	/// </summary>
	public interface IInfoAction : IInfo, IAction
	{
	}
}
