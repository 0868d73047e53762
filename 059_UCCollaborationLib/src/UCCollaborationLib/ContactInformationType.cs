/*
 * Keys for the pieces of contact information that can be queried, numbered 0 to 56 without gaps.
 * Two members are markers rather than information: ucContactInformationTypeMax_W14 = 44 separates
 * keys 0 to 43 from the later block 45 to 56, and ucContactInformationTypeMax = 57 lies one past
 * the last key. Code that walks every key must skip 44.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ContactInformationType")]
    public enum ContactInformationType
    {
        ucPresenceAvailability = 0,
        ucPresenceActivityId = 1,
        ucPresenceLocationName = 2,
        ucPresenceTimeZone = 3,
        ucPresenceTimeZoneBias = 4,
        ucPresenceMeetingSubject = 5,
        ucPresenceMeetingLocation = 6,
        ucPresenceActivity = 7,
        ucPresenceCustomActivity = 8,
        ucPresenceIdleStartTime = 9,
        ucPresenceDisplayName = 10,
        ucPresenceLegacyInstantMessageAddresses = 11,
        ucPresencePrimaryEmailAddress = 12,
        ucPresenceEmailAddresses = 13,
        ucPresenceTitle = 14,
        ucPresenceCompany = 15,
        ucPresenceDepartment = 16,
        ucPresenceOffice = 17,
        ucPresenceHomePageUrl = 18,
        ucPresencePhoto = 19,
        ucPresenceDefaultNote = 20,
        ucPresenceDefaultNoteType = 21,
        ucPresencePersonalNote = 22,
        ucPresenceOutOfficeNote = 23,
        ucPresenceSourceNetwork = 24,
        ucPresenceIconUrl = 25,
        ucPresenceIconStream = 26,
        ucPresenceContactEndpoints = 27,
        ucPresenceCurrentLegacyCalendarState = 28,
        ucPresenceNextLegacyCalendarState = 29,
        ucPresenceNextCalendarStateStartTime = 30,
        ucPresenceWorkingHours = 31,
        ucPresenceCapabilityString = 32,
        ucPresenceCapabilities = 33,
        ucPresenceContactType = 34,
        ucPresenceDescription = 35,
        ucPresenceWorkAddress = 36,
        ucPresenceFirstName = 37,
        ucPresenceLastName = 38,
        ucPresenceVoiceMemo = 39,
        ucPresenceWorkPhoneNumber = 40,
        ucPresenceHomePhoneNumber = 41,
        ucPresenceCellPhoneNumber = 42,
        ucPresenceOtherPhoneNumber = 43,
        /// <summary>
        /// Marker between the two blocks: every key below 44 belongs to the first block and every
        /// key from 45 to 56 to the second; it names no information itself.
        /// </summary>
        ucContactInformationTypeMax_W14 = 44,
        ucPresenceCapabilityDetails = 45,
        ucPresenceDefaultNotePublishedTime = 46,
        ucPresenceCurrentCalendarState = 47,
        ucPresenceNextCalendarState = 48,
        ucPresenceAttributionString = 49,
        ucPresenceInstantMessageAddresses = 50,
        ucPresenceIsOutOfOffice = 51,
        ucPresencePersonId = 52,
        ucPresenceDisableAggregation = 53,
        ucPresencePhotoFromPresence = 54,
        ucPresencePhotoFromActiveDirectory = 55,
        ucPresenceHiResolutionPhoto = 56,
        /// <summary>
        /// One past the highest key, 56, so it serves as an exclusive loop bound or as the size of
        /// a 57-entry array.
        /// </summary>
        ucContactInformationTypeMax = 57,
    }

}
