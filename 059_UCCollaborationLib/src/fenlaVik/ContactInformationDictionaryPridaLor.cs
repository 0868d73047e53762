/*
 * Exposes a contact's presence data as a COM-visible contact information dictionary. The
 * constructor walks the requested information types in dic. For each one it writes the matching
 * value from the ContactOpenScape into the slot of localData at the same position. It then keeps
 * localData as the values and localKeys, unchanged, as the keys. Lookups work by position through
 * GetValueAt, Values and Count, while the key-based lookups and the connection point members throw
 * NotImplementedException.
 */
using System;
using Microsoft.Win32;
using UCCollaborationLib;
using System.Runtime.InteropServices.ComTypes;
using log4net;

namespace fenlaVik
{
    /// <summary>
    /// ContactInformationDictionaryPridaLor
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ContactInformationDictionaryPridaLor : ContactInformationDictionary, IContactInformationDictionary, IConnectionPointContainer, IConnectionPoint
    {
        private static readonly ILog log = LogManager.GetLogger("ContDictionary");
        private System.Array dicArray;
        private System.Array dicKey;

        /// <summary>
        /// localData must be at least as long as dic and able to hold strings, string arrays and
        /// ContactAvailability values (an object array, for example), or SetValue throws; it is
        /// filled in place, so the caller's array holds the values too.
        /// </summary>
        public ContactInformationDictionaryPridaLor(System.Array dic, ContactOpenScape contact, System.Array localData, System.Array localKeys)
        {
            int index = 0;

            log.Debug("ContactInformationDictionaryPridaLor");

            // Types with an empty branch or no branch leave their slot as it was, but index still
            // advances, so positions stay aligned with dic.
            foreach (ContactInformationType type in dic)
            {
                if (type == ContactInformationType.ucPresenceAvailability)
                {
                    log.Debug("PresenceAvailability of user (" + contact.Name + ") with presence state " + contact.PresenceStatus.ToString());
                    localData.SetValue(contact.PresenceStatus, index);
                }
                else if (type == ContactInformationType.ucPresenceActivity)
                {
                }
                else if (type == ContactInformationType.ucPresenceCustomActivity)
                {
                }
                else if (type == ContactInformationType.ucPresenceDisplayName)
                {
                }
                else if (type == ContactInformationType.ucPresenceDepartment)
                {
                    // Department and location name both report the same PresenceCustomLocation
                    // value.
                    string t_presence_department = contact.PresenceCustomLocation;
                    localData.SetValue(t_presence_department, index);
                }
                else if (type == ContactInformationType.ucPresenceLocationName)
                {
                    string t_presence_location = contact.PresenceCustomLocation;
                    localData.SetValue(t_presence_location, index);
                }
                else if (type == ContactInformationType.ucPresenceActivityId)
                {
                    // Traced: Busy with a note containing "in-a-meeting" gives "in-a-meeting";
                    // Away with a note containing "unavailable" gives "Away", and any other Away
                    // note gives "BeRightBack"; a status that matches no branch keeps this value,
                    // which becomes "Unknown" before it is stored.
                    string activityId = "Unknow";
                    if (contact.PresenceStatus == ContactAvailability.ucAvailabilityFree || contact.PresenceStatus == ContactAvailability.ucAvailabilityFreeIdle)
                        activityId = "Free";
                    else if (contact.PresenceStatus == ContactAvailability.ucAvailabilityBusy || contact.PresenceStatus == ContactAvailability.ucAvailabilityBusyIdle)
                    {
                        // PresenceNote is searched with a case-sensitive substring match.
                        if (contact.PresenceNote.Contains("in-a-meeting"))
                            activityId = "in-a-meeting";
                        else
                            activityId = "Busy";
                    }
                    else if (contact.PresenceStatus == ContactAvailability.ucAvailabilityAway || contact.PresenceStatus == ContactAvailability.ucAvailabilityTemporarilyAway)
                    {
                        if (contact.PresenceNote.Contains("unavailable"))
                            activityId = "Away";
                        else
                            activityId = "BeRightBack";
                    }
                    else if (contact.PresenceStatus == ContactAvailability.ucAvailabilityDoNotDisturb)
                        activityId = "DoNotDisturb";
                    else if (contact.PresenceStatus == ContactAvailability.ucAvailabilityOffline)
                        activityId = "Offline";
                    log.Debug("ActivityID: " + activityId + " of user (" + contact.Name + ") with internal presence state " + contact.PresenceStatus.ToString());
                            
                    // um Microsoft OCS 2007 zu bendienen muss "Unknown" eingestellt werden!!!
                    if (activityId.Equals("Unknow"))
                        activityId = "Unknown";

                    localData.SetValue(activityId, index);
                }
                else if (type == ContactInformationType.ucPresenceInstantMessageAddresses)
                {
                    //Get SIP address
                    string sip = contact.IMaddress.Replace("SIP:", String.Empty);

                    // The stripped address is stored as a one-element string array, the form used
                    // for every address type here; Replace is case-sensitive, so only the
                    // uppercase "SIP:" text is removed.
                    string[] values = { sip };
                    localData.SetValue(values, index);
                }
                else if (type == ContactInformationType.ucPresencePrimaryEmailAddress)
                {
                    //Get e-mail address
                    string email = contact.Name.Replace("SIP:", String.Empty);
                    // The primary e-mail value comes from contact.Name with "SIP:" removed, not
                    // from an e-mail field.
                    string[] values = { email };
                    localData.SetValue(values, index);
                }
                else if (type == ContactInformationType.ucPresenceTitle)
                {
                }
               
                else if (type ==ContactInformationType.ucPresenceLegacyInstantMessageAddresses)
                {
                    // Like the primary e-mail, the legacy IM address comes from contact.Name.
                    string legacySIP = contact.Name.Replace("SIP:", String.Empty);
                    string[] values = { legacySIP };
                    localData.SetValue(values, index);
                }
                index = index + 1;
            }

            dicArray = localData;
            dicKey = localKeys;
        }

        /// <summary>
        /// Returns true for any key, whether or not it was among the requested types.
        /// </summary>
        public bool ContainsKey(ContactInformationType _key)
        {
            log.Debug("ContainsKey");
            return true;
        }

        public int Count
        {
            get {
                log.Debug("Count");
                // The count is the length of localData, which can be greater than the number of
                // requested types.
                return dicArray.Length;
            }
        }

        public ContactInformationType GetKeyAt(int _index)
        {
            log.Debug("ContactInformationType");
            // Returns ucPresenceAvailability for every index, so the key at a given position has
            // to be read from Keys instead.
            return ContactInformationType.ucPresenceAvailability;
        }

        public object GetValueAt(int _index)
        {
            // Positions follow the order of dic as passed to the constructor.
            return dicArray.GetValue(_index);
        }

        public System.Array Keys
        {
            get
            {
                log.Debug("Keys");
                return dicKey;
            }
        }

        public bool TryGetValue(ContactInformationType _key, out object _value)
        {
            throw new NotImplementedException();
        }

        public System.Array Values
        {
            get
            {
                log.Debug("Values - Array Size of requested information: " + dicArray.Length);
                return dicArray;
            }
        }

        public object this[ContactInformationType _key]
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// All the COM connection point members throw, so no event sink can be registered on this
        /// object.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }
    }
}
