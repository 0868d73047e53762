using System;
using System.Text;
using System.Runtime.InteropServices;
using Siemens.Diagnostics;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Base
{
	/// <summary>
	/// Change the UserAgent in OptiView.
	/// </summary>
	public class UserAgent
	{
		#region Construction

		private UserAgent()
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// OptiView still uses an old data format if the option is set to true.
		/// This data format should only be removed if no customer uses it any more.
		/// </summary>
		public static bool bOldVersion { get; set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Return user agent string.
		/// </summary>
		/// <returns></returns>
		public static string GetUserAgent()
		{
			// Returns an empty string if setting the user agent fails.
			if(!_bUserAgentSet)
				SetCustomizedUserAgent();
			return _sUserAgent;
		}

		
		/// <summary>
		/// Set user agent string.
		/// </summary>
		/// <returns></returns>
		public static void SetUserAgent()
		{
			if(!_bUserAgentSet)
				SetCustomizedUserAgent();
		}

		/// <summary>
		/// Set user agent string for consumers using a DRX/VRX configured early Optiview version.
		/// This is just a hack to merge 'old' and 'new' version.
		/// </summary>
		public static void SetOldVersion()
		{
			// Calls the setter even when a user agent is already set, so the old version string
			// replaces the current one.
			bOldVersion = true;
			SetCustomizedUserAgent();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// UserAgent and customized UserAgent for optiview.
		/// </summary>
		/// <param name="option"></param>
		/// <param name="buffer"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		[DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
		private static extern int ObtainUserAgentString(int option, StringBuilder buffer, ref uint size);

		/// <summary>
		/// Set user agent string for optiview.
		/// </summary>
		/// <param name="option"></param>
		/// <param name="buffer"></param>
		/// <param name="size"></param>
		/// <param name="reserved"></param>
		/// <returns></returns>
		[DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
		private static extern int UrlMkSetSessionOption(int option, StringBuilder buffer, uint size, uint reserved);

		/// <summary>
		/// Return actual user agent string.
		/// </summary>
		/// <returns></returns>
		private static string GetCurrentUserAgent()
		{
			uint uSize = 1024;
			StringBuilder sOut = new StringBuilder((int)uSize);
			string sUserAgent = String.Empty;
			// Option 0 asks for the default user agent; a nonzero result leaves an empty string,
			// which makes the caller set nothing.
			if(ObtainUserAgentString(0, sOut, ref uSize) == 0)
			{
				sUserAgent = sOut.ToString();
					
				if(Trace.Active)
					Trace.WriteLine("Obtained UserAgent: " + sUserAgent, _sCategory);
			}
			else
			{
				if(Trace.Active)
					Trace.WriteLine("The UserAgent could not be obtained.", _sCategory);
			}
			return sUserAgent;
		}


		/// <summary>
		/// Set customized user agent string for optiview.
		/// </summary>
		private static void SetCustomizedUserAgent()
		{
			string sUserAgent = GetCurrentUserAgent();
			if(!String.IsNullOrEmpty(sUserAgent))
			{
                string sAppName =Siemens.OptiClient.Runtime.Application.CurrentEditionText;
                // Parse user agent to cut of version number
                int t = sUserAgent.IndexOf('(');
				// Everything before the first '(' (product token and version) is dropped so only
				// the platform part remains; if there is no '(' the whole string is kept.
				if(t >= 0)
					sUserAgent = sUserAgent.Substring(t);

				// Servers using the old data format recognise the client only by this fixed
				// version, so it must not follow the real product version.
				if(bOldVersion)
					sUserAgent = sAppName + "/1.9.0.10000  " + sUserAgent;
				else
                    sUserAgent = sAppName + "/" + Siemens.OptiClient.Runtime.Application.AddInsProductVersion?.ToString() + " " + sUserAgent;
				StringBuilder sNewUserAgent = new StringBuilder(sUserAgent);
				// 0x10000001 is the urlmon session option for the user agent; it applies to the
				// whole process and the length passed excludes a terminator.
				if(UrlMkSetSessionOption(0x10000001, sNewUserAgent, (uint)sNewUserAgent.Length, 0) == 0)
				{
					// The flag is set only after success, so a failed attempt is retried on the
					// next GetUserAgent or SetUserAgent call.
					_bUserAgentSet = true;
					_sUserAgent = sUserAgent;
					
					if(Trace.Active)
						Trace.WriteLine("UserAgent successfully set to: " + sUserAgent, _sCategory);
				}
				else
				{
					if(Trace.Active)
						Trace.WriteLine("The UserAgent could not be set.", _sCategory);
				}
			}
		}

		#endregion

		#region Private variables

		private static bool   _bUserAgentSet = false;
		private static string _sUserAgent    = String.Empty;

		#endregion

		#region Internal constants

		private const string _sCategory      = "USRAG";

		#endregion
	}
}
