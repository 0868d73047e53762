using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Siemens.OptiClient.Dlc.Mapping
{
    /// <summary>
    /// A set of password items.
    /// </summary>
    [ComVisible(false)]
    public class ItemDataPassword : ItemDataBase
    {
        public ItemDataPassword()
        {
        }

        /// <summary>
        /// The password items, which are the map items of this set.
        /// </summary>
        protected List<MapItem> passwordItems
        {
            get { return mapItems; }
        }
    }
}
