/*
 * Hold the on/off switches of the presence, rules, target and tell-me-when feature groups, and
 * render each group as an XML-like text through ToString. Field initializers set every switch to
 * true, so the parameterless constructors enable all features. The full constructors overwrite
 * every field. Each text opens with one tab, puts two tabs before each child element, has no line
 * breaks inside, and ends with a single newline.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// Presence switches; all on by default, the call command text is empty.
    /// </summary>
    public class PresenceFeatureGroup
    {
        /// <summary>
        /// Field initializers run before either constructor body. showCallCommandText is a switch
        /// of its own, separate from the text value below.
        /// </summary>
        private bool showAccessControlListWindow = true, showPresenceSettingsWindow = true, setLocation = true, setNote = true,
            setTimeZone = true, setPresenceState = true, showProfiles = true, showCallCommand = true, showCallCommandText = true;
        /// <summary>
        /// The default is empty rather than null. A null passed to the full constructor also prints
        /// as an empty element, because string concatenation treats null as "".
        /// </summary>
        private string showCallCommandTextValue = "";

        public PresenceFeatureGroup()
        { }

        /// <summary>
        /// The parameters follow the field order, and ToString writes the fields in the same order.
        /// </summary>
        public PresenceFeatureGroup(bool showAccessControlListWindow, bool showPresenceSettingsWindow, bool setLocation, bool setNote,
            bool setTimeZone, bool setPresenceState, bool showProfiles, bool showCallCommand, bool showCallCommandText, string showCallCommandTextValue)
        {
            this.showAccessControlListWindow = showAccessControlListWindow;
            this.showPresenceSettingsWindow = showPresenceSettingsWindow;
            this.setLocation = setLocation;
            this.setNote = setNote;
            this.setTimeZone = setTimeZone;
            this.setPresenceState = setPresenceState;
            this.showProfiles = showProfiles;
            this.showCallCommand = showCallCommand;
            this.showCallCommandText = showCallCommandText;
            this.showCallCommandTextValue = showCallCommandTextValue;
        }

        public override string ToString()
        {
            // Bools concatenate as "True" or "False", so a disabled note prints
            // "\t\t<SetNote>False</SetNote>".
            return "\t<PresenceFeatureGroup>" +
                    "\t\t<ShowAccessControlListWindow>" + showAccessControlListWindow + "</ShowAccessControlListWindow>" +
                    "\t\t<ShowPresenceSettingsWindow>" + showPresenceSettingsWindow + "</ShowPresenceSettingsWindow>" +
                    "\t\t<SetLocation>" + setLocation + "</SetLocation>" +
                    "\t\t<SetNote>" + setNote + "</SetNote>" +
                    "\t\t<SetTimeZone>" + setTimeZone + "</SetTimeZone>" +
                    "\t\t<SetPresenceState>" + setPresenceState + "</SetPresenceState>" +
                    "\t\t<ShowProfiles>" + showProfiles + "</ShowProfiles>" +
                    "\t\t<ShowCallCommand>" + showCallCommand + "</ShowCallCommand>" +
                    "\t\t<ShowCallCommandText>" + showCallCommandText + "</ShowCallCommandText>" +
                    "\t\t<ShowCallCommandTextValue>" + showCallCommandTextValue + "</ShowCallCommandTextValue>" +
                    "\t</PresenceFeatureGroup>\n";
        }
    }

    /// <summary>
    /// Rules switches; on by default.
    /// </summary>
    public class RulesFeatureGroup
    {
        /// <summary>
        /// Both switches default to true, so the parameterless constructor enables the rules UI and
        /// rule setting.
        /// </summary>
        private bool showRulesConfiguration = true, setRules = true;

        public RulesFeatureGroup()
        { }

        public RulesFeatureGroup(bool showRulesConfiguration, bool setRules)
        {
            this.showRulesConfiguration = showRulesConfiguration;
            this.setRules = setRules;
        }

        public override string ToString()
        {
            // This follows the same layout as PresenceFeatureGroup: a tab before the group tag,
            // two tabs before each child, and a newline only at the end.
            return "\t<RulesFeatureGroup>" +
                    "\t\t<ShowRulesConfiguration>" + showRulesConfiguration + "</ShowRulesConfiguration>" +
                    "\t\t<SetRules>" + setRules + "</SetRules>" +
                    "\t</RulesFeatureGroup>\n";
        }
    }

    /// <summary>
    /// Target switches; on by default.
    /// </summary>
    public class TargetFeatureGroup
    {
        /// <summary>
        /// Both switches default to true unless the full constructor overrides them.
        /// </summary>
        private bool showTargetConfigurationWindow = true, setPreferredTarget = true;

        public TargetFeatureGroup()
        { }

        public TargetFeatureGroup(bool showTargetConfigurationWindow, bool setPreferredTarget)
        {
            this.showTargetConfigurationWindow = showTargetConfigurationWindow;
            this.setPreferredTarget = setPreferredTarget;
        }

        public override string ToString()
        {
            // The layout matches the other groups, e.g.
            // "<SetPreferredTarget>True</SetPreferredTarget>" for the default.
            return "\t<TargetFeatureGroup>" +
                    "\t\t<ShowTargetConfigurationWindow>" + showTargetConfigurationWindow + "</ShowTargetConfigurationWindow>" +
                    "\t\t<SetPreferredTarget>" + setPreferredTarget + "</SetPreferredTarget>" +
                    "\t</TargetFeatureGroup>\n";
        }
    }

    /// <summary>
    /// Tell-me-when switch; on by default.
    /// </summary>
    public class TellMeWhenFeatureGroup
    {
        /// <summary>
        /// This is the only switch of this group; it defaults to true.
        /// </summary>
        private bool createObservation = true;

        public TellMeWhenFeatureGroup()
        { }

        public TellMeWhenFeatureGroup(bool createObservation)
        {
            this.createObservation = createObservation;
        }

        public override string ToString()
        {
            // With the default, the text is
            // "\t<TellMeWhenFeatureGroup>\t\t<CreateObservation>True</CreateObservation>\t</TellMeWhenFeatureGroup>\n".
            return "\t<TellMeWhenFeatureGroup>" +
                    "\t\t<CreateObservation>" + createObservation + "</CreateObservation>" +
                    "\t</TellMeWhenFeatureGroup>\n";
        }
    }
}
