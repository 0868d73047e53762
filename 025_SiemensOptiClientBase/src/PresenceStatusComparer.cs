using System;
using System.Collections.Generic;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Comparer class used to sort a presence status collection
    /// </summary>
    public class PresenceStatusComparer : System.Collections.IComparer
    {
        #region Constructors
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public PresenceStatusComparer()
        {
 
        }
 
        #endregion

        #region Methods
        
        /// <summary>
        /// Returns a value indicating if the first list type is equal larger or smaller then the second list type
        /// </summary>
        /// <param name="a">First list type</param>
        /// <param name="b">Second list type</param>
        /// <returns>Zero if items are equal or not of right type, less than zero if a smaller b, bigger than zero if a bigger b</returns>
        public int Compare(object a, object b)
        {
            //Check if these are the right types
            if ((a.GetType() == typeof(PresenceStatus)) && (b.GetType() == typeof(PresenceStatus)))
                //Cool convert and compare
                return ((PresenceStatus)a).Id.CompareTo(((PresenceStatus)b).Id);
            else
                //Not of our type of object, cant sort
                return 0;
        }
 
        #endregion
    }
}
