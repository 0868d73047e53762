/*
 * Typed wrappers over native vector, string and red-black-tree helpers, plus two routines that
 * pick a local source address on a given network interface. The vector wrappers cast a typed
 * vector to m5t.CVectorBase and forward to shared helpers such as gzu, fqa, fbs and hib. The SDP
 * crypto and key-param setters write CString fields at fixed byte offsets. The tree code works on
 * nodes whose words at offsets 0, 4 and 8 are links, whose byte at offset 13 marks the sentinel,
 * and whose value starts at offset 16. Lookups walk from the head node's offset-4 link, and node
 * storage is sized and released at 24 bytes per node.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Elmerio.Sip;

internal partial class Module1
{
    /// <summary>
    /// Forwards to gzu with the start index, element count and element pointer; gjd, gjm and gkb
    /// follow the same shape for their element types.
    /// </summary>
    internal static unsafe int gis(m5t.dr* e, uint uIndex, uint uCount, m5t.CSdpFieldAttributeCrypto* rElement) => gzu((m5t.CVectorBase*) e, uIndex, uCount, (void*) rElement);

    /// <summary>
    /// Copies the base vector part through gyg, then copies the two 32-bit fields at offsets 36 and
    /// 40 from rVector, and returns e so the call can be chained like an assignment.
    /// </summary>
    internal static unsafe m5t.aam* giv(m5t.aam* e, m5t.aam* rVector)
    {
        gyg((m5t.CVectorBase*) e, (m5t.CVectorBase*) rVector);
        *(int*)((nint)e + 36) = *(int*)((nint)rVector + 36);
        *(int*)((nint)e + 40) = *(int*)((nint)rVector + 40);
        return e;
    }

    internal static unsafe uint giw(m5t.aam* e) => fmq((m5t.CVectorBase*) e);

    internal static unsafe m5t.CBlob* gix(m5t.aam* e, uint uIndex) => (m5t.CBlob*)hib((m5t.CVectorBase*) e, uIndex);

    /// <summary>
    /// Passes gjl's result as the index and a count of 1, so exactly one element goes in at the
    /// position gjl reports; gjv does the same for its vector type.
    /// </summary>
    internal static unsafe int giy(m5t.aam* e, m5t.CBlob* rElement) => gjm(e, gjl(e), 1, rElement);

    /// <summary>
    /// Constructs a 52-byte element in place at pvoid and initializes it through gyu with a null
    /// source; gja below does the same but copies from pvoidSource.
    /// </summary>
    internal static unsafe void giz(m5t.aam* e, void* pvoid) => gyu((m5t.CBlob*) @new(52, pvoid), (m5t.CBlob*) 0);

    internal static unsafe void gja(m5t.aam* e, void* pvoidDestination, void* pvoidSource) => gyu((m5t.CBlob*) @new(52, pvoidDestination), (m5t.CBlob*) pvoidSource);

    internal static unsafe uint gjc(m5t.dt* e) => fqa((m5t.CVectorBase*) e);

    internal static unsafe int gjd(m5t.dt* e, uint uIndex, uint uCount, m5t.CSdpLevelMedia* rElement) => gzu((m5t.CVectorBase*) e, uIndex, uCount, (void*) rElement);

    /// <summary>
    /// gji, gjj, gjk, gjn and gkc each hand their vector unchanged to fbs.
    /// </summary>
    internal static unsafe void gji(m5t.ck* e) => fbs((m5t.CVectorBase*) e);

    internal static unsafe void gjj(m5t.ji* e) => fbs((m5t.CVectorBase*) e);

    internal static unsafe void gjk(m5t.dp* e) => fbs((m5t.CVectorBase*) e);

    internal static unsafe uint gjl(m5t.aam* e) => fqa((m5t.CVectorBase*) e);

    internal static unsafe int gjm(m5t.aam* e, uint uIndex, uint uCount, m5t.CBlob* rElement) => gzu((m5t.CVectorBase*) e, uIndex, uCount, (void*) rElement);

    internal static unsafe void gjn(m5t.aam* e) => fbs((m5t.CVectorBase*) e);

    /// <summary>
    /// The crypto attribute keeps its tag CString at offset 8 and its suite CString at offset 24;
    /// both setters pass the incoming C string to gxf on that field.
    /// </summary>
    internal static unsafe void gjo(m5t.CSdpFieldAttributeCrypto* e, sbyte* pszTag) => gxf((m5t.CString*)((nint)e + 8), pszTag);

    internal static unsafe void gjp(m5t.CSdpFieldAttributeCrypto* e, sbyte* pszCyptoSuite) => gxf((m5t.CString*)((nint)e + 24), pszCyptoSuite);

    /// <summary>
    /// Returns the address of the key parameter list embedded at offset 32 of the attribute, not a
    /// separate object, so it lives exactly as long as e.
    /// </summary>
    internal static unsafe m5t.CCryptoKeyParamList* hix(m5t.CSdpFieldAttributeCrypto* e) => (m5t.CCryptoKeyParamList*)((nint)e + 32);

    /// <summary>
    /// Reads the CString at offset 12 of the key-management attribute through fbu.
    /// </summary>
    internal static unsafe sbyte* gjq(m5t.CSdpFieldAttributeKeyMgmt* e) => fbu((m5t.CString*)((nint)e + 12));

    /// <summary>
    /// Key method and key are CString fields at offsets 8 and 16 of the key parameter.
    /// </summary>
    internal static unsafe void gjr(m5t.CCryptoKeyParam* e, sbyte* pszKeyMethod) => gxf((m5t.CString*)((nint)e + 8), pszKeyMethod);

    internal static unsafe void gjs(m5t.CCryptoKeyParam* e, sbyte* pszKey) => gxf((m5t.CString*)((nint)e + 16), pszKey);

    internal static unsafe int gjv(m5t.dw* e, m5t.IMikeyKey** rElement) => gkb(e, gka(e), 1, rElement);

    /// <summary>
    /// Placement-constructs a 4-byte slot at pvoid and writes nothing into it; gjx instead copies
    /// the 32-bit value at pvoidSource into the new slot.
    /// </summary>
    internal static unsafe void gjw(m5t.dw* e, void* pvoid) => @new(4, pvoid);

    internal static unsafe void gjx(m5t.dw* e, void* pvoidDestination, void* pvoidSource) => *(int*)@new(4, pvoidDestination) = *(int*)pvoidSource;

    internal static unsafe uint gka(m5t.dw* e) => fqa((m5t.CVectorBase*) e);

    internal static unsafe int gkb(m5t.dw* e, uint uIndex, uint uCount, m5t.IMikeyKey** rElement) => gzu((m5t.CVectorBase*) e, uIndex, uCount, (void*) rElement);

    internal static unsafe void gkc(m5t.dw* e) => fbs((m5t.CVectorBase*) e);

    /// <summary>
    /// Forwards every argument unchanged to the ANSI FormatMessageA entry point.
    /// </summary>
    internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments) => FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);

    /// <summary>
    /// Picks the IPv4 unicast address on the interface that shares the most dotted-decimal parts
    /// with destinationAddress. Along the way it records in alternativeAddress the last IPv6
    /// address that is not link-local, site-local, Teredo or multicast. Throws SipException when
    /// the interface has no IPv4 properties, when its index differs from ifIdx, or when no IPv4
    /// address exists; alternativeAddress may already be written when the last of these is thrown.
    /// </summary>
    internal static IPAddress gkd(IPInterfaceProperties ipip, IPAddress destinationAddress, uint ifIdx, ref IPAddress alternativeAddress)
    {
        IPv4InterfaceProperties ipv4Properties = ipip.GetIPv4Properties();
        if (object.ReferenceEquals (ipv4Properties, null) != false)
        {
            throw new SipException ("interface not match");
        }
        if ((int) ipv4Properties.Index != (int) ifIdx)
        {
            throw new SipException ("interface not match");
        }
        // Starting at -1 lets the first IPv4 address win even when it matches zero parts.
        int bestMatch = -1;
        IPAddress address = null;
        IEnumerator<UnicastIPAddressInformation> enumerator = ipip.UnicastAddresses.GetEnumerator();
        try
        {
            while (enumerator.MoveNext() != false)
            {
                UnicastIPAddressInformation unicastAddress = enumerator.Current;
                if (unicastAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    string[] localParts = unicastAddress.Address.ToString().Split(new char[] { '.' });
                    string[] destinationParts = destinationAddress.ToString().Split(new char[] { '.' });
                    int matches = 0;
                    for (int i = 0; i < localParts.Length; i++)
                    {
                        if (localParts[i].Equals(destinationParts[i]))
                        {
                            matches++;
                        }
                    }
                    // Strict greater-than keeps the earliest address among equal scores.
                    if (matches > bestMatch)
                    {
                        address = unicastAddress.Address;
                        bestMatch = matches;
                    }
                }
                else if (((unicastAddress.Address.AddressFamily == AddressFamily.InterNetworkV6) && (unicastAddress.Address.IsIPv6LinkLocal == false)) && ((unicastAddress.Address.IsIPv6SiteLocal == false) && ((unicastAddress.Address.IsIPv6Teredo == false) && (unicastAddress.Address.IsIPv6Multicast == false))))
                {
                    // Overwritten on each qualifying IPv6 address, so the last one in enumeration
                    // order is reported.
                    alternativeAddress = unicastAddress.Address;
                }
            }
        }
        finally
        {
            // Disposes the enumerator whether the loop finishes or an exception escapes it.
            if (enumerator != null)
            {
                enumerator.Dispose();
            }
        }
        if (object.ReferenceEquals (address, null) == false)
        {
            return address;
        }
        throw new SipException("Interface found, but there wasn't a IPv4 unicast ip address");
    }

    /// <summary>
    /// IPv6 counterpart of gkd: picks the IPv6 unicast address that best matches destinationAddress
    /// byte by byte, skipping link-local, site-local, Teredo and multicast ones. It records the
    /// last IPv4 address seen in alternativeAddress and throws SipException in the same three cases
    /// as gkd.
    /// </summary>
    internal static IPAddress gke(IPInterfaceProperties ipip, IPAddress destinationAddress, uint ifIdx, ref IPAddress alternativeAddress)
    {
        IPv6InterfaceProperties ipv6Properties = ipip.GetIPv6Properties();
        if (object.ReferenceEquals (ipv6Properties, null) != false)
        {
            throw new SipException ("interface not match");
        }
        if ((int) ipv6Properties.Index != (int) ifIdx)
        {
            throw new SipException ("interface not match");
        }
        int bestScore = -1;
        IPAddress address = null;
        IEnumerator<UnicastIPAddressInformation> enumerator = ipip.UnicastAddresses.GetEnumerator();
        try
        {
            while (enumerator.MoveNext() != false)
            {
                UnicastIPAddressInformation unicastAddress = enumerator.Current;
                if (unicastAddress.Address.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    if ((unicastAddress.Address.IsIPv6LinkLocal == false) && (unicastAddress.Address.IsIPv6SiteLocal == false) && ((unicastAddress.Address.IsIPv6Teredo == false) && (unicastAddress.Address.IsIPv6Multicast == false)))
                    {
                        byte[] localBytes = unicastAddress.Address.GetAddressBytes();
                        byte[] destinationBytes = destinationAddress.GetAddressBytes();
                        int score = 0;
                        for (int i = 0; i < localBytes.Length; i++)
                        {
                            // A byte counts only when it is nonzero and equal at the same
                            // position, so shared runs of zero bytes add nothing.
                            if ((localBytes[i] != 0) && (localBytes[i] == destinationBytes[i]))
                            {
                                // Weights fall from 1<<16 for byte 0 down to 2 for byte 15, and
                                // each weight exceeds the sum of all later ones, so an earlier
                                // matching byte outranks any set of later ones. Example:
                                // 2001:db8::1 against 2001:db8::5 matches bytes 0 to 3 and scores
                                // 65536+32768+16384+8192 = 122880.
                                score += 1 << (0x10 - i);
                            }
                        }
                        // Ties keep the first address in enumeration order, as in gkd.
                        if (score > bestScore)
                        {
                            address = unicastAddress.Address;
                            bestScore = score;
                        }
                    }
                }
                else if (unicastAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    // The last IPv4 address wins, and it is still written when no IPv6 candidate
                    // is found and the method throws.
                    alternativeAddress = unicastAddress.Address;
                }
            }
        }
        finally
        {
            if (enumerator != null)
            {
                enumerator.Dispose();
            }
        }
        if (object.ReferenceEquals (address, null) == false)
        {
            return address;
        }
        throw new SipException("Interface found, but there wasn't a IPv6 unicast ip address");
    }

    /// <summary>
    /// gkf, gkh, gki, gkj, hit and gkk forward to hhj; gkg alone uses fxp instead.
    /// </summary>
    internal static unsafe m5t.CToken* gkf(m5t.CSipHeader* e) => hhj(e);

    internal static unsafe m5t.CToken* gkg(m5t.CSipHeader* e) => fxp(e);

    internal static unsafe m5t.CToken* gkh(m5t.CSipHeader* e) => hhj(e);

    internal static unsafe m5t.CToken* gki(m5t.CSipHeader* e) => hhj(e);

    internal static unsafe m5t.CToken* gkj(m5t.CSipHeader* e) => hhj(e);

    internal static unsafe m5t.CToken* hit(m5t.CSipHeader* e) => hhj(e);

    internal static unsafe m5t.CToken* gkk(m5t.CSipHeader* e) => hhj(e);

    /// <summary>
    /// Two-argument overload that calls the four-argument gkl with eCREATE_IF_NOT_FOUND and 0.
    /// </summary>
    internal static unsafe m5t.CToken* gkl(m5t.CSipHeader* e, sbyte* szName) => gkl(e, szName, m5t.CSipHeader.EParameterCreationBehavior.eCREATE_IF_NOT_FOUND, 0);

    /// <summary>
    /// Does nothing, so gnl and gns leave an iterator holding only its node pointer and drop the
    /// container argument.
    /// </summary>
    internal static unsafe void gkm(std._Iterator_base0* e, void* A_0)
    {
    }

    internal static unsafe void* gkn(uint _Bytes) => @new(_Bytes);

    /// <summary>
    /// Adds 35 to the caller's byte count and reads the value stored in the four bytes just before
    /// the user pointer. The user pointer must lie 4 to 35 bytes past that value; otherwise
    /// _invalid_parameter_noinfo_noreturn is called. On success *_Ptr is replaced by the stored
    /// value. Example: a stored value of 4096 and a user pointer of 4128 give offset 32, which
    /// passes.
    /// </summary>
    internal static unsafe void gko(void** _Ptr, uint* _Bytes)
    {
        *(int*)_Bytes = *(int*)_Bytes + 35;
        void* userPtr = *_Ptr;
        uint container = (uint)(*(int*)((nint)userPtr - 4));
        uint offset = (uint)(*(int*)_Ptr) - container;
        if ((offset < 4U) || (offset > 0x23U))
        {
            _invalid_parameter_noinfo_noreturn();
        }
        *(int*)_Ptr = (int)container;
    }

    internal static unsafe void gkr(std.aes* e) => gll((std.aez*)e);

    /// <summary>
    /// Runs gkv first, then frees the 8-byte object only when bit 0 of A_0 is set; the same pointer
    /// is returned either way.
    /// </summary>
    internal static unsafe void* gku(std.aet* e, uint A_0)
    {
        gkv(e);
        if ((A_0 & 1U) != 0U)
        {
            delete((void*)e, 8);
        }
        return (void*)e;
    }

    internal static unsafe void gkv(std.aet* e) => glc((std.aew*)e);

    /// <summary>
    /// True when glq reports the two iterators unequal; gld is the same negation over gle.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gky(std.aeq* e, std.aeq* _Right) => glq(e, _Right) == false;

    internal static unsafe std.aev* gkz(std.aeu* e) => glp(glr(e));

    /// <summary>
    /// Builds in t an iterator on the head node itself, with the head as its container; gmz builds
    /// one on the node named by the head's offset-0 link.
    /// </summary>
    internal static unsafe std.aeu* glb(std.aew* e, std.aeu* t)
    {
        std.afd* _Array = glt((std.afe*)e);
        gls(t, (std.afc*)(*(int*)_Array), got(_Array));
        return t;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gld(std.aer* e, std.aer* _Right) => gle(e, _Right) == false;

    /// <summary>
    /// Iterators compare by their first word, the node pointer, so two iterators on the same node
    /// are equal whatever container was passed when they were built.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gle(std.aer* e, std.aer* _Right) => *(int*)e == *(int*)_Right;

    /// <summary>
    /// Runs gma, which calls gnd, on the iterator and returns the same iterator so it can be used
    /// inline.
    /// </summary>
    internal static unsafe std.aex* glf(std.aex* e)
    {
        gma((std.aer*)e);
        return e;
    }

    /// <summary>
    /// Yields the value pointer 16 bytes into the iterator's current node, passed through the
    /// identity glo.
    /// </summary>
    internal static unsafe std.aey* glg(std.aex* e) => glo(gmb(e));

    /// <summary>
    /// Frees every real node starting from the root, which is the head's offset-4 link. It then
    /// points the head's three links back at the head and zeroes the word 4 bytes after the head
    /// pointer field. The head stays allocated; gnq does the same for the sockaddr-keyed tree.
    /// </summary>
    internal static unsafe void gli(std.aez* e)
    {
        std.afh* _Myhead = gmg((std.afi*)e);
        std.afg* _Tmp = (std.afg*)(*(int*)_Myhead);
        gml(e, (std.afg*)(*(int*)gmf(_Myhead)));
        *(int*)gmf(_Myhead) = (int)_Tmp;
        *(int*)gme(_Myhead) = (int)_Tmp;
        *(int*)gmd(_Myhead) = (int)_Tmp;
        *(int*)((nint)_Myhead + 4) = 0;
    }

    /// <summary>
    /// Iterator on the head node; glk builds one on the node named by the head's offset-0 link.
    /// </summary>
    internal static unsafe std.aex* glj(std.aez* e, std.aex* t)
    {
        std.afh* _Array = gmg((std.afi*)e);
        gmc(t, (std.afg*)(*(int*)_Array), gou(_Array));
        return t;
    }

    internal static unsafe std.aex* glk(std.aez* e, std.aex* t)
    {
        std.afh* _Array = gmg((std.afi*)e);
        gmc(t, (std.afg*)(*(int*)gme(_Array)), gou(_Array));
        return t;
    }

    internal static unsafe std.aey* glo(std.aey* _Val) => gov(_Val);

    internal static unsafe std.aev* glp(std.aev* _Val) => gow(_Val);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool glq(std.aeq* e, std.aeq* _Right) => *(int*)e == *(int*)_Right;

    internal static unsafe std.aev* glr(std.aeu* e) => gmt((std.aeq*)e);

    /// <summary>
    /// Fills the iterator through gmu and gnl, which store the node pointer and drop the list.
    /// </summary>
    internal static unsafe std.aeu* gls(std.aeu* e, std.afc* _Pnode, std.afd* _Plist)
    {
        gmu((std.aeq*)e, _Pnode, _Plist);
        return e;
    }

    /// <summary>
    /// gmq and gms only reinterpret the address without adding an offset, so this returns the
    /// head-pointer field at the start of the tree.
    /// </summary>
    internal static unsafe std.afd* glt(std.afe* e) => gms(gmq((std.afk*)e));

    internal static unsafe std.aff* glu(std.afe* e) => gmr((std.afk*)e);

    /// <summary>
    /// Releases the head node itself through gpb, without touching any other node.
    /// </summary>
    internal static unsafe void glv(std.afe* e) => gmv(e, (std.afc*)(*(int*)glt(e)));

    /// <summary>
    /// Key pointer inside a node: the value starts at offset 16, and gpd treats its first word as
    /// the sockaddr pointer key.
    /// </summary>
    internal static unsafe sockaddr** glw(std.aew* e, std.afc* _Pnode) => gmx(e, (std.aev*)((nint)_Pnode + 16));

    /// <summary>
    /// Builds in t an iterator on the lower-bound node that gox finds for _Keyval, paired with the
    /// head.
    /// </summary>
    internal static unsafe std.aeu* gly(std.aew* e, std.aeu* t, sockaddr** _Keyval)
    {
        gls(t, gox(e, _Keyval), got(glt((std.afe*)e)));
        return t;
    }

    internal static unsafe std.aew* glz(std.aew* e, std.aff* _Parg)
    {
        gmw((std.afe*)e, _Parg);
        return e;
    }

    internal static unsafe std.aer* gma(std.aer* e)
    {
        gnd((std.afo*)e);
        return e;
    }

    internal static unsafe std.aey* gmb(std.aex* e) => gne((std.aer*)e);

    internal static unsafe std.aex* gmc(std.aex* e, std.afg* _Pnode, std.afh* _Plist)
    {
        gnf((std.aer*)e, _Pnode, _Plist);
        return e;
    }

    /// <summary>
    /// gmd, gme and gmf resolve the head node's links at offsets 8, 0 and 4; gml and the searches
    /// read offset 0 as the left link, 8 as the right link, and 4 from the head as the root.
    /// </summary>
    internal static unsafe std.afg** gmd(std.afh* e) => (std.afg**)(*(int*)e + 8);

    internal static unsafe std.afg** gme(std.afh* e) => (std.afg**)(*(int*)e);

    internal static unsafe std.afg** gmf(std.afh* e) => (std.afg**)(*(int*)e + 4);

    internal static unsafe std.afh* gmg(std.afi* e) => gnc(gna((std.afm*)e));

    internal static unsafe std.afj* gmh(std.afi* e) => gnb((std.afm*)e);

    internal static unsafe void gmi(std.afi* e) => gnh(e, (std.afg*)(*(int*)gmg(e)));

    internal static unsafe uint* gmj(std.aez* e, std.afg* _Pnode) => gnj(e, (std.aey*)((nint)_Pnode + 16));

    /// <summary>
    /// Frees a subtree by recursing into the right child at offset 8, then stepping to the left
    /// child at offset 0 within the loop. At each step it destroys the value (goy does nothing) and
    /// returns the node to goz. A nonzero byte at offset 13 marks the sentinel and ends the walk,
    /// so the head is never freed here. goa repeats this for the sockaddr tree with gpg and gpb.
    /// </summary>
    internal static unsafe void gml(std.aez* e, std.afg* _Rootnode)
    {
        std.afg* node = _Rootnode;
        while (*(sbyte*)((nint)node + 13) == 0)
        {
            gml(e, (std.afg*)(*(int*)((nint)node + 8)));
            // The left link is read before the node is freed, because the node's memory is gone
            // after goz.
            node = (std.afg*)(*(int*)node);
            std.afp* allocator = gng((std.afi*)e);
            goy(allocator, gov((std.aey*)((nint)_Rootnode + 16)));
            goz(allocator, _Rootnode);
            _Rootnode = node;
        }
    }

    internal static unsafe std.aex* gmm(std.aez* e, std.aex* t, uint* _Keyval)
    {
        gmc(t, gpa(e, _Keyval), gou(gmg((std.afi*)e)));
        return t;
    }

    internal static unsafe std.aez* gmn(std.aez* e, std.afj* _Parg)
    {
        gni((std.afi*)e, _Parg);
        return e;
    }

    /// <summary>
    /// The uint-keyed tree orders keys by unsigned 32-bit comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gmo(std.afj* e, uint* _Left, uint* _Right) => (uint)(*(int*)_Left) < (uint)(*(int*)_Right);

    /// <summary>
    /// The sockaddr tree orders by the pointer value read as an unsigned 32-bit number, not by the
    /// address data it points to, so two pointers to equal sockaddr contents are different keys.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gmp(std.aff* e, sockaddr** _Left, sockaddr** _Right) => (uint)(*(int*)_Left) < (uint)(*(int*)_Right);

    internal static unsafe std.afl* gmq(std.afk* e) => (std.afl*) e;

    internal static unsafe std.aff* gmr(std.afk* e) => (std.aff*) e;

    internal static unsafe std.afd* gms(std.afl* e) => (std.afd*) e;

    /// <summary>
    /// The value pointer is 16 bytes past the node the iterator holds; gne does the same for the
    /// other iterator type.
    /// </summary>
    internal static unsafe std.aev* gmt(std.aeq* e) => (std.aev*)(*(int*)e + 16);

    internal static unsafe std.aeq* gmu(std.aeq* e, std.afc* _Pnode, std.afd* _Plist)
    {
        gnl((std.afq*)e, _Pnode, _Plist);
        return e;
    }

    internal static unsafe void gmv(std.afe* e, std.afc* _Pnode) => gpb(gno(e), _Pnode);

    internal static unsafe sockaddr** gmx(std.aew* e, std.aev* _Val) => gpd(_Val);

    internal static unsafe std.aeu* gmz(std.aew* e, std.aeu* t)
    {
        std.afd* _Array = glt((std.afe*)e);
        gls(t, (std.afc*)(*(int*)gnn(_Array)), got(_Array));
        return t;
    }

    internal static unsafe std.afn* gna(std.afm* e) => (std.afn*) e;

    internal static unsafe std.afj* gnb(std.afm* e) => (std.afj*) e;

    internal static unsafe std.afh* gnc(std.afn* e) => (std.afh*) e;

    internal static unsafe std.aey* gne(std.aer* e) => (std.aey*)(*(int*)e + 16);

    internal static unsafe std.aer* gnf(std.aer* e, std.afg* _Pnode, std.afh* _Plist)
    {
        gns((std.afo*)e, _Pnode, _Plist);
        return e;
    }

    internal static unsafe std.afp* gng(std.afi* e) => gnr(gna((std.afm*)e));

    internal static unsafe void gnh(std.afi* e, std.afg* _Pnode) => goz(gng(e), _Pnode);

    internal static unsafe uint* gnj(std.aez* e, std.aey* _Val) => gpf(_Val);

    /// <summary>
    /// Stores the node pointer as the iterator's first word; gkm ignores _Plist.
    /// </summary>
    internal static unsafe std.afq* gnl(std.afq* e, std.afc* _Pnode, std.afd* _Plist)
    {
        *(int*)e = (int)_Pnode;
        gkm((std._Iterator_base0*)e, (void*)_Plist);
        return e;
    }

    internal static unsafe std.afc** gnn(std.afd* e) => (std.afc**)(*(int*)e);

    internal static unsafe std.afr* gno(std.afe* e) => gnv(gmq((std.afk*)e));

    /// <summary>
    /// Stores the node from gnz as the head pointer; gnu does the same with goc for the uint-keyed
    /// tree.
    /// </summary>
    internal static unsafe void gnp(std.afe* e)
    {
        *(int*)glt(e) = (int)gnz(e);
    }

    internal static unsafe void gnq(std.aew* e)
    {
        std.afd* _Myhead = glt((std.afe*)e);
        std.afc* _Tmp = (std.afc*)(*(int*)_Myhead);
        goa(e, (std.afc*)(*(int*)gny(_Myhead)));
        *(int*)gny(_Myhead) = (int)_Tmp;
        *(int*)gnn(_Myhead) = (int)_Tmp;
        *(int*)gnx(_Myhead) = (int)_Tmp;
        *(int*)((nint)_Myhead + 4) = 0;
    }

    internal static unsafe std.afp* gnr(std.afn* e) => (std.afp*) e;

    internal static unsafe std.afo* gns(std.afo* e, std.afg* _Pnode, std.afh* _Plist)
    {
        *(int*)e = (int)_Pnode;
        gkm((std._Iterator_base0*)e, (void*)_Plist);
        return e;
    }

    internal static unsafe void gnu(std.afi* e)
    {
        *(int*)gmg(e) = (int)goc(e);
    }

    internal static unsafe std.afr* gnv(std.afl* e) => (std.afr*) e;

    internal static unsafe std.aeq* gnm(std.aeq* e)
    {
        god((std.afq*)e);
        return e;
    }

    internal static unsafe std.afc** gnx(std.afd* e) => (std.afc**)(*(int*)e + 8);

    internal static unsafe std.afc** gny(std.afd* e) => (std.afc**)(*(int*)e + 4);

    internal static unsafe void goa(std.aew* e, std.afc* _Rootnode)
    {
        std.afc* node = _Rootnode;
        while (*(sbyte*)((nint)node + 13) == 0)
        {
            goa(e, (std.afc*)(*(int*)((nint)node + 8)));
            node = (std.afc*)(*(int*)node);
            std.afr* allocator = gno((std.afe*)e);
            gpg(allocator, gow((std.aev*)((nint)_Rootnode + 16)));
            gpb(allocator, _Rootnode);
            _Rootnode = node;
        }
    }

    /// <summary>
    /// Allocates room for _Count 24-byte nodes through gpm and gpn; gon does the same for the
    /// uint-keyed tree, and goj, goo, gpp and gpr free with the matching byte count.
    /// </summary>
    internal static unsafe std.afc* goi(std.afr* e, uint _Count) => (std.afc*) gpn(gpm(_Count));

    internal static unsafe void goj(std.afr* e, std.afc* _Ptr, uint _Count) => gpo((void*) _Ptr, _Count * 0x18U);

    internal static unsafe std.afg* gon(std.afp* e, uint _Count) => (std.afg*) gpn(gpm(_Count));

    internal static unsafe void goo(std.afp* e, std.afg* _Ptr, uint _Count) => gpo((void*) _Ptr, _Count * 0x18U);

    /// <summary>
    /// Builds the pair from the values that gpt and gpu pass through; gor does the same via gpy,
    /// gpz and gqa.
    /// </summary>
    internal static unsafe std.afs* gop(std.afs* e, uint* _Val1, std.aet** _Val2)
    {
        gpv(e, gpt(_Val1), gpu(_Val2));
        return e;
    }

    /// <summary>
    /// Forwards the prepared pair to gpx on the uint-keyed tree, writing the result into t; gos
    /// does the same through gqc on the sockaddr tree.
    /// </summary>
    internal static unsafe std.aft* goq(std.aes* e, std.aft* t, std.afs* _Val)
    {
        gpx((std.aez*)e, t, gpw(_Val));
        return t;
    }

    internal static unsafe std.afu* gor(std.afu* e, sockaddr** _Val1, bool* _Val2)
    {
        gqa(e, gpy(_Val1), gpz(_Val2));
        return e;
    }

    internal static unsafe std.afv* gos(std.aet* e, std.afv* t, std.afu* _Val)
    {
        gqc((std.aew*)e, t, gqb(_Val));
        return t;
    }

    internal static unsafe std.afd* got(std.afd* _Val) => _Val;

    internal static unsafe std.afh* gou(std.afh* _Val) => _Val;

    internal static unsafe std.aey* gov(std.aey* _Val) => _Val;

    internal static unsafe std.aev* gow(std.aev* _Val) => _Val;

    /// <summary>
    /// Lower-bound search: from the root, it goes right while the node's key is less than _Keyval,
    /// and otherwise remembers the node and goes left. The result is the first node whose key is
    /// not less than _Keyval, or the head when every key is smaller or the tree is empty. Example:
    /// with keys 10, 20 and 30, a _Keyval of 15 ends at the node for 20.
    /// </summary>
    internal static unsafe std.afc* gox(std.aew* e, sockaddr** _Keyval)
    {
        std.afc* bound = (std.afc*)(*(int*)hjh((std.afe*)e));
        std.afc* node = (std.afc*)(*(int*)((nint)bound + 4));
        while (*(sbyte*)((nint)node + 13) == 0)
        {
            if (gpq(e, glw(e, node), _Keyval))
            {
                node = (std.afc*)(*(int*)((nint)node + 8));
            }
            else
            {
                bound = node;
                node = (std.afc*)(*(int*)node);
            }
        }
        return bound;
    }

    internal static unsafe void goy(std.afp* __unnamed000, std.aey* _Ptr)
    {
    }

    /// <summary>
    /// Same lower-bound walk as gox, comparing uint keys through gps.
    /// </summary>
    internal static unsafe std.afg* gpa(std.aez* e, uint* _Keyval)
    {
        std.afg* bound = (std.afg*)(*(int*)hjj((std.afi*)e));
        std.afg* node = (std.afg*)(*(int*)((nint)bound + 4));
        while (*(sbyte*)((nint)node + 13) == 0)
        {
            if (gps(e, gmj(e, node), _Keyval))
            {
                node = (std.afg*)(*(int*)((nint)node + 8));
            }
            else
            {
                bound = node;
                node = (std.afg*)(*(int*)node);
            }
        }
        return bound;
    }

    /// <summary>
    /// Runs gqf on the comparator argument, then constructs the remaining part from the value gqg
    /// extracts from t; gpe does the same through gqi and gqj.
    /// </summary>
    internal static unsafe std.afk* gpc(std.afk* e, std._One_then_variadic_args_t __unnamed000, std.aff* _Val1, std._Zero_then_variadic_args_t* t)
    {
        gqf(_Val1);
        gqh((std.afl*)e, *gqg(t));
        return e;
    }

    internal static unsafe sockaddr** gpd(std.aev* _Val) => (sockaddr**) _Val;

    internal static unsafe std.afm* gpe(std.afm* e, std._One_then_variadic_args_t __unnamed000, std.afj* _Val1, std._Zero_then_variadic_args_t* t)
    {
        gqi(_Val1);
        gqj((std.afn*)e, *gqg(t));
        return e;
    }

    internal static unsafe uint* gpf(std.aey* _Val) => (uint*) _Val;

    internal static unsafe void gpg(std.afr* __unnamed000, std.aev* _Ptr)
    {
    }

    internal static unsafe std.afc** gpi(std.afc** _Val) => _Val;

    /// <summary>
    /// Placement-constructs a 4-byte node pointer at _Ptr and copies into it the word that gql
    /// points to; gpl does the same through gqm.
    /// </summary>
    internal static unsafe void gpj(std.afr* __unnamed000, std.afc** _Ptr, std.afc** e)
    {
        *(int*)@new(4, (void*) _Ptr) = *(int*)gql(e);
    }

    internal static unsafe std.afg** gpk(std.afg** _Val) => _Val;

    internal static unsafe void gpl(std.afp* __unnamed000, std.afg** _Ptr, std.afg** e)
    {
        *(int*)@new(4, (void*) _Ptr) = *(int*)gqm(e);
    }

    /// <summary>
    /// Byte size for _Count nodes of 24 bytes each. 0xAAAAAAA times 24 is 0xFFFFFFF0, the largest
    /// such product that fits in 32 bits, so any larger count returns uint.MaxValue instead of a
    /// wrapped-around small size. Example: a _Count of 3 gives 72.
    /// </summary>
    internal static uint gpm(uint _Count)
    {
        uint size = _Count * 0x18U;
        if (0xAAAAAAAU < _Count)
        {
            size = uint.MaxValue;
        }
        return size;
    }

    internal static unsafe void* gpn(uint _Bytes)
    {
        if (_Bytes >= 0x1000U)
        {
            return gqn(_Bytes);
        }
        if (_Bytes == 0)
        {
            return null;
        }
        return gkn(_Bytes);
    }

    internal static unsafe void gpp(std.afr* __unnamed000, std.afc* _Ptr, uint _Count)
    {
        gpo((void*) _Ptr, _Count * 0x18U);
    }

    /// <summary>
    /// Same head-pointer lookup as glt, reached through hjl and hjn; hjj does the same for the
    /// uint-keyed tree.
    /// </summary>
    internal static unsafe std.afd* hjh(std.afe* e) => hjn(hjl((std.afk*)e));

    /// <summary>
    /// Key comparison used by gox, delegating to gmp; gps likewise delegates to gmo.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gpq(std.aew* e, sockaddr** _Left, sockaddr** _Right) => gmp(hji((std.afe*)e), _Left, _Right);

    internal static unsafe void gpr(std.afp* __unnamed000, std.afg* _Ptr, uint _Count)
    {
        gpo((void*) _Ptr, _Count * 0x18U);
    }

    internal static unsafe std.afh* hjj(std.afi* e) => hjq(hjo((std.afm*)e));

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gps(std.aez* e, uint* _Left, uint* _Right) => gmo(hjk((std.afi*)e), _Left, _Right);

    internal static unsafe std.afl* hjl(std.afk* e) => (std.afl*) e;

    internal static unsafe std.afd* hjn(std.afl* e) => (std.afd*) e;

    internal static unsafe std.aff* hji(std.afe* e) => hjm((std.afk*)e);

    internal static unsafe std.afn* hjo(std.afm* e) => (std.afn*) e;

    internal static unsafe std.afh* hjq(std.afn* e) => (std.afh*) e;

    internal static unsafe std.afj* hjk(std.afi* e) => hjp((std.afm*)e);

    internal static unsafe std.aff* hjm(std.afk* e) => (std.aff*) e;
}
