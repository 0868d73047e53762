using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Forms
{
    /// <summary>
    /// Represents an extended Windows shortcut menu with a minimum width for its items.
    /// </summary>
    public class ContextMenu : System.Windows.Forms.ContextMenu
    {
        #region Variables

        private MenuItemBorder menuItemBorder = new MenuItemBorder();
        /// <summary>
        /// Zero means no minimum. MenuItem.OnMeasureItem reads this value by reflection through the
        /// "MinimumWidth" property name, so renaming the property silently drops the minimum.
        /// </summary>
        private int m_iMinimumWidth = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// A Constructor for the ContextMenu Class in the Forms Namespace.
        /// This constructor initializes a new instance of the contextmenu class.
        /// </summary>
        public ContextMenu()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set the MinimumWidth
        /// </summary>
        public int MinimumWidth
        {
            get
            {
                return m_iMinimumWidth;
            }
            set
            {
                m_iMinimumWidth = value;
            }
        }

        #endregion

        #region DllImport

        [DllImport("user32.dll")]
        private static extern bool SetMenuItemInfoA(int hMenu, int uItem,
                                                                bool bByPosition,
                                        ref ContextMenu.MENUITEMINFOA k_Info);
        [DllImport("user32.dll")]
        private static extern int GetSubMenu(int hMenu, int nPos);

        /// <summary>
        /// Fields are marshalled in declaration order, so their order and sizes must match the
        /// native MENUITEMINFOA layout. cbSize must hold the size of this struct.
        /// </summary>
        private struct MENUITEMINFOA
        {
            public int cbSize;

            public int fMask;
            public int fType;
            public int fState;
            public int wID;
            public int hSubMenu;
            public int hbmpChecked;
            public int hbmpUnchecked;
            public int dwItemData;
            [MarshalAs(UnmanagedType.LPStr)]
            public String dwTypeData;
            public int cch;
        }

        #endregion
    }
}
