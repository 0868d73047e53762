/*
 * Serves as the shared base for the conference request processors: it registers them, finds the
 * call control service, and converts conference data between the RemoteControlObjects model and
 * the servlet connector proto model in both directions. registerDerivedProcessors enables thirteen
 * processors one at a time, so a failure in one is logged and does not stop the rest.
 * GetCallControlIService walks the plugin services and returns the first one that implements
 * ICallControl, or null if none does. The two converters copy field by field. They build fresh
 * nested objects and arrays rather than reusing the source containers, and they map enums by
 * casting their numeric values. All static members share the single logger declared here, so
 * derived processors log under the same category.
 */
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Conference;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Diagnostics.Logging;
using Siemens.Symphonia.Services.CallControl;

using System;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    internal abstract class ConferenceServletRequestProcessor : AbstractRequestProcessor
    {
        /// <summary>
        /// Shared by every static helper in this class and, being protected, by derived processors
        /// too, so all of them log under the "UCSDK" category.
        /// </summary>
        protected static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Returns an empty identifier to satisfy the abstract contract of
        /// AbstractRequestProcessor; the conference processors do not supply a service identifier
        /// here.
        /// </summary>
        protected override string getServiceIdentifier()
        {
            return string.Empty;
        }

        /// <summary>
        /// Registers each conference processor in its own try/catch, so an exception from one
        /// register call is logged and the next one still runs. Nothing is rethrown, so the caller
        /// cannot tell from this method whether any registration failed. A new processor needs its
        /// own guarded block here to be enabled.
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            // Each register call gets a separate guard, so a failure here does not prevent the
            // list processor and the later ones from registering.
            try
            {
                // Enables the GetConferenceById request processor.
                GetConferenceByIdRequestProcessor.register();
            }
            catch (Exception e)
            {
                // The exception object is passed to the logger along with the message, so the
                // details of the failure are kept in the log and not rethrown.
                log.Error("Caught an exception while registering register GetConferenceById Request Processor, details: ", e);
            }
            try
            {
                //Enables the GetAllConferences request processor.
                GetAllConferencesRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register GetAllConferences Request Processor, details: ", e);
            }
            try
            {
                //Enables the AddWebConferenceRequestProcessor request processor.
                AddWebConferenceRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register AddWebConferenceRequestProcessor Request Processor, details: ", e);
            }
            try
            {
                //Enables the CreateConferenceRequestProcessor request processor.
                CreateConferenceRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register CreateConferenceRequestProcessor Request Processor, details: ", e);
            }

            // Blocks run strictly in sequence, so the registration order of processors matches the
            // order of these blocks.
            try
            {
                //Enables the JoinConferenceRequestProcessor request processor.
                JoinConferenceRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register JoinConferenceRequestProcessor Request Processor, details: ", e);
            }

            try
            {
                //Enables the SnapshotConferenceRequestProcessor request processor.
                SnapshotConferenceRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register SnapshotConferenceRequestProcessor Request Processor, details: ", e);
            }

            try
            {
                //Enables the DeleteConferenceRequestProcessor request processor.
                DeleteConferenceRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register DeleteConferenceRequestProcessor Request Processor, details: ", e);
            }

            try
            {
                //Enables the DeleteConferenceOccurenceRequestProcessor request processor.
                DeleteConferenceOccurenceRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register DeleteConferenceOccurenceRequestProcessor Request Processor, details: ", e);
            }
            try
            {
                //Enables the GetFastviewerExecutableLinkRequestProcessor request processor.
                GetFastviewerExecutableLinkRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register GetFastviewerExecutableLinkRequestProcessor Request Processor, details: ", e);
            }

            try
            {
                //Enables the GetEntranceGracePeriodRequestProcessor request processor.
                GetEntranceGracePeriodRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register GetEntranceGracePeriodRequestProcessor Request Processor, details: ", e);
            }
            try
            {
                //Enables the GetMailContentRequestProcessor request processor.
                GetMailContentRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register GetMailContentRequestProcessor Request Processor, details: ", e);
            }
            try
            {
                //Enables the GetModConfReqDialoutModRequestProcessor request processor.
                GetModConfReqDialoutModRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register GetModConfReqDialoutModRequestProcessor Request Processor, details: ", e);
            }
            // Last registration in the sequence; after its guard the method returns normally even
            // if every block before it failed.
            try
            {
                //Enables the UpdateConferenceRequestProcessor request processor.
                UpdateConferenceRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering register UpdateConferenceRequestProcessor Request Processor, details: ", e);
            }
        }

        /// <summary>
        /// Gets the Occa callcontrol service from the core.
        /// </summary>
        /// <returns>the Occa callcontrol service</returns>
        internal static ICallControl GetCallControlIService()
        {
            // Holds the current candidate while the loop checks its runtime type.
            Siemens.OptiClient.Plugins.Services.Service service;
            // Stays null unless a service implementing ICallControl is found, so callers must
            // handle a null result.
            ICallControl callControlIService = null;
            // Asks the plugin manager for every registered Service and checks each one in the
            // order they are returned.
            foreach (Siemens.OptiClient.Plugins.Services.Service item in PluginManager.GetServices<Siemens.OptiClient.Plugins.Services.Service>())
            {
                service = item;
                // Null entries are skipped, and only a service whose runtime type implements
                // ICallControl is accepted.
                if ((service != null) && (service != null) && (service is ICallControl))
                {
                    log.Debug("callControlService service found");
                    callControlIService = (ICallControl)service;
                    // Stops at the first match, so if several services implement ICallControl only
                    // the earliest one returned by the plugin manager is used.
                    break;
                }
            }
            return callControlIService;
        }

        /// <summary>
        /// This method is used to convert the data in 'ConferenceData' data structure defined in RCO to the corresponding servlet connector data structure.
        /// </summary>
        /// <param name="rcoData">Data in the conference data structure.</param>
        /// <returns>Data in the conference data structure defined by the servlet connector</returns>
        protected static net.openscape.clientapi.ServletConnector.proto.ConferenceData ConvertRCODataToServeletConferenceData(Siemens.OptiClient.RemoteControlObjects.ConferenceData rcoData)
        {
            // rcoData is dereferenced at once without a null check, so callers must pass a
            // non-null object. Unlike the reverse converter, this method has no try/catch, so any
            // exception reaches the caller.
            net.openscape.clientapi.ServletConnector.proto.ConferenceData rtnData = new net.openscape.clientapi.ServletConnector.proto.ConferenceData();
            rtnData.additionalInfo = rcoData.additionalInfo;
            // A BridgeNumbers object is always created, even when the source has none, so the
            // result carries an empty object instead of null.
            rtnData.bridgeNumbers = new net.openscape.clientapi.ServletConnector.proto.BridgeNumbers();
            if (rcoData.bridgeNumbers != null)
            {
                rtnData.bridgeNumbers.other = rcoData.bridgeNumbers.other;
                rtnData.bridgeNumbers.toll = rcoData.bridgeNumbers.toll;
                rtnData.bridgeNumbers.tollfree = rcoData.bridgeNumbers.tollfree;
            }
            rtnData.conferenceId = rcoData.conferenceId;
            // The creator is handled the same way: it is always allocated, and its fields are
            // filled only when the source creator is non-null.
            rtnData.creator = new net.openscape.clientapi.ServletConnector.proto.UserInfo();
            if (rcoData.creator != null)
            {
                rtnData.creator.contactId = rcoData.creator.contactId;
                rtnData.creator.display = rcoData.creator.display;
                rtnData.creator.domainUser = rcoData.creator.domainUser;
                rtnData.creator.firstName = rcoData.creator.firstName;
                rtnData.creator.lastName = rcoData.creator.lastName;
                rtnData.creator.userId = rcoData.creator.userId;
            }
            rtnData.duration = rcoData.duration;
            rtnData.fastviewerParticipantLink = rcoData.fastviewerParticipantLink;
            rtnData.fastviewerSessionId =  rcoData.fastviewerSessionId;
            rtnData.fastviewerWebLink = rcoData.fastviewerWebLink;
            rtnData.isDeletable = rcoData.isDeletable;
            rtnData.isModerated = rcoData.isModerated;
            rtnData.moderatorPin = rcoData.moderatorPin;
            rtnData.nameRecordingRequested = rcoData.nameRecordingRequested;
            // participantCount is passed through as is, including null, while the local copy below
            // treats null as zero.
            rtnData.participantCount = rcoData.participantCount;
            // The number of participants copied comes from participantCount, not from the length
            // of the participants array. For example, a null count or a count of 0 means no
            // participants are converted even if the array has entries. With a count of 3, indices
            // 0 to 2 are read, so the source array must hold at least that many elements.
            int participantCount = rcoData.participantCount.HasValue ? rcoData.participantCount.Value : 0;
            if (participantCount>0 && rcoData.participants!=null)
            {
                // A new array is built for the result, so the output does not share the
                // participants array with rcoData.
                rtnData.participants = new net.openscape.clientapi.ServletConnector.proto.Participant[participantCount];
                for (int iIndex = 0; iIndex < participantCount; iIndex++)
                {
                    rtnData.participants[iIndex] = new net.openscape.clientapi.ServletConnector.proto.Participant();
                    // Reads user with a null guard, so a participant without a user does not throw
                    // at this point.
                    rtnData.participants[iIndex].user = new net.openscape.clientapi.ServletConnector.proto.UserInfo { display = rcoData.participants[iIndex].user != null ? rcoData.participants[iIndex].user.display : null };
                    rtnData.participants[iIndex].address = rcoData.participants[iIndex].address;
                    rtnData.participants[iIndex].dialIn = rcoData.participants[iIndex].dialIn;
                    rtnData.participants[iIndex].displayNumber = rcoData.participants[iIndex].displayNumber;
                    rtnData.participants[iIndex].email = rcoData.participants[iIndex].email;
                    rtnData.participants[iIndex].id = rcoData.participants[iIndex].id;
                    rtnData.participants[iIndex].intAddress = rcoData.participants[iIndex].intAddress;
                    rtnData.participants[iIndex].isDeviceA = rcoData.participants[iIndex].isDeviceA;
                    rtnData.participants[iIndex].isModerator = rcoData.participants[iIndex].isModerator;
                   
                    // servicePermitted is copied only when the source array is non-empty;
                    // otherwise the target keeps its default.
                    if (rcoData.participants[iIndex].servicePermitted != null && rcoData.participants[iIndex].servicePermitted.Length > 0)
                    {
                        int iListLength = rcoData.participants[iIndex].servicePermitted.Length;
                        rtnData.participants[iIndex].servicePermitted = new net.openscape.clientapi.ServletConnector.proto.PermittedService[iListLength];
                        // Copies iListLength elements into the newly allocated target array,
                        // element by element, from index 0.
                        Array.Copy(rcoData.participants[iIndex].servicePermitted, rtnData.participants[iIndex].servicePermitted, iListLength);
                    }
                    rtnData.participants[iIndex].state = rcoData.participants[iIndex].state;
                    // Replaces the user object set earlier in this iteration with a fresh
                    // UserInfo. The result therefore holds either all six copied user fields, or
                    // an empty UserInfo when the source participant has no user.
                    rtnData.participants[iIndex].user = new net.openscape.clientapi.ServletConnector.proto.UserInfo();
                    if (rcoData.participants[iIndex].user != null)
                    {
                        rtnData.participants[iIndex].user.contactId = rcoData.participants[iIndex].user.contactId;
                        rtnData.participants[iIndex].user.display = rcoData.participants[iIndex].user.display;
                        rtnData.participants[iIndex].user.domainUser = rcoData.participants[iIndex].user.domainUser;
                        rtnData.participants[iIndex].user.firstName = rcoData.participants[iIndex].user.firstName;
                        rtnData.participants[iIndex].user.lastName = rcoData.participants[iIndex].user.lastName;
                        rtnData.participants[iIndex].user.userId = rcoData.participants[iIndex].user.userId;
                    }
                    rtnData.participants[iIndex].webUserLink = rcoData.participants[iIndex].webUserLink;
                    rtnData.participants[iIndex].webUserWebLink = rcoData.participants[iIndex].webUserWebLink;
                }
            }
            rtnData.pin = rcoData.pin;
            rtnData.readOnly = rcoData.readOnly;
            rtnData.realStartTime = rcoData.realStartTime;
            // recurrenceInformation is always allocated; its contents are filled only when the
            // source has recurrence data.
            rtnData.recurrenceInformation = new net.openscape.clientapi.ServletConnector.proto.ConferenceRecurrenceInformation();
            if (rcoData.recurrenceInformation != null)
            {
                if (rcoData.recurrenceInformation.calendarData != null && rcoData.recurrenceInformation.calendarData.Length > 0)
                {
                    int iListLength = rcoData.recurrenceInformation.calendarData.Length;
                    // calendarData is copied into a new byte array, so later changes to the source
                    // buffer do not show in the result.
                    rtnData.recurrenceInformation.calendarData = new byte[iListLength];
                    Array.Copy(rcoData.recurrenceInformation.calendarData, rtnData.recurrenceInformation.calendarData, iListLength);
                }
                rtnData.recurrenceInformation.changeMask = rcoData.recurrenceInformation.changeMask;
                rtnData.recurrenceInformation.duration = rcoData.recurrenceInformation.duration;
                if (rcoData.recurrenceInformation.exceptions != null && rcoData.recurrenceInformation.exceptions.Length > 0)
                {
                    int iExceptionsCount = rcoData.recurrenceInformation.exceptions.Length;
                    // Exceptions are collected into a List because the proto model holds them as a
                    // list, while the RCO model indexes them as an array.
                    System.Collections.Generic.List<net.openscape.clientapi.ServletConnector.proto.ConferenceRecurrenceException> rcRtnExceptions = new System.Collections.Generic.List<net.openscape.clientapi.ServletConnector.proto.ConferenceRecurrenceException>();
                    for (int iExceptionIndex = 0; iExceptionIndex < iExceptionsCount; iExceptionIndex++)
                    {
                        // Each exception is rebuilt field by field: duration, recurrenceId,
                        // scheduleTime and type.
                        net.openscape.clientapi.ServletConnector.proto.ConferenceRecurrenceException rcServletException = new net.openscape.clientapi.ServletConnector.proto.ConferenceRecurrenceException();
                        rcServletException.duration = rcoData.recurrenceInformation.exceptions[iExceptionIndex].duration;
                        rcServletException.recurrenceId = rcoData.recurrenceInformation.exceptions[iExceptionIndex].recurrenceId;
                        rcServletException.scheduleTime = rcoData.recurrenceInformation.exceptions[iExceptionIndex].scheduleTime;
                        rcServletException.type = rcoData.recurrenceInformation.exceptions[iExceptionIndex].type;
                        rcRtnExceptions.Add(rcServletException);
                    }
                    rtnData.recurrenceInformation.exceptions = rcRtnExceptions;
                }
                rtnData.recurrenceInformation.isSeries = rcoData.recurrenceInformation.isSeries;
                rtnData.recurrenceInformation.scheduleTime = rcoData.recurrenceInformation.scheduleTime;
            }
            rtnData.sourceId = rcoData.sourceId;
            rtnData.startTime = rcoData.startTime;
            // The state is set only when the source has a value; otherwise the proto default is
            // kept. The cast keeps the numeric value, so both enums must use the same numbers for
            // the same states. For example, source value 2 becomes the proto member whose value is
            // 2.
            if (rcoData.state.HasValue)
                rtnData.state = (net.openscape.clientapi.ServletConnector.proto.ConferenceState)rcoData.state.Value;
            rtnData.title = rcoData.title;
            // videoEnabled is passed through unchanged here, whereas the reverse converter turns a
            // null into false.
            rtnData.videoEnabled = rcoData.videoEnabled;
            rtnData.webConferenceId = rcoData.webConferenceId;
            rtnData.webConferenceLink = rcoData.webConferenceLink;
            rtnData.webConferencePassword = rcoData.webConferencePassword;
            // webConferenceState uses the same numeric-value cast onto the proto ConferenceState
            // enum and is likewise skipped when it has no value.
            if (rcoData.webConferenceState.HasValue)
                rtnData.webConferenceState = (net.openscape.clientapi.ServletConnector.proto.ConferenceState)rcoData.webConferenceState.Value;
            rtnData.webConferenceUrl = rcoData.webConferenceUrl;
            if (rcoData.webState.HasValue)
                rtnData.webState = (net.openscape.clientapi.ServletConnector.proto.WebConferenceState) rcoData.webState.Value;
            return rtnData;
        }

        /// <summary>
        /// This method is used to convert the data in 'ConferenceData' data structure defined by the servlet connector to the corresponding RCO data structure.
        /// </summary>
        /// <param name="svlData">Data in the conference data structure.</param>
        /// <returns>Data in the conference data structure defined in RCO</returns>
        protected static Siemens.OptiClient.RemoteControlObjects.ConferenceData ConvertServeletConferenceDataToIPC(net.openscape.clientapi.ServletConnector.proto.ConferenceData svlData)
        {
            // The result is created before the try block, so this method never returns null. A
            // null svlData yields an empty ConferenceData, and an exception part way through
            // yields a partly filled one.
            Siemens.OptiClient.RemoteControlObjects.ConferenceData rtnData = new Siemens.OptiClient.RemoteControlObjects.ConferenceData();
            try
            {
                // When svlData is null every field of rtnData keeps its default, and participants
                // and the nested objects stay unallocated.
                if (svlData != null)
                {
                    rtnData.additionalInfo = svlData.additionalInfo;
                    // BridgeNumbers and creator are always allocated here, mirroring the forward
                    // converter, so a non-null input always produces non-null nested objects.
                    rtnData.bridgeNumbers = new Siemens.OptiClient.RemoteControlObjects.BridgeNumbers();
                    if (svlData.bridgeNumbers != null)
                    {
                        rtnData.bridgeNumbers.other = svlData.bridgeNumbers.other;
                        rtnData.bridgeNumbers.toll = svlData.bridgeNumbers.toll;
                        rtnData.bridgeNumbers.tollfree = svlData.bridgeNumbers.tollfree;
                    }
                    rtnData.conferenceId = svlData.conferenceId;
                    rtnData.creator = new Siemens.OptiClient.RemoteControlObjects.UserInfo();
                    if (svlData.creator != null)
                    {
                        rtnData.creator.contactId = svlData.creator.contactId;
                        rtnData.creator.display = svlData.creator.display;
                        rtnData.creator.domainUser = svlData.creator.domainUser;
                        rtnData.creator.firstName = svlData.creator.firstName;
                        rtnData.creator.lastName = svlData.creator.lastName;
                        rtnData.creator.userId = svlData.creator.userId;
                    }
                    rtnData.duration = svlData.duration;
                    rtnData.fastviewerParticipantLink = svlData.fastviewerParticipantLink;
                    rtnData.fastviewerSessionId = svlData.fastviewerSessionId;
                    rtnData.fastviewerWebLink = svlData.fastviewerWebLink;
                    rtnData.isDeletable = svlData.isDeletable;
                    rtnData.isModerated = svlData.isModerated;
                    rtnData.moderatorPin = svlData.moderatorPin;
                    rtnData.nameRecordingRequested = svlData.nameRecordingRequested;

                    // Unlike the forward direction, the array length drives the copy here, so
                    // every proto participant is converted whatever the proto participantCount
                    // says.
                    if (svlData.participants != null && svlData.participants.Length > 0)
                    {
                        int servletParticipantsCount = svlData.participants.Length;
                        rtnData.participants = new Siemens.OptiClient.RemoteControlObjects.Participant[servletParticipantsCount];
                        // A separate index is kept because the loop is a foreach over the proto
                        // array while the target array is written by position.
                        int participantsIndex = 0;
                        foreach (net.openscape.clientapi.ServletConnector.proto.Participant participant in svlData.participants)
                        {
                            rtnData.participants[participantsIndex] = new Siemens.OptiClient.RemoteControlObjects.Participant();
                            rtnData.participants[participantsIndex].address = participant.address;
                            rtnData.participants[participantsIndex].dialIn = participant.dialIn;
                            rtnData.participants[participantsIndex].displayNumber = participant.displayNumber;
                            rtnData.participants[participantsIndex].email = participant.email;
                            rtnData.participants[participantsIndex].id = participant.id;
                            rtnData.participants[participantsIndex].intAddress = participant.intAddress;
                            rtnData.participants[participantsIndex].isDeviceA = participant.isDeviceA;
                            rtnData.participants[participantsIndex].isModerator = participant.isModerator;
                            if (participant.servicePermitted != null && participant.servicePermitted.Length > 0)
                            {
                                // The target servicePermitted array is sized to match the source,
                                // and each element is cast individually in the loop below.
                                rtnData.participants[participantsIndex].servicePermitted = new Siemens.OptiClient.RemoteControlObjects.PermittedService[participant.servicePermitted.Length];
                                for (int permittedServiceIndex = 0; permittedServiceIndex < participant.servicePermitted.Length; permittedServiceIndex++)
                                {
                                    // Each permitted service is converted by casting its numeric
                                    // value, so the RCO and proto enums must use the same numbers.
                                    rtnData.participants[participantsIndex].servicePermitted[permittedServiceIndex] = (Siemens.OptiClient.RemoteControlObjects.PermittedService)participant.servicePermitted[permittedServiceIndex];
                                }
                            }
                            rtnData.participants[participantsIndex].state = participant.state;
                            // A UserInfo is always allocated for each participant, so consumers
                            // never see a null user on a converted participant.
                            rtnData.participants[participantsIndex].user = new Siemens.OptiClient.RemoteControlObjects.UserInfo();
                            if (participant.user != null)
                            {
                                rtnData.participants[participantsIndex].user.contactId = participant.user.contactId;
                                rtnData.participants[participantsIndex].user.display = participant.user.display;
                                rtnData.participants[participantsIndex].user.domainUser = participant.user.domainUser;
                                rtnData.participants[participantsIndex].user.firstName = participant.user.firstName;
                                rtnData.participants[participantsIndex].user.lastName = participant.user.lastName;
                                rtnData.participants[participantsIndex].user.userId = participant.user.userId;
                                // The two web links are copied only inside the user check, so a
                                // participant without a user keeps these fields unset.
                                rtnData.participants[participantsIndex].webUserLink = participant.webUserLink;
                                rtnData.participants[participantsIndex].webUserWebLink = participant.webUserWebLink;
                            }
                            participantsIndex++;
                        }
                        // participantCount is set from the array length, and only in this branch.
                        // With no participants, for example a null or empty array,
                        // participantCount keeps its default value instead of being set to 0.
                        rtnData.participantCount = svlData.participants != null ? svlData.participants.Length : 0;
                    }
                    rtnData.pin = svlData.pin;
                    rtnData.readOnly = svlData.readOnly;
                    rtnData.realStartTime = svlData.realStartTime;
                    // recurrenceInformation is always allocated, and its fields are filled only
                    // when the proto data carries recurrence information.
                    rtnData.recurrenceInformation = new Siemens.OptiClient.RemoteControlObjects.ConferenceRecurrenceInformation();
                    if (svlData.recurrenceInformation != null)
                    {
                        if (svlData.recurrenceInformation.calendarData != null && svlData.recurrenceInformation.calendarData.Length > 0)
                        {
                            // calendarData goes into a new array of the same length, so the RCO
                            // object does not share the proto buffer.
                            rtnData.recurrenceInformation.calendarData = new byte[svlData.recurrenceInformation.calendarData.Length];
                            Array.Copy(svlData.recurrenceInformation.calendarData, rtnData.recurrenceInformation.calendarData, svlData.recurrenceInformation.calendarData.Length);
                        }
                        // changeMask is copied into a new int array only when it is non-empty; a
                        // null or empty mask leaves the target unset.
                        if (svlData.recurrenceInformation.changeMask != null && svlData.recurrenceInformation.changeMask.Length > 0)
                        {
                            rtnData.recurrenceInformation.changeMask = new int[svlData.recurrenceInformation.changeMask.Length];
                            Array.Copy(svlData.recurrenceInformation.changeMask, rtnData.recurrenceInformation.changeMask, svlData.recurrenceInformation.changeMask.Length);
                        }
                        rtnData.recurrenceInformation.duration = svlData.recurrenceInformation.duration;
                        // The proto side stores exceptions in a list, so Count is used both for
                        // the size check and for sizing the target array.
                        if (svlData.recurrenceInformation.exceptions != null && svlData.recurrenceInformation.exceptions.Count > 0)
                        {
                            rtnData.recurrenceInformation.exceptions = new Siemens.OptiClient.RemoteControlObjects.ConferenceRecurrenceException[svlData.recurrenceInformation.exceptions.Count];
                            // The list is turned into an array once, so the loop can read by
                            // index; the loop bound uses the list's Count, which matches the array
                            // length.
                            net.openscape.clientapi.ServletConnector.proto.ConferenceRecurrenceException[] arrayException = svlData.recurrenceInformation.exceptions.ToArray();
                            for (int exceptionIndex = 0; exceptionIndex < svlData.recurrenceInformation.exceptions.Count; exceptionIndex++)
                            {
                                // Each RCO exception is newly allocated and filled with the same
                                // four fields the forward converter copies.
                                rtnData.recurrenceInformation.exceptions[exceptionIndex] = new Siemens.OptiClient.RemoteControlObjects.ConferenceRecurrenceException();
                                rtnData.recurrenceInformation.exceptions[exceptionIndex].duration = arrayException[exceptionIndex].duration;
                                rtnData.recurrenceInformation.exceptions[exceptionIndex].recurrenceId = arrayException[exceptionIndex].recurrenceId;
                                rtnData.recurrenceInformation.exceptions[exceptionIndex].scheduleTime = arrayException[exceptionIndex].scheduleTime;
                                rtnData.recurrenceInformation.exceptions[exceptionIndex].type = arrayException[exceptionIndex].type;
                            }
                        }
                        rtnData.recurrenceInformation.isSeries = svlData.recurrenceInformation.isSeries;
                        rtnData.recurrenceInformation.scheduleTime = svlData.recurrenceInformation.scheduleTime;
                    }
                    rtnData.sourceId = svlData.sourceId;
                    rtnData.startTime = svlData.startTime;
                    // state is cast onto ConferenceStateServlet by numeric value and set only when
                    // present; otherwise the RCO default is kept.
                    if (svlData.state.HasValue)
                        rtnData.state = (Siemens.OptiClient.RemoteControlObjects.ConferenceStateServlet)svlData.state.Value;
                    rtnData.title = svlData.title;
                    // A null videoEnabled becomes false, so the RCO side always receives a
                    // definite value.
                    rtnData.videoEnabled = svlData.videoEnabled == null ? false : svlData.videoEnabled.Value;
                    rtnData.webConferenceId = svlData.webConferenceId;
                    rtnData.webConferenceLink = svlData.webConferenceLink;
                    rtnData.webConferencePassword = svlData.webConferencePassword;
                    // webConferenceState uses the same ConferenceStateServlet enum as state and
                    // follows the same present-only rule.
                    if (svlData.webConferenceState.HasValue)
                        rtnData.webConferenceState = (Siemens.OptiClient.RemoteControlObjects.ConferenceStateServlet)svlData.webConferenceState.Value;
                    rtnData.webConferenceUrl = svlData.webConferenceUrl;
                    // webState is also cast onto ConferenceStateServlet, not onto a separate web
                    // state type, so its numeric values must line up with that enum.
                    if (svlData.webState.HasValue)
                        rtnData.webState = (Siemens.OptiClient.RemoteControlObjects.ConferenceStateServlet)svlData.webState.Value;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed; the caller receives whatever fields were
                // filled before the failure, with no sign that conversion stopped early.
                log.Error("Caught an exception while converting data, details: ", e);
            }

            // Always returns the object created at the top of the method, whether conversion
            // finished, failed part way or was skipped because the input was null.
            return rtnData;
        }
    }
}
