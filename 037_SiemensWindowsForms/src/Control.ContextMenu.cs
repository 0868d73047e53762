using System;

namespace Siemens.Windows.Forms
{
    /// <summary>Represents a context menu.</summary>
    /// <remarks>
    /// This ContextMenu can be reused to show at any other location, 
    /// but not at the same time twice, but needs to be finally closed with OnClosed.
    /// </remarks>
    public class ContextMenu : System.Windows.Forms.ContextMenu
    {
        /// <summary>
        /// Static, so one menu is recorded across all instances; a later Show replaces whatever was
        /// recorded.
        /// </summary>
        private static ContextMenu _currentContextMenu;

        protected override void OnPopup(EventArgs e)
        {
            base.OnPopup(e);
        }

        protected override void OnCollapse(EventArgs e)
        {
            base.OnCollapse(e);
        }

        protected virtual void OnClosed()
        {
            // Clears the record unconditionally, even when another menu is the current one.
            _currentContextMenu = null;
        }

        /// <summary>
        /// Displays the context menu at the specified position, relative to the control. (see base).
        /// Set the current ContextMenu to null when 
        /// logically closed (otherwise proper reopening is not possible).
        /// </summary>
        public new void Show(System.Windows.Forms.Control control, System.Drawing.Point pos)
        {
            // Set before base.Show so code running while the menu is displayed can find it through
            // CurrentContextMenu.
            _currentContextMenu = this;
            base.Show(control, pos);
            // Cleared once base.Show returns, so the record is non-null only during the display
            // call.
            _currentContextMenu = null;
        }

        /// <summary>
        /// Displays the context menu at the specified position, relative to the control. (see base).
        /// Set the current ContextMenu to null when 
        /// logically closed (otherwise proper reopening is not possible).
        /// </summary>
        public new void Show(System.Windows.Forms.Control control, System.Drawing.Point pos,
            System.Windows.Forms.LeftRightAlignment alignment)
        {
            _currentContextMenu = this;
            base.Show(control, pos, alignment);
            _currentContextMenu = null;
        }

        /// <summary>
        /// Null when no Show call is in progress.
        /// </summary>
        public static ContextMenu CurrentContextMenu
        {
            get
            {
                return _currentContextMenu;
            }
        }
    }
}
