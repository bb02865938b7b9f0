/*
 * Declares .NET wrappers for COM coclasses so that managed code can create each object with new
 * and call it like an ordinary class. Each class is marked ComImport with a Guid, so constructing
 * one asks COM to create the object registered under that CLSID. No method has a managed body:
 * every extern call is routed by the runtime to the COM interface the class implements, and all
 * object state lives on the COM side. Each class implements an underscore-prefixed interface and a
 * same-named one. Property accessors appear as get_ and set_ methods, and where both exist they
 * share one dispatch ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// Creatable setup object. Its four Show variants each take an optional by-reference Modal
    /// short, and Save and Load report their outcome only as a bool.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("AE07161E-21EB-4C62-9E96-192CB77178A9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccBPSSetupClass : _PccBPSSetup, PccBPSSetup
    {
        /// <summary>
        /// Modal is [In, Out] by reference, so any value the COM method writes back is copied into
        /// the caller's variable after the call. Optional marks the argument as one that can be
        /// omitted.
        /// </summary>
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ShowAdvanced([In, Out, Optional] ref short Modal);

        /// <summary>
        /// Returns a short rather than the bool of the other Show methods in this class, so callers
        /// compare a numeric value instead of testing a flag.
        /// </summary>
        [DispId(1610809379)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual short Show([In, Out, Optional] ref short Modal);

        [DispId(1610809380)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ShowDebit([In, Out, Optional] ref short Modal);

        [DispId(1610809381)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ShowEBT([In, Out, Optional] ref short Modal);

        [DispId(1610809384)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Save();

        [DispId(1610809385)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Load();

        /// <summary>
        /// The Struct marshaling turns the returned COM VARIANT into an object, so callers must
        /// check or cast its runtime type before using it.
        /// </summary>
        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateBPSExtFile();
    }
}

namespace activeCharge
{
    /// <summary>
    /// Creatable batch object. It exposes three settable properties, error-code and error-text
    /// readers, a family of argument-less bool batch calls, and one call that exchanges arrays.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("1415763B-0B2C-47DE-B514-9EBCB37F93F3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccBatchClass : _PccBatch, PccBatch
    {
        /// <summary>
        /// get_HangUpDelay and set_HangUpDelay form one COM property under a single dispatch ID.
        /// SpecialName marks them as accessors rather than ordinary methods. The setter takes its
        /// short by reference, so the value can be written back.
        /// </summary>
        [SpecialName]
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual short get_HangUpDelay();

        [SpecialName]
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_HangUpDelay([In, Out] ref short p0);

        /// <summary>
        /// The setter is declared before the getter here. Calls are bound through the matching
        /// interface member, so the order inside this class does not change dispatch. The value
        /// crosses as an unsigned byte and is limited to 0–255.
        /// </summary>
        [DispId(1745027114)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_BatchCloseType([In, Out] ref byte p0);

        [SpecialName]
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual byte get_BatchCloseType();

        /// <summary>
        /// Cancel hands back a VARIANT as object rather than a typed result.
        /// </summary>
        [DispId(1610809393)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object Cancel();

        /// <summary>
        /// The code and its description are fetched in two separate COM calls. Each call reads the
        /// object's state at the moment it is made.
        /// </summary>
        [DispId(1610809398)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual int GetErrorCode();

        [DispId(1610809399)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetErrorDesc();

        /// <summary>
        /// The string crosses as a BSTR by reference. The marshaler passes a BSTR copy and then
        /// converts whatever comes back into a new .NET string, which it assigns to the caller's
        /// variable.
        /// </summary>
        [SpecialName]
        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_SplitProcessor([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [SpecialName]
        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SplitProcessor();

        /// <summary>
        /// This method and the batch methods after it take no arguments and return only a bool. Any
        /// input they need must already be held by the COM object, and the set_ properties of this
        /// class are the only inputs this wrapper lets callers set.
        /// </summary>
        [DispId(1610809400)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool BatchFunction();

        [DispId(1610809405)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool BancTecBatch();

        [DispId(1610809406)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool CCRDBatch();

        [DispId(1610809408)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool AmexBatch();

        [DispId(1610809412)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool BPASBatch();

        /// <summary>
        /// All five parameters are by reference. Msg and Resp cross as SAFEARRAYs, so after the
        /// call the caller's Array variables may refer to different arrays, and MsgNum, szProcessor
        /// and intActiveID may also come back changed. Nothing is returned.
        /// </summary>
        [DispId(1610809413)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void BPASTCPBatchCall([In, Out] ref Array Msg, [In, Out] ref Array Resp, [In, Out] ref short MsgNum, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szProcessor, [In, Out] ref short intActiveID);
    }
}

namespace activeCharge
{
    /// <summary>
    /// Creatable object with two card-string queries, three collection properties, and
    /// Show/Save/Load methods that report a bool.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("3FBC10A6-ABD9-4733-8DBA-6727618C9B7D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccBinClass : _PccBin, PccBin
    {
        /// <summary>
        /// A getter with an argument is a parameterized COM property. The card string is passed in
        /// by value as a BSTR, so the caller's string is never modified, and the bool answer
        /// belongs to that string. There is no setter.
        /// </summary>
        [SpecialName]
        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool get_FleetCard([In, MarshalAs(UnmanagedType.BStr)] string i_szCard);

        /// <summary>
        /// The setter marshals its argument as an IDispatch pointer, while the getter returns a
        /// VBA.Collection interface. What is written and what is read are therefore typed
        /// differently on the managed side.
        /// </summary>
        [SpecialName]
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_Other([In, MarshalAs(UnmanagedType.IDispatch)] object p0);

        [SpecialName]
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual VBA.Collection get_Other();

        [SpecialName]
        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_VS([In, MarshalAs(UnmanagedType.IDispatch)] object p0);

        [SpecialName]
        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual VBA.Collection get_VS();

        /// <summary>
        /// MC has the same shape as Other and VS: an IDispatch goes in and a VBA.Collection comes
        /// out, with one dispatch ID shared by both accessors.
        /// </summary>
        [SpecialName]
        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_MC([In, MarshalAs(UnmanagedType.IDispatch)] object p0);

        [SpecialName]
        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual VBA.Collection get_MC();

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Show([In, Out, Optional] ref short Modal);

        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Save();

        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Load();

        /// <summary>
        /// Parameterized like get_FleetCard: the string goes in by value and a bool comes back,
        /// with no setter.
        /// </summary>
        [SpecialName]
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool get_IsFsaCardType([In, MarshalAs(UnmanagedType.BStr)] string strCard);
    }
}

namespace activeCharge
{
    /// <summary>
    /// Has the same Show/ShowAdvanced/Save/Load names as PccBPSSetupClass, but different dispatch
    /// IDs. Show here uses the ID that ShowAdvanced uses there, and the reverse. Each method is
    /// bound through its own class's interface, so IDs must not be copied between these classes.
    /// </summary>
    [Guid("0D57E55E-2F33-4298-B775-43F63E236C8D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccCESSetupClass : _PccCESSetup, PccCESSetup
    {
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Show([In, Out, Optional] ref short Modal);

        [DispId(1610809379)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ShowAdvanced([In, Out, Optional] ref short Modal);

        [DispId(1610809380)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Save();

        [DispId(1610809381)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Load();

        /// <summary>
        /// Both create methods return a VARIANT as object, to be type-checked by the caller.
        /// </summary>
        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateCESExtFile();

        [DispId(1610809387)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateCESAdvanceFile();
    }
}

namespace activeCharge
{
    /// <summary>
    /// Setup object that also exposes message building, response decoding, voiding, settlement,
    /// receipt and masking calls. Most of these take by-reference arguments that the COM side may
    /// change.
    /// </summary>
    [Guid("DFA3FF4A-5E52-45C6-BD16-F4C7CE898375")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccCFNASetupClass : _PccCFNASetup, PccCFNASetup
    {
        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Show([In, Out, Optional] ref short Modal);

        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ShowAdvanced([In, Out, Optional] ref short Modal);

        [DispId(1610809362)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Save();

        [DispId(1610809363)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Load();

        /// <summary>
        /// Here the action string comes first and the bool second, the reverse of SetTabs.
        /// Positional callers must follow each signature separately.
        /// </summary>
        [DispId(1610809364)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object SetTextBoxes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In, Out] ref bool i_blnFirst);

        /// <summary>
        /// The two leading arguments are required. The five trailing by-reference arguments are
        /// marked Optional and may be omitted.
        /// </summary>
        [DispId(1610809365)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object SetTabs([In, Out] ref bool i_blnFirst, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In, Out, Optional] ref bool i_blnReadingKBSwipe, [In, Out, Optional] ref short i_intTrack, [In, Out, Optional] ref bool i_blnStart, [In, Out, Optional] ref short i_intReaderType, [In, Out, Optional] ref bool i_blnClearInfo);

        /// <summary>
        /// Has no return value, so any output can reach the caller only through the by-reference
        /// Msg and CallFlag.
        /// </summary>
        [DispId(1610809366)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void BuildMsg([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Msg, [In, Out] ref short CallFlag);

        [DispId(1610809367)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void PccDecode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szProcessor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szResponse);

        /// <summary>
        /// Each object crosses as a VARIANT by reference. The marshaler converts the .NET value by
        /// its runtime type and converts the returned VARIANT back, so the runtime type held in
        /// each variable may differ after the call.
        /// </summary>
        [DispId(1610809368)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void VoidCFNA([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Action, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Result, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object i_szSeqNum);

        /// <summary>
        /// i_szMsg is a SAFEARRAY passed by reference, so the caller's Array may be replaced. The
        /// result is a VARIANT.
        /// </summary>
        [DispId(1610809369)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object BuildSettleRecords([In, Out] ref Array i_szMsg, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szFileName);

        /// <summary>
        /// Message, Response and WriteFile are all [In, Out]. The caller's Response variable holds
        /// whatever string the COM side leaves in it after the call.
        /// </summary>
        [DispId(1610809370)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void ProcessCall([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Message, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Response, [In, Out] ref short WriteFile);

        [DispId(1610809371)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool RestoreStoreTransFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szIndex);

        /// <summary>
        /// DefaultParameterValue(false) means that leaving out blnReprint passes false, while Add
        /// and ReceiptNum must always be supplied.
        /// </summary>
        [DispId(1610809372)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object PrintReceipt([In, Out] ref short Add, [In, Out] ref short ReceiptNum, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnReprint);

        /// <summary>
        /// The masked text is the return value. Because i_szResponse is also by reference, the
        /// caller's input variable may be rewritten as well.
        /// </summary>
        [DispId(1610809373)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string MaskResponse([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szResponse);
    }
}

namespace activeCharge
{
    /// <summary>
    /// ComSourceInterfaces takes a null-separated list ending in a double null, so exactly one
    /// event source interface is named. The class also implements __PccCHSTAuth_Event, which is how
    /// .NET handlers are attached to the COM object's events.
    /// </summary>
    [ComSourceInterfaces("activeCharge.__PccCHSTAuth\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("080F5757-2FA5-4234-B2B5-A77FCA62D58D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class PccCHSTAuthClass : _PccCHSTAuth, PccCHSTAuth, __PccCHSTAuth_Event
    {
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void TimerEvent();

        /// <summary>
        /// Both inputs are VARIANTs by reference and may come back changed, while the result
        /// arrives separately as a BSTR converted to a string.
        /// </summary>
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string ProcessHeaderLength([In, Out, MarshalAs(UnmanagedType.Struct)] ref object strSource, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object blnAdd);

        /// <summary>
        /// strMsg is passed by value as a BSTR, so nothing the COM side does to it reaches the
        /// caller. Only the bool result comes back.
        /// </summary>
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Send([In, MarshalAs(UnmanagedType.BStr)] string strMsg);

        /// <summary>
        /// EntireResult is an in-only optional string, and the outcome is returned as a VARIANT.
        /// </summary>
        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object TransactionComplete([In, Optional, MarshalAs(UnmanagedType.BStr)] string EntireResult);
    }
}

namespace activeCharge
{
    /// <summary>
    /// Creatable object with a single argument-less method whose result arrives as a VARIANT.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("317A4D87-9FCA-474D-9EF5-5DCFBA8332FB")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccCallBackClass : _PccCallBack, PccCallBack
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CallBack();
    }
}

namespace activeCharge
{
    /// <summary>
    /// Creatable object with port open/close, data receive/parse/clear calls, a file-creation call
    /// and a VARIANT-typed DataWaiting property.
    /// </summary>
    [Guid("DC85FE1E-A39E-4C36-9C30-CD572CD0B5E5")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccCardReaderClass : _PccCardReader, PccCardReader
    {
        [DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ReceiveData();

        /// <summary>
        /// The input string is passed by value, so the caller's copy is never modified. Success
        /// comes back as a bool.
        /// </summary>
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ParseData([In, MarshalAs(UnmanagedType.BStr)] string InString);

        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Initialize();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809352)]
        public extern virtual bool ClosePort();

        /// <summary>
        /// DataWaiting is typed as a VARIANT in both directions. The getter returns object, and the
        /// setter takes it by reference, so the setter may write a converted value back into the
        /// caller's variable.
        /// </summary>
        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object get_DataWaiting();

        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_DataWaiting([In, Out, MarshalAs(UnmanagedType.Struct)] ref object p0);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809353)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object ClearData();

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool OpenPort();

        /// <summary>
        /// Unlike the port and data methods, this call returns nothing. The caller gets no success
        /// flag from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809355)]
        public extern virtual void CreateCrReaderFile();
    }
}
