using System;

namespace Siemens.Diagnostics
{
	/// <summary>
	/// Reports exceptions, failures and development requests to the trace under the category
	/// FAILURE; an exception is written with its ExceptionInfo details.
	/// </summary>
	public static class Failure
	{
		private const string m_sCategory = "FAILURE";

		/// <summary>
		/// Reports an exception that was caught.
		/// </summary>
		public static void DoException(Exception ex)
		{
			DoException(ex, null);
		}

		/// <summary>
		/// Reports an exception that was caught, with what the caller was doing.
		/// </summary>
		public static void DoException(Exception ex, object additionalInfo)
		{
			Report("Exception", ex, additionalInfo == null ? "" : additionalInfo.ToString());
		}

		/// <summary>
		/// Reports a state the program should not reach.
		/// </summary>
		public static void DoFailure(string sText)
		{
			DoFailure(sText, null);
		}

		public static void DoFailure(string sText, string sAdditionalInfo)
		{
			Report("Failure", null, Join(sText, sAdditionalInfo));
		}

		/// <summary>
		/// Reports something the developers have to look at; the program goes on.
		/// </summary>
		public static void DoDevelopmentRequest(string sText)
		{
			DoDevelopmentRequest(sText, null);
		}

		public static void DoDevelopmentRequest(string sText, string sAdditionalInfo)
		{
			Report("DevelopmentRequest", null, Join(sText, sAdditionalInfo));
		}

		public static void DoDevelopmentRequest(Exception ex)
		{
			DoDevelopmentRequest(ex, null);
		}

		public static void DoDevelopmentRequest(Exception ex, string sAdditionalInfo)
		{
			Report("DevelopmentRequest", ex, sAdditionalInfo ?? "");
		}

		private static string Join(string sText, string sAdditionalInfo)
		{
			return string.IsNullOrEmpty(sAdditionalInfo) ? sText : sText + " - " + sAdditionalInfo;
		}

		private static void Report(string sKind, Exception ex, string sText)
		{
			try
			{
				if (ex == null)
				{
					Trace.WriteLine(sKind + ": " + sText, m_sCategory);
					return;
				}
				ExceptionInfo info = new ExceptionInfo(ex, sText);
				Trace.WriteLine(sKind + ": " + info.ToString(), m_sCategory);
			}
			catch (Exception exReport)
			{
				// Reporting must never throw to the caller that is already handling a failure.
				Trace.WriteLine(sKind + ": " + sText + " " + ex + " (report failed: " + exReport.Message + ")", m_sCategory);
			}
		}
	}
}
