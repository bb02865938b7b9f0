namespace ZalbeTia {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///FSDummyClass 的 CoClass 包装类
    ///</summary>
    [ComImport()]
    [Guid("4668ECF1-9687-11D5-A413-00104B752B31")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FSDummyClass : IFSDummy, FSDummy {
        
        /// <summary>
        ///XXXX
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void XXXX([In] [ComAliasName("ZalbeTia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")] OUTPUT_RENDERER_DEVICE_CHARACTERISTICS x);
    }
}
