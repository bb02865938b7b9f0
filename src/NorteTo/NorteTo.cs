/*
 * Declares managed COM interop bindings for a CD/DVD output device with autoloader support.
 * CalbelorCDAutoLoaderSupportClass is the creatable class: constructing it activates the COM
 * object by its Guid, and each extern method is forwarded by the runtime to that object.
 * ICalbelorCDOutputSupport, ICalbelorCDOutputSupport2 and ICalbelorCDOutputSupport3 form a chain,
 * each extending the one before. The enums give names to the status and manufacturer codes
 * returned through out parameters, and the sink helper is a hidden event-interface implementation
 * carrying an integer cookie. Warning 1591 is disabled so the public members need no XML doc
 * comments.
 */
#pragma warning disable 1591

namespace NorteTo
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FHidden keeps this helper out of type-library browsing, and ClassInterfaceType.None stops
    /// the runtime from generating a class interface, so COM sees only the events interface it
    /// implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ICalbelorCDAutoLoaderSupportEvents_SinkHelper : _ICalbelorCDAutoLoaderSupportEvents
    {
        /// <summary>
        /// Starts at 0 and is public so code holding the helper can store and read the cookie value
        /// directly.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a helper.
        /// </summary>
        internal _ICalbelorCDAutoLoaderSupportEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// ComImport plus Guid means a new instance is created through COM activation of that class ID
    /// rather than by a managed constructor. The ComSourceInterfaces string names the events
    /// interface and ends with two null characters to close the list. FCanCreate marks the class as
    /// creatable.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("NorteTo._ICalbelorCDAutoLoaderSupportEvents\0\0")]
    [Guid("68D076DF-4DF8-4FC3-9831-359151C963FD")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CalbelorCDAutoLoaderSupportClass : ICalbelorCDAutoLoaderSupport, CalbelorCDAutoLoaderSupport, _ICalbelorCDAutoLoaderSupportEvents_Event, ICalbelorCDOutputSupport3
    {
        /// <summary>
        /// Every member here is extern with a runtime-supplied body, so a call is dispatched to the
        /// matching method of the underlying COM object. Because no method has PreserveSig, a
        /// failure HRESULT from the object is thrown as an exception, and out values come back only
        /// on success.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void LoadMedia(out CalbelorCDOutputSupportStatus pnStatus, out CalbelorCDLowMediaStatus pnLMStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UnLoadMedia(out CalbelorCDOutputSupportStatus pnStatus);
        /// <summary>
        /// punkCDSpud is passed as a raw IUnknown pointer and bstrInitString as a BSTR, as the In
        /// and MarshalAs attributes require.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.IUnknown)] object punkCDSpud, [In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ActivateDevice();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsAutoLoader();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetDeviceAddress(out int pnDevIndex, [MarshalAs(UnmanagedType.BStr)] out string pbstrDevAddress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsDeviceEnabled();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableDevice([In] bool bEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetManufacture(out Calbelor_DVDCD_DeviceManufacture pnManufacture);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetAutoLoaderMediaType([MarshalAs(UnmanagedType.BStr)] out string pbstrAutoLoaderMediaType);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetAutoLoaderMediaType([In, MarshalAs(UnmanagedType.BStr)] string bstrAutoLoaderMediaType);
    }

    /// <summary>
    /// InterfaceIsIUnknown places these methods in the vtable right after IUnknown's three slots,
    /// in declaration order. Reordering, inserting or removing a member shifts later slots, and
    /// calls would then reach the wrong native method.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(0x100)]
    [Guid("D40C5E18-D857-483F-8BA2-0165F7A9AE98")]
    public interface ICalbelorCDOutputSupport
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void LoadMedia(out CalbelorCDOutputSupportStatus pnStatus, out CalbelorCDLowMediaStatus pnLMStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnLoadMedia(out CalbelorCDOutputSupportStatus pnStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init([In, MarshalAs(UnmanagedType.IUnknown)] object punkCDSpud, [In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ActivateDevice();
        /// <summary>
        /// The bool result uses default interop marshaling, which maps a four-byte Win32 BOOL to
        /// true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsAutoLoader();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetDeviceAddress(out int pnDevIndex, [MarshalAs(UnmanagedType.BStr)] out string pbstrDevAddress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsDeviceEnabled();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EnableDevice([In] bool bEnable);
    }

    /// <summary>
    /// COM interop builds each interface's vtable only from the members declared on that interface.
    /// The base methods are therefore repeated first, in the same order as in
    /// ICalbelorCDOutputSupport, so the slots line up, and GetManufacture is appended last.
    /// </summary>
    [ComImport]
    [TypeLibType(0x100)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7E2187FD-2FD3-4CF1-8AC3-5EDD2E512656")]
    public interface ICalbelorCDOutputSupport2 : ICalbelorCDOutputSupport
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void LoadMedia(out CalbelorCDOutputSupportStatus pnStatus, out CalbelorCDLowMediaStatus pnLMStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnLoadMedia(out CalbelorCDOutputSupportStatus pnStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init([In, MarshalAs(UnmanagedType.IUnknown)] object punkCDSpud, [In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ActivateDevice();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsAutoLoader();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetDeviceAddress(out int pnDevIndex, [MarshalAs(UnmanagedType.BStr)] out string pbstrDevAddress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsDeviceEnabled();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EnableDevice([In] bool bEnable);
        /// <summary>
        /// This is the only new slot at this level, and it follows all inherited ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetManufacture(out Calbelor_DVDCD_DeviceManufacture pnManufacture);
    }

    /// <summary>
    /// Like the level before it, this interface repeats every earlier method in order so the slot
    /// layout matches the native interface. The two autoloader media-type methods are appended
    /// after GetManufacture.
    /// </summary>
    [ComImport]
    [Guid("36B37181-4E61-4C09-931B-02E3556162E1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(0x100)]
    public interface ICalbelorCDOutputSupport3 : ICalbelorCDOutputSupport2
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void LoadMedia(out CalbelorCDOutputSupportStatus pnStatus, out CalbelorCDLowMediaStatus pnLMStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnLoadMedia(out CalbelorCDOutputSupportStatus pnStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init([In, MarshalAs(UnmanagedType.IUnknown)] object punkCDSpud, [In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ActivateDevice();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsAutoLoader();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetDeviceAddress(out int pnDevIndex, [MarshalAs(UnmanagedType.BStr)] out string pbstrDevAddress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsDeviceEnabled();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EnableDevice([In] bool bEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetManufacture(out Calbelor_DVDCD_DeviceManufacture pnManufacture);
        /// <summary>
        /// The media type comes back as a BSTR, which the marshaler converts to a managed string
        /// and then frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetAutoLoaderMediaType([MarshalAs(UnmanagedType.BStr)] out string pbstrAutoLoaderMediaType);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetAutoLoaderMediaType([In, MarshalAs(UnmanagedType.BStr)] string bstrAutoLoaderMediaType);
    }

    /// <summary>
    /// Members have implicit values 0, 1 and 2 in declaration order, and these values must match
    /// the integers the native object writes. Reordering the members changes how returned codes are
    /// read.
    /// </summary>
    public enum CalbelorCDLowMediaStatus
    {
        CDLMS_LOW_MEDIA_NA,
        CDLMS_LOW_MEDIA,
        CDLMS_MEDIA_NOT_LOW
    }

    /// <summary>
    /// The values run from 0 to 5 in declaration order. For example, an UnLoadMedia result of 4
    /// reads as CDSS_UNLOADMEDIADONE.
    /// </summary>
    public enum CalbelorCDOutputSupportStatus
    {
        CDSS_NEEDINSERTCD,
        CDSS_LOADMEDIADONE,
        CDSS_LOADMEDIAERROR,
        CDSS_NEEDUNLOADCD,
        CDSS_UNLOADMEDIADONE,
        CDSS_UNLOADMEDIAERROR
    }

    /// <summary>
    /// GetManufacture writes one of these codes, numbered 0 to 3 in declaration order, with 0
    /// meaning not available.
    /// </summary>
    public enum Calbelor_DVDCD_DeviceManufacture
    {
        DVDCDMADE_NOT_AVAILABLE,
        DVDCDMADE_MICROORBIT,
        DVDCDMADE_DATATRONICS,
        DVDCDMADE_ACRONOVA
    }
}
