/*
 * Runs a SIP line plug-in and a Stimulus phone provider built on it, drives the phone through
 * keypad, menu and sound commands, and watches ConnectionManager for the calls that result.
 * SipLine is the xUnit class fixture, created once for the test class: it builds the SIP provider
 * from a temporary parameter file, starts it and waits for Connected, and on Dispose stops and
 * destroys it and deletes the file. Each test creates its own Stimulus provider through Start on
 * that same file. The class's Dispose then clears every remaining connection, waits until none is
 * left, and only then stops and destroys the provider. Connections and sound commands are reached
 * through static members, so this cleanup order is what lets the next test begin with an empty
 * connection list.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.PhoneService;
using Siemens.OptiClient.SIPFunctional;
using Siemens.OptiClient.Sound;
using Siemens.OptiClient.Stimulus.Param;
using Siemens.Runtime.Serialization;
using Xunit;
using SipServiceProvider = Siemens.OptiClient.Communication.SipServiceProvider.SipServiceProvider;

namespace Siemens.OptiClient.Stimulus.Tests
{
    /// <summary>
    /// The SIP phone plug-in with line 4000 on the stand-in SIP stack, created and started as the
    /// client does; a process has one, as it has one set of sound commands.
    /// </summary>
    public class SipLine : IDisposable
    {
        /// <summary>
        /// Temporary file behind the XmlFileSerializer of every parameter this fixture creates,
        /// both for the SIP provider and for each test's Stimulus provider; Dispose deletes it.
        /// </summary>
        public readonly string File = Path.GetTempFileName();
        public readonly Provider Sip;

        public SipLine()
        {
            // The line registers as user 4000; one test dials 4000 to call this same line, and
            // another expects "4000" back on the phone's second display line once a call ends.
            Sip = Create(typeof(SipServiceProvider), param => ((SIPFunctionalParameters)param).Connection.RegistrarUserid = "4000");
            Sip.Start();
            // Start does not wait for registration, so the spin waits up to 10 s for Connected and
            // fails fixture creation if that state is never reached.
            Assert.True(SpinWait.SpinUntil(() => Sip.State == Plugin.States.Connected, 10000));
        }

        /// <summary>
        /// Loads the plug-in type from the assembly holding type, creates its parameter on the
        /// fixture's file, lets setUp change it, and has the plug-in manager create the provider;
        /// the caller still has to Start it.
        /// </summary>
        public Provider Create(Type type, Action<Siemens.OptiClient.Serialization.Parameter> setUp)
        {
            PluginType pluginType = PluginType.GetTypeFromFile(type.Assembly.Location, type.FullName);
            Siemens.OptiClient.Serialization.Parameter param = pluginType.CreateParameter(new XmlFileSerializer(File));
            setUp(param);
            return PluginManager.ProviderPlugins.CreateProvider(param, pluginType);
        }

        public void Dispose()
        {
            // The provider is stopped before it is destroyed, and the parameter file is deleted
            // only after both.
            Sip.Stopp();
            PluginManager.ProviderPlugins.DestroyProvider(Sip);
            System.IO.File.Delete(File);
        }
    }

    /// <summary>
    /// The SIP client: the Stimulus phone over the SIP plug-in, the sound bars on its calls.
    /// </summary>
    public class SipClientTests : IClassFixture<SipLine>, IDisposable
    {
        private readonly SipLine m_line;
        private StimulusProvider m_stimulus;

        public SipClientTests(SipLine line)
        {
            m_line = line;
        }

        public void Dispose()
        {
            // Clears every call a test left open, so it cannot leak into the next test; the wait
            // below gives the list up to 10 s to empty.
            foreach (Connection connection in ConnectionManager.Connections)
                connection.CommandManager.GetCommand("Clear").Invoke();
            Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.Length == 0, 10000));
            // The Stimulus provider is stopped and destroyed only after its calls are gone;
            // m_stimulus is the one set by this test's Start.
            m_stimulus.Stopp();
            PluginManager.ProviderPlugins.DestroyProvider(m_stimulus);
        }

        /// <summary>
        /// With 1000, typed digits dial on their own after that delay: the first test sees no call
        /// at 500 ms and one within about 2 s more. Tests that pass 0 dial explicitly with
        /// DialTasteOkFeature. Single throws if the provider offers no service or more than one.
        /// </summary>
        private PhoneService.PhoneService Start(int iAutoDialingTime)
        {
            m_stimulus = (StimulusProvider)m_line.Create(typeof(StimulusProvider), param => ((StimulusParameters)param).Common.AutoDialingTime = iAutoDialingTime);
            m_stimulus.Start();
            Assert.True(m_stimulus.IsConnected);
            return (PhoneService.PhoneService)m_stimulus.GetServices().Single();
        }

        /// <summary>
        /// Each digit becomes one numpad flag bit: '2' gives 1 &lt;&lt; 2 = 4, and '0' gives 1
        /// &lt;&lt; 0 = 1.
        /// </summary>
        private static void Press(PhoneService.PhoneService phone, string sKeys)
        {
            foreach (char c in sKeys)
                phone.InvokeNumpad((NumpadFeatures)(1 << (c - '0')));
        }

        [Fact]
        public void TypedDigitsAreNoCallTillTheAutoDialThenOneCallToTheNumber()
        {
            PhoneService.PhoneService phone = Start(1000);

            Press(phone, "201");
            Thread.Sleep(500);
            // Halfway through the 1000 ms auto-dial time, the digits are on the display but no
            // connection exists yet.
            Assert.Equal("201", phone.DisplayLine1);
            Assert.Empty(ConnectionManager.Connections);
            Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.Length > 0, 2000));
            Assert.Equal("201", ConnectionManager.Connections.Single().Remote.Uri.Address);
        }

        [Fact]
        public void TheMainBarHasTheSoundBarsAndRedEndsTheCall()
        {
            PhoneService.PhoneService phone = Start(0);
            SoundControls controls = new SoundControls(new SoundParameter());
            // The sound bar controls must come in exactly this order.
            Assert.Equal(new[] { typeof(SoundBarControl), typeof(SchemaBarControl), typeof(VolumeBarControl) }, controls.BarControls.Cast<object>().Select(c => c.GetType()));

            Press(phone, "1234");
            phone.InvokeMenu(MenuFeatures.DialTasteOkFeature);
            Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.Any(c => c.State == ConnectionState.Connected), 5000));
            ((SoundService.SoundService)PluginManager.GetService(typeof(SoundService.SoundService))).RedCommand.Invoke();
            Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.Length == 0, 5000));
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2 == "4000", 2000));
        }

        [Fact]
        public void TheOwnNumberTypedRingsOnceAndGreenAnswersWithoutANewCall()
        {
            PhoneService.PhoneService phone = Start(1000);
            SoundService.SoundService sound = (SoundService.SoundService)PluginManager.GetService(typeof(SoundService.SoundService));

            Press(phone, "4000");
            // Dialing the line's own number makes it ring itself, and the display offers "
            // Accept?".
            Assert.True(SpinWait.SpinUntil(() => phone.DisplayLine2.StartsWith(" Accept?"), 5000));
            sound.GreenCommand.Invoke();
            // Green answers the incoming end, so the outgoing and incoming ends of the one call
            // both become Connected.
            Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.All(c => c.State == ConnectionState.Connected), 5000));
            // Waiting 1.5 s, longer than the 1000 ms auto-dial time, and still finding exactly two
            // connections shows that answering started no further call.
            Thread.Sleep(1500);
            Assert.Equal(2, ConnectionManager.Connections.Length);
        }

        [Fact]
        public void MuteIsReleasedWhenTheMutedCallEnds()
        {
            PhoneService.PhoneService phone = Start(0);
            SoundService.SoundService sound = (SoundService.SoundService)PluginManager.GetService(typeof(SoundService.SoundService));

            Press(phone, "1234");
            phone.InvokeMenu(MenuFeatures.DialTasteOkFeature);
            Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.Any(c => c.State == ConnectionState.Connected), 5000));
            sound.MuteCommand.Invoke();
            // Mute is checked while the call is up. After Red ends the call and the list empties,
            // mute is found released.
            Assert.True(sound.MuteCommand.Checked);
            sound.RedCommand.Invoke();
            Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.Length == 0, 5000));
            Assert.False(sound.MuteCommand.Checked);
        }
    }
}
