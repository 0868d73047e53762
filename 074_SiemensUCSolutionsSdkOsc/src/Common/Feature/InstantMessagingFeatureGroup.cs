/*
 * Holds three instant-messaging switches that are fixed at construction. Two default to true.
 * noChatInRightClick defaults to false and works the other way round, since true removes chat
 * instead of enabling it.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class InstantMessagingFeatureGroup
    {
        /// <summary>
        /// noChatInRightClick starts false, so by default chat is not suppressed.
        /// </summary>
        private bool createIMSession = true, alwaysChatable = true, noChatInRightClick = false;

        public InstantMessagingFeatureGroup()
        { }

        /// <summary>
        /// The argument order is create session, always chatable, then no-chat-in-right-click,
        /// which matches the order FeatureSet reads from the configuration.
        /// </summary>
        public InstantMessagingFeatureGroup(bool createIMSession, bool alwaysChatable, bool noChatInRightClick)
        {
            this.createIMSession = createIMSession;
            this.alwaysChatable = alwaysChatable;
            this.noChatInRightClick = noChatInRightClick;
        }

        public bool isCreateIMSessionEnabled()
        {
            return createIMSession;
        }
        public bool isAlwaysChatableEnabled()
        {
            return alwaysChatable;
        }

        public bool isNoChatInRightClickEnabled()
        {
            return noChatInRightClick;
        }

        public override string ToString()
        {
            return "\t<InstantMessagingFeatureGroup>" +
                    "\t\t<CreateIMSession>" + createIMSession.ToString() + "</CreateIMSession>" +
                    "\t\t<alwaysChatable>" + alwaysChatable.ToString() + "</alwaysChatable>" +
                    "\t\t<noChatInRightClick>" + noChatInRightClick.ToString() + "</noChatInRightClick>" +
                    "\t</InstantMessagingFeatureGroup>\n";
        }
    }
}
