using System;

namespace Siemens.OptiClient.DeviceService
{
    /// <summary>FeatureClickedEventArgs provides data for the FeatureClicked event</summary>
    public class FeatureClickedEventArgs : EventArgs
    {
        /// <summary>sParam</summary>
        private String m_sParam = "";

        /// <summary>Initializes a new instance of the <b>FeatureClickedEventArgs</b> class</summary>
        public FeatureClickedEventArgs()
        {
        }

        /// <summary>Initializes a new instance of the <b>FeatureClickedEventArgs</b> class by the specified parameter</summary>
        /// <param name="sParam">The Param for the Feature Event</param>
        public FeatureClickedEventArgs(String sParam)
        {
            // A null sParam is stored as given; only the parameterless constructor guarantees an
            // empty string.
            this.m_sParam = sParam;
        }

        /// <summary>Gets or sets the sParam Value</summary>
        public String Param
        {
            get { return this.m_sParam; }
            set { this.m_sParam = value; }
        }
    }
}
