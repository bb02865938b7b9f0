/*
 * Declares an IUnknown-only COM interface whose single method takes a file name and an append flag
 * as inputs.
 */
namespace ZalbeTia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImportAttribute()]
    [GuidAttribute("5C4D930D-F68E-4F8F-BCF6-F0D0C16E24F5")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCKioskFulfillmentServiceDebugging {
        
        /// <summary>
        /// The name string crosses as a BSTR, and a failing HRESULT reaches managed callers as an
        /// exception.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DumpInternalState([In] [MarshalAs(UnmanagedType.BStr)] string bstrFileName, [In] bool bAppend);
    }
}
