/*
 * Module1 is a set of static helpers that read and write native objects through fixed byte offsets
 * and raw pointers. Objects sized by a word at offset 20 keep their characters inside the object
 * until that word reaches 16, or 8 for the wide form, and otherwise keep them behind the pointer
 * at offset 0. A deque of Request pointers pairs a start index at offset 12 with an element count
 * at offset 16. Managed callbacks and objects are held through GCHandles stored as 32-bit words.
 * Requests go to ky through agv, and reader/writer lock wrappers use a byte-0 flag to avoid
 * acquiring or releasing twice.
 */
using System;
using System.Runtime.InteropServices;
using Dalvoro.LotusNotes.Directory;

internal partial class Module1
{
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std._Exception_ptr * ExceptionPtrAssign(std._Exception_ptr * result, std._Exception_ptr * _Rhs)
	{
        // __ExceptionPtrCopy writes into result, and result is returned so the call can be chained
        // like an assignment.
        __ExceptionPtrCopy((void*)result, (void*)_Rhs);
        return result;
	}
	internal static unsafe void * @new(uint size, void * _Where)
	{
		// Returns the supplied address unchanged and allocates nothing, so size is ignored.
		return _Where;
	}
	internal static unsafe void delete(void * _Ptr, void * _Where)
	{
	}
	internal static unsafe char * wmemmove(char * _S1, char * _S2, uint _N)
	{
        // The count is in 2-byte characters and memmove counts bytes, so _N << 1 doubles it: _N =
        // 5 moves 10 bytes.
        return (char *)memmove((void*)_S1, (void*)_S2, _N << 1);
	}
	internal static unsafe char * WideCharMove(char * _First1, char * _First2, uint _Count)
	{
        // Same doubling as wmemmove: _Count = 3 moves 6 bytes. memmove allows the source and
        // destination ranges to overlap.
        return (char *)memmove((void*)_First1, (void*)_First2, _Count << 1);
	}
	internal static unsafe void WideCharAssign(char * _Left, char * _Right)
	{
        *(ushort *)(_Left) = *(ushort *)(_Right);
	}
	/// <summary>
	/// Counts bytes up to the first zero. For "abc" _Ptr stops on the terminator three bytes on and
	/// 3 is returned. An empty string skips the loop and returns 0.
	/// </summary>
	internal static unsafe uint _Strlen(sbyte * _First)
	{
        // The first byte is tested before the loop because a do-while always advances at least
        // once, which would step past the terminator of an empty string.
        sbyte *_Ptr = _First;
        if (*_First != 0)
            do
                ++_Ptr;
            while (*_Ptr != 0);
        return (uint)(_Ptr - _First);
	}
	internal static unsafe sbyte * CharMove(sbyte * _First1, sbyte * _First2, uint _Count)
	{
        // Here the count is already in bytes because each element is one sbyte, so no shift is
        // needed.
        return (sbyte *)memmove((void*)_First1, (void*)_First2, _Count);
	}
	internal static unsafe void CharAssign(sbyte * _Left, sbyte * _Right)
	{
        *_Left = *_Right;
	}
	internal static unsafe void AdoptContainer(std._Iterator_base12 * _Iter, std._Container_base12 * _Parent)
	{
        // A null parent leaves the iterator's first word as it was. Otherwise the parent's first
        // word is copied into it.
        if (_Parent != null)
            *(int *)(_Iter) = *(int *)(_Parent);
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.bf * AssignBf(std.bf * result, std.bf * r)
	{
		// Neither r nor any field of result is touched, so this assignment copies nothing.
		return result;
	}
	internal static unsafe void DestroyRuntimeError(std.runtime_error * pThis)
	{
        // The runtime error is passed to blh through its exception base pointer, and blh is given
        // no other argument.
        blh((std.exception *)pThis);
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.locale * CopyLocale(std.locale * result, std.locale * _Right)
	{
        // Only the first word is copied. Passing that same word to blc means source and
        // destination now share it, so it must be balanced wherever the copy is destroyed.
        int _Right_ptr_ = *(int *)(_Right);
        *(int *)(result) = _Right_ptr_;
        blc(_Right_ptr_);
        return result;
	}
	internal static unsafe void DestroySystemError(std.system_error * pThis)
	{
        // Handled exactly like DestroyRuntimeError: blh receives the object through its exception
        // base pointer.
        blh((std.exception *)pThis);
	}
	internal static unsafe void DestroyIosFailure(std.ios_base.failure * pThis)
	{
        // Same path as the other two destroy helpers, through blh on the exception base.
        blh((std.exception *)pThis);
	}
	internal static unsafe void * DeleteString(std.y * pThis, uint flags)
	{
        // When the word at offset 20 is 16 or more, the characters live behind the pointer at
        // offset 0 and that pointer goes to delete. Below 16 they sit inside the object and
        // nothing is freed. Afterwards offset 20 is set back to 15, offset 16 to 0 and the first
        // byte to 0.
        if (16u <= (uint)(*(int *)((int)pThis + 20)))
            delete((void*)(*(int *)(pThis)));
        *(int *)((int)((int)pThis + 20)) = 15;
        *(int *)((int)((int)pThis + 16)) = 0;
        *(sbyte *)(pThis) = 0;
        // Bit 0 of flags decides whether the object's own memory goes to delete as well. flags = 0
        // only resets the fields, while flags = 1 also deletes pThis.
        if ((flags & 1u) != 0)
            delete((void*)pThis);
        return pThis;
	}
	[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsRequestDone(Request * pThis)
	{
        // The byte at offset 24 serves as the completion flag, and any nonzero value counts as
        // done.
        return *(byte *)((int)pThis + 24) != 0;
	}
	internal static unsafe NativeThread * GetNativeThread()
	{
		// Hands back the static field ky, which StopNativeThread sets to null.
		return ky;
	}
	internal static unsafe int ExecuteRequest(Request * pThis)
	{
        // The request goes to agv together with ky. art is then called on the request with all
        // bits set in its second argument, so this method returns only after art returns.
        agv(ky, pThis);
        art((thread.CWaitableObject *)pThis, 4294967295u);
        // Once the wait is over, the int at offset 20 of the request is returned as the result.
        return *(int *)((int)pThis + 20);
	}
	internal static unsafe std.y * ConstructString(std.y * s, sbyte * ptr)
	{
        *(int *)((int)((int)s + 20)) = 15;
        *(int *)((int)((int)s + 16)) = 0;
        *(sbyte *)(s) = 0;
        // The source is measured in the same way as _Strlen before any copying. For "hi" _Count is
        // 2.
        sbyte *_Ptr = ptr;
        if (*ptr != 0)
            do
                ++_Ptr;
            while (*_Ptr != 0);
        int _Count = (int)(_Ptr - ptr);
        // The fields were first set to 15 for offset 20, 0 for offset 16 and a zero first byte, so
        // ahh starts from an empty object holding the characters inline.
        ahh(s, ptr, (uint)_Count);
        return s;
	}
	internal static unsafe void DestroyString(std.y * pThis)
	{
        // Shares its threshold test and field reset with DeleteString, but it never frees pThis
        // itself.
        if (16u <= (uint)(*(int *)((int)pThis + 20)))
            delete((void*)(*(int *)(pThis)));
        *(int *)((int)((int)pThis + 20)) = 15;
        *(int *)((int)((int)pThis + 16)) = 0;
        *(sbyte *)(pThis) = 0;
	}
	internal static unsafe uint StringSize(std.y * pThis)
	{
		// Returns the word at offset 16, which the init and destroy helpers set to 0.
		return *(uint *)((int)pThis + 16);
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.bq * CopyWideString(std.bq * s, std.bq * _Right)
	{
        *(int *)((int)((int)s + 20)) = 7;
        *(int *)((int)((int)s + 16)) = 0;
        *(short *)(s) = 0;
        // The object first gets 7 at offset 20, 0 at offset 16 and a zero first character, and
        // then ahn copies from _Right starting at 0 with a count that has all bits set.
        ahn(s, _Right, 0u, 4294967295u);
        return s;
	}
	internal static unsafe void DestroyWideString(std.bq * pThis)
	{
        // In this wide variant the threshold is 8 and the reset capacity is 7, unlike the 16 and
        // 15 used by the single-byte helpers.
        if (8u <= (uint)(*(int *)((int)pThis + 20)))
            delete((void*)(*(int *)(pThis)));
        *(int *)((int)((int)pThis + 20)) = 7;
        *(int *)((int)((int)pThis + 16)) = 0;
        *(short *)(pThis) = 0;
	}
	internal static unsafe uint WideStringSize(std.bq * pThis)
	{
		// Reads offset 16 in the same way as StringSize.
		return *(uint *)((int)pThis + 16);
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static co * InitCallbackRoot(co* result, co* rhs)
    {
        // A fresh GCHandle is allocated for rhs's target rather than copying rhs's handle value.
        // Each copy therefore owns a separate handle, and each must be released through
        // FreeCallbackRoot.
        var t = GCHandle.FromIntPtr(new System.IntPtr(*(int *)rhs));
        *(int *)result = (int)GCHandle.ToIntPtr(GCHandle.Alloc(t.Target)).ToPointer();
        return result;
    }
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static cp * InitObjectRoot(cp* result, cp* rhs)
	{
        // Like InitCallbackRoot, this gives result its own newly allocated handle to the same
        // target, so freeing one copy does not affect the other.
        var t = GCHandle.FromIntPtr(new System.IntPtr(*(int *)rhs));
        *(int *)result = (int)GCHandle.ToIntPtr(GCHandle.Alloc(t.Target)).ToPointer();
        return result;
    }
	internal static unsafe void PushRequest(std.br * pThis, Request ** _Val)
	{
        // The container pointer is passed to aht as a std.cq, and the element's address is passed
        // as it came.
        aht((std.cq *)pThis, _Val);
	}
	internal static unsafe std.y * AssignCString(std.y * pThis, sbyte * _Ptr)
	{
        // Measures _Ptr up to its zero byte, then ahh receives the pointer and that length. An
        // empty C string passes a length of 0.
        sbyte *_Tmp_ = _Ptr;
        if (*_Ptr != 0)
            do
                ++_Tmp_;
            while (*_Tmp_ != 0);
        return ahh(pThis, _Ptr, (uint)(_Tmp_ - _Ptr));
	}
	internal static unsafe std.cw * ConstructStringVal(std.cw * pThis, std.cr * _Al)
	{
		// _Al is ignored and nothing is initialised. pThis comes back unchanged.
		return pThis;
	}
	internal static unsafe void DestroyStringVal(std.cw * pThis)
	{
	}
	internal static unsafe std.cr * InitCharAllocator(std.cr * pThis)
	{
		// Does nothing but return pThis, which lets it stand in for a constructor call.
		return pThis;
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.cr * InitCharAllocator(std.cr * result, std.cr * r)
	{
		// Copies nothing from r into result.
		return result;
	}
	internal static unsafe std.cx * ConstructWideStringVal(std.cx * pThis, std.ct * _Al)
	{
		return pThis;
	}
	internal static unsafe void DestroyWideStringVal(std.cx * pThis)
	{
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ct * InitWideCharAllocator(std.ct * result, std.ct * r)
	{
		return result;
	}
	internal static unsafe void DeallocateChars(std.cr * pThis, sbyte * _Ptr, uint count)
	{
        // count is ignored, and only the pointer is passed to delete.
        delete((void*)_Ptr);
	}
	internal static unsafe void SetWideStringEnd(std.bq * pThis, uint _Newsize)
	{
        *(int *)((int)((int)pThis + 16)) = (int)_Newsize;
        char *_Ptr;
        // At a capacity of 8 or more the characters are reached through the pointer at offset 0,
        // and below that they start at pThis. With _Newsize = 3 the zero lands at char index 3,
        // six bytes into the buffer.
        if (8u <= (uint)(*(int *)((int)((int)pThis + 20))))
            _Ptr = (char *)(*(int *)(pThis));
        else
            _Ptr = (char*)pThis;
        *(short *)(&_Ptr[_Newsize]) = 0;
	}
	internal static unsafe void DeallocateWideChars(std.ct * pThis, char * _Ptr, uint count)
	{
        // The count is ignored, just as in DeallocateChars.
        delete((void*)_Ptr);
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.dc * InitRequestAllocator(std.dc * result, std.dc * r)
	{
		return result;
	}
	internal static unsafe Request ** AllocateRequests(std.dc * pThis, uint _Count)
	{
        // Both this and the other allocation helpers call a three-letter function with the count
        // and a null second argument.
        return ajd(_Count, null);
	}
	internal static unsafe void DeallocateRequestBlocks(std.di * pThis, Request *** _Ptr, uint count)
	{
        // Frees the block through delete and does not use count.
        delete((void*)_Ptr);
	}
	[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsInsideString(std.y * pThis, sbyte * _Ptr)
	{
        bool result = false;
        // A null _Ptr returns false without reading the object.
        if (_Ptr != null)
        {
            uint capacity = (uint)(*(int *)((int)pThis + 20));
            // The data start is chosen with the same 16-byte threshold used in DestroyString.
            sbyte *data = 16u <= capacity ? (sbyte *)(*(int *)(pThis)) : (sbyte *)pThis;
            // A half-open range check. If data is at 0x1000 and offset 16 holds 5, addresses
            // 0x1000 through 0x1004 are inside and 0x1005 is not.
            if ((uint)_Ptr >= (uint)data && (uint)(data + *(int *)((int)pThis + 16)) > (uint)_Ptr)
                result = true;
        }
        return result;
	}
	internal static unsafe uint WideStringMaxSize(std.bq * pThis)
	{
		// Every maximum-size helper returns a fixed constant and never reads its argument.
		return 2147483646u;
	}
	internal static unsafe uint DequeMaxSize(std.cq * pThis)
	{
		return 1073741823u;
	}
	internal static unsafe Request *** AllocateRequestBlocks(std.di * pThis, uint _Count)
	{
        return aje(_Count, null);
	}
	internal static unsafe uint StringMaxSize(std.y * pThis)
	{
		return 4294967294u;
	}
	internal static unsafe char * AllocateWideChars(std.ct * pThis, uint _Count)
	{
        return ajf(_Count, null);
	}
	internal static unsafe uint WideCharAllocatorMaxSize(std.ct * pThis)
	{
		return 2147483647u;
	}
	internal static unsafe uint RequestAllocatorMaxSize(std.dc * pThis)
	{
		return 1073741823u;
	}
	internal static unsafe uint CharAllocatorMaxSize(std.cr * pThis)
	{
		return 4294967295u;
	}
	internal static unsafe Request ** ForwardRequest(Request ** _Arg)
	{
		return _Arg;
	}
	internal static unsafe Request ** MoveRequest(Request ** _Arg)
	{
		return _Arg;
	}
	internal static unsafe void ConstructRequestCopy(std.dc * pThis, Request ** _Pdest, Request ** _Src)
	{
        Request **_Tmp_ = _Pdest;
        bool _Succeeded_ = false;
        try
        {
            // A null destination skips the write but still counts as success.
            if (_Pdest != null)
                *_Pdest = *_Src;
            _Succeeded_ = true;
        }
        finally
        {
            // This runs only if the copy throws. The two-argument delete it calls has an empty
            // body.
            if (!_Succeeded_)
                delete((void*)_Tmp_, (void*)_Pdest);
        }
	}
	internal static unsafe Request *** MoveRequestBlocks(Request *** _First, Request *** _Last, Request *** _Dest, std.di * allocator)
	{
        // The shift by 2 turns the element count into bytes, because each Request** is four bytes
        // on the 32-bit layout these int casts assume. Copying 3 elements moves 12 bytes.
        uint _Count_ = (uint)(_Last - _First) << 2;
        // Returns the address just past the last element written, _Dest plus the byte count, so
        // further copies can follow on from it.
        return (Request ***)((int)memmove((void*)_Dest, (void*)_First, _Count_) + (int)_Count_);
	}
	internal static unsafe void DestroyRequestBlocks(Request *** first, Request *** last, std.di * allocator)
	{
	}
	internal static unsafe void ConstructRequest(std.dc * pThis, Request ** ptr, Request ** _Val)
	{
        Request **_Tmp_ = ptr;
        bool _Succeeded_ = false;
        try
        {
            // This follows the same pattern as ConstructRequestCopy: a null slot is skipped and
            // the placement delete in finally has an empty body.
            if (ptr != null)
                *ptr = *_Val;
            _Succeeded_ = true;
        }
        finally
        {
            if (!_Succeeded_)
                delete((void*)_Tmp_, (void*)ptr);
        }
	}
	internal static unsafe std._Scalar_ptr_iterator_tag GetPointerCategory(Request *** first, Request *** last)
	{
		// Returns a default tag value only. CopyRequestBlocks accepts the tag as an argument but
		// does not use it.
		return default(std._Scalar_ptr_iterator_tag);
	}
	internal static unsafe Request *** CopyRequestBlocks(Request *** _First, Request *** _Last, Request *** _Dest, std.di * allocator, std._Scalar_ptr_iterator_tag category)
	{
        // Moves bytes with memmove and returns the end address in the same way as
        // MoveRequestBlocks.
        uint _Count_ = (uint)(_Last - _First) << 2;
        return (Request ***)((int)memmove((void*)_Dest, (void*)_First, _Count_) + (int)_Count_);
	}
	internal static unsafe Request *** GetValueType(Request *** value)
	{
		// The argument is ignored and null is returned.
		return null;
	}
	internal static unsafe void DestroyRequestBlocks(Request *** first, Request *** last, std.di * allocator, std._Scalar_ptr_iterator_tag category)
	{
	}
	internal static unsafe void FillRequestBlocks(Request *** _Dest, uint _Count, Request *** _Val)
	{
        // A count of 0 writes nothing. A count of 3 stores *_Val into three consecutive slots.
        if (0 < _Count)
            do
            {
                *_Dest = *_Val;
                --_Count;
                ++_Dest;
            }
            while (0 < _Count);
	}
	internal static uint LNGetAPIProgramVersion()
	{
		// Returns a fixed constant. InitNotesSession passes the same number to bmb.
		return 700u;
	}
	internal static unsafe uint LNGetErrorMessage(uint error, sbyte * buffer, uint buflen)
	{
		// The call is forwarded with a trailing 0 argument, and the status that comes back is
		// returned unchanged.
		return LNGetErrorMessageText(error, buffer, buflen, 0);
	}
	internal static unsafe uint GetNotesClassHandle(LNNotesClass * c)
	{
		// Returns 0 without reading c.
		return 0u;
	}
	internal static unsafe LNNotesSession * GetNotesSession(LNNotesClass * c)
	{
		// The session pointer is read from offset 8 of the class object.
		return (LNNotesSession *)(*(int *)((int)c + 8));
	}
	internal static unsafe int IsNotesClassModified(LNNotesClass * c)
	{
		// Always returns 0 and ignores c.
		return 0;
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe LNNumber * AssignNumber(LNNumber * result, LNNumber * number)
	{
        *(double *)(result) = *(double *)(number);
        return result;
	}
	internal static unsafe int IsSmartPtrNull(LNSmartPtr * pThis)
	{
        // A zero word at offset 4 gives 1 and any other value gives 0, so offset 0 plays no part.
        return *(int *)((int)pThis + 4) == 0 ? 1 : 0;
	}
	internal static unsafe sbyte * GetTextPtr(LNString * pThis)
	{
		// Delegates to bmu and returns what it gives.
		return bmu(pThis);
	}
	internal static unsafe LNCLASSID GetStringClassId(LNString * pThis)
	{
		// Like the Get...ClassId helpers that follow, this returns a fixed enum member and does
		// not read pThis.
		return LNCLASSID.LNCLASSID_LNSTRING;
	}
	internal static unsafe LNCLASSID GetDatabaseClassId(LNDatabase * pThis)
	{
		return LNCLASSID.LNCLASSID_LNDATABASE;
	}
	internal static unsafe int IsNoteUnset(LNNote * pThis)
	{
        int result;
        // Returns 1 only when the ushort at offset 32 is zero and the top bit of the int at offset
        // 20 is clear. A set top bit alone is enough to give 0.
        if (*(ushort *)((int)pThis + 32) == 0 && (*(int *)((int)pThis + 20) & int.MinValue) == 0)
            result = 1;
        else
            result = 0;
        return result;
	}
	internal static unsafe LNCLASSID GetItemClassId(LNItem * pThis)
	{
		return LNCLASSID.LNCLASSID_LNITEM;
	}
	internal static unsafe LNCLASSID GetHtmlTagsClassId(LNHTMLTags * pThis)
	{
		return LNCLASSID.LNCLASSID_LNHTMLTAGS;
	}
	internal static unsafe LNHTMLTags * AssignHtmlTags(LNHTMLTags * pThis, LNHTMLTags * other)
	{
        *(ushort *)((int)pThis + 12) = *(ushort *)((int)other + 12);
        bms((LNString *)((int)pThis + 56), (LNString *)((int)other + 56));
        bms((LNString *)((int)pThis + 16), (LNString *)((int)other + 16));
        bms((LNString *)((int)pThis + 24), (LNString *)((int)other + 24));
        bms((LNString *)((int)pThis + 32), (LNString *)((int)other + 32));
        bms((LNString *)((int)pThis + 40), (LNString *)((int)other + 40));
        bms((LNString *)((int)pThis + 48), (LNString *)((int)other + 48));
        return pThis;
	}
	internal static unsafe LNCLASSID GetViewFolderClassId(LNViewFolder * pThis)
	{
		return LNCLASSID.LNCLASSID_LNVIEWFOLDER;
	}
	internal static unsafe uint NavigateViewFolder(LNViewFolder * pThis, LNVFEntry * entry)
	{
        // bnd receives the view, the fixed navigation value 6 and the entry, and whatever status
        // bnd returns is passed back.
        return bnd(pThis, (LNNAVIGATION)6, entry);
	}
	internal static unsafe LNCLASSID GetVfColumnClassId(LNVFColumn * pThis)
	{
		return LNCLASSID.LNCLASSID_LNVFCOLUMN;
	}
	internal static unsafe LNCLASSID GetVfEntryClassId(LNVFEntry * pThis)
	{
		return LNCLASSID.LNCLASSID_LNVFENTRY;
	}
	internal static unsafe LNCLASSID GetVfFindKeysClassId(LNVFFindKeys * pThis)
	{
		return LNCLASSID.LNCLASSID_LNVFFINDKEYS;
	}
	internal static unsafe LNCLASSID GetVfFindOptionsClassId(LNVFFindOptions * pThis)
	{
		return LNCLASSID.LNCLASSID_LNVFFINDOPTIONS;
	}
	internal static unsafe void ApplyInvertedFindFlag1024(LNVFFindOptions * pThis, int flag)
	{
        // The flag is inverted before bit 1024 is set: 0 passes 1 and any nonzero value passes 0.
        int newVal = flag == 0 ? 1 : 0;
        bno(pThis, 1024, newVal);
	}
	internal static unsafe void ApplyInvertedFindFlag1(LNVFFindOptions * pThis, int flag)
	{
        // Uses the same inversion as the 1024 variant but applies it to bit 1.
        int newVal = flag == 0 ? 1 : 0;
        bno(pThis, 1, newVal);
	}
	internal static unsafe LNCLASSID GetVfNavigatorClassId(LNVFNavigator * pThis)
	{
		return LNCLASSID.LNCLASSID_LNVFNAVIGATOR;
	}
	internal static unsafe LNCLASSID GetAttachmentClassId(LNAttachment * pThis)
	{
		return LNCLASSID.LNCLASSID_LNATTACHMENT;
	}
	internal static unsafe LNCLASSID GetAttachmentArrayClassId(LNAttachmentArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNATTACHMENTARRAY;
	}
	internal static unsafe LNCLASSID GetOleObjectClassId(LNOLEObject * pThis)
	{
		return LNCLASSID.LNCLASSID_LNOLEOBJECT;
	}
	internal static unsafe LNCLASSID GetOleObjectArrayClassId(LNOLEObjectArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNOLEOBJECTARRAY;
	}
	internal static unsafe LNCLASSID GetDatetimesClassId(LNDatetimes * pThis)
	{
		return LNCLASSID.LNCLASSID_LNDATETIMES;
	}
	internal static unsafe LNCLASSID GetNumbersClassId(LNNumbers * pThis)
	{
		return LNCLASSID.LNCLASSID_LNNUMBERS;
	}
	internal static unsafe LNCLASSID GetTextClassId(LNText * pThis)
	{
		return LNCLASSID.LNCLASSID_LNTEXT;
	}
	internal static unsafe LNCLASSID GetFormulaClassId(LNFormula * pThis)
	{
		return LNCLASSID.LNCLASSID_LNFORMULA;
	}
	internal static unsafe LNCLASSID GetSearchClassId(LNSearch * pThis)
	{
		return LNCLASSID.LNCLASSID_LNSEARCH;
	}
	internal static unsafe LNCLASSID GetAgentArrayClassId(LNAgentArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNAGENTARRAY;
	}
	internal static unsafe LNCLASSID GetAppletResourceArrayClassId(LNAppletResourceArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNAPPLETRESOURCEARRAY;
	}
	internal static unsafe LNCLASSID GetCalendarEntryArrayClassId(LNCalendarEntryArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNCALENDARENTRYARRAY;
	}
	internal static unsafe LNCLASSID GetDocumentArrayClassId(LNDocumentArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNDOCUMENTARRAY;
	}
	internal static unsafe LNCLASSID GetFormArrayClassId(LNFormArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNFORMARRAY;
	}
	internal static unsafe LNCLASSID GetFramesetArrayClassId(LNFramesetArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNFRAMESETARRAY;
	}
	internal static unsafe LNCLASSID GetImageResourceArrayClassId(LNImageResourceArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNIMAGERESOURCEARRAY;
	}
	internal static unsafe LNCLASSID GetNavigatorArrayClassId(LNNavigatorArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNNAVIGATORARRAY;
	}
	internal static unsafe LNCLASSID GetOutlineArrayClassId(LNOutlineArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNOUTLINEARRAY;
	}
	internal static unsafe LNCLASSID GetPageArrayClassId(LNPageArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNPAGEARRAY;
	}
	internal static unsafe LNCLASSID GetScriptLibraryArrayClassId(LNScriptLibraryArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNSCRIPTLIBRARYARRAY;
	}
	internal static unsafe LNCLASSID GetViewFolderArrayClassId(LNViewFolderArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNVIEWFOLDERARRAY;
	}
	internal static unsafe LNCLASSID GetSharedFieldArrayClassId(LNSharedFieldArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNSHAREDFIELDARRAY;
	}
	internal static unsafe LNCLASSID GetSubformArrayClassId(LNSubformArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNSUBFORMARRAY;
	}
	internal static unsafe LNCLASSID GetCalendarEntryClassId(LNCalendarEntry * pThis)
	{
		return LNCLASSID.LNCLASSID_LNCALENDARENTRY;
	}
	internal static unsafe LNCLASSID GetMailMessageClassId(LNMailMessage * pThis)
	{
		return LNCLASSID.LNCLASSID_LNMAILMESSAGE;
	}
	internal static unsafe LNCLASSID GetCreateDatabaseOptionsClassId(LNCreateDatabaseOptions * pThis)
	{
		return LNCLASSID.LNCLASSID_LNCREATEDATABASEOPTIONS;
	}
	internal static unsafe LNCLASSID GetDatabaseArrayClassId(LNDatabaseArray * pThis)
	{
		return LNCLASSID.LNCLASSID_LNDATABASEARRAY;
	}
	internal static unsafe uint InitNotesSession(LNNotesSession * pThis, sbyte * pathname)
	{
		// bmb is called with fixed arguments (700, 0, 0, 1) and the caller's pathname, and its
		// status becomes the return value.
		return bmb(pThis, 700u, 0, 0, 1, pathname);
	}
	internal static unsafe std._Container_proxy * InitContainerProxy(std._Container_proxy * pThis)
	{
        *(int *)((int)pThis) = 0;
        *(int *)((int)((int)pThis + 4)) = 0;
        return pThis;
	}
	internal static unsafe std._Iterator_base12 * InitIteratorBase(std._Iterator_base12 * pThis)
	{
        *(int *)((int)pThis) = 0;
        *(int *)((int)((int)pThis + 4)) = 0;
        return pThis;
	}
	internal static unsafe void DestroyIteratorBase(std._Iterator_base12 * pThis)
	{
	}
	internal static unsafe void SignalRequest(Request * pThis)
	{
        // Signals the request through asd, viewing it as a thread.CEvent at its base address.
        asd((thread.CEvent *)pThis);
	}
	internal static unsafe void ReleaseEvent(thread.CEvent * pThis)
	{
        // Passes the event to arq as its waitable base.
        arq((thread.CWaitableObject *)pThis);
	}
	internal static unsafe void StopNativeThread(NativeThread * pThis)
	{
        // Runs only while ky is set. Because ky is cleared before anything else, any later call
        // does nothing.
        if (ky != null)
        {
            ky = null;
            // The event at offset 4 is signalled first, and then the wait on the handle at offset
            // 0 has no time limit, so this call blocks until that handle is signalled.
            asd((thread.CEvent *)((int)pThis + 4));
            // After the wait returns, the handle word is set to zero.
            WaitForSingleObject((void*)(*(int *)(pThis)), 4294967295u);
            *(int *)(pThis) = 0;
        }
	}
	internal static unsafe uint NativeThreadProc(void * pThis)
	{
        // aph runs on the thread object, and _endthreadex is then called to end the thread, so the
        // return 0 after it never runs.
        aph((NativeThread *)pThis);
        _endthreadex(0u);
        return 0u;
	}
	internal static unsafe void * DeleteNativeThread(NativeThread * pThis, uint flags)
	{
        // apd always runs first. Bit 0 of flags alone decides whether pThis is then deleted.
        apd(pThis);
        if ((flags & 1u) != 0)
            delete((void*)pThis);
        return pThis;
	}
	internal static unsafe co * InitCallbackRoot(co* result, RequestCallback rhs)
    {
        *(int *)result = (int)GCHandle.ToIntPtr(GCHandle.Alloc(rhs)).ToPointer();
        return result;
    }
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeCallbackRoot(co* pThis)
	{
        // After the handle is freed the stored word is set to zero. A second GetCallback would
        // then hand zero to GCHandle.FromIntPtr, and FromIntPtr throws on a zero handle.
        var handle = GCHandle.FromIntPtr(new System.IntPtr(*(int *)pThis));
        handle.Free();
        *(int *)pThis = 0;
	}
	[System.Security.SecuritySafeCritical] 
	internal static unsafe RequestCallback GetCallback(co* pThis)
	{
        var handle = GCHandle.FromIntPtr(new System.IntPtr(*(int *)pThis));
        // Casts the handle's target to RequestCallback. A handle that holds some other kind of
        // object causes this cast to throw.
        return (RequestCallback)handle.Target;
	}
	internal static unsafe cp * InitObjectRoot(cp* result, object rhs)
    {
        *(int *)result = (int)GCHandle.ToIntPtr(GCHandle.Alloc(rhs)).ToPointer();
        return result;
    }
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeObjectRoot(cp* pThis)
	{
        // Mirrors FreeCallbackRoot: the handle is freed and the stored word is zeroed.
        var handle = GCHandle.FromIntPtr(new System.IntPtr(*(int *)pThis));
        handle.Free();
        *(int *)pThis = 0;
	}

	[System.Security.SecuritySafeCritical] 
	internal static unsafe object GetObjectTarget(cp* pThis)
	{
        var handle = GCHandle.FromIntPtr(new System.IntPtr(*(int *)pThis));
        // The target comes back as an object with no cast.
        return handle.Target;
	}
	internal static unsafe void PopRequest(std.br * pThis)
	{
        // An empty queue is left alone. Otherwise the start index at offset 12 advances by one and
        // the count at offset 16 drops by one.
        uint count = (uint)(*(int *)((int)pThis + 16));
        if (count != 0)
        {
            *(int *)((int)pThis + 12) = *(int *)((int)pThis + 12) + 1;
            // The index wraps to 0 once it reaches four times the word at offset 8. If offset 8
            // holds 2, an index of 8 becomes 0.
            if ((uint)(*(int *)((int)pThis + 8) << 2) <= (uint)(*(int *)((int)pThis + 12)))
                *(int *)((int)pThis + 12) = 0;
            uint v3 = count - 1;
            *(int *)((int)pThis + 16) = (int)v3;
            // When the last element is removed the start index is reset to 0, so an empty queue
            // always begins at index 0.
            if (v3 == 0)
                *(int *)((int)pThis + 12) = 0;
        }
	}
	internal static unsafe void PopFront(std.cq * pThis)
	{
        uint count = (uint)(*(int *)((int)pThis + 16));
        if (count != 0)
        {
            *(int *)((int)pThis + 12) = *(int *)((int)pThis + 12) + 1;
            // The wrap rule matches PopRequest: the start index goes back to 0 once it reaches
            // four times the word at offset 8.
            if ((uint)(*(int *)((int)pThis + 8) << 2) <= (uint)(*(int *)((int)pThis + 12)))
                *(int *)((int)pThis + 12) = 0;
            uint v3 = count - 1;
            *(int *)((int)pThis + 16) = (int)v3;
            if (v3 == 0)
                *(int *)((int)pThis + 12) = 0;
        }
	}
	internal static unsafe void DestroyDequeIterator(std.dg * pThis)
	{
	}
	internal static unsafe void DestroyDequeConstIterator(std.dh * pThis)
	{
	}
	internal static unsafe std.dg * DequeBegin(std.cq * iter, std.dg * result)
	{
        unchecked
        {
            // The container's start index at offset 12 becomes the iterator's offset at 8. The
            // container's first word is copied to the iterator's first word, and the second word
            // is cleared.
            uint v2 = (uint)(*(int *)((int)iter + 12));
            *(int *)((int)result + 4) = 0;
            *(int *)(result) = *(int *)(iter);
            *(int *)((int)result + 8) = (int)v2;
            return result;
        }
	}
	[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsDequeEmpty(std.cq * pThis)
	{
        // Emptiness depends only on the count at offset 16, not on the start index.
        return *(int *)((int)pThis + 16) == 0;
	}
	internal static unsafe void PopBack(std.cq * pThis)
	{
        uint v2 = (uint)(*(int *)((int)pThis + 16));
        // Unlike PopFront, this only reduces the count and leaves the start index as it is, except
        // for resetting it to 0 when the queue becomes empty.
        if (v2 != 0)
        {
            uint v3 = v2 - 1;
            *(int *)((int)pThis + 16) = (int)v3;
            if (v3 == 0)
                *(int *)((int)pThis + 12) = 0;
        }
	}
	internal static unsafe std.dc * InitRequestAllocator(std.dc * pThis)
	{
		return pThis;
	}
	internal static unsafe void DeallocateRequests(std.dc * pThis, Request ** _Ptr, uint count)
	{
        delete((void*)_Ptr);
	}
	internal static unsafe Request ** DereferenceIterator(std.dg * pThis)
	{
        // Works through the const iterator's aqk by reinterpreting pThis, which relies on std.dg
        // and std.dh sharing a layout.
        return aqk((std.dh *)pThis);
	}
	internal static unsafe void DeallocateContainerProxy(std.dj * pThis, std._Container_proxy * _Ptr, uint count)
	{
        delete((void*)_Ptr);
	}
	internal static unsafe std.dg * InitDequeIterator(std.dg * pThis, uint _Off, std._Container_base12 * _Pdeque)
	{
        *(int *)((int)pThis) = 0;
        *(int *)((int)((int)pThis + 4)) = 0;
        // The first word is taken from the deque only when one is supplied. A null _Pdeque leaves
        // the iterator unattached with both words at zero.
        if (_Pdeque != null)
            *(int *)((int)pThis) = *(int *)(_Pdeque);
        *(int *)((int)((int)pThis + 8)) = (int)_Off;
        return pThis;
	}
	internal static unsafe std._Container_proxy * AllocateContainerProxy(std.dj * pThis, uint _Count)
	{
        return aqu(_Count, null);
	}
	internal static unsafe std.dh * InitDequeConstIterator(std.dh * pThis, uint _Off, std._Container_base12 * _Pdeque)
	{
        *(int *)((int)pThis) = 0;
        *(int *)((int)((int)pThis + 4)) = 0;
        // Follows InitDequeIterator step for step, including the null-deque case.
        if (_Pdeque != null)
            *(int *)((int)pThis) = *(int *)(_Pdeque);
        *(int *)((int)((int)pThis + 8)) = (int)_Off;
        return pThis;
	}
	internal static unsafe void AdoptDeque(std.dh * pThis, std.cq * _Pdeque)
	{
        // When _Pdeque is null the iterator's first word is left untouched, not cleared.
        if (_Pdeque != null)
            *(int *)(pThis) = *(int *)(_Pdeque);
	}
	internal static unsafe void DestroyWithAllocator(std.dc * allocator, Request ** _Pdest)
	{
	}
	internal static unsafe void DestroyWithAllocator(std.di * allocator, Request *** _Pdest)
	{
	}
	internal static unsafe std.dj * InitProxyAllocator(std.dj * pThis, std.dc * other)
	{
		return pThis;
	}
	internal static unsafe void DestroyWithAllocator(std.dj * allocator, std._Container_proxy * _Pdest)
	{
	}
	internal static unsafe std.di * InitBlockAllocator(std.di * pThis, std.dc * other)
	{
		return pThis;
	}
	internal static unsafe void DestroyElement(std.dc * pThis, Request ** _Ptr)
	{
	}
	internal static unsafe void DestroyElement(std.di * pThis, Request *** _Ptr)
	{
	}
	internal static unsafe void DestroyElement(std.dj * pThis, std._Container_proxy * _Ptr)
	{
	}
	internal static unsafe std._Container_proxy * ForwardContainerProxy(std._Container_proxy * _Arg)
	{
		return _Arg;
	}
	internal static unsafe void DestroyValue(Request ** _Ptr)
	{
	}
	internal static unsafe void DestroyValue(Request *** _Ptr)
	{
	}
	internal static unsafe void DestroyValue(std._Container_proxy * _Ptr)
	{
	}
	internal static unsafe void DestroyBoolStruct(std._Bool_struct * structure)
	{
	}
	[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AreEqual(int * _Left, int * _Right)
	{
        // Compares the two ints pointed to and returns true on equality.
        return (byte)(*(int *)(_Left) == *(int *)(_Right) ? 1 : 0) != 0;
	}
	internal static int NoPosition()
	{
		// The -1 return is used as the "no position" value.
		return -1;
	}
	internal static unsafe void AdoptIteratorBase(std._Iterator_base0 * _Iter, void * _Parent)
	{
	}
	internal static unsafe std._Container_base0 * GetIteratorContainer(std._Iterator_base0 * pThis)
	{
    // Gives back null no matter what the iterator holds.
    return null;
	}
	internal static unsafe SmartPtrBase * InitSmartPtrBase(SmartPtrBase * pThis)
	{
        *(int *)(pThis) = 0;
        return pThis;
	}
	[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsValidHandle(void * hHandle)
	{
        int result;
        unchecked {
            // null and -1 both count as invalid. For Win32 handles, -1 is the value returned on
            // failure by functions such as CreateFile.
            if (hHandle != null && (System.IntPtr)hHandle != new System.IntPtr(-1))
                result = 1;
            else
                result = 0;
        }
        return result != 0;
	}
	[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsWaitSignaled(uint ulWaitResult, uint ulHandleCount)
	{
		// A signal is reported only when the result is below the handle count. With 2 handles a
		// result of 1 is true, while 258 or 2 is false.
		return (byte)(ulWaitResult < ulHandleCount ? 1 : 0) != 0;
	}
	[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsWaitTimeout(uint ulWaitResult)
	{
		// 258 is the value Win32 wait functions return when the time limit runs out.
		return (byte)(ulWaitResult == 258 ? 1 : 0) != 0;
	}
	internal static uint GetWaitIndex(uint ulWaitResult)
	{
		return ulWaitResult;
	}
	internal static unsafe void SetWaitStatus(thread.CWaitableObject * pThis, uint ulStatus)
	{
	}
	internal static unsafe uint GetSignalData(thread.CWaitableObject * pThis)
	{
		// Returns the word at offset 8 of the waitable object.
		return (uint)(*(int *)((int)pThis + 8));
	}
	internal static unsafe void * GetHandle(thread.CWaitableObject * pThis)
	{
        // A null object returns null. Otherwise the handle is the word at offset 4, which
        // GetWaitHandle reads in the same way.
        if (pThis != null)
            return (void *)(*(int *)((int)pThis + 4));
        else
            return null;
	}
	internal static unsafe void * GetWaitHandle(thread.CWaitableObject * pThis)
	{
        return pThis != null ? (void*)(*(int *)((int)pThis + 4)) : null;
	}
	internal static unsafe _RTL_CRITICAL_SECTION * GetCriticalSection(thread.CCriticalSection * pThis)
	{
		// Returns an address inside the object, 4 bytes in, and copies nothing.
		return (_RTL_CRITICAL_SECTION *)((int)pThis + 4);
	}
	internal static unsafe thread.CReaderLock * InitReaderLock(thread.CReaderLock * result, thread.CRwLock * rCCRwLock)
	{
        *(sbyte *)(result) = 0;
        *(int *)((int)result + 4) = (int)rCCRwLock;
        return result;
	}
	internal static unsafe void LockReader(thread.CReaderLock * pThis)
	{
        // Because of the byte-0 flag, a second LockReader without an unlock does not call asr
        // again.
        if (*(byte *)(pThis) == 0)
        {
            asr((thread.CRwLock *)(*(int *)((int)pThis + 4)));
            *(sbyte *)(pThis) = 1;
        }
	}
	internal static unsafe void UnlockReader(thread.CReaderLock * pThis)
	{
        // Releases only when byte 0 shows the lock as held, so extra unlock calls do nothing.
        if (*(byte *)(pThis) != 0)
        {
            ass((thread.CRwLock *)(*(int *)((int)pThis + 4)));
            *(sbyte *)(pThis) = 0;
        }
	}
	internal static unsafe thread.CWriterLock * InitWriterLock(thread.CWriterLock * result, thread.CRwLock * rCCRwLock)
	{
        *(sbyte *)(result) = 0;
        *(int *)((int)result + 4) = (int)rCCRwLock;
        return result;
	}
	internal static unsafe void LockWriter(thread.CWriterLock * pThis)
	{
        // The byte-0 flag guards acquisition through ast in the same way it guards asr for
        // readers.
        if (*(byte *)(pThis) == 0)
        {
            ast((thread.CRwLock *)(*(int *)((int)pThis + 4)));
            *(sbyte *)(pThis) = 1;
        }
	}
	internal static unsafe thread.CAutoLock * InitAutoLock(thread.CAutoLock * result, thread.CReaderLock * rCCCReadLock)
	{
        *(sbyte *)(result) = 1;
        *(int *)((int)result + 4) = 0;
        *(int *)((int)result + 8) = 0;
        *(int *)((int)result + 12) = 0;
        *(int *)((int)result + 16) = 0;
        *(int *)((int)result + 20) = (int)rCCCReadLock;
        *(int *)((int)result + 24) = 0;
        // The reader wrapper is acquired here unless its flag shows it already held, so the auto
        // lock never acquires it twice.
        if (*(byte *)(rCCCReadLock) == 0)
        {
            asr((thread.CRwLock *)(*(int *)((int)rCCCReadLock + 4)));
            *(sbyte *)(rCCCReadLock) = 1;
        }
        return result;
	}
	internal static unsafe thread.CAutoLock * InitAutoLock(thread.CAutoLock * result, thread.CWriterLock * rCCWriteLock)
	{
        *(sbyte *)(result) = 1;
        *(int *)((int)result + 4) = 0;
        *(int *)((int)result + 8) = 0;
        *(int *)((int)result + 12) = 0;
        *(int *)((int)result + 16) = 0;
        *(int *)((int)result + 20) = 0;
        *(int *)((int)result + 24) = (int)rCCWriteLock;
        // Acquires through ast only when the writer wrapper is not already held.
        if (*(byte *)(rCCWriteLock) == 0)
        {
            ast((thread.CRwLock *)(*(int *)((int)rCCWriteLock + 4)));
            *(sbyte *)(rCCWriteLock) = 1;
        }
        return result;
	}
	internal static unsafe thread.CWaitableCollection * AssignWaitableCollection(thread.CWaitableCollection * pThis, thread.CWaitableCollection * rhs)
	{
        // Assigning an object to itself skips avd entirely. Otherwise the collections that start 4
        // bytes into each object are passed to avd.
        if (pThis != rhs)
            avd((std.hw *)((int)pThis + 4), (std.hw *)((int)rhs + 4));
        return pThis;
	}
}
