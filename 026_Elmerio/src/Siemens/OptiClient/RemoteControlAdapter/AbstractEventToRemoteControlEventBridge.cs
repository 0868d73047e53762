/*
 * Keeps one static list of channel writers, shared by every bridge subclass and instance, and
 * sends each published event to all of them. Channels join and leave the list through the public
 * methods. publishEvent wraps an event in an IpcMsg, serializes it to XML and writes the text to
 * each channel. All access to the list goes through one static lock, so adding or removing a
 * channel waits while a publish is writing.
 */
using Siemens.Diagnostics.Logging;
using Siemens.Net.Ipc;
using Siemens.OptiClient.RemoteControlObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlAdapter
{
    public abstract class AbstractEventToRemoteControlEventBridge : IODCEventToRemoteControlEventBridge
    {
        /// <summary>
        /// Static, so a channel added through any bridge receives events published by every bridge,
        /// and removeAllChannels on one bridge clears the list for all of them.
        /// </summary>
        private static List<IChannelWriter> channelsToInform = new List<IChannelWriter>();
        private static Object channelLock = new Object();
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");
        public String subscriptionID = "";

        protected AbstractEventToRemoteControlEventBridge()
        {
        }

        protected abstract string getServiceIdentifier();

        /// <summary>
        /// A channel already in the list is refused with a warning, so each channel receives each
        /// event once.
        /// </summary>
        public virtual void addChannelToInform(IChannelWriter channelToUse)
        {
            lock (channelLock)
            {
                if (!channelsToInform.Contains(channelToUse))
                {
                    log.Info("Add a new client to the list of event recipients : " + this.GetType().FullName);
                    channelsToInform.Add(channelToUse);
                }
                else
                {
                    log.Warn("Denied to add a client to list of event recipients because the client is already registered.");
                }
            }
        }

        /// <summary>
        /// Returns false when the list is empty or the channel is not in it, and returns true only
        /// after removing the channel.
        /// </summary>
        public virtual Boolean removeChannelToInform(IChannelWriter channelToRemove)
        {
            lock (channelLock)
            {
                if (channelsToInform.Count == 0)
                {
                    return false;
                }
                if (channelsToInform.Contains(channelToRemove))
                {
                    log.Debug("Remove a channel from the EventBridges channel collection.");
                    channelsToInform.Remove(channelToRemove);
                }
                else
                {
                    log.Error("Unable to remove an unknown channel from the EventBridges channel collection.");
                    return false;
                }
            }
            return true;
        }

        void IODCEventToRemoteControlEventBridge.removeAllChannels()
        {
            lock (channelLock)
            {
                channelsToInform.Clear();
            }
        }
        
        public virtual Boolean hasChannelToInform(IChannelWriter channelToUse)
        {
            lock (channelLock)
            {
                if (channelsToInform.Contains(channelToUse))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// If serialization fails, msg keeps the literal ERROR and that text is still written to
        /// every channel. A write failure is logged and the loop moves on to the next channel,
        /// which stays in the list. Writes happen inside the lock, so a slow channel delays other
        /// publishes and any channel changes.
        /// </summary>
        public void publishEvent(Event aEvent)
        {
            String msg = "ERROR";
            TextWriter xmlString = new StringWriter();

            try
            {
                IpcMsg eventMsg = new IpcMsg();
                eventMsg.Item = aEvent;
                XmlSerializer eventSerializer = new XmlSerializer(typeof(IpcMsg));

                eventSerializer.Serialize(xmlString, eventMsg);
                msg = xmlString.ToString();
            }
            catch (System.Exception e)
            {
                log.Error("Unexpected error while serializing an event. An Error will be send to the client", e);
            }

            lock (channelLock)
            {
                foreach (IChannelWriter channel in channelsToInform)
                {
                    try
                    {
                        channel.Write(msg);
                    }
                    catch (System.Exception e)
                    {
                        log.Error("Unexpected error while sending out an event to a client. The connection to the client will be closed.", e);
                    }
                }
            }
        }

        /// <summary>
        /// The static and instance count methods return the same number because the list is shared.
        /// </summary>
        public static int getChannelCount()
        {
            lock (channelLock)
            {
                return channelsToInform.Count;
            }
        }

        public virtual int getChannelsCount()
        {
            lock (channelLock)
            {
                return channelsToInform.Count;
            }
        }
    }
}
