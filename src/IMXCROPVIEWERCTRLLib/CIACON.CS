namespace IMXCROPVIEWERCTRLLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("82CF3E30-7E66-11D2-8036-006008AEC83C")]
    [ComImport()]
    public interface IEKCMetaDataRead {
        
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
}
