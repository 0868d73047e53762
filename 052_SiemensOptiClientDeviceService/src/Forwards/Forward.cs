using System;

using Siemens.Collections.Generic;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using String = System.String;

namespace Siemens.OptiClient.DeviceService.Forwards
{
    /// <summary>Represents a Forward as an abstract baseclass for inherited Device Services</summary>
    public abstract class Forward : Command
    {
        /// <summary>sDestination</summary>
        private String m_sDestination = "";


        /// <summary>sMode</summary>
        private String m_sMode = "";


        /// <summary>sAutoText</summary>
        private String m_sAutoText = "";

        /// <summary>sUserText</summary>
        private String m_sUserText = "";

        #region Construction
        /// <summary>Initializes a new instance of the <b>Forward</b> class by the specified parameters</summary>
        /// <param name="sMode">The Mode of the Forward</param>
        /// <param name="sDestination">The Destination (number) of the Forward</param>
        /// <param name="sAutoText">The AutoText of the Forward</param>
        /// <param name="sUserText">The UserText of the Forward</param>
        public Forward(String sMode, String sDestination, String sAutoText, String sUserText)
            : base(sMode + ":" + sDestination, 0, sAutoText, sAutoText)
        {
            // The Command id is "Mode:Destination", so two forwards with the same mode and
            // destination share one id.
            this.m_sMode = sMode;
            this.m_sDestination = sDestination;
            this.m_sAutoText = sAutoText;
            // SetText runs after m_sAutoText is set because an empty user text falls back to the
            // auto text; no handler can be attached yet, so the event does not reach anyone here.
            this.SetText(sUserText);
        }
        #endregion Construction

        #region Public

        #region Mode
        /// <summary>Gets the Mode of the Forward</summary>
        public String Mode
        {
            get { return this.m_sMode; }
        }
        #endregion Mode

        #region Destination
        /// <summary>Gets the Destination (number) of the Forward</summary>
        public String Destination
        {
            get { return this.m_sDestination; }
        }
        #endregion Destination

        #region Text

        /// <summary>Raised when the user defined text is changed</summary>
        public event EventHandler UserTextChanged;

        /// <summary>Gets the UserText of the Forward</summary>
        public String UserText
        {
            get { return this.m_sUserText; }
        }

        /// <summary>Sets the new userText - this method raises the UserTextChanged event</summary>
        /// <param name="sUserText">The new UserText</param>
        private void SetText(String sUserText)
        {
            if (this.m_sUserText == sUserText) return;

            this.m_sUserText = sUserText;

            if (this.UserTextChanged != null) this.UserTextChanged(this, EventArgs.Empty);

            // A null or empty user text shows the auto text. For example, with user text "" and
            // auto text "Busy to 123", the Text is "Busy to 123".
            if (this.m_sUserText == null || this.m_sUserText == "")
            {
                this.Text = this.m_sAutoText;
            }
            else
            {
                this.Text = this.m_sUserText;
            }
        }

        #endregion Text

        /// <summary>Returns a string that represents the Forward</summary>
        /// <returns>A <see cref="string">String</see> containing a configuration string of the user</returns>
        public override string ToString()
        {
            // This form uses "=" while the Command id uses ":", for example "Busy=123" against
            // "Busy:123".
            return this.m_sMode + "=" + this.m_sDestination;
        }

        #endregion Public
    }
}
