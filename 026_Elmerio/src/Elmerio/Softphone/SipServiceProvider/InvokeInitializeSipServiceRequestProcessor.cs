/*
 * Handles a remote request to initialize the SIP service. ProcessRequest builds an
 * InitializeSipServiceReply with the request's correlation id. ExecuteRequest first converts the
 * request's parameters through SetParameters and then calls Initialize on _SipService.
 * SetParameters turns the remote-control parameter object into a new provider parameter set,
 * merges in settings from the softphone's current SIPFunctionalParameters, and assigns the result
 * to the softphone's SIP service provider as its last step. A failure partway through leaves the
 * provider's parameters untouched, although the static forward no-answer time and the shared audio
 * schemes may already have changed.
 */
#pragma warning disable 1591
namespace Elmerio.Softphone.SipServiceProvider
{
    using System;
    using Exception = System.Exception;
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
    using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;

    [System.CLSCompliant(false)]
    public class InvokeInitializeSipServiceRequestProcessor : SipServiceRequestProcessor
    {
        /// <summary>
        /// Registers a new instance with the request factory under InitializeSipServiceRequest.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(InitializeSipServiceRequest),
                new InvokeInitializeSipServiceRequestProcessor());
        }

        /// <summary>
        /// Delegates to the parameterless overload, which reads the request from the inherited
        /// requestToProcess member, not from this argument.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            // Another request type, or null, leads to the exception at the end instead of a reply.
            InitializeSipServiceRequest request = requestToProcess as InitializeSipServiceRequest;

            if (request != null)
            {
                string errorMsg = "";
                var resp = new InitializeSipServiceReply();
                resp.correlationId = request.correlationId;

                try
                {
                    if (!ExecuteRequest(request, ref errorMsg))
                    {
                        // ExecuteRequest reports a null request, a missing _SipService, or any
                        // exception from SetParameters or Initialize through errorMsg, and each of
                        // these lands here as a service-not-found exception.
                        resp.exceptionOccured =
                            SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = "unexpected exception during handle InitializeSipServiceRequest";
                    log.Error(errorMsg, ex);
                    resp.exceptionOccured =
                        SDKExceptionFactory.getDelegateException("SipService.SipServiceDelegateException", errorMsg);
                }
                finally
                {
                    // Assigned in finally so the reply is set whether ExecuteRequest succeeded,
                    // returned false or threw.
                    responseMessage.Item = resp;
                }
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }

        /// <summary>
        /// Copies field by field into a freshly constructed parameter set. The parameter object and
        /// nested groups such as PrimaryLine, Audio, AutoAnswer, VoiceRecording, Services,
        /// ServerFeatures, Local, PortRange, Qos and SipActions are dereferenced without null
        /// checks. A missing group therefore throws, and ExecuteRequest turns that into a failed
        /// reply.
        /// </summary>
        public void SetParameters(SipServiceProviderParameters parameter)
        {
            Siemens.Communication.SipServiceProvider.Parameters.SipServiceProviderParameters sipparam = new Siemens.Communication.SipServiceProvider.Parameters.SipServiceProviderParameters();
            // If the softphone's current parameters are not SIPFunctionalParameters, param is null
            // here, and its first use at the line-modes attachment below throws.
            var param = Softphone.Instance.Parameter as Siemens.OptiClient.SIPFunctional.SIPFunctionalParameters;
            sipparam.SignallingProtocol = parameter.SignallingProtocol;
            // The line list is rebuilt from scratch, and the primary line is added first, so it
            // always sits at index 0. Secondary lines follow it, then stations.
            sipparam.Lines.Clear();

            Siemens.Communication.SipServiceProvider.Parameters.Line primaryline = new Siemens.Communication.SipServiceProvider.Parameters.Line();
            primaryline.User = parameter.PrimaryLine.User;
            primaryline.DisplayName = parameter.PrimaryLine.DisplayName;
            primaryline.Description = parameter.PrimaryLine.Description;
            primaryline.Proxy = new Siemens.Communication.SipServiceProvider.Parameters.Adress(parameter.PrimaryLine.Proxy.Host, parameter.PrimaryLine.Proxy.Port);
            primaryline.Registrar = new Siemens.Communication.SipServiceProvider.Parameters.Adress(parameter.PrimaryLine.Registrar.Host, parameter.PrimaryLine.Registrar.Port);
            primaryline.Outbound.Enabled = parameter.PrimaryLine.Outbound.Enabled;
            // Domain and gateway are copied only when outbound is enabled; otherwise the new Line
            // keeps the values its constructor gave it.
            if (primaryline.Outbound.Enabled)
            {
                primaryline.Outbound.Domain = parameter.PrimaryLine.Outbound.Domain;
                primaryline.Outbound.Gateway = new Siemens.Communication.SipServiceProvider.Parameters.Adress(parameter.PrimaryLine.Outbound.Gateway.Host, parameter.PrimaryLine.Outbound.Gateway.Port);
            }

            primaryline.Authentification.User = parameter.PrimaryLine.Authentification.User;
            primaryline.Authentification.Password = parameter.PrimaryLine.Authentification.Password;
            primaryline.Authentification.Realm = parameter.PrimaryLine.Authentification.Realm;
            primaryline.RegistrationExpire = parameter.PrimaryLine.RegistrationExpire;

            primaryline.HotLine.Destination = parameter.PrimaryLine.HotLine.Destination;
            primaryline.HotLine.Delay = parameter.PrimaryLine.HotLine.Delay;
            primaryline.ServerBasedForward = parameter.PrimaryLine.ServerBasedForward;

            // A helper converts the remote-control line modes into the provider's LineModes form.
            primaryline.LineModes = Siemens.Platform.VirtualChannel.Communication.LineModeHelper.ToLineModes(parameter.PrimaryLine.LineModes);
            // Type and IsPrivate are taken over only in keyset mode. The enum cast maps by numeric
            // value, so both LineType enums must agree in their numbering.
            if (parameter.Keyset)
            {
                primaryline.Type = (Siemens.Communication.SipServiceProvider.Parameters.LineType)parameter.PrimaryLine.Type;
                primaryline.IsPrivate = parameter.PrimaryLine.IsPrivate;
            }

            sipparam.Lines.Add(primaryline);

            // Secondary lines and stations are added only in keyset mode, and a null or empty
            // array adds none.
            if (parameter.Keyset)
            {
                if (parameter.SecondaryLines != null && parameter.SecondaryLines.Length > 0)
                {
                    foreach (var sLine in parameter.SecondaryLines)
                    {
                        Siemens.Communication.SipServiceProvider.Parameters.Line line = new Siemens.Communication.SipServiceProvider.Parameters.Line();
                        line.User = sLine.User;
                        line.DisplayName = sLine.DisplayName;
                        line.Description = sLine.Description;
                        line.Proxy = new Siemens.Communication.SipServiceProvider.Parameters.Adress(sLine.Proxy.Host, sLine.Proxy.Port);
                        line.Registrar = new Siemens.Communication.SipServiceProvider.Parameters.Adress(sLine.Registrar.Host, sLine.Registrar.Port);
                        line.Outbound.Enabled = sLine.Outbound.Enabled;
                        if (line.Outbound.Enabled)
                        {
                            line.Outbound.Domain = sLine.Outbound.Domain;
                            line.Outbound.Gateway = new Siemens.Communication.SipServiceProvider.Parameters.Adress(sLine.Outbound.Gateway.Host, sLine.Outbound.Gateway.Port);
                        }

                        line.Authentification.User = sLine.Authentification.User;
                        line.Authentification.Password = sLine.Authentification.Password;
                        line.Authentification.Realm = sLine.Authentification.Realm;
                        line.RegistrationExpire = sLine.RegistrationExpire;
                        line.HotLine.Destination = sLine.HotLine.Destination;
                        line.HotLine.Delay = sLine.HotLine.Delay;
                        // The type is fixed to Secondary here rather than copied from the entry.
                        line.Type = Siemens.Communication.SipServiceProvider.Parameters.LineType.Secondary;
                        line.IsPrivate = sLine.IsPrivate;
                        line.LineModes = Siemens.Platform.VirtualChannel.Communication.LineModeHelper.ToLineModes(sLine.LineModes);
                        sipparam.Lines.Add(line);
                    }
                }
                if (parameter.Stations != null && parameter.Stations.Length > 0)
                {
                    foreach (var sStation in parameter.Stations)
                    {
                        // Stations copy the address, outbound and authentication settings the way
                        // lines do, but not RegistrationExpire, HotLine or LineModes, and their
                        // type is fixed to Station.
                        Siemens.Communication.SipServiceProvider.Parameters.Line station = new Siemens.Communication.SipServiceProvider.Parameters.Line();
                        station.User = sStation.User;
                        station.DisplayName = sStation.DisplayName;
                        station.Description = sStation.Description;
                        station.Proxy = new Siemens.Communication.SipServiceProvider.Parameters.Adress(sStation.Proxy.Host, sStation.Proxy.Port);
                        station.Registrar = new Siemens.Communication.SipServiceProvider.Parameters.Adress(sStation.Registrar.Host, sStation.Registrar.Port);
                        station.Outbound.Enabled = sStation.Outbound.Enabled;
                        if (station.Outbound.Enabled)
                        {
                            station.Outbound.Domain = sStation.Outbound.Domain;
                            station.Outbound.Gateway = new Siemens.Communication.SipServiceProvider.Parameters.Adress(sStation.Outbound.Gateway.Host, sStation.Outbound.Gateway.Port);
                        }

                        station.Authentification.User = sStation.Authentification.User;
                        station.Authentification.Password = sStation.Authentification.Password;
                        station.Authentification.Realm = sStation.Authentification.Realm;
                        station.Type = Siemens.Communication.SipServiceProvider.Parameters.LineType.Station;
                        station.IsPrivate = sStation.IsPrivate;
                        sipparam.Lines.Add(station);
                    }
                }
            }

            // Attached parameters come partly from the request (audio codecs, video) and partly
            // from the softphone's existing SIPFunctionalParameters (line modes, audio, tones,
            // mobility, dial-up, switching, license, ringer).
            sipparam.AddAttachedParameter(param.LineModes);

            Siemens.Communication.SipServiceProvider.Parameters.AudioParameters audioparam = new Siemens.Communication.SipServiceProvider.Parameters.AudioParameters();
            audioparam.PrimaryAudioCodec = parameter.Audio.PrimaryAudioCodec;
            audioparam.SecondaryAudioCodec = parameter.Audio.SecondaryAudioCodec;
            audioparam.ThirdAudioCodec = parameter.Audio.ThirdAudioCodec;
            audioparam.JitterBufferSize = parameter.Audio.JitterBufferSize;
            audioparam.PacketLength = parameter.Audio.PacketLength;
            audioparam.MusicOnHold = parameter.Audio.MusicOnHold;
            sipparam.AddAttachedParameter(audioparam);
            
            sipparam.AddAttachedParameter(param.Audio);

            sipparam.AddAttachedParameter(param.Tones);

            sipparam.AddAttachedParameter(param.SIPMobility);

            // Without Video in the request, no video parameter set is attached.
            if (parameter.Video != null)
            {
                Siemens.Communication.SipServiceProvider.Parameters.VideoParameters videoParam = new Siemens.Communication.SipServiceProvider.Parameters.VideoParameters();
                videoParam.PrimaryVideoCodec = parameter.Video.PrimaryVideoCodec;
                videoParam.SecondaryVideoCodec = parameter.Video.SecondaryVideoCodec;
                videoParam.DownloadBandwith = parameter.Video.DownloadBandwith;
                videoParam.UploadBandwidth = parameter.Video.UploadBandwidth;
                sipparam.AddAttachedParameter(videoParam);
            }

            // Forwards are cleared and rebuilt, so an absent or empty Forwards array leaves the
            // new set with none. Each entry's mode is converted by a helper, and the entry keeps
            // its Checked flag and Text.
            sipparam.Forwards.Clear();
            if (parameter.Forwards != null && parameter.Forwards.Length > 0)
            {
                for (int i = 0; i < parameter.Forwards.Length; i++)
                {
                    Siemens.Communication.DeviceForward fwd = new Siemens.Communication.DeviceForward(
                        Siemens.Platform.VirtualChannel.Communication.DeviceForwardModeHelper.ToDeviceForwardMode(parameter.Forwards[i].Mode), parameter.Forwards[i].Destination);
                    fwd.Checked = parameter.Forwards[i].Checked;
                    fwd.Text = parameter.Forwards[i].Text;
                    sipparam.Forwards.Add(fwd);
                }
            }

            // NoAnswerTime is a static member of DeviceForward, so this write takes effect for the
            // whole process at once, before the new parameter set is assigned to the provider.
            Siemens.Communication.DeviceForward.NoAnswerTime = parameter.NoAnswerTime;

            // A null Dialplan leaves the constructed dial plan untouched. When present, Options is
            // copied even if the dial plan is disabled, while codes, prefixes and carriers are
            // copied only when it is enabled.
            if (parameter.Dialplan != null)
            {
                sipparam.Dialplan.Enabled = parameter.Dialplan.Enabled;
                if (sipparam.Dialplan.Enabled)
                {
                    sipparam.Dialplan.AccessCode = parameter.Dialplan.AccessCode;
                    sipparam.Dialplan.AreaCode = parameter.Dialplan.AreaCode;
                    sipparam.Dialplan.CountryCode = parameter.Dialplan.CountryCode;
                    sipparam.Dialplan.PrefixInternational = parameter.Dialplan.PrefixInternational;
                    sipparam.Dialplan.PrefixLongDistance = parameter.Dialplan.PrefixLongDistance;
                    sipparam.Dialplan.PrefixSameArea = parameter.Dialplan.PrefixSameArea;
                    sipparam.Dialplan.TruncId = parameter.Dialplan.TruncId;
                    sipparam.Dialplan.TruncRange = parameter.Dialplan.TruncRange;
                    sipparam.Dialplan.CarrierInternational = parameter.Dialplan.CarrierInternational;
                    sipparam.Dialplan.CarrierLongDistance = parameter.Dialplan.CarrierLongDistance;
                    sipparam.Dialplan.CarrierSameArea = parameter.Dialplan.CarrierSameArea;
                }
                // This cast also maps by numeric value, so both DialplanOptions definitions must
                // share their numbering.
                sipparam.Dialplan.Options = (Siemens.Communication.SipServiceProvider.Parameters.DialplanOptions)parameter.Dialplan.Options;
            }

            sipparam.AddAttachedParameter(param.Dialup);

            // A null EnabledStates keeps the constructed set as it is. Otherwise the set is
            // cleared and each true flag adds its feature; for example, SecondCallWaiting and
            // Silence both true gives a set of exactly those two.
            if (parameter.EnabledStates != null)
            {
                sipparam.EnabledStates.Clear();
                if (parameter.EnabledStates.SecondCallWaiting)
                {
                    sipparam.EnabledStates.Add(Siemens.Communication.DeviceState.Features.SecondCallWaiting);
                }
                if (parameter.EnabledStates.DoNotDisturb)
                {
                    sipparam.EnabledStates.Add(Siemens.Communication.DeviceState.Features.DoNotDisturb);
                }
                if (parameter.EnabledStates.Silence)
                {
                    sipparam.EnabledStates.Add(Siemens.Communication.DeviceState.Features.Silence);
                }
                if (parameter.EnabledStates.SecondCallWithoutTone)
                {
                    sipparam.EnabledStates.Add(Siemens.Communication.DeviceState.Features.SecondCallWithoutTone);
                }
                if (parameter.EnabledStates.NameDialing)
                {
                    sipparam.EnabledStates.Add(Siemens.Communication.DeviceState.Features.NameDialing);
                }
            }

            // These groups are copied unconditionally, so each must be present in the request.
            sipparam.AutoAnswer.Enabled = parameter.AutoAnswer.Enabled;
            sipparam.AutoAnswer.Adress = parameter.AutoAnswer.Adress;
            sipparam.VoiceRecording.Disabled = parameter.VoiceRecording.Disabled;
            sipparam.Services.BlindTransferDisabled = parameter.Services.BlindTransferDisabled;
            sipparam.Services.DeflectCallDisabled = parameter.Services.DeflectCallDisabled;
            sipparam.Services.HuntGroupViaSipSubscription = parameter.Services.HuntGroupViaSipSubscription;
            sipparam.ServerFeatures.AutoReconnect = parameter.ServerFeatures.AutoReconnect;
            sipparam.Local.Port = parameter.Local.Port;
            sipparam.Local.Host = parameter.Local.Host;
            sipparam.SessionExpireTime = parameter.SessionExpireTime;
            sipparam.TransactionTimer = parameter.TransactionTimer;
            sipparam.TLSConnectivityCheckInterval = parameter.TLSConnectivityCheckInterval;
            sipparam.PortRange.MaxAudio = parameter.PortRange.MaxAudio;
            sipparam.PortRange.MaxVideo = parameter.PortRange.MaxVideo;
            sipparam.PortRange.MinAudio = parameter.PortRange.MinAudio;
            sipparam.PortRange.MinVideo = parameter.PortRange.MinVideo;

            // Each QoS layer is copied only when enabled in the request. A disabled layer keeps
            // the values sipparam was constructed with, including its Enabled flag.
            if (parameter.Qos.Layer2.Enabled)
            {
                sipparam.Qos.Layer2.CallSignalling = parameter.Qos.Layer2.CallSignalling;
                sipparam.Qos.Layer2.Enabled = parameter.Qos.Layer2.Enabled;
                sipparam.Qos.Layer2.VoicePayload = parameter.Qos.Layer2.VoicePayload;
            }

            if (parameter.Qos.Layer3.Enabled)
            {
                sipparam.Qos.Layer3.CallSignalling = parameter.Qos.Layer3.CallSignalling;
                sipparam.Qos.Layer3.Enabled = parameter.Qos.Layer3.Enabled;
                sipparam.Qos.Layer3.VoicePayload = parameter.Qos.Layer3.VoicePayload;
            }

            // Each non-empty id adds one action, in this order: group pickup, message waiting,
            // large conference, then callbacks for busy, no answer and clear. Null or empty ids
            // add nothing.
            if (!String.IsNullOrEmpty(parameter.SipActions.Pickupid))
            {
                Siemens.Communication.SipServiceProvider.GroupPickup groupPickup = new Siemens.Communication.SipServiceProvider.GroupPickup(parameter.SipActions.Pickupid);
                sipparam.Actions.Add(groupPickup);
            }

            if (!String.IsNullOrEmpty(parameter.SipActions.Userid))
            {
                Siemens.Communication.SipServiceProvider.MessageWaiting messageWaiting = new Siemens.Communication.SipServiceProvider.MessageWaiting(parameter.SipActions.Userid);
                sipparam.Actions.Add(messageWaiting);
            }

            if (!String.IsNullOrEmpty(parameter.SipActions.Server))
            {
                Siemens.Communication.SipServiceProvider.ActionLargeConference actionLargeConference = new Siemens.Communication.SipServiceProvider.ActionLargeConference(parameter.SipActions.Server);
                sipparam.Actions.Add(actionLargeConference);
            }

            if (!String.IsNullOrEmpty(parameter.SipActions.SetForBusyid))
            {
                // The three callback actions share one class and differ only in CallBackType and
                // the id they carry.
                Siemens.Communication.SipServiceProvider.ActionCallBack actionCallBack = new Siemens.Communication.SipServiceProvider.ActionCallBack(Siemens.Communication.ActionCallBack.CallBackType.SetForBusy, parameter.SipActions.SetForBusyid);
                sipparam.Actions.Add(actionCallBack);
            }

            if (!String.IsNullOrEmpty(parameter.SipActions.SetForNoAnswerid))
            {
                Siemens.Communication.SipServiceProvider.ActionCallBack actionCallBack = new Siemens.Communication.SipServiceProvider.ActionCallBack(Siemens.Communication.ActionCallBack.CallBackType.SetForNoAnswer, parameter.SipActions.SetForNoAnswerid);
                sipparam.Actions.Add(actionCallBack);
            }

            if (!String.IsNullOrEmpty(parameter.SipActions.Clearid))
            {
                Siemens.Communication.SipServiceProvider.ActionCallBack actionCallBack = new Siemens.Communication.SipServiceProvider.ActionCallBack(Siemens.Communication.ActionCallBack.CallBackType.ClearCall, parameter.SipActions.Clearid);
                sipparam.Actions.Add(actionCallBack);
            }

            // Hunting-group access codes overwrite the constructed values only when non-empty, so
            // an empty code in the request cannot blank out a default.
            if (!String.IsNullOrEmpty(parameter.ServerFeatures.HuntingGroup.AccessCodeStop))
            {
                sipparam.ServerFeatures.HuntingGroup.AccessCodeStop = parameter.ServerFeatures.HuntingGroup.AccessCodeStop;
            }

            if (!String.IsNullOrEmpty(parameter.ServerFeatures.HuntingGroup.AccessCodeBusy))
            {
                sipparam.ServerFeatures.HuntingGroup.AccessCodeBusy = parameter.ServerFeatures.HuntingGroup.AccessCodeBusy;
            }

            if (!String.IsNullOrEmpty(parameter.ServerFeatures.HuntingGroup.AccessCodeLogin))
            {
                sipparam.ServerFeatures.HuntingGroup.AccessCodeLogin = parameter.ServerFeatures.HuntingGroup.AccessCodeLogin;
            }

            if (!String.IsNullOrEmpty(parameter.ServerFeatures.HuntingGroup.AccessCodeLogoff))
            {
                sipparam.ServerFeatures.HuntingGroup.AccessCodeLogoff = parameter.ServerFeatures.HuntingGroup.AccessCodeLogoff;
            }

            // Replaces the audio schemes of the softphone's shared audio parameters in place,
            // converting the request's schemes with the audio manager's machine, then runs Check
            // before the audio set is attached again.
            param.Audio.Schemes.Clear();
            param.Audio.Schemes.AddRange(Siemens.Platform.VirtualChannel.Communication.SoundServiceHelper.ToAudioSchemeArray(parameter.AudioSchemes, Softphone.Instance.SoundService.AudioManager.Machine));

            param.Audio.Check();
            sipparam.AddAttachedParameter(param.Functions.Switching);
            sipparam.AddAttachedParameter(param.License);
            sipparam.AddAttachedParameter(param.Ringer);
            sipparam.AddAttachedParameter(param.Audio);

            // Assigning the finished set is the step that hands the configuration to the provider,
            // and ExecuteRequest relies on it happening before Initialize.
            Softphone.Instance.SipServiceProvider.Parameters = sipparam;
        }

        private bool ExecuteRequest(InitializeSipServiceRequest aRequest, ref string errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle InitializeSipServiceRequest";
                    return false;
                }

                // Only _SipService is checked here, but SetParameters writes through
                // Softphone.Instance.SipServiceProvider, so that one must be available too.
                if (_SipService == null)
                {
                    errorMsg = "SipServiceProvider object is null during handle InitializeSipServiceRequest";
                    return false;
                }

                // SetParameters runs first so the provider already holds the new parameter set
                // when Initialize is called; an exception from it skips Initialize entirely.
                SetParameters(aRequest.parameters);

                _SipService.Initialize();
            }
            catch (Exception ex)
            {
                // Exceptions from conversion or initialization are returned as text that includes
                // the exception, not rethrown.
                errorMsg = "unexpected exception during handle InitializeSipServiceRequest: " + ex;
                return false;
            }
            return true;
        }
    }
}
