/*
 * Hosts a browser control inside a kiosk form and ties it to an IFormWebBrowserController, which
 * supplies the URL, user agent and browser type and decides where the kiosk goes next. On
 * activation the form rewires its handlers to the controller's events and shows a modal
 * please-wait dialog. From inside that dialog's message loop it starts the browser, which the
 * Browser property creates by reflection on first use. Focus changes in page inputs slide an
 * on-screen keyboard up or down with a timer, shrinking or restoring the browser height; scroll
 * buttons drive a WebScroller and zoom buttons rescale the page. Before the controller navigates
 * away it calls BeforeFormNavigate, which tears the browser and dialogs down and then releases the
 * waiting caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Timer = System.Windows.Forms.Timer;
using WebControlEventArgs = Velneto.RetailPlatform.Gui.Web.WebControlEventArgs;

/*
 * packages required:
 * Microsoft.ApplicationBlocks.UIProcess.dll
 * Velneto.RetailPlatform.Gui.Web.dll
 * Velneto.PM.Views.Keyboards
 * 
 * 
 */

namespace Velneto.PM.Views.Instructions
{
   /// <summary>
   /// Kiosk form that hosts a web browser with an on-screen keyboard.
   /// </summary>
   public partial class FormWebBrowser : KioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings, IKioskViewTransition3
   {
      #region Interfaces

      /// <summary>
      /// Contract the form needs from its controller: it reads Url, UserAgent and BrowserType to
      /// build and start the browser, forwards browser navigation events to it, listens to its
      /// timeout, error and page-loaded events, and hands it BeforeFormNavigate through
      /// BeforeNavigateCallback.
      /// </summary>
      public interface IFormWebBrowserController
      {
         event Action<FormWebBrowserController.BrowserNavigationMonitor> NavigationTimeout;
         event Action<System.Net.HttpStatusCode> NavigationError;
         event Action PageLoaded;
         bool IsNetworkConnected { get; }
         Uri Url { get; }
         string UserAgent { get; }
         /// <summary>
         /// The form assigns BeforeFormNavigate here on activation and sets it back to null inside
         /// that callback, which signals the ManualResetEvent once the browser is removed.
         /// </summary>
         Action<ManualResetEvent, string> BeforeNavigateCallback { set; }
         Dictionary<string, string> NamesOfHtmlElementsToReplace { get; }
         /// <summary>
         /// Passed to Type.GetType, and the created instance is cast to IWebControl2, so it must
         /// name a loadable type with a parameterless constructor that implements that interface.
         /// </summary>
         string BrowserType { get; }
         void ViewActivated();
         void BrowserNavigating(object sender, WebControlEventArgs e);
         void BrowserNavigated(object sender, WebControlEventArgs e);
         void BrowserDocumentLoaded(object sender, EventArgs e);
         void NavigateTo(string uipNavigateValue);
         /// <summary>
         /// Consulted in BeforeFormNavigate with the same navigate value; true makes the form clear
         /// the browser's cookies before removing it.
         /// </summary>
         bool ClearCookiesOnNavigate(string uipNavigateValue);
      }

      #endregion Interfaces

      #region Constants

      /// <summary>
      /// Interval in milliseconds of the keyboard slide timer, read through KeyboardSlidingInterval
      /// so subclasses can change it.
      /// </summary>
      private const int _KEYBOARD_SLIDING_INTERVAL = 17; // 24pfs
      /// <summary>
      /// Largest per-tick move of the keyboard; AccelerationChange scales its smaller steps from
      /// this value.
      /// </summary>
      private const int _MAX_KEYBOARD_CHANGE = 50; // 50 pixel change
      /// <summary>
      /// Share of the keyboard height used for the easing zone at each end of the slide; with a 300
      /// pixel keyboard the lower zone ends at 60 and the upper zone starts at 240 visible pixels.
      /// </summary>
      private const double _KEYBOARD_ACCELERATION_ZONES = 0.20F; // 20% of the keyboard height used for
      // increasing > middle (constant rate) < decreasing rate zones.
      private const int _SCROLL_UP_TOP_LOCATION = 700; // scrollDown button location when keyboard is hidden.
      /// <summary>
      /// Y position given to _scrollBottom by PostKeyboardDisplayUpdate while the keyboard is
      /// shown; _SCROLL_UP_TOP_LOCATION is used when it is hidden.
      /// </summary>
      private const int _SCROLL_UP_TOP_LOCATION_KEYBOARD_SHOWN = 373; // scrollDown button location when keyboard is shown.
      /// <summary>
      /// Browser height with the keyboard hidden; placed at Y 77, the browser then reaches down to
      /// Y 749.
      /// </summary>
      private const int _BROWSER_DEFAULT_HEIGHT = 672;

      #endregion Constants

      #region Members

      protected KeyboardEmulator _keyboard;
      protected bool _isPageLoaded = false;
      /// <summary>
      /// Created lazily by the Browser property and set back to null by RemoveBrowser; most code
      /// goes through Browser so a missing or disposed control is rebuilt.
      /// </summary>
      protected IWebControl2 _browser = null;
      private ILoggingHelper _log = null;
      protected ImageButtonWithLabel _cancel = null;
      /// <summary>
      /// Non-null only while a keyboard slide is running; ShowHideKeyboard will not start a second
      /// one, and the tick handler stops and clears it when the slide ends or fails.
      /// </summary>
      private Timer _keyboardTimer = null;
      /// <summary>
      /// Flipped only when a slide finishes, so during a slide it still gives the direction: false
      /// means the keyboard is moving up into view.
      /// </summary>
      private bool _isKeyboardShown = false;
      protected MockImageButtonEx _keyboardToggle = null;
      protected TransparentLabel _keyboardToggleLabel;
      protected MockImageButtonEx _scrollTop = null;
      protected MockImageButtonEx _scrollBottom = null;
      /// <summary>
      /// The scroller currently animating the page, if any; the scroll button handlers stop it
      /// before creating a new one.
      /// </summary>
      private WebScroller _webScroller;
      protected MockImageButtonEx _zoomIn = null;
      protected MockImageButtonEx _zoomOut = null;
      protected TransparentLabel _zoomLabel = null;
      /// <summary>
      /// Zoom factor sent to ScalePage, kept by the zoom handlers between about 0.3 and 4.
      /// </summary>
      private float _pageScaling = 1; // 1f.

      #endregion Members

      #region Constructors

      public FormWebBrowser()
      {
         InitializeComponent();
         // Stays false until KioskViewActivated, so navigation timeout dialogs are not shown for a
         // form that is not on screen.
         IsFormActive = false;
      }

      public FormWebBrowser(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings)
         : base(settings)
      {
         InitializeComponent();
         IsFormActive = false;
      }

      #endregion Constructors

      #region Properties

      #region Protected Properties

      /// <summary>
      /// Modal wait dialog shown while the first page starts loading; null when none is open.
      /// </summary>
      private Form MyPleaseWaitDialog { get; set; }

      /// <summary>
      /// Timeout dialog currently shown, or null; RemoveNavigationTimeoutDialog clears it, and
      /// MyController_NavigationTimeout checks that after the dialog returns.
      /// </summary>
      private Form MyNavigationTimeoutDialog { get; set; }

      protected ILoggingHelper Log
      {
         get
         {
            if (null == _log) { _log = new LoggingHelper("WebBrowser"); }
            return _log;
         }
      }

      protected IWebControl Browser
      {
         get
         {
            // A control disposed elsewhere is treated like a missing one, so the next access
            // builds a fresh browser and rewires its events.
            if (null == _browser || ((Control)_browser).IsDisposed)
            {
               SuspendLayout();
               // Type.GetType returns null for an unknown name and CreateInstance then throws, so
               // a bad BrowserType fails here on first access.
               Type browserType = Type.GetType(WebBrowserController.BrowserType);
               _browser = (IWebControl2)Activator.CreateInstance(browserType);
               // A blank user agent leaves the control's own default in place.
               if (!String.IsNullOrWhiteSpace(WebBrowserController.UserAgent)) { _browser.UserAgent = WebBrowserController.UserAgent; }
               _browser.Locale = (Languages.CurrentCultureCode);

               Control x = (Control)_browser;

               if (_browser is Panel)
               {
                  ((Panel)_browser).AutoSizeMode = AutoSizeMode.GrowAndShrink;
               }

               // Fixed layout for an 800 pixel wide screen: light grey background, placed below
               // the 77 pixel band at the top, default height from BrowserDefaultHeight's
               // constant.
               x.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(232)))), ((int)(((byte)(233)))));
               x.Location = new Point(0, 77);
               x.Name = "_browser";
               x.Size = new Size(800, _BROWSER_DEFAULT_HEIGHT);
               x.TabIndex = 8;
               base.Controls.Add(x);
               // Child index 0 puts the browser at the front of the form's z-order; the keyboard
               // is brought to the front again when it slides or a page first loads.
               base.Controls.SetChildIndex(x, 0);
               ResumeLayout();

               // Navigated goes through Browser_ControlNavigated so the please-wait dialog is
               // removed before the controller sees the event; DocumentLoaded goes straight to the
               // controller.
               _browser.ControlNavigating += new EventHandler<WebControlEventArgs>(Browser_ControlNavigating);
               _browser.ControlNavigated += new EventHandler<WebControlEventArgs>(Browser_ControlNavigated);
               _browser.DocumentLoaded += new EventHandler<EventArgs>(WebBrowserController.BrowserDocumentLoaded);
               _browser.InputTextGotFocus += new EventHandler<WebControlInputEventArgs>(Browser_InputTextGotFocus);
               _browser.InputTextLostFocus += new EventHandler<WebControlInputEventArgs>(Browser_InputTextLostFocus);

               // Reading Handle makes WinForms create the window handle now, so the hosted browser
               // exists before BeginShow is called.
               IntPtr handle = x.Handle; // don't remove: forces the creation of the underlying browser
            }
            return _browser;
         }
         // Only a null assignment has an effect, and only when a browser exists; it runs
         // RemoveBrowser. Any other value is ignored by this setter.
         set // can be set to null, but not set. any value that is not null throws an exception in the set.
         {
            // 1. having this setter may not be a good idea.
            // 2. there is no expectation or requirement in the design of how this would be used for removing the browser,
            // 3. however, it is the only way that has presented itself for removing the browser from the form. Mimic WebControl.dispose
            if (null == value && null != _browser) { RemoveBrowser(); }
         }
      }

      protected virtual int BrowserDefaultHeight { get { return _BROWSER_DEFAULT_HEIGHT; } }

      protected virtual int KeyboardSlidingInterval { get { return _KEYBOARD_SLIDING_INTERVAL; } }

      protected virtual int KeyboardMaxChange { get { return _MAX_KEYBOARD_CHANGE; } } // 50 pixel change

      protected virtual double KeyboardAccelerationZones { get { return _KEYBOARD_ACCELERATION_ZONES; } }

      protected virtual int ScrollUpTopLocation { get { return _SCROLL_UP_TOP_LOCATION; } }

      protected virtual int ScrollUpTopLocationKeyboardShown { get { return _SCROLL_UP_TOP_LOCATION_KEYBOARD_SHOWN; } }

      /// <summary>
      /// Navigate value sent to the controller by the cancel button and by the zero result of the
      /// error and timeout dialogs.
      /// </summary>
      protected virtual string CancelUipNavigationValue { get { return "cancel"; } }

      /// <summary>
      /// This is the plan v. reality version.
      /// </summary>
      protected IFormWebBrowserController WebBrowserController { get { return this.Controller as IFormWebBrowserController; } }

      /// <summary>
      /// Set true in KioskViewActivated and false in KioskViewRemoved;
      /// MyController_NavigationTimeout checks it before showing a dialog.
      /// </summary>
      protected virtual bool IsFormActive { get; set; }

      #endregion Protected Properties

      #endregion Properties

      #region Methods

      #region Private Methods
      
      private void ShowBrowser()
      {
         // Going through Browser creates the control if RemoveBrowser dropped it earlier.
         Browser.BeginShow(WebBrowserController.Url.ToString()); // this must be the string rep for iexplore
      }

      /// <summary>
      /// Tears the browser down in order: out of the form, hidden, detached from its events,
      /// stopped with EndShow, then disposed; nulling the field lets the next Browser access build
      /// a new one.
      /// </summary>
      private void RemoveBrowser()
      {
         _isPageLoaded = false;
         if (null != _browser)
         {
            var x = (Control)_browser;
            Controls.Remove(x);
            x.Visible = false;
            _browser.ControlNavigating -= Browser_ControlNavigating;
            _browser.ControlNavigated -= WebBrowserController.BrowserNavigated;
            _browser.DocumentLoaded -= WebBrowserController.BrowserDocumentLoaded;
            _browser.InputTextGotFocus -= Browser_InputTextGotFocus;
            _browser.InputTextLostFocus -= Browser_InputTextLostFocus;
            _browser.EndShow();
            _browser.UserAgent = null; // using the user agent as a semaphore to decide if the web browser object must be created.
                                       // The other singleton that IWebControls uses the COMDocumentCoordinator singleton
                                       // will not be created again as long as one web browser control has a reference to it.
                                       // Since there is no memory management also, either leave the singleton around forever
                                       // or let the garbage collector remove it.
            x.Dispose();
            _browser = null;
         }
      }

      #region Keyboard display

      /// <summary>
      /// Starts a slide only when the keyboard is hidden and no slide is running; a show request
      /// during a hiding slide is ignored.
      /// </summary>
      private void ShowKeyboard()
      {
         if (null != _keyboardTimer && !_isKeyboardShown) { return; }
         if (_isKeyboardShown) { return; }
         _keyboard.BringToFront();
         ShowHideKeyboard();
      }

      /// <summary>
      /// Starts a hide only when the keyboard is shown and idle. The browser regains its full
      /// default height before the keyboard moves, since PostKeyboardDisplayUpdate resizes it only
      /// when showing.
      /// </summary>
      private void HideKeyboard()
      {
         if (null != _keyboardTimer && _isKeyboardShown) { return; }
         if (!_isKeyboardShown) { return; }
         ((Control)Browser).Size = new Size(((Control)Browser).Size.Width, BrowserDefaultHeight);
         _keyboard.BringToFront();
         ShowHideKeyboard();
      }

      /// <summary>
      /// No direction is passed in; each tick reads _isKeyboardShown to decide whether to move up
      /// or down.
      /// </summary>
      private void ShowHideKeyboard()
      {
         if (null != _keyboardTimer) { return; }
         _keyboardTimer = new Timer();
         _keyboardTimer.Interval = KeyboardSlidingInterval;
         _keyboardTimer.Tick += new EventHandler(_keyboardTimer_Tick);
         _keyboardTimer.Start();
      }

      /// <summary>
      /// Return the integer pixel amount that the keyboard visible height is changed by each time it is called.
      /// The return value is adjusted based on how close the keyboard is to its position showing and the region it is in.
      /// Increase 0 to lowerChangeRegionTop -> increase maxChange up to upper bound? to 100% (maxChange?) -> decrease to 100%.
      /// </summary>
      /// <param name="keyboardHeight">total height of keyboard</param>
      /// <param name="keyboardHeightVisible">visible height of keyboard</param>
      /// <param name="maxChange"></param>
      /// <param name="isMovingUp">up is decreasing visible height: y - d_change</param>
      /// <returns></returns>
      private int AccelerationChange(int keyboardHeight, int keyboardHeightVisible, int lowerChangeRegionTop
         , int upperChangeRegionBottom, int maxChange, bool isMovingUp)
      {
         // 1. accelerating rate region
         // normal rate = maxChange
         if (lowerChangeRegionTop <= keyboardHeightVisible && keyboardHeightVisible <= upperChangeRegionBottom)
         {
            // Middle zone: full-rate steps while a whole step still fits. With a 300 pixel
            // keyboard and zones at 60 and 240, a visible height of 100 moving up returns -50.
            if ((keyboardHeightVisible + maxChange) <= upperChangeRegionBottom)
            {
               if (isMovingUp) { return maxChange * -1; }
               return maxChange;
            }
            // Reached only when the middle zone is narrower than two steps: a 150 pixel keyboard
            // has zones at 30 and 120, and a visible 75 still gets a full step.
            if ((keyboardHeightVisible - maxChange) <= lowerChangeRegionTop)
            {
               if (isMovingUp) { return maxChange * -1; }
               return maxChange;
            }
         }

         // 2.
         int minChange = 1;
         double change = 1.0;

         // 2. moving up && below lowerChangeRegionTop || moving down && upper bound above lowerChangeRegionTop
         if ((isMovingUp && keyboardHeightVisible < lowerChangeRegionTop)
            || (!isMovingUp && (keyboardHeightVisible - maxChange) < lowerChangeRegionTop))
         {
            // get ratio of visible height of keyboard to the height of lowerChangeRegionTop.
            // ex) 50 h visible / 200 lowerChangeRegionTop
            int units = isMovingUp ? lowerChangeRegionTop
               : (keyboardHeightVisible < lowerChangeRegionTop ? lowerChangeRegionTop : keyboardHeightVisible + 1);
            // Near the hidden end the step grows with the visible height. With zones at 60 and
            // maxChange 50, moving up from visible 0 gives 0 (raised to 1 below) and visible 30
            // gives 25; moving down, visible 10 gives about 8, so the slide slows as it finishes.
            change = (double)keyboardHeightVisible / (double)units;
         }
         // 3.
         else
         {
            // ex) keyboardHeight = 1000, upperChangeRegionBottom = 200
            int ceiling = upperChangeRegionBottom < keyboardHeightVisible ? upperChangeRegionBottom
              : keyboardHeightVisible - 1;

            // ex) keyboardHeight = 1000; upperChangeRegionBottom = 200; keyboardHeight - 200 (upperChangeRegionBottom) = 800
            // high to low as the accelrate zone changes to descelerating as value decreases.
            double keyboardLowRegionHeight = keyboardHeight - ceiling;

            // ex) keyboardHeight = 1000; keyboardHeightVisible = 700 then keyboardHeight - 700 = 300
            double low = (keyboardHeight - keyboardHeightVisible);

            // Near the shown end the step grows with the hidden part. For a 300 pixel keyboard
            // moving up at visible 280 the ceiling is 240, so 20/60 of 50 rounds to 17; moving
            // down from fully shown the hidden part is 0, so the first step is 1 and later steps
            // grow.
            change = low / keyboardLowRegionHeight;
         }

         // 4.
         double newChange = change * maxChange;

         // 5.
         minChange = (int)Math.Round(newChange, MidpointRounding.AwayFromZero);
         // Never zero, so every tick moves the keyboard at least one pixel and the slide always
         // reaches an end.
         minChange = (0 < minChange) ? minChange : 1;

         // 6.
         if (isMovingUp) { return minChange * -1; }
         return minChange;
      }

      /// <summary>
      /// Runs once after a slide ends and _isKeyboardShown has been flipped: updates the toggle
      /// label key, sizes the browser and moves the scroll button.
      /// </summary>
      private void PostKeyboardDisplayUpdate()
      {
         _keyboardToggleLabel.TextDatabaseKey = (_isKeyboardShown) ? "WebApp.Host.HideKeyboard" : "WebApp.Host.ShowKeyboard";
         int top = _scrollBottom.Location.Y;
         int keyboardTop = _keyboard.Location.Y;
         if (_isKeyboardShown)
         {
            top = ScrollUpTopLocationKeyboardShown;
            Control x = (Control)Browser;
            // The browser bottom is made to meet the keyboard top; a browser at Y 77 and a
            // keyboard top at 400 give a height of 323.
            int height = keyboardTop - x.Location.Y;
            x.Size = new Size(x.Size.Width, height);
            x.Focus();
         }
         else { top = ScrollUpTopLocation; }
         _scrollBottom.Location = new Point(_scrollBottom.Location.X, top);
      }

      #endregion Keyboard display

      private void MyController_NavigationError(System.Net.HttpStatusCode status)
      {
         // Controller events may arrive off the UI thread; the call is re-posted to the form's
         // thread before touching any dialog.
         if (InvokeRequired) { BeginInvoke(new Action<System.Net.HttpStatusCode>(MyController_NavigationError), new object[] { status }); return; }
         RemovePleaseWait();
         String messageKey = "WebApp.Host.NavigationError";
         Form dialog = CreateKioskMessageBox("Dialog.Button.Cancel,Dialog.Button.OK", "Common.Cancel,FormOutputProgress.Label.Wait", messageKey);
         int result = ShowKioskMessageBox(dialog);
         // A ButtonPressed of 0 sends the cancel navigation; any other result just closes the
         // message and leaves the browser as it is.
         if (result == 0) { WebBrowserController.NavigateTo(CancelUipNavigationValue); }
      }

      private void MyController_NavigationTimeout(FormWebBrowserController.BrowserNavigationMonitor navMonitor)
      {
         if (InvokeRequired) { this.BeginInvoke(new Action<FormWebBrowserController.BrowserNavigationMonitor>(MyController_NavigationTimeout), new object[] { navMonitor }); return; }
         Log.LogDebug("MyController_NavigationTimeout - processing timeout event.");
         RemovePleaseWait();
         RemoveNavigationTimeoutDialog();
         // No dialog when the monitor is null or its state is "loaded" or "disposed".
         if (null == navMonitor || (navMonitor.CurrentState.Equals("loaded") || navMonitor.CurrentState.Equals("disposed")))
         {
            Log.LogDebug("MyController_NavigationTimeout - nav monitor is {0}. NOT showing the timeout dialog.", (null == navMonitor) ? ("null") : (navMonitor.CurrentState));
            return;
         }
         if (!IsFormActive) { Log.LogDebug("MyController_NavigationTimeout - this form is no longer active. NOT showing the timeout dialog."); return; }
         String messageKey = "WebApp.Host.NavigationError.TimedOut";
         MyNavigationTimeoutDialog = CreateKioskMessageBox("Dialog.Button.Cancel,Dialog.Button.OK", "Common.Cancel,FormOutputProgress.Label.Wait", messageKey);
         int result = ShowKioskMessageBox(MyNavigationTimeoutDialog);
         // RemoveNavigationTimeoutDialog, as called from BeforeFormNavigate, can null the property
         // while the dialog is up; the button result is then ignored so no second navigation
         // starts.
         if (null != MyNavigationTimeoutDialog && result == 0) { WebBrowserController.NavigateTo(CancelUipNavigationValue); }
      }
      #endregion Private Methods


      #region Event Handlers

      private void _cancel_Click(object sender, EventArgs e)
      {
         WebBrowserController.NavigateTo(CancelUipNavigationValue);
      }

      #region Keyboard toggle handlers

      private void _keyboardToggle_Click(object sender, EventArgs e)
      {
         if (!_isKeyboardShown) { ShowKeyboard(); }
         else { HideKeyboard(); }
      }

      private void _zoomIn_Click(object sender, EventArgs e)
      {
         // Zoom in stops at 4. From below 1 it jumps back to 1, otherwise it adds 0.1, so 0.5
         // becomes 1.0 and 1.0 becomes 1.1.
         if (_pageScaling >= 4) { return; }
         if (_pageScaling < 1.0) { _pageScaling = 1; } // 1f
         else { _pageScaling += 0.1F; }
         ((IWebControl2)Browser).ScalePage(_pageScaling);
      }

      private void _zoomOut_Click(object sender, EventArgs e)
      {
         // Zoom out stops at 0.3 or below. From above 1 it snaps to 1, otherwise it subtracts 0.1,
         // so 1.3 becomes 1.0 and then 0.9.
         if (_pageScaling <= 0.3F) { return; }
         if (_pageScaling > 1.0) { _pageScaling = 1; } // 1f
         else { _pageScaling -= 0.1F; }
         ((IWebControl2)Browser).ScalePage(_pageScaling);
      }

      /// <summary>
      /// WebScroller.PageDown subtracts from DocumentTopLocation, so this button moves the view
      /// toward the top of the document, one viewport less PageOverlapPixels at a time or the rest
      /// of the way.
      /// </summary>
      private void _scrollTop_Click(object sender, EventArgs e)
      {
         if (null != _webScroller)
         {
            // A running scroller is stopped first so two timers do not move the document at once.
            _webScroller.Stop();
            _webScroller = null;
         }
         // The browser must also implement IWebControlScrolling; the scroller posts its
         // ScrollingEnded event through the browser control's BeginInvoke.
         _webScroller = new WebScroller((IWebControlScrolling)Browser, (Control)Browser);
         _webScroller.ScrollingEnded += new EventHandler<EventArgs>(delegate(object sender2, EventArgs e2)
         {
            _webScroller = null;
         });
         _webScroller.PageDown();
      }

      /// <summary>
      /// Mirror of _scrollTop_Click: WebScroller.PageUp adds to DocumentTopLocation and so moves
      /// the view toward the bottom of the document.
      /// </summary>
      private void _scrollBottom_Click(object sender, EventArgs e)
      {
         if (null != _webScroller)
         {
            _webScroller.Stop();
            _webScroller = null;
         }
         _webScroller = new WebScroller((IWebControlScrolling)Browser, (Control)Browser);
         _webScroller.ScrollingEnded += new EventHandler<EventArgs>(delegate(object sender2, EventArgs e2)
         {
            _webScroller = null;
         });
         _webScroller.PageUp();
      }

      /// <summary>
      /// Moves the keyboard one step per tick. keyboardTop is the Y at which the keyboard is fully
      /// shown; the visible height passed to AccelerationChange is the parent height minus the
      /// keyboard Y.
      /// </summary>
      private void _keyboardTimer_Tick(object sender, EventArgs e)
      {
         int keyboardTop = -1;
         bool throwOut = false;

         try
         {
            int lowerChangeRegionTop = (int)Math.Round((_keyboard.Height * KeyboardAccelerationZones), MidpointRounding.AwayFromZero);
            keyboardTop = _keyboard.Parent.Height - _keyboard.Height;

            int change = AccelerationChange(_keyboard.Height, (_keyboard.Parent.Height - _keyboard.Location.Y)
               , lowerChangeRegionTop, (_keyboard.Height - lowerChangeRegionTop), KeyboardMaxChange, !_isKeyboardShown);
            change = _keyboard.Location.Y + change;

            // Clamps the last step so the keyboard stops exactly at fully shown or fully hidden
            // instead of overshooting.
            if (!_isKeyboardShown && keyboardTop >= change) { change = keyboardTop; }
            if (_isKeyboardShown && change > _keyboard.Parent.Height) { change = _keyboard.Parent.Height; }

            _keyboard.Location = new Point(_keyboard.Location.X, change);
         }
         catch
         {
            throwOut = true;
         }

         try
         {
            // While strictly between the two ends the slide goes on; reaching either end falls
            // through to finish it.
            if (_keyboard.Location.Y > keyboardTop && _keyboard.Location.Y < _keyboard.Parent.Height) { return; }
            else throwOut = true;

            _isKeyboardShown = !(_isKeyboardShown);

            PostKeyboardDisplayUpdate();
         }
         catch
         {
            throwOut = true;
         }
         finally
         {
            // An exception in either block also ends the slide, so a failed tick does not leave
            // the timer running.
            if (throwOut && _keyboardTimer != null)
            {
               _keyboardTimer.Stop();
               _keyboardTimer.Tick -= new EventHandler(_keyboardTimer_Tick);
               _keyboardTimer = null;
            }
         }

      }

      private void Browser_InputTextGotFocus(object sender, WebControlInputEventArgs e)
      {
         ShowKeyboard();
      }

      private void Browser_InputTextLostFocus(object sender, WebControlInputEventArgs e)
      {
         // check webControl2's new methods
         if (((IWebControl2)Browser).IsInputElementFocussed) { return; }

         // The keyboard stays up if another input already has focus, or if focus is moving to an
         // input element while it is shown.
         if (_isKeyboardShown && e.IsNextFocusedElementAnInputElement) { return; }

         HideKeyboard();
      }
      #endregion Keyboard toggle handlers

      private void Browser_ControlNavigated(object sender, WebControlEventArgs e)
      {
         // The first navigation that completes closes the please-wait dialog opened by
         // StartBrowsing.
         RemovePleaseWait();
         WebBrowserController.BrowserNavigated(sender, e);
      }
      #endregion Event Handlers



      #region Protected Methods
      // 1. very shallow but answers two questions: create a please wait dialog, and makes a protected virtual method available
      protected virtual void CreatePleaseWaitDialog(string labelText)
      {
         // ShowPleaseWaitDialog relies on this having run first, since it uses MyPleaseWaitDialog
         // directly.
         MyPleaseWaitDialog = new PleaseWaitDialog();
         ((PleaseWaitDialog)MyPleaseWaitDialog).SetLabelText(labelText);
      }

      protected virtual void ShowPleaseWaitDialog()
      {
         // Modal: blocks in its own message loop until RemovePleaseWait hides and disposes it.
         MyPleaseWaitDialog.ShowDialog(this);
      }

      protected virtual void RemovePleaseWait()
      {
         // A second call finds the property null and does nothing.
         if (InvokeRequired) { BeginInvoke(new Action(RemovePleaseWait)); return; }
         if (null == MyPleaseWaitDialog) { return; }
         MyPleaseWaitDialog.Hide();
         MyPleaseWaitDialog.Dispose();
         MyPleaseWaitDialog = null;
      }

      protected virtual void RemoveNavigationTimeoutDialog()
      {
         if (InvokeRequired) { BeginInvoke(new Action(RemoveNavigationTimeoutDialog)); return; }
         if (null == MyNavigationTimeoutDialog) { return; }
         MyNavigationTimeoutDialog.Hide();
         MyNavigationTimeoutDialog.Dispose();
         MyNavigationTimeoutDialog = null;
      }

      protected virtual Form CreateKioskMessageBox(string csvButtonGraphicKeys, string csvButtonLabelKeys, string messageKey)
      {
         // Both key lists are comma-separated and given in the same button order.
         KioskMessageBox result = new KioskMessageBox
         {
            ButtonDatabaseKeys = csvButtonGraphicKeys,
            LabelDatabaseKeys = csvButtonLabelKeys,
            MessageDatabaseKey = messageKey
         };
         return result;
      }

      protected virtual int ShowKioskMessageBox(Form dialog)
      {
         // The dialog must be a KioskMessageBox; the returned ButtonPressed is what the callers
         // compare against 0.
         KioskMessageBox finalDialog = dialog as KioskMessageBox;
         finalDialog.ShowDialog(this);
         return finalDialog.ButtonPressed;
      }

      /// <summary>
      /// Order matters: ShowBrowser is queued with BeginInvoke before the modal wait dialog opens,
      /// so it runs inside the dialog's message loop and the page starts loading while the dialog
      /// is up.
      /// </summary>
      protected virtual void StartBrowsing()
      {
         CreatePleaseWaitDialog(MediaSupport.Instance.GetTextString("Dialog.PleaseWait"));
         BeginInvoke(new Action(() =>
         {
            ShowBrowser();
         }));
         ShowPleaseWaitDialog();
      }

      protected virtual void Browser_ControlNavigating(object sender, WebControlEventArgs e)
      {
         // Any new navigation marks the page unloaded until the controller raises PageLoaded.
         _isPageLoaded = false;
         WebBrowserController.BrowserNavigating(sender, e);
      }

      protected virtual void MyController_PageLoaded()
      {
         _isPageLoaded = true;
         // Only a load while the browser is hidden changes anything: it is made visible and the
         // keyboard is kept above it.
         if (!((Control)Browser).Visible)
         {
            ((Control)Browser).Visible = true;
            _keyboard.BringToFront();
         }
      }

      protected virtual void BeforeFormNavigate(ManualResetEvent releaseCaller, string uipNavigateValue)
      {
         // The caller waits on releaseCaller, which is set only at the end of the run on the UI
         // thread.
         if (InvokeRequired) { BeginInvoke(new Action<ManualResetEvent, string>(BeforeFormNavigate), new object[] { releaseCaller, uipNavigateValue }); return; }
         // The keyboard goes straight to its hidden position, with no slide.
         _keyboard.Location = new Point(_keyboard.Location.X, _keyboard.Parent.Height);
         try
         {
            // Uses the field, not Browser, so no control is created just to clear cookies; any
            // failure is logged and the teardown continues.
            if (WebBrowserController.ClearCookiesOnNavigate(uipNavigateValue)) { ((IWebControlHistory)_browser).ClearCookies(); }
         }
         catch (Exception ex)
         {
            Log.LogErr("BeforeFormNavigate - problem clearing cookies." + Environment.NewLine + ex.ToString());
         }
         RemoveBrowser();
         RemovePleaseWait();
         RemoveNavigationTimeoutDialog();
         WebBrowserController.BeforeNavigateCallback = null;
         // Signalled last, after browser, dialogs and callback are cleared, so the waiting
         // navigation proceeds only after the form is torn down.
         releaseCaller.Set();
      }

      #endregion Protected Methods

      #region IKioskViewTransition Members
      public override bool QueueManagerButtonVisible { get { return false; } }
      public override bool QueueManagerButtonVisibleWhenIdle { get { return false; } }

      public virtual void KioskViewActivated()
      {
         // Set first so timeout events arriving during activation are not dropped as coming to an
         // inactive form.
         IsFormActive = true;
         // A controller failure is logged and rethrown, and the rest of the setup is never queued.
         try { WebBrowserController.ViewActivated(); }
         catch (Exception e)
         {
            System.Text.StringBuilder sb = new StringBuilder();
            sb.AppendLine("KioskViewActivated - exception invoking the controller's ViewActivated method.");
            sb.AppendLine(e.ToString());
            Log.LogErr(sb.ToString());
            throw;
         }

         // The remaining setup is posted to the form's message queue and runs after this method
         // returns.
         BeginInvoke(new Action(() =>
         {
            try
            {
               ButtonPlatformVisible = false;
               _cancel.RefreshBackground();
               _keyboardToggle.RefreshBackground();
               _isKeyboardShown = false;
               // Each handler is removed before it is added, so repeated activations of the same
               // form do not subscribe twice.
               WebBrowserController.NavigationTimeout -= new Action<FormWebBrowserController.BrowserNavigationMonitor>(MyController_NavigationTimeout);
               WebBrowserController.NavigationError -= new Action<System.Net.HttpStatusCode>(MyController_NavigationError);
               WebBrowserController.PageLoaded -= new Action(MyController_PageLoaded);
               WebBrowserController.NavigationTimeout += new Action<FormWebBrowserController.BrowserNavigationMonitor>(MyController_NavigationTimeout);
               WebBrowserController.NavigationError += new Action<System.Net.HttpStatusCode>(MyController_NavigationError);
               WebBrowserController.PageLoaded += new Action(MyController_PageLoaded);
               WebBrowserController.BeforeNavigateCallback = BeforeFormNavigate;
            }
            catch (Exception e)
            {
               System.Text.StringBuilder sb = new StringBuilder();
               sb.AppendLine("KioskViewActivated.Action - exception configuring the form.");
               sb.AppendLine(e.ToString());
               Log.LogErr(sb.ToString());
               // On a configuration failure the error is logged, HandlePrevious is called and
               // browsing never starts.
               HandlePrevious();
               return;
            }
            // StartBrowsing blocks in the modal wait dialog until it is removed, by a completed
            // navigation or an error or timeout handler.
            try { StartBrowsing(); }
            catch (Exception e)
            {
               System.Text.StringBuilder sb = new StringBuilder();
               sb.AppendLine("KioskViewActivated.Action - exception invoking StartBrowsing().");
               sb.AppendLine(e.ToString());
               Log.LogErr(sb.ToString());
               HandlePrevious();
            }
         }));
      }

      public virtual void KioskViewRemoved()
      {
         IsFormActive = false;
         // Assigning null runs RemoveBrowser through the Browser setter.
         Browser = null;
      }
      #endregion

      #region IKioskActionSettings Members
      public string ActionGraphicKey { get { return "ActionGraphicKey"; } }
      public string ActionTextKey { get { return "Common.Cancel"; } }
      public bool ActionVisible { get { return false; } }
      #endregion

      #region IKioskNavigationPanelSettings Members

      /// <summary>
      /// Button keys come from the base class; only visibility is changed, with Previous and Start
      /// Over both hidden.
      /// </summary>
      public override string PreviousBtnKey { get { return base.PreviousBtnKey; } }

      public override string PreviousTextKey { get { return base.PreviousTextKey; } }

      public override bool PreviousVisible { get { return false; } } // false works!!! Disabled is not good it will not turn back on

      public override string StartOverBtnKey { get { return base.StartOverBtnKey; } }

      public override string StartOverTextKey { get { return base.StartOverTextKey; } }

      public override bool StartOverVisible { get { return false; } }

      #endregion

      #endregion Methods
   }
}
