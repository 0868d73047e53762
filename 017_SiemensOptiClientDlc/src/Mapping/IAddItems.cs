using System.Collections;
using System.Xml;

namespace Siemens.OptiClient.Dlc.Mapping
{
    /// <summary>
    /// Reader of one kind of mapping node.
    /// </summary>
    public interface IAddItems
    {
        /// <summary>
        /// Adds the items of a supported node to the list; returns their number, or -1 if the node
        /// is not supported.
        /// </summary>
        int AddItems(ArrayList itemList, XmlNode node);
    }
}
