/*
 * A collection of toolbar controls that holds each instance at most once. After each change to the
 * inner list it raises Added or Removed with the given reason. Adding a toolbar that is already
 * present, or removing one that is absent, returns without raising any event.
 */
using System;
using System.Collections.Generic;
using Siemens.Collections;

namespace Siemens.OptiClient.Plugins.Controls
{
    public class ToolBarControlCollection : ThreadSafeCollection
    {
        public event ToolBarControlEventHandler Added;
        public event ToolBarControlEventHandler Removed;

        public ToolBarControlCollection()
            : base()
        {
            //This is intentionally empty.
        }

        public void Add(ToolBarControl toolBarControl, PluginControlReason pluginControlReason, AttachMode attachMode)
        {
            // Contains relies on InnerList.Contains, so equality decides what counts as a
            // duplicate. A toolbar that is already present is neither added nor announced again.
            if (Contains(toolBarControl))
                return;
            InnerList.Add(toolBarControl);
            OnAdded(new ToolBarControlEventArgs(toolBarControl, pluginControlReason));
        }

        public void Remove(ToolBarControl toolBarControl, PluginControlReason pluginControlReason)
        {
            if (!Contains(toolBarControl))
                return;
            InnerList.Remove(toolBarControl);
            OnRemoved(new ToolBarControlEventArgs(toolBarControl, pluginControlReason));
            
        }

        public bool Contains(ToolBarControl toolBarControl)
        {
            return InnerList.Contains(toolBarControl);
        }

        /// <summary>
        /// Raised after the toolbar is already in InnerList. The method is virtual, so subclasses
        /// can hook additions.
        /// </summary>
        protected virtual void OnAdded(ToolBarControlEventArgs toolBarControlEventArgs)
        {
            if (Added != null)
                Added(this, toolBarControlEventArgs);
        }

        protected virtual void OnRemoved(ToolBarControlEventArgs toolBarControlEventArgs)
        {
            if (Removed != null)
                Removed(this, toolBarControlEventArgs);
        }
    }
}
