/*
 * Declares a COM-imported class with no managed method bodies: the runtime forwards each call to
 * the COM object, which does the work. CleanUp takes order IDs, an async cookie and a callback.
 * The other two methods pass order-ID arrays in and out as VARIANTs.
 */
namespace EPXCLEANERUPPERLib
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The source-interface list holds two interface names, separated and ended by null characters;
  /// the runtime uses it to hook up the class's event interfaces.
  /// </summary>
  [Guid("9E0EB587-1EC6-43AA-85C9-9CC6B68AA5A3")]
  [ComSourceInterfaces("EPXCLEANERUPPERLib.IEpxProgressEvents\0EPXCLEANERUPPERLib._IEpxCleanerUppererEvents\0\0")]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport]
  public class EpxCleanerUppererClass : IEpxCleanerUpperer, EpxCleanerUpperer, IEpxProgressEvents_Event, IEpxCleanerUpperer2, _IEpxCleanerUppererEvents_Event
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1)]
    public virtual extern void CleanUp([MarshalAs(UnmanagedType.Struct)] object arrOrderIDs, [In] int nAsyncOpCookie, [MarshalAs(UnmanagedType.IUnknown)] [In] object pUnkCB, [MarshalAs(UnmanagedType.BStr)] [In] string bstrIidCB);

    /// <summary>
    /// Both outputs come back as VARIANTs, which the runtime unwraps into plain objects.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    public virtual extern void GetOrderIdsToClean([In][MarshalAs(UnmanagedType.Struct)] object arrInitialOrderIds, [MarshalAs(UnmanagedType.Struct)] out object arrOrderIdsToCleanResources, [MarshalAs(UnmanagedType.Struct)] out object arrOrderIdsToCleanDBRecords);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetOrderIdsToWorkOn([In][MarshalAs(UnmanagedType.Struct)] object arrTaskOrderIds, [In][MarshalAs(UnmanagedType.IUnknown)] object pUnkOrderCollection);
  }
}
