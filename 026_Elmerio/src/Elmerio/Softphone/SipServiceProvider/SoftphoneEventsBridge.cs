/*
 * Forwards softphone events to remote-control clients. The constructor subscribes to two static
 * messenger events and, when a service provider is given, to its state, state-text and user-state
 * events. Provider handlers read the current value from the provider and publish a matching event
 * built by SipServiceProviderHelper. A voice-recording start message becomes a
 * VoiceRecordingStartedEvent, and the green and red button commands become a
 * SendMessageSipServiceEvent, all sent through the inherited publishEvent.
 */
#pragma warning disable 1591
namespace Elmerio.Softphone.SipServiceProvider
{
    using System;
    using Exception = System.Exception;
    using Elmerio.Softphone;
    using Siemens.OptiClient.RemoteControlAdapter;
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.Diagnostics.Logging;
    using Siemens.Platform.VirtualChannel.Communication;
    using Siemens.Communication;
    using Siemens.Communication.SipServiceProvider;
    using Siemens.OptiClient.Base;
    using Siemens.Communication.Messaging;
    using MediaTypes = Siemens.OptiClient.Base.MediaTypes;
    using RemoteControlService = Elmerio.Softphone.RemoteControlService;

    /// <summary>
    /// Bridge to forward events from openScape Softphone to RemoteControlAdapter
    /// </summary>
    public class SoftphoneEventsBridge : AbstractEventToRemoteControlEventBridge
    {
        /// <summary>
        /// Logging instance
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Read for State, StateText and UserState when its events fire. It may be null, in which
        /// case no provider events are subscribed.
        /// </summary>
        [NonSerialized]
        private Siemens.Communication.SipServiceProvider.ServiceProvider _serviceProvider;

        [NonSerialized]
        private RemoteControlService _remoteControlService;

        public SoftphoneEventsBridge(RemoteControlService remoteControlService, Siemens.Communication.SipServiceProvider.ServiceProvider serviceProvider)
        {
            this._serviceProvider = serviceProvider;
            this._remoteControlService = remoteControlService;

            //subscribe messenger events
            Siemens.Communication.Messaging.Messenger.MessagePosted += Messenger_MessagePosted;
            // Both messenger events are static, so each subscription keeps this bridge reachable
            // for as long as it stays attached.
            Siemens.OptiClient.Base.Messenger.Message += Messenger_Message;

            //subscribe event of Siemens.Communication.SipServiceProvider.ServiceProvider
            if (this._serviceProvider != null)
            {
                this._serviceProvider.StateChanged += SipServiceProvider_StateChanged;
                this._serviceProvider.StateTextChanged += SipServiceProvider_StateTextChanged;
                this._serviceProvider.UserStateChanged += SipServiceProvider_UserStateChanged;
            }
        }

        protected override string getServiceIdentifier()
        {
            return "SoftphoneEventsBridge";
        }

        /// <summary>
        /// These handlers ignore sender and arguments and take the value from _serviceProvider at
        /// the moment the event is handled.
        /// </summary>
        public void SipServiceProvider_UserStateChanged(object sender, EventArgs e)
        {
            this.OnUserStateChanged(this._serviceProvider.UserState);
        }

        public void SipServiceProvider_StateTextChanged(object sender, EventArgs e)
        {
            this.OnStateTextChanged(this._serviceProvider.StateText);
        }

        public void SipServiceProvider_StateChanged(object sender, EventArgs e)
        {
            this.OnStateChanged(this._serviceProvider.State);
        }

        /// <summary>
        /// Errors while building or publishing are logged, so an exception never propagates back
        /// into the provider's event invocation.
        /// </summary>
        private void OnStateChanged(Siemens.Communication.ServiceProviderState state)
        {
            try
            {
                SipServiceProviderStateChangedEvent evt = SipServiceProviderHelper.CreateOnStateChanged(state);
                this.publishEvent(evt);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnStateChanged Event: " + ex);
            }
        }

        private void OnStateTextChanged(string statetext)
        {
            try
            {
                SipServiceProviderStateTextChangedEvent evt = SipServiceProviderHelper.CreateOnStateTextChanged(statetext);
                this.publishEvent(evt);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnStateTextChanged Event: " + ex);
            }
        }

        private void OnUserStateChanged(LineConditions userstate)
        {
            try
            {
                SipServiceProviderUserStateChangedEvent evt = SipServiceProviderHelper.CreateOnUserStateChanged(userstate);
                this.publishEvent(evt);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnUserStateChanged Event: " + ex);
            }
        }

        private void Messenger_MessagePosted(object sender, MessageEventArgs e)
        {
            try
            {
                // Only a posted message whose text is VR_STARTED and whose type is Moin is
                // forwarded; everything else returns without logging.
                if (e == null || e.Message == null || e.Message.Text != "VR_STARTED" || e.Message.Type != MessageType.Moin)
                {
                    return;
                }
                // The tag must be a non-empty string, which becomes the recording's file name; any
                // other tag drops the message.
                var filename = e.Message.Tag as string;
                if (string.IsNullOrEmpty(filename))
                {
                    return;
                }
                var evt = new VoiceRecordingStartedEvent()
                {
                    Filename = filename
                };
                this.publishEvent(evt);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing Messenger_MessagePosted Event: " + ex);
            }
        }

        /// <summary>
        /// The static Message event passes lReceived by reference to each subscriber, so it works
        /// as a claim count: a value above zero means another handler has already taken the
        /// message.
        /// </summary>
        private void Messenger_Message(MediaTypes eMediaTypes, string sCommand, string sId, bool bTest, ref long lReceived, ref Siemens.OptiClient.Base.Messenger.MsgReturnResults eResult, System.Collections.Hashtable colhtRequest, ref System.Collections.Hashtable colhtResponse)
        {
            log.Debug(String.Format("Messenger_Message - Command = '{0}' - Id = '{1}'", sCommand, sId));

            if (lReceived > 0)
            {
                log.Debug("Messenger_Message - The message was already handled by another service.");
                return;
            }

            switch (sCommand)
            {
                case "GreenButton_Click":
                case "RedButton_Click":
                    // Incrementing claims the message, so subscribers called later see lReceived
                    // above zero; eResult and colhtResponse are left unchanged.
                    lReceived += 1;
                    var evt = new SendMessageSipServiceEvent
                    {
                        MediaTypes = (int)eMediaTypes,
                        Command = sCommand,
                        Id = sId,
                    };
                    this.publishEvent(evt);
                    break;
                // Any other command leaves lReceived as it was, so another subscriber can still
                // handle it.
                default:
                    log.Debug(String.Format("Messenger_Message - Command <{0}> not processed", sCommand));
                    break;
            }
        }
    }
}
