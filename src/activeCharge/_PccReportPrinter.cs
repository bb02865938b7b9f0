/*
 * Declares a COM dual interface through which managed code drives an external report printer
 * object; no member has a managed body, so every call goes through the runtime to the COM object.
 * Each printer setting is a getter and setter pair sharing one DispId, and four bool-returning
 * methods carry the document work. Members are declared in vtable slot order, so reordering,
 * inserting or removing any of them would send early-bound calls to the wrong slot.
 */
#pragma warning disable CS1591

namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// _PccReportPrinter
    /// </summary>
    [Guid("13BB93C1-6ACE-4004-BA09-9C311FBDAE14")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface _PccReportPrinter
    {
        
        /// <summary>
        /// The setter takes its value by ref with In and Out, so the string is marshaled to a BSTR
        /// and back, and the caller's variable can hold whatever the COM object writes into it
        /// after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        [SpecialName()]
        void set_name([MarshalAs(UnmanagedType.BStr)] [In(), Out()] ref string p0);
        
        /// <summary>
        /// This getter reuses the setter's DispId, which is how IDispatch pairs the two accessors
        /// into one property for late-bound callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        [SpecialName()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_name();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        [SpecialName()]
        void set_Port([MarshalAs(UnmanagedType.BStr)] [In(), Out()] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        [SpecialName()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Port();
        
        /// <summary>
        /// The enum crosses the boundary as its underlying integer, so its values must match those
        /// the COM object expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        [SpecialName()]
        void set_Orientation([In(), Out()] ref DocOrientationType p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        [SpecialName()]
        DocOrientationType get_Orientation();
        
        /// <summary>
        /// Page sizes and margins travel as 16-bit shorts, so any value outside -32768 to 32767
        /// cannot be passed and must be checked by the caller before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        [SpecialName()]
        void set_PageWidth([In(), Out()] ref short p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        [SpecialName()]
        short get_PageWidth();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [SpecialName()]
        void set_PageHeight([In(), Out()] ref short p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [SpecialName()]
        short get_PageHeight();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [SpecialName()]
        void set_MarginTop([In(), Out()] ref short p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [SpecialName()]
        short get_MarginTop();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        [SpecialName()]
        void set_MarginBottom([In(), Out()] ref short p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        [SpecialName()]
        short get_MarginBottom();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [SpecialName()]
        void set_MarginLeft([In(), Out()] ref short p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [SpecialName()]
        short get_MarginLeft();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        [SpecialName()]
        void set_MarginRight([In(), Out()] ref short p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        [SpecialName()]
        short get_MarginRight();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        [SpecialName()]
        void set_Alignment([In(), Out()] ref DocAlignmentType p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        [SpecialName()]
        DocAlignmentType get_Alignment();
        
        /// <summary>
        /// Marshaled as a BSTR by ref like the name and port setters, so the caller's string may
        /// also be replaced by the COM object's value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        [SpecialName()]
        void set_StartChar([MarshalAs(UnmanagedType.BStr)] [In(), Out()] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        [SpecialName()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_StartChar();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        bool StartDoc();
        
        /// <summary>
        /// The data is passed in only, copied into a BSTR for the call, and the method's result
        /// comes back as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        bool RawPrint([MarshalAs(UnmanagedType.BStr)] [In()] string strData);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809360)]
        bool EndDoc();
        
        /// <summary>
        /// Like StartDoc, RawPrint and EndDoc, it returns a bool rather than raising an error, so
        /// callers must test the value to learn whether the call worked.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809361)]
        bool Init();
    }
}
