namespace Siemens.OptiClient.Hfa
{
    using Elmerio.OptiClient.HiPath.TapiWrapper;

    /// <summary>
    /// Event argument class for FeatureEnabledChanged events.
    /// </summary>
    public class TapiFeatureEnabledChangedInfo
    {
        /// <summary>
        /// The fields are set once in the constructor and never changed.
        /// </summary>
        private FeatureId m_eFeatureId;
        private bool m_bEnabled;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiFeatureEnabledChangedInfo(FeatureId eFeatureId, bool bEnabled)
        {
            m_eFeatureId = eFeatureId;
            m_bEnabled = bEnabled;
        }

        /// <summary>
        /// Returns the feature id.
        /// </summary>
        public FeatureId FeatureId { get { return m_eFeatureId; } }

        /// <summary>
        /// Returns the enable state.
        /// </summary>
        public bool Enabled { get { return m_bEnabled; } }

        public override string ToString()
        {
            // FeatureId prints by its enum name through string concatenation.
            return "TapiFeatureEnabledChangedInfo" + " - FeatureId = " + m_eFeatureId + " - Enabled = " + m_bEnabled.ToString();
        }
    }

        /// <summary>
    /// Event argument class for FeatureCheckedChanged events.
    /// </summary>
    public class TapiFeatureCheckedChangedInfo
    {
        /// <summary>
        /// This carries the checked state separately from the enabled state held by
        /// TapiFeatureEnabledChangedInfo.
        /// </summary>
        private FeatureId m_eFeatureId;
        private bool m_bChecked;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiFeatureCheckedChangedInfo(FeatureId eFeatureId, bool bChecked)
        {
            m_eFeatureId = eFeatureId;
            m_bChecked = bChecked;
        }

        /// <summary>
        /// Returns the feature id.
        /// </summary>
        public FeatureId FeatureId { get { return m_eFeatureId; } }

        /// <summary>
        /// Returns the checked enable state.
        /// </summary>
        public bool Checked { get { return m_bChecked; } }

        public override string ToString()
        {
            // The format matches the enabled-changed output, with Checked in place of Enabled.
            return "TapiFeatureCheckedChangedInfo" + " - FeatureId = " + m_eFeatureId + " - Checked = " + m_bChecked.ToString();
        }
    }

    /// <summary>
    /// Event argument class for enable/checked changed events.
    /// </summary>
    public class TapiFeaturesReplyInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiFeaturesReplyInfo()
        {
        }
    }
}
