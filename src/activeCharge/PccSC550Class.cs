/*
 * Exposes a registered COM class to .NET. The runtime creates the object from the CLSID in the
 * Guid attribute, and every extern method forwards to that COM object by its DispId, so no logic
 * runs in managed code. Constructing the class throws a COMException if the class is not
 * registered.
 */
namespace activeCharge
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("8AE2E40F-9B75-4719-8E64-05B59B4B9756"), ClassInterface((short) 0), TypeLibType((short) 2)]
    public class PccSC550Class : _PccSC550, PccSC550
    {
        [DispId(0x60030017), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Initialize();
        [DispId(0x60030018), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetChipSerialNum();
        /// <summary>
        /// UnmanagedType.Struct on an object return means the result arrives as a VARIANT. mMethod
        /// is marshalled both in and out, so the caller's value may be replaced when the call
        /// returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030019), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object KeyChangeRequest([Out, Optional, In] ref TxnMethodType mMethod);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003001a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string BuildInteracReqString();
        [DispId(0x6003001b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetPin([Out, In, MarshalAs(UnmanagedType.BStr)] ref string strMsg);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003001e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string ConfirmAmountRequest();
    }
}
