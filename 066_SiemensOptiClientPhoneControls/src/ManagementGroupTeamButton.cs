/*
 * Shows one group or team as a clickable row made of a name button, a count label and a show/hide
 * picture. Clicking anywhere but the picture marks the row selected and raises ClickEvent with the
 * selected action and the id. Clicking the picture toggles the show flag and raises showed or
 * hided instead. Hover and leave handlers set colors at once, and each visual change also restarts
 * a 100 ms timer. When it fires, the background is recomputed on the UI thread from the real
 * cursor position, so the final look does not depend on the order of enter and leave events from
 * the child controls.
 */
using Siemens.Runtime;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Siemens.OptiClient.PhoneControls.Properties;
using Timer = System.Timers.Timer;


namespace Siemens.OptiClient.PhoneControls
{
    public partial class ManagementGroupTeamButton : UserControl
    {
        #region variables

        private static readonly string lng_topic = "ManagementGroupTeamButton";

        private static readonly string TooltipShowGroupTeamText = Lng.GetString(lng_topic, "TooltipShowGroupTeam.Text", "Show");

        private static readonly string TooltipHideGroupTeamText = Lng.GetString(lng_topic, "TooltipHideGroupTeam.Text", "Hide");

        private static readonly string TooltipShowHideGroupTeamText = Lng.GetString(lng_topic, "TooltipShowHideGroupTeam.Text", "Show/Hide");

        /// <summary>
        /// Sent back in every ClickEvent; stays null until a caller sets GroupTeamId.
        /// </summary>
        private string _groupTeamId = null;
        private SelectionType _selectedType = SelectionType.None;
        /// <summary>
        /// True means shown; it picks which pair of images pShow uses, and it is changed by
        /// ShowFlag or by clicking pShow.
        /// </summary>
        private bool _show = true;
        /// <summary>
        /// Backs Selected and decides the resting background: light gray (e0,e0,e0) when selected,
        /// white otherwise.
        /// </summary>
        private bool _checked = false;

        /// <summary>
        /// Created on the first UpdateComponentDelay call and reused after that;
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why UpdateComponent
        /// marshals to the UI thread.
        /// </summary>
        private Timer _tmrDelayUpdateComponent;
        /// <summary>
        /// Interval in milliseconds.
        /// </summary>
        private const int DelayUpdateComponentTimeout = 100;

        #endregion

        #region properties

        [Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public string ButtonName
        {
            get { return lbName.Text; }
            set
            {
                // Invoke is synchronous, so a setter called from another thread returns only after
                // the UI thread has applied the text and tooltip.
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        lbName.Text = value;
                        toolTip.SetToolTip(lbName, value);
                    });
                }
                else
                {
                    lbName.Text = value;
                    toolTip.SetToolTip(lbName, value);
                }
            }
        }

        [Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public string Count
        {
            get { return lbCount.Text; }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        lbCount.Text = value;
                    });
                }
                else
                {
                    lbCount.Text = value;
                }
            }
        }

        [Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public string GroupTeamId
        {
            get { return _groupTeamId; }
            set { _groupTeamId = value; }
        }

        [Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public SelectionType SelectedType
        {
            get { return _selectedType; }
            set { _selectedType = value; }
        }

        [Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public bool ShowFlag
        {
            get { return _show; }
            set
            {
                // The field is set before marshaling, so the delegate reads the new value
                // whichever thread runs it.
                _show = value;

                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        pShow.BackgroundImage = _show ? Resources.groupTeamShow : Resources.groupTeamHide;
                    });
                }
                else
                {
                    pShow.BackgroundImage = _show ? Resources.groupTeamShow : Resources.groupTeamHide;
                }
            }
        }

        [Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public bool Selected
        {
            get { return _checked; }
            set
            {
                _checked = value;

                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        this.BackColor = _checked ? Color.FromArgb(0xe0, 0xe0, 0xe0) : Color.White;
                    });
                }
                else
                {
                    this.BackColor = _checked ? Color.FromArgb(0xe0, 0xe0, 0xe0) : Color.White;
                }

                // A delayed check follows because, if the cursor is over the row, the hover color
                // must win over the selected color that was just set.
                UpdateComponentDelay(); 
            }
        }



        #endregion properties

        #region delegates

        private delegate void UpdateComponentDelegate();

        #endregion

        #region events

        /// <summary>
        /// Raised both for selection and for show/hide toggles; handlers tell them apart by the
        /// action in the event args, since no sender is passed.
        /// </summary>
        public event ManagagementFavoritesEventHandler ClickEvent;
        protected virtual void OnClickEvent(ManagementFavoritesEventArgs e)
        {
            if (ClickEvent != null) ClickEvent(e);
        }
        #endregion events

        public ManagementGroupTeamButton()
        {
            InitializeComponent();
            // The picture's tooltip is fixed here, while the name's tooltip follows ButtonName.
            toolTip.SetToolTip(pShow, TooltipShowHideGroupTeamText);
        }

        private void ManagementGroupTeamButton_MouseHover(object sender, EventArgs e)
        {
            // Enter and hover from the row and from all three children arrive here; only the
            // picture itself gets the hover variant of the current show/hide image.
            if (sender == pShow)
                pShow.BackgroundImage = _show ? Resources.groupTeamShowHover : Resources.groupTeamHideHover;
            else
                pShow.BackgroundImage = _show ? Resources.groupTeamShow : Resources.groupTeamHide;
            this.BackColor = Color.WhiteSmoke;
            UpdateComponentDelay();
        }

        private void ManagementGroupTeamButton_MouseLeave(object sender, EventArgs e)
        {
            // Moving between child controls fires leave and then enter, so the row can flicker to
            // its resting color briefly; the delayed update settles it.
            this.BackColor = _checked ? Color.FromArgb(0xe0, 0xe0, 0xe0) : Color.White;
            UpdateComponentDelay();
        }

        private void UpdateComponentDelay()
        {
            // Stop followed by Start restarts the interval, so a burst of events within 100 ms
            // leads to a single update 100 ms after the last one.
            if(_tmrDelayUpdateComponent != null)
                _tmrDelayUpdateComponent.Stop();
            if (_tmrDelayUpdateComponent == null)
            {
                _tmrDelayUpdateComponent = new Timer();
                _tmrDelayUpdateComponent.Elapsed += new ElapsedEventHandler(this._tmrUpdateComponent_Elapsed);
                _tmrDelayUpdateComponent.Interval = DelayUpdateComponentTimeout;
            }

            _tmrDelayUpdateComponent.Start();
        }

        private void _tmrUpdateComponent_Elapsed(object sender, System.EventArgs e)
        {
            this.UpdateComponent();

            // AutoReset is true by default, so stopping here makes each Start produce one update
            // instead of one every 100 ms.
            if (_tmrDelayUpdateComponent != null)
                _tmrDelayUpdateComponent.Stop();
        }

        private void UpdateComponent()
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke posts the call without blocking the timer thread; the re-entered
                // call then takes the UI-thread branch.
                this.BeginInvoke(new UpdateComponentDelegate(UpdateComponent));
            }
            else if (!this.IsDisposed)
            {
                // is mouse over control
                if (this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                {
                    this.BackColor = Color.WhiteSmoke;
                }
                else
                {
                    this.BackColor = _checked ? Color.FromArgb(0xe0, 0xe0, 0xe0) : Color.White;
                    pShow.BackgroundImage = _show ? Resources.groupTeamShow : Resources.groupTeamHide;
                }
            }
        }

        private void pShow_Click(object sender, EventArgs e)
        {
            // The flag flips before the event is raised, so the event carries the new state: a
            // shown row that is clicked raises hided.
            _show = !_show;

            Trace.WriteLine("ManagementGroupTeamButton, pShow_Click - change '" + lbName.Text + "' visibility to: " + _show.ToString());

            // The hover variant is used because the cursor is on the picture when it is clicked.
            pShow.BackgroundImage = _show ? Resources.groupTeamShowHover : Resources.groupTeamHideHover;

            OnClickEvent(new ManagementFavoritesEventArgs(_show ? ManagementFavoritesAction.showed : ManagementFavoritesAction.hided, _groupTeamId));

            UpdateComponentDelay();
        }

        private void ManagementGroupTeamButton_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("ManagementGroupTeamButton, pShow_Click - change '" + lbName.Text + "' visibility to: " + _show.ToString());

            // This control never sets Selected back to false itself; clearing it is left to the
            // caller.
            Selected = true;

            OnClickEvent(new ManagementFavoritesEventArgs(ManagementFavoritesAction.selected, _groupTeamId));

            UpdateComponentDelay();
        }
    }
}
