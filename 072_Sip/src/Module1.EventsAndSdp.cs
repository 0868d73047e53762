/*
 * Bridges native SIP stack callbacks to managed SipSession objects, and reads and writes fields of
 * native SDP and vector objects at fixed byte offsets. Each callback maps its native sink pointer
 * e to a session through gdm, gec or geo, and a null session ends the call. The subscriber and
 * timer handlers then hold the session's _syncRoot, check _disposed and _state, and act through
 * Trace, ChangeState, NegotiateMediaDescriptorChanges or Terminate, catching and tracing every
 * exception. The update handlers pass their arguments straight to the session's UpdateService
 * methods. The remaining accessors cast e to a byte pointer, add an offset and read or write in
 * place, or hand an embedded vector to shared base helpers such as fmq, fmr and gzu.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using Elmerio.Sip;

internal unsafe partial class Module1
{
    // Elmerio.Sip.SipSessionSubscriberManager
    internal static unsafe void SubscriberManager_EvExpiring(Elmerio.Sip.SipSessionSubscriberManager* e, m5t.ISipSubscriberSvc* pSvc, m5t.CString* rstrEvent, m5t.CString* rstrId)
    {
        // Both subscriber callbacks only trace their own name. The service, event and id arguments
        // are not read, and a session that gdm cannot resolve ends the call without any trace.
        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;
        Exception _Exception_System_Exception = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = gdm(e);
        if (_SipSession_Elmerio_Sip_SipSession == null)
        {
            return;
        }

        // acquire session lock
        System.Threading.Monitor.Enter(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        // Monitor.Enter sits before the try, so the finally calls Exit only after the lock has
        // been taken. Holding _syncRoot serializes this trace with the other callbacks that lock
        // the same session.
        try
        {
            try
            {
                _SipSession_Elmerio_Sip_SipSession.Trace("SipSessionSubscriberManager::EvExpiring()");
            }
            catch (Exception _Exception_System_Exception_1)
            {
                // An exception from the first Trace is kept and traced again as the {0} argument,
                // so the failure is logged instead of escaping into the native caller. If this
                // second Trace also throws, the exception still leaves after the finally has
                // released the lock.
                _Exception_System_Exception = _Exception_System_Exception_1;
                _SipSession_Elmerio_Sip_SipSession.Trace("error in 'SipSessionSubscriberManager::EvExpiring': {0}", _Exception_System_Exception);
            }
        }
        finally
        {
            // release session lock
            System.Threading.Monitor.Exit(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        }
    }

    // Elmerio.Sip.SipSessionSubscriberManager
    internal static unsafe void SubscriberManager_EvExpired(Elmerio.Sip.SipSessionSubscriberManager* e, m5t.ISipSubscriberSvc* pSvc, m5t.CString* rstrEvent, m5t.CString* rstrId)
    {
        // Same sequence as SubscriberManager_EvExpiring: resolve through gdm, lock, trace, unlock.
        // No session field is read or changed.
        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;
        Exception _Exception_System_Exception = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = gdm(e);
        if (_SipSession_Elmerio_Sip_SipSession == null)
        {
            return;
        }

        // acquire session lock
        System.Threading.Monitor.Enter(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        try
        {
            try
            {
                _SipSession_Elmerio_Sip_SipSession.Trace("SipSessionSubscriberManager::EvExpired()");
            }
            catch (Exception _Exception_System_Exception_1)
            {
                _Exception_System_Exception = _Exception_System_Exception_1;
                _SipSession_Elmerio_Sip_SipSession.Trace("error in 'SipSessionSubscriberManager::EvExpired': {0}", _Exception_System_Exception);
            }
        }
        finally
        {
            // release session lock
            System.Threading.Monitor.Exit(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        }
    }

    // Elmerio.Sip.SipSessionTimerEvents
    internal static unsafe void TimerEvents_EvSessionIntervalTooShortSent(Elmerio.Sip.SipSessionTimerEvents* e, m5t.ISipSessionTimerSvc* pSvc, void* applicationData, m5t.CSipPacket* rRequest)
    {
        // Resolves the session through gec. A failed lookup is reported through TraceHelper with a
        // null session because TimerEvents_Trace would call gec again, find nothing and drop the
        // message.
        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;
        Exception _Exception_System_Exception = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = gec(e);
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            Elmerio.Sip.TraceHelper.Trace(null, "no session in 'SipSessionTimerEvents::EvSessionIntervalTooShortSent'");
            return;
        }

        // acquire session lock
        System.Threading.Monitor.Enter(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        // Every timer handler follows this order: lock, disposed check, optional state check,
        // action, catch-and-trace. An early return inside the try still runs the finally, so the
        // lock is released on every path.
        try
        {
            // Unlike the received-side handler, this one does not look at _state and calls neither
            // ChangeState nor Terminate. Its only effect on the session is clearing
            // _usableSession.
            try
            {

                // session object must not be disposed
                if ((_SipSession_Elmerio_Sip_SipSession._disposed))
                {
                    // TimerEvents_Trace still logs for a disposed session because it needs nothing
                    // but gec resolving e.
                    TimerEvents_Trace(e, "cannot execute 'EvSessionIntervalTooShortSent' because object is already disposed");
                    return;
                }

                // log
                TimerEvents_Trace(e, "EvSessionIntervalTooShortSent: Session intervall to short sent -> terminate");

                // mark session as not usable
                _SipSession_Elmerio_Sip_SipSession._usableSession = false;
            }
            catch (Exception _Exception_System_Exception_1)
            {
                _Exception_System_Exception = _Exception_System_Exception_1;

                // error handling
                TimerEvents_Trace(e, "error in 'EvSessionIntervalTooShortSent': {0}", _Exception_System_Exception);
            }
        }
        finally
        {
            // release session lock
            System.Threading.Monitor.Exit(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        }
    }

    // Elmerio.Sip.SipSessionTimerEvents
    internal static unsafe void TimerEvents_EvSessionIntervalTooShortRecv(Elmerio.Sip.SipSessionTimerEvents* e, m5t.ISipSessionTimerSvc* pSvc, m5t.ISipClientEventControl* pClientEventCtrl, m5t.CSipPacket* rRequest)
    {
        // Handles a session-interval-too-short response by setting the session straight to
        // Terminated through ChangeState, rather than calling Terminate as
        // TimerEvents_EvSessionExpired does. pClientEventCtrl and rRequest are not read.
        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;
        Exception _Exception_System_Exception = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = gec(e);
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            Elmerio.Sip.TraceHelper.Trace(null, "no session in 'SipSessionTimerEvents::EvSessionIntervalTooShortRecv'");
            return;
        }

        // acquire session lock
        System.Threading.Monitor.Enter(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        try
        {
            try
            {

                // session object must not be disposed
                if ((_SipSession_Elmerio_Sip_SipSession._disposed))
                {
                    TimerEvents_Trace(e, "cannot execute 'EvSessionIntervalTooShortRecv' because object is already disposed");
                    return;
                }

                // log
                TimerEvents_Trace(e, "Session intervall to short received - terminate");

                // if terminating -> return - ignore, there is no need to send anything
                if ((_SipSession_Elmerio_Sip_SipSession._state == Elmerio.Sip.SipSessionState.Terminating) || (_SipSession_Elmerio_Sip_SipSession._state == Elmerio.Sip.SipSessionState.Terminated))
                {
                    // Terminating and Terminated both end the handler here, so a session already
                    // in teardown is not switched again. The check runs only after the disposed
                    // check has passed.
                    TimerEvents_Trace(e, "EvSessionIntervalTooShortRecv: received IntervalTooShortRecv during termination - ignore");
                    return;
                }

                // switch session to terminated
                _SipSession_Elmerio_Sip_SipSession.ChangeState(Elmerio.Sip.SipSessionState.Terminated);
            }
            catch (Exception _Exception_System_Exception_1)
            {
                // An exception from ChangeState is only traced. The session keeps whatever state
                // it had reached, and the finally still releases the lock.
                _Exception_System_Exception = _Exception_System_Exception_1;

                // error handling - log error only
                TimerEvents_Trace(e, "error in 'EvSessionIntervalTooShortRecv': {0}", _Exception_System_Exception);
            }
        }
        finally
        {
            // release session lock
            System.Threading.Monitor.Exit(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        }
    }

    // Elmerio.Sip.SipSessionTimerEvents
    internal static unsafe void TimerEvents_EvSessionMustRefresh(Elmerio.Sip.SipSessionTimerEvents* e, m5t.ISipSessionTimerSvc* pSvc)
    {
        // Refreshes a live session. After the disposed and state checks, it calls
        // NegotiateMediaDescriptorChanges with a null descriptor and bIncludeSdpBody false, which
        // its trace describes as a (re)INVITE.
        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;
        Exception _Exception_System_Exception = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = gec(e);
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            Elmerio.Sip.TraceHelper.Trace(null, "no session in 'SipSessionTimerEvents::EvSessionMustRefresh'");
            return;
        }

        // acquire session lock
        System.Threading.Monitor.Enter(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        try
        {
            try
            {

                // session object must not be disposed
                if ((_SipSession_Elmerio_Sip_SipSession._disposed))
                {
                    TimerEvents_Trace(e, "cannot execute 'EvSessionMustRefresh' because object is already disposed");
                    return;
                }

                // if terminating -> return - ignore, there is no need to send anything
                if ((_SipSession_Elmerio_Sip_SipSession._state == Elmerio.Sip.SipSessionState.Terminating) || (_SipSession_Elmerio_Sip_SipSession._state == Elmerio.Sip.SipSessionState.Terminated))
                {
                    // A refresh is skipped once termination has begun, so no refresh request is
                    // started for a session that is ending.
                    TimerEvents_Trace(e, "EvSessionMustRefresh: received MustRefresh during termination - ignore");
                    return;
                }

                // log
                Boolean bIncludeSdpBody = false;
                // The null descriptor and the false flag are the only inputs this handler
                // supplies. Everything else about the refresh is decided inside
                // NegotiateMediaDescriptorChanges.
                TimerEvents_Trace(e, "EvSessionMustRefresh: refresh the session using (re)INVITE request...");

                // negotiate no SDP changes, just re-negotiate the session
                _SipSession_Elmerio_Sip_SipSession.NegotiateMediaDescriptorChanges(null, bIncludeSdpBody);
            }
            catch (Exception _Exception_System_Exception_1)
            {
                // A failed refresh is only logged. The session is neither terminated nor marked
                // unusable here.
                _Exception_System_Exception = _Exception_System_Exception_1;

                // error handling - log error only
                TimerEvents_Trace(e, "error in 'EvSessionMustRefresh': {0}", _Exception_System_Exception);
            }
        }
        finally
        {
            // release session lock
            System.Threading.Monitor.Exit(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        }
    }

    // Elmerio.Sip.SipSessionTimerEvents
    internal static unsafe void TimerEvents_Trace(Elmerio.Sip.SipSessionTimerEvents* e, string format, params object[] args)
    {
        // Shared logger for the timer handlers. It resolves the session from e again on every call
        // and silently drops the message when gec returns null.
        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;

        _SipSession_Elmerio_Sip_SipSession = gec(e);
        if ((_SipSession_Elmerio_Sip_SipSession != null))
        {
            // The prefix is joined to the format string, not to the formatted text, so args still
            // fill the placeholders. For example, "error in 'X': {0}" becomes
            // "SipSessionTimerEvents: error in 'X': {0}" before TraceHelper receives it with args.
            Elmerio.Sip.TraceHelper.Trace(_SipSession_Elmerio_Sip_SipSession, "SipSessionTimerEvents: " + format, args);
        }
    }

    // Elmerio.Sip.SipSessionTimerEvents
    internal static unsafe void TimerEvents_EvSessionExpired(Elmerio.Sip.SipSessionTimerEvents* e, m5t.ISipSessionTimerSvc* pSvc)
    {
        // The only timer handler here that calls Terminate. Disposed sessions and sessions already
        // Terminating or Terminated are skipped, so an expiry cannot start a second termination.
        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;
        Exception _Exception_System_Exception = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = gec(e);
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            Elmerio.Sip.TraceHelper.Trace(null, "no session in 'SipSessionTimerEvents::EvSessionExpired'");
            return;
        }

        // acquire session lock
        System.Threading.Monitor.Enter(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        try
        {
            try
            {

                // session object must not be disposed
                if ((_SipSession_Elmerio_Sip_SipSession._disposed))
                {
                    TimerEvents_Trace(e, "cannot execute 'EvSessionExpired' because object is already disposed");
                    return;
                }

                // if terminating -> return - ignore, there is no need to send anything
                if ((_SipSession_Elmerio_Sip_SipSession._state == Elmerio.Sip.SipSessionState.Terminating) || (_SipSession_Elmerio_Sip_SipSession._state == Elmerio.Sip.SipSessionState.Terminated))
                {
                    TimerEvents_Trace(e, "received 'EvSessionExpired' during termination - ignore");
                    return;
                }

                // terminate the session as usual
                TimerEvents_Trace(e, "session has expired -> terminate");
                // Terminate runs while this thread still holds _syncRoot. Monitor locks are
                // reentrant, so Terminate can lock the same object again without blocking.
                _SipSession_Elmerio_Sip_SipSession.Terminate();
            }
            catch (Exception _Exception_System_Exception_1)
            {
                _Exception_System_Exception = _Exception_System_Exception_1;

                // error handling
                TimerEvents_Trace(e, "error in 'EvSessionExpired': {0}", _Exception_System_Exception);
            }
        }
        finally
        {
            // release session lock
            System.Threading.Monitor.Exit(_SipSession_Elmerio_Sip_SipSession._syncRoot);
        }
    }

    // Elmerio.Sip.SipSessionUpdateEvents
    internal static unsafe void UpdateEvents_EvUpdated(Elmerio.Sip.SipSessionUpdateEvents* e, m5t.ISipUpdateSvc* pSvc, m5t.ISipServerEventControl* pServerEventCtrl, m5t.CSipPacket* rUpdateRequest)
    {
        // step 5: route event to session object

        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = geo(e);
        // The update handlers resolve the session through geo and return without any trace when it
        // is null. They take no lock and check neither _disposed nor _state; each forwards its
        // arguments unchanged to the matching UpdateService method of the session.
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            return;
        }

        // sip session object must ignore and discard all received events if disposed !!!

        // execute the event (handle thread synchronization)
        _SipSession_Elmerio_Sip_SipSession.UpdateServiceEvUpdated(pSvc, pServerEventCtrl, rUpdateRequest);
    }

    // Elmerio.Sip.SipSessionUpdateEvents
    internal static unsafe void UpdateEvents_EvInvalidUpdate(Elmerio.Sip.SipSessionUpdateEvents* e, m5t.ISipUpdateSvc* pSvc, void* applicationData, m5t.CSipPacket* rRequest, int resReason)
    {
        // step 5: route event to session object

        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = geo(e);
        // Same routing as UpdateEvents_EvUpdated. applicationData, rRequest and resReason go to
        // UpdateServiceEvInvalidUpdate untouched.
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            return;
        }

        // sip session object must ignore and discard all received events if disposed !!!

        // execute the event (handle thread synchronization)
        _SipSession_Elmerio_Sip_SipSession.UpdateServiceEvInvalidUpdate(pSvc, applicationData, rRequest, resReason);
    }

    // Elmerio.Sip.SipSessionUpdateEvents
    internal static unsafe void UpdateEvents_EvProgress(Elmerio.Sip.SipSessionUpdateEvents* e, m5t.ISipUpdateSvc* pSvc, m5t.ISipClientEventControl* pClientEventCtrl, m5t.CSipPacket* rResponse)
    {
        // step 5: route event to session object

        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = geo(e);
        // Same routing. The progress response and client event control pass through to
        // UpdateServiceEvProgress.
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            return;
        }

        // sip session object must ignore and discard all received events if disposed !!!

        // execute the event (handle thread synchronization)
        _SipSession_Elmerio_Sip_SipSession.UpdateServiceEvProgress(pSvc, pClientEventCtrl, rResponse);
    }

    // Elmerio.Sip.SipSessionUpdateEvents
    internal static unsafe void UpdateEvents_EvSuccess(Elmerio.Sip.SipSessionUpdateEvents* e, m5t.ISipUpdateSvc* pSvc, m5t.ISipClientEventControl* pClientEventCtrl, m5t.CSipPacket* rResponse)
    {
        // step 5: route event to session object

        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = geo(e);
        // Same routing, to UpdateServiceEvSuccess.
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            return;
        }

        // sip session object must ignore and discard all received events if disposed !!!

        // execute the event (handle thread synchronization)
        _SipSession_Elmerio_Sip_SipSession.UpdateServiceEvSuccess(pSvc, pClientEventCtrl, rResponse);
    }

    // Elmerio.Sip.SipSessionUpdateEvents
    internal static unsafe void UpdateEvents_EvFailure(Elmerio.Sip.SipSessionUpdateEvents* e, m5t.ISipUpdateSvc* pSvc, m5t.ISipClientEventControl* pClientEventCtrl, m5t.CSipPacket* rResponse)
    {
        // step 5: route event to session object

        Elmerio.Sip.SipSession _SipSession_Elmerio_Sip_SipSession = null;

        // local references
        _SipSession_Elmerio_Sip_SipSession = geo(e);
        // Same routing, to UpdateServiceEvFailure.
        if ((_SipSession_Elmerio_Sip_SipSession == null))
        {
            return;
        }

        // sip session object must ignore and discard all received events if disposed !!!

        // execute the event (handle thread synchronization)
        _SipSession_Elmerio_Sip_SipSession.UpdateServiceEvFailure(pSvc, pClientEventCtrl, rResponse);
    }

    // m5t.CSdpParser
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe Boolean SdpParser_IsKeyMgmtMikeyIgnored(m5t.CSdpParser* e)
    {
        // Reads the single byte at offset 4 of the parser and treats any non-zero value as true.
        // The MarshalAs attribute returns the result as a one-byte boolean.
        Boolean _m5t_CSdpParser = (*((byte*)e + 4)) != 0;
        return _m5t_CSdpParser;
    }

    // m5t.CCryptoKeyParamList
    internal static unsafe UInt32 CryptoKeyParamList_GetSize(m5t.CCryptoKeyParamList* e)
    {
        // The count is whatever CryptoKeyParamVector_GetSize, and so fmq, reports for the vector
        // embedded at offset 8 of the list.
        UInt32 _UInt32 = CryptoKeyParamVector_GetSize((m5t.cy*)((byte*)e + 8));
        return _UInt32;
    }

    // m5t.CCryptoSessionParamList
    internal static unsafe UInt32 CryptoSessionParamList_GetSize(m5t.CCryptoSessionParamList* e)
    {
        // Same as CryptoKeyParamList_GetSize, for the vector embedded at offset 8 of the session
        // parameter list.
        UInt32 _UInt32 = CryptoSessionParamVector_GetSize((m5t.cz*)((byte*)e + 8));
        return _UInt32;
    }

    // m5t.CSdpFieldAttributeCrypto
    internal static unsafe m5t.CCryptoKeyParamList* SdpCrypto_GetKeyParams(m5t.CSdpFieldAttributeCrypto* e)
    {
        // Returns an interior pointer to the list embedded at offset 32, not a copy. It is valid
        // only while the crypto attribute e is alive, and changes through it change e.
        m5t.CCryptoKeyParamList* _m5t_CCryptoKeyParamList = (m5t.CCryptoKeyParamList*)((byte*)e + 32);
        return _m5t_CCryptoKeyParamList;
    }

    // m5t.CSdpFieldAttributeCrypto
    internal static unsafe m5t.CCryptoSessionParamList* SdpCrypto_GetSessionParams(m5t.CSdpFieldAttributeCrypto* e)
    {
        // Interior pointer to the session parameter list at offset 84, with the same lifetime rule
        // as SdpCrypto_GetKeyParams.
        m5t.CCryptoSessionParamList* _m5t_CCryptoSessionParamList = (m5t.CCryptoSessionParamList*)((byte*)e + 84);
        return _m5t_CCryptoSessionParamList;
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe SByte* MediaAnnouncement_GetMediaTypeString(m5t.CSdpFieldMediaAnnouncement* e)
    {
        // Passes the CString embedded at offset 12 to fbu and returns the result. The media-type
        // setters below keep this string and the int at offset 8 in step.
        SByte* _SByte = fbu((m5t.CString*)((byte*)e + 12));
        return _SByte;
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe SByte* MediaAnnouncement_GetTransportProtocolString(m5t.CSdpFieldMediaAnnouncement* e)
    {
        // Same pattern for the transport protocol string at offset 32, which pairs with the int at
        // offset 28.
        SByte* _SByte = fbu((m5t.CString*)((byte*)e + 32));
        return _SByte;
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe UInt32 MediaAnnouncement_GetPayloadTypeCount(m5t.CSdpFieldMediaAnnouncement* e)
    {
        // This count and MediaAnnouncement_GetPayloadType both work on the vector embedded at
        // offset 40.
        UInt32 _UInt32 = StringVector_GetSize((m5t.ck*)((byte*)e + 40));
        return _UInt32;
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe SByte* MediaAnnouncement_GetPayloadType(m5t.CSdpFieldMediaAnnouncement* e, ushort uIndex)
    {
        // uIndex is widened from ushort to uint. No range check happens here, so callers keep it
        // below MediaAnnouncement_GetPayloadTypeCount.
        SByte* _SByte = fbu(StringVector_GetAt((m5t.ck*)((byte*)e + 40), (uint)uIndex));
        return _SByte;
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe void MediaAnnouncement_SetMediaType(m5t.CSdpFieldMediaAnnouncement* e, m5t.CSdpParser.EMediaType eMediaType)
    {
        *(int*)((byte*)e + 8) = (int)eMediaType;
        // The enum is written to offset 8 first. The string hch derives from the same enum then
        // goes to offset 12, so both fields describe one media type.
        gxf((m5t.CString*)((byte*)e + 12), hch(eMediaType));
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe void MediaAnnouncement_SetMediaTypeString(m5t.CSdpFieldMediaAnnouncement* e, SByte* pszMediaType)
    {
        // The reverse of MediaAnnouncement_SetMediaType: the string is stored first, and hdh then
        // computes the enum at offset 8 from that same string, with e passed as a CSdpParser
        // pointer.
        gxf((m5t.CString*)((byte*)e + 12), pszMediaType);
        *(int*)((byte*)e + 8) = (int)hdh((m5t.CSdpParser*)e, pszMediaType);
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe void MediaAnnouncement_SetTransportProtocol(m5t.CSdpFieldMediaAnnouncement* e, m5t.CSdpParser.ETransportProtocol eTransportProtocol)
    {
        *(int*)((byte*)e + 28) = (int)eTransportProtocol;
        // Transport counterpart of MediaAnnouncement_SetMediaType: the enum goes to offset 28, and
        // the string from hci to offset 32.
        gxf((m5t.CString*)((byte*)e + 32), hci(eTransportProtocol));
    }

    // m5t.CSdpFieldMediaAnnouncement
    internal static unsafe void MediaAnnouncement_SetTransportProtocolString(m5t.CSdpFieldMediaAnnouncement* e, SByte* pszTransportProtocol)
    {
        // Stores the string at offset 32, then sets the enum at offset 28 from hdi applied to that
        // string, mirroring MediaAnnouncement_SetMediaTypeString.
        gxf((m5t.CString*)((byte*)e + 32), pszTransportProtocol);
        *(int*)((byte*)e + 28) = (int)hdi((m5t.CSdpParser*)e, pszTransportProtocol);
    }

    // m5t.CSdpFieldConnectionData
    internal static unsafe void ConnectionData_SetNetworkType(m5t.CSdpFieldConnectionData* e, m5t.CSdpParser.ENetworkType eNetworkType)
    {
        *(int*)((byte*)e + 8) = (int)eNetworkType;
        // Writes the network type enum at offset 8 and the string hcg gives for it at offset 12,
        // in that order.
        gxf((m5t.CString*)((byte*)e + 12), hcg(eNetworkType));
    }

    // m5t.CSdpFieldConnectionData
    internal static unsafe void ConnectionData_SetAddress(m5t.CSdpFieldConnectionData* e, SByte* pszAddress)
    {
        // Only the address string at offset 32 changes. No enum or other field is updated
        // alongside it.
        gxf((m5t.CString*)((byte*)e + 32), pszAddress);
    }

    // m5t.CSdpFieldAttributeFmtp
    internal static unsafe m5t.CSdpFieldAttributeFmtp.EFmtpType Fmtp_GetType(m5t.CSdpFieldAttributeFmtp* e)
    {
        // The int at offset 16 is cast straight to the enum. C# casts do not validate, so an
        // out-of-range value comes back as is.
        m5t.CSdpFieldAttributeFmtp.EFmtpType _m5t_CSdpFieldAttributeFmtp = (m5t.CSdpFieldAttributeFmtp.EFmtpType)(*(int*)((byte*)e + 16));
        return _m5t_CSdpFieldAttributeFmtp;
    }

    // m5t.CBlob
    internal static unsafe Int32 Blob_AppendString(m5t.CBlob* e, SByte* pszString)
    {
        // strlen stops before the terminating null, so only the characters are passed to fvs; a
        // 5-character string passes length 5. fvs's Int32 result is returned unchanged.
        Int32 _Int32 = fvs(e, (byte*)pszString, strlen(pszString));
        return _Int32;
    }

    // m5t.CSdpFieldAttributeKeyMgmt
    internal static unsafe m5t.CSdpFieldAttributeKeyMgmt.EKeyManagementProtocol KeyMgmt_GetProtocol(m5t.CSdpFieldAttributeKeyMgmt* e)
    {
        // Reads the protocol as an int at offset 8. KeyMgmt_SetRole writes a separate int at
        // offset 32.
        m5t.CSdpFieldAttributeKeyMgmt.EKeyManagementProtocol _m5t_CSdpFieldAttributeKeyMgmt = (m5t.CSdpFieldAttributeKeyMgmt.EKeyManagementProtocol)(*(int*)((byte*)e + 8));
        return _m5t_CSdpFieldAttributeKeyMgmt;
    }

    // m5t.CSdpFieldAttributeKeyMgmt
    internal static unsafe void KeyMgmt_SetRole(m5t.CSdpFieldAttributeKeyMgmt* e, m5t.CSdpFieldAttributeKeyMgmt.EKeyManagementAttributeRole eRole)
    {
        *(int*)((byte*)e + 32) = (int)eRole;
    }

    // m5t.CSdpFieldAttributeRtpmap
    internal static unsafe Int32 Rtpmap_GetPayloadType(m5t.CSdpFieldAttributeRtpmap* e)
    {
        // The rtpmap getters read fixed offsets: payload type at 8, encoding name at 12, clock
        // rate at 24 and compression algorithm at 28. Rtpmap_SetPayloadType writes the same int at
        // 8.
        Int32 _Int32 = *(int*)((byte*)e + 8);
        return _Int32;
    }

    // m5t.CSdpFieldAttributeRtpmap
    internal static unsafe SByte* Rtpmap_GetEncodingName(m5t.CSdpFieldAttributeRtpmap* e)
    {
        // The encoding name is the CString at offset 12, returned through fbu.
        SByte* _SByte = fbu((m5t.CString*)((byte*)e + 12));
        return _SByte;
    }

    // m5t.CSdpFieldAttributeRtpmap
    internal static unsafe Int32 Rtpmap_GetClockRate(m5t.CSdpFieldAttributeRtpmap* e)
    {
        // The clock rate is returned as a raw signed int with no conversion.
        Int32 _Int32 = *(int*)((byte*)e + 24);
        return _Int32;
    }

    // m5t.CSdpFieldAttributeRtpmap
    internal static unsafe m5t.CSdpParser.ERtpCompressionAlgorithm Rtpmap_GetCompressionAlgorithm(m5t.CSdpFieldAttributeRtpmap* e)
    {
        // The int at offset 28 is cast to the compression enum without validation.
        m5t.CSdpParser.ERtpCompressionAlgorithm _m5t_CSdpParser = (m5t.CSdpParser.ERtpCompressionAlgorithm)(*(int*)((byte*)e + 28));
        return _m5t_CSdpParser;
    }

    // m5t.CSdpFieldAttributeRtpmap
    internal static unsafe void Rtpmap_SetPayloadType(m5t.CSdpFieldAttributeRtpmap* e, Int32 nPayloadType)
    {
        *(int*)((byte*)e + 8) = nPayloadType;
    }

    // m5t.CSdpFieldAttributeOther
    internal static unsafe void AttributeOther_SetName(m5t.CSdpFieldAttributeOther* e, SByte* pszName)
    {
        // The name string sits at offset 8 and the value string at offset 16. Each setter has a
        // getter on the same offset.
        gxf((m5t.CString*)((byte*)e + 8), pszName);
    }

    // m5t.CSdpFieldAttributeOther
    internal static unsafe SByte* AttributeOther_GetName(m5t.CSdpFieldAttributeOther* e)
    {
        // Returns fbu applied to the same CString that AttributeOther_SetName writes.
        SByte* _SByte = fbu((m5t.CString*)((byte*)e + 8));
        return _SByte;
    }

    // m5t.CSdpFieldAttributeOther
    internal static unsafe void AttributeOther_SetValue(m5t.CSdpFieldAttributeOther* e, SByte* pszValue)
    {
        // The value string at offset 16 is written through gxf, like the name.
        gxf((m5t.CString*)((byte*)e + 16), pszValue);
    }

    // m5t.CSdpFieldAttributeOther
    internal static unsafe SByte* AttributeOther_GetValue(m5t.CSdpFieldAttributeOther* e)
    {
        // Reads back the CString at offset 16 through fbu.
        SByte* _SByte = fbu((m5t.CString*)((byte*)e + 16));
        return _SByte;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe UInt32 MediaLevel_GetRtpmapCount(m5t.CSdpLevelMedia* e)
    {
        // This count and MediaLevel_GetRtpmap both use the vector at offset 184 of the media
        // level.
        UInt32 _UInt32 = RtpmapVector_GetSize((m5t.dp*)((byte*)e + 184));
        return _UInt32;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe UInt32 MediaLevel_GetCryptoCount(m5t.CSdpLevelMedia* e)
    {
        // Crypto attributes live in the vector at offset 404, shared with MediaLevel_GetCrypto.
        UInt32 _UInt32 = CryptoVector_GetSize((m5t.dr*)((byte*)e + 404));
        return _UInt32;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe m5t.CSdpFieldAttributeCrypto* MediaLevel_GetCrypto(m5t.CSdpLevelMedia* e, uint uIndex)
    {
        // Returns the element pointer from CryptoVector_GetAt directly. uIndex should stay below
        // MediaLevel_GetCryptoCount.
        m5t.CSdpFieldAttributeCrypto* _m5t_CSdpFieldAttributeCrypto = CryptoVector_GetAt((m5t.dr*)((byte*)e + 404), uIndex);
        return _m5t_CSdpFieldAttributeCrypto;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe m5t.CSdpFieldAttributeRtpmap* MediaLevel_GetRtpmap(m5t.CSdpLevelMedia* e, ushort uIndex)
    {
        // The ushort index widens to the uint parameter of RtpmapVector_GetAt, which reads
        // elements through hib rather than fmr.
        m5t.CSdpFieldAttributeRtpmap* _m5t_CSdpFieldAttributeRtpmap = RtpmapVector_GetAt((m5t.dp*)((byte*)e + 184), uIndex);
        return _m5t_CSdpFieldAttributeRtpmap;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe UInt32 MediaLevel_GetKeyMgmtCount(m5t.CSdpLevelMedia* e)
    {
        // Key-management attributes of a media level are in the vector at offset 272. The session
        // level keeps its own at offset 196.
        UInt32 _UInt32 = KeyMgmtVector_GetSize((m5t.dk*)((byte*)e + 272));
        return _UInt32;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe m5t.CSdpFieldAttributeKeyMgmt* MediaLevel_GetKeyMgmt(m5t.CSdpLevelMedia* e, ushort uIndex)
    {
        // KeyMgmtVector_GetAt returns a pointer to a slot that holds a pointer. The extra
        // dereference returns the stored attribute pointer, not the slot.
        m5t.CSdpFieldAttributeKeyMgmt* _m5t_CSdpFieldAttributeKeyMgmt = *KeyMgmtVector_GetAt((m5t.dk*)((byte*)e + 272), uIndex);
        return _m5t_CSdpFieldAttributeKeyMgmt;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe m5t.CSdpFieldAttributeFmtp* MediaLevel_GetFmtp(m5t.CSdpLevelMedia* e, uint uPayloadType)
    {
        // Looks up by payload type, not by position, and hiy does the whole search.
        m5t.CSdpFieldAttributeFmtp* _m5t_CSdpFieldAttributeFmtp = hiy(e, uPayloadType);
        return _m5t_CSdpFieldAttributeFmtp;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe m5t.CSdpFieldAttributeOther* MediaLevel_GetOtherAttribute(m5t.CSdpLevelMedia* e, ushort uIndex)
    {
        // The other-attribute vector sits at offset 480. The ushort index widens to uint before
        // fmr is used.
        m5t.CSdpFieldAttributeOther* _m5t_CSdpFieldAttributeOther = OtherAttributeVector_GetAt((m5t.df*)((byte*)e + 480), (uint)uIndex);
        return _m5t_CSdpFieldAttributeOther;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe void MediaLevel_SetMediaAnnouncement(m5t.CSdpLevelMedia* e, m5t.CSdpFieldMediaAnnouncement* rMediaAnnouncement)
    {
        // The media announcement embedded at offset 12 is passed to hde as the first argument and
        // rMediaAnnouncement as the second.
        hde((m5t.CSdpFieldMediaAnnouncement*)((byte*)e + 12), rMediaAnnouncement);
    }

    // m5t.CSdpLevelMedia
    internal static unsafe m5t.ck* MediaLevel_GetMediaGroupIds(m5t.CSdpLevelMedia* e)
    {
        // This and MediaLevel_GetMediaGroupIdsConst return the same interior pointer at offset
        // 532. Nothing else distinguishes them.
        m5t.ck* _m5t_ck = (m5t.ck*)((byte*)e + 532);
        return _m5t_ck;
    }

    // m5t.CSdpLevelMedia
    internal static unsafe m5t.ck* MediaLevel_GetMediaGroupIdsConst(m5t.CSdpLevelMedia* e)
    {
        m5t.ck* _m5t_ck = (m5t.ck*)((byte*)e + 532);
        return _m5t_ck;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe SByte* H264Fmtp_GetProfileLevelId(m5t.CSdpFmtpH264Rfc6184* e, Boolean* pbPresent)
    {
        // pbPresent may be null. When it is not, it gets the raw flag byte at offset 35. The
        // pointer at offset 28 is returned whether or not that flag is set.
        if (pbPresent != null)
        {
            *(byte*)pbPresent = *((byte*)e + 35);
        }
        SByte* _SByte = (SByte*)((byte*)e + 28);
        return _SByte;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_SetMaxMbps(m5t.CSdpFmtpH264Rfc6184* e, uint uMaxMacroblockProcessingPerSecond)
    {
        *(UInt32*)((byte*)e + 44) = uMaxMacroblockProcessingPerSecond;
        *((byte*)e + 48) = 1;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_SetMaxSmbps(m5t.CSdpFmtpH264Rfc6184* e, uint uMaxStaticMacroblockProcessingPerSecond)
    {
        *(UInt32*)((byte*)e + 52) = uMaxStaticMacroblockProcessingPerSecond;
        *((byte*)e + 56) = 1;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_SetMaxFrameSize(m5t.CSdpFmtpH264Rfc6184* e, uint uMaxFrameSize)
    {
        *(UInt32*)((byte*)e + 60) = uMaxFrameSize;
        *((byte*)e + 64) = 1;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_SetMaxBitrate(m5t.CSdpFmtpH264Rfc6184* e, uint uMaxBitrate)
    {
        *(UInt32*)((byte*)e + 84) = uMaxBitrate;
        *((byte*)e + 88) = 1;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_GetSpropParameterSets(m5t.CSdpFmtpH264Rfc6184* e, m5t.aam* rvecblobSpropParameterSets)
    {
        // The caller's vector goes to giv first and the one embedded at offset 92 second.
        // H264Fmtp_SetSpropParameterSets passes them in the opposite order.
        giv(rvecblobSpropParameterSets, (m5t.aam*)((byte*)e + 92));
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_SetSpropParameterSets(m5t.CSdpFmtpH264Rfc6184* e, m5t.aam* rvecblobSpropParameterSets)
    {
        // Argument order is swapped from the getter: the embedded vector at offset 92 comes first.
        giv((m5t.aam*)((byte*)e + 92), rvecblobSpropParameterSets);
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe m5t.CSdpFmtpH264Rfc6184.EPacketizationMode H264Fmtp_GetPacketizationMode(m5t.CSdpFmtpH264Rfc6184* e, Boolean* pbPresent)
    {
        // When pbPresent is non-null, it receives the raw byte at offset 192, the same flag
        // H264Fmtp_SetPacketizationMode sets to 1.
        if (pbPresent != null)
        {
            *(byte*)pbPresent = *((byte*)e + 192);
        }
        m5t.CSdpFmtpH264Rfc6184.EPacketizationMode x;
        // Only a flag byte of exactly 1 lets the stored mode through. Any other flag gives mode 0,
        // so a flag of 0 with 2 stored at offset 188 still returns 0.
        if (*((byte*)e + 192) == 1)
        {
            x = (m5t.CSdpFmtpH264Rfc6184.EPacketizationMode)(*(int*)((byte*)e + 188));
        }
        else
        {
            x = (m5t.CSdpFmtpH264Rfc6184.EPacketizationMode)(0);
        }
        return x;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_SetPacketizationMode(m5t.CSdpFmtpH264Rfc6184* e, m5t.CSdpFmtpH264Rfc6184.EPacketizationMode ePacketizationMode)
    {
        *(int*)((byte*)e + 188) = (int)ePacketizationMode;
        *((byte*)e + 192) = 1;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe UInt32 H264Fmtp_GetMaxNalUnitSize(m5t.CSdpFmtpH264Rfc6184* e, Boolean* pbPresent)
    {
        // Same flag-gated read as the packetization mode: the value is at 236 and the flag at 240,
        // and H264Fmtp_SetMaxNalUnitSize sets that flag to 1.
        if (pbPresent != null)
        {
            *(byte*)pbPresent = *((byte*)e + 240);
        }
        int x;
        if (*((byte*)e + 240) == 1)
        {
            x = *(int*)((byte*)e + 236);
        }
        else
        {
            // -1 marks an absent value. The unchecked cast turns it into 4294967295 (0xFFFFFFFF),
            // so callers see uint.MaxValue when the flag is not 1.
            x = -1;
        }
        UInt32 _UInt32 = unchecked((UInt32)(x));
        return _UInt32;
    }

    // m5t.CSdpFmtpH264Rfc6184
    internal static unsafe void H264Fmtp_SetMaxNalUnitSize(m5t.CSdpFmtpH264Rfc6184* e, uint uMaxNalUnitSize)
    {
        *(UInt32*)((byte*)e + 236) = uMaxNalUnitSize;
        *((byte*)e + 240) = 1;
    }

    // m5t.CCryptoKeyParam
    internal static unsafe SByte* CryptoKeyParam_GetKeyMethod(m5t.CCryptoKeyParam* e)
    {
        // The key method is the CString at offset 8 and the key data the one at offset 16, both
        // returned through fbu.
        SByte* _SByte = fbu((m5t.CString*)((byte*)e + 8));
        return _SByte;
    }

    // m5t.CCryptoKeyParam
    internal static unsafe SByte* CryptoKeyParam_GetKeyData(m5t.CCryptoKeyParam* e)
    {
        // Returns fbu applied to the CString at offset 16.
        SByte* _SByte = fbu((m5t.CString*)((byte*)e + 16));
        return _SByte;
    }

    // m5t.CCryptoKeyParam
    internal static unsafe ulong CryptoKeyParam_GetKeyLifeTime(m5t.CCryptoKeyParam* e)
    {
        // The signed 64-bit value at offset 24 is reinterpreted as unsigned, so a stored -1 comes
        // back as 18446744073709551615.
        ulong x;
        x = unchecked((ulong)(*(long*)((byte*)e + 24)));

        return x;
    }

    // m5t.CSdpLevelSession
    internal static unsafe UInt32 SessionLevel_GetKeyMgmtCount(m5t.CSdpLevelSession* e)
    {
        // Same helpers as MediaLevel_GetKeyMgmtCount, but on the session level's own vector at
        // offset 196.
        UInt32 _UInt32 = KeyMgmtVector_GetSize((m5t.dk*)((byte*)e + 196));
        return _UInt32;
    }

    // m5t.CSdpLevelSession
    internal static unsafe m5t.CSdpFieldAttributeKeyMgmt* SessionLevel_GetKeyMgmt(m5t.CSdpLevelSession* e, ushort uIndex)
    {
        // Dereferences the slot pointer from KeyMgmtVector_GetAt, as the media-level version does.
        m5t.CSdpFieldAttributeKeyMgmt* _m5t_CSdpFieldAttributeKeyMgmt = *KeyMgmtVector_GetAt((m5t.dk*)((byte*)e + 196), uIndex);
        return _m5t_CSdpFieldAttributeKeyMgmt;
    }

    // m5t.CSdpLevelSession
    internal static unsafe void SessionLevel_AddMedia(m5t.CSdpLevelSession* e, m5t.CSdpLevelMedia* rMedia)
    {
        // The media list is embedded at offset 332. gjd inserts one element built from rMedia at
        // the index gjc returns. The element at fzd minus one is then fetched through fze and
        // passed with e to hcl. fzd is read after the insert, so that index refers to the new last
        // element.
        m5t.dt* medias = (m5t.dt*)((byte*)e + 332);
        gjd(medias, gjc(medias), 1u, rMedia);
        hcl(fze(medias, fzd(medias) - 1u), e);
    }

    // m5t.CSdpCapabilitiesMgr
    internal static unsafe void CapabilitiesMgr_AddStream(m5t.CSdpCapabilitiesMgr* e, m5t.CSdpLevelMedia* rMedia, uint* ruStreamIndex)
    {
        *ruStreamIndex = 0xffffffff;
        // ruStreamIndex is preset to 0xFFFFFFFF so it keeps that value if SessionLevel_AddMedia
        // throws. Afterwards it becomes fyc(e) minus one, so fyc returning 3 gives index 2. The
        // session comes from the pointer at offset 8.
        SessionLevel_AddMedia(*(m5t.CSdpLevelSession**)((byte*)e + 8), rMedia);
        *ruStreamIndex = unchecked((UInt32)(fyc(e) - 1));
    }

    // m5t.CSdpCapabilitiesMgr
    internal static unsafe m5t.CSdpLevelSession* CapabilitiesMgr_GetSdpSession(m5t.CSdpCapabilitiesMgr* e)
    {
        // Reads the session pointer stored at offset 8. CapabilitiesMgr_GetSdpSessionConst reads
        // the same field.
        m5t.CSdpLevelSession* _m5t_CSdpLevelSession = *(m5t.CSdpLevelSession**)((byte*)e + 8);
        return _m5t_CSdpLevelSession;
    }

    // m5t.CSdpCapabilitiesMgr
    internal static unsafe m5t.CSdpLevelSession* CapabilitiesMgr_GetSdpSessionConst(m5t.CSdpCapabilitiesMgr* e)
    {
        m5t.CSdpLevelSession* _m5t_CSdpLevelSession = *(m5t.CSdpLevelSession**)((byte*)e + 8);
        return _m5t_CSdpLevelSession;
    }

    // m5t.ck
    internal static unsafe m5t.ck* StringVector_Assign(m5t.ck* e, m5t.ck* rVector)
    {
        // gyg handles the base part. The two 32-bit words at offsets 36 and 40 of rVector are then
        // copied across separately, and e itself is returned.
        gyg((m5t.CVectorBase*)e, (m5t.CVectorBase*)rVector);
        *(UInt32*)((byte*)e + 36) = *(UInt32*)((byte*)rVector + 36);
        *(UInt32*)((byte*)e + 40) = *(UInt32*)((byte*)rVector + 40);
        return e;
    }

    // m5t.ck
    internal static unsafe UInt32 StringVector_GetSize(m5t.ck* e)
    {
        // The size comes from fmq on the base, the same helper every GetSize in this file uses.
        UInt32 _UInt32 = fmq((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.ck
    internal static unsafe UInt32 StringVector_GetEndIndex(m5t.ck* e)
    {
        // The end index comes from fqa. StringVector_Append uses it as its insert position.
        UInt32 _UInt32 = fqa((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.ck
    internal static unsafe m5t.CString* StringVector_GetAtConst(m5t.ck* e, uint uIndex)
    {
        // The three element getters differ only in the base helper called: hib here, fmr in
        // StringVector_GetAt and fms in StringVector_GetAtRef.
        m5t.CString* _m5t_CString = (m5t.CString*)hib((m5t.CVectorBase*)e, uIndex);
        return _m5t_CString;
    }

    // m5t.ck
    internal static unsafe m5t.CString* StringVector_GetAt(m5t.ck* e, uint uIndex)
    {
        // Uses fmr, like the crypto, key-management and other-attribute getters.
        m5t.CString* _m5t_CString = (m5t.CString*)fmr((m5t.CVectorBase*)e, uIndex);
        return _m5t_CString;
    }

    // m5t.ck
    internal static unsafe m5t.CString* StringVector_GetAtRef(m5t.ck* e, uint uIndex)
    {
        // Uses fms, the only call to it in this file.
        m5t.CString* _m5t_CString = (m5t.CString*)fms((m5t.CVectorBase*)e, uIndex);
        return _m5t_CString;
    }

    // m5t.ck
    internal static unsafe Int32 StringVector_Append(m5t.ck* e, m5t.CString* rElement)
    {
        // Inserts a count of 1 at the index from StringVector_GetEndIndex, so appending goes
        // through the same gzu path as StringVector_Insert.
        Int32 _Int32 = StringVector_Insert(e, StringVector_GetEndIndex(e), 1u, rElement);
        return _Int32;
    }

    // m5t.ck
    internal static unsafe Int32 StringVector_Insert(m5t.ck* e, uint uIndex, uint uCount, m5t.CString* rElement)
    {
        // uCount copies of rElement are inserted at uIndex by gzu, whose Int32 result is returned
        // unchanged.
        Int32 _Int32 = gzu((m5t.CVectorBase*)e, uIndex, uCount, rElement);
        return _Int32;
    }

    // m5t.ck
    internal static unsafe void StringVector_Construct(m5t.ck* e, void* pvoid)
    {
        // Builds a CString through gxd at the address @new returns for size 8 and pvoid.
        gxd((m5t.CString*)@new(8u, pvoid));
    }

    // m5t.ck
    internal static unsafe void StringVector_ConstructCopy(m5t.ck* e, void* pvoidDestination, void* pvoidSource)
    {
        // Copying form of StringVector_Construct: same 8-byte @new call, with gxd also given the
        // source CString.
        gxd((m5t.CString*)@new(8u, pvoidDestination), (m5t.CString*)(pvoidSource));
    }

    // m5t.ji
    internal static unsafe UInt32 MikeyCryptoSessionVector_GetSize(m5t.ji* e)
    {
        // Size through fmq, as for the other vectors.
        UInt32 _UInt32 = fmq((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.ji
    internal static unsafe m5t.IMikeyCryptoSession** MikeyCryptoSessionVector_GetAt(m5t.ji* e, uint uIndex)
    {
        // hic is used here instead of fmr. Its result is treated as a pointer to the stored
        // interface pointer.
        m5t.IMikeyCryptoSession** _m5t_IMikeyCryptoSession = (m5t.IMikeyCryptoSession**)(hic((m5t.CVectorBase*)e, uIndex));
        return _m5t_IMikeyCryptoSession;
    }

    // m5t.ji
    internal static unsafe void MikeyCryptoSessionVector_Construct(m5t.ji* e, void* pvoid)
    {
        m5t.IMikeyCryptoSession** ptr = (m5t.IMikeyCryptoSession**)@new(4u, pvoid);
    }

    // m5t.ji
    internal static unsafe void MikeyCryptoSessionVector_ConstructCopy(m5t.ji* e, void* pvoidDestination, void* pvoidSource)
    {
        *(m5t.IMikeyCryptoSession**)@new(4u, pvoidDestination) = *(m5t.IMikeyCryptoSession**)pvoidSource;
    }

    // m5t.cy
    internal static unsafe UInt32 CryptoKeyParamVector_GetSize(m5t.cy* e)
    {
        // fmq on the vector the key parameter list embeds.
        UInt32 _UInt32 = fmq((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.cz
    internal static unsafe UInt32 CryptoSessionParamVector_GetSize(m5t.cz* e)
    {
        // fmq on the vector the session parameter list embeds.
        UInt32 _UInt32 = fmq((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.df
    internal static unsafe m5t.CSdpFieldAttributeOther* OtherAttributeVector_GetAt(m5t.df* e, uint uIndex)
    {
        // fmr's element pointer is cast to CSdpFieldAttributeOther.
        m5t.CSdpFieldAttributeOther* _m5t_CSdpFieldAttributeOther = (m5t.CSdpFieldAttributeOther*)(fmr((m5t.CVectorBase*)e, uIndex));
        return _m5t_CSdpFieldAttributeOther;
    }

    // m5t.dk
    internal static unsafe UInt32 KeyMgmtVector_GetSize(m5t.dk* e)
    {
        // Key-management vector size through fmq, used at both offset 196 and offset 272.
        UInt32 _UInt32 = fmq((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.dk
    internal static unsafe UInt32 KeyMgmtVector_GetEndIndex(m5t.dk* e)
    {
        // End index through fqa, a natural insert position for KeyMgmtVector_Insert.
        UInt32 _UInt32 = fqa((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.dk
    internal static unsafe m5t.CSdpFieldAttributeKeyMgmt** KeyMgmtVector_GetAt(m5t.dk* e, uint uIndex)
    {
        // Each slot holds a pointer, so the result is a pointer to a pointer that callers
        // dereference once.
        m5t.CSdpFieldAttributeKeyMgmt** _m5t_CSdpFieldAttributeKeyMgmt = (m5t.CSdpFieldAttributeKeyMgmt**)(fmr((m5t.CVectorBase*)e, uIndex));
        return _m5t_CSdpFieldAttributeKeyMgmt;
    }

    // m5t.dk
    internal static unsafe Int32 KeyMgmtVector_Insert(m5t.dk* e, uint uIndex, uint uCount, m5t.CSdpFieldAttributeKeyMgmt** rElement)
    {
        // rElement points to the attribute pointer to store, matching the pointer-to-pointer slot
        // layout.
        Int32 _Int32 = gzu((m5t.CVectorBase*)e, uIndex, uCount, rElement);
        return _Int32;
    }

    // m5t.dl
    internal static unsafe UInt32 KeyMgmtParameterVector_GetEndIndex(m5t.dl* e)
    {
        // fqa on the key-management parameter vector.
        UInt32 _UInt32 = fqa((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.dl
    internal static unsafe Int32 KeyMgmtParameterVector_Insert(m5t.dl* e, uint uIndex, uint uCount, m5t.CSdpKeyManagementParameter** rElement)
    {
        // As with KeyMgmtVector_Insert, the element is passed as a pointer to a parameter pointer.
        Int32 _Int32 = gzu((m5t.CVectorBase*)e, uIndex, uCount, rElement);
        return _Int32;
    }

    // m5t.dm
    internal static unsafe UInt32 ConnectionDataVector_GetEndIndex(m5t.dm* e)
    {
        // fqa on the connection data vector.
        UInt32 _UInt32 = fqa((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.dm
    internal static unsafe Int32 ConnectionDataVector_Insert(m5t.dm* e, uint uIndex, uint uCount, m5t.CSdpFieldConnectionData* rElement)
    {
        // Unlike the key-management vectors, the element here is a CSdpFieldConnectionData
        // pointer, not a pointer to a pointer.
        Int32 _Int32 = gzu((m5t.CVectorBase*)e, uIndex, uCount, rElement);
        return _Int32;
    }

    // m5t.dp
    internal static unsafe UInt32 RtpmapVector_GetSize(m5t.dp* e)
    {
        // fmq on the rtpmap vector embedded at offset 184 of a media level.
        UInt32 _UInt32 = fmq((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.dp
    internal static unsafe m5t.CSdpFieldAttributeRtpmap* RtpmapVector_GetAt(m5t.dp* e, uint uIndex)
    {
        // Elements are read through hib, the same helper as StringVector_GetAtConst.
        m5t.CSdpFieldAttributeRtpmap* _m5t_CSdpFieldAttributeRtpmap = (m5t.CSdpFieldAttributeRtpmap*)hib((m5t.CVectorBase*)e, uIndex);
        return _m5t_CSdpFieldAttributeRtpmap;
    }

    // m5t.dp
    internal static unsafe void RtpmapVector_Construct(m5t.dp* e, void* pvoid)
    {
        // Rtpmap elements are built at size 36 through hcn, the default form here and the copying
        // form in RtpmapVector_ConstructCopy.
        hcn((m5t.CSdpFieldAttributeRtpmap*)@new(36u, pvoid));
    }

    // m5t.dp
    internal static unsafe void RtpmapVector_ConstructCopy(m5t.dp* e, void* pvoidDestination, void* pvoidSource)
    {
        // Same 36-byte @new call as RtpmapVector_Construct, with hcn also given the source
        // attribute.
        hcn((m5t.CSdpFieldAttributeRtpmap*)@new(36u, pvoidDestination), (m5t.CSdpFieldAttributeRtpmap*)(pvoidSource));
    }

    // m5t.dr
    internal static unsafe UInt32 CryptoVector_GetSize(m5t.dr* e)
    {
        // fmq on the crypto vector at offset 404 of a media level.
        UInt32 _UInt32 = fmq((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.dr
    internal static unsafe UInt32 CryptoVector_GetEndIndex(m5t.dr* e)
    {
        // End index through fqa, for the crypto vector.
        UInt32 _UInt32 = fqa((m5t.CVectorBase*)e);
        return _UInt32;
    }

    // m5t.dr
    internal static unsafe m5t.CSdpFieldAttributeCrypto* CryptoVector_GetAt(m5t.dr* e, uint uIndex)
    {
        // fmr's element pointer is cast to CSdpFieldAttributeCrypto and returned without a
        // dereference, unlike the key-management getters.
        m5t.CSdpFieldAttributeCrypto* _m5t_CSdpFieldAttributeCrypto = (m5t.CSdpFieldAttributeCrypto*)(fmr((m5t.CVectorBase*)e, uIndex));
        return _m5t_CSdpFieldAttributeCrypto;
    }
}
