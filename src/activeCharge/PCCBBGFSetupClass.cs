/*
 * Runtime-callable wrapper for a COM class that is reached through the _PCCBBGFSetup and
 * PCCBBGFSetup interfaces. Each method is extern and dispatched by the consecutive ids 1610809357
 * to 1610809360. Load, Save, Show and ShowAdvanced each return a bool produced on the COM side.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.TypeLibType((short)2)]
    [System.Runtime.InteropServices.Guid("93232606-BA4E-4A87-9E82-862F651BC225")]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    [System.Runtime.InteropServices.ComImport()]
    public class PCCBBGFSetupClass : _PCCBBGFSetup, PCCBBGFSetup {
        
        [System.Runtime.InteropServices.DispId(1610809357)]
        public virtual extern bool Load();
        
        [System.Runtime.InteropServices.DispId(1610809358)]
        public virtual extern bool Save();
        
        /// <summary>
        /// Modal is optional and is passed by reference in and out, so the COM method can write a
        /// value back into the caller's variable.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610809359)]
        public virtual extern bool Show([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.Optional()] ref short Modal);
        
        [System.Runtime.InteropServices.DispId(1610809360)]
        public virtual extern bool ShowAdvanced([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.Optional()] ref short Modal);
    }
}
