/*
 * Receives phone events through _IUSBPhoneEvents and relays each one, with its arguments
 * unchanged, to the delegate field of the same name; the delegates are public, so outside code
 * assigns them and can replace them at any time.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IUSBPhoneEvents_SinkHelper : _IUSBPhoneEvents
	{
		public _IUSBPhoneEvents_OnPhoneLineEventHandler m_OnPhoneLineDelegate;

		public _IUSBPhoneEvents_OnPhoneSpeakerEventHandler m_OnPhoneSpeakerDelegate;

		public _IUSBPhoneEvents_OnErrorEventHandler m_OnErrorDelegate;

		public _IUSBPhoneEvents_OnUnknownEventEventHandler m_OnUnknownEventDelegate;

		public _IUSBPhoneEvents_OnPhoneFuncEventHandler m_OnPhoneFuncDelegate;

		public _IUSBPhoneEvents_OnPhoneDTMFEventHandler m_OnPhoneDTMFDelegate;

		public _IUSBPhoneEvents_OnPhoneHookEventHandler m_OnPhoneHookDelegate;

		/// <summary>
		/// Starts at 0; the class itself never reads or changes it after construction.
		/// </summary>
		public int m_dwCookie;

		public void OnPhoneLine(PHONE_LINE CallState)
		{
			if (this.m_OnPhoneLineDelegate != null)
			{
				this.m_OnPhoneLineDelegate(CallState);
				return;
			}
		}

		public void OnPhoneSpeaker(PHONE_SPKR SpeakerState)
		{
			if (this.m_OnPhoneSpeakerDelegate != null)
			{
				this.m_OnPhoneSpeakerDelegate(SpeakerState);
				return;
			}
		}

		/// <summary>
		/// Code and SubError are passed through together; this class does not interpret either.
		/// </summary>
		public void OnError(PHONE_ERROR Code, int SubError)
		{
			if (this.m_OnErrorDelegate != null)
			{
				this.m_OnErrorDelegate(Code, SubError);
				return;
			}
		}

		/// <summary>
		/// Carries only a raw int, which is handed to the delegate without translation.
		/// </summary>
		public void OnUnknownEvent(int EventParameter)
		{
			if (this.m_OnUnknownEventDelegate != null)
			{
				this.m_OnUnknownEventDelegate(EventParameter);
				return;
			}
		}

		public void OnPhoneFunc(PHONE_FUNC Func, PHONE_BTN_STATE State)
		{
			if (this.m_OnPhoneFuncDelegate != null)
			{
				this.m_OnPhoneFuncDelegate(Func, State);
				return;
			}
		}

		public void OnPhoneDTMF(PHONE_DTMF Key, PHONE_BTN_STATE State)
		{
			if (this.m_OnPhoneDTMFDelegate != null)
			{
				this.m_OnPhoneDTMFDelegate(Key, State);
				return;
			}
		}

		public void OnPhoneHook(PHONE_HOOK HookState)
		{
			if (this.m_OnPhoneHookDelegate != null)
			{
				this.m_OnPhoneHookDelegate(HookState);
				return;
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can create the helper; every delegate starts
		/// null, meaning events are ignored until one is assigned.
		/// </summary>
		internal _IUSBPhoneEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnPhoneLineDelegate = null;
			this.m_OnPhoneSpeakerDelegate = null;
			this.m_OnErrorDelegate = null;
			this.m_OnUnknownEventDelegate = null;
			this.m_OnPhoneFuncDelegate = null;
			this.m_OnPhoneDTMFDelegate = null;
			this.m_OnPhoneHookDelegate = null;
		}
	}
}
