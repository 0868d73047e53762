/*
 * Checks how conference members get their address, in which order they are listed, how they are
 * looked up and when they count as active. The conference is built from small subclasses of the
 * conference types, and their only additions are add-member calls and setters for protected
 * members (MyOwn, MemberState, Tel). TestConferenceService.NewTemplate creates a TestConference
 * that owns its own contact, external and artefact managers. Each test casts those managers back
 * to the test types to add members.
 */
using System;
using System.Collections.Generic;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins.Providers;

using Xunit;

namespace Siemens.OptiClient.ConferenceService.Tests
{
    [Siemens.OptiClient.Plugins.PluginDescription("Conference test provider")]
    public class TestProvider : Provider
    {
        public TestProvider() : base(new Siemens.OptiClient.Serialization.Parameter()) { }
    }

    public class TestConferenceService : ConferenceService
    {
        public TestConferenceService() : base(new TestProvider()) { }
        /// <summary>
        /// Both factory methods give a TestConference, which the cast in the tests' NewConference
        /// depends on.
        /// </summary>
        public override Conference NewTemplate() { return NewConference(); }
        protected override Conference NewConference() { return new TestConference(this); }
    }

    public class TestConference : Conference
    {
        public TestConference(ConferenceService service)
            : base(service, null, new TestContactMembers(), new TestExternalMembers(), new TestArtefacts()) { }
        /// <summary>
        /// MyOwn can only be set from a subclass; this marks which member is the local user.
        /// </summary>
        public void SetOwn(ContactMember member) { MyOwn = member; }
    }

    public class TestContactMembers : ContactMembersManager
    {
        public ContactMember AddMember(Contact contact)
        {
            ContactMember member = new TestContactMember(Conference, contact);
            AddContactMember(member);
            return member;
        }
    }

    public class TestExternalMembers : ExternalMembersManager
    {
        public TestExternalMember AddMember(string sText, string sTel)
        {
            TestExternalMember member = new TestExternalMember(Conference, sText, sTel, "");
            AddExternalMember(member);
            return member;
        }
    }

    public class TestArtefacts : ArtefactsManager { }

    public class TestContactMember : ContactMember
    {
        public TestContactMember(Conference conference, Contact contact) : base(conference, contact) { }
        public void SetState(MemberStates eState) { MemberState = eState; }
    }

    public class TestExternalMember : ExternalMember
    {
        public TestExternalMember(Conference conference, string sText, string sTel, string sEmail) : base(conference, sText, sTel, sEmail) { }
        public void SetTel(string sTel) { Tel = sTel; }
    }

    public class ConferenceTests
    {
        private static TestConference NewConference()
        {
            return (TestConference)new TestConferenceService().NewTemplate();
        }

        private static Contact NewContact(string sName, string sUserValue, string sInternationalValue)
        {
            Contact contact = new Contact();
            contact.Name = sName;
            // The mail address is added first, so the phone address is the second CommAddr; the
            // member tests check that the first phone address is chosen.
            contact.AddCommAddr(new CommAddr(-1, -1, "Mail", sName + "@example.com", sName + "@example.com", "mailto"));
            contact.AddCommAddr(new CommAddr(-1, -1, "Phone", sUserValue, sInternationalValue, "tel"));
            return contact;
        }

        [Fact]
        public void ExternalMemberNumberIsReducedAndKeptInternationalOnlyWithPlus()
        {
            TestConference conference = NewConference();
            TestExternalMember international = ((TestExternalMembers)conference.ExternalMembersManager).AddMember("Guest", "+49 89 722-1234");
            TestExternalMember local = ((TestExternalMembers)conference.ExternalMembersManager).AddMember("Local", "089 722-1234");

            // The number typed as "+49 89 722-1234" is reduced to its digits with the plus kept:
            // "+49897221234".
            Assert.Equal("+49897221234", international.Uri.Address);
            CommAddr tel = international.Contact.CommAddrs[0];
            Assert.Equal("tel", tel.Format);
            Assert.Equal("+49897221234", tel.InternationalValue);
            Assert.Equal("Guest", international.Contact.Name);
            // Without a leading plus, the reduced "0897221234" is kept as user value only, with no
            // international value.
            Assert.Equal("", local.Contact.CommAddrs[0].InternationalValue);
            Assert.Equal("0897221234", local.Contact.CommAddrs[0].UserValue);
        }

        [Fact]
        public void ContactMemberCallsTheFirstPhoneNumberInternationalOrElseAsEntered()
        {
            TestConference conference = NewConference();
            ContactMember withInternational = ((TestContactMembers)conference.ContactMembersManager).AddMember(NewContact("Anna", "1001", "+49897221001"));
            ContactMember without = ((TestContactMembers)conference.ContactMembersManager).AddMember(NewContact("Ben", "1002", ""));

            // A contact member calls the international value when there is one, and the user value
            // "1002" otherwise.
            Assert.Equal("+49897221001", withInternational.Uri.Address);
            Assert.Equal("1002", without.Uri.Address);
            Assert.Equal("Anna", withInternational.Text);
        }

        [Fact]
        public void ChangingTheExternalNumberReplacesItsPhoneAddressAndUri()
        {
            TestConference conference = NewConference();
            TestExternalMember member = ((TestExternalMembers)conference.ExternalMembersManager).AddMember("Guest", "+49891");
            int iTelChanged = 0;
            member.TelChanged += delegate { iTelChanged++; };

            // Setting the same number twice raises TelChanged once, and the contact keeps a single
            // tel address, the new one.
            member.SetTel("+49892");
            member.SetTel("+49892");

            Assert.Equal(1, iTelChanged);
            Assert.Equal("+49892", member.Uri.Address);
            CommAddr[] tels = Array.FindAll(member.Contact.CommAddrs, delegate(CommAddr c) { return c.Format == "tel"; });
            Assert.Single(tels);
            Assert.Equal("+49892", tels[0].InternationalValue);
        }

        [Fact]
        public void MembersListContactsBeforeExternalsAndAreFoundByTheirContactItself()
        {
            TestConference conference = NewConference();
            List<Member> added = new List<Member>();
            conference.MemberAdded += delegate(object sender, MemberEventArgs e) { added.Add(e.Member); };
            TestExternalMember external = ((TestExternalMembers)conference.ExternalMembersManager).AddMember("Guest", "+49891");
            Contact anna = NewContact("Anna", "1001", "+49897221001");
            ContactMember member = ((TestContactMembers)conference.ContactMembersManager).AddMember(anna);

            // Members lists contact members before external ones, while MemberAdded fired in the
            // order the members were added.
            Assert.Equal(new Member[] { member, external }, conference.Members);
            Assert.Equal(new Member[] { external, member }, added.ToArray());
            Assert.Same(member, conference.GetMember(anna));
            // GetMember matches the contact instance, so an equal-looking new contact isn't found.
            Assert.Null(conference.GetMember(NewContact("Anna", "1001", "+49897221001")));
            Assert.Same(external, conference.GetMember(external.Id));
        }

        [Fact]
        public void OwnMemberIsInTheConferenceOnlyWhileConnectedAndActivityChangesOnlyWhenCrossingConnecting()
        {
            TestConference conference = NewConference();
            TestContactMember own = (TestContactMember)((TestContactMembers)conference.ContactMembersManager).AddMember(NewContact("Me", "1000", "+49897221000"));
            conference.SetOwn(own);
            int iActiveChanged = 0;
            own.ActiveChanged += delegate { iActiveChanged++; };

            // Connecting neither counts as being in the conference nor changes Active.
            own.SetState(Member.MemberStates.Connecting);
            Assert.False(conference.AmIInConference());
            Assert.Equal(0, iActiveChanged);
            // Connected makes the member active, which is one change; MutedByModerator keeps it
            // active and raises nothing more.
            own.SetState(Member.MemberStates.Connected);
            own.SetState(Member.MemberStates.MutedByModerator);
            Assert.True(conference.AmIInConference());
            Assert.Equal(1, iActiveChanged);
            // Failed makes the member inactive, which is the second change.
            own.SetState(Member.MemberStates.Failed);
            Assert.False(own.Active);
            Assert.Equal(2, iActiveChanged);
        }
    }
}
