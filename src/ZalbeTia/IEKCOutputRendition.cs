/*
 * Declares a COM-imported interface for handing a rendition to a native object, cancelling it, and
 * reading back its order ID. Calls go through the vtable in declaration order, so Fulfill, Cancel
 * and the OrderId getter must stay in this order.
 */
namespace ZalbeTia {
    using System.Runtime.InteropServices;
    
    [System.Runtime.InteropServices.GuidAttribute("0EA5E948-93B1-11D3-BF8A-0004AC962330")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEKCOutputRendition {
        /// <summary>
        /// pUnk is passed as a raw IUnknown and refiid as a BSTR string rather than a Guid, so
        /// callers supply the interface ID in text form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Fulfill(
                    [System.Runtime.InteropServices.In()]
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, 
                    [System.Runtime.InteropServices.In()]
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string refiid, 
                    [System.Runtime.InteropServices.In()]
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Cancel();
        
        /// <summary>
        /// Read-only here; the getter returns a BSTR that the runtime converts to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0x60010002)]
        string OrderId {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
