/*
 * Holds the phone and key-module configuration: two persisted strings, PhoneType and ModulesType,
 * whose setters look up a fixed table of models and fill the read-only fields that the other
 * properties expose. Each setter first reads HFAShowAllDevices from Registry, and when it is 0 the
 * passed value is ignored and a fixed choice is stored instead. PhoneType fills TapiPhoneId,
 * EvroVikPhoneId, DAMode, the display fields and the first-keypad fields. ModulesType fills the
 * DSS type, module labelling and KeypadRowsNext. The constructor runs both setters once, so every
 * derived field is filled before any getter is read, while ModulesCount is stored as given.
 */
using System;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.PhoneProviderUtils.Param;
using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Hfa.Param
{
	/// <summary>
	/// Parametrierung des Siemens Optipoint
	/// Für Kompatibilitätsgründe hier ausserhalb von HfaPhone
	/// </summary>
	public class Device
	{
		#region Konstruktor

		/// <summary>
		/// Both defaults go through the property setters rather than the fields, because only the
		/// setters fill the derived fields; without these two assignments TapiPhoneId,
		/// KeypadRowsNext and the rest would keep their zero or false defaults. When the flag is 0
		/// this branch picks the same values the setters would force anyway.
		/// </summary>
		public Device()
		{
			// Wert im Registry auslesen
			Registry.Read("ProductId", "");

			//Optipoint 420 standart
			if (Registry.ReadInt32("HFAShowAllDevices", 1) == 0)
			{
				this.PhoneType = "optiPoint 420 standard";
				this.ModulesType = "";
			}
			else
			{
				// Defaultwerte
				this.PhoneType = "optiPoint 410 standard";
				this.ModulesType = "optiPoint key module";
			}
		}

		#endregion

		#region TapiPhoneIds

		/// <summary>
		/// Numeric model ids exposed through TapiPhoneId; members without a value count up from the
		/// previous explicit one, so OPTIPOINT500STANDARD is 33, OPTIPOINT410STANDARD is 66 and
		/// OPTIPOINT420ADVANCE is 83.
		/// </summary>
		public enum TapiPhoneIds
		{
			OPTISETENTRY = 3,
			OPTISETCOMFORT = 8,
			OPTISETMEMORY = 9,
			HLB_VOP_CLIENT = 27,
			OPTIPOINT500BASIC = 32,
			OPTIPOINT500STANDARD,
			OPTIPOINT500ADVANCE,
			OPTIPOINT600OFFICE = 48,
			OPTIPOINT410ENTRY = 64,
			OPTIPOINT410ECO,
			OPTIPOINT410STANDARD,
			OPTIPOINT410ADVANCE,
			OPTIPOINT420ECO = 80,
			OPTIPOINT420ECOPLUS,
			OPTIPOINT420STANDARD,
			OPTIPOINT420ADVANCE
		};

		#endregion

		#region Konfigurationseinstellungen

		#region PhoneType

		/// <summary>
		/// The initial value is replaced through the setter by the constructor before the object is
		/// returned.
		/// </summary>
		private string m_sPhoneType = "optiPoint 420 standard";
		[Serialize(StorageRelevancy.LocalFile)]
		public string PhoneType
		{
			get
			{
				return m_sPhoneType;
			}
			// The registry is read on every assignment, so the same value can be stored
			// differently depending on the flag at that moment. Example: with the flag not 0,
			// "Poste 8440 IP SLB" gives TapiPhoneId OPTIPOINT420ADVANCE, 4 display lines, 18 first
			// keypad rows, split 5 and electronic labels; with the flag 0 the same call stores
			// "optiPoint 420 standard" and gets 2 lines, 12 rows and split 5.
			set
			{
				//Optipoint 420 standart
				if (Registry.ReadInt32("HFAShowAllDevices", 1) == 0)
				{
					this.m_sPhoneType = "optiPoint 420 standard"; 
				}
				else
				{
					this.m_sPhoneType = value;
				}

				// The switch tests the stored name, not value, so a forced 420 standard choice
				// also receives the 420 standard settings. Several marketed names share one case
				// and so share one set of derived values.
				switch (m_sPhoneType)
				{
					case "optiSet E advance china":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_ADVANCE_CHINA;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTISETCOMFORT;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						// This case is the only one with a regular display font; every other case,
						// and the field initializer, use bold.
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiSet E comfort":
					case "Octophon":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_COMFORT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTISETCOMFORT;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiSet E advance" :
					case "Octophon 26":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_COMFORT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTISETCOMFORT;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiSet E memory":
					case "Octophon 28":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_ADVANCE;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTISETMEMORY;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 410 economy":
					case "T-Octophon F21 IP":
					case "Poste 8410 IP":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT_ECONOMIC;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT410ECO;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 410 economy plus":
                    case "Comfort Open P 100 IP":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT_ECONOMIC;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT410ECO;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 410 standard":
					case "T-Octophon F31 IP":
					case "Poste 8430 IP":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT_ECONOMIC;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT410STANDARD;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 410 advance":
					case "T-Octophon F41 IP":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT_ADVANCED;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT410ADVANCE;
						m_bDAMode = false;
						m_iDisplayLines = 4;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 19;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					// This is the only case that sets DAMode and a non-zero display offset, 6, and
					// it reports HLB_VOP_CLIENT ids to both TAPI and EvrovikClient.
					case "optiPoint 410 standard (DA-Mode)":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_HLB_VOP_CLIENT;
						m_eTapiPhoneId = Device.TapiPhoneIds.HLB_VOP_CLIENT;
						m_bDAMode = true;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 6;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 420 economy":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT420STANDARD;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = true;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 5;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 420 economy plus":
					case "Poste 8420 IP SLB":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT420STANDARD;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = true;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 5;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 420 standard":
					case "Poste 8430 IP SLB":
                    case "Comfort Open P 300 IP":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT420STANDARD;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = true;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 5;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 420 advance":
					case "T-Octophon F41 IP SL":
					case "Poste 8440 IP SLB":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTIPOINT420;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT420ADVANCE;
						m_bDAMode = false;
						m_iDisplayLines = 4;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = true;
						m_iKeypadRowsFirst = 18;
						m_iKeypadRowsFirstSplit = 5;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 500 basic":
					case "T-Octophon F20":
					case "Poste 8520":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_COMFORT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT500BASIC;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 500 standard":
					case "T-Octophon F30":
					case "Poste 8530":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_COMFORT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT500STANDARD;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 500 advance":
					case "T-Octophon F40":
					case "Poste 8540":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_COMFORT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT500ADVANCE;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 19;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					case "optiPoint 600 office":
					case "T-Octophon F50":
					case "Poste 8600":
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_ADVANCE;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT600OFFICE;
						m_bDAMode = false;
						m_iDisplayLines = 8;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 19;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
					// Any name not listed falls here. That includes null, since a null string
					// matches no case. The stored name is then rewritten, so PhoneType returns
					// "optiPoint 410 standard" rather than what was assigned.
					default:
						m_sPhoneType = "optiPoint 410 standard";
						m_eEvroVikPhoneId = Elmerio.MelvaLix.EvrovikClient.PhoneId.HFA_PHONE_TYPE_OPTISET_COMFORT;
						m_eTapiPhoneId = Device.TapiPhoneIds.OPTIPOINT410STANDARD;
						m_bDAMode = false;
						m_iDisplayLines = 2;
						m_iDisplayLinesOffset = 0;
						m_bPhoneElectronicLabeled = false;
						m_iKeypadRowsFirst = 12;
						m_iKeypadRowsFirstSplit = 4;
						m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
						break;
				}
			}
		}
		/// <summary>
		/// Set only by the PhoneType setter and read through EvroVikPhoneId.
		/// </summary>
		private Elmerio.MelvaLix.EvrovikClient.PhoneId m_eEvroVikPhoneId;

		#endregion

		#region ModulesType

		private string m_sModulesType = "optiPoint key module";
		[Serialize(StorageRelevancy.LocalFile)]
		public string ModulesType
		{
			get
			{
				return m_sModulesType;
			}
			// Same flag rule as PhoneType: when HFAShowAllDevices is 0 the module name is forced
			// to empty, which then lands in the default case below.
			set
			{
				if (Registry.ReadInt32("HFAShowAllDevices", 1) == 0)
				{
					this.m_sModulesType = ""; 
				}
				else
				{
					this.m_sModulesType = value;
				}

				// Only the two slk-style names get the special DSS type, electronic labels and 13
				// rows. Any other name, including empty or null, gives the standard type, no
				// labels and 16 rows.
				switch (m_sModulesType)
				{
					case "optiPoint slk module":
                        case "T-Octophon F key module IP SL":
                            m_eEvroVikDssModuleType = Elmerio.MelvaLix.EvrovikClient.DssType.HFA_EXTENSION_TYPE_OPTIPOINT_SPECIAL;
                        m_bModulesElectronicLabeled = true;
						m_iKeypadRowsNext = 13;
						break;
					default:
						m_eEvroVikDssModuleType = Elmerio.MelvaLix.EvrovikClient.DssType.HFA_EXTENSION_TYPE_OPTIPOINT_STANDARD;
						m_bModulesElectronicLabeled = false;
						m_iKeypadRowsNext = 16;
						break;
				}
			}
		}
		/// <summary>
		/// Set only by the ModulesType setter and read through EvroVikDssModuleType.
		/// </summary>
		private Elmerio.MelvaLix.EvrovikClient.DssType m_eEvroVikDssModuleType;

		#endregion
       
        #region ModulesCount

        /// <summary>
        /// Stored as assigned, with no range check and no link to ModulesType; nothing in this
        /// class reads it.
        /// </summary>
        private int m_iModulesCount = 0;
        [Serialize(StorageRelevancy.LocalFile)]
        public int ModulesCount
        {
            get
            {
                return m_iModulesCount;
            }
            set
            {
                m_iModulesCount = value;
            }
        }
        #endregion
        #region TapiPhoneId

        /// <summary>
        /// This field and the read-only fields below have no setter of their own. They change only
        /// when PhoneType is assigned, except the module fields, which follow ModulesType.
        /// </summary>
        private Device.TapiPhoneIds m_eTapiPhoneId;
		public Device.TapiPhoneIds TapiPhoneId
		{
			get
			{
				return m_eTapiPhoneId;
			}
		}

		#endregion

		#region DAMode

		private bool m_bDAMode;
		public bool DAMode
		{
			get
			{
				return m_bDAMode;
			}
		}

		#endregion

		#region DisplayLines

		/// <summary>
		/// Either 2, 4 or 8 depending on the model; 8 occurs only in the 600 office case.
		/// </summary>
		private int m_iDisplayLines;
		public int DisplayLines
		{
			get
			{
				return m_iDisplayLines;
			}
		}

		#endregion

		#region DisplayLinesOffset

		// Skip first x-Lines
		private int m_iDisplayLinesOffset;
		public int DisplayLinesOffset
		{
			get
			{
				return m_iDisplayLinesOffset;
			}
		}

		#endregion

		#region DisplayFont

		/// <summary>
		/// Each PhoneType assignment replaces this with a new Font instance, so a reference
		/// obtained earlier from DisplayFont keeps pointing at the previous object.
		/// </summary>
		private System.Drawing.Font m_fontDisplay = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		public System.Drawing.Font DisplayFont
		{
			get
			{
				return m_fontDisplay;
			}
		}

		#endregion

		#region PhoneElectronicLabeled

		/// <summary>
		/// True only in the 420 cases and the other names that share them.
		/// </summary>
		private bool m_bPhoneElectronicLabeled;
		public bool PhoneElectronicLabeled
		{
			get
			{
				return m_bPhoneElectronicLabeled;
			}
		}

		#endregion

		#region KeypadRowsFirst

		/// <summary>
		/// 12 for most models, 18 for the 420 advance case, and 19 for the 410 advance, 500 advance
		/// and 600 office cases.
		/// </summary>
		private int m_iKeypadRowsFirst;
		public int KeypadRowsFirst
		{
			get
			{
				return m_iKeypadRowsFirst;
			}
		}

		#endregion

		#region KeypadRowsFirstSplit

		/// <summary>
		/// 5 in the 420 cases, 4 in all others.
		/// </summary>
		private int m_iKeypadRowsFirstSplit;
		public int KeypadRowsFirstSplit
		{
			get
			{
				return m_iKeypadRowsFirstSplit;
			}
		}

		#endregion

		#region KeypadRowsNext

		/// <summary>
		/// Filled only by the ModulesType setter, with either 13 or 16.
		/// </summary>
		private int m_iKeypadRowsNext;
		public int KeypadRowsNext
		{
			get
			{
				return m_iKeypadRowsNext;
			}
		}

		#endregion

		#region ModulesElectronicLabeled

		private bool m_bModulesElectronicLabeled;
		public bool ModulesElectronicLabeled
		{
			get
			{
				return m_bModulesElectronicLabeled;
			}
		}

		#endregion

		#region EvroVikPhoneId

		public Elmerio.MelvaLix.EvrovikClient.PhoneId EvroVikPhoneId
		{
			get
			{
				return this.m_eEvroVikPhoneId;
			}
		}

		#endregion

		#region EvroVikDssModuleType

		public Elmerio.MelvaLix.EvrovikClient.DssType EvroVikDssModuleType
		{
			get
			{
				return this.m_eEvroVikDssModuleType;
			}
		}

		#endregion

		#endregion
	}
}
