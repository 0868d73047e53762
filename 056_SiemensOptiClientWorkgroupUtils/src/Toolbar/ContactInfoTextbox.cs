namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
{
    using System.Windows.Forms;

    using Siemens.Diagnostics;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.WorkgroupService;
    using Siemens.OptiClient.WorkgroupUtils.DatagridView;

    /// <summary>
    /// Textbox for quick filtering of the contents of the 
    /// <see cref="ContactListDataGridView"/>
    /// </summary>
    class ContactInfoTextbox : InfoTextbox
    {
        #region private field

        /// <summary>
        /// False by default, so TAB keeps moving focus unless a caller opts in.
        /// </summary>
        private bool m_bTabIsInputKey;

        #endregion

        #region internal properties

        /// <summary>
        /// Gets/Sets whether TAB is a input key
        /// </summary>
        internal bool TabIsInputKey
        {
            get
            {
                return m_bTabIsInputKey;
            }
            set
            {
                m_bTabIsInputKey = value;
            }
        }

        #endregion 

        #region protected events

        /// <summary>
        /// Get Tab and Down key pad events
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Get Tab key event 
            if (keyData.Equals(Keys.Tab) && m_bTabIsInputKey)
            {
                return true;
            }

            // Get the down key pad event so that
            // navigation of the filtered list by 
            // keyboard can be implemented.
            if (keyData.Equals(Keys.Down))
            {
                // Down is kept by the textbox so the grid can be navigated from the filter box
                // while typing.
                return true;
            }

            // All other keys, including Tab when not enabled, follow the base textbox behaviour.
            return base.IsInputKey(keyData);
        }

        #endregion
    }
}
