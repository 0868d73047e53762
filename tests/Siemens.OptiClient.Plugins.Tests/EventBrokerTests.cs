/*
 * Checks that a plug-in receives, by topic string, an event raised by an unrelated object that
 * registered with the event inspector. The button publishes the topic, and the provider subscribes
 * a handler that marks the args as handled. The button's answer therefore turns from false to true
 * only while the provider exists. The provider is created through the plug-in manager, with a
 * temporary file for its parameters, and destroyed in finally.
 */
using System;
using System.ComponentModel;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Plugins.Providers;
using Xunit;

namespace Siemens.OptiClient.Plugins.Tests
{
    [PluginDescription("Conference provider")]
    [Siemens.OptiClient.Serialization.Parameter(typeof(Siemens.OptiClient.Serialization.Parameter))]
    public class ConferenceProvider : Provider
    {
        public ConferenceProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param) { }

        /// <summary>
        /// The test reads Handled right after raising the event, so this handler must already have
        /// run on the raising call by then.
        /// </summary>
        [EventSubscription("conference://ConferenceManagement/Available", ThreadOption.Publisher)]
        public void OnAvailable(object sender, HandledEventArgs e)
        {
            e.Handled = true;
        }
    }

    public class ConferenceButton
    {
        [EventPublication("conference://ConferenceManagement/Available")]
        public event EventHandler<HandledEventArgs> IsConferenceManagementAvailable;

        public ConferenceButton()
        {
            // The test creates the provider only after this registration and still expects the
            // event to reach it, so a subscriber added later gets connected too.
            EventInspector.Register(this);
        }

        /// <summary>
        /// Returns false when no handler is attached or no handler set Handled.
        /// </summary>
        public bool AskAvailable()
        {
            HandledEventArgs args = new HandledEventArgs(false);
            if (IsConferenceManagementAvailable != null)
            {
                IsConferenceManagementAvailable(this, args);
            }
            return args.Handled;
        }
    }

    public class EventBrokerTests
    {
        [Fact]
        public void PluginReceivesTheTopicsPublishedByRegisteredObjects()
        {
            ConferenceButton button = new ConferenceButton();
            // Before any provider exists nothing handles the topic.
            Assert.False(button.AskAvailable());

            PluginType type = PluginType.GetTypeFromFile(typeof(ConferenceProvider).Assembly.Location, typeof(ConferenceProvider).FullName);
            string sFile = System.IO.Path.GetTempFileName();
            Provider provider = PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new Siemens.Runtime.Serialization.XmlFileSerializer(sFile)), type);
            try
            {
                Assert.True(button.AskAvailable());
            }
            finally
            {
                // Destroyed in finally, so the provider is removed even when the assertion fails.
                // The temporary file is deleted after it.
                PluginManager.ProviderPlugins.DestroyProvider(provider);
                System.IO.File.Delete(sFile);
            }
        }
    }
}
