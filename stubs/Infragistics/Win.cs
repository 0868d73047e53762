// Stand-in for Infragistics.Win (a vendor library that is not served): the appearance of a tool
// or status panel as plain System.Drawing values. Only the members the client's code calls.
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// How a background blends from BackColor to BackColor2.
    /// </summary>
    public enum GradientStyle
    {
        Default,
        ForwardDiagonal
    }

    /// <summary>
    /// Colours and image of a tool or panel.
    /// </summary>
    public class Appearance
    {
        public Image Image { get; set; }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public Color BackColor2 { get; set; }

        public GradientStyle BackGradientStyle { get; set; }
    }
}
