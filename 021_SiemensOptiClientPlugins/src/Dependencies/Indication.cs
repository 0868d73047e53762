using System;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	/// <summary>
	/// indicate the PlugInTypeItem name for which this PlugInTypeItem is / will be excluded
	/// 
	/// Exclusion: all PlugInTypes that are modulebundles contain an attribute, stating what PlugInTypes are not allowed to be added to the GUI object catalog/are already added to the GUI object catalog, and these entries are used to determine if a PlugIn is allowed to be 'plugged in'
	/// Indications: additional metadata for the Exclusion-Entries. main purpose is to not lock a device that can be accessed as a PlugIn without the need of using a Device-Bundle and and/or a parameter for driving the device 'over the top' of our device roles. 
	/// Requirement: additional metadata for the Exclusion-Entries. for PlugIns of the Device-Bundle-Category it is used to state what Driver Bundles must be loaded prior to the Device-Bundle.
	/// 
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public class Indication : Dependency
	{
		/// <summary>
		/// Put one attribute on the class per indicated id. Because Inherited is false, the
		/// indications are not inherited by derived classes.
		/// </summary>
		public Indication(string sId) : base(sId)
		{
		}
	}
}
