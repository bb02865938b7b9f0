/*
 * Exposes a COM file reader to managed code as a class with no fields, every member of which is
 * extern, so each call passes through the runtime to the COM object. Many operations come in two
 * forms: one taking single-byte LPStr strings and one, usually suffixed 2, taking BSTRs. Explicit
 * interface twins give calls made through IFileReaderActiveX, IEKCImportImage2, IEKCInputObject2,
 * IEKCMetaDataStreamRead and IEKCAttributesEx2 their own declarations. Member groups cover naming
 * the input file, choosing resolution, format and unit, importing the image whole or in strips,
 * and reading metadata and attributes. Getters that fill the structs from the events file hand
 * back raw native pointers.
 */
namespace FileReaderLib
{
    using COM_ERROR_SEVERITY = PHYSICALCDOUTPUTLib.COM_ERROR_SEVERITY;
    using COM_UNITOFMEASURE = ZalbeTia.COM_UNITOFMEASURE;
    using TALNORIO_METADATA_ALIASKEY = JalviRia.TALNORIO_METADATA_ALIASKEY;
    using TALNORIO_MMA_DUPLICATE_ENTRY_MODE = JalviRia.TALNORIO_MMA_DUPLICATE_ENTRY_MODE;

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("05BA4BAB-0C23-11D2-8029-006008AEC83C")]
    [ComSourceInterfacesAttribute("FileReaderLib._FileReaderEvents\0FileReaderLib.IEKCErrorSink\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public partial class FileReaderClass : IFileReaderActiveXDisp, FileReader, _FileReaderEvents_Event, IFileReaderActiveX, IEKCFileInput, IEKCFileInput2, IEKCFixedResolution, IEKCImageFormat, IEKCImageUnitSelection, IEKCImportImage, IEKCImportImage2, IEKCInputObject, IEKCInputObject2, IEKCMetaDataRead, IEKCMetaDataStreamRead, IEKCAccessTalnorioObject, IEKCAttributesEx, IEKCAttributesEx2, IEKCImportImageStrip, IEKCErrorSink_Event
    {
        
        /// <summary>
        /// InitControl is also declared as an explicit IFileReaderActiveX member below, and a call
        /// made through that interface binds to the explicit declaration.
        /// </summary>
        [DispIdAttribute(1)]
        public virtual extern void InitControl();
        
        /// <summary>
        /// SpecialName marks an indexed-property getter that C# code calls as a method; lResNum
        /// selects which resolution to query.
        /// </summary>
        [SpecialNameAttribute()]
        [DispIdAttribute(7)]
        public virtual extern int get_CurImageVertResolution(int lResNum);
        
        [DispIdAttribute(8)]
        public virtual extern void CopyCurImageToClipboard(int lResNum);
        
        [DispIdAttribute(9)]
        public virtual extern void CancelOperation();
        
        [DispIdAttribute(10)]
        public virtual extern void CopyCurImageToHGLOBAL(int lResNum);
        
        /// <summary>
        /// The server's integer is converted to ValidGARTELIOFormat without a check, so a code with
        /// no member comes back as an unnamed value.
        /// </summary>
        [SpecialNameAttribute()]
        [DispIdAttribute(13)]
        public virtual extern ValidGARTELIOFormat get_ImageFormat(int lFormatNum);
        
        /// <summary>
        /// One of two GetTalnorioObject overloads: this one returns the object through an out
        /// IUnknown parameter, while the other returns it directly.
        /// </summary>
        [DispIdAttribute(17)]
        public virtual extern void GetTalnorioObject([MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
        
        extern void IFileReaderActiveX.InitControl();
        
        /// <summary>
        /// The string is returned as a BSTR, which the marshaller converts to a .NET string and
        /// frees.
        /// </summary>
        extern string IFileReaderActiveX.FileExtension
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IFileReaderActiveX.Description
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern int IFileReaderActiveX.NumCurImageResolutions
        {
            get;
        }
        
        /// <summary>
        /// The one string property in this group with a setter; the value crosses as a BSTR both
        /// ways.
        /// </summary>
        extern string IFileReaderActiveX.CurrentImage
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// An indexer form keyed by lResNum, readable only.
        /// </summary>
        extern int IFileReaderActiveX.this[int lResNum]
        {
            get;
        }
        
        extern void IFileReaderActiveX.CopyCurImageToClipboard(int lResNum);
        
        extern void IFileReaderActiveX.CancelOperation();
        
        extern void IFileReaderActiveX.CopyCurImageToHGLOBAL(int lResNum);
        
        extern int IFileReaderActiveX.ImageHandle
        {
            get;
        }
        
        extern int IFileReaderActiveX.NumCurImageFormats
        {
            get;
        }
        
        /// <summary>
        /// CurImageFormat and ResolutionSetting are the only non-string properties here that can be
        /// written as well as read.
        /// </summary>
        extern ValidGARTELIOFormat IFileReaderActiveX.CurImageFormat
        {
            get;
            [param: In()]
            set;
        }
        
        extern TalnorioAsyncCompletionStatus IFileReaderActiveX.AsyncCompletionStatus
        {
            get;
        }
        
        extern int IFileReaderActiveX.ResolutionSetting
        {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// LPStr converts the .NET string to the system ANSI code page, so characters it cannot
        /// hold are replaced. SetFileName2 below passes a BSTR and keeps the full UTF-16 text.
        /// </summary>
        public virtual extern void SetFileName([In()] [MarshalAs(UnmanagedType.LPStr)] string pszInputFileName);
        
        /// <summary>
        /// The marshaller gives the server a buffer sized from the StringBuilder's capacity, so set
        /// enough capacity before the call for the extension to fit.
        /// </summary>
        public virtual extern void GetFileExtension([Out()] [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszFileExt);
        
        public virtual extern void SetFileName2([In()] [MarshalAs(UnmanagedType.BStr)] string bstrInputFileName);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFileExtension2();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFileName2();
        
        /// <summary>
        /// Count and array come back together, but the array holds only a pointer and length
        /// fields, so the resolution pairs must be read from native memory.
        /// </summary>
        public virtual extern void GetResolutionPairs(out uint dwNum, [ComAliasNameAttribute("FileReaderLib.RESPAIRARRAY")] out RESPAIRARRAY pResPairArray);
        
        /// <summary>
        /// Resolution is chosen here by a uint index, unlike the int lResNum used by the
        /// ActiveX-style members above.
        /// </summary>
        public virtual extern void GetCurrentResolution(out uint dwResIndex);
        
        public virtual extern void SetCurrentResolution([In()] uint dwResIndex);
        
        public virtual extern void GetSupportedFormats([ComAliasNameAttribute("FileReaderLib.GARTELIOFormatArray")] out GARTELIOFormatArray pValidFormats);
        
        public virtual extern void SetCurrentFormat([In()] ValidGARTELIOFormat ImageFormat);
        
        public virtual extern void GetCurrentFormat(out ValidGARTELIOFormat pImageFormat);
        
        public virtual extern void GetPreferredFormat(out ValidGARTELIOFormat pImageFormat);
        
        public virtual extern void GetImageUnits([ComAliasNameAttribute("FileReaderLib.COM_UNITOFMEASUREARRAY")] out COM_UNITOFMEASUREARRAY pdwUnitArray);
        
        public virtual extern void GetCurrentImageUnit(out COM_UNITOFMEASURE pdwUnitType);
        
        public virtual extern void SetCurrentImageUnit([In()] COM_UNITOFMEASURE dwUnitType);
        
        /// <summary>
        /// SyncImport and AsyncImport take the file name as LPStr. AsyncImport also takes a uint
        /// cookie, the same parameter CancelImport takes.
        /// </summary>
        public virtual extern void SyncImport([In()] [MarshalAs(UnmanagedType.LPStr)] string pszMMFileName);
        
        public virtual extern void AsyncImport([In()] [MarshalAs(UnmanagedType.LPStr)] string pszMMFileName, [In()] uint dwCookie);
        
        public virtual extern void CancelImport([In()] uint dwCookie);
        
        /// <summary>
        /// Explicit IEKCImportImage2 versions of the three import calls, also with LPStr names; a
        /// call through that interface binds here rather than to the public methods.
        /// </summary>
        extern void IEKCImportImage2.SyncImport([In()] [MarshalAs(UnmanagedType.LPStr)] string pszMMFileName);
        
        extern void IEKCImportImage2.AsyncImport([In()] [MarshalAs(UnmanagedType.LPStr)] string pszMMFileName, [In()] uint dwCookie);
        
        extern void IEKCImportImage2.CancelImport([In()] uint dwCookie);
        
        /// <summary>
        /// BSTR forms of SyncImport and AsyncImport, which keep the full UTF-16 file name.
        /// </summary>
        public virtual extern void SyncImport2([In()] [MarshalAs(UnmanagedType.BStr)] string bstrMMFileName);
        
        public virtual extern void AsyncImport2([In()] [MarshalAs(UnmanagedType.BStr)] string bstrMMFileName, [In()] uint dwCookie);
        
        public virtual extern void InitObject();
        
        public virtual extern void ResetObject();
        
        public virtual extern void GetUserString([Out()] [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszOutput);
        
        public virtual extern void GetUserDIB(out byte pDibOut);
        
        /// <summary>
        /// The enable flag crosses as one signed byte, not as a .NET bool.
        /// </summary>
        public virtual extern void EnablePushNotification([In()] sbyte bEnable);
        
        extern void IEKCInputObject2.InitObject();
        
        extern void IEKCInputObject2.ResetObject();
        
        extern void IEKCInputObject2.GetUserString([Out()] [MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszOutput);
        
        extern void IEKCInputObject2.GetUserDIB(out byte pDibOut);
        
        extern void IEKCInputObject2.EnablePushNotification([In()] sbyte bEnable);
        
        /// <summary>
        /// BSTR counterpart of GetUserString; the text comes back through an out string, so no
        /// buffer needs sizing first.
        /// </summary>
        public virtual extern void GetUserString2([MarshalAs(UnmanagedType.BStr)] out string  bstrUserStr);
        
        public virtual extern void CloseObject();
        
        /// <summary>
        /// enumMode, of the aliased duplicate-entry enum type, goes to the server with the file
        /// path. The path here is a BSTR, while the explicit IEKCMetaDataStreamRead version below
        /// takes LPStr.
        /// </summary>
        public virtual extern void LoadMetaDataRegistryFile([In()] [MarshalAs(UnmanagedType.BStr)] string bstrFilePath, [In()] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
        
        public virtual extern void ClearMetaDataRegistry();
        
        /// <summary>
        /// Looks up one key and returns a VARIANT; the LPStr overload further down returns its
        /// result through an out string instead.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetMetaData([In()] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetSupportedMetaData();
        
        public virtual extern int GetMetaDataUsage([In()] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAliasKey([In()] TALNORIO_METADATA_ALIASKEY enumKey);
        
        extern void IEKCMetaDataStreamRead.LoadMetaDataRegistryFile([In()] [MarshalAs(UnmanagedType.LPStr)] string pFilePath, [In()] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
        
        extern void IEKCMetaDataStreamRead.ClearMetaDataRegistry();
        
        public virtual extern void GetMetaData([In()] [MarshalAs(UnmanagedType.LPStr)] string metadataKey, [MarshalAs(UnmanagedType.LPStr)] out string metadataStream);
        
        /// <summary>
        /// Both arguments are ref and marshalled in and out, so the count and the LPStr keys go to
        /// the server and come back replaced, each string converted to and from ANSI.
        /// </summary>
        public virtual extern void GetSupportedMetaData([In()] [Out()] ref uint dwNumKeys, [In(), Out()] [MarshalAs(UnmanagedType.LPStr)] ref string  keys);
        
        public virtual extern void GetMetaDataUsage([In()] [MarshalAs(UnmanagedType.LPStr)] string metadataKey, out int pBitSettings);
        
        public virtual extern void GetAliasKey([In()] TALNORIO_METADATA_ALIASKEY enumKey, [MarshalAs(UnmanagedType.LPStr)] out string pAliasName);
        
        /// <summary>
        /// Matches the declaration in IEKCAccessTalnorioObject, returning the object directly
        /// rather than through an out parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetTalnorioObject();
        
        public virtual extern void ClearAllAttributesEx();
        
        /// <summary>
        /// pValue is a VARIANT passed by ref, so the server receives the caller's value and may
        /// write a different one back into the variable.
        /// </summary>
        public virtual extern void SetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag, [In()] [MarshalAs(UnmanagedType.Struct)] ref object pValue);
        
        public virtual extern void ClearAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetSupportedAttributesEx();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetWritableAttributesEx();
        
        extern void IEKCAttributesEx2.ClearAllAttributesEx();
        
        extern void IEKCAttributesEx2.SetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag, [In()] [MarshalAs(UnmanagedType.Struct)] ref object pValue);
        
        extern void IEKCAttributesEx2.ClearAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCAttributesEx2.GetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCAttributesEx2.GetSupportedAttributesEx();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCAttributesEx2.GetWritableAttributesEx();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetPersistableAttributesEx();
        
        /// <summary>
        /// GetPreferredStripSize, SetStripSize and GetStripSize let the strip size be read as the
        /// server suggests, chosen, and read back.
        /// </summary>
        public virtual extern int GetPreferredStripSize();
        
        public virtual extern void SetStripSize([In()] int lStripSize);
        
        public virtual extern int GetStripSize();
        
        public virtual extern void BeginStripImport();
        
        /// <summary>
        /// Each strip arrives as a BYTEARRAY holding a length and a native pointer, so copy the
        /// bytes with Marshal.Copy to keep them; the meaning of the int result is set by the
        /// server.
        /// </summary>
        public virtual extern int GetNextImageStrip([ComAliasNameAttribute("FileReaderLib.BYTEARRAY")] out BYTEARRAY pImageStrip);
        
        public virtual extern void EndStripImport();
    }
    
    /// <summary>
    /// IUnknown-based interfaces bind by vtable position rather than by DispId, so the order of
    /// their methods must not change.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("4D199CA0-EE74-11D1-8024-006008AEC83C")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCAccessTalnorioObject
    {
        
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTalnorioObject();
    }
    
    /// <summary>
    /// The same vtable rule applies: these six methods occupy slots in declaration order, and
    /// FOleAutomation marks them as using only automation-compatible types such as VARIANT.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("AF8A0E55-0EE3-11D4-8D7F-0004AC962F14")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCAttributesEx
    {
        
        void ClearAllAttributesEx();
        
        void SetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag, [In()] [MarshalAs(UnmanagedType.Struct)] ref object pValue);
        
        void ClearAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSupportedAttributesEx();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetWritableAttributesEx();
    }
}
