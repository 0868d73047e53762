/*
 * Looks up a contact's tell-me-when entry and its presence roster item through two plugin services
 * that are fetched once, when the class is first used. Each lookup returns null when its service
 * is absent or the contact is null.
 */
namespace Siemens.OptiClient.WorkgroupUtils
{
    using System;

    using Siemens.Collections.Generic;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.PresenceService;
    using Siemens.OptiClient.TellMeWhenService;
    using Siemens.OptiClient.Plugins;


    /// <summary>
    /// Access to the tell me when and presence services
    /// </summary>
    internal sealed class ServiceResources
    {
        #region private fields

        /// <summary>
        /// Resolved once at type initialization; if the plugin manager has no such service, this
        /// stays null and every tell-me-when lookup returns null.
        /// </summary>
        private static TellMeWhenService _tellMeWhenService =
            PluginManager.GetService(typeof(TellMeWhenService)) as TellMeWhenService;

        private static PresenceService _presenceService =
            PluginManager.GetService(typeof(PresenceService)) as PresenceService;

        #endregion

        #region internal methods

        /// <summary>
        /// Gets TellMeWhenInfo.
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static TellMeWhenInfo GetTellMeWhenInfo(Contact contact)
        {
            if (_tellMeWhenService == null || contact == null)
            {
                return null;
            }

            try
            {
                return _tellMeWhenService.GetTellMeWhenByContact(contact);
            }
            catch (Exception x)
            {
                // A failing lookup is reported here and then treated like a missing entry, so
                // callers receive null.
                Siemens.Diagnostics.Failure.DoDevelopmentRequest(x);
            }
            return null;
        }

        /// <summary>
        /// Gets <see cref="RosterItem"/>.
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static RosterItem GetPresenceRosterItem(Contact contact)
        {
            if (_presenceService == null || contact == null)
            {
                return null;
            }

            // Only the first presence address is used as the roster key. For example, with two
            // such addresses only commAddrs[0] counts, and with none the method returns null.
            CommAddr[] commAddrs = ContactManager.CommAddrs.GetItemsByFormat(
                contact.Cnt, "presence");

            // Returns the roster item referenced uniquely by its roster item id.
            if (commAddrs.Length > 0 &&
                _presenceService.Roster.ContainsKey(
                commAddrs[0].InternationalValue))
            {
                return _presenceService.Roster[
                    commAddrs[0].InternationalValue];
            }
            return null;
        }

        #endregion

    }
}
