/*
 * Declares a managed view of an existing COM dual interface, so .NET code can call that object's
 * methods, matched by GUID and dispatch IDs.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport means no implementation lives here; the GUID must match the COM object's interface
    /// or casts to it fail.
    /// </summary>
    [ComImport, Guid("943EB395-FB9D-42C9-81D9-0A34DBE035EA"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _PccCcrdTcpAuth
    {
        [DispId(1610809355)]
        void TimerEvent();
        /// <summary>
        /// The COM side may change szProcessor and intActiveID; omitted, they default to empty and
        /// zero.
        /// </summary>
        [DispId(1610809357)]
        bool Send([In, MarshalAs(UnmanagedType.BStr)] string szMsg, [In, Out, Optional, MarshalAs(UnmanagedType.BStr), DefaultParameterValue("")] ref string szProcessor, [In, Out, Optional, DefaultParameterValue((short)0)] ref short intActiveID);
        /// <summary>
        /// Returns a VARIANT as object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610809358)]
        object TransactionComplete([MarshalAs(UnmanagedType.BStr), In, Optional] string EntireResult);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610809359)]
        object TransactionStatus([MarshalAs(UnmanagedType.BStr), In, Optional] string ErrorCode);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610809360)]
        object TransactionError([MarshalAs(UnmanagedType.BStr), In, Optional] string ErrorCode);
        [DispId(1610809362)]
        void Class_Terminate();
    }
}
