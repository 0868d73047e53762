using System;

namespace Siemens.OptiClient.EventBroker
{
    /// <summary>
    /// The thread a subscriber is called on.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>The publisher's thread, at once.</summary>
        Publisher,
        /// <summary>The client's UI thread (<see cref="Siemens.OptiClient.Runtime.Application.SyncContext"/>).</summary>
        Main,
        UserInterface = Main
    }

    /// <summary>
    /// How a subscriber is reached.
    /// </summary>
    public enum Delivery
    {
        /// <summary>Every subscriber is called, even if another one failed.</summary>
        Guaranteed
    }

    /// <summary>
    /// Marks an event whose raises <see cref="EventInspector.Register"/> hands on to the
    /// subscribers of the topic.
    /// </summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public class EventPublicationAttribute : Attribute
    {
        private readonly string m_sTopic;

        public EventPublicationAttribute(string topic)
        {
            m_sTopic = topic;
        }

        public string Topic
        {
            get { return m_sTopic; }
        }
    }

    /// <summary>
    /// Marks a method (object sender, EventArgs e) that <see cref="EventInspector.Register"/>
    /// subscribes to the topic.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Event, AllowMultiple = true)]
    public class EventSubscriptionAttribute : Attribute
    {
        private readonly string m_sTopic;
        private readonly ThreadOption m_eThreadOption;
        private readonly Delivery m_eDelivery;

        public EventSubscriptionAttribute(string topic, ThreadOption threadOption)
        {
            m_sTopic = topic;
            m_eThreadOption = threadOption;
        }

        public EventSubscriptionAttribute(string topic, Delivery delivery)
        {
            m_sTopic = topic;
            m_eDelivery = delivery;
        }

        public string Topic
        {
            get { return m_sTopic; }
        }

        public ThreadOption ThreadOption
        {
            get { return m_eThreadOption; }
        }

        public Delivery Delivery
        {
            get { return m_eDelivery; }
        }
    }
}
