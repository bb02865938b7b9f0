/*
 * Declares an IUnknown-based COM interface that reads or sets an order id and adds or removes
 * products by id. Native slots follow declaration order: OrderId getter, OrderId setter,
 * AddProduct, then RemoveProduct. IEpxRenditionSetup2 repeats them in this same order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    [ComImport, System.Runtime.InteropServices.Guid("BF7BA9DC-6ADC-4420-A4D7-9BD0E8B9CE2F"), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEpxRenditionSetup
    {
        [DispId(1610678272)]
        int OrderId { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct(int lProductId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveProduct(int lProductId);
    }
    #endregion
}
