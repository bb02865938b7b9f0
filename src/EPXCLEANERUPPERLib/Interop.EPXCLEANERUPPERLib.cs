/*
 * Defines the COM interfaces, event delegates and sink helpers through which managed code talks to
 * the order clean-up component. Calls on IEpxCleanerUpperer and IEpxCleanerUpperer2 go straight to
 * the COM object. Events flow the other way: the COM object calls a sink helper's interface
 * methods, and each one forwards to its matching delegate field if that field is set. Progress
 * events carry an nAsyncOpCookie, the same kind of int that CleanUp accepts, so a handler can tell
 * which operation they belong to.
 */
namespace EPXCLEANERUPPERLib
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Because this interface is IUnknown-based, the component calls these methods through the vtable
  /// rather than through IDispatch; all three report on one operation identified by its cookie.
  /// </summary>
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  [Guid("42007783-735E-48A7-BC9D-D73717E60C3C")]
  public interface IEpxProgressEvents
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void OperationBegin([In] int nAsyncOpCookie);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void OperationProgress([In] int nAsyncOpCookie, [In] int nPercentDone);

    /// <summary>
    /// The result code, error code and BSTR description are passed unchanged to whichever handler
    /// receives them.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void OperationEnd([In] int nAsyncOpCookie, [In] int hrResult, [In] int nErrCode, [In][MarshalAs(UnmanagedType.BStr)] string bstrErrDescription);
  }

  /// <summary>
  /// ComVisible(false) keeps these handler delegates hidden from COM; they exist only for managed
  /// subscribers.
  /// </summary>
  [ComVisible(false)]
  public delegate void IEpxProgressEvents_OperationBeginEventHandler([In] int nAsyncOpCookie);

  [ComVisible(false)]
  public delegate void IEpxProgressEvents_OperationEndEventHandler([In] int nAsyncOpCookie, [In] int hrResult, [In] int nErrCode, [In][MarshalAs(UnmanagedType.BStr)] string bstrErrDescription);

  [ComVisible(false)]
  public delegate void IEpxProgressEvents_OperationProgressEventHandler([In] int nAsyncOpCookie, [In] int nPercentDone);

  [ComImport]
  [Guid("6DACD84D-FBB7-4044-9424-3406CBEB0B5B")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  public interface IEpxCleanerUpperer
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1)]
    void CleanUp([MarshalAs(UnmanagedType.Struct)] object arrOrderIDs, [In] int nAsyncOpCookie, [MarshalAs(UnmanagedType.IUnknown)][In] object pUnkCB, [MarshalAs(UnmanagedType.BStr)][In] string bstrIidCB);
  }

  [ComImport]
  [Guid("96F3802A-B77E-46D4-8694-17D1E49E7738")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  public interface IEpxCleanerUpperer2
  {
    /// <summary>
    /// The out parameters arrive as VARIANTs, so callers must cast or unwrap the resulting objects
    /// themselves.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void GetOrderIdsToClean([In][MarshalAs(UnmanagedType.Struct)] object arrInitialOrderIds, [MarshalAs(UnmanagedType.Struct)] out object arrOrderIdsToCleanResources, [MarshalAs(UnmanagedType.Struct)] out object arrOrderIdsToCleanDBRecords);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetOrderIdsToWorkOn([In][MarshalAs(UnmanagedType.Struct)] object arrTaskOrderIds, [In][MarshalAs(UnmanagedType.IUnknown)] object pUnkOrderCollection);
  }

  [TypeLibType(TypeLibTypeFlags.FHidden)]
  [ClassInterface(ClassInterfaceType.None)]
  public sealed class IEpxProgressEvents_SinkHelper : IEpxProgressEvents
  {
    /// <summary>
    /// This is a public handler slot; the sink does nothing for an event whose slot is null.
    /// </summary>
    public IEpxProgressEvents_OperationBeginEventHandler m_OperationBeginDelegate;

    public IEpxProgressEvents_OperationProgressEventHandler m_OperationProgressDelegate;

    public IEpxProgressEvents_OperationEndEventHandler m_OperationEndDelegate;

    /// <summary>
    /// The constructor sets this to zero; the sink's own methods never read it.
    /// </summary>
    public int m_dwCookie;

    public void OperationBegin(int nAsyncOpCookie)
    {
      // Copying the field into a local before the null check means that a handler cleared on
      // another thread between the check and the call cannot cause a null dereference.
      IEpxProgressEvents_OperationBeginEventHandler operationBeginDelegate = m_OperationBeginDelegate;
      if (operationBeginDelegate != null)
      {
        operationBeginDelegate(nAsyncOpCookie);
        return;
      }
    }

    public void OperationProgress(int nAsyncOpCookie, int nPercentDone)
    {
      IEpxProgressEvents_OperationProgressEventHandler operationProgressDelegate = m_OperationProgressDelegate;
      if (operationProgressDelegate != null)
      {
        operationProgressDelegate(nAsyncOpCookie, nPercentDone);
        return;
      }
    }

    public void OperationEnd(int nAsyncOpCookie, int hrResult, int nErrCode, string bstrErrDescription)
    {
      IEpxProgressEvents_OperationEndEventHandler operationEndDelegate = m_OperationEndDelegate;
      if (operationEndDelegate != null)
      {
        operationEndDelegate(nAsyncOpCookie, hrResult, nErrCode, bstrErrDescription);
        return;
      }
    }

    /// <summary>
    /// The constructor is internal, so only this assembly can create sinks; every slot starts null,
    /// so incoming events are dropped until a handler is assigned.
    /// </summary>
    internal IEpxProgressEvents_SinkHelper()
    {
      m_dwCookie = 0;
      m_OperationBeginDelegate = null;
      m_OperationProgressDelegate = null;
      m_OperationEndDelegate = null;
    }
  }

  [TypeLibType(TypeLibTypeFlags.FHidden)]
  [ClassInterface(ClassInterfaceType.None)]
  public sealed class _IEpxCleanerUppererEvents_SinkHelper : _IEpxCleanerUppererEvents
  {
    public _IEpxCleanerUppererEvents_OnOrdersCleanedUpEventHandler m_OnOrdersCleanedUpDelegate;

    public _IEpxCleanerUppererEvents_OnOrdersCleanedUpDoneEventHandler m_OnOrdersCleanedUpDoneDelegate;

    public int m_dwCookie;

    /// <summary>
    /// The order-ID VARIANT is handed to the handler as the same object, with no conversion.
    /// </summary>
    public void OnOrdersCleanedUp(object nOrderIDs)
    {
      _IEpxCleanerUppererEvents_OnOrdersCleanedUpEventHandler onOrdersCleanedUpDelegate = m_OnOrdersCleanedUpDelegate;
      if (onOrdersCleanedUpDelegate != null)
      {
        onOrdersCleanedUpDelegate(nOrderIDs);
        return;
      }
    }

    public void OnOrdersCleanedUpDone()
    {
      // This uses the same copy-then-check pattern as the progress sink, for the parameterless
      // completion event.
      _IEpxCleanerUppererEvents_OnOrdersCleanedUpDoneEventHandler onOrdersCleanedUpDoneDelegate = m_OnOrdersCleanedUpDoneDelegate;
      if (onOrdersCleanedUpDoneDelegate != null)
      {
        onOrdersCleanedUpDoneDelegate();
        return;
      }
    }

    internal _IEpxCleanerUppererEvents_SinkHelper()
    {
      m_dwCookie = 0;
      m_OnOrdersCleanedUpDelegate = null;
      m_OnOrdersCleanedUpDoneDelegate = null;
    }
  }

  /// <summary>
  /// This is a dispatch-only interface: the component raises these events through IDispatch using
  /// DispIds 1 and 2, so those IDs must stay as they are.
  /// </summary>
  [ComImport]
  [Guid("99272536-CAFB-4F38-AA88-446529D7DB5F")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [TypeLibType(TypeLibTypeFlags.FDispatchable)]
  public interface _IEpxCleanerUppererEvents
  {
    /// <summary>
    /// PreserveSig stops a failure HRESULT from this call from being turned into a managed
    /// exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(1)]
    void OnOrdersCleanedUp([In][MarshalAs(UnmanagedType.Struct)] object nOrderIDs);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(2)]
    void OnOrdersCleanedUpDone();
  }

  [ComVisible(false)]
  public delegate void _IEpxCleanerUppererEvents_OnOrdersCleanedUpDoneEventHandler();

  [ComVisible(false)]
  public delegate void _IEpxCleanerUppererEvents_OnOrdersCleanedUpEventHandler([In][MarshalAs(UnmanagedType.Struct)] object nOrderIDs);
}
