/*
 * Declares managed bindings for COM interfaces implemented outside this assembly. No member has a
 * managed body, so every call is forwarded by the runtime to the COM object behind a runtime
 * callable wrapper. A caller gets a COM object, casts it to one of these interfaces, and calls
 * through it. The cast succeeds only if the object answers for that interface's Guid. Most
 * interfaces share a Show/Save/Load shape built around an optional in/out short, and some add
 * methods that return a VARIANT as object; _PccEBTSetup also has get/set pairs that return and
 * replace objects typed by other interfaces.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID the runtime asks the COM object for when a reference is cast to
    /// this type, so it must match the registered interface exactly; a mismatch makes the cast
    /// throw InvalidCastException.
    /// </summary>
    [Guid("4AD9239B-49E4-4ED1-AEA6-81DF6F16DF05")]
    [ComImport]
    [TypeLibType(4304)]
    public interface _PccEBTSetup
    {
        /// <summary>
        /// With no InterfaceType attribute the interface is treated as dual, so early-bound calls
        /// use vtable slots in declaration order; inserting, removing or reordering members sends
        /// every later call to the wrong COM method. Modal is passed by reference, so the COM side
        /// may write a new value back into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030012)]
        bool Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030013)]
        bool Save();
        [DispId(0x60030014)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        /// <summary>
        /// SpecialName get_/set_ methods form property accessors, and each pair shares one DispId
        /// so late-bound IDispatch callers see a single property; the returned interface pointer
        /// comes back wrapped and typed as _PccVisaSetup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        _PccVisaSetup get_PccVisaSetup();
        /// <summary>
        /// The setter takes the object by ref and marshals it both ways, so the COM side can
        /// replace the caller's reference; pass a variable, not an expression.
        /// </summary>
        [DispId(0x68030006)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_PccVisaSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref _PccVisaSetup p0);
        [DispId(0x68030005)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccBPASSetup get_PccBPASSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030005)]
        void set_PccBPASSetup([MarshalAs(UnmanagedType.Interface), In, Out] ref PccBPASSetup p0);
        [SpecialName, DispId(0x68030004), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccNPCSetup get_PccNPCSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004), SpecialName]
        void set_PccNPCSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNPCSetup p0);
        [DispId(0x68030003)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccBPSSetup get_PccBPSSetup();
        [DispId(0x68030003)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_PccBPSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBPSSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccGsarSetup get_PccGsarSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002), SpecialName]
        void set_PccGsarSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccGsarSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccLYNKSetup get_PccLYNKSetup();
        /// <summary>
        /// The In and Out flags appear in a different order than on the other setters; attribute
        /// order has no effect on marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030001)]
        void set_PccLYNKSetup([Out, MarshalAs(UnmanagedType.Interface), In] ref PccLYNKSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        _PccCESSetup get_PccCESSetup();
        [DispId(0x68030000)]
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_PccCESSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref _PccCESSetup p0);
        /// <summary>
        /// CreateEBTFile returns nothing, so a failure reaches the caller only as a failing
        /// HRESULT, which the runtime turns into an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030015)]
        void CreateEBTFile();
    }

    [TypeLibType(4304), ComImport, Guid("5FBF582B-BB23-4412-849A-15816AD5FBD4")]
    public interface _PccENCNAuth
    {
        [DispId(0x6003000a), MethodImpl(MethodImplOptions.InternalCall)]
        void TimerEvent();
        /// <summary>
        /// strMsg is marshaled as a BSTR copy, so changes the COM side makes to it are not seen by
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000c)]
        bool Send([In, MarshalAs(UnmanagedType.BStr)] string strMsg);
        /// <summary>
        /// The VARIANT result is surfaced as object, so its managed type depends on what the COM
        /// side stored, and VT_EMPTY arrives as null; check the type before casting.
        /// </summary>
        [DispId(0x6003000d)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object TransactionComplete([MarshalAs(UnmanagedType.BStr), In, Optional] string EntireResult);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000e)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object TransactionStatus([Optional, MarshalAs(UnmanagedType.BStr), In] string ErrorCode);
        [DispId(0x6003000f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object TransactionError([Optional, In, MarshalAs(UnmanagedType.BStr)] string ErrorCode);
        /// <summary>
        /// Both arguments are VARIANTs passed by ref, so after the call strSource and blnAdd may
        /// hold values, or even types, that the COM side wrote back; the result is a new managed
        /// string copied from the returned BSTR.
        /// </summary>
        [DispId(0x60030010), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ProcessHeaderLength([In, Out, MarshalAs(UnmanagedType.Struct)] ref object strSource, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object blnAdd);
        /// <summary>
        /// Class_Terminate is an ordinary interface method here: calling it runs that method on the
        /// live object but does not release the COM reference, which stays until
        /// Marshal.ReleaseComObject or collection of the wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030012)]
        void Class_Terminate();
        [DispId(0x60030013), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object LogOff();
    }

    [TypeLibType(4304), Guid("48ACAEAB-5403-46E3-99AD-1041DFF5F438"), ComImport]
    public interface _PccENCNSetup
    {
        /// <summary>
        /// Show returns short here, where the sibling setup interfaces return bool, so code that
        /// handles these interfaces together must branch on the return type.
        /// </summary>
        [DispId(0x6003001b), MethodImpl(MethodImplOptions.InternalCall)]
        short Show([Optional, In, Out] ref short Modal);
        [DispId(0x6003001c), MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [DispId(0x6003001d), MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
    }

    [Guid("4475F879-1E5A-4F3C-92BE-1F774DF43F8A"), ComImport, TypeLibType(4304)]
    public interface _PccEXPRSetup
    {
        [DispId(0x60030009), MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([Out, In, Optional] ref short Modal);
        [DispId(0x6003000a), MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [DispId(0x6003000b), MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        [DispId(0x6003000c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateRMRSExtFile();
    }

    [Guid("756EFCA9-ADDC-449D-9E16-062D752F6880"), TypeLibType(4304), ComImport]
    public interface _PccEZCKSetup
    {
        [DispId(0x6003000e), MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([In, Out, Optional] ref short Modal);
        [DispId(0x6003000f), MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [DispId(0x60030010), MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        [DispId(0x60030011), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateEZCKExtFile();
    }

    [TypeLibType(4304), ComImport, Guid("B3C4F34D-FC30-4A2D-8F33-B066246FA185")]
    public interface _PccEchoSetup
    {
        /// <summary>
        /// Save is declared before Show here, unlike the sibling interfaces; because vtable slots
        /// follow declaration order, this order must be kept as it is.
        /// </summary>
        [DispId(0x60030005), MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [DispId(0x60030006), MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([Out, In, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        bool Load();
        [DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateECHOExtFile();
    }

    [Guid("B8965FA2-455C-4BC2-9D13-A6228159BAC8"), ComImport, TypeLibType(4304)]
    public interface _PccFDCNSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030011)]
        bool Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030012)]
        bool Save();
        [DispId(0x60030013), MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        /// <summary>
        /// The DispIds are not contiguous; the runtime matches them by value, so they must be
        /// copied exactly and not renumbered.
        /// </summary>
        [DispId(0x60030018), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateFDCNExtFile();
        /// <summary>
        /// CreateFDCNAdvanceFile returns void while CreateFDCNExtFile returns a VARIANT, so only
        /// the latter gives the caller a value to inspect.
        /// </summary>
        [DispId(0x60030019), MethodImpl(MethodImplOptions.InternalCall)]
        void CreateFDCNAdvanceFile();
        [DispId(0x6003001a), MethodImpl(MethodImplOptions.InternalCall)]
        bool ShowAdvanced([Optional, Out, In] ref short Modal);
    }

    [ComImport, TypeLibType(4304), Guid("C4EE46F0-1119-498F-B462-55E5E47E14E1")]
    public interface _PccFDCSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030017)]
        bool Show([Optional, Out, In] ref short Modal);
        /// <summary>
        /// ShowDebit has the same signature as Show but its own DispId and vtable slot, so it is a
        /// separate COM method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
        bool ShowDebit([Out, In, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        bool Save();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001a)]
        bool Load();
        [DispId(0x6003001b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateFDCExtFile();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001c)]
        bool ShowAdvanced([In, Out, Optional] ref short Modal);
    }

    [ComImport, TypeLibType(4304), Guid("179A0312-00A7-480D-B9C3-DEB01E31E0AC")]
    public interface _PccFDNNSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030044)]
        bool Show([Optional, Out, In] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030046)]
        bool Save();
        [DispId(0x60030048), MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        /// <summary>
        /// PccCESSetup_Show and PccCESSetup_ShowAdvanced are members of this interface, called on
        /// this object rather than through a _PccCESSetup reference. They sit between Load and the
        /// Create methods in slot order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030049)]
        bool PccCESSetup_Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004a)]
        bool ShowAdvanced([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004b)]
        bool PccCESSetup_ShowAdvanced([In, Out, Optional] ref short Modal);
        [DispId(0x6003004d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateFDNNExtFile();
        /// <summary>
        /// This advance-file method returns a VARIANT, unlike CreateFDCNAdvanceFile, so the two
        /// need different result handling.
        /// </summary>
        [DispId(0x6003004f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateFDNNAdvanceFile();
    }
}
