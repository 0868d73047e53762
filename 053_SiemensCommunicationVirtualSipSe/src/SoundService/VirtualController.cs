/*
 * Implements IController and IHeadset as a controller that only holds state: each property reads
 * and writes its own backing field, with no validation and no effect on any other member. The
 * lifecycle and signalling methods do nothing beyond writing a trace line through the nested T
 * helper, and only when diagnostics tracing is active. Activate reports success for any input. No
 * order of calls is required.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Siemens.OptiClient.SoundService.Audio;
using Siemens.Diagnostics;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	internal class VirtualController : IController, IHeadset
	{
		string m_sActiveDeviceName;
		bool m_bAllowToSetWaveInMixerToMax;
		bool m_bFreesetAvailable;
		bool m_bFreesetButtonVisible;
		bool m_bHandsetAvailable;
		bool m_bHeadsetAvailable;
		bool m_bIsAvailable;
		bool m_bIsDetectable;
		bool m_bMicrophoneMute;
		bool m_bUseMixerForVoice;
		bool m_bUseRinger;
		bool m_bWithHeadSet;
		Channels m_fOutChannels;
		Channels m_fInChannel;
		/// <summary>
		/// Created once and never replaced, because DeviceNameList has no setter; callers change
		/// the device names by editing this same list.
		/// </summary>
		List<string> deviceNameList = new List<string>();
		Channel m_channelMicrophone;
		Channel m_channelFreeset;
		Channel m_channelHeadset;
		Channel m_channelHandset;
		/// <summary>
		/// Both constructors assign m_sText, so this initial value is always overwritten.
		/// </summary>
		string m_sText = "Virtual Controller";
		/// <summary>
		/// Wave-out defaults to true, while wave-in keeps the bool default of false.
		/// </summary>
		bool m_bAllowToSetWaveOutMixerToMax = true;

		/// <summary>
		/// Forwards to the three-argument constructor with bWithHeadset set to false, so
		/// WithHeadSet starts false.
		/// </summary>
		internal VirtualController(string sText, bool bAvailable)
			: this(sText, bAvailable, false)
		{
		}

		internal VirtualController(string sText, bool bAvailable, bool bWithHeadset)
		{
			m_sText = sText;
			m_bIsAvailable = bAvailable;
			m_bWithHeadSet = bWithHeadset;
		}

		/// <summary>
		/// Setting one property never changes another; for example, setting HeadsetAvailable leaves
		/// WithHeadSet and ChannelHeadset untouched.
		/// </summary>
		public string ActiveDeviceName { get { return m_sActiveDeviceName; } set { m_sActiveDeviceName = value; } }
		public bool AllowToSetWaveInMixerToMax { get { return m_bAllowToSetWaveInMixerToMax; } set { m_bAllowToSetWaveInMixerToMax = value; } }
		public bool AllowToSetWaveOutMixerToMax { get { return m_bAllowToSetWaveOutMixerToMax; } set { m_bAllowToSetWaveOutMixerToMax = value; } }
		public Channel ChannelFreeset { get { return m_channelFreeset; } set { m_channelFreeset = value; } }
		public Channel ChannelHandset { get { return m_channelHandset; } set { m_channelHandset = value; } }
		public Channel ChannelHeadset { get { return m_channelHeadset; } set { m_channelHeadset = value; } }
		public Channel ChannelMicrophone { get { return m_channelMicrophone; } set { m_channelMicrophone = value; } }
		/// <summary>
		/// Exposes the list as IList, so Add and Remove calls on the result change this
		/// controller's list directly.
		/// </summary>
		public IList<string> DeviceNameList { get { return deviceNameList;} }
		public bool FreesetAvailable { get { return m_bFreesetAvailable; } set { m_bFreesetAvailable = value; } }
		public bool FreesetButtonVisible { get { return m_bFreesetButtonVisible; } set { m_bFreesetButtonVisible = value; } }
		public bool HandsetAvailable { get { return m_bHandsetAvailable; } set { m_bHandsetAvailable = value; } }
		public bool HeadsetAvailable { get { return m_bHeadsetAvailable; } set { m_bHeadsetAvailable = value; } }
		public Channels InChannel { get { return m_fInChannel; } set { m_fInChannel = value; } }
		public bool IsAvailable { get { return m_bIsAvailable; } set { m_bIsAvailable = value; } }
		public bool IsDetectable { get { return m_bIsDetectable; } set { m_bIsDetectable = value; } }
		public bool MicrophoneMute { get { return m_bMicrophoneMute; } set { m_bMicrophoneMute = value; } }
		public Channels OutChannels { get { return m_fOutChannels; } set { m_fOutChannels = value; } }
		public string Text { get { return m_sText; } set { m_sText = value; } }
		public bool UseMixerForVoice { get { return m_bUseMixerForVoice; } set {m_bUseMixerForVoice = value; } }
		public bool UseRinger { get { return m_bUseRinger; } set { m_bUseRinger = value; } }
		public bool WithHeadSet { get { return m_bWithHeadSet; } set { m_bWithHeadSet = value; } }

		/// <summary>
		/// Marks unavailable controllers by wrapping the text in parentheses: text "Speaker" gives
		/// "Speaker" when IsAvailable is true and "(Speaker)" when it is false.
		/// </summary>
		public override string ToString()
		{
			if (IsAvailable) return m_sText;
			return "(" + m_sText + ")";
		}


		/// <summary>
		/// Neither device is read or stored, so the result is true for any arguments, including
		/// null ones.
		/// </summary>
		public bool Activate(Siemens.Audio.Device deviceVoiceIn, Siemens.Audio.Device deviceVoiceOut)
		{
			if (T.Active) T.W("VirtualController.Activate");
			return true;
		}

		/// <summary>
		/// Leaves all fields unchanged; an earlier Activate has no state to undo.
		/// </summary>
		public void Deactivate()
		{
			if(T.Active) T.W("VirtualController.Deactivate");
		}

		public void Dispose()
		{
			if (T.Active) T.W("VirtualController.Dispose method not implemented");
		}

		public void RefreshStatus()
		{
			if (T.Active) T.W("VirtualController.RefreshStatus method not implemented");
		}

		public void SetClientCapability(CapabilityFlags capabilityFlags)
		{
			if (T.Active) T.W("VirtualController.SetClientCapability method not implemented");
		}

		public void SetIdleStatus()
		{
			if (T.Active) T.W("VirtualController.SetIdleStatus method not implemented");
		}

		/// <summary>
		/// bIsRinging is not stored, so UseRinger and all other properties keep their values.
		/// </summary>
		public void SetRinging(bool bIsRinging)
		{
			if (T.Active) T.W("VirtualController.SetRinging method not implemented");
		}

		/// <summary>
		/// Same as the one-argument overload; sRemote is ignored.
		/// </summary>
		public void SetRinging(bool bIsRinging, string sRemote)
		{
			if (T.Active) T.W("VirtualController.SetRinging method not implemented");
		}


		/// <summary>
		/// Wraps Siemens.Diagnostics.Trace and tags every message with category "VCONT". Active is
		/// read on each call, so turning tracing on or off takes effect at once.
		/// </summary>
		internal class T
		{
			public static bool Active { get { return Siemens.Diagnostics.Trace.Active; } }
			public static void W(string message)
			{
				Siemens.Diagnostics.Trace.WriteLine(message, "VCONT");
			}
		}
	}
}
