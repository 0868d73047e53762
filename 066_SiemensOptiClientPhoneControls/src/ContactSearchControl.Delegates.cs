using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.Platform;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Control = System.Windows.Forms.Control;
using UserControl = System.Windows.Forms.UserControl;
using Label = System.Windows.Forms.Label;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// One Line Search control delivered as part of the OC client. 
    /// Allows Perform the search deliver results for multiple providers, like Outlook
    /// </summary>
    public partial class ContactSearchControl : UserControl
    {
        #region Member variables

        /// <summary>
        /// identifier of this usercontrol used for Lng-files
        /// </summary>
        private static readonly string lng_topic = "ContactSearchControl";

        // labels not changing In layouts

        private static readonly string l_sSearchOrDialText =
            Lng.GetString(lng_topic, "SearchOrDial.Text", "Search or Dial");

        /// <summary>
        /// These strings are static readonly, so Lng.GetString runs once when the type is first
        /// used. A language change made after that point is not seen by these labels until the
        /// process restarts.
        /// </summary>
        private static readonly string l_stoolTipClearText =
            Lng.GetString(lng_topic, "toolTipClearSearch.Text", "Clear search criteria");

        /// <summary>
        /// Tooltip texts are fetched once and assigned to controls. Changing a key here means the
        /// language files need the same key, otherwise the fallback is what users see.
        /// </summary>
        private static readonly string l_stoolTipMakeCallText =
            Lng.GetString(lng_topic, "toolTipMakeCallSearch.Text", "Call");

        private static readonly string l_stoolTipOptionsText =
            Lng.GetString(lng_topic, "ucOptions.Text", "Communication options");

        private static readonly string l_stoolTipSearchInDirectoryText =
            Lng.GetString(lng_topic, "toolTipSearchInDirectory.Text", "Search for more contacts");

        private static readonly string l_stoolTipAddToActionBarText =
            Lng.GetString(lng_topic, "toolTipAddToActionBarSearch.Text", "Add to action bar");

        private static readonly string l_stoolTipCloseText =
            Lng.GetString(lng_topic, "toolTipClose.Text", "Close");

        private static readonly string l_sSearchInDirectoryText =
            Lng.GetString(lng_topic, "SearchInDirectory.Text", "Search in Directory");

        /// <summary>
        /// The third argument to Lng.GetString is the fallback text, which is shown when the
        /// language file has no entry for the key. The key and not the fallback identifies the
        /// resource.
        /// </summary>
        private static readonly string l_sPressEnterToSearchForMoreContactsText =
            Lng.GetString(
                lng_topic,
                "PressEnterToSearchForMoreContacts.Text",
                "Press enter to search for more contacts");

        private static readonly string l_sOptionsText =
            Lng.GetString(
                lng_topic,
                "Options.Text",
                "Options");

        // Checkbox types
        private static readonly string l_sAllContacs =
            Lng.GetString(
                lng_topic,
                "AllContacts.Text",
                "All Contacts");

        /// <summary>
        /// Checkbox label for the personal-contacts filter. It sits alongside l_sAllContacs, and
        /// each of the two keys must exist in the language files for the localized text to appear.
        /// </summary>
        private static readonly string l_sMyContacs =
            Lng.GetString(
                lng_topic,
                "MyContacts.Text",
                "My Contacts");

        // labels switching between layouts - different Lngs resources needed
        // Text of button will vary from Call Group to Call Team

        private static readonly string l_sCallGroup =
            Lng.GetString(lng_topic, "CallGroup.Text", "Call Group"); //  pbGroupTeam.Layout == 1

        /// <summary>
        /// Used in place of the Call Group label when the group/team button is in the team layout.
        /// Both strings must be kept in step with the layout value that selects between them.
        /// </summary>
        private static readonly string l_sCallTeam =
            Lng.GetString(lng_topic, "CallTeam.Text", "Call Team"); //  pbGroupTeam.Layout == 2

        /// <summary>
        /// Pairs with l_sTeam in the same way: the favourite view switches between this and the
        /// team text by layout, so adding a layout needs a matching string here.
        /// </summary>
        private static readonly string l_sGroup =
            Lng.GetString(lng_topic, "Group.Text", "Group"); // cbFavouriteView.Layout == 1

        private static readonly string l_sTeam =
            Lng.GetString(lng_topic, "Team.Text", "Team"); // cbFavouriteView.Layout == 2

        /// <summary>
        /// Shown when a search completes with no hits. It is kept separate from the directory
        /// prompt so that the empty-result state can carry its own wording.
        /// </summary>
        private static readonly string l_slNoResultsFoundText =
            Lng.GetString(lng_topic, "labelNoResultsFound.Text", "The search didn't return any results.");

        /// <summary>
        /// Header for the mail contacts result group. Its text is localized under the same topic as
        /// the other labels.
        /// </summary>
        private static readonly string l_slOutlookContactsText =
            Lng.GetString(lng_topic, "labelOutlookContacts.Text", "My Outlook Contacts");

        #endregion
        #region Private classes

        /// <summary>
        /// Comparer class to sort the tabIndex order
        /// </summary>
        private class TabIndexComparer : IComparer
        {
            /// <summary>
            /// Compare two controls
            /// </summary>
            /// <param name="x">Control 1</param>
            /// <param name="y">Control 2</param>
            /// <returns>If less that 0 then x &lt; y. if 0 then x = y. If greater that 0 then x &gt; y</returns>
            /// <since>3.0.0.069</since>
            public int Compare(object x, object y)
            {
                // A non-Control argument (or null) becomes null through the "as" cast, so mixed or
                // foreign items in the list are ordered as nulls rather than throwing an
                // InvalidCastException.
                return Compare(x as Control, y as Control);
            }

            /// <summary>
            /// Compare two controls
            /// </summary>
            /// <param name="controlx">Control 1</param>
            /// <param name="controly">Control 2</param>
            /// <returns>If less that 0 then x &lt; y. if 0 then x = y. If greater that 0 then x &gt; y</returns>
            /// <since>3.0.0.069</since>
            private int Compare(Control controlx, Control controly)
            {
                // Nulls sort after every real control, so a sorted list keeps all valid controls
                // first and trailing nulls last. Two nulls compare equal, keeping the ordering
                // consistent for Array.Sort or ArrayList.Sort.
                if (controlx == null && controly == null)
                { return 0; }
                else if (controlx == null)
                { return 1; }
                else if (controly == null)
                { return -1; }
                else return controlx.TabIndex.CompareTo(controly.TabIndex);
            }
        }

        #endregion
        #region DELEGATE DECLARATIONS


        /// <summary>
        /// Closes the one line box.
        /// </summary>
        private delegate void closeSearchOrDialBoxDelegate();

        /// <summary>
        /// Show DashBoard Window if its minimized
        /// </summary>
        private delegate void ActivateSearchOrDialDelegate();

        /// <summary>
        /// Sets the search.
        /// </summary>
        /// <param name="search">The search.</param>
        private delegate void SetSearchDelegate(string search);

        /// <summary>
        /// Shows the search or dial.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        private delegate void ShowSearchOrDialDelegate(bool show);

        /// <summary>
        /// Populates the search result.
        /// </summary>
        private delegate void PopulateSearchResultDelegate();


        /// <summary>
        /// Defines the text to be set on the specified tool tip.
        /// </summary>
        private delegate void ChangedToolTipDelegate(ToolTip toolTip, Control control, string text);

        /// <summary>
        /// Resize Panels from search results
        /// </summary>
        private delegate void resizeSearchPanelDelegate();

        /// <summary>
        /// Uncheck Checkbox and clean panel from search results
        /// </summary>
        private delegate void SearchCleanResultDelegate();


        /// <summary>
        /// Control Backcolor to change
        /// </summary>
        private delegate void ChangeControlBackColorPropertyDelegate(Color color, Control control);

        /// <summary>
        /// Control the visibility of a list of controls
        /// </summary>
        private delegate void ChangeControlsVisiblePropertyDelegate(
            bool visible, bool reposition, params Control[] controls);

        /// <summary>
        /// Control the visibility of a Label Text
        /// </summary>
        private delegate void ChangeLabelTextPropertyDelegate(string text, Label label);

        /// <summary>
        /// Returns the visible value of a control
        /// </summary>
        private delegate bool GetControlVisiblePropertyDelegate(Control control);




        /// <summary>
        /// Search Public Contacts
        /// </summary>
        private delegate void SearchPublicContactsDelegate();

        /// <summary>
        ///  Search Outlook Contacts
        /// </summary>
        private delegate void ProcessSearchOutlookContactDelegate(EventArgs e);

        /// <summary>
        ///  Search Private Contacts
        /// </summary>
        private delegate void SearchPrivateContactsDelegate(string textToSearch);


        #endregion
    }

    /// <summary>
    /// Resizes the event arguments.
    /// </summary>
    /// <since>V3.0.0.068</since>
    public class ResizeEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so the resize type is fixed when the event is raised and handlers cannot
        /// change it for later subscribers.
        /// </summary>
        private readonly ResizeType m_eResizeType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResizeEventArgs"/> class.
        /// </summary>
        /// <param name="resizeType">Type of the resize.</param>
        /// <since>V3.0.0.068</since>
        public ResizeEventArgs(ResizeType resizeType)
        { m_eResizeType = resizeType; }

        /// <summary>
        /// Gets the resize.
        /// </summary>
        /// <value>The resize type.</value>
        /// <since>V3.0.0.068</since>
        public ResizeType Resize
        { get { return m_eResizeType; } }
    }
}
