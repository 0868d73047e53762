/*
 * Drives the Stimulus phone emulation against a stub device provider and checks what the phone
 * shows and dials. DeviceProvider offers a Device with the user id "4000" and a DialService that
 * records each requested destination and turns real ones into a Call whose state the test moves.
 * Each test starts a StimulusProvider, which builds its PhoneService over those services, then
 * presses keys or sends hook messages and waits for the display lines or the dial list to change.
 * The two states are static and shared by every test, so tests that set them reset them
 * afterwards. Dispose stops each started Stimulus provider, clears all connections and destroys
 * the device provider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.PhoneService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Stimulus;
using Siemens.OptiClient.Stimulus.Param;
using Siemens.Runtime;
using Siemens.Runtime.Serialization;
using Xunit;
using Service = Siemens.OptiClient.Plugins.Services.Service;

namespace Siemens.OptiClient.Stimulus.Tests
{
    /// <summary>
    /// A call of the phone line; the test moves its state.
    /// </summary>
    public class Call : AudioConnection
    {
        public Call(string sNumber) : base(DateTime.UtcNow, Modes.None, "L1", "Line 1")
        {
            // The remote end point carries the display name that the connected-call test expects
            // after the number.
            ChangeRemoteEndPoint(new Siemens.Runtime.Uri("tel", sNumber, "", "", "Jane Roe"));
        }

        public void Set(ConnectionState eState) { State = eState; }
    }

    /// <summary>
    /// A phone line that notes what it is asked to dial; a number it dials becomes a call.
    /// </summary>
    public class DialService : ConnectionService
    {
        public readonly List<string> Destinations = new List<string>();
        public Call Call;

        public DialService(Plugin plugin) : base(plugin, true, MediaTypes.Audio, "Connection.Dial", "Dial") { }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            return new ResultArgs(true);
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            // The lock guards the list against the test thread reading Dialled while dialing adds
            // to it.
            lock (Destinations)
                Destinations.Add(uriDestination.Address);
            // Empty destinations and those starting with "~" are recorded but start no call. The
            // digit test finds the digits entered so far in that "~" form.
            if (uriDestination.Address != "" && !uriDestination.Address.StartsWith("~"))
            {
                Call = new Call(uriDestination.Address);
                Call.Set(ConnectionState.Connecting);
                ConnectionManager.Add(Call);
            }
            return new ResultArgs(true);
        }

        public string[] Dialled
        {
            // Returns a copy of the real dials only, in order, so tests can index it and compare
            // it whole.
            get { lock (Destinations) return Destinations.Where(d => d != "" && !d.StartsWith("~")).ToArray(); }
        }
    }

    public class StateManager : DeviceService.States.Manager
    {
        public StateManager() : base("States") { }
    }

    public class State : DeviceService.States.State
    {
        public State(string sId, string sText) : base(sId, sText, sText, new CommandParam[0]) { }

        public void Set(bool bChecked) { Checked = bChecked; }
    }

    public class Device : DeviceService.DeviceService
    {
        public Device(Provider provider, StateManager states) : base(provider, states, null, null, null, null, null, null)
        {
            SetIds("4000", "");
            IsConnected = true;
        }
    }

    [PluginDescription("Device provider")]
    [Siemens.OptiClient.Serialization.Parameter(typeof(Siemens.OptiClient.Serialization.Parameter))]
    public class DeviceProvider : Provider
    {
        // The state manager registers under its id once per process.
        public static readonly StateManager StateItems = new StateManager();
        public static readonly State DoNotDisturb = new State("DoNotDisturb", "Ruhe");
        public static readonly State NameDialing = new State("NameDialing", "Namenswahl");
        public readonly DialService Line;
        public readonly Device Device;

        static DeviceProvider()
        {
            // Runs once per process, so both states stay in the single static manager for every
            // test.
            StateItems.Add(DoNotDisturb);
            StateItems.Add(NameDialing);
        }

        public DeviceProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param)
        {
            Line = new DialService(this);
            Device = new Device(this, StateItems);
            IsConnected = true;
        }

        /// <summary>
        /// The device is yielded before the line.
        /// </summary>
        public override IEnumerable<Service> GetServices()
        {
            yield return Device;
            yield return Line;
        }
    }

    public class StimulusTests : IDisposable
    {
        private readonly string m_sFile = System.IO.Path.GetTempFileName();
        private readonly DeviceProvider m_provider;
        private readonly List<StimulusProvider> m_listStimulus = new List<StimulusProvider>();

        public StimulusTests()
        {
            PluginType type = PluginType.GetTypeFromFile(typeof(DeviceProvider).Assembly.Location, typeof(DeviceProvider).FullName);
            // Creating the device provider through the plugin manager registers it, so the
            // Stimulus provider started later can find its services.
            m_provider = (DeviceProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new XmlFileSerializer(m_sFile)), type);
        }

        public void Dispose()
        {
            foreach (StimulusProvider stimulus in m_listStimulus)
                stimulus.Stopp();
            // Clearing every connection ends any Call a test left open before the provider goes
            // away.
            foreach (Connection connection in ConnectionManager.Connections)
                connection.Clear();
            PluginManager.ProviderPlugins.DestroyProvider(m_provider);
            File.Delete(m_sFile);
        }

        /// <summary>
        /// A started Stimulus provider over the device provider, with the given auto-dial time.
        /// </summary>
        private PhoneService.PhoneService Start(int iAutoDialingTime)
        {
            StimulusParameters param = new StimulusParameters();
            // The auto-dial time is in milliseconds. 0 turns auto-dialing off, as the OK-key test
            // shows.
            param.Common.AutoDialingTime = iAutoDialingTime;
            StimulusProvider stimulus = new StimulusProvider(param);
            m_listStimulus.Add(stimulus);
            stimulus.Start();
            Assert.True(stimulus.IsConnected);
            // The Stimulus provider offers exactly one service, its phone.
            return (PhoneService.PhoneService)stimulus.GetServices().Single();
        }

        private static void Press(PhoneService.PhoneService phone, string sKeys)
        {
            foreach (char c in sKeys)
                phone.InvokeNumpad((NumpadFeatures)(1 << (c - '0')));
        }

        [Fact]
        public void IdleDisplayShowsTimeAndDateOverTheUserOrDoNotDisturb()
        {
            PhoneService.PhoneService phone = Start(0);

            string sDate = DateTime.Now.ToString("ddd d.MMM yy");
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2 == "4000", 2000));
            Assert.Matches("^[0-2][0-9][: ][0-5][0-9] +" + Regex.Escape(sDate) + "$", phone.DisplayLine1);
            Assert.Equal(phone.CharactersPerDisplayLine, phone.DisplayLine1.Length);
            string sColon = phone.DisplayLine1.Substring(2, 1);
            // The separator after the hours must change within 2 s, so the colon blinks while the
            // phone is idle.
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine1.Substring(2, 1) != sColon, 2000));

            DeviceProvider.DoNotDisturb.Set(true);
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2 == "Ruhe", 2000));
            // Reset because the state is static and would otherwise affect later tests.
            DeviceProvider.DoNotDisturb.Set(false);
        }

        [Fact]
        public void AStoppedProviderNoLongerRedrawsThePhonesDisplay()
        {
            PhoneService.PhoneService phone = Start(0);
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2 == "4000", 2000));

            m_listStimulus.Single().Stopp();
            // Gives any redraw already under way time to finish before the display is sampled.
            Thread.Sleep(300);
            string sLine1 = phone.DisplayLine1;
            // 2.5 s is longer than the 2 s the idle test allows for the colon to blink, so an
            // unchanged line shows the redraws stopped.
            Assert.False(SpinWait.SpinUntil(() => phone.DisplayLine1 != sLine1, 2500));
        }

        [Fact]
        public void DigitsShowWhileDialingAndKeyboardLettersBecomeTheirDigits()
        {
            PhoneService.PhoneService phone = Start(0);

            Press(phone, "47");
            // A keyboard letter counts as the digit whose key carries it: 'b' is on key 2.
            phone.OnKeyPress(new KeyPressEventArgs('b'));
            phone.InvokeNumpad(NumpadFeatures.DialTasteEinsFeature);
            Assert.Equal("4721", phone.DisplayLine1);
            // The digits sent while dialing reach the line with a "~" prefix, so Dialled stays
            // empty.
            Assert.Contains("~4721", m_provider.Line.Destinations);

            // This menu key removes the last digit, so "4721" becomes "472".
            phone.InvokeMenu(MenuFeatures.DialTasteFeinFeature);
            Assert.Equal("472", phone.DisplayLine1);
            phone.OnKeyPress(new KeyPressEventArgs('x'));
            // The test expects 'x' to leave the display unchanged.
            Assert.Equal("472", phone.DisplayLine1);
        }

        [Fact]
        public void NameDialingTurnsRepeatedDigitsIntoTheirLetters()
        {
            DeviceProvider.NameDialing.Set(true);
            try
            {
                PhoneService.PhoneService phone = Start(0);

                // With name dialing, repeated presses of one key cycle through its letters and
                // then its digit. Two presses of 2 give "b".
                Press(phone, "22");
                Assert.Equal("b", phone.DisplayLine1);
                // Two more presses of 2 reach the fourth step, the digit "2", and 3 then starts a
                // new letter, "d".
                Press(phone, "223");
                Assert.Equal("2d", phone.DisplayLine1);
                // Four presses of 7 cycle to its fourth letter, "s".
                Press(phone, "7777");
                Assert.Equal("2ds", phone.DisplayLine1);
                // After a pause of 1.3 s, another press of 7 starts a new letter, "p", instead of
                // continuing the cycle.
                Thread.Sleep(1300);
                Press(phone, "7");
                Assert.Equal("2dsp", phone.DisplayLine1);
                // Key 1 gives its digit straight away.
                Press(phone, "1");
                Assert.Equal("2dsp1", phone.DisplayLine1);
            }
            finally
            {
                // Runs even when an assertion fails, because the state is static and shared.
                DeviceProvider.NameDialing.Set(false);
            }
        }

        [Fact]
        public void AutoDialingDialsTheNumberWhenNoKeyCameForTheAutoDialingTime()
        {
            PhoneService.PhoneService phone = Start(1000);

            Press(phone, "47");
            Thread.Sleep(600);
            Press(phone, "11");
            Thread.Sleep(600);
            // 1.2 s have passed since the first key but only 0.6 s since the last, and nothing is
            // dialled yet, so each key restarts the 1 s wait.
            Assert.Empty(m_provider.Line.Dialled);
            // The number is dialled about 1 s after the last key, well inside the 1.5 s allowed.
            Assert.True(SpinWait.SpinUntil(() => m_provider.Line.Dialled.Length > 0, 1500));
            Assert.Equal(new[] { "4711" }, m_provider.Line.Dialled);
        }

        [Fact]
        public void WithoutAutoDialingTheOkKeyOrTheHookDialsAndTheCallShowsItsPartner()
        {
            PhoneService.PhoneService phone = Start(0);

            Press(phone, "4711");
            Thread.Sleep(500);
            Assert.Empty(m_provider.Line.Dialled);
            phone.InvokeMenu(MenuFeatures.DialTasteOkFeature);
            Assert.Equal(new[] { "4711" }, m_provider.Line.Dialled);
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2 == "Anrufen...", 1000));
            m_provider.Line.Call.Set(ConnectionState.Connected);
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine1.Trim() == "4711 Jane Roe", 1000));
            m_provider.Line.Call.Clear();
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2 == "4000", 1000));
            // The removal of the call is handled after its end; keys come later.
            Thread.Sleep(300);

            Press(phone, "0815");
            // Lifting the handset with digits entered dials them as the second destination.
            Messenger.SendMessage(MediaTypes.Phone, "HandsetHookOff", "");
            Assert.True(SpinWait.SpinUntil(() => m_provider.Line.Dialled.Length == 2, 1000));
            Assert.Equal("0815", m_provider.Line.Dialled[1]);
            m_provider.Line.Call.Clear();
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2 == "4000", 1000));
            Thread.Sleep(300);

            Press(phone, "99");
            // Putting the handset down first means the later lift dials nothing, so the count
            // stays at 2.
            Messenger.SendMessage(MediaTypes.Phone, "HandsetHookOn", "");
            Thread.Sleep(300);
            Messenger.SendMessage(MediaTypes.Phone, "HandsetHookOff", "");
            Thread.Sleep(300);
            Assert.Equal(2, m_provider.Line.Dialled.Length);
        }

        [Fact]
        public void TheSoftPhoneKeypadShowsTheDisplayLinesAndWhereItsKeysAre()
        {
            PluginType type = PluginType.GetTypeFromFile(typeof(StimulusProvider).Assembly.Location, typeof(StimulusProvider).FullName);
            // The provider is created through the plugin manager with default parameters, not
            // through Start(), so this test stops and destroys it itself.
            StimulusProvider stimulus = (StimulusProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new XmlFileSerializer(m_sFile)), type);
            try
            {
                using (Form window = new Form())
                {
                    // As in the client, the keypad is made before the provider starts.
                    SoftPhone.SoftPhone keypad = new SoftPhone.SoftPhone();
                    window.Controls.Add(keypad);
                    window.Show();
                    stimulus.Start();
                    Control line2 = keypad.Controls.Find("LabelDisplayLine2", true).Single();
                    // DoEvents pumps the form's messages so the label can receive its text on the
                    // test thread.
                    Assert.True(SpinWait.SpinUntil(() => { System.Windows.Forms.Application.DoEvents(); return line2.Text == "4000"; }, 2000));
                    // The label and a key picture must each paint some light pixels, so both are
                    // actually drawn.
                    Assert.NotEqual(0, LightPixels(line2));
                    Assert.NotEqual(0, LightPixels(keypad.Controls.Find("PictureBox_Button2", true).Single()));
                }
            }
            finally
            {
                stimulus.Stopp();
                PluginManager.ProviderPlugins.DestroyProvider(stimulus);
            }
        }

        /// <summary>
        /// The pixels of the control's painting that are lighter than mid grey.
        /// </summary>
        private static int LightPixels(Control control)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                // Paints the control into a bitmap of its own size and counts pixels whose HSL
                // brightness exceeds 0.5.
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                int iCount = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() > 0.5f)
                            iCount++;
                return iCount;
            }
        }
    }
}
