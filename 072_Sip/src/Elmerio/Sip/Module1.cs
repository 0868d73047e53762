/*
 * Static unsafe helpers read, write and copy fields of native SIP, SDP, socket-address, vector,
 * list and DNS-record structures through raw pointers, and chain into other helpers of the same
 * partial class for the real work. Vector helpers find an element slot as puData plus index times
 * uSizeElement. Some check the index against uLength and others against uSizeReserved. List
 * helpers return the payload that sits after an element header. The file also routes native stack
 * traces to .NET tracing and an optional log file under a shared lock, and handles the
 * registration-expired event by tracing it under the line's own lock.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Elmerio.Sip
{
    partial class Module1
    {
        /// <summary>
        /// Returns the parser's stored status-line pointer as is, with no null check on the parser
        /// or on the stored pointer.
        /// </summary>
        unsafe internal static m5t.CSipStatusLine* foo(m5t.CSipPacketParser* pCSipPacketParser)
        {
            return pCSipPacketParser->pCSipStatusLine;
        }

        /// <summary>
        /// Returns the address of the hid field embedded in the packet, not a copy, so the pointer
        /// stays valid only while the packet itself does.
        /// </summary>
        unsafe internal static m5t.CSocketAddr* hid(m5t.CSipPacket* pCSipPacket)
        {
            return &pCSipPacket->hid;
        }
        /// <summary>
        /// The U1 marshalling makes the flag a one-byte boolean; the value is written straight into
        /// _isLineRegistered with no locking.
        /// </summary>
        unsafe internal static void fot(SipLineRegistrationManager* pThis, [MarshalAs(UnmanagedType.U1)] System.Boolean isLineRegistered)
        {
            pThis->_isLineRegistered = isLineRegistered;
        }

        /// <summary>event handler for the CSipRegistrationSvc::EXPIRED event</summary>
        unsafe internal static void foz(SipLineRegistrationManager* pThis, m5t.ISipRegistrationSvc* pSvc, m5t.CSipHeader* pContacts)
        {
            // A disabled manager drops the event before any line lookup or locking takes place.
            if (!pThis->_bEnabled)
                return;

            // fou resolves the SipLine for this manager; when it yields null, nothing is traced.
            SipLine line = fou(pThis);
            if (line is null)
                return;

            // Locking _syncRoot serializes this with other code that locks the same object, so
            // _disposed cannot change between the check and the trace message.
            lock (line._syncRoot)
            {
                try
                {
                    // The dispose state only selects the message; pSvc and pContacts are not used.
                    if (!line._disposed)
                        line.Trace("registration expired");
                    else
                        line.Trace("received EXPIRED event but is already disposed");
                }
                catch (System.Exception ex)
                {
                    // Catching here keeps an exception raised while tracing from leaving the event
                    // handler.
                    line.Trace("error in 'SipLineRegistrationManager::EvExpired': {0}", ex);
                }
            }
        }
        /// <summary>
        /// Hands the exception_ptr to __ExceptionPtrDestroy, which releases whatever exception it
        /// refers to.
        /// </summary>
        unsafe internal static void fph(std.exception_ptr* pThis)
        {
            __ExceptionPtrDestroy(pThis);
        }

        [System.Runtime.CompilerServices.SpecialName]
        unsafe internal static std.exception_ptr* fpi(std.exception_ptr* pThis, std.exception_ptr* _Rhs)
        {
            // Copies _Rhs into pThis through __ExceptionPtrCopy and returns pThis so that
            // assignments can be chained.
            __ExceptionPtrCopy(pThis, _Rhs);
            return pThis;
        }

        [System.Runtime.CompilerServices.SpecialName]
        unsafe internal static std._Container_base12* fpj(std._Container_base12* pThis, std._Container_base12* A_0)
        {
            // A_0 is ignored, so after this assignment pThis keeps no proxy link, whatever the
            // source held.
            std._Container_proxy* nullpointer;
            nullpointer = null;
            pThis->_Myproxy = nullpointer;
            return pThis;
        }

        [System.Runtime.CompilerServices.SpecialName]
        unsafe internal static std._Iterator_base12* fpk(std._Iterator_base12* pThis, std._Iterator_base12* _Right)
        {
            std._Iterator_proxy* nullpointer;

            // Both links are cleared before fpl runs with _Right, so fpl starts from an iterator
            // that holds no stale proxy or next-iterator pointer.
            nullpointer = null;
            pThis->_Myproxy = nullpointer;
            nullpointer = null;
            pThis->_Mynextiter = nullpointer;
            fpl(pThis, _Right);
            return pThis;
        }

        unsafe internal static void fpm(std._Iterator_base12* pThis, std._Container_base12* _Parent)
        {
            // With a null parent the iterator's existing _Myproxy is left untouched, not cleared.
            if (_Parent == null)
                return;

            // The iterator shares the parent container's proxy pointer; it does not get a copy of
            // the proxy.
            std._Container_proxy* _Myproxy = _Parent->_Myproxy;
            pThis->_Myproxy = _Myproxy;
            return;
        }

        [System.Runtime.CompilerServices.SpecialName]
        unsafe internal static std.lu* fpn(std.lu* u, std.lu* A_0)
        {
            // Returns u unchanged; nothing is copied from A_0.
            return u;
        }

        unsafe internal static System.UInt16 fpo(m5t.CSocketAddr* pThis)
        {
            // Returns the stored port as is; fvb and fve compare this value.
            return pThis->uPort;
        }

        unsafe internal static System.Int64 fpy(System.Int64* _Time)
        {
            // _time64 returns the current time as seconds since the epoch and also writes it to
            // *_Time when that pointer is non-null.
            return _time64(_Time);
        }

        unsafe internal static uint fpz(m5t.CVectorBase* self)
        {
            // The result is zero for every vector, so fqe, and through it fqc and hij, use index 0
            // as the first element.
            uint _loc_2 = 0;

            return _loc_2;
        }

        unsafe internal static uint fqa(m5t.CVectorBase* pThis)
        {
            // uLength counts the elements in use, which differs from uSizeReserved, the number of
            // allocated slots.
            return pThis->uLength;
        }

        unsafe internal static void* fqb(m5t.CVectorBase* pThis, uint uIndex)
        {
            void* _loc_4 = default;
            // The bound is the reserved capacity, not the used length, so slots past the last
            // element are reachable; with uSizeElement 4 and uSizeReserved 8, index 3 gives puData
            // + 12 and index 8 gives null.
            if (uIndex < pThis->uSizeReserved)
            {
                _loc_4 = pThis->puData + uIndex * pThis->uSizeElement;
            }
            else
            {
                _loc_4 = null;
            }
            return _loc_4;
        }
        unsafe internal static byte* fqc(m5t.CBlob* pThis)
        {
            // Uses the first index from fqe, which is 0, with the capacity check of fqb, so the
            // result is the start of the data, or null when no slot is reserved.
            return (byte*)fqb((m5t.CVectorBase*)pThis, fqe(pThis));
        }
        unsafe internal static uint fqd(m5t.CBlob* pThis_)
        {
            // Forwards to fmq on the blob viewed as a CVectorBase.
            return fmq((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static uint fqe(m5t.CBlob* pThis_)
        {
            // Always 0, because fpz returns 0 for any vector.
            return fpz((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static m5t.CSipUri* hhh(m5t.CNameAddr* p)
        {
            // Forwards to gvv, which supplies the URI of the name-address.
            return gvv(p);
        }

        unsafe internal static m5t.CToken* fqf(m5t.CSipUri* p)
        {
            // Returns the address of the embedded transportParam token, so changes through it
            // alter the URI.
            return &p->transportParam;
        }

        unsafe internal static m5t.CNameAddr* fqg(m5t.CSipHeader* pThis_)
        {
            // fqg and fqh both forward to hhk and give the same pointer for the same header.
            return hhk(pThis_);
        }

        unsafe internal static m5t.CNameAddr* fqh(m5t.CSipHeader* pThis_)
        {
            return hhk(pThis_);
        }

        unsafe internal static m5t.CNameAddr* hhk(m5t.CSipHeader* pThis)
        {
            // The form pointer is reinterpreted as a CNameAddr pointer with no conversion or null
            // check.
            return (m5t.CNameAddr*)hhl(pThis);
        }
        unsafe internal static m5t.CSipHeader.SNameAddrForm* hhl(m5t.CSipHeader* pThis)
        {
            return pThis->pNameAddrForm;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static System.Boolean fqi(m5t.CSipPacketParser* pThis_)
        {
            int _loc_2;
            // True exactly when the parser holds a next-packet pointer; the int flag is then
            // turned into a bool.
            if (pThis_->pCnextpacket != null)
            {
                _loc_2 = 1;
            }
            else
            {
                _loc_2 = 0;
            }
            return _loc_2 != 0;
        }

        unsafe internal static void fqk(m5t.CSipPersistentConnectionList* pThis_, [MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            // Writes _bCloseIfUnused directly; the value takes effect only where other code reads
            // that flag.
            pThis_->_bCloseIfUnused = bEnable;
            return;
        }

        unsafe internal static int fql(m5t.CCertificate* pThis_, m5t.CBlob* pX509)
        {
            // Views the certificate as its CCertificateBase and returns gzt's result unchanged.
            return gzt((m5t.CCertificateBase*)pThis_, pX509);
        }
        unsafe internal static m5t.CDiffieHellman* fqr(m5t.CDiffieHellman* pThis, m5t.CDiffieHellman* rDiffieHellman)
        {
            // Both pointers are reinterpreted as CDiffieHellmanOpenSsl for gyq, and its result is
            // cast back to CDiffieHellman.
            return (m5t.CDiffieHellman*)gyq((m5t.CDiffieHellmanOpenSsl*)pThis, (m5t.CDiffieHellmanOpenSsl*)rDiffieHellman);
        }

        unsafe internal static m5t.CSipUri* fqs(m5t.CRequestLine* pThis_)
        {
            // Returns the request URI pointer supplied by gzf.
            return gzf(pThis_);
        }

        unsafe internal static int fqt([MarshalAs(UnmanagedType.U1)] bool bIsClient, [MarshalAs(UnmanagedType.U1)] bool bPeerAuth, m5t.CCertificateChain* rChain, m5t.CString* rstrPeerHostname)
        {
            int tmp;
            // Every argument is ignored; the result is 0 for any input.
            tmp = 0;
            return tmp;
        }

        unsafe internal static void fqu(EMxTraceLevel eLevel, uint uTraceUniqueId, sbyte* pszTrace, int nMsgSize)
        {
            // Maps the native trace level to its name and writes one line of the form "level :
            // text" to .NET tracing and to the trace file, if either is enabled.
            string strLevel = null;
            string strTrace = null;

            strLevel = null;
            // A level outside the listed cases leaves strLevel null, and string.Format renders
            // null as empty, so the line reads " : text".
            switch (eLevel)
            {
                case EMxTraceLevel.eLEVEL_NONE:
                    {
                        strLevel = "eLEVEL_NONE";
                        break;
                    }

                case EMxTraceLevel.eLEVEL0:
                    {
                        strLevel = "eLEVEL0";
                        break;
                    }

                case EMxTraceLevel.eLEVEL1:
                    {
                        strLevel = "eLEVEL1";
                        break;
                    }

                case EMxTraceLevel.eLEVEL2:
                    {
                        strLevel = "eLEVEL2";
                        break;
                    }

                case EMxTraceLevel.eLEVEL3:
                    {
                        strLevel = "eLEVEL3";
                        break;
                    }

                case EMxTraceLevel.eLEVEL4:
                    {
                        strLevel = "eLEVEL4";
                        break;
                    }

                case EMxTraceLevel.eLEVEL5:
                    {
                        strLevel = "eLEVEL5";
                        break;
                    }

                case EMxTraceLevel.eLEVEL6:
                    {
                        strLevel = "eLEVEL6";
                        break;
                    }

                case EMxTraceLevel.eLEVEL7:
                    {
                        strLevel = "eLEVEL7";
                        break;
                    }

                case EMxTraceLevel.eLEVEL8:
                    {
                        strLevel = "eLEVEL8";
                        break;
                    }

                case EMxTraceLevel.eLEVEL9:
                    {
                        strLevel = "eLEVEL9";
                        break;
                    }
            }

            // The text is read from pszTrace up to its terminating zero byte; nMsgSize plays no
            // part.
            strTrace = new System.String(pszTrace);
            // Whitespace is trimmed first and then '|' and '.' are trimmed from both ends; "
            // |..msg..| " becomes "msg", but "| msg |" becomes " msg " because the inner spaces
            // are exposed only after the second trim.
            strTrace = strTrace.Trim();
            strTrace = strTrace.Trim(new[] { '|', '.' });

            // The shared lock keeps lines from concurrent callers from interleaving and stops two
            // threads from using the StreamWriter at once, which it does not support.
            lock (SipEngine._syncObjectForStackTraceHandler)
            {
                try
                {
                    // .NET Tracing
                    if (SipEngine._writeDebugMessageToDotNet)
                        Trace.WriteLine(string.Format("{0} : {1}", strLevel, strTrace), "M5T");

                    // write direct into file
                    if (SipEngine._fileStreamWriterForStackTrace != null)
                    {
                        // Each line is flushed at once, so the file holds everything written so
                        // far even if the writer is never closed, at the cost of one flush per
                        // line.
                        SipEngine._fileStreamWriterForStackTrace.WriteLine(string.Format("{0} : {1}", strLevel, strTrace));
                        SipEngine._fileStreamWriterForStackTrace.Flush();
                    }
                }
                catch (Exception ex)
                {
                    // Write failures go to TraceHelper with no context object and are not
                    // rethrown, so tracing cannot make the native caller fail.
                    TraceHelper.Trace(null, "error writing to file: {0}", ex);
                }
            }
        }

        unsafe internal static int fqx(m5t.da* pThis_, m5t.CCertificate* rElement)
        {
            // Passes the current length from fro as the index and a count of 1 to frp; for a
            // vector holding 3 certificates the call targets index 3.
            return frp(pThis_, fro(pThis_), 1, rElement);
        }

        unsafe internal static void fqy(m5t.da* pThis_)
        {
            // Forwards to fbs on the same object viewed as a CVectorBase.
            fbs((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static void fqz(m5t.da* pThis_, void* pvoid)
        {
            // pvoid goes to @new with a size of 16, and the returned pointer is handed to ffy as a
            // CCertificate.
            ffy((m5t.CCertificate*)@new(16, pvoid));
        }

        unsafe internal static void fra(m5t.da* pThis_, void* pvoidDestination, void* pvoidSource)
        {
            // Works like fqz, but ffy also receives pvoidSource, so the new element is built from
            // the source certificate.
            ffy((m5t.CCertificate*)@new(16, pvoidDestination), (m5t.CCertificate*)pvoidSource);
        }

        unsafe internal static int fre(m5t.od* pThis, m5t.ETlsVersion* rElement)
        {
            // Works like fqx: the length from frq is the index and the count is 1.
            return frr(pThis, frq(pThis), 1, rElement);
        }

        unsafe internal static void frf(m5t.od* pThis, void* pvoid)
        {
            // Only @new is called with the 4-byte size; no ETlsVersion value is written into the
            // storage.
            m5t.ETlsVersion* t = (m5t.ETlsVersion*)@new(4, pvoid);
        }

        unsafe internal static void frg(m5t.od* pThis, void* pvoidDestination, void* pvoidSource)
        {
            *((m5t.ETlsVersion*)@new(4, pvoidDestination)) = *((m5t.ETlsVersion*)pvoidSource);
        }

        unsafe internal static uint fro(m5t.da* pThis_)
        {
            // Returns the used element count read through the CVectorBase view.
            return fqa((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static int frp(m5t.da* self, uint uIndex, uint uCount, m5t.CCertificate* rElement)
        {
            // Forwards index, count and element to gzu and returns its status unchanged.
            return gzu((m5t.CVectorBase*)self, uIndex, uCount, rElement);
        }

        unsafe internal static uint frq(m5t.od* pThis_)
        {
            // Returns the used element count, like fro.
            return fqa((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static int frr(m5t.od* self, uint uIndex, uint uCount, m5t.ETlsVersion* rElement)
        {
            // Forwards to gzu in the same way as frp.
            return gzu((m5t.CVectorBase*)self, uIndex, uCount, rElement);
        }

        unsafe internal static void frs(m5t.od* pThis_)
        {
            // Forwards to fbs in the same way as fqy.
            fbs((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static void frw(m5t.oi* pThis)
        {
        }

        unsafe internal static m5t.oi* frx(m5t.oi* pThis)
        {
            return pThis;
        }

        unsafe internal static void fry(m5t.oj* pThis)
        {
        }

        unsafe internal static m5t.oj* frz(m5t.oj* pThis)
        {
            return pThis;
        }

        /// <summary>
        /// The CString sits 4 bytes into pThis_; this fixed offset must match the native layout.
        /// </summary>
        unsafe internal static m5t.CString* fsa(m5t.oh* pThis_)
        {
            return hil((m5t.oj*)((byte*)pThis_ + 4));
        }

        /// <summary>
        /// The pf pointer sits 12 bytes into pThis_; this fixed offset must match the native layout
        /// as well.
        /// </summary>
        unsafe internal static m5t.pf** fsb(m5t.oh* pThis_)
        {
            return him((m5t.oi*)((byte*)pThis_ + 12));
        }

        unsafe internal static m5t.CString* fsc(m5t.oj* pThis_)
        {
            // The argument is reinterpreted with no offset, so its address is also the CString's
            // address.
            return (m5t.CString*)pThis_;
        }

        unsafe internal static m5t.pf** fsd(m5t.oi* pThis_)
        {
            return (m5t.pf**)pThis_;
        }

        unsafe internal static m5t.CString* hil(m5t.oj* pThis)
        {
            return (m5t.CString*)pThis;
        }

        unsafe internal static m5t.pf** him(m5t.oi* pThis)
        {
            return (m5t.pf**)pThis;
        }

        unsafe internal static m5t.CSocketAddr.EAddressFamily fse(m5t.CSocketAddr* pThis)
        {
            // Returns the stored address family, which fvf checks.
            return pThis->eAddressFamily;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool ftx(m5t.CListBase* pThis)
        {
            int reference;
            // True when uLength is 0.
            if (pThis->uLength == 0)
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        unsafe internal static uint fty(m5t.CListBase* pThis_)
        {
            // The first index of a list is 0 whatever the list holds.
            return 0;
        }

        unsafe internal static uint ftz(m5t.CListBase* pThis_)
        {
            // The subtraction is unsigned, so an empty list yields 4294967295 and not -1.
            return pThis_->uLength - 1;
        }

        unsafe internal static void* fua(m5t.CListBase* self, uint uIndex)
        {
            m5t.CListBase.SElement* tmp;

            // gxz finds the element header for uIndex; the payload starts 8 bytes past that
            // header, and a null header gives a null result.
            tmp = gxz(self, uIndex);
            void* reference;
            if (tmp != null)
            {
                reference = (byte*)tmp + 8;
            }
            else
            {
                reference = null;
            }
            return reference;
        }

        unsafe internal static m5t.IAsyncResolverUser.SNaptrRecord* fuc(m5t.IAsyncResolverUser.SNaptrRecord* pThis, m5t.IAsyncResolverUser.SNaptrRecord* A_0)
        {
            // Copies the common DNS fields through fuf first, then the NAPTR fields: numbers
            // directly, strings through gxf and the service list through fkr.
            fuf((m5t.IAsyncResolverUser.SDnsRecord*)pThis, (m5t.IAsyncResolverUser.SDnsRecord*)A_0);
            pThis->uOrder = A_0->uOrder;
            pThis->uPreference = A_0->uPreference;
            gxf(&pThis->rStrFlags, &A_0->rStrFlags);
            gxf(&pThis->strService, &A_0->strService);
            gxf(&pThis->strRegexp, &A_0->strRegexp);
            gxf(&pThis->strReplacement, &A_0->strReplacement);
            fkr(&pThis->_listServices, &A_0->_listServices);
            return pThis;
        }

        unsafe internal static m5t.IAsyncResolverUser.SSrvRecord* fud(m5t.IAsyncResolverUser.SSrvRecord* pThis, m5t.IAsyncResolverUser.SSrvRecord* A_0)
        {
            // Copies the base fields, then priority, weight, port and target, and copies the
            // address list through fko.
            fuf((m5t.IAsyncResolverUser.SDnsRecord*)pThis, (m5t.IAsyncResolverUser.SDnsRecord*)A_0);
            pThis->uPriority = A_0->uPriority;
            pThis->uWeight = A_0->uWeight;
            pThis->uPort = A_0->uPort;
            gxf(&pThis->strTarget, &A_0->strTarget);

            fko(&pThis->_listAddrList, &A_0->_listAddrList);
            return pThis;
        }

        unsafe internal static m5t.IAsyncResolverUser.SAddressRecord* fue(m5t.IAsyncResolverUser.SAddressRecord* pThis, m5t.IAsyncResolverUser.SAddressRecord* A_0)
        {
            // After the base fields, only the socket address is copied, through gvk.
            fuf((m5t.IAsyncResolverUser.SDnsRecord*)pThis, (m5t.IAsyncResolverUser.SDnsRecord*)A_0);

            gvk(&pThis->socketAddress, &A_0->socketAddress);
            return pThis;
        }

        unsafe internal static m5t.IAsyncResolverUser.SDnsRecord* fuf(m5t.IAsyncResolverUser.SDnsRecord* pThis, m5t.IAsyncResolverUser.SDnsRecord* A_0)
        {
            // Copies only the domain name and class; every derived record copier calls this first.
            gxf(&pThis->strDomainname, &A_0->strDomainname);
            pThis->eClass = A_0->eClass;
            return pThis;
        }

        unsafe internal static uint fug(m5t.bz* pThis_)
        {
            // Returns the first index, 0, from fty.
            return fty((m5t.CListBase*)pThis_);
        }

        unsafe internal static uint fuh(m5t.bz* pThis_)
        {
            // Returns the last index from ftz, which wraps for an empty list.
            return ftz((m5t.CListBase*)pThis_);
        }

        unsafe internal static m5t.IAsyncResolverUser.SAddressRecord* fui(m5t.bz* pThis, uint uIndex)
        {
            // Reinterprets the element payload from fua as an address record; a missing index
            // gives null.
            return (m5t.IAsyncResolverUser.SAddressRecord*)fua((m5t.CListBase*)pThis, uIndex);
        }

        unsafe internal static uint fuj(m5t.cc* pThis_)
        {
            return fty((m5t.CListBase*)pThis_);
        }

        unsafe internal static uint fuk(m5t.cc* pThis_)
        {
            return ftz((m5t.CListBase*)pThis_);
        }

        unsafe internal static m5t.IAsyncResolverUser.SSrvRecord* ful(m5t.cc* pThis, uint uIndex)
        {
            // Same lookup as fui, with the payload read as an SRV record.
            return (m5t.IAsyncResolverUser.SSrvRecord*)fua((m5t.CListBase*)pThis, uIndex);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fuo(m5t.ce* pThis_)
        {
            // True when the list has no elements.
            return ftx((m5t.CListBase*)pThis_);
        }

        unsafe internal static uint fup(m5t.ce* pThis_)
        {
            return fty((m5t.CListBase*)pThis_);
        }

        unsafe internal static uint fuq(m5t.ce* pThis_)
        {
            return ftz((m5t.CListBase*)pThis_);
        }

        unsafe internal static m5t.IAsyncResolverUser.SNaptrRecord* fur(m5t.ce* pThis, uint uIndex)
        {
            // Same lookup as fui, with the payload read as a NAPTR record.
            return (m5t.IAsyncResolverUser.SNaptrRecord*)fua((m5t.CListBase*)pThis, uIndex);
        }

        unsafe internal static void fus(m5t.ce* pThis_, void* pvoid)
        {
            // Each NAPTR element takes 112 bytes; fjq receives the pointer that @new returns for
            // pvoid.
            fjq((m5t.IAsyncResolverUser.SNaptrRecord*)@new(112, pvoid));
        }

        unsafe internal static void fut(m5t.ce* pThis_, void* pvoidDestination, void* pvoidSource)
        {
            // Like fus, but fjq also receives the source record, so the element is built from it.
            fjq((m5t.IAsyncResolverUser.SNaptrRecord*)@new(112, pvoidDestination), (m5t.IAsyncResolverUser.SNaptrRecord*)pvoidSource);
        }

        unsafe internal static void* fuw(m5t.IAsyncResolverUser.SNaptrRecord* pThis, uint A_0)
        {
            // fub always runs, and the memory is released only when bit 0 of A_0 is set: A_0 = 1
            // calls delete with 112 bytes, while A_0 = 0 runs only fub.
            fub(pThis);
            if ((A_0 & 1) != 0)
            {
                delete(pThis, 112);
            }

            // pThis is returned either way; after delete it points to released memory.
            return pThis;
        }

        unsafe internal static void fux(m5t.ce* pThis_)
        {
            fby((m5t.CListBase*)pThis_);
        }

        unsafe internal static int fuy(uint uNumberOfBytes, byte* puRandomBytes)
        {
            int tmp;

            // Returns hah's status unchanged.
            tmp = hah(uNumberOfBytes, puRandomBytes);
            return tmp;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static System.Boolean fuz(m5t.CSocketAddr* pThis, m5t.CSocketAddr* rFrom)
        {
            int reference;
            // All three checks must hold: haj, equal ports through fvb, and equal hal values
            // through fvc; && stops at the first one that fails.
            if (haj(pThis, rFrom) && fvb(pThis, rFrom) && fvc(pThis, rFrom))
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fva(m5t.CSocketAddr* pThis, m5t.CSocketAddr* rFrom)
        {
            int reference;
            // The result is the negation of fuz with the arguments swapped, that is !fuz(rFrom,
            // pThis).
            if (!fuz(rFrom, pThis))
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fvb(m5t.CSocketAddr* pThis, m5t.CSocketAddr* rFrom)
        {
            int reference;
            // Compares the two ports as stored, with no conversion.
            if (fpo(pThis) == fpo(rFrom))
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static System.Boolean fvc(m5t.CSocketAddr* pThis, m5t.CSocketAddr* rFrom)
        {
            int reference;
            // True when hal returns the same value for both addresses.
            if (hal(pThis) == hal(rFrom))
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fvd(m5t.CSocketAddr* pThis)
        {
            int reference;
            // Requires fvf, gyl and fve to hold, checked in that order with short-circuiting.
            if (fvf(pThis) && gyl(pThis) && fve(pThis))
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fve(m5t.CSocketAddr* pThis)
        {
            int reference;
            // A port of 0 makes this false.
            if (fpo(pThis) != 0)
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fvf(m5t.CSocketAddr* pThis)
        {
            int reference;
            // True for eAF_INET or eAF_UNSPEC; any other family value gives false.
            if (fse(pThis) != m5t.CSocketAddr.EAddressFamily.eAF_INET && fse(pThis) != (m5t.CSocketAddr.EAddressFamily.eAF_UNSPEC))
            {
                reference = 0;
            }
            else
            {
                reference = 1;
            }
            return reference != 0;
        }

        unsafe internal static void fvm(Elmerio.Sip.SipEngineTransportObserver* pThis, string format, params object[] args)
        {
            // pThis is ignored; the message goes to TraceHelper with no context object.
            TraceHelper.Trace(null, format, args);
        }

        unsafe internal static int fvn(Elmerio.Sip.SipEngineTransportObserver* pThis, m5t.CSipPacket* rPacket, [MarshalAs(UnmanagedType.U1)] bool bHandled)
        {
            int tmp;

            // The same constant is returned for every packet, whatever the value of bHandled.
            tmp = 1073857537;
            return tmp;
        }

        unsafe internal static void fvr(Elmerio.Sip.SipEngineTransportObserver* pThis)
        {
        }

        unsafe internal static void* hic(m5t.CVectorBase* self, uint uIndex)
        {
            void* _loc_3 = default;
            // The bound here is uLength, not capacity: with 2 elements in use, index 2 gives null
            // even when 8 slots are reserved.
            if (uIndex < self->uLength)
            {
                _loc_3 = self->puData + uIndex * self->uSizeElement;
            }
            else
            {
                _loc_3 = null;
            }
            return _loc_3;
        }

        unsafe internal static int fvs(m5t.CBlob* pThis, byte* puData, uint uSize)
        {
            // The current length from fvt is the position passed to gyw with the data and size, so
            // the position is the end of the used bytes.
            return gyw(pThis, fvt(pThis), puData, uSize);
        }

        unsafe internal static uint fvt(m5t.CBlob* pThis_)
        {
            return fqa((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static m5t.CSipHeader* fvu(m5t.CSipHeader* pThis_, uint uIndex)
        {
            // Returns the header that haq gives for uIndex.
            return haq(pThis_, uIndex);
        }

        unsafe internal static m5t.CBlob* fvv(m5t.CSipMessageBody* pThis_)
        {
            // Returns the stored body-content blob pointer, with no null check.
            return pThis_->pBodyContent;
        }

        unsafe internal static void fvw()
        {
            // Assigns the value of the static cqg to cqi.
            cqi = cqg;
            return;
        }

        unsafe internal static m5t.cm* fvy(HeaderListWithAccessToAllHeaders* pThis_)
        {
            // Returns the address of the embedded header vector, so changes through it alter this
            // list.
            return &pThis_->_headerVector;
        }

        unsafe internal static void fwa(HeaderListWithAccessToAllHeaders* pThis)
        {
            // Forwards the embedded _Base to has.
            has(&pThis->_Base);
        }

        unsafe internal static uint fwb(m5t.cm* pThis_)
        {
            return fmq((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static m5t.CSipHeader** fwc(m5t.cm* pThis_, uint uIndex)
        {
            // Goes through hic, so an index at or past the used length gives null instead of a
            // slot.
            return (m5t.CSipHeader**)hic((m5t.CVectorBase*)pThis_, uIndex);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fwd(m5t.CVectorBase* pThis)
        {
            int reference;
            // True when uLength is 0.
            if (pThis->uLength == 0)
            {
                reference = 1;
            }
            else
            {
                reference = 0;
            }
            return reference != 0;
        }

        unsafe internal static uint fwe(m5t.CVectorBase* pThis)
        {
            // Unsigned subtraction, so an empty vector gives 4294967295.
            return pThis->uLength - 1;
        }
        unsafe internal static void* hib(m5t.CVectorBase* pThis, uint uIndex)
        {
            // Same as hic: the bound is the used length.
            return hic(pThis, uIndex);
        }

        unsafe internal static void* hii(m5t.CVectorBase* pThis, uint uIndex)
        {
            void* _loc_3 = default;
            // The bound is capacity, as in fqb.
            if (uIndex < pThis->uSizeReserved)
            {
                _loc_3 = pThis->puData + uIndex * pThis->uSizeElement;
            }
            else
            {
                _loc_3 = null;
            }
            return _loc_3;
        }

        unsafe internal static m5t.CString* fwf(m5t.CString* pString, sbyte* pszRhs)
        {
            // hbm receives the position from fwg, a count of 1, pszRhs and 65535; pString is
            // returned so that calls can chain.
            hbm(pString, fwg(pString), 1, pszRhs, 65535);
            return pString;
        }

        unsafe internal static sbyte* fwh(m5t.CSdpFieldAttributeCrypto* pThis_)
        {
            // Returns the character pointer that fbu gives for the attribute's mstrValue.
            return fbu(&pThis_->mstrValue);
        }


        unsafe internal static m5t.CSdpParser.EMediaType fwi(m5t.CSdpFieldMediaAnnouncement* pThis_)
        {
            return pThis_->mediaType;
        }

        unsafe internal static int fwj(m5t.CSdpFieldMediaAnnouncement* pThis_)
        {
            return pThis_->nTransportPort;
        }

        unsafe internal static m5t.CSdpParser.ETransportProtocol fwk(m5t.CSdpFieldMediaAnnouncement* pThis_)
        {
            return pThis_->transportProtocol;
        }

        unsafe internal static void fwl(m5t.CSdpFieldMediaAnnouncement* pThis_, int nTransportPort)
        {
            // Stores the port with no range check.
            pThis_->nTransportPort = nTransportPort;
        }

        unsafe internal static void fwm(m5t.CSdpFieldConnectionData* pThis, m5t.CSdpParser.EAddressType eAddressType)
        {
            // addressType is set first, then strAddress is replaced by the string that hat derives
            // from the same type.
            pThis->addressType = eAddressType;
            gxf(&pThis->strAddress, hat(eAddressType));
        }

        unsafe internal static byte* hij(m5t.CBlob* pThis)
        {
            // Like fqc, this starts at index 0 and checks against capacity through hii.
            return (byte*)hii((m5t.CVectorBase*)pThis, fqe(pThis));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe internal static bool fwn(m5t.CBlob* pThis_)
        {
            // True when the blob has no used bytes.
            return fwd((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static uint fwo(m5t.CBlob* pThis_)
        {
            // Returns the last index, which wraps for an empty blob.
            return fwe((m5t.CVectorBase*)pThis_);
        }

        unsafe internal static void fwp(m5t.CSdpFieldAttributeMid* pThis_, sbyte* szValue)
        {
            // Replaces the mid value with szValue through gxf.
            gxf(&pThis_->strValue, szValue);
        }

        unsafe internal static m5t.CSdpFieldMediaAnnouncement* fwq(m5t.CSdpLevelMedia* pThis_)
        {
            return hin(pThis_);
        }

        unsafe internal static m5t.CSdpFieldMediaAnnouncement* hin(m5t.CSdpLevelMedia* pThis)
        {
            // Returns the address of the embedded media announcement, not a copy.
            return &pThis->mediaAnnouncement;
        }

        unsafe internal static System.UInt32 fwr(m5t.CSdpLevelMedia* pThis_)
        {
            // Returns the count that fyx gives for the other-attribute vector.
            return fyx(&pThis_->_vectorAttributeOther);
        }

        unsafe internal static m5t.CSdpFieldAttributeOther* fws(m5t.CSdpLevelMedia* pThis_, ushort uIndex)
        {
            // The index is a ushort, so only the first 65536 entries can be addressed here.
            return fyz(&pThis_->_vectorAttributeOther, uIndex);
        }

        unsafe internal static m5t.CSdpLevelSession* fwt(m5t.CSdpLevelMedia* pThis_)
        {
            // Returns the stored parent session pointer.
            return pThis_->pLevelSession;
        }

        unsafe internal static m5t.CSdpFieldAttributeMid* fwv(m5t.CSdpLevelMedia* pThis_)
        {
            return &pThis_->mid;
        }

        unsafe internal static m5t.CToken* fww(m5t.CGenericParam* pThis_)
        {
            return &pThis_->name;
        }

        unsafe internal static m5t.CToken* fwx(m5t.CGenericParam* pThis_)
        {
            return &pThis_->value;
        }

        unsafe internal static System.UInt16* fwy(m5t.CHostPort* pThis_)
        {
            return &pThis_->uPort;
        }

        unsafe internal static m5t.CHostPort* fwz(m5t.CSipUri* pThis_)
        {
            // The authority field is reinterpreted as a CHostPort, so its storage must begin with
            // that layout.
            return (m5t.CHostPort*)&pThis_->authority;
        }

        unsafe internal static m5t.CToken* hhg(m5t.CNameAddr* p)
        {
            // Returns the address of the embedded display-name token.
            return &p->displayName;
        }
    }
}
