/*
 * Checks that a contact returned by the conference dialog's directory search becomes a member of
 * the conference. TestConferenceService builds conferences from TestContactMembers,
 * TestExternalMembers and TestArtefacts. Only the contact-member manager overrides anything: it
 * answers AddContactMemberRequest by creating and adding the member at once. The test calls the
 * dialog's private member-search click handler by reflection and answers the
 * DirectorySearchDialogOpen event with one contact. It then looks that contact up in the
 * conference.
 */
using System.Reflection;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.Runtime;
using Xunit;

namespace Siemens.OptiClient.WorkgroupUtils.Tests
{
    [PluginDescription("Conference dialog test provider")]
    public class TestProvider : Provider
    {
        public TestProvider() : base(new Siemens.OptiClient.Serialization.Parameter()) { }
    }

    public class TestConferenceService : Siemens.OptiClient.ConferenceService.ConferenceService
    {
        public TestConferenceService() : base(new TestProvider()) { }
        /// <summary>
        /// A template here is simply a fresh conference from NewConference.
        /// </summary>
        public override Conference NewTemplate() { return NewConference(); }
        protected override Conference NewConference() { return new Conference(this, null, new TestContactMembers(), new TestExternalMembers(), new TestArtefacts()); }
    }

    public class TestContactMembers : ContactMembersManager
    {
        /// <summary>
        /// Creates the member for the contact, adds it at once and returns it as the result, with
        /// no request sent anywhere.
        /// </summary>
        public override ContactMemberResultArgs AddContactMemberRequest(Contact contact)
        {
            ContactMember member = new ContactMember(Conference, contact);
            AddContactMember(member);
            return new ContactMemberResultArgs(member);
        }
    }

    public class TestExternalMembers : ExternalMembersManager { }

    public class TestArtefacts : ArtefactsManager { }

    public class ConferenceDialogTests
    {
        [Fact]
        public void ContactPickedInTheDirectorySearchBecomesAMember()
        {
            Conference conference = new TestConferenceService().NewTemplate();
            Contact contact = new Contact();
            contact.Name = "Anna";
            contact.CustomFields.Set("SymUserId", "anna@example.com");
            // Starts as null so the assert can tell an event that never fired from an empty search
            // text.
            string sSearched = null;
            using (ConferenceDialog dialog = new ConferenceDialog(conference))
            {
                dialog.DirectorySearchDialogOpen += delegate(object sender, Siemens.OptiClient.DirectoryService.DirectorySearchEventArgs e)
                {
                    sSearched = e.SearchText;
                    // The handler fills e.Contacts synchronously, as if the user had picked this
                    // contact in the search dialog.
                    e.Contacts = new Contact[] { contact };
                };
                // The click handler is private, so it is invoked by reflection with the dialog as
                // sender and empty event args.
                typeof(ConferenceDialog).GetMethod("buttonMemberSearch_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { dialog, System.EventArgs.Empty });
            }
            // No search text was entered, so the event carries an empty string.
            Assert.Equal("", sSearched);
            // The contact handed back by the event ended up as a member through
            // TestContactMembers.
            Assert.NotNull(conference.GetMember(contact));
        }
    }
}
