/*
 * A picture box carrying a ToolTipText string; each assignment raises ToolTipTextChanged for any
 * subscribers.
 */
using System;
using System.ComponentModel;

namespace Siemens.Windows.Forms
{
    public class Picturebox : System.Windows.Forms.PictureBox
    {
        public event EventHandler ToolTipTextChanged;

        /// <summary>
        /// Starts empty to match the DefaultValue, so the designer writes no ToolTipText for an
        /// untouched control.
        /// </summary>
        private string m_sToolTipText = "";

        [Description("Sets or gets the Text for a ToolTip")]
        [DefaultValue("")]
        public string ToolTipText
        {
            get
            {
                return m_sToolTipText;
            }
            set
            {
                m_sToolTipText = value;
                if (ToolTipTextChanged != null)
                {
                    ToolTipTextChanged(this, new EventArgs());
                }
            }
        }
    }
}
