#pragma warning disable CS1591

namespace GenericMovieCreatorLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("9D213C70-28F3-49EE-92E2-6BD3BBED015D")]
    [TypeLibType(4096)]
    [InterfaceType(2)]
    public interface _IEKGenericMovieCreatorEvents
    {
        
        /// <summary>
        /// The DispIds 1 through 9 must match the component's dispatch IDs. If they are renumbered,
        /// events reach the wrong method even when the names stay the same.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateMovieProgress([In] int percentComplete);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateMovieCompleted();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateMovieCanceled();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateMovieFailed([In] int errCode);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AnalysisProgress([In] int percentComplete);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AnalysisCompleted();
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AnalysisCanceled();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AnalysisFailed([In] int errCode);
        
        /// <summary>
        /// Preview has this one event and no separate failure event, so every outcome it reports
        /// comes through errCode.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PreviewCompleted([In] int errCode);
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of any type library exported from this assembly.
    /// Each delegate has the same parameters as one interface method, so a handler can be attached
    /// to each event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_CreateMovieProgressEventHandler([In] int percentComplete);
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_CreateMovieCompletedEventHandler();
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_CreateMovieCanceledEventHandler();
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_CreateMovieFailedEventHandler([In] int errCode);
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_AnalysisProgressEventHandler([In] int percentComplete);
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_AnalysisCompletedEventHandler();
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_AnalysisCanceledEventHandler();
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_AnalysisFailedEventHandler([In] int errCode);
    
    [ComVisible(false)]
    public delegate void _IEKGenericMovieCreatorEvents_PreviewCompletedEventHandler([In] int errCode);
}
#pragma warning restore CS1591
