// Stand-in for the CefSharp Chromium browser (not served by the registry): the handler and request interfaces the code names; loads nothing.
namespace CefSharp
{
    public enum CEF { IsInitialized, Initialize, VisitAllCookies }
    public interface ICookieVisitor
    {
    }
    public interface IDownloadHandler
    {
    }
    public interface ILoadHandler
    {
    }
    public interface IRequest
    {
        string Url { get; set; }
    }
    public interface IRequestHandler
    {
    }
    public interface IRequestResponse
    {
        dynamic Request { get; set; }
    }
    public interface IWebBrowser
    {
        string Address { get; set; }
        dynamic GetBoundObjects();
        bool IsBrowserInitialized { get; set; }
        dynamic IsLoading { get; set; }
        void Load(string url);
        object LoadHandler { get; set; }
        void RegisterJsObject(string p0, object p1);
        void Reload(bool ignoreCache);
        object RequestHandler { get; set; }
        void ShowDevTools();
        void Stop();
    }
    public class NavigationType
    {
    }
}
