/*
 * Holds the dialling parameters as eleven plain strings, each behind a get/set property marked for
 * storage in the client profile, and prints them all as text through ToString.
 * AddressTranslatorService keeps one instance and passes it to E164Convert for conversions in both
 * directions. Nothing here validates, trims or cross-checks the values, so a caller may set any
 * string, including null.
 */
using System;
using System.Text;

using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
    public class Dialup
    {
        #region Fields ----------------------------------------

        /// <summary>
        /// Every field starts as the empty string rather than null, so a fresh instance prints
        /// without null values until a setter stores one.
        /// </summary>
        private String  m_sCountryId            = "";

        private String  m_sCityId               = "";

        private String  m_sTrunkId              = "";

        private String  m_sTrunkRange           = "";

        private String  m_sAccessOutside        = "";

        private String  m_sPrefixSameArea       = "";

        private String  m_sPrefixLongDistance   = "";

        private String  m_sPrefixInternational  = "";

        private String  m_sCarrierSameArea      = "";

        private String  m_sCarrierLongDistance  = "";

        private String  m_sCarrierInternational = "";

        #endregion Fields -------------------------------------
        #region Constructor -----------------------------------

        /// <summary>
        /// Leaves every field at its empty-string default, so values arrive only through the
        /// property setters.
        /// </summary>
        public Dialup()
        {
        }

        #endregion Constructor --------------------------------
        #region Properties ------------------------------------

        /// <summary>
        /// The setter stores the value exactly as given, with no check. The Serialize attribute
        /// ties the property to StorageRelevancy.ClientProfile, as it does for every property in
        /// this class.
        /// </summary>
        [Serialize(StorageRelevancy.ClientProfile)]
        public String CountryId
        {
            get
            {
                return m_sCountryId;
            }
            set
            {
                m_sCountryId = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String CityId
        {
            get
            {
                return m_sCityId;
            }
            set
            {
                m_sCityId = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String TrunkId
        {
            get
            {
                return m_sTrunkId;
            }
            set
            {
                m_sTrunkId = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String TrunkRange
        {
            get
            {
                return m_sTrunkRange;
            }
            set
            {
                m_sTrunkRange = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String PrefixSameArea
        {
            get
            {
                return m_sPrefixSameArea;
            }
            set
            {
                m_sPrefixSameArea = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String PrefixLongDistance
        {
            get
            {
                return m_sPrefixLongDistance;
            }
            set
            {
                m_sPrefixLongDistance = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String PrefixInternational
        {
            get
            {
                return m_sPrefixInternational;
            }
            set
            {
                m_sPrefixInternational = value;
            }
        }

        /// <summary>
        /// Declared after the prefix properties, yet ToString lists AccessOutside right after
        /// TrunkRange because it follows field order instead.
        /// </summary>
        [Serialize(StorageRelevancy.ClientProfile)]
        public String AccessOutside
        {
            get
            {
                return m_sAccessOutside;
            }
            set
            {
                m_sAccessOutside = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String CarrierSameArea
        {
            get
            {
                return m_sCarrierSameArea;
            }
            set
            {
                m_sCarrierSameArea = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String CarrierLongDistance
        {
            get
            {
                return m_sCarrierLongDistance;
            }
            set
            {
                m_sCarrierLongDistance = value;
            }
        }

        [Serialize(StorageRelevancy.ClientProfile)]
        public String CarrierInternational
        {
            get
            {
                return m_sCarrierInternational;
            }
            set
            {
                m_sCarrierInternational = value;
            }
        }

        #endregion Properties ---------------------------------
        #region Methods ---------------------------------------

        /// <summary>
        /// Builds one "Name = value" line per field, in field order. For example, with CountryId
        /// set to "49" and the rest untouched, the text starts with "CountryId = 49" and then
        /// "CityId = " with nothing after the equals sign.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder oSb = new StringBuilder();

            oSb.Append("CountryId = ");
            // A null field appends nothing, so that line reads "CountryId = ", exactly as an empty
            // one would.
            oSb.AppendLine(m_sCountryId);

            oSb.Append("CityId = ");
            oSb.AppendLine(m_sCityId);

            oSb.Append("TrunkId = ");
            oSb.AppendLine(m_sTrunkId);

            oSb.Append("TrunkRange = ");
            oSb.AppendLine(m_sTrunkRange);

            oSb.Append("AccessOutside = ");
            oSb.AppendLine(m_sAccessOutside);

            oSb.Append("PrefixSameArea = ");
            oSb.AppendLine(m_sPrefixSameArea);

            oSb.Append("PrefixLongDistance = ");
            oSb.AppendLine(m_sPrefixLongDistance);

            oSb.Append("PrefixInternational = ");
            oSb.AppendLine(m_sPrefixInternational);

            oSb.Append("CarrierSameArea = ");
            oSb.AppendLine(m_sCarrierSameArea);

            oSb.Append("CarrierLongDistance = ");
            oSb.AppendLine(m_sCarrierLongDistance);

            oSb.Append("CarrierInternational = ");
            // Uses Append rather than AppendLine, so the returned text ends right after the last
            // value with no trailing newline.
            oSb.Append(m_sCarrierInternational);

            // Values appear verbatim, with no quoting or escaping, so a value containing a newline
            // breaks the one-line-per-field layout.
            return oSb.ToString();
        }

        #endregion Methods ------------------------------------
    } //END class Dialup
} //END namespace PhoneProviderUtils.Param
