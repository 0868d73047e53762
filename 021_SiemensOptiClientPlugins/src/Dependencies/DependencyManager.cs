using System;
using System.Collections;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.Plugins.Dependencies
{
	/// <summary>
	/// manages Inclusions and Exclusions of PlugInTypeItems in the GUI (runtime and configuration)
	/// </summary>
	public class DependencyManager
	{
		/// <summary>
		/// All state is static and shared across the process; the private constructor prevents
		/// instances.
		/// </summary>
		private DependencyManager() {}

		/// <summary>
		/// fügt ein PlugInTypeItem hinzu
		/// </summary>
		public static void Add(PluginType plugintype)
		{
			// Contains uses Equals, so the same type is listed at most once.
			if (!m_arraylistPlugins.Contains(plugintype))
				m_arraylistPlugins.Add(plugintype);
		}

		/// <summary>
		/// entfernt ein PlugInTypeItem wieder aus der Collection
		/// </summary>
		public static void Remove(PluginType plugintype)
		{
			if (m_arraylistPlugins.Contains(plugintype))
				m_arraylistPlugins.Remove(plugintype);
		}

		/// <summary>
		/// entfernt ein PluginType mit den angegebenen Namen-Features aus der Collection
		/// </summary>
		public static void Remove(string fullTypeName)
		{
			// Matches are gathered first and removed afterwards, because removing inside the
			// foreach over the ArrayList would make the enumerator throw.
			ArrayList types
				= new ArrayList();

			// wir müssen zuerst alle namentlich zutreffenden ermitteln
			foreach(PluginType type in m_arraylistPlugins)
			{
				if (type.FullTypeName == fullTypeName)
				{
					types.Add(type);
				}
			}

			// dann die gefundenen entfernen
			foreach(PluginType type in types)
			{
				Remove(type);
			}
		}

		/// <summary>
		/// leert die Collection
		/// </summary>
		public static void Clear()
		{
			m_arraylistPlugins.Clear();
		}

		/// <summary>
		/// prüft, ob ein PlugInTypeItem zur Collection hinzugefügt werden kann
		/// </summary>
		public static bool CanBeAdded(PluginType plugintypeCheck, bool bWithRequirements)
		{
			// schaue, ob dieses PlugInTypeItem zu einem der hinzugefügten ausgeschlossen wird
			foreach(PluginType plugintype in m_arraylistPlugins)
			{
				// A type is never tested against itself. The test runs one way only: the checked
				// type's Exclusions against the other types' Indications. Example: A excludes "x"
				// and B indicates "x"; then A cannot be added while B is listed, but B itself is
				// not blocked by this rule.
				if (!object.ReferenceEquals(plugintypeCheck, plugintype))
				{
					// schauen, ob der Typ des PlugInType vom hinzugefügten bereits ausgeschlossen wird
					foreach(string sIdExclusion in plugintypeCheck.Exclusions)
					{
						if (plugintype.Indications.Contains(sIdExclusion))
						{
							return false;
						}
					}
				}
			}

			// woanders wird gewünscht, das nur die Ausschlüsse cheken
			if (!bWithRequirements)
			{
				// Exclusions only; Requirements are ignored entirely.
				return true;
			}
			
			// schau, ob für dieses PlugInTypeItem alle anforderungen erfüllt wurden
			foreach (string sIdRequirement in plugintypeCheck.Requirements)
			{
				// prüfe ob für diese anforderung ein plugin vorhanden ist
				bool bFound = false;

				// prüfe, ob in den aktuell vorhandenen flugins das angeforderte möglich gemacht wird
				foreach(PluginType plugintype in m_arraylistPlugins)
				{
					// A requirement is met when any other listed type indicates the same id. An
					// empty Requirements list always passes.
					if((!object.ReferenceEquals(plugintypeCheck, plugintype)) && plugintype.Indications.Contains(sIdRequirement))
					{
						bFound = true;
						break;
					}
				}

				// wenn die anforderung nicht gefunden wurde
				if (!bFound)
				{
					return false;
				}
			}

			// kein ausschluss gefunden
			return true;
		}

		/// <summary>
		/// gibt die zutreffenden Plugins von denen ein ausschluss vorliegt zurück
		/// </summary>
		public static PluginType[] GetExcludingPlugins(PluginType plugintypeCheck)
		{
			// das zurückzugebende
			ArrayList arraylist = new ArrayList();

			// schaue, ob dieses PlugInTypeItem zu einem der hinzugefügten ausgeschlossen wird
			foreach(PluginType plugintype in m_arraylistPlugins)
			{
				// Same test as in CanBeAdded, but it collects every excluding type instead of
				// stopping at the first.
				if (!object.ReferenceEquals(plugintypeCheck, plugintype))
				{
					// schauen, ob der Typ des PlugInType vom hinzugefügten bereits ausgeschlossen wird
					foreach(string sIdExclusion in plugintypeCheck.Exclusions)
					{
						if (plugintype.Indications.Contains(sIdExclusion))
						{
							// Stop at the first matching id, so each excluding type is added only
							// once.
							if (arraylist.Contains(plugintype)) break;
							arraylist.Add(plugintype);
							break;
						}
					}
				}
			}
			// Returns an empty array, not null, when nothing excludes.
			return arraylist.ToArray(typeof(PluginType)) as PluginType[];
		}

		/// <summary>
		/// gibt die fehlenden Plugins für die Anforderungen eines Plugins zurück
		/// </summary>
		public static PluginType[] GetRequiredPlugins(PluginType plugintypeCheck)
		{
			// das zurückzugebende
			ArrayList arraylist = new ArrayList();

			// schau, ob für dieses PlugInTypeItem alle anforderungen erfüllt wurden
			foreach (string sIdRequirement in plugintypeCheck.Requirements)
			{
				// prüfe ob für diese anforderung ein plugin vorhanden ist
				bool bFound = false;

				// prüfe, ob in den aktuell vorhandenen flugins das angeforderte möglich gemacht wird
				foreach(PluginType plugintype in m_arraylistPlugins)
				{
					if((!object.ReferenceEquals(plugintypeCheck, plugintype)) && plugintype.Indications.Contains(sIdRequirement))
					{
						bFound = true;
						if (!arraylist.Contains(plugintype)) arraylist.Add(plugintype);
						break;
					}
				}
			}
			return arraylist.ToArray(typeof(PluginType)) as PluginType[];
		}

		/// <summary>
		/// gibt alle gültigen Plugins zurück
		/// 
		/// also alle, welche nicht durch anderee ausgeschlossen sind und zu denen alle Voraussetzungen vorhanden sind
		/// </summary>
		public static PluginType[] GetValidPlugins()
		{
			// clone us first, since we are mor ethan willing to shrink it
			ArrayList arrayList = m_arraylistPlugins.Clone() as ArrayList;

			// iterate again as long as something has been removed
			bool b = true;

			// iterate while it actually has entries
			while((arrayList.Count > 0) & b)
			{
				// we assume, nothing changes
				b = false;

				// iterate all plugins in the current arraylist cmpy
				foreach (PluginType plugintype in arrayList)
				{
					// can we add it?
					if (IsExcludedIn(plugintype, arrayList))
					{
						// remove from in tracking list, cause it will disturb next
						arrayList .Remove(plugintype);

						// now iterate the next time, incase something changes on depenmdency side
						b = true;

						// done
						break;
					}
				}
			}

			// return the clone without the entries that cannot be added
			return arrayList.ToArray(typeof(PluginType)) as PluginType[];
		}

		/// <summary>
		/// löscht alle PlugInTypeItems die nicht hinzugefügt werden können
		/// </summary>
		public static void RemoveInvalidPlugins()
		{
			// endlosschife beim löschen vermeiden
			bool b = true;

			// iteriere solange bis nichts auszuschließendes mehr da ist
			while((m_arraylistPlugins.Count > 0) & b)
			{
				// wir nehmen an, dass sich nichts ändert
				b = false;

				// alle plugintypeItems in dieser Collection
				foreach(PluginType plugintype in m_arraylistPlugins)
				{
					// prüfe, ob das aktuelle zum Hinzufügen zulässig ist
					if (!CanBeAdded(plugintype, true))
					{
						// entferne dieses aktuelle aus der Collection
						m_arraylistPlugins.Remove(plugintype);

						// iteriere beim nächsten mal die selektion neu
						b = true;
						// Stop enumerating right after Remove, because continuing over the
						// modified ArrayList would throw. The outer loop rescans from the start,
						// so each pass removes only the first invalid type in list order. Example:
						// A excludes B's id and B excludes A's id, with A listed first. A is
						// removed, and on the next pass B is valid and stays.
						break;
					}
				}
			}
		}

		/// <summary>
		/// prüft die Ausschlüsse eines PluginType gegen die angegebene Liste
		/// </summary>
		private static bool IsExcludedIn(PluginType plugintypeCheck, ArrayList arraylist)
		{
			foreach(PluginType plugintype in arraylist)
			{
				if (!object.ReferenceEquals(plugintypeCheck, plugintype))
				{
					foreach(string sIdExclusion in plugintypeCheck.Exclusions)
					{
						if (plugintype.Indications.Contains(sIdExclusion))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Treat Warning
		/// </summary>
		private static void TW(string sMsg)
		{
			Siemens.Diagnostics.Trace.WriteLine(sMsg, "DPDCY");
		}

		/// <summary>
		/// eine arraylist in der die PlugInTypeItems enthalten werden
		/// </summary>
		private static ArrayList m_arraylistPlugins = new ArrayList();
	}
}
