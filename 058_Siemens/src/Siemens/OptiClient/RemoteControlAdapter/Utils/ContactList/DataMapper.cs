/*
 * Converts contact-list data between the contact web service's transfer objects and the
 * remote-control client objects, in both directions. Each method builds a new target object and
 * copies it field by field. The larger mappers call the smaller ones: a contact uses the id,
 * postal address and property mappers and copies its four address lists inline, while groups and
 * delta elements reuse the id mapper. No state is shared between calls apart from a static logger,
 * so the methods can be called in any order. Null input mostly gives null output, but the contact,
 * connector and group array mappers return an empty array instead.
 */
using Siemens.Diagnostics.Logging;

using Siemens.OptiClient.RemoteControlObjects;
using Property = Siemens.OptiClient.RemoteControlObjects.Property;
using ContactId = Siemens.OptiClient.RemoteControlObjects.ContactId;

using Siemens.Symphonia.Services.ContactWebService;

using p = Siemens.Symphonia.Services.ContactWebService;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.ContactList
{
    /// <summary>
    /// Holds only static members, so callers use the methods directly and there is nothing to
    /// construct or dispose.
    /// </summary>
    internal static class DataMapper
    {
        #region Private variables

        /// <summary>
        /// Logger shared by every method of the class, created once for the type rather than per
        /// call.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");
        #endregion

        #region Mapping methods
        /// <summary>
        /// Copies the ten address fields one to one into a new client object. A null input returns
        /// null rather than an empty address, so callers must check the result before reading its
        /// fields.
        /// </summary>
        internal static PostalAddress mapODCPostalAddressToClientPostalAddress(p.PostalAddressDTO odcPostalAddress)
        {
            PostalAddress postalAddress = null;

            if (odcPostalAddress != null)
            {
                postalAddress = new PostalAddress();

                postalAddress.building = odcPostalAddress.building;
                postalAddress.city = odcPostalAddress.city;
                postalAddress.companyName = odcPostalAddress.companyName;
                postalAddress.countryCode = odcPostalAddress.countryCode;
                postalAddress.department = odcPostalAddress.department;
                postalAddress.homeURL = odcPostalAddress.homeURL;
                postalAddress.postalCode = odcPostalAddress.postalCode;
                postalAddress.room = odcPostalAddress.room;
                postalAddress.stateOrProvince = odcPostalAddress.stateOrProvince;
                postalAddress.street = odcPostalAddress.street;
            }

            return postalAddress;

        }

        /// <summary>
        /// Reverse of the previous mapper, with the same ten fields. Mapping an address to the
        /// client side and back gives the same field values, and null again maps to null.
        /// </summary>
        internal static PostalAddressDTO mapClientPostalAddressToODCPostalAddress(PostalAddress clientPostalAddress)
        {
            PostalAddressDTO postalAddress = null;

            if (clientPostalAddress != null)
            {
                postalAddress = new PostalAddressDTO();

                postalAddress.building = clientPostalAddress.building;
                postalAddress.city = clientPostalAddress.city;
                postalAddress.companyName = clientPostalAddress.companyName;
                postalAddress.countryCode = clientPostalAddress.countryCode;
                postalAddress.department = clientPostalAddress.department;
                postalAddress.homeURL = clientPostalAddress.homeURL;
                postalAddress.postalCode = clientPostalAddress.postalCode;
                postalAddress.room = clientPostalAddress.room;
                postalAddress.stateOrProvince = clientPostalAddress.stateOrProvince;
                postalAddress.street = clientPostalAddress.street;
            }

            return postalAddress;
        }

        /// <summary>
        /// Builds a client array of the same length and keeps each key at the same index. A null
        /// array gives null, an empty array gives an empty array, and a null element raises a
        /// NullReferenceException when its key is read.
        /// </summary>
        internal static Property[] mapODCPropertiesToClientProperties(Symphonia.Services.ContactWebService.Property[] odcProperties)
        {
            Property[] clientProperties = null;

            if (odcProperties != null)
            {
                clientProperties = new Property[odcProperties.Length];

                for (int index = 0; index < odcProperties.Length; index++)
                {
                    clientProperties[index] = new Property();
                    clientProperties[index].key = odcProperties[index].key;

                    // Values are converted with ToString, so a non-string value reaches the client
                    // as its text form. A null value is skipped and leaves the client value at its
                    // default instead of failing on the call.
                    if (odcProperties[index].value != null)
                    {
                        clientProperties[index].value = odcProperties[index].value.ToString();
                    }
                }
            }

            return clientProperties;
        }


        /// <summary>
        /// Reverse of the property mapper. The value is assigned as it stands, with no conversion
        /// and no null check, so a null client value stays null on the service side. A null element
        /// in the client array raises a NullReferenceException.
        /// </summary>
        internal static Symphonia.Services.ContactWebService.Property[] mapClientPropertiesToODCProperties(Property[] clientProperties)
        {
            Symphonia.Services.ContactWebService.Property[] odcProperties = null;

            if (clientProperties != null)
            {
                odcProperties = new Symphonia.Services.ContactWebService.Property[clientProperties.Length];

                for (int index = 0; index < clientProperties.Length; index++)
                {
                    odcProperties[index] = new Symphonia.Services.ContactWebService.Property();
                    odcProperties[index].key = clientProperties[index].key;
                    odcProperties[index].value = clientProperties[index].value;
                }
            }

            return odcProperties;
        }

        /// <summary>
        /// Copies the two fields that identify a contact, its id and its directory connector. It is
        /// also used for group ids, group member ids and delta ids, so null input here turns into a
        /// null id in all of those places.
        /// </summary>
        internal static ContactId mapODCContactIdToClientContactId(Symphonia.Services.ContactWebService.ContactId odcContactId)
        {
            ContactId contactId = null;

            if (odcContactId != null)
            {
                contactId = new ContactId();
                contactId.contactId = odcContactId.contactId;
                contactId.directoryConnector = odcContactId.directoryConnector;
            }

            return contactId;
        }

        /// <summary>
        /// Reverse of the id mapper with the same two fields, and null maps to null. Group and
        /// contact mapping toward the service rely on it.
        /// </summary>
        internal static Symphonia.Services.ContactWebService.ContactId mapClientContactIdToODCContactId(ContactId clientContactId)
        {
            Symphonia.Services.ContactWebService.ContactId contactId = null;

            if (clientContactId != null)
            {
                contactId = new Symphonia.Services.ContactWebService.ContactId();
                contactId.contactId = clientContactId.contactId;
                contactId.directoryConnector = clientContactId.directoryConnector;
            }

            return contactId;
        }

        /// <summary>
        /// Turns service delta elements into client modified-element entries with the same order
        /// and length. Each entry carries the contact id and the deleted flag. A null element in
        /// the array raises a NullReferenceException.
        /// </summary>
        internal static ModifiedElement[] mapODCModifiedElementToClientModifiedElement(DeltaElement[] odcDeltas)
        {
            ModifiedElement[] deltas = null;

            if (odcDeltas != null)
            {
                deltas = new ModifiedElement[odcDeltas.Length];

                for (int index = 0; index < odcDeltas.Length; index++)
                {
                    deltas[index] = new ModifiedElement();
                    // A delta without an id gives an entry whose id is null, because the id mapper
                    // returns null for null.
                    deltas[index].id = mapODCContactIdToClientContactId(odcDeltas[index].id);
                    deltas[index].deleted = odcDeltas[index].deleted;
                }
            }

            return deltas;
        }

        /// <summary>
        /// Splits the flat service contact into a client contact and a nested person, which is
        /// always created when the input is not null. Address, id and properties are delegated to
        /// the other mappers, and the four address lists are copied inline.
        /// </summary>
        internal static Contact mapODCContactToClientContact(BasicContactDTO odcContact)
        {
            Contact contact = null;
            if (odcContact != null)
            {
                contact = new Contact();
                Person person = new Person();

                contact.id = mapODCContactIdToClientContactId(odcContact.id);
                contact.oscUserIdOfContact = odcContact.symIdentityOfContact;
                contact.oscUserIdOfOwner = odcContact.symIdentityOfOwner;
                contact.description = odcContact.description;

                person.givenName = odcContact.givenName;
                person.middleName = odcContact.middleName;
                person.lastName = odcContact.lastName;
                person.salutation = odcContact.salutation;
                person.title = odcContact.title;
                person.alias = odcContact.alias;
                // The contact's single description is written to both the contact and the person,
                // so on the client side the two start out equal.
                person.description = odcContact.description;
                person.displayName = odcContact.displayName;

                // Only the value 0 becomes male; any other number becomes female. For example, 1
                // maps to female and so does 2. Mapping back then turns female into 1, so a 2
                // becomes 1 after a round trip.
                if (odcContact.gender == 0)
                {
                    person.gender = Gender.male;
                }
                else
                {
                    person.gender = Gender.female;
                }

                contact.person = person;
                // Null postal address, id or property array on the service contact stay null on
                // the client contact, because each delegated mapper returns null for null.
                contact.postalAddress = mapODCPostalAddressToClientPostalAddress(odcContact.postalAddress);
                contact.decorator = odcContact.decorator;
                contact.decoratorProperties = mapODCPropertiesToClientProperties(odcContact.decoratorSpecificProperties);

                // Each list is handled on its own. A null list leaves the client list null, an
                // empty one becomes an empty array, and each element keeps its name, normalized
                // value and value at the same index.
                if (odcContact.emailList != null)
                {
                    contact.emailList = new EmailAddress[odcContact.emailList.Length];

                    for (int index = 0; index < odcContact.emailList.Length; index++)
                    {
                        contact.emailList[index] = new EmailAddress();
                        contact.emailList[index].name = odcContact.emailList[index].name;
                        contact.emailList[index].normalizedValue = odcContact.emailList[index].normalizedValue;
                        contact.emailList[index].value = odcContact.emailList[index].value;
                    }
                }

                if (odcContact.phoneList != null)
                {
                    contact.phoneList = new PhoneAddress[odcContact.phoneList.Length];

                    for (int index = 0; index < odcContact.phoneList.Length; index++)
                    {
                        contact.phoneList[index] = new PhoneAddress();
                        contact.phoneList[index].name = odcContact.phoneList[index].name;
                        contact.phoneList[index].normalizedValue = odcContact.phoneList[index].normalizedValue;
                        contact.phoneList[index].value = odcContact.phoneList[index].value;
                    }
                }

                if (odcContact.faxList != null)
                {
                    contact.faxList = new FaxAddress[odcContact.faxList.Length];

                    for (int index = 0; index < odcContact.faxList.Length; index++)
                    {
                        contact.faxList[index] = new FaxAddress();
                        contact.faxList[index].name = odcContact.faxList[index].name;
                        contact.faxList[index].normalizedValue = odcContact.faxList[index].normalizedValue;
                        contact.faxList[index].value = odcContact.faxList[index].value;
                    }
                }

                if (odcContact.sipList != null)
                {
                    contact.sipList = new SipAddress[odcContact.sipList.Length];

                    for (int index = 0; index < odcContact.sipList.Length; index++)
                    {
                        contact.sipList[index] = new SipAddress();
                        contact.sipList[index].name = odcContact.sipList[index].name;
                        contact.sipList[index].normalizedValue = odcContact.sipList[index].normalizedValue;
                        contact.sipList[index].value = odcContact.sipList[index].value;
                    }
                }
            }
            return contact;
        }


        /// <summary>
        /// Unlike the single-contact mapper, a null array gives an empty array here. A null element
        /// gives a null entry at the same index rather than an exception.
        /// </summary>
        internal static Contact[] mapODCContactsToClientContacts(BasicContactDTO[] odcContacts)
        {
            Contact[] contacts = new Contact[0];

            if (odcContacts != null)
            {
                contacts = new Contact[odcContacts.Length];
                for (int index = 0; index < odcContacts.Length; index++)
                {
                    contacts[index] = mapODCContactToClientContact(odcContacts[index]);
                }
            }

            return contacts;
        }

        /// <summary>
        /// Flattens a client contact and its person back into one service contact. Delegated fields
        /// follow the same null rules as in the other direction.
        /// </summary>
        internal static BasicContactDTO mapClientContactToODCContact(Contact clientContact)
        {
            BasicContactDTO contact = null;

            if (clientContact != null)
            {
                contact = new BasicContactDTO();

                contact.id = mapClientContactIdToODCContactId(clientContact.id);
                contact.symIdentityOfContact = clientContact.oscUserIdOfContact;
                contact.symIdentityOfOwner = clientContact.oscUserIdOfOwner;
                // This value is overwritten a few steps later by the person's description whenever
                // a person is present. For example, a contact description "A" and a person
                // description "B" leave "B" on the service side.
                contact.description = clientContact.description;

                // Without a person, the name fields and the gender keep the service object's
                // default values, and no exception is raised.
                if (clientContact.person != null)
                {
                    contact.givenName = clientContact.person.givenName;
                    contact.middleName = clientContact.person.middleName;
                    contact.lastName = clientContact.person.lastName;
                    contact.salutation = clientContact.person.salutation;
                    contact.title = clientContact.person.title;
                    contact.alias = clientContact.person.alias;
                    contact.description = clientContact.person.description;
                    contact.displayName = clientContact.person.displayName;
                    // Male becomes 0 and every other value becomes 1. This matches the inverse
                    // check in the other direction, where only 0 is read as male.
                    if (clientContact.person.gender == Gender.male)
                    {
                        contact.gender = 0;
                    }
                    else
                    {
                        contact.gender = 1;
                    }
                }

                contact.postalAddress = mapClientPostalAddressToODCPostalAddress(clientContact.postalAddress);
                contact.decorator = clientContact.decorator;
                contact.decoratorSpecificProperties = mapClientPropertiesToODCProperties(clientContact.decoratorProperties);

                if (clientContact.emailList != null)
                {
                    contact.emailList = new EmailDTO[clientContact.emailList.Length];

                    for (int index = 0; index < clientContact.emailList.Length; index++)
                    {
                        contact.emailList[index] = new EmailDTO();
                        contact.emailList[index].name = clientContact.emailList[index].name;
                        contact.emailList[index].normalizedValue = clientContact.emailList[index].normalizedValue;
                        contact.emailList[index].value = clientContact.emailList[index].value;
                    }
                }

                if (clientContact.phoneList != null)
                {
                    contact.phoneList = new PhoneDTO[clientContact.phoneList.Length];

                    for (int index = 0; index < clientContact.phoneList.Length; index++)
                    {
                        contact.phoneList[index] = new PhoneDTO();
                        contact.phoneList[index].name = clientContact.phoneList[index].name;
                        contact.phoneList[index].normalizedValue = clientContact.phoneList[index].normalizedValue;
                        contact.phoneList[index].value = clientContact.phoneList[index].value;
                    }
                }

                // The SIP and fax lists are copied in the opposite order to the other direction.
                // The lists do not depend on each other, so the order has no effect on the result.
                if (clientContact.sipList != null)
                {
                    contact.sipList = new SipDTO[clientContact.sipList.Length];

                    for (int index = 0; index < clientContact.sipList.Length; index++)
                    {
                        contact.sipList[index] = new SipDTO();
                        contact.sipList[index].name = clientContact.sipList[index].name;
                        contact.sipList[index].normalizedValue = clientContact.sipList[index].normalizedValue;
                        contact.sipList[index].value = clientContact.sipList[index].value;
                    }
                }
                if (clientContact.faxList != null)
                {
                    contact.faxList = new FaxDTO[clientContact.faxList.Length];

                    for (int index = 0; index < clientContact.faxList.Length; index++)
                    {
                        contact.faxList[index] = new FaxDTO();
                        contact.faxList[index].name = clientContact.faxList[index].name;
                        contact.faxList[index].normalizedValue = clientContact.faxList[index].normalizedValue;
                        contact.faxList[index].value = clientContact.faxList[index].value;
                    }
                }

            }

            return contact;
        }

        /// <summary>
        /// Converts a client group to a service group. Name and description are copied, and the
        /// group id and member ids go through the id mapper. A null group gives null.
        /// </summary>
        internal static ContactGroupDTO mapClientGroupToODCGroup(ContactGroup clientGroup)
        {
            ContactGroupDTO group = null;

            if (clientGroup != null)
            {
                group = new ContactGroupDTO();

                group.name = clientGroup.name;
                group.description = clientGroup.description;
                // When the group id is null, the service group's id is not assigned and keeps its
                // default.
                if (clientGroup.groupId != null)
                {
                    group.id = new Symphonia.Services.ContactWebService.ContactId();
                    group.id = mapClientContactIdToODCContactId(clientGroup.groupId);
                }

                // Member ids keep their order. A null member id gives a null entry, and a null
                // member array leaves the service contact ids unassigned.
                if (clientGroup.memberIds != null)
                {
                    group.contactIds = new Symphonia.Services.ContactWebService.ContactId[clientGroup.memberIds.Length];

                    for (int index = 0; index < clientGroup.memberIds.Length; index++)
                    {
                        group.contactIds[index] = mapClientContactIdToODCContactId(clientGroup.memberIds[index]);
                    }
                }
            }
            return group;
        }

        /// <summary>
        /// Converts directory connectors with the same order and length. A null array gives an
        /// empty array rather than null, so callers can loop over the result without checking it.
        /// </summary>
        internal static RemoteControlObjects.Connector[] mapODCConnectorToClientConnector(DirectoryConnectorDTO[] odcConnectors)
        {
            RemoteControlObjects.Connector[] connectors = null;

            if (odcConnectors != null)
            {
                connectors = new RemoteControlObjects.Connector[odcConnectors.Length];

                for (int index = 0; index < odcConnectors.Length; index++)
                {
                    connectors[index] = new RemoteControlObjects.Connector();
                    connectors[index].id = odcConnectors[index].id;
                    connectors[index].name = odcConnectors[index].name;
                    // The client's enabled flag comes from the service's registered flag, not from
                    // a field of the same name.
                    connectors[index].enabled = odcConnectors[index].registered;
                    connectors[index].writable = odcConnectors[index].writable;
                }
            }
            else
            {
                connectors = new RemoteControlObjects.Connector[0];
            }

            return connectors;
        }

        /// <summary>
        /// Reverse of the client-group mapper. A null service group gives null, and a null member
        /// list leaves the client member ids unset.
        /// </summary>
        internal static ContactGroup mapODCGroupToClientGroup(ContactGroupDTO odcGroup)
        {
            ContactGroup contactGroup = null;

            if (odcGroup != null)
            {
                contactGroup = new ContactGroup();

                contactGroup.name = odcGroup.name;
                contactGroup.description = odcGroup.description;
                // A group without an id gets a null client group id through the id mapper's null
                // rule.
                contactGroup.groupId = mapODCContactIdToClientContactId(odcGroup.id);

                if (odcGroup.contactIds != null)
                {
                    contactGroup.memberIds = new ContactId[odcGroup.contactIds.Length];

                    for (int index = 0; index < odcGroup.contactIds.Length; index++)
                    {
                        contactGroup.memberIds[index] = mapODCContactIdToClientContactId(odcGroup.contactIds[index]);
                    }
                }
            }

            return contactGroup;
        }


        /// <summary>
        /// Overload for whole arrays, chosen by the array parameter type. A null array gives an
        /// empty array, and each element goes through the single-group overload, so a null element
        /// becomes a null entry at the same index.
        /// </summary>
        internal static ContactGroup[] mapODCGroupToClientGroup(ContactGroupDTO[] odcGroups)
        {
            ContactGroup[] contactGroup = null;

            if (odcGroups != null)
            {
                contactGroup = new ContactGroup[odcGroups.Length];

                for (int index=0; index < odcGroups.Length; index ++)
                {
                    contactGroup[index] = mapODCGroupToClientGroup(odcGroups[index]);
                }
            }
            else
            {
                contactGroup = new ContactGroup[0];
            }

            return contactGroup;

        }


        #endregion
    }
}
