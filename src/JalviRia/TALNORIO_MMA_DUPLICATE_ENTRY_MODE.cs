namespace JalviRia {
    
    
    /// <summary>
    /// <para>An enumerated type for specifying a mode determining behaviour when a Metadata duplicate key is encountered.</para>
    /// </summary>
    /// <remarks>
    /// <para>
    ///             An enumerated type for specifying a mode determining behaviour when a Metadata duplicate key is encountered.
    ///         </para>
    /// <para>
    ///             Example: IEKCMetaDataRead::LoadMetaDataRegistryFile(&quot;Filename&quot;, TALNORIO_MMA_SILENTLY_OVERWRITE);
    ///         </para>
    /// </remarks>
    public enum TALNORIO_MMA_DUPLICATE_ENTRY_MODE {
        
        /// <summary>
        /// <para>The value reserved for development or debugging. The default operating mode. Subject to change as the library matures.</para>
        /// </summary>
        TALNORIO_MMA_DEFAULT = 0,
        
        /// <summary>
        /// <para>Silently delete the pre-existing metadata entry and add the new one in its place.</para>
        /// </summary>
        TALNORIO_MMA_SILENTLY_OVERWRITE = 1,
        
        /// <summary>
        /// <para>Discard the incoming metadata and retain the pre-existing version. This is silent.</para>
        /// </summary>
        TALNORIO_MMA_SILENTLY_RETAIN = 2,
        
        /// <summary>
        /// <para>Silently add the new metadata. This is not appropriate in cases where key uniqueness is required.</para>
        /// </summary>
        TALNORIO_MMA_SILENTLY_APPEND = 3,
        
        /// <summary>
        /// <para>Raise an IEK error code to indicate the conflict.</para>
        /// </summary>
        TALNORIO_MMA_THROW_ERROR = 4,
        
        /// <summary>
        /// <para>Load a metadata registry file to take the place of its predecessor.</para>
        /// </summary>
        TALNORIO_MMA_REGISTRY_FILE = 5,
        
        /// <summary>
        /// <para>An enhanced version of the ALIAS mode which appends aliased directory paths from subsequent alias files. The path is to the left of the delimiter (in the file) and the alias key is to the right of the delimiter.</para>
        /// </summary>
        TALNORIO_MMA_ALIAS_FILE = 6,
    }
}
