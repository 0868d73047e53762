/*
 * Abstract base for an indication whose id, text and tooltip text are fixed at construction, plus
 * a checked flag that only subclasses can set; every real change of that flag raises
 * CheckedChanged.
 */
using System;

namespace Siemens.OptiClient.Common.Indications
{
    public abstract class Indication
    {
        public event EventHandler CheckedChanged;

        private string m_sId = "";
        private string m_sText = "";
        private string m_sTooltipText = "";
        private bool m_bChecked = false;
  
        public Indication(string sId, string sText, string sTooltipText)
        {
            m_sId = sId;
            m_sText = sText;
            m_sTooltipText = sTooltipText;
        }

        public string Id
        {
            get {return m_sId ; }
        }

        public string Text
        {
            get {return m_sText ; }
        }

        public string TooltipText
        {
            get {return m_sTooltipText ; }
        }

        public bool Checked
        {
            get {return m_bChecked ; }
            protected set
            {
                // Setting the current value again returns early, so CheckedChanged fires only on
                // an actual change.
                if (m_bChecked == value)
                    return ;
                m_bChecked = value;
                OnCheckedChanged();
            }
        }

        protected void OnCheckedChanged()
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, EventArgs.Empty);
            }
        }

    }
}
