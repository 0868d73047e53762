/*
 * Holds three optional URIs (icon, info, card) for a SIP call, exposed through plain get/set
 * properties; the class derives from MarshalByRefObject, so it can be used across application
 * domains by reference.
 */
using System;
namespace Elmerio.Sip
{
	// Wrapper for SIP call infos.
	public class SipCallInfo:MarshalByRefObject
	{
		protected Uri _icon;
		protected Uri _info;
		protected Uri _card;

		public SipCallInfo () {
			_info= null;
			_card= null;
			_icon= null;
		}

		public SipCallInfo Clone() {
			SipCallInfo rval= null;
	
			// Create copy.
			rval= new SipCallInfo();

			// The copy gets new Uri objects parsed from each field's string form, and null fields
			// stay null.
			if (_info!=null) rval._info= new Uri(_info.ToString());
			if (_card!=null) rval._card= new Uri(_card.ToString());
			if (_icon!=null) rval._icon= new Uri(_icon.ToString());
         
			// Return copy.
			return rval;
		}

		//accessor
		public Uri Icon {
			get { return _icon; }
			set { _icon= value; }
		}
		public Uri Info {
			get { return _info; }
			set { _info= value; }
		}
		public Uri Card {
			get { return _card; }
			set { _card= value; }
		}
	}
}
