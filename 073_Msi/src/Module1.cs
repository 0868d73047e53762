/*
 * Declares the native entry points the managed media layer calls for RTP and SRTP sessions, audio
 * and video devices, tone and wave-file playback, voice recording and tracing, plus a few managed
 * helpers. Sessions travel as opaque uint pointers, the type sgRtpOpenOnIP returns, and the same
 * pointer value keys MsiWrapperMediaProvider.sessionToProviderMap so OnMsiWrapperEvent can route
 * native events back to the owning provider. The helpers that take a CH264CodecConstraints pointer
 * treat its first int as a performance score: InitializeConstraints seeds and smooths it,
 * UpdatePerformance keeps averaging it, and GetLevel maps it to a level code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1 {
	/// <summary>
	/// Profile and level are passed by byte pointer rather than returned, and PreserveSig hands
	/// back the native int result as is.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetProfileAndLevel(Elmerio.Sip.Msi.CH264CodecConstraints* constraints, byte* profile, byte* level);

	/// <summary>
	/// SuppressUnmanagedCodeSecurity, used on every declaration here, skips the runtime security
	/// stack walk on each native call. GetTickCount's uint millisecond count wraps around, so
	/// elapsed times should be taken as unsigned differences.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetTickCount();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void sgRtpSetMoHWaveFile(sbyte* filename);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpGetRemoteAddress(uint* session, TsgTransportAddress* address);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpSetRemoteAddress(uint* session, TsgTransportAddress* address);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpGetSource(uint* session, TsgRtpSource* source);

	/// <summary>
	/// MarshalAs U1 passes the bool as a single byte, matching a native one-byte bool instead of a
	/// four-byte BOOL; the same applies to every U1 parameter and return below.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MsiWrapperResult sgShowConfidenceImage([MarshalAs(UnmanagedType.U1)] bool showAsSmallImage, std.bl* modalityDesc);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void sgSetAdditionalWaveoutDeviceList(std.z* deviceNames);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void sgSetWhiteNoiseLevel(int level);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgMuteSession(uint* session);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RTPDTMFSend(uint* session, sbyte tone);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TsgSessionStatistics sgRtpGetSessionStatistics(uint* session);

	/// <summary>
	/// The source is passed by value here, whereas sgRtpGetSource takes a pointer to the struct.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpSetSource(uint* session, TsgRtpSource source);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern TsgVideoLayout sgGetVideoPlayerLayout();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int sgSetAdditionalWaveoutDevicesActive([MarshalAs(UnmanagedType.U1)] bool inControl);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool setSpeakerVolume(int deviceIdx, int volume, int bitmask);

	/// <summary>Turns microphone on or off with attenuation.</summary>
	/// <param name="enabled">Get microphone back to life or not</param>
	/// <param name="attenuation">Attenuation in dB. A positive number, e.g. passing in 6 will result in microphone being attenuated by 6dB.</param>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void setMicrophoneAttenuation([MarshalAs(UnmanagedType.U1)] bool enabled, int attenuation);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int sgRtpLaunch();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TsgSrtpSession* sgRtpGetTsgSrtpSession(uint* session);

	/// <summary>Turns speaker on or off with attenuation.</summary>
	/// <param name="enabled">on</param>
	/// <param name="attenuation">in dB</param>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void setSpeakerAttenuation([MarshalAs(UnmanagedType.U1)] bool enabled, int attenuation);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int sgRtpEnd();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aa* getSupportedVideoFormats(std.aa* formats);

	/// <summary>
	/// Ports are ushort, so each bound is limited to 0 to 65535, given as separate min and max
	/// pairs for RTP and MSRP.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void setPortRange(ushort rtpMinPort, ushort rtpMaxPort, ushort msrpMinPort, ushort msrpMaxPort);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpClose(uint* session);

	/// <summary>
	/// The sbyte pointers taken here and by the other file-name calls are narrow character strings,
	/// so managed strings must be converted to byte strings before they are passed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void sgRtpSetDTMFWavSources(sbyte** filenames);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.z* getSystemResourcesVideo(std.z* resources);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void setNegociatedDTMFpayload(uint* session, byte payloadType);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgUnmuteSession(uint* session);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void setTraceMicrophone([MarshalAs(UnmanagedType.U1)] bool tracePath);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpConferenceDisconnect(uint* session1, uint* session2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool setAdditionalSpeakerVolume(int deviceIdx, int volume, int bitmask);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetSrtpCipher(msiWrapper.CSrtpSession* srtpSession, int type, m5t.ISrtpCfg.ESrtpCtx context);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetSrtpMasterKey(msiWrapper.CSrtpSession* srtpSession, byte* pMasterKey, uint masterKeyLength, byte* pMasterSalt, uint masterSaltLength, m5t.ISrtpCfg.ESrtpCtx context);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpReopen(uint* session, [MarshalAs(UnmanagedType.U1)] bool newRGB, [MarshalAs(UnmanagedType.U1)] bool newSSRC, int newTimeStamps);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TsgSrtpSession* sgSrtpOpen(uint* session);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpCreateReceiveMediaStream(uint* session, std.ab* stream);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgStartVoiceRecording(sbyte* filename);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint sgRtpGetSsrc(uint* session);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void stopTracer();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void setSystemResources(std.z* systemResource);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void configureEchoCancelling([MarshalAs(UnmanagedType.U1)] bool enabled, int aggresiveness, [MarshalAs(UnmanagedType.U1)] bool noiseSuppression);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpSetRemoteDisplay(uint* session, std.bl* displayConfigStr);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint sgSrtpClose(uint* session);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern MsiWrapperResult sgSetVideoHandle(int handle);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpGetLocalAddress(uint* session, TsgTransportAddress* address);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int sgStopVoiceRecording();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void setTraceSpeaker([MarshalAs(UnmanagedType.U1)] bool tracePath);

	/// <param name="resolutionLayout">Layout given as a combination of TGSVideoLayout bit masks e.g. sgg::twoByTwo | sgg::fullScreen</param>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool sgChangeVideoPlayerLayout(TsgVideoLayout resolutionLayout);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern TsgVideoAttributes sgGetVideoResiliencyAttributes();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.z* getSystemResourcesAudio(std.z* resources);

	/// <summary>
	/// The returned uint pointer is the session handle type that the other session calls and
	/// OnMsiWrapperEvent take.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint* sgRtpOpenOnIP([MarshalAs(UnmanagedType.U1)] bool noRTCP, [MarshalAs(UnmanagedType.U1)] bool isCUSession, int nPort, TsgRtpMediaType mediaType, TsgTransportAddress* address);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint sgRtpRenewSsrc(uint* session);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpCreateTransmitMediaStream(uint* session, TsgRtpTransmission tInfo);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgSendINTRAFrame(uint* session);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.z* getSystemResources(std.z* resources);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void setRxAudioBufferLength(uint ms);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetWaveFile(sbyte* filename);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetAlternateWaveFile(sbyte* filename);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void sgSetVoiceRecordingBeepWaveFile(sbyte* filename);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void startTracer(sbyte* filename);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int sgRtpConferenceConnect(uint* session1, uint* session2, int type);

	/// <summary>
	/// Win32 Sleep blocks the calling thread for the given number of milliseconds.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint milliseconds);

	/// <summary>
	/// Compares pixel areas, not separate dimensions. When wa by ha covers more pixels than wb by
	/// hb, both values are replaced by the limit pair, so the aspect ratio of the limit wins. An
	/// equal or smaller area is left untouched.
	/// </summary>
	internal static unsafe void ClampResolution(Elmerio.Sip.Msi.CH264CodecConstraints* constraints, int* wa, int* ha, int wb, int hb) {
		// Example: 1280 by 720 is 921600 pixels, more than 640 by 480 at 307200, so wa and ha
		// become 640 and 480. A 800 by 384 request is also 307200 and is kept.
		if(*wa * *ha > wb * hb) {
			*wa = wb;
			*ha = hb;
		}
	}

	/// <summary>
	/// Counts processors as the number of subkeys under the CentralProcessor registry key. It falls
	/// back to 1 when the key cannot be opened or any exception is thrown, so callers get 1 rather
	/// than an error.
	/// </summary>
	internal static unsafe int GetProcessorCount(Elmerio.Sip.Msi.CH264CodecConstraints* constraints) {
		Microsoft.Win32.RegistryKey rk;
		try {
			// Windows lists one subkey per processor under this key. OpenSubKey returns null when
			// the key is missing.
			rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor");
			int nProcessors;
			if(rk != null) {
				nProcessors = rk.GetSubKeyNames().Length;
				rk.Close();
			} else {
				// A missing key is treated as a single processor.
				nProcessors = 1;
			}
			return nProcessors;
		} catch(Exception) {
			return 1;
		}
	}

	/// <summary>
	/// Stores the result in the first int of the constraints block and returns the same pointer so
	/// the call can be chained.
	/// </summary>
	internal static unsafe Elmerio.Sip.Msi.CH264CodecConstraints* InitializeConstraints(Elmerio.Sip.Msi.CH264CodecConstraints* constraints, int performance) {
		// A zero or negative performance is replaced by kp's result. The next statement then
		// blends seven parts of the stored value with one part of a fresh kp call, using
		// truncating integer division. Example: performance 400 and kp returning 800 give (2800 +
		// 800) / 8 = 450.
		if(performance <= 0) {
			*(int*)constraints = kp(constraints);
		} else {
			*(int*)constraints = performance;
		}
		*(int*)constraints = (*(int*)constraints * 7 + kp(constraints)) / 8;
		// The caller's pointer is returned unchanged, now holding the smoothed score.
		return constraints;
	}

	/// <summary>
	/// Reads back the score that InitializeConstraints and UpdatePerformance keep in the block's
	/// first int.
	/// </summary>
	internal static unsafe int GetPerformance(Elmerio.Sip.Msi.CH264CodecConstraints* constraints) {
		int performance = *(int*)constraints;
		return performance;
	}

	/// <summary>
	/// Moves the stored score halfway toward kp's current result, truncating. Example: a stored 450
	/// and kp returning 800 give (450 + 800) / 2 = 625, and a further 800 gives 712. Repeated calls
	/// approach kp's value geometrically.
	/// </summary>
	internal static unsafe void UpdatePerformance(Elmerio.Sip.Msi.CH264CodecConstraints* constraints) {
		*(int*)constraints = (*(int*)constraints + kp(constraints)) / 2;
	}

	/// <summary>
	/// Checks the stored score against thresholds from the highest down, and the first match wins.
	/// Anything below 45, including zero or negative scores, yields 10.
	/// </summary>
	internal static unsafe int GetLevel(Elmerio.Sip.Msi.CH264CodecConstraints* constraints) {
		int level;
		// Bounds are inclusive: 800 yields 31 and 799 yields 30. The scores traced above, 450 and
		// 625, both land on 30, and 100 lands on 12.
		if(*(int*)constraints >= 800) {
			level = 31;
		} else if(*(int*)constraints >= 400) {
			level = 30;
		} else if(*(int*)constraints >= 200) {
			level = 22;
		} else if(*(int*)constraints >= 120) {
			level = 20;
		} else if(*(int*)constraints >= 90) {
			level = 12;
		} else if(*(int*)constraints >= 45) {
			level = 11;
		} else {
			level = 10;
		}
		return level;
	}

	/// <summary>
	/// Native callback that delivers an event for a session to the managed provider registered
	/// under that session pointer.
	/// </summary>
	internal static unsafe void OnMsiWrapperEvent(uint* session, MsiWrapperEventType type, byte* cPtr, uint length) {
		Elmerio.Sip.Msi.MsiWrapperMediaProvider provider = null;
		// Locks on the shared map object itself, so any other code touching the map must lock the
		// same object for the lookup to see a consistent map.
		System.Threading.Monitor.Enter((object)Elmerio.Sip.Msi.MsiWrapperMediaProvider.sessionToProviderMap);
		IntPtr key = new IntPtr((void*)session);
		Elmerio.Sip.Msi.MsiWrapperMediaProvider.sessionToProviderMap.TryGetValue(key, out provider);
		// The lock is released before the provider is called, so the map stays unlocked for the
		// whole callback.
		System.Threading.Monitor.Exit((object)Elmerio.Sip.Msi.MsiWrapperMediaProvider.sessionToProviderMap);
		// An event for a session with no registered provider is dropped without any error.
		if(provider != null) {
			IntPtr sessionHandle = new IntPtr((void*)session);
			// The event type enum is passed on as its int value, while the buffer pointer and
			// length go through unchanged.
			provider.MsiWrapperCallback(sessionHandle, (int)type, cPtr, length);
		}
	}
}
