using System;
using System.Collections.Generic;
using Siemens.OptiClient.Serialization;
using System.Collections;
using System.Windows.Forms;
using Siemens.OptiClient.Common;

using System.Runtime.Versioning;

namespace Siemens.OptiClient.Plugins.Adapters
{
    public delegate void AdapterEventHandler(object sender, AdapterEventArgs e);

    public class AdapterPluginsManager : PluginManager, ICollection, IEnumerable
    {
        private void InitializeComponent()
        { }

        /// <summary>
        /// The constructor is protected, so instances are made only through this factory or by a
        /// subclass.
        /// </summary>
        public static AdapterPluginsManager Create()
        {
            return new AdapterPluginsManager();
        }

        protected AdapterPluginsManager()
            : base()
        { 
            InitializeComponent(); 
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public void DestroyAdapter(Adapter adapter)
        {
            this.DestroyPlugin(adapter);
        }

        /// <summary>
        /// Returns null if the created plugin is not an Adapter.
        /// </summary>
        public Adapter CreateAdapter(Parameter param, PluginType type)
        {
            Plugin plugin = CreatePlugin(type, param, new object[0]);
            return plugin as Adapter;
        }

        /// <summary>
        /// Check if the collection contains the given adapter instance.
        /// </summary>
        /// <param name="adapter"></param>
        /// <returns></returns>
        public bool Contains(Adapter adapter)
        {
            // The foreach casts each item to Adapter, so an item that is not an Adapter throws
            // InvalidCastException. Items are compared by reference.
            foreach (Adapter a in this)
                if (a == adapter)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns true if at least one adapter of the given type is present.
        /// </summary>
        public bool Contains(PluginType pluginType)
        {
            foreach (Adapter a in this)
                if (a.Type == pluginType)
                    return true;
            return false;
        }

        #region ICollection Members

        /// <summary>
        /// Indicates whether the <see cref="PluginsCollection"/>  is synchronized in a thread-safe manner.
        /// </summary>
        /// <remarks>
        /// For details about thread synchronization support see the topic 
        /// <a href="DevelopingOptiClient.chm::/ManagedUI/PlugIns/Threading/PluginsManager/MethodSupport.htm">
        /// Method support in respect of thread synchronization</a>.
        /// </remarks>
        public bool IsSynchronized
        {
            get { return PluginsCollection.IsSynchronized; }
        }

        /// <summary>
        /// Returns the number of <see cref="Adapter"/> s in <see cref="AdapterPluginsManager"/>.
        /// </summary>
        public int Count
        {
            get { return PluginsCollection.Count; }
        }

        ///<summary>
        ///Copies the entire collection into an existing array.
        ///</summary>
        ///
        ///<param name="array">The existing one-dimensional array that is the destination of the elements copied. The array must have zero-based indexing.</param>
        ///<param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(Array array, int index)
        {
            PluginsCollection.CopyTo(array, index);
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        /// <remarks>
        /// This is the reference object and/or property the calling wrapper shall use to
        /// synchronize access to the collection.
        /// </remarks>
        public object SyncRoot
        {
            get { return PluginsCollection.SyncRoot; }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Initializes an enumerator object which can be used to step through all
        /// <see cref="Adapter"/> s within the <see cref="AdapterPluginsManager"/>.
        /// </summary>
        /// <remarks>
        /// For details about thread synchronization support see the topic 
        /// <a href="DevelopingOptiClient.chm::/ManagedUI/PlugIns/Threading/PluginsManager/MethodSupport.htm">
        /// Method support in respect of thread synchronization</a>.
        /// </remarks>
        public IEnumerator GetEnumerator()
        {
            // The enumerator comes straight from PluginsCollection, so the notes on thread
            // synchronization above apply to it.
            return PluginsCollection.GetEnumerator();
        }

        #endregion
    }
}
