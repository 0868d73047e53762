/*
 * Declares Windows Multimedia (winmm) entry points for mixer devices, waveform output and RIFF
 * file reading, each wrapped by a public static method that forwards its arguments unchanged and
 * returns the native result, along with the constants, callback delegate and sequential structures
 * those calls exchange. Mixer use runs from device count and capabilities, through line info
 * (which yields a line ID), to line controls (which yield a control ID), to getting or setting
 * control details. Wave playback follows open, prepare header, write, then wait for completion or
 * reset, unprepare and close. RIFF reading opens a file, descends into chunks, reads, ascends and
 * closes.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Dlc.Audio
{
	/// <summary>
	/// Class for invoking some specific functions of the Windows Multimedia API.
	/// </summary>
	internal sealed class API
	{
		#region Constructor, Destructor, Finalizer

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public API()
		{
		}

		#endregion

		#region External Methods (Windows API)

		/// <summary>
		/// Finds the mixer ID that belongs to a device ID or handle; the flags, one of the
		/// MIXER_OBJECTF_* values, tell the native call how to read the first argument, and the ID
		/// is written back through pumxID. Zero (MMSYSERR_NOERROR) means success.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern int mixerGetID(int hmxobj, ref int pumxID, int fdwId);
		public static int MixerGetID(int handle, ref int mixerID, int flags)
		{
			return mixerGetID(handle, ref mixerID, flags);
		}


		/// <summary>
		/// Number of mixer devices present; valid device IDs for the other mixer calls run from 0
		/// to this count minus one, so a count of zero means no ID is valid.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetNumDevs();
		public static uint MixerGetNumDevs()
		{
			return mixerGetNumDevs();
		}

		/// <summary>
		/// Fills MIXERCAPS for a device ID; cbmxcaps must be the marshaled size of MIXERCAPS
		/// (Marshal.SizeOf), since the native side uses it to know how many bytes it may write.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetDevCaps(uint uMxId, ref MIXERCAPS pmxcaps, int cbmxcaps);
		public static uint MixerGetDevCaps(uint deviceID, ref MIXERCAPS mixercaps, int size)
		{
			return mixerGetDevCaps(deviceID, ref mixercaps, size);
		}

		/// <summary>
		/// Looks up a line by device ID. Before the call MIXERLINE.cbStruct must hold the
		/// structure's marshaled size, and the flags pick the input that identifies the line:
		/// DESTINATION reads dwDestination, SOURCE reads dwDestination and dwSource, LINEID reads
		/// dwLineID, COMPONENTTYPE reads dwComponentType and TARGETTYPE reads the target record.
		/// Combine with MIXER_OBJECTF_MIXER here, as the first argument is an ID.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetLineInfo(uint hmxobj, ref MIXERLINE pmxl, uint fdwInfo);
		public static uint MixerGetLineInfo(uint deviceID, ref MIXERLINE mixerline, uint flags)
		{
			return mixerGetLineInfo(deviceID, ref mixerline, flags);
		}

		/// <summary>
		/// Same lookup, but the first argument is an open handle, so the flags must carry a handle
		/// form such as MIXER_OBJECTF_HMIXER or MIXER_OBJECTF_HWAVEOUT; mixing an ID with a handle
		/// flag, or the reverse, makes the native call read the value as the wrong kind.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetLineInfo(IntPtr hmxobj, ref MIXERLINE pmxl, uint fdwInfo);
		public static uint MixerGetLineInfo(IntPtr handle, ref MIXERLINE mixerline, uint flags)
		{
			return mixerGetLineInfo(handle, ref mixerline, flags);
		}

		/// <summary>
		/// Reads control descriptions of a line into the unmanaged buffer at
		/// MIXERLINECONTROLS.pamxctrl, which the caller allocates with at least cControls times
		/// cbmxctrl bytes and frees afterwards. With MIXER_GETLINECONTROLSF_ONEBYTYPE, dwLineID and
		/// dwControl (a type such as MIXERCONTROL_CONTROLTYPE_VOLUME) select the control and
		/// cControls is 1; with ONEBYID, dwControl is a control ID.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetLineControls(uint hmxobj, ref MIXERLINECONTROLS pmxlc, uint fdwControls);
		public static uint MixerGetLineControls(uint deviceID, ref MIXERLINECONTROLS mixerlinecontrols, uint flags)
		{
			return mixerGetLineControls(deviceID, ref mixerlinecontrols, flags);
		}

		/// <summary>
		/// Handle-based form of the same query; the IntPtr is read according to the
		/// MIXER_OBJECTF_H* flag or'ed into fdwControls.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetLineControls(IntPtr hmxobj, ref MIXERLINECONTROLS pmxlc, uint fdwControls);
		public static uint MixerGetLineControls(IntPtr handle, ref MIXERLINECONTROLS mixerlinecontrols, uint flags)
		{
			return mixerGetLineControls(handle, ref mixerlinecontrols, flags);
		}

		/// <summary>
		/// Writes a control's value from the unmanaged buffer at MIXERCONTROLDETAILS.paDetails.
		/// dwControlID comes from a MIXERCONTROL found earlier and cbDetails is the size of one
		/// item, e.g. the marshaled size of MIXERCONTROLDETAILS_UNSIGNED for a fader; the buffer
		/// must hold cChannels such items, times cMultipleItems for list controls.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerSetControlDetails(uint hmxobj, ref MIXERCONTROLDETAILS pmxcd, uint fdwDetails);
		public static uint MixerSetControlDetails(uint deviceID, ref MIXERCONTROLDETAILS mixercontroldetails, uint flags)
		{
			return mixerSetControlDetails(deviceID, ref mixercontroldetails, flags);
		}

		/// <summary>
		/// Handle-based form of the set call; the details buffer must stay allocated until the call
		/// returns, since the native side reads it during the call.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerSetControlDetails(IntPtr hmxobj, ref MIXERCONTROLDETAILS pmxcd, uint fdwDetails);
		public static uint MixerSetControlDetails(IntPtr handle, ref MIXERCONTROLDETAILS mixercontroldetails, uint flags)
		{
			return mixerSetControlDetails(handle, ref mixercontroldetails, flags);
		}

		/// <summary>
		/// Reads a control's current value into paDetails with MIXER_GETCONTROLDETAILSF_VALUE, or
		/// with MIXER_GETCONTROLDETAILSF_LISTTEXT fills MIXERCONTROLDETAILS_LISTTEXT records naming
		/// the entries of a list control such as a MUX; buffer sizing follows the set call.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetControlDetails(uint hmxobj, ref MIXERCONTROLDETAILS pmxcd, uint fdwDetails);
		public static uint MixerGetControlDetails(uint deviceID, ref MIXERCONTROLDETAILS mixercontroldetails, uint flags)
		{
			return mixerGetControlDetails(deviceID, ref mixercontroldetails, flags);
		}

		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mixerGetControlDetails(IntPtr hmxobj, ref MIXERCONTROLDETAILS pmxcd, uint fdwDetails);
		public static uint MixerGetControlDetails(IntPtr handle, ref MIXERCONTROLDETAILS mixercontroldetails, uint flags)
		{
			return mixerGetControlDetails(handle, ref mixercontroldetails, flags);
		}


		/// <summary>
		/// Opens a waveform output device and writes the new handle to phwo. When fdwOpen includes
		/// CALLBACK_FUNCTION the delegate is marshaled to a native function pointer that the driver
		/// keeps calling after this returns, so the caller must hold a reference to the delegate
		/// until the device is closed, or the garbage collector may free it. With CALLBACK_NULL the
		/// delegate can be null.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutOpen(
			ref IntPtr phwo, uint uDeviceID, ref WAVEFORMATEX pwfx, MessageCallBackDelegate dwCallback,
			uint dwCallbackInstance, uint fdwOpen);
		public static uint WaveOutOpen(
			ref IntPtr handle, uint deviceID, ref WAVEFORMATEX waveformatex, MessageCallBackDelegate callback,
			uint callbackinstance, uint flags)
		{
			return waveOutOpen(ref handle, deviceID, ref waveformatex, callback, callbackinstance, flags);
		}

		/// <summary>
		/// Pauses playback; queued buffers stay queued, and WaveOutRestart resumes from the same
		/// point.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutPause(IntPtr hwo);
		public static uint WaveOutPause(IntPtr handle)
		{
			return waveOutPause(handle);
		}

		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutRestart(IntPtr hwo);
		public static uint WaveOutRestart(IntPtr handle)
		{
			return waveOutRestart(handle);
		}

		/// <summary>
		/// Closes the device handle. The native call refuses to close while buffers are still
		/// queued, so pending buffers must first finish or be returned with WaveOutReset, and
		/// prepared headers be unprepared.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutClose(IntPtr hwo);
		public static uint WaveOutClose(IntPtr handle)
		{
			return waveOutClose(handle);
		}

		/// <summary>
		/// Stops playback, sets the position back to zero and hands every pending buffer back
		/// marked as done, which with a function callback also raises MM_WOM_DONE for each of them.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutReset(IntPtr hwo);
		public static uint WaveOutReset(IntPtr handle)
		{
			return waveOutReset(handle);
		}

		/// <summary>
		/// Must be called on a header before WaveOutWrite; cbwh is the marshaled size of WAVEHDR,
		/// lpData and dwBufferLength must already describe the sample buffer, and that memory must
		/// neither move nor be freed until the header is unprepared.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutPrepareHeader(IntPtr hwo, ref WAVEHDR pwh, uint cbwh);
		public static uint WaveOutPrepareHeader(IntPtr handle, ref WAVEHDR wavehdr, uint size)
		{
			return waveOutPrepareHeader(handle, ref wavehdr, size);
		}

		/// <summary>
		/// Releases what WaveOutPrepareHeader set up; it fails while the driver still holds the
		/// buffer, so it belongs after that buffer's MM_WOM_DONE or after WaveOutReset.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutUnprepareHeader(IntPtr hwo, ref WAVEHDR pwh, uint cbwh);
		public static uint WaveOutUnprepareHeader(IntPtr handle, ref WAVEHDR wavehdr, uint size)
		{
			return waveOutUnprepareHeader(handle, ref wavehdr, size);
		}

		/// <summary>
		/// Queues a prepared buffer and returns at once; buffers play in the order written, and
		/// playback starts immediately unless the device is paused.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutWrite(IntPtr hwo, ref WAVEHDR pwh, uint cbwh);
		public static uint WaveOutWrite(IntPtr handle, ref WAVEHDR wavehdr, uint size)
		{
			return waveOutWrite(handle, ref wavehdr, size);
		}

		/// <summary>
		/// Counts waveform output devices; valid IDs for WaveOutGetDevCaps and WaveOutOpen run from
		/// 0 to the count minus one.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutGetNumDevs();
		public static uint WaveOutGetNumDevs()
		{
			return waveOutGetNumDevs();
		}

		/// <summary>
		/// Counts waveform input devices, giving the ID range for WaveInGetDevCaps.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveInGetNumDevs();
		public static uint WaveInGetNumDevs()
		{
			return waveInGetNumDevs();
		}

		/// <summary>
		/// Fills WAVEOUTCAPS for a device ID; size is the marshaled size of the structure.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveOutGetDevCaps(uint iDeviceID, ref WAVEOUTCAPS lpWaveOutCaps, int cbWaveOutCaps);
		public static uint WaveOutGetDevCaps(uint deviceID, ref WAVEOUTCAPS waveoutcaps, int size)
		{
			return waveOutGetDevCaps(deviceID, ref waveoutcaps, size);
		}

		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint waveInGetDevCaps(uint iDeviceID, ref WAVEINCAPS lpWaveInCaps, int cbWaveInCaps);
		public static uint WaveInGetDevCaps(uint deviceID, ref WAVEINCAPS waveincaps, int size)
		{
			return waveInGetDevCaps(deviceID, ref waveincaps, size);
		}


		/// <summary>
		/// Binds the ANSI entry point, so the file name is marshaled as an ANSI string in the
		/// current code page. Returns the file handle, or IntPtr.Zero when the file cannot be
		/// opened; MMIO_READ opens it read-only.
		/// </summary>
		[DllImport("winmm.dll", EntryPoint = "mmioOpenA", CharSet = CharSet.Ansi)]
		private static extern IntPtr mmioOpen(string szFilename, ref MMIOINFO lpmmioInfo, uint dwOpenFlags);
		public static IntPtr MmioOpen(string file, ref MMIOINFO mmioinfo, uint flags)
		{
			return mmioOpen(file, ref mmioinfo, flags);
		}

		/// <summary>
		/// Packs up to four characters into a FOURCC code, first character in the lowest byte,
		/// padding shorter strings with spaces; the result is what MMCKINFO.ckid and fccType are
		/// compared against, e.g. for "WAVE" or "fmt ".
		/// </summary>
		[DllImport("winmm.dll", EntryPoint = "mmioStringToFOURCCA", CharSet = CharSet.Ansi)]
		private static extern uint mmioStringToFOURCC(string sz, uint wFlags);
		public static uint MmioStringToFourCC(string charcode, uint flags)
		{
			return mmioStringToFOURCC(charcode, flags);
		}

		/// <summary>
		/// Descends into the next chunk matching the search fields of lpck: MMIO_FINDRIFF looks for
		/// a RIFF chunk whose fccType matches, MMIO_FINDCHUNK for a chunk whose ckid matches, and
		/// on success the position is at the chunk's data and lpck holds its size and offset. This
		/// form takes the parent as a plain number, so a caller can pass 0 where no parent chunk
		/// bounds the search.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mmioDescend(IntPtr hmmio, ref MMCKINFO lpck, uint lpckParent, uint wFlags);
		public static uint MmioDescend(IntPtr handle, ref API.MMCKINFO mmckinfo, uint parentid, uint flags)
		{
			return mmioDescend(handle, ref mmckinfo, parentid, flags);
		}

		/// <summary>
		/// Form with a parent chunk record: the search stays inside that parent, e.g. finding the
		/// "fmt " or "data" chunk within the RIFF chunk found earlier.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mmioDescend(IntPtr hmmio, ref MMCKINFO lpck, ref MMCKINFO lpckParent, uint wFlags);
		public static uint MmioDescend(IntPtr handle, ref API.MMCKINFO mmckinfo, ref API.MMCKINFO mmckinfoparent, uint flags)
		{
			return mmioDescend(handle, ref mmckinfo, ref mmckinfoparent, flags);
		}

		/// <summary>
		/// Reads numbytes bytes from the current position into a WAVEFORMATEX, typically right
		/// after descending into the "fmt " chunk with cksize as the count; numbytes must not
		/// exceed the structure's size. A 16-byte PCM "fmt " chunk fills every field up to
		/// wBitsPerSample and leaves cbSize as it was.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mmioRead(IntPtr hmmio, ref WAVEFORMATEX pch, uint cch);
		public static uint MmioRead(IntPtr handle, ref WAVEFORMATEX waveformatex, uint numbytes)
		{
			return mmioRead(handle, ref waveformatex, numbytes);
		}

		/// <summary>
		/// Reads into unmanaged memory that holds at least numbytes bytes, e.g. a block sized by
		/// the "data" chunk's MMCKINFO.cksize. The native result is the count of bytes read, 0 at
		/// end of file, or -1 on error, which arrives through this uint return as uint.MaxValue.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mmioRead(IntPtr hmmio, IntPtr pch, uint cch);
		public static uint MmioRead(IntPtr handle, IntPtr buffer, uint numbytes)
		{
			return mmioRead(handle, buffer, numbytes);
		}

		/// <summary>
		/// Leaves the chunk entered by MmioDescend with the same MMCKINFO, moving the position past
		/// the chunk's end and its pad byte when the size is odd, so a sibling chunk can be
		/// searched next.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mmioAscend(IntPtr hmmio, ref MMCKINFO lpck, uint wFlags);
		public static uint MmioAscend(IntPtr handle, ref API.MMCKINFO mmckinfo, uint flags)
		{
			return mmioAscend(handle, ref mmckinfo, flags);
		}

		/// <summary>
		/// Closes a file opened by MmioOpen; the handle must not be used afterwards.
		/// </summary>
		[DllImport("Winmm.dll", CharSet = CharSet.Auto)]
		private static extern uint mmioClose(IntPtr hmmio, uint wFlags);
		public static uint MmioClose(IntPtr handle, uint flags)
		{
			return mmioClose(handle, flags);
		}

		#endregion

		#region Internal Constants

		/// <summary>
		/// Result value meaning success for the mixer, waveOut and mmio status calls; any other
		/// value is an error code.
		/// </summary>
		internal const uint MMSYSERR_NOERROR = 0x0;
		/// <summary>
		/// These flags choose how the first argument of a mixer call is read: the base values mean
		/// a device ID of that kind, and or'ing in MIXER_OBJECTF_HANDLE means an open handle, e.g.
		/// MIXER_OBJECTF_HWAVEOUT = 0x80000000 | 0x10000000 = 0x90000000. Because
		/// MIXER_OBJECTF_MIXER is zero, MIXER_OBJECTF_HMIXER equals MIXER_OBJECTF_HANDLE.
		/// </summary>
		internal const uint MIXER_OBJECTF_HANDLE = 0x80000000;
		internal const uint MIXER_OBJECTF_MIXER = 0x00000000;
		internal const uint MIXER_OBJECTF_HMIXER = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_MIXER;
		internal const uint MIXER_OBJECTF_WAVEOUT = 0x10000000;
		internal const uint MIXER_OBJECTF_HWAVEOUT = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_WAVEOUT;
		internal const uint MIXER_OBJECTF_WAVEIN = 0x20000000;
		internal const uint MIXER_OBJECTF_HWAVEIN = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_WAVEIN;
		internal const uint MIXER_OBJECTF_MIDIOUT = 0x30000000;
		internal const uint MIXER_OBJECTF_HMIDIOUT = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_MIDIOUT;
		internal const uint MIXER_OBJECTF_MIDIIN = 0x40000000;
		internal const uint MIXER_OBJECTF_HMIDIIN = MIXER_OBJECTF_HANDLE | MIXER_OBJECTF_MIDIIN;
		internal const uint MIXER_OBJECTF_AUX = 0x50000000;
		/// <summary>
		/// Selectors for MixerGetLineInfo occupy the low bits while the object flags sit in the top
		/// bits, so one of each can be or'ed into the same flags argument.
		/// </summary>
		internal const uint MIXER_GETLINEINFOF_DESTINATION = 0x00000000;
		internal const uint MIXER_GETLINEINFOF_SOURCE = 0x00000001;
		internal const uint MIXER_GETLINEINFOF_LINEID = 0x00000002;
		internal const uint MIXER_GETLINEINFOF_COMPONENTTYPE = 0x00000003;
		internal const uint MIXER_GETLINEINFOF_TARGETTYPE = 0x00000004;
		/// <summary>
		/// Destination types run from DST_FIRST to DST_LAST inclusive; DST_LAST equals DST_VOICEIN
		/// (8), so a range check is first &lt;= type &lt;= last, and e.g. DST_SPEAKERS is 4.
		/// </summary>
		internal const uint MIXERLINE_COMPONENTTYPE_DST_FIRST = 0x00000000;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_UNDEFINED = MIXERLINE_COMPONENTTYPE_DST_FIRST + 0;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_DIGITAL = MIXERLINE_COMPONENTTYPE_DST_FIRST + 1;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_LINE = MIXERLINE_COMPONENTTYPE_DST_FIRST + 2;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_MONITOR = MIXERLINE_COMPONENTTYPE_DST_FIRST + 3;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_SPEAKERS = MIXERLINE_COMPONENTTYPE_DST_FIRST + 4;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_HEADPHONES = MIXERLINE_COMPONENTTYPE_DST_FIRST + 5;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_TELEPHONE = MIXERLINE_COMPONENTTYPE_DST_FIRST + 6;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_WAVEIN = MIXERLINE_COMPONENTTYPE_DST_FIRST + 7;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_VOICEIN = MIXERLINE_COMPONENTTYPE_DST_FIRST + 8;
		internal const uint MIXERLINE_COMPONENTTYPE_DST_LAST = MIXERLINE_COMPONENTTYPE_DST_FIRST + 8;
		/// <summary>
		/// Source types start at 0x1000, above every destination type, so a line's dwComponentType
		/// tells a source from a destination; the range ends at SRC_ANALOG, 0x100A.
		/// </summary>
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_FIRST = 0x00001000;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_UNDEFINED = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 0;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_DIGITAL = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 1;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_LINE = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 2;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 3;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_SYNTHESIZER = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 4;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_COMPACTDISC = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 5;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_TELEPHONE = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 6;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_PCSPEAKER = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 7;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_WAVEOUT = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 8;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_AUXILIARY = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 9;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_ANALOG = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 10;
		internal const uint MIXERLINE_COMPONENTTYPE_SRC_LAST = MIXERLINE_COMPONENTTYPE_SRC_FIRST + 10;
		/// <summary>
		/// Control type codes are bit fields: the top four bits (MIXERCONTROL_CT_CLASS_MASK) hold
		/// the class, bits 16 to 23 (MIXERCONTROL_CT_UNITS_MASK) the units, 0x01000000 marks a
		/// subclass variant, and the low bits a number within the class. E.g. VOLUME is 0x50000000
		/// | 0x00030000 plus 1 = 0x50030001; masked with the class mask it gives 0x50000000, the
		/// fader class, and with the units mask 0x00030000, unsigned.
		/// </summary>
		internal const uint MIXERCONTROL_CT_CLASS_FADER = 0x50000000;
		internal const uint MIXERCONTROL_CT_CLASS_SWITCH = 0x20000000;
		internal const uint MIXERCONTROL_CT_UNITS_MASK = 0x00ff0000;
		internal const uint MIXERCONTROL_CT_UNITS_CUSTOM = 0x00000000;
		internal const uint MIXERCONTROL_CT_UNITS_BOOLEAN = 0x00010000;
		internal const uint MIXERCONTROL_CT_UNITS_SIGNED = 0x00020000;
		internal const uint MIXERCONTROL_CT_UNITS_UNSIGNED = 0x00030000;
		internal const uint MIXERCONTROL_CT_UNITS_DECIBELS = 0x00040000;
		internal const uint MIXERCONTROL_CT_UNITS_PERCENT = 0x00050000;
		internal const uint MIXERCONTROL_CT_CLASS_NUMBER = 0x30000000;
		internal const uint MIXERCONTROL_CT_CLASS_MASK = 0xf0000000;
		internal const uint MIXERCONTROL_CT_CLASS_CUSTOM = 0x00000000;
		internal const uint MIXERCONTROL_CT_CLASS_METER = 0x10000000;
		internal const uint MIXERCONTROL_CT_CLASS_SLIDER = 0x40000000;
		internal const uint MIXERCONTROL_CT_CLASS_TIME = 0x60000000;
		internal const uint MIXERCONTROL_CT_CLASS_LIST = 0x70000000;
		internal const uint MIXERCONTROL_CT_SC_SWITCH_BOOLEAN = 0x00000000;
		internal const uint MIXERCONTROL_CT_SC_SWITCH_BUTTON = 0x01000000;
		internal const uint MIXERCONTROL_CT_SC_METER_POLLED = 0x00000000;
		internal const uint MIXERCONTROL_CT_SC_TIME_MICROSECS = 0x00000000;
		internal const uint MIXERCONTROL_CT_SC_TIME_MILLISECS = 0x01000000;
		internal const uint MIXERCONTROL_CT_SC_LIST_SINGLE = 0x00000000;
		internal const uint MIXERCONTROL_CT_SC_LIST_MULTIPLE = 0x01000000;
		/// <summary>
		/// Composite types or a class, an optional subclass and a units field, and named variants
		/// add a small number to a base type, e.g. MUTE is BOOLEAN (0x20010000) plus 2 =
		/// 0x20010002, which still masks to the switch class and boolean units.
		/// </summary>
		internal const uint MIXERCONTROL_CONTROLTYPE_CUSTOM = MIXERCONTROL_CT_CLASS_CUSTOM | MIXERCONTROL_CT_UNITS_CUSTOM;
		internal const uint MIXERCONTROL_CONTROLTYPE_BOOLEANMETER = MIXERCONTROL_CT_CLASS_METER | MIXERCONTROL_CT_SC_METER_POLLED | MIXERCONTROL_CT_UNITS_BOOLEAN;
		internal const uint MIXERCONTROL_CONTROLTYPE_SIGNEDMETER = MIXERCONTROL_CT_CLASS_METER | MIXERCONTROL_CT_SC_METER_POLLED | MIXERCONTROL_CT_UNITS_SIGNED;
		internal const uint MIXERCONTROL_CONTROLTYPE_PEAKMETER = MIXERCONTROL_CONTROLTYPE_SIGNEDMETER + 1;
		internal const uint MIXERCONTROL_CONTROLTYPE_UNSIGNEDMETER = MIXERCONTROL_CT_CLASS_METER | MIXERCONTROL_CT_SC_METER_POLLED | MIXERCONTROL_CT_UNITS_UNSIGNED;
		internal const uint MIXERCONTROL_CONTROLTYPE_BOOLEAN = MIXERCONTROL_CT_CLASS_SWITCH | MIXERCONTROL_CT_SC_SWITCH_BOOLEAN | MIXERCONTROL_CT_UNITS_BOOLEAN;
		internal const uint MIXERCONTROL_CONTROLTYPE_ONOFF = MIXERCONTROL_CONTROLTYPE_BOOLEAN + 1;
		internal const uint MIXERCONTROL_CONTROLTYPE_MUTE = MIXERCONTROL_CONTROLTYPE_BOOLEAN + 2;
		internal const uint MIXERCONTROL_CONTROLTYPE_MONO = MIXERCONTROL_CONTROLTYPE_BOOLEAN + 3;
		internal const uint MIXERCONTROL_CONTROLTYPE_LOUDNESS = MIXERCONTROL_CONTROLTYPE_BOOLEAN + 4;
		internal const uint MIXERCONTROL_CONTROLTYPE_STEREOENH = MIXERCONTROL_CONTROLTYPE_BOOLEAN + 5;
		internal const uint MIXERCONTROL_CONTROLTYPE_BASS_BOOST = 0x20012277;
		internal const uint MIXERCONTROL_CONTROLTYPE_BUTTON = MIXERCONTROL_CT_CLASS_SWITCH | MIXERCONTROL_CT_SC_SWITCH_BUTTON | MIXERCONTROL_CT_UNITS_BOOLEAN;
		internal const uint MIXERCONTROL_CONTROLTYPE_DECIBELS = MIXERCONTROL_CT_CLASS_NUMBER | MIXERCONTROL_CT_UNITS_DECIBELS;
		internal const uint MIXERCONTROL_CONTROLTYPE_SIGNED = MIXERCONTROL_CT_CLASS_NUMBER | MIXERCONTROL_CT_UNITS_SIGNED;
		internal const uint MIXERCONTROL_CONTROLTYPE_UNSIGNED = MIXERCONTROL_CT_CLASS_NUMBER | MIXERCONTROL_CT_UNITS_UNSIGNED;
		internal const uint MIXERCONTROL_CONTROLTYPE_PERCENT = MIXERCONTROL_CT_CLASS_NUMBER | MIXERCONTROL_CT_UNITS_PERCENT;
		internal const uint MIXERCONTROL_CONTROLTYPE_SLIDER = MIXERCONTROL_CT_CLASS_SLIDER | MIXERCONTROL_CT_UNITS_SIGNED;
		internal const uint MIXERCONTROL_CONTROLTYPE_PAN = MIXERCONTROL_CONTROLTYPE_SLIDER + 1;
		internal const uint MIXERCONTROL_CONTROLTYPE_QSOUNDPAN = MIXERCONTROL_CONTROLTYPE_SLIDER + 2;
		internal const uint MIXERCONTROL_CONTROLTYPE_FADER = MIXERCONTROL_CT_CLASS_FADER | MIXERCONTROL_CT_UNITS_UNSIGNED;
		internal const uint MIXERCONTROL_CONTROLTYPE_VOLUME = MIXERCONTROL_CONTROLTYPE_FADER + 1;
		internal const uint MIXERCONTROL_CONTROLTYPE_BASS = MIXERCONTROL_CONTROLTYPE_FADER + 2;
		internal const uint MIXERCONTROL_CONTROLTYPE_TREBLE = MIXERCONTROL_CONTROLTYPE_FADER + 3;
		internal const uint MIXERCONTROL_CONTROLTYPE_EQUALIZER = MIXERCONTROL_CONTROLTYPE_FADER + 4;
		internal const uint MIXERCONTROL_CONTROLTYPE_SINGLESELECT = MIXERCONTROL_CT_CLASS_LIST | MIXERCONTROL_CT_SC_LIST_SINGLE | MIXERCONTROL_CT_UNITS_BOOLEAN;
		internal const uint MIXERCONTROL_CONTROLTYPE_MUX = MIXERCONTROL_CONTROLTYPE_SINGLESELECT + 1;
		internal const uint MIXERCONTROL_CONTROLTYPE_MULTIPLESELECT = MIXERCONTROL_CT_CLASS_LIST | MIXERCONTROL_CT_SC_LIST_MULTIPLE | MIXERCONTROL_CT_UNITS_BOOLEAN;
		internal const uint MIXERCONTROL_CONTROLTYPE_MIXER = MIXERCONTROL_CONTROLTYPE_MULTIPLESELECT + 1;
		internal const uint MIXERCONTROL_CONTROLTYPE_MICROTIME = MIXERCONTROL_CT_CLASS_TIME | MIXERCONTROL_CT_SC_TIME_MICROSECS | MIXERCONTROL_CT_UNITS_UNSIGNED;
		internal const uint MIXERCONTROL_CONTROLTYPE_MILLITIME = MIXERCONTROL_CT_CLASS_TIME | MIXERCONTROL_CT_SC_TIME_MILLISECS | MIXERCONTROL_CT_UNITS_UNSIGNED;
		/// <summary>
		/// Both selectors read dwControl of MIXERLINECONTROLS, as a control ID for ONEBYID and as a
		/// control type for ONEBYTYPE.
		/// </summary>
		internal const uint MIXER_GETLINECONTROLSF_ONEBYID = 0x00000001;
		internal const uint MIXER_GETLINECONTROLSF_ONEBYTYPE = 0x00000002;
		/// <summary>
		/// Both value flags are zero, so plain get and set calls move control values; LISTTEXT
		/// instead reads item names.
		/// </summary>
		internal const uint MIXER_SETCONTROLDETAILSF_VALUE = 0x00000000;
		internal const uint MIXER_GETCONTROLDETAILSF_VALUE = 0x00000000;
		internal const uint MIXER_GETCONTROLDETAILSF_LISTTEXT = 0x00000001;
		/// <summary>
		/// Format tag for uncompressed PCM. For PCM the block alignment is channels times bits per
		/// sample divided by 8 and the average byte rate is sample rate times block alignment, e.g.
		/// 44100 Hz stereo 16-bit gives nBlockAlign 4 and nAvgBytesPerSec 176400.
		/// </summary>
		internal const ushort WAVE_FORMAT_PCM = 1;
		/// <summary>
		/// No notification from the driver; the caller then learns that a buffer is done only by
		/// checking its header flags.
		/// </summary>
		internal const uint CALLBACK_NULL = 0x00000000;
		/// <summary>
		/// Equal to zero, so read-only access is also what mmioOpen gets when no access flag is
		/// given.
		/// </summary>
		internal const uint MMIO_READ = 0x00000000;
		internal const uint MMIO_FINDRIFF = 0x00000020;
		internal const uint MMIO_FINDCHUNK = 0x00000010;
		/// <summary>
		/// WAVEHDR.dwFlags bits marking the first and last buffer of a loop; the loop count comes
		/// from dwLoops of the first buffer, and a single buffer may carry both bits to loop on its
		/// own.
		/// </summary>
		internal const uint WHDR_BEGINLOOP = 0x00000004;
		internal const uint WHDR_ENDLOOP = 0x00000008;
		/// <summary>
		/// Message passed as uMsg to a function callback when the driver has finished with a
		/// buffer; Param1 then carries the address of that buffer's WAVEHDR.
		/// </summary>
		internal const int MM_WOM_DONE = 0x3BD;
		/// <summary>
		/// Callback kinds for waveOutOpen; CALLBACK_FUNCTION makes the driver call the
		/// MessageCallBackDelegate passed as dwCallback.
		/// </summary>
		internal const uint CALLBACK_WINDOW = 0x00010000;
		internal const uint CALLBACK_FUNCTION = 0x00030000;

		#endregion

		#region Internal Delegates

		/// <summary>
		/// Signature of the function callback given to WaveOutOpen: hwo is the device handle, uMsg
		/// a message such as MM_WOM_DONE, dwInstance the callbackinstance given when opening, and
		/// Param1 and Param2 message-specific values. It may run on a thread other than the one
		/// that opened the device, so state it shares needs synchronisation.
		/// </summary>
		internal delegate void MessageCallBackDelegate
			(
			IntPtr hwo,
			uint uMsg,
			uint dwInstance,
			uint Param1,
			uint Param2
			);

		#endregion

		#region Internal Types

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms712803.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MIXERCAPS
		{
			/// <summary>
			/// Manufacturer and product IDs and driver version, then the device name as a fixed
			/// field of 32 characters; with CharSet.Auto the name uses the same character width as
			/// the wide entry points the CharSet.Auto imports bind to.
			/// </summary>
			internal UInt16 wMid;
			internal UInt16 wPid;
			internal uint vDriverVersion;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string szPname;
			/// <summary>
			/// cDestinations is the number of destination lines; MIXER_GETLINEINFOF_DESTINATION
			/// accepts dwDestination from 0 to that count minus one.
			/// </summary>
			internal uint fdwSupport;
			internal uint cDestinations;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms713724.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MIXERCONTROL
		{
			/// <summary>
			/// Field order and sizes must match the native structure exactly, since records are
			/// laid out back to back in the buffer filled by MixerGetLineControls; cbStruct gives
			/// one record's size, the same value as MIXERLINECONTROLS.cbmxctrl.
			/// </summary>
			internal uint cbStruct;
			internal uint dwControlID;
			/// <summary>
			/// dwControlType holds one of the MIXERCONTROL_CONTROLTYPE_* codes, and cMultipleItems
			/// the item count of a list control, which sizes the details buffer for get and set.
			/// </summary>
			internal uint dwControlType;
			internal uint fdwControl;
			internal uint cMultipleItems;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
			public string szShortName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			internal string szName;
			/// <summary>
			/// lMinimum and lMaximum fill the first two 32-bit words of the native bounds area and
			/// reserved the remaining ten words of bounds and metrics, so the marshaled size equals
			/// the native one; for a fader they hold the value range.
			/// </summary>
			internal uint lMinimum;
			internal uint lMaximum;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			internal uint[] reserved;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms714724.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MIXERCONTROLDETAILS
		{
			/// <summary>
			/// cChannels is how many channel values the buffer holds, where 1 reads or sets all
			/// channels as one value; cMultipleItems is the list item count or 0 for other
			/// controls.
			/// </summary>
			internal uint cbStruct;
			internal uint dwControlID;
			internal uint cChannels;
			internal uint cMultipleItems;
			internal uint cbDetails;
			public IntPtr paDetails;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms714726.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MIXERCONTROLDETAILS_LISTTEXT
		{
			/// <summary>
			/// One record per list item; dwParam1 carries the line ID of the item's source line for
			/// a MUX or mixer control, and szname its display name of up to 64 characters.
			/// </summary>
			internal uint dwParam1;
			internal uint dwParam2;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string szname;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms714729.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MIXERCONTROLDETAILS_UNSIGNED
		{
			/// <summary>
			/// One unsigned value per channel in the paDetails buffer, e.g. a fader position within
			/// the control's lMinimum to lMaximum range.
			/// </summary>
			internal uint dwValue;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms712811.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MIXERLINE
		{
			/// <summary>
			/// cbStruct must hold the marshaled size before every lookup; dwDestination and
			/// dwSource are indexes, not IDs.
			/// </summary>
			internal uint cbStruct;
			internal uint dwDestination;
			internal uint dwSource;
			/// <summary>
			/// dwLineID is what MIXERLINECONTROLS.dwLineID needs when asking for this line's
			/// controls.
			/// </summary>
			internal uint dwLineID;
			internal uint fdwLine;
			internal uint dwUser;
			internal uint dwComponentType;
			internal uint cChannels;
			/// <summary>
			/// cConnections is the number of source lines of a destination, usable as dwSource from
			/// 0 to that count minus one; cControls is the number of controls on the line.
			/// </summary>
			internal uint cConnections;
			internal uint cControls;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
			public string szShortName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string szName;
			/// <summary>
			/// Describes the device the line is bound to, and is read as input with
			/// MIXER_GETLINEINFOF_TARGETTYPE.
			/// </summary>
			public TARGET target;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms714418.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MIXERLINECONTROLS
		{
			internal uint cbStruct;
			internal uint dwLineID;
			internal uint dwControl;
			internal uint cControls;
			/// <summary>
			/// cbmxctrl must be the marshaled size of one MIXERCONTROL so the native side can step
			/// through the buffer record by record.
			/// </summary>
			internal uint cbmxctrl;
			internal IntPtr pamxctrl;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/ms707392.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MMCKINFO
		{
			/// <summary>
			/// ckid and fccType are FOURCC codes as made by MmioStringToFourCC; cksize is the
			/// chunk's data length without its 8-byte header and dwDataOffset the file offset where
			/// that data starts, both set by MmioDescend.
			/// </summary>
			internal uint ckid;
			internal uint cksize;
			internal uint fccType;
			internal uint dwDataOffset;
			internal uint dwFlags;
		}

		/// <summary>
		/// This data structure is used by the Unified Multimedia Input/Output (UMMIO) 
		/// functions to get or set the status and configuration of an opened file. 
		/// </summary>
		/// <see cref="http://msdn2.microsoft.com/en-us/library/aa914804.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct MMIOINFO
		{
			/// <summary>Flags (see Remarks for a list of possible values).</summary>
			internal uint dwFlags;
			/// <summary>FOURCC identifier of the I/O procedure to use, or zero to use the I/O procedure that handles the storage system.</summary>
			internal uint fccIOProc;
			/// <summary>Pointer to the I/O procedure to use, or NULL to specify that the I/O procedure is identified by the fccIOProc member.</summary>
			internal uint pIOProc;
			/// <summary>If an error occurs when using the storage system I/O procedure, this member indicates the error return value from that procedure.</summary>
			internal uint wErrorRet;
			/// <summary>Handle to the task that owns the file.  If No task owns the file, specify NULL.</summary>
			internal uint hTask;
			/// <summary>Size of the I/O buffer, in bytes.</summary>
			internal uint cchBuffer;
			/// <summary>Pointer to I/O buffer, or null if there is no buffer.</summary>
			public string pchBuffer;
			/// <summary>Pointer to the next location in the buffer to be read or written.</summary>
			public string pchNext;
			/// <summary>Pointer to the position in the buffer where the call to the mmioRead function should stop reading.</summary>
			public string pchEndRead;
			/// <summary>Pointer to the position in the buffer where the call to the mmioWrite function should stop writing.</summary>
			public string pchEndWrite;
			/// <summary>For buffered I/O, the offset of the I/O buffer, relative to the HPSZ pseudo-segment, or segment data.</summary>
			internal uint lBufOffset;
			/// <summary>On input, this member is the seek position hardware file. The 	I/O procedure uses this value to seek to a specified location in the file. After a call to the 	mmioSeek function, this member contains the new seek position in the file.</summary>
			internal uint lDiskOffset;
			/// <summary>When opening a RIFF file with the MMIO_FINDLIST or MMIO_FINDRIFF flag, this member is set to contain the FOURCC of the last list or RIFF chunk found.</summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			internal uint[] adwInfo;
			/// <summary>
			/// Reserved words that keep the fields after them at their native offsets.
			/// </summary>
			internal uint dwReserved1;
			internal uint dwReserved2;
			/// <summary>Handle to the file. This member is set by the mmioOpen function. You need not change the value of this member.</summary>
			internal uint hmmio;
		}

		/// <summary>
		/// Target object. Used in MIXERLINE.
		/// </summary>
		/// <see href="http://msdn2.microsoft.com/en-us/library/ms711526.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct TARGET
		{
			/// <summary>
			/// dwType names the kind of device the line targets and dwDeviceID its device ID of
			/// that kind; the remaining fields mirror that device's capability record.
			/// </summary>
			internal uint dwType;
			internal uint dwDeviceID;
			internal UInt16 wMid;
			internal UInt16 wPid;
			internal uint vDriverVersion;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string szPname;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/dd743866.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct WAVEFORMATEX
		{
			/* format type */
			public short wFormatTag;
			/* number of channels (i.e. mono, stereo...) */
			public short nChannels;
			/* sample rate */
			public int nSamplesPerSec;
			/* for buffer estimation */
			public int nAvgBytesPerSec;
			/* block size of data */
			public short nBlockAlign;
			/* Number of bits per sample of mono data */
			public short wBitsPerSample;
			/* The count in bytes of the size of extra information (after cbSize) */
			public short cbSize;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/dd743866.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct WAVEHDR
		{
			/// <summary>Pointer to locked data block.</summary>
			public IntPtr lpData;
			/// <summary>Length of data buffer.</summary>
			internal uint dwBufferLength;
			/// <summary>When the header is used in input, specifies how much data is in the buffer.</summary>
			internal uint dwBytesRecorded;
			/// <summary>User data.</summary>
			internal uint dwUser;
			/// <summary>
			/// dwFlags carries WHDR_* bits set by the caller, such as the loop markers, plus status
			/// bits set by the driver as the buffer is prepared, queued and done; dwLoops is the
			/// loop count, read from the buffer marked WHDR_BEGINLOOP.
			/// </summary>
			internal uint dwFlags;
			internal uint dwLoops;
			/// <summary>
			/// Used by the driver, not by the caller.
			/// </summary>
			internal uint lpNext;
			internal uint Reserved;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/dd743867.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct WAVEINCAPS
		{
			/// <summary>
			/// Same leading layout as WAVEOUTCAPS: IDs, driver version and a 32-character device
			/// name; dwFormats is a bit mask of the standard formats the device supports and
			/// wChannels is 1 for mono or 2 for stereo.
			/// </summary>
			internal UInt16 wMid;
			internal UInt16 wPid;
			internal uint vDriverVersion;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string szPname;
			internal uint dwFormats;
			internal ushort wChannels;
			internal ushort wReserved1;
		}

		/// <see href="http://msdn2.microsoft.com/en-us/library/dd743872.aspx" />
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct WAVEOUTCAPS
		{
			internal UInt16 wMid;
			internal UInt16 wPid;
			internal uint vDriverVersion;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string szPname;
			internal uint dwFormats;
			internal ushort wChannels;
			internal ushort wReserved1;
			/// <summary>
			/// Bit mask of optional playback features such as volume or pitch control, present only
			/// in the output record.
			/// </summary>
			internal uint dwSupport;
		}

		#endregion
	}
}
