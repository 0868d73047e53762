// Stand-in for the Infragistics WinForms controls (not served here): the appearance of an item, on
// plain WinForms. Called members only.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// How the background blends from BackColor to BackColor2.
    /// </summary>
    public enum GradientStyle
    {
        Default,
        ForwardDiagonal
    }

    /// <summary>
    /// The look of an item: its image and text colour, shown by the WinForms item it belongs to.
    /// </summary>
    public class Appearance
    {
        private ToolStripItem m_item;
        private Image m_image;
        private Color m_colorFore;
        private Color m_colorBack;

        public Appearance()
        {
        }

        internal Appearance(ToolStripItem item)
        {
            m_item = item;
        }

        public Image Image
        {
            get { return m_image; }
            set
            {
                m_image = value;
                if (m_item != null)
                    m_item.Image = value;
            }
        }

        public Color ForeColor
        {
            get { return m_colorFore; }
            set
            {
                m_colorFore = value;
                if (m_item != null)
                    m_item.ForeColor = value;
            }
        }

        public Color BackColor
        {
            get { return m_colorBack; }
            set
            {
                m_colorBack = value;
                if (m_item != null)
                    m_item.BackColor = value;
            }
        }

        /// <summary>
        /// The second colour of a gradient background; a WinForms item shows BackColor only.
        /// </summary>
        public Color BackColor2 { get; set; }

        public GradientStyle BackGradientStyle { get; set; }
    }
}
