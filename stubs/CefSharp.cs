// Stand-in for the CefSharp Chromium browser (not served by the registry): the handler and request interfaces the code names; loads nothing.
// CefSharp.WinForms.WebView: the WinForms web view, with no browser engine behind it: initialized once its window exists, it
// keeps the address it is told to load and shows it as plain text.
namespace CefSharp
{
    // the browser engine: never started here, so it holds no cookies to visit
    public static class CEF
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Only sets IsInitialized and returns true; CefSharp starts the Chromium engine here, but
        /// this stub starts nothing and ignores the settings.
        /// </summary>
        public static bool Initialize(Settings settings)
        {
            IsInitialized = true;
            return true;
        }

        /// <summary>
        /// Always false, and the visitor is never called; CefSharp returns true when it starts
        /// visiting the stored cookies.
        /// </summary>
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
namespace CefSharp.WinForms
{
    public class WebView : System.Windows.Forms.Control, IWebBrowser, System.ComponentModel.INotifyPropertyChanged
    {
        private bool _initialized;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string Address { get; set; }
        public bool IsLoading { get; set; }
        public object LoadHandler { get; set; }
        public object RequestHandler { get; set; }

        public bool IsBrowserInitialized
        {
            get { return _initialized; }
            set
            {
                _initialized = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsBrowserInitialized"));
            }
        }

        private readonly System.Collections.Generic.Dictionary<string, object> _boundObjects = new System.Collections.Generic.Dictionary<string, object>();

        public System.Collections.Generic.IDictionary<string, object> GetBoundObjects()
        {
            return _boundObjects;
        }

        public void RegisterJsObject(string name, object objectToBind)
        {
            _boundObjects[name] = objectToBind;
        }

        /// <summary>
        /// Only keeps the address and repaints it as text, where CefSharp's WebView navigates to
        /// the page.
        /// </summary>
        public void Load(string url)
        {
            Address = url;
            Invalidate();
        }

        public void Reload(bool ignoreCache)
        {
            Invalidate();
        }

        public void ShowDevTools()
        {
        }

        public void Stop()
        {
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            IsBrowserInitialized = true;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(Address))
                System.Windows.Forms.TextRenderer.DrawText(e.Graphics, Address, Font, ClientRectangle, System.Drawing.Color.White, System.Windows.Forms.TextFormatFlags.WordBreak);
        }
    }
}
