namespace JalviRia {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// <para>Metadata reader interface</para>
    /// </summary>
    /// <remarks>
    /// <para>
    ///             This is a singleton mapping the metadata key to the metadata using the STL Map. 
    ///             This is an internal interface to GARTELIOMetaDataRead.
    ///         </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("82CF3E30-7E66-11D2-8036-006008AEC83C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCMetaDataRead {
        
        /// <summary>
        /// <para>Loads a file into metadata reader.</para>
        /// </summary>
        /// <param name="bstrFilePath">
        /// <para>[in] BSTR -  Path to the metadata file that describes
        ///           available interface. Can be full path or relative path.
        ///                Relative path will be resolved using assigned persist
        ///                path or `./&apos;.</para>
        /// </param>
        /// <param name="enumMode">
        /// <para>[in] TALNORIO_DUPLICATE_ENTRY_MODE - Determines ingest behaviour when
        ///             the key already exists in the registry.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Example: IEKCMetaDataRead::LoadMetaDataRegistryFile(&quot;Filename&quot;, 
        ///             TALNORIO_MMA_SILENTLY_OVERWRITE);
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadMetaDataRegistryFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFilePath, [System.Runtime.InteropServices.In()] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
        
        /// <summary>
        /// <para>Clears Metadata registry.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        ///             Clears new metadata registry.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearMetaDataRegistry();
        
        /// <summary>
        /// <para>Returns specified metadata.</para>
        /// </summary>
        /// <param name="bstrMetadataKey">
        /// <para>[in] BSTR - The metadata key.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetMetaData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMetadataKey);
        
        /// <summary>
        /// <para>Returns supported metadata.</para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetSupportedMetaData();
        
        /// <summary>
        /// <para>Returns metadata usage.</para>
        /// </summary>
        /// <param name="bstrMetadataKey">
        /// <para>[in] BSTR - Metadata key.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Metadata usage is stored as &quot;key&quot; = &quot;value&quot;, this method wraps
        ///             around GetMetaData() method and returns containing infomation
        ///             as an integer.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetMetaDataUsage([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMetadataKey);
        
        /// <summary>
        /// <para>Returns persistence path.</para>
        /// </summary>
        /// <param name="enumKey">
        /// <para>[in] TALNORIO_METADATA_ALIASKEY - The alias key.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAliasKey([System.Runtime.InteropServices.In()] TALNORIO_METADATA_ALIASKEY enumKey);
    }
}
