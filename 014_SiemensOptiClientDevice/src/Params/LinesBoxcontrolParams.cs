/*
 * Stores the user-specific display settings of a lines box control and signals when they change.
 * The two display modes and the icon theme raise their own event from the setter, and only when
 * the new value differs, so setting the same value twice raises nothing. The invisible-lines list
 * has no setter and is edited in place, so the class cannot see those edits; callers must call
 * FireVisibleInLinesChangedEvent after changing it. The visibility flag raises no event.
 */
using System;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Device.Params
{
    public class LinesBoxcontrolParams
    {
        #region private fields

        private bool m_lineBoxControlVisible;
        private List<string> m_listInvisibleLines = new List<string>();
        private LineDisplayMode m_LineDisplayModeNotDocked;
        /// <summary>
        /// Docked lines default to Small, while the not-docked mode and the icon theme start at
        /// their enum defaults.
        /// </summary>
        private LineDisplayMode m_LineDisplayModeDocked = LineDisplayMode.Small;
        private LineStateIconTheme m_lineStateIconTheme;
        #endregion  //private fields

        #region events
        public event EventHandler LineStateIconThemeChanged;
        /// <summary>
        /// Raised only by FireVisibleInLinesChangedEvent, never by edits to the list itself.
        /// </summary>
        public event EventHandler InVisibleLinesChanged;
        /// <summary>
        /// Event wird ausgelöst, wenn die Eigenschaft LineDisplayModeNotDocked geändert wird!
        /// </summary>
        public event EventHandler LineDisplayModeNotDockedChanged;
        /// <summary>
        /// Event wird ausgelöst, wenn die Eigenschaft LineDisplayModeDocked geändert wird!
        /// </summary>
        public event EventHandler LineDisplayModeDockedChanged;
        #endregion //events
        #region properties

        [Serialize(StorageRelevancy.UserSpecific)]
        public bool LineBoxControlVisible
        {
            get { return m_lineBoxControlVisible; }
            // Plain setter with no change event, unlike the other settings.
            set { m_lineBoxControlVisible = value; }
        }

        [Serialize(StorageRelevancy.UserSpecific)]
        public List<string> InvisibleLines
        {
            get { return m_listInvisibleLines; }
        }

        public void FireVisibleInLinesChangedEvent()
        {
            // The null check avoids a NullReferenceException when nothing is subscribed.
            if (InVisibleLinesChanged != null)
            {
                InVisibleLinesChanged(this, new EventArgs());
            }
        }

        [Serialize(StorageRelevancy.UserSpecific)]
        public LineDisplayMode LineDisplayModeNotDocked
        {
            get { return m_LineDisplayModeNotDocked; }
            set
            {
                // Returning early on an equal value stops a repeated assignment of the same mode
                // from notifying listeners.
                if (m_LineDisplayModeNotDocked == value)
                {
                    return;
                }
                m_LineDisplayModeNotDocked = value;
                if (LineDisplayModeNotDockedChanged != null)
                {
                    LineDisplayModeNotDockedChanged(this, new EventArgs());
                }
            }
        }

        [Serialize(StorageRelevancy.UserSpecific)]
        public LineDisplayMode LineDisplayModeDocked
        {
            get { return m_LineDisplayModeDocked; }
            set
            {
                if (m_LineDisplayModeDocked == value)
                {
                    return;
                }
                m_LineDisplayModeDocked = value;
                if (LineDisplayModeDockedChanged != null)
                {
                    LineDisplayModeDockedChanged(this, new EventArgs());
                }
            }
        }

        [Serialize(StorageRelevancy.UserSpecific)]
        public LineStateIconTheme LineStateIconTheme
        {
            get { return m_lineStateIconTheme; }
            set
            {
                // Uses the same equal-value guard as the display modes, so the theme event fires
                // only on a real change.
                if (m_lineStateIconTheme == value)
                {
                    return;
                }
                m_lineStateIconTheme = value;
                if (LineStateIconThemeChanged != null)
                {
                    LineStateIconThemeChanged(this, new EventArgs());
                }
            }
        }
        #endregion //properties
    }
}
