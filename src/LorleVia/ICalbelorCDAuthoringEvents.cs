/*
 * Declares an imported COM interface whose one method takes an order id, a product id and a
 * completion code as inputs; the runtime forwards calls to the underlying COM object.
 */
namespace LorleVia {
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.Guid("BEAE2CEB-BD0B-46DB-80CC-71231E20FB9F")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICalbelorCDAuthoringEvents {
        
        /// <summary>
        /// Because the interface is IUnknown-based, calls bind by vtable slot order; DispId 1
        /// serves late-bound IDispatch callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void CDAuthoringDone(
            [System.Runtime.InteropServices.In()] int nOrderId, 
            [System.Runtime.InteropServices.In()] int nProdId, 
            [System.Runtime.InteropServices.In()] IEKCCompletionCode completeType);
    }
}
