using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.Chromium;
using System.Reflection;
using System.Drawing;
using CefSharp;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.Web
{
    /// <summary>
    /// This class implements IWebControl for Windows XP compatable applications.
    /// </summary>
    public class ChromiumCommon : IWebControl2, IWebControl, IWebControlHistory, IWebControlScrolling, IWebControlAuthentication
    {
        /// <summary>
        /// This maximum script inject attempts is needed for the CefSharp.Wpf.ChromiumWebBrowser 
        /// control, as the below error maybe encountered.
        /// 
        /// Browser.InvokeAsyncAfterBrowserCreated(() => Browser.GetMainFrame().ExecuteJavaScriptAsync(js))
        /// 
        /// {System.InvalidOperationException: The requested operation cannot be performed until the 
        /// Graphics Handle is created.
        ///    at CefSharp.Wpf.ChromiumWebBrowser.ResetDpi()
        ///    at CefSharp.Wpf.ChromiumWebBrowser.ResizeBrowser(Int32 newWidth, Int32 newHeight)
        ///    at CefSharp.Wpf.ChromiumWebBrowser.MarginOnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        ///    at System.Windows.DependencyObject.NotifyPropertyChange(DependencyPropertyChangedEventArgs args)
        ///    at System.Windows.DependencyObject.UpdateEffectiveValue(EntryIndex entryIndex, 
        ///                                 DependencyProperty dp, PropertyMetadata metadata, EffectiveValueEntry oldEntry, 
        ///                                 EffectiveValueEntry& newEntry, Boolean coerceWithDeferredReference, 
        ///                                 Boolean coerceWithCurrentValue, OperationType operationType)
        ///    at System.Windows.DependencyObject.SetValueCommon(DependencyProperty dp, Object value, 
        ///                 PropertyMetadata metadata, Boolean coerceWithDeferredReference, 
        ///                 Boolean coerceWithCurrentValue, OperationType operationType, Boolean isInternal)
        ///    at System.Windows.DependencyObject.SetCurrentValueInternal(DependencyProperty dp, Object value)
        ///    at System.Windows.Controls.Control.set_Visibility(Visibility value)
        ///    at System.Windows.Controls.Control.set_IsEnabled(Boolean value)
        ///    at CefSharp.Wpf.ChromiumWebBrowser.set_WebBrowser(IWebBrowser value)
        ///    at System.Windows.Data.BindingExpression.UpdateValue()
        ///    at System.Windows.Data.BindingExpression.ScheduleTransferDueToPropertyChange()
        ///    at System.Windows.Data.BindingExpression.Invalidate(Boolean isASubPropertyChange)
        ///    at System.Windows.Data.BindingExpressionBase.Invalidate()
        ///    at System.Windows.Data.BindingExpressionBase.Dispatcher_ShutdownFinished(Object sender, EventArgs e)
        ///    at System.Windows.Threading.DispatcherHookEventHandler.Invoke(Object sender, DispatcherHookEventArgs e)
        ///    at System.Windows.Threading.Dispatcher.ShutdownImpl()
        ///    at System.Windows.Threading.Dispatcher.InvokeShutdown()
        ///    at System.Windows.Threading.Dispatcher.CriticalInvokeShutdown()
        ///    at System.Windows.Threading.Dispatcher.ThreadFilterMessage(MSG& msg)
        ///    at System.Windows.Threading.Dispatcher.TranslateAndDispatchMessage(MSG& msg)
        ///    at System.Windows.Threading.Dispatcher.PushFrameImpl(DispatcherFrame frame)
        ///    at System.Windows.Threading.Dispatcher.PushFrame(DispatcherFrame frame)
        ///    at System.Windows.Threading.Dispatcher.Run()
        ///    at System.Windows.Application.RunDispatcher(Object ignore)
        ///    at System.Windows.Application.RunInternal(Window window)
        ///    at System.Windows.Application.Run(Window window)
        ///    at System.Windows.Application.Run()
        ///    at System.Windows.Application.<Startup>b__2(Object unused)
        ///    at System.Windows.Threading.ExceptionWrapper.InternalRealCall(Delegate callback, Object args, 
        ///                                                                                         Int32 numArgs)
        ///    at System.Windows.Threading.ExceptionWrapper.TryCatchWhen(Object source, Delegate callback, Object args, 
        ///                                             Int32 numArgs, Delegate catchHandler)}
        ///}
        /// </summary>
        private const int _MAX_SCRIPT_INJECT_ATTEMPTS = 10;

      /// <summary>
      /// Upon browser intialization the CefSharp C# code will expose a javascript object, named by
      /// the const JsSdkObjectName, in the browser. For example from javascript we can access/call
      /// external.GetVersion() and it will return "1.0".
      /// </summary>
      public const String JsSdkObjectName = "external";

        /// <summary>
        /// Internal logging helper.
        /// </summary>
        private ILoggingHelper _log = null;

        /// <summary>
        /// Accessor logging helper.
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("ChromiumCommon");
                }

                return _log;
            }
        }

        /// <summary>
        /// Parent web control.
        /// </summary>
        private IWebControl _owner = null;

        /// <summary>
        /// Method that returns whether the current thread is not the main/UI thread.
        /// </summary>
        /// <returns>True if this current executing thread is not the main/UI thread, false otherwise.</returns>
        public delegate Boolean IsInvokeMainThreadNeeded();

        /// <summary>
        /// Method to invoke on the main thread.
        /// </summary>
        /// <param name="method">The relevant method to invoke.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>The mathod's result.</returns>
        public delegate Object InvokeMainThread(Delegate method, params Object[] args);

        /// <summary>
        /// Method to determine whether invoke is required.
        /// </summary>
        protected IsInvokeMainThreadNeeded _invokeNeeded = null;

        /// <summary>
        /// Method to execute in the main/UI thread.
        /// </summary>
        private InvokeMainThread _invokeMainThread = null;

        /// <summary>
        /// Web view accessor.
        /// </summary>
        private IWebBrowser _webView = null;

        /// <summary>
        /// The web view type.
        /// </summary>
        private Type _webViewType = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">Parent web control.</param>
        /// <param name="webViewType">The web view type to create.</param>
        /// <param name="invokeRequired">Method to determine whether invoke is required.</param>
        /// <param name="invokeMainThread">Method to execute in the main/UI thread.</param>
        public ChromiumCommon(IWebControl owner, Type webViewType, IsInvokeMainThreadNeeded invokeRequired, 
                                                                                        InvokeMainThread invokeMainThread)
        {
            _owner = owner;
            _webViewType = webViewType;
            _invokeNeeded = invokeRequired;
            _invokeMainThread = invokeMainThread;
            IsZoomable = true;
        }

        /// <summary>
        /// Web view accessor.
        /// </summary>
        public IWebBrowser MyWebView
        {
            get
            {
                if (_webView == null)
                {
                    Log.LogDebug("get_MyWebView - creating IWebBrowser.");

                    // Need initialized CEF to create the IWebBrowser.
                    try
                    {
                        if (!CefSharp.CEF.IsInitialized)
                        {
                            Log.LogDebug("get_MyWebView - cleaning up cache.");

                            // Prior to initializting CEF we delete cache that is older than 30 days to prevent
                            // caching of the latest versions of the Velneto UX Web UI application.
                            CleanUpCache(DateTime.Now.Subtract(TimeSpan.FromDays(30)).ToUniversalTime());

                            var settings = new Settings();
                            settings.CachePath = CachePath;

                            Log.LogDebug("get_MyWebView - initializing CEF.");
                            CefSharp.CEF.Initialize(settings);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("get_MyWebView - exception initializing CEF. " + ex.ToString());
                    }

                    try
                    {
                        var instance = Activator.CreateInstance(_webViewType);
                        _webView = instance as IWebBrowser;

                        _webView.LoadHandler = MyCefSharpHandler;
                        _webView.RequestHandler = MyCefSharpHandler;

                        _webView.RegisterJsObject(MyJsDomEvent.Name, MyJsDomEvent);

                        ((INotifyPropertyChanged)_webView).PropertyChanged += _webView_PropertyChanged;
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("get_MyWebView - exception creating the IWebBrowser control. " + ex.ToString());
                    }
                }

                return _webView;
            }

            set
            {
                Log.LogDebug("set_MyWebView - setting to: " + (value == null ? "NULL" : value.ToString()));

                if ((value == null) && (_webView != null))
                {
                    MyCefSharpHandler = null;
                    MyJsDomEvent = null;

                    _webView.LoadHandler = null;
                    _webView.RequestHandler = null;

                    ((INotifyPropertyChanged)_webView).PropertyChanged -= _webView_PropertyChanged;

                    ((IDisposable)_webView).Dispose();
                    _webView = null;
                }
            }
        }

        /// <summary>
        /// Handler for the web view's property changed event.
        /// </summary>
        /// <param name="sender">Who sent this event.</param>
        /// <param name="e">The event arguments.</param>
        private void _webView_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Ensure running in the main/UI thread.
            if (_invokeNeeded())
            {
                _invokeMainThread(new PropertyChangedEventHandler(_webView_PropertyChanged), sender, e);
                return;
            }

            Log.LogDebug("_webView_PropertyChanged[{0}]", e.PropertyName);

            switch (e.PropertyName)
            {
                case "IsBrowserInitialized":
                    if (MyWebView.IsBrowserInitialized && (_browserInitializedHandler != null))
                    {
                        _browserInitializedHandler();
                    }
                    break;

                case "IsLoading":
                    Log.LogDebug("_webView_PropertyChanged[IsLoading] - WebView.IsLoading: {0}", MyWebView.IsLoading);

                    if (MyWebView.IsLoading)
                    {
                        Log.LogDebug("_webView_PropertyChanged[IsLoading] - not raising document loaded event.");
                        break;
                    }

                    InjectSdkScript();

                    if (_isNavigating)
                    {
                        Log.LogDebug("_webView_PropertyChanged[IsLoading] - document was loaded from the cache so force raise the navigated event.");

                        var data = new Dictionary<String, String>();
                        data["url"] = MyWebView.Address;
                        data["status"] = "200";
                        _cefSharpHandler_Navigated(MyCefSharpHandler, new CefSharpHandler.HandlerEventArgs<Dictionary<String, String>>(data));
                    }

                    Log.LogDebug("_webView_PropertyChanged[IsLoading] - raising document loaded event.");
                    RaiseDocumentLoaded();
                    break;
            }
        }

        /// <summary>
        /// Javascript dom events accessor.
        /// </summary>
        private JsDomEvents _jsDomEvents = null;

        /// <summary>
        /// Javascript dom events accessor.
        /// </summary>
        private JsDomEvents MyJsDomEvent
        {
            get
            {
                if (_jsDomEvents == null)
                {
                    _jsDomEvents = new JsDomEvents();
                    _jsDomEvents.CallbackMessage += _jsDomEvents_CallbackMessage;
                }

                return _jsDomEvents;
            }

            set
            {
                if ((value == null) && (_jsDomEvents != null))
                {
                    _jsDomEvents.CallbackMessage -= _jsDomEvents_CallbackMessage;
                    _jsDomEvents = null;
                }
            }
        }

        /// <summary>
        /// Handler for the _jsDomEvents.CallbackMessage event.
        /// </summary>
        private void _jsDomEvents_CallbackMessage(Object sender, CallbackEventArgs e)
        {
            // Ensure running in the main/UI thread.
            if (_invokeNeeded())
            {
                _invokeMainThread(new EventHandler<CallbackEventArgs>(_jsDomEvents_CallbackMessage), sender, e);
                return;
            }

            if (String.IsNullOrWhiteSpace(e.EventName))
            {
                if (Log.LogLevel == 4)
                {
                    var str = new StringBuilder();
                    str.AppendLine("_jsDomEvents_CallbackMessage - this event is being ignored.");
                    str.AppendLine(String.Format("RequestId: '{0}'", e.RequestId));
                    str.AppendLine(String.Format("EventName: '{0}'", e.EventName));
                    str.Append("Data: ");
                    str.AppendLine(e.Data.ToString());
                    Log.LogDebug(str.ToString());
                }

                return;
            }

            if (Log.LogLevel == 4)
            {
                var str = new StringBuilder();
                str.AppendLine("_jsDomEvents_CallbackMessage - may care about this event.");
                str.AppendLine(String.Format("RequestId: '{0}'", e.RequestId));
                str.AppendLine(String.Format("EventName: '{0}'", e.EventName));
                str.Append("Data: ");
                str.AppendLine(e.Data.ToString());
                Log.LogDebug(str.ToString());
            }

            switch (e.EventName.ToLower())
            {
                case "text_focus":
                    RaiseEvents.Raise(InputTextGotFocus, _owner, new WebControlInputEventArgs(null, null, true));
                    return;

                case "text_blur":
                    RaiseEvents.Raise(InputTextLostFocus, _owner, new WebControlInputEventArgs(null, null, false));
                    return;
            }

            var sb = new StringBuilder();
            sb.AppendLine("_jsDomEvents_CallbackMessage - no handler for this event.");
            sb.AppendLine(String.Format("RequestId: '{0}'", e.RequestId));
            sb.AppendLine(String.Format("EventName: '{0}'", e.EventName));
            sb.Append("Data: ");
            sb.AppendLine(e.Data.ToString());
            Log.LogWarn(sb.ToString());
        }

        /// <summary>
        /// CefSharp handler accessor.
        /// </summary>
        private CefSharpHandler _cefSharpHandler = null;

        /// <summary>
        /// CefSharp handler accessor.
        /// </summary>
        private CefSharpHandler MyCefSharpHandler
        {
            get
            {
                if (_cefSharpHandler == null)
                {
                    _cefSharpHandler = new CefSharpHandler(this);
                    _cefSharpHandler.Navigating += _cefSharpHandler_Navigating;
                    _cefSharpHandler.Navigated += _cefSharpHandler_Navigated;
                    _cefSharpHandler.PageLoadError += _cefSharpHandler_PageLoadError;
                    _cefSharpHandler.AuthenticationCredentialsRequested += _cefSharpHandler_AuthenticationCredentialsRequested;
                }

                return _cefSharpHandler;
            }

            set
            {
                if ((value == null) && (_cefSharpHandler != null))
                {
                    Log.LogDebug("set_MyCefSharpHandler - disconnecting from events.");
                    _cefSharpHandler.WebControl = null;
                    _cefSharpHandler.Navigating -= _cefSharpHandler_Navigating;
                    _cefSharpHandler.Navigated -= _cefSharpHandler_Navigated;
                    _cefSharpHandler.PageLoadError -= _cefSharpHandler_PageLoadError;
                    _cefSharpHandler.AuthenticationCredentialsRequested -= _cefSharpHandler_AuthenticationCredentialsRequested;
                    _cefSharpHandler = null;
                }
            }
        }

        /// <summary>
        /// Event handler for notification of web control navigation completed.
        /// </summary>
        public event EventHandler<WebControlEventArgs> ControlNavigated;

        /// <summary>
        /// Event handler for notification of web control navigation starting.
        /// </summary>
        public event EventHandler<WebControlEventArgs> ControlNavigating;

        /// <summary>
        /// Raise the ControlNavigating event.
        /// </summary>
        /// <param name="url">The url being navigated to.</param>
        private void RaiseControlNavigating(String url)
        {
            var args = new WebControlEventArgs();
            args.NavigationURL = url;

            RaiseEvents.Raise(ControlNavigating, _owner, args);
        }

        /// <summary>
        /// Raise the ControlNavigated event.
        /// </summary>
        /// <param name="status">The navigation status code.</param>
        /// <param name="url">The url navigated to.</param>
        private void RaiseControlNavigated(int status, String url)
        {
            var args = new WebControlEventArgs();
            args.NavigationStatus = status;
            args.NavigationURL = url;

            RaiseEvents.Raise(ControlNavigated, _owner, args);
        }

        /// <summary>
        /// Event handler for document loaded.
        /// </summary>
        public event EventHandler<EventArgs> DocumentLoaded;

        /// <summary>
        /// Raise the DocumentLoaded event.
        /// </summary>
        private void RaiseDocumentLoaded()
        {
            RaiseEvents.Raise(DocumentLoaded, _owner, new EventArgs());
        }

        /// <summary>
        /// Event handler for input text got focus.
        /// </summary>
        public event EventHandler<WebControlInputEventArgs> InputTextGotFocus;

        /// <summary>
        /// Event handler for input text lost focus.
        /// </summary>
        public event EventHandler<WebControlInputEventArgs> InputTextLostFocus;

        /// <summary>
        /// Called when web page navigation is starting.
        /// </summary>
        /// <param name="sender">Who sent this event.</param>
        /// <param name="e">The event arguments.</param>
        private void _cefSharpHandler_Navigating(Object sender, CefSharpHandler.HandlerEventArgs<String> e)
        {
            if (_invokeNeeded())
            {
                _invokeMainThread(new Action<Object, CefSharpHandler.HandlerEventArgs<String>>(
                    _cefSharpHandler_Navigating), sender, e);

                return;
            }

            _isNavigating = true;

            Log.LogDebug("_cefSharpHandler_Navigating{0}url: '{1}'", Environment.NewLine, e.Data);

            RaiseControlNavigating(e.Data);
        }

        /// <summary>
        /// Called when web page navigation has ended.
        /// </summary>
        /// <param name="sender">Who sent this event.</param>
        /// <param name="e">The event arguments.</param>
        private void _cefSharpHandler_Navigated(Object sender, CefSharpHandler.HandlerEventArgs<Dictionary<String, String>> e)
        {
            if (_invokeNeeded())
            {
                _invokeMainThread(new Action<Object, CefSharpHandler.HandlerEventArgs<Dictionary<String, String>>>(
                    _cefSharpHandler_Navigated), sender, e);

                return;
            }

            _isNavigating = false;
            _isDomEventsScriptExecuted = false;
            Log.LogDebug("_cefSharpHandler_Navigated{0}url: '{1}'{0}_isDomEventsScriptExecuted: {2}", Environment.NewLine, 
                                                                                e.Data["url"], _isDomEventsScriptExecuted);

            var status = 200;
            if (e.Data.ContainsKey("status"))
            {
                Int32.TryParse(e.Data["status"], out status);
            }

            RaiseControlNavigated(status, (e.Data.ContainsKey("url") ? e.Data["url"] : null));
        }

        /// <summary>
        /// Called when a web page has an error during load for some reason.
        /// </summary>
        /// <param name="sender">Who sent this event.</param>
        /// <param name="e">The event arguments.</param>
        private void _cefSharpHandler_PageLoadError(Object sender, CefSharpHandler.HandlerEventArgs<Dictionary<String, String>> e)
        {
            var sb = new StringBuilder("_cefSharpHandler_PageLoadError - url: ");
            sb.Append(e.Data["url"]);
            sb.AppendFormat(", error code: {0}, error text: \'", e.Data["errorCode"]);
            sb.Append(e.Data["errorText"]);
            sb.Append("\'.");
            Log.LogWarn(sb.ToString());
        }

        /// <summary>
        /// Called when proxy server authentication is required.
        /// </summary>
        /// <param name="sender">Who sent this event.</param>
        /// <param name="e">The event arguments.</param>
        private void _cefSharpHandler_AuthenticationCredentialsRequested(Object sender, 
                                                        CefSharpHandler.HandlerEventArgs<WebControlAuthenticationEventArgs> e)
        {
            RaiseAuthenticationCredentialsRequested(e.Data);
        }

        /// <summary>
        /// Used to remember that the javascript script for DOM events was already injected to prevent this attempt  being 
        /// made again.
        /// </summary>
        private Boolean _isDomEventsScriptExecuted = false;

        /// <summary>
        /// Injects the javascript for DOM events into the current document, retrying on failure.
        /// </summary>
        /// <param name="injectAttempt">The current injection attempt, starting at 1.</param>
        private void InjectSdkScript(Int32 injectAttempt = 1)
        {
            if (_invokeNeeded())
            {
                _invokeMainThread(new Action<Int32>(InjectSdkScript), injectAttempt);
                return;
            }

            if (_isDomEventsScriptExecuted)
            {
                return;
            }

            if (_webView == null)
            {
                return;
            }

            if (_MAX_SCRIPT_INJECT_ATTEMPTS < injectAttempt)
            {
                Log.LogErr("InjectSdkScript - failed to inject the script after " + injectAttempt.ToString() + 
                                                                            " attempts. No more attempts will be made.");
                return;
            }

            try
            {
                JavascriptRequest.DoScript(MyWebView, MyJsDomEvent.JavascriptToExecute);
                _isDomEventsScriptExecuted = true;
            }
            catch (Exception ex)
            {
                Log.LogWarn("InjectSdkScript - exception calling DoScript. attempt:" + injectAttempt.ToString() + 
                                                                                    ", exception:" + ex.ToString());
                injectAttempt++;
                _invokeMainThread(new Action<Int32>(InjectSdkScript), injectAttempt);
            }
        }

        /// <summary>
        /// When true the web control is navigating.
        /// </summary>
        private Boolean _isNavigating = false;

        /// <summary>
        /// When true the developer tools are being shown.
        /// </summary>
        private Boolean _isShowingDevTools = false;

        /// <summary>
        /// The path to the CefSharp cache folder contents for the IWebBrowser control.
        /// </summary>
        private String _cachePath = null;

        /// <summary>
        /// Accessor for the path to the CefSharp cache folder contents for the IWebBrowser control.
        /// </summary>
        public String CachePath
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(_cachePath))
                {
                    return _cachePath;
                }

                return _cachePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cefsharp", "cache");
            }

            set
            {
                _cachePath = value;
            }
        }

        /// <summary>
        /// Deletes all outdated cache files and directories.
        /// </summary>
        private void CleanUpCache(DateTime expiration)
        {
            System.IO.DirectoryInfo root = new System.IO.DirectoryInfo(CachePath);

            if (!root.Exists)
            {
                root.Create();
                return;
            }

            System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(root.FullName);
            Queue<System.IO.DirectoryInfo> dq = new Queue<System.IO.DirectoryInfo>();
            Queue<System.IO.DirectoryInfo> dqe = new Queue<System.IO.DirectoryInfo>();
            dq.Enqueue(d);

            Queue<System.IO.FileInfo> fq = new Queue<System.IO.FileInfo>();

            while (0 < dq.Count)
            {
                d = dq.Dequeue();
                if (!root.FullName.Equals(d.FullName))
                {
                    // Never delete the root folder.
                    dqe.Enqueue(d);
                }

                foreach (System.IO.DirectoryInfo di in d.GetDirectories())
                {
                    dq.Enqueue(di);
                }

                IEnumerable<System.IO.FileInfo> efi = d.EnumerateFiles();
                foreach (System.IO.FileInfo fi in efi)
                {
                    if (fi.CreationTimeUtc < expiration)
                    {
                        fq.Enqueue(fi);
                    }
                }
            }

            while (0 < fq.Count)
            {
                try
                {
                    fq.Dequeue().Delete();
                }
                catch
                {

                }
            }

            while (0 < dqe.Count)
            {
                d = dqe.Dequeue();
                    try
                    {
                        if (d.EnumerateFiles().Count() < 1)
                        {
                            d.Delete();
                        }
                    }
                    catch
                    {

                    }
            }
        }

        /// <summary>
        /// Used to remember all the MethodInfos we try to find for pereformance.
        /// </summary>
        private Dictionary<String, MethodInfo> _getProperties = new Dictionary<String, MethodInfo>();

        /// <summary>
        /// Get/set one of the control's properties.
        /// </summary>
        /// <param name="propertyName">The name of the property to get/set.</param>
        /// <returns>The property value.</returns>
        private MethodInfo GetPropertyMethodInfo(String propertyName, Type returnType)
        {
            if (_getProperties.ContainsKey(propertyName))
            {
                return _getProperties[propertyName];
            }

            PropertyInfo pi = _webViewType.GetProperty(propertyName, returnType);
            MethodInfo mi = null;
            if (pi != null)
            {
                mi = pi.GetGetMethod();
            }

            _getProperties[propertyName] = mi;

            return mi;
        }

        /// <summary>
        /// Used to remember all the MethodInfos we try to find for pereformance.
        /// </summary>
        private Dictionary<String, MethodInfo> _setProperties = new Dictionary<String, MethodInfo>();

        /// <summary>
        /// Set one of the control's properties.
        /// </summary>
        /// <param name="propertyName">The name of the property to get/set.</param>
        /// <returns>The property value.</returns>
        private MethodInfo SetPropertyMethodInfo(String propertyName, Type returnType)
        {
            var key = propertyName + "|" + returnType;
            if (_setProperties.ContainsKey(key))
            {
                return _setProperties[key];
            }

            PropertyInfo pi = _webViewType.GetProperty(propertyName, returnType);
            MethodInfo mi = null;
            if (pi != null)
            {
                mi = pi.GetSetMethod();
            }

            _setProperties[key] = mi;

            return mi;
        }

        /// <summary>
        /// Escapes a value for use inside a single quoted javascript string literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value, or null if the value is null.</returns>
        private static String EscapeJsString(String value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// Javascript request class.
        /// </summary>
        private class JavascriptRequest
        {
            /// <summary>
            /// Private internal logging object.
            /// </summary>
            private ILoggingHelper _log = null;

            /// <summary>
            /// Protected logging accessor.
            /// </summary>
            protected ILoggingHelper Log
            {
                get
                {
                    if (_log == null)
                    {
                        _log = new LoggingHelper("JavascriptRequest");
                    }

                    return _log;
                }
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="webView">The web view control we are executing javascript on.</param>
            public JavascriptRequest(IWebBrowser webView)
            {
                _webView = webView;
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="webView">The web view control we are executing javascript on.</param>
            /// <param name="waitTimeoutMs">Wait timeout in ms when waiting for the response, or -1 for no timeout.</param>
            public JavascriptRequest(IWebBrowser webView, Int32 waitTimeoutMs)
            {
                _webView = webView;
                _waitTimeoutMs = waitTimeoutMs;
            }

            /// <summary>
            /// Do the javascript.
            /// </summary>
            /// <param name="webView">The web view control we are executing javascript on.</param>
            /// <param name="script">Script to execute.</param>
            public static void DoScript(IWebBrowser webView, String script)
            {
                var mi = webView.GetType().GetMethod("ExecuteScript");

                mi.Invoke(webView, new Object[] { script });
            }

            /// <summary>
            /// The next unique Id for use in the request.
            /// </summary>
            private static Int64 _nextUniqueId = -1;

            /// <summary>
            /// Private object to lock on while creating the unique id.
            /// </summary>
            private static Object _lock = new Object();

            /// <summary>
            /// Used in thread safe fashion to get the next unique request id.
            /// </summary>
            /// <returns>The next unique Id.</returns>
            private static Int64 GetNextUniqueId()
            {
                var locked = false;

                try
                {
                    // Get a lock, and make the following code block thread safe.
                    Monitor.Enter(_lock, ref locked);

                    if (_nextUniqueId < 0)
                    {
                        _nextUniqueId = DateTime.Now.Ticks;
                    }

                    _nextUniqueId += 1;

                    return _nextUniqueId;
                }
                finally
                {
                    if (locked)
                    {
                        Monitor.Exit(_lock);
                    }
                }
            }

            /// <summary>
            /// The unique Id for use in this request.
            /// </summary>
            private Int64 _uniqueId = -1;

            /// <summary>
            /// Accessor for the unique request id for use in the request.
            /// </summary>
            public Int64 UniqueId
            {
                get
                {
                    if (_uniqueId < 0)
                    {
                        _uniqueId = GetNextUniqueId();
                    }

                    return _uniqueId;
                }
            }

            /// <summary>
            /// The web view control we are executing javascript on.
            /// </summary>
            protected IWebBrowser _webView = null;

            /// <summary>
            /// Used for syncing the 'request' with its response.
            /// </summary>
            protected AutoResetEvent _wait = new AutoResetEvent(false);

            /// <summary>
            /// Wait timeout in ms when waiting for the response, or -1 for no timeout.
            /// </summary>
            protected Int32 _waitTimeoutMs = -1;
        }

        /// <summary>
        /// Javascript callback result request class.
        /// </summary>
        private class JavascriptRequest<T> : JavascriptRequest
        {
            /// <summary>
            /// Returned data from the callback.
            /// </summary>
            private Object _data = null;

            /// <summary>
            /// Used to subscribe to _jsDomEvents.CallbackMessage events.
            /// </summary>
            private IJavascriptCallback _raisesCallbackEvent = null;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="webView">The web view control we are executing javascript on.</param>
            /// <param name="raisesCallbackEvent">The object that raises the callback event.</param>
            public JavascriptRequest(IWebBrowser webView, IJavascriptCallback raisesCallbackEvent) : base(webView)
            {
                _raisesCallbackEvent = raisesCallbackEvent;
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="webView">The web view control we are executing javascript on.</param>
            /// <param name="waitTimeoutMs">Wait timeout in ms when waiting for the response, or -1 for no timeout.</param>
            /// <param name="raisesCallbackEvent">The object that raises the callback event.</param>
            public JavascriptRequest(IWebBrowser webView, Int32 waitTimeoutMs, 
                                                           IJavascriptCallback raisesCallbackEvent) : base(webView, waitTimeoutMs)
            {
                _raisesCallbackEvent = raisesCallbackEvent;
            }

            /// <summary>
            /// Sets the data and releases the 'blocked' thread.
            /// </summary>
            /// <param name="data">Data to set.</param>
            public void SetCallbackData(Object data)
            {
                _data = data;
                _wait.Set();
            }

            /// <summary>
            /// Gets the data.
            /// </summary>
            /// <returns>The data.</returns>
            public T GetCallbackData()
            {
                return (T)Convert.ChangeType(_data, typeof(T));
            }

            /// <summary>
            /// Synchronously executes javascript.
            /// 
            /// Invokes the run function in an another thread to 'wait' for the response (because the run function uses 
            /// something to block that thread which could otherwise potentially block the thread  processing the 
            /// callback that returns the result such that we would lock/stall up.
            /// 
            /// https://github.com/cefsharp/CefSharp/issues/1858
            /// 
            /// "taskFactory.StartNew(() => Thread.Sleep(60000));
            /// The issue is that taskFator.StartNew(...) starts a task which executes the code in a separate thread 
            /// but sets its state to RanToCompletion once the thread has started (and not after it has completed). 
            /// Therefore the method will get called once but you can't see how long it has been running for."
            /// </summary>
            /// <param name="script">Script to execute.</param>
            /// <returns>True if there were no errors, false otherwise errors occurred and the result bool is the default for T.</returns>
            public Boolean DoScriptSync(String script, out T result)
            {
                result = default(T);

                var sb = new StringBuilder();
                sb.AppendLine("DoScriptSync - enter. Synchronizer information.");
                sb.AppendLine(String.Format("UniqueId: '{0}'", UniqueId));
                sb.AppendLine(String.Format("WaitTimeoutMs: '{0}'", _waitTimeoutMs));
                sb.Append("script: ");
                sb.AppendLine(script);
                Log.LogDebug(sb.ToString());

                EventHandler<CallbackEventArgs> jsDomEvents_CallbackMessage = (sender, e) =>
                {
                    if (String.IsNullOrWhiteSpace(e.RequestId))
                    {
                        return;
                    }

                    long requestId;
                    if (!Int64.TryParse(e.RequestId, out requestId))
                    {
                        var parseFailure = new StringBuilder();
                        parseFailure.AppendLine(String.Format("DoScriptSync - EventHandler - failed to parse the CallbackEventArgs.RequestId property with a value of '{0}' to a long. This event will be ignored.", e.RequestId));
                        parseFailure.AppendLine(String.Format("EventName: '{0}'", e.EventName));
                        parseFailure.Append("Data: ");
                        parseFailure.AppendLine(e.Data.ToString());
                        Log.LogWarn(parseFailure.ToString());

                        return;
                    }

                    if (requestId != UniqueId)
                    {
                        var ignored = new StringBuilder();
                        ignored.AppendLine("DoScriptSync - EventHandler - this event is being ignored.");
                        ignored.AppendLine(String.Format("RequestId: '{0}'", e.RequestId));
                        ignored.AppendLine(String.Format("EventName: '{0}'", e.EventName));
                        ignored.Append("Data: ");
                        ignored.AppendLine(e.Data.ToString());
                        Log.LogDebug(ignored.ToString());

                        return;
                    }

                    SetCallbackData(e.Data);
                };

                _raisesCallbackEvent.CallbackMessage += jsDomEvents_CallbackMessage;

                var success = true;

                try
                {
                    // The event will happen later.
                    DoScript(_webView, script);
                }
                catch (Exception ex)
                {
                    success = false;
                    Log.LogErr("DoScriptSync - exception." + Environment.NewLine + ex.ToString());
                }

                if (!_wait.WaitOne(_waitTimeoutMs))
                {
                    success = false;
                    Log.LogWarn("DoScriptSync - timed out waiting for sync with UniqueId '{0}'.", UniqueId);
                }
                else
                {
                    result = GetCallbackData();
                    Log.LogDebug("DoScriptSync - got result '{0}' for sync with UniqueId '{1}'.", result, UniqueId);
                }

                _raisesCallbackEvent.CallbackMessage -= jsDomEvents_CallbackMessage;

                return success;
            }
        }

        /// <summary>
        /// JS callback helper class to make a 'synchronous' request.
        /// </summary>
        /// <typeparam name="T">Type of value this class's synchronous method returns.</typeparam>
        /// <param name="script">The javascript script to have executed.</param>
        /// <returns>The result.</returns>
        private Boolean GetDomPropertValue<T>(String script, out T value)
        {
            if (_invokeNeeded())
            {
                throw new System.Threading.ThreadStateException("GetDomPropertValue must be invoked from the main thread.");
            }

            var jsr = new JavascriptRequest<T>(MyWebView, 2000, MyJsDomEvent);

            var jscript = new StringBuilder();
            jscript.Append("window.");
            jscript.Append(_jsDomEvents.Name);
            jscript.Append(".sendCallbackMessage ('");
            jscript.Append(jsr.UniqueId);
            jscript.Append("', null, ");
            jscript.Append(script);
            jscript.Append(")");

            return jsr.DoScriptSync(jscript.ToString(), out value);
        }

        /// <summary>
        /// Accessor for the web control height.
        /// </summary>
        private Int32 ControlHeight
        {
            get
            {
                var mi = GetPropertyMethodInfo("ActualHeight", typeof(Double));
                if (mi == null)
                {
                    // v71 and before CefSharp.
                    mi = GetPropertyMethodInfo("Height", typeof(Int32));
                }
                var height = mi.Invoke(_webView, new Object[] { });

                return Convert.ToInt32(height);
            }

            set
            {
                var mi = SetPropertyMethodInfo("Height", typeof(Double));
                if (mi == null)
                {
                    // v71 and before CefSharp.
                    mi = SetPropertyMethodInfo("Height", typeof(Int32));
                }
                mi.Invoke(_webView, new Object[] { value });
            }
        }

        /// <summary>
        /// Accessor for the web control width.
        /// </summary>
        private Int32 ControlWidth
        {
            get
            {
                var mi = GetPropertyMethodInfo("ActualWidth", typeof(Double));
                if (mi == null)
                {
                    // v71 and before CefSharp.
                    mi = GetPropertyMethodInfo("Width", typeof(Int32));
                }
                var width = mi.Invoke(_webView, new Object[] { });

                return Convert.ToInt32(width);
            }

            set
            {
                var mi = SetPropertyMethodInfo("Width", typeof(Double));
                if (mi == null)
                {
                    // v71 and before CefSharp.
                    mi = SetPropertyMethodInfo("Width", typeof(Int32));
                }
                mi.Invoke(_webView, new Object[] { value });
            }
        }

        /// <summary>
        /// Accessor for the web control x position.
        /// </summary>
        private Int32 ControlLocationX
        {
            get
            {
                var x = 0;
                var mi = GetPropertyMethodInfo("Location", typeof(Point));
                if (mi != null)
                {
                    var location = mi.Invoke(_webView, new Object[] { });

                    x = ((Point)location).X;
                }

                return x;
            }
        }

        /// <summary>
        /// Accessor for the web control y position.
        /// </summary>
        private Int32 ControlLocationY
        {
            get
            {
                var y = 0;
                var mi = GetPropertyMethodInfo("Location", typeof(Point));
                if (mi != null)
                {
                    var location = mi.Invoke(_webView, new Object[] { });

                    y = ((Point)location).Y;
                }

                return y;
            }
        }

        /// <summary>
        /// Upon browser intialization the browser will expose a javascript object, named by the const JsSdkObjectName, in the browser. 
        /// For example from javascript we can access/call external.GetVersion() and it will return "1.0".
        /// </summary>
        /// <returns>The exposed object, or null on error.</returns>
        public Object GetExternalScriptingObject()
        {
            var kvp = MyWebView.GetBoundObjects().FirstOrDefault(x => x.Key.Equals(JsSdkObjectName));

            return kvp.Value;
        }

        /// <summary>
        /// Upon browser intialization the browser will expose a javascript object, named by the const JsSdkObjectName, in the browser. 
        /// For example from javascript we can access/call external.GetVersion() and it will return "1.0".
        /// </summary>
        /// <param name="type">Type as a string to set the external scripting object to, or a null or empty string to remove it.</param>
        /// <returns>The exposed object, or null on error.</returns>
        public Object SetExternalScriptingObject(String type)
        {
            if (MyWebView == null)
            {
                return null;
            }

            if (String.IsNullOrEmpty(type))
            {
                MyWebView.RegisterJsObject(JsSdkObjectName, null);
                return null;
            }

            Type t = null;
            try
            {
                t = Type.GetType(type);

                if (t == null)
                {
                    Log.LogWarn("Failed to create the scripting object type from string '" + type + "'.");
                    return null;
                }
            }
            catch(Exception ex)
            {
                Log.LogErr("Failed to create the scripting object type from string '" + type + "'. " + ex.ToString());
                return null;
            }

            try
            {
                MyWebView.RegisterJsObject(JsSdkObjectName, Activator.CreateInstance(t));
            }
            catch (Exception ex)
            {
                Log.LogErr("Failed to activate the scripting object from type string '" + type + "'. " + ex.ToString());
            }

            var kvp = MyWebView.GetBoundObjects().FirstOrDefault(x => x.Key.Equals(JsSdkObjectName));

            return kvp.Value;
        }

        /// <summary>
        /// Set focus to the input text with the specified html id in the DOM.
        /// </summary>
        /// <param name="id">ID of the html input text element to focus.</param>
        public void FocusHtmlElement(String id)
        {
            var jscript = new StringBuilder("(function(id){var n=document.getElementById(id);if(n===null||typeof n=='undefined'){var a=document.getElementsByName(id);if(a!==null&&typeof a!='undefined'&&0<a.length){n=a[0];}}if(n!==null&&typeof n!='undefined'){n.focus();}})('");
            jscript.Append(EscapeJsString(id));
            jscript.Append("')");

            JavascriptRequest.DoScript(MyWebView, jscript.ToString());
        }

        /// <summary>
        /// Accessor for the id of the currently focussed/having input focus html input text element.
        /// </summary>
        public String FocussedElementID
        {
            get
            {
                var jscript = "(function(){var c=document.activeElement;if(c!==null&&typeof c!='undefined'&&typeof c.id!='undefined'&&c.id!==null){return c.id;}return'';})()";

                String sValue;
                if (!GetDomPropertValue(jscript, out sValue))
                {
                    Log.LogWarn("get_IsInputElementFocussed - get value failed.");
                }

                return sValue;
            }
        }

        /// <summary>
        /// Whether the html element with the specified id exists in the DOM.
        /// </summary>
        /// <param name="id">ID of the html element to check the existence of.</param>
        /// <returns>True if it does exist in the DOM, false otherwise.</returns>
        public Boolean HTMLElementExists(String id)
        {
            var jscript = new StringBuilder("(function(){var n=document.getElementById('");
            jscript.Append(EscapeJsString(id));
            jscript.Append("');if(n!==null){return(n!==null).toString();}var r='false';var a=document.getElementsByName('");
            jscript.Append(EscapeJsString(id));
            jscript.Append("');if(a!==null&&0<a.length){r='true';}return r;})()");

            Boolean bValue;
            if (!GetDomPropertValue(jscript.ToString(), out bValue))
            {
                Log.LogWarn("get_IsInputElementFocussed - get value failed.");
            }

            return bValue;
        }

        /// <summary>
        /// Accessor for whether an input element currently has input focus.
        /// </summary>
        public Boolean IsInputElementFocussed
        {
            get
            {
                var jscript = new StringBuilder("(function(){var a=false;var c=document.activeElement;if(c){if(c.tagName.toLowerCase()==='textarea'){a=true}else{if(c.tagName.toLowerCase()==='input'){if(c.hasAttribute('type')){var b=c.getAttribute('type').toLowerCase();if(b==='text'||b==='number'||b==='password'||b==='range'||b==='search'||b==='tel'||b==='url'){a=true}}}}}return''+a})()");

                Boolean bValue;
                if (!GetDomPropertValue(jscript.ToString(), out bValue))
                {
                    Log.LogWarn("get_IsInputElementFocussed - get value failed.");
                }

                return bValue;
            }
        }

        /// <summary>
        /// Accessor for whether the html element having input focus is a password input.
        /// </summary>
        public Boolean IsFocussedElementPassword
        {
            get
            {
                var jscript = "(function(){var c=document.activeElement;return''+(c!==null&&typeof c!='undefined'&&c.tagName.toLowerCase()==='input'&&c.hasAttribute('type')&&c.getAttribute('type').toLowerCase()==='password');})()";

                Boolean bValue;
                if (!GetDomPropertValue(jscript, out bValue))
                {
                    Log.LogWarn("get_IsFocussedElementPassword - get value failed.");
                }

                return bValue;
            }
        }

        /// <summary>
        /// The value of the input element with the specified html id (or name).
        /// </summary>
        public String GetInputElementText(String id)
        {
            var jscript = new StringBuilder("(function(id){var n=document.getElementById(id);if(n===null||typeof n=='undefined'){var a=document.getElementsByName(id);if(a!==null&&typeof a!='undefined'&&0<a.length){n=a[0];}}if(n!==null&&typeof n!='undefined'&&typeof n.value!='undefined'){return n.value;}return'';})('");
            jscript.Append(EscapeJsString(id));
            jscript.Append("')");

            String sValue;
            if (!GetDomPropertValue(jscript.ToString(), out sValue))
            {
                Log.LogWarn("GetInputElementText - get value failed.");
            }

            return sValue;
        }

        /// <summary>
        /// Sets the value of the input element with the specified html id (or name).
        /// </summary>
        public void SetInputElementText(String id, String text)
        {
            var jscript = new StringBuilder("(function(id,t){var n=document.getElementById(id);if(n===null||typeof n=='undefined'){var a=document.getElementsByName(id);if(a!==null&&typeof a!='undefined'&&0<a.length){n=a[0];}}if(n!==null&&typeof n!='undefined'){n.value=t;}})('");
            jscript.Append(EscapeJsString(id));
            jscript.Append("','");
            jscript.Append(EscapeJsString(text ?? String.Empty));
            jscript.Append("')");

            JavascriptRequest.DoScript(MyWebView, jscript.ToString());
        }

        /// <summary>
        /// Scales the page (1.0 is its own size).
        /// </summary>
        public void ScalePage(float pageScaling)
        {
            var jscript = "document.body.style.zoom='" + pageScaling.ToString(System.Globalization.CultureInfo.InvariantCulture) + "';";

            JavascriptRequest.DoScript(MyWebView, jscript);
        }

        /// <summary>
        /// Refresh the event handlers for all user input text elements.
        /// </summary>
        public void RefreshTextElementEvents()
        {
        }

        /// <summary>
        /// If not an HTML element has the specified tag it will be replaced with an element with the specified new tag name 
        /// having the old tag element's children.
        /// </summary>
        /// <param name="tagName">Search for all html elements with this tag name and replace the elements.</param>
        /// <param name="newTagName">New html element tag name.</param>
        public List<HtmlElement> ReplaceElementsByTagName(String oldTagName, String newTagName)
        {
            var jscript = new StringBuilder("(function(oldTagName,newTagName){try{while(true){var a=document.getElementsByTagName(oldTagName);if(a===null||typeof a=='undefined'||a.length<1){return;}var e=a[0];var p=e.parentNode;if(p===null||typeof p=='undefined'){continue;}if(newTagName===null||newTagName.length<1){p.removeChild(e);}else{var n=document.createElement(newTagName);n.innerHTML=e.innerHTML;p.replaceChild(n,e);}}}catch(ex){}})('");
            jscript.Append(EscapeJsString(oldTagName));
            jscript.Append("','");
            jscript.Append(EscapeJsString(newTagName));
            jscript.Append("');");

            JavascriptRequest.DoScript(MyWebView, jscript.ToString());

            return new List<HtmlElement>();
        }

        /// <summary>
        /// Class used to delete all the cookies.
        /// </summary>
        private class CookieDeleter :  ICookieVisitor
        {
            /// <summary>
            /// Accessor whether the visitor should delete all cookies.
            /// </summary>
            public Boolean DeleteAllCookies { get; set; }

            /// <summary>
            /// Method that allows visitor to visit a cookie.
            /// </summary>
            /// <param name="cookie">The cookie being visited.</param>
            /// <param name="count">Count, the number of times this method has been called.</param>
            /// <param name="total">Total, the total number of calls to be made.</param>
            /// <param name="deleteCookie">out, if true it forces deletion of the cookie, if false then it checks the cookie manager where 
            /// deletion may overruled.</param>
            /// <returns>Always true, to continue visiting all cookies.</returns>
            public Boolean Visit(Cookie cookie, Int32 count, Int32 total, ref Boolean deleteCookie)
            {
                deleteCookie = DeleteAllCookies;

                // Gets all cookies one at a time, continues visting all cookies so always returns true.
                return true;
            }
        }

        /// <summary>
        /// Clear all browser specific cookies.
        /// </summary>
        public void ClearCookies()
        {
            CefSharp.CEF.VisitAllCookies(new CookieDeleter() { DeleteAllCookies = true });
        }

        /// <summary>
        /// Clear all browser cache.
        /// </summary>
        public void ClearCache()
        {
            try
            {
                CleanUpCache(DateTime.Now.ToUniversalTime());
            }
            catch (Exception ex)
            {
                Log.LogWarn("ClearCache - failed to delete files. " + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Whether the current web control content is scrollable. (i.e. scroll bars would be displayed if scrollable).
        /// </summary>
        public Boolean IsScrollable
        {
            get
            {
                return (ControlHeight < DocumentHeight);
            }
        }

        /// <summary>
        /// Accessor for the height of the document.
        /// </summary>
        public Int32 DocumentHeight
        {
            get
            {
                int iValue;
                if (!GetDomPropertValue<Int32>("'' + document.body.clientHeight", out iValue))
                {
                    Log.LogWarn("get_DocumentHeight - get document.body.clientHeight value failed.");
                }

                return iValue;
            }
        }

        /// <summary>
        /// Accessor for the y value of the current top of the visible portion of the document.
        /// </summary>
        public Int32 DocumentTopLocation
        {
            get
            {
                int iValue;
                if (!GetDomPropertValue<Int32>("'' + window.scrollY", out iValue))
                {
                    Log.LogWarn("get_DocumentTopLocation - get window.scrollY value failed.");
                }

                return iValue;
            }

            set
            {
                JavascriptRequest.DoScript(MyWebView, string.Format("window.scroll(0, {0})", value));
            }
        }

        /// <summary>
        /// Scroll down one page but we don't want to fully scroll a page to not miss any info.
        /// </summary>
        public void ScrollPageDown(Int32 overlapPixels)
        {
            var sb = new StringBuilder();
            sb.Append("window.scrollBy(0, 0 - (window.innerHeight - ");
            sb.Append(Convert.ToString(overlapPixels));
            sb.Append("))");
            JavascriptRequest.DoScript(MyWebView, sb.ToString());
        }

        /// <summary>
        /// Scroll up one page but we don't want to fully scroll a page to not miss any info.
        /// </summary>
        public void ScrollPageUp(Int32 overlapPixels)
        {
            var sb = new StringBuilder();
            sb.Append("window.scrollBy(0, window.innerHeight - ");
            sb.Append(Convert.ToString(overlapPixels));
            sb.Append(")");
            JavascriptRequest.DoScript(MyWebView, sb.ToString());
        }

        /// <summary>
        /// Accessor for the height of the visible portion of the document.
        /// </summary>
        public Int32 ViewportHeight
        {
            get
            {
                int iValue;
                if (!GetDomPropertValue<Int32>("'' + window.innerHeight", out iValue))
                {
                    Log.LogWarn("get_ViewportHeight - get window.innerHeight value failed.");
                }

                return iValue;
            }
        }

        /// <summary>
        /// The locale for the control. (i.e. en-US, en-GB, fr-CA).
        /// </summary>
        public String Locale { get; set; }

        /// <summary>
        /// Reload the current content.
        /// </summary>
        /// <param name="ignoreCache">Forces the current content to be re-loaded instead of using local caches.</param>
        public void Reload(Boolean ignoreCache)
        {
            MyWebView.Reload(ignoreCache);
        }

        /// <summary>
        /// Give the web view the input focus.
        /// </summary>
        /// <returns>True if the web view took the focus.</returns>
        public Boolean Focus()
        {
            var mi = _webViewType.GetMethod("Focus", Type.EmptyTypes);

            return (mi != null) && (Boolean)mi.Invoke(MyWebView, new Object[] { });
        }

        /// <summary>
        /// Accessor for whether WebControl is zoomable.
        /// </summary>
        public Boolean IsZoomable { get; set; }

        /// <summary>
        /// The Chromium user agent to use for the current IWebControl. (i.e. Chrome/36.0.1985.67).
        /// If the value is null or empty then no user agent will be specified.
        /// Setting this during run-time has no effect and is not supported.
        /// </summary>
        public String UserAgent { get; set; }

        /// <summary>
        /// Accessor for the position to set the Control on the screen.
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point(ControlLocationX, ControlLocationY);
            }
        }

        /// <summary>
        /// The size of the winow.
        /// </summary>
        public Size Size
        {
            get
            {
                return new Size(ControlWidth, ControlHeight);
            }

            set
            {
                ControlWidth = value.Width;
                ControlHeight = value.Height;
            }
        }

        /// <summary>
        /// Used by web controls to show content from the specified URL. This method should return as quickly as possible
        /// leaving the underlying web content display engine to load and display the URL content.
        /// Subscribe to the ContentRefreshed event to been notified when the web content has finished loading.
        /// </summary>
        /// <param name="url">Url to load.</param>
        public void BeginShow(String url)
        {
            Log.LogInfo("BeginShow - url: '" + url + "'.");

            _browserInitializedHandler = () =>
            {
                Log.LogDebug("BeginShow - browser intialized handler. Loading url: '" + url + "'.");

                try
                {
                    if (!_isShowingDevTools && System.IO.File.Exists("show_dev_tools"))
                    {
                        _invokeMainThread.Invoke(new Action(() =>
                        {
                            _isShowingDevTools = true;
                            _webView.ShowDevTools();
                        }));
                    }

                    _webView.Load(url);
                }
                catch (Exception ex)
                {
                    Log.LogErr("BeginShow - load URL exception. " + ex.ToString());
                }
            };

            if (MyWebView.IsBrowserInitialized)
            {
                _browserInitializedHandler();
            }
        }

        /// <summary>
        /// Action to invoke when the MyWebView.IsBrowserInitialized event has been subscribed to and raised.
        /// </summary>
        private Action _browserInitializedHandler = null;

        /// <summary>
        /// Used to hide content that was previously made visible with BeginShow(...) and to stop the underlying web content
        /// display engine.
        /// </summary>
        public void EndShow()
        {
            Log.LogDebug("EndShow - enter.");
            if (_webView != null)
            {
                if (MyWebView.IsBrowserInitialized)
                {
                    MyWebView.Stop();
                }

                MyWebView = null;
            }
        }

        /// <summary>
        /// Event handler for proxy servr authentication required.
        /// </summary>
        public event EventHandler<WebControlAuthenticationEventArgs> AuthenticationCredentialsRequested;

        /// <summary>
        /// Raise the AuthenticationCredentialsRequested event.
        /// </summary>
        /// <param name="args">The event's aruments.</param>
        private void RaiseAuthenticationCredentialsRequested(WebControlAuthenticationEventArgs args)
        {
            RaiseEvents.Raise(AuthenticationCredentialsRequested, this, args);
        }
    }
}
