/*
 * Chooses the Image that each contact-list cell shows and caches loaded images by a string id.
 * Most lookups filter a contact's communication addresses by format and then build an id from the
 * format, the first address's status Id and a suffix, where a trailing + marks several addresses;
 * the id is fetched through GetImage. A missing image falls back to one of two shared blank
 * bitmaps: 1x1 for icon cells and 24x24 for status cells. The multiple-source methods try
 * presence, then xmp, then ocs, and they detect a miss by comparing the result by reference to the
 * shared status blank.
 */
using System;
using diag = Siemens.Diagnostics;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.PresenceService;
using System.Diagnostics;
using System.Drawing;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.Collections.Generic;
using Siemens.Runtime;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Base;
using Application = Siemens.OptiClient.Runtime.Application;

namespace Siemens.OptiClient.WorkgroupUtils
{
    /// <summary>
    /// Helper class for images
    /// </summary>
    internal sealed class ImageResources
    {
        /// <summary>
        /// Holds only images that loaded; an id that fails to load is looked up again on every
        /// call.
        /// </summary>
        private static Dictionary<string, Image> _ImageDictionary = new Dictionary<string, Image>();
        /// <summary>
        /// Static Image
        /// </summary>
        private static Image _imageEmpty = new Bitmap(1, 1);
        /// <summary>
        /// Static status image 
        /// => bigger transparent image for status images
        /// </summary>
        private static Image _imageStatusEmpty = new Bitmap(24, 24);
        /// <summary>
        /// Static Image
        /// </summary>
        internal static Image ImageEmpty = _imageEmpty;
        /// <summary>
        /// The same object as _imageStatusEmpty, just as ImageEmpty is the same object as
        /// _imageEmpty. The reference comparisons in the multiple-source methods rely on this, so
        /// these fields must not be reassigned.
        /// </summary>
        internal static Image ImageStatusEmpty = _imageStatusEmpty;

        /// <summary>
        /// Category under which this class writes its trace lines.
        /// </summary>
        static internal string _sCategory = "IMGRS";

        /// <summary>
        /// Returns a bitmap
        /// </summary>
        /// <param name="sImageId"></param>
        /// <returns></returns>
        internal static Image GetImage(string sImageId)
        {
            // Looks at first inside the dictionary
            if (_ImageDictionary.ContainsKey(sImageId))
            {
                return _ImageDictionary[sImageId];
            }

            // On a cache miss the image is loaded from the schema. The result is returned even
            // when it is null, so callers must check for null.
            Image image = OptiClientSchema.LoadImage(sImageId);
            if (image != null)
            {
                _ImageDictionary.Add(sImageId, image);
            }
            else
            {
                // Ids ending in .undefined, in any letter case, are not reported. Any other miss
                // raises a development request on every call, since nothing is cached for it.
                if (!sImageId.ToLowerInvariant().EndsWith(".undefined"))
                {
                    diag.Failure.DoDevelopmentRequest(string.Format("ImageResources.GetImage('{0}') didn't find a Image in the resources neither in the Images directory", sImageId));
                }
            }

            return image;
        }
        /// <summary>
        /// Returns the phone status image
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Image GetPhoneStatusImage(Contact contact)
        {
            // A null contact gives the 1x1 blank. Below, CommAddrs must not be null, because
            // GetCommAddrsByFormat iterates it directly.
            if (contact == null)
            { return _imageEmpty; }
            Image image = null;
            List<CommAddr> lstCommAddrs = GetCommAddrsByFormat(contact.CommAddrs, "tel");
            List<CommAddr> lstPhone = new List<CommAddr>();
            // lstPhone keeps only the tel addresses that pass IsPhoneAddress and counts phones on
            // the media-presence path. lstCommAddrs, once sip is appended, counts all tel and sip
            // addresses for the other path.
            foreach (CommAddr ca in lstCommAddrs)
            {
                if (ca.IsPhoneAddress())
                {
                    lstPhone.Add(ca);
                }
            }

            lstCommAddrs.AddRange(GetCommAddrsByFormat(contact.CommAddrs, "sip"));
            // Contacts with external data or a SymUserId field take the media-presence path; all
            // other contacts are decided by address count alone.
            if (IsSymphoniaUser(contact))
            {
                List<CommAddr> lstMediaPresence = GetCommAddrsByFormat(contact.CommAddrs, "mediapresence");
                if (lstMediaPresence.Count == 0)
                {
                    // With no media presence address, more than one phone selects
                    // mediapresence.unknown+ and one phone or none selects mediapresence.unknown.
                    if (lstPhone.Count > 1)
                    {
                        image = GetImage(string.Format("{0}.{1}+", "mediapresence", "unknown"));
                        if (image != null)
                            return image;
                        else
                            return ImageResources._imageEmpty;
                    }
                    else
                    {
                        image = GetImage(string.Format("{0}.{1}", "mediapresence", "unknown"));
                        if (image != null)
                            return image;
                        else
                            return ImageResources._imageEmpty;
                    }
                }
                else if (lstPhone.Count > 1)
                {
                    // With several phones, the id is built from the first media presence address:
                    // format mediapresence and status Id s give mediapresence.s+.
                    image = GetImage(string.Format("{0}.{1}+", lstMediaPresence[0].Format, lstMediaPresence[0].Status.Id));
                    if (image != null)
                        return image;
                    else
                        return ImageResources._imageEmpty;
                }
                else
                {
                    // With one phone or none, that address's own status image is used directly,
                    // not an image looked up by id.
                    if (lstMediaPresence[0].Status.Image != null)
                        return lstMediaPresence[0].Status.Image;
                    else
                        return ImageResources._imageEmpty;
                }
            }
            else
            {
                // Counts tel and sip together: one tel and one sip address make 2 and select
                // mediapresence.unknown+, while zero returns the blank without any lookup.
                switch (lstCommAddrs.Count)
                {
                    case 0:
                        return ImageResources.ImageEmpty;
                    case 1:
                        image = GetImage(string.Format("{0}.{1}", "mediapresence", "unknown"));
                        if (image != null)
                            return image;
                        else
                            return ImageResources._imageEmpty;
                    default:
                        image = GetImage(string.Format("{0}.{1}+", "mediapresence", "unknown"));
                        if (image != null)
                            return image;
                        else
                            return ImageResources._imageEmpty;
                }
            }
        }

        /// <summary>
        /// Formats are matched without regard to case, and the input order is kept, so index 0 is
        /// the first matching address in CommAddrs. An empty array yields an empty list.
        /// </summary>
        static private List<CommAddr> GetCommAddrsByFormat(CommAddr[] commAddrs, string sFormat)
        {
            List<CommAddr> lstCommAddrs = new List<CommAddr>();
            foreach (CommAddr commAddr in commAddrs)
            {
                if (string.Compare(commAddr.Format, sFormat, true) == 0)
                {
                    lstCommAddrs.Add(commAddr);
                }
            }
            return lstCommAddrs;
        }

        /// <summary>
        /// Gets a list of ConnectionServiceActions of a Contact for the given mediaType
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="mediaType"></param>
        /// <returns></returns>
        internal static List<ConnectionServiceAction> GetConnectionServiceActions(Contact contact, MediaTypes mediaType)
        {
            List<ConnectionServiceAction> actions = new List<ConnectionServiceAction>();
            // Takes actions from every connection service whose MediaTypes shares at least one
            // flag with mediaType, so passing two flags matches services that support either one.
            // Action order follows service order, and GetGenericStatusImage uses the first action.
            foreach (ConnectionService connectionService in PluginManager.GetServices<ConnectionService>())
            {
                if ((connectionService.MediaTypes & mediaType) != MediaTypes.None)
                {
                    actions.AddRange(connectionService.ConnectionServiceActions(contact));
                }
            }
            return actions;
        }

        /// <summary>
        /// Gets the status image of the PresenceService
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Image GetStatusImage(Contact contact, string sFormat)
        {
            bool bCommAddrFound = false;
            // Drops the found flag for callers that need only the image.
            return GetStatusImage(contact, sFormat, ref bCommAddrFound);
        }

        /// <summary>
        /// Gets the status image of the PresenceService
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="sFormat"></param>
        /// <param name="bCommAddrFound"></param>
        /// <returns>
        /// Returns the respective status icon. 
        /// In case no such icon is available an empty icon is returned.</returns>
        internal static Image GetStatusImage(Contact contact, string sFormat, ref bool bCommAddrFound)
        {
            // A null contact returns the status blank and leaves bCommAddrFound unchanged, and so
            // does a null CommAddrs array, so callers must set the flag before the call.
            if (contact == null)
            {
                if (diag.Trace.Active) diag.Failure.DoDevelopmentRequest("GetStatusImage needs a Contact object. It can't be NULL!");
                return ImageResources.ImageStatusEmpty;
            }
            if (contact != null && contact.CommAddrs != null)
            {
                List<CommAddr> lstCommAddrs = GetCommAddrsByFormat(contact.CommAddrs, sFormat);
                if (lstCommAddrs.Count == 0)
                {
                    // With no address of this format, the application's loaded state decides. When
                    // loaded, the format counts as found and format.unknown is returned, which is
                    // null if that image is missing; otherwise the format is not found and the
                    // status blank is returned.
                    if (Application.OpenScapeLoadedState == Application.OpenScapeLoadedStates.Loaded)
                    {
                        Image image = null;
                        bCommAddrFound = true;
                        image = GetImage(sFormat + ".unknown");
                        return image;
                    }
                    else
                    {
                        bCommAddrFound = false;
                        return _imageStatusEmpty;
                    }
                }
                else if (lstCommAddrs.Count == 1)
                {
                    bCommAddrFound = true;
                    // A single address supplies its own status image, which may be null.
                    return lstCommAddrs[0].Status.Image;
                }
                else if (lstCommAddrs.Count > 1)
                {
                    Image image = null;
                    bCommAddrFound = true;
                    // With several addresses, format.unknown+ is used when it exists. Failing
                    // that, only presence falls back to the first address's image; any other
                    // format drops to the status blank at the end, with the flag still true.
                    image = GetImage(sFormat + ".unknown+");
                    // With several addresses the unknown+ image is returned; only for presence
                    // without that image is the first address status used, otherwise the empty
                    // status image.
                    if (image != null)
                    {
                        return image;
                    }
                    if (image == null && sFormat.Equals("presence"))
                    {
                        return lstCommAddrs[0].Status.Image;
                    }
                }
            }
            return _imageStatusEmpty;
        }

        /// <summary>
        /// Gets the status image from multiple sources
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Image GetStatusImageFromMultipleSources(Contact contact)
        {
            if (contact == null)
            {
                if (diag.Trace.Active) diag.Failure.DoDevelopmentRequest("GetStatusImageFromMultipleSources needs a Contact object. It can't be NULL!");
                return ImageResources.ImageStatusEmpty;
            }
            string sTraceLine = "GetStatusImageFromMultipleSources found a {0} Status image for Contact '{1}'";
            string sFormat = "presence";
            bool bCommAddrFound = false;
            // Presence wins whenever the flag comes back true. When the application is loaded and
            // CommAddrs is set, that happens on every call, even with no presence address at all,
            // so xmp and ocs are reached only when the application isn't loaded or CommAddrs is
            // null.
            Image image = GetStatusImage(contact, sFormat, ref bCommAddrFound);
            if (bCommAddrFound)
            {
                if (diag.Trace.Active) diag.Trace.WriteLine(string.Format(sTraceLine, sFormat.ToUpper(), contact), _sCategory);
                return image;
            }
            sFormat = "xmp";
            image = GetStatusImage(contact, sFormat, ref bCommAddrFound);
            if (bCommAddrFound)
            {
                if (diag.Trace.Active) diag.Trace.WriteLine(string.Format(sTraceLine, sFormat.ToUpper(), contact), _sCategory);
                return image;
            }
            sFormat = "ocs";
            image = GetStatusImage(contact, sFormat, ref bCommAddrFound);
            // The ocs result is accepted whenever it is not the status blank, whatever the flag
            // says; when it is the blank, that blank is returned below.
            if (image != ImageResources.ImageStatusEmpty)
            {
                if (diag.Trace.Active) diag.Trace.WriteLine(string.Format(sTraceLine, sFormat.ToUpper(), contact), _sCategory);
                return image;
            }
            if (diag.Trace.Active) diag.Trace.WriteLine(string.Format("GetStatusImageFromMultipleSources didn't find a Status image for Contact {0}", contact), _sCategory);
            return image;
        }
        /// <summary>
        /// Gets the tellmewhen status image of the PresenceService
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Image GetTellMeWhenStatusImage(Contact contact, string sFormat)
        {
            if (contact == null)
            {
                if (diag.Trace.Active) diag.Failure.DoDevelopmentRequest("GetTellMeWhenStatusImageFromMultipleSources needs a Contact object. It can't be NULL!");
                return ImageResources.ImageStatusEmpty;
            }
            Image image = null;

            if (contact != null && contact.CommAddrs != null)
            {
                // One address gives format.statusId.tellmewhen, so presence with status Id s gives
                // presence.s.tellmewhen. Several addresses give format.unknown.tellmewhen+, and
                // none gives the status blank.
                List<CommAddr> lstCommAddrs = GetCommAddrsByFormat(contact.CommAddrs, sFormat);
                if (lstCommAddrs.Count == 0)
                {
                    image = ImageResources._imageStatusEmpty;
                }
                if (lstCommAddrs.Count == 1)
                {
                    image = GetImage(string.Format("{0}.{1}.{2}", sFormat, lstCommAddrs[0].Status.Id, "tellmewhen"));
                }
                if (lstCommAddrs.Count > 1)
                {
                    image = GetImage(sFormat + ".unknown.tellmewhen+");
                }
            }
            // A missing image or a null CommAddrs array ends as the status blank, so this method
            // never returns null; the reference tests in the caller depend on that.
            if (image == null)
            {
                return _imageStatusEmpty;
            }
            return image;
        }
        /// <summary>
        /// Gets the tellmewhen status image from multiple sources
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Image GetTellMeWhenStatusImageFromMultipleSources(Contact contact)
        {
            if (contact == null)
            {
                if (diag.Trace.Active) diag.Failure.DoDevelopmentRequest("GetTellMeWhenStatusImageFromMultipleSources needs a Contact object. It can't be NULL!");
                return ImageResources.ImageStatusEmpty;
            }
            // Formats are tried in the order presence, xmp, ocs. The first result that is not the
            // status blank wins, and if all three are blank the blank itself is returned.
            Image image = GetTellMeWhenStatusImage(contact, "presence");
            if (image != ImageResources.ImageStatusEmpty)
            {
                if (diag.Trace.Active) diag.Trace.WriteLine("GetTellMeWhenStatusFromMultipleSources found a PRESENCE Status image", _sCategory);
                return image;
            }
            image = GetTellMeWhenStatusImage(contact, "xmp");
            if (image != ImageResources.ImageStatusEmpty)
            {
                if (diag.Trace.Active) diag.Trace.WriteLine("GetTellMeWhenStatusFromMultipleSources found a XMP Status image", _sCategory);
                return image;
            }
            image = GetTellMeWhenStatusImage(contact, "ocs");
            if (image != ImageResources.ImageStatusEmpty)
            {
                if (diag.Trace.Active) diag.Trace.WriteLine("GetTellMeWhenStatusFromMultipleSources found a OCS Status image", _sCategory);
                return image;
            }
            if (diag.Trace.Active) diag.Trace.WriteLine("GetTellMeWhenStatusFromMultipleSources didn't find a Status image", _sCategory);
            return image;
        }

        /// <summary>
        /// Checks if a contact is a symphonia user
        /// </summary>
        /// <param name="contact"></param>
        /// <returns>True if it is a symphonia user, false otherwise</returns>
        static private bool IsSymphoniaUser(Contact contact)
        {
            // The loading of the ExternalData has moavd from XEP message to iq.
            // In case ExternalData was not set due some server load, we try to use the SymUserId field.
            if (!string.IsNullOrEmpty(contact.ExternalData))
            {
                // Non-empty ExternalData alone is enough.
                return true;
            }
            else if (contact.CustomFields.ContainsKey("SymUserId") && !string.IsNullOrEmpty(contact.CustomFields["SymUserId"]))
            {
                // Otherwise, a non-empty SymUserId custom field counts; ContainsKey is tested
                // first, so a missing key is never read.
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Gets the note indicator
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Image GetNoteIndicatorImage(Contact contact)
        {
            // The note image appears only when the presence roster entry has non-empty
            // AdditionalText; no roster entry, or empty text, gives the 1x1 blank.
            RosterItem rosterItem = ServiceResources.GetPresenceRosterItem(contact);
            if (rosterItem == null)
            {
                return ImageResources.ImageEmpty;
            }
            else if(!string.IsNullOrEmpty(rosterItem.AdditionalText))
            {
                return ImageResources.GetImage("ContactList.Note_en_24x24_32");
            }
            else
            {
                return ImageResources.ImageEmpty;
            }
        }
        /// <summary>
        /// Verifies that there are connections available for the given media type
        /// </summary>
        /// <param name="mediaType">Media type to verify</param>
        /// <returns>True if connections are available for the given media type</returns>
        internal static bool VerifyMediaTypeConnections(MediaTypes mediaType)
        {
            bool bResult = false;
            // Stops at the first service whose MediaTypes overlaps mediaType. No contact is
            // involved, so true does not mean that any given contact has actions.
            foreach (ConnectionService connectionService in PluginManager.GetServices<ConnectionService>())
            {
                if ((connectionService.MediaTypes & mediaType) != MediaTypes.None)
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }
        /// <summary>
        /// Gets a generic status image for the given contact's media type
        /// </summary>
        /// <param name="contact">Contact to get the status image for</param>
        /// <param name="mediaType">Type of media</param>
        /// <returns></returns>
        internal static Image GetGenericStatusImage(Contact contact, MediaTypes mediaType)
        {
            // An empty prefix skips the prefixed lookup.
            return GetGenericStatusImage(contact, mediaType, string.Empty);
        }
        
        /// <summary>
        /// Gets a generic status image for the given contact's media type
        /// </summary>
        /// <param name="contact">Contact to get the status image for</param>
        /// <param name="mediaType">Type of media</param>
        /// <param name="sPrefix">Prefix for the image</param>
        /// <returns></returns>
        internal static Image GetGenericStatusImage(Contact contact, MediaTypes mediaType, string sPrefix)
        {
            if (contact == null)
            {
                return ImageResources.ImageEmpty;
            }
            Image image = null;
            List<ConnectionServiceAction> actions = GetConnectionServiceActions(contact, mediaType);
            if (actions.Count > 0)
            {
                if (!string.IsNullOrEmpty(sPrefix)) 
                {
                    // Only the first action is used. With prefix x, format tel and status Id s,
                    // the id is x.tel.s.
                    image = GetImage(string.Format("{0}.{1}.{2}", sPrefix, actions[0].CommAddr.Format, actions[0].CommAddr.Status.Id));
                }
                if (image == null)
                {
                    // When there is no prefixed image, the first action's address status image is
                    // used, and the 1x1 blank when that is null.
                    image = actions[0].CommAddr.Status.Image == null ? ImageResources.ImageEmpty : actions[0].CommAddr.Status.Image;
                }
            }
            // No action for this media type also ends at the blank, so the result is never null.
            if (image == null)
            {
                return ImageResources.ImageEmpty;
            }
            return image;
        }
        /// <summary>
        /// Gets the mail to status image of a contact
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Image GetMailToImage(Contact contact)
        {
            // --- ---
            if (contact == null)
            { return ImageResources.ImageEmpty; }
            Image image = null;
            List<CommAddr> lstCommAddrs = GetCommAddrsByFormat(contact.CommAddrs, "mailto");
            // The mail image depends only on how many mailto addresses exist, not on their status:
            // 0 gives the blank, 1 gives mailto.unknown, and 2 or more give mailto.unknown+.
            switch (lstCommAddrs.Count)
            {
                case 0:
                    return ImageResources.ImageEmpty;
                case 1:
                    image = GetImage(string.Format("{0}.{1}", "mailto", "unknown"));
                    if (image != null)
                        return image;
                    else
                        return ImageResources._imageEmpty;
                default:
                    image = GetImage(string.Format("{0}.{1}+", "mailto", "unknown"));
                    if (image != null)
                        return image;
                    else
                        return ImageResources._imageEmpty;
            }
        }
    }
}
