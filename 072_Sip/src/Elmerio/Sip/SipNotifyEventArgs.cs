/*
 * Immutable event data holding a notification body string, set once in the constructor and read
 * back through Body.
 */
using System;
using Elmerio.Sip;

namespace Elmerio.Sip
{
	[Serializable]
	public class SipNotifyEventArgs : EventArgs
	{
		private string _body;

		public SipNotifyEventArgs(string body)
		{
			_body = body;
		}

		public string Body
		{
			get
			{
				string body = _body;
				return body;
			}
		}
	}
}
