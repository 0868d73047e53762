/*
 * Builds a fixed-height heading row that cannot be used: a docked, bold, dim-gray label on a
 * WhiteSmoke background, with no click handlers. TabStop is false, so keyboard navigation skips
 * it.
 */
using System.Drawing;
using System.Windows.Forms;

using Label = System.Windows.Forms.Label;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The heading of a group of menu rows; it cannot be clicked.
    /// </summary>
    public class SearchMenuButton : UserControl
    {
        public SearchMenuButton(string text)
        {
            // Uses the same 29-pixel height and label padding as SearchActionButton rows.
            Height = 29;
            BackColor = Color.WhiteSmoke;
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Padding = new Padding(8, 0, 4, 0);
            label.ForeColor = Color.DimGray;
            label.Font = new Font(label.Font, FontStyle.Bold);
            label.AutoEllipsis = true;
            label.Text = text;
            Controls.Add(label);
            TabStop = false;
        }
    }
}
