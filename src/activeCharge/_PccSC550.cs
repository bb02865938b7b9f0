/*
 * Declares a COM interface through which managed code calls an external component: initialization,
 * a serial-number read, a key-change request, request-string building, PIN entry and an
 * amount-confirmation request. The order of declarations sets the vtable slots, so members must
 * keep this sequence.
 */
using System;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("BF26CC41-B6BE-461B-8809-24FFE93F9E42")]
    [TypeLibType(4304)]
    [ComImport]
    public interface _PccSC550
    {
        [DispId(1610809367)]
        bool Initialize();

        [DispId(1610809368)]
        bool GetChipSerialNum();

        /// <summary>
        /// The result is marshaled as a VARIANT, so callers get a plain object and must check its
        /// runtime type before using it.
        /// </summary>
        [DispId(1610809369)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object KeyChangeRequest([In][Out][Optional] ref TxnMethodType mMethod);

        [DispId(1610809370)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BuildInteracReqString();

        [DispId(1610809371)]
        bool GetPin([In][Out][MarshalAs(UnmanagedType.BStr)] ref string strMsg);

        [DispId(1610809374)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConfirmAmountRequest();
    }
}
