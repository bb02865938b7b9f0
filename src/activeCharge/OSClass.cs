/*
 * Runtime-callable wrapper for a COM class that exposes two properties through the _OS and OS
 * interfaces. Because the class is ComImport and its methods are extern, no managed bodies exist,
 * and each call goes to the COM object by dispatch id. ClassInterface 0 means no class interface
 * is generated, and TypeLibType 2 marks the class as creatable.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.TypeLibType((short)2)]
    [System.Runtime.InteropServices.Guid("BA971C17-1DF7-4550-AA8E-1DAF0460CA4D")]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    [System.Runtime.InteropServices.ComImport()]
    public class OSClass : _OS, OS {
        
        /// <summary>
        /// This setter and the getter below share dispatch id 1745027086, so together they form one
        /// COM property; the string is marshaled as a BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027086)]
        public virtual extern void set_CSDVersion([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        [System.Runtime.InteropServices.DispId(1745027086)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_CSDVersion();
        
        /// <summary>
        /// OSVersion is paired the same way under id 1745027085, with the eOS_VERSION value passed
        /// by reference in and out.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027085)]
        public virtual extern void set_OSVersion([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref eOS_VERSION p0);
        
        [System.Runtime.InteropServices.DispId(1745027085)]
        public virtual extern eOS_VERSION get_OSVersion();
    }
}
