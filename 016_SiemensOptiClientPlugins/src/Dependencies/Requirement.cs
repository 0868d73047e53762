/*
 * Repeatable, non-inherited class attribute carrying a requirement id. It is marked obsolete, so
 * using it only warns and still builds.
 */
using System;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	[Obsolete("This is not implemented today in the DependencyManager", false)]
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true, Inherited=false)]
	public class Requirement : Dependency
	{
		public Requirement(string sId) : base(sId)
		{
		}
	}
}
