/*
 * Receives movie-creation, analysis, preview, start and end-job callbacks through the
 * IRpMovieCreatorEvents interface and passes each one on to a matching public delegate field. Each
 * of the twelve interface methods checks its own delegate and, when one is set, invokes it with
 * the same arguments, so a callback with no handler is silently dropped. Because the constructor
 * is internal, only code in this assembly can create one; the delegates and a cookie value are
 * public fields set after construction.
 */
namespace EpxMovieCreatorLib
{
  /// <summary>
  /// FHidden hides the type in type-library browsers, and ClassInterfaceType.None stops a class
  /// interface being generated, so COM callers reach it only through IRpMovieCreatorEvents.
  /// </summary>
  [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
  public sealed class IRpMovieCreatorEvents_SinkHelper : Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents {
    /// <summary>
    /// Each delegate field backs one interface method, and null means no handler. Since these are
    /// ordinary delegates, a combined multicast value invokes every target in order.
    /// </summary>
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_CreateMovieProgressEventHandler m_CreateMovieProgressDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_CreateMovieCompletedEventHandler m_CreateMovieCompletedDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_CreateMovieFailedEventHandler m_CreateMovieFailedDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_CreateMovieCanceledEventHandler m_CreateMovieCanceledDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_AnalysisProgressEventHandler m_AnalysisProgressDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_AnalysisCompletedEventHandler m_AnalysisCompletedDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_AnalysisFailedEventHandler m_AnalysisFailedDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_AnalysisCanceledEventHandler m_AnalysisCanceledDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_PreviewCompletedEventHandler m_PreviewCompletedDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_StartEventHandler m_StartDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_EndJobCompletedEventHandler m_EndJobCompletedDelegate;
    public Velneto.RetailPlatform.RpMovieCreator.IRpMovieCreatorEvents_EndJobFailedEventHandler m_EndJobFailedDelegate;
    /// <summary>
    /// Set to 0 in the constructor; nothing in this class reads or changes it afterwards, so its
    /// value is whatever outside code assigns.
    /// </summary>
    public int m_dwCookie;
    
    /// <summary>
    /// The null check matters: invoking an unset delegate would throw NullReferenceException back
    /// to the event source. Both arguments pass through unchanged; the other eleven methods follow
    /// the same pattern with one or two arguments.
    /// </summary>
    public void CreateMovieProgress(string a, int b) {
      if ((this.m_CreateMovieProgressDelegate != null)) {
        this.m_CreateMovieProgressDelegate(a, b);
      }
    }
    
    public void CreateMovieCompleted(string a) {
      if ((this.m_CreateMovieCompletedDelegate != null)) {
        this.m_CreateMovieCompletedDelegate(a);
      }
    }
    
    public void CreateMovieFailed(string a, int b) {
      if ((this.m_CreateMovieFailedDelegate != null)) {
        this.m_CreateMovieFailedDelegate(a, b);
      }
    }
    
    public void CreateMovieCanceled(string a) {
      if ((this.m_CreateMovieCanceledDelegate != null)) {
        this.m_CreateMovieCanceledDelegate(a);
      }
    }
    
    public void AnalysisProgress(string a, int b) {
      if ((this.m_AnalysisProgressDelegate != null)) {
        this.m_AnalysisProgressDelegate(a, b);
      }
    }
    
    public void AnalysisCompleted(string a) {
      if ((this.m_AnalysisCompletedDelegate != null)) {
        this.m_AnalysisCompletedDelegate(a);
      }
    }
    
    public void AnalysisFailed(string a, int b) {
      if ((this.m_AnalysisFailedDelegate != null)) {
        this.m_AnalysisFailedDelegate(a, b);
      }
    }
    
    public void AnalysisCanceled(string a) {
      if ((this.m_AnalysisCanceledDelegate != null)) {
        this.m_AnalysisCanceledDelegate(a);
      }
    }
    
    /// <summary>
    /// Unlike the other Completed callbacks, this one carries an int as well as the string,
    /// matching its two-argument delegate.
    /// </summary>
    public void PreviewCompleted(string a, int b) {
      if ((this.m_PreviewCompletedDelegate != null)) {
        this.m_PreviewCompletedDelegate(a, b);
      }
    }
    
    public void Start(string a) {
      if ((this.m_StartDelegate != null)) {
        this.m_StartDelegate(a);
      }
    }
    
    public void EndJobCompleted(string a) {
      if ((this.m_EndJobCompletedDelegate != null)) {
        this.m_EndJobCompletedDelegate(a);
      }
    }
    
    public void EndJobFailed(string a, int b) {
      if ((this.m_EndJobFailedDelegate != null)) {
        this.m_EndJobFailedDelegate(a, b);
      }
    }
    
    /// <summary>
    /// Leaves every handler unset, so until a delegate is assigned each callback is a no-op.
    /// </summary>
    internal IRpMovieCreatorEvents_SinkHelper() {
      this.m_dwCookie = 0;
      this.m_CreateMovieProgressDelegate = null;
      this.m_CreateMovieCompletedDelegate = null;
      this.m_CreateMovieFailedDelegate = null;
      this.m_CreateMovieCanceledDelegate = null;
      this.m_AnalysisProgressDelegate = null;
      this.m_AnalysisCompletedDelegate = null;
      this.m_AnalysisFailedDelegate = null;
      this.m_AnalysisCanceledDelegate = null;
      this.m_PreviewCompletedDelegate = null;
      this.m_StartDelegate = null;
      this.m_EndJobCompletedDelegate = null;
      this.m_EndJobFailedDelegate = null;
    }
  }
}
