/*
 * Declares the dispatch-only event interface that the CD authoring collection calls to report
 * rendering and writing status, each call carrying the current state and a formatted order-number
 * string. It also declares two delegate types whose parameter lists match those event methods, for
 * managed handlers.
 */
namespace LorleVia {
    /// <summary>
    /// Because the interface is IDispatch-only, events arrive through Invoke keyed by DispId, so
    /// the DispIds, not the declaration order, must match the COM side.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("384CE270-1FE8-4FD4-87E4-C740B636B8DA")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _ICalbelorCDAuthoringCollectionEvents {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void CDRenderingStatusUpdate(
            [System.Runtime.InteropServices.In()] EpxRenderingState currentRenderingState, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatedOrderNumbers);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void CDWritingStatusUpdate(
            [System.Runtime.InteropServices.In()] EpxWriterState currentWritingState, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatedOrderNumbers);
    }

    /// <summary>
    /// ComVisible(false) keeps the delegate out of what is exposed to COM; its parameters mirror
    /// CDRenderingStatusUpdate, including the BSTR string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _ICalbelorCDAuthoringCollectionEvents_CDRenderingStatusUpdateEventHandler(
        [System.Runtime.InteropServices.In()] EpxRenderingState currentRenderingState, 
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatedOrderNumbers);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _ICalbelorCDAuthoringCollectionEvents_CDWritingStatusUpdateEventHandler(
        [System.Runtime.InteropServices.In()] EpxWriterState currentWritingState, 
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatedOrderNumbers);
}
