using System.Collections.Generic;
using System.Runtime.InteropServices;
using Siemens.OptiClient.Dlc.Utils;

namespace Siemens.OptiClient.Dlc.Mapping
{
    /// <summary>
    /// A set of mapped items.
    /// </summary>
    [ComVisible(false)]
    public class ItemDataBase
    {
        internal TraceWrapper tw = new TraceWrapper("DLCMAP");

        /// <summary>
        /// The items of this set.
        /// </summary>
        public List<MapItem> mapItems = new List<MapItem>();

        public ItemDataBase()
        {
        }
    }
}
