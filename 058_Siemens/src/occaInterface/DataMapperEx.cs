/*
 * Turns a numeric presence code into the state string used by the API. The codes come from the
 * OpenScape, ST and OCS families defined in ODCUserPresenceStates. Several codes from different
 * families share one string; for example, OPENSCAPE_USER_STATUS_AVAILABLE, OCS_USER_STATUS_ONLINE
 * and ST_USER_STATUS_ACTIVE all give "free". The class holds no state.
 */
using ODC = Siemens.UCSolutions.Sdk.Osc.Odc.Common;

namespace occaInterface
{
    public static class DataMapperEx
    {
        #region Presence
        /// <summary>
        /// Any code without a case returns null, so callers must handle null; the strings are
        /// returned exactly as written, mixed casing included.
        /// </summary>
        public static string mapToAPIState(int stateToMap)
        {
            string returnValue;

            switch (stateToMap)
            {
                // The literal -1 is also the value of OCS_USER_STATUS_UNKNOWN, so that code gives
                // "none" here; a separate case for it would be a duplicate label and fail to
                // compile. Every case label must stay distinct across the three families.
                case -1:
                    returnValue = "none";
                    break;

                case ODC.ODCUserPresenceStates.OPENSCAPE_USER_STATUS_AVAILABLE:
                    returnValue = "free";
                    break;

                case ODC.ODCUserPresenceStates.OPENSCAPE_USER_STATUS_BE_RIGHT_BACK:
                    returnValue = "away";
                    break;

                case ODC.ODCUserPresenceStates.OPENSCAPE_USER_STATUS_BUSY:
                    returnValue = "busy";
                    break;

                case ODC.ODCUserPresenceStates.OPENSCAPE_USER_STATUS_IN_MEETING:
                    returnValue = "in-a-meeting";
                    break;

                case ODC.ODCUserPresenceStates.OPENSCAPE_USER_STATUS_NO_INTERRUPTIONS:
                    returnValue = "DoNotDisturb";
                    break;

                case ODC.ODCUserPresenceStates.OPENSCAPE_USER_STATUS_UNAVAILABLE:
                    returnValue = "unavailable";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_ONLINE:
                    returnValue = "free";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_IDLE_ONLINE:
                    returnValue = "freeidle";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_BUSY:
                    returnValue = "busy";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_IDLE_BUSY:
                    returnValue = "BusyIdle";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_DND:
                    returnValue = "DoNotDisturb";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_BE_RIGHT_BACK:
                    returnValue = "away";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_AWAY:
                    returnValue = "away";
                    break;

                case ODC.ODCUserPresenceStates.OCS_USER_STATUS_OFFLINE:
                    returnValue = "offline";
                    break;

                // ST_USER_STATUS_OFFLINE is 0, so an input of 0 gives "offline".
                case ODC.ODCUserPresenceStates.ST_USER_STATUS_OFFLINE:
                    returnValue = "offline";
                    break;

                case ODC.ODCUserPresenceStates.ST_USER_STATUS_ACTIVE:
                    returnValue = "free";
                    break;

                case ODC.ODCUserPresenceStates.ST_USER_STATUS_NOT_USING:
                    returnValue = "none";
                    break;

                case ODC.ODCUserPresenceStates.ST_USER_STATUS_AWAY:
                    returnValue = "away";
                    break;

                case ODC.ODCUserPresenceStates.ST_USER_STATUS_DND:
                    returnValue = "DoNotDisturb";
                    break;

                // The ST in-meeting code maps to "busy", not to the "in-a-meeting" string used for
                // the OpenScape code.
                case ODC.ODCUserPresenceStates.ST_USER_STATUS_IN_MEETING:
                    returnValue = "busy";
                    break;

                case ODC.ODCUserPresenceStates.ST_USER_STATUS_MOBILE:
                    returnValue = "away";
                    break;

                case ODC.ODCUserPresenceStates.ST_USER_STATUS_ACTIVE_MOBILE:
                    returnValue = "away";
                    break;

                // ST_USER_STATUS_UNKNOWN is the short 0x8000 widened to int, i.e. -32768 rather
                // than 32768, so only that negative input matches here.
                case ODC.ODCUserPresenceStates.ST_USER_STATUS_UNKNOWN:
                    returnValue = "none";
                    break;

                case ODC.ODCUserPresenceStates.ST_USER_STATUS_DONTCARE:
                    returnValue = "none";
                    break;

                default:
                    returnValue = null;
                    break;
                    
            }

            return returnValue;
        }
        #endregion Presence
    }
}
