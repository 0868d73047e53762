using System;
using System.Collections.Generic;
using System.Reflection;

using Siemens.Diagnostics;

namespace Siemens.OptiClient.EventBroker
{
    /// <summary>
    /// The event broker: objects register here, and every raise of an event marked with
    /// <see cref="EventPublicationAttribute"/> reaches the methods of registered objects marked
    /// with <see cref="EventSubscriptionAttribute"/> for the same topic. Subscribers are held
    /// weakly, so registering keeps nothing alive.
    /// </summary>
    public static class EventInspector
    {
        private static readonly Dictionary<string, EventTopic> s_topics = new Dictionary<string, EventTopic>();

        /// <summary>
        /// Hooks the object's publications and subscriptions, those of its base classes
        /// included; registering an object again adds nothing.
        /// </summary>
        public static void Register(object item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (Type type = item.GetType(); type != null; type = type.BaseType)
            {
                foreach (EventInfo eventInfo in type.GetEvents(flags))
                {
                    foreach (EventPublicationAttribute publication in eventInfo.GetCustomAttributes(typeof(EventPublicationAttribute), false))
                    {
                        GetTopic(publication.Topic).AddPublication(item, eventInfo);
                    }
                }
                foreach (MethodInfo method in type.GetMethods(flags))
                {
                    foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), false))
                    {
                        GetTopic(subscription.Topic).AddSubscription(item, method, subscription.ThreadOption);
                    }
                }
            }
        }

        private static EventTopic GetTopic(string sTopic)
        {
            lock (s_topics)
            {
                EventTopic topic;
                if (!s_topics.TryGetValue(sTopic, out topic))
                {
                    topic = new EventTopic(sTopic);
                    s_topics.Add(sTopic, topic);
                }
                return topic;
            }
        }

        internal static void WriteTrace(string sMessage)
        {
            if (Trace.Active)
            {
                Trace.WriteLine(sMessage, "EVBRK");
            }
        }
    }
}
