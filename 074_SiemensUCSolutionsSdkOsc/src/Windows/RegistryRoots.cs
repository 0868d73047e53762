/*
 * Names three Windows registry root hives as enum values, in declared order.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Windows
{
	public enum RegistryRoots
	{
		LOCAL_MACHINE,
		CURRENT_USER,
		CLASSES_ROOT
	}

}
