using System;

namespace Siemens.OptiClient.DeviceService.Parking
{
    /// <summary>Represents a Slot</summary>
    public class Slot
    {
        /// <summary>sId</summary>
        private String m_sId;

        /// <summary>Call</summary>
        private Call m_call;

        /// <summary>Raised when the Call-Implementation of the Slot changes</summary>
        public event EventHandler Changed;

        /// <summary>Initializes a new instance of the <b>Slot</b> class by the specified parameter</summary>
        /// <param name="sId">Identity of the Slot</param>
        public Slot(String sId)
        {
            this.m_sId = sId;
        }

        /// <summary>Gets the Id of the Slot</summary>
        public String Id
        {
            get { return this.m_sId; }
        }

        /// <summary>Gets the Call-Instance related to the Slot</summary>
        public Call Call
        {
            get { return this.m_call; }
            set
            {
                // The check is by reference, so setting the same Call again raises no Changed
                // event.
                if (this.m_call == value) return;

                this.m_call = value;

                if (this.Changed != null) this.Changed(this, new EventArgs());
            }
        }
    }
}
