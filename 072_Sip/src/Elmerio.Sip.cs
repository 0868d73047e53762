/*
 * Thin accessors read native SIP and SDP objects by fixed byte offsets and pass them to shared
 * vector and list helpers. A rule decides whether a call's media is secured and turns that into a
 * call-type header. Callback entry points map native event sinks to managed SipSession objects
 * through lookup helpers (fzx, gaq, gdm, gbh, gbq, gcs) and forward each event. Some callbacks
 * lock the session's _syncRoot and trace exceptions, others forward directly, and several referee,
 * referrer and subscriber callbacks do nothing or only trace.
 */
using m5t;
using System;
using System.Threading;
using Elmerio.Sip;

internal partial class Module1
{
	/// <summary>
	/// Reads the pointer stored 16 bytes into the name-address object; the offsets used throughout
	/// depend on the native struct layout, so any layout change silently breaks these readers.
	/// </summary>
	internal unsafe static IUri* fxa(CNameAddr* e)
	{
		return *(IUri**)((byte*)e + 16);
	}

	/// <summary>
	/// Pure alias of fxc; both return the same raw-header pointer.
	/// </summary>
	internal unsafe static CRawHeader* fxb(CSipHeader* e)
	{
		return fxc(e);
	}

	/// <summary>
	/// Dereferences the pointer field at offset 76 rather than returning an interior address, so
	/// the result is whatever that field currently holds.
	/// </summary>
	internal unsafe static CRawHeader* fxc(CSipHeader* e)
	{
		return *(CRawHeader**)((byte*)e + 76);
	}

	/// <summary>
	/// Alias of fcf; fxe, hir, fxj, fxk, fxl, fxm and fxo forward to the same target, so all of
	/// them return the same token for a given header.
	/// </summary>
	internal unsafe static CToken* fxd(CSipHeader* e)
	{
		return fcf(e);
	}

	internal unsafe static CToken* fxe(CSipHeader* e)
	{
		return fcf(e);
	}

	internal unsafe static CNameAddr* hhi(CSipHeader* e)
	{
		return hhk(e);
	}

	/// <summary>
	/// Forwards to hhj, the same target as gdi further down.
	/// </summary>
	internal unsafe static CToken* fxf(CSipHeader* e)
	{
		return hhj(e);
	}

	internal unsafe static CToken* hir(CSipHeader* e)
	{
		return fcf(e);
	}

	/// <summary>
	/// Goes through fxp, which offsets into the object from hhm, not the one from fci that hiu
	/// uses.
	/// </summary>
	internal unsafe static CToken* fxg(CSipHeader* e)
	{
		return fxp(e);
	}

	/// <summary>
	/// Same result as fxn: both forward to hiu.
	/// </summary>
	internal unsafe static CToken* his(CSipHeader* e)
	{
		return hiu(e);
	}

	/// <summary>
	/// Same target as hhi: both return hhk's name-address.
	/// </summary>
	internal unsafe static CNameAddr* fxh(CSipHeader* e)
	{
		return hhk(e);
	}

	internal unsafe static CNameAddr* fxi(CSipHeader* e)
	{
		return fcg(e);
	}

	internal unsafe static CToken* fxj(CSipHeader* e)
	{
		return fcf(e);
	}

	internal unsafe static CToken* fxk(CSipHeader* e)
	{
		return fcf(e);
	}

	internal unsafe static CToken* fxl(CSipHeader* e)
	{
		return fcf(e);
	}

	internal unsafe static CToken* fxm(CSipHeader* e)
	{
		return fcf(e);
	}

	internal unsafe static CToken* fxn(CSipHeader* e)
	{
		return hiu(e);
	}

	internal unsafe static CToken* fxo(CSipHeader* e)
	{
		return fcf(e);
	}

	/// <summary>
	/// Returns an interior pointer 12 bytes into hhm's object without dereferencing it, so the
	/// token is valid only as long as that object lives.
	/// </summary>
	internal unsafe static CToken* fxp(CSipHeader* e)
	{
		return (CToken*)((byte*)hhm(e) + 12);
	}

	/// <summary>
	/// Same interior-pointer pattern as fxp, but based on fci's object.
	/// </summary>
	internal unsafe static CToken* hiu(CSipHeader* e)
	{
		return (CToken*)((byte*)fci(e) + 12);
	}

	/// <summary>
	/// The status of the lookup is written through rres by hbn; callers should check it before
	/// using the returned list.
	/// </summary>
	internal unsafe static CGenParamList* fxq(CSipHeader* e, int* rres)
	{
		return hbn(e, rres);
	}

	/// <summary>
	/// The container embedded at offset 4 is the same one fyu exposes for MyHeaderList and gbx
	/// tests through gck.
	/// </summary>
	internal unsafe static uint fxr(CHeaderList* e)
	{
		return fwb((cm*)((byte*)e + 4));
	}

	/// <summary>
	/// Reads the blob pointer field at offset 96 of the parser.
	/// </summary>
	internal unsafe static CBlob* fxs(CSipPacketParser* e)
	{
		return *(CBlob**)((byte*)e + 96);
	}

	/// <summary>
	/// Writes the session id into the string embedded at offset 16 of the origin field via gxf.
	/// </summary>
	internal unsafe static void fxt(CSdpFieldOrigin* e, sbyte* pszSessionId)
	{
		gxf((CString*)((byte*)e + 16), pszSessionId);
	}

	/// <summary>
	/// Same as fxt, but targets the string embedded at offset 8 of the group.
	/// </summary>
	internal unsafe static void fxu(CSdpFieldAttributeGroup* e, sbyte* szValue)
	{
		gxf((CString*)((byte*)e + 8), szValue);
	}

	/// <summary>
	/// Returns the list embedded at offset 16; fzc appends to it.
	/// </summary>
	internal unsafe static cb* fxv(CSdpFieldAttributeGroup* e)
	{
		return (cb*)((byte*)e + 16);
	}

	/// <summary>
	/// Origin and connection-data fields are embedded in the session level, so these return
	/// interior addresses, not stored pointers.
	/// </summary>
	internal unsafe static CSdpFieldOrigin* fxw(CSdpLevelSession* e)
	{
		return (CSdpFieldOrigin*)((byte*)e + 20);
	}

	internal unsafe static CSdpFieldConnectionData* fxx(CSdpLevelSession* e)
	{
		return (CSdpFieldConnectionData*)((byte*)e + 100);
	}

	/// <summary>
	/// Counts the media-level vector embedded at offset 332; fxz indexes the same vector.
	/// </summary>
	internal unsafe static uint fxy(CSdpLevelSession* e)
	{
		return fzd((dt*)((byte*)e + 332));
	}

	/// <summary>
	/// The ushort index is widened to uint before hib looks up the element.
	/// </summary>
	internal unsafe static CSdpLevelMedia* fxz(CSdpLevelSession* e, ushort uIndex)
	{
		return fze((dt*)((byte*)e + 332), uIndex);
	}

	/// <summary>
	/// Adds the group to the vector at offset 532 through fzf.
	/// </summary>
	internal unsafe static void fya(CSdpLevelSession* e, CSdpFieldAttributeGroup* rGroup)
	{
		fzf((dv*)((byte*)e + 532), rGroup);
	}

	/// <summary>
	/// The session level is embedded at offset 8 of the packet, unlike the capabilities manager,
	/// which stores a pointer to it.
	/// </summary>
	internal unsafe static CSdpLevelSession* fyb(CSdpPacket* e)
	{
		return (CSdpLevelSession*)((byte*)e + 8);
	}

	/// <summary>
	/// Dereferences the session-level pointer held at offset 8 of the manager; fyg uses the same
	/// pointer.
	/// </summary>
	internal unsafe static uint fyc(CSdpCapabilitiesMgr* e)
	{
		return fxy(*(CSdpLevelSession**)((byte*)e + 8));
	}

	/// <summary>
	/// The manager argument is not used; only the stream is tested, via hin and a nonzero result
	/// from fwj.
	/// </summary>
	internal unsafe static bool fyd(CSdpCapabilitiesMgr* e, CSdpLevelMedia* rStream)
	{
		return fwj(hin(rStream)) != 0;
	}

	internal static void fyf(bool bEnable)
	{
		fbh = bEnable;
	}

	internal unsafe static void fyg(CSdpCapabilitiesMgr* e, CSdpFieldAttributeGroup* rGroup)
	{
		fya(*(CSdpLevelSession**)((byte*)e + 8), rGroup);
	}

	internal unsafe static void fyh()
	{
		dcf = das;
	}

	internal unsafe static CGenericParam* fyi(CGenParamList* e, uint uIndex)
	{
		return hbo(e, uIndex);
	}

	internal unsafe static uint fyj(CGenParamList* e)
	{
		return fzg((cw*)((byte*)e + 4));
	}

	internal unsafe static CString* fyk(CRawHeader* e)
	{
		return (CString*)((byte*)e + 16);
	}

	/// <summary>
	/// Counts only Audio and Video descriptors; others are ignored, and with checkTransportPort set
	/// any descriptor whose TransportPort is 0 is skipped.
	/// </summary>
	internal static bool fyr(SipMediaDescriptor[] mediaDescriptors, bool checkTransportPort)
	{
		SipMediaDescriptor sipMediaDescriptor = null;
		bool result;
		bool hasAudio = false;
		bool hasVideo = false;
		bool audioSecured = false;
		bool videoSecured = false;
		// A null array or a null element throws NullReferenceException here or on the next access.
		for (int i = 0; i < mediaDescriptors.Length; i++)
		{
			sipMediaDescriptor = mediaDescriptors[i];
			if (!(checkTransportPort && sipMediaDescriptor.TransportPort == 0))
			{
				if (sipMediaDescriptor.MediaType == SipMediaType.Audio)
				{
					// A secured descriptor marks its kind as secured, and later unsecured ones
					// never clear it. In effect a kind counts as secured when at least one of its
					// descriptors is secured, whatever the order.
					if (sipMediaDescriptor.Secured)
					{
						audioSecured = true;
						hasAudio = true;
					}
					else if (!hasAudio)
					{
						audioSecured = false;
						hasAudio = true;
					}
				}
				else if (sipMediaDescriptor.MediaType == SipMediaType.Video)
				{
					if (sipMediaDescriptor.Secured)
					{
						videoSecured = true;
						hasVideo = true;
					}
					else if (!hasVideo)
					{
						videoSecured = false;
						hasVideo = true;
					}
				}
			}
		}
		// True only if some media was counted and every counted kind has a secured descriptor.
		// [secured audio, unsecured video] gives hasAudio, audioSecured, hasVideo, !videoSecured →
		// false. [unsecured audio, secured audio] → true. An empty array → false.
		result = (hasAudio || hasVideo) && ((!hasAudio || audioSecured) && (!hasVideo || videoSecured));
		return result;
	}

	/// <summary>
	/// Builds the call-type header from fyr's verdict, with value "ST-secure" or "ST-insecure" and
	/// no parameters.
	/// </summary>
	internal static SipGeneralHeader fys(SipMediaDescriptor[] mediaDescriptors, bool checkTransportPort)
	{
		string headerName = "X-Siemens-Call-Type";
		SipGeneralHeader result;
		if (Module1.fyr(mediaDescriptors, checkTransportPort))
		{
			SipGeneralParameter[] secureParameters = new SipGeneralParameter[0];
			result = new SipGeneralHeader(headerName, "ST-secure", secureParameters);
		}
		else
		{
			SipGeneralParameter[] insecureParameters = new SipGeneralParameter[0];
			result = new SipGeneralHeader(headerName, "ST-insecure", insecureParameters);
		}
		return result;
	}

	internal unsafe static cm* fyu(MyHeaderList* e)
	{
		return (cm*)((byte*)e + 4);
	}

	/// <summary>
	/// Casts MyHeaderList to CHeaderList, so has works on the leading header-list layout both
	/// share.
	/// </summary>
	internal unsafe static void fyw(MyHeaderList* e)
	{
		has((CHeaderList*)e);
	}

	/// <summary>
	/// fyx and fyy pass the vector to fmq and fqa. fzf uses fqa's result as its insertion index,
	/// the same helper fza's callers would pair with.
	/// </summary>
	internal unsafe static uint fyx(df* e)
	{
		return fmq((CVectorBase*)e);
	}

	internal unsafe static uint fyy(df* e)
	{
		return fqa((CVectorBase*)e);
	}

	/// <summary>
	/// Casts the untyped element from hib to the attribute type; the vector itself is untyped.
	/// </summary>
	internal unsafe static CSdpFieldAttributeOther* fyz(df* e, uint uIndex)
	{
		return (CSdpFieldAttributeOther*)hib((CVectorBase*)e, uIndex);
	}

	/// <summary>
	/// Inserts uCount copies of the element at uIndex via gzu and returns its status code.
	/// </summary>
	internal unsafe static int fza(df* e, uint uIndex, uint uCount, CSdpFieldAttributeOther* rElement)
	{
		return gzu((CVectorBase*)e, uIndex, uCount, (void*)rElement);
	}

	internal unsafe static uint fzb(cb* e)
	{
		return fbv((CListBase*)e);
	}

	/// <summary>
	/// Inserts one element at the index returned by fzn and passes back gxx's status.
	/// </summary>
	internal unsafe static int fzc(cb* e, CString* rElement)
	{
		return fzo(e, fzn(e), 1u, rElement);
	}

	internal unsafe static uint fzd(dt* e)
	{
		return fmq((CVectorBase*)e);
	}

	internal unsafe static CSdpLevelMedia* fze(dt* e, uint uIndex)
	{
		return (CSdpLevelMedia*)hib((CVectorBase*)e, uIndex);
	}

	/// <summary>
	/// Inserts one group at the index returned by fzp (fqa) and passes back gzu's status.
	/// </summary>
	internal unsafe static int fzf(dv* e, CSdpFieldAttributeGroup* rElement)
	{
		return fzq(e, fzp(e), 1u, rElement);
	}

	internal unsafe static uint fzg(cw* e)
	{
		return fmq((CVectorBase*)e);
	}

	internal unsafe static uint fzn(cb* e)
	{
		return fbw((CListBase*)e);
	}

	internal unsafe static int fzo(cb* e, uint uIndex, uint uCount, CString* rElement)
	{
		return gxx((CListBase*)e, uIndex, uCount, (void*)rElement);
	}

	internal unsafe static uint fzp(dv* e)
	{
		return fqa((CVectorBase*)e);
	}

	internal unsafe static int fzq(dv* e, uint uIndex, uint uCount, CSdpFieldAttributeGroup* rElement)
	{
		return gzu((CVectorBase*)e, uIndex, uCount, (void*)rElement);
	}

	/// <summary>
	/// Events whose sink has no managed session are dropped. This handler runs under the session's
	/// _syncRoot lock and traces any exception instead of letting it reach the native caller.
	/// </summary>
	internal unsafe static void fzy(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipServerEventControl* pServerEventCtrl, CSipPacket* rRequest)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			// Enter sits before the try so Exit in finally runs only once the lock is held.
			Monitor.Enter(sipSession._syncRoot);
			try
			{
				try
				{
					sipSession.EvInvited(pSvc, pServerEventCtrl, rRequest);
				}
				catch (Exception ex)
				{
					object[] args = new object[]
					{
						ex
					};
					sipSession.Trace("error in 'SipSessionEvents::EvInvited': {0}", args);
				}
			}
			finally
			{
				Monitor.Exit(sipSession._syncRoot);
			}
		}
	}

	/// <summary>
	/// This handler and the ones down to gam take no lock and catch nothing, so exceptions from the
	/// session method reach the native caller.
	/// </summary>
	internal unsafe static void fzz(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipServerEventControl* pServerEventCtrl, CSipPacket* rRequest)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvReInvited(pSvc, pServerEventCtrl, rRequest);
		}
	}

	internal unsafe static void gaa(SipSessionEvents* e, ISipSessionSvc* pSvc, void* applicationData, CSipPacket* rRequest)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvAcknowledged(pSvc, applicationData, rRequest);
		}
	}

	internal unsafe static void gab(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipServerEventControl* pServerEventCtrl, CSipPacket* rRequest)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvTerminated(pSvc, pServerEventCtrl, rRequest);
		}
	}

	internal unsafe static void gac(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipServerEventControl* pServerEventCtrl, CSipPacket* rRequest)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvInviteCancelled(pSvc, pServerEventCtrl, rRequest);
		}
	}

	internal unsafe static void gad(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipServerEventControl* pServerEventCtrl, CSipPacket* rRequest)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvReInviteCancelled(pSvc, pServerEventCtrl, rRequest);
		}
	}

	internal unsafe static void gae(SipSessionEvents* e, ISipSessionSvc* pSvc, void* applicationData, CSipPacket* rRequest, int resReason)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvInvalidInvite(pSvc, applicationData, rRequest, resReason);
		}
	}

	internal unsafe static void gaf(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rResponse)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvProgress(pSvc, pClientEventCtrl, rResponse);
		}
	}

	internal unsafe static void gag(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rResponse)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvSuccess(pSvc, pClientEventCtrl, rResponse);
		}
	}

	internal unsafe static void gah(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rResponse)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvFailure(pSvc, pClientEventCtrl, rResponse);
		}
	}

	internal unsafe static void gai(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rResponse)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvTerminationProgress(pSvc, pClientEventCtrl, rResponse);
		}
	}

	internal unsafe static void gaj(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rResponse)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvTerminationSuccess(pSvc, pClientEventCtrl, rResponse);
		}
	}

	internal unsafe static void gak(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rResponse)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvTerminationFailure(pSvc, pClientEventCtrl, rResponse);
		}
	}

	internal unsafe static void gal(SipSessionEvents* e, ISipSessionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rPacket)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvNewSessionNeededForOriginalInviteResponse(pSvc, pClientEventCtrl, rPacket);
		}
	}

	internal unsafe static void gam(SipSessionEvents* e, ISipSessionSvc* pSvc, void* opq, CSipPacket* rRequest)
	{
		SipSession sipSession = fzx(e);
		if (sipSession != null)
		{
			sipSession.EvInviteSuccessResponseTimeout(pSvc, opq, rRequest);
		}
	}

	/// <summary>
	/// Uses the same lock-and-trace pattern as fzy and also checks _disposed. A disposed session
	/// only traces the attempt; the request is neither recorded nor dispatched.
	/// </summary>
	internal unsafe static void gar(SipSessionGenericManager* e, ISipGenericSvc* pSvc, ISipServerEventControl* pServerEventCtrl, CSipPacket* rRequest)
	{
		SipSession sipSession = gaq(e);
		if (sipSession != null)
		{
			Monitor.Enter(sipSession._syncRoot);
			try
			{
				try
				{
					bool disposed = sipSession._disposed;
					if (disposed)
					{
						object[] args = new object[0];
						sipSession.Trace("cannot execure 'SipSessionGenericManager::EvRequest' because object is already disposed", args);
					}
					else
					{
						gav(e, "incoming generic request", new object[0]);
						SipIncomingRequest sipIncomingRequest = new SipIncomingRequest(pServerEventCtrl, rRequest);
						// The request is stored in _incomingRequests before the IncomingRequest
						// event is handed off, so it is already tracked when handlers receive it.
						sipSession._incomingRequests.Add(sipIncomingRequest);
						SipIncomingRequestEventArgs sipIncomingRequestEventArgs = new SipIncomingRequestEventArgs(sipIncomingRequest);
						object[] args = new object[]
						{
							sipSession,
							sipIncomingRequestEventArgs
						};
						// Dispatch goes by event name "IncomingRequest" on SipSession, with the
						// session as sender and the event args.
						SipExecuteDelegateInThread.Execute("IncomingRequest", typeof(SipSession), sipSession, args);
					}
				}
				catch (Exception ex)
				{
					object[] args = new object[]
					{
						ex
					};
					gav(e, "error in 'SipSessionGenericManager::EvRequest': {0}", args);
				}
			}
			finally
			{
				Monitor.Exit(sipSession._syncRoot);
			}
		}
	}

	/// <summary>
	/// The manager pointer is ignored; output goes to TraceHelper with a null first argument.
	/// </summary>
	internal unsafe static void gav(SipSessionGenericManager* e, string format, params object[] args)
	{
		TraceHelper.Trace(null, format, args);
	}

	/// <summary>
	/// Reinterprets the token pointer as a string pointer, so the string data must begin at offset
	/// 0 of the token.
	/// </summary>
	internal unsafe static CString* hhf(CToken* e)
	{
		return (CString*)e;
	}

	internal unsafe static CSipHeader* hie(CHeaderList* e, ESipHeaderType eType, int* rres, uint uMaxToParse)
	{
		return hig(e, eType, rres, uMaxToParse);
	}

	/// <summary>
	/// Reads the header-list pointer field at offset 48 of the body.
	/// </summary>
	internal unsafe static CHeaderList* gaw(CSipMessageBody* e)
	{
		return *(CHeaderList**)((byte*)e + 48);
	}

	/// <summary>
	/// Interior address: the header list is embedded at offset 12, while the request line at offset
	/// 4 is a stored pointer.
	/// </summary>
	internal unsafe static CHeaderList* hih(CSipPacketParser* e)
	{
		return (CHeaderList*)((byte*)e + 12);
	}

	internal unsafe static CRequestLine* hhn(CSipPacketParser* e)
	{
		return *(CRequestLine**)((byte*)e + 4);
	}

	/// <summary>
	/// The privacy and redirection forwarders call the resolved session with no null check, lock or
	/// exception handling.
	/// </summary>
	internal unsafe static void gbi(SipSessionPrivacyEvents* e, ISipPrivacySvc* pSvc, CSipPacket* rRequest, void** rApplicationData)
	{
		Module1.gbh(e).EvUncertifiedPrivacy(pSvc, rRequest, rApplicationData);
	}

	internal unsafe static void gbj(SipSessionPrivacyEvents* e, ISipPrivacySvc* pSvc, bool bSharedTrustedPrivacy)
	{
		Module1.gbh(e).EvPrivacyDnsResolutionCompleted(pSvc, bSharedTrustedPrivacy);
	}

	internal unsafe static void gbr(SipSessionRedirectionEvents* e, ISipRedirectionSvc* pSvc, ISipClientEventControl* pClientEventCtrl, CSipPacket* rPacket)
	{
		Module1.gbq(e).EvRedirected(pSvc, pClientEventCtrl, rPacket);
	}

	internal unsafe static void gbv()
	{
		djv = djp;
	}

	/// <summary>
	/// Reads the header-list pointer field at offset 44 of the URI.
	/// </summary>
	internal unsafe static CHeaderList* gbw(CSipUri* e)
	{
		return *(CHeaderList**)((byte*)e + 44);
	}

	/// <summary>
	/// Tests the container at offset 4 through gck, which passes it to fwd.
	/// </summary>
	internal unsafe static bool gbx(CHeaderList* e)
	{
		return gck((cm*)((byte*)e + 4));
	}

	/// <summary>
	/// Referee events are accepted and ignored; gce, gcf and gcj are empty too.
	/// </summary>
	internal unsafe static void gcd(SipSessionRefereeEvents* e, ISipRefereeSvc* pSvc, ISipServerEventControl* pServerEventControl, void* referId, uint uExpirationSec, CSipPacket* rSubscribe)
	{
	}

	internal unsafe static void gce(SipSessionRefereeEvents* e, ISipRefereeSvc* pSvc, ISipServerEventControl* pServerEventControl, void* referId, CSipPacket* rSubscribe)
	{
	}

	internal unsafe static void gcf(SipSessionRefereeEvents* e, ISipRefereeSvc* pSvc, void* applicationData, CSipPacket* rRequest, int reason)
	{
	}

	internal unsafe static void gcj(SipSessionRefereeEvents* e, ISipRefereeSvc* pSvc, void* referId)
	{
	}

	internal unsafe static bool gck(cm* e)
	{
		return fwd((CVectorBase*)e);
	}

	internal unsafe static void gco()
	{
		dnf = dnd;
	}

	/// <summary>
	/// Referrer success and failure are forwarded without a lock; the remaining referrer events
	/// below are ignored.
	/// </summary>
	internal unsafe static void gcu(SipSessionReferrerEvents* e, ISipReferrerSvc* pSvc, ISipClientEventControl* pClientEventControl, void* referId, CSipPacket* rResponse)
	{
		Module1.gcs(e).EvReferSuccess(pSvc, pClientEventControl, referId, rResponse);
	}

	internal unsafe static void gcv(SipSessionReferrerEvents* e, ISipReferrerSvc* pSvc, ISipClientEventControl* pClientEventControl, void* referId, CSipPacket* rResponse)
	{
		Module1.gcs(e).EvReferFailure(pSvc, pClientEventControl, referId, rResponse);
	}

	internal unsafe static void gdb(SipSessionReferrerEvents* e, ISipReferrerSvc* pSvc, void* applicationData, CSipPacket* rNotify, int reason)
	{
	}

	internal unsafe static void gdc(SipSessionReferrerEvents* e, ISipReferrerSvc* pSvc, void* referId)
	{
	}

	internal unsafe static void gdd(SipSessionReferrerEvents* e, ISipReferrerSvc* pSvc, void* referId)
	{
	}

	internal unsafe static void gdh()
	{
		drb = dqy;
	}

	/// <summary>
	/// Same target as fxf.
	/// </summary>
	internal unsafe static CToken* gdi(CSipHeader* e)
	{
		return hhj(e);
	}

	/// <summary>
	/// Subscriber handlers only trace the event name under the session lock; none of the event
	/// parameters is read.
	/// </summary>
	internal unsafe static void gdn(SipSessionSubscriberManager* e, ISipSubscriberSvc* pSvc, ISipClientEventControl* pClientEventControl, CString* rstrEvent, CString* rstrId, CSipPacket* rResponse)
	{
		SipSession sipSession = gdm(e);
		if (sipSession != null)
		{
			Monitor.Enter(sipSession._syncRoot);
			try
			{
				try
				{
					object[] args = new object[0];
					sipSession.Trace("SipSessionSubscriberManager::EvProgress()", args);
				}
				catch (Exception ex)
				{
					object[] args = new object[]
					{
						ex
					};
					sipSession.Trace("error in 'SipSessionSubscriberManager::EvProgress': {0}", args);
				}
			}
			finally
			{
				Monitor.Exit(sipSession._syncRoot);
			}
		}
	}

	internal unsafe static void gdo(SipSessionSubscriberManager* e, ISipSubscriberSvc* pSvc, ISipClientEventControl* pClientEventControl, CString* rstrEvent, CString* rstrId, CSipPacket* rResponse)
	{
		SipSession sipSession = gdm(e);
		if (sipSession != null)
		{
			Monitor.Enter(sipSession._syncRoot);
			try
			{
				try
				{
					object[] args = new object[0];
					sipSession.Trace("SipSessionSubscriberManager::EvSuccess()", args);
				}
				catch (Exception ex)
				{
					object[] args = new object[]
					{
						ex
					};
					sipSession.Trace("error in 'SipSessionSubscriberManager::EvSuccess': {0}", args);
				}
			}
			finally
			{
				Monitor.Exit(sipSession._syncRoot);
			}
		}
	}

	internal unsafe static void gdp(SipSessionSubscriberManager* e, ISipSubscriberSvc* pSvc, ISipClientEventControl* pClientEventControl, uint uMinExpirationSec, CString* rstrEvent, CString* rstrId, CSipPacket* rResponse)
	{
		SipSession sipSession = gdm(e);
		if (sipSession != null)
		{
			Monitor.Enter(sipSession._syncRoot);
			try
			{
				try
				{
					object[] args = new object[0];
					sipSession.Trace("SipSessionSubscriberManager::EvIntervalTooSmall()", args);
				}
				catch (Exception ex)
				{
					object[] args = new object[]
					{
						ex
					};
					sipSession.Trace("error in 'SipSessionSubscriberManager::EvIntervalTooSmall': {0}", args);
				}
			}
			finally
			{
				Monitor.Exit(sipSession._syncRoot);
			}
		}
	}

	internal unsafe static void gdq(SipSessionSubscriberManager* e, ISipSubscriberSvc* pSvc, ISipClientEventControl* pClientEventControl, CString* rstrEvent, CString* rstrId, CSipPacket* rResponse)
	{
		SipSession sipSession = gdm(e);
		if (sipSession != null)
		{
			Monitor.Enter(sipSession._syncRoot);
			try
			{
				try
				{
					object[] args = new object[0];
					sipSession.Trace("SipSessionSubscriberManager::EvFailure()", args);
				}
				catch (Exception ex)
				{
					object[] args = new object[]
					{
						ex
					};
					sipSession.Trace("error in 'SipSessionSubscriberManager::EvFailure': {0}", args);
				}
			}
			finally
			{
				Monitor.Exit(sipSession._syncRoot);
			}
		}
	}

	internal unsafe static void gds(SipSessionSubscriberManager* e, ISipSubscriberSvc* pSvc, ISipServerEventControl* pServerEventControl, CString* rstrEvent, CString* rstrId, CSipPacket* rNotify)
	{
		SipSession sipSession = gdm(e);
		if (sipSession != null)
		{
			Monitor.Enter(sipSession._syncRoot);
			try
			{
				try
				{
					object[] args = new object[0];
					sipSession.Trace("SipSessionSubscriberManager::EvTerminated()", args);
				}
				catch (Exception ex)
				{
					object[] args = new object[]
					{
						ex
					};
					sipSession.Trace("error in 'SipSessionSubscriberManager::EvTerminated': {0}", args);
				}
			}
			finally
			{
				Monitor.Exit(sipSession._syncRoot);
			}
		}
	}
}
