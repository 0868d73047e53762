/*
 * A ToolStrip with an extra string id and a target form; changing the target form raises
 * TargetFormChanged. The file also holds event data that carries a toolbar and the reason it was
 * added or removed.
 */
using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
    public delegate void ToolBarControlEventHandler(object sender, ToolBarControlEventArgs e);

    public class ToolBarControl : ToolStrip
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string m_sExtendedId = "";
        private TargetForm m_targetForm;

        public event EventHandler TargetFormChanged;

        public ToolBarControl() : base()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "ToolBarControl";       
        }

        public string ExtendedId
        {
            get { return m_sExtendedId; }
            set { m_sExtendedId = value; }
        }

        public TargetForm TargetForm
        {
            get{ return m_targetForm; }
            set
            {
                // The event fires only on a real change, so setting the same value twice raises it
                // once. With no subscribers, nothing is raised.
                if( m_targetForm != value )
                {
                    m_targetForm = value;
                    if( TargetFormChanged != null )
                        TargetFormChanged( this, new EventArgs() );
                }
            }
        }
    }

    public class ToolBarControlEventArgs : EventArgs
    {
        private ToolBarControl m_toolStrip;
        private PluginControlReason pluginControlReason;

        /// <summary>
        /// When no reason is given, the event data reports ApplicationRuntime, which also equals
        /// UserRequest and Normal.
        /// </summary>
        public ToolBarControlEventArgs(ToolBarControl toolBarControl)
            : this(toolBarControl, PluginControlReason.ApplicationRuntime)
        {
        }

        public ToolBarControlEventArgs(ToolBarControl toolBarControl, PluginControlReason pluginControlReason)
        {
            m_toolStrip = toolBarControl;
            this.pluginControlReason = pluginControlReason;

        }

        public ToolBarControl ToolBarControl
        {
            get { return m_toolStrip; }
        }

        public PluginControlReason Reason
        {
            get { return pluginControlReason; }
        }
    }
}
