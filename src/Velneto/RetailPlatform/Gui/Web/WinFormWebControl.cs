/*
 * Implements the kiosk web control on the Windows Forms WebBrowser, which fills the panel. The
 * browser's navigation events become ControlNavigating and ControlNavigated carrying the URL. When
 * a document completes, the page's text-like inputs are hooked for focus changes, and then
 * DocumentLoaded is raised. _textElements remembers the hooked elements so their handlers can be
 * detached before the next hooking. Lookups, scrolling and zoom read the current Document and fall
 * back to null, false, 0 or no action when there is none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.Gui.Web
{
	/// <summary>
	/// The web control of the kiosk's browser screens when no other browser type is configured: the Windows Forms
	/// web browser, with the page's text inputs reported so that the screen's keyboard can type into them.
	/// </summary>
	public class WinFormWebControl : Panel, IWebControl2, IWebControlScrolling, IWebControlHistory
	{
		private readonly WebBrowser _browser;
		/// <summary>
		/// These are the elements that currently carry this control's GotFocus and LostFocus
		/// handlers, kept so RefreshTextElementEvents can detach them before hooking the new set.
		/// </summary>
		private readonly List<HtmlElement> _textElements = new List<HtmlElement>();

		public WinFormWebControl()
		{
			_browser = new WebBrowser();
			_browser.Dock = DockStyle.Fill;
			// This keeps script error dialogs from appearing over the page.
			_browser.ScriptErrorsSuppressed = true;
			_browser.IsWebBrowserContextMenuEnabled = false;
			// The navigation args carry only the URL, and NavigationStatus keeps the 200 set by
			// the WebControlEventArgs constructor.
			_browser.Navigating += (s, e) => Raise(ControlNavigating, e.Url);
			_browser.Navigated += (s, e) => Raise(ControlNavigated, e.Url);
			_browser.DocumentCompleted += Browser_DocumentCompleted;
			Controls.Add(_browser);
			// IsZoomable only gates ScalePage, and it starts out true.
			IsZoomable = true;
		}

		public event EventHandler<WebControlEventArgs> ControlNavigating;
		public event EventHandler<WebControlEventArgs> ControlNavigated;
		public event EventHandler<WebControlInputEventArgs> InputTextGotFocus;
		public event EventHandler<WebControlInputEventArgs> InputTextLostFocus;
		public event EventHandler<EventArgs> DocumentLoaded;

		public string Locale { get; set; }

		public bool IsScrollable { get { return true; } }

		public bool IsZoomable { get; set; }

		public string UserAgent { get; set; }

		public void BeginShow(string url)
		{
			string headers = string.Empty;
			// Each extra header ends with CRLF. For example, Locale de-CH and no user agent give
			// "Accept-Language: de-CH\r\n". Empty values send no header at all.
			if (!string.IsNullOrEmpty(Locale)) { headers += "Accept-Language: " + Locale + "\r\n"; }
			if (!string.IsNullOrEmpty(UserAgent)) { headers += "User-Agent: " + UserAgent + "\r\n"; }
			// With a null target frame and null post data, the browser makes a plain GET in
			// itself.
			_browser.Navigate(url, null, null, headers);
		}

		public void ScrollPageUp(int overlapPixels)
		{
			// The page moves by one viewport less the overlap. A 600 px viewport with 40 px
			// overlap moves the top up by 560, and the setter clamps the result at 0.
			DocumentTopLocation -= ViewportHeight - overlapPixels;
		}

		public void ScrollPageDown(int overlapPixels)
		{
			// The page moves down by the same step; no upper clamp is applied here.
			DocumentTopLocation += ViewportHeight - overlapPixels;
		}

		public void EndShow()
		{
			_browser.Stop();
			// Only the list is emptied, so the next RefreshTextElementEvents has nothing to
			// detach.
			_textElements.Clear();
		}

		public void Reload(bool ignoreCache)
		{
			// Completely makes the browser reload without using cached content.
			_browser.Refresh(ignoreCache ? WebBrowserRefreshOption.Completely : WebBrowserRefreshOption.Normal);
		}

		public bool IsInputElementFocussed
		{
			get { return IsTextElement(ActiveElement); }
		}

		public bool IsFocussedElementPassword
		{
			get
			{
				HtmlElement active = ActiveElement;
				return active != null && "password".Equals(active.GetAttribute("type"), StringComparison.OrdinalIgnoreCase);
			}
		}

		public string FocussedElementID
		{
			get
			{
				HtmlElement active = ActiveElement;
				return active == null ? null : active.Id;
			}
		}

		public bool HTMLElementExists(string id)
		{
			return GetElement(id) != null;
		}

		public void FocusHtmlElement(string id)
		{
			HtmlElement element = GetElement(id);
			if (element != null) { element.Focus(); }
		}

		/// <summary>
		/// Watches the focus of the page's text inputs (the page may have added some since it loaded).
		/// </summary>
		public void RefreshTextElementEvents()
		{
			// Old handlers are detached first, so an element hooked by an earlier call does not
			// report its focus changes twice.
			foreach (HtmlElement element in _textElements)
			{
				element.GotFocus -= TextElement_GotFocus;
				element.LostFocus -= TextElement_LostFocus;
			}
			_textElements.Clear();
			if (_browser.Document == null) { return; }
			foreach (string tag in new[] { "INPUT", "TEXTAREA" })
			{
				foreach (HtmlElement element in _browser.Document.GetElementsByTagName(tag))
				{
					if (!IsTextElement(element)) { continue; }
					element.GotFocus += TextElement_GotFocus;
					element.LostFocus += TextElement_LostFocus;
					_textElements.Add(element);
				}
			}
		}

		public string GetInputElementText(string id)
		{
			HtmlElement element = GetElement(id);
			return element == null ? null : element.GetAttribute("value");
		}

		public void SetInputElementText(string id, string text)
		{
			HtmlElement element = GetElement(id);
			if (element != null) { element.SetAttribute("value", text); }
		}

		public object GetExternalScriptingObject()
		{
			return _browser.ObjectForScripting;
		}

		public object SetExternalScriptingObject(string type)
		{
			// GetType with throwOnError true throws when the name cannot be resolved. Activator
			// then needs a public parameterless constructor.
			_browser.ObjectForScripting = Activator.CreateInstance(Type.GetType(type, true));
			return _browser.ObjectForScripting;
		}

		public void ScalePage(float pageScaling)
		{
			if (!IsZoomable || _browser.Document == null || _browser.Document.Body == null) { return; }
			// The scale becomes a rounded percentage, so 1.25 sets "zoom:125%" as the body's
			// inline style string.
			_browser.Document.Body.Style = "zoom:" + (int)Math.Round(pageScaling * 100) + "%";
		}

		public List<HtmlElement> ReplaceElementsByTagName(string oldTagName, string newTagName)
		{
			List<HtmlElement> replaced = new List<HtmlElement>();
			if (_browser.Document == null) { return replaced; }
			List<HtmlElement> found = new List<HtmlElement>();
			// The found elements are copied into a list first, so removing elements from the
			// document does not change the collection being walked.
			foreach (HtmlElement element in _browser.Document.GetElementsByTagName(oldTagName)) { found.Add(element); }
			foreach (HtmlElement element in found)
			{
				// Elements that are no longer in the document tree are skipped.
				if (element.Parent == null) { continue; }
				HtmlElement newElement = _browser.Document.CreateElement(newTagName);
				// Only the inner HTML and the id carry over; other attributes of the old element
				// are not copied.
				newElement.InnerHtml = element.InnerHtml;
				if (!string.IsNullOrEmpty(element.Id)) { newElement.Id = element.Id; }
				element.InsertAdjacentElement(HtmlElementInsertionOrientation.BeforeBegin, newElement);
				// Clearing OuterHtml removes the old element, which leaves the new one where it
				// stood.
				element.OuterHtml = string.Empty;
				replaced.Add(newElement);
			}
			return replaced;
		}

		public int ViewportHeight
		{
			get { return _browser.ClientSize.Height; }
		}

		public int DocumentHeight
		{
			get { return Body == null ? 0 : Body.ScrollRectangle.Height; }
		}

		public int DocumentTopLocation
		{
			get { return Body == null ? 0 : Body.ScrollTop; }
			set
			{
				if (_browser.Document != null && _browser.Document.Window != null)
				{
					// Only vertical scrolling happens here: x stays 0, and negative values are
					// clamped to the top.
					_browser.Document.Window.ScrollTo(0, Math.Max(0, value));
				}
			}
		}

		public void ClearCookies()
		{
			InternetCacheWrapper.DeleteAllCacheCookies();
		}

		public void ClearCache()
		{
			// the Windows Forms browser has no cache of its own: it shares the system's Internet cache
		}

		private HtmlElement Body
		{
			get { return _browser.Document == null ? null : _browser.Document.Body; }
		}

		private HtmlElement ActiveElement
		{
			get { return _browser.Document == null ? null : _browser.Document.ActiveElement; }
		}

		private HtmlElement GetElement(string id)
		{
			return (_browser.Document == null || string.IsNullOrEmpty(id)) ? null : _browser.Document.GetElementById(id);
		}

		private static bool IsTextElement(HtmlElement element)
		{
			if (element == null) { return false; }
			// A TEXTAREA always counts. An INPUT counts when its type is empty or is text,
			// password or email, so type=number, for example, is not treated as text.
			if ("TEXTAREA".Equals(element.TagName, StringComparison.OrdinalIgnoreCase)) { return true; }
			if (!"INPUT".Equals(element.TagName, StringComparison.OrdinalIgnoreCase)) { return false; }
			string type = element.GetAttribute("type");
			return string.IsNullOrEmpty(type) || type.Equals("text", StringComparison.OrdinalIgnoreCase)
				|| type.Equals("password", StringComparison.OrdinalIgnoreCase) || type.Equals("email", StringComparison.OrdinalIgnoreCase);
		}

		private void Raise(EventHandler<WebControlEventArgs> handler, Uri url)
		{
			if (handler != null)
			{
				handler(this, new WebControlEventArgs { NavigationURL = url == null ? null : url.ToString() });
			}
		}

		private void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Inputs are hooked before DocumentLoaded is raised, so handlers of that event already
			// get focus reports.
			RefreshTextElementEvents();
			EventHandler<EventArgs> handler = DocumentLoaded;
			if (handler != null) { handler(this, EventArgs.Empty); }
		}

		private void TextElement_GotFocus(object sender, HtmlElementEventArgs e)
		{
			HtmlElement element = (HtmlElement)sender;
			EventHandler<WebControlInputEventArgs> handler = InputTextGotFocus;
			// Gaining focus always reports that an input element has the focus.
			if (handler != null) { handler(this, new WebControlInputEventArgs(element.Id, element.GetAttribute("type"), true)); }
		}

		private void TextElement_LostFocus(object sender, HtmlElementEventArgs e)
		{
			HtmlElement element = (HtmlElement)sender;
			EventHandler<WebControlInputEventArgs> handler = InputTextLostFocus;
			// On losing focus, the document is asked for its active element at that moment, to
			// tell whether the focus went to another text input.
			if (handler != null) { handler(this, new WebControlInputEventArgs(element.Id, element.GetAttribute("type"), IsInputElementFocussed)); }
		}
	}
}
