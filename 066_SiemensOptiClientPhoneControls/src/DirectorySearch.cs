using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Runtime;
using Label = System.Windows.Forms.Label;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The last row of a contact picker: "Search in directory for ..."; a click asks the picker to
    /// search the directory for that text.
    /// </summary>
    public class DirectorySearch : UserControl
    {
        private static readonly string l_sSearchDirectoryText = Lng.GetString("DirectorySearch", "SearchDirectoryFor.Text", "Search in directory for '{0}'");

        private readonly Label _label = new Label();
        private string _searchDirectoryFor = "";

        public event EventHandler ClickEvent;

        public DirectorySearch()
        {
            Height = 29;
            BackColor = Color.White;
            _label.Dock = DockStyle.Fill;
            _label.TextAlign = ContentAlignment.MiddleLeft;
            _label.Padding = new Padding(8, 0, 4, 0);
            _label.ForeColor = Color.RoyalBlue;
            _label.AutoEllipsis = true;
            _label.Cursor = Cursors.Hand;
            _label.Click += delegate { if (ClickEvent != null) ClickEvent(this, EventArgs.Empty); };
            Controls.Add(_label);
        }

        /// <summary>
        /// The text to search the directory for.
        /// </summary>
        public string SearchDirectoryFor
        {
            get { return _searchDirectoryFor; }
            set
            {
                _searchDirectoryFor = value ?? "";
                _label.Text = string.Format(l_sSearchDirectoryText, _searchDirectoryFor);
            }
        }
    }
}
