/*
 * Runs a kiosk web-app screen through an IWebAppHost. It wires the web controller's lifecycle
 * events and the embedded browser's events to the host, and it shows and removes a please-wait
 * dialog. It also slides an on-screen keyboard in and out, and pages the browser with eased
 * scrolling. KioskViewActivated queues the subscriptions and starts controller initialization. An
 * OK result in ControllerInitializationEnded then hooks the browser and loads the start URL.
 * Document-loaded events are debounced by a timer before the browser is revealed and the
 * controller is told, and BeforeFormNavigate undoes every subscription before releasing its
 * waiting caller. Most entry points check InvokeRequired and re-post themselves with BeginInvoke,
 * so UI work runs on the host's thread, while timers, flags and dialog references live in instance
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WebApp;

namespace Velneto.PM.Views.WebApp
{
	/// <summary>
	/// WebAppHostNormalizer is a class that does all the work for a WebAppHostNormalizer class.
	/// 
	/// The reason for the pluggable WebAppHostNormalizer class is so we can load up a class for print managers
	/// that operate different than the default print manager.
	/// </summary>
	public class WebAppHostNormalizer
	{
		/// <summary>
		/// Sequence number of the latest please-wait request. It starts at -1 so the first request,
		/// incremented under _lock, carries 0. A queued show compares its own number against this
		/// value to tell whether a newer request exists.
		/// </summary>
		int _currentPleaseWaitCount = -1;
		/// <summary>
		/// Guards the counter increment and the show flag, since please-wait can be requested from
		/// thread-pool or controller threads.
		/// </summary>
		Object _lock = new Object();
		/// <summary>
		/// True until the first settled document load after activation; that load removes the
		/// please-wait dialog and reveals the browser. KioskViewActivatedHandler sets it back to
		/// true.
		/// </summary>
		bool _isStartDocument = true;

		/// <summary>
		/// Has no drive letter; LoggingPath prefixes one to probe for the preferred log location.
		/// </summary>
		const string _RELATIVE_LOGGING_PATH = @":\temp";

		Velneto.RetailPlatform.Logging.ILoggingHelper _log;
		private Velneto.RetailPlatform.Logging.ILoggingHelper Log
		{
			get
			{
				// Created on first use and reused from then on.
				if(_log == null)
				{
					_log = new LoggingHelper("WebAppHostNormalizer");
				}
				return _log;
			}
		}

		/// <summary>
		/// Non-null only while a show or hide slide runs. ShowHideKeyboard uses it to refuse a
		/// second animation, and the tick handler nulls it when the slide ends or fails.
		/// </summary>
		private System.Windows.Forms.Timer _keyboardTimer;
		/// <summary>
		/// Flips only when a slide finishes, so during an animation it still describes the starting
		/// state and tells each tick which way to move.
		/// </summary>
		private bool _isKeyboardShown;

		/// <summary>
		/// Debounce timer for document-loaded events, with the host stored in its Tag. A non-null
		/// value means a load was seen and the reveal is still pending.
		/// </summary>
		private System.Windows.Forms.Timer _documentLoadedTimer;

		private WebScroller _webScroller;

		/// <summary>
		/// True between ControlNavigating and ControlNavigated; a debounce tick that fires in that
		/// gap skips the reveal.
		/// </summary>
		private bool _isNavigating;

		/// <summary>
		/// Cleared by RemovePleaseWait so that a show request still queued on the UI thread is
		/// dropped instead of reopening the dialog.
		/// </summary>
		private bool _isShowingPleaseWait;

		private string _loggingPath;
		private string LoggingPath
		{
			get
			{
				// Resolved once: E:\temp\WebAppLogs when E:\temp already exists, otherwise
				// C:\temp\WebAppLogs. The existence test is on the temp folder, not on WebAppLogs.
				if(string.IsNullOrEmpty(_loggingPath))
				{
					_loggingPath = string.Concat("E:",_RELATIVE_LOGGING_PATH);
					if(Directory.Exists(_loggingPath))
					{
						_loggingPath += @"\WebAppLogs";
					}
					else
					{
						_loggingPath = @"C:\temp\WebAppLogs";
					}
				}
				return _loggingPath;
			}
		}

		ITraceLog2 _pageLoadLog;
		private ITraceLog2 PageLoadLog
		{
			get
			{
				// Built on first write from BrowserDocumentLoaded as a background file trace log
				// in LoggingPath. It keeps files for 7 days with at most 10000 lines each, and is
				// configured fully before Init and Activate.
				if(_pageLoadLog == null)
				{
					_pageLoadLog = new TraceLog(LogMode.File, "WebApp_PageLoad");
					_pageLoadLog.RetentionTime = TimeSpan.FromDays(7);
					_pageLoadLog.MaxLinesPerFile = 10000;
					_pageLoadLog.SetDir(LoggingPath);
					_pageLoadLog.LoggingLevel = MsgPrio.Error | MsgPrio.Extern | MsgPrio.Trace;
					_pageLoadLog.IsBackground = true;
					_pageLoadLog.Init();
					_pageLoadLog.Activate();
				}
				return _pageLoadLog;
			}
		}

		/// <summary>
		/// Start and end timestamps and URLs of the latest navigation, written to the page-load log
		/// by BrowserDocumentLoaded.
		/// </summary>
		DateTime _navigatingTime;
		string _navigatingUrl;

		DateTime _navigatedTime;
		string _navigatedUrl;

		/// <summary>
		/// The one please-wait dialog currently open, created by the host and replaced or disposed
		/// only on the UI thread.
		/// </summary>
		private Form MyPleaseWaitDialog { get; set; }

		private void ShowPleaseWait(IWebAppHost webAppHost)
		{
			ShowPleaseWait(webAppHost, "Dialog.PleaseWait");
		}

		/// <summary>
		/// Callable from any thread. It takes a new sequence number under the lock and hands it,
		/// with the label key, to the UI-thread overload, posting with BeginInvoke when off that
		/// thread. The lockTaken pattern releases the lock even if the post throws.
		/// </summary>
		private void ShowPleaseWait(IWebAppHost webAppHost, string labelKey)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(_lock, ref lockTaken);

				_isShowingPleaseWait = true;

				_currentPleaseWaitCount++;
				if(webAppHost.InvokeRequired)
				{
					webAppHost.BeginInvoke(new Action<int, IWebAppHost, string>(ShowPleaseWait), _currentPleaseWaitCount, webAppHost, labelKey);
				}
				else
				{
					ShowPleaseWait(_currentPleaseWaitCount, webAppHost, labelKey);
				}
			}
			finally
			{
				if(lockTaken)
				{
					Monitor.Exit(_lock);
				}
			}
		}

		/// <summary>
		/// Runs on the UI thread. It drops the request if a remove happened since it was queued, or
		/// if a dialog is open and a newer request is pending. Example: with the counter at 4, a
		/// request carrying 3 that finds a dialog returns, while the one carrying 4 replaces the
		/// open dialog.
		/// </summary>
		private void ShowPleaseWait(int pleaseWaitCount, IWebAppHost webAppHost, string labelKey)
		{
			if(_isShowingPleaseWait == false)
			{
				return;
			}

			if(MyPleaseWaitDialog != null)
			{
				if(pleaseWaitCount < _currentPleaseWaitCount)
				{
					return;
				}
				else
				{
					RemovePleaseWait(webAppHost);
				}
			}

			MyPleaseWaitDialog = webAppHost.CreatePleaseWaitDialog(labelKey);
			webAppHost.ShowPleaseWaitDialog(MyPleaseWaitDialog);
		}

		/// <summary>
		/// Clears the show flag on the calling thread first, so pending show requests are cancelled
		/// before the UI-thread part runs. It then hides and disposes the dialog there, and returns
		/// quietly when no dialog exists.
		/// </summary>
		private void RemovePleaseWait(IWebAppHost webAppHost)
		{
			_isShowingPleaseWait = false;
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new WebAppHostHandler(RemovePleaseWait), webAppHost);
				return;
			}

			if(MyPleaseWaitDialog == null)
			{
				return;
			}

			MyPleaseWaitDialog.Hide();
			MyPleaseWaitDialog.Dispose();
			MyPleaseWaitDialog = null;
		}

		/// <summary>
		/// The navigation-error message box while it is open. BrowserDocumentLoaded reads its Tag
		/// to close a timed-out error once a page arrives.
		/// </summary>
		private Form _navErrorDialog;

		/// <summary>
		/// Starts one slide animation at the host's interval. The direction is not passed; each
		/// tick reads it from _isKeyboardShown. A call while a slide runs is ignored.
		/// </summary>
		private void ShowHideKeyboard(IWebAppHost webAppHost)
		{
			if(_keyboardTimer != null)
			{
				return;
			}

			_keyboardTimer = new System.Windows.Forms.Timer();
			_keyboardTimer.Tag = webAppHost;
			_keyboardTimer.Interval = webAppHost.KeyboardSlidingInterval;
			_keyboardTimer.Tick += new EventHandler(_keyboardTimer_Tick);
			_keyboardTimer.Start();
		}

		/// <summary>
		/// Returns the signed pixel step for one keyboard frame: negative moves it up (showing),
		/// positive moves it down. keyboardHeightVisible is how much keyboard sits above the
		/// parent's bottom edge. The middle zone moves at maxChange, the lower zone speeds up with
		/// visible height, and the upper zone slows with the distance left, never below 1.
		/// </summary>
		private int AccelerationChange(int keyboardHeight, int keyboardHeightVisible, int lowerChangeRegionTop, int upperChangeRegionBottom, int maxChange, bool isMovingUp)
		{
			// Full speed while a full step stays in the middle zone. Example with height 300,
			// zones 60 and 240, max 20: visible 100 gives 120 <= 240, so the step is 20 with the
			// sign of the direction.
			if((lowerChangeRegionTop <= keyboardHeightVisible) &&
				(keyboardHeightVisible <= upperChangeRegionBottom))
			{
				if((keyboardHeightVisible + maxChange) <= upperChangeRegionBottom)
				{
					if(isMovingUp)
					{
						return (maxChange * -1);
					}
					else
					{
						return maxChange;
					}
				}
				else if((keyboardHeightVisible - maxChange) <= lowerChangeRegionTop)
				{
					if(isMovingUp)
					{
						return (maxChange * -1);
					}
					else
					{
						return maxChange;
					}
				}
			}

			// Easing outside the middle zone. Example moving up (height 300, lower 60, max 20):
			// visible 30 gives 30/60 = 0.5, so -10, and visible 0 gives 0, clamped to -1. Near the
			// top, visible 250 gives y = 240 and (300-250)/(300-240) = 0.83, so -17.
			int returnAmount = 1;
			double percentChange = 1.0;
			if(((isMovingUp == true) && (keyboardHeightVisible < lowerChangeRegionTop)) ||
				((isMovingUp == false) && ((keyboardHeightVisible - maxChange) < lowerChangeRegionTop)))
			{
				// Moving down scales visible height by the lower boundary, or by visible+1 when a
				// full step would cross into the lower zone from above, which keeps the ratio
				// below 1.
				var totalDistance = isMovingUp ? lowerChangeRegionTop : ((keyboardHeightVisible < lowerChangeRegionTop) ? lowerChangeRegionTop : keyboardHeightVisible + 1);
				percentChange = (double)keyboardHeightVisible / (double)totalDistance;
			}
			else
			{
				var y = (upperChangeRegionBottom < keyboardHeightVisible) ? upperChangeRegionBottom : keyboardHeightVisible - 1;
				var distanceToMove = (double)(keyboardHeight - y);
				var distanceLeft = keyboardHeight - keyboardHeightVisible;
				percentChange = distanceLeft / distanceToMove;
			}
			double changeValue = percentChange * maxChange;
			returnAmount = (int)System.Math.Round(changeValue, MidpointRounding.AwayFromZero);
			// Rounding can give 0 at the edges; forcing at least 1 keeps the slide moving until it
			// reaches its end position.
			returnAmount = (0 < returnAmount) ? returnAmount : 1;

			if(isMovingUp)
			{
				return (returnAmount * -1);
			}
			else
			{
				return returnAmount;
			}			
		}

		/// <summary>
		/// Reverses the browser wiring done in ControllerInitializationEnded; every handler added
		/// there must be removed here before the browser reference is dropped.
		/// </summary>
		private void RemoveBrowser(IWebAppHost webAppHost)
		{
			((Control)webAppHost.Browser).Visible = false;
			((IWebControl2)webAppHost.Browser).DocumentLoaded -= webAppHost.Browser_DocumentLoaded;
			webAppHost.Browser.ControlNavigating -= Browser_ControlNavigating;
			webAppHost.Browser.ControlNavigating -= webAppHost.WebController.BrowserNavigating;
			webAppHost.Browser.ControlNavigated -= Browser_ControlNavigated;
			webAppHost.Browser.ControlNavigated -= webAppHost.WebController.BrowserNavigated;
			webAppHost.Browser.InputTextGotFocus -= webAppHost.Browser_InputTextGotFocus;
			webAppHost.Browser.InputTextLostFocus -= webAppHost.Browser_InputTextLostFocus;
			webAppHost.Browser.EndShow();
			webAppHost.Browser = null;
		}

		/// <summary>
		/// Tears down the debounce timer on the UI thread, then forwards document-loaded to the web
		/// controller. With no timer it returns without forwarding, so each debounce window
		/// forwards at most once. Browser_ControlNavigating also calls it, which delivers a pending
		/// notification early when a new navigation starts.
		/// </summary>
		void StopDocumentLoadedTimer(object sender, EventArgs e)
		{
			Log.LogDebug("StopDocumentLoadedTimer - enter.");

			IWebAppHost webAppHost = null;
			try
			{
				if (_documentLoadedTimer == null)
				{
					Log.LogDebug("StopDocumentLoadedTimer - exit. _documentLoadedTimer is null.");
					return;
				}

				// The host travels in the timer's Tag because this method has the EventHandler
				// signature.
				webAppHost = _documentLoadedTimer.Tag as IWebAppHost;
				if (webAppHost == null)
				{
					Log.LogWarn("StopDocumentLoadedTimer - exit. _documentLoadedTimer.Tag is not an IWebAppHost.");
					return;
				}

				if (webAppHost.InvokeRequired)
				{
					webAppHost.BeginInvoke(new EventHandler(StopDocumentLoadedTimer), sender, e);
					Log.LogDebug("StopDocumentLoadedTimer - exit. Doing BeginInvoke to get on the main thread.");
					return;
				}

				// The timer is unhooked and nulled before the controller call, so a document load
				// during that call starts a fresh timer.
				_documentLoadedTimer.Stop();
				_documentLoadedTimer.Tick -= _documentLoadedTimer_Tick;
				_documentLoadedTimer.Dispose();
				_documentLoadedTimer = null;
				Log.LogDebug("StopDocumentLoadedTimer - _documentLoadedTimer stopped.");

				webAppHost.WebController.BrowserDocumentLoaded(sender, e);
			}
			catch (Exception ex)
			{
				Log.LogErr("StopDocumentLoadedTimer - exception. " + ex.ToString());
			}

			Log.LogDebug("StopDocumentLoadedTimer - exit.");
		}

		/// <summary>
		/// Runs after a slide ends and _isKeyboardShown has flipped. It swaps the toggle's label
		/// key and shrinks the browser to meet the keyboard top when shown. It also moves the
		/// scroll-up button to the host's position for that state and refreshes both scroll
		/// buttons. HideKeyboard, not this method, restores the browser height.
		/// </summary>
		private void PostKeyboardDisplayUpdate(IWebAppHost webAppHost)
		{
			webAppHost.KeyboardToggle.TextDatabaseKey = _isKeyboardShown ? "WebApp.Host.HideKeyboard" : "WebApp.Host.ShowKeyboard";

			int scrollUpTop = webAppHost.ScrollUp.Location.Y;
			int keyboardTop = webAppHost.Keyboard.Location.Y;
			if(_isKeyboardShown)
			{
				scrollUpTop = webAppHost.ScrollUpTopLocationKeyboardShown;
				// Example: keyboard top 500 and browser top 80 give a browser height of 420.
				int browserHeight = (keyboardTop - ((Control)webAppHost.Browser).Location.Y);
				((Control)webAppHost.Browser).Size = new Size(((Control)webAppHost.Browser).Size.Width, browserHeight);
			}
			else
			{
				scrollUpTop = webAppHost.ScrollUpTopLocation;
			}

			webAppHost.ScrollUp.Location = new Point(webAppHost.ScrollUp.Location.X, scrollUpTop);
			webAppHost.SetScrollDownVisible(webAppHost.Browser.IsScrollable);
			webAppHost.SetScrollUpVisible(webAppHost.Browser.IsScrollable);
		}

		/// <summary>
		/// UI-thread part of activation, queued by KioskViewActivated. It resets keyboard and
		/// first-document state and subscribes the host to controller, button and JavaScript API
		/// events. Then it starts controller initialization and shows please-wait.
		/// BeforeFormNavigate must undo every subscription made here.
		/// </summary>
		private void KioskViewActivatedHandler(IWebAppHost webAppHost)
		{
			webAppHost.ButtonPlatformVisible = false;
			webAppHost.Cancel.RefreshBackground();
			webAppHost.KeyboardToggle.RefreshBackground();
			_isKeyboardShown = false;

			_isStartDocument = true;

			webAppHost.WebController.InitializationEnded += webAppHost.MyController_InitializationEnded;
			webAppHost.WebController.NavigationError += webAppHost.MyController_NavigationError;
			webAppHost.WebController.ConfigurationUploaded += webAppHost.MyController_ConfigurationUploaded;
			webAppHost.WebController.PutOrderInformationStarted += webAppHost.MyController_PutOrderInformationStarted;
			webAppHost.WebController.PutOrderInformationEnded += webAppHost.MyController_PutOrderInformationEnded;
			webAppHost.WebController.SessionEnded += webAppHost.MyController_SessionEnded;
			webAppHost.WebController.ClearCookies += webAppHost.MyController_ClearCookies;
			webAppHost.UipController.BeforeNavigateCallback = webAppHost.BeforeNavigate;
			// Starts only after the controller handlers are attached, so the completion event has
			// a listener.
			webAppHost.WebController.BeginInitialize();

			webAppHost.Cancel.Click += webAppHost.Cancel_Click;
			webAppHost.KeyboardToggle.Click += webAppHost.KeyboardToggle_Click;
			webAppHost.ScrollUp.Click += webAppHost.ScrollUp_Click;
			webAppHost.ScrollDown.Click += webAppHost.ScrollDown_Click;
			webAppHost.WebJsApiController.ShowKeyboard += webAppHost.ShowKeyboard;
			webAppHost.WebJsApiController.HideKeyboard += webAppHost.HideKeyboard;
			webAppHost.WebJsApiController.RefreshTextFocusEvents += webAppHost.RefreshTextFocusEvents;

			ShowPleaseWait(webAppHost);
		}

		/// <summary>
		/// One slide frame. AccelerationChange moves the keyboard, clamped to stop exactly at fully
		/// shown (parent height minus keyboard height) or fully hidden (parent height). Reaching
		/// either limit flips _isKeyboardShown, updates layout and ends the timer; isError is the
		/// stop signal for both that case and exceptions.
		/// </summary>
		private void _keyboardTimer_Tick(object sender, EventArgs e)
		{
			var webAppHost = ((System.Windows.Forms.Timer)sender).Tag as IWebAppHost;
			int keyboardVisibilityStartPixel = -1;
			bool isError = false;
			try
			{
				// Pixel size of each easing zone, keyboard height times the host's fraction; e.g.
				// 300 × 0.2 gives 60, leaving full speed between 60 and 240 visible pixels.
				int keyboardInfluenceRegion = (int)System.Math.Round(webAppHost.Keyboard.Height * webAppHost.KeyboardAccelerationZones, MidpointRounding.AwayFromZero);
				keyboardVisibilityStartPixel = webAppHost.Keyboard.Parent.Height - webAppHost.Keyboard.Height;
				var keyboardTop = webAppHost.Keyboard.Location.Y;
				var acceleratedChange = AccelerationChange
					(
						webAppHost.Keyboard.Height, 
						webAppHost.Keyboard.Parent.Height - webAppHost.Keyboard.Location.Y, 
						keyboardInfluenceRegion, 
						webAppHost.Keyboard.Height - keyboardInfluenceRegion, 
						webAppHost.KeyboardMaxChange,
						!_isKeyboardShown
					);
				var projectedTop = keyboardTop + acceleratedChange;
				projectedTop = (!_isKeyboardShown) ? ((keyboardVisibilityStartPixel <= projectedTop) ? projectedTop : keyboardVisibilityStartPixel) :
					(projectedTop <= webAppHost.Keyboard.Parent.Height) ? projectedTop : webAppHost.Keyboard.Parent.Height;
				webAppHost.Keyboard.Location = new Point(webAppHost.Keyboard.Location.X, projectedTop);
			}
			catch(Exception ex)
			{
				isError = true;
				this.Log.LogErr("_keyboardTimer_Tick - exception while animating the keyboard." + Environment.NewLine + ex.ToString());
			}

			try
			{
				// End test after the move: a top at or above the fully-visible position means
				// shown, and a top at or below the parent's bottom means hidden.
				if((webAppHost.Keyboard.Location.Y <= keyboardVisibilityStartPixel) ||
					(webAppHost.Keyboard.Parent.Height <= webAppHost.Keyboard.Location.Y))
				{
					isError = true;
					_isKeyboardShown = !_isKeyboardShown;

					PostKeyboardDisplayUpdate(webAppHost);
				}
			}
			catch(Exception ex)
			{
				isError = true;
				this.Log.LogErr("_keyboardTimer_Tick - exception updating the keyboard animation timer." + Environment.NewLine + ex.ToString());
			}
			finally
			{
				if((isError == true) && (_keyboardTimer != null))
				{
					_keyboardTimer.Stop();
					_keyboardTimer.Tick -= _keyboardTimer_Tick;
					_keyboardTimer = null;
				}
			}
		}

		/// <summary>
		/// Fires once after the debounce delay. The host is read before StopDocumentLoadedTimer
		/// nulls the timer, and the stop also forwards the load to the controller. If a navigation
		/// has started or the browser is gone, only that forwarding happens.
		/// </summary>
		private void _documentLoadedTimer_Tick(object sender, EventArgs e)
		{
			Log.LogDebug("_documentLoadedTimer_Tick - enter.");

			IWebAppHost webAppHost = null;
			if(_documentLoadedTimer != null)
			{
				webAppHost = _documentLoadedTimer.Tag as IWebAppHost;
			}

			StopDocumentLoadedTimer(sender, e);

			if((_isNavigating == true) || (webAppHost == null) || (webAppHost.Browser == null))
			{
				Log.LogDebug("_documentLoadedTimer_Tick - exit.");
				return;
			}

			webAppHost.SetScrollDownVisible(webAppHost.Browser.IsScrollable);
			webAppHost.SetScrollUpVisible(webAppHost.Browser.IsScrollable);

			// Only the first settled document after activation removes please-wait and raises the
			// browser and then the keyboard, keeping the keyboard above the browser.
			if(_isStartDocument == true)
			{
				_isStartDocument = false;
				RemovePleaseWait(webAppHost);
				((Control)webAppHost.Browser).Visible = true;
				((Control)webAppHost.Browser).BringToFront();
				webAppHost.Keyboard.BringToFront();
			}

			Log.LogDebug("_documentLoadedTimer_Tick - exit.");
		}

		/// <summary>
		/// Marks navigation in progress, records its start and clears the previous end. It also
		/// flushes any pending debounce, so the controller hears of the earlier load first.
		/// </summary>
		void Browser_ControlNavigating(object sender, WebControlEventArgs e)
		{
			_isNavigating = true;

			_navigatingTime = DateTime.Now;
			_navigatingUrl = e.NavigationURL;

			_navigatedTime = DateTime.MinValue;
			_navigatedUrl = null;

			StopDocumentLoadedTimer(_documentLoadedTimer, new EventArgs());
		}

		void Browser_ControlNavigated(object sender, WebControlEventArgs e)
		{
			_isNavigating = false;

			_navigatedTime = DateTime.Now;
			_navigatedUrl = e.NavigationURL;
		}


		/// <summary>
		/// Occurs when the state of the WebAppController changes which
		/// allows the webapp consumer to initialize resources for use in the
		/// webapp.
		/// 
		/// Notice that we check for the controller.Initialization state == OK.  Otherwise, 
		/// continue waiting.
		/// 
		/// </summary>
		/// <param name="webAppHost"></param>
		/// <param name="e"></param>
		public void ControllerInitializationEnded(IWebAppHost webAppHost, InitializeEventArgs e)
		{
			// Re-posts to the UI thread because the browser and dialogs are touched below.
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new WebAppHostEventHandler<InitializeEventArgs>(ControllerInitializationEnded), webAppHost, e);
				return;
			}

			// On OK the browser is wired (undone by RemoveBrowser), the start URL loads and
			// please-wait shows; the first settled document removes it.
			if(e.Status == InitializationState.OK)
			{
				Log.LogDebug("ControllerInitializationEnded - hooking up to browser.");
				((IWebControl2)webAppHost.Browser).DocumentLoaded += webAppHost.Browser_DocumentLoaded;
				webAppHost.Browser.ControlNavigating += Browser_ControlNavigating;
				webAppHost.Browser.ControlNavigating += webAppHost.WebController.BrowserNavigating;
				webAppHost.Browser.ControlNavigated += Browser_ControlNavigated;
				webAppHost.Browser.ControlNavigated += webAppHost.WebController.BrowserNavigated;
				webAppHost.Browser.InputTextGotFocus += webAppHost.Browser_InputTextGotFocus;
				webAppHost.Browser.InputTextLostFocus += webAppHost.Browser_InputTextLostFocus;
				webAppHost.Browser.BeginShow(e.StartURL);
				ShowPleaseWait(webAppHost);
				return;
			}

			// Any other status picks message label keys by failure kind, shows a kiosk message box
			// and cancels the session. ProtocolFailure shares the default branch, which logs the
			// status as a warning.
			var dialogButtonContinue = "Dialog.Button.Continue";
			var didaolgButtonContinueLabel = "Common.Continue";
			var dialogMessageLabel = "Common.Continue";
			switch(e.Status)
			{
				case InitializationState.AuthenticationFailure:
					dialogButtonContinue = "Dialog.Button.Continue";
					didaolgButtonContinueLabel = "ICE_BTN_STARTOVER";
					dialogMessageLabel = "WebApp.Authentication.Fail";
					break;
				case InitializationState.NetworkFailure:
					dialogButtonContinue = "Dialog.Button.Continue";
					didaolgButtonContinueLabel = "ICE_BTN_STARTOVER";
					dialogMessageLabel = "WebApp.NetworkConnection.Fail";
					break;
				case InitializationState.ProtocolFailure:
				default:
					var sb = new StringBuilder();
					sb.AppendLine(string.Format("ControllerInitializationEnded - no specific case for the InitializationState value of {0}.", e.Status));
					Log.LogWarn(sb.ToString());
					dialogButtonContinue = "Dialog.Button.Continue";
					didaolgButtonContinueLabel = "ICE_BTN_STARTOVER";
					dialogMessageLabel = "WebApp.InitializationState.Fail";
					break;
			}

			var dialog = webAppHost.CreateKioskMessageBox(dialogButtonContinue, didaolgButtonContinueLabel, dialogMessageLabel);
			webAppHost.ShowKioskMessageBox(dialog);
			webAppHost.WebController.CancelSession();
		}

		/// <summary>
		/// Handles controller navigation errors on the UI thread. A time-out offers a second button
		/// at index 1 besides cancel at index 0, and only index 0 cancels the session.
		/// </summary>
		public void ControllerNavigationError(IWebAppHost webAppHost, BrowserNavigationEventArgs e)
		{
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new WebAppHostEventHandler<BrowserNavigationEventArgs>(ControllerNavigationError), webAppHost, e);
				return;
			}

			Log.LogErr("ControllerNavigationError" + Environment.NewLine +
				"NavState:" + e.NavState.ToString() + Environment.NewLine +
				"url:" + (e.WebArgs != null ? e.WebArgs.NavigationURL : "") + Environment.NewLine +
				"status:" + (e.WebArgs != null ? e.WebArgs.NavigationStatus.ToString() : ""));

			var dialogMessageLableKey = "WebApp.Host.NavigationError";
			var dialogButtonLables = "Dialog.Button.Cancel";
			var dialogButtonLabels = "Common.Cancel";
			int cancelButtonIndex = 0;
			if(e.NavState == NavigationState.TimedOut)
			{
				dialogMessageLableKey = "WebApp.Host.NavigationError.TimedOut";
				dialogButtonLables = "Dialog.Button.Cancel,Dialog.Button.OK";
				dialogButtonLabels = "Common.Cancel,FormOutputProgress.Label.Wait";
			}

			_navErrorDialog = webAppHost.CreateKioskMessageBox(dialogButtonLables,dialogButtonLabels, dialogMessageLableKey);
			var navErrorInfo = new Dictionary<string,object>();
			// Shared with BrowserDocumentLoaded through the dialog's Tag. "expires" is 3 seconds
			// from now, "closed" is set when a page arrives, and "nav_state" limits that
			// auto-close to time-outs.
			navErrorInfo["expires"] = DateTime.Now.AddSeconds(3);
			navErrorInfo["closed"] = false;
			navErrorInfo["nav_state"] = e.NavState;
			_navErrorDialog.Tag = navErrorInfo;
			// The Tag is read back only after this returns, and the dialog is disposed and nulled
			// right away, which is why the close path checks _navErrorDialog for null.
			int selectedButtonIndex = webAppHost.ShowKioskMessageBox(_navErrorDialog);

			navErrorInfo = _navErrorDialog.Tag as Dictionary<string,object>;
			_navErrorDialog.Tag = null;
			_navErrorDialog.Dispose();
			_navErrorDialog = null;

			// A dialog closed by a page load means navigation recovered, so the button index is
			// ignored and the session continues.
			if((bool)navErrorInfo["closed"] == true)
			{
				return;
			}

			Log.LogWarn("ControllerNavigationError - user chose button index '{0}' from among '{1}'", selectedButtonIndex, dialogButtonLables);
			if(selectedButtonIndex == cancelButtonIndex)
			{
				webAppHost.WebController.CancelSession();
			}
		}

		public void ControllerConfigurationUploaded(IWebAppHost webAppHost, SdkResponseEventArgs e)
		{
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new WebAppHostEventHandler<SdkResponseEventArgs>(ControllerConfigurationUploaded), webAppHost, e);
				return;
			}

			// Let the web app show the redirection URL:
			webAppHost.Browser.BeginShow(e.RedirectURL);
		}

		/// <summary>
		/// ShowPleaseWait does its own marshalling, so this needs no InvokeRequired check.
		/// </summary>
		public void ControllerPutOrderInformationStarted(IWebAppHost webAppHost)
		{
			ShowPleaseWait(webAppHost, "Dialog.GettingOrderInformation");
		}

		/// <summary>
		/// UI-thread counterpart: loads the redirect URL and removes the dialog opened by
		/// ControllerPutOrderInformationStarted.
		/// </summary>
		public void ControllerPutOrderInformationEnded(IWebAppHost webAppHost, SdkResponseEventArgs e)
		{
			if (webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new WebAppHostEventHandler<SdkResponseEventArgs>(ControllerPutOrderInformationEnded), webAppHost, e);
				return;
			}

			// Let the web app show the redirection URL:
			webAppHost.Browser.BeginShow(e.RedirectURL);
			RemovePleaseWait(webAppHost);
		}

		public void ControllerSessionEnded(IWebAppHost webAppHost, Velneto.RetailPlatform.WebApp.ApiNavigationEventArgs e)
		{
		}

		/// <summary>
		/// Logs the caller's stack with file information, skipping this frame, before clearing the
		/// browser's cookies.
		/// </summary>
		public void ControllerClearCookies(IWebAppHost webAppHost)
		{
			//clear browser control cookies..
			Log.LogInfo("ControllerClearCookies" + Environment.NewLine + new System.Diagnostics.StackTrace(1,true).ToString());
			((IWebControlHistory)webAppHost.Browser).ClearCookies();
		}

		/// <summary>
		/// Teardown before the form navigates away, while the caller's thread waits on
		/// releaseCaller. It parks the keyboard below the parent's bottom edge, removes the browser
		/// and please-wait, and drops every subscription made in KioskViewActivatedHandler.
		/// releaseCaller is set only after all of this.
		/// </summary>
		public void BeforeFormNavigate(IWebAppHost webAppHost, ManualResetEvent releaseCaller)
		{
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new WebAppHostEventHandler<ManualResetEvent>(BeforeFormNavigate), webAppHost, releaseCaller);
				return;
			}

			webAppHost.Keyboard.Location = new Point(webAppHost.Keyboard.Location.X, webAppHost.Keyboard.Parent.Height);
			RemoveBrowser(webAppHost);
			RemovePleaseWait(webAppHost);
			webAppHost.WebController.InitializationEnded -= webAppHost.MyController_InitializationEnded;
			webAppHost.WebController.NavigationError -= webAppHost.MyController_NavigationError;
			webAppHost.WebController.ConfigurationUploaded -= webAppHost.MyController_ConfigurationUploaded;
			webAppHost.WebController.PutOrderInformationStarted -= webAppHost.MyController_PutOrderInformationStarted;
			webAppHost.WebController.PutOrderInformationEnded -= webAppHost.MyController_PutOrderInformationEnded;
			webAppHost.WebController.SessionEnded -= webAppHost.MyController_SessionEnded;
			webAppHost.WebController.ClearCookies -= webAppHost.MyController_ClearCookies;
			webAppHost.UipController.BeforeNavigateCallback = null;
			webAppHost.Cancel.Click -= webAppHost.Cancel_Click;
			webAppHost.KeyboardToggle.Click -= webAppHost.KeyboardToggle_Click;
			webAppHost.ScrollUp.Click -= webAppHost.ScrollUp_Click;
			webAppHost.ScrollDown.Click -= webAppHost.ScrollDown_Click;
			webAppHost.WebJsApiController.ShowKeyboard -= webAppHost.ShowKeyboard;
			webAppHost.WebJsApiController.HideKeyboard -= webAppHost.HideKeyboard;
			webAppHost.WebJsApiController.RefreshTextFocusEvents -= webAppHost.RefreshTextFocusEvents;

			releaseCaller.Set();
		}

		/// <summary>
		/// The controller cancel runs on a pool thread so the UI thread can show please-wait at
		/// once; CancelSession removes the dialog once the cancel returns.
		/// </summary>
		public void CancelOnClick(IWebAppHost webAppHost)
		{
			ThreadPool.QueueUserWorkItem
			(
				(object state) =>
				{
					CancelSession(webAppHost);
				}
			);
			ShowPleaseWait(webAppHost);
		}

		public void KeyboardToggleOnClick(IWebAppHost webAppHost)
		{
			if(_isKeyboardShown == false)
			{
				ShowKeyboard(webAppHost);
			}
			else
			{
				HideKeyboard(webAppHost);
			}
		}

		public void ShowKeyboard(IWebAppHost webAppHost)
		{
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new Action<IWebAppHost>(ShowKeyboard), webAppHost);
				return;
			}

			// Ignored when already shown or sliding in. During a slide out _isKeyboardShown is
			// still true, so a show request then is ignored too.
			if(((_keyboardTimer != null) && (_isKeyboardShown == false))
				|| ((_isKeyboardShown == true)))
			{
				return;
			}

			ShowHideKeyboard(webAppHost);
		}

		public void HideKeyboard(IWebAppHost webAppHost)
		{
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new Action<IWebAppHost>(HideKeyboard), webAppHost);
				return;
			}

			// Ignored when already hidden or sliding out. The browser gets its default height back
			// before the slide, undoing the shrink from PostKeyboardDisplayUpdate.
			if(((_keyboardTimer != null) && (_isKeyboardShown == true))
				|| (_isKeyboardShown == false))
			{
				return;
			}

			((Control)webAppHost.Browser).Size = new Size(((Control)webAppHost.Browser).Size.Width, webAppHost.BrowserDefaultHeight);
			ShowHideKeyboard(webAppHost);
		}

		public void RefreshTextFocusEvents(IWebAppHost webAppHost)
		{
			if(webAppHost.InvokeRequired)
			{
				webAppHost.BeginInvoke(new Action<IWebAppHost>(RefreshTextFocusEvents), webAppHost);
				return;
			}
			((IWebControl2)webAppHost.Browser).RefreshTextElementEvents();
		}

		#region

		/// <summary>
		/// Animates one page of scrolling. A queue of per-frame offsets, eased in at the start and
		/// out at the end, is built up front. A 40 ms WinForms timer (25 frames per second) then
		/// applies one offset per tick. Completion or Stop raises ScrollingEnded on the host's UI
		/// thread.
		/// </summary>
		private class WebScroller
		{
			private const double _FRAMES_PER_SECOND = 25;	//normally 25, six frames per .25 second the browser gets updated
			private const double _MAX_PIXEL_CHANGE_PER_FRAME = 110;	//normally 110, .25 seconds with 25 FPS = 27.5, 4X faster 110
			/// <summary>
			/// The eased parts follow a 50 px quadratic curve sampled every 15 px.
			/// </summary>
			private const double _EASING_REGION_PIXELS = 50;
			private const double _EASING_FUNCTION_POWER = 2;
			private const double _EASING_LINEAR_STEP = 15;

			private static int _instanceCount;

			IWebControlScrolling _browser;
			IWebAppHost _webAppHost;
			System.Windows.Forms.Timer _timer;
			Queue<double> _locationOffsetsByFrame;
			/// <summary>
			/// Cached sum of ease-out samples; -1 marks it as not yet computed.
			/// </summary>
			double _easeOutTotalPixels = -1;

			public WebScroller(IWebControlScrolling browser, IWebAppHost webAppHost)
			{
				_instanceCount++;
				_browser = browser;
				_webAppHost = webAppHost;

				MillisecondsPerPixel = 2.25;
			}

			~WebScroller()
			{
				_instanceCount--;
			}

			private double EaseOutTotalPixels
			{
				get
				{
					// Samples the ease-out curve at 50, 35, 20 and 5 px: 50+45+32+9 = 136, added
					// to the -1 start, caching 135. Easing out begins once at most 135+110 = 245
					// px remain.
					if(_easeOutTotalPixels < 0)
					{
						double incrementalPixels;
						for(incrementalPixels = _EASING_REGION_PIXELS; 0 < incrementalPixels; incrementalPixels -= _EASING_LINEAR_STEP)
						{
							_easeOutTotalPixels += GetEaseOutOffsetPixels(incrementalPixels, _EASING_REGION_PIXELS);
						}
					}

					return _easeOutTotalPixels;
				}
			}
		
			private int GetEaseInOffsetPixels(double pixelLocation, double pixelMax)
			{
				double normalized = GetEaseInOffsetNormalized(pixelLocation, pixelMax);
				return (int)Math.Round(normalized);
			}

			private double GetEaseInOffsetNormalized(double X, double XMax)
			{
				// Quadratic ease-in (x/max)² × max. For x = 15, 30 and 45 of 50 this gives 4.5, 18
				// and 40.5, which Math.Round rounds to even: 4, 18, 40. At or past max it returns
				// max.
				if(X < XMax)
				{
					double XScale = X / XMax;
					double Y = Math.Pow(XScale, _EASING_FUNCTION_POWER);
					return (Y * XMax);
				}
				return XMax;
			}

			/// <summary>
			/// Curve:  y = (-1)*((x-1)^2)+(-1). 
			/// </summary>
			/// <param name="pixelLocation"></param>
			/// <param name="pixelMax"></param>
			/// <returns></returns>
			private int GetEaseOutOffsetPixels(double pixelLocation, double pixelMax)
			{
				double normalized = GetEaseOutOffsetNormalized(pixelLocation, pixelMax);
				return (int)Math.Floor(normalized);
			}

			/// <summary>
			/// Curve:  y = (-1)*((x-1)^2)+(-1). 
			/// </summary>
			/// <param name="X"></param>
			/// <param name="XMax"></param>
			/// <returns></returns>
			private double GetEaseOutOffsetNormalized(double X, double XMax)
			{
				// Computes (1 - (x/max - 1)²) × max, rising fast then flattening; x = 35 of 50
				// gives 0.91 × 50 = 45.5, floored to 45 by GetEaseOutOffsetPixels.
				if(X < XMax)
				{
					double minusOne = -1;
					var XScale = X / XMax;
					var Y = minusOne * ((Math.Pow((XScale - 1), _EASING_FUNCTION_POWER) + minusOne));
					return Y * XMax;
				}
				return XMax;
			}

			/// <summary>
			/// isPageUp true advances DocumentTopLocation by up to one viewport, limited by the
			/// content left below the view. False moves it back by up to one viewport, limited by
			/// the current top. When the document fits or no move is possible, nothing is queued
			/// and the first tick completes.
			/// </summary>
			void CreateOffsetsQueue(bool isPageUp)
			{
				int documentViewportHeight = _browser.ViewportHeight;
				int documentHeight = _browser.DocumentHeight;
				int achievableScrollingDistance = 0;
				if(isPageUp == true)
				{
					if(documentHeight <= documentViewportHeight)
					{
						return;
					}

					// Example: document 2000, viewport 600, top 1200 leaves 2000-1800 = 200, so
					// the scroll is 200 px.
					int distanceScrolled = _browser.DocumentTopLocation + documentViewportHeight;
					int distanceRemaining = documentHeight - distanceScrolled;
					if(distanceRemaining < documentViewportHeight)
					{
						achievableScrollingDistance = distanceRemaining;
					}
					else
					{
						achievableScrollingDistance = documentViewportHeight;
					}

					if(documentHeight <= (_browser.DocumentTopLocation + achievableScrollingDistance))
					{
						return;
					}
				}
				else
				{
					if(documentHeight <= documentViewportHeight)
					{
						return;
					}

					int distanceScrolled = _browser.DocumentTopLocation;
					if(distanceScrolled < documentViewportHeight)
					{
						achievableScrollingDistance = distanceScrolled;
					}
					else
					{
						achievableScrollingDistance = documentViewportHeight;
					}
				}

				_locationOffsetsByFrame = new Queue<double>();
				double pixelCount = 0;
				double pixelPerTick = achievableScrollingDistance;
				double incrementalPixels = _EASING_LINEAR_STEP;
				double distance2 = -1;
				double pixelPerTick2 = -1;
				double pixelPerStep = -1;

				int limit = 0;

				// One frame per pass. Example for 600 px: ease-in gives 4, 18, 40, then 110 per
				// frame until 208 remain. From there the ease-out curve is scaled to the 110 cap
				// with at least 1 px per frame, first 108. The last frame is trimmed so the frames
				// sum to the distance.
				while(0 < pixelPerTick)
				{
					pixelCount = _MAX_PIXEL_CHANGE_PER_FRAME;

					if(incrementalPixels < _EASING_REGION_PIXELS)
					{
						pixelCount = GetEaseInOffsetPixels(incrementalPixels, _EASING_REGION_PIXELS);
						incrementalPixels += _EASING_LINEAR_STEP;
					}

					if(pixelPerTick <= EaseOutTotalPixels + _MAX_PIXEL_CHANGE_PER_FRAME)
					{
						// Ease-out is fixed on its first frame, splitting the remainder into
						// 135/15 = 9 steps; e.g. 208/9 ≈ 23.1 px per step.
						if(distance2 == -1)
						{
							distance2 = pixelPerTick;
							pixelPerStep = distance2 / (EaseOutTotalPixels / _EASING_LINEAR_STEP);
							pixelPerTick2 = pixelPerTick - pixelPerStep;
						}
						pixelCount = GetEaseOutOffsetPixels(pixelPerTick2, distance2);
						pixelCount = Math.Floor(pixelCount * _MAX_PIXEL_CHANGE_PER_FRAME / distance2);
						pixelCount = (pixelCount < 1) ? 1 : pixelCount;
						pixelPerTick2 -= pixelPerStep;
						pixelPerTick2 = (pixelPerTick2 < 1) ? _EASING_LINEAR_STEP : pixelPerTick2;
					}
					pixelCount = (pixelCount < _MAX_PIXEL_CHANGE_PER_FRAME) ? pixelCount : _MAX_PIXEL_CHANGE_PER_FRAME;
					pixelCount = (pixelCount < 1) ? 1 : pixelCount;

					// Overshoot on the last frame is subtracted back: 30 px left with a 40 px
					// frame yields a 30 px frame.
					pixelPerTick -= pixelCount;
					if(pixelPerTick < 0)
					{
						pixelCount += pixelPerTick;
					}

					_locationOffsetsByFrame.Enqueue(pixelCount);

					limit++;
				}
			}

			/// <summary>
			/// Tick for a forward scroll: adds the next offset to DocumentTopLocation, and
			/// completes when the queue is missing or this tick emptied it. DoPageDown is the same
			/// but subtracts.
			/// </summary>
			void DoPageUp(object notUsed)
			{
				if(_locationOffsetsByFrame == null)
				{
					ScrollingComplete();
					return;
				}

				if(0 < _locationOffsetsByFrame.Count)
				{
					int jumpPosition = (int)Math.Round(_locationOffsetsByFrame.Dequeue());
					_browser.DocumentTopLocation += jumpPosition;
				}

				if(_locationOffsetsByFrame.Count < 1)
				{
					_locationOffsetsByFrame = null;
					ScrollingComplete();
				}
			}

			void DoPageDown(object notUsed)
			{
				if(_locationOffsetsByFrame == null)
				{
					ScrollingComplete();
					return;
				}

				if(0 < _locationOffsetsByFrame.Count)
				{
					int jumpPosition = (int)Math.Round(_locationOffsetsByFrame.Dequeue());
					_browser.DocumentTopLocation -= jumpPosition;
				}

				if(_locationOffsetsByFrame.Count < 1)
				{
					_locationOffsetsByFrame = null;
					ScrollingComplete();
				}
			}

			/// <summary>
			/// Stops the frame timer if one runs and raises ScrollingEnded; reached from the last
			/// frame, an empty queue or Stop.
			/// </summary>
			void ScrollingComplete()
			{
				if(_timer != null)
				{
					_timer.Stop();
					_timer = null;
				}

				RaiseScrollingEnded();
			}
		
			event EventHandler<EventArgs> _scrollingEnded;
			/// <summary>
			/// Subscriptions are combined and swapped in with Interlocked.CompareExchange, retrying
			/// while another thread changed the field in between, so no lock is needed.
			/// </summary>
			public event EventHandler<EventArgs> ScrollingEnded
			{
				add
				{
					EventHandler<EventArgs> handler = _scrollingEnded;
					EventHandler<EventArgs> verify;
					do
					{
						verify = handler;
						EventHandler<EventArgs> combine = (EventHandler<EventArgs>)Delegate.Combine(verify, value);
						handler = System.Threading.Interlocked.CompareExchange(ref _scrollingEnded, combine, verify);
					} while(handler != verify);
				}
				remove
				{
					EventHandler<EventArgs> handler = _scrollingEnded;
					EventHandler<EventArgs> verify;
					do
					{
						verify = handler;
						EventHandler<EventArgs> remove = (EventHandler<EventArgs>)Delegate.Remove(verify, value);
						handler = System.Threading.Interlocked.CompareExchange(ref _scrollingEnded, remove, verify);
					} while(handler != verify);
				}
			}

			/// <summary>
			/// Posts a delegate through the host's BeginInvoke for each subscriber, with this
			/// scroller as sender, so handlers run after the current tick; exceptions from posting
			/// are swallowed.
			/// </summary>
			private void RaiseScrollingEnded()
			{
				if(_scrollingEnded == null)
				{
					return;
				}

				EventHandler<EventArgs> invoker = null;
				foreach(EventHandler<EventArgs> handlerEntry in _scrollingEnded.GetInvocationList())
				{
					EventHandler<EventArgs> handler = handlerEntry;
					try
					{
						_webAppHost.BeginInvoke(invoker = invoker ?? ((sender, e) => handler(sender, e)), this, new EventArgs());
					}
					catch
					{
					}
				}
			}


			public double MillisecondsPerPixel { get; set; }

			/// <summary>
			/// Builds the offsets, starts the timer at 1000/25 = 40 ms and applies the first frame
			/// immediately.
			/// </summary>
			public void PageUp()
			{
				CreateOffsetsQueue(true);

				_timer = new System.Windows.Forms.Timer();
				_timer.Interval = (int)Math.Round(1000.0 / _FRAMES_PER_SECOND);

				_timer.Tick +=
				(object sender, EventArgs e) =>
				{
					DoPageUp(null);
				};

				_timer.Start();

				//force first tick on creation
				DoPageUp(null);
			}

			public void PageDown()
			{
				CreateOffsetsQueue(false);

				_timer = new System.Windows.Forms.Timer();
				_timer.Interval = (int)Math.Round(1000.0 / _FRAMES_PER_SECOND);

				_timer.Tick +=
				(object sender, EventArgs e) =>
				{
					DoPageDown(null);
				};

				_timer.Start();

				//force first tick on creation
				DoPageDown(null);
			}

			/// <summary>
			/// Ends the scroll where it is; remaining offsets are not applied.
			/// </summary>
			public void Stop()
			{
				ScrollingComplete();
			}
		}

		#endregion

		/// <summary>
		/// Stops any running scroll before starting a new page; the subscription clears
		/// _webScroller when a scroll ends.
		/// </summary>
		public void ScrollUpOnClick(IWebAppHost webAppHost)
		{
			if(_webScroller != null)
			{
				_webScroller.Stop();
				_webScroller = null;
			}

			_webScroller = new WebScroller((IWebControlScrolling)webAppHost.Browser, webAppHost);
			_webScroller.ScrollingEnded += (sender, e) => { _webScroller = null; };
			_webScroller.PageUp();
		}

		public void ScrollDownOnClick(IWebAppHost webAppHost)
		{
			if(_webScroller != null)
			{
				_webScroller.Stop();
				_webScroller = null;
			}

			_webScroller = new WebScroller((IWebControlScrolling)webAppHost.Browser, webAppHost);
			_webScroller.ScrollingEnded += (sender, e) => { _webScroller = null; };
			_webScroller.PageDown();
		}

		/// <summary>
		/// Keeps the keyboard up while an input element still has focus, or while it is shown and
		/// focus moves to another input.
		/// </summary>
		public void BrowserInputTextLostFocus(IWebAppHost webAppHost, WebControlInputEventArgs e)
		{
			if(((IWebControl2)webAppHost.Browser).IsInputElementFocussed == true)
			{
				return;
			}

			if((_isKeyboardShown == true) && (e.IsNextFocusedElementAnInputElement == true))
			{
				return;
			}

			HideKeyboard(webAppHost);
		}

		public void BrowserInputTextGotFocus(IWebAppHost webAppHost, WebControlInputEventArgs e)
		{
			ShowKeyboard(webAppHost);
		}

		/// <summary>
		/// Debounces document-loaded events: the first starts a 250 ms timer, and later ones before
		/// it fires set the interval to 150 ms. The tick handler does the reveal and notifies the
		/// controller. This method also closes a timed-out navigation error once a page loads and
		/// logs the load's timings and URLs.
		/// </summary>
		public void BrowserDocumentLoaded(IWebAppHost webAppHost)
		{
			DateTime docLoadedTime = DateTime.Now;
			Log.LogDebug("BrowserDocumentLoaded - enter.");

			if(_documentLoadedTimer == null)
			{
				Log.LogDebug("BrowserDocumentLoaded - starting timer.");
				//EZ Studio expects InitializeComponent-ish stuff to get called early,
				//when the form starts, before the first browser document completes,
				//so in this class, we kick off a timer on the first document complete event...

				_documentLoadedTimer = new System.Windows.Forms.Timer();
				_documentLoadedTimer.Tag = webAppHost;
				_documentLoadedTimer.Interval = 250;
				_documentLoadedTimer.Tick += new EventHandler(_documentLoadedTimer_Tick);
				_documentLoadedTimer.Start();
			}
			else
			{
				//but if we get OnDocumentLoaded multiple times during this timer interval,
				//we can bump the interval shorter.
				Log.LogDebug("BrowserDocumentLoaded - resetting timer.");
				_documentLoadedTimer.Interval = 150;
			}

			// Only a time-out dialog is closed here; other navigation errors wait for the user.
			if((_navErrorDialog != null)
				&& (((Dictionary<string,object>)_navErrorDialog.Tag)["nav_state"] is NavigationState)
				&& ((NavigationState)((Dictionary<string,object>)_navErrorDialog.Tag)["nav_state"] == NavigationState.TimedOut))
			{
				// Runs on the UI thread and sets "closed" before closing, so
				// ControllerNavigationError ignores the button result.
				Action closeOnMainThread = 
				() =>
				{
					if(_navErrorDialog == null) {return;}
					try
					{
						((Dictionary<string,object>)_navErrorDialog.Tag)["closed"] = true;
						_navErrorDialog.Close();
					}
					catch(Exception ex)
					{
						Log.LogErr("BrowserDocumentLoaded - failed to close the navigation error dialog. Exception: " + ex.ToString());
					}
				};

				DateTime expiryTime = (DateTime)((Dictionary<string,object>)_navErrorDialog.Tag)["expires"];
				// Past the 3 second expiry the dialog closes at once and the method returns,
				// skipping the timing log for this load.
				if(expiryTime < DateTime.Now)
				{
					webAppHost.BeginInvoke(closeOnMainThread);
					return;
				}
				else
				{
					// Otherwise a one-shot timer (period -1) waits out the rest, disposes itself
					// and posts the close. Example: shown at 10.0 s, expiring at 13.0 s, page
					// loaded at 11.2 s gives 1800 ms.
					int timerMilliseconds = Convert.ToInt32(Math.Round((expiryTime - DateTime.Now).TotalMilliseconds));
					timerMilliseconds = (0 < timerMilliseconds) ? timerMilliseconds : 0;
					System.Threading.Timer expiryTimer = null;
					expiryTimer = new System.Threading.Timer
						((object isNull) =>
						{
							expiryTimer.Dispose();
							expiryTimer = null;

							webAppHost.BeginInvoke(closeOnMainThread);
						},
						null, timerMilliseconds, -1);
				}
			}

			StringBuilder performanceData = new StringBuilder();
			// Writes three lines: timestamps, both URLs, and elapsed times measured from the
			// navigating time. The URLs are cleared afterwards, so a later load without a new
			// navigation logs them empty.
			performanceData.AppendFormat("T | Nav start = {0:hh:mm:ss.fff} | Nav end = {1:hh:mm:ss.fff} | Doc loaded = {2:hh:mm:ss.fff}",
				_navigatingTime, _navigatedTime, docLoadedTime);
			PageLoadLog.WriteTrace(performanceData.ToString(), MsgPrio.Trace);
			performanceData.Clear();
			performanceData.Append("U | Navigating URL = ");
			performanceData.Append(_navigatingUrl);
			PageLoadLog.WriteTrace(performanceData.ToString(), MsgPrio.Trace);
			performanceData.Clear();
			performanceData.Append("U | Navigated URL = ");
			performanceData.Append(_navigatedUrl);
			PageLoadLog.WriteTrace(performanceData.ToString(), MsgPrio.Trace);
			performanceData.Clear();
			performanceData.AppendFormat("E | Nav elapsed = {0:mm\\:ss\\.fff} | Total elapsed = {1:mm\\:ss\\.fff}",
				_navigatedTime - _navigatingTime, docLoadedTime - _navigatingTime);
			PageLoadLog.WriteTrace(performanceData.ToString(), MsgPrio.Debug);
			_navigatingUrl = null;
			_navigatedUrl = null;
		}

		/// <summary>
		/// Notifies the controller at once, then queues the UI setup with BeginInvoke even on the
		/// UI thread, so the handler runs after the current message.
		/// </summary>
		public void KioskViewActivated(IWebAppHost webAppHost)
		{
			webAppHost.MyController.ViewActivated();

			webAppHost.BeginInvoke(new WebAppHostHandler(KioskViewActivatedHandler), webAppHost);
		}

		/// <summary>
		/// CancelOnClick calls this on a pool thread; RemovePleaseWait marshals its dialog work
		/// itself.
		/// </summary>
		public void CancelSession(IWebAppHost webAppHost)
		{
			webAppHost.WebController.CancelSession();
			RemovePleaseWait(webAppHost);
		}

		/// <summary>
		/// Signatures used to re-post handlers to the UI thread with BeginInvoke.
		/// </summary>
		delegate void WebAppHostEventHandler<T>(IWebAppHost webAppHost, T e);
		delegate void WebAppHostHandler(IWebAppHost webAppHost);
	}
}
