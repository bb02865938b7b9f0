/*
 * Declares the managed view of a COM dual interface so .NET code can call an existing COM object
 * directly. Most members are get_/set_ accessor pairs. Each pair shares one DispId, which lets
 * IDispatch clients see it as a single property, while vtable callers bind by declaration order.
 * Text values cross as BSTRs, flags as bools, and a few values as the GPSRespCode and GPSLangCode
 * enums. OpenPort and ClosePort are the only plain methods. No state lives in this declaration;
 * every value set or read is held by the COM object behind it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SC550 {
    /// <summary>
    /// ComImport means the runtime generates no implementation and instead queries the COM object
    /// for this IID, so the Guid must match the type library or casting the object to this
    /// interface throws InvalidCastException. Because the interface is dual and called through its
    /// vtable, the members are listed in slot order: inserting, removing or reordering any method
    /// shifts every later slot and sends calls to the wrong native method.
    /// </summary>
    [Guid("ADD6CF64-2100-4AF2-A208-A7F5182C11BA")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _clsGlobalAPi {
        /// <summary>
        /// Setters take their value by ref with [In][Out], so callers must pass a variable rather
        /// than a literal, and anything the COM side writes back is copied into that variable after
        /// the call. A bool in a COM interface is marshaled as VARIANT_BOOL by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027104)]
        void set_ReMac([In][Out] ref bool p0);
        /// <summary>
        /// With PreserveSig left at its default, the native HRESULT is hidden: a failure code is
        /// thrown as an exception, and the method returns the native out/retval value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027104)]
        bool get_ReMac();
        /// <summary>
        /// MarshalAs BStr on both the ref argument and the return converts managed strings to and
        /// from COM BSTRs, and the marshaler allocates and frees them, so callers only handle
        /// managed strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027103)]
        void set_ReMacData([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027103)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReMacData();
        /// <summary>
        /// Like the other string accessors, this pair shares one DispId, so a dispatch client that
        /// reads and writes the property reaches both methods under the same identifier.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027102)]
        void set_MacBlock([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027102)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MacBlock();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027101)]
        void set_BatchCode([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027101)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BatchCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027100)]
        void set_FirmVersion([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027100)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FirmVersion();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027099)]
        void set_ChipSN([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027099)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ChipSN();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027098)]
        void set_FacilityCode([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027098)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FacilityCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027097)]
        void set_ProdData([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027097)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProdData();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027096)]
        void set_ROMVersion([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027096)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ROMVersion();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027095)]
        void set_PinPadType([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027095)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PinPadType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027094)]
        void set_ChipStatus([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027094)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ChipStatus();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027093)]
        void set_KernelID([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027093)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_KernelID();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027092)]
        void set_AppName([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027092)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AppName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027091)]
        void set_VFIBlock([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027091)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VFIBlock();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027090)]
        void set_PinBlock([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027090)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PinBlock();
        /// <summary>
        /// Account and TrackII are plain BSTR strings at this boundary. No format or length is
        /// enforced here, so any validation has to happen on one side of the call or the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027089)]
        void set_Account([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027089)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Account();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027088)]
        void set_TrackII([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027088)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TrackII();
        /// <summary>
        /// An enum crosses the boundary as its underlying integer. If the COM side sends back a
        /// number that has no named GPSRespCode member, it still arrives as that raw value rather
        /// than causing a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027087)]
        void set_RespCode([In][Out] ref GPSRespCode p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027087)]
        GPSRespCode get_RespCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027085)]
        void set_DeviceData([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027085)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DeviceData();
        /// <summary>
        /// TimeOut, DataBits, Port, Parity and Baud are all typed as strings. The compiler
        /// therefore does no numeric or range checking, and callers must format a number such as a
        /// baud rate as text before setting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027084)]
        void set_TimeOut([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027084)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TimeOut();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027083)]
        void set_DataBits([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027083)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DataBits();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027082)]
        void set_Port([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Port();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027081)]
        void set_Parity([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027081)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Parity();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027080)]
        void set_Baud([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027080)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Baud();
        /// <summary>
        /// DefaultLanguageCode and LanguageCode have separate DispIds and are distinct properties.
        /// Setting one through this interface does not touch the other, and which value the COM
        /// object applies is decided behind the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027079)]
        void set_DefaultLanguageCode([In][Out] ref GPSLangCode p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027079)]
        GPSLangCode get_DefaultLanguageCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027078)]
        void set_LanguageCode([In][Out] ref GPSLangCode p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027078)]
        GPSLangCode get_LanguageCode();
        /// <summary>
        /// ServerPath travels as an ordinary BSTR. This declaration does no path normalisation or
        /// existence check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027076)]
        void set_ServerPath([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ServerPath();
        /// <summary>
        /// Auto is a bool paired with the string AutoInterval below. Both are stored by the COM
        /// object, and any interval value has to be written as text.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027073)]
        void set_Auto([In][Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027073)]
        bool get_Auto();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027072)]
        void set_AutoInterval([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AutoInterval();
        /// <summary>
        /// Unlike the accessors, OpenPort and ClosePort have no SpecialName, so they are called by
        /// name. The GPSRespStatus comes back as the native retval, while a failing HRESULT
        /// surfaces as a COMException instead of a status value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809379)]
        GPSRespStatus OpenPort();
        /// <summary>
        /// ClosePort has its own DispId, one above OpenPort's. Its status and its failure behaviour
        /// follow the same rules as OpenPort.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809380)]
        GPSRespStatus ClosePort();
    }
}
