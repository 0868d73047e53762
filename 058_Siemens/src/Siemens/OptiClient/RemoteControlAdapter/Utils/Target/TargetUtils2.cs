/*
 * Converts device and target data from the Symphonia user web service, plus event-broker device
 * records, into the RemoteControlObjects SDK types: single devices, named device lists, and a
 * Targets object carrying incoming and outgoing preferred targets. Integer codes for target kind,
 * device type and device subtype are translated through the private constants into SDK enums or
 * booleans. The id-lookup helpers scan a DeviceListDTO's devList and namedDeviceLists, and the
 * check and find-preferred methods build on them. getDeviceListFromServer fetches the current
 * user's DeviceListDTO and yields null on any failure, while mapSymphonia2SDKTargets composes the
 * conversions into one result. The only shared state is the static office-phone label and the
 * logger.
 */
using Siemens.OptiClient.ProfessionalService;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Runtime;
using String = System.String;
using Siemens.Symphonia.Services.UserService;
using Siemens.Symphonia.Services.UserWebService;
using System;
using System.Linq;
using System.Text;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Target {
    class TargetUtils2 {
        /// <summary>
        /// Resolved once when the class is initialized and then reused for every device that is
        /// both assigned and ONS, replacing that device's own name.
        /// </summary>
        private static string l_sOfficePhone = Lng.GetString("UserDeviceService", "OfficePhone.text", "Office Phone");

        private static ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");

        /// <summary>
        /// Target kind codes carried in TargetDTO.type: 0 means a single device and 1 means a named
        /// device list. isDevice and getDeviceType convert between these codes and a bool.
        /// </summary>
        private const int TARGETDTO_TYPE_DEVICE = 0;
        private const int TARGETDTO_TYPE_NAMED_DEVICE_LIST = 1;

        /// <summary>
        /// Subtype codes read from DeviceDTO.subType. Code 0 and any code not listed here both map
        /// to DeviceSubType.invalid.
        /// </summary>
        private const int DEVICE_SUBTYPE_NONE = 0;
        private const int DEVICE_SUBTYPE_CELL = 1;
        private const int DEVICE_SUBTYPE_HOME = 2;
        private const int DEVICE_SUBTYPE_OFFICE = 3;
        private const int DEVICE_SUBTYPE_CONFERENCE_ROOM = 4;
        private const int DEVICE_SUBTYPE_PC = 5;
        private const int DEVICE_SUBTYPE_MOBILE = 6;
        private const int DEVICE_SUBTYPE_MOBILECELLULAR = 7;
        private const int DEVICE_SUBTYPE_AUTOPILOT = 8;

        /// <summary>
        /// Device type codes read from DeviceDTO.type. The call queue code 6 has no branch in
        /// convertSymponiaDeviceType2SDKDeviceType, so it ends up as devNA.
        /// </summary>
        private const int DEVICE_TYPE_PHONE = 0;
        private const int DEVICE_TYPE_FAX = 1;
        private const int DEVICE_TYPE_SIP = 2;
        private const int DEVICE_TYPE_EMAIL = 3;
        private const int DEVICE_TYPE_VOICEMAIL = 4;
        private const int DEVICE_TYPE_VIRTUAL = 5;
        private const int DEVICE_TYPE_CALL_QUEUE = 6;
        public const int DEVICE_TYPE_OSMO = 7;

        /// <summary>
        /// Only code 0 counts as a device. Code 1 and any unknown value such as 7 return false, so
        /// they are treated as named device lists.
        /// </summary>
        internal static bool isDevice(int type) {
            bool isDevice = false;
            if (type == TARGETDTO_TYPE_DEVICE) {
                isDevice = true;
            }
            else {
                isDevice = false;
            }

            return isDevice;

        }

        /// <summary>
        /// Inverse of isDevice: true gives 0 and false gives 1, so isDevice(getDeviceType(b))
        /// returns b for either input.
        /// </summary>
        internal static int getDeviceType(bool isDevice) {
            int typ = TARGETDTO_TYPE_DEVICE;
            if (!isDevice) {
                typ = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
            }
            return typ;

        }

        /// <summary>
        /// Fills a new user-web-service TargetDTO with the given id and type code. No validation is
        /// done, so a null id or an out-of-range code passes straight through.
        /// </summary>
        internal static Siemens.Symphonia.Services.UserWebService.TargetDTO createTargetDTO(string id, int type) {

            Siemens.Symphonia.Services.UserWebService.TargetDTO result = new Siemens.Symphonia.Services.UserWebService.TargetDTO();
            result.id = id;
            result.type = type;

            return result;
        }


        /// <summary>
        /// The server's preferredTarget takes precedence and its type code decides isDeviceField.
        /// Without it, a non-empty preferredNamedDeviceListId is used, always as a list. Null is
        /// returned if the DTO is null, or if it has neither field, counting an empty list id as
        /// absent.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.PreferredTarget mapSymphonia2SDKIncomingPreferedTarget(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO) {

            Siemens.OptiClient.RemoteControlObjects.PreferredTarget prefTarget = null;

            if (deviceListDTO != null) {
                if (deviceListDTO.preferredTarget != null) {
                    prefTarget = new Siemens.OptiClient.RemoteControlObjects.PreferredTarget();
                    prefTarget.idField = deviceListDTO.preferredTarget.id;
                    prefTarget.isDeviceField = isDevice(deviceListDTO.preferredTarget.type);
                }
                else {
                    // Outgoing Preferred Target: WB-ACA uses outgoing preferred target for incoming (and outgoing) calls !
                    if (!String.IsNullOrEmpty(deviceListDTO.preferredNamedDeviceListId)) {
                        prefTarget = new Siemens.OptiClient.RemoteControlObjects.PreferredTarget();
                        prefTarget.idField = deviceListDTO.preferredNamedDeviceListId;
                        prefTarget.isDeviceField = false;
                    }
                }
            }

            return prefTarget;
        }

        /// <summary>
        /// Takes the first entry in devList flagged preferred. Named device lists are never
        /// searched, so the outgoing target always comes from devList. The error is logged only
        /// when a non-null DTO has no preferred entry; a null DTO returns null silently.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.PreferredTarget mapSymphonia2SDKOutgoingPreferedTarget(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO) {

            Siemens.OptiClient.RemoteControlObjects.PreferredTarget prefTarget = null;

            if (deviceListDTO != null) {

                if (deviceListDTO.devList != null) {
                    foreach (Siemens.Symphonia.Services.UserWebService.DeviceDTO device in deviceListDTO.devList) {

                        if (device.preferred) {

                            prefTarget = new Siemens.OptiClient.RemoteControlObjects.PreferredTarget();
                            prefTarget.idField = device.id;
                            prefTarget.isDeviceField = isDevice(device.type);
                            break;
                        }
                    }
                }

                if (prefTarget == null) {
                    log.Error("No Preferred Outgoing device found: " + deviceListDTO.ToString());
                }

            }

            return prefTarget;
        }

        /// <summary>
        /// Runs the same scan as mapSymphonia2SDKOutgoingPreferedTarget but returns the raw DTO
        /// name. That name does not pass through convertSymponiaDeviceName2SDKDeviceName, so any
        /// ';' suffix stays. prefTarget only decides whether the error is logged.
        /// </summary>
        internal static string getSymphonia2SDKOutgoingPreferedTargetDisplayName(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO) {

            Siemens.OptiClient.RemoteControlObjects.PreferredTarget prefTarget = null;
            Siemens.Symphonia.Services.UserWebService.DeviceDTO deviceDTO = null;

            if (deviceListDTO != null) {

                if (deviceListDTO.devList != null) {
                    foreach (Siemens.Symphonia.Services.UserWebService.DeviceDTO device in deviceListDTO.devList) {

                        if (device.preferred) {
                            prefTarget = new Siemens.OptiClient.RemoteControlObjects.PreferredTarget();
                            prefTarget.idField = device.id;
                            prefTarget.isDeviceField = isDevice(device.type);
                            deviceDTO = device;
                            break;
                        }
                    }
                }

                if (prefTarget == null) {
                    log.Error("No Preferred Outgoing device found: " + deviceListDTO.ToString());
                }

            }

            if (deviceDTO == null) {
                return null;
            }

            return deviceDTO.name;
        }

        /// <summary>
        /// Devices are searched before named lists. An id present in both reports isDevice true.
        /// The out value stays false when nothing matches or when the match is a list, so callers
        /// must read the return value first.
        /// </summary>
        internal static bool checkDeviceIdAndFlag(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO, string deviceId, out bool isDevice) {

            isDevice = false;
            if (searchDeviceFromDeviceLists(deviceListDTO, deviceId) != null) {
                isDevice = true;
                return true;
            }

            if (searchNamedDeviceListsFromDeviceLists(deviceListDTO, deviceId) != null) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Searches only the collection chosen by isDevice. An id that exists only as a list
        /// returns false when isDevice is true, and the reverse also holds.
        /// </summary>
        internal static bool checkDeviceId(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO, string deviceId, bool isDevice) {

            if (isDevice == true) {
                if (searchDeviceFromDeviceLists(deviceListDTO, deviceId) != null) {
                    return true;
                }
                else {
                    return false;
                }
            }
            else {
                if (searchNamedDeviceListsFromDeviceLists(deviceListDTO, deviceId) != null) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry whose id equals deviceID, using case-sensitive
        /// ordinal string equality. deviceListDTO is dereferenced without a check, so it must not
        /// be null. A null devList or no match gives null.
        /// </summary>
        internal static Siemens.Symphonia.Services.UserWebService.DeviceDTO searchDeviceFromDeviceLists(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO, string deviceID) {
            Siemens.Symphonia.Services.UserWebService.DeviceDTO ret = null;

            if (deviceListDTO.devList != null) {
                foreach (Siemens.Symphonia.Services.UserWebService.DeviceDTO dev in deviceListDTO.devList) {
                    if (dev.id.Equals(deviceID)) {
                        ret = dev;
                        log.Debug("found device with id " + deviceID);
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same first-match scan as searchDeviceFromDeviceLists, applied to namedDeviceLists
        /// instead, with the same non-null requirement on deviceListDTO.
        /// </summary>
        internal static Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO searchNamedDeviceListsFromDeviceLists(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO, string deviceID) {
            Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO ret = null;

            if (deviceListDTO.namedDeviceLists != null) {
                foreach (Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO listDTO in deviceListDTO.namedDeviceLists) {
                    if (listDTO.id.Equals(deviceID)) {
                        ret = listDTO;
                        log.Debug("found namedDeviceList with id " + deviceID);
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Resolves an id without knowing its kind. If the id matches a device, that device is
        /// returned only when preferable, and named lists are not consulted. For example, device
        /// "A" with preferable false gives null even if a list "A" exists. Otherwise the first
        /// preferable member of the matching list is returned.
        /// </summary>
        internal static Siemens.Symphonia.Services.UserWebService.DeviceDTO findPreferedDeviceDTO(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO, string id) {
            Siemens.Symphonia.Services.UserWebService.DeviceDTO ret = null;
            Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO listDTO = null;

            ret = searchDeviceFromDeviceLists(deviceListDTO, id);
            if (ret != null) {
                if (ret.preferable == true) {
                    log.Debug("found a preferable device " + ret.id);
                    return ret;
                }
                return null;

            }

            listDTO = searchNamedDeviceListsFromDeviceLists(deviceListDTO, id);
            if (listDTO != null) {
                if (listDTO.devices != null) {
                    foreach (Siemens.Symphonia.Services.UserWebService.DeviceDTO dev in listDTO.devices) {
                        if (dev.preferable == true) {
                            ret = dev;
                            log.Debug("found a preferable device " + ret.id);
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same rules as the two-argument overload, but isDevice picks exactly one collection to
        /// search. A device hit that is not preferable gives null. A list hit gives its first
        /// preferable member, or null if it has none.
        /// </summary>
        internal static Siemens.Symphonia.Services.UserWebService.DeviceDTO findPreferedDeviceDTO(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO, string id, bool isDevice) {
            Siemens.Symphonia.Services.UserWebService.DeviceDTO ret = null;
            Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO listDTO = null;

            if (isDevice == true) {
                ret = searchDeviceFromDeviceLists(deviceListDTO, id);
                if (ret != null && ret.preferable == true) {
                    return ret;
                }
                return null;
            }
            else {
                listDTO = searchNamedDeviceListsFromDeviceLists(deviceListDTO, id);
                if (listDTO != null) {

                    if (listDTO.devices != null) {
                        foreach (Siemens.Symphonia.Services.UserWebService.DeviceDTO dev in listDTO.devices) {
                            if (dev.preferable == true) {
                                ret = dev;
                                log.Debug("found a preferable device " + ret.id);
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds an SDK Device from a user-web-service DeviceDTO. The name either comes from the
        /// static label or is cut at the first ';'. Type and subtype are mapped from integer codes,
        /// and isONS is copied directly.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.Device createSDKDeviceFromSymphoniaDevice(Siemens.Symphonia.Services.UserWebService.DeviceDTO deviceDTO) {

            Siemens.OptiClient.RemoteControlObjects.Device device = new Siemens.OptiClient.RemoteControlObjects.Device();

            device.id = deviceDTO.id;

            // When only one of assigned or ons is true, this branch is skipped and the DTO's own
            // name is used after trimming.
            if (deviceDTO.assigned && deviceDTO.ons) {
                // assigned has precedence, because as with ons, the device name is to be ignored (i.e. interpulation phone instead of office phone)
                device.name = l_sOfficePhone;
            }
            else {
                device.name = convertSymponiaDeviceName2SDKDeviceName(deviceDTO.name);
            }

            device.number = deviceDTO.address;
            device.rnaTimeout = deviceDTO.ringNoAnswerTimeout;

            // An SDK device is read-only unless IsEditable accepts it, meaning it is associated
            // and of phone type.
            device.isReadOnly = !IsEditable(deviceDTO);

            // The already-resolved SDK name is passed in, so the debug log shows the label
            // actually shown rather than the raw DTO name.
            device.type = convertSymponiaDeviceType2SDKDeviceType(deviceDTO.type, device.name, deviceDTO.id);
            device.subType = convertSymphoniaSubDeviceType2SDKSubDeviceType(deviceDTO.subType);

            device.isONS = deviceDTO.ons;

            return device;
        }

        /// <summary>
        /// Same mapping as the user-web-service overload, for event-broker DeviceDTOs. Unlike that
        /// overload, it never assigns isONS.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.Device createSDKDeviceFromSymphoniaDevice(Siemens.Symphonia.Services.EventBrokerWebService.DeviceDTO symphoniaDevice) {

            Siemens.OptiClient.RemoteControlObjects.Device device = new Siemens.OptiClient.RemoteControlObjects.Device();

            device.id = symphoniaDevice.id;

            if (symphoniaDevice.assigned && symphoniaDevice.ons) {
                // assigned has precedence, because as with ons, the device name is to be ignored (i.e. interpulation phone instead of office phone)
                device.name = l_sOfficePhone;
            }
            else {
                device.name = convertSymponiaDeviceName2SDKDeviceName(symphoniaDevice.name);
            }

            device.number = symphoniaDevice.address;
            device.rnaTimeout = symphoniaDevice.ringNoAnswerTimeout;

            device.isReadOnly = !IsEditable(symphoniaDevice);

            device.type = convertSymponiaDeviceType2SDKDeviceType(symphoniaDevice.type, device.name, symphoniaDevice.id);
            device.subType = convertSymphoniaSubDeviceType2SDKSubDeviceType(symphoniaDevice.subType);

            return device;
        }


        /// <summary>
        /// Editable only when associated is set and the type code is 0 (phone). An associated SIP
        /// device with code 2, or an unassociated phone, both count as not editable.
        /// </summary>
        private static bool IsEditable(Siemens.Symphonia.Services.UserWebService.DeviceDTO deviceDTO) {
            bool isEditable = false;

            if (deviceDTO.associated && deviceDTO.type == DEVICE_TYPE_PHONE) {
                isEditable = true;
            }

            return isEditable;
        }

        /// <summary>
        /// Same editability rule as the user-web-service overload, applied to the event-broker
        /// DeviceDTO.
        /// </summary>
        private static bool IsEditable(Siemens.Symphonia.Services.EventBrokerWebService.DeviceDTO deviceDTO) {
            bool isEditable = false;

            if (deviceDTO.associated && deviceDTO.type == DEVICE_TYPE_PHONE) {
                isEditable = true;
            }

            return isEditable;
        }

        /// <summary>
        /// Maps the integer type code through an if-chain whose order does not matter because the
        /// codes are distinct. Any code without a branch keeps the devNA default. name is used only
        /// in the debug message.
        /// </summary>
        private static Siemens.OptiClient.RemoteControlObjects.DeviceType convertSymponiaDeviceType2SDKDeviceType(int typ, string name, string id) {

            DeviceType sdkDeviceType = DeviceType.devNA;

            if (typ == DEVICE_TYPE_EMAIL) {
                sdkDeviceType = DeviceType.devEmail;
            }
            else if (typ == DEVICE_TYPE_FAX) {
                sdkDeviceType = DeviceType.devFax;
            }
            else if (typ == DEVICE_TYPE_PHONE) {
                sdkDeviceType = DeviceType.devPhone;
            }
            else if (typ == DEVICE_TYPE_SIP) {
                sdkDeviceType = DeviceType.devSip;
            }
            else if (typ == DEVICE_TYPE_VIRTUAL) {
                sdkDeviceType = DeviceType.devVirtual;
            }
            else if (typ == DEVICE_TYPE_VOICEMAIL) {
                sdkDeviceType = DeviceType.devVoicemail;
            }
            else if (typ == DEVICE_TYPE_OSMO) {
                sdkDeviceType = DeviceType.devOsmo;
            }

            log.Debug("The received device value was " + typ + " name: " + name + " type: " + sdkDeviceType);
            return sdkDeviceType;
        }

        /// <summary>
        /// Both the explicit code 0 and any unknown code produce DeviceSubType.invalid. Code 8 maps
        /// to automaticPilot.
        /// </summary>
        private static Siemens.OptiClient.RemoteControlObjects.DeviceSubType convertSymphoniaSubDeviceType2SDKSubDeviceType(int typ) {

            DeviceSubType sdkDeviceType = DeviceSubType.invalid;

            if (typ == DEVICE_SUBTYPE_CELL) {
                sdkDeviceType = DeviceSubType.cell;
            }
            else if (typ == DEVICE_SUBTYPE_CONFERENCE_ROOM) {
                sdkDeviceType = DeviceSubType.conferenceRoom;
            }
            else if (typ == DEVICE_SUBTYPE_HOME) {
                sdkDeviceType = DeviceSubType.home;
            }
            else if (typ == DEVICE_SUBTYPE_OFFICE) {
                sdkDeviceType = DeviceSubType.office;
            }
            else if (typ == DEVICE_SUBTYPE_PC) {
                sdkDeviceType = DeviceSubType.pc;
            }
            else if (typ == DEVICE_SUBTYPE_NONE) {
                sdkDeviceType = DeviceSubType.invalid;
            }
            else if (typ == DEVICE_SUBTYPE_MOBILE) {
                sdkDeviceType = DeviceSubType.mobile;
            }
            else if (typ == DEVICE_SUBTYPE_MOBILECELLULAR) {
                sdkDeviceType = DeviceSubType.mobileCellular;
            }
            else if (typ == DEVICE_SUBTYPE_AUTOPILOT) {
                sdkDeviceType = DeviceSubType.automaticPilot;
            }

            log.Debug("The received subtype value was " + typ + " mapped to : " + sdkDeviceType);

            return sdkDeviceType;
        }

        /// <summary>
        /// Converts each member device in order, so index i of the SDK array matches index i of the
        /// DTO array. A null devices array stays null rather than becoming empty.
        /// namedDeviceListDTO must not be null.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.DeviceList createSDKDeviceListFromSymphoniaDeviceList(Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO namedDeviceListDTO) {
            Siemens.OptiClient.RemoteControlObjects.DeviceList deviceList = new Siemens.OptiClient.RemoteControlObjects.DeviceList();

            deviceList.id = namedDeviceListDTO.id;
            deviceList.name = namedDeviceListDTO.name;

            if (namedDeviceListDTO.devices != null) {
                deviceList.devices = new Siemens.OptiClient.RemoteControlObjects.Device[namedDeviceListDTO.devices.Length];

                for (int i = 0; i < namedDeviceListDTO.devices.Length; i++) {
                    deviceList.devices[i] = createSDKDeviceFromSymphoniaDevice(namedDeviceListDTO.devices[i]);
                }
            }
            else {
                deviceList.devices = null;
            }
            return deviceList;
        }

        /// <summary>
        /// Walks down from the whiteboard ProfessionalService to its UserManagement, and calls
        /// GetDeviceList only when that is connected. Every missing step, unsuccessful result and
        /// caught exception is logged and yields null, so callers must handle a null return.
        /// </summary>
        internal static DeviceListDTO getDeviceListFromServer() {
            DeviceListDTO deviceListDTO = null;

            try {
                Siemens.OptiClient.ProfessionalService.ProfessionalService usedPS = OdcHelper.getOSCServiceWhiteboard();
                if (usedPS != null) {
                    IUserServiceManagement userDeviceManagement = usedPS.UserManagement;
                    if (userDeviceManagement != null) {
                        if (userDeviceManagement.Connected) {
                            UserIdentityDTO userIdentDTO = new UserIdentityDTO();
                            // The request is made for the current user's own Symphonia id, so the
                            // list returned is that user's own.
                            userIdentDTO.fullyQualifiedUserId = OdcHelper.getMyOwnSymphoniaId();

                            DeviceListDtoResultArgs deviceListDtoResultArgs = userDeviceManagement.GetDeviceList(userIdentDTO);
                            if (deviceListDtoResultArgs != null) {
                                if (deviceListDtoResultArgs.Successful) {
                                    deviceListDTO = deviceListDtoResultArgs.DeviceListDto;
                                    log.Debug("DeviceList found");
                                }
                                else {
                                    // The problem and solution texts and any attached exception
                                    // are logged, and deviceListDTO stays null.
                                    log.Warn("GetDeviceList was unsuccessful : " + deviceListDtoResultArgs.ProblemText + " : " + deviceListDtoResultArgs.SolutionText, deviceListDtoResultArgs.Exception);
                                }
                            }
                            else {
                                log.Error("getNamedDeviceLists result is null");
                            }
                        }
                        else {
                            log.Error("userDeviceManagement is not Connected");
                        }
                    }
                    else {
                        log.Error("userDeviceManagement is not available");
                    }
                }
                else {
                    log.Error("ProfessionalService Whiteboard not available");
                }

            }
            catch (System.Exception e) {
                log.Error("unexpected exception during handle getNamedDeviceLists", e);
            }

            return deviceListDTO;
        }

        /// <summary>
        /// targetDTO is dereferenced before any null check, so it must not be null. A null devList
        /// or namedDeviceLists is carried over as null rather than converted to an empty array.
        /// </summary>
        internal static Siemens.OptiClient.RemoteControlObjects.Targets mapSymphonia2SDKTargets(Siemens.Symphonia.Services.UserWebService.DeviceListDTO targetDTO) {

            Siemens.OptiClient.RemoteControlObjects.Targets sdkTargets = new Siemens.OptiClient.RemoteControlObjects.Targets();

            if (targetDTO.devList != null) {
                Siemens.OptiClient.RemoteControlObjects.Device[] devices = new Siemens.OptiClient.RemoteControlObjects.Device[targetDTO.devList.Length];
                for (int i = 0; i < targetDTO.devList.Length; i++) {
                    devices[i] = createSDKDeviceFromSymphoniaDevice(targetDTO.devList[i]);
                }
                sdkTargets.devices = devices;
            }
            else {
                sdkTargets.devices = null;
            }

            if (targetDTO.namedDeviceLists != null) {
                Siemens.OptiClient.RemoteControlObjects.DeviceList[] deviceList = new Siemens.OptiClient.RemoteControlObjects.DeviceList[targetDTO.namedDeviceLists.Length];
                for (int i = 0; i < targetDTO.namedDeviceLists.Length; i++) {
                    deviceList[i] = createSDKDeviceListFromSymphoniaDeviceList(targetDTO.namedDeviceLists[i]);
                }
                sdkTargets.deviceLists = deviceList;
            }
            else {
                sdkTargets.deviceLists = null;
            }

            // Incoming and outgoing targets come from different fields and are mapped
            // independently. The incoming one uses preferredTarget or preferredNamedDeviceListId,
            // and the outgoing one uses the preferred flag in devList, so they can differ.
            sdkTargets.incomingTarget = mapSymphonia2SDKIncomingPreferedTarget(targetDTO);
            sdkTargets.outgoingTarget = mapSymphonia2SDKOutgoingPreferedTarget(targetDTO);


            return sdkTargets;
        }

        /// <summary>
        /// Returns false when either id is null or empty. Otherwise both ids go through
        /// OdcHelper.removeLeadingPlus, so they are normalized the same way before the comparison.
        /// </summary>
        internal static bool isOwnOdcSipPrimaryline(string potentialIncomingDeviceId) {

            if (String.IsNullOrEmpty(potentialIncomingDeviceId)) {
                log.Debug("isOwnOdcSipPrimaryline(), no potential incoming deviceId to check.");
                return false;
            }

            potentialIncomingDeviceId = OdcHelper.removeLeadingPlus(potentialIncomingDeviceId);

            string odcSipDeviceId = OdcHelper.getOwnOdcSipPrimaryline();
            if (String.IsNullOrEmpty(odcSipDeviceId)) {
                log.Debug("isOwnOdcSipPrimaryline(), no sip deviceId to check.");
                return false;
            }

            odcSipDeviceId = OdcHelper.removeLeadingPlus(odcSipDeviceId);

            // String == compares values ordinally and case-sensitively, so both ids must match
            // exactly after normalization.
            if (odcSipDeviceId == potentialIncomingDeviceId) {
                log.Debug("isOwnOdcSipPrimaryline(" + potentialIncomingDeviceId + " == " + odcSipDeviceId + ")");
                return true;
            }

            log.Debug("isOwnOdcSipPrimaryline(" + potentialIncomingDeviceId + " != " + odcSipDeviceId + ")");

            return false;
        }

        /// <summary>
        /// Returns the address of the incoming preferred device, or the first preferable member
        /// when preferredTarget is a list. Unlike mapSymphonia2SDKIncomingPreferedTarget, it has no
        /// fallback to preferredNamedDeviceListId. A missing target, an unknown id or a
        /// non-preferable device gives null.
        /// </summary>
        internal static string getPotentialIncomingDevice(Siemens.Symphonia.Services.UserWebService.DeviceListDTO deviceListDTO) {

            Siemens.Symphonia.Services.UserWebService.DeviceDTO deviceDTO = null;

            if (deviceListDTO != null) {

                if (deviceListDTO.preferredTarget != null) {
                    deviceDTO = findPreferedDeviceDTO(deviceListDTO, deviceListDTO.preferredTarget.id, isDevice(deviceListDTO.preferredTarget.type));
                }
            }

            if (deviceDTO != null) {
                return deviceDTO.address;
            }

            return null;
        }

        /// <summary>
        /// Keeps only the text before the first ';'. For example, "Desk;1234" becomes "Desk" and
        /// ";x" becomes an empty string. Null or empty input returns String.Empty, and a name
        /// without ';' is returned unchanged.
        /// </summary>
        private static string convertSymponiaDeviceName2SDKDeviceName(string sname) {
            if (String.IsNullOrEmpty(sname)) {
                log.Debug("The received device name was invalid or empty");
                return String.Empty;
            }
            if (sname.Contains(";")) {
                string[] split = sname.Split(';');
                if (split != null && split.Length > 0) {
                    log.Debug("The received device name was: " + sname + " coverted to: " + split[0]);
                    return split[0];
                }
            }

            return sname;
        }
    }
}
