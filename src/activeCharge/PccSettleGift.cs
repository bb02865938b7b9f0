/*
 * Imports a creatable native COM class whose members are all extern and forwarded through interop.
 * It shares the names Clear, GetBatchTotal, GetErrorCode, GetErrorDesc, SettleBatch and Cancel
 * with PccSettleClass, but it uses its own dispatch IDs and a different GetBatchTotal signature.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("E931BDF9-7F00-4737-9A16-B8FD84D175A0"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PccSettleGiftClass : _PccSettleGift, PccSettleGift
    {
        [DispId(0x6003000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Clear();
        /// <summary>
        /// The batch number here is a by-ref 16-bit short, not a VARIANT. If it is omitted, a
        /// temporary 0 is passed and any returned value is dropped.
        /// </summary>
        [DispId(0x6003000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetBatchTotal([In, Out, Optional] ref short intBatchNumber);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000f)]
        public virtual extern int GetErrorCode();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030010), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetErrorDesc();
        [DispId(0x60030011), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SettleBatch();
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Cancel();
        /// <summary>
        /// Both strings are by-ref BSTRs that may come back altered. The short result is returned
        /// separately from them.
        /// </summary>
        [DispId(0x60030014), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern short GetGiftTIDSeqNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szTID, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szPro);
    }
}
