/*
 * Declares two IUnknown-based COM interfaces for querying and controlling the CD devices behind
 * the authoring component. They list devices with their enabled flags, check for and unload an
 * autoloader, reset devices and report whether the component is initialized.
 * ICalbelorCDDeviceInfo2 repeats the first interface's six methods and adds a manufacturer query.
 * Calls bind by vtable slot, so declaration order is the contract.
 */
namespace LorleVia {
    /// <summary>
    /// No DispIds are given because the interface is IUnknown-based: each method is reached by its
    /// position after the three IUnknown slots, so inserting or reordering methods shifts every
    /// later call.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("25DBA3D5-3B66-448B-8570-E21652D0C5DE")]
    public interface ICalbelorCDDeviceInfo {
        
        /// <summary>
        /// Both outputs are VARIANTs, so callers receive plain objects and must cast them; a
        /// SAFEARRAY inside becomes a managed array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetCDDeviceList(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object parrDevNames, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object parrDevEnabledFlag);
        
        /// <summary>
        /// The bool is the [out, retval] value marshalled as VARIANT_BOOL; the real return is an
        /// HRESULT that throws on failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool IsAutoLoaderAvailable();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetAutoLoaderAddress([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrDevAddress);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AutoLoaderUnloadMedia();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResetCDDevices();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool IsCDAuthoringComponentInitialized();
    }

    /// <summary>
    /// COM interop does not carry base interface slots into a derived ComImport interface, so the
    /// inherited methods are redeclared with new, in the base's order, to keep their vtable
    /// positions. GetDeviceManufacture takes the next slot after them.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.Guid("C1C5DA76-8F9C-4656-8FA1-D1801356533F")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICalbelorCDDeviceInfo2 : ICalbelorCDDeviceInfo {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void GetCDDeviceList(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object parrDevNames, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object parrDevEnabledFlag);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new bool IsAutoLoaderAvailable();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void GetAutoLoaderAddress([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrDevAddress);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void AutoLoaderUnloadMedia();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void ResetCDDevices();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new bool IsCDAuthoringComponentInitialized();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetDeviceManufacture(out Epx_DVDCD_DeviceManufacture pnManufacture);
    }
}
