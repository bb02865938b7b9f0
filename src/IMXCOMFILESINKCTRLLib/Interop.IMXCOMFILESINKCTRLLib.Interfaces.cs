/*
 * Declares imported COM interfaces that let managed code set and query attributes, load JPEG
 * quantization tables and set compression quality, read metadata, and drive a file sink's output
 * and rendering. Nothing is stored on the managed side: each call goes through the runtime
 * callable wrapper to the native object's vtable. Interop maps members of an IUnknown-based
 * interface to vtable slots in the order they are declared, and it does not give a derived
 * interface its base's slots. So the numbered later interfaces repeat inherited members with new
 * before adding their own.
 */
namespace IMXCOMFILESINKCTRLLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// InterfaceIsIUnknown means calls bind by vtable position and not by DispId. Reordering,
    /// inserting or removing a member here shifts every later slot, so calls would reach the wrong
    /// native method.
    /// </summary>
    [Guid("AF8A0E55-0EE3-11D4-8D7F-0004AC962F14"), TypeLibType(TypeLibTypeFlags.FOleAutomation), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCAttributesEx
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearAllAttributesEx();
        /// <summary>
        /// The value travels as a VARIANT passed by reference. Because of [In], the marshaler
        /// copies it in only, so any change the callee makes is not written back to the caller's
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag, [MarshalAs(UnmanagedType.Struct), In] ref object pValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);
        /// <summary>
        /// The result is unwrapped from a VARIANT into object, so its runtime type depends on what
        /// the native side stored and the caller must cast accordingly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSupportedAttributesEx();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetWritableAttributesEx();
    }
    
    /// <summary>
    /// The six inherited members are repeated with new, in the base order, so they take the first
    /// six slots. GetPersistableAttributesEx then sits in the seventh slot, where the extended
    /// vtable expects it.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7702AD08-F14A-11D4-8E38-0004AC962F14"), ComImport]
    public interface IEKCAttributesEx2 : IEKCAttributesEx
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ClearAllAttributesEx();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void SetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag, [MarshalAs(UnmanagedType.Struct), In] ref object pValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ClearAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetSupportedAttributesEx();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetWritableAttributesEx();
        /// <summary>
        /// This is the only member new to this version. It returns a VARIANT-wrapped object like
        /// the other query methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPersistableAttributesEx();
    }
    
    /// <summary>
    /// Both methods use short parameters, which marshal as 16-bit integers. A managed value outside
    /// -32768..32767 cannot be passed without an explicit conversion.
    /// </summary>
    [Guid("198B988A-7452-11D4-BFAD-0004AC962330"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), ComImport]
    public interface IEKCJpegCompressSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddQuantTableViaFile([In] short tableNo, [In, MarshalAs(UnmanagedType.BStr)] string Filename);
        /// <summary>
        /// The table data is passed by value inside a VARIANT, so the object given must be one the
        /// marshaler can convert to a VARIANT. bool with no MarshalAs on a COM interface marshals
        /// as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddQuantTableViaMemory([In] short tableNo, [MarshalAs(UnmanagedType.Struct), In] object QuantSafeArray, [In] short quality, [In] bool bForceBaseline);
    }
    
    /// <summary>
    /// Slots are assigned in the order written here. QuantTableType's getter and setter come first,
    /// followed by the two repeated methods, then the remaining properties.
    /// </summary>
    [Guid("CA517C25-F71A-4DBE-BB37-1D4D4BC3A809"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), ComImport]
    public interface IEKCJpegCompressSetup2 : IEKCJpegCompressSetup
    {
        /// <summary>
        /// A property with get and set takes two consecutive vtable slots, getter first. Only the
        /// getter and setter are dispatched through the vtable; the DispId is used for late-bound
        /// calls.
        /// </summary>
        [DispId(0x60010000)]
        IEKCQuantTableType QuantTableType { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AddQuantTableViaFile([In] short tableNo, [MarshalAs(UnmanagedType.BStr), In] string Filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AddQuantTableViaMemory([In] short tableNo, [MarshalAs(UnmanagedType.Struct), In] object QuantSafeArray, [In] short quality, [In] bool bForceBaseline);
        /// <summary>
        /// The value is a 16-bit short across the boundary.
        /// </summary>
        [DispId(0x60010004)]
        short CompressQuality { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x60020000)]
        JpegSubSamplingOption JpegSubSampling { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
    
    /// <summary>
    /// Keys are passed as BSTR strings, and single values come back as VARIANTs unwrapped to
    /// object. The registry-file load takes an enum mode that is sent as its integer value.
    /// </summary>
    [Guid("82CF3E30-7E66-11D2-8036-006008AEC83C"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCMetaDataRead
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadMetaDataRegistryFile([MarshalAs(UnmanagedType.BStr), In] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearMetaDataRegistry();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetMetaData([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSupportedMetaData();
        /// <summary>
        /// Returns a plain 32-bit int rather than a VARIANT, so no unwrapping or cast is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetMetaDataUsage([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAliasKey([In] TALNORIO_METADATA_ALIASKEY enumKey);
    }
    
    /// <summary>
    /// The explicit values 0, 1 and 2 are what crosses the COM boundary. Renumbering or reordering
    /// these members changes what the native side receives for QuantTableType.
    /// </summary>
    public enum IEKCQuantTableType
    {
        QuantTable_IJG = 0,
        QuantTable_QS = 1,
        QuantTable_Custom = 2,
    }
    
    /// <summary>
    /// Strings here are marshaled as BSTR in both directions. Setting a property allocates a BSTR
    /// for the call, and returned BSTRs are converted to managed strings.
    /// </summary>
    [Guid("F61F79A8-C033-11D2-8040-006008AEC83C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), ComImport]
    public interface IImxComFileSink : IImxSink
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ControlName();
        [DispId(0x60010001)]
        string ImageSource { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The bool return marshals as VARIANT_BOOL by default in COM interop, and the marshaler
        /// converts it to a managed true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StatusOK();
        [DispId(0x60010004)]
        string Label { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        ImxSpatialUnit GetUnit();
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetWidth();
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetHeight();
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetNumResolutions();
        /// <summary>
        /// The index is a 32-bit int passed by value. The same index form is used by
        /// GetVertResolution.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetHorzResolution([In] int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetVertResolution([In] int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Render();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AsyncRender();
        /// <summary>
        /// A get-only property occupies a single vtable slot, so adding a setter here would shift
        /// every member after it.
        /// </summary>
        [DispId(0x60020000)]
        string FileExtension { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020001)]
        string Description { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020002)]
        string Filename { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
    
    /// <summary>
    /// All sixteen members of IImxComFileSink are repeated in the same order, so they keep their
    /// slots. The writer members follow in the slots after them.
    /// </summary>
    [Guid("43201B17-FE25-4110-97BC-59E51AD69B6A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), ComImport]
    public interface IImxComFileSink2 : IImxComFileSink
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string ControlName();
        [DispId(0x60010001)]
        new string ImageSource { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        new bool StatusOK();
        [DispId(0x60010004)]
        new string Label { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new ImxSpatialUnit GetUnit();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new double GetWidth();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new double GetHeight();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetNumResolutions();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetHorzResolution([In] int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetVertResolution([In] int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Render();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AsyncRender();
        [DispId(0x60020000)]
        new string FileExtension { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020001)]
        new string Description { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020002)]
        new string Filename { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The GUID travels as a BSTR string rather than a System.Guid, so formatting and parsing
        /// are left to the caller.
        /// </summary>
        [DispId(0x60030000)]
        string WriterGUID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearWriterGUID();
        /// <summary>
        /// IndexerName makes C# expose this indexer under the name WriterIsAvailable. It takes a
        /// writer GUID string and returns a VARIANT_BOOL-marshaled bool. It has only a getter, so
        /// it uses one slot.
        /// </summary>
        [DispId(0x60030003), IndexerName("WriterIsAvailable")]
        bool this[[MarshalAs(UnmanagedType.BStr), In] string bstrWriterGUID] { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
    
    /// <summary>
    /// This repeats all of IImxComFileSink2, including ClearWriterGUID and the indexer, in the same
    /// order. MetadataTraversalHint's getter and setter therefore come after the inherited slots.
    /// </summary>
    [Guid("A3393A06-37DB-4315-848E-A03EF34A5D23"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), ComImport]
    public interface IImxComFileSink3 : IImxComFileSink2
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string ControlName();
        [DispId(0x60010001)]
        new string ImageSource { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        new bool StatusOK();
        [DispId(0x60010004)]
        new string Label { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new ImxSpatialUnit GetUnit();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new double GetWidth();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new double GetHeight();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetNumResolutions();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetHorzResolution([In] int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetVertResolution([In] int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Render();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AsyncRender();
        [DispId(0x60020000)]
        new string FileExtension { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020001)]
        new string Description { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020002)]
        new string Filename { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x60030000)]
        new string WriterGUID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ClearWriterGUID();
        [DispId(0x60030003), IndexerName("WriterIsAvailable")]
        new bool this[[MarshalAs(UnmanagedType.BStr), In] string bstrWriterGUID] { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// This is the only member new to this version. Its getter and setter take the last two
        /// slots, and the enum value is sent as its integer value.
        /// </summary>
        [DispId(0x60040000)]
        ImxMetadataTraversalHint MetadataTraversalHint { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
