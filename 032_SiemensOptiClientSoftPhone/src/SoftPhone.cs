/*
 * Renders a desk-phone face as a WinForms plugin control and relays its keys to two services
 * fetched from the plugin manager. Digit, star, sharp and the three menu keys go to the phone
 * service as numpad or menu features, while the hook, mute, secondset and headset keys invoke
 * commands on the sound service. Events from both services flow back the other way: display-line
 * text fills the two labels, and command state changes swap button images or visibility, each
 * marshaled onto the UI thread first. Keyboard input is mapped onto the same click handlers, which
 * take focus so later keystrokes keep arriving at this control.
 */
namespace Siemens.OptiClient.SoftPhone
{
    using System;
    using System.Windows.Forms;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Plugins.Controls;
    using Siemens.OptiClient.PhoneService;
    using Siemens.OptiClient.SoundService;
    using Siemens.OptiClient.SoftPhone.Properties;
    using System.Drawing;

    /// <summary>
    /// This is an OptiClient plugin
    /// It is a "Softphone". OptiClient features a SoundService now, providing
    /// in- and output of audio devices used with calls. SoftPhone is a visualisation of this SoundService,
    /// based on an OptiPoint 800 OpenStage device. It uses the PhoneService of the Application.
    /// </summary>
    public class SoftPhone : PluginControl
    {
        /// <summary>
        /// Audio connection recorded by the connection-added handler, which keeps only the first
        /// audio connection it sees; the removal handler sets it back to null once that same
        /// connection goes away.
        /// </summary>
        private Siemens.OptiClient.Audio.AudioConnection m_connectionTransfer;

        /// <summary>
        /// The OptiClient Phone regarding the new PhoneService
        /// </summary>
        private PhoneService m_servicePhone;

        /// <summary>
        /// phone determined by the sound component
        /// </summary>
        private SoundService m_serviceSound;

        /// <summary>
        /// Constructs a new service for the phone visualization
        /// </summary>
        public SoftPhone()
        : base()
        {
            // Initialize the control.
            this.InitializeComponent();


            // the common phone service for this softphone
            m_servicePhone = PluginManager.GetService(typeof(PhoneService)) as PhoneService;
            // The "as" casts leave a field null when the plugin manager returns nothing or an
            // object of another type, which is why every handler below null-checks the service it
            // uses.
            m_serviceSound = PluginManager.GetService(typeof(SoundService)) as SoundService;

            // Without a phone service the constructor stops here, so the sound-service events
            // below are not subscribed either, even if a sound service was found; the buttons
            // still call their handlers, which then return early.
            if (m_servicePhone == null)
            {
                return;
            }

            // attach to phone service
            m_servicePhone.DisplayLine1Changed += new PhoneService.DisplayLineChangedEventHandler(PhoneService_DisplayLine1Changed);
            // Both display events use the same delegate type and carry the new text as a plain
            // string, feeding the two label handlers below.
            m_servicePhone.DisplayLine2Changed += new PhoneService.DisplayLineChangedEventHandler(PhoneService_DisplayLine2Changed);

            // The sound service is optional: when it is null, none of its command events are
            // attached and the mute, secondset and hook buttons do nothing when clicked.
            if (m_serviceSound != null)
            {
                m_serviceSound.Connected += new EventHandler(this.SoundService_ConnectionStateChange);
                // Connect and disconnect share one handler because both only need to recompute
                // whether the secondset button should be shown.
                m_serviceSound.Disconnected += new EventHandler(this.SoundService_ConnectionStateChange);
                // Mute and secondset images are driven by these CheckedChanged events rather than
                // by the click handlers, so a state change made elsewhere through the sound
                // service also updates the buttons.
                m_serviceSound.MuteCommand.CheckedChanged += new EventHandler(MuteCommand_CheckedChanged);

                m_serviceSound.SecondsetCommand.AvailableChanged += new EventHandler(SecondsetCommand_AvailableChanged);
                m_serviceSound.SecondsetCommand.CheckedChanged += new EventHandler(SecondsetCommand_CheckedChanged);
            }
        }

        /// <summary>
        /// Shows or hides the secondset button to match the command's Available flag.
        /// </summary>
        void SecondsetCommand_AvailableChanged(object sender, EventArgs e)
        {
            // Service events may be raised on a worker thread; InvokeRequired is checked on the
            // button being changed, and Invoke re-enters this same handler on the UI thread with
            // the original arguments, blocking the caller until it finishes.
            if (this.PictureBox_ButtonSecondset.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.SecondsetCommand_AvailableChanged), new object[] { sender, e });
                // Returning here stops the worker-thread call from touching the control after the
                // marshaled call has already done the work.
                return;
            }
            if (this.m_serviceSound.SecondsetCommand.Available)
            {
                this.PictureBox_ButtonSecondset.Visible = true;
            }
            else
            {
                this.PictureBox_ButtonSecondset.Visible = false;
            }
        }

        /// <summary>
        /// Swaps the secondset button between its on and off images according to the command's
        /// Checked flag.
        /// </summary>
        void SecondsetCommand_CheckedChanged(object sender, EventArgs e)
        {
            if (this.PictureBox_ButtonSecondset.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.SecondsetCommand_CheckedChanged), new object[] { sender, e });
                return;
            }
            // Images are looked up by file name at each change rather than cached, so the names
            // must match resources present in the project.
            if (this.m_serviceSound.SecondsetCommand.Checked)
            {
                this.PictureBox_ButtonSecondset.BackgroundImage = Resources.GetImage("ButtonSecondsetOn.png");
            }
            else
            {
                this.PictureBox_ButtonSecondset.BackgroundImage = Resources.GetImage("ButtonSecondset.png");
            }
        }

        /// <summary>
        /// occurs when MuteCommand Checked property has been changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        void MuteCommand_CheckedChanged(object sender, EventArgs e)
        {
           // Same marshaling pattern as the secondset handlers: a synchronous Invoke back into
           // this method on the UI thread, then an early return.
           if (this.PictureBox_ButtonMute.InvokeRequired)
           {
               this.Invoke(new EventHandler(this.MuteCommand_CheckedChanged), new object[] { sender, e });
               return;
           }

           if (this.m_serviceSound.MuteCommand.Checked)
            {
                this.PictureBox_ButtonMute.BackgroundImage = Resources.GetImage("ButtonMuteOn.png");
            }
            else
            {
                this.PictureBox_ButtonMute.BackgroundImage = Resources.GetImage("ButtonMute.png");
            }
        }

        /// <summary>
        /// occurs when the SoundService connects or disconnects
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void SoundService_ConnectionStateChange(object sender, EventArgs e)
        {
                // The state is read on the calling thread and captured by the anonymous method, so
                // the UI thread applies the value seen when the event fired; unlike the
                // AvailableChanged handler, this one also tolerates a null SecondsetCommand by
                // hiding the button.
                bool state = (m_serviceSound.SecondsetCommand != null && m_serviceSound.SecondsetCommand.Available);

                if (PictureBox_ButtonSecondset.InvokeRequired)
                {
                    // MethodInvoker is used with an inline delegate here, where the other handlers
                    // re-invoke themselves; both forms run the assignment on the UI thread.
                    MethodInvoker m = delegate()
                    {
                        PictureBox_ButtonSecondset.Visible = state;
                    };
                    this.Invoke(m);
                }
                else
                {
                    PictureBox_ButtonSecondset.Visible = state;
                }
        }

        /// <summary>
        /// Is invoked when the first text line of the Phone display is changed.
        /// </summary>
        /// <param name="sender">event trigger</param>
        /// <param name="sText">display line text</param>
        void PhoneService_DisplayLine1Changed(object sender, string sText)
        {
            // BeginInvoke queues the update and returns at once, so the phone service thread is
            // not held while the label repaints; successive changes are applied in the order they
            // were posted.
            if (InvokeRequired)
            {
                BeginInvoke(
                    new PhoneService.DisplayLineChangedEventHandler(PhoneService_DisplayLine1Changed),
                    sender,
                    sText);
            }
            else
            {
                // On the UI thread the text is assigned directly; the label's maximum size set in
                // the designer limits how much of a long line is visible.
                LabelDisplayLine1.Text = sText;
            }
        }

        /// <summary>
        /// Is invoked when the second text line of the Phone display is changed.
        /// </summary>
        /// <param name="sender">event trigger</param>
        /// <param name="sText">display line text</param>
        void PhoneService_DisplayLine2Changed(object sender, string sText)
        {
            if (InvokeRequired)
            {
                BeginInvoke(
                    new PhoneService.DisplayLineChangedEventHandler(PhoneService_DisplayLine2Changed),
                    sender,
                    sText);
            }
            else
            {
                // The second display line is handled exactly like the first, only targeting the
                // lower label.
                LabelDisplayLine2.Text = sText;
            }
        }


        /// <summary>
        /// returns the cucurrent AudioConnection considering its state
        /// </summary>
        /// <returns>AudioConnection</returns>
		private Siemens.OptiClient.Audio.AudioConnection GetCurrentConnection()
		{
			// The connection state.
			ConnectionState eConnectionState = (ConnectionState)(-1);
			// The sentinel state cast from -1 is overwritten by the first audio connection found,
			// so it is never compared against a real state; with no audio connections at all the
			// method returns null.
			Siemens.OptiClient.Audio.AudioConnection audioConnection = null;

			// Only audio connections are considered; others are skipped. The first audio
			// connection becomes the candidate, a candidate in the Unknown state is replaced only
			// by an InProgress one, and any other candidate is replaced by a connection whose
			// state is later in the enumeration order.
			foreach (Connection ci in ConnectionManager.Connections)
			{
				// Example: with three audio connections in states Unknown, InProgress, Unknown,
				// the first is taken, the second replaces it because the candidate is Unknown, and
				// the third is then compared by order and kept out unless its state ranks after
				// InProgress.
				if (ci is Siemens.OptiClient.Audio.AudioConnection)
				{
					if (null == audioConnection)
					{
						eConnectionState = ci.State;
						audioConnection = ci as Siemens.OptiClient.Audio.AudioConnection;
					}
					else if (eConnectionState == ConnectionState.Unknown)
					{
						if (ConnectionState.InProgress == ci.State)
						{
							eConnectionState = ci.State;
							audioConnection = ci as Siemens.OptiClient.Audio.AudioConnection;
						}
					}
					else
					{
						// The comparison is strict, so among connections with equal state the one
						// listed first wins.
						if (eConnectionState < ci.State)
						{
							eConnectionState = ci.State;
							audioConnection = ci as Siemens.OptiClient.Audio.AudioConnection;
						}
					}
				}
			}

			return audioConnection;
		}

        /// <summary>
        /// One-shot capture: the first added connection that is an audio connection is stored, then
        /// this handler detaches itself and starts listening for removals instead; non-audio
        /// connections leave both subscriptions unchanged.
        /// </summary>
        void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            Siemens.OptiClient.Audio.AudioConnection aci = e.Connection as Siemens.OptiClient.Audio.AudioConnection;

            if (aci == null)
            {
                return;
            }

            m_connectionTransfer = aci;

            // Detaching before attaching the removal handler means a second audio connection added
            // later is not recorded over the first.
            ConnectionManager.ConnectionAdded -= ConnectionManager_ConnectionAdded;

            ConnectionManager.ConnectionRemoved += ConnectionManager_ConnectionRemoved;
        }

        void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {

            // The field is cleared and the removal handler detached only when the removed
            // connection is the stored one; otherwise it keeps listening.
            if (e.Connection == m_connectionTransfer)
            {
                // Once cleared, neither connection handler remains attached, because the added
                // handler detached itself when the connection was stored.
                m_connectionTransfer = null;

                ConnectionManager.ConnectionRemoved -= ConnectionManager_ConnectionRemoved;
            }
        }

        /// <summary>
        /// Every key handler calls Focus first so that the control, not the clicked picture box,
        /// receives the following KeyDown and KeyPress events, keeping keyboard dialing working
        /// after a mouse click.
        /// </summary>
        private void PictureBox_Button1_Click(object sender, EventArgs e)
        {
            Focus();
            // Clicks are ignored when no phone service was found; each digit key maps to its own
            // numpad feature value.
            if (null != m_servicePhone)
            {
                // The picture box wires both Click and DoubleClick to this handler, so a fast
                // double click dials the digit twice.
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteEinsFeature);
            }
        }

        private void PictureBox_Button2_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteZweiFeature);
            }
        }

        private void PictureBox_Button3_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteDreiFeature);
            }
        }

        private void PictureBox_Button4_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteVierFeature);
            }
        }

        private void PictureBox_Button5_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteFuenfFeature);
            }
        }

        private void PictureBox_Button6_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteSechsFeature);
            }
        }

        private void PictureBox_Button7_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteSiebenFeature);
            }
        }

        private void PictureBox_Button8_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteAchtFeature);
            }
        }

        private void PictureBox_Button9_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteNeunFeature);
            }
        }

        /// <summary>
        /// Zero shares the pattern of the other digits; the keyboard handler below also routes
        /// NumPad0 and D0 here.
        /// </summary>
        private void PictureBox_Button0_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteNullFeature);
            }
        }

        /// <summary>
        /// Star is reachable three ways: this picture box, the numpad multiply key in KeyDown, and
        /// the '*' character in KeyPress.
        /// </summary>
        private void PictureBox_ButtonStar_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteAsteriskFeature);
            }
        }

        private void PictureBox_ButtonSharp_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeNumpad(NumpadFeatures.DialTasteRhombusFeature);
            }
        }

        /// <summary>
        /// The three keys above the keypad use InvokeMenu with menu features instead of numpad
        /// features; Left, Right and Return on the keyboard reach them through KeyDown.
        /// </summary>
        private void PictureBox_ButtonLeft_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeMenu(MenuFeatures.DialTasteFeinFeature);
            }
        }

        private void PictureBox_ButtonOk_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeMenu(MenuFeatures.DialTasteOkFeature);
            }
        }

        private void PictureBox_ButtonRight_Click(object sender, EventArgs e)
        {
            Focus();
            if (null != m_servicePhone)
            {
                m_servicePhone.InvokeMenu(MenuFeatures.DialTasteSchabloneFeature);
            }
        }

        /// <summary>
        /// The green hook calls the sound service's GreenCommand directly; the phone service is not
        /// involved, so this works even when only the sound service was found.
        /// </summary>
        private void PictureBox_ButtonGreenHook_Click(object sender, EventArgs e)
        {
            Focus();
            if (null == m_serviceSound)
            {
                return;
            }
            if (m_serviceSound.GreenCommand == null)
            {
                return;
            }

            m_serviceSound.GreenCommand.Invoke();
        }

        private void PictureBox_ButtonRedHock_Click(object sender, EventArgs e)
        {
            Siemens.OptiClient.Audio.AudioConnection connection = GetCurrentConnection();

            // Focus is taken before the null checks, so the control keeps keyboard input even when
            // the sound service or its RedCommand is missing; Escape in KeyDown also lands here.
            Focus();
            if (null == m_serviceSound)
            {
                return;
            }
            if (m_serviceSound.RedCommand == null)
            {
                return;
            }

            m_serviceSound.RedCommand.Invoke();
        }

        /// <summary>
        /// Mouse-down shows a pressed image and mouse-up restores the key's own image; all twelve
        /// dial keys share one generic pressed image, so each MouseUp must name its own resource to
        /// put the label back.
        /// </summary>
        private void PictureBox_Button1_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button1.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button1_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button1.BackgroundImage = Resources.GetImage("Button1.png");
        }

        private void PictureBox_Button2_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button2.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button2_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button2.BackgroundImage = Resources.GetImage("Button2.png");
        }

        private void PictureBox_Button3_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button3.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button3_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button3.BackgroundImage = Resources.GetImage("Button3.png");
        }

        private void PictureBox_Button4_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button4.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button4_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button4.BackgroundImage = Resources.GetImage("Button4.png");
        }

        private void PictureBox_Button5_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button5.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button5_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button5.BackgroundImage = Resources.GetImage("Button5.png");
        }

        private void PictureBox_Button6_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button6.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button6_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button6.BackgroundImage = Resources.GetImage("Button6.png");
        }

        private void PictureBox_Button7_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button7.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button7_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button7.BackgroundImage = Resources.GetImage("Button7.png");
        }

        private void PictureBox_Button8_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button8.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button8_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button8.BackgroundImage = Resources.GetImage("Button8.png");
        }

        private void PictureBox_Button9_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button9.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button9_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button9.BackgroundImage = Resources.GetImage("Button9.png");
        }

        private void PictureBox_Button0_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button0.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_Button0_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_Button0.BackgroundImage = Resources.GetImage("Button0.png");
        }

        private void PictureBox_ButtonStar_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonStar.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_ButtonStar_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonStar.BackgroundImage = Resources.GetImage("ButtonStar.png");
        }

        private void PictureBox_ButtonSharp_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonSharp.BackgroundImage = Resources.GetImage("Button.png");
        }

        private void PictureBox_ButtonSharp_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonSharp.BackgroundImage = Resources.GetImage("ButtonSharp.png");
        }

        /// <summary>
        /// Left and right share the same pressed image, while OK and the two hook keys each have a
        /// dedicated pressed image.
        /// </summary>
        private void PictureBox_ButtonLeft_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonLeft.BackgroundImage = Resources.GetImage("ButtonSoundButtons.png");
        }

        private void PictureBox_ButtonLeft_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonLeft.BackgroundImage = Resources.GetImage("ButtonLeft.png");
        }

        private void PictureBox_ButtonRight_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonRight.BackgroundImage = Resources.GetImage("ButtonSoundButtons.png");
        }

        private void PictureBox_ButtonRight_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonRight.BackgroundImage = Resources.GetImage("ButtonRight.png");
        }

        private void PictureBox_ButtonOk_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonOk.BackgroundImage = Resources.GetImage("ButtonOkPressed.png");
        }

        private void PictureBox_ButtonOk_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonOk.BackgroundImage = Resources.GetImage("ButtonOk.png");
        }

        private void PictureBox_ButtonGreenHock_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonGreenHock.BackgroundImage = Resources.GetImage("ButtonGreenHookPressed.png");
        }

        private void PictureBox_ButtonGreenHock_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonGreenHock.BackgroundImage = Resources.GetImage("ButtonGreenHook.png");
        }

        private void PictureBox_ButtonRedHook_MouseDown(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonRedHook.BackgroundImage = Resources.GetImage("ButtonRedHookPressed.png");
        }

        private void PictureBox_ButtonRedHook_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureBox_ButtonRedHook.BackgroundImage = Resources.GetImage("ButtonRedHook.png");
        }

        /// <summary>
        /// Secondset clicks only invoke the command; the button image is updated later by the
        /// CheckedChanged handler when the sound service reports the new state.
        /// </summary>
        private void ButtonSecondset_Click(object sender, EventArgs e)
        {
            Focus();
            if (m_serviceSound == null)
            {
                return;
            }
            this.m_serviceSound.SecondsetCommand.Invoke();
        }

        /// <summary>
        /// As with secondset, the mute image is not changed here but follows the MuteCommand
        /// CheckedChanged event.
        /// </summary>
        private void ButtonMute_Click(object sender, EventArgs e)
        {
            Focus();
            if (m_serviceSound == null)
            {
                return;
            }
            if (m_serviceSound.MuteCommand == null)
            {
                return;
            }
            m_serviceSound.MuteCommand.Invoke();
        }

        private void ButtonHeadset_Click(object sender, EventArgs e)
        {
            Focus();
            if (m_serviceSound == null)
            {
                return;
            }
            if (m_serviceSound.HeadsetCommand == null)
            {
                return;
            }
            // Headset has no CheckedChanged subscription, so its image is set right after
            // invoking, from whatever Checked reads at that moment.
            m_serviceSound.HeadsetCommand.Invoke();
            if (m_serviceSound.HeadsetCommand.Checked)
            {
                this.PictureBox_ButtonHeadset.BackgroundImage = Resources.GetImage("ButtonHeadsetOn.png");
            }
            else
            {
                this.PictureBox_ButtonHeadset.BackgroundImage = Resources.GetImage("ButtonHeadset.png");
            }
        }

        /// <summary>
        /// Clicking the panel background takes focus back from child controls so keystrokes reach
        /// the KeyDown handler again.
        /// </summary>
        private void Panel1_Click(object sender, EventArgs e)
        {
            Focus();
        }

        private void ButtonService_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Maps physical keys onto the click handlers, passing the key event arguments through as
        /// plain EventArgs; both the numpad and the top-row digit keys dial the same digit.
        /// </summary>
        private void SoftPhone_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.NumPad0:
                case Keys.D0:
                    PictureBox_Button0_Click(sender, e);
                    break;
                case Keys.NumPad1:
                case Keys.D1:
                    PictureBox_Button1_Click(sender, e);
                    break;
                case Keys.NumPad2:
                case Keys.D2:
                    PictureBox_Button2_Click(sender, e);
                    break;
                case Keys.NumPad3:
                case Keys.D3:
                    PictureBox_Button3_Click(sender, e);
                    break;
                case Keys.NumPad4:
                case Keys.D4:
                    PictureBox_Button4_Click(sender, e);
                    break;
                case Keys.NumPad5:
                case Keys.D5:
                    PictureBox_Button5_Click(sender, e);
                    break;
                case Keys.NumPad6:
                case Keys.D6:
                    PictureBox_Button6_Click(sender, e);
                    break;
                case Keys.NumPad7:
                case Keys.D7:
                    PictureBox_Button7_Click(sender, e);
                    break;
                case Keys.NumPad8:
                case Keys.D8:
                    PictureBox_Button8_Click(sender, e);
                    break;
                case Keys.NumPad9:
                case Keys.D9:
                    PictureBox_Button9_Click(sender, e);
                    break;
                // The sharp key is reached through the OemQuestion key code.
                case Keys.OemQuestion:
                    PictureBox_ButtonSharp_Click(sender, e);
                    break;
                case Keys.Multiply:
                    // Suppressing the key press stops the '*' character from also reaching the
                    // KeyPress handler, which would otherwise dial star a second time for one
                    // numpad keystroke.
                    e.SuppressKeyPress = true;
                    PictureBox_ButtonStar_Click(sender, e);
                    break;
                case Keys.Left:
                    PictureBox_ButtonLeft_Click(sender, e);
                    break;
                case Keys.Right:
                    PictureBox_ButtonRight_Click(sender, e);
                    break;
                // Return confirms like the OK button and Escape hangs up like the red hook, so the
                // handlers behind them must stay callable with key event arguments.
                case Keys.Return:
                    PictureBox_ButtonOk_Click(sender, e);
                    break;
                case Keys.Escape:
                    PictureBox_ButtonRedHock_Click(sender, e);
                    break;
            } // switch
        }

        /// <summary>
        /// Catches '*' by character, covering star input that does not come from the numpad
        /// multiply key, whose key press is suppressed in KeyDown.
        /// </summary>
        private void SoftPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '*':
                    PictureBox_ButtonStar_Click(sender, e);
                    break;
            }
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is released here; the service event
            // subscriptions made in the constructor are not removed by this method.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoftPhone));
            this.PictureBox_ButtonGreenHock = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonRedHook = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button1 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button2 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button3 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button4 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button5 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button6 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button7 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button8 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button9 = new System.Windows.Forms.PictureBox();
            this.PictureBox_Button0 = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonStar = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonSharp = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonLeft = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonRight = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonOk = new System.Windows.Forms.PictureBox();
            this.LabelDisplayLine1 = new Siemens.OptiClient.Forms.Simplelabel();
            this.LabelDisplayLine2 = new Siemens.OptiClient.Forms.Simplelabel();
            this.PictureBox_ButtonSecondset = new CommandPictureBox();
            this.PictureBox_ButtonMute = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonHeadset = new System.Windows.Forms.PictureBox();
            this.PictureBox_ButtonService = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonGreenHock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonRedHook)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonStar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonSharp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonSecondset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonMute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonHeadset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonService)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // PictureBox_ButtonGreenHock
            // 
            this.PictureBox_ButtonGreenHock.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonGreenHock.BackgroundImage = global::Siemens.OptiClient.SoftPhone.Properties.Resources.ButtonGreenHook;
            this.PictureBox_ButtonGreenHock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonGreenHock.Location = new System.Drawing.Point(37, 153);
            this.PictureBox_ButtonGreenHock.Margin = new System.Windows.Forms.Padding(4);
            this.PictureBox_ButtonGreenHock.Name = "PictureBox_ButtonGreenHock";
            this.PictureBox_ButtonGreenHock.Size = new System.Drawing.Size(73, 68);
            this.PictureBox_ButtonGreenHock.TabIndex = 2;
            this.PictureBox_ButtonGreenHock.TabStop = false;
            this.PictureBox_ButtonGreenHock.Click += new System.EventHandler(this.PictureBox_ButtonGreenHook_Click);
            this.PictureBox_ButtonGreenHock.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonGreenHock_MouseDown);
            this.PictureBox_ButtonGreenHock.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonGreenHock_MouseUp);
            // 
            // PictureBox_ButtonRedHook
            // 
            this.PictureBox_ButtonRedHook.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonRedHook.BackgroundImage = global::Siemens.OptiClient.SoftPhone.Properties.Resources.ButtonRedHook;
            this.PictureBox_ButtonRedHook.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonRedHook.Location = new System.Drawing.Point(164, 153);
            this.PictureBox_ButtonRedHook.Margin = new System.Windows.Forms.Padding(4);
            this.PictureBox_ButtonRedHook.Name = "PictureBox_ButtonRedHook";
            this.PictureBox_ButtonRedHook.Size = new System.Drawing.Size(73, 68);
            this.PictureBox_ButtonRedHook.TabIndex = 3;
            this.PictureBox_ButtonRedHook.TabStop = false;
            this.PictureBox_ButtonRedHook.Click += new System.EventHandler(this.PictureBox_ButtonRedHock_Click);
            this.PictureBox_ButtonRedHook.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonRedHook_MouseDown);
            this.PictureBox_ButtonRedHook.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonRedHook_MouseUp);
            // 
            // PictureBox_Button1
            // 
            this.PictureBox_Button1.BackColor = System.Drawing.Color.Black;
            this.PictureBox_Button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button1.BackgroundImage")));
            this.PictureBox_Button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button1.Location = new System.Drawing.Point(285, 14);
            this.PictureBox_Button1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button1.Name = "PictureBox_Button1";
            this.PictureBox_Button1.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button1.TabIndex = 4;
            this.PictureBox_Button1.TabStop = false;
            this.PictureBox_Button1.Click += new System.EventHandler(this.PictureBox_Button1_Click);
            this.PictureBox_Button1.DoubleClick += new System.EventHandler(this.PictureBox_Button1_Click);
            this.PictureBox_Button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button1_MouseDown);
            this.PictureBox_Button1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button1_MouseUp);
            // 
            // PictureBox_Button2
            // 
            this.PictureBox_Button2.BackColor = System.Drawing.Color.Black;
            this.PictureBox_Button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button2.BackgroundImage")));
            this.PictureBox_Button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button2.Location = new System.Drawing.Point(352, 14);
            this.PictureBox_Button2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button2.Name = "PictureBox_Button2";
            this.PictureBox_Button2.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button2.TabIndex = 5;
            this.PictureBox_Button2.TabStop = false;
            this.PictureBox_Button2.Click += new System.EventHandler(this.PictureBox_Button2_Click);
            this.PictureBox_Button2.DoubleClick += new System.EventHandler(this.PictureBox_Button2_Click);
            this.PictureBox_Button2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button2_MouseDown);
            this.PictureBox_Button2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button2_MouseUp);
            // 
            // PictureBox_Button3
            // 
            this.PictureBox_Button3.BackColor = System.Drawing.Color.Black;
            this.PictureBox_Button3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button3.BackgroundImage")));
            this.PictureBox_Button3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button3.Location = new System.Drawing.Point(419, 14);
            this.PictureBox_Button3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button3.Name = "PictureBox_Button3";
            this.PictureBox_Button3.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button3.TabIndex = 6;
            this.PictureBox_Button3.TabStop = false;
            this.PictureBox_Button3.Click += new System.EventHandler(this.PictureBox_Button3_Click);
            this.PictureBox_Button3.DoubleClick += new System.EventHandler(this.PictureBox_Button3_Click);
            this.PictureBox_Button3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button3_MouseDown);
            this.PictureBox_Button3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button3_MouseUp);
            // 
            // PictureBox_Button4
            // 
            this.PictureBox_Button4.BackColor = System.Drawing.Color.Black;
            this.PictureBox_Button4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button4.BackgroundImage")));
            this.PictureBox_Button4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button4.Location = new System.Drawing.Point(285, 47);
            this.PictureBox_Button4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button4.Name = "PictureBox_Button4";
            this.PictureBox_Button4.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button4.TabIndex = 7;
            this.PictureBox_Button4.TabStop = false;
            this.PictureBox_Button4.Click += new System.EventHandler(this.PictureBox_Button4_Click);
            this.PictureBox_Button4.DoubleClick += new System.EventHandler(this.PictureBox_Button4_Click);
            this.PictureBox_Button4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button4_MouseDown);
            this.PictureBox_Button4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button4_MouseUp);
            // 
            // PictureBox_Button5
            // 
            this.PictureBox_Button5.BackColor = System.Drawing.Color.Black;
            this.PictureBox_Button5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button5.BackgroundImage")));
            this.PictureBox_Button5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button5.Location = new System.Drawing.Point(352, 47);
            this.PictureBox_Button5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button5.Name = "PictureBox_Button5";
            this.PictureBox_Button5.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button5.TabIndex = 8;
            this.PictureBox_Button5.TabStop = false;
            this.PictureBox_Button5.Click += new System.EventHandler(this.PictureBox_Button5_Click);
            this.PictureBox_Button5.DoubleClick += new System.EventHandler(this.PictureBox_Button5_Click);
            this.PictureBox_Button5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button5_MouseDown);
            this.PictureBox_Button5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button5_MouseUp);
            // 
            // PictureBox_Button6
            // 
            this.PictureBox_Button6.BackColor = System.Drawing.Color.Black;
            this.PictureBox_Button6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button6.BackgroundImage")));
            this.PictureBox_Button6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button6.Location = new System.Drawing.Point(419, 47);
            this.PictureBox_Button6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button6.Name = "PictureBox_Button6";
            this.PictureBox_Button6.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button6.TabIndex = 9;
            this.PictureBox_Button6.TabStop = false;
            this.PictureBox_Button6.Click += new System.EventHandler(this.PictureBox_Button6_Click);
            this.PictureBox_Button6.DoubleClick += new System.EventHandler(this.PictureBox_Button6_Click);
            this.PictureBox_Button6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button6_MouseDown);
            this.PictureBox_Button6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button6_MouseUp);
            // 
            // PictureBox_Button7
            // 
            this.PictureBox_Button7.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_Button7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button7.BackgroundImage")));
            this.PictureBox_Button7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button7.Location = new System.Drawing.Point(285, 80);
            this.PictureBox_Button7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button7.Name = "PictureBox_Button7";
            this.PictureBox_Button7.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button7.TabIndex = 10;
            this.PictureBox_Button7.TabStop = false;
            this.PictureBox_Button7.Click += new System.EventHandler(this.PictureBox_Button7_Click);
            this.PictureBox_Button7.DoubleClick += new System.EventHandler(this.PictureBox_Button7_Click);
            this.PictureBox_Button7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button7_MouseDown);
            this.PictureBox_Button7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button7_MouseUp);
            // 
            // PictureBox_Button8
            // 
            this.PictureBox_Button8.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_Button8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button8.BackgroundImage")));
            this.PictureBox_Button8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button8.Location = new System.Drawing.Point(352, 80);
            this.PictureBox_Button8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button8.Name = "PictureBox_Button8";
            this.PictureBox_Button8.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button8.TabIndex = 11;
            this.PictureBox_Button8.TabStop = false;
            this.PictureBox_Button8.Click += new System.EventHandler(this.PictureBox_Button8_Click);
            this.PictureBox_Button8.DoubleClick += new System.EventHandler(this.PictureBox_Button8_Click);
            this.PictureBox_Button8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button8_MouseDown);
            this.PictureBox_Button8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button8_MouseUp);
            // 
            // PictureBox_Button9
            // 
            this.PictureBox_Button9.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_Button9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button9.BackgroundImage")));
            this.PictureBox_Button9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button9.Location = new System.Drawing.Point(419, 80);
            this.PictureBox_Button9.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button9.Name = "PictureBox_Button9";
            this.PictureBox_Button9.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button9.TabIndex = 12;
            this.PictureBox_Button9.TabStop = false;
            this.PictureBox_Button9.Click += new System.EventHandler(this.PictureBox_Button9_Click);
            this.PictureBox_Button9.DoubleClick += new System.EventHandler(this.PictureBox_Button9_Click);
            this.PictureBox_Button9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button9_MouseDown);
            this.PictureBox_Button9.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button9_MouseUp);
            // 
            // PictureBox_Button0
            // 
            this.PictureBox_Button0.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_Button0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_Button0.BackgroundImage")));
            this.PictureBox_Button0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_Button0.Location = new System.Drawing.Point(352, 113);
            this.PictureBox_Button0.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_Button0.Name = "PictureBox_Button0";
            this.PictureBox_Button0.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_Button0.TabIndex = 13;
            this.PictureBox_Button0.TabStop = false;
            this.PictureBox_Button0.Click += new System.EventHandler(this.PictureBox_Button0_Click);
            this.PictureBox_Button0.DoubleClick += new System.EventHandler(this.PictureBox_Button0_Click);
            this.PictureBox_Button0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button0_MouseDown);
            this.PictureBox_Button0.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Button0_MouseUp);
            // 
            // PictureBox_ButtonStar
            // 
            this.PictureBox_ButtonStar.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonStar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonStar.BackgroundImage")));
            this.PictureBox_ButtonStar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonStar.Location = new System.Drawing.Point(285, 113);
            this.PictureBox_ButtonStar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonStar.Name = "PictureBox_ButtonStar";
            this.PictureBox_ButtonStar.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_ButtonStar.TabIndex = 14;
            this.PictureBox_ButtonStar.TabStop = false;
            this.PictureBox_ButtonStar.Click += new System.EventHandler(this.PictureBox_ButtonStar_Click);
            this.PictureBox_ButtonStar.DoubleClick += new System.EventHandler(this.PictureBox_ButtonStar_Click);
            this.PictureBox_ButtonStar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonStar_MouseDown);
            this.PictureBox_ButtonStar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonStar_MouseUp);
            // 
            // PictureBox_ButtonSharp
            // 
            this.PictureBox_ButtonSharp.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonSharp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonSharp.BackgroundImage")));
            this.PictureBox_ButtonSharp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonSharp.Location = new System.Drawing.Point(419, 113);
            this.PictureBox_ButtonSharp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonSharp.Name = "PictureBox_ButtonSharp";
            this.PictureBox_ButtonSharp.Size = new System.Drawing.Size(61, 28);
            this.PictureBox_ButtonSharp.TabIndex = 15;
            this.PictureBox_ButtonSharp.TabStop = false;
            this.PictureBox_ButtonSharp.Click += new System.EventHandler(this.PictureBox_ButtonSharp_Click);
            this.PictureBox_ButtonSharp.DoubleClick += new System.EventHandler(this.PictureBox_ButtonSharp_Click);
            this.PictureBox_ButtonSharp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonSharp_MouseDown);
            this.PictureBox_ButtonSharp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonSharp_MouseUp);
            // 
            // PictureBox_ButtonLeft
            // 
            this.PictureBox_ButtonLeft.BackColor = System.Drawing.Color.Black;
            this.PictureBox_ButtonLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonLeft.BackgroundImage")));
            this.PictureBox_ButtonLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonLeft.Location = new System.Drawing.Point(11, 80);
            this.PictureBox_ButtonLeft.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonLeft.Name = "PictureBox_ButtonLeft";
            this.PictureBox_ButtonLeft.Size = new System.Drawing.Size(59, 28);
            this.PictureBox_ButtonLeft.TabIndex = 16;
            this.PictureBox_ButtonLeft.TabStop = false;
            this.PictureBox_ButtonLeft.Click += new System.EventHandler(this.PictureBox_ButtonLeft_Click);
            this.PictureBox_ButtonLeft.DoubleClick += new System.EventHandler(this.PictureBox_ButtonLeft_Click);
            this.PictureBox_ButtonLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonLeft_MouseDown);
            this.PictureBox_ButtonLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonLeft_MouseUp);
            // 
            // PictureBox_ButtonRight
            // 
            this.PictureBox_ButtonRight.BackColor = System.Drawing.Color.Black;
            this.PictureBox_ButtonRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonRight.BackgroundImage")));
            this.PictureBox_ButtonRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonRight.Location = new System.Drawing.Point(203, 80);
            this.PictureBox_ButtonRight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonRight.Name = "PictureBox_ButtonRight";
            this.PictureBox_ButtonRight.Size = new System.Drawing.Size(59, 28);
            this.PictureBox_ButtonRight.TabIndex = 17;
            this.PictureBox_ButtonRight.TabStop = false;
            this.PictureBox_ButtonRight.Click += new System.EventHandler(this.PictureBox_ButtonRight_Click);
            this.PictureBox_ButtonRight.DoubleClick += new System.EventHandler(this.PictureBox_ButtonRight_Click);
            this.PictureBox_ButtonRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonRight_MouseDown);
            this.PictureBox_ButtonRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonRight_MouseUp);
            // 
            // PictureBox_ButtonOk
            // 
            this.PictureBox_ButtonOk.BackColor = System.Drawing.Color.Black;
            this.PictureBox_ButtonOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonOk.BackgroundImage")));
            this.PictureBox_ButtonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonOk.Location = new System.Drawing.Point(75, 80);
            this.PictureBox_ButtonOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonOk.Name = "PictureBox_ButtonOk";
            this.PictureBox_ButtonOk.Size = new System.Drawing.Size(123, 28);
            this.PictureBox_ButtonOk.TabIndex = 18;
            this.PictureBox_ButtonOk.TabStop = false;
            this.PictureBox_ButtonOk.Click += new System.EventHandler(this.PictureBox_ButtonOk_Click);
            this.PictureBox_ButtonOk.DoubleClick += new System.EventHandler(this.PictureBox_ButtonOk_Click);
            this.PictureBox_ButtonOk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonOk_MouseDown);
            this.PictureBox_ButtonOk.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_ButtonOk_MouseUp);
            // 
            // LabelDisplayLine1
            // 
            this.LabelDisplayLine1.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelDisplayLine1.ForeColor = System.Drawing.Color.White;
            this.LabelDisplayLine1.Location = new System.Drawing.Point(0, 6);
            this.LabelDisplayLine1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelDisplayLine1.MaximumSize = new System.Drawing.Size(253, 15);
            this.LabelDisplayLine1.Name = "LabelDisplayLine1";
            this.LabelDisplayLine1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LabelDisplayLine1.Size = new System.Drawing.Size(247, 14);
            this.LabelDisplayLine1.TabIndex = 19;
            this.LabelDisplayLine1.Text = "...";
            this.LabelDisplayLine1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // LabelDisplayLine2
            // 
            this.LabelDisplayLine2.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelDisplayLine2.ForeColor = System.Drawing.Color.White;
            this.LabelDisplayLine2.Location = new System.Drawing.Point(0, 28);
            this.LabelDisplayLine2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelDisplayLine2.MaximumSize = new System.Drawing.Size(253, 15);
            this.LabelDisplayLine2.Name = "LabelDisplayLine2";
            this.LabelDisplayLine2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LabelDisplayLine2.Size = new System.Drawing.Size(247, 14);
            this.LabelDisplayLine2.TabIndex = 20;
            this.LabelDisplayLine2.Text = "...";
            this.LabelDisplayLine2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // PictureBox_ButtonSecondset
            // 
            this.PictureBox_ButtonSecondset.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonSecondset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonSecondset.BackgroundImage")));
            this.PictureBox_ButtonSecondset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonSecondset.Location = new System.Drawing.Point(11, 113);
            this.PictureBox_ButtonSecondset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonSecondset.Name = "PictureBox_ButtonSecondset";
            this.PictureBox_ButtonSecondset.Size = new System.Drawing.Size(59, 28);
            this.PictureBox_ButtonSecondset.TabIndex = 21;
            this.PictureBox_ButtonSecondset.TabStop = false;
            this.PictureBox_ButtonSecondset.Click += new System.EventHandler(this.ButtonSecondset_Click);
            // 
            // PictureBox_ButtonMute
            // 
            this.PictureBox_ButtonMute.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonMute.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonMute.BackgroundImage")));
            this.PictureBox_ButtonMute.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonMute.Location = new System.Drawing.Point(75, 113);
            this.PictureBox_ButtonMute.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonMute.Name = "PictureBox_ButtonMute";
            this.PictureBox_ButtonMute.Size = new System.Drawing.Size(59, 28);
            this.PictureBox_ButtonMute.TabIndex = 22;
            this.PictureBox_ButtonMute.TabStop = false;
            this.PictureBox_ButtonMute.Click += new System.EventHandler(this.ButtonMute_Click);
            // 
            // PictureBox_ButtonHeadset
            // 
            this.PictureBox_ButtonHeadset.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonHeadset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonHeadset.BackgroundImage")));
            this.PictureBox_ButtonHeadset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonHeadset.Location = new System.Drawing.Point(139, 113);
            this.PictureBox_ButtonHeadset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonHeadset.Name = "PictureBox_ButtonHeadset";
            this.PictureBox_ButtonHeadset.Size = new System.Drawing.Size(59, 28);
            this.PictureBox_ButtonHeadset.TabIndex = 23;
            this.PictureBox_ButtonHeadset.TabStop = false;
            this.PictureBox_ButtonHeadset.Visible = false;
            this.PictureBox_ButtonHeadset.Click += new System.EventHandler(this.ButtonHeadset_Click);
            // 
            // PictureBox_ButtonService
            // 
            this.PictureBox_ButtonService.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox_ButtonService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBox_ButtonService.BackgroundImage")));
            this.PictureBox_ButtonService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox_ButtonService.Location = new System.Drawing.Point(203, 113);
            this.PictureBox_ButtonService.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PictureBox_ButtonService.Name = "PictureBox_ButtonService";
            this.PictureBox_ButtonService.Size = new System.Drawing.Size(59, 28);
            this.PictureBox_ButtonService.TabIndex = 24;
            this.PictureBox_ButtonService.TabStop = false;
            this.PictureBox_ButtonService.Visible = false;
            this.PictureBox_ButtonService.Click += new System.EventHandler(this.ButtonService_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::Siemens.OptiClient.SoftPhone.Properties.Resources.BackgroundButton;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.PictureBox_Button1);
            this.panel1.Controls.Add(this.PictureBox_ButtonRedHook);
            this.panel1.Controls.Add(this.PictureBox_ButtonService);
            this.panel1.Controls.Add(this.PictureBox_ButtonGreenHock);
            this.panel1.Controls.Add(this.PictureBox_Button2);
            this.panel1.Controls.Add(this.PictureBox_ButtonHeadset);
            this.panel1.Controls.Add(this.PictureBox_Button3);
            this.panel1.Controls.Add(this.PictureBox_ButtonMute);
            this.panel1.Controls.Add(this.PictureBox_Button4);
            this.panel1.Controls.Add(this.PictureBox_ButtonSecondset);
            this.panel1.Controls.Add(this.PictureBox_Button5);
            this.panel1.Controls.Add(this.PictureBox_Button6);
            this.panel1.Controls.Add(this.PictureBox_Button7);
            this.panel1.Controls.Add(this.PictureBox_ButtonOk);
            this.panel1.Controls.Add(this.PictureBox_Button8);
            this.panel1.Controls.Add(this.PictureBox_ButtonRight);
            this.panel1.Controls.Add(this.PictureBox_Button9);
            this.panel1.Controls.Add(this.PictureBox_ButtonLeft);
            this.panel1.Controls.Add(this.PictureBox_Button0);
            this.panel1.Controls.Add(this.PictureBox_ButtonSharp);
            this.panel1.Controls.Add(this.PictureBox_ButtonStar);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(507, 234);
            this.panel1.TabIndex = 25;
            this.panel1.Click += new System.EventHandler(this.Panel1_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.LabelDisplayLine1);
            this.panel2.Controls.Add(this.LabelDisplayLine2);
            this.panel2.Location = new System.Drawing.Point(9, 14);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(251, 49);
            this.panel2.TabIndex = 25;
            // 
            // SoftPhone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::Siemens.OptiClient.SoftPhone.Properties.Resources.Background;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.HelpContextId = 68000;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SoftPhone";
            this.Size = new System.Drawing.Size(667, 369);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SoftPhone_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SoftPhone_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonGreenHock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonRedHook)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Button0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonStar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonSharp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonSecondset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonMute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonHeadset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_ButtonService)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Designer container disposed in Dispose; it stays null unless the designer adds
        /// components that need it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox PictureBox_ButtonGreenHock;
        private System.Windows.Forms.PictureBox PictureBox_ButtonRedHook;
        private System.Windows.Forms.PictureBox PictureBox_Button1;
        private System.Windows.Forms.PictureBox PictureBox_Button2;
        private System.Windows.Forms.PictureBox PictureBox_Button3;
        private System.Windows.Forms.PictureBox PictureBox_Button4;
        private System.Windows.Forms.PictureBox PictureBox_Button5;
        private System.Windows.Forms.PictureBox PictureBox_Button6;
        private System.Windows.Forms.PictureBox PictureBox_Button7;
        private System.Windows.Forms.PictureBox PictureBox_Button8;
        private System.Windows.Forms.PictureBox PictureBox_Button9;
        private System.Windows.Forms.PictureBox PictureBox_Button0;
        private System.Windows.Forms.PictureBox PictureBox_ButtonStar;
        private System.Windows.Forms.PictureBox PictureBox_ButtonSharp;
        private System.Windows.Forms.PictureBox PictureBox_ButtonLeft;
        private System.Windows.Forms.PictureBox PictureBox_ButtonRight;
        private System.Windows.Forms.PictureBox PictureBox_ButtonOk;
        private Siemens.OptiClient.Forms.Simplelabel LabelDisplayLine1;
        private Siemens.OptiClient.Forms.Simplelabel LabelDisplayLine2;
        /// <summary>
        /// The secondset button is the only key of type CommandPictureBox; its visibility follows
        /// the command's Available flag through the handlers above.
        /// </summary>
        private CommandPictureBox PictureBox_ButtonSecondset;
        private System.Windows.Forms.PictureBox PictureBox_ButtonMute;
        /// <summary>
        /// Headset and service buttons start hidden in the designer, and nothing shown in this
        /// class makes them visible.
        /// </summary>
        private System.Windows.Forms.PictureBox PictureBox_ButtonHeadset;
        private System.Windows.Forms.PictureBox PictureBox_ButtonService;
        /// <summary>
        /// The outer panel holds every key and the display panel; the inner panel holds only the
        /// two display-line labels.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
