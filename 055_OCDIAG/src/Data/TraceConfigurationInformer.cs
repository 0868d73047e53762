/*
 * Passes trace-configuration events out to every registered UI item. There is one shared instance,
 * created on first use. Each broadcast method loops over the items in the order they were added
 * and calls the method of the same name on each. Items can only be added, never removed, so each
 * one stays subscribed for as long as the instance lives.
 */
using System.Collections.Generic;
using OCDIAG.Forms;

namespace OCDIAG.Data
{
    /// <summary>
    /// Summary description for TraceConfigurationInformer.
    /// </summary>
    internal class TraceConfigurationInformer
    {
        private static TraceConfigurationInformer INSTANCE = null;
        private List<ITraceConfigUI> traceList = null;

        /// <summary>
        /// Creates the instance lazily without any locking, so the first call should come from a
        /// single thread.
        /// </summary>
        public static TraceConfigurationInformer getInstance()
        {
            if (INSTANCE == null) INSTANCE = new TraceConfigurationInformer();

            return INSTANCE;
        }

        private TraceConfigurationInformer()
        {
            traceList = new List<ITraceConfigUI>();
        }

        /// <summary>
        /// Nothing prevents duplicates. An item added twice receives every broadcast twice.
        /// </summary>
        public void add(ITraceConfigUI item)
        {
            traceList.Add(item);
        }

        public void refreshContent()
        {
            foreach (ITraceConfigUI item in traceList)
            {
                item.refreshContent();
            }
        }

        /// <summary>
        /// Both branches do the same thing: they pass the flag on to every item.
        /// </summary>
        public void traceOnOff(bool on)
        {
            if (on)
            {
                foreach (ITraceConfigUI item in traceList)
                {
                    item.traceOnOff(true);
                }
            }
            else
            {
                foreach (ITraceConfigUI item in traceList)
                {
                    item.traceOnOff(false);
                }
            }
        }

        public void setDefaultTraceSettings()
        {
            foreach (ITraceConfigUI item in traceList)
            {
                item.setDefaultTraceSettings();
            }
        }

        public void adjustTraceSettings()
        {
            foreach (ITraceConfigUI item in traceList)
            {
                item.adjustTraceSettings();
            }
        }

        public void traceRootChanged()
        {
            foreach (ITraceConfigUI item in traceList)
            {
                item.traceRootChanged();
            }
        }
    }
}
