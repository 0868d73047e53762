// Stand-in for Infragistics.Win.UltraWinStatusBar (a vendor library that is not served): a status
// bar panel's appearance, size, style and hosted control, kept for whoever shows the panel; the
// stand-in itself draws nothing. Only the members the client's code calls.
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
        AutoStatusText,
        ControlContainer
    }

    /// <summary>
    /// A panel of a status bar.
    /// </summary>
    public class UltraStatusPanel
    {
        private readonly Appearance m_appearance = new Appearance();

        public UltraStatusPanel()
        {
            Enabled = true;
            Visible = true;
        }

        public Appearance Appearance { get { return m_appearance; } }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public PanelSizingMode SizingMode { get; set; }

        public PanelStyle Style { get; set; }

        public int Width { get; set; }

        public string ToolTipText { get; set; }

        public Control Control { get; set; }
    }
}
