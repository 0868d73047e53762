/*
 * Event data that bundles a session, its media descriptors, a header map keyed by string, and raw
 * content bytes.
 */
using System;
using System.Collections.Generic;
using Elmerio.Sip;

namespace Elmerio.Sip
{
	[Serializable]
	public class SipSessionEventArgs : EventArgs
	{
		private SipSession _session;

		private SipMediaDescriptor[] _mediaDescriptors;

		private Dictionary<string, SipGeneralHeader> _headerMap;

		private byte[] _content;

		/// <summary>
		/// Stores the four references as given, with no copying or null checks. The array and
		/// dictionary getters therefore return the same instances the raiser passed in, so changes
		/// made through them are seen by every handler.
		/// </summary>
		public SipSessionEventArgs(SipSession session, SipMediaDescriptor[] mediaDescriptors, Dictionary<string, SipGeneralHeader> headerMap, byte[] content)
		{
			_session = session;
			_mediaDescriptors = mediaDescriptors;
			_headerMap = headerMap;
			_content = content;
		}

		public byte[] Content
		{
			get
			{
				byte[] content = _content;
				return content;
			}
		}

		public SipSession Session
		{
			get
			{
				SipSession session = _session;
				return session;
			}
		}

		public SipMediaDescriptor[] MediaDescriptors
		{
			get
			{
				SipMediaDescriptor[] mediaDescriptors = _mediaDescriptors;
				return mediaDescriptors;
			}
		}

		public Dictionary<string, SipGeneralHeader> SipHeaders
		{
			get
			{
				Dictionary<string, SipGeneralHeader> headerMap = _headerMap;
				return headerMap;
			}
		}
	}
}
