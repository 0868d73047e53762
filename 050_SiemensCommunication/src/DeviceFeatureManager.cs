/*
 * Keeps the features of the device in a list, each feature at most once. Add points the feature's
 * _deviceFeatureManager at this manager and Remove sets it back to null. DeviceFeature.Invoke goes
 * through that field to InvokeFeature and then to OnFeatureInvoked. OnFeatureInvoked is empty
 * here, so invoking a feature does nothing unless a subclass overrides it. A feature that was
 * never added, or has been removed, does nothing when invoked.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Communication
{
    /// <summary>
    /// The features of the user's device, found by id.
    /// </summary>
    public class DeviceFeatureManager
    {
        /// <summary>
        /// The list is also the lock for every access; Features returns a copy of it.
        /// </summary>
        private List<DeviceFeature> _features = new List<DeviceFeature>();

        public event EventHandler<DeviceFeatureEventArgs> FeatureAdded;
        public event EventHandler<DeviceFeatureEventArgs> FeatureRemoved;

        /// <summary>
        /// The feature with the id, null if there is none.
        /// </summary>
        public DeviceFeature this[string id]
        {
            get
            {
                lock (_features)
                    return _features.Find(delegate(DeviceFeature feature) { return feature.Id == id; });
            }
        }

        public DeviceFeature[] Features
        {
            get
            {
                lock (_features)
                    return _features.ToArray();
            }
        }

        public virtual void Add(DeviceFeature item)
        {
            if (item == null)
                return;

            lock (_features)
            {
                // A null or already held feature leaves the list unchanged and raises no
                // FeatureAdded.
                if (_features.Contains(item))
                    return;
                _features.Add(item);
            }
            // This overwrites any earlier manager. A feature added to a second manager is then
            // invoked through this one, while the first manager still lists it.
            item._deviceFeatureManager = this;
            if (FeatureAdded != null)
                FeatureAdded(this, new DeviceFeatureEventArgs(item));
        }

        public virtual void Remove(DeviceFeature item)
        {
            lock (_features)
            {
                if (item == null || !_features.Remove(item))
                    return;
            }
            // Cleared before FeatureRemoved, so handlers already see the feature detached and its
            // Invoke doing nothing.
            item._deviceFeatureManager = null;
            if (FeatureRemoved != null)
                FeatureRemoved(this, new DeviceFeatureEventArgs(item));
        }

        /// <summary>
        /// The internal entry point for DeviceFeature.Invoke; it passes the feature to the
        /// overridable hook.
        /// </summary>
        internal void InvokeFeature(DeviceFeature item)
        {
            OnFeatureInvoked(item);
        }

        /// <summary>
        /// A feature of this manager was invoked; the provider's manager carries it out.
        /// </summary>
        protected virtual void OnFeatureInvoked(DeviceFeature item)
        {
        }
    }
}
