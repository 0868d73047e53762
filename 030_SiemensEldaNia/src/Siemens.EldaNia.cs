/*
 * Declares a dispatch-only COM event interface for a USB phone that reports hook, DTMF key,
 * function key, speaker, line, error and unrecognized events. It also declares one delegate per
 * event, each with the same parameters as its interface method. Callers invoke the methods through
 * IDispatch by the DispId numbers 1 to 7, so each number, not the method name or its position,
 * selects the event. The delegates are marked invisible to COM, so they serve only managed
 * handlers.
 */
namespace Siemens.EldaNia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///USBPhoneEvents Interface</summary>
    [ComImport()]
    [GuidAttribute("CF329DA4-70E1-4977-A801-9E06677C94DB")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    public interface _IUSBPhoneEvents {
        
        /// <summary>
        /// DispId 1 carries only the PHONE_HOOK value; renumbering any DispId would route a fired
        /// event to the wrong method or to none.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        void OnPhoneHook([InAttribute()] PHONE_HOOK enHookEvent);
        
        /// <summary>
        /// The DTMF key and its PHONE_BTN_STATE arrive as separate arguments; the same state type
        /// is used for function keys under DispId 3.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        void OnPhoneDTMF([InAttribute()] PHONE_DTMF enDtmfBtnEvent, [InAttribute()] PHONE_BTN_STATE enBtnState);
        
        /// <summary>
        /// Function keys report the key and its button state, mirroring the DTMF event's
        /// two-argument shape.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispIdAttribute(3)]
        void OnPhoneFunc([InAttribute()] PHONE_FUNC enFuncEvent, [InAttribute()] PHONE_BTN_STATE enBtnState);
        
        /// <summary>
        /// Receives a raw int rather than an enum, so its value has no declared range.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        void OnUnknownEvent([InAttribute()] int nUnknownData);
        
        /// <summary>
        /// The error code is passed as a plain int next to a PHONE_ERROR severity value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispIdAttribute(5)]
        void OnError([InAttribute()] PHONE_ERROR enSeverity, [InAttribute()] int hrErrorCode);
        
        /// <summary>
        /// Speaker changes carry a single PHONE_SPKR value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispIdAttribute(6)]
        void OnPhoneSpeaker([InAttribute()] PHONE_SPKR enSpeakerEvent);
        
        /// <summary>
        /// Line changes carry a single PHONE_LINE value, the last of the seven DispIds.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispIdAttribute(7)]
        void OnPhoneLine([InAttribute()] PHONE_LINE enPhoneLineEvent);
    }
    
    /// <summary>
    ///_IUSBPhoneEvents_OnPhoneHookEventHandler</summary>
    [ComVisibleAttribute(false)]
    public delegate void _IUSBPhoneEvents_OnPhoneHookEventHandler([InAttribute()] PHONE_HOOK enHookEvent);
    
    /// <summary>
    ///_IUSBPhoneEvents_OnPhoneDTMFEventHandler</summary>
    [ComVisibleAttribute(false)]
    public delegate void _IUSBPhoneEvents_OnPhoneDTMFEventHandler([InAttribute()] PHONE_DTMF enDtmfBtnEvent, [InAttribute()] PHONE_BTN_STATE enBtnState);
    
    /// <summary>
    ///_IUSBPhoneEvents_OnPhoneFuncEventHandler</summary>
    [ComVisibleAttribute(false)]
    public delegate void _IUSBPhoneEvents_OnPhoneFuncEventHandler([InAttribute()] PHONE_FUNC enFuncEvent, [InAttribute()] PHONE_BTN_STATE enBtnState);
    
    /// <summary>
    ///_IUSBPhoneEvents_OnUnknownEventEventHandler</summary>
    [ComVisibleAttribute(false)]
    public delegate void _IUSBPhoneEvents_OnUnknownEventEventHandler([InAttribute()] int nUnknownData);
    
    /// <summary>
    ///_IUSBPhoneEvents_OnErrorEventHandler</summary>
    [ComVisibleAttribute(false)]
    public delegate void _IUSBPhoneEvents_OnErrorEventHandler([InAttribute()] PHONE_ERROR enSeverity, [InAttribute()] int hrErrorCode);
    
    /// <summary>
    ///_IUSBPhoneEvents_OnPhoneSpeakerEventHandler</summary>
    [ComVisibleAttribute(false)]
    public delegate void _IUSBPhoneEvents_OnPhoneSpeakerEventHandler([InAttribute()] PHONE_SPKR enSpeakerEvent);
    
    /// <summary>
    ///_IUSBPhoneEvents_OnPhoneLineEventHandler</summary>
    [ComVisibleAttribute(false)]
    public delegate void _IUSBPhoneEvents_OnPhoneLineEventHandler([InAttribute()] PHONE_LINE enPhoneLineEvent);
}
