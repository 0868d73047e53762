/*
 * Handles add-contact requests by checking that the professional service and its contact
 * management are reachable, then creating a directory contact for a contact that has no id. The
 * `register` method hands one instance of this processor to the factory for `AddContactRequest`.
 * `ProcessRequest` builds a reply that carries the request's correlation id. Missing services and
 * exceptions are recorded on the reply instead of escaping, and the `finally` block stores the
 * reply in `responseMessage.Item`. The directory service is looked up lazily and cached in a
 * field.
 */
using System;

using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.Symphonia.Services.ContactService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.ProfessionalService;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Contact
{
    class AddContactRequestProcessor : ContactListRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger( "UCSDK" );

        #region interntal methods

        /// <summary>
        /// Resolved from `PluginManager` on first read and cached; if the lookup yields null or
        /// another type, the field stays null and the lookup is repeated on the next read.
        /// </summary>
        internal DirectoryService.DirectoryService ContactDirectoryService
        {
            get
            {
                if ( null == _contactDirectoryService )
                {
                    _contactDirectoryService = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as DirectoryService.DirectoryService;
                }
                return _contactDirectoryService;
            }
        }

        /// <summary>
        /// Gives the factory an instance created here, keyed by the `AddContactRequest` type.
        /// </summary>
        public static void register()
        {
            RequestProcessorFactory.registerProcessor( typeof( AddContactRequest ), new AddContactRequestProcessor() );
        }
        #endregion interntal methods


        #region implementation of RequestProcessor

        public override void ProcessRequest( Request requestToProcess )
        {
            // A request of any other type gets no reply, because `responseMessage.Item` is only
            // set inside this branch.
            AddContactRequest request = requestToProcess as AddContactRequest;
            if ( null != request )
            {
                AddContactReply reply = new AddContactReply();
                // Copying the correlation id lets the caller match this reply to its request.
                reply.correlationId = request.correlationId;

                try
                {
                    ProfessionalService.ProfessionalService professionalService;
                    professionalService = OdcHelper.getOSCServiceWhiteboard() as ProfessionalService.ProfessionalService;
                    if ( null != professionalService )
                    {
                        IContactManagement contactManagement = professionalService.ContactManagement;
                        if ( null != contactManagement && contactManagement.IsConnected )
                        {
                            // A null contact id marks a shared contact, and only this branch does
                            // any work.
                            bool sharedContact = null == request.contact.id;
                            if ( sharedContact)
                            {
                                // The directory is searched by the contact's user id, limited to
                                // one result, and the first hit's `ExternalId` is used to create
                                // the contact; if creation returns false, the reply goes back with
                                // neither a contact id nor an exception.
                                if(ContactDirectoryService.CreateContactById(ContactDirectoryService.SearchByUserId(request.contact.oscUserIdOfContact, 1, false)[0].ExternalId))
                                {
                                        reply.contactId = new ContactId();
                                        // The returned id reuses the requested user id, not the
                                        // directory's external id, and is paired with a fixed
                                        // connector name.
                                        reply.contactId.contactId = request.contact.oscUserIdOfContact;
                                        reply.contactId.directoryConnector = "svc-contactlist";
                                }
                            }
                            else
                            {
                                log.Error("AddContactRequest not fully implemented");
                                throw new Exception("AddContactRequest not fully implemented");
                            }
                        }
                        else
                        {
                            string errMsg = "ContactManagement is not available or not connected.";
                            // An unavailable or disconnected contact management is reported as
                            // service-not-found on the reply rather than thrown.
                            reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                            log.Error(errMsg);
                        }
                    }
                    else
                    {
                        string errMsg = "ProfessionalService Whiteboard not available";
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errMsg);
                        log.Error(errMsg);
                    }
                }
                catch ( Exception ex )
                {
                    // Every exception raised in the try block lands here, including the one thrown
                    // for contacts that have an id, and becomes a delegate exception with the code
                    // defined below.
                    string errMsg = "Unexpected exception during handle GetContact request.";
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException(
                        ContactDelegateExceptions.CONTACT_DELEGATE_EXCEPTION, errMsg );
                    log.Error( errMsg, ex );
                }
                finally
                {
                    // Runs on every path through a matching request, so the reply is always
                    // published even after an exception.
                    responseMessage.Item = reply;
                }
            }
        }
        #endregion implementation of RequestProcessor

        /// <summary>
        /// Backing field for `ContactDirectoryService`; it stays null until a lookup succeeds.
        /// </summary>
        private DirectoryService.DirectoryService _contactDirectoryService = null;
    }

    /// <summary>
    /// Holds the exception code string that is passed to `getDelegateException` when processing
    /// fails.
    /// </summary>
    class ContactDelegateExceptions
    {
        internal const string CONTACT_DELEGATE_EXCEPTION = "Contact.ContactDelegateException";
    }
}
