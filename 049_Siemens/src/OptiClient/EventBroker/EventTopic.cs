/*
 * Connects the events that publish one topic to the methods subscribed to it. AddPublication
 * attaches the private Fire method as a handler to a publisher's event. Each raise then runs Fire,
 * which copies the live subscriptions and calls each one through Subscription.Invoke, either on
 * the raising thread or through the client's SynchronizationContext. Publishers and subscribers
 * are held through WeakReference, and collected entries are dropped on each add and each fire.
 * Each list is guarded by locking the list itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

using Siemens.Diagnostics;

namespace Siemens.OptiClient.EventBroker
{
    /// <summary>
    /// One topic of the broker: the events that publish it and the methods subscribed to it.
    /// </summary>
    internal class EventTopic
    {
        private readonly string m_sName;
        private readonly List<Subscription> m_subscriptions = new List<Subscription>();
        /// <summary>
        /// Publisher and event pairs already hooked, kept only so that registering the same object
        /// twice does not attach a second handler, which would deliver every raise twice.
        /// </summary>
        private readonly List<KeyValuePair<WeakReference, EventInfo>> m_publications = new List<KeyValuePair<WeakReference, EventInfo>>();

        public EventTopic(string sName)
        {
            m_sName = sName;
        }

        /// <summary>
        /// Adds a handler to the publisher's event that hands each raise on to the subscribers.
        /// </summary>
        public void AddPublication(object publisher, EventInfo eventInfo)
        {
            lock (m_publications)
            {
                m_publications.RemoveAll(delegate(KeyValuePair<WeakReference, EventInfo> entry) { return !entry.Key.IsAlive; });
                foreach (KeyValuePair<WeakReference, EventInfo> entry in m_publications)
                {
                    if (entry.Key.Target == publisher && entry.Value == eventInfo)
                    {
                        return;
                    }
                }
                MethodInfo fire = typeof(EventTopic).GetMethod("Fire", BindingFlags.NonPublic | BindingFlags.Instance);
                // With throwOnBindFailure false a mismatch yields null instead of an exception;
                // Fire's (object, EventArgs) also binds to handler types with a derived args type,
                // such as ControllistItemEventHandler.
                Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, fire, false);
                if (handler == null)
                {
                    EventInspector.WriteTrace("'" + m_sName + "': event " + eventInfo.Name + " is no (sender, EventArgs) event");
                    return;
                }
                // GetAddMethod(true) also finds a non-public add accessor; from here on the
                // publisher's event holds this topic strongly, while the topic holds the publisher
                // only weakly.
                eventInfo.GetAddMethod(true).Invoke(publisher, new object[] { handler });
                m_publications.Add(new KeyValuePair<WeakReference, EventInfo>(new WeakReference(publisher), eventInfo));
            }
        }

        public void AddSubscription(object subscriber, MethodInfo method, ThreadOption eThreadOption)
        {
            ParameterInfo[] parameters = method.GetParameters();
            // Invoke passes (sender, e), so only methods with two parameters whose second accepts
            // EventArgs or a subtype can be called; others are traced and left out.
            if (parameters.Length != 2 || !typeof(EventArgs).IsAssignableFrom(parameters[1].ParameterType))
            {
                EventInspector.WriteTrace("'" + m_sName + "': " + method.Name + " is no (sender, EventArgs) method");
                return;
            }
            lock (m_subscriptions)
            {
                m_subscriptions.RemoveAll(delegate(Subscription subscription) { return !subscription.IsAlive; });
                foreach (Subscription subscription in m_subscriptions)
                {
                    if (subscription.Target == subscriber && subscription.Method == method)
                    {
                        return;
                    }
                }
                m_subscriptions.Add(new Subscription(subscriber, method, eThreadOption));
            }
        }

        /// <summary>
        /// Calls every live subscriber whose method takes these args; one failing does not keep
        /// the others from being called.
        /// </summary>
        private void Fire(object sender, EventArgs e)
        {
            Subscription[] subscriptions;
            lock (m_subscriptions)
            {
                m_subscriptions.RemoveAll(delegate(Subscription subscription) { return !subscription.IsAlive; });
                // The copy is called outside the lock, so a subscriber that registers further
                // objects while it runs does not change the list being walked.
                subscriptions = m_subscriptions.ToArray();
            }
            EventInspector.WriteTrace("'" + m_sName + "' fired to " + subscriptions.Length + " subscriber(s)");
            foreach (Subscription subscription in subscriptions)
            {
                try
                {
                    subscription.Invoke(sender, e);
                }
                catch (TargetInvocationException ex)
                {
                    // MethodInfo.Invoke wraps the subscriber's own exception, also on the Main
                    // path where Invoke rethrows it, so the inner one is reported; the loop then
                    // goes on with the next subscriber.
                    Failure.DoException(ex.InnerException, m_sName);
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex, m_sName);
                }
            }
        }

        /// <summary>
        /// A subscribed method of a weakly held object.
        /// </summary>
        private class Subscription
        {
            private readonly WeakReference m_target;
            private readonly MethodInfo m_method;
            private readonly ThreadOption m_eThreadOption;

            public Subscription(object target, MethodInfo method, ThreadOption eThreadOption)
            {
                m_target = new WeakReference(target);
                m_method = method;
                m_eThreadOption = eThreadOption;
            }

            public bool IsAlive
            {
                get { return m_target.IsAlive; }
            }

            public object Target
            {
                get { return m_target.Target; }
            }

            public MethodInfo Method
            {
                get { return m_method; }
            }

            public void Invoke(object sender, EventArgs e)
            {
                // The local keeps the target alive for the whole call once it has been found
                // alive.
                object target = m_target.Target;
                // A method declared for a narrower args type is skipped for other args, e.g. one
                // taking ControllistItemEventArgs when plain EventArgs are raised; a null e
                // reaches every method.
                if (target == null || (e != null && !m_method.GetParameters()[1].ParameterType.IsInstanceOfType(e)))
                {
                    return;
                }
                object[] args = new object[] { sender, e };
                SynchronizationContext context = Siemens.OptiClient.Runtime.Application.SyncContext;
                // Without a SynchronizationContext a Main subscriber is called on the raising
                // thread too.
                if (m_eThreadOption == ThreadOption.Main && context != null)
                {
                    Exception exception = null;
                    // Send runs the call synchronously on the context's thread; the exception is
                    // caught there and rethrown here so Fire reports it.
                    context.Send(delegate
                    {
                        try
                        {
                            m_method.Invoke(target, args);
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                        }
                    }, null);
                    if (exception != null)
                    {
                        throw exception;
                    }
                    return;
                }
                m_method.Invoke(target, args);
            }
        }
    }
}
