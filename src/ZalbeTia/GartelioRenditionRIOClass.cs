namespace ZalbeTia {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///GartelioRenditionRIOClass 的 CoClass 包装类
    ///</summary>
    [ComImport()]
    [Guid("ED42AF12-77C9-11D5-A5C1-0006297770B2")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class GartelioRenditionRIOClass : IFSDummy, GartelioRenditionRIO {
        
        /// <summary>
        ///XXXX
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void XXXX([In] [ComAliasName("ZalbeTia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")] OUTPUT_RENDERER_DEVICE_CHARACTERISTICS x);
    }
}
