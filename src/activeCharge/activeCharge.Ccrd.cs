/*
 * Declares .NET views of two COM classes, PccCcrdSetupClass and PccCcrdTcpAuthClass, and their
 * interfaces, none of whose members has a .NET body. Each extern method is handed by the runtime's
 * COM interop to the live COM object. A call made through an interface reaches the same object as
 * a call on the class, and the DispId on each class method equals the one on the matching
 * interface method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// Implements _PccCcrdSetup both directly and through PccCcrdSetup, which adds no members, so a
    /// reference of either interface type calls the same methods below.
    /// </summary>
    [ComImport]
    [Guid("2DB885BE-CF46-40EA-ACF0-D7C0C0C7EE05")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccCcrdSetupClass : _PccCcrdSetup, PccCcrdSetup
    {
        /// <summary>
        /// InternalCall with extern leaves the body to the runtime, which passes the call on to the
        /// COM object; [In][Out] on the ref lets the COM side change Modal and have the new value
        /// copied back into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809367)]
        public virtual extern bool Show([In][Out][Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        public virtual extern bool ShowAdvanced([In][Out][Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        public virtual extern bool ShowGC([In][Out][Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        public virtual extern bool Save();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809371)]
        public virtual extern bool Load();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809373)]
        public virtual extern void CreateCCRDAdvanceFile();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809374)]
        public virtual extern void CreateCCRDExtFile();

        /// <summary>
        /// Both strings go out and come back as BSTRs, so the COM method may put different szDate
        /// and szAction values into the caller's variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809375)]
        public virtual extern bool ValidateTotalsDate([In][Out][MarshalAs(UnmanagedType.BStr)] ref string szDate, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string szAction);
    }

    /// <summary>
    /// Adds nothing to _PccCcrdSetup and carries the same Guid, so both types name one COM
    /// interface.
    /// </summary>
    [ComImport]
    [Guid("30E39D10-3B1B-427C-85D5-F7C85F72FF26")]
    [ComConversionLoss]
    public interface PccCcrdSetup : _PccCcrdSetup
    {
    }

    /// <summary>
    /// No InterfaceType is given, so interop treats this as a dual interface and calls it by slot
    /// order: the members must keep this order for each call to reach the right COM method.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual)]
    [Guid("30E39D10-3B1B-427C-85D5-F7C85F72FF26")]
    [ComVisible(false)]
    public interface _PccCcrdSetup
    {
        [DispId(1610809367)]
        bool Show([In][Out][Optional] ref short Modal);

        [DispId(1610809368)]
        bool ShowAdvanced([In][Out][Optional] ref short Modal);

        [DispId(1610809369)]
        bool ShowGC([In][Out][Optional] ref short Modal);

        [DispId(1610809370)]
        bool Save();

        [DispId(1610809371)]
        bool Load();

        [DispId(1610809373)]
        void CreateCCRDAdvanceFile();

        [DispId(1610809374)]
        void CreateCCRDExtFile();

        [DispId(1610809375)]
        bool ValidateTotalsDate([In][Out][MarshalAs(UnmanagedType.BStr)] ref string szDate, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string szAction);
    }

    /// <summary>
    /// ComSourceInterfaces names the event source interface as a string list ended by two null
    /// characters, the form that attribute's string constructor reads.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2D81E220-6DD8-4DDC-B18F-871ED83BD9EB")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("activeCharge.__PccCcrdTcpAuth\0\0")]
    public class PccCcrdTcpAuthClass : _PccCcrdTcpAuth, PccCcrdTcpAuth, __PccCcrdTcpAuth_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        public virtual extern void TimerEvent();

        /// <summary>
        /// Where a caller leaves szProcessor or intActiveID out, the DefaultParameterValue
        /// attributes supply "" and 0; being ref, both may come back changed by the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809357)]
        public virtual extern bool Send([In][MarshalAs(UnmanagedType.BStr)] string szMsg, [In][Out][MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")] ref string szProcessor, [In][Out][Optional][DefaultParameterValue((short)0)] ref short intActiveID);

        /// <summary>
        /// The VARIANT the COM method returns becomes a .NET object of the matching type, so
        /// callers have to check or cast the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object TransactionComplete([In][MarshalAs(UnmanagedType.BStr)][Optional] string EntireResult);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object TransactionStatus([In][MarshalAs(UnmanagedType.BStr)][Optional] string ErrorCode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809360)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object TransactionError([In][MarshalAs(UnmanagedType.BStr)][Optional] string ErrorCode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809362)]
        public virtual extern void Class_Terminate();
    }

    [ComImport]
    [Guid("2FA394C6-ED06-44A7-87C5-F8105CDB485F")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface PccCcrdTcpAuth : _PccCcrdTcpAuth
    {
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2D81E220-6DD8-4DDC-B18F-871ED83BD9EB")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __PccCcrdTcpAuth_Event
    {
    }

    /// <summary>
    /// Declared as IDispatch only, so calls through it go by DispId rather than member order, and
    /// each DispId here must equal the one on PccCcrdTcpAuthClass.
    /// </summary>
    [ComImport]
    [Guid("2FA394C6-ED06-44A7-87C5-F8105CDB485F")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(false)]
    public interface _PccCcrdTcpAuth
    {
        [DispId(1610809355)]
        void TimerEvent();

        [DispId(1610809357)]
        bool Send([In][MarshalAs(UnmanagedType.BStr)] string szMsg, [In][Out][MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")] ref string szProcessor, [In][Out][Optional][DefaultParameterValue((short)0)] ref short intActiveID);

        [DispId(1610809358)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object TransactionComplete([In][MarshalAs(UnmanagedType.BStr)][Optional] string EntireResult);

        [DispId(1610809359)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object TransactionStatus([In][MarshalAs(UnmanagedType.BStr)][Optional] string ErrorCode);

        [DispId(1610809360)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object TransactionError([In][MarshalAs(UnmanagedType.BStr)][Optional] string ErrorCode);

        [DispId(1610809362)]
        void Class_Terminate();
    }
}
