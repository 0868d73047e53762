/*
 * Keeps one static list of plugin types, shared by the whole process, and checks the types against
 * each other by string ids. A type's exclusions conflict with the indications of any other listed
 * type. Each of its requirements must be matched by the indication of some other listed type.
 * Callers fill the list with Add and Remove, then ask which types conflict or are needed, or prune
 * the list to the types that fit together.
 */
using System;
using System.Collections;
using Siemens.Diagnostics;

using Siemens.OptiClient.Common;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	public class DependencyManager
	{
		/// <summary>
		/// Shared by every method here; Add keeps it free of duplicates as judged by Contains.
		/// </summary>
		static ArrayList m_arraylistPlugins = new ArrayList();

		/// <summary>
		/// Only static members are used, so no instance is made outside the class.
		/// </summary>
		private DependencyManager()
		{
		}


		public static void Add(PluginType plugintype)
		{
			if (! m_arraylistPlugins.Contains(plugintype))
			{
				m_arraylistPlugins.Add(plugintype);
			}
		}		
		
		public static void Remove(PluginType plugintype)
		{
			if (m_arraylistPlugins.Contains(plugintype))
			{
				m_arraylistPlugins.Remove(plugintype);
			}
		}		

		/// <summary>
		/// Matches are collected first and removed in a second pass, because removing inside the
		/// foreach over the list would break its enumerator.
		/// </summary>
		public static void Remove(string fullTypeName)
		{
			ArrayList pluginsToRemove = new ArrayList();

			foreach (PluginType pt in m_arraylistPlugins)
			{
				if (pt.FullTypeName == fullTypeName)
				{
					pluginsToRemove.Add(pt);
				}
			}

			foreach (PluginType pt in pluginsToRemove)
			{
				Remove(pt);
			}
		}

		public static void Clear()
		{
			m_arraylistPlugins.Clear();
		}

		/// <summary>
		/// Skips plugintypeCheck itself. Returns false if any of its exclusions is among another
		/// listed type's indications. When bWithRequirements is true, it also returns false if some
		/// requirement is indicated by no other type. Example: exclusions {"A"} plus a listed type
		/// indicating "A" gives false. Empty exclusions and requirements give true.
		/// </summary>
		public static bool CanBeAdded(PluginType plugintypeCheck, bool bWithRequirements)
		{
			PluginType pluginCheck;
			foreach (object o in m_arraylistPlugins)
			{
				pluginCheck = (PluginType)o;
				if (plugintypeCheck != pluginCheck)
				{
					foreach (string s in plugintypeCheck.Exclusions)
					{
						if (pluginCheck.Indications.Contains(s))
						{
							return false;
						}
					}
				}
			}

			if (!bWithRequirements)
			{
				return true;
			}

			foreach (string s in plugintypeCheck.Requirements)
			{
				bool bFound = false;
				foreach (object o in m_arraylistPlugins)
				{
					pluginCheck = (PluginType) o;
					if ( (plugintypeCheck != pluginCheck) && (pluginCheck.Indications.Contains(s)) )
					{
						bFound = true;
						break;
					}
				}
				if (!bFound)
				{
					return false;
				}
				
			}

			return true;
		}

		/// <summary>
		/// Returns each other listed type whose indications meet at least one of plugintypeCheck's
		/// exclusions, once each. The breaks stop at the first matching exclusion.
		/// </summary>
		public static PluginType[] GetExcludingPlugins(PluginType plugintypeCheck)
		{
			ArrayList arrayListExclusions = new ArrayList();
			PluginType pluginCheck;

			foreach (object o in m_arraylistPlugins)
			{
				pluginCheck = (PluginType)o;
				if (plugintypeCheck != pluginCheck)
				{
					foreach (string s in plugintypeCheck.Exclusions)
					{
						if (pluginCheck.Indications.Contains(s))
						{
							if (arrayListExclusions.Contains(pluginCheck))
							{
								break;
							}
							else
							{
								arrayListExclusions.Add(pluginCheck);
								break;
							}
						}
					}
				}
			}
			return (PluginType[])arrayListExclusions.ToArray(typeof(PluginType));
		}

		/// <summary>
		/// For each requirement, this takes the first other listed type that indicates it.
		/// Requirements no listed type indicates are skipped, so the result can be shorter than
		/// Requirements.
		/// </summary>
		public static PluginType[] GetRequiredPlugins(PluginType plugintypeCheck)
		{

			ArrayList arrayListRequirements = new ArrayList();
			foreach (string s in plugintypeCheck.Requirements)
			{
				bool bFound = false;
				foreach (PluginType ptCheck in m_arraylistPlugins)
				{
					if ( (plugintypeCheck != ptCheck) && (ptCheck.Indications.Contains(s)) )
					{
						bFound = true;
						if (!arrayListRequirements.Contains(ptCheck)) arrayListRequirements.Add(ptCheck);
						break;
					}
				}
			}

			return (PluginType[])arrayListRequirements.ToArray(typeof(PluginType));
		}

		/// <summary>
		/// Works on a shallow copy, so the shared list is left as it is. Each pass drops the first
		/// type that excludes another in the copy and then restarts, since removing ends the
		/// enumeration. The loop stops once a whole pass removes nothing. The result depends on
		/// order: if X and Y exclude each other, the earlier one is dropped and the other is kept.
		/// </summary>
		public static PluginType[] GetValidPlugins()
		{
			ArrayList arrayList = (ArrayList)m_arraylistPlugins.Clone();
			bool bCheckAgain = true;

			while ( (arrayList.Count > 0) && (bCheckAgain != false) )
			{
				bCheckAgain = false;
				foreach (PluginType pt in arrayList)
				{
					if (HasExclusionIn(pt, arrayList))
					{
						arrayList.Remove(pt);
						bCheckAgain = true;
						break;
					}
				}
			}
			return (PluginType[])arrayList.ToArray(typeof (PluginType));
		}

		/// <summary>
		/// Uses the same restart loop as GetValidPlugins, but on the shared list and through
		/// CanBeAdded with requirements. So removing one type can make a type that required it fail
		/// on the next pass.
		/// </summary>
		public static void RemoveInvalidPlugins()
		{

			bool bCheckAgain = true;

			while ( (m_arraylistPlugins.Count > 0) && (bCheckAgain != false) )
			{
				bCheckAgain = false;
				foreach (PluginType pt in m_arraylistPlugins)
				{
					if (! CanBeAdded(pt, true))
					{
						m_arraylistPlugins.Remove(pt);
						bCheckAgain = true;
						break;
					}
				}
			}
		}




		private static void TW(string sMsg)
		{
			Trace.WriteLine(sMsg, "DPDCY");
		}

		/// <summary>
		/// True if any exclusion of plugintypeCheck is among the indications of another entry of
		/// list. This is the rule of CanBeAdded's first loop, applied to a given list.
		/// </summary>
		private static bool HasExclusionIn(PluginType plugintypeCheck, ArrayList list)
		{
			foreach (PluginType pluginCheck in list)
			{
				if (plugintypeCheck != pluginCheck)
				{
					foreach (string s in plugintypeCheck.Exclusions)
					{
						if (pluginCheck.Indications.Contains(s))
						{
							return true;
						}
					}
				}
			}
			return false;
		}



	}
}
