/*
 * Keeps a static list of Indication objects. Whenever the list actually changes, it raises
 * IndicationAdded or IndicationRemoved with a null sender and the affected indication in the event
 * arguments.
 */
using System;
using System.Collections.Generic;

using Siemens.Diagnostics;

namespace Siemens.OptiClient.Common.Indications
{
    public static class IndicationsManager
    {
        #region IndicationEventArgs 
        public class IndicationEventArgs:EventArgs
        {
            private Indication m_indication;

            public IndicationEventArgs(Indication indication)
            {
                m_indication = indication;
            }

            public Indication Indication
            {
                get {return m_indication ; }
            }
        }
        #endregion
        public static event EventHandler<IndicationEventArgs> IndicationAdded;
        public static event EventHandler<IndicationEventArgs> IndicationRemoved;

        private static List<Indication> m_listIndications = new List<Indication>();

        public static Indication[] Indications
        {
            get 
            {
                // Returns a copy of the list, so callers can't change the list through the array.
                return m_listIndications.ToArray();
            }
        }

        public static void AddIndication(Indication indication)
        {
            // Contains uses Equals, so an indication that is already present is ignored and no
            // event is raised; likewise, deleting one that is absent does nothing.
            if (m_listIndications.Contains(indication))
                return;
            m_listIndications.Add(indication);
            if (IndicationAdded != null)
            {
                IndicationAdded(null, new IndicationEventArgs(indication));
            }
        }

        public static void DeleteIndication(Indication indication)
        {
            if (!m_listIndications.Contains(indication))
                return;
            m_listIndications.Remove(indication);
            if (IndicationRemoved != null)
            {
                IndicationRemoved(null, new IndicationEventArgs(indication));
            }
        }
    }
}
