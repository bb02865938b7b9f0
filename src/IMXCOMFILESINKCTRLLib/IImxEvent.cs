/*
 * Declares IImxEvent, a dispatch-only callback interface, along with four delegates whose
 * parameter lists copy its four methods. Each callback identifies its operation by EventCookie.
 * EventProgress adds a percentage, and EventError carries error fields named like a COM EXCEPINFO.
 * The native side calls these members through IDispatch by DispId, not by slot.
 */
namespace IMXCOMFILESINKCTRLLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Calls arrive through IDispatch::Invoke with DispIds 1 to 4, so the DispIds, not the
    /// declaration order, decide which method receives each call.
    /// </summary>
    [Guid("18136642-A8CD-4B22-9AB3-6AA9C89D69A9")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface IImxEvent
    {
        
        /// <summary>
        /// PreserveSig keeps each callback's declared signature as is, with no hidden HRESULT
        /// return added.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        void EventStarted([In()] int EventCookie);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        void EventDone([In()] int EventCookie);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        void EventProgress([In()] int EventCookie, [In()] int PercentDone);
        
        /// <summary>
        /// Scode is a full 32-bit status code, while Number is a 16-bit short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        void EventError([In()] int EventCookie, [In()] short Number, [MarshalAs(UnmanagedType.BStr), In()] string Description, [In()] int Scode, [MarshalAs(UnmanagedType.BStr), In()] string Source, [MarshalAs(UnmanagedType.BStr), In()] string HelpFile, [In()] int HelpContext);
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM. Their parameters must match the
    /// interface methods exactly so handlers can be wired to the callbacks.
    /// </summary>
    [ComVisible(false)]
    public delegate void IImxEvent_EventStartedEventHandler([In()] int EventCookie);
    
    [ComVisible(false)]
    public delegate void IImxEvent_EventDoneEventHandler([In()] int EventCookie);
    
    [ComVisible(false)]
    public delegate void IImxEvent_EventProgressEventHandler([In()] int EventCookie, [In()] int PercentDone);
    
    [ComVisible(false)]
    public delegate void IImxEvent_EventErrorEventHandler([In()] int EventCookie, [In()] short Number, [MarshalAs(UnmanagedType.BStr), In()] string Description, [In()] int Scode, [MarshalAs(UnmanagedType.BStr), In()] string Source, [MarshalAs(UnmanagedType.BStr), In()] string HelpFile, [In()] int HelpContext);
}
