/*
 * Presents the signed-in user through the Self interface. Contact is looked up by the stored URI
 * in the OpenScape contact manager on every read. The other readable members answer as if the user
 * has nothing: empty phone, permission and availability lists, no photo, no resiliency mode, and
 * no phone of any type that can be read or set.
 */
using System;
using System.Runtime.InteropServices;
using UCCollaborationLib;

namespace fenlaVik
{
    /// <summary>
    /// The signed-in user as Outlook sees it: the own contact of the contact manager, with no
    /// phones and no publishing of its own.
    /// </summary>
    [ComVisible(true)]
    public class SelfPridalor : Self
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Self");

        /// <summary>
        /// Kept so that Contact can be resolved when it is read rather than at construction.
        /// </summary>
        private ContactManagerOpenScape _contactManager;
        /// <summary>
        /// The URI of the signed-in user, used as the lookup key in the contact manager.
        /// </summary>
        private string _uri;

        public SelfPridalor(ContactManagerOpenScape contactManager, string uri)
        {
            _contactManager = contactManager;
            _uri = uri;
        }

        public Contact Contact
        {
            get
            {
                log.Debug("Reading Contact property");
                // There is no cached value, so each read reflects what the contact manager holds
                // for this URI at that moment.
                return _contactManager.GetContactByUri(_uri);
            }
        }

        public Array Phones
        {
            // A new empty array on each read, typed as Phone so callers that cast the elements
            // still work.
            get { return new Phone[0]; }
        }

        public Array Permissions
        {
            get { return new int[0]; }
        }

        public bool PhotoDisplayed
        {
            get { return false; }
        }

        public bool IsInResiliencyMode
        {
            get { return false; }
        }

        public bool CanSetPhone(ContactEndpointType _phoneType)
        {
            // False for every endpoint type, consistent with GetPhone returning no phone.
            return false;
        }

        public Phone GetPhone(ContactEndpointType _phoneType)
        {
            // Null for every type, including types for which Phones would be asked.
            return null;
        }

        public AsynchronousOperation PublishContactInformation(Array _publishablePresenceItemTypes, Array _publishablePresenceItemValues, [Optional] object _selfCallback, [Optional] object _state)
        {
            log.Debug("PublishContactInformation");
            throw new NotImplementedException();
        }

        public Phone CreatePhone(ContactEndpointType _phoneType, string _phoneUri, bool _toBePublished = false)
        {
            throw new NotImplementedException();
        }

        public AsynchronousOperation SetPhones(Array _phones, [Optional] object _selfCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public Array GetPublishableCustomAvailabilityStates(int _localeId = 0)
        {
            // The locale id is ignored. The list is empty in every language.
            return new string[0];
        }

        public ContactEndpoint TestCallEndpoint
        {
            get { throw new NotImplementedException(); }
        }

        public AsynchronousOperation SetPhone(ContactEndpointType _phoneType, string _phoneUri, [Optional] bool _toBePublished, [Optional] object _selfCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public AsynchronousOperation RemovePhone(ContactEndpointType _phoneType, [Optional] object _selfCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public object GetSettingInternal(SettingItemTypeInternal _settingItem)
        {
            throw new NotImplementedException();
        }

        public event _ISelfEvents_OnPhonesChangedEventHandler OnPhonesChanged;

        public event _ISelfEvents_OnResiliencyModeChangedEventHandler OnResiliencyModeChanged;
    }
}
