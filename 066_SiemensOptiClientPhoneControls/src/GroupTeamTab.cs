/*
 * Renders one group or team entry as a flat name button with three icon buttons (call, add to
 * board, options) laid over it, and turns clicks on them into GroupTeamTabEventArgs raised through
 * public events. The constructor must run InitializeComponent before forcing handle creation and
 * reparenting the icons onto the button. Hovering shows the icons and shortens the name to leave
 * room for them, and leaving hides them again. SetState draws the checked or unchecked look, and
 * _isChecked plus _isHamburgerMenu let the hover, leave and menu-closing handlers restore that
 * look.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Serialization;
using String = System.String;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class GroupTeamTab : System.Windows.Forms.UserControl
    {
		/// <summary>
		/// Topic key for every Lng.GetString lookup below; each lookup supplies the English text
		/// used as its fallback.
		/// </summary>
		private static readonly string lng_topic = "GroupTeamTab";
		private static readonly string l_sCallGroup = Lng.GetString(lng_topic, "CallGroup.Text", "Call Group");
		private static readonly string l_sCallTeam = Lng.GetString(lng_topic, "CallTeam.Text", "Call Team");
		private static readonly string ucOptionsText = Lng.GetString(lng_topic, "ucOptions.Text", "Communication options");
		private static readonly string l_stoolTipAddToActionBarText = Lng.GetString(lng_topic, "toolTipAddToActionBarSearch.Text", "Add to action bar");
		private static readonly string l_sTeam = Lng.GetString(lng_topic, "l_sTeam.Text", "Team - ");
		private static readonly string l_sGroup = Lng.GetString(lng_topic, "l_sGroup.Text", "Group - ");
		private SelectionType _selectedType = SelectionType.None;
		private string _groupTeamId;
        private string _name;
		/// <summary>
		/// Last state passed to SetState, reapplied after hover changes the text colour.
		/// </summary>
		private bool _isChecked = false;
        /// <summary>
        /// True only while the modal options menu is open, so MouseLeave does not reset the look
        /// underneath it.
        /// </summary>
        private bool _isHamburgerMenu = false;

        public GroupTeamTab(string name, SelectionType selectedType, string groupteamId, int count)
        {
            InitializeComponent();
            CreateHandles();
            // With the icons as children of the docked button, their transparent BackColor shows
            // the button's background instead of the UserControl's.
            makeCall.Parent = groupTeamName;
            add2Board.Parent = groupTeamName;
            hamburger.Parent = groupTeamName;

            _selectedType = selectedType;
            _groupTeamId = groupteamId;
            _name = name;

            groupTeamName.Text = name;
            groupTeamName.AccessibleName = name;
            groupTeamName.AccessibleDescription = name;

            // Icons start with no image and so stay invisible until a hover handler assigns one.
            makeCall.BackgroundImage = null;
            add2Board.BackgroundImage = null;
            hamburger.BackgroundImage = null;

            // Example: a Group named "Sales" with count 5 gets the tooltip "Group - Sales (5)".
            toolTip.RemoveAll();
            toolTip.ShowAlways = true;
            if (selectedType == SelectionType.Group)
            {
                toolTip.SetToolTip(groupTeamName, l_sGroup + name + " (" + count + ")");
            }
            else if (selectedType == SelectionType.Team)
            {
				toolTip.SetToolTip(groupTeamName, l_sTeam + name + " (" + count + ")");
            }
            else
            {
                toolTip.SetToolTip(groupTeamName, name + " (" + count + ")");
            }
            // Every type other than Group, including All and HandyContacts, gets the team call
            // text, though those two hide the icons below.
            if (selectedType == SelectionType.Group)
            {
                toolTip.SetToolTip(makeCall, l_sCallGroup);
            }
            else
            {
                toolTip.SetToolTip(makeCall, l_sCallTeam);
            }
            toolTip.SetToolTip(hamburger, ucOptionsText);
			toolTip.SetToolTip(add2Board, l_stoolTipAddToActionBarText);
            if (selectedType == SelectionType.All || selectedType == SelectionType.HandyContacts)
            {
                makeCall.Visible = false;
                add2Board.Visible = false;
                hamburger.Visible = false;
            }
            if (!DesignMode)
                Utils.getInstance().EnableAccessibility(this);
        }

        /// <summary>
        /// Reading Handle forces the window handle to exist, which SetState needs for
        /// InvokeRequired and BeginInvoke. Only the last handle read (makeCall) is tested against
        /// IntPtr.Zero.
        /// </summary>
        private void CreateHandles()
        {
            var temp = Handle;
			temp = groupTeamName.Handle;
            temp = hamburger.Handle;
            temp = add2Board.Handle;
            temp = makeCall.Handle;
            if (temp != IntPtr.Zero)
            {
                System.Diagnostics.Trace.WriteLine("GroupTeamTab, All handles were created.");
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("GroupTeamTab, CreateHandles failed.");
            }
        }

        public SelectionType selectedType
        {
            get { return _selectedType; }
        }

        public string groupTeamId
        {
            get { return _groupTeamId; }
        }

        /// <summary>
        /// Events are declared as plain EventHandler but always receive a GroupTeamTabEventArgs, so
        /// subscribers must cast the args.
        /// </summary>
        public event EventHandler ClickEvent;
        protected virtual void OnClickEvent(GroupTeamTabEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(this, e);
            }
        }

        public event EventHandler MakeCallEvent;
        protected virtual void OnMakeCallEvent(GroupTeamTabEventArgs e)
        {
            if (MakeCallEvent != null)
            {
                MakeCallEvent(this, e);
            }
        }

        public event EventHandler Add2BoardEvent;
        protected virtual void OnAdd2BoardEvent(GroupTeamTabEventArgs e)
        {
            if (Add2BoardEvent != null)
            {
                Add2BoardEvent(this, e);
            }
        }

        public event EventHandler HamburgerEvent;
        protected virtual void OnHamburgerEvent(GroupTeamTabEventArgs e)
        {
            if (HamburgerEvent != null)
            {
                HamburgerEvent(this, e);
            }
        }

		/// <summary>
		/// Signature used to re-enter SetState on the UI thread.
		/// </summary>
		private delegate void SetStateDelegate(bool param);
		public void SetState(bool state)
		{
			if (Handle == null)
			{
				return;
			}

			// From another thread the call is queued with BeginInvoke and returns at once, so the
			// new look appears later.
			if (InvokeRequired)
			{
                BeginInvoke(new SetStateDelegate(SetState), new object[] { state });
                return;
            }

			// Resets the colour a hover set to Black, in both branches.
			groupTeamName.ForeColor = Color.DarkGray;

			_isChecked = state;
            if (_isChecked)
            {
                // A 1-pixel padding shrinks the docked button, leaving a white frame around a
                // light grey checked background with bold text.
                Padding = new Padding(1);
                groupTeamName.BackColor = Color.FromArgb(249, 249, 249);
                groupTeamName.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            }
            else
            {
                Padding = new Padding(0);
                groupTeamName.BackColor = Color.White;
                groupTeamName.Font = new Font("Segoe UI Light", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }
        }

        /// <summary>
        /// Checks this tab only when its id equals the given id, so one call per tab selects
        /// exactly the matching tabs. Exceptions are only traced.
        /// </summary>
        public void SetState(string groupteamId)
        {
            try
            {
                SetState(_groupTeamId == groupteamId);
            }
            catch (Exception crashObj)
            {
                Trace.WriteLine("GroupTeamTab, set state crash: " + crashObj.Message);
            }
        }

        public Int32 getWidth()
        {
            return groupTeamName.Width;
        }

        private void groupTeamName_Click(object sender, EventArgs e)
        {
            // The cast yields null for clicks not caused by the mouse, such as keyboard
            // activation, and those still count; right and middle clicks are ignored.
            MouseEventArgs me = e as MouseEventArgs;
            if (me == null || me.Button == MouseButtons.Left)
            {
                GroupTeamTabEventArgs args = new GroupTeamTabEventArgs(_selectedType, _groupTeamId, SearchAction.group);
                OnClickEvent(args);
            }
        }

        private void makeCall_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent == null || mouseEvent.Button == MouseButtons.Left)
            {
                // Position in the parent's coordinates: the tab's location plus the icon's offset
                // inside the button docked at (0,0). Tab at (0,48) and icon at (162,1) give
                // (162,49).
                Point contextMenulocation = new Point(this.Location.X + makeCall.Location.X, this.Location.Y + makeCall.Location.Y);
                GroupTeamTabEventArgs args = new GroupTeamTabEventArgs(_selectedType, _groupTeamId, contextMenulocation, SearchAction.group);
                this.OnMakeCallEvent(args);
            }
        }

        private void add2Board_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if ((mouseEvent == null) || (mouseEvent.Button == MouseButtons.Left))
            {
                GroupTeamTabEventArgs args = new GroupTeamTabEventArgs(_selectedType, _groupTeamId, SearchAction.group);
                OnAdd2BoardEvent(args);
            }
        }

        private void hamburger_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent == null || mouseEvent.Button == MouseButtons.Left)
            {
                Trace.WriteLine("GroupTeamTab, hamburger_Click");
                // Set before ShowDialog and cleared after it returns, covering exactly the time
                // the modal menu is open.
                _isHamburgerMenu = true;

                HamburgerMenuGroup hamburgerMenu = new HamburgerMenuGroup("", true, (_selectedType == SelectionType.Group));
                // Tab at screen (300,200) with makeCall.Left 162 gives (452,205), which
                // fixFormLocation may then adjust.
                hamburgerMenu.Location = new Point(this.PointToScreen(Point.Empty).X + makeCall.Left - 10, this.PointToScreen(Point.Empty).Y + 5);
                Utils.getInstance().fixFormLocation(hamburgerMenu, true);
                hamburgerMenu.HamburgerMenuGroupEvent += HamburgerMenu_HamburgerMenuGroupEvent;
                hamburgerMenu.FormClosing += HamburgerMenu_FormClosing;
                hamburgerMenu.ShowDialog();

                _isHamburgerMenu = false;
            }
        }

        /// <summary>
        /// MouseLeave skipped the reset while the menu was open, so closing the menu reapplies the
        /// look.
        /// </summary>
        private void HamburgerMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetState(_isChecked);
        }

        /// <summary>
        /// Forwards the action chosen in the menu together with this tab's type and id.
        /// </summary>
        private void HamburgerMenu_HamburgerMenuGroupEvent(SearchEventArgs e)
        {
            var groupTeamEventArgs = new GroupTeamTabEventArgs(_selectedType, _groupTeamId, e.Action);
            OnHamburgerEvent(groupTeamEventArgs);
        }

        /// <summary>
        /// Wired to MouseEnter and MouseHover of the button and all three icons; sender picks which
        /// single icon gets its hover image while the others get their normal image.
        /// </summary>
        private void GroupTeamTab_MouseHover(object sender, EventArgs e)
        {
            groupTeamName.ForeColor = Color.Black;
            groupTeamName.UseVisualStyleBackColor = false;

            // Tabs with an empty id never show icons and keep their text unchanged on hover.
            if (!String.IsNullOrEmpty(_groupTeamId))
            {
                if (sender.Equals(hamburger))
                    hamburger.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.HamburgerHover;
                else
                    hamburger.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Hamburger;
                if (sender.Equals(makeCall))
                    makeCall.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeCallHover;
                else
                    makeCall.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeCall;
                if (sender.Equals(add2Board))
                    add2Board.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.add2BoardHover;
                else
                    add2Board.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.add2Board;
                // Reserves 70 pixels for the three 19-pixel icons, so a 220-pixel tab truncates
                // the name to 150 pixels.
                groupTeamName.Text = Siemens.Windows.Forms.Utils.CreateEllipsis(_name, groupTeamName, Siemens.Windows.Forms.Utils.EllipsisFormat.Path, this.Width - 70);
            }
        }

        /// <summary>
        /// Moving from the button onto an icon also fires this, followed by the icon's MouseEnter,
        /// which shows the images again.
        /// </summary>
        private void GroupTeamTab_MouseLeave(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_groupTeamId))
            {
                if (makeCall.BackgroundImage != null)
                    makeCall.BackgroundImage = null;
                if (add2Board.BackgroundImage != null)
                    add2Board.BackgroundImage = null;
                if (hamburger.BackgroundImage != null)
                    hamburger.BackgroundImage = null;
                // Without icons only 30 pixels are reserved, matching the Resize handler.
                groupTeamName.Text = Siemens.Windows.Forms.Utils.CreateEllipsis(_name, groupTeamName, Siemens.Windows.Forms.Utils.EllipsisFormat.Path, this.Width - 30);
            }

            if (!_isHamburgerMenu)
                SetState(_isChecked);
        }

        private void GroupTeamTab_Resize(object sender, System.EventArgs e)
        {
            // Recomputes the truncated name from the full _name each time, so widening the tab
            // restores hidden characters.
            groupTeamName.Text = Siemens.Windows.Forms.Utils.CreateEllipsis(_name, groupTeamName, Siemens.Windows.Forms.Utils.EllipsisFormat.Path, this.Width - 30);
        }
    }
}
