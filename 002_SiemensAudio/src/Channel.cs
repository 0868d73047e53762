using System;
using Siemens.OptiClient.Dlc.Audio;

namespace Siemens.Audio
{
	/// <summary>
	/// This class wrapped the mixer line which belongs to the HardWare
	/// </summary>
	public class Channel : Control
	{
		/// <summary>
		/// Holds the mixer device's product name copied from the capabilities record, so a line can
		/// be matched to the card it belongs to.
		/// </summary>
		String m_TargetName = null;//to store the device name, they name is volume control's target.
		public ControlCollection Controls;
		/// <summary>
		/// Target Name.
		/// </summary>
		public String TargetName { get { return m_TargetName; } set { m_TargetName = value; } }

		/// <summary>
		/// Creator
		/// </summary>
		public Channel() { }

		/// <summary>
		/// Check if this channel has mutiplexer
		/// </summary>
		public virtual bool HasMux
		{
			get
			{
				API.MIXERLINECONTROLS mic = new API.MIXERLINECONTROLS();
				// The mixer call checks these size fields, so both must match the marshalled
				// structures.
				mic.cbStruct = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(API.MIXERLINECONTROLS));
				mic.dwLineID = LineID;
				mic.dwControl = 0x70010001u; //mux control type
				mic.cControls = 1;
				mic.cbmxctrl = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(API.MIXERCONTROL));
				IntPtr mixerControlPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
					System.Runtime.InteropServices.Marshal.SizeOf(typeof(API.MIXERCONTROL)));
				mic.pamxctrl = mixerControlPtr;
				// Flag 2 asks for one control by its type, so a zero return means the line has a
				// mux control; any other result is treated as no mux.
				if (API.MixerGetLineControls(DeviceID, ref mic, 2u) //get one control by type
					!= 0u)
				{
					// The buffer is freed on both paths because only the success or failure of the
					// call is used, never the control data.
					System.Runtime.InteropServices.Marshal.FreeHGlobal(mixerControlPtr);
					return false;
				}
				System.Runtime.InteropServices.Marshal.FreeHGlobal(mixerControlPtr);
				return true;
			}
		}

		/// <summary>
		/// Destination type of this line.
		/// </summary>
		public Destinations Destination
		{
			get
			{
				// A destination line's component type is used directly as the enum value, so this
				// is only meaningful for lines that came from a destination query.
				return (Destinations)ComponentType;
			}
		}
	}
}
