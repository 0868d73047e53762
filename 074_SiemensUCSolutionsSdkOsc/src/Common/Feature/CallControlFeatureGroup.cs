/*
 * Holds five on/off switches for call-control display features, all true by default. The
 * parameterless constructor keeps those defaults, and the five-argument constructor overwrites
 * every one of them. Nothing changes a value after construction, so the is...Enabled getters
 * always report what the constructor set. ToString renders the values as tab-indented, tag-wrapped
 * text for log output.
 */
namespace Siemens.UCSolutions.Sdk.Osc.Common.Feature
{
    public class CallControlFeatureGroup
    {
        /// <summary>
        /// Every switch starts as true, so an instance built with the empty constructor enables
        /// everything.
        /// </summary>
        private bool showVoiceMailAccessWindow = true, voiceMailIndicator = true, showCallControlWindow = true,
            showCallCommandWindow = true, showDirectorySearchWindow = true;

        public CallControlFeatureGroup()
        { }

        /// <summary>
        /// The parameter order differs from the field order: call control window, call command
        /// window, voice mail indicator, voice mail access window, then directory search window.
        /// Positional callers must follow it exactly, because swapped bools still compile.
        /// </summary>
        public CallControlFeatureGroup(bool showCallControlWindow, bool showCallCommandWindow,
            bool voiceMailIndicator, bool showVoiceMailAccessWindow, bool showDirectorySearchWindow)
        {
            this.showCallControlWindow = showCallControlWindow;
            this.showCallCommandWindow = showCallCommandWindow;
            this.voiceMailIndicator = voiceMailIndicator;
            this.showDirectorySearchWindow = showDirectorySearchWindow;
            this.showVoiceMailAccessWindow = showVoiceMailAccessWindow;
        }

        public bool isShowVoiceMailAccessWindowEnabled()
        {
            return showVoiceMailAccessWindow;
        }

        public bool isVoiceMailIndicatorEnabled()
        {
            return voiceMailIndicator;
        }

        public bool isShowCallControlWindowEnabled()
        {
            return showCallControlWindow;
        }

        public bool isShowDirectorySearchWindowEnabled()
        {
            return showDirectorySearchWindow;
        }

        public bool isShowCallCommandWindowEnabled()
        {
            return showCallCommandWindow;
        }

        public override string ToString()
        {
            // Each value comes from bool.ToString, so it reads True or False. Tabs separate the
            // tags, but the only line break is the trailing newline, so the whole group lands on
            // one log line.
            return "\t<CallControlFeatureGroup>" +
                    "\t\t<ShowCallControlWindow>" + showCallControlWindow.ToString() + "</ShowCallControlWindow>" +
                    "\t\t<ShowCallCommandWindow>" + showCallCommandWindow.ToString() + "</ShowCallCommandWindow>" +
                    "\t\t<VoiceMailIndicator>" + voiceMailIndicator.ToString() + "</VoiceMailIndicator>" +
                    "\t\t<ShowVoiceMailAccessWindow>" + showVoiceMailAccessWindow.ToString() + "</ShowVoiceMailAccessWindow>" +
                    "\t\t<ShowDirectorySearchWindow>" + showDirectorySearchWindow.ToString() + "</ShowDirectorySearchWindow>" +
                    "\t</CallControlFeatureGroup>\n";
        }
    }
}
