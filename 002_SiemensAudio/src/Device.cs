using System.Collections.Generic;
using System.Runtime.InteropServices;
using Siemens.OptiClient.Dlc.Audio;

namespace Siemens.Audio
{
	/// <summary>
	/// A sound card: its mixer with the destination lines and their sources, and the wave
	/// devices of the same name.
	/// </summary>
	public class Device
	{
		private int m_iApiIndex;
		private string m_sName;
		private string m_sDriverVersion;
		private ChannelCollection m_channels;
		private int m_iWaveInID = -1;
		private int m_iWaveOutID = -1;

		/// <summary>
		/// Reads the mixer device with the given index.
		/// </summary>
		public Device(int iApiIndex)
		{
			API.MIXERCAPS caps = new API.MIXERCAPS();
			API.MixerGetDevCaps((uint)iApiIndex, ref caps, Marshal.SizeOf(typeof(API.MIXERCAPS)));
			m_iApiIndex = iApiIndex;
			m_sName = caps.szPname;
			m_sDriverVersion = (caps.vDriverVersion >> 8) + "." + (caps.vDriverVersion & 0xff);
			m_channels = new ChannelCollection(iApiIndex);

			// The wave devices of a card carry the card's name.
			for (uint i = 0; i < API.WaveInGetNumDevs(); i++)
			{
				API.WAVEINCAPS capsIn = new API.WAVEINCAPS();
				if (API.WaveInGetDevCaps(i, ref capsIn, Marshal.SizeOf(typeof(API.WAVEINCAPS))) == API.MMSYSERR_NOERROR && capsIn.szPname == m_sName)
				{
					m_iWaveInID = (int)i;
					break;
				}
			}
			for (uint i = 0; i < API.WaveOutGetNumDevs(); i++)
			{
				API.WAVEOUTCAPS capsOut = new API.WAVEOUTCAPS();
				if (API.WaveOutGetDevCaps(i, ref capsOut, Marshal.SizeOf(typeof(API.WAVEOUTCAPS))) == API.MMSYSERR_NOERROR && capsOut.szPname == m_sName)
				{
					m_iWaveOutID = (int)i;
					break;
				}
			}
		}

		/// <summary>Index of the mixer device.</summary>
		public int ApiIndex { get { return m_iApiIndex; } }
		/// <summary>Product name of the card.</summary>
		public string Name { get { return m_sName; } }
		/// <summary>Driver version as "major.minor".</summary>
		public string DriverVersion { get { return m_sDriverVersion; } }
		/// <summary>The mixer's destination lines.</summary>
		public ChannelCollection Channels { get { return m_channels; } }
		/// <summary>Wave-in device of the card; -1 for none.</summary>
		public int WaveInID { get { return m_iWaveInID; } }
		/// <summary>Wave-out device of the card; -1 for none.</summary>
		public int WaveOutID { get { return m_iWaveOutID; } }

		/// <summary>
		/// The destination line of the given type; null when the card has none.
		/// </summary>
		public Channel GetChannel(Destinations eDestination)
		{
			for (int i = 0; i < m_channels.Count; i++)
			{
				if (m_channels[i].Destination == eDestination)
					return m_channels[i];
			}
			return null;
		}

		public override string ToString()
		{
			return m_sName;
		}

		/// <summary>
		/// The sound cards of the machine.
		/// </summary>
		public static Device[] GetDevices()
		{
			List<Device> devices = new List<Device>();
			uint uCount = API.MixerGetNumDevs();
			for (int i = 0; i < uCount; i++)
			{
				devices.Add(new Device(i));
			}
			return devices.ToArray();
		}

		/// <summary>Number of wave-in devices.</summary>
		public static int WaveInGetNumDevs()
		{
			return (int)API.WaveInGetNumDevs();
		}

		/// <summary>Number of wave-out devices.</summary>
		public static int WaveOutGetNumDevs()
		{
			return (int)API.WaveOutGetNumDevs();
		}
	}
}
