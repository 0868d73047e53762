/*
 * Exercises the contact model: how a CommAddr picks its address and its description, how
 * ContactManager's static collections follow contacts and their addresses and raise Added, Updated
 * and Removed events, how status and name changes are announced, and how an Encoder and Decoder
 * pair turns dragged contacts and groups back into the registered objects. ContactManager's lists
 * and events are static and shared by all tests. Each test therefore attaches handlers or adds
 * items inside try and takes them out in finally. The handlers filter on their own objects, so
 * events raised for other code don't count.
 */
using System.Collections.Generic;
using System.Drawing;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.Interoperation;
using Xunit;

namespace Siemens.OptiClient.Base.Tests
{
    public class ContactTests
    {
        [Fact]
        public void CommAddrIsAddressedByItsInternationalValueOrElseByTheUserValue()
        {
            // The two -1 ids are followed by description, user value, international value and
            // format. The format "TEL" reads back lower-cased as "tel", and Address prefers the
            // international value.
            CommAddr commAddr = new CommAddr(-1, -1, "Phone", "089 722 12345", "+498972212345", "TEL");
            Assert.Equal("tel", commAddr.Format);
            Assert.Equal("+498972212345", commAddr.Address);
            // The explicit cast to the runtime Uri joins format and address as
            // "tel:+498972212345".
            Assert.Equal("tel:+498972212345", ((Siemens.Runtime.Uri)commAddr).FullUri);
            Assert.True(commAddr.IsPhoneAddress());

            // A null international value reads back as "", and the qualified address then falls
            // back to the user value.
            commAddr.InternationalValue = null;
            Assert.Equal("", commAddr.InternationalValue);
            Assert.Equal("tel:089 722 12345", commAddr.QualifiedAddress);

            CommAddr parsed = new CommAddr("alice", "sip", "example.com");
            Assert.Equal("alice@example.com", parsed.UserValue);
            Assert.Equal("alice@example.com", parsed.InternationalValue);
        }

        [Fact]
        public void DescriptionFallsBackToTheTextOfAPredefinedUsage()
        {
            CommAddr commAddr = new CommAddr("", "tel", "");
            // A usage whose text is a PredefinedUsages name gives a default description while none
            // is set; for MobileBusiness that is "Mobile".
            commAddr.Usage = CommAddr.PredefinedUsages.MobileBusiness.ToString();
            Assert.Equal(CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.MobileBusiness), commAddr.Descr);
            Assert.Equal("Mobile", commAddr.Descr);

            // A usage outside the predefined names has no default text, so Descr stays empty until
            // it is set.
            commAddr.Usage = "Holiday home";
            Assert.Equal("", commAddr.Descr);
            commAddr.Descr = "Cottage";
            Assert.Equal("Cottage", commAddr.Descr);
        }

        [Fact]
        public void ContactManagerFollowsTheAddressesOfItsContactsAndAnnouncesTheirChanges()
        {
            Contact contact = new Contact { FirstName = "John", Name = "Doe" };
            CommAddr business = new CommAddr(-1, -1, "Phone", "4711", "+4989004711", "tel");
            contact.AddCommAddr(business);
            // AddCommAddr sets the address's back-reference to the contact.
            Assert.Same(contact, business.Contact);

            List<string> events = new List<string>();
            // The static events may fire for objects of other tests, so each handler records only
            // this contact's addresses.
            CommAddrEventHandler added = (s, e) => { if (e.CommAddr.Contact == contact) events.Add("added " + e.CommAddr.UserValue); };
            CommAddrEventHandler updated = (s, e) => { if (e.CommAddr.Contact == contact) events.Add("updated " + e.CommAddr.UserValue); };
            CommAddrEventHandler removed = (s, e) => { if (e.CommAddr == business) events.Add("removed"); };
            ContactManager.CommAddrs.Added += added;
            ContactManager.CommAddrs.Updated += updated;
            ContactManager.CommAddrs.Removed += removed;
            try
            {
                // While the contact is not in ContactManager, changing its address raises no
                // manager event.
                business.UserValue = "before";
                Assert.Empty(events);

                // Adding the contact registers its existing addresses: the first event is "added
                // before", carrying the value set while unregistered.
                ContactManager.Contacts.Add(contact);
                Assert.Same(contact, ContactManager.Contacts.GetItem(contact.Cnt));
                // The lookup is given the format "TEL" and still finds the address stored as
                // "tel".
                Assert.Equal(new[] { business }, ContactManager.CommAddrs.GetItemsByInternationalId("+4989004711", "TEL"));

                int iUserValueChanged = 0;
                business.UserValueChanged += (s, e) => iUserValueChanged++;
                // Assigning the same value twice raises UserValueChanged once, and the manager's
                // Updated once.
                business.UserValue = "0049 89 004711";
                business.UserValue = "0049 89 004711";
                Assert.Equal(1, iUserValueChanged);

                CommAddr mail = new CommAddr(-1, contact.Cnt, "E-Mail", "john@example.com", "john@example.com", "mailto");
                Assert.Same(contact, mail.Contact);
                Assert.Equal(new[] { mail }, ContactManager.CommAddrs.GetItemsByFormat(contact.Cnt, "mailto"));

                // Removing the contact also removes its addresses, which raises Removed for
                // business and empties the lookup by format.
                ContactManager.Contacts.Remove(contact);
                Assert.Null(ContactManager.Contacts.GetItem(contact.Cnt));
                Assert.Empty(ContactManager.CommAddrs.GetItemsByFormat(contact.Cnt, "tel"));
            }
            finally
            {
                ContactManager.CommAddrs.Added -= added;
                ContactManager.CommAddrs.Updated -= updated;
                ContactManager.CommAddrs.Removed -= removed;
            }
            // This is checked after the handlers are detached, and the list keeps the order in
            // which the events came.
            Assert.Equal(new[] { "added before", "updated 0049 89 004711", "added john@example.com", "removed" }, events.ToArray());
        }

        [Fact]
        public void StatusAndTextChangesOfAContactAreAnnounced()
        {
            Contact contact = new Contact { FirstName = "John", Name = "Doe", Company = "Acme" };
            CommAddr commAddr = new CommAddr("john@example.com", "xmpp", "");
            contact.AddCommAddr(commAddr);
            int iStatusChanged = 0, iTextChanged = 0;
            commAddr.StatusChanged += (s, e) => iStatusChanged++;
            contact.TextChanged += (s, e) => iTextChanged++;

            // Setting the same Id twice counts once, and the UserText change is the second status
            // change.
            commAddr.Status.Id = "available";
            commAddr.Status.UserText = "In the office";
            commAddr.Status.Id = "available";
            Assert.Equal(2, iStatusChanged);

            Assert.Equal("John Doe", contact.DisplayName);
            // The sort order setting is static, so it is read here and checked unchanged at the
            // end.
            ContactManager.SortOrder eOld = ContactManager.SortOrderSetting;
            Assert.Equal("Doe, John", contact.SortName);
            // LastName writes Name, and the change raises TextChanged once.
            contact.LastName = "Roe";
            Assert.Equal(1, iTextChanged);
            Assert.Equal("Roe", contact.Name);
            // A null first name drops out of FullName, leaving only "Roe".
            contact.FirstName = null;
            Assert.Equal("Roe", contact.FullName);
            // With no name left, SortName falls back to the company.
            contact.Name = "";
            Assert.Equal("Acme", contact.SortName);
            Assert.Equal(ContactManager.SortOrder.FirstName, ContactManager.SortOrder.FirstNameLastName);
            Assert.Equal(eOld, ContactManager.SortOrderSetting);
        }

        [Fact]
        public void DraggedContactsAndGroupsAreDecodedAsTheObjectsOfTheContactList()
        {
            Contact member = new Contact { Name = "Member" };
            Contact dragged = new Contact { Name = "Dragged" };
            Group group = new Group("OpenScape");
            ContactManager.Contacts.Add(member);
            ContactManager.Contacts.Add(dragged);
            ContactManager.Groups.Add(group);
            // This link makes member reachable through the dragged group in ContactsAll.
            ContactManager.ContactGroups.Add(new ContactGroup(member, group));
            try
            {
                // The decoder maps the encoded entries back to the very instances in
                // ContactManager, which is why they are registered first.
                string sXml = new Encoder(SourceTypes.ContactList).Add(dragged).Add(group).ToXml();
                Decoder decoder = new Decoder(sXml);
                Assert.Equal(SourceTypes.ContactList, decoder.SourceType);
                Assert.False(decoder.IsFlatText);
                Assert.Same(dragged, decoder.Contacts[0]);
                Assert.Same(group, decoder.Groups[0]);
                // ContactsAll lists the dragged contacts first, then the members of dragged
                // groups.
                Assert.Equal(new[] { dragged, member }, decoder.ContactsAll);

                // Text that isn't encoder XML is read as flat text, and a phone number becomes a
                // "tel" address.
                Decoder flat = new Decoder("+49 89 722 12345");
                Assert.True(flat.IsFlatText);
                Assert.Equal("tel", flat.CommAddrs[0].Format);
            }
            finally
            {
                ContactManager.Groups.Remove(group);
                ContactManager.Contacts.Remove(member);
                ContactManager.Contacts.Remove(dragged);
            }
            // Removing the group also dropped its ContactGroup links from the manager.
            Assert.DoesNotContain(ContactManager.ContactGroups.Items, cg => cg.Group == group);
        }
    }
}
