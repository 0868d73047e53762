using System;

namespace Siemens.OptiClient.Hfa
{
	/// <summary>
	/// Structure and constants for protocol FMI 4.1
	/// </summary>
	internal class XContainer
	{
		/// <summary>
		/// C++ global constants, Addon Layer - Keymodule, <see cref="Siemens.OptiClient.Audio.ICAudioAddon"/> implementation 
		/// </summary>
		/// <remarks>see FMI Version 3.7</remarks> 
		internal const byte CMD_KB_KEY			= 0x40; //64
		/// <summary>C++ global constants, Addon Layer - Keymodule, <see cref="Siemens.OptiClient.Audio.ICAudioAddon"/> implementation</summary>
		/// <remarks>see FMI Version 3.7</remarks> 
		internal const byte CMD_X_CONTAINER		= 0x7E; //126


		//---------- start of uplink 
		
		/// <summary>
		/// Command for indicating events to HFA 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte X_STATUS_IND		= 0x59; //89
		/// <summary>
		/// Command for UP-Container 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte X_LINE_STATUS_IND	= 0x60; //96

		/// <summary>
		/// Mask to show if it is a call leg (no conference call) (1111 1000)
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte X_CALLLEG_MASK		= 0xF8; //11111000
		/// <summary>
		/// Mask to extract the call leg type (0000 0111)
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte X_TONI_MASK			= 0x07; // 00000111

		/// <summary>
		/// UP Container: feature request
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XUPCONT_FEATURE_ACTIVATE	= 18;	//0x12
		/// <summary>
		/// Request for Feature Protokoll Data after Line register
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XUPCONT_FPDATAREQ			= 19; //0x13
		/// <summary>
		/// UP Container: TAPI service provider indication
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XUPCONT_TSP_STATUS_IND		= 42; //0x2A
		/// <summary>
		/// TAPI Session Indication (0 or <see href="#TSP_STATUS_IND_HEARTBEAT_RESPONSE"/>)
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte TSP_STATUS_IND_TAPI_STOP			= 0x00; //0000 0000
		/// <summary>
		/// TAPI Session Indication (<see href="#TSP_STATUS_IND_HEARTBEAT_RESPONSE"/> or <see href="#TSP_STATUS_IND_HEARTBEAT_RESPONSE"/>) 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte TSP_STATUS_IND_HEARTBEAT_RESPONSE	= 0x01;	//0000 0001
		/// <summary>
		/// UP Container: HFA DLL start
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XUPCONT_TAPI_INIT			= 254;  // 0xFE hex

		//---------- End of uplink 
		//---------- Start of downlink

		/// <summary>
		/// Command to indicate end of download of a specific phone configuration 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_UPDATE_FINISHED	= 21;
		/// <summary>
		/// Field description for static feature pool
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_SFP_LIST					= 32;
		/// <summary>
		/// Field description for dynamic feature pool
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_DFP_LIST					= 33;
		/// <summary>
		/// Field description for administered feature pool
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_AFP_LIST					= 34;
		/// <summary>
		/// Description of further configuration data 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_FP_DATA_IND				= 35;
		/// <summary>
		/// Organazation name 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_NAME						= 36;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_LINE_KEY_IND				= 37;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_LINE_KEY_EXT				= 38;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_DSS_KEY_IND				= 39;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_DSS_KEY_EXT				= 40;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_LED_STATE_IND				= 41;
		/// <summary>
		/// PBX status indication 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_PBX_STATUS_IND			= 42;
		/// <summary> 
		/// PBX software restart
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte PBX_STATUS_IND_PBXSOFTRESTART		= 0x00;
		/// <summary>
		/// Heartbeat request from PBX 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte PBX_STATUS_IND_HEARTBEAT_REQUEST	= 0x01;
		/// <summary>
		/// Connection lost, heartbeat timeout 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte PBX_STATUS_IND_HEARTBEAT_TIMEOUT	= 0x02;
		/// <summary>
		/// OptiClient sequence monitoring 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte PBX_STATUS_IND_SESSION_DISCONNECTED	= 0x03;
		/// <summary>
		/// Overload on the board 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte PBX_STATUS_IND_PBXOVERLOAD			= 0x04;
		/// <summary>
		/// Overload on the board 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte PBX_STATUS_IND_BOARDOVERLOAD_REFRESH= 0x05;
		/// <remarks>see FMI531</remarks> 
		internal const byte PBX_STATUS_IND_BOARDOVERLOAD_NOREFRESH	= 0x06;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_TAPI_INIT_REJ				= 43;

		/// <remarks>see FMI531</remarks> 
		internal const byte TAPI_INIT_REJ_OVERLOAD				= 0x01;
		/// <remarks>see FMI531</remarks> 
		internal const byte TAPI_INIT_REJ_MAXSYSTEM_SESSIONS	= 0x02;
		/// <remarks>see FMI531</remarks> 
		internal const byte TAPI_INIT_REJ_MAXSESSIONINITS		= 0x03;
		/// <remarks>see FMI531</remarks> 
		internal const byte TAPI_INIT_REJ_STATION_NOTALLOWED_TO_USE_X_MSGS	= 0x04;
		/// <summary>
		/// Command to indicate an updated PUS list information 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_PUS_KEY_IND				= 44;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_PUS_KEY_EXT				= 45;

		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_LANGUAGE_IND				= 47;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_CONFIG_DATA				= 52;
		/// <remarks>see FMI531</remarks> 
		internal const byte XDOWNCONT_LOCAL_APPL_KEYS			= 54;
		//---------- end of downlink

		/// <summary>
		/// Constants for TSX message, see <see cref="XContainer.TAG_TSX_FEATURES"/>
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte TSX_FEATURE_LOWEST					= 1;
		/// <summary>
		/// Constants for TSX message, see <see cref="XContainer.TAG_TSX_FEATURES"/>
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte TSX_FEATURE_HIGHEST					= 144; // after FMI Version 3.7-

		/// <summary> 
		/// number of OptiSet character from 1 to 9 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte OPTISET_CHAR_LANGUAGES				= 9;
		/// <summary>
		/// number of min OptiSet character 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte OPTISET_CHAR_MIN					= 1;
		/// <summary>
		/// number of max OptiSet character 
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte OPTISET_CHAR_MAX					= 8;
		/// <summary>
		/// number of OptiSet characters
		/// </summary>
		/// <remarks>see FMI531</remarks> 
		internal const byte OPTISET_CHAR_SUBSTITUTES			= 8;

		/// <summary>
		/// Contents of a TSX Fetaure Request Message
		/// </summary>
		/// <remarks>see FMI Version 4.1</remarks> 
		internal enum TAG_TSX_FEATURES : byte
		{
			/// <summary>
			/// 0
			/// </summary>
			FEAT_NONE				= 0x00,
			/// <summary>
			/// 1
			/// </summary>
			FEAT_ACC				= 0x01,
			/// <summary>
			/// 2
			/// </summary>
			FEAT_CALLBACK			= 0x02,
			/// <summary>
			/// 3
			/// </summary>
			FEAT_HEADSETIN			= 0x03,
			/// <summary>
			/// 4
			/// </summary>
			FEAT_HEADSETOUT			= 0x04,
			/// <summary>
			/// 5
			/// </summary>
			FEAT_CFW_F_A_A			= 0x05,
			/// <summary>
			/// 6
			/// </summary>
			FEAT_CFW_F_A_C			= 0x06,
			/// <summary>
			/// 7
			/// </summary>
			FEAT_CFW_V__C			= 0x07,	
			/// <summary>
			/// 8
			/// </summary>
			FEAT_CFW_V_A_A			= 0x08,
			/// <summary>
			/// 9
			/// </summary>
			FEAT_CFW_V_B_A			= 0x09,
			/// <summary>
			/// 10
			/// </summary>
			FEAT_CFW_V_NA_A			= 0x0A,
			/// <summary>
			/// 11
			/// </summary>
			FEAT_CFW_V_BNA_A		= 0x0B,		
			/// <summary>
			/// 12
			/// </summary>
			FEAT_PARKSYSTEM			= 0x0C,
			/// <summary>
			/// 13
			/// </summary>
			FEAT_UNPARKSYSTEM		= 0x0D,
			/// <summary>
			/// 14
			/// </summary>
			FEAT_CODECALL_S_SN		= 0x0E,
			/// <summary>
			/// 15
			/// </summary>
			FEAT_PICKUP_DIR			= 0x0F,
			/// <summary>
			/// 16
			/// </summary>
			FEAT_PICKUP_GRP			= 0x10,
			/// <summary>
			/// 17
			/// </summary>
			FEAT_PICKUP_SECCALL		= 0x11,			
			/// <summary>
			/// 18
			/// </summary>
			FEAT_SRVKEY_ON			= 0x12,
			/// <summary>
			/// 19
			/// </summary>
			FEAT_SRVKEY_OFF			= 0x13,
			/// <summary>
			/// 20
			/// </summary>
			FEAT_CLEAR				= 0x14,

			/// <summary>
			/// 21
			/// </summary>
			FEAT_CONF				= 0x15,
			/// <summary>
			/// 22
			/// </summary>
			FEAT_CONF_REM_LP		= 0x16,
			/// <summary>
			/// 23
			/// </summary>
			FEAT_CONF_REM_P1		= 0x17,
			/// <summary>
			/// 24
			/// </summary>
			FEAT_CONF_REM_P2		= 0x18,
			/// <summary>
			/// 25
			/// </summary>
			FEAT_CONF_REM_P3		= 0x19,
			/// <summary>
			/// 26
			/// </summary>
			FEAT_CONF_REM_P4		= 0x1A,
			/// <summary>
			/// 27
			/// </summary>
			FEAT_CONF_REM_P5		= 0x1B,
			/// <summary>
			/// 28
			/// </summary>
			FEAT_CONF_REM_P6		= 0x1C,
			/// <summary>
			/// 29
			/// </summary>
			FEAT_CONF_REM_P7		= 0x1D,
			/// <summary>
			/// 30
			/// </summary>
			FEAT_CONF_REM_P8		= 0x1E,
			/// <summary>
			/// 31
			/// </summary>
			FEAT_CONSULT			= 0x1F,
			/// <summary>
			/// 32
			/// </summary>
			FEAT_TRANSFER			= 0x20,

			/// <summary>
			/// 33
			/// </summary>
			FEAT_COSSWAP_A			= 0x21,
			/// <summary>
			/// 34
			/// </summary>
			FEAT_COSSWAP_C			= 0x22,
			/// <summary>
			/// 35
			/// </summary>
			FEAT_DICT				= 0x23,
			/// <summary>
			/// 36
			/// </summary>
			FEAT_DND_ON				= 0x24,
			/// <summary>
			/// 37
			/// </summary>
			FEAT_DND_OFF			= 0x25,
			/// <summary>
			/// 38
			/// </summary>
			FEAT_MESS_SUMM			= 0x26,
			/// <summary>
			/// 39
			/// </summary>
			FEAT_TOGGLE				= 0x27,
			/// <summary>
			/// 40
			/// </summary>
			FEAT_INTERCOM			= 0x28,
			/// <summary>
			/// 41
			/// </summary>
			FEAT_MBKEY				= 0x29,

			/// <summary>
			/// 42
			/// </summary>
			FEAT_CALLIDENT_ON		= 0x2A,
			/// <summary>
			/// 43
			/// </summary>
			FEAT_RESERVED01			= 0x2B,
			/// <summary>
			/// 44
			/// </summary>
			FEAT_NVKEY_ON			= 0x2C,
			/// <summary>
			/// 45
			/// </summary>
			FEAT_NVKEY_OFF			= 0x2D,
			/// <summary>
			/// 46
			/// </summary>
			FEAT_SECCALL_A			= 0x2E,
			/// <summary>
			/// 47
			/// </summary>
			FEAT_SECCALL_D			= 0x2F,
			/// <summary>
			/// 48
			/// </summary>
			FEAT_OVERRIDE			= 0x30,
			/// <summary>
			/// 49
			/// </summary>
			FEAT_REDIAL				= 0x31,

			/// <summary>
			/// 50
			/// </summary>
			FEAT_SPDIAL_S_GRP1		= 0x32,
			/// <summary>
			/// 51
			/// </summary>
			FEAT_SPDIAL_S_GRP2		= 0x33,
			/// <summary>
			/// 52
			/// </summary>
			FEAT_SPDIAL_S_INDIV		= 0x34,
			/// <summary>
			/// 53
			/// </summary>
			FEAT_MW_ACTIVATE		= 0x35,
			/// <summary>
			/// 54
			/// </summary>
			FEAT_START				= 0x36,
			/// <summary>
			/// 55
			/// </summary>
			FEAT_EMER_DISCONNECT	= 0x37,
			/// <summary>
			/// 56
			/// </summary>
			FEAT_HUNT_START			= 0x38,
			/// <summary>
			/// 57
			/// </summary>
			FEAT_HUNT_STOP			= 0x39,
			/// <summary>
			/// 58
			/// </summary>
			FEAT_TIME				= 0x3A,
			/// <summary>
			/// 59
			/// </summary>
			FEAT_REMINDER			= 0x3B,

			/// <summary>
			/// 60
			/// </summary>
			FEAT_UNI_NGHT_ANS		= 0x3C,
			/// <summary>
			/// 61
			/// </summary>
			FEAT_VOICE_CALLING		= 0x3D,
			/// <summary>
			/// 62
			/// </summary>
			FEAT_VOICE_CALL_PRO_ON	= 0x3E,
			/// <summary>
			/// 63
			/// </summary>
			FEAT_VOICE_CALL_PRO_OFF = 0x3F,
			/// <summary>
			/// 64
			/// </summary>
			FEAT_UNPARKGROUP		= 0x40,
			/// <summary>
			/// 65
			/// </summary>
			FEAT_PARKGROUP			= 0x41,
			/// <summary>
			/// 66
			/// </summary>
			FEAT_SEC_INT1_ON		= 0x42,
			/// <summary>
			/// 67
			/// </summary>
			FEAT_SEC_INT1_OFF		= 0x43,
			/// <summary>
			/// 68
			/// </summary>
			FEAT_SEC_INT2_ON		= 0x44,
			/// <summary>
			/// 69
			/// </summary>
			FEAT_SEC_INT2_OFF		= 0x45,

			/// <summary>
			/// 70
			/// </summary>
			FEAT_SEC_INT3_ON		= 0x46,
			/// <summary>
			/// 71
			/// </summary>
			FEAT_SEC_INT3_OFF		= 0x47,
			/// <summary>
			/// 72
			/// </summary>
			FEAT_SEC_INT4_ON		= 0x48,
			/// <summary>
			/// 73
			/// </summary>
			FEAT_SEC_INT4_OFF		= 0x49,
			/// <summary>
			/// 74
			/// </summary>
			FEAT_SEC_SUB_ON			= 0x4A,
			/// <summary>
			/// 75
			/// </summary>
			FEAT_SEC_SUB_OFF		= 0x4B,
			/// <summary>
			/// 76
			/// </summary>
			FEAT_NAME_DSP_A			= 0x4C,
			/// <summary>
			/// 77
			/// </summary>
			FEAT_NAME_DSP_D			= 0x4D,
			/// <summary>
			/// 78
			/// </summary>
			FEAT_RESERVED02			= 0x4E,
			/// <summary>
			/// 79
			/// </summary>
			FEAT_CODECALL_S_A		= 0x4F,
	
			/// <summary>
			/// 80
			/// </summary>
			FEAT_CODECALL_M_SN		= 0x50,
			/// <summary>
			/// 81
			/// </summary>
			FEAT_CODECALL_M_SU		= 0x51,
			/// <summary>
			/// 82
			/// </summary>
			FEAT_CODECALL_M_A		= 0x52,
			/// <summary>
			/// 83
			/// </summary>
			FEAT_CODECALL_S_SC		= 0x53,
			/// <summary>
			/// 84
			/// </summary>
			FEAT_DOOR_OPENER_ON		= 0x54,
			/// <summary>
			/// 85
			/// </summary>
			FEAT_DOOR_OPENER_OFF	= 0x55,
			/// <summary>
			/// 86
			/// </summary>
			FEAT_ADDON_WITNESS		= 0x56,
			/// <summary>
			/// 87
			/// </summary>
			FEAT_COM_GRPCALL		= 0x57,
			/// <summary>
			/// 88
			/// </summary>
			FEAT_PHONEMAIL			= 0x58,
			/// <summary>
			/// 89
			/// </summary>
			FEAT_ACD_AVAIL			= 0x59,		

			/// <summary>
			/// 90
			/// </summary>
			FEAT_ACD_LOGON			= 0x5A,
			/// <summary>
			/// 91
			/// </summary>
			FEAT_ACD_LOGOFF			= 0x5B,
			/// <summary>
			/// 92
			/// </summary>
			FEAT_ACD_MESS			= 0x5C,
			/// <summary>
			/// 93
			/// </summary>
			FEAT_ACD_MESSACK		= 0x5D,
			/// <summary>
			/// 94
			/// </summary>
			FEAT_ACD_UNAVAIL		= 0x5E,
			/// <summary>
			/// 95
			/// </summary>
			FEAT_ACD_WORK			= 0x5F,
			/// <summary>
			/// 96
			/// </summary>
			FEAT_ACD_EMERMESS		= 0x60,
			/// <summary>
			/// 97
			/// </summary>
			FEAT_ACD_MESSSCROLL		= 0x61,
			/// <summary>
			/// 98
			/// </summary>
			FEAT_ACD_Q_DSPPRIM		= 0x62,
			/// <summary>
			/// 99
			/// </summary>
			FEAT_ACD_Q_DSPSEC		= 0x63,

			/// <summary>
			/// 100
			/// </summary>
			FEAT_ACD_G_DSPPRIM		= 0x64,
			/// <summary>
			/// 101
			/// </summary>
			FEAT_ACD_G_DSPSEC		= 0x65,
			/// <summary>
			/// 102
			/// </summary>
			FEAT_ACD_SVISMESS		= 0x66,
			/// <summary>
			/// 103
			/// </summary>
			FEAT_AUTOANSW_ON		= 0x67,	
			/// <summary>
			/// 104
			/// </summary>
			FEAT_AUTOANSW_OFF		= 0x68,
			/// <summary>
			/// 105
			/// </summary>
			FEAT_HEADSET_ON			= 0x69,
			/// <summary>
			/// 106
			/// </summary>
			FEAT_HEADSET_OFF		= 0x6A,
			/// <summary>
			/// 107
			/// </summary>
			FEAT_BUZZ				= 0x6B,
			/// <summary>
			/// 108
			/// </summary>
			FEAT_CFW_V_I			= 0x6C,

			/// <summary>
			/// 109
			/// </summary>
			FEAT_CFW_V_E			= 0x6D,
			/// <summary>
			/// 110
			/// </summary>
			FEAT_ACDFAC_LOGOFF		= 0x6E,
			/// <summary>
			/// 111
			/// </summary>
			FEAT_ACDFAC_GRPLOGOFF	= 0x6F,
			/// <summary>
			/// 112
			/// </summary>
			FEAT_ACDFAC_AVAIL		= 0x70,
			/// <summary>
			/// 113
			/// </summary>
			FEAT_ACDFAC_GRPAVAIL	= 0x71,
			/// <summary>
			/// 114
			/// </summary>
			FEAT_ACDFAC_UNAVAIL		= 0x72,
			/// <summary>
			/// 115
			/// </summary>
			FEAT_ACDFAC_GRPUNAVAIL	= 0x73,
			/// <summary>
			/// 116
			/// </summary>
			FEAT_ACDFAC_FWD			= 0x74,
			/// <summary>
			/// 117
			/// </summary>
			FEAT_ACDFAC_FWDCANCEL	= 0x75,
			/// <summary>
			/// 118
			/// </summary>
			FEAT_MW_CANCEL_ORIGINATE= 0x76,
	
			/// <summary>
			/// 119
			/// </summary>
			FEAT_MW_CANCEL_TERMINATE= 0x77,

			//---------- since extensions after FMI Version 2.9

			/// <summary>
			/// 120
			/// </summary>
			FEAT_SILENT_MON			= 0x78,
			/// <summary>
			/// 121
			/// </summary>
			FEAT_TONE_MON			= 0x79,
			/// <summary>
			/// 122
			/// </summary>
			FEAT_PARKDIRECT			= 0x7A,
			/// <summary>
			/// 123
			/// </summary>
			FEAT_SPKCALL_ONE		= 0x7B,
			/// <summary>
			/// 124
			/// </summary>
			FEAT_SPKCALL_BROAD		= 0x7C,
			/// <summary>
			/// 125
			/// </summary>
			FEAT_EMER_OVERRIDE		= 0x7D,
			/// <summary>
			/// 126
			/// </summary>
			FEAT_LANG_SELECT		= 0x7E,
			/// <summary>
			/// 127
			/// </summary>
			FEAT_MENUKEY_OFF		= 0x7F,

			/// <summary>
			/// 128
			/// </summary>
			FEAT_MENUKEY_ON			= 0x80,
			/// <summary>
			/// 129
			/// </summary>
			FEAT_CDR_ACC			= 0x81,
			/// <summary>
			/// 130
			/// </summary>
			FEAT_SPK_ON				= 0x82,
			/// <summary>
			/// 131
			/// </summary>
			FEAT_SPK_OFF			= 0x83,
			/// <summary>
			/// 132
			/// </summary>
			FEAT_EXCL_HOLD			= 0x84,
			/// <summary>
			/// 133
			/// </summary>
			FEAT_MAN_HOLD			= 0x85,
			/// <summary>
			/// 134
			/// </summary>
			FEAT_IUSE				= 0x86,
			/// <summary>
			/// 135
			/// </summary>
			FEAT_PRIVACY_ON			= 0x87,

			/// <summary>
			/// 136
			/// </summary>
			FEAT_PRIVACY_OFF		= 0x88,

			//---------- since extensions after FMI Version 3.0 (OC 8.2 / OC 8.4)

			/// <summary>
			/// 137
			/// </summary>
			FEAT_PREVIEW_ON			= 0x89,
			/// <summary>
			/// 138
			/// </summary>
			FEAT_PREVIEW_OFF		= 0x8A,
			/// <summary>
			/// 139
			/// </summary>
			FEAT_RING_CUTOFF_ON		= 0x8B,

			/// <summary>
			/// 140
			/// </summary>
			FEAT_RING_CUTOFF_OFF	= 0x8C,
			/// <summary>
			/// 141
			/// </summary>
			FEAT_MUTE_ON			= 0x8D,
			/// <summary>
			/// 142
			/// </summary>
			FEAT_MUTE_OFF			= 0x8E,
			/// <summary>
			/// 143
			/// </summary>
			FEAT_OVR_CAMPON			= 0x8F,

			/// <summary>
			/// 144
			/// </summary>
			FEAT_PARKSYSTEMMAN		= 0x90
		}


		/// <summary>
		/// contents of status-ind messages
		/// </summary>
		internal enum X_LINESTATUS_IND_COMMANDS : byte
		{
			/// <summary>
			/// No status reported 
			/// </summary>
			X_STATUS_NOSTATUSREPORTED	= 0x00,
			/// <summary>
			/// 1
			/// </summary>
			X_STATUS_IDLE				= 0x01,
			/// <summary>
			/// 2
			/// </summary>
			X_STATUS_INCOMMING			= 0x02,
			/// <summary>
			/// 3
			/// </summary>
			X_STATUS_PROCEEDING			= 0x03,
			/// <summary>
			/// 4
			/// </summary>
			X_STATUS_COMPLETE			= 0x04,
			/// <summary>
			/// 5
			/// </summary>
			X_STATUS_CONNECT			= 0x05,
			/// <summary>
			/// 6
			/// </summary>
			X_STATUS_BUSY				= 0x06,
			/// <summary>
			/// 7
			/// </summary>
			X_STATUS_DISCONNECT			= 0x07,
			/// <summary>
			/// 8
			/// </summary>
			X_STATUS_INCSHRING			= 0x08,
			/// <summary>
			/// 9
			/// </summary>
			X_STATUS_INCNORING			= 0x09,
			/// <summary>
			/// 10
			/// </summary>
			X_STATUS_LNTEAMHOLD			= 0x0A,
			/// <summary>
			/// 11
			/// </summary>
			X_STATUS_LNBUSY				= 0x0B,
			/// <summary>
			/// 12
			/// </summary>
			X_STATUS_DIALTONE			= 0x0C,
			/// <summary>
			/// 13
			/// </summary>
			X_STATUS_HELD				= 0x0D,
			/// <summary>
			/// 14
			/// </summary>
			X_STATUS_HOLDING			= 0x0E,
			/// <summary>
			/// 15
			/// </summary>
			X_STATUS_REMINDER			= 0x0F,
			/// <summary>	
			/// 16	
			/// </summary>
			X_STATUS_PARKED				= 0x10,
			/// <summary>	
			/// 17	
			/// </summary>
			X_STATUS_CALLWAITING		= 0x11,
			/// <summary>
			/// 18
			/// </summary>
			X_STATUS_CONFCONNECT		= 0x12,
			/// <summary>
			/// 19
			/// </summary>
			X_STATUS_CONFERENCED		= 0x13,
			/// <summary>
			/// 20
			/// </summary>
			X_STATUS_CONFDISCONN		= 0x14,
			/// <summary>
			/// 21
			/// </summary>
			X_STATUS_CONFHOLDING		= 0x15,
			/// <summary>
			/// 22
			/// </summary>
			X_STATUS_CONFOVERRIDE		= 0x16,
			/// <summary>
			/// 23
			/// </summary>
			X_STATUS_CONFBRIDGE			= 0x17,
			/// <summary>
			/// 24
			/// </summary>
			X_STATUS_CONFSILENTMON		= 0x18,
			/// <summary>
			/// 25
			/// </summary>
			X_STATUS_CONFHOLDNEAR		= 0x19,
			/// <summary>
			/// 26
			/// </summary>
			X_STATUS_CONFRECALL			= 0x1A,
			/// <summary>
			/// 27
			/// </summary>
			X_STATUS_RECALL				= 0x1B,
			/// <summary>
			/// 28
			/// </summary>
			X_STATUS_HOLDNEAR			= 0x1C,
			/// <summary>
			/// 29
			/// </summary>
			X_STATUS_HOLDFAR			= 0x1D,

			/// <summary>	
			/// 253	
			/// </summary>
			X_STATUS_FEATREQREC			= 0xFD,
			/// <summary>
			/// 254
			/// </summary>
			X_STATUS_FEATACTSUCC		= 0xFE,
			/// <summary>
			/// 255
			/// </summary>
			X_STATUS_FEATACTFAIL		= 0xFF
		}


		/// <summary>
		/// Possible types of numbers
		/// </summary>
		/// <remarks>see FMI Version 3.7</remarks>
		internal enum X_LINESTATUS_IND_TYPEOFNUMBER : byte
		{
			/// <summary>
			/// No number reported 
			/// </summary>
			X_STATUS_NONUMBERREPORTED	= 0x00,
			/// <summary>
			/// 1
			/// </summary>
			X_STATUS_CDPN				= 0x01,
			/// <summary>
			/// 2
			/// </summary>
			X_STATUS_CGPN				= 0x02,
			/// <summary>
			/// 3
			/// </summary>
			X_STATUS_CONNPN				= 0x03,
			/// <summary>
			/// 4
			/// </summary>
			X_STATUS_RGPN				= 0x04,
			/// <summary>
			/// 5
			/// </summary>
			X_STATUS_RDPN				= 0x05,
			/// <summary>
			/// 6
			/// </summary>
			X_STATUS_CONFID				= 0x06,
			/// <summary>
			/// 7
			/// </summary>
			X_STATUS_FEATNO				= 0x07

		}
	}
}
