// Stand-in for Infragistics.Win.UltraWinToolbars (a vendor library that is not served): a toolbars
// manager keeps the tools by key; popup menus and ribbon groups list tools of their manager by
// key; a state button keeps its checked state, reports each change of it and raises ToolClick
// when it is set. The shared properties (caption, tooltip, enabled, visible, images) are kept for
// whoever shows the tools; the stand-in itself draws nothing. Only the members the client's code
// calls.
using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class ToolClickEventArgs : EventArgs
    {
        private readonly ToolBase m_tool;

        public ToolClickEventArgs(ToolBase tool)
        {
            m_tool = tool;
        }

        public ToolBase Tool
        {
            get { return m_tool; }
        }
    }

    /// <summary>
    /// The images of a tool for each place it can stand.
    /// </summary>
    public class ToolAppearances
    {
        private readonly Appearance m_appearance = new Appearance();
        private readonly Appearance m_appearanceOnMenu = new Appearance();
        private readonly Appearance m_appearanceOnRibbonGroup = new Appearance();
        private readonly Appearance m_appearanceOnToolbar = new Appearance();

        public Appearance Appearance { get { return m_appearance; } }

        public Appearance AppearanceOnMenu { get { return m_appearanceOnMenu; } }

        public Appearance AppearanceOnRibbonGroup { get { return m_appearanceOnRibbonGroup; } }

        public Appearance AppearanceOnToolbar { get { return m_appearanceOnToolbar; } }
    }

    /// <summary>
    /// Properties a tool has wherever it is placed.
    /// </summary>
    public class SharedProps
    {
        private readonly ToolAppearances m_appearancesLarge = new ToolAppearances();
        private readonly ToolAppearances m_appearancesSmall = new ToolAppearances();

        public SharedProps()
        {
            Enabled = true;
            Visible = true;
        }

        public string Caption { get; set; }

        public string ToolTipText { get; set; }

        public string ToolTipTitle { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public ToolAppearances AppearancesLarge { get { return m_appearancesLarge; } }

        public ToolAppearances AppearancesSmall { get { return m_appearancesSmall; } }
    }

    /// <summary>
    /// Properties of a tool in one menu or group.
    /// </summary>
    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
    }

    /// <summary>
    /// A tool, owned by the toolbars manager it was added to.
    /// </summary>
    public abstract class ToolBase : KeyedSubObjectBase
    {
        private readonly SharedProps m_sharedProps = new SharedProps();
        private readonly InstanceProps m_instanceProps = new InstanceProps();
        private object m_owner;

        public event ToolClickEventHandler ToolClick;

        protected ToolBase(string key) : base(key)
        {
        }

        public SharedProps SharedProps { get { return m_sharedProps; } }

        public InstanceProps InstanceProps { get { return m_instanceProps; } }

        public object Owner { get { return m_owner; } }

        public bool OwnerIsToolbarsManager { get { return m_owner is UltraToolbarsManager; } }

        public bool OwnerIsRibbonGroup { get { return m_owner is RibbonGroup; } }

        public RibbonGroup OwningRibbonGroup { get { return m_owner as RibbonGroup; } }

        /// <summary>
        /// The manager that holds this tool, directly or through its ribbon group.
        /// </summary>
        internal UltraToolbarsManager ToolbarsManager
        {
            get { return OwnerIsRibbonGroup ? OwningRibbonGroup.ToolbarsManager : m_owner as UltraToolbarsManager; }
        }

        internal void AddedTo(KeyedSubObjectsCollectionBase collection, object owner)
        {
            m_owner = owner;
            OnAddedToCollection(collection);
        }

        internal void RemovedFrom(object owner)
        {
            if (m_owner == owner)
            {
                m_owner = null;
            }
        }

        protected virtual void OnAddedToCollection(KeyedSubObjectsCollectionBase collection)
        {
        }

        protected virtual void OnObjectPropChanged(PropChangeInfo propChange)
        {
        }

        protected void RaiseToolClick()
        {
            ToolClickEventHandler handler = ToolClick;
            if (handler != null)
            {
                handler(this, new ToolClickEventArgs(this));
            }
        }

        /// <summary>
        /// Reports the change of the named property to the tool.
        /// </summary>
        protected void NotifyPropChange(string sPropId)
        {
            OnObjectPropChanged(new PropChangeInfo(sPropId));
        }
    }

    /// <summary>
    /// A button that stays pressed (Checked) until it is clicked again. Setting Checked to a new
    /// value reports the change and raises ToolClick; InitializeChecked does neither.
    /// </summary>
    public class StateButtonTool : ToolBase
    {
        private bool m_bChecked;

        public StateButtonTool(string key) : base(key)
        {
        }

        public bool Checked
        {
            get { return m_bChecked; }
            set
            {
                if (m_bChecked == value)
                {
                    return;
                }
                m_bChecked = value;
                NotifyPropChange("Checked");
                RaiseToolClick();
            }
        }

        public void InitializeChecked(bool bChecked)
        {
            m_bChecked = bChecked;
        }
    }

    /// <summary>
    /// A menu of tools of its manager; it shows as checked when Checked is set.
    /// </summary>
    public class PopupMenuTool : ToolBase
    {
        private readonly ToolsCollection m_tools;
        private bool m_bChecked;

        public PopupMenuTool(string key) : base(key)
        {
            m_tools = new ToolsCollection(this);
        }

        public ToolsCollection Tools { get { return m_tools; } }

        public bool Checked
        {
            get { return m_bChecked; }
            set
            {
                if (m_bChecked == value)
                {
                    return;
                }
                m_bChecked = value;
                NotifyPropChange("Checked");
            }
        }
    }

    /// <summary>
    /// Tools kept by key.
    /// </summary>
    public abstract class ToolsCollectionBase : KeyedSubObjectsCollectionBase
    {
        public ToolBase this[string key]
        {
            get { return (ToolBase)GetItem(key); }
        }

        public virtual void Remove(ToolBase tool)
        {
            InternalRemove(tool);
        }
    }

    /// <summary>
    /// The tools a manager holds; adding one makes the manager its owner.
    /// </summary>
    public class RootToolsCollection : ToolsCollectionBase
    {
        private readonly UltraToolbarsManager m_manager;

        internal RootToolsCollection(UltraToolbarsManager manager)
        {
            m_manager = manager;
        }

        public void Add(ToolBase tool)
        {
            InternalAdd(tool);
            tool.AddedTo(this, m_manager);
        }

        public override void Remove(ToolBase tool)
        {
            if (InternalRemove(tool))
            {
                tool.RemovedFrom(m_manager);
            }
        }
    }

    /// <summary>
    /// The tools of a menu or ribbon group: tools of the manager, placed by their key.
    /// </summary>
    public class ToolsCollection : ToolsCollectionBase
    {
        private readonly object m_owner;

        internal ToolsCollection(object owner)
        {
            m_owner = owner;
        }

        public ToolBase AddTool(string key)
        {
            UltraToolbarsManager manager = m_owner is RibbonGroup ? ((RibbonGroup)m_owner).ToolbarsManager : ((ToolBase)m_owner).ToolbarsManager;
            ToolBase tool = manager == null ? null : manager.Tools[key];
            if (tool == null)
            {
                throw new ArgumentException("No tool with the key in the toolbars manager: " + key);
            }
            InternalAdd(tool);
            return tool;
        }
    }

    public class RibbonGroupSettings
    {
        private readonly Appearance m_collapsedAppearance = new Appearance();

        public Appearance CollapsedAppearance { get { return m_collapsedAppearance; } }
    }

    /// <summary>
    /// A group of tools on a ribbon tab.
    /// </summary>
    public class RibbonGroup : KeyedSubObjectBase
    {
        private readonly ToolsCollection m_tools;
        private readonly RibbonGroupSettings m_settings = new RibbonGroupSettings();
        private RibbonGroupCollection m_parentCollection;

        public RibbonGroup(string key) : base(key)
        {
            m_tools = new ToolsCollection(this);
            Visible = true;
        }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        public RibbonGroupSettings Settings { get { return m_settings; } }

        public ToolsCollection Tools { get { return m_tools; } }

        public RibbonGroupCollection ParentCollection { get { return m_parentCollection; } }

        internal UltraToolbarsManager ToolbarsManager
        {
            get { return m_parentCollection == null ? null : m_parentCollection.Tab.Ribbon.ToolbarsManager; }
        }

        internal void AddedTo(RibbonGroupCollection collection)
        {
            m_parentCollection = collection;
            OnAddedToCollection(collection);
        }

        protected virtual void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
        }
    }

    /// <summary>
    /// The groups of a ribbon tab.
    /// </summary>
    public class RibbonGroupCollection : KeyedSubObjectsCollectionBase
    {
        private readonly RibbonTab m_tab;

        internal RibbonGroupCollection(RibbonTab tab)
        {
            m_tab = tab;
        }

        public RibbonTab Tab { get { return m_tab; } }

        public void Add(RibbonGroup group)
        {
            InternalAdd(group);
            group.AddedTo(this);
        }
    }

    public class RibbonTab : KeyedSubObjectBase
    {
        private readonly Ribbon m_ribbon;
        private readonly RibbonGroupCollection m_groups;

        internal RibbonTab(Ribbon ribbon, string key) : base(key)
        {
            m_ribbon = ribbon;
            m_groups = new RibbonGroupCollection(this);
        }

        public Ribbon Ribbon { get { return m_ribbon; } }

        public RibbonGroupCollection Groups { get { return m_groups; } }
    }

    /// <summary>
    /// The ribbon of a toolbars manager; AddTab adds a tab to put groups on.
    /// </summary>
    public class Ribbon
    {
        private readonly UltraToolbarsManager m_manager;

        internal Ribbon(UltraToolbarsManager manager)
        {
            m_manager = manager;
        }

        public UltraToolbarsManager ToolbarsManager { get { return m_manager; } }

        public RibbonTab AddTab(string key)
        {
            return new RibbonTab(this, key);
        }
    }

    /// <summary>
    /// Holds the tools of a form and its ribbon.
    /// </summary>
    public class UltraToolbarsManager : Component
    {
        private readonly RootToolsCollection m_tools;
        private readonly Ribbon m_ribbon;

        public UltraToolbarsManager()
        {
            m_tools = new RootToolsCollection(this);
            m_ribbon = new Ribbon(this);
        }

        public RootToolsCollection Tools { get { return m_tools; } }

        public Ribbon Ribbon { get { return m_ribbon; } }
    }
}
