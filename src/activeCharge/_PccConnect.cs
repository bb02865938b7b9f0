/*
 * Declares the COM interface that attaches a callback object to the unmanaged component and later
 * detaches it, each call returning a bool.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace activeCharge {
/// <summary>
/// Connect marshals the callback as an interface pointer, while Disconnect sends an IDispatch
/// object.
/// </summary>
[ComImport, Guid("8981C588-A15C-4380-A0FB-3D9222A0A19D"), TypeLibType((short) 4304)]
public interface _PccConnect
{
    // Dispatch ID: 0x60030000
    [DispId(0x60030000)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool Connect([MarshalAs(UnmanagedType.Interface), In, Out] ref PccCallBack ClsCallBack);

    // Dispatch ID: 0x60030001
    [DispId(0x60030001)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool Disconnect([ MarshalAs(UnmanagedType.IDispatch), In, Out] ref object ClsCallBack);
}

}
