/*
 * Wraps an RTP session as an audio stream. It reads the annexb setting from a G729 fmtp attribute
 * and works out whether the call is on hold, locally or remotely, from the local and remote SDP
 * directions. It also mutes and unmutes the session and sends DTMF keys either in the audio or as
 * telephone-event packets. Mute and DTMF go to native calls on _rtpSession under _syncRoot and
 * throw unless _site has been set. Hold detection keeps its memory across calls in the hold fields
 * only when the engine is third-party controlled.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Diagnostics;

using Elmerio.Sip;
using Elmerio.Communication;

namespace Elmerio.Sip.Msi
{
    //
    // Msi based audio stream
    //
    public class MsiWrapperAudioStream : MsiWrapperBaseStream, IAudioMedia
    {

        #region Fields
        /// <summary>
        /// Cached mute state, read and written only under _syncRoot; the setter compares against it
        /// to skip native calls when nothing changes.
        /// </summary>
        private bool _muted;
        private MsiWrapperMediaProvider _provider;

        // state of dual stream 
        private bool _playMusicOnHold;
        /// <summary>
        /// Set when, under third-party control as responder, the remote side went inactive; the
        /// initiator branch later reads it to report a remote hold instead of a local one.
        /// </summary>
        private bool _remoteHold;
        /// <summary>
        /// Set when this side put the stream on hold under third-party control; the responder
        /// branch reads it to also report a local hold.
        /// </summary>
        private bool _locallyHold;
        /// <summary>
        /// Separates the first inactive remote answer, which counts as a local hold, from a later
        /// one, which counts as a remote hold; reset to true whenever the stream is active again.
        /// </summary>
        private bool _firstTime;

        #endregion Fields

        /// <summary>
        /// Splits the value on spaces, semicolons and slashes into name=value pairs and honours
        /// only annexb, setting annexbSupported to false for "no" and true for "yes" (any case). If
        /// annexb is missing or has another value, the flag keeps what the caller passed in.
        /// Example: "annexb=no" sets false and returns true. A repeated name makes Dictionary.Add
        /// throw, so "annexb=no;annexb=yes" returns false and leaves the flag unchanged.
        /// </summary>
        internal bool ParseG729FmtpAttribute(SipMediaGenericFmtpAttribute fmtpAttribute, ref bool annexbSupported)
        {
            String[] parameters = null;

            Dictionary<String, String> parameterList = null;
            String[] nameAndValue = null;
            String parameter = null;
            String name = null;
            String value = null;

            try
            {
                parameters = fmtpAttribute.Value.Split(' ', ';', '/');

                parameterList = new Dictionary<String, String>();

                // syntax for a annexb parameter is ' annexb=no;'
                foreach (String par in parameters)
                {
                    parameter = par.Trim();
                    if (parameter.Length == 0)
                        continue;
                    // Needs at least one character before '=', so "=no" is traced as invalid
                    // rather than stored under an empty name.
                    if (parameter.IndexOf('=') > 0)
                    {
                        name = parameter.Substring(0, parameter.IndexOf('='));
                        // Takes everything after the first '=', so "a=b=c" stores name "a" with
                        // value "b=c".
                        value = parameter.Substring(parameter.IndexOf('=') + 1);
                        parameterList.Add(name, value);
                    }
                    else
                        Trace("invalid parameter format '{0}'", new object[] { parameter });
                }

                foreach (String p in parameterList.Keys)
                {
                    if (p.Equals("annexb", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (parameterList[p].Equals("no", StringComparison.InvariantCultureIgnoreCase))
                            annexbSupported = false;
                        else if (parameterList[p].Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                            annexbSupported = true;
                        else
                            Trace("ignoring annexb value {0}", new object[] { parameterList[p] });
                    }
                    else
                        Trace("ignoring parameter/value {0}={1} for G729", new object[] { p, parameterList[p] });
                }

                return true;
            }
            catch (Exception e)
            {
                Trace("error parsing parsing G729 fmtp attribute: {0}", new object[] { e });
                return false;
            }
        }

        // return true if we are on the hold state
        unsafe private bool IsStreamOnHold(
            SipMediaDescriptor localMediaDescriptor
            , SipMediaDescriptor remoteMediaDescriptor
            , SipSessionMediaMode mode, bool *locally, bool *remotely)
        {
            *locally = false;
            *remotely = false;

            // A sendrecv direction on the site means no hold. The flags are cleared so the next
            // hold sequence starts fresh, and the caller's outputs stay false.
            if (_site.Direction == SipMediaDirection.Sendrecv)
            {
                _firstTime = true;
                _locallyHold = false;
                _remoteHold = false;
                return false;
            }

            // Only an inactive direction on either descriptor counts as hold; sendonly and
            // recvonly on both sides are treated as active and clear the flags too.
            if (localMediaDescriptor.Direction != SipMediaDirection.Inactive
                && remoteMediaDescriptor.Direction != SipMediaDirection.Inactive)
            {
                _firstTime = true;
                _locallyHold = false;
                _remoteHold = false;
                return false;
            }

            Trace("IsStreamOnHold: mode={0}, 3rd Party controlled={1}, local direction={2}, remote direction={3}, "
                    + "original local direction={4}, auto accept={5}, remoteHold={6}",
                        mode, _site.Session.Line.Engine.ThirdPartyControlled,
                        localMediaDescriptor.Direction, remoteMediaDescriptor.Direction,
                        _originalLocalMediaDescriptor.Direction, _site.Session.AutoAcceptRecommended,
                        _remoteHold);

            // Under third-party control the answer depends on the hold fields left by earlier
            // calls; otherwise it depends only on the current descriptors and the original local
            // direction.
            if (_site.Session.Line.Engine.ThirdPartyControlled)
            {
                if (mode == SipSessionMediaMode.Initiator)
                {
                    if (localMediaDescriptor.Direction != SipMediaDirection.Inactive
                        && remoteMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        // Example: as initiator with local sendrecv and remote inactive, a first
                        // call with _remoteHold false reports a local hold and sets _firstTime to
                        // false. Once a responder call has set _remoteHold, a later call here
                        // reports a remote hold and resets _firstTime to true and _locallyHold to
                        // false.
                        if (_remoteHold && !_firstTime)
                        {
                            *remotely = true;
                            _firstTime = true;
                            _locallyHold = false;
                        }
                        else
                        {
                            *locally = true;
                            _locallyHold = true;
                            _firstTime = false;
                        }
                    }
                    else if (localMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        *locally = true;
                        _locallyHold = true;
                    }
                }
                else
                {
                    // As responder, an active remote offer answered with inactive means this side
                    // is holding.
                    if (remoteMediaDescriptor.Direction != SipMediaDirection.Inactive
                        && localMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        *locally = true;
                    }
                    else if (remoteMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        *remotely = true;
                        // Recorded so later initiator calls can tell a remote hold apart. The
                        // local hold is also reported if the stream started inactive or an earlier
                        // local hold is on record.
                        _remoteHold = true;

                        if (_originalLocalMediaDescriptor.Direction == SipMediaDirection.Inactive)
                            *locally = true;
                        else if (_locallyHold)
                        {
                            *locally = true;
                        }
                    }
                }
            }
            else
            {
                // No hold fields change on this path; as initiator, a remote inactive answer to an
                // active local offer means the remote side holds.
                if (mode == SipSessionMediaMode.Initiator)
                {
                    if (localMediaDescriptor.Direction != SipMediaDirection.Inactive
                        && remoteMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        *remotely = true;
                    }
                    else if (localMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        *locally = true;
                    }
                }
                else
                {
                    if (remoteMediaDescriptor.Direction != SipMediaDirection.Inactive
                        && localMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        *locally = true;
                    }
                    else if (remoteMediaDescriptor.Direction == SipMediaDirection.Inactive)
                    {
                        *remotely = true;

                        // As responder, a remote inactive offer is a remote hold, and also a local
                        // one if the stream started out inactive.
                        if (_originalLocalMediaDescriptor.Direction == SipMediaDirection.Inactive)
                            *locally = true;
                    }
                }
            }

            Trace("IsStreamOnHold: Locally={0}, Remotelly={1}, RemoteHold={2}, LocallyHold={3}, first time={4}", 
                    *locally, *remotely, _remoteHold, _locallyHold, _firstTime);

            // At this point at least one output is true, because the early checks already returned
            // false when neither descriptor was inactive.
            return true;
        }

        /// <summary>
        /// Formats "local=addr:port remote=addr:port" under the lock, using "unknown" and "?" for a
        /// descriptor that has not been set yet.
        /// </summary>
        public override string ToString()
        {
            lock (_syncRoot)
            {
                return string.Format(
                    "local={0}:{1} remote={2}:{3}",
                    _localMediaDescriptor != null ? _localMediaDescriptor.TransportAddress : "unknown",
                    _localMediaDescriptor != null ? _localMediaDescriptor.TransportPort.ToString() : "?",
                    _remoteMediaDescriptor != null ? _remoteMediaDescriptor.TransportAddress : "unknown",
                    _remoteMediaDescriptor != null ? _remoteMediaDescriptor.TransportPort.ToString() : "?");
            }
        }

        #region IAudioMedia

        #region Properties

        /// <summary>
        /// The setter calls the native mute or unmute only when the value changes. A native result
        /// of 0 is only traced and _muted is still updated, so the flag shows the requested state,
        /// not the native outcome.
        /// </summary>
        public virtual unsafe bool IsMuted
        {
            get
            {
                lock (_syncRoot)
                {
                    return _muted;
                }
            }

            set
            {
                lock (_syncRoot)
                {
                    if (_site == null)
                        throw new Exception("not initialized");

                    if (_muted == value)
                        return;

                    if (value)
                    {
                        int r = MsiWrapperMsgLoopInterface.sgMuteSession((UInt32*)_rtpSession);
                        if (r == 0)
                            Trace("error muting session", new object[] { });
                    }
                    else
                    {
                        int r = MsiWrapperMsgLoopInterface.sgUnmuteSession((UInt32*)_rtpSession);
                        if (r == 0)
                            Trace("error unmuting session", new object[] { });
                    }

                    _muted = value;
                }
            }
        }

        /// <summary>
        /// Returns false when configuration forces inband DTMF. Otherwise it takes the first
        /// telephone-event payload from the local descriptor as responder, or the remote one as
        /// initiator. That number must fall in the dynamic range 96–127, so 101 gives true, while
        /// 95 or no telephone-event entry gives false. No lock is taken, and the descriptor must be
        /// non-null.
        /// </summary>
        public virtual bool OutbandDTMFSupport
        {
            get
            {
                int i;
                SipMediaDescriptor mediaDescriptor = null;

                if (_site.Session.Line.Engine.Configuration.UseInbandDtmf)
                    return false;

                if (_mode == SipSessionMediaMode.Responder)
                    mediaDescriptor = _localMediaDescriptor;
                else
                    mediaDescriptor = _remoteMediaDescriptor;

                SipMediaPayloadType payloadTypeRtpTelephonyEvents = null;

                SipMediaPayloadType[] payloadTypes = mediaDescriptor.PayloadTypes;
                SipMediaPayloadType payloadType = null;

                for (i = 0; i < payloadTypes.Length; i++)
                {
                    payloadType = payloadTypes[i];
                    if (payloadType.Encoding == SipMediaEncoding.RtpTelephonyEvents)
                    {
                        payloadTypeRtpTelephonyEvents = payloadType;
                        break;
                    }
                    else
                        continue;
                }

                if (payloadTypeRtpTelephonyEvents == null)
                    return false;

                int number = payloadTypeRtpTelephonyEvents.PayloadNumber;

                if (number >= 96 && number <= 127)
                    return true;

                return false;
            }
        }

        #endregion

        #region Methods
        // mixing audio with inband DTMF events on the same stream
        unsafe public virtual void SendInbandDTMF(sbyte key)
        {
            // Payload 0 is set before each send; it overwrites any telephone-event number left on
            // the session by SendOutbandDTMF.
            lock (_syncRoot)
            {
                if (_site == null)
                    throw new Exception("not initialized");

                Trace("sending inband dtmf key '{0}' ...", new object[] { key });

                MsiWrapperMsgLoopInterface.setNegociatedDTMFpayload((UInt32*)_rtpSession, 0);
                int r = MsiWrapperMsgLoopInterface.RTPDTMFSend((UInt32*)_rtpSession, key);

                // Only -1 counts as failure here, unlike mute, where 0 is traced as an error;
                // failures are traced, not thrown.
                if (r == -1)
                    Trace("error sending DTMF key '{0}'", new object[] { key });
            }
        }

        unsafe public virtual void SendOutbandDTMF(sbyte key)
        {
            int i;
            lock (_syncRoot)
            {
                if (_site == null)
                    throw new Exception("not initialized");

                // Throws when inband DTMF is configured or no telephone-event payload in 96–127
                // was negotiated, so the lookup below always finds a number.
                if (OutbandDTMFSupport == false)
                    throw new Exception("no outband DTMF support");

                int payloadNumber = 0;

                SipMediaDescriptor mediaDescriptor = null;

                // Uses the same descriptor choice as OutbandDTMFSupport, so the number found is
                // the one that passed the range check.
                if (_mode == SipSessionMediaMode.Responder)
                    mediaDescriptor = _localMediaDescriptor;
                else
                    mediaDescriptor = _remoteMediaDescriptor;

                SipMediaPayloadType[] payloadTypes = mediaDescriptor.PayloadTypes;
                SipMediaPayloadType payloadType = null;

                for (i = 0; i < payloadTypes.Length; i++)
                {
                    payloadType = payloadTypes[i];
                    if (payloadType.Encoding == SipMediaEncoding.RtpTelephonyEvents)
                    {
                        payloadNumber = payloadType.PayloadNumber;
                        break;
                    }
                    else
                        continue;
                }

                Trace("sending outband dtmf key '{0}' with payload type '{1}'...", new object[] { key, payloadNumber });
                // The byte cast keeps the value unchanged, since the support check limited it to
                // 96–127.
                MsiWrapperMsgLoopInterface.setNegociatedDTMFpayload((UInt32*)_rtpSession, (byte)payloadNumber);
                int r = MsiWrapperMsgLoopInterface.RTPDTMFSend((UInt32*)_rtpSession, key);

                if (r == -1)
                    Trace("error sending DTMF key '{0}'", new object[] { key });
            }
        }

        #endregion Methods

        #endregion IAudioMedia
    }
}
