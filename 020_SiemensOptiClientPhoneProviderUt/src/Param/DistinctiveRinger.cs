/*
 * Holds one distinctive ringer setting: an ID, a DistinctiveRingerType and an audio file name.
 * Each sits behind a get/set property marked for storage in the user profile, rather than the
 * client profile that Dialup uses.
 */
using System;

using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
    public class DistinctiveRinger
    {
        #region Fields ----------------------------------------

        /// <summary>
        /// ID and AudioFile start as null, unlike Dialup's empty strings, so readers of an unfilled
        /// instance must allow for null.
        /// </summary>
        private String                      m_sId                       = null;

        /// <summary>
        /// Not initialised, so RingerType starts as the DistinctiveRingerType value numbered zero.
        /// </summary>
        private DistinctiveRingerType       m_eDistinctiveRingerType;

        private String                      m_sAudioFile                = null;

        #endregion Fields -------------------------------------
        #region Constructor -----------------------------------

        public DistinctiveRinger()
        {
        }

        #endregion Constructor --------------------------------
        #region Properties ------------------------------------

        [Serialize(StorageRelevancy.UserProfile)]
        public String ID
        {
            get
            {
                return m_sId;
            }
            set
            {
                m_sId = value;
            }
        }

        [Serialize(StorageRelevancy.UserProfile)]
        public DistinctiveRingerType RingerType
        {
            get
            {
                return m_eDistinctiveRingerType;
            }
            set
            {
                m_eDistinctiveRingerType = value;
            }
        }

        /// <summary>
        /// Stored as given; the setter does not check that the file exists.
        /// </summary>
        [Serialize(StorageRelevancy.UserProfile)]
        public String AudioFile
        {
            get
            {
                return m_sAudioFile;
            }
            set
            {
                m_sAudioFile = value;
            }
        }

        #endregion Properties ---------------------------------
    } //end class DistinctiveRinger
} //end namespace PhoneProviderUtils
