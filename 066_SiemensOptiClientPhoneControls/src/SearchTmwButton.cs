/*
 * A fixed-size row that shows a label, an hour spinner (0–23), a minute spinner (0–59) and a
 * delete link. Clicks on the link are re-raised as DeleteClickEvent, with this row as the sender.
 * The constructor lays out the children and then passes the initial hour and minute strings
 * through the text properties. Those properties ignore text that doesn't parse or is out of range,
 * so the spinner keeps its current value, which starts at 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Label = System.Windows.Forms.Label;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The row of an existing tell-me-when alert: its text, the hours and minutes it still runs,
    /// which the user can change, and a link that deletes it.
    /// </summary>
    public class SearchTmwButton : UserControl
    {
        private readonly SearchAction _action;
        private readonly string _id;
        private readonly Participant _contact;
        private readonly Label _label = new Label();
        private readonly NumericUpDown _hour = new NumericUpDown();
        private readonly NumericUpDown _minute = new NumericUpDown();
        private readonly LinkLabel _delete = new LinkLabel();

        public event EventHandler DeleteClickEvent;

        public SearchTmwButton(SearchAction action, string text, string deleteText, string id, Participant contact, string hour, string minute)
        {
            _action = action;
            _id = id;
            _contact = contact;

            Height = 58;
            BackColor = Color.White;
            _label.Text = text;
            _label.AutoEllipsis = true;
            _label.Location = new Point(8, 4);
            _label.Size = new Size(180, 20);
            // The maximums must be set before TmwHourStr and TmwMinuteStr run at the end of the
            // constructor, because SetValue checks against them. With the default maximum of 100,
            // an hour of "50" would be accepted.
            _hour.Maximum = 23;
            _hour.Location = new Point(8, 30);
            _hour.Width = 40;
            _minute.Maximum = 59;
            _minute.Location = new Point(64, 30);
            _minute.Width = 40;
            _delete.Text = deleteText;
            _delete.AutoSize = true;
            _delete.Location = new Point(120, 33);
            // The null check lets the link be clicked while nobody is subscribed.
            _delete.LinkClicked += delegate { if (DeleteClickEvent != null) DeleteClickEvent(this, EventArgs.Empty); };
            Controls.Add(_label);
            Controls.Add(_hour);
            Controls.Add(_minute);
            Controls.Add(_delete);
            // The spinners start at 0, so initial text that is rejected, such as "24" for the hour
            // or "abc", leaves 0 showing.
            TmwHourStr = hour;
            TmwMinuteStr = minute;
        }

        /// <summary>
        /// The hours as text; text that is no number in the range leaves the value.
        /// </summary>
        public string TmwHourStr
        {
            get { return _hour.Value.ToString(); }
            set { SetValue(_hour, value); }
        }

        public string TmwMinuteStr
        {
            get { return _minute.Value.ToString(); }
            set { SetValue(_minute, value); }
        }

        /// <summary>
        /// Returns the same value as TmwHourStr, but as a number for callers that calculate with
        /// it.
        /// </summary>
        public decimal getTmwHourValue()
        {
            return _hour.Value;
        }

        public decimal getTmwMinuteValue()
        {
            return _minute.Value;
        }

        private static void SetValue(NumericUpDown box, string text)
        {
            decimal value;
            // Out-of-range text is rejected before assignment, because setting NumericUpDown.Value
            // outside Minimum..Maximum throws. For example, "45" for the minute is set to 45,
            // while "60", null or "x" leave the old value. Parsing uses the current culture.
            if (decimal.TryParse(text, out value) && value >= box.Minimum && value <= box.Maximum)
                box.Value = value;
        }
    }
}
