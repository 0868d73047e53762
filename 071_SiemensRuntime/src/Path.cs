using System;
using System.IO;

namespace Siemens.Runtime
{
	/// <summary>
	/// Defines static functions that handle paths.
	/// </summary>
	public static class Path
	{
		/// <summary>
		/// Gets a relative path to relatedPath, based on actualPath
		/// </summary>
		/// <param name="actualPath">The path for which the relative path is needed</param>
		/// <param name="relatedPath">The relative path</param>
		/// <returns>The path of relatedPath relative to actualPath, or relatedPath if they share no common part.</returns>
		public static string GetRelativePath(string actualPath, string relatedPath)
		{
			// Leading and trailing separators are trimmed first so the split produces no empty
			// first or last segment.
			string[] actualPaths = actualPath.Trim(System.IO.Path.DirectorySeparatorChar).Split(System.IO.Path.DirectorySeparatorChar);
			string[] relatedPaths = relatedPath.Trim(System.IO.Path.DirectorySeparatorChar).Split(System.IO.Path.DirectorySeparatorChar);

			// Walk to find common base between paths
			int common = 0;
			for (int ii = 0; ii < Math.Min(actualPaths.Length, relatedPaths.Length); ii++)
			{
				// Segments are compared without regard to case, which suits file systems that
				// ignore case.
				if (!actualPaths[ii].ToLower().Equals(relatedPaths[ii].ToLower()))
					break;
				common++;
			}

			// If there are no common parts then return the relatedPaths
			if (common == 0)
				return relatedPath;

			// If there are common item, we need move back from actualPath
			string relativePath = string.Empty;
			// Each segment of actualPath beyond the common base becomes one "..". Example: from
			// C:\a\b\c to C:\a\d, common is 2, giving "..", and then "..\d" is appended.
			for (int ii = common; ii < actualPaths.Length; ii++)
			{
				if (ii > common)
					relativePath += System.IO.Path.DirectorySeparatorChar;
				relativePath += "..";
			}

			// If there is no relative path, put in the current path
			if (relativePath.Length == 0)
				relativePath = ".";

			// Add the unshared parts of relatedPath
			for (int ii = common; ii < relatedPaths.Length; ii++)
			{
				relativePath += System.IO.Path.DirectorySeparatorChar;
				relativePath += relatedPaths[ii];
			}

			return relativePath;
		}
	}
}
