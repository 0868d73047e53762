/*
 * A presence service subclass exposes its protected status and subscription calls and records
 * every subscribe and unsubscribe the base class sends to its server. Contacts go into the static
 * global contact list, each with a presence address at index 0 and a phone address at index 1. The
 * service groups presence addresses by international value, without regard to case, so one
 * subscription and one status serve all of them. Each test removes its contacts in finally,
 * because the list outlives the test.
 */
using System.Collections.Generic;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Xunit;

namespace Siemens.OptiClient.PresenceService.Tests
{
    [PluginDescription("Presence test provider")]
    public class TestProvider : Provider
    {
        public TestProvider() : base(new Siemens.OptiClient.Serialization.Parameter()) { }
    }

    public class TestRoster : Roster { }

    /// <summary>
    /// A presence service whose server takes every subscription and logs it.
    /// </summary>
    public class TestPresenceService : PresenceService
    {
        /// <summary>
        /// Filled by the overrides below, in the order the base class calls them.
        /// </summary>
        public readonly List<string> Subscribed = new List<string>();
        public readonly List<string> Unsubscribed = new List<string>();

        /// <summary>
        /// The first status is expected back with the lower-case id "available", and the lookup by
        /// "AVAILABLE" finds it.
        /// </summary>
        public TestPresenceService() : base(new TestProvider(), true, new TestRoster(), "Presence", "Presence", "Presence")
        {
            AddStatus(true, "Available", "Available");
            AddStatus(false, "busy", "Busy");
        }

        public void Start() { StartAutoSubscriptions(true); }
        public void Stop() { StoppAutoSubscriptions(); }
        public void Publish(string sId, string sStatusId) { SetStatus(sId, GetStatus(sStatusId)); }
        public void Publish(string sId, string sStatusId, string sText) { SetStatus(sId, GetStatus(sStatusId), sText); }

        /// <summary>
        /// Returning true reports success, so the base class counts the id as subscribed.
        /// </summary>
        protected override bool SubscribePresenceStatus(CommAddr commaddr)
        {
            Subscribed.Add(commaddr.InternationalValue);
            return true;
        }

        protected override bool UnsubscribePresenceStatus(CommAddr commaddr)
        {
            Unsubscribed.Add(commaddr.InternationalValue);
            return true;
        }
    }

    public class PresenceServiceTests
    {
        private static Contact AddContact(string sPresenceId)
        {
            Contact contact = new Contact();
            contact.Name = sPresenceId;
            // The tests index CommAddrs by the order of these two adds: presence first, phone
            // second.
            contact.AddCommAddr(new CommAddr(-1, -1, "Presence", sPresenceId, sPresenceId, "presence"));
            contact.AddCommAddr(new CommAddr(-1, -1, "Phone", "1001", "+49891001", "tel"));
            ContactManager.Contacts.Add(contact);
            return contact;
        }

        [Fact]
        public void AddressesWithOneInternationalValueShareOneSubscriptionAndOneStatus()
        {
            TestPresenceService service = new TestPresenceService();
            Contact anna = AddContact("Anna@Example.com");
            Contact annaAgain = AddContact("anna@example.com");
            try
            {
                service.Start();
                service.Publish("ANNA@example.com", "AVAILABLE");

                // Only the spelling of the first address added is sent to the server.
                Assert.Equal(new string[] { "Anna@Example.com" }, service.Subscribed.ToArray());
                Assert.Equal("available", anna.CommAddrs[0].Status.Id);
                Assert.Equal("Available", annaAgain.CommAddrs[0].Status.Text);
                // The phone address gets no presence status, so its id stays empty.
                Assert.Equal("", anna.CommAddrs[1].Status.Id);

                // The first address leaving keeps the subscription, the last one ends it.
                ContactManager.Contacts.Remove(anna);
                Assert.Empty(service.Unsubscribed);
                // The removed contact's status is reset to empty, while the other address with the
                // same id keeps its status.
                Assert.Equal("", anna.CommAddrs[0].Status.Id);
                Assert.Equal("available", annaAgain.CommAddrs[0].Status.Id);
                ContactManager.Contacts.Remove(annaAgain);
                // The unsubscribe goes out under the spelling of the address that was still left.
                Assert.Equal(new string[] { "anna@example.com" }, service.Unsubscribed.ToArray());

                // A status kept for the id shows at once on an address added later.
                Contact annaLater = AddContact("anna@EXAMPLE.com");
                // The status outlived the unsubscription above, because it is held by id rather
                // than by address.
                Assert.Equal("available", annaLater.CommAddrs[0].Status.Id);
                ContactManager.Contacts.Remove(annaLater);
            }
            finally
            {
                // Stops the auto subscriptions, then removes whatever the try block left behind if
                // an assertion failed early.
                service.Stop();
                ContactManager.Contacts.Remove(anna);
                ContactManager.Contacts.Remove(annaAgain);
            }
        }

        [Fact]
        public void AnIdTheServerReportedWithItsTextCountsAsSubscribed()
        {
            TestPresenceService service = new TestPresenceService();
            // Publishing with a text before start marks the id as reported by the server, so the
            // contact added later triggers no subscription.
            service.Publish("ben@example.com", "busy", "In a meeting");
            service.Start();
            Contact ben = AddContact("ben@example.com");
            try
            {
                Assert.Empty(service.Subscribed);
                Assert.Equal("busy", ben.CommAddrs[0].Status.Id);
                Assert.Equal("In a meeting", ben.CommAddrs[0].Status.UserText);
            }
            finally
            {
                service.Stop();
                ContactManager.Contacts.Remove(ben);
            }
        }
    }
}
