// Stand-in for the CefSharp Chromium browser (not served by the registry): the handler and request interfaces the code names; loads nothing.
namespace CefSharp
{
    // the browser engine: never started here, so it holds no cookies to visit
    public static class CEF
    {
        public static bool IsInitialized { get; private set; }

        public static bool Initialize(Settings settings)
        {
            IsInitialized = true;
            return true;
        }

        public static bool VisitAllCookies(ICookieVisitor visitor)
        {
            return false;
        }
    }
    public class Settings
    {
        public string CachePath { get; set; }
    }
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
        System.Collections.Generic.IDictionary<string, string> GetHeaders();
        void SetHeaders(System.Collections.Generic.IDictionary<string, string> headers);
        string Url { get; set; }
    }
    public interface IRequestHandler
    {
    }
    public interface IRequestResponse
    {
        IRequest Request { get; set; }
    }
    public interface IWebBrowser
    {
        string Address { get; set; }
        System.Collections.Generic.IDictionary<string, object> GetBoundObjects();
        bool IsBrowserInitialized { get; set; }
        bool IsLoading { get; set; }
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
