/*
 * A view contract whose only member takes a secondary id string.
 */
namespace Siemens.OptiClient.Plugins
{
	public interface IView
	{
		void Initialize( string secondaryId );
	}
}
