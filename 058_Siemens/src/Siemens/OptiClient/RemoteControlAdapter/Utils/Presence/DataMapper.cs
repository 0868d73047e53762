/*
 * Converts presence data between the presence web service and event broker types on one side and
 * the RemoteControlObjects client types on the other, along with the permission, subscription
 * status and subscription preference codes that travel with them. Every method is static and
 * builds a new result object, and the logger is the only shared state. Status mappers copy fields
 * one by one, and the media status array overloads feed mapOdcStatusToClientStatus2. The int-based
 * converters turn wire codes into enums and fall back to a fixed value for unmatched input. Null
 * handling differs per method, as noted at each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using SymphoniaPWS = Siemens.Symphonia.Services.PresenceWebService31;
using SymphoniaEBWS = Siemens.Symphonia.Services.EventBrokerWebService;

using Siemens.Diagnostics;

using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.ProfessionalService;


namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Presence
{
    static class DataMapper
    {
        /// <summary>
        /// Shared logger; two of the mappers below build their debug strings only when DebugEnabled
        /// is true.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");
        #region frontend <-> backend
                
        /// <summary>
        /// Returns null for null input; otherwise only userStatus is copied, so location, note and
        /// timezone of the new PresenceStatus keep their defaults.
        /// </summary>
        internal static PresenceStatus mapODCStatusToClientStatus(SymphoniaEBWS.V2PresenceStatusUpdateEvent status2Map)
        {
            PresenceStatus res = null;
            if (status2Map != null)
            {
                res = new PresenceStatus();
                res.userStatus = status2Map.userStatus;
            }
            return res;
        }

        /// <summary>
        /// Copies status and type of each web service media entry into a new client entry, keeping
        /// order and length; a null array yields null and an empty one yields an empty array.
        /// </summary>
        internal static PresenceMediaStatus[] mapODCStatusToClientStatus(SymphoniaPWS.PresenceMediaStatus[] status2Map)
        {
            PresenceMediaStatus[] parsedStatus = null;
            if (status2Map != null)
            {
                List<PresenceMediaStatus> presStatus = new List<PresenceMediaStatus>();

                PresenceMediaStatus keyStatus;

                foreach (SymphoniaPWS.PresenceMediaStatus item in status2Map)
                {
                    keyStatus = new PresenceMediaStatus();

                    keyStatus.status = item.status;
                    keyStatus.type = item.type;

                    presStatus.Add(keyStatus);
                }
                parsedStatus = presStatus.ToArray();
            }

            return parsedStatus;
        }

        /// <summary>
        /// Same copy as the overload above, for the event broker's own media status type; keep the
        /// two overloads in step when the client type gains fields.
        /// </summary>
        internal static PresenceMediaStatus[] mapODCStatusToClientStatus(SymphoniaEBWS.PresenceMediaStatus[] status2Map)
        {
            PresenceMediaStatus[] parsedStatus = null;
            if (status2Map != null)
            {
                List<PresenceMediaStatus> presStatus = new List<PresenceMediaStatus>();

                PresenceMediaStatus keyStatus;

                foreach (SymphoniaEBWS.PresenceMediaStatus item in status2Map)
                {
                    keyStatus = new PresenceMediaStatus();

                    keyStatus.status = item.status;
                    keyStatus.type = item.type;

                    presStatus.Add(keyStatus);
                }
                parsedStatus = presStatus.ToArray();
            }

            return parsedStatus;
        }

        /// <summary>
        /// Builds the full client status from a web service status, including its media array
        /// through the web service overload above; odcStatus must not be null, since its fields are
        /// read at once.
        /// </summary>
        internal static PresenceStatus2 mapOdcStatusToClientStatus2(SymphoniaPWS.PresenceStatus odcStatus)
        {
            PresenceStatus2 res = new PresenceStatus2();
            res.location = odcStatus.location;

            string note = odcStatus.freeFormNote;
            // A null note leaves res.note at its default.
            if (note != null)
            {
                // Bare line feeds are widened to Environment.NewLine only when the note holds no
                // CRLF at all, e.g. "a\nb" becomes "a\r\nb" on Windows; a note containing any CRLF
                // is passed through unchanged.
                if (!note.Contains("\r\n"))
                {
                    note = note.Replace("\n", Environment.NewLine);
                }
                res.note = note; 
            }

            res.timezone = odcStatus.timeZone;

            res.userStatus = odcStatus.userStatus;

            res.mediaStatus = mapODCStatusToClientStatus(odcStatus.mediaStatus);

            // Not guarded by DebugEnabled, so this string is built on every call.
            log.Debug("PresenceInfo : location=" + res.location + " note=" + res.note + " timezone=" + res.timezone + " userStatus=" + res.userStatus);

            return res;
        }
        /// <summary>
        /// PresenceManagement
        /// mapOdcPresenceUserStatusToClientUserPresenceInfo2 : Maps information from a V2PresenceStatusUpdateEvent to a UserPresenceInfo2.
        /// </summary>
        internal static UserPresenceInfo2 mapOdcPresenceUserStatusToClientUserPresenceInfo2(SymphoniaEBWS.V2PresenceStatusUpdateEvent odcStatus)
        {
            // Only userId and userStatus are taken from the event; the location, note and timezone
            // in the log line are whatever a new PresenceStatus holds.
            UserPresenceInfo2 res = new UserPresenceInfo2();
            res.userId = odcStatus.userId;
            res.status = new PresenceStatus();
            res.status.userStatus = odcStatus.userStatus;    
            
            // The concatenation is done only when debug logging is on.
            if (log.DebugEnabled)
            {
                log.Debug("PresenceInfo : location=" + res.status.location + " note=" + res.status.note + " timezone=" + res.status.timezone + " userStatus=" + res.status.userStatus);
            }

            return res;
        }

        /// <summary>
        /// PresenceManagement
        /// mapOdcMediaPresenceStatusToClientMediaPresenceInfo : Maps information from a V2PresenceStatusUpdateEvent to a MediaPresenceInfo. 
        /// </summary>
        internal static MediaPresenceInfo mapOdcMediaPresenceStatusToClientMediaPresenceInfo(SymphoniaEBWS.V2PresenceStatusUpdateEvent odcStatus)
        {
            MediaPresenceInfo res = new MediaPresenceInfo();
            res.userID = odcStatus.userId;
            // The result array is sized from the event's mediaStatus, so length and order match
            // the source one to one; i is the write index.
            res.status = new PresenceMediaStatus[odcStatus.mediaStatus.Length];
            int i = 0;
            foreach (SymphoniaEBWS.PresenceMediaStatus item in odcStatus.mediaStatus)
            {
                res.status[i] = new PresenceMediaStatus();
                res.status[i].status = item.status;
                res.status[i].type = item.type;                
                i++;
            }

            // Each entry is appended as "type=..., status=..." plus two spaces, and the whole list
            // appears inside brackets in the message.
            if (log.DebugEnabled)
            {
                StringBuilder mediaStates = new StringBuilder();
                foreach (PresenceMediaStatus status in res.status)
                {
                    mediaStates.Append("type=" + status.type + ", status=" + status.status + "  ");
                }

                log.Debug("MediaPresenceInfo : userId=" + res.userID + " mediaStates=[" + mediaStates + "]");
            }
            return res;
        }

       #endregion frontend <-> backend      


       #region WSDL Types <-> OptiClient types

               

        /// <summary>
        /// Maps the four named members across by name; any other value falls to the default branch
        /// and keeps the initial Always.
        /// </summary>
        internal static RemoteControlObjects.Permission mapOdcPermissionToClientPermission(Permissions permission)
        {
            RemoteControlObjects.Permission res = RemoteControlObjects.Permission.Always;

            switch (permission)
            {
                case Permissions.UNDEFINED:
                    res = Permission.UNDEFINED;
                    break;
                case Permissions.AskForPermission:
                    res = Permission.AskForPermission;
                    break;
                case Permissions.Always:
                    res = Permission.Always;
                    break;
                case Permissions.Never:
                    res = Permission.Never;
                    break;
                default:
                    break;
            }        
            return res;
        }

        /// <summary>
        /// Parses the number through its text form with Enum.Parse, which accepts numeric text and
        /// returns that value even when no member has it, so such a number reaches the overload
        /// above and comes back as Always. If parsing throws, the error is logged and UNDEFINED is
        /// returned.
        /// </summary>
        internal static RemoteControlObjects.Permission mapOdcPermissionToClientPermission(int permission)
        {
            RemoteControlObjects.Permission res = RemoteControlObjects.Permission.UNDEFINED;
            try
            {
                Permissions odcPermission = (Permissions)Enum.Parse(typeof(Permissions), permission.ToString(), true);
                res = mapOdcPermissionToClientPermission(odcPermission);                
            }
            catch (System.Exception e)
            {
                log.Error("Unable to convert ODC Permission = " + permission + ", Exception = " + e);
            }
            
            return res;
        }
               
        /// <summary>
        /// Reverse of the enum overload above; a client value with no case leaves UNDEFINED,
        /// whereas the forward direction falls back to Always.
        /// </summary>
        internal static Permissions mapClientPermissionToOdcPermission(RemoteControlObjects.Permission permission)
        {
            Symphonia.Services.PresenceService.PresenceManagement31.Permissions res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.UNDEFINED;

            switch (permission)
            {
                case RemoteControlObjects.Permission.Never:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Never;
                    break;
                case RemoteControlObjects.Permission.Always:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Always;
                    break;
                case RemoteControlObjects.Permission.AskForPermission:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.AskForPermission;
                    break;
                case RemoteControlObjects.Permission.UNDEFINED:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.UNDEFINED;
                    break;
            }            
            return res;
        }


        /// <summary>
        /// Wire codes: 0 gives Active, 1 Pending, 2 Blocked; any other number, e.g. 7 or -1, also
        /// gives Pending through the initial value.
        /// </summary>
        internal static RemoteControlObjects.SubscriptionStatus mapOdcStatusToClientSubscriptionStatus(int odcStatus)
        {
            RemoteControlObjects.SubscriptionStatus res = RemoteControlObjects.SubscriptionStatus.Pending;

            switch (odcStatus)
            {
                case 0:
                    res = RemoteControlObjects.SubscriptionStatus.Active;
                    break;
                case 1:
                    res = RemoteControlObjects.SubscriptionStatus.Pending;
                    break;
                case 2:
                    res = RemoteControlObjects.SubscriptionStatus.Blocked;
                    break;
            }
            return res;
        }


        /// <summary>
        /// Active becomes Always, Pending AskForPermission, Blocked Never; Undefined and any
        /// unlisted status become UNDEFINED.
        /// </summary>
        internal static Symphonia.Services.PresenceService.PresenceManagement31.Permissions mapClientSubscriptionStatusToOdcPermission(RemoteControlObjects.SubscriptionStatus status)
        {
            Symphonia.Services.PresenceService.PresenceManagement31.Permissions res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.UNDEFINED;
            switch (status)
            {
                case RemoteControlObjects.SubscriptionStatus.Active:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Always;
                    break;
                case RemoteControlObjects.SubscriptionStatus.Pending:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.AskForPermission;
                    break;
                case RemoteControlObjects.SubscriptionStatus.Blocked:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Never;
                    break;
                case RemoteControlObjects.SubscriptionStatus.Undefined:
                    res = Symphonia.Services.PresenceService.PresenceManagement31.Permissions.UNDEFINED;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Builds one client subscription per web service entry, in the same order. usePresentity
        /// picks which id becomes userId: the presentity when true, the subscriber when false.
        /// Status codes go through mapOdcStatusToClientSubscriptionStatus, so unknown codes become
        /// Pending.
        /// </summary>
        internal static  RemoteControlObjects.Subscription[] mapOdcPresenceSubscriberPresentityStatusToClientSubscriptions(SymphoniaPWS.PresenceSubscriberPresentityStatus[] odcSubscription, bool usePresentity)
        {
            RemoteControlObjects.Subscription[] result = null;

            if (odcSubscription != null)
            {
                result = new RemoteControlObjects.Subscription[odcSubscription.Length];

                for (int el = 0; el < odcSubscription.Length; el++)
                {
                    result[el] = new RemoteControlObjects.Subscription();

                    if (usePresentity)
                    {
                        result[el].userId = odcSubscription[el].presentity;
                    }
                    else
                    {
                        result[el].userId = odcSubscription[el].subscriber;
                    }

                    result[el].status = mapOdcStatusToClientSubscriptionStatus(odcSubscription[el].status);
                }

                return result;
            }
            else
            {
                // Null input gives an empty array rather than null, so callers can iterate the
                // result directly.
                return new RemoteControlObjects.Subscription[0];
            }
       }

        /// <summary>
        /// 0 gives FilterBlocked, 1 TrackChanges, anything else Undefined.
        /// </summary>
        internal static RemoteControlObjects.SubscriptionPreference mapOdcPreferenceSubscriptionToClientPreferenceSubscription(int subscriptionPreference)
        {
             RemoteControlObjects.SubscriptionPreference result = RemoteControlObjects.SubscriptionPreference.Undefined;

            switch (subscriptionPreference)
            {
                case 0:
                    result = RemoteControlObjects.SubscriptionPreference.FilterBlocked;
                    break;
                case 1:
                    result = RemoteControlObjects.SubscriptionPreference.TrackChanges;
                    break;
            }
        
            return result; 
        }




        /// <summary>
        /// Inverse of the mapper above: FilterBlocked gives 0, TrackChanges 1, and any other
        /// preference 2, which maps back to Undefined, so FilterBlocked, TrackChanges and Undefined
        /// each round-trip through the pair.
        /// </summary>
        internal static int mapClientPreferenceSubscriptionToOdcPreferenceSubscription(RemoteControlObjects.SubscriptionPreference preference)
        {
            int result = 2;

            switch (preference)
            {
                case RemoteControlObjects.SubscriptionPreference.FilterBlocked:
                    result = 0;
                    break;

                case RemoteControlObjects.SubscriptionPreference.TrackChanges:
                    result = 1;
                    break;
            }

            return result;
        }

        #endregion WSDL Types <-> OptiClient types 
    }
}
