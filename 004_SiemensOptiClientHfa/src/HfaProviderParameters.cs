namespace Siemens.OptiClient.Hfa
{
	using System;
	using Siemens.Collections.Generic;
	using Siemens.OptiClient.Hfa.Param;
	using Siemens.OptiClient.PhoneProviderUtils.Hlm;
	using Siemens.OptiClient.Serialization;

	/// <summary>Parameters for phone devices using the HFA interface.</summary>
	public class HfaProviderParameters : HlmProviderParameters
	{
		/// <summary>Parameters for the HFA device.</summary>
		private Param.Device m_paramHfaDevice = new Param.Device();

		/// <summary>Parameters for the HFA device.</summary>
		[Serialize(StorageRelevancy.LocalFile)]
		public Param.Device HfaDevice
		{
			get { return m_paramHfaDevice; }
			set { m_paramHfaDevice = value; }
		}

		/// <summary>Connection of the phone to the system: address, number, password.</summary>
		private Param.Connection m_paramConnection = new Param.Connection();

		/// <summary>Connection of the phone to the system.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public Param.Connection Connection
		{
			get { return m_paramConnection; }
		}

		/// <summary>Dialing rules and forwards of the system.</summary>
		private Pbx m_paramPbx = new Pbx();

		/// <summary>Dialing rules and forwards of the system.</summary>
		[Serialize(StorageRelevancy.IndirectConfig)]
		public Pbx Pbx
		{
			get { return m_paramPbx; }
		}

		/// <summary>Port ranges of the phone.</summary>
		private Ports m_paramPorts = new Ports();

		/// <summary>Port ranges of the phone.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public Ports Ports
		{
			get { return m_paramPorts; }
		}

		/// <summary>Quality of service marks of the phone.</summary>
		private Qos m_paramQos = new Qos();

		/// <summary>Quality of service marks of the phone.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public Qos Qos
		{
			get { return m_paramQos; }
		}

		/// <summary>VPN of the phone.</summary>
		private Vpn m_paramVpn = new Vpn();

		/// <summary>VPN of the phone.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public Vpn Vpn
		{
			get { return m_paramVpn; }
		}

		/// <summary>Memory to save the user keypad parameters.</summary>
		private Keypad m_paramKeypad = new Keypad();

		/// <summary>Parameters for the keypad.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public Keypad Keypad
		{
			get { return m_paramKeypad; }
			set { m_paramKeypad = value; }
		}

		/// <summary>Adds a label to be displayed on the screen.</summary>
		/// <param name="sUserText">Text to display.</param>
		/// <param name="iCol">Column of the keypad position (0 based).</param>
		/// <param name="iRow">Row of the keypad position (0 based).</param>
		/// <param name="iLayer">Usage layer (0 based).</param>
		/// <returns>The label for the key at the specified position.</returns>
		public Key AddLabel(string sUserText, int iCol, int iRow, int iLayer)
		{
			// Reuse an existing label first, so the Add below never meets a duplicate location key
			// and the given text is ignored when a label already exists.
			Key paramKey = GetLabel(iCol, iRow, iLayer);

			if (paramKey != null) {
				return paramKey;
			}

			// Stored keys count from 1 while callers pass 0-based positions; this shift must match
			// the one in GetLabel or lookups miss.
			iRow += 1;
			iCol += 1;
			iLayer += 1;

			// Layer, then column, then row: position (col 2, row 0, layer 0) becomes "l1c3r1".
			string sLocation = string.Format("l{0}c{1}r{2}", iLayer, iCol, iRow);

			paramKey = new Key();
			paramKey.UserText = sUserText;

			((Dictionary<string, Key>)m_paramKeypad.Keys).Add(sLocation, paramKey);

			return paramKey;
		}

		/// <summary>Retrieves a label for a key at a specific position.</summary>
		/// <param name="iCol">Column of the keypad position (0 based).</param>
		/// <param name="iRow">Row of the keypad position (0 based).</param>
		/// <param name="iLayer">Usage layer (0 based).</param>
		/// <returns>The label for the key or <code>null</code> if there is no
		/// label for the specified position.</returns>
		public Key GetLabel(int iCol, int iRow, int iLayer)
		{
			// Same 1-based shift and key format as AddLabel, so both build identical location
			// keys.
			iRow += 1;
			iCol += 1;
			iLayer += 1;

			string sLocation = string.Format("l{0}c{1}r{2}", iLayer, iCol, iRow);

			// Returns null rather than throwing when the position has no label.
			if (m_paramKeypad.Keys.Contains(sLocation)) {
				return ((Dictionary<string, Key>)m_paramKeypad.Keys)[sLocation];
			}

			return null;
		}
	}
}
