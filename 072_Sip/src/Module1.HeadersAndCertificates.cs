/*
 * Accessors and lifecycle helpers that reach into native SIP, DNS-resolver, SDP and certificate
 * objects through raw pointers and fixed byte offsets. The methods read a field at a known offset,
 * forward to another helper with a reinterpreted pointer, or construct, copy, destroy and free
 * objects held in raw storage. Element constructors pair with @new, which hands back the supplied
 * address so each object is built in place inside list or vector storage. Destructor helpers take
 * a flags word whose low bit decides whether the memory is also released. The event and output
 * callbacks resolve the owning SipLine and forward to it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// Placement allocation: the size is ignored and the caller's buffer is returned unchanged, so
	/// the caller must already own at least _Size writable bytes at _Where before a constructor
	/// helper runs on it.
	/// </summary>
	internal static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	internal static void fbs(m5t.CVectorBase* self)
	{
		// The int at offset 20 is the vector's element count (fmq and fms read the same slot), so
		// this passes the whole range from index 0 to the current count to gyh.
		Module1.gyh(self, 0u, (uint)*(int*)((byte*)self + 20));
	}

	/// <summary>
	/// Assignment-style helper: gvq runs on self before gvp receives the source, and self is
	/// returned so calls can be chained.
	/// </summary>
	[SpecialName]
	internal static m5t.CMarshaler* fbt(m5t.CMarshaler* self, m5t.CMarshaler* rMarshaler)
	{
		Module1.gvq(self);
		Module1.gvp(self, rMarshaler);
		return self;
	}

	internal static sbyte* fbu(m5t.CString* self)
	{
		// Reads the buffer pointer stored at offset 4 and returns an address 6 bytes into it
		// rather than the buffer start.
		return *(sbyte**)((byte*)self + 4) + 6;
	}

	internal static uint fbv(m5t.CListBase* self)
	{
		// Offset 32 of a list base holds its element count; fbw and fby read the same slot.
		return (uint)*(int*)((byte*)self + 32);
	}

	internal static uint fbw(m5t.CListBase* self)
	{
		return (uint)*(int*)((byte*)self + 32);
	}

	internal static void* fbx(m5t.CListBase* self, uint uIndex)
	{
		// A null lookup result is passed on as null instead of being offset. Otherwise the
		// element's payload starts 8 bytes past the element record.
		m5t.CListBase.SElement* element = Module1.gxz(self, uIndex);
		return element != null ? (byte*)element + 8 : null;
	}

	internal static void fby(m5t.CListBase* self)
	{
		Module1.gxy(self, 0u, (uint)*(int*)((byte*)self + 32));
	}

	internal static m5t.CString* fbz(m5t.CToken* self)
	{
		// The token is reinterpreted directly as its string, so its string data must sit at offset
		// 0.
		return (m5t.CString*)self;
	}

	internal static m5t.CToken* fca(m5t.CNameAddr* self)
	{
		// The display-name token of a name-addr is embedded at offset 4, not reached through a
		// pointer.
		return (m5t.CToken*)((byte*)self + 4);
	}

	internal static m5t.CSipUri* fcb(m5t.CNameAddr* self)
	{
		return Module1.gvv(self);
	}

	internal static m5t.CNameAddr* fcc(m5t.CSipHeader* self)
	{
		return Module1.fcg(self);
	}

	internal static m5t.CNameAddr* fcd(m5t.CSipHeader* self)
	{
		return Module1.fcg(self);
	}

	internal static m5t.CToken* fce(m5t.CSipHeader* self)
	{
		return Module1.fcf(self);
	}

	internal static m5t.CToken* fcf(m5t.CSipHeader* self)
	{
		return (m5t.CToken*)Module1.fci(self);
	}

	internal static m5t.CNameAddr* fcg(m5t.CSipHeader* self)
	{
		return (m5t.CNameAddr*)Module1.fch(self);
	}

	/// <summary>
	/// Offset 56 of a header holds one pointer that fch reads as a name-addr form and fci reads as
	/// a token form. Callers must choose the accessor that matches the form the header actually
	/// stores, because nothing here checks it.
	/// </summary>
	internal static m5t.CSipHeader.SNameAddrForm* fch(m5t.CSipHeader* self)
	{
		return *(m5t.CSipHeader.SNameAddrForm**)((byte*)self + 56);
	}

	internal static m5t.CSipHeader.STokenForm* fci(m5t.CSipHeader* self)
	{
		return *(m5t.CSipHeader.STokenForm**)((byte*)self + 56);
	}

	internal static void fcm(m5t.IAsyncResolverUser.SDnsRecord* self)
	{
		Module1.gxe((m5t.CString*)self);
	}

	internal static m5t.SAddressRecord* fcp(m5t.SAddressRecord* self)
	{
		*(int*)self = 0;
		Module1.gvi((m5t.CSocketAddr*)((byte*)self + 8));
		return self;
	}

	internal static void fcs(m5t.SAddressRecord* self)
	{
		// Only the socket address at offset 8 is torn down; the leading int needs no cleanup.
		Module1.gvj((m5t.CSocketAddr*)((byte*)self + 8));
	}

	internal static int fcu(m5t.CHeaderList* self, m5t.CSipHeader* pNewHeader)
	{
		// Convenience overload: both options default to false and the header is appended.
		return Module1.fcu(self, pNewHeader, false, false);
	}

	internal static int fcu(m5t.CHeaderList* self, m5t.CSipHeader* pNewHeader, [MarshalAs(UnmanagedType.U1)] bool bTakeOwnershipOnlyOnSuccess, [MarshalAs(UnmanagedType.U1)] bool bAllowInvalidMultiSetOnOptional)
	{
		// Every insert made through this overload uses the append position; the two flags are
		// passed to gyj unchanged.
		return Module1.gyj(self, pNewHeader, m5t.CHeaderList.EInsertPosition.eActual_Append, bTakeOwnershipOnlyOnSuccess, bAllowInvalidMultiSetOnOptional);
	}

	internal static m5t.CRequestLine* fcv(m5t.CSipPacketParser* self)
	{
		// The parser keeps a pointer to its request line at offset 4; fom returns the header list
		// embedded at offset 12.
		return *(m5t.CRequestLine**)((byte*)self + 4);
	}

	internal static void fdd(m5t.CSipParserSvc.SListenAddress* self, m5t.CSipParserSvc.SListenAddress* rElement)
	{
		Module1.gwx((m5t.CHostPort*)self, (m5t.CHostPort*)rElement);
	}

	internal static void fde()
	{
		// Copies one static field into another; each call overwrites axh with the current avz.
		axh = avz;
	}

	internal static m5t.ESipMethod fdf(m5t.CRequestLine* self)
	{
		// Reads the method token embedded at offset 4 of the request line and converts its string
		// to a method value through gxc.
		return Module1.gxc(Module1.fbz((m5t.CToken*)((byte*)self + 4)));
	}

	internal static int fga(m5t.CCertificate* self, m5t.CBlob* pX509)
	{
		// These certificate accessors reinterpret the generic certificate as the concrete
		// implementation type and forward unchanged, so any CCertificate passed in must actually
		// have that layout.
		return Module1.gwa((m5t.CCertificateOpenSsl*)self, pX509);
	}

	internal static int fgb(m5t.CCertificate* self, m5t.CBlob* pX509)
	{
		return Module1.gwb((m5t.CCertificateOpenSsl*)self, pX509);
	}

	internal static int fgc(m5t.CCertificate* self, m5t.CBlob* pX509)
	{
		return Module1.gwc((m5t.CCertificateOpenSsl*)self, pX509);
	}

	internal static int fgd(m5t.CCertificate* self, m5t.CBlob* pX509)
	{
		return Module1.gwd((m5t.CCertificateOpenSsl*)self, pX509);
	}

	internal static int fge(m5t.CCertificate* self, m5t.CCertificateBase.EVersion* peVersion)
	{
		return Module1.gwe((m5t.CCertificateOpenSsl*)self, peVersion);
	}

	internal static int fgf(m5t.CCertificate* self, m5t.CBlob* pSerialNumber)
	{
		return Module1.gwf((m5t.CCertificateOpenSsl*)self, pSerialNumber);
	}
	internal static int fgg(m5t.CCertificate* self, m5t.CTime* pNotAfter)
	{
		return Module1.gwg((m5t.CCertificateOpenSsl*)self, pNotAfter);
	}

	internal static int fgh(m5t.CCertificate* self, m5t.CTime* pNotBefore)
	{
		return Module1.gwh((m5t.CCertificateOpenSsl*)self, pNotBefore);
	}

	internal static int fgi(m5t.CCertificate* self, m5t.CCertificateIssuer* pIssuer)
	{
		return Module1.gwi((m5t.CCertificateOpenSsl*)self, pIssuer);
	}

	internal static int fgj(m5t.CCertificate* self, m5t.CCertificateSubject* pSubject)
	{
		return Module1.gwj((m5t.CCertificateOpenSsl*)self, pSubject);
	}

	internal static int fgk(m5t.CCertificate* self, m5t.CPublicKey* pPublicKey)
	{
		return Module1.gwk((m5t.CCertificateOpenSsl*)self, pPublicKey);
	}

	internal static int fgl(m5t.CCertificate* self, m5t.CPublicKeyOpenSsl.EAlgorithm* peSignatureAlgorithm, m5t.CBlob* pSignature)
	{
		return Module1.gwl((m5t.CCertificateOpenSsl*)self, peSignatureAlgorithm, pSignature);
	}

	internal static int fgm(m5t.CCertificate* self, uint uExtension, m5t.CCertificateExtension* pExtension)
	{
		return Module1.gwm((m5t.CCertificateOpenSsl*)self, uExtension, pExtension);
	}
	internal static int fgn(m5t.CCertificate* self, m5t.CCertificateExtensionOpenSsl.EType eType, m5t.CCertificateExtension* pExtension)
	{
		return Module1.gwn((m5t.CCertificateOpenSsl*)self, eType, pExtension);
	}

	internal static int fgo(m5t.CCertificate* self, uint* puExtensionCount)
	{
		return Module1.gwo((m5t.CCertificateOpenSsl*)self, puExtensionCount);
	}

	internal static int fgp(m5t.CCertificate* self, m5t.CPrivateKey* pPrivateKey)
	{
		// Unlike its neighbours, this one forwards through the certificate base type rather than
		// the concrete type.
		return Module1.gya((m5t.CCertificateBase*)self, pPrivateKey);
	}

	internal static int fgq(m5t.CCertificate* self, m5t.CPublicKey* pIssuerPublicKey)
	{
		return Module1.gwp((m5t.CCertificateOpenSsl*)self, pIssuerPublicKey);
	}

	internal static void fgz(m5t.CFqdn* self)
	{
		Module1.gxe((m5t.CString*)self);
	}

	internal static m5t.CFqdn* fha(m5t.CFqdn* self, m5t.CFqdn* rSrc)
	{
		// Guard for self-assignment: with rSrc equal to self the method returns at once and copies
		// nothing.
		if (rSrc != self)
		{
			// The string part is copied first, then the 16-bit value at offset 8 is copied
			// alongside it.
			Module1.gxf((m5t.CString*)self, (m5t.CString*)rSrc);
			*(ushort*)((byte*)self + 8) = *(ushort*)((byte*)rSrc + 8);
		}
		return self;
	}
	internal static m5t.CSdpFieldAttributeIceRemoteCandidates.CIceRemoteCandidates* fhe(m5t.CSdpFieldAttributeIceRemoteCandidates.CIceRemoteCandidates* self, m5t.CSdpFieldAttributeIceRemoteCandidates.CIceRemoteCandidates* rFrom)
	{
		// Member-wise copy with a self-assignment guard: the int at 8, the fqdn at 12 through fha,
		// then the socket address at 24.
		if (self != rFrom)
		{
			*(int*)((byte*)self + 8) = *(int*)((byte*)rFrom + 8);
			Module1.fha((m5t.CFqdn*)((byte*)self + 12), (m5t.CFqdn*)((byte*)rFrom + 12));
			Module1.gvk((m5t.CSocketAddr*)((byte*)self + 24), (m5t.CSocketAddr*)((byte*)rFrom + 24));
		}
		return self;
	}

	internal static bool* fhh(bool* rParam)
	{
		// Identity helpers that return their argument pointer unchanged.
		return rParam;
	}

	internal static void** fhi(void** rParam)
	{
		return rParam;
	}

	internal static void fhl(m5t.bx* self)
	{
		// Clears a list by passing its full index range to gxy through fby.
		Module1.fby((m5t.CListBase*)self);
	}

	internal static void fhm(m5t.bx* self, void* pvoid)
	{
		// Default-constructs a 168-byte socket address in the caller-supplied storage; self is not
		// used.
		Module1.gvi((m5t.CSocketAddr*)Module1.@new(168u, pvoid));
	}

	internal static void fhn(m5t.bx* self, void* pvoidDestination, void* pvoidSource)
	{
		// Copy-constructs the socket address from pvoidSource into raw destination storage.
		Module1.gvi((m5t.CSocketAddr*)Module1.@new(168u, pvoidDestination), (m5t.CSocketAddr*)pvoidSource);
	}

	internal static void fhq(m5t.cd* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static void fhr(m5t.cd* self, void* pvoid)
	{
		// The element constructors below share one pattern. Each passes the element's byte size to
		// @new, which ignores it, and then runs a constructor on the raw slot: 80 bytes here, and
		// 184, 8, 92, 176, 148 and 72 for the following types.
		Module1.fhg((m5t.CDnsPacket.SSrvRecordData*)Module1.@new(80u, pvoid));
	}

	internal static void fhs(m5t.cd* self, void* pvoidDestination, void* pvoidSource)
	{
		Module1.fhg((m5t.CDnsPacket.SSrvRecordData*)Module1.@new(80u, pvoidDestination), (m5t.CDnsPacket.SSrvRecordData*)pvoidSource);
	}

	internal static void fhw(m5t.bz* self, void* pvoid)
	{
		// Constructs an address record in place in the supplied slot; fhx below is the
		// copy-constructing counterpart for the same element type.
		Module1.fck((m5t.IAsyncResolverUser.SAddressRecord*)Module1.@new(184u, pvoid));
	}

	internal static void fhx(m5t.bz* self, void* pvoidDestination, void* pvoidSource)
	{
		Module1.fck((m5t.IAsyncResolverUser.SAddressRecord*)Module1.@new(184u, pvoidDestination), (m5t.IAsyncResolverUser.SAddressRecord*)pvoidSource);
	}
	internal static void fib(m5t.cb* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static void fic(m5t.cb* self, void* pvoid)
	{
		// Default-constructs an 8-byte string in raw element storage; fid copy-constructs one from
		// an existing string.
		Module1.gxd((m5t.CString*)Module1.@new(8u, pvoid));
	}

	internal static void fid(m5t.cb* self, void* pvoidDestination, void* pvoidSource)
	{
		Module1.gxd((m5t.CString*)Module1.@new(8u, pvoidDestination), (m5t.CString*)pvoidSource);
	}

	internal static void fih(m5t.cc* self, void* pvoid)
	{
		Module1.fcl((m5t.IAsyncResolverUser.SSrvRecord*)Module1.@new(92u, pvoid));
	}

	internal static void fii(m5t.cc* self, void* pvoidDestination, void* pvoidSource)
	{
		Module1.fcl((m5t.IAsyncResolverUser.SSrvRecord*)Module1.@new(92u, pvoidDestination), (m5t.IAsyncResolverUser.SSrvRecord*)pvoidSource);
	}

	internal static void fim(m5t.ci* self, void* pvoid)
	{
		// Uses the fcp constructor defined in this class, so the slot's first int is set to zero.
		Module1.fcp((m5t.SAddressRecord*)Module1.@new(176u, pvoid));
	}

	internal static void fin(m5t.ci* self, void* pvoidDestination, void* pvoidSource)
	{
		Module1.fcp((m5t.SAddressRecord*)Module1.@new(176u, pvoidDestination), (m5t.SAddressRecord*)pvoidSource);
	}

	internal static void fir(m5t.ch* self, void* pvoid)
	{
		Module1.fcq((m5t.SSrvRecord*)Module1.@new(148u, pvoid));
	}

	internal static void fis(m5t.ch* self, void* pvoidDestination, void* pvoidSource)
	{
		Module1.fcq((m5t.SSrvRecord*)Module1.@new(148u, pvoidDestination), (m5t.SSrvRecord*)pvoidSource);
	}

	internal static void fiw(m5t.cq* self, void* pvoid)
	{
		Module1.fcr((m5t.SEnumService*)Module1.@new(72u, pvoid));
	}

	internal static void fix(m5t.cq* self, void* pvoidDestination, void* pvoidSource)
	{
		Module1.fcr((m5t.SEnumService*)Module1.@new(72u, pvoidDestination), (m5t.SEnumService*)pvoidSource);
	}

	internal static uint fjb(m5t.ei* self)
	{
		return Module1.fbv((m5t.CListBase*)self);
	}

	internal static m5t.SEComGuid** fjc(m5t.ei* self, uint uIndex)
	{
		return (m5t.SEComGuid**)Module1.fbx((m5t.CListBase*)self, uIndex);
	}

	internal static int fjd(m5t.ei* self, m5t.SEComGuid** rElement)
	{
		// Appends one element: the insert index is the current count, so with 3 elements rElement
		// goes to index 3, and gxx's result is returned.
		return Module1.flh(self, Module1.flg(self), 1u, rElement);
	}
	internal static void fje(m5t.ei* self, void* pvoid)
	{
		unsafe
		{
			// Reserves a 4-byte pointer slot in place and leaves its contents as they were.
			m5t.SEComGuid** pointer = (m5t.SEComGuid**)Module1.@new(4u, pvoid);
		}
	}

	internal static void fjf(m5t.ei* self, void* pvoidDestination, void* pvoidSource)
	{
		*(int*)Module1.@new(4u, pvoidDestination) = *(int*)pvoidSource;
	}

	internal static void* fjj(m5t.CDnsPacket.SSrvRecordData* self, uint flags)
	{
		// Deleting-destructor pattern: the destructor always runs, and bit 0 of flags decides
		// whether the 80 bytes are also freed. With flags 1 the record is destroyed and released;
		// with 0 it is only destroyed. The pointer is returned either way.
		Module1.fke(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self, 80u);
		}
		return self;
	}

	internal static void* fjl(m5t.IAsyncResolverUser.SAddressRecord* self, uint flags)
	{
		// Same destroy-then-optionally-free pattern, here for 184-byte address records.
		Module1.fcn(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self, 184u);
		}
		return self;
	}

	internal static void* fjp(m5t.IAsyncResolverUser.SSrvRecord* self, uint flags)
	{
		Module1.fco(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self, 92u);
		}
		return self;
	}
	/// <summary>
	/// Copy constructor: the leading int is copied, then the socket address at offset 8 is
	/// copy-constructed from the source's.
	/// </summary>
	[SpecialName]
	internal static m5t.SAddressRecord* fcp(m5t.SAddressRecord* self, m5t.SAddressRecord* source)
	{
		*(int*)self = *(int*)source;
		Module1.gvi((m5t.CSocketAddr*)((byte*)self + 8), (m5t.CSocketAddr*)((byte*)source + 8));
		return self;
	}

	internal static void* fjt(m5t.SAddressRecord* self, uint flags)
	{
		// Destroys through fcs and frees 176 bytes only when bit 0 of flags is set.
		Module1.fcs(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self, 176u);
		}
		return self;
	}

	internal static void* fjv(m5t.SSrvRecord* self, uint flags)
	{
		Module1.fct(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self, 148u);
		}
		return self;
	}

	internal static void* fjx(m5t.SEnumService* self, uint flags)
	{
		Module1.fkf(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self, 72u);
		}
		return self;
	}

	internal static m5t.bx* fkl(m5t.bx* self, m5t.bx* rList)
	{
		// List assignment copies the base list through gxw, then the two ints at offsets 56 and 60
		// that sit past the base. The sibling list types below repeat this exact layout.
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static m5t.bz* fko(m5t.bz* self, m5t.bz* rList)
	{
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static void fkp(m5t.bz* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static m5t.cb* fkq(m5t.cb* self, m5t.cb* rList)
	{
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static m5t.cc* fkr(m5t.cc* self, m5t.cc* rList)
	{
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static void fks(m5t.cc* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static m5t.ci* fkt(m5t.ci* self, m5t.ci* rList)
	{
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static void fku(m5t.ci* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static m5t.ch* fkv(m5t.ch* self, m5t.ch* rList)
	{
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static void fkw(m5t.ch* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static m5t.cq* fkx(m5t.cq* self, m5t.cq* rList)
	{
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static void fky(m5t.cq* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static void flc(m5t.ep* self, void* pvoid)
	{
		unsafe
		{
			m5t.CSdpCapabilitiesMgr.SRtpPayloadNegotiated** pointer = (m5t.CSdpCapabilitiesMgr.SRtpPayloadNegotiated**)Module1.@new(4u, pvoid);
		}
	}

	internal static void fld(m5t.ep* self, void* pvoidDestination, void* pvoidSource)
	{
		*(int*)Module1.@new(4u, pvoidDestination) = *(int*)pvoidSource;
	}
	[SpecialName]
	internal static m5t.el* flf(m5t.el* self, m5t.el* rSrc)
	{
		*(m5t.CSipPersistentConnectionList.SPacketUpdatedParams**)self = null;
		// The owned pointer is nulled before the transfer, so fmf's reset never frees
		// uninitialised memory.
		Module1.fmf(self, rSrc);
		return self;
	}

	internal static uint flg(m5t.ei* self)
	{
		return Module1.fbw((m5t.CListBase*)self);
	}

	internal static int flh(m5t.ei* self, uint uIndex, uint uCount, m5t.SEComGuid** rElement)
	{
		// Inserts uCount elements taken from rElement at uIndex; the list's own gxx does the work.
		return Module1.gxx((m5t.CListBase*)self, uIndex, uCount, (void*)rElement);
	}

	internal static void fli(m5t.ei* self)
	{
		Module1.fby((m5t.CListBase*)self);
	}

	internal static void* flp(m5t.CSipPersistentConnectionList.SPacketUpdatedParams* self, uint flags)
	{
		// Destroys through fhf, then frees the 8-byte object only when bit 0 of flags is set.
		Module1.fhf(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self, 8u);
		}
		return self;
	}

	/// <summary>
	/// The methods from here to flz have no work to do: the destructors are empty and the accessors
	/// return self.
	/// </summary>
	internal static void fls(m5t.es* self)
	{
	}

	internal static m5t.es* flt(m5t.es* self)
	{
		return self;
	}

	internal static void flu(m5t.et* self)
	{
	}

	internal static m5t.et* flv(m5t.et* self)
	{
		return self;
	}

	internal static void flw(m5t.eu* self)
	{
	}

	internal static m5t.eu* flx(m5t.eu* self)
	{
		return self;
	}

	internal static void fly(m5t.ev* self)
	{
	}
	internal static m5t.ev* flz(m5t.ev* self)
	{
		return self;
	}
	internal static m5t.cd* fma(m5t.cd* self, m5t.cd* rList)
	{
		Module1.gxw((m5t.CListBase*)self, (m5t.CListBase*)rList);
		*(int*)((byte*)self + 56) = *(int*)((byte*)rList + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)rList + 60);
		return self;
	}

	internal static uint* fmb(m5t.eo* self)
	{
		// The wrapped value sits at offset 4 of the object and a second member at offset 8; each
		// is reached through its own typed accessor.
		return Module1.hhx((m5t.ev*)((byte*)self + 4));
	}

	internal static void** fmc(m5t.eo* self)
	{
		return Module1.hhy((m5t.eu*)((byte*)self + 8));
	}

	internal static void fme(m5t.ep* self)
	{
		Module1.fbs((m5t.CVectorBase*)self);
	}
	internal static m5t.el* fmf(m5t.el* self, m5t.el* rRhs)
	{
		if (rRhs != self)
		{
			// Ownership transfer: the pointer moves into self, which frees whatever self held, and
			// the source is then emptied. Without the self-check, self-transfer would free the
			// object and then keep the dangling pointer.
			Module1.fmp(self, *(m5t.CSipPersistentConnectionList.SPacketUpdatedParams**)rRhs);
			*(m5t.CSipPersistentConnectionList.SPacketUpdatedParams**)rRhs = null;
		}
		return self;
	}

	internal static uint* fmg(m5t.ev* self)
	{
		return (uint*)self;
	}

	internal static void** fmh(m5t.eu* self)
	{
		return (void**)self;
	}

	internal static uint* fmi(m5t.eq* self)
	{
		return Module1.hhx((m5t.ev*)((byte*)self + 4));
	}

	internal static m5t.ep* fmj(m5t.eq* self)
	{
		return Module1.hhz((m5t.et*)((byte*)self + 8));
	}

	internal static m5t.ep* fmk(m5t.et* self)
	{
		return (m5t.ep*)self;
	}

	internal static uint* fml(m5t.er* self)
	{
		return Module1.hhx((m5t.ev*)((byte*)self + 4));
	}

	internal static m5t.CSdpCapabilitiesMgr.SRtpPayloadNegotiated** fmm(m5t.er* self)
	{
		return Module1.hia((m5t.es*)((byte*)self + 8));
	}

	internal static m5t.CSdpCapabilitiesMgr.SRtpPayloadNegotiated** fmn(m5t.es* self)
	{
		return (m5t.CSdpCapabilitiesMgr.SRtpPayloadNegotiated**)self;
	}

	internal static m5t.ep* fmo(m5t.ep* self, m5t.ep* rVector)
	{
		// Vector assignment copies the base vector, then the two ints at offsets 36 and 40 that
		// sit after it.
		Module1.gyg((m5t.CVectorBase*)self, (m5t.CVectorBase*)rVector);
		*(int*)((byte*)self + 36) = *(int*)((byte*)rVector + 36);
		*(int*)((byte*)self + 40) = *(int*)((byte*)rVector + 40);
		return self;
	}
	internal static void fmp(m5t.el* self, m5t.CSipPersistentConnectionList.SPacketUpdatedParams* pObject)
	{
		// Reset of the single owned pointer: any existing object is destroyed and freed through
		// flp with flag 1 before the new pointer is stored. Passing null simply releases the
		// current object.
		m5t.CSipPersistentConnectionList.SPacketUpdatedParams** slot = (m5t.CSipPersistentConnectionList.SPacketUpdatedParams**)self;
		if (*slot != null)
		{
			m5t.CSipPersistentConnectionList.SPacketUpdatedParams* current = *slot;
			void* result;
			if (current != null)
			{
				result = Module1.flp(current, 1u);
			}
			else
			{
				result = null;
			}
		}
		*slot = pObject;
	}

	internal static uint* hhx(m5t.ev* self)
	{
		return (uint*)self;
	}

	internal static void** hhy(m5t.eu* self)
	{
		return (void**)self;
	}

	internal static m5t.ep* hhz(m5t.et* self)
	{
		return (m5t.ep*)self;
	}

	internal static m5t.CSdpCapabilitiesMgr.SRtpPayloadNegotiated** hia(m5t.es* self)
	{
		return (m5t.CSdpCapabilitiesMgr.SRtpPayloadNegotiated**)self;
	}

	internal static uint fmq(m5t.CVectorBase* self)
	{
		// Offset 20 holds the element count.
		return (uint)*(int*)((byte*)self + 20);
	}

	internal static void* fmr(m5t.CVectorBase* self, uint uIndex)
	{
		return Module1.fms(self, uIndex);
	}

	internal static void* fms(m5t.CVectorBase* self, uint uIndex)
	{
		// Bounds-checked element address: index 0 through count-1 yields the data pointer at
		// offset 32 plus index times the element size at offset 16, and any other index yields
		// null. With size 4 and index 3, the result is data+12.
		if (uIndex < (uint)*(int*)((byte*)self + 20))
		{
			return *(byte**)((byte*)self + 32) + (int)uIndex * *(int*)((byte*)self + 16);
		}
		return null;
	}

	internal static void fnb(Elmerio.Sip.SipLineDigestClientAuthManager* self, string format, params object[] args)
	{
		// Tracing is forwarded with a null first argument, so the call does not depend on self.
		Elmerio.Sip.TraceHelper.Trace(null, format, args);
	}

	internal static uint fnh(m5t.jt* self)
	{
		return Module1.fmq((m5t.CVectorBase*)self);
	}

	internal static m5t.ISipDigestClientAuthSvc.SChallengeData** fni(m5t.jt* self, uint uIndex)
	{
		return (m5t.ISipDigestClientAuthSvc.SChallengeData**)Module1.fmr((m5t.CVectorBase*)self, uIndex);
	}

	internal static void fnq(Elmerio.Sip.SipLineGenericEvents* self, m5t.ISipGenericSvc* pSvc, m5t.ISipServerEventControl* pServerEventCtrl, m5t.CSipPacket* rRequest)
	{
		Elmerio.Sip.SipLine sipLine = null;
		// Each event callback resolves the owning SipLine through fnp and drops the event when
		// none is found.
		sipLine = Module1.fnp(self);
		if (sipLine == null)
		{
			return;
		}
		sipLine.GenericEvRequest(pSvc, pServerEventCtrl, rRequest);
	}

	internal static void fnr(Elmerio.Sip.SipLineGenericEvents* self, m5t.ISipGenericSvc* pSvc, m5t.ISipClientEventControl* pClientEventCtrl, m5t.CSipPacket* rResponse)
	{
		Elmerio.Sip.SipLine sipLine = null;
		sipLine = Module1.fnp(self);
		if (sipLine == null)
		{
			return;
		}
		sipLine.GenericEvProgress(pSvc, pClientEventCtrl, rResponse);
	}

	internal static void fns(Elmerio.Sip.SipLineGenericEvents* self, m5t.ISipGenericSvc* pSvc, m5t.ISipClientEventControl* pClientEventCtrl, m5t.CSipPacket* rResponse)
	{
		Elmerio.Sip.SipLine sipLine = null;
		sipLine = Module1.fnp(self);
		if (sipLine == null)
		{
			return;
		}
		sipLine.GenericEvSuccess(pSvc, pClientEventCtrl, rResponse);
	}

	internal static void fnt(Elmerio.Sip.SipLineGenericEvents* self, m5t.ISipGenericSvc* pSvc, m5t.ISipClientEventControl* pClientEventCtrl, m5t.CSipPacket* rResponse)
	{
		Elmerio.Sip.SipLine sipLine = null;
		sipLine = Module1.fnp(self);
		if (sipLine == null)
		{
			return;
		}
		sipLine.GenericEvFailure(pSvc, pClientEventCtrl, rResponse);
	}

	internal static m5t.CSocketAddr* fnx(m5t.CSipPacket* self)
	{
		// The packet's socket address is embedded at offset 288 and its transport value at offset
		// 456.
		return (m5t.CSocketAddr*)((byte*)self + 288);
	}

	internal static m5t.ESipTransport fny(m5t.CSipPacket* self)
	{
		return (m5t.ESipTransport)(*(int*)((byte*)self + 456));
	}

	internal static void fod(Elmerio.Sip.SipLineOutputControl* self, m5t.ISipCoreOutputControllingSvc* pSvc, void* transactionOpaque, void* opqId, m5t.CSipPacket* rPacket, m5t.ISipCoreOutputControllingMgr.EUpdatingSynchronization* reSynchronization, int* rresUpdate)
	{
		// Only packets with a nonzero transport are inspected. Their socket address is handed to
		// the engine's socket factory configuration when gyl accepts it.
		if ((int)Module1.fny(rPacket) != 0)
		{
			Elmerio.Sip.SipLine sipLine = Module1.foc(self);
			m5t.CSocketAddr* addr = Module1.fnx(rPacket);
			if (Module1.gyl(addr))
			{
				Module1.fpv(sipLine.Engine.SocketFactoryConfigurationMgr, addr);
			}
		}
		*rresUpdate = 0;
	}

	internal static void foh()
	{
		// Copies one static field into another, overwriting bpr with the current bpm.
		bpr = bpm;
	}

	internal static ushort foi(m5t.CSipStatusLine* self)
	{
		// Reads the 16-bit value at offset 4 of the status line; the string that follows is
		// embedded at offset 8.
		return *(ushort*)((byte*)self + 4);
	}

	internal static m5t.CString* foj(m5t.CSipStatusLine* self)
	{
		return (m5t.CString*)((byte*)self + 8);
	}

	internal static m5t.CToken* fok(m5t.CSipHeader* self)
	{
		return Module1.hhj(self);
	}

	internal static m5t.CToken* hhj(m5t.CSipHeader* self)
	{
		return (m5t.CToken*)Module1.hhm(self);
	}

	internal static m5t.CSipHeader.STokenForm* hhm(m5t.CSipHeader* self)
	{
		// Same offset-56 slot as fci, read as a token form.
		return *(m5t.CSipHeader.STokenForm**)((byte*)self + 56);
	}

	internal static m5t.CSipHeader* fol(m5t.CHeaderList* self, m5t.ESipHeaderType eType, int* rres, uint uMaxToParse)
	{
		// Forwards the header lookup to hif, which receives the result pointer and the parse limit
		// unchanged.
		return Module1.hif(self, eType, rres, uMaxToParse);
	}

	internal static m5t.CHeaderList* fom(m5t.CSipPacketParser* self)
	{
		return (m5t.CHeaderList*)((byte*)self + 12);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool fon(m5t.CSipPacketParser* self)
	{
		// The byte at offset 112 acts as a flag: any nonzero value reads as true.
		return *((byte*)self + 112) != 0;
	}
}
