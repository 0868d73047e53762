/*
 * Declares the static state and native entry points that managed code in Module1 uses to reach
 * native code. Most members are extern methods with no managed body: Kernel32 pointer encoding,
 * routines that take and return raw pointers to m5t SIP, SDP, TLS, certificate, string, list and
 * vector objects, and C runtime, Winsock, heap, DHCP, OpenSSL and C++ exception runtime imports.
 * Callers must be in an unsafe context and must keep every pointee alive and unmoved for the
 * length of each call. The static fields carry the FixedAddressValueType attribute, so native code
 * can hold their addresses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable
internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType gives this static field one fixed storage location for the life of the
    /// app domain. A native pointer to it therefore stays valid and is never moved by the garbage
    /// collector. The same holds for every field below that carries the attribute.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress faa;
    /// <summary>
    /// A plain 32-bit signed value at a fixed address. Native code writing through its address sees
    /// the same four bytes that managed reads of fac see.
    /// </summary>
    [FixedAddressValueType]
    internal static int fac;
    /// <summary>
    /// Another fixed-address b.Progress slot. It is declared separately from faa, so the two have
    /// distinct addresses.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress fad;
    /// <summary>
    /// A 32-bit signed value held at a fixed address, like fac.
    /// </summary>
    [FixedAddressValueType]
    internal static int fai;
    /// <summary>
    /// A third fixed-address b.Progress slot, distinct from faa and fad.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress faj;
    /// <summary>
    /// A managed bool occupies one byte. Native code reading this field through its address must
    /// treat it as a single byte, not a four-byte BOOL.
    /// </summary>
    [FixedAddressValueType]
    internal static bool fal;
    /// <summary>
    /// A fourth fixed-address b.Progress slot, distinct from faa, fad and faj.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress fam;
    /// <summary>
    /// A pointer to a slot that holds a managed function pointer taking no arguments and returning
    /// void. It shares its element type with __onexitbegin_app_domain, and
    /// __exit_list_size_app_domain is declared next to them as an unsigned count.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// An untyped native pointer. Its address is fixed, but the declaration says nothing about what
    /// it points to, so callers must cast it to the right type before reading through it.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* faz;
    /// <summary>
    /// A 32-bit signed value at a fixed address.
    /// </summary>
    [FixedAddressValueType]
    internal static int fba;
    /// <summary>
    /// An unsigned 32-bit count, so it can never go negative. Its value can range from 0 to
    /// uint.MaxValue.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Has the same element type as __onexitend_app_domain. Walking from this pointer toward that
    /// one visits parameterless void function-pointer slots.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// Return Type: void*
    ///_Ptr: void*
    [DllImportAttribute("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical()]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// Return Type: void*
    ///_Ptr: void*
    [DllImportAttribute("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [System.Security.SecurityCritical()]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    ///Return Type: m5t::CSocketAddr*
    ///p0: m5t::CSocketAddr*
    ///p1: m5t::CSocketAddr*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSocketAddr* gvi(global::m5t.CSocketAddr* p0, global::m5t.CSocketAddr* p1);

    ///Return Type: m5t::CSocketAddr*
    ///p0: m5t::CSocketAddr*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSocketAddr* gvi(global::m5t.CSocketAddr* p0);

    ///Return Type: void
    ///p0: m5t::CSocketAddr*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gvj(global::m5t.CSocketAddr* p0);

    ///Return Type: m5t::CSocketAddr*
    ///p0: m5t::CSocketAddr*
    ///p1: m5t::CSocketAddr*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSocketAddr* gvk(global::m5t.CSocketAddr* p0, global::m5t.CSocketAddr* p1);

    ///Return Type: m5t::CCertificateIssuerOpenSsl*
    ///p0: m5t::CCertificateIssuerOpenSsl*
    ///p1: m5t::CCertificateIssuerOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCertificateIssuerOpenSsl* gvl(global::m5t.CCertificateIssuerOpenSsl* p0, global::m5t.CCertificateIssuerOpenSsl* p1);

    ///Return Type: m5t::CToken*
    ///p0: m5t::CToken*
    ///p1: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CToken* gvm(global::m5t.CToken* p0, global::m5t.CString* p1);

    ///Return Type: m5t::CCertificateExtensionOpenSsl*
    ///p0: m5t::CCertificateExtensionOpenSsl*
    ///p1: m5t::CCertificateExtensionOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCertificateExtensionOpenSsl* gvn(global::m5t.CCertificateExtensionOpenSsl* p0, global::m5t.CCertificateExtensionOpenSsl* p1);

    ///Return Type: m5t::CCertificateExtensionOpenSsl*
    ///p0: m5t::CCertificateExtensionOpenSsl*
    ///p1: m5t::CCertificateExtensionOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCertificateExtensionOpenSsl* hjv(global::m5t.CCertificateExtensionOpenSsl* p0, global::m5t.CCertificateExtensionOpenSsl* p1);

    ///Return Type: void
    ///p0: m5t::CCertificateExtensionOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gvo(global::m5t.CCertificateExtensionOpenSsl* p0);

    ///Return Type: m5t::CMarshaler*
    ///p0: m5t::CMarshaler*
    ///p1: m5t::CMarshaler*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CMarshaler* gvp(global::m5t.CMarshaler* p0, global::m5t.CMarshaler* p1);

    ///Return Type: void
    ///p0: m5t::CMarshaler*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gvq(global::m5t.CMarshaler* p0);

    ///Return Type: m5t::CNameAddr*
    ///p0: m5t::CNameAddr*
    ///p1: m5t::IUri*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CNameAddr* gvr(global::m5t.CNameAddr* p0, global::m5t.IUri* p1);

    ///Return Type: m5t::CNameAddr*
    ///p0: m5t::CNameAddr*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CNameAddr* gvr(global::m5t.CNameAddr* p0);

    ///Return Type: void
    ///p0: m5t::CNameAddr*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gvs(global::m5t.CNameAddr* p0);

    ///Return Type: void
    ///p0: m5t::CNameAddr*
    ///p1: m5t::CString*
    ///p2: unsigned short
    ///p3: m5t::CString*
    ///p4: m5t::CSipUri::ESecurityFlag
    ///p5: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gvt(global::m5t.CNameAddr* p0, global::m5t.CString* p1, ushort p2, global::m5t.CString* p3, global::m5t.CSipUri.ESecurityFlag p4, global::m5t.CString* p5);

    ///Return Type: void
    ///p0: m5t::CNameAddr*
    ///p1: m5t::IUri*
    ///p2: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gvu(global::m5t.CNameAddr* p0, global::m5t.IUri* p1, global::m5t.CString* p2);

    ///Return Type: m5t::CSipUri*
    ///p0: m5t::CNameAddr*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipUri* gvv(global::m5t.CNameAddr* p0);

    ///Return Type: m5t::CTlsSessionOpenSsl*
    ///p0: m5t::CTlsSessionOpenSsl*
    ///p1: m5t::CTlsSessionOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CTlsSessionOpenSsl* gvw(global::m5t.CTlsSessionOpenSsl* p0, global::m5t.CTlsSessionOpenSsl* p1);

    ///Return Type: HRESULT->int
    ///p0: m5t::SEComGuid*
    ///p1: m5t::IEComUnknown*
    ///p2: m5t::SEComGuid*
    ///p3: void**
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gvx(global::m5t.SEComGuid* p0, global::m5t.IEComUnknown* p1, global::m5t.SEComGuid* p2, void** p3);

    ///Return Type: m5t::CCertificateOpenSsl*
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CCertificateOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCertificateOpenSsl* gvy(global::m5t.CCertificateOpenSsl* p0, global::m5t.CCertificateOpenSsl* p1);

    ///Return Type: void
    ///p0: m5t::CCertificateOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gvz(global::m5t.CCertificateOpenSsl* p0);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CBlob*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwa(global::m5t.CCertificateOpenSsl* p0, global::m5t.CBlob* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CBlob*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwb(global::m5t.CCertificateOpenSsl* p0, global::m5t.CBlob* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CBlob*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwc(global::m5t.CCertificateOpenSsl* p0, global::m5t.CBlob* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CBlob*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwd(global::m5t.CCertificateOpenSsl* p0, global::m5t.CBlob* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CCertificateBase::EVersion*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwe(global::m5t.CCertificateOpenSsl* p0, global::m5t.CCertificateBase.EVersion* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CBlob*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwf(global::m5t.CCertificateOpenSsl* p0, global::m5t.CBlob* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CTime*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwg(global::m5t.CCertificateOpenSsl* p0, global::m5t.CTime* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CTime*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwh(global::m5t.CCertificateOpenSsl* p0, global::m5t.CTime* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CCertificateIssuer*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwi(global::m5t.CCertificateOpenSsl* p0, global::m5t.CCertificateIssuer* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CCertificateSubject*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwj(global::m5t.CCertificateOpenSsl* p0, global::m5t.CCertificateSubject* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CPublicKey*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwk(global::m5t.CCertificateOpenSsl* p0, global::m5t.CPublicKey* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CPublicKeyOpenSsl::EAlgorithm*
    ///p2: m5t::CBlob*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwl(global::m5t.CCertificateOpenSsl* p0, global::m5t.CPublicKeyOpenSsl.EAlgorithm* p1, global::m5t.CBlob* p2);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: unsigned int
    ///p2: m5t::CCertificateExtension*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwm(global::m5t.CCertificateOpenSsl* p0, uint p1, global::m5t.CCertificateExtension* p2);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CCertificateExtensionOpenSsl::EType
    ///p2: m5t::CCertificateExtension*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwn(global::m5t.CCertificateOpenSsl* p0, global::m5t.CCertificateExtensionOpenSsl.EType p1, global::m5t.CCertificateExtension* p2);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: unsigned int*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwo(global::m5t.CCertificateOpenSsl* p0, uint* p1);

    ///Return Type: SECURITY_STATUS->int
    ///p0: m5t::CCertificateOpenSsl*
    ///p1: m5t::CPublicKey*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwp(global::m5t.CCertificateOpenSsl* p0, global::m5t.CPublicKey* p1);

    ///Return Type: m5t::CSipUri*
    ///p0: m5t::CSipUri*
    ///p1: m5t::CSipUri*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipUri* gwq(global::m5t.CSipUri* p0, global::m5t.CSipUri* p1);

    ///Return Type: m5t::CSipUri*
    ///p0: m5t::CSipUri*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipUri* gwq(global::m5t.CSipUri* p0);

    ///Return Type: void
    ///p0: m5t::CSipUri*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gwr(global::m5t.CSipUri* p0);

    ///Return Type: void
    ///p0: m5t::CSipUri*
    ///p1: m5t::CString*
    ///p2: unsigned short
    ///p3: m5t::CString*
    ///p4: m5t::CSipUri::ESecurityFlag
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gws(global::m5t.CSipUri* p0, global::m5t.CString* p1, ushort p2, global::m5t.CString* p3, global::m5t.CSipUri.ESecurityFlag p4);

    ///Return Type: void
    ///p0: m5t::CSipUri*
    ///p1: char*
    ///p2: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gwt(global::m5t.CSipUri* p0, sbyte* p1, global::m5t.CString* p2);

    ///Return Type: m5t::CGenericParam*
    ///p0: m5t::CGenericParam*
    ///p1: m5t::CGenericParam::ECharSet
    ///p2: m5t::CString*
    ///p3: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CGenericParam* gwu(global::m5t.CGenericParam* p0, global::m5t.CGenericParam.ECharSet p1, global::m5t.CString* p2, global::m5t.CString* p3);

    ///Return Type: m5t::CHostPort*
    ///p0: m5t::CHostPort*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CHostPort* gwv(global::m5t.CHostPort* p0);

    ///Return Type: void
    ///p0: m5t::CHostPort*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gww(global::m5t.CHostPort* p0);

    ///Return Type: m5t::CHostPort*
    ///p0: m5t::CHostPort*
    ///p1: m5t::CHostPort*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CHostPort* gwx(global::m5t.CHostPort* p0, global::m5t.CHostPort* p1);

    ///Return Type: m5t::CCertificateSubjectOpenSsl*
    ///p0: m5t::CCertificateSubjectOpenSsl*
    ///p1: m5t::CCertificateSubjectOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCertificateSubjectOpenSsl* gwy(global::m5t.CCertificateSubjectOpenSsl* p0, global::m5t.CCertificateSubjectOpenSsl* p1);

    ///Return Type: int
    ///p0: m5t::CString*
    ///p1: m5t::CString*
    ///p2: m5t::CString*
    ///p3: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gwz(global::m5t.CString* p0, global::m5t.CString* p1, global::m5t.CString* p2, global::m5t.CString* p3);

    ///Return Type: m5t::CCertificateChainOpenSsl*
    ///p0: m5t::CCertificateChainOpenSsl*
    ///p1: m5t::CCertificateChainOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCertificateChainOpenSsl* gxa(global::m5t.CCertificateChainOpenSsl* p0, global::m5t.CCertificateChainOpenSsl* p1);

    ///Return Type: void
    ///p0: m5t::CCertificateChainOpenSsl*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxb(global::m5t.CCertificateChainOpenSsl* p0);

    ///Return Type: ESipMethod->m5t::SipMethod
    ///p0: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.ESipMethod gxc(global::m5t.CString* p0);

    ///Return Type: m5t::CString*
    ///p0: m5t::CString*
    ///p1: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CString* gxd(global::m5t.CString* p0, global::m5t.CString* p1);

    ///Return Type: m5t::CString*
    ///p0: m5t::CString*
    ///p1: char*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CString* gxd(global::m5t.CString* p0, sbyte* p1);

    ///Return Type: m5t::CString*
    ///p0: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CString* gxd(global::m5t.CString* p0);

    ///Return Type: void
    ///p0: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxe(global::m5t.CString* p0);

    ///Return Type: m5t::CString*
    ///p0: m5t::CString*
    ///p1: char*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CString* gxf(global::m5t.CString* p0, sbyte* p1);

    ///Return Type: m5t::CString*
    ///p0: m5t::CString*
    ///p1: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CString* gxf(global::m5t.CString* p0, global::m5t.CString* p1);

    ///Return Type: m5t::CCrypto*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCrypto* gxg();

    ///Return Type: m5t::CSipHeader*
    ///p0: m5t::CSipHeader*
    ///p1: m5t::CSipHeader*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipHeader* gxh(global::m5t.CSipHeader* p0, global::m5t.CSipHeader* p1);

    ///Return Type: m5t::CSipHeader*
    ///p0: m5t::CSipHeader*
    ///p1: ESipHeaderType->m5t::SipHeaderType
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipHeader* gxh(global::m5t.CSipHeader* p0, global::m5t.ESipHeaderType p1);

    ///Return Type: void
    ///p0: m5t::CSipHeader*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxi(global::m5t.CSipHeader* p0);

    ///Return Type: int
    ///p0: m5t::CSipHeader*
    ///p1: char*
    ///p2: m5t::CString*
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gxj(global::m5t.CSipHeader* p0, sbyte* p1, global::m5t.CString* p2);

    /// <summary>
    /// The first of two gxk overloads; this one takes a second CGenParamList pointer next to p0.
    /// MethodImplOptions.Unmanaged marks the method as implemented in native code, so there is no
    /// managed body. PreserveSig keeps the declared return type as is, with no
    /// failure-code-to-exception translation. SuppressUnmanagedCodeSecurity lets the runtime skip
    /// the per-call stack walk for unmanaged-code permission. All three attributes recur on the
    /// extern methods below.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CGenParamList* gxk(global::m5t.CGenParamList* p0, global::m5t.CGenParamList* p1);

    /// <summary>
    /// The one-pointer gxk overload. The compiler picks it when only p0 is passed, and it returns a
    /// pointer of the same CGenParamList type.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CGenParamList* gxk(global::m5t.CGenParamList* p0);

    /// <summary>
    /// Returns void, so the caller gets no status back. Any failure inside the native code cannot
    /// be detected from this call's result.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxl(global::m5t.CGenParamList* p0);

    /// <summary>
    /// Takes two CGenParamList pointers and returns a third of the same type. Both arguments must
    /// point to live native objects while the call runs.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CGenParamList* gxm(global::m5t.CGenParamList* p0, global::m5t.CGenParamList* p1);

    /// <summary>
    /// Returns an unsigned 32-bit value computed from a list and a CGenericParam pointer. Being
    /// uint, the result cannot carry a negative error code.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint gxn(global::m5t.CGenParamList* p0, global::m5t.CGenericParam* p1);

    /// <summary>
    /// UnmanagedType.U1 on the return makes the native result a single byte: zero becomes false and
    /// any nonzero byte becomes true. Without it the marshaller would expect a four-byte BOOL. The
    /// void* argument is untyped, so its meaning rests entirely on the native side.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool gxo(global::m5t.CSipPersistentConnectionList* p0, void* p1);

    /// <summary>
    /// Void-returning call on a CAsyncResolver pointer. Nothing comes back to say whether it
    /// succeeded.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxp(global::m5t.CAsyncResolver* p0);

    /// <summary>
    /// Takes no arguments, so the CAsyncResolver pointer it returns comes from native state, not
    /// from anything the caller passes. The declaration does not promise the pointer is non-null,
    /// so test it before use.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CAsyncResolver* gxq();

    /// <summary>
    /// Two CTlsSession pointers in, one CTlsSession pointer out.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CTlsSession* gxr(global::m5t.CTlsSession* p0, global::m5t.CTlsSession* p1);

    /// <summary>
    /// Two CDnsPacket pointers in, one CDnsPacket pointer out. It has the same two-in, one-out
    /// shape as the other same-type pairs in this class.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CDnsPacket* gxs(global::m5t.CDnsPacket* p0, global::m5t.CDnsPacket* p1);

    /// <summary>
    /// Single CDnsPacket pointer, void return. It gives no status back.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxt(global::m5t.CDnsPacket* p0);

    /// <summary>
    /// One of two gxu overloads; they differ only in the third parameter, CBlockAllocator* here and
    /// IAllocator* in the other. Passing a null literal for that argument makes the call ambiguous,
    /// so the caller must cast null to one of the two pointer types.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CListBase* gxu(global::m5t.CListBase* p0, uint p1, global::m5t.CBlockAllocator* p2);

    /// <summary>
    /// The IAllocator* form of gxu. The uint in the middle is an unsigned 32-bit value in both
    /// overloads.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CListBase* gxu(global::m5t.CListBase* p0, uint p1, global::m5t.IAllocator* p2);

    /// <summary>
    /// Void-returning call taking only a CListBase pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxv(global::m5t.CListBase* p0);

    /// <summary>
    /// Two CListBase pointers in, one CListBase pointer out.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CListBase* gxw(global::m5t.CListBase* p0, global::m5t.CListBase* p1);

    /// <summary>
    /// Takes a list pointer, two uint values and an untyped pointer, and returns an int. The void*
    /// has no element type, so the caller must pass memory laid out as the native side expects. gzu
    /// has the same shape for CVectorBase.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gxx(global::m5t.CListBase* p0, uint p1, uint p2, void* p3);

    /// <summary>
    /// Same list-and-two-uint prefix as gxx but without the pointer argument. The void return
    /// leaves no status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gxy(global::m5t.CListBase* p0, uint p1, uint p2);

    /// <summary>
    /// Returns a pointer to the nested SElement type of CListBase, selected by a uint argument. The
    /// pointer refers into native memory, so it stays valid only while that list does.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CListBase.SElement* gxz(global::m5t.CListBase* p0, uint p1);

    /// <summary>
    /// Takes a certificate and a private key and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gya(global::m5t.CCertificateBase* p0, global::m5t.CPrivateKey* p1);

    /// <summary>
    /// Returns an unsigned 32-bit value for a CSipPacket pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint gyb(global::m5t.CSipPacket* p0);

    /// <summary>
    /// Two CPublicKeyOpenSsl pointers in, one out.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CPublicKeyOpenSsl* gyc(global::m5t.CPublicKeyOpenSsl* p0, global::m5t.CPublicKeyOpenSsl* p1);

    /// <summary>
    /// Void-returning call on a single CPublicKeyOpenSsl pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyd(global::m5t.CPublicKeyOpenSsl* p0);

    /// <summary>
    /// The four-parameter gye overload. Its bool crosses as one byte because of UnmanagedType.U1,
    /// so true arrives as 1 and false as 0. The other gye overload has no bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CVectorBase* gye(global::m5t.CVectorBase* p0, uint p1, [MarshalAs(UnmanagedType.U1)] bool p2, global::m5t.IAllocator* p3);

    /// <summary>
    /// Void-returning call on a CVectorBase pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyf(global::m5t.CVectorBase* p0);

    /// <summary>
    /// Two CVectorBase pointers in, one out, mirroring gxw for lists.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CVectorBase* gyg(global::m5t.CVectorBase* p0, global::m5t.CVectorBase* p1);

    /// <summary>
    /// Vector pointer plus two uint values with a void return. This mirrors gxy for lists.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyh(global::m5t.CVectorBase* p0, uint p1, uint p2);

    /// <summary>
    /// The one-pointer gyi overload. The other gyi takes a second CHeaderList pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CHeaderList* gyi(global::m5t.CHeaderList* p0);

    /// <summary>
    /// Both trailing bools are marshalled as one byte each. p2 is a CHeaderList.EInsertPosition
    /// value, passed as its underlying integer. The int result is the only way the caller learns
    /// the outcome.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gyj(global::m5t.CHeaderList* p0, global::m5t.CSipHeader* p1, global::m5t.CHeaderList.EInsertPosition p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4);

    /// <summary>
    /// C runtime memset writes the low byte of p1 into p2 bytes starting at p0 and returns p0. For
    /// example, p1 = 257 with p2 = 4 writes four bytes of value 1, because only 257 &amp; 0xFF = 1
    /// is used. Cdecl means the caller pops the arguments. SetLastError = true makes the runtime
    /// save the OS last-error value right after the call, so Marshal.GetLastWin32Error still reads
    /// it after later runtime work.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* memset(void* p0, int p1, uint p2);

    /// <summary>
    /// Maps an int result code to a char pointer. The declaration does not transfer ownership of
    /// that memory, so callers should read it without freeing it.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* MxResultGetMsgStr(int p0);

    /// <summary>
    /// Win32 DeleteCriticalSection frees the resources of a critical section set up by
    /// InitializeCriticalSection. No thread may own or wait on it at that point. After this call
    /// the object cannot be entered again until it is reinitialized. StdCall means the callee pops
    /// the arguments.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Win32 GetSystemMetrics returns the requested metric. It returns 0 when the call fails, so
    /// for metrics that can legitimately be 0 the result cannot tell failure apart.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int GetSystemMetrics(int p0);

    /// <summary>
    /// Takes an untyped pointer and a uint size and returns nothing. The name is not a C# keyword,
    /// so no @ prefix is needed.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void delete(void* p0, uint p1);

    /// <summary>
    /// CRT itoa writes p0 as text in radix p2 into the buffer at p1 and returns p1. For example,
    /// 255 with radix 16 writes "ff" plus a terminator, three bytes. With radix 10, -42 writes
    /// "-42" plus a terminator, four bytes. The caller must size the buffer for the longest
    /// possible output.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* itoa(int p0, sbyte* p1, int p2);

    /// <summary>
    /// Win32 InitializeCriticalSection must run before the critical section is entered or deleted.
    /// The _RTL_CRITICAL_SECTION memory must not move or be copied while it is in use, so it has to
    /// live in unmanaged or pinned storage.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name. It takes a byte count as uint
    /// and returns an untyped pointer that the caller must cast.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* @new(uint p0);

    /// <summary>
    /// OpenSSL SSL_SESSION_free drops one reference to the session and frees it when the count
    /// reaches zero. The caller must not use its pointer afterwards.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void SSL_SESSION_free(ssl_session_st* p0);

    /// <summary>
    /// OpenSSL X509_free drops one reference to the certificate and frees it when the count reaches
    /// zero. Any pointer the caller still holds becomes invalid at that point.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void X509_free(x509_st* p0);

    /// <summary>
    /// The two-argument gyk overload: an untyped pointer plus a uint. The other gyk overload takes
    /// only the pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyk(void* p0, uint p1);

    /// <summary>
    /// One-byte bool result computed from a socket address. Zero maps to false and any nonzero byte
    /// to true.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool gyl(global::m5t.CSocketAddr* p0);

    /// <summary>
    /// Takes a socket address, a CString pointer and a one-byte bool, and returns a CString
    /// pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CString* gym(global::m5t.CSocketAddr* p0, global::m5t.CString* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// Compares or tests two CNameAddr pointers and returns the outcome as a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool gyn(global::m5t.CNameAddr* p0, global::m5t.CNameAddr* p1);

    /// <summary>
    /// p2 is an int* slot the native code can write through, so the caller passes the address of a
    /// local int. hig has exactly the same parameter list and return type.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipHeader* hif(global::m5t.CHeaderList* p0, global::m5t.ESipHeaderType p1, int* p2, uint p3);

    /// <summary>
    /// CRT strncmp compares at most p2 bytes and stops early at a difference or a null byte. It
    /// returns a negative, zero or positive int. For example, comparing "abc" with "abd" over 2
    /// bytes returns 0, because only "ab" is examined.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int strncmp(sbyte* p0, sbyte* p1, uint p2);

    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint inet_addr(sbyte* p0);

    /// <summary>
    /// C++ runtime helper that takes one untyped exception pointer and returns nothing.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

    /// <summary>
    /// C++ runtime helper that takes two __std_exception_data pointers and returns nothing.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// C++ runtime helper that takes two untyped pointers and returns nothing.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    /// <summary>
    /// Winsock htons converts a 16-bit value from host to network byte order. On a little-endian
    /// host it swaps the two bytes: 8080, which is 0x1F90, becomes 0x901F, which is 36895.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern ushort htons(ushort p0);

    /// <summary>
    /// C++ runtime helper that takes one __std_exception_data pointer and returns nothing.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// Winsock WSACleanup must be called once for each successful WSAStartup. It returns 0 on
    /// success and SOCKET_ERROR otherwise, with the reason available from WSAGetLastError.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int WSACleanup();

    /// <summary>
    /// The five-parameter gvi overload. It takes a char pointer, a 16-bit unsigned value, an
    /// EMxBase value and a one-byte bool, along with the CSocketAddr being acted on. It is the
    /// third gvi overload, next to the one- and two-pointer forms.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSocketAddr* gvi(global::m5t.CSocketAddr* p0, sbyte* p1, ushort p2, EMxBase p3, [MarshalAs(UnmanagedType.U1)] bool p4);

    /// <summary>
    /// Takes no arguments and returns an int. Its result can depend only on native state.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int gyo();

    /// <summary>
    /// Void-returning call on a CDiffieHellmanOpenSsl pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyp(global::m5t.CDiffieHellmanOpenSsl* p0);

    /// <summary>
    /// Two CDiffieHellmanOpenSsl pointers in, one out.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CDiffieHellmanOpenSsl* gyq(global::m5t.CDiffieHellmanOpenSsl* p0, global::m5t.CDiffieHellmanOpenSsl* p1);

    /// <summary>
    /// Takes a connection blacklist and a one-byte bool, and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gyr(global::m5t.CSipConnectionBlacklist* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    /// <summary>
    /// Passes an unsigned 64-bit value with the blacklist. Its full 0 to ulong.MaxValue range
    /// crosses unchanged.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gys(global::m5t.CSipConnectionBlacklist* p0, ulong p1);

    /// <summary>
    /// Hands an ISipConnectionBlacklistMgr pointer to the blacklist. The declaration does not
    /// transfer ownership, so the manager must stay alive for as long as the native side may use
    /// it.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyt(global::m5t.CSipConnectionBlacklist* p0, global::m5t.ISipConnectionBlacklistMgr* p1);

    /// <summary>
    /// The gyu overload that takes an IAllocator pointer. The others take a second CBlob, or a byte
    /// buffer with sizes.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CBlob* gyu(global::m5t.CBlob* p0, global::m5t.IAllocator* p1);

    /// <summary>
    /// Void-returning call on a CBlob pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyv(global::m5t.CBlob* p0);

    /// <summary>
    /// p2 is a raw byte buffer and p3 an unsigned count alongside it. The caller must make sure the
    /// buffer really holds that many readable bytes, and pin it if it is managed memory.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gyw(global::m5t.CBlob* p0, uint p1, byte* p2, uint p3);

    /// <summary>
    /// The one-pointer gvy overload. The other takes a second CCertificateOpenSsl pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCertificateOpenSsl* gvy(global::m5t.CCertificateOpenSsl* p0);

    /// <summary>
    /// Takes a CTime pointer and a one-byte bool, and returns a CTime pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CTime* gyx(global::m5t.CTime* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    /// <summary>
    /// Void-returning call on a CTime pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyy(global::m5t.CTime* p0);

    /// <summary>
    /// p1 and p2 are uint* slots the native code can write to. The caller passes addresses of
    /// locals and reads them after the one-byte bool result.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool gyz(global::m5t.CTime* p0, uint* p1, uint* p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    /// <summary>
    /// Passes seven ushort values and a one-byte bool with the CTime pointer. Each ushort ranges
    /// from 0 to 65535, so larger values cannot be expressed.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gza(global::m5t.CTime* p0, ushort p1, ushort p2, ushort p3, ushort p4, ushort p5, ushort p6, ushort p7, [MarshalAs(UnmanagedType.U1)] bool p8);

    /// <summary>
    /// Two uint values and a one-byte bool with a CTime pointer, and a void return.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gzb(global::m5t.CTime* p0, uint p1, uint p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    /// <summary>
    /// Void-returning call on a CTime pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gzc(global::m5t.CTime* p0);

    /// <summary>
    /// Takes no arguments and returns an unsigned 64-bit value.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern ulong gzd();

    /// <summary>
    /// Takes no arguments and returns an int.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int gze();

    /// <summary>
    /// The two-pointer gwv overload. The other gwv takes only the CHostPort being acted on.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CHostPort* gwv(global::m5t.CHostPort* p0, global::m5t.CHostPort* p1);

    /// <summary>
    /// Obtains a CSipUri pointer from a CRequestLine pointer. The declaration does not say who owns
    /// the returned object.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipUri* gzf(global::m5t.CRequestLine* p0);

    /// <summary>
    /// Void-returning call on an IAsyncSocketFactoryConfigurationMgr pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gzg(global::m5t.IAsyncSocketFactoryConfigurationMgr* p0);

    /// <summary>
    /// The third CString-plus-char-pointer gxd overload; this one adds a uint. Of the four gxd
    /// overloads, the others take a CString, a char pointer, or nothing beyond p0.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CString* gxd(global::m5t.CString* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Takes one CSipDialogMatcherList pointer and returns a pointer of the same type.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipDialogMatcherList* gzh(global::m5t.CSipDialogMatcherList* p0);

    /// <summary>
    /// Pairs a dialog matcher list with a CSipPacket and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzi(global::m5t.CSipDialogMatcherList* p0, global::m5t.CSipPacket* p1);

    /// <summary>
    /// Takes no arguments and returns an int.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int gzj();

    /// <summary>
    /// Takes one CTlsContext pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CTlsContext* gzk(global::m5t.CTlsContext* p0);

    /// <summary>
    /// Void-returning call on a CTlsContext pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gzl(global::m5t.CTlsContext* p0);

    /// <summary>
    /// Passes a one-byte bool and a uint to the TLS context and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gzm(global::m5t.CTlsContext* p0, [MarshalAs(UnmanagedType.U1)] bool p1, uint p2);

    /// <summary>
    /// Passes a pointer of type od alongside the TLS context, with a void return.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gzn(global::m5t.CTlsContext* p0, global::m5t.od* p1);

    /// <summary>
    /// Passes a pointer of type da alongside the TLS context, with a void return.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gzo(global::m5t.CTlsContext* p0, global::m5t.da* p1);

    /// <summary>
    /// Takes eleven parameters. p7 is a void** slot the native code writes a pointer into, so the
    /// caller passes the address of a void* local. p2 is untyped, the two ushort values range from
    /// 0 to 65535, and the trailing bool crosses as one byte.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzp(global::m5t.CSipPersistentConnectionList* p0, global::m5t.ESipTransport p1, void* p2, ushort p3, global::m5t.CString* p4, ushort p5, global::m5t.ISipPersistentConnectionMgr* p6, void** p7, global::m5t.CSipPersistentConnectionList.ERetryMode p8, uint p9, [MarshalAs(UnmanagedType.U1)] bool p10);

    /// <summary>
    /// Takes an untyped pointer and an ISocket.ECloseBehavior value with the persistent connection
    /// list, and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzq(global::m5t.CSipPersistentConnectionList* p0, void* p1, global::m5t.ISocket.ECloseBehavior p2);

    /// <summary>
    /// Takes a retry mode and three uint values with the persistent connection list, and returns an
    /// int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzr(global::m5t.CSipPersistentConnectionList* p0, global::m5t.CSipPersistentConnectionList.ERetryMode p1, uint p2, uint p3, uint p4);

    /// <summary>
    /// Hands an ISipKeepAliveExtensionMgr pointer and an untyped pointer to the list. Both must
    /// stay valid while the native side may use them.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzs(global::m5t.CSipPersistentConnectionList* p0, global::m5t.ISipKeepAliveExtensionMgr* p1, void* p2);

    /// <summary>
    /// Takes a certificate base and a CBlob pointer and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzt(global::m5t.CCertificateBase* p0, global::m5t.CBlob* p1);

    /// <summary>
    /// The three-parameter gye overload. It drops the bool the other gye takes, so a call without a
    /// bool argument resolves here.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CVectorBase* gye(global::m5t.CVectorBase* p0, uint p1, global::m5t.IAllocator* p2);

    /// <summary>
    /// Same vector, uint, uint, untyped-pointer shape as gxx has for lists. The int result is the
    /// only status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzu(global::m5t.CVectorBase* p0, uint p1, uint p2, void* p3);

    /// <summary>
    /// The char pointer and the one-byte bool go in, and a one-byte bool comes back. Zero maps to
    /// false.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool MxTraceDisableNode(sbyte* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    /// <summary>
    /// CRT _time64 returns the seconds elapsed since the Unix epoch as a 64-bit value, and also
    /// stores that value through p0 when p0 is not null. Passing null is allowed and just skips the
    /// store.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long _time64(long* p0);

    /// <summary>
    /// Winsock WSAStartup must succeed before any other Winsock call. It returns its error code
    /// directly, not through WSAGetLastError. The version word puts the major number in the low
    /// byte, so version 2.2 is 0x0202. WSAData is filled with what the library supports.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int WSAStartup(ushort p0, WSAData* p1);

    /// <summary>
    /// CRT srand seeds rand. The same seed always reproduces the same sequence of rand results.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void srand(uint p0);

    /// <summary>
    /// Takes a blacklist, a socket address and a transport, and returns an int status. gzz takes
    /// the same three arguments but returns a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzv(global::m5t.CSipConnectionBlacklist* p0, global::m5t.CSocketAddr* p1, global::m5t.ESipTransport p2);

    /// <summary>
    /// Takes one CTcpSocket pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CTcpSocket* gzw(global::m5t.CTcpSocket* p0);

    /// <summary>
    /// Passes a CSocketAddr.EAddressFamily value to the socket and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzx(global::m5t.CTcpSocket* p0, global::m5t.CSocketAddr.EAddressFamily p1);

    /// <summary>
    /// p4 is a void** slot the native code writes a pointer into. The two CSocketAddr pointers and
    /// the transport are inputs.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int gzy(global::m5t.CSipPersistentConnectionList* p0, global::m5t.ESipTransport p1, global::m5t.CSocketAddr* p2, global::m5t.CSocketAddr* p3, void** p4);

    /// <summary>
    /// Same arguments as gzv, but the outcome comes back as a one-byte bool rather than an int.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool gzz(global::m5t.CSipConnectionBlacklist* p0, global::m5t.CSocketAddr* p1, global::m5t.ESipTransport p2);

    /// <summary>
    /// Takes a CServerLocator pointer and an ISipTransactionStatistics pointer, and returns a
    /// CServerLocator pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CServerLocator* haa(global::m5t.CServerLocator* p0, global::m5t.ISipTransactionStatistics* p1);

    /// <summary>
    /// Passes a CSipUri and a pointer of type ce to the locator and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hab(global::m5t.CServerLocator* p0, global::m5t.CSipUri* p1, global::m5t.ce* p2);

    /// <summary>
    /// Returns a char pointer derived from a CString. The pointer is into native memory, so it
    /// stays valid only while the source string is alive and unchanged.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* hac(global::m5t.CString* p0);

    /// <summary>
    /// Void-returning call on a CEventDriven pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void had(global::m5t.CEventDriven* p0);

    /// <summary>
    /// Takes a persistent connection list and an untyped pointer, and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hae(global::m5t.CSipPersistentConnectionList* p0, void* p1);

    /// <summary>
    /// Like gzq, but adds a CSipPersistentConnectionList.EReconnectionScheme value after the close
    /// behavior.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int haf(global::m5t.CSipPersistentConnectionList* p0, void* p1, global::m5t.ISocket.ECloseBehavior p2, global::m5t.CSipPersistentConnectionList.EReconnectionScheme p3);

    /// <summary>
    /// p3 is a byte buffer whose length is given by the uint p4. The caller must make sure at least
    /// p4 bytes are readable and must pin managed memory.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hag(global::m5t.CSipPersistentConnectionList* p0, void* p1, void* p2, byte* p3, uint p4);

    /// <summary>
    /// Passes a uint and a byte buffer and returns an int.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hah(uint p0, byte* p1);

    /// <summary>
    /// Takes a uint and returns an untyped pointer that the caller must cast.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* hai(uint p0);

    /// <summary>
    /// The one-pointer gyk overload, chosen when no uint argument is given.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void gyk(void* p0);

    /// <summary>
    /// Takes two socket addresses and returns a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool haj(global::m5t.CSocketAddr* p0, global::m5t.CSocketAddr* p1);

    /// <summary>
    /// Void-returning call on a CSocketAddr pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hak(global::m5t.CSocketAddr* p0);

    /// <summary>
    /// Returns an unsigned 32-bit value for a socket address.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint hal(global::m5t.CSocketAddr* p0);

    /// <summary>
    /// The gyu overload that takes a second CBlob pointer in place of an allocator or a byte
    /// buffer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CBlob* gyu(global::m5t.CBlob* p0, global::m5t.CBlob* p1);

    /// <summary>
    /// Passes a CBlob with the CRequestLine and returns nothing. han has the same shape for
    /// CSipStatusLine.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ham(global::m5t.CRequestLine* p0, global::m5t.CBlob* p1);

    /// <summary>
    /// Passes a CBlob with the CSipStatusLine and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void han(global::m5t.CSipStatusLine* p0, global::m5t.CBlob* p1);

    /// <summary>
    /// Returns a char pointer derived from a CSipHeader. It is valid only while that header's
    /// native memory is.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* hao(global::m5t.CSipHeader* p0);

    /// <summary>
    /// Passes a CBlob with the header and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hap(global::m5t.CSipHeader* p0, global::m5t.CBlob* p1);

    /// <summary>
    /// Takes a header and a uint and returns a CSipHeader pointer. The caller should test it for
    /// null before dereferencing, since the declaration gives no guarantee.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipHeader* haq(global::m5t.CSipHeader* p0, uint p1);

    /// <summary>
    /// Obtains a CSipMessageBody pointer from a CSipPacketParser pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipMessageBody* har(global::m5t.CSipPacketParser* p0);

    /// <summary>
    /// The two-pointer gyi overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CHeaderList* gyi(global::m5t.CHeaderList* p0, global::m5t.CHeaderList* p1);

    /// <summary>
    /// Void-returning call on a CHeaderList pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void has(global::m5t.CHeaderList* p0);

    /// <summary>
    /// Maps a CSdpParser.EAddressType value to a char pointer. hcg, hch and hci do the same for
    /// other CSdpParser enums.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* hat(global::m5t.CSdpParser.EAddressType p0);

    /// <summary>
    /// The first of several calls whose first two parameters are a CSdpCapabilitiesMgr pointer and
    /// a uint. This one returns a one-byte bool. hau, hav, haw, hax, hay, hjw, hbu, hds, hdt, hdu
    /// and hdv share that leading pair.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool fyd(global::m5t.CSdpCapabilitiesMgr* p0, uint p1);

    /// <summary>
    /// Returns a CSdpParser.EMediaType for the manager and uint pair.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpParser.EMediaType hau(global::m5t.CSdpCapabilitiesMgr* p0, uint p1);

    /// <summary>
    /// Returns a CSdpParser.ETransportProtocol for the manager and uint pair.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpParser.ETransportProtocol hav(global::m5t.CSdpCapabilitiesMgr* p0, uint p1);

    /// <summary>
    /// Returns a CSdpLevelMedia pointer for the manager and uint pair. hjw has the identical
    /// signature.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpLevelMedia* haw(global::m5t.CSdpCapabilitiesMgr* p0, uint p1);

    /// <summary>
    /// Returns an int for the manager and uint pair.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hax(global::m5t.CSdpCapabilitiesMgr* p0, uint p1);

    /// <summary>
    /// Passes an int after the manager and uint pair and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hay(global::m5t.CSdpCapabilitiesMgr* p0, uint p1, int p2);

    /// <summary>
    /// The two-pointer haz overload for CSdpFieldOrigin. hbc has the same parameters and return
    /// type.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldOrigin* haz(global::m5t.CSdpFieldOrigin* p0, global::m5t.CSdpFieldOrigin* p1);

    /// <summary>
    /// The one-pointer haz overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldOrigin* haz(global::m5t.CSdpFieldOrigin* p0);

    /// <summary>
    /// Void-returning call on a CSdpFieldOrigin pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hba(global::m5t.CSdpFieldOrigin* p0);

    /// <summary>
    /// Takes two CSdpFieldOrigin pointers and returns a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool hbb(global::m5t.CSdpFieldOrigin* p0, global::m5t.CSdpFieldOrigin* p1);

    /// <summary>
    /// Two CSdpFieldOrigin pointers in, one out, the same shape as the two-pointer haz.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldOrigin* hbc(global::m5t.CSdpFieldOrigin* p0, global::m5t.CSdpFieldOrigin* p1);

    /// <summary>
    /// Two CSdpLevelMedia pointers in, one out. The two-pointer hco overload has the same shape.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpLevelMedia* hbd(global::m5t.CSdpLevelMedia* p0, global::m5t.CSdpLevelMedia* p1);

    /// <summary>
    /// The char-pointer gvm overload. The other gvm takes a CString pointer as its second argument.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CToken* gvm(global::m5t.CToken* p0, sbyte* p1);

    /// <summary>
    /// Passes a char pointer with the token and returns a one-byte bool. hcb has the identical
    /// signature.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool hbe(global::m5t.CToken* p0, sbyte* p1);

    /// <summary>
    /// Takes one CSdpFieldAttributeGroup pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeGroup* hbf(global::m5t.CSdpFieldAttributeGroup* p0);

    /// <summary>
    /// Void-returning call on a CSdpFieldAttributeGroup pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbg(global::m5t.CSdpFieldAttributeGroup* p0);

    /// <summary>
    /// The two-pointer hbh overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeOther* hbh(global::m5t.CSdpFieldAttributeOther* p0, global::m5t.CSdpFieldAttributeOther* p1);

    /// <summary>
    /// Void-returning call on a CSdpFieldAttributeOther pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbi(global::m5t.CSdpFieldAttributeOther* p0);

    /// <summary>
    /// Passes a CHeaderList with a CSipUri and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbj(global::m5t.CSipUri* p0, global::m5t.CHeaderList* p1);

    /// <summary>
    /// The two-pointer hbk overload for CSipMessageBody.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipMessageBody* hbk(global::m5t.CSipMessageBody* p0, global::m5t.CSipMessageBody* p1);

    /// <summary>
    /// The one-pointer hbk overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipMessageBody* hbk(global::m5t.CSipMessageBody* p0);

    /// <summary>
    /// Passes a blob, a header and a header list with the message body, and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hbl(global::m5t.CSipMessageBody* p0, global::m5t.CBlob* p1, global::m5t.CSipHeader* p2, global::m5t.CHeaderList* p3);

    /// <summary>
    /// Takes a CString, two uint values, a char pointer and a uint, and returns an int.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hbm(global::m5t.CString* p0, uint p1, uint p2, sbyte* p3, uint p4);

    /// <summary>
    /// p1 is an int* slot the native code can write through, next to the returned CGenParamList
    /// pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CGenParamList* hbn(global::m5t.CSipHeader* p0, int* p1);

    /// <summary>
    /// Selects a CGenericParam pointer from a list using a uint. The pointer refers into the list's
    /// native memory.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CGenericParam* hbo(global::m5t.CGenParamList* p0, uint p1);

    /// <summary>
    /// The two-pointer hbp overload for CSdpCapabilitiesMgr. hbr has the same parameters and return
    /// type.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpCapabilitiesMgr* hbp(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.CSdpCapabilitiesMgr* p1);

    /// <summary>
    /// The one-pointer hbp overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpCapabilitiesMgr* hbp(global::m5t.CSdpCapabilitiesMgr* p0);

    /// <summary>
    /// Void-returning call on a CSdpCapabilitiesMgr pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbq(global::m5t.CSdpCapabilitiesMgr* p0);

    /// <summary>
    /// Two manager pointers in, one out.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpCapabilitiesMgr* hbr(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.CSdpCapabilitiesMgr* p1);

    /// <summary>
    /// Takes three manager pointers and an int* slot the native code can write through, and returns
    /// nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbs(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.CSdpCapabilitiesMgr* p1, global::m5t.CSdpCapabilitiesMgr* p2, int* p3);

    /// <summary>
    /// Takes two manager pointers and an int* slot, and returns a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool hbt(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.CSdpCapabilitiesMgr* p1, int* p2);

    /// <summary>
    /// Passes a CString after the manager and uint pair and returns a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool hbu(global::m5t.CSdpCapabilitiesMgr* p0, uint p1, global::m5t.CString* p2);

    /// <summary>
    /// Passes a CSdpPacket with the manager and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbv(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.CSdpPacket* p1);

    /// <summary>
    /// Takes three char pointers, a CSdpPacket and an int* slot with the manager. The int* lets the
    /// native code report a value back, since the return type is void.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void fye(global::m5t.CSdpCapabilitiesMgr* p0, sbyte* p1, sbyte* p2, sbyte* p3, global::m5t.CSdpPacket* p4, int* p5);

    /// <summary>
    /// Passes two char pointers with the manager and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbw(global::m5t.CSdpCapabilitiesMgr* p0, sbyte* p1, sbyte* p2);

    /// <summary>
    /// Passes an IMikey pointer with the manager and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hbx(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.IMikey* p1);

    /// <summary>
    /// Takes one CSdpPacket pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpPacket* hby(global::m5t.CSdpPacket* p0);

    /// <summary>
    /// Void-returning call on a CSdpPacket pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hbz(global::m5t.CSdpPacket* p0);

    /// <summary>
    /// Passes a CBlob with the SDP packet and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hca(global::m5t.CSdpPacket* p0, global::m5t.CBlob* p1);

    /// <summary>
    /// CRT strchr returns a pointer to the first byte in p0 equal to p1 converted to char, or null
    /// if there is none. For example, "a=b" searched for '=' returns p0 + 1. Searching for 0 finds
    /// the terminator itself.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* strchr(sbyte* p0, int p1);

    /// <summary>
    /// Takes a 64-bit unsigned value, a uint, a char buffer, a uint* slot the native code can write
    /// through, and an EMxBase value, and returns a char pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* MxUintToString(ulong p0, uint p1, sbyte* p2, uint* p3, EMxBase p4);

    /// <summary>
    /// Same token-and-char-pointer arguments as hbe, also returning a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool hcb(global::m5t.CToken* p0, sbyte* p1);

    /// <summary>
    /// Takes a CString, a uint and a char pointer, and returns an unsigned 32-bit value.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint hcc(global::m5t.CString* p0, uint p1, sbyte* p2);

    /// <summary>
    /// Identical parameters and return type to hif: a header list, a header type, an int* slot and
    /// a uint.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSipHeader* hig(global::m5t.CHeaderList* p0, global::m5t.ESipHeaderType p1, int* p2, uint p3);

    /// <summary>
    /// Two CToken pointers in, one out.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CToken* hcd(global::m5t.CToken* p0, global::m5t.CToken* p1);

    /// <summary>
    /// Void-returning call on a CToken pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hce(global::m5t.CToken* p0);

    /// <summary>
    /// Takes a CString and a char pointer and returns an int. heo takes the same pair but returns a
    /// one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hcf(global::m5t.CString* p0, sbyte* p1);

    /// <summary>
    /// Maps a CSdpParser.ENetworkType value to a char pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* hcg(global::m5t.CSdpParser.ENetworkType p0);

    /// <summary>
    /// Maps a CSdpParser.EMediaType value to a char pointer. hdh goes the other way, from a char
    /// pointer to EMediaType.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* hch(global::m5t.CSdpParser.EMediaType p0);

    /// <summary>
    /// Maps a CSdpParser.ETransportProtocol value to a char pointer. hdi goes the other way.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* hci(global::m5t.CSdpParser.ETransportProtocol p0);

    /// <summary>
    /// Passes a char pointer with a media announcement and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hcj(global::m5t.CSdpFieldMediaAnnouncement* p0, sbyte* p1);

    /// <summary>
    /// Passes a ushort, ranging from 0 to 65535, and a char pointer with the media announcement,
    /// and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hck(global::m5t.CSdpFieldMediaAnnouncement* p0, ushort p1, sbyte* p2);

    /// <summary>
    /// Passes a CSdpLevelSession with a CSdpLevelMedia and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hcl(global::m5t.CSdpLevelMedia* p0, global::m5t.CSdpLevelSession* p1);

    /// <summary>
    /// Passes a CSdpParser.EAttributeType value to the media level. hcq returns a value of the same
    /// enum type for a media level.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hcm(global::m5t.CSdpLevelMedia* p0, global::m5t.CSdpParser.EAttributeType p1);

    /// <summary>
    /// Same manager and uint to CSdpLevelMedia pointer signature as haw.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpLevelMedia* hjw(global::m5t.CSdpCapabilitiesMgr* p0, uint p1);

    /// <summary>
    /// The two-pointer hcn overload for CSdpFieldAttributeRtpmap.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeRtpmap* hcn(global::m5t.CSdpFieldAttributeRtpmap* p0, global::m5t.CSdpFieldAttributeRtpmap* p1);

    /// <summary>
    /// The one-pointer hcn overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeRtpmap* hcn(global::m5t.CSdpFieldAttributeRtpmap* p0);

    /// <summary>
    /// The two-pointer hco overload. It has the same signature as hbd.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpLevelMedia* hco(global::m5t.CSdpLevelMedia* p0, global::m5t.CSdpLevelMedia* p1);

    /// <summary>
    /// The one-pointer hco overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpLevelMedia* hco(global::m5t.CSdpLevelMedia* p0);

    /// <summary>
    /// Void-returning call on a CSdpLevelMedia pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hcp(global::m5t.CSdpLevelMedia* p0);

    /// <summary>
    /// Selects a CSdpFieldAttributeFmtp pointer from a media level using a uint.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeFmtp* hiy(global::m5t.CSdpLevelMedia* p0, uint p1);

    /// <summary>
    /// Returns a CSdpParser.EAttributeType for a media level.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpParser.EAttributeType hcq(global::m5t.CSdpLevelMedia* p0);

    /// <summary>
    /// Passes an fmtp attribute pointer with the media level and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hcr(global::m5t.CSdpLevelMedia* p0, global::m5t.CSdpFieldAttributeFmtp* p1);

    /// <summary>
    /// The two-pointer hcs overload for CSdpFieldAttributeKeyMgmtMikey.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeKeyMgmtMikey* hcs(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0, global::m5t.CSdpFieldAttributeKeyMgmtMikey* p1);

    /// <summary>
    /// Void-returning call on a MIKEY key-management attribute.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hct(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0);

    /// <summary>
    /// p1 is an int* slot the native code can write through. The int return is a separate value.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hcu(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0, int* p1);

    /// <summary>
    /// Passes an IMikey pointer with the attribute and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hcv(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0, global::m5t.IMikey* p1);

    /// <summary>
    /// Passes an IMikeyCryptoSessionBundle pointer with the attribute and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hcw(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0, global::m5t.IMikeyCryptoSessionBundle* p1);

    /// <summary>
    /// The five-parameter gyu overload: a byte buffer, two uint values and an allocator. The caller
    /// must make sure the buffer covers whatever range those values describe, and pin managed
    /// memory.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CBlob* gyu(global::m5t.CBlob* p0, byte* p1, uint p2, uint p3, global::m5t.IAllocator* p4);

    /// <summary>
    /// Takes one CBase64 pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CBase64* hcx(global::m5t.CBase64* p0);

    /// <summary>
    /// Void-returning call on a CBase64 pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hcy(global::m5t.CBase64* p0);

    /// <summary>
    /// Takes one CSdpFmtpTelEvent pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFmtpTelEvent* hcz(global::m5t.CSdpFmtpTelEvent* p0);

    /// <summary>
    /// Void-returning call on a CSdpFmtpTelEvent pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hda(global::m5t.CSdpFmtpTelEvent* p0);

    /// <summary>
    /// Passes an ETelEventGroup value and a one-byte bool with the tel-event fmtp, and returns
    /// nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdb(global::m5t.CSdpFmtpTelEvent* p0, global::m5t.CSdpFmtpTelEvent.ETelEventGroup p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// The one-pointer hbh overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeOther* hbh(global::m5t.CSdpFieldAttributeOther* p0);

    /// <summary>
    /// Takes one CSdpFieldMediaAnnouncement pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldMediaAnnouncement* hdc(global::m5t.CSdpFieldMediaAnnouncement* p0);

    /// <summary>
    /// Void-returning call on a media announcement.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdd(global::m5t.CSdpFieldMediaAnnouncement* p0);

    /// <summary>
    /// Two media announcement pointers in, one out.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldMediaAnnouncement* hde(global::m5t.CSdpFieldMediaAnnouncement* p0, global::m5t.CSdpFieldMediaAnnouncement* p1);

    /// <summary>
    /// Takes one CSdpFieldConnectionData pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldConnectionData* hdf(global::m5t.CSdpFieldConnectionData* p0);

    /// <summary>
    /// Void-returning call on a connection data field.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdg(global::m5t.CSdpFieldConnectionData* p0);

    /// <summary>
    /// Takes a CSdpParser and a char pointer and returns a CSdpParser.EMediaType, the reverse
    /// direction of hch.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpParser.EMediaType hdh(global::m5t.CSdpParser* p0, sbyte* p1);

    /// <summary>
    /// Takes a CSdpParser and a char pointer and returns a CSdpParser.ETransportProtocol, the
    /// reverse direction of hci.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpParser.ETransportProtocol hdi(global::m5t.CSdpParser* p0, sbyte* p1);

    /// <summary>
    /// Selects a CCryptoKeyParam pointer from a key parameter list using a uint.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCryptoKeyParam* hdj(global::m5t.CCryptoKeyParamList* p0, uint p1);

    /// <summary>
    /// Returns an int for a single CCryptoKeyParam.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hdk(global::m5t.CCryptoKeyParam* p0);

    /// <summary>
    /// Takes one CSdpFmtpH264Rfc6184 pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFmtpH264Rfc6184* hdl(global::m5t.CSdpFmtpH264Rfc6184* p0);

    /// <summary>
    /// Void-returning call on the H.264 fmtp object.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdm(global::m5t.CSdpFmtpH264Rfc6184* p0);

    /// <summary>
    /// p1 points to a managed bool, which is one byte, so the native code writes a single byte
    /// through it. hdo and hdp share this signature.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint hdn(global::m5t.CSdpFmtpH264Rfc6184* p0, bool* p1);

    /// <summary>
    /// Same H.264 fmtp and bool* signature as hdn, returning a uint.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint hdo(global::m5t.CSdpFmtpH264Rfc6184* p0, bool* p1);

    /// <summary>
    /// Same signature as hdn and hdo.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint hdp(global::m5t.CSdpFmtpH264Rfc6184* p0, bool* p1);

    /// <summary>
    /// Takes one CSdpFieldAttributeFmtp pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeFmtp* hdq(global::m5t.CSdpFieldAttributeFmtp* p0);

    /// <summary>
    /// Void-returning call on an fmtp attribute.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdr(global::m5t.CSdpFieldAttributeFmtp* p0);

    /// <summary>
    /// Passes an ERtpCompressionAlgorithm value, a uint* slot and an int after the manager and uint
    /// pair, and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hds(global::m5t.CSdpCapabilitiesMgr* p0, uint p1, global::m5t.CSdpParser.ERtpCompressionAlgorithm p2, uint* p3, int p4);

    /// <summary>
    /// Passes a pointer of type dp after the manager and uint pair, and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdt(global::m5t.CSdpCapabilitiesMgr* p0, uint p1, global::m5t.dp* p2);

    /// <summary>
    /// Passes an int after the manager and uint pair and returns nothing, the same shape as hay.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdu(global::m5t.CSdpCapabilitiesMgr* p0, uint p1, int p2);

    /// <summary>
    /// Returns an int for the manager and uint pair, the same shape as hax.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hdv(global::m5t.CSdpCapabilitiesMgr* p0, uint p1);

    /// <summary>
    /// Passes a compression algorithm, a uint and a one-byte bool with the manager, and returns
    /// nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdw(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.CSdpParser.ERtpCompressionAlgorithm p1, uint p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    /// <summary>
    /// CRT strlen counts the bytes before the first null. For example, "sip" gives 3, so a copy of
    /// it needs a buffer of 4.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint strlen(sbyte* p0);

    /// <summary>
    /// CRT strcpy copies p1 up to and including its null into p0 and returns p0. The destination
    /// must hold strlen(p1) + 1 bytes, and the two regions must not overlap.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* strcpy(sbyte* p0, sbyte* p1);

    /// <summary>
    /// CRT memcpy copies exactly p2 bytes from p1 to p0 and returns p0. Overlapping regions give
    /// undefined results, so use memmove-style copying when they can overlap.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* memcpy(void* p0, void* p1, uint p2);

    /// <summary>
    /// The one-pointer hcs overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeKeyMgmtMikey* hcs(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0);

    /// <summary>
    /// Void-returning call on a MIKEY key-management attribute.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hdx(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0);

    /// <summary>
    /// Passes a CBlob with the MIKEY attribute and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hdy(global::m5t.CSdpFieldAttributeKeyMgmtMikey* p0, global::m5t.CBlob* p1);

    /// <summary>
    /// Takes one CSdpFieldAttributeCrypto pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpFieldAttributeCrypto* hdz(global::m5t.CSdpFieldAttributeCrypto* p0);

    /// <summary>
    /// Takes a key parameter list and a CCryptoKeyParam and returns a uint, the same shape as gxn
    /// for generic parameter lists.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint hea(global::m5t.CCryptoKeyParamList* p0, global::m5t.CCryptoKeyParam* p1);

    /// <summary>
    /// Takes one CCryptoKeyParam pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CCryptoKeyParam* heb(global::m5t.CCryptoKeyParam* p0);

    /// <summary>
    /// Passes a key-management attribute, a parameter and an EKeyManagementAttributeRole value with
    /// the manager, and returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hec(global::m5t.CSdpCapabilitiesMgr* p0, global::m5t.CSdpFieldAttributeKeyMgmt* p1, global::m5t.CSdpKeyManagementParameter* p2, global::m5t.CSdpFieldAttributeKeyMgmt.EKeyManagementAttributeRole p3);

    /// <summary>
    /// Takes one CSdpKeyManagementParameterMikey pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CSdpKeyManagementParameterMikey* hed(global::m5t.CSdpKeyManagementParameterMikey* p0);

    /// <summary>
    /// Passes a uint with the MIKEY parameter and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hee(global::m5t.CSdpKeyManagementParameterMikey* p0, uint p1);

    /// <summary>
    /// Passes a stream direction and an IMikeyCryptoSession pointer. heg and heh take the same
    /// first two arguments but a different interface pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hef(global::m5t.CSdpKeyManagementParameterMikey* p0, global::m5t.CSdpParser.ERtpStreamDirection p1, global::m5t.IMikeyCryptoSession* p2);

    /// <summary>
    /// The same direction-first shape as hef, with an IMikeySecurityPolicy pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int heg(global::m5t.CSdpKeyManagementParameterMikey* p0, global::m5t.CSdpParser.ERtpStreamDirection p1, global::m5t.IMikeySecurityPolicy* p2);

    /// <summary>
    /// The same direction-first shape, with an IMikeySecurityPolicyCapabilities pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int heh(global::m5t.CSdpKeyManagementParameterMikey* p0, global::m5t.CSdpParser.ERtpStreamDirection p1, global::m5t.IMikeySecurityPolicyCapabilities* p2);

    /// <summary>
    /// Win32 DhcpCApiInitialize must succeed before DhcpRequestParams is called, and
    /// DhcpCApiCleanup ends the session. It writes the supported version through p0.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint DhcpCApiInitialize(uint* p0);

    /// <summary>
    /// Win32 FormatMessageA returns the number of characters stored and 0 on failure. When
    /// FORMAT_MESSAGE_ALLOCATE_BUFFER is set, the function allocates the buffer itself and writes
    /// its address where the buffer pointer was passed, and the caller frees it with LocalFree.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint FormatMessageA(uint p0, void* p1, uint p2, uint p3, sbyte* p4, uint p5, sbyte** p6);

    /// <summary>
    /// Win32 GetProcessHeap returns the process's default heap handle. That heap belongs to the
    /// process and must not be destroyed by the caller.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* GetProcessHeap();

    /// <summary>
    /// Win32 DhcpRequestParams takes the send and request parameter arrays by value. p7 is in/out:
    /// it holds the buffer size on entry, and if the buffer is too small the call returns
    /// ERROR_MORE_DATA and writes the needed size there.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint DhcpRequestParams(uint p0, void* p1, char* p2, _DHCPCAPI_CLASSID* p3, _DHCPCAPI_PARAMS_ARARAY p4, _DHCPCAPI_PARAMS_ARARAY p5, byte* p6, uint* p7, char* p8);

    /// <summary>
    /// Win32 HeapAlloc returns null on failure unless HEAP_GENERATE_EXCEPTIONS is set. Memory from
    /// it must be released with HeapFree on the same heap handle.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* HeapAlloc(void* p0, uint p1, uint p2);

    /// <summary>
    /// Win32 DhcpCApiCleanup ends the session opened by DhcpCApiInitialize.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void DhcpCApiCleanup();

    /// <summary>
    /// Win32 GetBestInterfaceEx writes the interface index through p1 and returns NO_ERROR, which
    /// is zero, on success. Any other value is an error code.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint GetBestInterfaceEx(sockaddr* p0, uint* p1);

    /// <summary>
    /// Win32 MultiByteToWideChar returns the needed size in wide characters without writing
    /// anything when p5 is 0. With p3 set to -1 the input is null-terminated and the count includes
    /// the terminator, so "abc" yields 4.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// Win32 GetAdaptersInfo returns ERROR_BUFFER_OVERFLOW and writes the needed size through p1
    /// when the buffer is too small. The usual pattern is to call once for the size and again with
    /// a buffer that large.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint GetAdaptersInfo(_IP_ADAPTER_INFO* p0, uint* p1);

    /// <summary>
    /// Winsock inet_ntoa returns a pointer to a buffer owned by Winsock. It is overwritten by the
    /// next such call on the thread, so copy the text before calling again.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* inet_ntoa(in_addr p0);

    /// <summary>
    /// Win32 HeapFree returns nonzero on success. p2 must have come from HeapAlloc on the heap
    /// passed as p0.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

    /// <summary>
    /// Passes a char pointer, an EParameterCreationBehavior value and an int* slot with the header,
    /// and returns a CToken pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CToken* gkl(global::m5t.CSipHeader* p0, sbyte* p1, global::m5t.CSipHeader.EParameterCreationBehavior p2, int* p3);

    /// <summary>
    /// CRT routine that reports an invalid parameter and does not return to the caller.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Win32 FreeLibrary lowers the module's reference count and unloads it when the count reaches
    /// zero. Any function pointers into that module become invalid after that. It returns nonzero
    /// on success.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int FreeLibrary(HINSTANCE__* p0);

    /// <summary>
    /// C++ runtime query that takes no arguments and returns an int.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int __CxxQueryExceptionSize();

    /// <summary>
    /// MSVC _CxxThrowException raises a C++ exception described by the _s__ThrowInfo. Control does
    /// not return normally to the caller.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// C++ runtime helper that takes an untyped pointer and returns an int.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    /// <summary>
    /// C++ runtime helper that takes an untyped pointer and an int and returns nothing.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// C++ runtime filter that takes three untyped pointers and an int, and returns an int.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Win32 GetVersionExA requires the size field of the _OSVERSIONINFOA structure to be set
    /// before the call. It returns zero on failure.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int GetVersionExA(_OSVERSIONINFOA* p0);

    /// <summary>
    /// Win32 LoadLibraryA returns null on failure, and because SetLastError is true the reason is
    /// available from Marshal.GetLastWin32Error. Each successful load raises the module's reference
    /// count and should be balanced by FreeLibrary.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);

    /// <summary>
    /// Cdecl import that takes one char pointer and returns nothing.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void hei(sbyte* p0);

    /// <summary>
    /// Winsock getsockopt returns 0 on success or SOCKET_ERROR. p4 is in/out: it gives the buffer
    /// size at p3 on entry and receives the number of bytes written.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int getsockopt(uint p0, int p1, int p2, sbyte* p3, int* p4);

    /// <summary>
    /// C++ runtime helper that takes two untyped pointers and returns an int.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Winsock WSAGetLastError returns the last Winsock error of the calling thread. It must be
    /// read right after the failing call, before another Winsock call replaces it.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int WSAGetLastError();

    /// <summary>
    /// Takes one CEventDriven pointer and returns one.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe global::m5t.CEventDriven* hej(global::m5t.CEventDriven* p0);

    /// <summary>
    /// Void-returning call on a CEventDriven pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hek(global::m5t.CEventDriven* p0);

    /// <summary>
    /// Passes an IEComUnknown pointer, a char pointer, a uint and a CThread.EPriority value, and
    /// returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hel(global::m5t.CEventDriven* p0, global::m5t.IEComUnknown* p1, sbyte* p2, uint p3, global::m5t.CThread.EPriority p4);

    /// <summary>
    /// Passes a one-byte bool, a uint and a CMarshaler pointer with the event-driven object, and
    /// returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void hem(global::m5t.CEventDriven* p0, [MarshalAs(UnmanagedType.U1)] bool p1, uint p2, global::m5t.CMarshaler* p3);

    /// <summary>
    /// Maps an ESipMethod value to a char pointer. The other gxc overload maps a CString to
    /// ESipMethod, the reverse direction.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* gxc(global::m5t.ESipMethod p0);

    /// <summary>
    /// CRT atoi skips leading whitespace, reads an optional sign and then digits, and stops at the
    /// first non-digit. For example, "42abc" gives 42. Input with no digits gives 0, so 0 cannot be
    /// told apart from a parse failure.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int atoi(sbyte* p0);

    /// <summary>
    /// Passes a CGenParamList with the header and returns an int status.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int hen(global::m5t.CSipHeader* p0, global::m5t.CGenParamList* p1);

    /// <summary>
    /// Same CString and char-pointer arguments as hcf, but the result is a one-byte bool.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool heo(global::m5t.CString* p0, sbyte* p1);

    /// <summary>
    /// Takes no arguments and returns an untyped pointer.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// CRT _cexit runs the registered exit-time cleanup and flushes streams, then returns to the
    /// caller without ending the process.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _cexit();

    /// <summary>
    /// Win32 Sleep suspends the calling thread for at least p0 milliseconds. A value of 0 gives up
    /// the rest of the current time slice.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// CRT abort ends the process abnormally without running exit handlers, and it does not return.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void abort();

    /// <summary>
    /// Initializes the CRT security cookie used by buffer-overrun checks. It takes no arguments and
    /// returns nothing.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void __security_init_cookie();

    /// <summary>
    /// C++ runtime filter that takes _EXCEPTION_POINTERS and returns an int.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// C++ terminate calls the current terminate handler, which by default calls abort. It does not
    /// return to the caller.
    /// </summary>
    [DllImportAttribute("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void terminate();
}
