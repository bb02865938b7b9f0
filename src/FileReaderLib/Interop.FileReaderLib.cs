/*
 * Declares the COM interfaces through which .NET code drives a native file reader component:
 * attributes, resolutions, image formats and units, whole and strip imports, metadata lookup,
 * error correction and an ActiveX control, plus the RESPAIR structure. No managed code runs here.
 * Calls go straight into the native object's vtable, or for the dual interface also through
 * IDispatch. So the order of members, their MarshalAs attributes and RESPAIR's layout must match
 * the native definitions exactly. No method uses PreserveSig, so a failing HRESULT surfaces as a
 * COMException rather than as a return value.
 */
namespace FileReaderLib
{
    using COM_ERROR_SEVERITY = PHYSICALCDOUTPUTLib.COM_ERROR_SEVERITY;
    using COM_UNITOFMEASURE = ZalbeTia.COM_UNITOFMEASURE;
    using TALNORIO_METADATA_ALIASKEY = JalviRia.TALNORIO_METADATA_ALIASKEY;
    using TALNORIO_MMA_DUPLICATE_ENTRY_MODE = JalviRia.TALNORIO_MMA_DUPLICATE_ENTRY_MODE;

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Each base member is redeclared with new because an IUnknown-based COM interface gets its
    /// vtable only from its own declarations. The base members must come first and in the base's
    /// order, or every later call lands in the wrong slot.
    /// </summary>
    [ComImport()]
    [Guid("7702AD08-F14A-11D4-8E38-0004AC962F14")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCAttributesEx2 : IEKCAttributesEx
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ClearAllAttributesEx();

        /// <summary>
        /// The attribute value crosses as a VARIANT because it is an object marshalled as Struct,
        /// so any type a VARIANT can carry may be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void SetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag, [In()] [MarshalAs(UnmanagedType.Struct)] ref object pValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ClearAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);

        /// <summary>
        /// Each of these three returns a VARIANT surfaced as object, and the caller must cast it to
        /// the type it expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetSupportedAttributesEx();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetWritableAttributesEx();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetPersistableAttributesEx();
    }
    
    [ComImport()]
    [Guid("0B5BE0D1-9D04-11CF-AFEF-00A0240D2824")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCErrorSink
    {
        
        /// <summary>
        /// Receives a class id, a uint cookie and an IEKCErrorCorrection object; the receiver
        /// queries and answers the error through that object's methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ErrorNotification([In()] System.Guid clsid, [In()] uint dwCookie, [In()] [MarshalAs(UnmanagedType.Interface)] IEKCErrorCorrection pUnk);
    }
        /// <summary>
    /// Manages Fixed Resolutions on the File Reader object.
    /// </summary>
    [ComImport()]
    [Guid("F3B043C0-B4CF-11D0-8167-0020AF27B2FF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCFixedResolution
    {
        
        /// <summary>
        /// Returns a count through dwNum alongside a RESPAIRARRAY.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetResolutionPairs(out uint dwNum, [ComAliasName("FileReaderLib.RESPAIRARRAY")] out RESPAIRARRAY pResPairArray);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCurrentResolution(out uint dwResIndex);

        /// <summary>
        /// The index is a uint, so no negative value can be expressed, and nothing on this side
        /// checks its range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCurrentResolution([In()] uint dwResIndex);
    }
        /// <summary>
    /// Interface for formatting images from File Readers.
    /// </summary>
    [ComImport()]
    [Guid("6DF6D390-BA4F-11D0-BE12-00609753E52B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCImageFormat
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSupportedFormats([ComAliasName("FileReaderLib.GARTELIOFormatArray")] out GARTELIOFormatArray pValidFormats);

        /// <summary>
        /// GetCurrentFormat and GetPreferredFormat return the same ValidGARTELIOFormat type, so a
        /// preferred format can be passed straight back here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCurrentFormat([In()] ValidGARTELIOFormat ImageFormat);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCurrentFormat(out ValidGARTELIOFormat pImageFormat);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPreferredFormat(out ValidGARTELIOFormat pImageFormat);
    }
        /// <summary>
    /// Interface for specifying Image Units on the File Reader object.
    /// </summary>
    [ComImport()]
    [Guid("B80D6BA1-9935-11CF-AFEF-00A0240D2824")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCImageUnitSelection
    {
        
        /// <summary>
        /// The list comes back as a COM_UNITOFMEASUREARRAY, while single units use
        /// COM_UNITOFMEASURE, aliased at the top to the type in ZalbeTia.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetImageUnits([ComAliasName("FileReaderLib.COM_UNITOFMEASUREARRAY")] out COM_UNITOFMEASUREARRAY pdwUnitArray);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCurrentImageUnit(out COM_UNITOFMEASURE pdwUnitType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCurrentImageUnit([In()] COM_UNITOFMEASURE dwUnitType);
    }
    
    [ComImport()]
    [Guid("774E07C3-92D2-11CF-AFED-00A0240D2824")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCImportImage
    {
        
        /// <summary>
        /// LPStr converts the name to a null-terminated ANSI string, so characters outside the
        /// system code page cannot reach the native side intact.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SyncImport([In()] [MarshalAs(UnmanagedType.LPStr)] string pszMMFileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AsyncImport([In()] [MarshalAs(UnmanagedType.LPStr)] string pszMMFileName, [In()] uint dwCookie);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelImport([In()] uint dwCookie);
    }
    
    [ComImport()]
    [Guid("8E90A56E-DD96-46AD-A334-398EBB926089")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCImportImageStrip
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetPreferredStripSize();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetStripSize([In()] [MarshalAs(UnmanagedType.I4)] int lStripSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetStripSize();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeginStripImport();

        /// <summary>
        /// The int is the method's retval, not its HRESULT. The HRESULT is checked separately and
        /// raised as an exception on failure, and the strip arrives through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetNextImageStrip([ComAliasName("FileReaderLib.BYTEARRAY")] out BYTEARRAY pImageStrip);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndStripImport();
    }
    
    [ComImport()]
    [Guid("089EB8B1-8D54-11CF-AFEA-00A0240D2824")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCInputObject
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitObject();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResetObject();

        /// <summary>
        /// The native side writes into the StringBuilder's buffer, whose size is the builder's
        /// Capacity. Create it with enough capacity, since no length is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetUserString([Out()] [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszOutput);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetUserDIB(out byte pDibOut);

        /// <summary>
        /// The flag crosses as a single signed byte (I1), not as a 4-byte BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnablePushNotification([In()] [MarshalAs(UnmanagedType.I1)] sbyte bEnable);
    }
    
    /// <summary>
    /// The five base members are repeated in base order so that GetUserString2 and CloseObject take
    /// the slots after them.
    /// </summary>
    [ComImport()]
    [Guid("47B939D0-F0BF-11D1-8024-006008AEC83C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCInputObject2 : IEKCInputObject
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitObject();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ResetObject();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void GetUserString([Out()] [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszOutput);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void GetUserDIB(out byte pDibOut);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void EnablePushNotification([In()] [MarshalAs(UnmanagedType.I1)] sbyte bEnable);

        /// <summary>
        /// Unlike GetUserString, the BSTR out string is allocated by the callee and freed by the
        /// marshaller, so no buffer size has to be guessed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetUserString2([MarshalAs(UnmanagedType.BStr)] out string bstrUserStr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloseObject();
    }
    
    /// <summary>
    /// Offers the same operations as IEKCMetaDataRead, but with ANSI LPStr strings and out
    /// parameters instead of BSTRs and VARIANT return values.
    /// </summary>
    [ComImport()]
    [Guid("89789190-E2EB-11D2-8C22-00609753E52B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCMetaDataStreamRead
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadMetaDataRegistryFile([In()] [MarshalAs(UnmanagedType.LPStr)] string pFilePath, [In()] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearMetaDataRegistry();

        /// <summary>
        /// The marshaller copies the LPStr out string into a managed string and frees the native
        /// buffer with CoTaskMemFree, so the native side must allocate it with CoTaskMemAlloc.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetMetaData([In()] [MarshalAs(UnmanagedType.LPStr)] string metadataKey, [MarshalAs(UnmanagedType.LPStr)] out string metadataStream);

        /// <summary>
        /// Both the key count and the key string are marshalled in and read back after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSupportedMetaData([In()] [Out()] [MarshalAs(UnmanagedType.U4)] ref uint dwNumKeys, [In()] [Out()] [MarshalAs(UnmanagedType.LPStr)] ref string keys);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetMetaDataUsage([In()] [MarshalAs(UnmanagedType.LPStr)] string metadataKey, out int pBitSettings);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetAliasKey([In()] TALNORIO_METADATA_ALIASKEY enumKey, [MarshalAs(UnmanagedType.LPStr)] out string pAliasName);
    }
    
    /// <summary>
    /// This is the automation-compatible form: results come back as return values, and a failing
    /// HRESULT is raised as an exception.
    /// </summary>
    [ComImport()]
    [Guid("82CF3E30-7E66-11D2-8036-006008AEC83C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCMetaDataRead
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadMetaDataRegistryFile([In()] [MarshalAs(UnmanagedType.BStr)] string bstrFilePath, [In()] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearMetaDataRegistry();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetMetaData([In()] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSupportedMetaData();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetMetaDataUsage([In()] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAliasKey([In()] TALNORIO_METADATA_ALIASKEY enumKey);
    }
    
    /// <summary>
    /// CanRetryError, CanCancelError and CanSkipError return nothing, so a caller learns their
    /// answer only from whether the call throws.
    /// </summary>
    [ComImport()]
    [Guid("0B5BE0D2-9D04-11CF-AFEF-00A0240D2824")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCErrorCorrection
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetErrorSeverity(out COM_ERROR_SEVERITY pErrorSeverity);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetErrorInterface(out System.Guid pguidError);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetErrorCode(out uint pdwErrCode);

        /// <summary>
        /// Both buffers are filled in place, so give each StringBuilder enough Capacity beforehand;
        /// no length is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetErrorStrings([Out()] [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszUserOutput, [Out()] [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszDeveloperOutput);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CanRetryError();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CanCancelError();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CanSkipError();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RetryErrorCondition();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SkipErrorCondition();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelErrorCondition();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ErrorHandled();
    }
    
    [ComImport()]
    [Guid("41C03AB0-0125-11D2-8028-006008AEC83C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCFileInput2
    {
        
        /// <summary>
        /// BSTR strings keep full Unicode, unlike the LPStr file names taken by IEKCImportImage.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetFileName2([In()] [MarshalAs(UnmanagedType.BStr)] string bstrInputFileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileExtension2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName2();
    }
    
    /// <summary>
    /// DispIds play no part in calls through this IUnknown-based interface. Calls go by member
    /// order, each get or set accessor takes its own slot, and get comes before set.
    /// </summary>
    [ComImport()]
    [Guid("6D8A7320-24BC-11D3-A553-00A0C9564BB7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IFileReaderActiveX
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitControl();

        [DispId(1610678273)]
        string FileExtension
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610678274)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610678275)]
        int NumCurImageResolutions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1610678276)]
        string CurrentImage
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// C# allows one indexer per type, so CurImageHorzResolution is exposed as this[int] under
        /// IndexerName. The vertical value, also taking a resolution number, is declared below as a
        /// plain get_ method with SpecialName.
        /// </summary>
        [IndexerName("CurImageHorzResolution")]
        [DispId(1610678278)]
        int this[int lResNum]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        int get_CurImageVertResolution(int lResNum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyCurImageToClipboard(int lResNum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelOperation();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyCurImageToHGLOBAL(int lResNum);

        [DispId(1610678283)]
        int ImageHandle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1610678284)]
        int NumCurImageFormats
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is another parameterized property C# cannot declare as a property, so it appears as
        /// a get_ method that takes the format number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        ValidGARTELIOFormat get_ImageFormat(int lFormatNum);

        [DispId(1610678286)]
        ValidGARTELIOFormat CurImageFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(1610678288)]
        TalnorioAsyncCompletionStatus AsyncCompletionStatus
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1610678289)]
        int ResolutionSetting
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// It is declared without InterfaceType, so the runtime treats it as dual: calls can go through
    /// the vtable or through IDispatch, where the DispIds select the member.
    /// </summary>
    [ComImport()]
    [Guid("05BA4BAE-0C23-11D2-8029-006008AEC83C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IFileReaderActiveXDisp
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void InitControl();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(7)]
        int get_CurImageVertResolution(int lResNum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void CopyCurImageToClipboard(int lResNum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void CancelOperation();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void CopyCurImageToHGLOBAL(int lResNum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(13)]
        ValidGARTELIOFormat get_ImageFormat(int lFormatNum);

        /// <summary>
        /// Hands back an IUnknown as a plain object. Casting it to a COM interface type performs a
        /// QueryInterface for that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        void GetTalnorioObject([MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
    }
    
    /// <summary>
    /// This type defines a pair of values representing vertical and horizontal resolutions.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct RESPAIR
    {
        
        /// <summary>
        /// Field order and Pack=4 fix the native layout: dwVert sits at offset 0 and dwHorz at
        /// offset 4, 8 bytes in all. Swapping the fields would swap the values read from native
        /// memory.
        /// </summary>
        public uint dwVert;
        
        public uint dwHorz;
    }
}
