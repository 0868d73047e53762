/*
 * A panel that hosts one control, stretched to fill its area, and pairs it with a header object
 * that gets a back-reference to the page. Each time the panel gets a new parent, the hosted
 * control is set visible again.
 */
using System.Windows.Forms;

namespace Siemens.Windows.Forms
{
    public class TabPage : Panel
    {
        private Control control;
        private TabPageHeader tabPageHeader;

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Builds a header from the text and hands off to the other constructor.
        /// </summary>
        public TabPage(Control control, string headerText) : this(control, new TabPageHeader(headerText))
        {
        }

        public TabPage(Control control, TabPageHeader tabPageHeader)
        {
            InitializeComponent();

            this.control = control;
            this.tabPageHeader = tabPageHeader;

            // Links the header back to this page, so the header can reach the page it belongs to.
            tabPageHeader.page = this;

            control.Dock = DockStyle.Fill;
            control.Visible = true;
            Controls.Add(control);
            control.BringToFront();

            ParentChanged += new System.EventHandler(TabPage_ParentChanged);
            control.VisibleChanged += new System.EventHandler(Control_VisibleChanged);
        }

        private void TabPage_ParentChanged(object sender, System.EventArgs e)
        {
            control.Visible = true;
        }

        private void Control_VisibleChanged(object sender, System.EventArgs e)
        {
            var visible = control.Visible;
        }

        public TabPageHeader Header
        {
            get
            {
                return tabPageHeader;
            }
        }

        public Control Control
        {
            get
            {
                return control;
            }
        }
    }
}
