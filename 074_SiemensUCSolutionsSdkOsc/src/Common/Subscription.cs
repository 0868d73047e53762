using System;

namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    /// <summary>
    /// Subscription
    /// </summary>
    public class Subscription
    {
        #region private attributes 

        private EventHandler handler;

        private Type eventType;

        #endregion

        #region constructor



        /// <summary>
        /// Handel constructor
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="handler"></param>
        public Subscription(Type eventType, EventHandler handler)
        {
            this.eventType = eventType;
            this.handler = handler;
        }

        #endregion

        #region accessor methods


        /// <summary>
        ///  Set/Get EventHandler
        /// </summary>
        /// <returns></returns>
        public EventHandler getEventHandler()
        {
            return this.handler;
        }


        /// <summary>
        /// Get EventGroup Type
        /// </summary>
        /// <returns></returns>
        public Type getEventType()
        {
            return this.eventType;
        }

        #endregion
    }
}
