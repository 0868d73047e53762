/*
 * Checks the events that a VoicemailService raises as its voicemail count changes. It uses a
 * minimal provider and a subclass whose SetCount writes the VoiceMailCount setter. The test
 * records the events in order: a repeated value raises nothing, the rise from zero raises count,
 * waiting and new, and falls raise only count, plus waiting once the count reaches zero.
 */
using System.Collections.Generic;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Xunit;

namespace Siemens.OptiClient.MailboxService.Tests
{
    [PluginDescription("Voicemail test provider")]
    public class TestProvider : Provider
    {
        /// <summary>
        /// Built on a bare Parameter instance, just enough for a provider that the service can
        /// belong to.
        /// </summary>
        public TestProvider() : base(new Siemens.OptiClient.Serialization.Parameter()) { }
    }

    public class TestVoicemailService : VoicemailService
    {
        public TestVoicemailService() : base(new TestProvider(), "Voicemail") { }
        public void SetCount(int iCount) { VoiceMailCount = iCount; }
    }

    public class VoicemailServiceTests
    {
        [Fact]
        public void WaitingFollowsTheCountAndOnlyARiseIsANewVoicemail()
        {
            TestVoicemailService service = new TestVoicemailService();
            List<string> events = new List<string>();
            service.VoiceMailCountChanged += delegate { events.Add("count " + service.VoiceMailCount); };
            service.HasVoiceMailWaitingChanged += delegate { events.Add("waiting " + service.HasVoicemailWaiting); };
            service.NewVoiceMailReceived += delegate { events.Add("new"); };

            service.SetCount(2);
            service.SetCount(2);
            service.SetCount(1);
            service.SetCount(0);

            // Setting 2 twice logs only once; going from 2 to 1 changes the count but neither
            // waiting nor new; going from 1 to 0 clears waiting.
            Assert.Equal(new string[] { "count 2", "waiting True", "new", "count 1", "count 0", "waiting False" }, events.ToArray());
        }
    }
}
