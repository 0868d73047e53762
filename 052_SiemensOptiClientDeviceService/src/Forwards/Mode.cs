using System;

namespace Siemens.OptiClient.DeviceService.Forwards
{
    /// <summary>Represents a Mode for the DeviceService.</summary>
    public class Mode
    {
        /// <summary>sId</summary>
        private String m_sId = "";

        /// <summary>sText</summary>
        private String m_sText = "";

        /// <summary>Initializes a new instance of the <b>Mode</b> class by the specified parameters</summary>
        /// <param name="sId">identity of the Mode</param>
        /// <param name="sText">Text of the Mode</param>
        public Mode(String sId, String sText)
        {
            this.m_sId = sId;
            this.m_sText = sText;
        }

        /// <summary>Gets the Id</summary>
        public String Id
        {
            get { return this.m_sId; }
        }

        /// <summary>Gets the Text</summary>
        public String Text
        {
            get { return this.m_sText; }
        }

        /// <summary>Converts the Value to a string</summary>
        /// <returns>The value as text</returns>
        public override String ToString()
        {
            // Mode shows as its text, so lists of modes display Text rather than Id.
            return this.m_sText;
        }
    }
}
