using System;
using System.Runtime.InteropServices;
using Siemens.Diagnostics;
using Siemens.OptiClient.Dlc.Audio;

namespace Siemens.Audio
{
	/// <summary>
	/// A line of a mixer device (a destination or one of its sources) with its volume and mute
	/// controls, read and set through the mixer.
	/// </summary>
	public class Control
	{
		private uint m_uDeviceID;
		private uint m_uComponentType;
		private string m_sControlName = "";
		private uint m_uLineID;
		private uint m_uLineSource;
		private int m_iIndex;
		private int m_iMaxVolume = 65535;
		private int m_iMinVolume = 0;

		/// <summary>
		/// Creator
		/// </summary>
		public Control() { }

		/// <summary>Mixer device the line belongs to.</summary>
		public uint DeviceID { get { return m_uDeviceID; } set { m_uDeviceID = value; } }
		/// <summary>Component type of the line (MIXERLINE_COMPONENTTYPE_*).</summary>
		public uint ComponentType { get { return m_uComponentType; } set { m_uComponentType = value; } }
		/// <summary>Name of the line.</summary>
		public string ControlName { get { return m_sControlName; } set { m_sControlName = value; } }
		/// <summary>Mixer id of the line.</summary>
		public uint LineID { get { return m_uLineID; } set { m_uLineID = value; } }
		/// <summary>Source index of the line within its destination.</summary>
		public uint LineSource { get { return m_uLineSource; } set { m_uLineSource = value; } }
		/// <summary>Source number the line was read with.</summary>
		public int Index { get { return m_iIndex; } set { m_iIndex = value; } }
		/// <summary>Upper end of the volume range.</summary>
		public int MaxVolume { get { return m_iMaxVolume; } set { m_iMaxVolume = value; } }
		/// <summary>Lower end of the volume range.</summary>
		public int MinVolume { get { return m_iMinVolume; } set { m_iMinVolume = value; } }

		/// <summary>
		/// The level a line starts with before one is known: the middle of the volume range.
		/// </summary>
		public int DefaultVolume
		{
			get { return m_iMinVolume + (m_iMaxVolume - m_iMinVolume) / 2; }
		}

		/// <summary>
		/// The line has a volume control.
		/// </summary>
		public virtual bool HasVolume
		{
			get { API.MIXERCONTROL control; return GetControl(API.MIXERCONTROL_CONTROLTYPE_VOLUME, out control); }
		}

		/// <summary>
		/// The line has a mute control.
		/// </summary>
		public virtual bool HasMute
		{
			get { API.MIXERCONTROL control; return GetControl(API.MIXERCONTROL_CONTROLTYPE_MUTE, out control); }
		}

		/// <summary>
		/// Volume of the line; a value outside MinVolume..MaxVolume is set to the nearest end.
		/// </summary>
		public virtual int Volume
		{
			get { return (int)GetValue(API.MIXERCONTROL_CONTROLTYPE_VOLUME); }
			set { SetValue(API.MIXERCONTROL_CONTROLTYPE_VOLUME, (uint)Math.Max(m_iMinVolume, Math.Min(m_iMaxVolume, value))); }
		}

		/// <summary>
		/// The line is muted.
		/// </summary>
		public virtual bool Mute
		{
			get { return GetValue(API.MIXERCONTROL_CONTROLTYPE_MUTE) != 0; }
			set { SetValue(API.MIXERCONTROL_CONTROLTYPE_MUTE, value ? 1u : 0u); }
		}

		/// <summary>
		/// Upper end of the line's volume control.
		/// </summary>
		public int GetMaximumVolume()
		{
			API.MIXERCONTROL control;
			return GetControl(API.MIXERCONTROL_CONTROLTYPE_VOLUME, out control) ? (int)control.lMaximum : m_iMaxVolume;
		}

		/// <summary>
		/// Lower end of the line's volume control.
		/// </summary>
		public int GetMinimumVolume()
		{
			API.MIXERCONTROL control;
			return GetControl(API.MIXERCONTROL_CONTROLTYPE_VOLUME, out control) ? (int)control.lMinimum : m_iMinVolume;
		}

		/// <summary>
		/// Reads the line's control of the given type; false when the line has none.
		/// </summary>
		private bool GetControl(uint uControlType, out API.MIXERCONTROL control)
		{
			API.MIXERLINECONTROLS mlc = new API.MIXERLINECONTROLS();
			mlc.cbStruct = (uint)Marshal.SizeOf(typeof(API.MIXERLINECONTROLS));
			mlc.dwLineID = LineID;
			mlc.dwControl = uControlType;
			mlc.cControls = 1;
			mlc.cbmxctrl = (uint)Marshal.SizeOf(typeof(API.MIXERCONTROL));
			mlc.pamxctrl = Marshal.AllocHGlobal((int)mlc.cbmxctrl);
			try
			{
				bool bFound = API.MixerGetLineControls(DeviceID, ref mlc, API.MIXER_GETLINECONTROLSF_ONEBYTYPE) == API.MMSYSERR_NOERROR;
				control = bFound ? (API.MIXERCONTROL)Marshal.PtrToStructure(mlc.pamxctrl, typeof(API.MIXERCONTROL)) : new API.MIXERCONTROL();
				return bFound;
			}
			finally
			{
				Marshal.FreeHGlobal(mlc.pamxctrl);
			}
		}

		private uint GetValue(uint uControlType)
		{
			API.MIXERCONTROL control;
			if (!GetControl(uControlType, out control))
				return 0;
			API.MIXERCONTROLDETAILS details = NewDetails(control);
			try
			{
				if (API.MixerGetControlDetails(DeviceID, ref details, API.MIXER_GETCONTROLDETAILSF_VALUE) != API.MMSYSERR_NOERROR)
				{
					if (Trace.Active)
						T.W("Reading control " + control.dwControlID + " of line " + ControlName + " failed");
					return 0;
				}
				return (uint)Marshal.ReadInt32(details.paDetails);
			}
			finally
			{
				Marshal.FreeHGlobal(details.paDetails);
			}
		}

		private void SetValue(uint uControlType, uint uValue)
		{
			API.MIXERCONTROL control;
			if (!GetControl(uControlType, out control))
				return;
			API.MIXERCONTROLDETAILS details = NewDetails(control);
			try
			{
				Marshal.WriteInt32(details.paDetails, (int)uValue);
				if (API.MixerSetControlDetails(DeviceID, ref details, API.MIXER_SETCONTROLDETAILSF_VALUE) != API.MMSYSERR_NOERROR && Trace.Active)
					T.W("Setting control " + control.dwControlID + " of line " + ControlName + " failed");
			}
			finally
			{
				Marshal.FreeHGlobal(details.paDetails);
			}
		}

		/// <summary>
		/// Details for one value of the control, all channels set alike.
		/// </summary>
		private static API.MIXERCONTROLDETAILS NewDetails(API.MIXERCONTROL control)
		{
			API.MIXERCONTROLDETAILS details = new API.MIXERCONTROLDETAILS();
			details.cbStruct = (uint)Marshal.SizeOf(typeof(API.MIXERCONTROLDETAILS));
			details.dwControlID = control.dwControlID;
			details.cChannels = 1;
			details.cbDetails = (uint)Marshal.SizeOf(typeof(API.MIXERCONTROLDETAILS_UNSIGNED));
			details.paDetails = Marshal.AllocHGlobal((int)details.cbDetails);
			return details;
		}
	}
}
