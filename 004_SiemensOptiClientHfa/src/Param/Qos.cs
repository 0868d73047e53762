namespace Siemens.OptiClient.Hfa.Param
{
	using Siemens.OptiClient.Serialization;

	/// <summary>Parameters for QoS.</summary>
	public class Qos
	{
		/// <summary>Use QoS, even if the OS is 2000/XP?</summary>
		private bool m_bUseOnWin2k = false;

		/// <summary>Use QoS, even if the OS is 2000/XP?</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public bool UseOnWin2k
		{
			// These two flags are saved per machine for all users, while the layer objects use
			// Machine storage.
			get { return m_bUseOnWin2k; }
			set { m_bUseOnWin2k = value; }
		}


		/// <summary>Change QoS parameters automatically?</summary>
		private bool m_bChange = false;

		/// <summary>Change QoS parameters automatically?</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public bool Change
		{
			get { return m_bChange; }
			set { m_bChange = value; }
		}


		/// <summary>QoS for layer 2.</summary>
		private Layer2 m_paramLayer2 = new Layer2();

		/// <summary>QoS for layer 2.</summary>
		[Serialize(StorageRelevancy.Machine)]
		public Layer2 Layer2
		{
			// Created once with no setter, so the stored values are applied to this same instance.
			get { return m_paramLayer2; }
		}
		

		/// <summary>QoS for layer 3.</summary>
		private Layer3 m_paramLayer3 = new Layer3();

		/// <summary>QoS for layer 3.</summary>
		[Serialize(StorageRelevancy.Machine)]
		public Layer3 Layer3
		{
			get { return m_paramLayer3; }
		}
	}


	/// <summary>Layer 2 Qos parameters.</summary>
	public class Layer2
	{
		/// <summary>Identifier for call signalling.</summary>
		private int m_iCallSignalling = 0;

		/// <summary>Identifier for call signalling.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public int CallSignalling
		{
			get { return m_iCallSignalling; }
			// Values are clamped to 0..7 instead of rejected: -3 stores 0, 9 stores 7.
			set {
				if (value < 0) {
					m_iCallSignalling = 0;
				} else if (value > 7) {
					m_iCallSignalling = 7;
				} else {
					m_iCallSignalling = value;
				}
			}
		}


		/// <summary>Identifier for voice payload.</summary>
		private int m_iVoicePayload = 0;

		/// <summary>Identifier for voice payload.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public int VoicePayload
		{
			get { return m_iVoicePayload; }
			// Same 0..7 clamping as CallSignalling.
			set {
				if (value < 0) {
					m_iVoicePayload = 0;
				} else if (value > 7) {
					m_iVoicePayload = 7;
				} else {
					m_iVoicePayload = value;
				}
			}
		}

		/// <summary>Mark the packets?</summary>
		private bool m_bPacketMark = false;

		/// <summary>Mark the packets?</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public bool PacketMark
		{
			get { return m_bPacketMark; }
			set { m_bPacketMark = value; }
		}
	}
	

	/// <summary>Layer 3 Qos parameters.</summary>
	public class Layer3
	{
		/// <summary>Identifier for call signalling.</summary>
		private int m_iCallSignalling = 0;

		/// <summary>Identifier for call signalling.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public int CallSignalling
		{
			get { return m_iCallSignalling; }
			set {
				// Only the listed codes are kept. Any other value, 11 for example, silently
				// becomes 0, which is also the default.
				switch (value) {
					case 10:
					case 12:
					case 14:
					case 18:
					case 20:
					case 22:
					case 26:
					case 28:
					case 30:
					case 34:
					case 36:
					case 38:
					case 46:
					case 56:
						m_iCallSignalling = value;
						break;

					default:
						m_iCallSignalling = 0;
						break;
				}
			}
		}


		/// <summary>Identifier for voice payload.</summary>
		private int m_iVoicePayload = 0;

		/// <summary>Identifier for voice payload.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public int VoicePayload
		{
			get { return m_iVoicePayload; }
			set {
				// Same allowed list as CallSignalling; an unlisted value stores 0 without raising
				// an error.
				switch (value) {
					case 10:
					case 12:
					case 14:
					case 18:
					case 20:
					case 22:
					case 26:
					case 28:
					case 30:
					case 34:
					case 36:
					case 38:
					case 46:
					case 56:
						m_iVoicePayload = value;
						break;

					default:
						m_iVoicePayload = 0;
						break;
				}
			}
		}


		/// <summary>Mark the packets?</summary>
		private bool m_bPacketMark = false;

		/// <summary>Mark the packets?</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public bool PacketMark
		{
			get { return m_bPacketMark; }
			set { m_bPacketMark = value; }
		}
	}
}
