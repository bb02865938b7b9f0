/*
 * Declares a COM-imported dual interface through which managed code operates a native object that
 * keeps rolls, strips and pictures in a scan group and a save group. Every call goes through
 * runtime COM interop. Each method returns void, so results come back only through ref parameters,
 * and a failing HRESULT is raised as a .NET exception because no PreserveSig is applied. Each
 * method is reached by its vtable slot, which is fixed by declaration order, and by its dispatch
 * id, which runs from 1 to 38 in that same order.
 */
namespace TLXLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface identifier used when the native object is queried, so it must
    /// match the native interface exactly; the flag value 0x1040 combines the dual and dispatchable
    /// type-library flags.
    /// </summary>
    [Guid("17219B13-F1D9-47F7-99EB-58457B0B8097")]
    [TypeLibType((short) 0x1040)]
    [ComImport]
    public interface ISavePictures
    {
        /// <summary>
        /// An In, Out ref int is blittable, so the native side writes straight into the caller's
        /// variable; C# also requires that variable to be assigned before the call.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetRollCountScanGroup([In, Out] ref int piRollCount);
        /// <summary>
        /// Takes one roll index as input and fills three counts for that roll.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPictureCountScanGroup([In] int iRollIndex, [In, Out] ref int piStripCount, [In, Out] ref int piPictureCount, [In, Out] ref int piScanWarnings);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void MoveOldestRollToSaveGroup();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void DeleteRollInScanGroup([In] int iRollIndex);
        /// <summary>
        /// Takes no index and reports five counts for the whole save group in one call.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPictureCountSaveGroup([In, Out] ref int piRollCount, [In, Out] ref int piStripCount, [In, Out] ref int piPictureCount, [In, Out] ref int piPictureSelectedCount, [In, Out] ref int piPictureHiddenCount);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void ReleaseSaveGroup();
        /// <summary>
        /// Only the file name crosses as a BSTR; every other option is a plain int, and the
        /// interface applies no range checks to any of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void SaveToDisk([In] int iIndex, [MarshalAs(UnmanagedType.BStr), In] string bstrFileName, [In] int iSaveControl, [In] int iBoundingWidth, [In] int iBoundingHeight, [In] int iRotation, [In] int iScalingMethod, [In] int iFileFormat, [In] int iCompression, [In] int iDpi, [In] int iColorBits);
        /// <summary>
        /// The start address and the length are declared as ints, so the marshaler passes them as
        /// plain numbers and neither pins nor copies any memory for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void ClientMemoryBufferAdd([In] int i_pByteStartPointer, [In] int iByteCount);
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClientMemoryBufferDismissAll();
        /// <summary>
        /// Unlike SaveToDisk, it takes no file name, compression, dpi or color-bit arguments. The
        /// flag is declared as int rather than bool, so no bool conversion is applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void SaveToClientMemory([In] int iIndex, [In] int iSaveControl, [In] int iBoundingWidth, [In] int iBoundingHeight, [In] int iRotation, [In] int iScalingMethod, [In] int iFileFormatSaveToMemory, [In] int bUseWorkerThread);
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCancel();
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InsertPicture([In] int iIndex, [In] int iStripIndex, [In] int lLeftHR, [In] int lTopHR, [In] int lRightHR, [In] int lBottomHR);
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeletePicture([In] int iIndex);
        /// <summary>
        /// The directory is marshaled as a BSTR in both directions: the caller's string is sent,
        /// and the variable is replaced by a new managed string built from the BSTR the callee
        /// leaves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void GetSaveInfo([In, Out] ref int piDefaultFilmProduct, [In, Out] ref int piDefaultFilmSpecifier, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrDefaultDirectory);
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutSaveInfo([In] int iDefaultFilmProduct, [In] int iDefaultFilmSpecifier, [In, MarshalAs(UnmanagedType.BStr)] string bstrDefaultDirectory);
        /// <summary>
        /// Fills sixteen values for one strip, one of them a BSTR, by position. Reordering or
        /// dropping any parameter would misalign every later argument against the native signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x10)]
        void GetStripInfo([In] int iStripIndex, [In, Out] ref int piRollIndex, [In, Out] ref int pbIsStrip, [In, Out] ref int piFilmColor, [In, Out] ref int piFilmFormat, [In, Out] ref int plHeightHR, [In, Out] ref int plLengthHR, [In, Out] ref int plHeightLR, [In, Out] ref int plLengthLR, [In, Out] ref int piScanWarnings, [In, Out] ref int piFilmProduct, [In, Out] ref int piFilmSpecifier, [In, Out] ref int pi24mmFilmId, [In, Out] ref int piDmin_R, [In, Out] ref int piDmin_G, [In, Out] ref int piDmin_B, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrRollId);
        /// <summary>
        /// Three address-and-length pairs go across as plain ints, like ClientMemoryBufferAdd, so
        /// the marshaler does no buffer handling for them.
        /// </summary>
        [DispId(0x11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetStripInfoAid([In] int iStripIndex, [In] int i_pByteStartPointerHeader, [In] int iByteCountHeader, [In] int i_pByteStartPointerMag, [In] int iByteCountMag, [In] int i_pByteStartPointerOptical, [In] int iByteCountOptical);
        /// <summary>
        /// Returns twelve picture fields, three of them BSTRs. GetPictureInfo1 and GetPictureInfo2
        /// sit in separate vtable slots and dispatch ids, not as overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x12)]
        void GetPictureInfo([In] int iIndex, [In, Out] ref int piRollIndexFromStrip, [In, Out] ref int piStripIndexFromStrip, [In, Out] ref int piFilmProductFromStrip, [In, Out] ref int piFilmSpecifierFromStrip, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrFrameName, [In, Out] ref int piFrameNumber, [In, Out] ref int piPrintAspectRatio, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrFileName, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrDirectory, [In, Out] ref int piRotation, [In, Out] ref int piSelectedHidden);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x13)]
        void PutPictureInfo([In] int iIndex, [In] int iFrameNumber, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName, [In, MarshalAs(UnmanagedType.BStr)] string bstrDirectory, [In] int iRotation, [In] int iSelectedHidden);
        /// <summary>
        /// Returns the frame name, frame number, file name and directory, a subset of what
        /// GetPictureInfo gives, under dispatch id 20.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void GetPictureInfo1([In] int iIndex, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrFrameName, [In, Out] ref int piFrameNumber, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrFileName, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrDirectory);
        [DispId(0x15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureInfo1([In] int iIndex, [In] int iFrameNumber, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName, [In, MarshalAs(UnmanagedType.BStr)] string bstrDirectory);
        /// <summary>
        /// Returns the date as separate year, month and day ints, plus seconds after midnight,
        /// alongside the other fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x16)]
        void GetPictureInfo2([In] int iIndex, [In, Out] ref int piMagneticDataStatus, [In, Out] ref int piPrintAspectRatio, [MarshalAs(UnmanagedType.BStr), In, Out] ref string pbstrTitleOrImportFileName, [In, Out] ref int piYear, [In, Out] ref int piMonth, [In, Out] ref int piDayOfMonth, [In, Out] ref int piSecondsAfterMidnight);
        /// <summary>
        /// Mixes ref outputs with address and length pairs passed as plain ints, in the positions
        /// the native signature expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x17)]
        void GetPictureInfoAid([In] int iIndex, [In, Out] ref int piFrameNumberAid, [In, Out] ref int piMagneticDataStatus, [In] int i_pByteStartPointerMag, [In] int iByteCountMag, [In] int i_pByteStartPointerOptical, [In] int iByteCountOptical);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x18)]
        void GetPictureRotation([In] int iIndex, [In, Out] ref int piRotation);
        [DispId(0x19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureRotation([In] int iIndex, [In] int iRotation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1a)]
        void GetPictureSelection([In] int iIndex, [In, Out] ref int piSelectedHidden);
        /// <summary>
        /// bSkipHidden is an int, not a bool, so the value goes across unchanged as a 32-bit
        /// integer.
        /// </summary>
        [DispId(0x1b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureSelection([In] int iIndex, [In] int iSelectedHidden, [In] int bSkipHidden);
        [DispId(0x1c)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPictureFramingInfo([In] int iIndex, [In, Out] ref int piFramingRisk, [In, Out] ref int plLeftHR, [In, Out] ref int plTopHR, [In, Out] ref int plRightHR, [In, Out] ref int plBottomHR);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1d)]
        void GetPictureFramingUserInfo([In] int iIndex, [In, Out] ref int plLeftHR, [In, Out] ref int plTopHR, [In, Out] ref int plRightHR, [In, Out] ref int plBottomHR);
        /// <summary>
        /// Has the same shape as GetPictureFramingUserInfo but uses the LR-suffixed outputs and its
        /// own dispatch id, 30.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPictureFramingUserInfoLowRes([In] int iIndex, [In, Out] ref int plLeftLR, [In, Out] ref int plTopLR, [In, Out] ref int plRightLR, [In, Out] ref int plBottomLR);
        [DispId(0x1f)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureFramingUserInfo([In] int iIndex, [In] int lLeftHR, [In] int lTopHR, [In] int lRightHR, [In] int lBottomHR);
        [DispId(0x20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPictureColorSettings([In] int iIndex, [In, Out] ref int piRed, [In, Out] ref int piGreen, [In, Out] ref int piBlue, [In, Out] ref int piBrightness, [In, Out] ref int piContrast, [In, Out] ref int piSharpness);
        /// <summary>
        /// The method declared below it has an identical parameter list. Because only slot position
        /// tells the two apart, swapping their declarations would swap which native method each
        /// name calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x21)]
        void PutPictureColorSettings([In] int iIndex, [In] int iRed, [In] int iGreen, [In] int iBlue, [In] int iBrightness, [In] int iContrast, [In] int iSharpness);
        [DispId(0x22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureColorSettingsDifferential([In] int iIndex, [In] int iRed, [In] int iGreen, [In] int iBlue, [In] int iBrightness, [In] int iContrast, [In] int iSharpness);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x23)]
        void GetPictureLightingDirection([In] int iIndex, [In, Out] ref int piPictureLightingDirection);
        [DispId(0x24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureLightingDirection([In] int iIndex, [In] int iPictureLightingDirection);
        /// <summary>
        /// Returns one int setting plus four coordinates. PutPictureRedEyeSettings, the last
        /// member, takes the same values in the same order.
        /// </summary>
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPictureRedEyeSettings([In] int iIndex, [In, Out] ref int piRedEye, [In, Out] ref int plLeftHR, [In, Out] ref int plTopHR, [In, Out] ref int plRightHR, [In, Out] ref int plBottomHR);
        [DispId(0x26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutPictureRedEyeSettings([In] int iIndex, [In] int iRedEye, [In] int lLeftHR, [In] int lTopHR, [In] int lRightHR, [In] int lBottomHR);
    }
}
