using Siemens.OptiClient.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace Siemens.OptiClient.Dlc.Mapping
{
	// This class implements the IAddItems interface.
	[ComVisible(false)]
	public class ItemControlerPassword : ItemDataPassword, IAddItems
	{
		const string xmlNodeName = "passwordItems";
		const string xmlItemNodeName = "dlsItem";

		public	ItemControlerPassword():base()
		{
		}

        /// <summary>
        /// adds items of the node's children to the ItemList
        /// returns:  
        ///     the number of the Items added, if the node is supported
        ///     -1 - if the node is not supported
        /// </summary>
        /// <param name="itemList">list to extend</param>
        /// <param name="node">node content supported by this reader</param>
        /// <returns> the number of items from the node</returns>
        public int AddItems(ArrayList itemList, XmlNode node) 
        {
            int iRet = -1;

            if( node == null ) 
            {
                tw.TW("node = null");
                throw new ArgumentNullException( "addItems node is null" );
            }

            // Any other node name returns -1 and leaves itemList untouched.
            if( node.Name == xmlNodeName )  // server valida node name
            {
                // One password set per call; every matching child becomes a MapItem in it.
                ItemDataPassword device = new ItemDataPassword();
                iRet = 0;
                if( node.HasChildNodes ) 
                {
                    foreach( XmlNode n in node.ChildNodes ) 
                    {
                        // Children with other names, including comments and whitespace nodes, are
                        // skipped and not counted.
                        if( n != null && n.Name == xmlItemNodeName ) 
                        {
                            if( n.InnerText != null ) 
                            {
                                iRet++;
                                // The first MapItem argument is left empty; only the element text
                                // is taken from the XML.
                                MapItem newItem = new MapItem("",n.InnerText);
                                device.mapItems.Add(newItem);
                            } 
                            else 
                            {
                                tw.TW("ERROR: <"+n.Name+" seems to be empty ");
                            }
                        }
                    }
                }

                // The set is appended even when no dlsItem children were found, so a matching
                // block always adds exactly one entry to the list while returning 0.
                itemList.Add(device);
            } 
            else
            {
                iRet = -1;   
            }   
            
            return iRet;
        }

        public List<MapItem> GetItems()
        {
            // Returns the inherited passwordItems list, not the sets built by AddItems.
            return passwordItems;
        }
	}
}
