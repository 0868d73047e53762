using System;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Class used to sort connection service classes according to service priority
    /// </summary>
    public class ConnectionServiceComparer : IComparer<ConnectionService>
    {
        public int Compare(ConnectionService x, ConnectionService y)
        {
            // Lower priority values sort first, and equal priorities compare as zero, so their
            // order after a sort is not fixed. A null x or y throws.
            return x.Priority.CompareTo(y.Priority);
        }
    }
}
