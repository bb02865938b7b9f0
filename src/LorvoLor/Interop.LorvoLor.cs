/*
 * Gives .NET code managed views of COM types so it can create and call two COM objects: an order
 * rules object and an order verification agent. The ComImport classes hold only extern
 * InternalCall members, so every call goes through the runtime to the native object's interface
 * and never to a managed body. The interfaces fix GUIDs, method order and DispIds, and these must
 * match the native type information for vtable and IDispatch calls to reach the right method. A
 * hidden sink helper holds the integer cookie for an event connection to the agent.
 */
namespace LorvoLor {
    /// <summary>
    /// ClassInterfaceType.None generates no class interface for the helper, so COM sees it only
    /// through the events interface it implements, and FHidden keeps it out of type browsers.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ICalbelorAsyncOrderVerificationAgentImplEvents_SinkHelper : LorvoLor._ICalbelorAsyncOrderVerificationAgentImplEvents {
        
        /// <summary>
        /// Holds the connection cookie for this sink; it is public so code outside the class can
        /// store and read it.
        /// </summary>
        public int m_dwCookie;
        
        internal _ICalbelorAsyncOrderVerificationAgentImplEvents_SinkHelper() {
            // Sets 0 explicitly, the same as the field's default, so a new sink starts with no
            // stored cookie.
            m_dwCookie = 0;
        }
    }
    
    /// <summary>
    /// FCanCreate marks this as a creatable COM class, and its GUID is the class identifier used
    /// when `new` activates the native object that all members below forward to.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("3407912E-EBC9-4D8F-8CF5-26F33513BDA8")]
    public class CalbelorAsyncOrderRulesClass : LorvoLor.ICalbelorAsyncOrderRules, LorvoLor.CalbelorAsyncOrderRules {
        /// <summary>
        /// DispIds 1, 3 and 4 here must equal those on ICalbelorAsyncOrderRules, because late-bound
        /// callers pick a method by that number and not by its name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Validate([System.Runtime.InteropServices.InAttribute()] int nOrderID, [System.Runtime.InteropServices.InAttribute()] int cookie);
        
        /// <summary>
        /// pUnkCallback is marshalled as a bare IUnknown, so any COM object can be passed and no
        /// particular interface is checked on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitialLanguage, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitializationString, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkCallback);
        
        /// <summary>
        /// Unlike Validate, cancellation takes only the order id, with no cookie.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CancelJob([System.Runtime.InteropServices.InAttribute()] int nOrderID);
    }

    /// <summary>
    /// The source-interfaces attribute names the events interface this class raises, which lets
    /// .NET event syntax on the agent attach handlers through COM connection points.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("LorvoLor._ICalbelorAsyncOrderVerificationAgentImplEvents" +
        "\x00\x00")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("B84BBD1B-75AD-48F0-A874-B1D9183AF2EB")]
    public class CalbelorAsyncOrderVerificationAgentImplClass : LorvoLor.ICalbelorAsyncOrderVerificationAgentImpl, LorvoLor.CalbelorAsyncOrderVerificationAgentImpl, LorvoLor._ICalbelorAsyncOrderVerificationAgentImplEvents_Event, LorvoLor.ICalbelorWorker, LorvoLor.ICalbelorDiagnostic {
        /// <summary>
        /// Init and Ping appear twice: once as public members for
        /// ICalbelorAsyncOrderVerificationAgentImpl, and again as explicit members for
        /// ICalbelorWorker and ICalbelorDiagnostic. Each is a separate COM interface with its own
        /// GUID and vtable, so each needs its own entry.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkSharedServices, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrComponentName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitString);
        
        /// <summary>
        /// DispId 2 follows Init's 1, matching the numbering on the agent interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Ping();
        
        /// <summary>
        /// Reached only through an ICalbelorWorker reference, and the call goes out through that
        /// interface and not the agent interface, even though the signature is the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void LorvoLor.ICalbelorWorker.Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkSharedServices, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrComponentName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitString);
        
        /// <summary>
        /// Reached only through an ICalbelorDiagnostic reference and sent through that interface's
        /// own slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void LorvoLor.ICalbelorDiagnostic.Ping();
    }
    
    /// <summary>
    /// With no InterfaceType attribute the runtime treats this interface as dual. The order of the
    /// members below fixes their vtable slots after the IDispatch methods, so reordering them would
    /// call the wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("87FDC78D-1482-4279-83BE-098DA5993B54")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ICalbelorAsyncOrderRules {
        /// <summary>
        /// Validate takes an order id and an integer cookie, the same two values that
        /// OrderValidated's signature carries.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Validate([System.Runtime.InteropServices.InAttribute()] int nOrderID, [System.Runtime.InteropServices.InAttribute()] int cookie);
        
        /// <summary>
        /// Init is DispId 3 although it sits second, so the numbers are not consecutive and must
        /// stay as they are for dispatch callers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitialLanguage, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitializationString, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkCallback);
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CancelJob([System.Runtime.InteropServices.InAttribute()] int nOrderID);
    }
    
    /// <summary>
    /// Declared IUnknown-based, so .NET binds to it only through the vtable, and the single
    /// method's slot position is what matters for calls made from here.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("9491D3F4-8618-4D29-B600-9F77C3BD8DD3")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICalbelorAsyncOrderValidationEvents {
        /// <summary>
        /// Carries the order id, the cookie and a boolean named for cancelling the order, all
        /// passed in with nothing returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OrderValidated([System.Runtime.InteropServices.InAttribute()] int nOrderID, [System.Runtime.InteropServices.InAttribute()] int cookie, [System.Runtime.InteropServices.InAttribute()] bool bCancelOrder);
    }

    /// <summary>
    /// FDispatchable and FDual let the agent interface be called either through IDispatch by DispId
    /// or directly through the vtable.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F69D1E14-14A7-4A3E-8521-B9E8A3C2BB49")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ICalbelorAsyncOrderVerificationAgentImpl {
        /// <summary>
        /// Only pUnkSharedServices carries InAttribute, but the by-value BSTR strings are also
        /// marshalled inward by default.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkSharedServices, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrComponentName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitString);
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Ping();
    }
    
    /// <summary>
    /// An IUnknown-only interface with one method; FOleAutomation marks it as limited to
    /// Automation-compatible types.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.GuidAttribute("DA2295D4-C634-44F5-9861-E0D0AAF59CC1")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICalbelorDiagnostic {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Ping();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("36CC16BD-B153-41F0-8BB9-60FB615520AD")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICalbelorWorker {
        /// <summary>
        /// Same signature as the agent interface's Init, so an object implementing both can be
        /// initialized through either, and the interface the caller's reference is typed as decides
        /// which native slot is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkSharedServices, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrComponentName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitString);
    }
}
