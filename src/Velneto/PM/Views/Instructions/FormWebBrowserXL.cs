/*
 * Hosts a kiosk web page in a browser control made by reflection, with a sliding on-screen
 * keyboard, zoom buttons and eased page scrolling. On activation the form subscribes to the
 * controller's events and registers BeforeFormNavigate. StartBrowsing then queues the page load
 * behind a modal please-wait dialog, which the navigated, error and timeout handlers remove. The
 * keyboard slides on a timer and flips _isKeyboardShown only when it reaches an end, which resizes
 * the browser. Each scroll click replaces _webScroller, which drains precomputed per-frame
 * offsets. BeforeFormNavigate tears everything down before releasing the waiting caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.Web;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

using MidpointRounding = System.MidpointRounding;
using Math = System.Math;
using EventArgs = System.EventArgs;
using Timer = System.Windows.Forms.Timer;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.Instructions
{
	public partial class FormWebBrowserXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings, IKioskViewTransition3
	{
		#region Inner Class - WebScroller

		/// <summary>
		/// Moves the browser's DocumentTopLocation in one burst of frames. CreateOffsetsQueue first
		/// works out every per-frame step: ease in, run at the capped speed, then ease out. A
		/// WinForms timer then dequeues one step per tick until the queue is empty, and
		/// ScrollingEnded is raised on the scrolled control's thread.
		/// </summary>
		private class WebScroller
		{
			/// <summary>
			/// The timer interval is Math.Round(1000 / 25) = 40 ms per frame.
			/// </summary>
			private const double _FRAMES_PER_SECOND = 25;
			private const double _MAX_PIXEL_CHANGE_PER_FRAME = 110;
			/// <summary>
			/// With a 50 px region, power 2 and a 15 px step, the ease-in states are 15, 30 and 45.
			/// Math.Round rounds half to even, so they give first frames of 4, 18 and 40 px before
			/// the 110 px cap takes over.
			/// </summary>
			private const double _EASING_REGION_PIXELS = 50;
			private const double _EASING_FUNCTION_POWER = 2;
			private const double _EASING_LINEAR_STEP = 15;
			private static int _instanceCount = 0;
			private IWebControlScrolling _browser;
			private Timer _timer;
			/// <summary>
			/// Holds the pixel steps still to apply, one per frame. It is null when no scroll is
			/// pending, and DoPageUp and DoPageDown treat null as "finished".
			/// </summary>
			private Queue<double> _locationOffsetsByFrame;
			private Control _scrolled;

			/// <summary>
			/// A value of -1 means "not yet computed". The sum also starts from that -1.
			/// </summary>
			private double _easeOutTotalPixels = -1;
			/// <summary>
			/// Adds the floored ease-out curve at positions 50, 35, 20 and 5, which gives 50, 45,
			/// 32 and 9. With the starting -1 the total is 135. That total decides when the
			/// ease-out phase begins and how fast its state falls.
			/// </summary>
			private double EaseOutTotalPixels
			{
				get
				{
					if (_easeOutTotalPixels < 0)
					{
						for (double position=_EASING_REGION_PIXELS; 0 < position; position -= _EASING_LINEAR_STEP)
						{
							_easeOutTotalPixels += this.GetEaseOutOffsetPixels(position, _EASING_REGION_PIXELS);
						}
					}

					return _easeOutTotalPixels;
				}
			}


			public WebScroller(IWebControlScrolling browser, Control scrolled)
			{
				++_instanceCount;
				_browser = browser;
				_scrolled = scrolled;
				// With PageOverlapPixels at 30, a full-page step is the viewport height minus 30,
				// so that band of the previous page stays on screen.
				MillisecondsPerPixel = 2.25;
				PageOverlapPixels = 30;
			}


			~WebScroller()
			{
				--_instanceCount;
			}


			private int GetEaseInOffsetPixels(double pixelLocation, double pixelMax)
			{
				double result = GetEaseInOffsetNormalized(pixelLocation, pixelMax);
				// Math.Round rounds half to even here, so 4.5 becomes 4.
				return (int)Math.Round(result);
			}


			/// <summary>
			/// Performs calculations using State and XMax to get the Y offset
			/// using an easing-in function.
			/// </summary>
			/// <param name="X">Scroll location along the axis of scrolling.</param>
			/// <param name="XMax">Maximum scroll location where easing-in stops.</param>
			/// <returns>Normalized offset for applying the easing-in function.</returns>
			private double GetEaseInOffsetNormalized(double X, double XMax)
			{
				// Quadratic ease-in: y = (x/max)^2 * max. For example, x=30 and max=50 give 0.36 *
				// 50 = 18. At or past max it returns max.
				if (X < XMax)
				{
					double XFraction = X / XMax;
					double YFraction = Math.Pow(XFraction, _EASING_FUNCTION_POWER);

					return YFraction * XMax;
				}
				else
				{
					return XMax;
				}
			}


			private int GetEaseOutOffsetPixels(double pixelLocation, double pixelMax)
			{
				double result = GetEaseOutOffsetNormalized(pixelLocation, pixelMax);
				// Floors rather than rounds, so the ease-out steps lean slightly short.
				return (int)Math.Floor(result);
			}


			/// <summary>
			/// Performs calculations using State and XMax to get the Y offset
			/// using an easing-out function.
			/// </summary>
			/// <param name="X">Scroll location along the axis of scrolling.</param>
			/// <param name="XMax">Maximum scroll location where easing-out starts.</param>
			/// <returns>Normalized offset for applying the easing-out function.</returns>
			private double GetEaseOutOffsetNormalized(double X, double XMax)
			{
				// Inverted parabola: y = (1 - (x/max - 1)^2) * max, where A = -1 flips the sign
				// twice. For example, x=35 and max=50 give 0.91 * 50 = 45.5, which the caller
				// floors to 45.
				if (X < XMax)
				{
					double A = -1;
					double XFraction = X / XMax;
					double YFraction = A * (Math.Pow((XFraction - 1), _EASING_FUNCTION_POWER) + A);

					return YFraction * XMax;
				}
				else
				{
					return XMax;
				}
			}

			/// <summary>
			/// pixelOverlap is the total distance to travel. When isPageUp is true the document
			/// moves toward its end: the distance is what lies below the viewport if that is less
			/// than a viewport, otherwise a viewport minus PageOverlapPixels. Otherwise the
			/// document moves toward its start: the distance is DocumentTopLocation (capped the
			/// same way). An early return leaves the queue null, which ends the scroll on the first
			/// frame.
			/// </summary>
			void CreateOffsetsQueue(bool isPageUp)
			{
				int viewportHeight = _browser.ViewportHeight;
				int docHeight = _browser.DocumentHeight;
				int pixelOverlap = 0;

				if (isPageUp)
				{
					// Navigate to bottom.

					// If doc height less than viewport height, scrolling is not needed.
					if (docHeight <= viewportHeight)
					{
						return;
					}

					// Set the overlap.
					int bottomY = _browser.DocumentTopLocation + viewportHeight;
					// Example: viewport 900, document 3000, top 0. bottomY is 900 and 2100 remain,
					// which is at least 900, so the distance is 900 - 30 = 870.
					int remainSize = docHeight - bottomY;
					if (remainSize < viewportHeight)
					{
						// A distance of 0, when the view is already at the end, passes this check
						// and builds an empty queue. The first frame then just finishes.
						pixelOverlap = remainSize;
					}
					else
					{
						pixelOverlap = viewportHeight - PageOverlapPixels;
					}

					// If top of the doc is obfuscated, scrolling is not needed.
					if (docHeight <= (_browser.DocumentTopLocation + pixelOverlap))
					{
						return;
					}
				}
				else
				{
					// Navigate to top.

					// If doc height less than viewport height, scrolling is not needed.
					if (docHeight <= viewportHeight)
					{
						return;
					}

					// Set the overlap.
					int availableRoom = _browser.DocumentTopLocation;
					// Example: a top of 400 with a viewport of 900 gives a distance of 400, so the
					// scroll lands exactly at the document start.
					if (availableRoom < viewportHeight)
					{
						pixelOverlap = availableRoom;
					}
					else
					{
						pixelOverlap = viewportHeight - PageOverlapPixels;
					}
				}

				// Create the queue.
				_locationOffsetsByFrame = new Queue<double>();
				double trackingOffset = 0;
				double remainder = pixelOverlap;
				double easingState = _EASING_LINEAR_STEP;
				double easeOutState = -1;
				double easeOutStart = -1;
				double easeOutChange = -1;
				int count = 0;

				// Each frame defaults to 110 px. The first three frames use the ease-in values.
				// Once the remainder is at most 135 + 110 = 245, the ease-out branch overrides,
				// even on short scrolls still easing in. Each step is clamped to 1..110, and the 1
				// px floor guarantees the loop ends.
				while (0 < remainder)
				{
					// Easing-in phase.

					trackingOffset = _MAX_PIXEL_CHANGE_PER_FRAME;
					if (easingState < _EASING_REGION_PIXELS)
					{
						trackingOffset = GetEaseInOffsetPixels(easingState, _EASING_REGION_PIXELS);
						easingState += _EASING_LINEAR_STEP;
					}

					// Easing-out phase.

					if (remainder <= EaseOutTotalPixels + _MAX_PIXEL_CHANGE_PER_FRAME)
					{
						// Entered once. It records the starting remainder and a per-frame fall of
						// start / (135/15) = start / 9. For example, a remainder of 240 gives a
						// change of 26.67 and a first state of 213.33.
						if (easeOutStart == -1)
						{
							easeOutStart = remainder;
							easeOutChange = easeOutStart / (EaseOutTotalPixels / _EASING_LINEAR_STEP);
							easeOutState = remainder - easeOutChange;
						}

						trackingOffset = GetEaseOutOffsetPixels(easeOutState, easeOutStart);
						// This scales the curve so a step never exceeds 110. With start 240 and
						// state 213.33, the curve gives 237 and the step is floor(237 * 110 / 240)
						// = 108.
						trackingOffset = Math.Floor((trackingOffset * _MAX_PIXEL_CHANGE_PER_FRAME) / easeOutStart);
						trackingOffset = trackingOffset < 1 ? 1 : trackingOffset;
						easeOutState -= easeOutChange;
						// Resets the state to 15 so late steps don't collapse toward zero.
						easeOutState = easeOutState < 1 ? _EASING_LINEAR_STEP : easeOutState;
					}

					trackingOffset = trackingOffset < _MAX_PIXEL_CHANGE_PER_FRAME ? trackingOffset : _MAX_PIXEL_CHANGE_PER_FRAME;
					trackingOffset = trackingOffset < 1 ? 1 : trackingOffset;
					remainder -= trackingOffset;
					// Trims the final step so the steps add up to exactly the distance. For
					// example, a remainder of 5 with a step of 8 gives -3, so the queued step
					// becomes 5.
					if (remainder < 0)
					{
						trackingOffset += remainder;
					}

					// Add to queue.

					_locationOffsetsByFrame.Enqueue(trackingOffset);
					++count;
				}
			}

			/// <summary>
			/// Applies one frame by adding the step, which moves toward the document end. When the
			/// queue empties it is set to null and the scroll is finished. PageUp calls this once
			/// directly so the first frame doesn't wait for a tick.
			/// </summary>
			void DoPageUp(object notUsed)
			{
				if (_locationOffsetsByFrame == null)
				{
					ScrollingComplete();
					return;
				}

				if (0 < _locationOffsetsByFrame.Count)
				{
					int trackingOffset = (int)Math.Round(_locationOffsetsByFrame.Dequeue());
					_browser.DocumentTopLocation = _browser.DocumentTopLocation + trackingOffset;
				}

				if (_locationOffsetsByFrame.Count < 1)
				{
					_locationOffsetsByFrame = null;
					ScrollingComplete();
				}
			}


			/// <summary>
			/// Same as DoPageUp, but it subtracts each step, which moves toward the document start.
			/// </summary>
			void DoPageDown(object notUsed)
			{
				if (_locationOffsetsByFrame == null)
				{
					ScrollingComplete();
					return;
				}

				if (0 < _locationOffsetsByFrame.Count)
				{
					int trackingOffset = (int)Math.Round(_locationOffsetsByFrame.Dequeue());
					_browser.DocumentTopLocation = _browser.DocumentTopLocation - trackingOffset;
				}

				if (_locationOffsetsByFrame.Count < 1)
				{
					_locationOffsetsByFrame = null;
					ScrollingComplete();
				}
			}


			/// <summary>
			/// Stop also comes here, so ScrollingEnded fires for a manual stop as well as for
			/// natural completion.
			/// </summary>
			void ScrollingComplete()
			{
				if (_timer != null)
				{
					_timer.Stop();
					_timer = null;
				}

				RaiseScrollingEnded();
			}


			/// <summary>
			/// Posts each handler separately with BeginInvoke on the scrolled control. Handlers
			/// therefore run later on that control's thread with the scroller as sender. An
			/// exception from BeginInvoke for one handler is swallowed and does not skip the rest.
			/// </summary>
			void RaiseScrollingEnded()
			{
				if (ScrollingEnded == null)
				{
					return;
				}

				Delegate[] invocationList = ScrollingEnded.GetInvocationList();

				foreach (EventHandler<EventArgs> handler in invocationList)
				{
					try
					{
						_scrolled.BeginInvoke((EventHandler)delegate(object sender, EventArgs e) { handler(sender, e); }, this, new EventArgs());
					}
					catch { }
				}
			}


			public event EventHandler<EventArgs> ScrollingEnded;


			public double MillisecondsPerPixel { get; set; }
			public int PageOverlapPixels { get; set; }


			/// <summary>
			/// The queue must be built before the first DoPageUp call reads it. The timer is
			/// created per call.
			/// </summary>
			public void PageUp()
			{
				CreateOffsetsQueue(true);

				_timer = new Timer();
				_timer.Interval = (int)Math.Round(1000 / _FRAMES_PER_SECOND);
				_timer.Tick += delegate(object sender, EventArgs e)
				{
					DoPageUp(null);
				};
				_timer.Start();

				DoPageUp(null);
			}


			/// <summary>
			/// Mirrors PageUp, but uses DoPageDown so the steps subtract.
			/// </summary>
			public void PageDown()
			{
				CreateOffsetsQueue(false);

				_timer = new Timer();
				_timer.Interval = (int)Math.Round(1000 / _FRAMES_PER_SECOND);
				_timer.Tick += delegate(object sender, EventArgs e)
				{
					DoPageDown(null);
				};
				_timer.Start();

				DoPageDown(null);
			}


			public void Stop()
			{
				ScrollingComplete();
			}



		}

		#endregion Inner class - WebScroller

		private const int _KEYBOARD_SLIDING_INTERVAL = 17;
		private const int _MAX_KEYBOARD_CHANGE = 50;
		/// <summary>
		/// 0.2F is a float widened to double. For the designer's 448-px keyboard, Math.Round(448 *
		/// 0.2) = 90, so the acceleration zones are 0..90 and 358..448 visible pixels.
		/// </summary>
		private const double _KEYBOARD_ACCELERATION_ZONES = 0.2F;
		/// <summary>
		/// Y positions for _scrollBottom with the keyboard hidden or shown.
		/// PostKeyboardDisplayUpdate applies them.
		/// </summary>
		private const int _SCROLL_UP_TOP_LOCATION = 981;
		private const int _SCROLL_UP_TOP_LOCATION_KEYBOARD_SHOWN = 567;
		private const int _BROWSER_DEFAULT_HEIGHT = 960;

		protected KeyboardEmulatorXL _keyboard;
		protected bool _isPageLoaded;
		protected IWebControl2 _browser;
		private Velneto.RetailPlatform.Logging.ILoggingHelper _log;
		/// <summary>
		/// Non-null only while a slide is running. ShowHideKeyboard won't start a second slide
		/// while it is set.
		/// </summary>
		private Timer _keyboardTimer;
		/// <summary>
		/// Flipped only when a slide reaches the top or bottom, so during a slide it still
		/// describes the starting state.
		/// </summary>
		private bool _isKeyboardShown = false;
		private WebScroller _webScroller;
		private System.ComponentModel.IContainer components = null;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _cancel;
		protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _keyboardToggle;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _keyboardToggleLabel;
		protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _scrollTop;
		protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _scrollBottom;
		protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _zoomIn;
		protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _zoomOut;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _zoomLabel;
		/// <summary>
		/// Zoom factor passed to ScalePage. The zoom handlers keep it between roughly 0.3 and 4.
		/// </summary>
		private float _pageScaling = 1f;

		public FormWebBrowserXL()
		{
			InitializeComponent();
			IsFormActive = false;
			ButtonPlatformVisible = false;
			this.IsKeyboardNeeded = true;
		}


		public FormWebBrowserXL(ViewSettings settings)
			: base(settings)
		{
			InitializeComponent();
			IsFormActive = false;
			ButtonPlatformVisible = false;
			this.IsKeyboardNeeded = true;
		}


		private Form MyPleaseWaitDialog { get; set; }

		private Form MyNavigationTimeoutDialog { get; set; }

		#region Protected Virtual Members

		/// <summary>
		/// Created on first use.
		/// </summary>
		protected Velneto.RetailPlatform.Logging.ILoggingHelper Log
		{
			get
			{
				if (_log == null)
				{
					_log = new Velneto.RetailPlatform.Logging.LoggingHelper("WebBrowser");
				}

				return _log;
			}
		}

		/// <summary>
		/// Rebuilds the control whenever it is null or disposed. The type named by the controller
		/// must derive from Control and implement IWebControl2, or the casts throw. The control is
		/// placed at (0,91), 1600 wide, and moved to the front of the z-order.
		/// </summary>
		protected virtual IWebControl Browser
		{
			get
			{
				if ((_browser == null) || ((Control)_browser).IsDisposed)
				{
					SuspendLayout();
					Type browserType = Type.GetType(WebBrowserController.BrowserType);
					_browser = (IWebControl2)Activator.CreateInstance(browserType);
					if (!String.IsNullOrWhiteSpace(WebBrowserController.UserAgent))
					{
						_browser.UserAgent = WebBrowserController.UserAgent;
					}

					_browser.Locale = Languages.CurrentCultureCode;

					Control browser = (Control)_browser;
					if (_browser is Panel)
					{
						((Panel)_browser).AutoSizeMode = AutoSizeMode.GrowAndShrink;
					}

					browser.BackColor = Color.FromArgb(231, 232, 233);
					browser.Location = new Point(0, 91);
					browser.Name = "_browser";
					browser.Size = new Size(1600, BrowserDefaultHeight);
					browser.TabIndex = 8;
					base.Controls.Add(browser);
					base.Controls.SetChildIndex(browser, 0);
					ResumeLayout();

					_browser.ControlNavigating += new EventHandler<WebControlEventArgs>(Browser_ControlNavigating);
					_browser.ControlNavigated += new EventHandler<WebControlEventArgs>(Browser_ControlNavigated);
					_browser.DocumentLoaded += new EventHandler<EventArgs>(WebBrowserController.BrowserDocumentLoaded);
					_browser.InputTextGotFocus += new EventHandler<WebControlInputEventArgs>(Browser_InputTextGotFocus);
					_browser.InputTextLostFocus += new EventHandler<WebControlInputEventArgs>(Browser_InputTextLostFocus);

					// Reading Handle creates the control's window now, before BeginShow or scripts
					// need it.
					IntPtr handle = browser.Handle;
				}

				return _browser;
			}
			// Only null has an effect, and it tears the browser down through RemoveBrowser.
			// Non-null values are ignored.
			set
			{
				if ((value == null) && (_browser != null))
				{
					RemoveBrowser();
				}
			}
		}

		protected virtual int BrowserDefaultHeight
		{ get { return _BROWSER_DEFAULT_HEIGHT; } }

		protected virtual int KeyboardSlidingInterval
		{ get { return _KEYBOARD_SLIDING_INTERVAL; } }

		protected virtual int KeyboardMaxChange
		{ get { return _MAX_KEYBOARD_CHANGE; } }

		protected virtual double KeyboardAccelerationZones
		{ get { return _KEYBOARD_ACCELERATION_ZONES; } }

		protected virtual int ScrollUpTopLocation
		{ get { return _SCROLL_UP_TOP_LOCATION; } }

		protected virtual int ScrollUpTopLocationKeyboardShown
		{ get { return _SCROLL_UP_TOP_LOCATION_KEYBOARD_SHOWN; } }

		protected virtual string CancelUipNavigationValue
		{ get { return "cancel"; } }

		protected FormWebBrowser.IFormWebBrowserController WebBrowserController
		{
			// Null when the controller does not implement the browser controller interface.
			get { return Controller as FormWebBrowser.IFormWebBrowserController; }
		}

		protected virtual bool IsFormActive { get; set; }
		protected bool IsKeyboardNeeded { get; set; }

		/// <summary>
		/// Marshals to the UI thread, then replaces any existing wait dialog. It does not show the
		/// dialog.
		/// </summary>
		protected virtual void CreatePleaseWaitDialog(string labelText)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke((Action<string>)CreatePleaseWaitDialog, labelText);
				return;
			}

			RemovePleaseWait();

			this.MyPleaseWaitDialog = new PleaseWaitDialogXL();
			((PleaseWaitDialogXL)MyPleaseWaitDialog).SetLabelText(labelText);
		}
		

		protected virtual void ShowPleaseWaitDialog()
		{
			// Blocks in a modal loop until RemovePleaseWait hides the dialog.
			this.MyPleaseWaitDialog.ShowDialog(this);
		}


		/// <summary>
		/// Calling it again does nothing, so the navigated, error and timeout handlers can all call
		/// it.
		/// </summary>
		protected virtual void RemovePleaseWait()
		{
			if (this.InvokeRequired)
			{
				BeginInvoke((Action)delegate { RemovePleaseWait(); });
				return;
			}

			if (MyPleaseWaitDialog == null)
			{
				return;
			}

			MyPleaseWaitDialog.Hide();
			MyPleaseWaitDialog.Dispose();
			MyPleaseWaitDialog = null;
		}


		protected virtual void RemoveNavigationTimeoutDialog()
		{
			if (this.InvokeRequired)
			{
				BeginInvoke((Action)delegate { RemoveNavigationTimeoutDialog(); });
				return;
			}

			if (MyNavigationTimeoutDialog == null)
			{
				return;
			}

			MyNavigationTimeoutDialog.Hide();
			MyNavigationTimeoutDialog.Dispose();
			MyNavigationTimeoutDialog = null;
		}


		protected virtual Form CreateKioskMessageBox(string csvButtonGraphicKeys, string csvButtonLabelKeys, string messageKey)
		{
			KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
			messageBox.ButtonDatabaseKeys = csvButtonGraphicKeys;
			messageBox.LabelDatabaseKeys = csvButtonLabelKeys;
			messageBox.MessageDatabaseKey = messageKey;

			return messageBox;
		}


		/// <summary>
		/// The dialog must be a KioskMessageBoxXL. Returns the pressed button's index. Callers
		/// treat 0 as cancel and anything else as keep waiting.
		/// </summary>
		protected virtual int ShowKioskMessageBox(Form dialog)
		{
			KioskMessageBoxXL messageBox = dialog as KioskMessageBoxXL;
			messageBox.ShowDialog(this);
			return messageBox.ButtonPressed;
		}


		/// <summary>
		/// Invoked in various ways when the host view should present the URL
		/// of an embedded instructions site.
		/// </summary>
		protected virtual void StartBrowsing()
		{
			// The order matters. ShowBrowser is queued before the blocking ShowDialog, so it runs
			// inside the modal loop and the page starts loading while the wait dialog is up.
			CreatePleaseWaitDialog(MediaSupport.Instance.GetTextString("Dialog.PleaseWait"));
			BeginInvoke((Action)delegate
				{
					ShowBrowser();
				});

			ShowPleaseWaitDialog();
		}
		#endregion


		#region Event Handlers

		/// <summary>
		/// Removes the wait dialog itself before showing the message box, so both are never modal
		/// at once.
		/// </summary>
		private void MyController_NavigationError(HttpStatusCode status)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke((Action<HttpStatusCode>)MyController_NavigationError, status);
				return;
			}

			// FYI, we are removing the wait dialog at this time instead of waiting
			//   for the OnBrowserNavigated event.  Why?  Because we are showing a message
			//   dialog here.

			RemovePleaseWait();

			string status_ex = "WebApp.Host.NavigationError";

			Form dialog = CreateKioskMessageBox("Dialog.Button.Cancel,Dialog.Button.OK", "Common.Cancel,FormOutputProgress.Label.Wait", status_ex);
			int buttonPressed = ShowKioskMessageBox(dialog);
			if (buttonPressed == 0)
			{
				WebBrowserController.NavigateTo(CancelUipNavigationValue);
			}
		}


		/// <summary>
		/// Clears both dialogs first, so at most one timeout box exists. It does nothing when the
		/// monitor is null, "loaded" or "disposed", or when the form is no longer active.
		/// </summary>
		void MyController_NavigationTimeout(FormWebBrowserController.BrowserNavigationMonitor navMonitor)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke((Action<FormWebBrowserController.BrowserNavigationMonitor>)MyController_NavigationTimeout, navMonitor);
				return;
			}

			Log.LogDebug("MyController_NavigationTimeout - processing timeout event.");

			RemovePleaseWait();
			RemoveNavigationTimeoutDialog();

			if ((navMonitor == null) ||
				navMonitor.CurrentState.Equals("loaded") || navMonitor.CurrentState.Equals("disposed"))
			{
				Log.LogDebug("MyController_NavigationTimeout - nav monitor is {0}. NOT showing the timeout dialog.", (navMonitor == null ? "null" : navMonitor.CurrentState));
				return;
			}

			if (!IsFormActive)
			{
				Log.LogDebug("MyController_NavigationTimeout - this form is no longer active. NOT showing the timeout dialog.");
				return;
			}

			string status_ex = "WebApp.Host.NavigationError.TimedOut";

			MyNavigationTimeoutDialog = CreateKioskMessageBox("Dialog.Button.Cancel,Dialog.Button.OK", "Common.Cancel,FormOutputProgress.Label.Wait", status_ex);
			int buttonPressed = ShowKioskMessageBox(MyNavigationTimeoutDialog);
			// RemoveNavigationTimeoutDialog (for example from BeforeFormNavigate) sets the
			// property to null. In that case the button result is ignored.
			if (MyNavigationTimeoutDialog != null && buttonPressed == 0)
			{
				WebBrowserController.NavigateTo(CancelUipNavigationValue);
			}
		}


		#endregion Event Handlers

		#region Web scroller

		private void _cancel_Click(object sender, System.EventArgs e)
		{
			WebBrowserController.NavigateTo(CancelUipNavigationValue);
		}


		private void _keyboardToggle_Click(object sender, System.EventArgs e)
		{
			if (!_isKeyboardShown)
			{
				ShowKeyboard();
			}
			else
			{
				HideKeyboard();
			}
		}

		/// <summary>
		/// No change at 4 or above. Below 1 it snaps to 1, otherwise it adds 0.1. For example: 0.5,
		/// then 1, then 1.1.
		/// </summary>
		void _zoomIn_Click(object sender, EventArgs e)
		{
			if (_pageScaling >= 4)
			{
				return;
			}

			if (_pageScaling < 1)
			{
				_pageScaling = 1;
			}
			else
			{
				_pageScaling += 0.1F;
			}

			((IWebControl2)Browser).ScalePage(_pageScaling);
		}


		/// <summary>
		/// No change at 0.3 or below. Above 1 it snaps to 1, otherwise it subtracts 0.1. For
		/// example: 1.5, then 1, then 0.9.
		/// </summary>
		void _zoomOut_Click(object sender, EventArgs e)
		{
			if (_pageScaling <= 0.3F)
			{
				return;
			}

			if (_pageScaling > 1)
			{
				_pageScaling = 1;
			}
			else
			{
				_pageScaling -= 0.1F;
			}

			((IWebControl2)Browser).ScalePage(_pageScaling);
		}

		/// <summary>
		/// Stops any running scroller first. PageDown subtracts from DocumentTopLocation, which
		/// moves toward the document start.
		/// </summary>
		private void _scrollTop_Click(object sender, System.EventArgs e)
		{
			if (_webScroller != null)
			{
				_webScroller.Stop();
				_webScroller = null;
			}

			_webScroller = new WebScroller(this.Browser as IWebControlScrolling, this.Browser as Control);
			_webScroller.ScrollingEnded += new EventHandler<EventArgs>((object sender2, EventArgs e2) => { _webScroller = null; });
			_webScroller.PageDown();
		}


		/// <summary>
		/// PageUp adds to DocumentTopLocation, which moves toward the document end.
		/// </summary>
		private void _scrollBottom_Click(object sender, System.EventArgs e)
		{
			if (_webScroller != null)
			{
				_webScroller.Stop();
				_webScroller = null;
			}

			_webScroller = new WebScroller(this.Browser as IWebControlScrolling, this.Browser as Control);
			_webScroller.ScrollingEnded += new EventHandler<EventArgs>((object sender2, EventArgs e2) => { _webScroller = null; });
			_webScroller.PageUp();
		}

		#endregion Web scroller

		#region Keyboard

		private void ShowKeyboard()
		{
			// This reduces to: the keyboard is needed, it is hidden, and no slide is running.
			if ((true == IsKeyboardNeeded) &&
				((null == _keyboardTimer) || (true == _isKeyboardShown)) && (false == _isKeyboardShown))
			{
				// keyboardTimer is stopped, notice it was stopped or trigger off
				_keyboard.BringToFront();
				ShowHideKeyboard();
			}
		}


		private void HideKeyboard()
		{
			// This reduces to: the keyboard is shown and no slide is running. The browser gets its
			// full height back before the slide starts.
			if ((null == _keyboardTimer || false == _isKeyboardShown) && true == _isKeyboardShown)
			{
				Control browser = (Control)Browser;
				browser.Size = new Size(browser.Size.Width, BrowserDefaultHeight);
				_keyboard.BringToFront();
				ShowHideKeyboard();
			}
		}


		/// <summary>
		/// The direction isn't passed in. Each tick reads it from _isKeyboardShown.
		/// </summary>
		private void ShowHideKeyboard()
		{
			if (null != _keyboardTimer)
			{
				return;
			}

			_keyboardTimer = new Timer();
			_keyboardTimer.Interval = KeyboardSlidingInterval;
			_keyboardTimer.Tick += new EventHandler(_keyboardTimer_Tick);
			_keyboardTimer.Start();
		}


		/// <summary>
		/// Returns the signed pixel move for one tick; a negative value moves the keyboard up into
		/// view. Inside the middle band it moves a full maxChange when the step stays in the band.
		/// Otherwise it scales maxChange by the position: near the bottom it grows as more keyboard
		/// shows, and near the top it shrinks as the keyboard nears full height.
		/// </summary>
		private int AccelerationChange(int keyboardHeight, int keyboardHeightVisible,
			int lowerChangeRegionTop, int upperChangeRegionBottom, int maxChange, bool isMovingUp)
		{
			if ((lowerChangeRegionTop <= keyboardHeightVisible) && (keyboardHeightVisible <= upperChangeRegionBottom))
			{
				if ((keyboardHeightVisible + maxChange) <= upperChangeRegionBottom)
				{
					if (isMovingUp)
					{
						return maxChange * -1;
					}
					else
					{
						return maxChange;
					}
				}
				else if ((keyboardHeightVisible - maxChange) <= lowerChangeRegionTop)
				{
					if (isMovingUp)
					{
						return maxChange * -1;
					}
					else
					{
						return maxChange;
					}
				}
			}

			int changeAmount = 1;

			// NOTE - fraction will determine the amount of max movement.
			double fraction = 1.0F;

			// Example for the lower ramp with bands 90/358: the keyboard is hidden and moving up
			// at 0 visible. The fraction is 0/90, which rounds to 0 and is raised to 1 px. At 45
			// visible the step is 25 px.
			if ((isMovingUp && (keyboardHeightVisible < lowerChangeRegionTop)) ||
				(!isMovingUp && ((keyboardHeightVisible - maxChange) < lowerChangeRegionTop)))
			{
				// If moving up and keyboard is below the acceleration region
				// OR moving down and the change would move the acceleration region below
				// the entry point
				// THEN adjust the fraction and count based on the TOP 20% acceleration
				int regionCount = isMovingUp ? lowerChangeRegionTop :
					keyboardHeightVisible < lowerChangeRegionTop ?
					lowerChangeRegionTop : keyboardHeightVisible + 1;

				fraction = (double)keyboardHeightVisible / (double)regionCount;
			}
			else
			{
				// We do a BOTTOM 20% acceleration
				int regionCount = upperChangeRegionBottom < keyboardHeightVisible ?
					upperChangeRegionBottom : keyboardHeightVisible - 1;

				double y1 = (double)keyboardHeight - (double)regionCount;
				double y2 = (double)keyboardHeight - (double)keyboardHeightVisible;

				fraction = y2 / y1;
			}

			double amount = fraction * maxChange;

			changeAmount = (int)Math.Round(amount, MidpointRounding.AwayFromZero);
			// The minimum of 1 keeps every slide moving, so it always reaches an end.
			changeAmount = (0 < changeAmount) ? changeAmount : 1;

			return (isMovingUp) ? changeAmount * -1 : changeAmount;
		}


		/// <summary>
		/// Runs after _isKeyboardShown flips. When the keyboard is shown, the browser is cut to
		/// stop at the keyboard's top. With the designer's 1080-high area that is 632 - 91 = 541
		/// px.
		/// </summary>
		private void PostKeyboardDisplayUpdate()
		{
			// First make sure keyboard label is reset.

			this._keyboardToggleLabel.TextDatabaseKey = this._isKeyboardShown ? "WebApp.Host.HideKeyboard" : "WebApp.Host.ShowKeyboard";

			// Next handle scroll up/down buttons.

			int keyboardTopLocation;
			int scrollButtonsTopLocation;

			scrollButtonsTopLocation = this._scrollBottom.Location.Y;
			keyboardTopLocation = this._keyboard.Location.Y;

			if (_isKeyboardShown)
			{
				scrollButtonsTopLocation = ScrollUpTopLocationKeyboardShown;

				Control browser = (Control)Browser;
				int height = (keyboardTopLocation - browser.Location.Y);
				browser.Size = new Size(browser.Size.Width, height);
				browser.Focus();
			}
			else
			{
				scrollButtonsTopLocation = ScrollUpTopLocation;
			}

			this._scrollBottom.Location = new Point(this._scrollBottom.Location.X, scrollButtonsTopLocation);
		}


		/// <summary>
		/// "Visible" is the parent's height minus the keyboard's Y. The new Y is clamped so a
		/// showing keyboard stops at parent height minus keyboard height, and a hiding one at
		/// parent height. Any exception ends the slide.
		/// </summary>
		void _keyboardTimer_Tick(object sender, EventArgs e)
		{
			int keyboardTopLocationTop = -1;
			bool stopTimer = false;

			try
			{
				int lowerChangeRegionTop = (int)Math.Round((_keyboard.Height * (double)KeyboardAccelerationZones), MidpointRounding.AwayFromZero);
				keyboardTopLocationTop = (_keyboard.Parent.Height - _keyboard.Height);
				int keyboardY = _keyboard.Location.Y;
				int change = AccelerationChange(
					_keyboard.Height, _keyboard.Parent.Height - _keyboard.Location.Y,
					lowerChangeRegionTop, (_keyboard.Height - lowerChangeRegionTop), KeyboardMaxChange, !_isKeyboardShown);
				int locationY = (keyboardY + (change));

				if (!_isKeyboardShown)
				{
					// make sure keyboard not show out of boundary, just stop it
					locationY = keyboardTopLocationTop > locationY ? keyboardTopLocationTop : locationY;
				}
				else
				{
					// make sure the keyboard not to exceed the bottom
					locationY = locationY <= _keyboard.Parent.Height ? locationY : _keyboard.Parent.Height;
				}

				_keyboard.Location = new Point(_keyboard.Location.X, locationY);
			}
			catch
			{
				stopTimer = true;
			}

			try
			{
				// Reaching either end flips the state and updates the layout once.
				if (_keyboard.Location.Y <= keyboardTopLocationTop ||
					_keyboard.Parent.Height <= _keyboard.Location.Y)
				{
					stopTimer = true;
					_isKeyboardShown = !_isKeyboardShown;
					PostKeyboardDisplayUpdate();
				}
			}
			catch
			{
				stopTimer = true;
			}
			finally
			{
				if (stopTimer && (_keyboardTimer != null))
				{
					_keyboardTimer.Stop();
					// A new delegate to the same method and target compares equal, so this removes
					// the handler added in ShowHideKeyboard.
					_keyboardTimer.Tick -= new EventHandler(_keyboardTimer_Tick);
					_keyboardTimer = null;
				}
			}
		}

		#endregion Keyboard

		#region Browser

		private void ShowBrowser()
		{
			// The Browser getter creates the control first if needed.
			Browser.BeginShow(WebBrowserController.Url.ToString());
		}


		/// <summary>
		/// Handlers are detached before EndShow and Dispose, so a closing browser raises nothing
		/// into this form. _isPageLoaded is cleared even when there is no browser.
		/// </summary>
		private void RemoveBrowser()
		{
			_isPageLoaded = false;
			if (_browser == null)
			{
				return;
			}

			Control browser = (Control)_browser;
			Controls.Remove(browser);
			browser.Visible = false;
			_browser.ControlNavigating -= Browser_ControlNavigating;
			_browser.ControlNavigated -= Browser_ControlNavigated;
			_browser.DocumentLoaded -= WebBrowserController.BrowserDocumentLoaded;
			_browser.InputTextGotFocus -= Browser_InputTextGotFocus;
			_browser.InputTextLostFocus -= Browser_InputTextLostFocus;
			_browser.EndShow();
			_browser.UserAgent = null;
			browser.Dispose();
			_browser = null;
		}


		private void Browser_InputTextGotFocus(object sender, WebControlInputEventArgs e)
		{
			ShowKeyboard();
		}


		private void Browser_InputTextLostFocus(object sender, WebControlInputEventArgs e)
		{
			// Keeps the keyboard up when focus moves straight to another input field.
			if (((IWebControl2)Browser).IsInputElementFocussed)
			{
				return;
			}

			if (_isKeyboardShown && e.IsNextFocusedElementAnInputElement)
			{
				return;
			}

			HideKeyboard();
		}


		private void Browser_ControlNavigated(object sender, WebControlEventArgs e)
		{
			RemovePleaseWait();
			WebBrowserController.BrowserNavigated(sender, e);
		}

		protected virtual void Browser_ControlNavigating(object sender, WebControlEventArgs e)
		{
			_isPageLoaded = false;
			WebBrowserController.BrowserNavigating(sender, e);
		}


		/// <summary>
		/// The browser is added at the front of the z-order, so the keyboard is raised again when
		/// the browser becomes visible.
		/// </summary>
		protected virtual void MyController_PageLoaded()
		{
			_isPageLoaded = true;
			Control browser = (Control)Browser;
			if (!browser.Visible)
			{
				browser.Visible = true;
				_keyboard.BringToFront();
			}
		}


		/// <summary>
		/// The controller calls this and waits on releaseCaller. The keyboard is parked below the
		/// form without a slide. A failure while clearing cookies is only logged, so teardown still
		/// runs. The callback is cleared, and Set comes last so the caller resumes after everything
		/// is removed.
		/// </summary>
		protected virtual void BeforeFormNavigate(ManualResetEvent releaseCaller, string uipNavigateValue)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke((Action<ManualResetEvent, string>)BeforeFormNavigate, releaseCaller, uipNavigateValue);
				return;
			}

			this._keyboard.Location = new Point(this._keyboard.Location.X, this._keyboard.Parent.Height);

			try
			{
				if (WebBrowserController.ClearCookiesOnNavigate(uipNavigateValue))
				{
					((IWebControlHistory)this._browser).ClearCookies();
				}
			}
			catch (Exception e)
			{
				Log.LogErr(String.Format("BeforeFormNavigate - problem clearing cookies.{0}{1}", Environment.NewLine, e.ToString()));
			}

			RemoveBrowser();
			RemovePleaseWait();
			RemoveNavigationTimeoutDialog();

			WebBrowserController.BeforeNavigateCallback = null;
			releaseCaller.Set();
		}

		#endregion Browser

		#region IKioskViewTransition Members

		/// <summary>
		/// ViewActivated runs synchronously, and a failure in it is logged and rethrown. The rest
		/// is queued to the UI thread.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			this.IsFormActive = true;

			try
			{
				WebBrowserController.ViewActivated();
			}
			catch (Exception e)
			{
				StringBuilder msg = new StringBuilder();
				msg.AppendLine("KioskViewActivated - exception invoking the controller's ViewActivated method.");
				msg.AppendLine(e.ToString());
				Log.LogErr(msg.ToString());

				throw;
			}

			BeginInvoke((Action)delegate
			{
				try
				{
					ButtonPlatformVisible = false;
					this._cancel.RefreshBackground();
					this._keyboardToggle.RefreshBackground();

					this._isKeyboardShown = false;

					// Unsubscribing before subscribing means repeated activations never add
					// duplicate handlers.
					WebBrowserController.NavigationTimeout -= MyController_NavigationTimeout;
					WebBrowserController.NavigationError -= MyController_NavigationError;
					WebBrowserController.PageLoaded -= MyController_PageLoaded;

					WebBrowserController.NavigationTimeout += MyController_NavigationTimeout;
					WebBrowserController.NavigationError += MyController_NavigationError;
					WebBrowserController.PageLoaded += MyController_PageLoaded;

					WebBrowserController.BeforeNavigateCallback = BeforeFormNavigate;
				}
				catch (Exception e)
				{
					StringBuilder msg = new StringBuilder();
					msg.AppendLine("KioskViewActivated.Action - exception configuring the form.");
					msg.AppendLine(e.ToString());
					Log.LogErr(msg.ToString());

					// A configuration failure returns to the previous view and skips browsing.
					HandlePrevious();
					return;
				}

				try
				{
					StartBrowsing();
				}
				catch (Exception e)
				{
					StringBuilder msg = new StringBuilder();
					msg.AppendLine("KioskViewActivated.Action - exception invoking StartBrowsing().");
					msg.AppendLine(e.ToString());
					Log.LogErr(msg.ToString());

					HandlePrevious();
				}
			});
		}

		public virtual void KioskViewRemoved()
		{
			this.IsFormActive = false;
			// Marks the form inactive so a late timeout shows no dialog. Setting null disposes the
			// browser through the setter.
			this.Browser = null;
		}

		#endregion

		#region IKioskActionSettings Members

		public string ActionGraphicKey
		{
			get { return "ActionGraphicKey"; }
		}

		public string ActionTextKey
		{
			get { return "Common.Cancel"; }
		}

		public bool ActionVisible
		{
			get { return false; }
		}

		#endregion

		#region IKioskNavigationPanelSettings
		/// <summary>
		/// The navigation panel's queue manager and previous buttons stay hidden on this view.
		/// </summary>
		public override bool QueueManagerButtonVisible
		{
			get { return false; }
		}


		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get { return false; }
		}

		public override bool PreviousVisible
		{
			get { return false; }
		}
		#endregion

		#region Clean up
		/// <summary>
		/// A browser still in Controls is disposed with the other child controls by base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The keyboard starts at Y 1080, just below the 1080-high client area, so it starts hidden
		/// and the first slide tick moves it 1 px. Each SetChildIndex(…, 0) moves its control to
		/// the front, so _scrollTop, set last, ends frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			this._keyboard = new Velneto.PM.Views.Keyboards.KeyboardEmulatorXL();
			this._cancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this._keyboardToggle = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
			this._keyboardToggleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._scrollTop = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
			this._scrollBottom = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
			this._zoomIn = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
			this._zoomOut = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
			this._zoomLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._scrollTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._scrollBottom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._zoomIn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._zoomOut)).BeginInit();
			this.SuspendLayout();
			// 
			// _keyboard
			// 
			this._keyboard.BackgroundDatabaseKey = "FormEditAddText.KeyboardBack";
			this._keyboard.IsReturnVisible = true;
			this._keyboard.Location = new System.Drawing.Point(20, 1080);
			this._keyboard.Name = "_keyboard";
			this._keyboard.SecureLogging = false;
			this._keyboard.Size = new System.Drawing.Size(1880, 448);
			this._keyboard.TabIndex = 9;
			this._keyboard.TabSpaceOverride = false;
			this._keyboard.TabStop = false;
			// 
			// _cancel
			// 
			this._cancel.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.ScaleToFit;
			this._cancel.ButtonSize = new System.Drawing.Size(128, 128);
			this._cancel.Checked = false;
			this._cancel.DatabaseKey = "FormWebAppHost.Cancel";
			this._cancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Big;
			this._cancel.Hilighted = false;
			this._cancel.IdentifierForControl = null;
			this._cancel.Location = new System.Drawing.Point(1772, 91);
			this._cancel.Name = "_cancel";
			this._cancel.SecureLogging = false;
			this._cancel.Size = new System.Drawing.Size(130, 191);
			this._cancel.StaticContentControl = true;
			this._cancel.TabIndex = 10;
			this._cancel.Text = null;
			this._cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._cancel.TextAlignLocked = false;
			this._cancel.TextColorKey = "Form.BigButtonLabel";
			this._cancel.TextDatabaseKey = "Common.Cancel";
			this._cancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Big;
			this._cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._cancel.TextMargin = 0;
			this._cancel.TextOpacity = 255;
			this._cancel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._cancel.TextUseParentText = false;
			this._cancel.Trimming = System.Drawing.StringTrimming.Word;
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _keyboardToggle
			// 
			this._keyboardToggle.DatabaseKey = "TED.Button";
			this._keyboardToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this._keyboardToggle.Hilighted = false;
			this._keyboardToggle.IdentifierForControl = null;
			this._keyboardToggle.Location = new System.Drawing.Point(1617, 122);
			this._keyboardToggle.Name = "_keyboardToggle";
			this._keyboardToggle.SecureLogging = false;
			this._keyboardToggle.Size = new System.Drawing.Size(111, 91);
			this._keyboardToggle.StaticContentControl = true;
			this._keyboardToggle.TabIndex = 11;
			this._keyboardToggle.TabStop = false;
			this._keyboardToggle.Text = null;
			this._keyboardToggle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._keyboardToggle.TextAlignLocked = false;
			this._keyboardToggle.TextColorKey = "Form.BigButtonLabel";
			this._keyboardToggle.TextDatabaseKey = null;
			this._keyboardToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this._keyboardToggle.TextMargin = 0;
			this._keyboardToggle.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
			this._keyboardToggle.TextOpacity = 255;
			this._keyboardToggle.TextTrimming = System.Drawing.StringTrimming.Word;
			this._keyboardToggle.TextUseParentText = false;
			this._keyboardToggle.Trimming = System.Drawing.StringTrimming.Word;
			this._keyboardToggle.Click += new System.EventHandler(this._keyboardToggle_Click);
			// 
			// _keyboardToggleLabel
			// 
			this._keyboardToggleLabel.DatabaseKey = "WebApp.Host.ShowKeyboard";
			this._keyboardToggleLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._keyboardToggleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Big;
			this._keyboardToggleLabel.ForeColor = System.Drawing.Color.White;
			this._keyboardToggleLabel.IdentifierForControl = null;
			this._keyboardToggleLabel.Location = new System.Drawing.Point(1608, 219);
			this._keyboardToggleLabel.Name = "_keyboardToggleLabel";
			this._keyboardToggleLabel.Size = new System.Drawing.Size(130, 70);
			this._keyboardToggleLabel.StaticContentControl = true;
			this._keyboardToggleLabel.TabIndex = 15;
			this._keyboardToggleLabel.Text = "label";
			this._keyboardToggleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._keyboardToggleLabel.TextAlignLocked = false;
			this._keyboardToggleLabel.TextColorKey = "Form.BigButtonLabel";
			this._keyboardToggleLabel.TextDatabaseKey = "WebApp.Host.ShowKeyboard";
			this._keyboardToggleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Big;
			this._keyboardToggleLabel.TextMargin = 0;
			this._keyboardToggleLabel.TextOpacity = 255;
			this._keyboardToggleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._keyboardToggleLabel.TextUseParentText = true;
			this._keyboardToggleLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _scrollTop
			// 
			this._scrollTop.DatabaseKey = "Common.ScrollArrowUp";
			this._scrollTop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._scrollTop.Hilighted = false;
			this._scrollTop.IdentifierForControl = null;
			this._scrollTop.Location = new System.Drawing.Point(1725, 440);
			this._scrollTop.Name = "_scrollTop";
			this._scrollTop.SecureLogging = false;
			this._scrollTop.Size = new System.Drawing.Size(71, 46);
			this._scrollTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this._scrollTop.StaticContentControl = true;
			this._scrollTop.StrecthGraphicsToFit = false;
			this._scrollTop.TabIndex = 14;
			this._scrollTop.TabStop = false;
			this._scrollTop.Text = null;
			this._scrollTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._scrollTop.TextAlignLocked = false;
			this._scrollTop.TextColorKey = null;
			this._scrollTop.TextDatabaseKey = null;
			this._scrollTop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._scrollTop.TextMargin = 0;
			this._scrollTop.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
			this._scrollTop.TextOpacity = 255;
			this._scrollTop.TextTrimming = System.Drawing.StringTrimming.Word;
			this._scrollTop.TextUseParentText = false;
			this._scrollTop.Trimming = System.Drawing.StringTrimming.Word;
			this._scrollTop.Click += new System.EventHandler(this._scrollTop_Click);
			// 
			// _scrollBottom
			// 
			this._scrollBottom.DatabaseKey = "Common.ScrollArrowDown";
			this._scrollBottom.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._scrollBottom.Hilighted = false;
			this._scrollBottom.IdentifierForControl = null;
			this._scrollBottom.Location = new System.Drawing.Point(1725, 981);
			this._scrollBottom.Name = "_scrollBottom";
			this._scrollBottom.SecureLogging = false;
			this._scrollBottom.Size = new System.Drawing.Size(71, 46);
			this._scrollBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this._scrollBottom.StaticContentControl = true;
			this._scrollBottom.StrecthGraphicsToFit = false;
			this._scrollBottom.TabIndex = 13;
			this._scrollBottom.TabStop = false;
			this._scrollBottom.Text = null;
			this._scrollBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._scrollBottom.TextAlignLocked = false;
			this._scrollBottom.TextColorKey = null;
			this._scrollBottom.TextDatabaseKey = null;
			this._scrollBottom.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._scrollBottom.TextMargin = 0;
			this._scrollBottom.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
			this._scrollBottom.TextOpacity = 255;
			this._scrollBottom.TextTrimming = System.Drawing.StringTrimming.Word;
			this._scrollBottom.TextUseParentText = false;
			this._scrollBottom.Trimming = System.Drawing.StringTrimming.Word;
			this._scrollBottom.Click += new System.EventHandler(this._scrollBottom_Click);
			// 
			// _zoomIn
			// 
			this._zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
			this._zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._zoomIn.Hilighted = false;
			this._zoomIn.IdentifierForControl = null;
			this._zoomIn.Location = new System.Drawing.Point(1648, 289);
			this._zoomIn.Name = "_zoomIn";
			this._zoomIn.SecureLogging = false;
			this._zoomIn.Size = new System.Drawing.Size(111, 92);
			this._zoomIn.StaticContentControl = true;
			this._zoomIn.TabIndex = 8;
			this._zoomIn.TabStop = false;
			this._zoomIn.Text = null;
			this._zoomIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._zoomIn.TextAlignLocked = false;
			this._zoomIn.TextColorKey = null;
			this._zoomIn.TextDatabaseKey = null;
			this._zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._zoomIn.TextMargin = 0;
			this._zoomIn.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
			this._zoomIn.TextOpacity = 255;
			this._zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
			this._zoomIn.TextUseParentText = false;
			this._zoomIn.Trimming = System.Drawing.StringTrimming.Word;
			this._zoomIn.Click += new System.EventHandler(this._zoomIn_Click);
			// 
			// _zoomOut
			// 
			this._zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
			this._zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._zoomOut.Hilighted = false;
			this._zoomOut.IdentifierForControl = null;
			this._zoomOut.Location = new System.Drawing.Point(1758, 289);
			this._zoomOut.Name = "_zoomOut";
			this._zoomOut.SecureLogging = false;
			this._zoomOut.Size = new System.Drawing.Size(111, 92);
			this._zoomOut.StaticContentControl = true;
			this._zoomOut.TabIndex = 9;
			this._zoomOut.TabStop = false;
			this._zoomOut.Text = null;
			this._zoomOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._zoomOut.TextAlignLocked = false;
			this._zoomOut.TextColorKey = null;
			this._zoomOut.TextDatabaseKey = null;
			this._zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this._zoomOut.TextMargin = 0;
			this._zoomOut.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
			this._zoomOut.TextOpacity = 255;
			this._zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
			this._zoomOut.TextUseParentText = false;
			this._zoomOut.Trimming = System.Drawing.StringTrimming.Word;
			this._zoomOut.Click += new System.EventHandler(this._zoomOut_Click);
			// 
			// _zoomLabel
			// 
			this._zoomLabel.DatabaseKey = "WebApp.Host.Zoom";
			this._zoomLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._zoomLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Big;
			this._zoomLabel.ForeColor = System.Drawing.Color.White;
			this._zoomLabel.IdentifierForControl = null;
			this._zoomLabel.Location = new System.Drawing.Point(1629, 382);
			this._zoomLabel.Name = "_zoomLabel";
			this._zoomLabel.Size = new System.Drawing.Size(258, 53);
			this._zoomLabel.StaticContentControl = true;
			this._zoomLabel.TabIndex = 16;
			this._zoomLabel.Text = "label";
			this._zoomLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._zoomLabel.TextAlignLocked = false;
			this._zoomLabel.TextColorKey = "Form.BigButtonLabel";
			this._zoomLabel.TextDatabaseKey = "WebApp.Host.Zoom";
			this._zoomLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Big;
			this._zoomLabel.TextMargin = 0;
			this._zoomLabel.TextOpacity = 255;
			this._zoomLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._zoomLabel.TextUseParentText = true;
			this._zoomLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormWebBrowserXL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this._scrollTop);
			this.Controls.Add(this._zoomOut);
			this.Controls.Add(this._zoomIn);
			this.Controls.Add(this._zoomLabel);
			this.Controls.Add(this._scrollBottom);
			this.Controls.Add(this._keyboardToggleLabel);
			this.Controls.Add(this._keyboardToggle);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._keyboard);
			this.MessageTextKey = "WebApp.Instructions";
			this.Name = "FormWebBrowserXL";
			this.Text = "FormWebBrowserXL";
			this.Controls.SetChildIndex(this._keyboard, 0);
			this.Controls.SetChildIndex(this._cancel, 0);
			this.Controls.SetChildIndex(this._keyboardToggle, 0);
			this.Controls.SetChildIndex(this._keyboardToggleLabel, 0);
			this.Controls.SetChildIndex(this._scrollBottom, 0);
			this.Controls.SetChildIndex(this._zoomLabel, 0);
			this.Controls.SetChildIndex(this._zoomIn, 0);
			this.Controls.SetChildIndex(this._zoomOut, 0);
			this.Controls.SetChildIndex(this._scrollTop, 0);
			((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._scrollTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._scrollBottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._zoomIn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._zoomOut)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
