/*
 * Declares IImxComFileSink5, which repeats every IImxComFileSink4 member in the same order and
 * then adds two strip-mode properties. Repeating the members keeps the native slot layout: the
 * inherited slots come first, and UseStripMode and MaxStripSize take the slots after them. All
 * calls go through IUnknown by slot; DispIds are metadata for IDispatch callers only. Any change
 * to the order of the repeated block must also be made in IImxComFileSink4, or one of the two
 * declarations will call the wrong slot.
 */
namespace IMXCOMFILESINKCTRLLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This Guid differs from IImxComFileSink4's, so the cast succeeds only on objects that
    /// implement this newer interface. Code that needs only the older members can cast to
    /// IImxComFileSink4 instead.
    /// </summary>
    [ComImport()]
    [Guid("E7CF9EED-5124-4B58-BB2E-E3A341801A75")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImxComFileSink5 : IImxComFileSink4
    {
        
        /// <summary>
        /// This member hides the one inherited from IImxComFileSink4. A call through an
        /// IImxComFileSink5 reference binds to this declaration and its slot position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ControlName();
        
        /// <summary>
        /// This DispId is the same value IImxComFileSink4 uses for ImageSource, so late-bound
        /// callers see the same member under either interface.
        /// </summary>
        [DispId(1610678273)]
        string ImageSource
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In()]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool StatusOK();
        
        [DispId(1610678276)]
        string Label
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In()]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DumpGraph([MarshalAs(UnmanagedType.BStr), In()] string Filename);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ImxSpatialUnit GetUnit();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetWidth();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetHeight();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetNumResolutions();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetHorzResolution([In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetVertResolution([In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Render();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AsyncRender();
        
        /// <summary>
        /// A getter-only property uses a single slot. Adding a setter here would shift every later
        /// slot, including the two strip properties.
        /// </summary>
        [DispId(1610743808)]
        string FileExtension
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610743809)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610743810)]
        string Filename
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In()]
            set;
        }
        
        [DispId(1610809344)]
        string WriterGUID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In()]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ClearWriterGUID();
        
        /// <summary>
        /// Each call sends the GUID string as a BSTR and reads back a VARIANT_BOOL, thrown as an
        /// exception if the HRESULT fails.
        /// </summary>
        [IndexerName("WriterIsAvailable")]
        [DispId(1610809347)]
        bool this[[MarshalAs(UnmanagedType.BStr), In()] string bstrWriterGUID]
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(1610874880)]
        ImxMetadataTraversalHint MetadataTraversalHint
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetMetadataPersistKey([MarshalAs(UnmanagedType.BStr), In()] string bstrMetadataKey);
        
        /// <summary>
        /// The result arrives as a VARIANT. Its element layout is set by the native object, and
        /// nothing on the managed side checks it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetMetadataPersistKeys();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ClearMetadataPersistKeys();
        
        /// <summary>
        /// UseStripMode and MaxStripSize are the only members beyond IImxComFileSink4. They must
        /// stay last for the redeclared block to match the older slots.
        /// </summary>
        [DispId(1611005952)]
        bool UseStripMode
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// MaxStripSize is a 32-bit int passed as is. Any range limit, and whether zero or a
        /// negative value is accepted, is up to the native object, which reports a refusal as a
        /// failing HRESULT.
        /// </summary>
        [DispId(1611005954)]
        int MaxStripSize
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }
    }
}
