/*
 * Keeps the set of UCGroup objects keyed by group id and notifies subscribers when groups are
 * added, replaced, removed or cleared. The dictionary doubles as the lock. Groups copies its
 * values under the lock and sorts the copy by DisplayName outside it. Add, update, remove and
 * clear raise their events while the lock is held, each through a helper that reports and swallows
 * handler exceptions. RemoveNotification is separate: it touches no stored group and only forwards
 * an id to its own event.
 */
using System;
using System.Collections.Generic;

namespace Siemens.OptiClient.Base.Contacts
{
    public class UCGroupCollection
    {
        /// <summary>
        /// Returns a new array on each call, ordered by the culture-sensitive String.Compare of
        /// DisplayName, so "Alpha" comes before "beta". The sort runs after the lock is released,
        /// which keeps the lock hold short.
        /// </summary>
        public UCGroup[] Groups
        {
            get
            {
                List<UCGroup> colUcGroups;
                lock (m_dictUcGroups)
                {
                    colUcGroups = new List<UCGroup>(m_dictUcGroups.Values);
                }
                colUcGroups.Sort(new UCGroupComparer());
                return colUcGroups.ToArray();
            }
        }

        public void AddUCGroup(UCGroup group)
        {
            // Groups with a null or empty GroupId are ignored. If the id already exists, the first
            // group is kept and nothing is raised.
            if ((group != null) && !String.IsNullOrEmpty(group.GroupId))
            {
                lock(m_dictUcGroups)
                {
                    if (!m_dictUcGroups.ContainsKey(group.GroupId))
                    {
                        m_dictUcGroups.Add(group.GroupId, group);
                        OnGroupAdded(group);
                    }
                }
            }
        }

        /// <summary>
        /// A null, empty or unknown id changes nothing and raises no GroupRemoved.
        /// </summary>
        public void RemoveUCGroup(string groupId)
        {
            if (!String.IsNullOrEmpty(groupId))
            {
                lock (m_dictUcGroups)
                {
                    if (m_dictUcGroups.ContainsKey(groupId))
                    {
                        UCGroup group = m_dictUcGroups[groupId];
                        m_dictUcGroups.Remove(groupId);
                        OnGroupRemoved(group);
                    }
                }
            }
        }

        public void RemoveUCGroup(UCGroup group)
        {
            if (group != null)
            {
                RemoveUCGroup(group.GroupId);
            }
        }

        /// <summary>
        /// Only raises RemoveNotificationEvent, and the stored groups are left as they are. An
        /// empty string passes this check but then fails the UCGroup constructor, and
        /// OnRemoveNotification reports that exception.
        /// </summary>
        public void RemoveNotification(string group)
        {
            if (group != null)
            {
                OnRemoveNotification(group);
            }
        }

        /// <summary>
        /// Replaces an existing entry with the same id and raises GroupChanged. A new id falls back
        /// to AddUCGroup, which raises GroupAdded instead.
        /// </summary>
        public void UpdateUCGroup(UCGroup group)
        {
            if ((group != null) && !String.IsNullOrEmpty(group.GroupId))
            {
                lock (m_dictUcGroups)
                {
                    if (m_dictUcGroups.ContainsKey(group.GroupId))
                    {
                        m_dictUcGroups[group.GroupId] = group;
                        OnGroupChanged(group);
                    }
                    else
                    {
                        // AddUCGroup takes the same lock again, which works because Monitor locks
                        // are re-entrant on the owning thread.
                        AddUCGroup(group);
                    }
                }
            }
        }

        /// <summary>
        /// Raises GroupRemoved for each stored group before the dictionary is emptied, so a handler
        /// calling GetGroup on this thread still finds the group.
        /// </summary>
        public void Clear()
        {
            lock (m_dictUcGroups)
            {
                foreach (UCGroup group in m_dictUcGroups.Values)
                {
                    OnGroupRemoved(group);
                }
                m_dictUcGroups.Clear();
            }
        }

        /// <summary>
        /// Returns null for a null, empty or unknown id.
        /// </summary>
        public UCGroup GetGroup(string groupId)
        {
            if (!String.IsNullOrEmpty(groupId))
            {
                lock (m_dictUcGroups)
                {
                    if (m_dictUcGroups.ContainsKey(groupId))
                    {
                        return m_dictUcGroups[groupId];
                    }
                }
            }
            return null;
        }

        public event UCGroupEventHandler GroupAdded;
        public event UCGroupEventHandler GroupChanged; 
        public event UCGroupEventHandler GroupRemoved;
        public event UCGroupEventHandler RemoveNotificationEvent;

        private void OnGroupAdded(UCGroup group)
        {
            if (GroupAdded != null)
            {
                try
                {
                    GroupAdded(this, new UCGroupEventArgs(group));
                }
                catch (Exception ex)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        private void OnGroupChanged(UCGroup group)
        {
            if (GroupChanged != null)
            {
                try
                {
                    GroupChanged(this, new UCGroupEventArgs(group));
                }
                catch (Exception ex)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        private void OnGroupRemoved(UCGroup group)
        {
            if (GroupRemoved != null)
            {
                try
                {
                    GroupRemoved(this, new UCGroupEventArgs(group));
                }
                catch (Exception ex)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        private void OnRemoveNotification(string groupId)
        {
            if (RemoveNotificationEvent != null)
            {
                try
                {
                    // The event carries a new UCGroup that uses the id as both id and display
                    // name, not any stored instance.
                    var group = new UCGroup(groupId, groupId);
                    RemoveNotificationEvent(this, new UCGroupEventArgs(group));
                }
                catch (Exception ex)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Keyed by GroupId, and also the lock object for every member access.
        /// </summary>
        private readonly Dictionary<string, UCGroup> m_dictUcGroups = new Dictionary<string, UCGroup>();
        
        /// <summary>
        /// Orders nulls first, then sorts by DisplayName. Identical references compare equal
        /// without reading their names.
        /// </summary>
        private class UCGroupComparer : Comparer<UCGroup>
        {
            public override int Compare(UCGroup x, UCGroup y)
            {
                if (Object.ReferenceEquals(x, y))
                {
                    return 0;
                }
                if (x == null)
                {
                    return -1;
                }
                if (y == null)
                {
                    return 1;
                }

                return String.Compare(x.DisplayName, y.DisplayName);
            }
        }
    }
}
