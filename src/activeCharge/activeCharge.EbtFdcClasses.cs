/*
 * Declares .NET wrappers for COM classes in the activeCharge namespace. Each class is marked
 * ComImport with a fixed Guid, so constructing one with new makes the runtime create the COM
 * object registered under that class id. Every method is an extern with InternalCall and Runtime,
 * so it has no managed body; the runtime forwards each call to the COM object through the
 * interface the method implements. All classes except PccENCNAuthClass expose the same Show, Save
 * and Load trio. PccEBTSetupClass links setup objects through interface-typed properties.
 * PccENCNAuthClass also raises COM events, and PccFDNNSetupClass also answers as _PccCESSetup.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so callers reach this object
    /// only through _PccDiscDialSetup or PccDiscDialSetup. Any signature change must still match
    /// those interfaces, or the class stops compiling.
    /// </summary>
    [ComImport]
    [TypeLibType(
        TypeLibTypeFlags.FCanCreate)]
    [Guid("C7A13A6E-615C-4478-B1CD-2B0A543CAFB8")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccDiscDialSetupClass : _PccDiscDialSetup, PccDiscDialSetup
    {
        /// <summary>
        /// Modal is an in/out short passed by reference, so the COM side can write a value back
        /// into the caller's variable. The result is a bool, unlike the short returned by
        /// PccENCNSetupClass.Show.
        /// </summary>
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Save and Load are independent calls here. Nothing in this wrapper enforces an order
        /// between them or between them and Show; any such rule lives in the COM object.
        /// </summary>
        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809352)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// Returns nothing, so this wrapper gives the caller no success flag or result value to
        /// check.
        /// </summary>
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateDiscSpltFile();
    }

    /// <summary>
    /// Besides the usual Show, Save and Load, this class exposes seven interface-typed properties.
    /// Each property is a get_/set_ method pair that shares one DispId.
    /// </summary>
    [ComImport]
    [Guid("1C08F4D1-3A9E-4DD4-B2B6-299D0AD0E088")]
    [TypeLibType(
        TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccEBTSetupClass : _PccEBTSetup, PccEBTSetup
    {
        [DispId(1610809362)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        [DispId(1610809363)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809364)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// SpecialName get_ and set_ methods with the same DispId form one COM property. Because
        /// they are declared here as methods, C# code calls get_PccVisaSetup and set_PccVisaSetup
        /// by name. The returned pointer is marshaled as a COM interface and wrapped as
        /// _PccVisaSetup.
        /// </summary>
        [DispId(1745027078)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern _PccVisaSetup get_PccVisaSetup();

        /// <summary>
        /// The interface is passed as an in/out reference, so the callee receives the address of
        /// the caller's variable. After the call, that variable may hold a different object than
        /// the one passed in.
        /// </summary>
        [DispId(1745027078)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_PccVisaSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref _PccVisaSetup p0);

        /// <summary>
        /// Some of these getters return the underscore interface type, such as _PccVisaSetup and
        /// _PccCESSetup. Others, such as PccBPASSetup, return the non-underscore type. Callers must
        /// use the exact type each getter declares.
        /// </summary>
        [DispId(1745027077)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccBPASSetup get_PccBPASSetup();

        [DispId(1745027077)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_PccBPASSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBPASSetup p0);

        [DispId(1745027076)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccNPCSetup get_PccNPCSetup();

        [DispId(1745027076)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_PccNPCSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNPCSetup p0);

        [DispId(1745027075)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccBPSSetup get_PccBPSSetup();

        [DispId(1745027075)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_PccBPSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBPSSetup p0);

        [DispId(1745027074)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccGsarSetup get_PccGsarSetup();

        [DispId(1745027074)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_PccGsarSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccGsarSetup p0);

        [DispId(1745027073)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccLYNKSetup get_PccLYNKSetup();

        [DispId(1745027073)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_PccLYNKSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccLYNKSetup p0);

        /// <summary>
        /// The _PccCESSetup returned here can be served by PccFDNNSetupClass, which implements that
        /// interface explicitly.
        /// </summary>
        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern _PccCESSetup get_PccCESSetup();

        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_PccCESSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref _PccCESSetup p0);

        /// <summary>
        /// Returns nothing, so no file name or status comes back through this wrapper.
        /// </summary>
        [DispId(1610809365)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateEBTFile();
    }

    /// <summary>
    /// ComSourceInterfaces names the event source interface. Its string is a list of interface
    /// names separated by null characters and closed by a double null, so another source interface
    /// would be inserted before the final terminator. Implementing __PccENCNAuth_Event lets managed
    /// code attach handlers with +=, which the runtime connects to the COM object's connection
    /// point.
    /// </summary>
    [ComImport]
    [Guid("524048E5-048C-410D-80ED-BFE77E4A5BC1")]
    [ComSourceInterfaces("activeCharge.__PccENCNAuth\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(
        TypeLibTypeFlags.FCanCreate)]
    public class PccENCNAuthClass : _PccENCNAuth, PccENCNAuth, __PccENCNAuth_Event
    {
        /// <summary>
        /// A plain dispatched call with no arguments or result. Any timing behaviour belongs to the
        /// COM object, not to this wrapper.
        /// </summary>
        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void TimerEvent();

        /// <summary>
        /// strMsg is marshaled in only, as a BSTR. The bool result is the only feedback this
        /// wrapper passes back about the send.
        /// </summary>
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Send([In, MarshalAs(UnmanagedType.BStr)] string strMsg);

        /// <summary>
        /// The optional BSTR argument is marshaled in only. The result is a VARIANT that arrives as
        /// object, so its runtime type depends on the COM side and must be checked before casting.
        /// </summary>
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object TransactionComplete(
            [MarshalAs(UnmanagedType.BStr), In, Optional] string EntireResult);

        /// <summary>
        /// Takes an optional input string and returns a VARIANT as object, the same shape as
        /// TransactionError below.
        /// </summary>
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object TransactionStatus(
            [MarshalAs(UnmanagedType.BStr), In, Optional] string ErrorCode);

        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object TransactionError(
            [MarshalAs(UnmanagedType.BStr), In, Optional] string ErrorCode);

        /// <summary>
        /// Both arguments are VARIANTs passed by reference. Callers must supply object variables,
        /// and the COM side may replace either one. The result comes back as a BSTR string.
        /// </summary>
        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ProcessHeaderLength(
            [In, Out, MarshalAs(UnmanagedType.Struct)] ref object strSource, 
            [In, Out, MarshalAs(UnmanagedType.Struct)] ref object blnAdd);

        /// <summary>
        /// Exposed as an ordinary dispatched method. Calling it does not by itself release this
        /// wrapper's reference to the COM object.
        /// </summary>
        [DispId(1610809362)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Class_Terminate();

        /// <summary>
        /// Returns a VARIANT as object, so the caller must inspect its type before using it.
        /// </summary>
        [DispId(1610809363)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object LogOff();
    }

    /// <summary>
    /// The same Show, Save and Load shape as the other setup classes, with no file-creation method.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(
        TypeLibTypeFlags.FCanCreate)]
    [Guid("A3E4AF2B-FCD8-4119-9F2E-C12C75B29924")]
    public class PccENCNSetupClass : _PccENCNSetup, PccENCNSetup
    {
        /// <summary>
        /// Show returns a short here rather than a bool. Code that handles several setup classes
        /// alike cannot treat this result as a success flag in the same way.
        /// </summary>
        [DispId(1610809371)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern short Show([Optional, In, Out] ref short Modal);

        [DispId(1610809372)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809373)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();
    }

    /// <summary>
    /// Carries no TypeLibType attribute, unlike the classes above. Its members still dispatch
    /// through _PccEXPRSetup and PccEXPRSetup the same way.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("54BEDEAE-DF38-4FF3-8819-52163A023142")]
    public class PccEXPRSetupClass : _PccEXPRSetup, PccEXPRSetup
    {
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// The VARIANT result arrives as object, and its contents are defined by the COM object.
        /// </summary>
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateRMRSExtFile();
    }

    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [Guid("D43CBD5D-7735-4DB4-956D-3719EDA75FB0")]
    public class PccEZCKSetupClass : _PccEZCKSetup, PccEZCKSetup
    {
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// Follows the same pattern as CreateRMRSExtFile: no arguments and a VARIANT result
        /// returned as object.
        /// </summary>
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateEZCKExtFile();
    }

    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [Guid("51E6CF50-6F31-4F5B-ADCC-0CB2AC503DE3")]
    public class PccEchoSetupClass : _PccEchoSetup, PccEchoSetup
    {
        /// <summary>
        /// Save is declared before Show here. Member order on a ComImport class does not change
        /// dispatch, because each call goes through the interface the method implements.
        /// </summary>
        [DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// Returns a VARIANT as object, following the same pattern as the other CreateXxxExtFile
        /// methods.
        /// </summary>
        [DispId(1610809352)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateECHOExtFile();
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1C6AF7AD-9375-45E1-B371-2E16321F3F5B")]
    [ComImport]
    public class PccFDCNSetupClass : _PccFDCNSetup, PccFDCNSetup
    {
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        [DispId(1610809362)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809363)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// Unlike CreateFDCNAdvanceFile below, this method returns a value. Only this one of the
        /// pair gives the caller a result to inspect.
        /// </summary>
        [DispId(1610809368)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateFDCNExtFile();

        [DispId(1610809369)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateFDCNAdvanceFile();

        /// <summary>
        /// ShowAdvanced takes the same in/out Modal short as Show and returns a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1610809370)]
        public virtual extern bool ShowAdvanced([Optional, In, Out] ref short Modal);
    }

    [Guid("F37E86B7-9C46-42B7-BDB0-A4133D3CBFDB")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccFDCSetupClass : _PccFDCSetup, PccFDCSetup
    {
        [DispId(1610809367)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        /// <summary>
        /// ShowDebit adds a third dialog-style entry point beside Show and ShowAdvanced. All three
        /// share the in/out Modal signature.
        /// </summary>
        [DispId(1610809368)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ShowDebit([Optional, In, Out] ref short Modal);

        [DispId(1610809369)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809370)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// Attribute order on these declarations has no effect on marshaling or dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1610809371)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateFDCExtFile();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1610809372)]
        public virtual extern bool ShowAdvanced([Optional, In, Out] ref short Modal);
    }

    /// <summary>
    /// Besides its own two interfaces, this class implements _PccCESSetup. A _PccCESSetup reference
    /// to an instance of this class lands on the explicit implementations further down.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F112BA61-430F-481C-89DB-32219FE1A136")]
    public class PccFDNNSetupClass : _PccFDNNSetup, PccFDNNSetup, _PccCESSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1610809412)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        [DispId(1610809414)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809416)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// PccCESSetup_Show is a separate public method with its own DispId. It is not the explicit
        /// _PccCESSetup.Show below, so the two are reached in different ways.
        /// </summary>
        [DispId(1610809417)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool PccCESSetup_Show([Optional, In, Out] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1610809418)]
        public virtual extern bool ShowAdvanced([Optional, In, Out] ref short Modal);

        /// <summary>
        /// This is the public counterpart of the explicit _PccCESSetup.ShowAdvanced, with its own
        /// DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1610809419)]
        public virtual extern bool PccCESSetup_ShowAdvanced([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Returns a VARIANT as object. The gaps between DispIds in this class are taken as they
        /// stand and carry no meaning in this wrapper.
        /// </summary>
        [DispId(1610809421)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object CreateFDNNExtFile();

        [DispId(1610809423)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateFDNNAdvanceFile();

        /// <summary>
        /// This explicit implementation is reachable only through a _PccCESSetup reference, not
        /// through a variable typed as this class. It carries no DispId here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccCESSetup.Show([Optional, In, Out] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccCESSetup.ShowAdvanced([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Save and Load for _PccCESSetup are also explicit. Calling Save on a variable of this
        /// class type reaches the public Save above, not this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccCESSetup.Save();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccCESSetup.Load();

        /// <summary>
        /// Public, without a DispId, returning a VARIANT as object. CreateCESAdvanceFile below has
        /// the same shape.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object CreateCESExtFile();

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object CreateCESAdvanceFile();
    }
}
