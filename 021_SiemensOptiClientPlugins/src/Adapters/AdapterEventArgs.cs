/*
 * Event data that carries one Adapter instance. The adapter is set in the constructor and can only
 * be read afterwards.
 */
using System;

namespace Siemens.OptiClient.Plugins.Adapters
{
    public class AdapterEventArgs : EventArgs
    {
        private Adapter m_adapter;

        public AdapterEventArgs(Adapter adapter)
        {
            m_adapter = adapter;
        }

        public Adapter Adapter { get { return m_adapter; } }
    }
}
