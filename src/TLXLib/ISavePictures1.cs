/*
 * Declares a second COM dual interface with its own GUID, holding an expanded strip query and a
 * setter for one strip value. Its dispatch ids restart at 1 because each interface has its own
 * dispatch id space.
 */
namespace TLXLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [TypeLibType((short) 0x1040)]
    [Guid("EE563E47-7A48-49F4-A5C6-33734C6D01F5")]
    public interface ISavePictures1
    {
        /// <summary>
        /// Keeps the exact parameter order of ISavePictures.GetStripInfo and adds one trailing ref
        /// int, so the positions must stay aligned with the native signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void GetStripInfo1([In] int iStripIndex, [In, Out] ref int piRollIndex, [In, Out] ref int pbIsStrip, [In, Out] ref int piFilmColor, [In, Out] ref int piFilmFormat, [In, Out] ref int plHeightHR, [In, Out] ref int plLengthHR, [In, Out] ref int plHeightLR, [In, Out] ref int plLengthLR, [In, Out] ref int piScanWarnings, [In, Out] ref int piFilmProduct, [In, Out] ref int piFilmSpecifier, [In, Out] ref int pi24mmFilmId, [In, Out] ref int piDmin_R, [In, Out] ref int piDmin_G, [In, Out] ref int piDmin_B, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string pbstrRollId, [In, Out] ref int piCartridgeHandOfLoad);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Put24mmFilmId([In] int iStripIndex, [In] int i24mmFilmId);
    }
}
