using System;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	/// <summary>
	/// due to the fact, that all our PlugIns work based on the same base-classes used in our device trees, and overwrite each one from each other - we have to manage some dependencies
	/// 
	/// first, letß talk about the overwriting: if we have a base device, based on a plc device, and it uses the same driver for all these modules, we have to load this special driver 3 times, to get the variables of all the modules. 
	/// if you think back now, you should be able to guess if that is true, because this also passes down to our graphic-objects. ok, so thats the reason, why we use a stacked dll loading algorythm
	/// the 'highest' dll (PlugIn code) must be loaded in the end, so the variables, methods, properties, eventhandlers all get overwritten by the 'higher' instance.
	/// 
	/// 'higher' means: a master-module 'overwrites' all the members of its slaves, whatever that might be - or a simative-variable-control, might overwrite a sl-sitcom driver module because its base-class 'sitcom-alias-variable' gets overwritten by the simative-variable-control, but none of the members of a slave, because the base class uses the same 'overwrite-prevention'.
	/// 
	/// how do we manage this? easy: 
	/// Exclusion: all PlugInTypes that are modulebundles contain an attribute, stating what PlugInTypes are not allowed to be added to the GUI object catalog/are already added to the GUI object catalog, and these entries are used to determine if a PlugIn is allowed to be 'plugged in'
	/// Indications: additional metadata for the Exclusion-Entries. main purpose is to not lock a device that can be accessed as a PlugIn without the need of using a Device-Bundle and and/or a parameter for driving the device 'over the top' of our device roles. 
	/// Requirement: additional metadata for the Exclusion-Entries. for PlugIns of the Device-Bundle-Category it is used to state what Driver Bundles must be loaded prior to the Device-Bundle.
	/// 
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class Dependency : Attribute
	{
		/// <summary>
		/// is the local id
		/// </summary>
		private string m_sId;

		/// <summary>
		/// Ids are stored lower-cased, so "Drv" and "drv" given in attributes end up as the same
		/// id. A null sId throws a NullReferenceException here.
		/// </summary>
		public Dependency(string sId)
		{
			m_sId = sId.ToLower();
		}

		/// <summary>
		/// gibt die id bzw. den namen des PlugIn-Types an
		/// </summary>
		public string Id
		{
			get
			{
				// Always the lower-cased form, never the casing given in the attribute.
				return m_sId;
			}
		}
	}
}
