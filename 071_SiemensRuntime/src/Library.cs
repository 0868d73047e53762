using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;

namespace Siemens.Runtime
{
	/// <summary>
	/// Some Library methods.<br/>
	/// This class can not be instantiated.
	/// </summary>
	public sealed class Library
	{
		/// <summary>
		/// LoadLibrary calls the LoadLibrary function to load the specified module into the address space of the calling process. 
		/// </summary>
		/// <param name="LibFileName">
		/// Null-terminated string that names the executable (.EXE) module to be loaded. 
		/// The name is typically an executable file name, not a path.
		/// </param>
		/// <returns>A handle to the loaded module, or zero if the function fails.</returns>
		[DllImport("kernel32.dll", EntryPoint="LoadLibrary")]
		public static extern IntPtr LoadLibrary(string LibFileName);
		/// <summary>
		/// FreeLibrary calls the FreeLibrary function to free the reference count of a DLL loaded.
		/// </summary>
		/// <param name="hModule">Handle to the loaded library module. </param>
		/// <returns>Nonzero if successful, zero if there is an error.</returns>
		[DllImport("kernel32.dll", EntryPoint="FreeLibrary")]
		public static extern int FreeLibrary(IntPtr hModule);
		/// <summary>
		/// Calls the GetModuleFileName function to retrieve the fully qualified path for the specified module.
		/// </summary>
		/// <param name="hModule">
		/// A handle to the loaded module whose path is being requested. If this parameter is NULL, 
		/// GetModuleFileName retrieves the path of the executable file of the current process.
		/// </param>
		/// <param name="lpFilename">A pointer to a buffer that receives the fully qualified path of the module.</param>
		/// <param name="nSize">The size of the lpFilename buffer, in characters.</param>
		/// <returns>
		/// If the function succeeds, the return value is the length of the string that is copied to the buffer, 
		/// in characters, not including the terminating null character.
		/// If the buffer is too small to hold the module name, the string is truncated to nSize characters, 
		/// including the terminating null character, and the function returns nSize. 
		/// </returns>
		[DllImport("kernel32.dll", EntryPoint="GetModuleFileName")]
		private static extern int GetModuleFileName(IntPtr hModule, StringBuilder fileName, int nSize);

		/// <summary>
		/// Private constructor to prohibit instantiation of static class
		/// </summary>
		private Library()
		{
		}

		#region Version information

		/// <summary>
		/// Gets version and filename information about a given file.
		/// </summary>
		/// <param name="sDllName">The filename.</param>
		/// <returns>A string containing the file's fully-qualified path and its version number.</returns>
		public static string GetFileInfo(string sDllName)
		{
			try
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileInfo() - DllName = '" + sDllName + "'");
				}
				// Paths of 256 characters or more are truncated by GetModuleFileName, and the
				// version lookup then fails on the shortened path.
				StringBuilder strApplication = new StringBuilder(256);
				// Loading the module is done only to get a handle for the path lookup. If the load
				// fails the handle is zero and the lookup is reported as failed.
				IntPtr status = Library.LoadLibrary(sDllName);
				if (status == IntPtr.Zero)
				{
					throw new DllNotFoundException("Library could not be loaded: " + sDllName);
				}
				Library.GetModuleFileName(status, strApplication, strApplication.Capacity);
				// The handle is released right after the path is read; only the file on disk is
				// inspected afterwards.
				Library.FreeLibrary(status);
				FileVersionInfo vInfo = FileVersionInfo.GetVersionInfo(strApplication.ToString());
				// FileVersion is null when the file carries no version resource, so ToString
				// throws and the method returns null.
				string sInfo = (strApplication.ToString() + " - Version = " + vInfo.FileVersion.ToString());
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileInfo(): " + sInfo);
				}
				return sInfo;
			}
			catch (Exception ex)
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileInfo() '" + sDllName + "' failed - Text: " + ex.Message);
				}
			}
			// Null means the lookup failed; the reason appears only in the trace.
			return null;
		}
		/// <summary>
		/// Gets version and filename information about a given file.
		/// </summary>
		/// <param name="dllHandle">A handle of the loaded library module. </param>
		/// <returns>A string containing the file's fully-qualified path and its version number.</returns>
		public static string GetFileInfo(IntPtr dllHandle)
		{
			try
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileInfo()");
				}
				StringBuilder strApplication = new StringBuilder(256);
				// The handle is owned by the caller and is not freed here. A zero handle gives the
				// path of the current executable.
				Library.GetModuleFileName(dllHandle, strApplication, strApplication.Capacity);
				FileVersionInfo vInfo = FileVersionInfo.GetVersionInfo(strApplication.ToString());
				string sInfo = (strApplication.ToString() + " - Version = " + vInfo.FileVersion.ToString());
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileInfo(): " + sInfo);
				}
				return sInfo;
			}
			catch (Exception ex)
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileInfo() failed - Text: " + ex.Message);
				}
			}
			return null;
		}
		/// <summary>
		/// Gets version and filename information about a given file.
		/// </summary>
		/// <param name="dllHandle">A handle of the loaded library module. </param>
		/// <returns>A <see cref="FileVersionInfo">version instance</see> containing the file details.</returns>
		public static FileVersionInfo GetFileVersion(IntPtr dllHandle)
		{
			try
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileVersion()");
				}
				StringBuilder strApplication = new StringBuilder(256);
				Library.GetModuleFileName(dllHandle, strApplication, strApplication.Capacity);
				return FileVersionInfo.GetVersionInfo(strApplication.ToString());
			}
			catch (Exception ex)
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileVersion() failed: " + ex.Message);
				}
			}
			return null;
		}
		/// <summary>
		/// Gets version and filename information about a given file.
		/// </summary>
		/// <param name="sDllName">The filename.</param>
		/// <returns>A <see cref="FileVersionInfo">version instance</see> containing the file details.</returns>
		public static FileVersionInfo GetFileVersion(string sDllName)
		{
			try
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileVersion()");
				}
				StringBuilder strApplication = new StringBuilder(256);
				// This handle is never freed, so each call leaves the library's reference count
				// one higher.
				IntPtr status = Library.LoadLibrary(sDllName);
				if (status == IntPtr.Zero)
				{
					throw new DllNotFoundException("Library could not be loaded: " + sDllName);
				}
				Library.GetModuleFileName(status, strApplication, strApplication.Capacity);
				return FileVersionInfo.GetVersionInfo(strApplication.ToString());
			}
			catch (Exception ex)
			{
				if (Diagnostics.Trace.Active)
				{
					T.W("Library.GetFileVersion() failed: " + ex.Message);
				}
			}
			return null;
		}
		#endregion
	}
}
