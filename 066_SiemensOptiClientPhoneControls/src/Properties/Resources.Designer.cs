namespace Siemens.OptiClient.PhoneControls.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Siemens.OptiClient.PhoneControls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap BoardUserButtonLeft {
            get {
                object obj = ResourceManager.GetObject("BoardUserButtonLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BoardUserButtonLeftHover {
            get {
                object obj = ResourceManager.GetObject("BoardUserButtonLeftHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BoardUserButtonRemove {
            get {
                object obj = ResourceManager.GetObject("BoardUserButtonRemove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BoardUserButtonRight {
            get {
                object obj = ResourceManager.GetObject("BoardUserButtonRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BoardUserButtonRightHover {
            get {
                object obj = ResourceManager.GetObject("BoardUserButtonRightHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Close {
            get {
                object obj = ResourceManager.GetObject("Button_Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Close10x10 {
            get {
                object obj = ResourceManager.GetObject("Button_Close10x10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_CloseBlack {
            get {
                object obj = ResourceManager.GetObject("Button_CloseBlack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_CloseBlackHover {
            get {
                object obj = ResourceManager.GetObject("Button_CloseBlackHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Close_Hover {
            get {
                object obj = ResourceManager.GetObject("Button_Close_Hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Close_Hover10x10 {
            get {
                object obj = ResourceManager.GetObject("Button_Close_Hover10x10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Expand {
            get {
                object obj = ResourceManager.GetObject("Button_Expand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_ExpandHover {
            get {
                object obj = ResourceManager.GetObject("Button_ExpandHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Left {
            get {
                object obj = ResourceManager.GetObject("Button_Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_LeftHover {
            get {
                object obj = ResourceManager.GetObject("Button_LeftHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_Right {
            get {
                object obj = ResourceManager.GetObject("Button_Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button_RightHover {
            get {
                object obj = ResourceManager.GetObject("Button_RightHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Check {
            get {
                object obj = ResourceManager.GetObject("Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CloseWindow {
            get {
                object obj = ResourceManager.GetObject("CloseWindow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ContactPicture {
            get {
                object obj = ResourceManager.GetObject("ContactPicture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DefaultGroup {
            get {
                object obj = ResourceManager.GetObject("DefaultGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ExpandArrow {
            get {
                object obj = ResourceManager.GetObject("ExpandArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ExtendedView {
            get {
                object obj = ResourceManager.GetObject("ExtendedView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Hamburger {
            get {
                object obj = ResourceManager.GetObject("Hamburger", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap HamburgerBlack {
            get {
                object obj = ResourceManager.GetObject("HamburgerBlack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap HamburgerBlackHover {
            get {
                object obj = ResourceManager.GetObject("HamburgerBlackHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap HamburgerHover {
            get {
                object obj = ResourceManager.GetObject("HamburgerHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MakeCall_28x28 {
            get {
                object obj = ResourceManager.GetObject("MakeCall_28x28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MakeCall_28x28_Hover {
            get {
                object obj = ResourceManager.GetObject("MakeCall_28x28_Hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MyPhoneMuted {
            get {
                object obj = ResourceManager.GetObject("MyPhoneMuted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateAvailable {
            get {
                object obj = ResourceManager.GetObject("PresenceStateAvailable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateAway {
            get {
                object obj = ResourceManager.GetObject("PresenceStateAway", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateBeRightBack {
            get {
                object obj = ResourceManager.GetObject("PresenceStateBeRightBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateBusy {
            get {
                object obj = ResourceManager.GetObject("PresenceStateBusy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateDoNotDisturb {
            get {
                object obj = ResourceManager.GetObject("PresenceStateDoNotDisturb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateInACall {
            get {
                object obj = ResourceManager.GetObject("PresenceStateInACall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateInMeeting {
            get {
                object obj = ResourceManager.GetObject("PresenceStateInMeeting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateOffline {
            get {
                object obj = ResourceManager.GetObject("PresenceStateOffline", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateUnavailable {
            get {
                object obj = ResourceManager.GetObject("PresenceStateUnavailable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PresenceStateUnavailable_NoBorder {
            get {
                object obj = ResourceManager.GetObject("PresenceStateUnavailable_NoBorder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchBackGround {
            get {
                object obj = ResourceManager.GetObject("SearchBackGround", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchPicture {
            get {
                object obj = ResourceManager.GetObject("SearchPicture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchPicture2 {
            get {
                object obj = ResourceManager.GetObject("SearchPicture2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchTrayBackGround_Left {
            get {
                object obj = ResourceManager.GetObject("SearchTrayBackGround_Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchTrayBackGround_Middle {
            get {
                object obj = ResourceManager.GetObject("SearchTrayBackGround_Middle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchTrayBackGround_Right {
            get {
                object obj = ResourceManager.GetObject("SearchTrayBackGround_Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _3DotsVertical {
            get {
                object obj = ResourceManager.GetObject("_3DotsVertical", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _3DotsVerticalHover {
            get {
                object obj = ResourceManager.GetObject("_3DotsVerticalHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add2Board {
            get {
                object obj = ResourceManager.GetObject("add2Board", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add2BoardHover {
            get {
                object obj = ResourceManager.GetObject("add2BoardHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap addToBoardSearch {
            get {
                object obj = ResourceManager.GetObject("addToBoardSearch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap addToBoardSearch_hover {
            get {
                object obj = ResourceManager.GetObject("addToBoardSearch_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap arrow_down_devices {
            get {
                object obj = ResourceManager.GetObject("arrow_down_devices", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap checked2 {
            get {
                object obj = ResourceManager.GetObject("checked2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap defaultuser {
            get {
                object obj = ResourceManager.GetObject("defaultuser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap groupTeamHide {
            get {
                object obj = ResourceManager.GetObject("groupTeamHide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap groupTeamHideHover {
            get {
                object obj = ResourceManager.GetObject("groupTeamHideHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap groupTeamShow {
            get {
                object obj = ResourceManager.GetObject("groupTeamShow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap groupTeamShowHover {
            get {
                object obj = ResourceManager.GetObject("groupTeamShowHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap logo {
            get {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeCall {
            get {
                object obj = ResourceManager.GetObject("makeCall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeCallBlack {
            get {
                object obj = ResourceManager.GetObject("makeCallBlack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeCallBlackHover {
            get {
                object obj = ResourceManager.GetObject("makeCallBlackHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeCallHover {
            get {
                object obj = ResourceManager.GetObject("makeCallHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeCallSearch {
            get {
                object obj = ResourceManager.GetObject("makeCallSearch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeCallSearch_hover {
            get {
                object obj = ResourceManager.GetObject("makeCallSearch_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeTransfer {
            get {
                object obj = ResourceManager.GetObject("makeTransfer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap makeTransferHover {
            get {
                object obj = ResourceManager.GetObject("makeTransferHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search {
            get {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchHover {
            get {
                object obj = ResourceManager.GetObject("searchHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tmw {
            get {
                object obj = ResourceManager.GetObject("tmw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transparent30x30 {
            get {
                object obj = ResourceManager.GetObject("transparent30x30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap userdefault {
            get {
                object obj = ResourceManager.GetObject("userdefault", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap voicemail_menu {
            get {
                object obj = ResourceManager.GetObject("voicemail_menu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   The page of HtmlLabel: an element "theTextbox" for the text, the script function
        ///   SetbackgroundColor(color) and the emoji styles.
        /// </summary>
        internal static string HtmlLabel {
            get {
                return ResourceManager.GetString("HtmlLabel", resourceCulture);
            }
        }
    }
}
