/*
 * Declares a COM-imported interface with two boolean checks on a card number, one setting a card
 * type and one testing its length; both take the number by reference as a BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [TypeLibType((short)4304)]
    [Guid("5AE7FCEE-453F-4963-B4FC-0867E28B0768")]
    [ComImport]
    public interface _PccPrivateLabel
    {
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetCardType([In][Out][MarshalAs(UnmanagedType.BStr)] ref string strCardNumber);

        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsValidLength([In][Out][MarshalAs(UnmanagedType.BStr)] ref string strCardNumber);
    }
}
