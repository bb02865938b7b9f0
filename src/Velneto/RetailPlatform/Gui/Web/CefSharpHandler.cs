using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Velneto.RetailPlatform.Gui.Chromium;
using CefSharp;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Gui.Web
{
	/// <summary>
	/// Chromium handler
	/// </summary>
	internal class CefSharpHandler : ILoadHandler, IRequestHandler
    {
        public class HandlerEventArgs<T> : EventArgs
        {
            public HandlerEventArgs(T data)
            {
                Data = data;
            }

            public T Data
            {
                get;
                set;
            }
        }
            
		private const string _DEFAULT_LOCALE = "en-US";

		private string _loadingUrl;
		private ILoggingHelper _log;

		#region construction

		public CefSharpHandler(IWebControl webControl)
		{
			WebControl = webControl;
		}

		#endregion

		#region Properties
		private ILoggingHelper Log { get { if (_log == null) { _log = new LoggingHelper("CefSharpHandler"); } return _log; } }

		public IWebControl WebControl { get; set; }
		#endregion

		#region methods

		/// <summary>
		/// Internal method to raise a web control navigated response.
		/// </summary>
		private void RaiseNavigatedResponse(string url, string status, string message)
		{
			Dictionary<string, string> eventArgs = new Dictionary<string, string>();

			eventArgs["url"] = url;
			eventArgs["status"] = status;
			eventArgs["message"] = message;
			RaiseEvents.RaiseAsync(Navigated, this, new HandlerEventArgs<Dictionary<string, string>>(eventArgs));
		}
		
		#endregion

		#region IHTMLLoadHandler Methods
		public event EventHandler<HandlerEventArgs<string>> Navigating;
		public event EventHandler<HandlerEventArgs<Dictionary<string, string>>> Navigated;
		public event EventHandler<HandlerEventArgs<Dictionary<string, string>>> PageLoadError;
		
		#endregion

		#region ILoadHandler Methods

		public bool OnLoadError(IWebBrowser browser, string url, int errorCode, ref string errorText)
		{
			Dictionary<string, string> eventArgs = new Dictionary<string, string>();

			eventArgs["url"] = url;
			eventArgs["errorCode"] = errorCode.ToString();
			eventArgs["errorText"] = errorText;
			RaiseEvents.RaiseAsync(PageLoadError, this, new HandlerEventArgs<Dictionary<string, string>>(eventArgs));

			return false;
		}
		#endregion
		#region IAuthenticationHandler Methods

		public event EventHandler<HandlerEventArgs<WebControlAuthenticationEventArgs>> AuthenticationCredentialsRequested;

		public bool GetAuthCredentials(IWebBrowser browser, bool isProxy, string host, int port, string realm, string scheme, ref string username, ref string password)
		{
			WebControlAuthenticationEventArgs e = new WebControlAuthenticationEventArgs(host, port, scheme, realm);
		HandlerEventArgs<WebControlAuthenticationEventArgs> eventArgs = new HandlerEventArgs<WebControlAuthenticationEventArgs>(e);
			RaiseEvents.Raise(AuthenticationCredentialsRequested, this, eventArgs);

			if (!e.IsAuthenticationAllowed)
			{
				return false;
			}

			username = e.UserName;
			password = e.Password;

			return true;
		}

		#endregion
		#region IRequestHandler Methods

		/// <summary>
		/// Handles OnBeforeBrowse event.
		/// </summary>
		/// <param name="browser">The browser.</param>
		/// <param name="request">The request.</param>
		/// <returns></returns>
		public bool OnBeforeBrowse(IWebBrowser browser, IRequest request, NavigationType naigationvType, bool isRedirect)
		{
			//If this isn't a web url we want to handle the navigation ourself
			if (!request.Url.ToLower().StartsWith("http"))
			{
				return false;
			}

			RaiseEvents.RaiseAsync(Navigating, this, new HandlerEventArgs<string>(request.Url));
			_loadingUrl = request.Url;

			return false;
		}

		/// <summary>
		/// Handles OnBeforeResourceLoad event.
		/// Sends settings like language and user agent.
		/// </summary>
		/// <param name="browser">The browser.</param>
		/// <param name="requestResponse">The request response.</param>
		/// <returns></returns>
		public bool OnBeforeResourceLoad(IWebBrowser browser, IRequestResponse requestResponse)
		{
			if (WebControl == null)
			{
				return true;
			}

			IDictionary<string, string> headers;
			headers = requestResponse.Request.GetHeaders();

			//set locale
			string language = "Accept-Language";
			string locale = string.IsNullOrEmpty(WebControl.Locale) ? _DEFAULT_LOCALE : WebControl.Locale;
			StringBuilder lstring = new StringBuilder(locale);
			lstring.Append(",");
			lstring.Append(locale.Split(new char[] { '-', '_' })[0]);
			lstring.Append(";q=0.5");
			headers[language] = lstring.ToString();

			//set user agent if we have one
			if (!string.IsNullOrWhiteSpace(WebControl.UserAgent))
			{
				string userAgent = "User-Agent";
				headers[userAgent] = WebControl.UserAgent;
			}

			//set the headers
			requestResponse.Request.SetHeaders(headers);

			return false;
		}

		/// <summary>
		/// Handles OnResourceResponse event
		/// </summary>
		/// <param name="browser">The browser.</param>
		/// <param name="url">The URL.</param>
		/// <param name="status">The status.</param>
		/// <param name="statusText">The status text.</param>
		/// <param name="mimeType">The MIME type.</param>
		/// <param name="headers">The headers.</param>
		public void OnResourceResponse(IWebBrowser browser, string url, int status, string statusText, string mimeType, WebHeaderCollection headers)
		{
			if (string.IsNullOrEmpty(_loadingUrl) || !_loadingUrl.Equals(url))
			{
				return;
			}

			_loadingUrl = null;
			RaiseNavigatedResponse(url, status.ToString(), statusText);
		}

		/// <summary>
		/// Handles GetDownloadHandler event.
		/// By default File download is always allowed.
		/// Use IWebControlNavigationHandler(Navigating event) 
		/// to specify politics over each download file.
		/// </summary>
		/// <param name="browser">The browser.</param>
		/// <param name="mimeType">The MIME type.</param>
		/// <param name="fileName">The file name.</param>
		/// <param name="contentLength">The content length.</param>
		/// <param name="handler">The download handler.</param>
		/// <returns></returns>
		public bool GetDownloadHandler(IWebBrowser browser, string mimeType, string fileName, long contentLength, ref IDownloadHandler handler)
		{
			return true;
		}
		#endregion
	}
}
