using System;
using System.Windows.Forms;

using Siemens.OptiClient.Common.Commands;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using String = System.String;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Base;

namespace Siemens.OptiClient.DeviceService.Forwards
{
    /// <summary>Represents a Manager for the Forwards of a Device Service</summary>
    public abstract class Manager : CommandManager
    {
        #region Localisable strings

        /// <summary>l_sText</summary>
		private static readonly String l_sText = Lng.GetString("Forward", "DefaultText", "{0} zu {1}");

        /// <summary>l_sTooltipText</summary>
		private static readonly String l_sTooltipText = Lng.GetString("Forward", "DefaultTooltipText", "{0} zu {1}");

        /// <summary>l_sUnknown</summary>        
		private static readonly String l_sUnknown = Lng.GetString("Forward", "TextUnknown", "unbekannt");
        #endregion Localisable strings

        #region Construction

        /// <summary>listModes</summary>
		private List<Mode> m_listModes = new List<Mode>(); // Collection of modes supported by this userprofile

        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        public Manager(string sText)
            : base("Device.Forward", sText)
        {
            this.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemAdded);
            this.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemRemoved);
        }

        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        /// <param name="bAddToGlobal">False keeps the manager out of the global list, which holds one manager per id, e.g. for the device of a second provider</param>
        public Manager(string sText, bool bAddToGlobal)
            : base("Device.Forward", sText, bAddToGlobal)
        {
            this.ItemAdded += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemAdded);
            this.ItemRemoved += new DictionaryManager<string, Command>.ItemEventHandler(this.Manager_ItemRemoved);
        }

        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        /// <param name="iMaxLength">The max char count</param>
        /// <param name="eCharacterCasing">The character casing of the input field</param>
        /// <param name="eCharacterRestriction">The restricted characters of the input field</param>
        /// <param name="sCharacterRestrictionAlsoAllowed">The list of chars that are additional allowed</param>
        /// <param name="sCharacterRestrictionAlsoRestricted">The list of chars that are additional restricted</param>
        public Manager(String sText
            , Int32 iMaxLength
            , CharacterCasing eCharacterCasing
            , CharacterRestrictions eCharacterRestriction
            , String sCharacterRestrictionAlsoAllowed
            , String sCharacterRestrictionAlsoRestricted)
            : this(sText)
        {
            // These values only describe the input field for the user text; nothing in this class
            // checks texts against them.
            this.m_iMaxLength = iMaxLength;
            this.m_eCharacterCasing = eCharacterCasing;
            this.m_eCharacterRestriction = eCharacterRestriction;
            this.m_sCharacterRestrictionAlsoAllowed = sCharacterRestrictionAlsoAllowed;
            this.m_sCharacterRestrictionAlsoRestricted = sCharacterRestrictionAlsoRestricted;
        }

        #endregion Construction

        #region Events

        /// <summary>Handles the ItemAdded-Event</summary>
        /// <param name="sender">Object which handles the Event</param>
        /// <param name="e">ItemEventArgs provides the new item</param>
        private void Manager_ItemAdded(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            Forward forwardValue = e.Value as Forward;
            if (null == forwardValue)
            {
                return;
            }

            forwardValue.UserTextChanged += new EventHandler(this.Value_UserTextChanged);
            // The handler runs once for the new item so that an item added with existing text is
            // treated the same as a later change.
            this.Value_UserTextChanged(e.Value, EventArgs.Empty);
        }

        /// <summary>Handles the ItemRemoved-Event</summary>
        /// <param name="sender">Object which handles the Event</param>
        /// <param name="e">ItemEventArgs provides the removed item</param>
        private void Manager_ItemRemoved(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
        {
            Forward forwardValue = e.Value as Forward;
            if (null == forwardValue)
            {
                return;
            }

            forwardValue.UserTextChanged -= new EventHandler(this.Value_UserTextChanged);
        }

        /// <summary>Handles the UserTextChanged-Event</summary>
        /// <param name="sender">Object which raised the event UserTextChanged</param>
        /// <param name="e">EventData of the TextChanged-Event</param>
        private void Value_UserTextChanged(object sender, EventArgs e)
        {
            Forward forwardValue = sender as Forward;
            if (null == forwardValue)
            {
                Failure.DoDevelopmentRequest("TextChanged of Item is not a Forward");
                return;
            }
        }

        #endregion Events

        #region Forward logic

        #region Add

        /// <summary>Called to request a Forward</summary>
        /// <param name="sMode">The Mode to which the number should be Forwarded</param>
        /// <param name="sId">The Destination or number to Forward to</param>
        /// <param name="sUserText">The Text for the Forward</param>
        public virtual void AddRequest(String sMode, String sId, String sUserText)
        {
        }

        #endregion Add

        #region Change

        /// <summary>Called to change a Forward</summary>
        /// <param name="forward">The Forward-instance which should be changed</param>
        /// <param name="sMode">The new Mode to Forward to</param>
        /// <param name="sDestination">The new Destination to Forward to</param>
        /// <param name="sText">The new Text for the Forward</param>
        public virtual void ChangeRequest(Forward forward, String sMode, String sDestination, String sText)
        {
        }

        #endregion Change

        #region Delete

        /// <summary>Called to request a Delete for a Forward</summary>
        /// <param name="forward">The Forwardinstance which should be deleted</param>
        public virtual void DeleteRequest(Forward forward)
        {
        }

        #endregion Delete

        #endregion Forward logic

        #region Mode

        /// <summary>Adds a new Mode to the Forward-Manager</summary>
        /// <param name="sId">The Id of the Mode</param>
        /// <param name="sText">The Text of the Mode</param>
        protected void AddMode(String sId, String sText)
        {
            if (Siemens.Diagnostics.Trace.Active) Trace.WriteLine("DeviceService.Forward.Manager.AddMode - sId = '" + sId + "' - Text = '" + sText + "'");

            this.m_listModes.Add(new Mode(sId, sText));
        }

        /// <summary>Adds a new Mode to the Forward-Manager</summary>
        /// <param name="modeAdd">The Mode-instance to add</param>
        protected void AddMode(Mode modeAdd)
        {
            if (Siemens.Diagnostics.Trace.Active) Trace.WriteLine("DeviceService.Forward.Manager.AddMode - modeAdd = '" + modeAdd.ToString() + "'");

            this.m_listModes.Add(modeAdd);
        }

        /// <summary>Clears the Modelist of the Device Service</summary>
        protected void ClearModes()
        {
            // A new list is created instead of clearing the old one, so arrays returned earlier by
            // Modes stay unchanged.
            this.m_listModes = new List<Mode>(); // Collection of modes supported by this userprofile
        }

        /// <summary>Gets the available Modes</summary>
        public Mode[] Modes
        {
            get { return this.m_listModes.Items; }
        }

        /// <summary>Gets the translated mode-Text to the mode-Id if present, otherwise response the passed Id</summary>
        /// <param name="sId">The Id of the mode</param>
        /// <returns>The translated mode-Text if found, otherwise the passed Id</returns>
        public String GetModeText(String sId)
        {
            foreach (Mode mode in this.Modes)
            {
                // The match ignores case, and the first mode that matches wins; a null sId throws
                // here.
                if (mode.Id.ToUpper() == sId.ToUpper())
                {
                    return mode.Text;
                }
            }
            // An unknown id comes back as given, so callers always get a displayable text.
            return sId;
        }

        #endregion Mode

        #region Userdefined Text
        /// <summary>m_iMaxLength</summary>
        private Int32 m_iMaxLength;

        /// <summary>Gets MaxLength</summary>
        public Int32 MaxLength
        {
            get { return this.m_iMaxLength; }
        }

        /// <summary>m_eCharacterCasing</summary>
        private CharacterCasing m_eCharacterCasing;

        /// <summary>Gets CharacterCasing</summary>
        public CharacterCasing CharacterCasing
        {
            get { return this.m_eCharacterCasing; }
        }

        /// <summary>m_eCharacterRestriction</summary>
        private CharacterRestrictions m_eCharacterRestriction;

        /// <summary>Gets CharacterRestriction</summary>
        public CharacterRestrictions CharacterRestriction
        {
            get { return this.m_eCharacterRestriction; }
        }

        /// <summary>m_sCharacterRestrictionAlsoAllowed</summary>
        private String m_sCharacterRestrictionAlsoAllowed = "";

        /// <summary>Gets CharacterRestrictionAlsoAllowed</summary>
        public String CharacterRestrictionAlsoAllowed
        {
            get { return this.m_sCharacterRestrictionAlsoAllowed; }
        }

        /// <summary>m_sCharacterRestrictionAlsoRestricted</summary>
        private String m_sCharacterRestrictionAlsoRestricted = "";

        /// <summary>Gets CharacterRestrictionAlsoRestricted</summary>
        public String CharacterRestrictionAlsoRestricted
        {
            get { return this.m_sCharacterRestrictionAlsoRestricted; }
        }
        #endregion Userdefined Text
    }
}
