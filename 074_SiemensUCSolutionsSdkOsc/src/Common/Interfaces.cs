using System;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    /// <summary>
    /// A delegate sends the requests of one service and hands its events on.
    /// </summary>
    public interface Delegate
    {
    }

    /// <summary>
    /// Subscribing to the events of a group, or to one event type of it.
    /// </summary>
    public interface Eventing
    {
        Subscription subscribe(Type eventType, EventHandler callback);

        void unsubscribe(Subscription subscription);
    }

    /// <summary>
    /// Receives the events it subscribed to.
    /// </summary>
    public interface EventHandler
    {
        void handleEvent(Event evt);
    }

    /// <summary>
    /// Told when a request failed or got no reply in time.
    /// </summary>
    public interface CommonCallbackListener
    {
        void onFault(System.Exception exception, Object context);
    }
}
