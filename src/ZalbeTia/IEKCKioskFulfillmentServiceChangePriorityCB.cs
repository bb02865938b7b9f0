/*
 * Declares a COM callback interface, bound through the IUnknown vtable only, with one method that
 * receives a cookie string and a success flag.
 */
namespace ZalbeTia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImportAttribute()]
    [GuidAttribute("79622066-D980-4B13-ABE3-FB685DD1B787")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCKioskFulfillmentServiceChangePriorityCB {
        
        /// <summary>
        /// PreserveSig is not set, so the native signature returns an HRESULT that the runtime maps
        /// to and from exceptions.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ChangeProductPriorityComplete([In] [MarshalAs(UnmanagedType.BStr)] string bstrCallBackCookie, [In] bool bAllSuccessful);
    }
}
