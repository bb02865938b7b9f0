/*
 * Declares two COM interop views of one red-eye removal operation, which the runtime binds to a
 * native object. The dispatch-capable interface offers three things. It has an automatic path:
 * detect defects, then read, edit, append or remove them by index. It has a manual path: place an
 * eye center, then inspect the manual defects. It also has a byte-array save and restore. The
 * second interface reaches the same object through its vtable, with the shared output queries and
 * the manual path. All state lives in the native object.
 */
namespace JalviRia
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 4160 combines the dual and dispatchable flags, and DispId 0 on ControlName
    /// matches DefaultMember, so a late-bound read of the object's default value calls ControlName.
    /// </summary>
    [ComImport, TypeLibType((short) 4160), Guid("96E69A38-4DEE-11D4-820D-0020AF27B2FF"), DefaultMember("ControlName")]
    public interface IImxAdvRedEyeRemovalOperationDisp : IImxTransformDisp
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ControlName();
        [DispId(0x3f4)]
        bool StatusOK();
        [DispId(0x3f6)]
        void DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);
        [DispId(0x3f8)]
        void SetCaching([In] int OutIdx, [In] bool CachingEnabled);
        [DispId(0x3f9)]
        bool GetCaching([In] int OutIdx);
        [DispId(0x3fa)]
        ImxColorSpace GetColorSpace([In] int OutIdx);
        [DispId(0x3fb)]
        ImxSpatialUnit GetUnit([In] int OutIdx);
        [DispId(0x3fc)]
        double GetWidth([In] int OutIdx);
        [DispId(0x3fd)]
        double GetHeight([In] int OutIdx);
        [DispId(0x3fe)]
        int GetNumResolutions([In] int OutIdx);
        [DispId(0x3ff)]
        int GetHorzResolution([In] int OutIdx, [In] int ResIdx);
        [DispId(0x400)]
        int GetVertResolution([In] int OutIdx, [In] int ResIdx);
        [DispId(0x405)]
        void LoadMetaDataRegistryFile([MarshalAs(UnmanagedType.BStr), In] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
        [DispId(0x406)]
        void ClearMetaDataRegistry();
        /// <summary>
        /// The value comes back as a VARIANT surfaced as object, so callers must check its runtime
        /// type before casting.
        /// </summary>
        [DispId(0x407)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetMetaData([MarshalAs(UnmanagedType.BStr), In] string bstrMetadataKey);
        [DispId(0x408)]
        int GetMetaDataUsage([MarshalAs(UnmanagedType.BStr), In] string bstrMetadataKey);
        /// <summary>
        /// The per-defect accessors below take an int index, but GetDefectLocation takes a short,
        /// so an index passed there must fit in 16 bits (at most 32767).
        /// </summary>
        [DispId(3)]
        int DetectDefects();
        /// <summary>
        /// Centers and sizes travel as 16-bit shorts, while the color, skin, eye-distance and level
        /// fields travel as doubles, so a coordinate such as 40000 overflows before it reaches the
        /// native side.
        /// </summary>
        [DispId(4)]
        short GetDefectXCenter([In] int defectIndex);
        [DispId(5)]
        void SetDefectXCenter([In] int defectIndex, [In] short XCenter);
        [DispId(6)]
        short GetDefectYCenter([In] int defectIndex);
        [DispId(7)]
        void SetDefectYCenter([In] int defectIndex, [In] short YCenter);
        [DispId(8)]
        short GetDefectXSize([In] int defectIndex);
        [DispId(9)]
        void SetDefectXSize([In] int defectIndex, [In] short XSize);
        [DispId(10)]
        short GetDefectYSize([In] int defectIndex);
        [DispId(11)]
        void SetDefectYSize([In] int defectIndex, [In] short YSize);
        [DispId(12)]
        double GetDefectLuminance([In] int defectIndex);
        [DispId(13)]
        void SetDefectLuminance([In] int defectIndex, [In] double Luminance);
        [DispId(14)]
        double GetDefectHue([In] int defectIndex);
        [DispId(15)]
        void SetDefectHue([In] int defectIndex, [In] double Hue);
        [DispId(0x10)]
        double GetDefectSaturation([In] int defectIndex);
        [DispId(0x11)]
        void SetDefectSaturation([In] int defectIndex, [In] double Saturation);
        [DispId(0x12)]
        double GetDefectSkinLuminance([In] int defectIndex);
        [DispId(0x13)]
        void SetDefectSkinLuminance([In] int defectIndex, [In] double Luminance);
        [DispId(20)]
        double GetDefectSkinHue([In] int defectIndex);
        [DispId(0x15)]
        void SetDefectSkinHue([In] int defectIndex, [In] double Hue);
        [DispId(0x16)]
        double GetDefectSkinSaturation([In] int defectIndex);
        [DispId(0x17)]
        void SetDefectSkinSaturation([In] int defectIndex, [In] double Saturation);
        [DispId(0x18)]
        double GetDefectInterEyeDistance([In] int defectIndex);
        [DispId(0x19)]
        void SetDefectInterEyeDistance([In] int defectIndex, [In] double InterEyeDistance);
        [DispId(0x1a)]
        double GetDefectCorrectionLevel([In] int defectIndex);
        [DispId(0x1b)]
        void SetDefectCorrectionLevel([In] int defectIndex, [In] double Level);
        [DispId(0x1d)]
        void RemoveDefectFromList([In] int defectIndex);
        /// <summary>
        /// The twelve arguments follow the order of the per-field setters above, from XCenter
        /// through Level, so one call supplies a whole defect instead of a separate setter call per
        /// field.
        /// </summary>
        [DispId(30)]
        void AppendDefectToList([In] short XCenter, [In] short YCenter, [In] short XSize, [In] short YSize, [In] double Luminance, [In] double Hue, [In] double Saturation, [In] double SkinLuminance, [In] double SkinHue, [In] double SkinSaturation, [In] double InterEyeDistance, [In] double Level);
        [DispId(0x21)]
        void ClearDefectList();
        [DispId(0x23)]
        void DetectDefectsAsync([MarshalAs(UnmanagedType.IUnknown), In] object pCB);
        /// <summary>
        /// The manual members return nothing and report values through out parameters, and this eye
        /// center is a pair of doubles, unlike the short centers of listed defects.
        /// </summary>
        [DispId(0x24)]
        void SetManualEyeCenter([In] double XCenter, [In] double YCenter);
        [DispId(0x25)]
        void GetManualEyeCenter(out double pXCenter, out double pYCenter);
        [DispId(0x26)]
        void SetManualCorrectionLevel([In] double correctionLevel);
        [DispId(0x27)]
        void GetManualCorrectionLevel(out double pCorrectionLevel);
        [DispId(40)]
        void AcceptManualEyeCenter();
        [DispId(0x29)]
        void ClearManualEyeCenter();
        [DispId(0x2a)]
        void ClearManualDefectList();
        [DispId(0x2b)]
        void GetManualEyeRegion(out double pXOrigin, out double pYOrigin, out double pWidth, out double pHeight);
        /// <summary>
        /// The count comes back as a short, matching the short index that RemoveManualDefect takes.
        /// </summary>
        [DispId(0x2c)]
        void GetManualDefectCount(out short pManualDefectCount);
        [DispId(0x2d)]
        void RemoveManualDefect([In] short manualDefectIndex);
        [DispId(0x2f)]
        void ResetControl();
        [DispId(0x30)]
        void GetDefectLocation([In] short defectIndex, out double pXCenter, out double pYCenter);
        /// <summary>
        /// UnmanagedType.Struct marshals the argument as a VARIANT, and the object produced here is
        /// the form BytearrayToVectors accepts, giving a save and restore pair.
        /// </summary>
        [DispId(0x31)]
        void VectorsToBytearray([MarshalAs(UnmanagedType.Struct)] out object pVarPersistBytes);
        [DispId(50)]
        void BytearrayToVectors([MarshalAs(UnmanagedType.Struct), In] object varPersistBytes);
    }

    /// <summary>
    /// InterfaceType 1 makes this an IUnknown-based vtable interface, so calls bind by slot
    /// position. Reordering or removing a member shifts every later call onto the wrong native
    /// entry.
    /// </summary>
    [ComImport, Guid("E5967C8D-72F5-408D-8694-AE8371A7CF98"), InterfaceType(1), TypeLibType(0x100)]
    public interface IImxAdvRedEyeRemovalOperationManual : IImxTransform
    {
        /// <summary>
        /// A ComImport interface does not inherit its base's vtable slots, so members shared with
        /// the base are declared again here, ahead of the manual ones.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string ControlName();
        /// <summary>
        /// Each property takes two slots, getter first and then setter, placed among the methods
        /// exactly where it is declared.
        /// </summary>
        [DispId(0x60010001)]
        string ImageSource { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        bool StatusOK();
        [DispId(0x60010004)]
        string Label { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        void DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);
        [DispId(0x60010007)]
        bool Caching { get; [param: In] set; }
        void SetCaching([In] int OutIdx, [In] bool CachingEnabled);
        bool GetCaching([In] int OutIdx);
        ImxColorSpace GetColorSpace([In] int OutIdx);
        ImxSpatialUnit GetUnit([In] int OutIdx);
        double GetWidth([In] int OutIdx);
        double GetHeight([In] int OutIdx);
        int GetNumResolutions([In] int OutIdx);
        int GetHorzResolution([In] int OutIdx, [In] int ResIdx);
        int GetVertResolution([In] int OutIdx, [In] int ResIdx);
        /// <summary>
        /// The manual members repeat the dispatch interface's signatures without DispIds, because
        /// this interface binds them by position.
        /// </summary>
        void SetManualEyeCenter([In] double XCenter, [In] double YCenter);
        void GetManualEyeCenter(out double pXCenter, out double pYCenter);
        void SetManualCorrectionLevel([In] double correctionLevel);
        void GetManualCorrectionLevel(out double pCorrectionLevel);
        void AcceptManualEyeCenter();
        void ClearManualEyeCenter();
        void ClearManualDefectList();
        void GetManualEyeRegion(out double pXOrigin, out double pYOrigin, out double pWidth, out double pHeight);
        void GetManualDefectCount(out short pManualDefectCount);
        void RemoveManualDefect([In] short manualDefectIndex);
    }
}
