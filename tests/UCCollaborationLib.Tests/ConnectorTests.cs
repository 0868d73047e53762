/*
 * End-to-end test of the client's Connector against a host extension's contact-card endpoint over
 * .NET Remoting. PhoneService accepts only phone-number destinations and records each address it
 * dials. PhoneProvider creates it, reports itself connected and yields it as its single service.
 * The test registers a contact with a presence address in "dnd" status and a phone address, then
 * starts the Connector. Twice it creates an extensionConnector endpoint, tearing the previous one
 * down first, and waits for the presence to be published to it. Finally it asks the host to start
 * an audio conversation on the IM address and expects the phone number to be dialled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using fenlaVik;
using occaInterface;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using Siemens.Runtime.Serialization;
using Xunit;

namespace UCCollaborationLib.Tests
{
    using Contact = Siemens.OptiClient.Base.Contacts.Contact;
    using ContactManager = Siemens.OptiClient.Base.Contacts.ContactManager;
    using Path = System.IO.Path;

    /// <summary>
    /// A phone line that dials phone numbers only and notes them.
    /// </summary>
    public class PhoneService : ConnectionService
    {
        /// <summary>
        /// Filled by InitConnection under a lock on the list; the test reads it under the same lock
        /// because the call arrives asynchronously.
        /// </summary>
        public readonly List<string> Destinations = new List<string>();

        public PhoneService(Plugin plugin) : base(plugin, true, MediaTypes.Audio, "Connection.Phone", "Phone") { }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            // Only destinations in PhoneNumber format can be dialled, so an IM address can reach
            // this service only through the contact's phone address.
            return new ResultArgs(uriDestination.Format == CommAddr.PredefinedFormats.PhoneNumber);
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            lock (Destinations)
                Destinations.Add(uriDestination.Address);
            return new ResultArgs(true);
        }
    }

    [PluginDescription("Phone provider")]
    [Siemens.OptiClient.Serialization.Parameter(typeof(Siemens.OptiClient.Serialization.Parameter))]
    public class PhoneProvider : Provider
    {
        public readonly PhoneService Service;

        public PhoneProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param)
        {
            Service = new PhoneService(this);
            IsConnected = true;
        }

        /// <summary>
        /// An iterator yielding the single PhoneService.
        /// </summary>
        public override IEnumerable<Service> GetServices()
        {
            yield return Service;
        }
    }

    public class ConnectorTests
    {
        /// <summary>
        /// The client's connector and the IM provider's endpoint as Outlook's host starts it: after
        /// the host ends and starts again, the new provider gets the contact's presence, the
        /// status catalogue's "dnd" as DoNotDisturb, and a call it starts on the contact's IM
        /// address dials the contact's phone number.
        /// </summary>
        [Fact]
        public void ProviderStartedAgainGetsPresenceAndItsCallOnAnImAddressDialsTheNumber()
        {
            string sFile = Path.GetTempFileName();
            PluginType type = PluginType.GetTypeFromFile(typeof(PhoneProvider).Assembly.Location, typeof(PhoneProvider).FullName);
            PhoneProvider provider = (PhoneProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new XmlFileSerializer(sFile)), type);
            // A plain SynchronizationContext posts callbacks to the thread pool, so nothing waits
            // on a UI message loop.
            Siemens.OptiClient.Runtime.Application.SyncContext = new SynchronizationContext();
            Contact contact = new Contact();
            contact.Name = "Berger";
            CommAddr im = new CommAddr(-1, -1, "Presence", "anna@example.com", "anna@example.com", "presence");
            // The status id "dnd" is expected to reach the host as DoNotDisturb.
            im.Status.Id = "dnd";
            contact.AddCommAddr(im);
            contact.AddCommAddr(new CommAddr(-1, -1, "Phone", "+49897221001", "+49897221001", "tel"));
            ContactManager.Contacts.Add(contact);
            Connector connector = new Connector(new Siemens.OptiClient.Serialization.Parameter());
            List<string> published = new List<string>();
            extensionConnector host = null;
            try
            {
                connector.Start();
                // The second run checks that after the host ends and a new endpoint starts, the
                // connector reaches the new one and publishes the presence again.
                for (int iRun = 0; iRun < 2; iRun++)
                {
                    if (host != null)
                    {
                        // The host ends: its endpoint leaves, then a new one starts at the same address.
                        RemotingServices.Disconnect(host);
                        // Unregistering the "contactcard.server.remote" channel lets the next
                        // extensionConnector start at the same address.
                        ChannelServices.UnregisterChannel(ChannelServices.GetChannel("contactcard.server.remote"));
                    }
                    // Cleared so each run's wait counts only what that run's endpoint received.
                    lock (published)
                        published.Clear();
                    host = new extensionConnector();
                    host.MessageArrived += delegate(string sMessage, string sContact, string sMode, string sDest)
                    {
                        lock (published)
                            published.Add(sMessage + " " + sContact + " " + sMode);
                    };
                    Wait(() => { lock (published) return published.Contains("setPresence anna@example.com DoNotDisturb"); }, "the presence at run " + iRun);
                }

                // Asks the client to start an audio conversation on the IM address with an empty
                // destination.
                host.PublishMessage("startconversation", "anna@example.com", "audio", "");
                Wait(() => { lock (provider.Service.Destinations) return provider.Service.Destinations.Count > 0; }, "the call");
                // Exactly one dial, to the contact's phone number.
                Assert.Equal(new[] { "+49897221001" }, provider.Service.Destinations);
            }
            finally
            {
                // Cleanup runs in finally, so a failed wait still stops the connector, removes the
                // contact and provider, and frees the channel and file.
                connector.Stopp();
                ContactManager.Contacts.Remove(contact);
                PluginManager.ProviderPlugins.DestroyProvider(provider);
                if (host != null)
                {
                    RemotingServices.Disconnect(host);
                    ChannelServices.UnregisterChannel(ChannelServices.GetChannel("contactcard.server.remote"));
                }
                File.Delete(sFile);
            }
        }

        /// <summary>
        /// Polls up to 300 times at 100 ms (30 s), then checks once more so a condition that became
        /// true during the last sleep still passes; sWhat names what was awaited.
        /// </summary>
        private static void Wait(Func<bool> condition, string sWhat)
        {
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition(), "waited 30 s for " + sWhat);
        }
    }
}
