/*
 * Repeatable class attribute carrying an indication id; derived classes do not inherit it.
 */
using System;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true, Inherited=false)]
	public class Indication : Dependency
	{
		public Indication(string sId):base(sId)
		{
		}
	}
}
