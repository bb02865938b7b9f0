/*
 * Declares a COM-imported class with no C# method bodies, so every call goes through the runtime
 * to the COM object that the Guid identifies. Each get_/set_ pair shares one DispId and forms a
 * single COM property: printer name, port, orientation, page size, margins, alignment and start
 * character. The four bool methods set no call order here; any ordering rule belongs to the COM
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("8572D676-EF1B-4E02-A106-F12E0152165C")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class PccReportPrinterClass : _PccReportPrinter, PccReportPrinter
    {
        /// <summary>
        /// The setter passes its value by reference as In/Out, so the COM side can write back into
        /// the caller's variable.
        /// </summary>
        [DispId(1745027083)]
        public virtual extern void set_name([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027083)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_name();

        [DispId(1745027082)]
        public virtual extern void set_Port([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Port();

        [DispId(1745027081)]
        public virtual extern void set_Orientation([In][Out] ref DocOrientationType p0);

        [DispId(1745027081)]
        public virtual extern DocOrientationType get_Orientation();

        /// <summary>
        /// Page sizes and margins are 16-bit shorts, so values above 32767 cannot be passed.
        /// </summary>
        [DispId(1745027080)]
        public virtual extern void set_PageWidth([In][Out] ref short p0);

        [DispId(1745027080)]
        public virtual extern short get_PageWidth();

        [DispId(1745027079)]
        public virtual extern void set_PageHeight([In][Out] ref short p0);

        [DispId(1745027079)]
        public virtual extern short get_PageHeight();

        [DispId(1745027078)]
        public virtual extern void set_MarginTop([In][Out] ref short p0);

        [DispId(1745027078)]
        public virtual extern short get_MarginTop();

        [DispId(1745027077)]
        public virtual extern void set_MarginBottom([In][Out] ref short p0);

        [DispId(1745027077)]
        public virtual extern short get_MarginBottom();

        [DispId(1745027076)]
        public virtual extern void set_MarginLeft([In][Out] ref short p0);

        [DispId(1745027076)]
        public virtual extern short get_MarginLeft();

        [DispId(1745027075)]
        public virtual extern void set_MarginRight([In][Out] ref short p0);

        [DispId(1745027075)]
        public virtual extern short get_MarginRight();

        [DispId(1745027074)]
        public virtual extern void set_Alignment([In][Out] ref DocAlignmentType p0);

        [DispId(1745027074)]
        public virtual extern DocAlignmentType get_Alignment();

        [DispId(1745027073)]
        public virtual extern void set_StartChar([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_StartChar();

        /// <summary>
        /// A false return comes back as a value, while a failing HRESULT raises a COMException, so
        /// callers need to handle both outcomes.
        /// </summary>
        [DispId(1610809358)]
        public virtual extern bool StartDoc();

        /// <summary>
        /// strData goes in only, as a BSTR, and is not written back.
        /// </summary>
        [DispId(1610809359)]
        public virtual extern bool RawPrint([In][MarshalAs(UnmanagedType.BStr)] string strData);

        [DispId(1610809360)]
        public virtual extern bool EndDoc();

        [DispId(1610809361)]
        public virtual extern bool Init();
    }
}
