/*
 * Declares .NET views of COM types so managed code can call an external component. The enums and
 * structs mirror its type-library values and layouts, and the interfaces and classes declare
 * extern members whose bodies the runtime supplies by calling into the component. Each member also
 * carries a dispatch ID for late-bound callers. A property crosses as a get_/set_ method pair
 * sharing one dispatch ID, strings travel as BSTRs, and setters take their argument by reference.
 * Enum numbers and struct field order are what the component reads and writes, so they must stay
 * fixed.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Declaration order of the members is also their slot order in the COM interface, so members
    /// must not be reordered, inserted in the middle or removed. The attribute values are kept
    /// unchanged.
    /// </summary>
    [TypeLibType(((short)(4304)))]
    [Guid("F0220E2C-2B94-4837-B9C8-BE013F0D6C5F")]
    [ComImport()]
    public interface _OS
    {
        
        /// <summary>
        /// Setter and getter of one COM property: both carry the same dispatch ID, so a late-bound
        /// caller sees a single CSDVersion property. The value is passed by ref with In and Out, so
        /// the component may write a value back into the caller's variable.
        /// </summary>
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_CSDVersion([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CSDVersion();
        
        /// <summary>
        /// Same put/get pairing as CSDVersion, with an enum value instead of a BSTR.
        /// </summary>
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_OSVersion([In(), Out()] ref eOS_VERSION p0);
        
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        eOS_VERSION get_OSVersion();
    }
    
    /// <summary>
    /// Pin pad models numbered 0 to 13, with 0 meaning no device. The numbers are what crosses to
    /// the component, so values must not change even though the names mix PPD and ppd prefixes.
    /// </summary>
    [Guid("0E2EAD97-E432-4ED2-A0EF-7D075B224A53")]
    public enum PinPadDevice
    {
        
        PPDNone = 0,
        
        ppdVerifone_101 = 1,
        
        PPDVerifone_2000 = 2,
        
        ppdIVISentinel = 3,
        
        ppdVerifone_Everest = 4,
        
        ppdIVICheckmate_2100 = 5,
        
        ppdIVIPOSPad = 6,
        
        ppdIVIeNCrypt_BMON = 7,
        
        ppdVerifone_SC550_C = 8,
        
        ppdIVI_CheckMate_eNTouch1000 = 9,
        
        ppdVerifone_5000 = 10,
        
        ppdVeriFone_3730 = 11,
        
        ppdVeriFone_Vx810 = 12,
        
        ppdVeriFone_Vx810_C = 13,
    }
    
    /// <summary>
    /// Three pin pad key management modes, numbered 0 to 2.
    /// </summary>
    [Guid("83DB623E-6E14-4E49-9F6B-C26E5CE6FE3B")]
    public enum PinPadManagement
    {
        
        ppmMasterSession = 0,
        
        ppmDukpt = 1,
        
        ppmMAC = 2,
    }
    
    /// <summary>
    /// State of a pin pad operation: idle 0, processing 1, cancelling 2.
    /// </summary>
    [Guid("1C47BAE7-9B38-48C6-AEE2-6DC70BF7123E")]
    public enum PinPadState
    {
        
        PPSIdle = 0,
        
        PPSProcess = 1,
        
        PPSCancel = 2,
    }
    
    /// <summary>
    /// Error kinds stored in RespError.Type. Values 0 to 8 match TranErrType name for name, and
    /// RESP_ERR_GENERAL_ERROR = 9 has no TranErrType counterpart. Converting 9 by number into
    /// TranErrType therefore gives a value that type does not name.
    /// </summary>
    [Guid("A73F2823-3ADD-49B1-9269-92E3F72912A2")]
    public enum RespErrType
    {
        
        RESP_ERR_CLR = 0,
        
        RESP_ERR_FILE_NOTFOUND = 1,
        
        RESP_ERR_FILE_INVALID = 2,
        
        RESP_ERR_FILE_OPENFAIL = 3,
        
        RESP_ERR_FILE_WRITEFAIL = 4,
        
        RESP_ERR_XML_LOAD_INCPLT = 5,
        
        RESP_ERR_INVALID_USER = 6,
        
        RESP_ERR_INVALID_ACTION = 7,
        
        RESP_ERR_INVALID_RESPTYPE = 8,
        
        RESP_ERR_GENERAL_ERROR = 9,
    }
    
    /// <summary>
    /// Error record exchanged with the component. Sequential layout with 4-byte packing places the
    /// enum first, then three BSTR pointers in declared order, so fields must not be reordered or
    /// retyped. It matches TranError field for field except for the enum type of Type.
    /// </summary>
    [Guid("3C0CBF66-D097-479E-9262-D3DFD54B35F9")]
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct RespError
    {
        
        /// <summary>
        /// Read as RespErrType. A number outside 0 to 9 still converts but matches no member, and a
        /// zero-initialized struct reads as RESP_ERR_CLR.
        /// </summary>
        public activeCharge.RespErrType Type;
        
        /// <summary>
        /// Reason, Line and Source each marshal as a BSTR pointer, so each takes one pointer-sized
        /// slot in the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Reason;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Line;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Source;
    }
    
    /// <summary>
    /// TTYPE_CLR is 0, so it is also the value of any unset RespFileType field.
    /// </summary>
    [Guid("E5D73F5A-BB6B-4EBE-A478-AF0A8211FC68")]
    public enum RespFileType
    {
        
        TTYPE_CLR = 0,
        
        TTYPE_OUT = 1,
        
        TTYPE_OUX = 2,
    }
    
    /// <summary>
    /// Connection states 0 to 5, listed from initializing through connecting and connected to
    /// closed. SVSSSLTCPStateType uses the same numbers under a distinct type. Moving a state
    /// between them needs an explicit cast through the integer: SSLTCP_CONNECTED, which is 3,
    /// becomes SVSSSLTCP_CONNECTED, which is also 3.
    /// </summary>
    [Guid("85193E69-E226-40D8-8F3F-CE4368F46D61")]
    public enum SSLTCPStateType
    {
        
        SSLTCP_INITIALIZING = 0,
        
        SSLTCP_INITIALIZED = 1,
        
        SSLTCP_CONNECTING = 2,
        
        SSLTCP_CONNECTED = 3,
        
        SSLTCP_CLOSING = 4,
        
        SSLTCP_CLOSED = 5,
    }
    
    /// <summary>
    /// Protocol choice for the SSL/TCP link, 0 or 1.
    /// </summary>
    [Guid("8B5286A4-0C7A-4BFA-BB44-15AB0B6D14AD")]
    public enum SSLTCPTxnProtocolType
    {
        
        SSLTCP_VISAK = 0,
        
        SSLTCP_BASIC = 1,
    }
    
    /// <summary>
    /// Same 0 to 5 sequence as SSLTCPStateType, kept as its own type.
    /// </summary>
    [Guid("83F0B314-854D-453C-8AD1-C33855B2CF23")]
    public enum SVSSSLTCPStateType
    {
        
        SVSSSLTCP_INITIALIZING = 0,
        
        SVSSSLTCP_INITIALIZED = 1,
        
        SVSSSLTCP_CONNECTING = 2,
        
        SVSSSLTCP_CONNECTED = 3,
        
        SVSSSLTCP_CLOSING = 4,
        
        SVSSSLTCP_CLOSED = 5,
    }
    
    /// <summary>
    /// Response formats use the values 0, 1 and 3, with 2 undefined. A cast such as (TRespType)2
    /// compiles and runs but matches no member, so it falls through any switch over the named
    /// cases.
    /// </summary>
    [Guid("55B1FF09-3804-46B6-A3AE-281888BC3279")]
    public enum TRespType
    {
        
        TRESP_CLR = 0,
        
        TRESP_INP = 1,
        
        /// <summary>
        /// The value is 3, not 2; code that assumes consecutive values will misread it.
        /// </summary>
        TRESP_XML = 3,
    }
    
    /// <summary>
    /// COM class: constructing it with new creates the component's object for this class GUID.
    /// ClassInterface None means no extra class interface is generated, so members are reached
    /// through the implemented interfaces. Every member is extern, and the runtime performs each
    /// call.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C0BF346C-1241-4B5A-B6C4-CD1C5FEB0173")]
    [ComImport()]
    public class PccVisaSetupClass : _PccVisaSetup, PccVisaSetup
    {
        
        /// <summary>
        /// SettleTCP is the only bool property here. The other settlement and authorization
        /// settings are BSTR properties, so ports, block sizes and counts are passed as text. Each
        /// property's getter and setter share a dispatch ID.
        /// </summary>
        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettleTCP([In(), Out()] ref bool p0);
        
        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool get_SettleTCP();
        
        /// <summary>
        /// URL and port are separate string properties, with one pair for the primary host and one
        /// pair for the lease host.
        /// </summary>
        [DispId(1745027095)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettlePrimaryURL([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027095)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryURL();
        
        [DispId(1745027094)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettlePrimaryPort([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027094)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryPort();
        
        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettleLeaseURL([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeaseURL();
        
        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettleLeasePort([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeasePort();
        
        /// <summary>
        /// Block size and block count are strings like the rest, so a numeric value must be
        /// formatted before it is set and parsed after it is read.
        /// </summary>
        [DispId(1745027091)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettleMaxBlockSize([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027091)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockSize();
        
        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettleMaxBlockCount([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockCount();
        
        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_AuthPrimaryURL([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryURL();
        
        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_AuthPrimaryPort([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryPort();
        
        /// <summary>
        /// SettleConnect and SettleDialBackUp follow the same shared-dispatch-ID put/get pattern.
        /// </summary>
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettleConnect([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleConnect();
        
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_SettleDialBackUp([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleDialBackUp();
        
        /// <summary>
        /// Show, ShowDebit, ShowAdvanced and ShowEBT take Modal by ref marked Optional, and each
        /// returns the component's bool result.
        /// </summary>
        [DispId(1610809420)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([In(), Out(), Optional()] ref short Modal);
        
        [DispId(1610809421)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ShowDebit([In(), Out(), Optional()] ref short Modal);
        
        [DispId(1610809422)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ShowAdvanced([In(), Out(), Optional()] ref short Modal);
        
        /// <summary>
        /// Save and Load take no arguments. Apart from any COM failure, they report their outcome
        /// only through the returned bool, so callers must check it.
        /// </summary>
        [DispId(1610809423)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();
        
        [DispId(1610809424)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();
        
        /// <summary>
        /// Returns a bool computed by the component, with no inputs passed from this side.
        /// </summary>
        [DispId(1610809425)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsExtendedInfoValid();
        
        [DispId(1610809430)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ShowEBT([In(), Out(), Optional()] ref short Modal);
        
        /// <summary>
        /// The Create...File methods return a VARIANT marshaled as object. The caller gets whatever
        /// type the component places in it and must check or cast it before use.
        /// </summary>
        [DispId(1610809431)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaExtFile();
        
        [DispId(1610809432)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaAdvanceFile();
        
        [DispId(1610809433)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaIPNExtFile();
        
        [DispId(1610809434)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaEBTExtFile();
        
        [DispId(1610809435)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaDebitExtFile();
    }
    
    /// <summary>
    /// Same layout rules as RespError, with Type read as TranErrType. A zeroed struct reads as
    /// TRAN_ERR_CLR.
    /// </summary>
    [Guid("D7E2FF4A-3FCB-40A9-AFEA-73BC56EEAE87")]
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct TranError
    {
        
        public activeCharge.TranErrType Type;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Reason;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Line;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Source;
    }
    
    /// <summary>
    /// Its single member is ttmask = 0, which is also the default of any TagType field.
    /// </summary>
    [Guid("E5F0C9B4-99E7-40D4-A8B7-6EA9FCFCFD50")]
    public enum TagType
    {
        
        ttmask = 0,
    }
    
    [Guid("C539FC9C-E3B3-4899-8BB9-080C98C0E3F6")]
    public enum TermDisplay
    {
        
        MODE_LINE = 0,
        
        MODE_COMMAND = 1,
        
        MODE_LOG = 2,
    }
    
    /// <summary>
    /// Values 0 to 8 match RespErrType name for name. There is no 9 here.
    /// </summary>
    [Guid("FCFB9004-BBBB-4A82-B321-A58F9D1F9F51")]
    public enum TranErrType
    {
        
        TRAN_ERR_CLR = 0,
        
        TRAN_ERR_FILE_NOTFOUND = 1,
        
        TRAN_ERR_FILE_INVALID = 2,
        
        TRAN_ERR_FILE_OPENFAIL = 3,
        
        TRAN_ERR_FILE_WRITEFAIL = 4,
        
        TRAN_ERR_XML_LOAD_INCPLT = 5,
        
        TRAN_ERR_INVALID_USER = 6,
        
        TRAN_ERR_INVALID_ACTION = 7,
        
        TRAN_ERR_INVALID_RESPTYPE = 8,
    }
    
    /// <summary>
    /// Transaction method codes 0 to 11. Each name pairs a channel such as file, COM, GUI, TCP or
    /// SSL with an OCX or DLL host or with encryption, and the numbers must stay fixed.
    /// </summary>
    [Guid("80AE52CF-C1A8-46F8-89AA-B14DB24B08F5")]
    public enum TxnMethodType
    {
        
        TM_FILE = 0,
        
        TM_COM = 1,
        
        TM_GUI = 2,
        
        TM_TCP = 3,
        
        TM_OCX_FILE = 4,
        
        TM_OCX_TCP = 5,
        
        TM_OCX_SSL = 6,
        
        TM_DLL_FILE = 7,
        
        TM_DLL_TCP = 8,
        
        TM_DLL_SSL = 9,
        
        TM_FILE_ENC = 10,
        
        TM_OCX_ENC = 11,
    }
    
    /// <summary>
    /// Kinds of amount on a transaction: amount, gratuity, estimated gratuity, tax and loyalty,
    /// numbered 0 to 4.
    /// </summary>
    [Guid("AF9A6786-07C9-47B1-A68B-5543368F5EA9")]
    public enum Txn_Amount_Type
    {
        
        TXN_AMOUNT = 0,
        
        TXN_GRATUITY = 1,
        
        TXN_EST_GRATUITY = 2,
        
        TXN_TAX = 3,
        
        TXN_LOYALTY = 4,
    }
    
    /// <summary>
    /// In these validation result codes, success is -1, not 0. VALIDATION_ERROR is 0, so a check
    /// that treats 0 as success inverts the result, and a zero-initialized value reads as
    /// VALIDATION_ERROR.
    /// </summary>
    [Guid("D848D258-4D5A-4807-97CB-A30AC359561D")]
    public enum Txn_Input_Validation_Errors
    {
        
        VALID_TXN_DATA = -1,
        
        VALIDATION_ERROR = 0,
        
        /// <summary>
        /// Codes 1 to 4 each name the input that failed: merchant ID, action code, transaction code
        /// or amount.
        /// </summary>
        INVALID_MERCHANT_ID = 1,
        
        INVALID_ACTION_CODE = 2,
        
        INVALID_TRANSACTION_CODE = 3,
        
        INVALID_AMOUNT = 4,
    }
    
    /// <summary>
    /// Setup interface whose slot order is Load, Save, Show, ShowAdvanced. Keep that order, since
    /// slots follow declaration order.
    /// </summary>
    [TypeLibType(((short)(4304))), Guid("15C8082F-A28C-4477-8C45-FEAA864C23ED")]
    [ComImport()]
    public interface _PCCBBGFSetup
    {
        
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Load();
        
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Save();
        
        /// <summary>
        /// Show and ShowAdvanced take Modal by ref marked Optional, and Load and Save take nothing.
        /// All four return bool.
        /// </summary>
        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Show([In(), Out(), Optional()] ref short Modal);
        
        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ShowAdvanced([In(), Out(), Optional()] ref short Modal);
    }
    
    /// <summary>
    /// COM class for the WRLD setup object, built the same way as PccVisaSetupClass, with no
    /// generated class interface and runtime-implemented extern members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B1B3FDD8-2F55-4059-A482-9031E7EA4773")]
    [ComImport()]
    public class PccWRLDSetupClass : _PccWRLDSetup, PccWRLDSetup
    {
        
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([In(), Out(), Optional()] ref short Modal);
        
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();
        
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();
        
        /// <summary>
        /// Returns a VARIANT as object, like the Visa Create methods, so the caller must inspect
        /// its runtime type.
        /// </summary>
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateWRLDExtFile();
        
        /// <summary>
        /// ShowGC takes Modal by ref marked Optional, like Show.
        /// </summary>
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ShowGC([In(), Out(), Optional()] ref short Modal);
    }
    
    /// <summary>
    /// COM class with an event source. ComSourceInterfaces names activeCharge.__XTimer as its
    /// source interface, and the string form of that attribute ends its list with two null
    /// characters, so the trailing pair must stay.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F2683217-8A75-478D-B7AA-2B6E8E7AE94A")]
    [TypeLibType(((short)(2))), ComSourceInterfaces("activeCharge.__XTimer\0\0")]
    [ComImport()]
    public class XTimerClass : _XTimer, XTimer, __XTimer_Event
    {
        
        /// <summary>
        /// This is the only member declared directly on the class; like the others, it is extern
        /// and runs through the runtime's call into the component.
        /// </summary>
        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RaiseTick();
    }
}
