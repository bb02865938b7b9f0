// Stand-in for the interop of the maker's movie-creator COM server (Velneto.RetailPlatform.RpMovieCreator): the movie
// creator's interface, its events interface and the event delegates, with the members the code calls, and its coclass
// (RpMovieCreatorClass). The server that renders movies is not here: the coclass takes a job's pictures, music and
// settings and answers each analysis, preview and movie of a job with its failed event (on a worker thread, as the
// server raises its events), so no movie is analysed or made.
using System.Threading;

namespace Velneto.RetailPlatform.RpMovieCreator
{
    public interface IRpMovieCreator
    {
        void AddAudio(string orderID, string audioFile);
        void AddImage(string orderID, string imageFile);
        void Analyze(string orderID, bool wait);
        void CreateMovie(string orderID, bool burnDisc, bool wait, string moviePath);
        void DeleteAllAudio(string orderID);
        void DeleteAllImages(string orderID);
        void EnablePanZoomEffect(string orderID, bool enable);
        void EndJob(string orderID);
        void SetAudioSynchronization(string orderID, uint level);
        void SetMovieTheme(string orderID, string themeName);
        void SetNTSCFormat(string orderID);
        void SetPALFormat(string orderID);
        void SetPreviewWindowHandle(string orderID, long windowHandle);
        void SetTitleText(string orderID, ushort titleIndex, string text);
        void StartPreview(string orderID, uint seconds);
        void StopCreateMovie(string orderID);
        void StopPreview(string orderID);
    }

    public interface IRpMovieCreatorEvents
    {
        void CreateMovieProgress(string orderID, int percent);
        void CreateMovieCompleted(string orderID);
        void CreateMovieFailed(string orderID, int error);
        void CreateMovieCanceled(string orderID);
        void AnalysisProgress(string orderID, int percent);
        void AnalysisCompleted(string orderID);
        void AnalysisFailed(string orderID, int error);
        void AnalysisCanceled(string orderID);
        void PreviewCompleted(string orderID, int result);
        void Start(string orderID);
        void EndJobCompleted(string orderID);
        void EndJobFailed(string orderID, int error);
    }

    public delegate void IRpMovieCreatorEvents_CreateMovieProgressEventHandler(string orderID, int percent);
    public delegate void IRpMovieCreatorEvents_CreateMovieCompletedEventHandler(string orderID);
    public delegate void IRpMovieCreatorEvents_CreateMovieFailedEventHandler(string orderID, int error);
    public delegate void IRpMovieCreatorEvents_CreateMovieCanceledEventHandler(string orderID);
    public delegate void IRpMovieCreatorEvents_AnalysisProgressEventHandler(string orderID, int percent);
    public delegate void IRpMovieCreatorEvents_AnalysisCompletedEventHandler(string orderID);
    public delegate void IRpMovieCreatorEvents_AnalysisFailedEventHandler(string orderID, int error);
    public delegate void IRpMovieCreatorEvents_AnalysisCanceledEventHandler(string orderID);
    public delegate void IRpMovieCreatorEvents_PreviewCompletedEventHandler(string orderID, int result);
    public delegate void IRpMovieCreatorEvents_StartEventHandler(string orderID);
    public delegate void IRpMovieCreatorEvents_EndJobCompletedEventHandler(string orderID);
    public delegate void IRpMovieCreatorEvents_EndJobFailedEventHandler(string orderID, int error);

    /// <summary>The movie creator's events as .NET events (the interop's event interface).</summary>
    public interface IRpMovieCreatorEvents_Event
    {
        event IRpMovieCreatorEvents_CreateMovieCompletedEventHandler CreateMovieCompleted;
        event IRpMovieCreatorEvents_CreateMovieFailedEventHandler CreateMovieFailed;
        event IRpMovieCreatorEvents_CreateMovieCanceledEventHandler CreateMovieCanceled;
        event IRpMovieCreatorEvents_AnalysisProgressEventHandler AnalysisProgress;
        event IRpMovieCreatorEvents_AnalysisCompletedEventHandler AnalysisCompleted;
        event IRpMovieCreatorEvents_AnalysisFailedEventHandler AnalysisFailed;
        event IRpMovieCreatorEvents_PreviewCompletedEventHandler PreviewCompleted;
    }

    public class RpMovieCreatorClass : IRpMovieCreator, IRpMovieCreatorEvents_Event
    {
        /// <summary>The error code of the failed events: no movie server here.</summary>
        public const int NoMovieServer = -1;

        public event IRpMovieCreatorEvents_CreateMovieCompletedEventHandler CreateMovieCompleted;
        public event IRpMovieCreatorEvents_CreateMovieFailedEventHandler CreateMovieFailed;
        public event IRpMovieCreatorEvents_CreateMovieCanceledEventHandler CreateMovieCanceled;
        public event IRpMovieCreatorEvents_AnalysisProgressEventHandler AnalysisProgress;
        public event IRpMovieCreatorEvents_AnalysisCompletedEventHandler AnalysisCompleted;
        public event IRpMovieCreatorEvents_AnalysisFailedEventHandler AnalysisFailed;
        public event IRpMovieCreatorEvents_PreviewCompletedEventHandler PreviewCompleted;

        public void AddAudio(string orderID, string audioFile) { }
        public void AddImage(string orderID, string imageFile) { }
        public void DeleteAllAudio(string orderID) { }
        public void DeleteAllImages(string orderID) { }

        public void Analyze(string orderID, bool wait)
        {
            Raise(wait, () => { var e = AnalysisFailed; if (e != null) e(orderID, NoMovieServer); });
        }

        public void CreateMovie(string orderID, bool burnDisc, bool wait, string moviePath)
        {
            Raise(wait, () => { var e = CreateMovieFailed; if (e != null) e(orderID, NoMovieServer); });
        }

        public void StartPreview(string orderID, uint seconds)
        {
            Raise(false, () => { var e = PreviewCompleted; if (e != null) e(orderID, NoMovieServer); });
        }

        public void StopCreateMovie(string orderID)
        {
            Raise(false, () => { var e = CreateMovieCanceled; if (e != null) e(orderID); });
        }

        public void EndJob(string orderID) { }

        public void EnablePanZoomEffect(string orderID, bool enable) { }
        public void SetAudioSynchronization(string orderID, uint level) { }
        public void SetMovieTheme(string orderID, string themeName) { }
        public void SetNTSCFormat(string orderID) { }
        public void SetPALFormat(string orderID) { }
        public void SetPreviewWindowHandle(string orderID, long windowHandle) { }
        public void SetTitleText(string orderID, ushort titleIndex, string text) { }
        public void StopPreview(string orderID) { }

        private static void Raise(bool wait, System.Action raise)
        {
            if (wait)
                raise();
            else
                ThreadPool.QueueUserWorkItem(delegate { raise(); });
        }
    }
}
