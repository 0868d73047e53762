/*
 * Immutable event data reporting a registration outcome as an integer error code plus text. The
 * constructor stores both unchanged, with no validation or defaulting.
 */
using System;

namespace Elmerio.Sip
{
	[Serializable]
	public class SipRegisterEventArgs : EventArgs
	{
		private int _errorCode;

		private string _errorText;

		public SipRegisterEventArgs(int errorCode, string errorText)
		{
			_errorCode = errorCode;
			_errorText = errorText;
		}

		public int ErrorCode
		{
			get
			{
				int errorCode = _errorCode;
				return errorCode;
			}
		}

		public string ErrorText
		{
			get
			{
				string errorText = _errorText;
				return errorText;
			}
		}
	}
}
