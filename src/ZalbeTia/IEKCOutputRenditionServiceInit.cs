/*
 * Declares a COM-imported interface whose only member, Startup, takes no arguments and returns
 * nothing; a failing HRESULT surfaces as an exception.
 */
namespace ZalbeTia {
    using System.Runtime.InteropServices;
    
    [System.Runtime.InteropServices.GuidAttribute("78CD5C24-93B2-11D3-BF8A-0004AC962330")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEKCOutputRenditionServiceInit {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Startup();
    }
}
