/*
 * Embeds a volume slider and a settings button in a bar, keeping the slider in step with the sound
 * service's main audio channel. OnLoad subscribes to main-channel changes; ChannelMainChanged then
 * rebinds to the current channel and pushes its volume into the slider. Slider moves go back to
 * the channel, and m_bLock stops that write-back while the channel itself is updating the slider.
 * The button, or ClickButtonSelector, toggles a popup with further sliders. SetCommandValue lets
 * callers hide the slider and leave only the button.
 */
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.SoundService.Audio;

using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Audio;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.Diagnostics.Logging;
using Siemens.Collections.Generic;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Sound
{
	/// <summary>
	/// Summary description for VolumeBarControl.
	/// </summary>
	public class VolumeBarControl : BarControl, ICommandValue
	{
		#region private
		
		/// <summary>
		/// Created in the constructor and created again on every read of ToolTipText; it only ever
		/// targets buttonSelector.
		/// </summary>
		private ToolTip		_tooltip                              = null;
		private string      _sTooltipText                         = Siemens.Runtime.Lng.GetString( "VolumeBarControl", "buttonSelector.ToolTipTitle", "Zeigt die weiteren Lautstärkeeinstellungen an");
		/// <summary>
		/// Starts true, so the constructor's OnFlatStyleChanged call keeps the flat trackbar and
		/// skips the button image swap.
		/// </summary>
		private bool        m_bFlatStyle                          = true;
		private bool        m_bShowSelector                       = true;
		private bool        m_bShowTrackBar                       = true;
		
		 //Vars for special Command
        private List<String>         _listCommandIds              = new List<string>();
		    
		#endregion

		#region Variable declaration

		/// <summary>
		/// Stays null when the constructor gets null; OnLoad then skips all channel binding.
		/// </summary>
		private Siemens.OptiClient.SoundService.SoundService m_serviceSound = null;
		private  Trackbarex           trackbarMain;
		private  Siemens.OptiClient.Forms.Button buttonSelector;
		private  System.ComponentModel.IContainer components      = null;

		/// <summary>
		/// The channel whose ValueChanged is currently subscribed; ChannelMainChanged unsubscribes
		/// it before switching, so at most one channel feeds the slider.
		/// </summary>
		private  Siemens.OptiClient.SoundService.Audio.Channel m_channelMain = null;
		/// <summary>
		/// True only while VolumeMain_ValueChanged writes the slider, so trackbarMain_ValueChanged
		/// does not echo that value back into the channel.
		/// </summary>
		private  bool                 m_bLock                     = false;
		/// <summary>
		/// Created lazily on the first button click and reset to null when its window hides, so
		/// each opening after a hide builds a fresh popup.
		/// </summary>
		private ShowPopupWindow       m_showPopupWindow           = null;
	
		
		#endregion
    
        #region Constructor, Load, Destructor

        /// <summary>
		/// Constructor
		/// </summary>
		internal VolumeBarControl(Siemens.OptiClient.SoundService.SoundService serviceSound)
		{
			// Must run first: OnFlatStyleChanged and the tooltip setup below use trackbarMain and
			// buttonSelector, which this creates.
			InitializeComponent();
			
			// additional code... if any...
			OnFlatStyleChanged();
			// Transparent BackColor needs SupportsTransparentBackColor; Selectable false keeps the
			// bar from taking focus.
			SetStyle(ControlStyles.SupportsTransparentBackColor  , true);
			SetStyle(ControlStyles.Selectable                    , false);
			BackColor                                            = System.Drawing.Color.Transparent;
			_tooltip                                             = new ToolTip();
            _tooltip.BackColor                                   = OptiClientSchema.BackColorActive;
			_tooltip.IsBalloon                                   = true;
			_tooltip.ShowAlways                                  = true;
			_tooltip.SetToolTip(buttonSelector                   , _sTooltipText );
            UpdateButtonsBackImage();
            // Assigned last, but nothing in the constructor needs it; it is first used in OnLoad.
            m_serviceSound                                       = serviceSound;

		}
	
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Without a sound service the slider stays unbound and its moves change nothing.
			if (m_serviceSound == null) { return; }

			m_serviceSound.AudioManager.ChannelMainChanged += new EventHandler(ChannelMainChanged);
			// Calls the handler once directly, so the slider shows the current volume without
			// waiting for the first change event.
			ChannelMainChanged(null, EventArgs.Empty);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
			// Hides the popup in every Dispose call, whether or not disposing is true.
			if (m_showPopupWindow != null && m_showPopupWindow.IsShown)
			{
				m_showPopupWindow.Hide();
			}

            if (disposing)
            {
                if (m_serviceSound != null)
                {
                    // A new delegate to the same method and target compares equal, so this removes
                    // the subscription added in OnLoad.
                    m_serviceSound.AudioManager.ChannelMainChanged -= new EventHandler(ChannelMainChanged);
                }
                if (m_channelMain != null)
                {
                    m_channelMain.ValueChanged -= new EventHandler(VolumeMain_ValueChanged);
                }
                if ( components != null )
                {
                    components.Dispose();
                }
            }

			base.Dispose(disposing);
		}
		#endregion

		#region designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VolumeBarControl));
            this.trackbarMain = new Siemens.OptiClient.Sound.Trackbarex();
            this.buttonSelector = new Siemens.OptiClient.Forms.Button();
            this.SuspendLayout();
            // 
            // trackbarMain
            // 
            this.trackbarMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackbarMain.Location = new System.Drawing.Point(0, 0);
            this.trackbarMain.Maximum = 65535;
            this.trackbarMain.Name = "trackbarMain";
            this.trackbarMain.Size = new System.Drawing.Size(100, 33);
            this.trackbarMain.SmallChange = 4096;
            this.trackbarMain.LargeChange = 4096;
            this.trackbarMain.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.trackbarMain.TabIndex = 1;
            this.trackbarMain.TabStop = false;
            this.trackbarMain.ValueChanged += new Siemens.OptiClient.Forms.ValueChangedEventHandler(this.trackbarMain_ValueChanged);
            // 
            // buttonSelector
            // 
            this.buttonSelector.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Picture;
            this.buttonSelector.BackImage = ((System.Drawing.Image)(resources.GetObject("buttonSelector.BackImage")));
            this.buttonSelector.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSelector.Location = new System.Drawing.Point(104, 2);
            this.buttonSelector.Name = "buttonSelector";
            this.buttonSelector.Size = new System.Drawing.Size(26, 26);
            this.buttonSelector.TabIndex = 2;
            this.buttonSelector.TabStop = false;
            this.buttonSelector.Click += new System.EventHandler(this.buttonSelector_Click);
            this.buttonSelector.SizeChanged += new System.EventHandler(this.buttonSelector_SizeChanged);
            // 
            // VolumeBarControl
            // 
            this.Alignment = Siemens.OptiClient.Plugins.Controls.BarControlAlignment.Right;
            this.Controls.Add(this.trackbarMain);
            this.Controls.Add(this.buttonSelector);
            this.HelpContextId = 41320;
            this.MainBarOrder = 100;
            this.Name = "VolumeBarControl";
            this.Size = new System.Drawing.Size(137, 33);
            this.ResumeLayout(false);
        }
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or Sets the Result of Display the Detail-Button
		/// </summary>
		[System.ComponentModel.DefaultValue(true), System.ComponentModel.Description("Shows the ButtonSelector")]
		public bool ShowSelector
		{
			get { return m_bShowSelector; }
			set
			{
				if ( m_bShowSelector!=value )
				 {
					m_bShowSelector=value;
					OnShowSelectorChanged();
				 }
			}
		}
		/// <summary>
		/// Wenn sich die Eigenschaft ShowSelector ändert
		/// </summary>
		private void OnShowSelectorChanged()
		{
			buttonSelector.Visible = ShowSelector;
		}

		/// <summary>
		/// Gets or Sets the Value of Display the Flat Style of the Trackbar
		/// </summary>
		[System.ComponentModel.Description("Define the TrackBar style")]
		[System.ComponentModel.DefaultValue(true)]
		public bool FlatStyle
		{
			get { return m_bFlatStyle; }
			set
			{
				if ( m_bFlatStyle!=value )
				{
					m_bFlatStyle=value;
					OnFlatStyleChanged();
				}
			}
		}
		/// <summary>
		/// Wenn sich die Eigenschaft FlatStyle ändert
		/// </summary>
		private void OnFlatStyleChanged()
		{
            // Flat is the default; a non-flat style gives the button the 24x24 settings picture,
            // which buttonSelector_SizeChanged may replace later.
            trackbarMain.FlatStyle = FlatStyle;

            if (!trackbarMain.FlatStyle)
            {
                buttonSelector.BackImage = OptiClientSchema.LoadImage("Audio_Settings_24x24_32");
                buttonSelector.BackgroundType = ButtonBackgroundTypes.Picture;
            }
		}
		#endregion
		
		#region pressed VolumeButton


		private void trackbarMain_ValueChanged(object sender, EventArgs e)
		{
			// Skips the write-back while VolumeMain_ValueChanged is mirroring the channel, which
			// would otherwise loop slider and channel through each other.
			if (m_bLock)
                return;

            if (m_channelMain == null)
                return;

            // Both use the same 0 to 65535 range, so the value is passed on unscaled; the 4096
            // step gives 16 steps across the range.
            m_channelMain.Volume = trackbarMain.Value;
		}
		#endregion

		#region /// <summary> Aktualisiert die Hintergrundbilder der Buttons

		/// <summary> Aktualisiert die Hintergrundbilder der Buttons </summary>
		private void UpdateButtonsBackImage()
		{
            this.BackgroundImage = null;
		}

		/// <summary> Baut den Pfeil in das Bild ein </summary>
		private Image InsertArrow(Image image)
		{
			// Returns null for a null image; otherwise a copy with a triangle drawn below it.
			Bitmap result = null;

			if (image != null)
			{
				// Four extra rows give the arrow room under the picture; a 24x24 image becomes
				// 24x28.
				result = new Bitmap(image.Width, image.Height + 4);

				using (Graphics g = Graphics.FromImage(result))
				{
					// For a 24x28 bitmap, with clip bounds equal to the bitmap, the points are
					// (8,20), (18,20) and (12,25): a downward triangle centred near the bottom
					// edge.
					PointF[] points = new PointF[]
					{
						new PointF(g.VisibleClipBounds.Width / 2f - 4, g.VisibleClipBounds.Bottom - 8),
						new PointF(g.VisibleClipBounds.Width / 2f + 6, g.VisibleClipBounds.Bottom - 8),
						new PointF(g.VisibleClipBounds.Width / 2f, g.VisibleClipBounds.Bottom - 3)
					};

					// Drawn two pixels wider than the source, so the picture is stretched slightly
					// across the canvas.
					g.DrawImage(image, 0, 0, image.Width + 2, image.Height);
					g.FillPolygon(new SolidBrush(Color.DarkGray), points);
				}
			}

			return result;
		}
        #endregion

        #region Button LookAndFeel

        private void buttonSelector_SizeChanged(object sender, EventArgs e)
        {
            // Below 20 pixels high the 16x16 icon is used, aligned to the top; otherwise the 24x24
            // icon is centred.
            if (buttonSelector.Size.Height < 20)
            {
                buttonSelector.BackImage = Siemens.OptiClient.Forms.OptiClientSchema.LoadImage("Audio_Settings_16x16_32");
                buttonSelector.ImageAlign = ContentAlignment.TopCenter;
            }
            else
            {
                buttonSelector.BackImage = Siemens.OptiClient.Forms.OptiClientSchema.LoadImage("Audio_Settings_24x24_32");
                buttonSelector.ImageAlign = ContentAlignment.MiddleCenter;
            }
        }
        #endregion

        #region Button and Window to hide volume ctrl

        private void buttonSelector_Click(object sender, EventArgs e)
		{
            // Toggling Active off and on again dismisses any balloon still showing before the
            // popup opens.
            _tooltip.Active = false;
            _tooltip.Active = true;

            // FindForm makes the popup owner this control's form; ClickButtonSelector(form) may
            // already have made a popup with another owner.
            if (m_showPopupWindow == null)
            {
                m_showPopupWindow = new ShowPopupWindow(FindForm());
                m_showPopupWindow.HideOption = Siemens.Windows.Forms.ShowPopupWindow.HideOptions.Standard;
                m_showPopupWindow.WindowHide += new Siemens.Windows.Forms.ShowPopupWindow.WindowHideHandler(ShowPopupWindow_WindowHide);
            }

            // A second click while the popup is open closes it, so the button acts as a toggle.
            if (m_showPopupWindow.IsShown)
            {
                m_showPopupWindow.Hide();
            }
            else
            {
                // Without an active schema nothing opens.
                if (m_serviceSound.AudioManager.ActiveSchema != null)
                {
                    SliderForm formSliders = new SliderForm(m_serviceSound.AudioManager, FlatStyle);
                    // Right-aligns the slider form with the button and places it just below; for a
                    // button Right of 130 and a form 200 wide, x is -70 in client coordinates
                    // before conversion to the screen.
                    Point systemMenuPosition = PointToScreen(new Point(buttonSelector.Right - formSliders.Width, buttonSelector.Bottom));
                    Screen screen = Screen.FromControl(buttonSelector);

                    // If the form would run past the bottom of the screen's working area, it is
                    // moved above instead.
                    if (screen.WorkingArea.Bottom < systemMenuPosition.Y + formSliders.Height)
                    {
                        // -Top - formSliders.Height puts the form's bottom edge at y = -Top in
                        // client coordinates.
                        systemMenuPosition = PointToScreen(new Point(buttonSelector.Right - formSliders.Width, -Top - formSliders.Height));
                    }

                    m_showPopupWindow.Show(
                        buttonSelector, 
                        PointToScreen(buttonSelector.Location), 
                        formSliders, 
                        systemMenuPosition );
                }
            }
		}

        /// <summary>
        /// Runs when the popup closes; dropping the reference makes the next click build a new
        /// popup rather than reuse the hidden one.
        /// </summary>
        void ShowPopupWindow_WindowHide(System.Windows.Forms.Form window)
        {
            if (m_showPopupWindow != null)
            {
                m_showPopupWindow.WindowHide -= new Siemens.Windows.Forms.ShowPopupWindow.WindowHideHandler(ShowPopupWindow_WindowHide);
                m_showPopupWindow = null;
            }
        }

		/// <summary> Wird aufgerufen sobald Sich das Volumefenster schließt </summary>
		private void formSliders_WindowHide(Siemens.Windows.Forms.PopupWindow window)
		{
			// Setzt den Button auf "nicht gedrückt"
			buttonSelector.Checked = false;
		}
        #endregion

        #region Event-Handler

        /// <summary>
        /// Wird aufgerufen, sobald sich der Zustand des Audio-Mixers ändert
        /// </summary>
        /// <param name="channelVolume">Veränderter Channel</param>
        private void AudioManager_VolumeChannelChanged(Siemens.Audio.Channel channelVolume)
        {
        }

        /// <summary>
        /// Changed the Colors of the Trackbar if the Schema has changed
        /// </summary>
		private void OptiClientSchema_Changed(EventArgs e)
		{
			// Reapplies schema colours to the slider symbol and clears the background image again.
			trackbarMain.SymbolColor = OptiClientSchema.TitleForeColorActive;
			UpdateButtonsBackImage();
		}

		private void ChannelMainChanged(object sender, EventArgs e)
		{
			// Audio events may come from another thread, so the call is repeated on the UI thread
			// before any control is touched.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(ChannelMainChanged), new object[] { sender, e });
				return;
			}

			// Unhooks the previous channel before switching, so an old channel no longer moves the
			// slider.
			if (m_channelMain != null)
			{
				m_channelMain.ValueChanged -= new EventHandler(VolumeMain_ValueChanged);
			}

			m_channelMain = m_serviceSound.AudioManager.ChannelMain;

			// With no main channel the field stays null and trackbarMain_ValueChanged ignores
			// slider moves.
			if (m_channelMain == null)
			{
				return;
			}

			trackbarMain.ToolTipText = m_channelMain.TooltipText;
			m_channelMain.ValueChanged += new EventHandler(VolumeMain_ValueChanged);

			// Pulls the new channel's volume into the slider straight away.
			VolumeMain_ValueChanged(null, EventArgs.Empty);
		}

		private void VolumeMain_ValueChanged(object sender, EventArgs e)
		{

			if (InvokeRequired)
			{
				Invoke(new EventHandler(VolumeMain_ValueChanged), new object[] { sender, e });
				return;
			}
			
			// Raised only around this assignment, so a slider ValueChanged caused here does not
			// write the value back to the channel.
			m_bLock = true;
			trackbarMain.Value = m_channelMain.Volume;
			m_bLock = false;
		}
        #endregion

        #region ICommandValue Members

        public bool ShowTrackBar
        {
            get { return m_bShowTrackBar; }
            set
            {
                if (m_bShowTrackBar != value)
                {
                    m_bShowTrackBar = value;
                    OnShowTrackBarChanged();
                }
            }
        }

        private void OnShowTrackBarChanged()
        {
            // Hiding removes the slider and shrinks the bar to the button's size; showing adds it
            // back without changing Size.
            if (!m_bShowTrackBar)
            {
                Controls.Remove(trackbarMain);
                this.Size = new Size(buttonSelector.Width, buttonSelector.Height);
            }
            else
                Controls.Add(trackbarMain);
        }

        public List<string> CommandIds
        {
            get { return _listCommandIds; }
        }

        /// <summary>
        /// Opens the volume sliders, or closes them when they are open.
        /// </summary>
        public void ClickButtonSelector()
        {
            buttonSelector_Click(buttonSelector, EventArgs.Empty);
        }

        /// <summary>
        /// As ClickButtonSelector, the sliders opening as a popup of the given window.
        /// </summary>
        public void ClickButtonSelector(System.Windows.Forms.Form form)
        {
            // Builds the popup with the caller's form as owner only if none exists yet; the shared
            // click handler then opens or closes it as usual.
            if (m_showPopupWindow == null && form != null)
            {
                m_showPopupWindow = new ShowPopupWindow(form);
                m_showPopupWindow.WindowHide += new Siemens.Windows.Forms.ShowPopupWindow.WindowHideHandler(ShowPopupWindow_WindowHide);
            }
            buttonSelector_Click(buttonSelector, EventArgs.Empty);
        }

        public void SetCommandValue(string sName, bool bValue)
        {
            // Names are compared case-insensitively, so "ShowTrackBar" and "showtrackbar" both
            // match; a null name throws here.
            string name = sName.ToLowerInvariant();

            switch (name)
            {
                case "showtrackbar":
                    this.ShowTrackBar = bValue;
                    break;
                default:
                    {
                        // Any name other than showtrackbar is rejected with this exception rather
                        // than ignored.
                        throw new System.NotImplementedException("SetCommandVisible to " + sName);
                    }
            }
        }
        #endregion

        #region BarControl Overrides
        public override BarControl CreateNewObject()
        {
            // The copy shares this control's sound service; setting FlatStyle to false differs
            // from the default true, so it runs OnFlatStyleChanged and loads the 24x24 button
            // image.
            VolumeBarControl ctrlNew = new VolumeBarControl(m_serviceSound)
            {FlatStyle=false};

            return ctrlNew;
        }

        /// <summary>
		/// Gets or Sets the Tooltip-Title
		/// </summary>
		public string ToolTipText
		{
			get 
			{ 
				// Each read replaces the ToolTip with a fresh one bearing the current text; the
				// setter only stores text, and it appears on the button after the next read.
				if(_tooltip != null)
					_tooltip.RemoveAll();

				_tooltip                                                 = new ToolTip();
                _tooltip.BackColor                                       = Siemens.OptiClient.Forms.OptiClientSchema.BackColorActive;
				_tooltip.IsBalloon                                       = true;
				_tooltip.ShowAlways                                      = true;
				_tooltip.Active                                          = true;
				_tooltip.SetToolTip(buttonSelector    , _sTooltipText );
				return _sTooltipText; }
			set
			{
				// Storing the same text again returns early and changes nothing.
				if ( _sTooltipText==value ) { return; }
				_sTooltipText=value;
			}
		}
        #endregion

    }
}
