using System;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	/// <summary>
	/// not yet implemented
	/// 
	/// Requirement: additional metadata for the Exclusion-Entries. for PlugIns of the Device-Bundle-Category it is used to state what Driver Bundles must be loaded prior to the Device-Bundle.
	/// 
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public class Requirement : Dependency
	{
		/// <summary>
		/// Any use raises an obsolete warning. The id is lower-cased like every Dependency.
		/// </summary>
		public Requirement(string sId) : base(sId)
		{
		}
	}
}
