/*
 * Declares IImxComFileSinkDisp, a dual interface, so callers may bind by vtable slot or late-bind
 * through IDispatch using the DispIds shown. It extends IImxSinkDisp with async rendering and
 * cancellation, a metadata registry loaded from a file and queried by key, JPEG-style quantization
 * tables, and a tagged attribute store. Values of open type cross as VARIANTs, and strings cross
 * as BSTRs. For IDispatch callers, each DispId must match what the native object dispatches.
 */
namespace IMXCOMFILESINKCTRLLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// No InterfaceType attribute is given, so the runtime treats this interface as dual, which
    /// matches the FDual flag.
    /// </summary>
    [ComImport()]
    [Guid("D19DC916-1D98-11D3-A4C3-00104B9A367E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IImxComFileSinkDisp : IImxSinkDisp
    {
        
        /// <summary>
        /// DispId 0 marks ControlName as the default member for late-bound callers that use the
        /// object without naming a member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0)]
        string ControlName();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1012)]
        bool StatusOK();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1014)]
        void DumpGraph([MarshalAs(UnmanagedType.BStr), In()] string Filename);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1019)]
        ImxSpatialUnit GetUnit();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1020)]
        double GetWidth();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1021)]
        double GetHeight();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1022)]
        int GetNumResolutions();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1023)]
        int GetHorzResolution([In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1024)]
        int GetVertResolution([In()] int ResIdx);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1025)]
        void Render();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1026)]
        void AsyncRender();

        /// <summary>
        /// AsyncRender2 returns an int. CancelAsyncRender takes an int named EventCookie, the same
        /// name and type every IImxEvent callback carries.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1027)]
        int AsyncRender2();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1028)]
        void CancelAsyncRender([In()] int EventCookie);
        
        /// <summary>
        /// The duplicate-entry mode crosses as its underlying integer. How duplicate keys are
        /// merged is decided by the native object according to that value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1029)]
        void LoadMetaDataRegistryFile([MarshalAs(UnmanagedType.BStr), In()] string bstrFilePath, [In()] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1030)]
        void ClearMetaDataRegistry();
        
        /// <summary>
        /// Both metadata lookups take the key as a BSTR. A key the object rejects surfaces as an
        /// exception from the failing HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1031)]
        object GetMetaData([MarshalAs(UnmanagedType.BStr), In()] string bstrMetadataKey);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1032)]
        int GetMetaDataUsage([MarshalAs(UnmanagedType.BStr), In()] string bstrMetadataKey);
        
        /// <summary>
        /// tableNo is a 16-bit short, matching the native parameter width.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(5)]
        void AddQuantTableViaFile([In()] short tableNo, [MarshalAs(UnmanagedType.BStr), In()] string Filename);
        
        /// <summary>
        /// QuantSafeArray is sent as a VARIANT without any managed check of its element type or
        /// length. quality is a short, and bForceBaseline marshals as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(6)]
        void AddQuantTableViaMemory([In()] short tableNo, [In(), MarshalAs(UnmanagedType.Struct)] object QuantSafeArray, [In()] short quality, [In()] bool bForceBaseline);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(8)]
        void ClearAllAttributesEx();
        
        /// <summary>
        /// The value is passed by reference as a VARIANT pointer. Because only In is given, changes
        /// the object makes to it are not copied back into pValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(9)]
        void SetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag, [In(), MarshalAs(UnmanagedType.Struct)] ref object pValue);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(10)]
        void ClearAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(11)]
        object GetAttributeEx([In()] COM_ATTRIBUTE_TAG eAttributeTag);
        
        /// <summary>
        /// This and the next two methods each return a VARIANT listing attribute tags. Callers
        /// should check the runtime type before using the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(12)]
        object GetSupportedAttributesEx();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(13)]
        object GetWritableAttributesEx();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(14)]
        object GetPersistableAttributesEx();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(16)]
        void ClearWriterGUID();
    }
}
