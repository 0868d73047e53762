/*
 * Repeatable class attribute carrying an exclusion id; derived classes do not inherit it.
 */
using System;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true, Inherited=false)]
	public class Exclusion : Dependency
	{
		public Exclusion(string sId) :base(sId)
		{
		}
	}
}
