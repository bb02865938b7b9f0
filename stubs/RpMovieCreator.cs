// Stand-in for the interop of the maker's movie-creator COM server (Velneto.RetailPlatform.RpMovieCreator): the movie
// creator's interface, its events interface and the event delegates, with the members the code calls. No movie creator
// object is made here, so no movie is analysed or made.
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
}
