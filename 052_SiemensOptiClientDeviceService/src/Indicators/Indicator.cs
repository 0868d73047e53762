using System;

namespace Siemens.OptiClient.DeviceService.Indicators
{
    /// <summary>Represents an Indicator</summary>
    public abstract class Indicator
    {
        /// <summary>Raised when the Indicator-Value changed</summary>
        public event EventHandler CheckedChanged;

        #region Construction
        /// <summary>m_sId</summary>
        private String m_sId = "";

        /// <summary>m_sText</summary>
        private String m_sText = "";

        /// <summary>m_sTooltipText</summary>
        private String m_sTooltipText = "";

        /// <summary>m_bChecked</summary>
        private Boolean m_bChecked = false;

        /// <summary>Initializes a new instance of the <b>Indicator</b> class by the specified parameters</summary>
        /// <param name="sId">Id of the Indicator</param>
        /// <param name="sText">Text of the Indicator</param>
        /// <param name="sTooltipText">TooltipText of the Indicator</param>
        public Indicator(String sId, String sText, String sTooltipText)
        {
            this.m_sId = sId;
            this.m_sText = sText;
            this.m_sTooltipText = sTooltipText;
        }
        #endregion Construction

        #region Public

        #region Properties

        /// <summary>Gets the value of the Id property</summary>
        public String Id
        {
            get { return this.m_sId; }
        }

        /// <summary>Gets the value of the Text property</summary>
        public String Text
        {
            get { return this.m_sText; }
        }

        /// <summary>Gets the value of the TooltipText property</summary>
        public String TooltipText
        {
            get { return this.m_sTooltipText; }
        }

        /// <summary>Gets the Checked state</summary>
        public Boolean Checked
        {
            get { return this.m_bChecked; }
            protected set
            {
                // CheckedChanged fires only on a real change, and only derived indicators can set
                // the state.
                if (this.m_bChecked == value) return;

                this.m_bChecked = value;
                this.OnCheckedChanged();
            }
        }

        #endregion Properties
        #endregion Public

        #region Private

        /// <summary>Raises the CheckedChanged event</summary>
        protected void OnCheckedChanged()
        {
            if (this.CheckedChanged != null) this.CheckedChanged(this, EventArgs.Empty);
        }
        #endregion Private
    }

}
