using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Siemens.Windows.Forms
{
    /// <summary>
    /// Enhanced version of the checkedlistbox.
    /// </summary>
    public class Checkedlistbox : System.Windows.Forms.CheckedListBox
    {
        /// <summary>
        /// Sets or gets the Text for a ToolTip
        /// </summary>
        [Description("Sets or gets the Text for a ToolTip"),
            DefaultValue("")]
        public string ToolTipText
        {
            get { return m_sToolTipText; }
            set
            {
                m_sToolTipText = value;
                // The event is raised on every assignment, even when the text is unchanged; with
                // no subscribers nothing is raised.
                if (ToolTipTextChanged != null)
                    ToolTipTextChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Starts empty to match the DefaultValue attribute, so the designer treats an empty text
        /// as unchanged.
        /// </summary>
        private string m_sToolTipText = "";

        public event System.EventHandler ToolTipTextChanged;
    }
}
