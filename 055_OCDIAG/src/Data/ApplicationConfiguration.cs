/*
 * Keeps one process-wide, lazily created list of enum values with no duplicates. add skips values
 * that are already present, and contains reports whether a value is in the list. get returns the
 * live list itself, so a change a caller makes to it is seen by every other user.
 */
using System;
using System.Collections.Generic;

namespace OCDIAG.Data
{
	internal class ApplicationConfiguration
	{
		private static ApplicationConfiguration INSTANCE;
		private List<Defaults.APLICATION> appList;

		public static ApplicationConfiguration getInstance()
		{
			if (INSTANCE == null)
			{
				INSTANCE = new ApplicationConfiguration();
			}
			return INSTANCE;
		}

		private ApplicationConfiguration()
		{
			try
			{
				appList = new List<Defaults.APLICATION>();
			}
			catch (Exception )
			{

				appList = null;
			}
		}
		
		public void add(Defaults.APLICATION app)
		{
			if (appList == null)
				return;
			if (!appList.Contains(app))
			{
				appList.Add(app);
			}
		}
		
		public bool contains(Defaults.APLICATION app)
		{
			if (appList == null)
				return false;
			return appList.Contains(app);
		}

		public List<Defaults.APLICATION> get()
		{
			return appList;
		}

	}
}
