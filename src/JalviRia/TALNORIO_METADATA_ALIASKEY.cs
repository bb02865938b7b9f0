namespace JalviRia {
    
    
    /// <summary>
    /// <para>A list of aliasKey identifying various metadata files.</para>
    /// </summary>
    /// <remarks>
    /// <para>
    ///             A list of aliasKey identifying various metadata files.
    ///         </para>
    /// <para>
    ///             Example: 
    ///             
    ///                 VARIANT V;
    ///                 IEKCMetaDataRead* pIEKCMetaDataRead = NULL;
    /// 
    ///                 //Create the meta data object.
    ///                 hr = CoCreateInstance(CLSID_GARTELIOMetaDataRead, NULL, CLSCTX_INPROC, IID_IEKCMetaDataRead, (void**)&pIEKCMetaDataRead);
    /// 
    ///                 BSTR AliasKey;
    ///                 //Get the alias key.
    ///                 pIEKCMetaDataRead-&gt;GetAliasKey(TALNORIO_METADATA_PERSIST_ALIAS,&amp;AliasKey);
    /// 
    ///                 //Get the persistance alias.
    ///                 V = pIEKCMetaDataRead-&gt;GetMetaData(AliasKey);
    /// 
    ///             
    ///         </para>
    /// </remarks>
    public enum TALNORIO_METADATA_ALIASKEY {
        
        /// <summary>
        /// <para>Persistence path for Image METAFILES: Colors.xmd, CSA.xmd, Preferences.sya, Workspace.ws, etc.</para>
        /// </summary>
        TALNORIO_METADATA_PERSIST_ALIAS = 0,
    }
}
