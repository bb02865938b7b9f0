/*
 * Declares managed wrappers for three COM classes so that .NET code can create them with new and
 * call their members through the runtime's COM interop layer. Each class carries ComImport and a
 * Guid, so constructing one asks COM to create the object registered under that class ID instead
 * of running managed code. Every member is extern with InternalCall and the Runtime code type, so
 * the CLR supplies the body and forwards each call to the COM object by its DispId. Strings cross
 * as BSTRs. Connect takes a callback interface by reference, and Disconnect takes an IDispatch
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// ClassInterfaceType.None means no extra class interface is generated, so callers reach these
    /// members through the implemented interfaces _PccCompany and PccCompany. The declarations and
    /// DispIds must match what the COM component exposes.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("6B62647A-F185-492E-BC5B-0038D0E6E130")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PccCompanyClass : _PccCompany, PccCompany
    {
        // Methods

        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool IsCompanyInfoValid();

        /// <summary>
        /// Modal is optional and passed by reference, so the COM side can read and write it, and a
        /// C# caller can leave it out.
        /// </summary>
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Show([In][Out][Optional] ref short Modal);

        /// <summary>
        /// When omitted, strSavePath defaults to an empty string. Because it is a ref BSTR, the
        /// component can hand back a changed path.
        /// </summary>
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Save([In][Out][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)][Optional] ref string strSavePath);

        /// <summary>
        /// The bool comes straight from the COM object, and this wrapper adds no checking of its
        /// own.
        /// </summary>
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// With no return value, a failing HRESULT reaches the caller only as an exception raised
        /// by the interop layer.
        /// </summary>
        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CreateCompanyFile();
    }

    /// <summary>
    /// Follows the same activation pattern as the company class under a different class ID. Its
    /// string properties map to COM property get and put calls.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("D1C212DB-4DC7-49DB-B076-55F59B6AC29E")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PccConfigClass : _PccConfig, PccConfig
    {
        // Properties

        [DispId(1745027149)]
        public virtual extern string CashierInactivityTimeout
        {
            // The value comes back as text marshaled from a BSTR, so a caller must parse any
            // number this timeout holds.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // The setter takes a managed string and passes it to COM as a BSTR, with no validation
            // on the managed side.
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(1745027148)]
        public virtual extern string PreAuthViewListNumDays
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(1745027135)]
        public virtual extern string EnableTransTime
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(1745027134)]
        public virtual extern string EnableTotTime
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(1745027072)]
        public virtual extern string SettleReminder
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        // Methods

        [DispId(1610809422)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Show([In][Out][Optional] ref short Modal);

        [DispId(1610809423)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809424)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Load();

        /// <summary>
        /// Returns a single BSTR converted to a managed string, and the COM component defines its
        /// format.
        /// </summary>
        [DispId(1610809425)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string GetMerchantInfo();

        [DispId(1610809426)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CreateConfigFile();

        /// <summary>
        /// Each SSL member has its own DispId and is called separately from Save and Load.
        /// </summary>
        [DispId(1610809428)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool SaveSSLSetting();

        [DispId(1610809429)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool LoadSSLSettings();
    }

    /// <summary>
    /// Pairs Connect and Disconnect, which a caller uses around the callback object's lifetime.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("F89C76C9-7A9B-474F-A6AB-93309EA5D255")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PccConnectClass : _PccConnect, PccConnect
    {
        // Methods

        [DispId(1610809344)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Connect([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccCallBack ClsCallBack);

        /// <summary>
        /// Unlike Connect, the callback here is typed as object and marshaled through IDispatch.
        /// </summary>
        [DispId(1610809345)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Disconnect([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object ClsCallBack);
    }
}
