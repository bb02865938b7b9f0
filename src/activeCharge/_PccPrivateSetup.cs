/*
 * Declares a COM-imported interface for a setup object that can be shown, saved and loaded and can
 * create its file. It also answers a merchant-number check and an index lookup keyed by processor
 * terminal ID and merchant number. Strings pass as in/out BSTRs, so the object may change the
 * caller's variables.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [TypeLibType((short)4304)]
    [Guid("4AF32338-8A16-4DF3-8AA7-B1F2D750D7A6")]
    [ComImport]
    public interface _PccPrivateSetup
    {
        /// <summary>
        /// Modal is optional and passed by reference as a 16-bit short.
        /// </summary>
        [DispId(1610809364)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([In][Out][Optional] ref short Modal);

        [DispId(1610809365)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();

        [DispId(1610809366)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();

        [DispId(1610809369)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsCitiSetup([In][Out][MarshalAs(UnmanagedType.BStr)] ref string MerchantNumber);

        [DispId(1610809372)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreatePrivateFile();

        /// <summary>
        /// The index comes back as a short, so callers receive a 16-bit value.
        /// </summary>
        [DispId(1610809374)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short ReturnPrivateAssociatedIndex(
            [In][Out][MarshalAs(UnmanagedType.BStr)] ref string strPrivateProcessorTID,
            [In][Out][MarshalAs(UnmanagedType.BStr)] ref string strPrivateMerchantNumber);
    }
}
