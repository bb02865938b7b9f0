/*
 * Declares two enums and a sealed IImxEvent implementation that relays each of its four callbacks
 * to a matching public delegate field. Each callback checks its delegate for null first, so an
 * event with no handler assigned is dropped instead of throwing. The constructor is internal, so
 * only this assembly can create the helper.
 */
namespace IMXCOMFILESINKCTRLLib {


  // 
  // Enum TALNORIO_METADATA_ALIASKEY
  //
  // Summary of the values:
  //    TALNORIO_METADATA_PERSIST_ALIAS
  public enum TALNORIO_METADATA_ALIASKEY
  {
    /// <summary>
    /// Sole member, so it has the value 0.
    /// </summary>
    TALNORIO_METADATA_PERSIST_ALIAS,
  }


  // 
  // Enum TALNORIO_MMA_DUPLICATE_ENTRY_MODE
  //
  // Summary of the values:
  //    TALNORIO_MMA_DEFAULT
  //    TALNORIO_MMA_SILENTLY_OVERWRITE
  //    TALNORIO_MMA_SILENTLY_RETAIN
  //    TALNORIO_MMA_SILENTLY_APPEND
  //    TALNORIO_MMA_THROW_ERROR
  //    TALNORIO_MMA_REGISTRY_FILE
  //    TALNORIO_MMA_ALIAS_FILE
  public enum TALNORIO_MMA_DUPLICATE_ENTRY_MODE
  {
    /// <summary>
    /// Members take implicit values 0 through 6 in declaration order, so reordering them changes
    /// their numbers.
    /// </summary>
    TALNORIO_MMA_DEFAULT,
    TALNORIO_MMA_SILENTLY_OVERWRITE,
    TALNORIO_MMA_SILENTLY_RETAIN,
    TALNORIO_MMA_SILENTLY_APPEND,
    TALNORIO_MMA_THROW_ERROR,
    TALNORIO_MMA_REGISTRY_FILE,
    TALNORIO_MMA_ALIAS_FILE,
  }


  // 
  // Sink helper for interface IImxEvent
  //
  [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
  public sealed class IImxEvent_SinkHelper : IImxEvent
  {
    public IImxEvent_EventStartedEventHandler m_EventStartedDelegate;
    public IImxEvent_EventDoneEventHandler m_EventDoneDelegate;
    public IImxEvent_EventProgressEventHandler m_EventProgressDelegate;
    public IImxEvent_EventErrorEventHandler m_EventErrorDelegate;
    /// <summary>
    /// Set to 0 in the constructor; nothing in this class reads or changes it afterwards.
    /// </summary>
    public int  m_dwCookie;
    public void EventStarted(int a)
    {
      if (m_EventStartedDelegate != null)
        {
          m_EventStartedDelegate(a);
        }
    }
    public void EventDone(int a)
    {
      if (m_EventDoneDelegate != null)
        {
          m_EventDoneDelegate(a);
        }
    }
    public void EventProgress(int a, int b)
    {
      if (m_EventProgressDelegate != null)
        {
          m_EventProgressDelegate(a, b);
        }
    }
    /// <summary>
    /// Passes all seven arguments to the delegate unchanged and in the same order.
    /// </summary>
    public void EventError(int a, short b, string c, int d, string e, string f, int g)
    {
      if (m_EventErrorDelegate != null)
        {
          m_EventErrorDelegate(a, b, c, d, e, f, g);
        }
    }
    /// <summary>
    /// Leaves every delegate null, so callbacks do nothing until a handler is assigned.
    /// </summary>
    internal IImxEvent_SinkHelper()
    {
      this.m_dwCookie = 0;
      this.m_EventStartedDelegate = null;
      this.m_EventDoneDelegate = null;
      this.m_EventProgressDelegate = null;
      this.m_EventErrorDelegate = null;
    }
  }

}
