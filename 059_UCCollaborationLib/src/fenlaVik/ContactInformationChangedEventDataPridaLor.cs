/*
 * Collects the contact information types that changed and hands them out as an array; Add appends
 * them in call order and keeps duplicates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using UCCollaborationLib;
using log4net;

namespace fenlaVik
{
 	/// <summary>
	/// ContactInformationChangedEventDataOpenScape
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ContactInformationChangedEventDataOpenScape : ContactInformationChangedEventData, IContactInformationChangedEventData
    {
        private static readonly ILog log = LogManager.GetLogger("ChangedEventData");
        private List<ContactInformationType> changedData = new List<ContactInformationType>();

        private System.Array changedDataNew = null;

        public System.Array ChangedContactInformation
        {
            get
            {
                log.Debug("ChangedContactInformation");
                // Each read builds a fresh array from the list, so types added later appear in the
                // next read but not in arrays already returned.
                changedDataNew = changedData.ToArray();
                return changedDataNew;
            }
        }

        public void Add(ContactInformationType data)
        {
            log.Debug("Add data");
            changedData.Add(data);
        }
    }
}
