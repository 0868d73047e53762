using System;

namespace Siemens.OptiClient.DeviceService.Parking
{

    /// <summary>Represents a Call which is parked at a certain position</summary>
    public class Call
    {
        /// <summary>iNr</summary>
        private Int32 m_iNr;

        /// <summary>Text</summary>
        private String m_sText = "";

        /// <summary>Initializes a new instance of the <b>Call</b> class by the specified parameters</summary>
        /// <param name="iNr">The number or position of the call</param>
        public Call(Int32 iNr)
        {
            this.m_iNr = iNr;

            // With no text given, the text is derived from the number: iNr 3 gives "Position 3".
            this.m_sText = "Position " + this.m_iNr.ToString();
        }

        /// <summary>Initializes a new instance of the <b>Call</b> class by the specified parameters</summary>
        /// <param name="iNr">The number or position of the call</param>
        /// <param name="sText">Displayable text for the user</param>
        public Call(Int32 iNr, String sText)
        {
            this.m_iNr = iNr;
            this.m_sText = sText;
        }

        /// <summary>Raised when the Call is invoked</summary>
        public event EventHandler Invoked;

        /// <summary>Gets the number or position of the call</summary>
        public Int32 Nr
        {
            get { return this.m_iNr; }
        }

        /// <summary>Gets the text of the Call</summary>
        public String Text
        {
            get { return this.m_sText; }
        }

        /// <summary>Invokes the Call. Causes the the DeviceService to handle this Call by Unparking the Call in the Signalling Unit (if available).</summary>
        public void Invoke()
        {
            // The sender is this Call, so one handler can serve many calls and still tell them
            // apart.
            if (this.Invoked != null) this.Invoked(this, new EventArgs());
        }
    }
}
