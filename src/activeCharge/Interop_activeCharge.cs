/*
 * Declares COM interop interfaces through which managed code drives a card-processing setup
 * object, a smaller setup object and a modem object from a COM type library. Each interface is
 * marked ComImport with a fixed Guid, so casting a COM object to it queries for that Guid, and
 * every call goes through the runtime's COM marshaling rather than managed code. Properties appear
 * as separate get_ and set_ methods sharing one DispId, and strings cross as BSTR. No
 * InterfaceType attribute is given, so each interface defaults to dual, and declaration order
 * defines the vtable slots the calls use.
 */
namespace activeCharge {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>_PccMVRKSetup Interface</summary>
    [ComImport]
    [TypeLibType(((short)(4304)))]
    [Guid("06C63403-F059-4039-AC3F-1FBD76CFD48F")]
    public interface _PccMVRKSetup {
        
        /// <summary>
        /// Modal is an optional short passed by reference with In and Out, so any change the COM
        /// side makes is copied back to the caller's variable. The bool is the COM method's own
        /// result; a failing HRESULT becomes an exception instead, since PreserveSig is not set.
        /// </summary>
        [DispId(1610809498)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Show([Optional] [In] [Out] ref short Modal);
        
        /// <summary>
        /// Keep Show, Save and Load in this order, because moving any method shifts every later
        /// vtable slot and makes calls land on the wrong COM method.
        /// </summary>
        [DispId(1610809500)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Save();
        
        [DispId(1610809502)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Load();
        
        /// <summary>
        /// Struct on an object return marshals a VARIANT, so the managed result is whatever value
        /// or object the COM method places in it, and its runtime type is not fixed by this
        /// declaration.
        /// </summary>
        [DispId(1610809503)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaExtFile();
        
        /// <summary>
        /// Same VARIANT return as the method above, with no parameters and its own DispId.
        /// </summary>
        [DispId(1610809504)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateMVRKExtFile();
        
        [DispId(1610809505)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaDebitExtFile();
        
        [DispId(1610809506)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaEBTExtFile();
        
        [DispId(1610809507)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaAdvanceFile();
        
        /// <summary>
        /// ShowDebit repeats the optional by-reference Modal shape of Show, but it has a separate
        /// DispId and vtable slot.
        /// </summary>
        [DispId(1610809509)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ShowDebit([Optional] [In] [Out] ref short Modal);
        
        /// <summary>
        /// set_SettleTCP and get_SettleTCP share a DispId and form one COM property. Here the
        /// setter precedes the getter, while some later pairs put the getter first; that order
        /// follows the vtable and must not be tidied.
        /// </summary>
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettleTCP([In] [Out] ref bool p0);
        
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool get_SettleTCP();
        
        /// <summary>
        /// URL, port, block size and block count are all BSTR strings, so numeric-looking values
        /// such as a port are passed as text with no conversion in this declaration.
        /// </summary>
        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettlePrimaryURL([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryURL();
        
        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettlePrimaryPort([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryPort();
        
        /// <summary>
        /// The setter takes the string by reference with In and Out, so the COM side may write a
        /// different value back into the caller's variable.
        /// </summary>
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettleMaxBlockSize([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleMaxBlockSize();
        
        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettleMaxBlockCount([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleMaxBlockCount();
        
        /// <summary>
        /// The Auth properties follow the same BSTR get/set pattern as the Settle ones, each pair
        /// with its own DispId.
        /// </summary>
        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_AuthPrimaryURL([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryURL();
        
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_AuthPrimaryPort([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryPort();
        
        /// <summary>
        /// SettleConnect and SettleDialBackUp are plain BSTR properties like the others, and no
        /// value range is enforced on the managed side.
        /// </summary>
        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettleConnect([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleConnect();
        
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettleDialBackUp([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleDialBackUp();
        
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettleLeaseURL([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleLeaseURL();
        
        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SettleLeasePort([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string p0);
        
        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleLeasePort();
        
        /// <summary>
        /// ShowEBT and ShowAdvanced sit after all the property accessors. Append any new member
        /// after them so the existing slots stay where they are.
        /// </summary>
        [DispId(1610809511)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ShowEBT([Optional] [In] [Out] ref short Modal);
        
        [DispId(1610809513)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ShowAdvanced([Optional] [In] [Out] ref short Modal);
    }
    
    /// <summary>
    /// This interface shares the Show, Save and Load shape with the first one, but it is a distinct
    /// COM interface with its own Guid and DispIds. An object can be cast to it only if it answers
    /// a query for this Guid.
    /// </summary>
    [ComImport]
    [TypeLibType(((short)(4304)))]
    [Guid("F7DDE063-9779-4938-8CFB-EAA9FD614C1E")]
    public interface _PccMappSetup {
        
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Show([Optional] [In] [Out] ref short Modal);
        
        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Save();
        
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Load();
        
        /// <summary>
        /// The result comes back as a VARIANT, like the create methods of the first interface.
        /// </summary>
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateMAPExtFile();
    }
    
    /// <summary>_PccModem Interface</summary>
    [ComImport]
    [TypeLibType(((short)(4304)))]
    [Guid("62B8290D-77F1-4A36-9E93-A4770C5E8F53")]
    public interface _PccModem {
        
        /// <summary>
        /// Cancel holds the first slot of the modem interface. As with every method here, a failing
        /// HRESULT surfaces as an exception rather than as false.
        /// </summary>
        [DispId(1610809370)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Cancel();
        
        /// <summary>
        /// Here the getter precedes the setter, the reverse of the SettleTCP pair, and the setter
        /// takes its bool by reference.
        /// </summary>
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool get_EncLogFile();
        
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_EncLogFile([In] [Out] ref bool p0);
        
        [DispId(1610809371)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Save();
        
        [DispId(1610809372)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Load();
        
        /// <summary>
        /// Show sits after Save and Load in this interface, unlike in the setup interfaces, so slot
        /// positions differ between them even where names match.
        /// </summary>
        [DispId(1610809373)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Show([Optional] [In] [Out] ref short Modal);
        
        /// <summary>
        /// GetBaud takes a short by reference and returns a BSTR, while SetBaud takes a BSTR by
        /// reference and returns a short, so the two have mirrored signatures.
        /// </summary>
        [DispId(1610809374)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBaud([In] [Out] ref short Baud);
        
        [DispId(1610809375)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short SetBaud([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string sBaud);
        
        [DispId(1610809376)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short GetPort();
        
        /// <summary>
        /// Both arguments are optional by-reference bools. Only blnQuiet declares a default, false,
        /// and Asynchronous has none declared.
        /// </summary>
        [DispId(1610809377)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool InitModem([Optional] [In] [Out] ref bool Asynchronous, [Optional] [DefaultParameterValue(false)] [In] [Out] ref bool blnQuiet);
        
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetOK();
        
        /// <summary>
        /// The getter returns the pointer typed as VBA.Collection, while the setter accepts any
        /// object marshaled as IDispatch, so the two halves of this property use different managed
        /// types.
        /// </summary>
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VBA.Collection get_CFGFile();
        
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_CFGFile([In] [MarshalAs(UnmanagedType.IDispatch)] object p0);
        
        /// <summary>
        /// Validate takes its string by reference, so the COM side can change the caller's string
        /// as well as return a bool.
        /// </summary>
        [DispId(1610809379)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Validate([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string Istring);
        
        [DispId(1610809380)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool PccTest();
        
        /// <summary>
        /// The three TAPI methods use short for counts and indexes, so no value above 32767 can be
        /// represented on the managed side.
        /// </summary>
        [DispId(1610809383)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short TAPIGetModemIndex([MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string strFriendlyName);
        
        [DispId(1610809384)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short TAPIGetModemCount();
        
        [DispId(1610809385)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TAPIGetModemName([In] [Out] ref short intIndex);
        
        /// <summary>
        /// CreateModemFile returns void, so failure shows only as an exception from a failing
        /// HRESULT. It is the last slot, and any new member belongs after it.
        /// </summary>
        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateModemFile();
    }
}
