// Stand-in for the Infragistics WinForms controls (not served here): a status bar panel, on plain
// WinForms (a ToolStripStatusLabel). Called members only.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode
    {
        Fixed,
        Automatic
    }

    public enum PanelStyle
    {
        Button,
        AutoStatusText,
        ControlContainer
    }

    /// <summary>
    /// A panel of a status bar: text, image and tool tip; a fixed panel keeps its width.
    /// </summary>
    public class UltraStatusPanel : ToolStripStatusLabel
    {
        private Appearance m_appearance;
        private PanelSizingMode m_eSizingMode;

        public UltraStatusPanel()
        {
            m_appearance = new Appearance(this);
        }

        public Appearance Appearance
        {
            get { return m_appearance; }
        }

        public PanelSizingMode SizingMode
        {
            get { return m_eSizingMode; }
            set
            {
                m_eSizingMode = value;
                AutoSize = value != PanelSizingMode.Fixed;
            }
        }

        /// <summary>
        /// A button panel is clicked like a button.
        /// </summary>
        public PanelStyle Style { get; set; }

        /// <summary>
        /// The control a control-container panel holds, for the status bar that shows it.
        /// </summary>
        public Control Control { get; set; }
    }
}
