/*
 * Imports a creatable native settlement COM class whose members are all extern, so each call is
 * marshaled to the native object. Strings travel as BSTRs and object values as VARIANTs. Ref
 * arguments are copied back after the call, so callers see whatever the native side wrote into
 * them. The managed class has no fields, so anything one call leaves for a later one, such as a
 * batch total or error details, must be held by the native instance. Most members come in per-name
 * pairs of a parameterless Write...SettleDB and a Create...SettleFile taking Processor and TID.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FCanCreate and ComImport let `new PccSettleClass()` activate the COM class registered under
    /// this Guid. ClassInterfaceType.None exposes no generated class interface, only _PccSettle and
    /// PccSettle.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("6A5132A4-DB8E-4C07-B97F-DE54F9FF20EC"), ClassInterface(ClassInterfaceType.None), ComImport]
    public class PccSettleClass : _PccSettle, PccSettle
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime marks the body as supplied by COM interop. The
        /// DispId is the dispatch identifier late-bound callers use and must match the type
        /// library, so renumbering one breaks those calls.
        /// </summary>
        [DispId(0x60030017), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Clear();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030018)]
        public virtual extern void ClearResponse();
        /// <summary>
        /// The two record-type strings are ref BSTRs and may come back changed. Omitted flags
        /// default to false, except blnPOSData, which defaults to true. blnCardLevelResults and
        /// blnFSA carry Optional without a DefaultParameterValue, so omitting them passes false,
        /// and an omitted strCardType passes null. Example: passing only blnDebit: true sends debit
        /// true, POSData true and every other flag false.
        /// </summary>
        [DispId(0x6003001c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetVitalRecordTypes([In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string strPrimaryRecordType, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string strSecondaryRecordType, [In, Optional, DefaultParameterValue(false)] bool blnPCard, [In, Optional, DefaultParameterValue(false)] bool blnIncludeGroup30, [In, Optional, DefaultParameterValue(false)] bool blnBillPay, [In, Optional, DefaultParameterValue(false)] bool blnLevel3, [In, Optional, DefaultParameterValue(false)] bool blnDebit, [In, Optional, DefaultParameterValue(false)] bool blnEBT, [In, Optional, DefaultParameterValue(false)] bool blnCashBack, [In, Optional, MarshalAs(UnmanagedType.BStr)] string strCardType, [In, Optional, DefaultParameterValue(true)] bool blnPOSData, [In, Optional] bool blnCardLevelResults, [In, Optional] bool blnFSA);
        /// <summary>
        /// BatchNumber is a by-ref VARIANT. Because the class is ComImport, C# lets callers omit
        /// these ref arguments: it passes a temporary, Type.Missing for the object and false for
        /// the bool, and discards whatever comes back.
        /// </summary>
        [DispId(0x6003002f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetBatchTotal([In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object BatchNumber, [In, Out, Optional] ref bool BatchFormLoaded);
        /// <summary>
        /// Takes no input, so the code returned can only reflect state kept in the native instance.
        /// </summary>
        [DispId(0x60030030), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetErrorCode();
        /// <summary>
        /// The returned BSTR is converted to a System.String, and interop releases the native
        /// string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030031), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetErrorDesc();
        [DispId(0x60030032), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SettleBatch();
        /// <summary>
        /// The result is an untyped VARIANT, so callers must test its runtime type before using it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030037), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Cancel();
        [DispId(0x60030042), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteVisaKSettleDB();
        /// <summary>
        /// Processor and TID are by-ref BSTRs, so callers must pass assignable variables and should
        /// expect either value to change. The same holds for each Create...SettleFile below.
        /// </summary>
        [DispId(0x60030043), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateVISAKSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        /// <summary>
        /// Num marshals as a 16-bit short and DELETE as a COM boolean. All three arguments are by
        /// ref, so each may be rewritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030044)]
        public virtual extern void UpdateSettleDB([In, Out] ref short Num, [In, Out] ref bool DELETE, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Proc);
        [DispId(0x60030045), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteFDCSettleDB();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030046)]
        public virtual extern void CreateFDCSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [DispId(0x60030047), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteNOVASettleDB();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030048)]
        public virtual extern void CreateNOVASettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030049)]
        public virtual extern void WriteCESSettleDB();
        [DispId(0x6003004a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateCESSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [DispId(0x6003004b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteNBSettleDB();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003004c)]
        public virtual extern void CreateNBSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [DispId(0x6003004d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteFDCNSettleDB();
        [DispId(0x6003004e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateFDCNSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003004f)]
        public virtual extern void WriteTELMSettleDB();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030050)]
        public virtual extern void CreateTELMSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [DispId(0x60030051), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteNPCSettleDB();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030052)]
        public virtual extern void CreateNPCSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [DispId(0x60030053), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteNVUSSettleDB();
        [DispId(0x60030054), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateNVUSSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030055)]
        public virtual extern void WriteGSARSettleDB();
        [DispId(0x60030056), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateGSARSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        [DispId(0x60030057), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void WriteNDCSettleDB();
        [DispId(0x60030058), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateNDCSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        /// <summary>
        /// These Amex members take no arguments and return bool, so any inputs they use come from
        /// the native instance rather than from the call.
        /// </summary>
        [DispId(0x6003005b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool CreateAmexSettleFile();
        [DispId(0x6003005c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool WriteAmexSettleRecord();
        [DispId(0x6003005d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool CloseAmexSettleFile();
        [DispId(0x60030063), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SettleAmex();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030064)]
        public virtual extern bool GetAmexBatchTotal();
        /// <summary>
        /// The C# defaults (intRecLen 0, blnUpdateEnc false) are compiled into each call site, so
        /// changing them here affects only callers that are rebuilt.
        /// </summary>
        [DispId(0x60030069), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool EncryptSettleFile([In, MarshalAs(UnmanagedType.BStr)] string strFileName, [In] short intRecLen = 0, [In] bool blnUpdateEnc = false);
        /// <summary>
        /// blnAMEX is optional and by ref. If it is omitted, a temporary false is passed and any
        /// value written back is lost.
        /// </summary>
        [DispId(0x6003006a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool DecryptSettleFile([In, MarshalAs(UnmanagedType.BStr)] string strFileName, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnAMEX);
        /// <summary>
        /// blnUpdateEnc defaults to true here but to false in EncryptSettleFile, so an omitted
        /// argument means opposite settings in the two methods.
        /// </summary>
        [DispId(0x6003006b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool EncryptAmexArchiveBatches([In] bool blnUpdateEnc = true);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030077)]
        public virtual extern void BuildAmexSettleTADRecordWrapper();
        /// <summary>
        /// The batch number is a by-ref BSTR here and in the Resubmit, GetResults and Finalize
        /// members that follow, so the caller's string may be replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030079)]
        public virtual extern bool ReverseAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        [DispId(0x6003007a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ResubmitAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        [DispId(0x6003007b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetResultsAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        [DispId(0x6003007c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool FinalizeAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        /// <summary>
        /// Returns only a bool and takes no arguments, so any decrypted data stays in the native
        /// instance.
        /// </summary>
        [DispId(0x60030082), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool DecrypttoSArray();
        /// <summary>
        /// sArray crosses as a by-ref SAFEARRAY, so the native side may hand back a different
        /// array. Callers should reread their variable after the call. iRecLen and bUpdateEnc
        /// default to 0 and false at the call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030083)]
        public virtual extern bool EncrypttoFile([In, MarshalAs(UnmanagedType.BStr)] string sFileName, [In, Out] ref Array sArray, [In] short iRecLen = 0, [In] bool bUpdateEnc = false);
    }
}
