/*
 * Two 28-pixel picture boxes sit side by side. The call box dials NumberToDial, and the menu box
 * builds a context menu with one item for each phone address of the contact. Both go through Dial,
 * which skips empty numbers, starts an audio connection through ConnectionServiceManager and then
 * raises ClickEvent. Contact and NumberToDial are read when the user clicks, not at construction,
 * so they can be set any time before.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The call-back buttons of a notification row: the call button calls the number the row is
    /// about (or the contact's first phone number), the menu button offers the contact's other
    /// numbers. Either raises ClickEvent once the call is started.
    /// </summary>
    public class CommAddrPanelTMWToast : UserControl
    {
        private static readonly string l_sCallBackText = Lng.GetString("CommAddrPanelTMWToast", "CallBack.Text", "Call back");

        private readonly PictureBox _call = new PictureBox();
        private readonly PictureBox _menu = new PictureBox();
        private readonly ToolTip _toolTip = new ToolTip();
        private ButtonBackgroundTypes _buttonBackgroundType = ButtonBackgroundTypes.Normal;
        private Contact _contact;
        private string _numberToDial;

        public event EventHandler ClickEvent;

        public CommAddrPanelTMWToast()
        {
            BackColor = Color.Transparent;
            _call.Size = new Size(28, 28);
            _call.Location = new Point(0, 1);
            _call.BackgroundImage = Properties.Resources.MakeCall_28x28;
            _call.BackgroundImageLayout = ImageLayout.Stretch;
            _call.Cursor = Cursors.Hand;
            // NumberToDial is evaluated on each click, so later changes to Contact or the number
            // take effect.
            _call.Click += delegate { Dial(NumberToDial); };
            _call.MouseEnter += delegate { _call.BackgroundImage = Properties.Resources.MakeCall_28x28_Hover; };
            _call.MouseLeave += delegate { _call.BackgroundImage = Properties.Resources.MakeCall_28x28; };
            _menu.Size = new Size(28, 28);
            // The menu box starts at x = 32, which leaves a 4-pixel gap after the 28-pixel call
            // box.
            _menu.Location = new Point(32, 1);
            _menu.BackgroundImage = Properties.Resources.Hamburger;
            _menu.BackgroundImageLayout = ImageLayout.Stretch;
            _menu.Cursor = Cursors.Hand;
            _menu.Click += new EventHandler(Menu_Click);
            _toolTip.SetToolTip(_call, l_sCallBackText);
            Controls.Add(_call);
            Controls.Add(_menu);
        }

        public ButtonBackgroundTypes ButtonBackgroundType
        {
            get { return _buttonBackgroundType; }
            set { _buttonBackgroundType = value; }
        }

        /// <summary>
        /// The contact the row is about.
        /// </summary>
        public Contact Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        /// <summary>
        /// The number the call button calls; without one, the contact's first phone number.
        /// </summary>
        public string NumberToDial
        {
            get
            {
                // A stored number wins. With no number and no contact, the stored null or empty
                // value is returned, and Dial ignores it.
                if (!string.IsNullOrEmpty(_numberToDial) || _contact == null)
                    return _numberToDial;
                // Example: with no stored number and a contact holding an e-mail address followed
                // by two phone numbers, the first phone number's UserValue is returned.
                foreach (CommAddr commAddr in _contact.CommAddrs)
                {
                    if (commAddr.IsPhoneAddress())
                        return commAddr.UserValue;
                }
                // A contact without any phone address yields null, so the call box does nothing.
                return null;
            }
            set { _numberToDial = value; }
        }

        public void HamburgerMenuVisibility(bool visible)
        {
            _menu.Visible = visible;
        }

        private void Menu_Click(object sender, EventArgs e)
        {
            // Without a contact no menu opens, even if NumberToDial is set.
            if (_contact == null)
                return;
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (CommAddr commAddr in _contact.CommAddrs)
            {
                if (!commAddr.IsPhoneAddress())
                    continue;
                // Copying into a local gives each menu item's handler its own number rather than a
                // shared loop variable.
                string number = commAddr.UserValue;
                menu.Items.Add(commAddr.Descr + ": " + number, null, delegate { Dial(number); });
            }
            // The menu opens just below the menu box, aligned with its left edge.
            menu.Show(_menu, new Point(0, _menu.Height));
        }

        /// <summary>
        /// Starts a call to the number on the connection services.
        /// </summary>
        private void Dial(string number)
        {
            // Empty input returns before ClickEvent, so listeners hear only of calls that were
            // started.
            if (string.IsNullOrEmpty(number))
                return;
            Trace.WriteLine("CommAddrPanelTMWToast, call back " + number);
            // The result of InitConnection is not checked here; ClickEvent follows whether or not
            // a service took the number.
            ConnectionServiceManager.InitConnection(MediaTypes.Audio, number);
            if (ClickEvent != null)
                ClickEvent(this, EventArgs.Empty);
        }
    }
}
