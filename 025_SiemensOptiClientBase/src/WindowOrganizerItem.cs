/*
 * Builds one clickable tile that shows a layout's index, picture and localized name. When any part
 * of it is clicked, it arranges the windows in that layout through WindowOrganizer.Arrange and
 * then closes the chooser through WindowOrganizerForm.CloseForm. The constructor places three
 * child controls at fixed positions inside a 350 by 100 tile and wires the same click and hover
 * handlers to each one. GetImage and GetText map the layout to a resource picture and a localized
 * string, and fall back to the cascade entry for any other value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Runtime;
using Siemens.OptiClient.Base.Properties;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// One layout tile of WindowOrganizerForm: its number key, picture and name. A click applies
    /// the layout.
    /// </summary>
    public class WindowOrganizerItem : UserControl
    {
        /// <summary>
        /// The class name, used as the topic of every Lng.GetString lookup in GetText.
        /// </summary>
        private static readonly string s_sLngTopic = typeof(WindowOrganizerItem).Name;
        private static readonly Color s_colorBack = Color.FromArgb(53, 55, 58);
        private static readonly Color s_colorHover = Color.FromArgb(80, 83, 87);

        private readonly ArrangeLayout m_eLayout;

        public WindowOrganizerItem(int iIndex, ArrangeLayout eLayout)
        {
            m_eLayout = eLayout;
            Size = new Size(350, 100);
            Margin = new Padding(2);
            BackColor = s_colorBack;
            ForeColor = Color.White;
            Cursor = Cursors.Hand;

            Label labelIndex = new Label();
            labelIndex.Text = iIndex.ToString();
            labelIndex.Font = new Font("Segoe UI", 20F, FontStyle.Bold);
            // The three children split the 350-pixel width: the index sits at x 8 to 48, the
            // picture at 56 to 176 and the name at 184 to 344, with 8-pixel gaps between them.
            labelIndex.Bounds = new Rectangle(8, 0, 40, 100);
            labelIndex.TextAlign = ContentAlignment.MiddleCenter;

            PictureBox picture = new PictureBox();
            picture.Image = GetImage(eLayout);
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.Bounds = new Rectangle(56, 10, 120, 80);

            Label labelText = new Label();
            labelText.Text = GetText(eLayout);
            labelText.Font = new Font("Segoe UI", 10F);
            labelText.Bounds = new Rectangle(184, 0, 160, 100);
            labelText.TextAlign = ContentAlignment.MiddleLeft;

            foreach (Control control in new Control[] { labelIndex, picture, labelText })
            {
                // Each child gets its own handlers because a click or mouse entry over a child is
                // raised on the child, not on the tile.
                control.Click += delegate { ApplyArrangeLayout(); };
                control.MouseEnter += delegate { BackColor = s_colorHover; };
                // The tile itself has no hover handlers, so pointing at the gaps between children
                // shows the normal colour.
                control.MouseLeave += delegate { BackColor = s_colorBack; };
                Controls.Add(control);
            }
            // This handles clicks on the gaps between the children, which reach the tile itself.
            Click += delegate { ApplyArrangeLayout(); };
        }

        public ArrangeLayout Layout
        {
            get { return m_eLayout; }
        }

        /// <summary>
        /// Arranges the windows in this layout and closes the chooser.
        /// </summary>
        public void ApplyArrangeLayout()
        {
            // The chooser is closed only after Arrange returns; if Arrange throws, it stays open.
            WindowOrganizer.Arrange(m_eLayout);
            WindowOrganizerForm.CloseForm();
        }

        private static Image GetImage(ArrangeLayout eLayout)
        {
            switch (eLayout)
            {
                case ArrangeLayout.One_single: return Resources.arrange1;
                case ArrangeLayout.Two_divided50: return Resources.arrange2;
                case ArrangeLayout.Two_divided70: return Resources.arrange3;
                case ArrangeLayout.Two_2Monitors: return Resources.arrange4;
                case ArrangeLayout.Three_SideBySide: return Resources.arrange5;
                case ArrangeLayout.Three_Grid: return Resources.arrange6;
                case ArrangeLayout.Three_2Monitors: return Resources.arrange7;
                // Any layout not listed above falls back to the cascade picture.
                default: return Resources.cascade;
            }
        }

        private static string GetText(ArrangeLayout eLayout)
        {
            switch (eLayout)
            {
                case ArrangeLayout.One_single: return Lng.GetString(s_sLngTopic, "One_single", "Full screen");
                case ArrangeLayout.Two_divided50: return Lng.GetString(s_sLngTopic, "Two_divided50", "Side by side");
                case ArrangeLayout.Two_divided70: return Lng.GetString(s_sLngTopic, "Two_divided70", "Side by side 70:30");
                case ArrangeLayout.Two_2Monitors: return Lng.GetString(s_sLngTopic, "Two_2Monitors", "One per monitor");
                case ArrangeLayout.Three_SideBySide: return Lng.GetString(s_sLngTopic, "Three_SideBySide", "Side by side");
                case ArrangeLayout.Three_Grid: return Lng.GetString(s_sLngTopic, "Three_Grid", "Grid");
                case ArrangeLayout.Three_2Monitors: return Lng.GetString(s_sLngTopic, "Three_2Monitors", "On two monitors");
                // Unlisted layouts get the cascade name, matching the picture chosen in GetImage.
                default: return Lng.GetString(s_sLngTopic, "Cascade", "Cascade");
            }
        }
    }
}
