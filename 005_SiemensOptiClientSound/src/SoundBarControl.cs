/*
 * Builds a bar of command buttons for the sound service and lays them out left to right in groups.
 * On first load it creates a button for each command the service provides and subscribes to the
 * commands' AvailableChanged events; the green and red buttons are subscribed only while shown. It
 * then runs the layout once, and each later availability change runs it again on the UI thread.
 * SetCommandValue can hide or show the green and red buttons, and RemoveInvisibleButtons decides
 * whether hidden ones still keep their slot. Dispose detaches the handlers from the service's
 * commands.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Forms;
using Siemens.Collections.Generic;

namespace Siemens.OptiClient.Sound
{
    /// <summary>
    /// Implements ICommandValue, so named boolean settings arrive through SetCommandValue. A button
    /// field stays null when the service lacks that command, so every later step checks the field
    /// before using it.
    /// </summary>
    public class SoundBarControl : BarControl, ICommandValue
    {
        /// <summary>
        /// May be null; OnLoad then adds no buttons and never runs the layout.
        /// </summary>
        private Siemens.OptiClient.SoundService.SoundService m_serviceSound;
        private BarControlCommandButton buttonGreen;
        private BarControlCommandButton buttonRed;
        private BarControlCommandButton buttonMute;
        private BarControlCommandButton buttonFreeset;
        private BarControlCommandButton buttonHeadset;
        private BarControlCommandButton buttonSecondset;
        private BarControlCommandButton buttonRecordCommand;
        private ToolTip _tooltip;
        /// <summary>
        /// False by default, so hidden green and red buttons still reserve their width in the
        /// layout.
        /// </summary>
        private bool _removeNotVisibleButtons = false;
        /// <summary>
        /// Set before the service null check, so a bar without a service also skips any later load.
        /// </summary>
        private bool _bInitialized = false;

        public SoundBarControl(Siemens.OptiClient.SoundService.SoundService serviceSound)
        {
            InitializeComponent();

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false); // kein Control, sondern Container
            this.BackColor = Color.Transparent;

            // One tooltip serves all buttons, shown as a balloon in the schema's active back
            // color.
            _tooltip = new ToolTip();
            _tooltip.BackColor = OptiClientSchema.BackColorActive;
            _tooltip.IsBalloon = true;
            _tooltip.ShowAlways = true;

            m_serviceSound = serviceSound;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // A second load returns here, so buttons and handlers are never added twice.
            if (_bInitialized)
                return;

            _bInitialized = true;

            if (m_serviceSound == null)
                return;

            if (m_serviceSound.GreenCommand != null)
            {
                // The button image is looked up by the command's Id.
                buttonGreen = new BarControlCommandButton(m_serviceSound.GreenCommand, OptiClientSchema.LoadImage(m_serviceSound.GreenCommand.Id));
                buttonGreen.Name = "buttonGreen";
                _tooltip.SetToolTip(buttonGreen, buttonGreen.ToolTipText);
                Controls.Add(buttonGreen);

                // GreenButtonVisible starts true, so this normally subscribes the green command
                // and runs the layout. If SetCommandValue hid the button before load, it stays
                // hidden and unsubscribed instead.
                OnGreenButtonVisibleChanged();
            }
            if (m_serviceSound.RedCommand != null)
            {
                buttonRed = new BarControlCommandButton(m_serviceSound.RedCommand, OptiClientSchema.LoadImage(m_serviceSound.RedCommand.Id));
                buttonRed.Name = "buttonRed";
                _tooltip.SetToolTip(buttonRed, buttonRed.ToolTipText);
                Controls.Add(buttonRed);

                OnRedButtonVisibleChanged();
            }
            if (m_serviceSound.MuteCommand != null)
            {
                // The mute button also loads images keyed by the Id with ".Checked" and
                // ".Unchecked" appended.
                buttonMute = new BarControlCommandButton(m_serviceSound.MuteCommand, OptiClientSchema.LoadImage(m_serviceSound.MuteCommand.Id), OptiClientSchema.LoadImage(m_serviceSound.MuteCommand.Id + ".Checked"), OptiClientSchema.LoadImage(m_serviceSound.MuteCommand.Id + ".Unchecked"));
                buttonMute.Name = "buttonMute";
                _tooltip.SetToolTip(buttonMute, buttonMute.ToolTipText);
                Controls.Add(buttonMute);
                m_serviceSound.MuteCommand.AvailableChanged += new System.EventHandler(Command_AvailableChanged);
            }
            if (m_serviceSound.FreesetCommand != null)
            {
                buttonFreeset = new BarControlCommandButton(m_serviceSound.FreesetCommand, OptiClientSchema.LoadImage(m_serviceSound.FreesetCommand.Id));
                buttonFreeset.Name = "buttonFreeset";
                _tooltip.SetToolTip(buttonFreeset, buttonFreeset.ToolTipText);
                Controls.Add(buttonFreeset);
                m_serviceSound.FreesetCommand.AvailableChanged += new System.EventHandler(Command_AvailableChanged);
            }
            if (m_serviceSound.HeadsetCommand != null)
            {
                buttonHeadset = new BarControlCommandButton(m_serviceSound.HeadsetCommand, OptiClientSchema.LoadImage(m_serviceSound.HeadsetCommand.Id));
                buttonHeadset.Name = "buttonHeadset";
                Controls.Add(buttonHeadset);
                m_serviceSound.HeadsetCommand.AvailableChanged += new System.EventHandler(Command_AvailableChanged);
            }
            if (m_serviceSound.SecondsetCommand != null)
            {
                buttonSecondset = new BarControlCommandButton(m_serviceSound.SecondsetCommand, OptiClientSchema.LoadImage(m_serviceSound.SecondsetCommand.Id));
                buttonSecondset.Name = "buttonSecondset";
                _tooltip.SetToolTip(buttonSecondset, buttonSecondset.ToolTipText);
                Controls.Add(buttonSecondset);
                m_serviceSound.SecondsetCommand.AvailableChanged += new System.EventHandler(Command_AvailableChanged);
            }

            if (m_serviceSound.RecordCommand != null)
            {
                buttonRecordCommand = new BarControlCommandButton(m_serviceSound.RecordCommand, OptiClientSchema.LoadImage(m_serviceSound.RecordCommand.Id));
                buttonRecordCommand.Name = "Record";
                // Extra Click handler used only to close the balloon after a click.
                buttonRecordCommand.Click += new System.EventHandler(ButtonRecordCommand_Click);
                _tooltip.SetToolTip(buttonRecordCommand, buttonRecordCommand.ToolTipText);
                Controls.Add(buttonRecordCommand);
                m_serviceSound.RecordCommand.AvailableChanged += new System.EventHandler(Command_AvailableChanged);
            }

            // Places every button now. The green and red steps above already ran the layout, but
            // the later buttons did not exist yet.
            Command_AvailableChanged(this, EventArgs.Empty);
        }

        private void ButtonRecordCommand_Click(object sender, System.EventArgs e)
        {
            // Switching Active off hides any balloon currently shown, and switching it back on
            // lets tooltips appear again on the next hover.
            _tooltip.Active = false; _tooltip.Active = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The sound service outlives the bar, so its commands must keep no handler of it.
            if (disposing && m_serviceSound != null)
            {
                // Collects all seven commands, skipping null ones. A handler that was never added,
                // such as a hidden green or red one, is simply not found and nothing happens. A
                // new EventHandler for the same method and instance compares equal to the one
                // added, so it removes it.
                foreach (SoundService.SoundCommand command in new SoundService.SoundCommand[] { m_serviceSound.GreenCommand, m_serviceSound.RedCommand, m_serviceSound.MuteCommand, m_serviceSound.FreesetCommand, m_serviceSound.HeadsetCommand, m_serviceSound.SecondsetCommand, m_serviceSound.RecordCommand })
                {
                    if (command != null)
                        command.AvailableChanged -= new System.EventHandler(Command_AvailableChanged);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the help id, bar order and a starting size of 164 by 28; the layout later replaces
        /// Width.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SoundBarControl
            // 
            this.HelpContextId = 41310;
            this.MainBarOrder = -98;
            this.Name = "SoundBarControl";
            this.Size = new System.Drawing.Size(164, 28);
            this.ResumeLayout(false);
        }

        private bool _bGreenButtonVisible = true;
        /// <summary>
        /// Setting the current value again returns at once; only a real change runs
        /// OnGreenButtonVisibleChanged.
        /// </summary>
        private bool GreenButtonVisible
        {
            get { return _bGreenButtonVisible; }
            set
            {
                if (_bGreenButtonVisible == value)
                    return;

                _bGreenButtonVisible = value;
                OnGreenButtonVisibleChanged();
            }
        }
        /// <summary>
        /// Does nothing until OnLoad has created the button. The subscription flag ensures the
        /// handler is added at most once and removed only if it was added. Showing the button also
        /// runs the layout.
        /// </summary>
        private void OnGreenButtonVisibleChanged()
        {
            if (buttonGreen == null)
                return;

            if (GreenButtonVisible)
            {
                if (!_greenCommandAvailableChangedSubscribed)
                {
                    m_serviceSound.GreenCommand.AvailableChanged += new System.EventHandler(Command_AvailableChanged);
                    _greenCommandAvailableChangedSubscribed = true;
                    Command_AvailableChanged(this, EventArgs.Empty);
                }
                buttonGreen.Visible = true;
            }
            else
            {
                if (_greenCommandAvailableChangedSubscribed)
                {
                    m_serviceSound.GreenCommand.AvailableChanged -= new System.EventHandler(Command_AvailableChanged);
                    _greenCommandAvailableChangedSubscribed = false;
                }
                buttonGreen.Visible = false;
            }
        }

        private bool _bRedButtonVisible = true;
        /// <summary>
        /// Works like GreenButtonVisible, for the red button.
        /// </summary>
        private bool RedButtonVisible
        {
            get { return _bRedButtonVisible; }
            set
            {
                if (_bRedButtonVisible == value)
                    return;

                _bRedButtonVisible = value;
                OnRedButtonVisibleChanged();
            }
        }
        /// <summary>
        /// Same steps as OnGreenButtonVisibleChanged, using the red button, command and flag.
        /// </summary>
        private void OnRedButtonVisibleChanged()
        {
            if (buttonRed == null)
                return;

            if (RedButtonVisible)
            {
                if (!_redCommandAvailableChangedSubscribed)
                {
                    m_serviceSound.RedCommand.AvailableChanged += new System.EventHandler(Command_AvailableChanged);
                    _redCommandAvailableChangedSubscribed = true;
                    Command_AvailableChanged(this, EventArgs.Empty);
                }
                buttonRed.Visible = true;
            }
            else
            {
                if (_redCommandAvailableChangedSubscribed)
                {
                    m_serviceSound.RedCommand.AvailableChanged -= new System.EventHandler(Command_AvailableChanged);
                    _redCommandAvailableChangedSubscribed = false;
                }
                buttonRed.Visible = false;
            }
        }

        /// <summary>
        /// Read only during each layout pass.
        /// </summary>
        public bool RemoveInvisibleButtons
        {
            get { return _removeNotVisibleButtons; }
            set { _removeNotVisibleButtons = value; }
        }

        private bool _greenCommandAvailableChangedSubscribed = false;
        private bool _redCommandAvailableChangedSubscribed = false;
        /// <summary>
        /// Lays out the buttons and sets the bar's Width. When called off the UI thread, Invoke
        /// re-enters it there and waits for it to finish. Groups are green and red, then mute, then
        /// freeset and headset, then secondset and record. A 4-pixel gap follows a group only if it
        /// placed a button.
        /// </summary>
        private void Command_AvailableChanged(object sender, System.EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new System.EventHandler(Command_AvailableChanged), new object[] { sender, e });
            }
            else
            {
                // Example with 24-pixel buttons, where freeset and secondset are unavailable.
                // Green goes at 0 and red at 24, then the gap makes 52; mute goes at 52, then the
                // gap makes 80; headset goes at 80, then the gap makes 108; record goes at 108,
                // giving Width 132.
                int x = 0;
                bool newGroup = false;
                if (buttonGreen != null && m_serviceSound.GreenCommand != null && m_serviceSound.GreenCommand.Available)
                {
                    // A hidden button kept in the layout still gets its Location, so its width
                    // remains as an empty space in the bar.
                    if (!_removeNotVisibleButtons || GreenButtonVisible)
                    {
                        buttonGreen.Location = new Point(x, 2);
                        x += buttonGreen.Width;
                        newGroup = true;
                    }
                }
                if (buttonRed != null && m_serviceSound.RedCommand != null && m_serviceSound.RedCommand.Available)
                {
                    if (!_removeNotVisibleButtons || RedButtonVisible)
                    {
                        buttonRed.Location = new Point(x, 2);
                        x += buttonRed.Width;
                        newGroup = true;
                    }
                }
                // Adds the gap after the green and red group, then resets the flag for the next
                // group.
                if (newGroup)
                {
                    x += 4; newGroup = false;
                }
                if (buttonMute != null && m_serviceSound.MuteCommand != null && m_serviceSound.MuteCommand.Available)
                {
                    buttonMute.Location = new Point(x, 2);
                    x += buttonMute.Width;
                    newGroup = true;
                }
                if (newGroup)
                {
                    x += 4; newGroup = false;
                }
                if (buttonFreeset != null && m_serviceSound.FreesetCommand != null && m_serviceSound.FreesetCommand.Available)
                {
                    buttonFreeset.Location = new Point(x, 2);
                    x += buttonFreeset.Width;
                    newGroup = true;
                }
                if (buttonHeadset != null && m_serviceSound.HeadsetCommand != null && m_serviceSound.HeadsetCommand.Available)
                {
                    buttonHeadset.Location = new Point(x, 2);
                    x += buttonHeadset.Width;
                    newGroup = true;
                }
                if (newGroup)
                {
                    x += 4; newGroup = false;
                }
                if (buttonSecondset != null && m_serviceSound.SecondsetCommand != null && m_serviceSound.SecondsetCommand.Available)
                {
                    buttonSecondset.Location = new Point(x, 2);
                    x += buttonSecondset.Width;
                    newGroup = true;
                }
                // No gap separates record from secondset, and none follows the last group.
                if (buttonRecordCommand != null && m_serviceSound.RecordCommand != null && m_serviceSound.RecordCommand.Available)
                {
                    buttonRecordCommand.Location = new Point(x, 2);
                    x += buttonRecordCommand.Width;
                    newGroup = true;
                }
                // With no available button, x stays 0 and the bar's width becomes 0.
                Width = x;
            }
        }

        public List<string> CommandIds
        {
            get { return _listCommandIds; }
        }

        /// <summary>
        /// The sound bar has no selector button.
        /// </summary>
        public void ClickButtonSelector()
        {
        }

        /// <summary>
        /// The form overload does nothing either.
        /// </summary>
        public void ClickButtonSelector(Form form)
        {
        }

        private List<string> _listCommandIds = new List<string>();

        /// <summary>
        /// Matching is case-insensitive, so "GreenButton" and "greenbutton" both set
        /// GreenButtonVisible. A null sName throws on ToLowerInvariant, and an unknown name throws
        /// NotImplementedException.
        /// </summary>
        public void SetCommandValue(string sName, bool bValue)
        {
            switch (sName.ToLowerInvariant())
            {
                case "redbutton":
                    RedButtonVisible = bValue;

                    return;

                case "greenbutton":
                    GreenButtonVisible = bValue;

                    return;

                case "removeinvisiblebuttons":
                    RemoveInvisibleButtons = bValue;

                    return;

            }
            throw new NotImplementedException("SetCommandVisible to " + sName);
        }

        /// <summary>
        /// The copy shares the same service and builds its own buttons on its own first load.
        /// </summary>
        public override BarControl CreateNewObject()
        {
            return new SoundBarControl(m_serviceSound);
        }
    }
}
