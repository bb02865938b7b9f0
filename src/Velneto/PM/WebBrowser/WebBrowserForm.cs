using Velneto.RetailPlatform.Chromium;
using Velneto.RetailPlatform.Chromium.Winform;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.WebBrowser
{
    /// <summary>
    /// A web browser wrapped in a KioskFormBase.
    /// </summary>
    public class WebBrowserForm : KioskFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IWebBrowserForm
    {
        private const int _BROWSER_DEFAULT_HEIGHT = 692;
        private const int _KEYBOARD_SLIDING_INTERVAL = 17;
        private const int _MAX_KEYBOARD_CHANGE = 50;
        private const double _KEYBOARD_ACCELERATION_ZONES = 0.2f;
        private const int _SCROLL_UP_TOP_LOCATION = 700;
        private const int _SCROLL_UP_TOP_LOCATION_KEYBOARD_SHOWN = 373;
        /// <summary>
        /// The keyboard for the form.
        /// </summary>
        protected KeyboardEmulator _keyboard;
        private ILoggingHelper _log;
        private Timer _keyboardTimer;
        /// <summary>
        /// The model that manages the business code for this form.
        /// </summary>
        protected WebBrowserModel _model;
        private IContainer components;
        protected BrowserPanel _browser;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _keyboardToggle;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _keyboardToggleLabel;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _zoomIn;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _zoomOut;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _zoomLabel;
        private NumericKeyboard _keypad = null;

        /// <summary>
        /// Have WinForm Designer render and initialize this object.
        /// </summary>
        public WebBrowserForm()
        {
            InitializeComponent();

            // hide platform button
            ButtonPlatformVisible = false;
        }

        /// <summary>
        /// Preferred constructor for MainController.
        /// </summary>
        /// <param name="settings">View settings.</param>
        public WebBrowserForm(ViewSettings settings)
            : base(settings)
        {
            InitializeComponent();

            // hide platform button
            ButtonPlatformVisible = false;
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public override ViewChange InitializeKioskFormView()
        {
            if (_model == null)
            {
                _model = new WebBrowserModel(this, Controller as IWebBrowserController);
                _model.PropertyChanged += _model_PropertyChanged;
            }

            return _model.ViewInitializing();
        }

        /// <inheritdoc />
        public virtual void KioskViewActivated()
        {
            Log.LogDebug("KioskViewActivated");
            TaskWrapper.Run(_model.ViewActivated);
        }

        /// <inheritdoc/>
        public void KioskViewReActivated()
        {
            Log.LogDebug("KioskViewReActivated");
            _model.ViewReactived();
        }

        /// <inheritdoc/>
        public void KioskViewSuspended()
        {
            Log.LogDebug("KioskViewSuspended");
            _model.ViewSuspended();
        }

        /// <inheritdoc/>
        public virtual void KioskViewRemoved()
        {
            Log.LogDebug("KioskViewRemoved");
            _keyboard.Top = Height;
            PostKeyboardDisplayUpdate();
            _model.ViewRemoved();
        }

        /// <summary>
        /// Hide the action button by default.
        /// </summary>
        public virtual string ActionGraphicKey
        {
            get { return "ActionGraphicKey"; }
        }

        /// <summary>
        /// Hide the action button by default.
        /// </summary>
        public virtual string ActionTextKey
        {
            get { return "Common.Cancel"; }
        }

        /// <summary>
        /// Hide the action button by default.
        /// </summary>
        public virtual bool ActionVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override string PreviousBtnKey
        {
            get { return base.PreviousBtnKey; }
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override string PreviousTextKey
        {
            get { return base.PreviousTextKey; }
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override string StartOverBtnKey
        {
            get { return base.StartOverBtnKey; }
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override string StartOverTextKey
        {
            get { return base.StartOverTextKey; }
        }

        /// <summary>
        /// Overriden to hide the button.
        /// </summary>
        public override bool StartOverVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Lazy-load the logger.
        /// </summary>
        protected ILoggingHelper Log
        {
            get { return _log ?? (_log = new LoggingHelper(LoggingSource)); }
        }

        /// <summary>
        /// The source-value to use for log messages.
        /// </summary>
        protected virtual string LoggingSource
        {
            get { return "WebBrowserForm"; }
        }

        /// <summary>
        /// How many milliseconds to wait between timer ticks to slide the keyboard.
        /// </summary>
        protected virtual int KeyboardSlidingInterval
        {
            get { return _KEYBOARD_SLIDING_INTERVAL; }
        }

        /// <summary>
        /// The maximum amount of pixels up or down the keyboard should change when seeking to show/hide.
        /// </summary>
        protected virtual int KeyboardMaxChange
        {
            get { return _MAX_KEYBOARD_CHANGE; }
        }

        /// <summary>
        /// What part of the keyboard's height should be in the acceleration regin
        /// </summary>
        protected virtual double KeyboardAccelerationZones
        {
            get { return _KEYBOARD_ACCELERATION_ZONES; }
        }

        /// <summary>
        /// When the browser control's scroll location hits exactly this location the scroll location will be reset
        /// to zero to effectively "Scroll Up"
        /// </summary>
        protected virtual int ScrollUpTopLocation
        {
            get { return _SCROLL_UP_TOP_LOCATION; }
        }

        /// <summary>
        /// Same as ScollUpTopLocation but when the keyboard is visible.
        /// </summary>
        protected virtual int ScrollUpTopLocationKeyboardShown
        {
            get { return _SCROLL_UP_TOP_LOCATION_KEYBOARD_SHOWN; }
        }

        /// <summary>
        /// handler for keyboardToggle.Click event.
        /// </summary>
        protected virtual void _keyboardToggle_Click(object sender, EventArgs e)
        {
            _model.ShowKeyboard = !_model.ShowKeyboard;
        }

        /// <summary>
        /// The model signalled a property change.
        /// </summary>
        protected virtual void _model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = e.PropertyName;

            switch (propertyName)
            {
                case "ShowBrowser":
                    ShowBrowser(_model.ShowBrowser);
                    break;
                case "ShowKeyboard":
                    if (_model.ShowKeyboard)
                    {
                        ShowKeyboard();
                    }
                    else
                    {
                        HideKeyboard();
                    }
                    _keyboardToggleLabel.TextDatabaseKey = _model.ShowKeyboard ?
                    "WebApp.Host.HideKeyboard" : "WebApp.Host.ShowKeyboard";
                    break;
            }
        }

        /// <summary>
        /// Handler for _zoomIn.Click event.
        /// </summary>
        protected virtual void _zoomIn_Click(object sender, EventArgs e)
        {
            _model.ScalePageUp();
        }


        /// <summary>
        /// Handler for _zoomOut.Click event.
        /// </summary>
        protected virtual void _zoomOut_Click(object sender, EventArgs e)
        {
            _model.ScalePageDown();
        }

        /// <summary>
        /// Clean up resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.LogDebug("Dispose");

                if (_keyboardTimer != null)
                {
                    _keyboardTimer.Stop();
                    _keyboardTimer.Tick -= _keyboardTimer_Tick;
                    _keyboardTimer = null;
                }

                if (_keypad != null && !_keypad.IsDisposed)
                {
                    _keypad.Dispose();
                    _keypad = null;
                }

                if (_browser != null && !_browser.IsDisposed)
                {
                    _browser.Dispose();
                }

                if (_model != null)
                {
                    _model.FormDisposing();
                    _model.PropertyChanged -= _model_PropertyChanged;
                    _model = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the form's browser control to show or hide. It expects to be called on the UI thread but will accept calls from
        /// other threads and Invoke itself to the UI thread to perform the work.
        /// </summary>
        /// <param name="show">If true the control will be shown which sets it's Visible to true, if false it will be hidden.</param>
        protected virtual void ShowBrowser(bool show)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(ShowBrowser), new object[] { show });
                return;
            }

            if (_browser == null)
            {
                return;
            }

            if (_browser.IsDisposed)
            {
                return;
            }

            if (!show)
            {
                _browser.Hide();
            }
            else
            {
                _browser.Show();
            }
        }

        /// <summary>
        /// Mimics keyboard control's show/hide approach to slide the keyboard in place
        /// starts a timer to do the work and waits for the timer ticks
        /// </summary>
        private void ShowHideKeyboard()
        {
            if (_keyboardTimer != null)
            {
                return;
            }

            _keyboardTimer = new Timer();
            _keyboardTimer.Interval = KeyboardSlidingInterval;
            _keyboardTimer.Tick += _keyboardTimer_Tick;
            _keyboardTimer.Start();
        }

        /// <summary>
        /// Implements the acceleration keyboard show/hide approach
        /// </summary>
        /// <param name="keyboardHeight">Current keyboard height</param>
        /// <param name="keyboardHeightVisible">the part of the keyboard that is visible now</param>
        /// <param name="lowerChangeRegionTop">start of the acceleration region from below</param>
        /// <param name="upperChangeRegionBottom">end of the decceleration region from above</param>
        /// <param name="maxChange">the maximum change appliable each step</param>
        /// <param name="isMovingUp">true if changed is to be upwards (negative change)</param>
        /// <returns></returns>
        private int AccelerationChange(int keyboardHeight, int keyboardHeightVisible,
            int lowerChangeRegionTop, int upperChangeRegionBottom, int maxChange, bool isMovingUp)
        {
            if (lowerChangeRegionTop <= keyboardHeightVisible && keyboardHeightVisible <= upperChangeRegionBottom)
            {
                //this can be a jerk if we jump the boundry slightly, that change is acceptable though.
                if (keyboardHeightVisible + maxChange <= upperChangeRegionBottom)
                {
                    return isMovingUp ? maxChange * -1 : maxChange;
                }
                if (keyboardHeightVisible - maxChange <= lowerChangeRegionTop)
                {
                    return isMovingUp ? maxChange * -1 : maxChange;
                }
            }

            int change = 1;
            double coeff = 1;

            if ((isMovingUp && keyboardHeightVisible < lowerChangeRegionTop)
                || (!isMovingUp && keyboardHeightVisible - maxChange < lowerChangeRegionTop))
            {
                int accelerationZoneWidth = isMovingUp ? lowerChangeRegionTop
                    : (keyboardHeightVisible < lowerChangeRegionTop)
                    ? lowerChangeRegionTop
                    : keyboardHeightVisible + 1;

                coeff = (double)keyboardHeightVisible / accelerationZoneWidth;
            }
            else
            {
                int decelRegionTop = (upperChangeRegionBottom < keyboardHeightVisible)
                    ? upperChangeRegionBottom
                    : keyboardHeightVisible - 1;

                double decelerationZoneWidth = keyboardHeight - decelRegionTop;
                coeff = (keyboardHeight - keyboardHeightVisible) / decelerationZoneWidth;
            }

            change = (int)System.Math.Round(coeff * maxChange, MidpointRounding.AwayFromZero);
            change = 0 < change ? change : 1;
            return isMovingUp ? change * -1 : change; ;
        }

        /// <summary>
        /// A common function to invoke upon completion of a transition (possibly show or hide) of the keyboard.
        /// </summary>
        private void PostKeyboardDisplayUpdate()
        {
            var y = _keyboard.Location.Y;
            var browserControl = _browser ;

            if (_model.ShowKeyboard)
            {
                var newHeight = y - browserControl.Location.Y;
                browserControl.Size = new Size(browserControl.Size.Width, newHeight);
            }

            browserControl.Focus();
        }

        private void _keyboardTimer_Tick(object sender, EventArgs e)
        {
            var keyboardUpperLimit = -1;
            var stop = false;

            //try and move it
            try
            {
                var accelerationZone = (int)System.Math.Round(
                    _keyboard.Height * KeyboardAccelerationZones, MidpointRounding.AwayFromZero);

                keyboardUpperLimit = _keyboard.Parent.Height - _keyboard.Height;

                int originalTop = _keyboard.Location.Y;

                int localChange = AccelerationChange(_keyboard.Height,
                    _keyboard.Parent.Height - _keyboard.Location.Y,
                    accelerationZone, _keyboard.Height - accelerationZone,
                     KeyboardMaxChange, _model.ShowKeyboard);

                var top = originalTop + localChange;

                // limit top so it can say in it's general box
                top = !_model.ShowKeyboard
                ? (keyboardUpperLimit <= top ? top : keyboardUpperLimit)
                : (top <= _keyboard.Parent.Height ? top : _keyboard.Parent.Height);

                _keyboard.Location = new Point(_keyboard.Location.X, top);
            }
            catch
            {
                stop = true;
            }

            try
            {
                //if it puts it off screen or at the far end of the screen, stop the
                //movement and call the show
                if (_keyboard.Location.Y <= keyboardUpperLimit || _keyboard.Parent.Height <= _keyboard.Location.Y)
                {
                    stop = true;

                    PostKeyboardDisplayUpdate();
                }
            }
            catch
            {
                stop = true;
            }
            finally
            {
                if (stop && _keyboardTimer != null)
                {
                    _keyboardTimer.Stop();
                    _keyboardTimer.Tick -= _keyboardTimer_Tick;
                    _keyboardTimer = null;
                }
            }
        }//keyboardTimer_Tick

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _keyboardToggle = new RetailPlatform.Gui.WinForm.MockImageButtonEx();
            _keyboardToggleLabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
            _zoomIn = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            _zoomOut = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            _zoomLabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
            _keyboard = new Velneto.PM.Views.Keyboards.KeyboardEmulator();
            _browser = new Velneto.RetailPlatform.Chromium.Winform.BrowserPanel();
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).BeginInit();
            this.SuspendLayout();
            // 
            // _keyboardToggle
            // 
            this._keyboardToggle.DatabaseKey = "TED.Button";
            this._keyboardToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNoEditTextButton;
            this._keyboardToggle.Hilighted = false;
            this._keyboardToggle.IdentifierForControl = "WebApp.Host.ShowKeyboard";
            this._keyboardToggle.Location = new System.Drawing.Point(832, 237);
            this._keyboardToggle.Name = "_keyboardToggle";
            this._keyboardToggle.SecureLogging = false;
            this._keyboardToggle.Size = new System.Drawing.Size(79, 79);
            this._keyboardToggle.StaticContentControl = false;
            this._keyboardToggle.TabIndex = 11;
            this._keyboardToggle.TabStop = false;
            this._keyboardToggle.Text = null;
            this._keyboardToggle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._keyboardToggle.TextAlignLocked = false;
            this._keyboardToggle.TextColorKey = "Form.BigButtonLabel";
            this._keyboardToggle.TextDatabaseKey = null;
            this._keyboardToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNoEditTextButton;
            this._keyboardToggle.TextMargin = 0;
            this._keyboardToggle.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this._keyboardToggle.TextOpacity = 255;
            this._keyboardToggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this._keyboardToggle.TextUseParentText = false;
            this._keyboardToggle.Trimming = System.Drawing.StringTrimming.Word;
            this._keyboardToggle.Visible = false;
            this._keyboardToggle.Click += new System.EventHandler(this._keyboardToggle_Click);
            // 
            // _keyboardToggleLabel
            // 
            this._keyboardToggleLabel.DatabaseKey = "WebApp.Host.ShowKeyboard";
            this._keyboardToggleLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._keyboardToggleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNoEditText;
            this._keyboardToggleLabel.ForeColor = System.Drawing.Color.White;
            this._keyboardToggleLabel.IdentifierForControl = null;
            this._keyboardToggleLabel.Location = new System.Drawing.Point(832, 315);
            this._keyboardToggleLabel.Name = "_keyboardToggleLabel";
            this._keyboardToggleLabel.Size = new System.Drawing.Size(79, 70);
            this._keyboardToggleLabel.StaticContentControl = true;
            this._keyboardToggleLabel.TabIndex = 15;
            this._keyboardToggleLabel.Text = "label";
            this._keyboardToggleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._keyboardToggleLabel.TextAlignLocked = false;
            this._keyboardToggleLabel.TextColorKey = "Form.BigButtonLabel";
            this._keyboardToggleLabel.TextDatabaseKey = "WebApp.Host.ShowKeyboard";
            this._keyboardToggleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNoEditText;
            this._keyboardToggleLabel.TextMargin = 0;
            this._keyboardToggleLabel.TextOpacity = 255;
            this._keyboardToggleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._keyboardToggleLabel.TextUseParentText = true;
            this._keyboardToggleLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._keyboardToggleLabel.Visible = false;
            // 
            // _zoomIn
            // 
            this._zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this._zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormEditZoomCropText;
            this._zoomIn.Hilighted = false;
            this._zoomIn.IdentifierForControl = null;
            this._zoomIn.Location = new System.Drawing.Point(832, 381);
            this._zoomIn.Name = "_zoomIn";
            this._zoomIn.SecureLogging = false;
            this._zoomIn.Size = new System.Drawing.Size(79, 79);
            this._zoomIn.StaticContentControl = true;
            this._zoomIn.TabIndex = 8;
            this._zoomIn.TabStop = false;
            this._zoomIn.Text = null;
            this._zoomIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._zoomIn.TextAlignLocked = false;
            this._zoomIn.TextColorKey = null;
            this._zoomIn.TextDatabaseKey = null;
            this._zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormEditZoomCropText;
            this._zoomIn.TextMargin = 0;
            this._zoomIn.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this._zoomIn.TextOpacity = 255;
            this._zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._zoomIn.TextUseParentText = false;
            this._zoomIn.Trimming = System.Drawing.StringTrimming.Word;
            this._zoomIn.Visible = false;
            this._zoomIn.Click += new System.EventHandler(this._zoomIn_Click);
            // 
            // _zoomOut
            // 
            this._zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
            this._zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormEditZoomCropText;
            this._zoomOut.Hilighted = false;
            this._zoomOut.IdentifierForControl = null;
            this._zoomOut.Location = new System.Drawing.Point(911, 381);
            this._zoomOut.Name = "_zoomOut";
            this._zoomOut.SecureLogging = false;
            this._zoomOut.Size = new System.Drawing.Size(79, 79);
            this._zoomOut.StaticContentControl = true;
            this._zoomOut.TabIndex = 9;
            this._zoomOut.TabStop = false;
            this._zoomOut.Text = null;
            this._zoomOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._zoomOut.TextAlignLocked = false;
            this._zoomOut.TextColorKey = null;
            this._zoomOut.TextDatabaseKey = null;
            this._zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormEditZoomCropText;
            this._zoomOut.TextMargin = 0;
            this._zoomOut.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this._zoomOut.TextOpacity = 255;
            this._zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this._zoomOut.TextUseParentText = false;
            this._zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this._zoomOut.Visible = false;
            this._zoomOut.Click += new System.EventHandler(this._zoomOut_Click);
            // 
            // _zoomLabel
            // 
            this._zoomLabel.DatabaseKey = "WebApp.Host.Zoom";
            this._zoomLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._zoomLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNoEditText;
            this._zoomLabel.ForeColor = System.Drawing.Color.White;
            this._zoomLabel.IdentifierForControl = null;
            this._zoomLabel.Location = new System.Drawing.Point(832, 460);
            this._zoomLabel.Name = "_zoomLabel";
            this._zoomLabel.Size = new System.Drawing.Size(158, 43);
            this._zoomLabel.StaticContentControl = true;
            this._zoomLabel.TabIndex = 16;
            this._zoomLabel.Text = "label";
            this._zoomLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._zoomLabel.TextAlignLocked = false;
            this._zoomLabel.TextColorKey = "Form.BigButtonLabel";
            this._zoomLabel.TextDatabaseKey = "WebApp.Host.Zoom";
            this._zoomLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNoEditText;
            this._zoomLabel.TextMargin = 0;
            this._zoomLabel.TextOpacity = 255;
            this._zoomLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._zoomLabel.TextUseParentText = true;
            this._zoomLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._zoomLabel.Visible = false;
            // 
            // _keyboard
            // 
            this._keyboard.BackgroundDatabaseKey = "FormEditAddText.KeyboardBack";
            this._keyboard.IsReturnVisible = true;
            this._keyboard.Location = new System.Drawing.Point(0, 768);
            this._keyboard.Name = "_keyboard";
            this._keyboard.SecureLogging = false;
            this._keyboard.Size = new System.Drawing.Size(1024, 355);
            this._keyboard.TabIndex = 9;
            this._keyboard.TabSpaceOverride = false;
            this._keyboard.TabStop = false;
            // 
            // _browser
            // 
            this._browser.BackColor = System.Drawing.Color.Transparent;
            this._browser.Location = new System.Drawing.Point(0, 79);
            this._browser.Name = "_browser";
            this._browser.Size = new System.Drawing.Size(1024, 689);
            this._browser.TabIndex = 0;
            // 
            // WebBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._keyboard);
            this.Controls.Add(this._browser);
            this.Controls.Add(this._zoomOut);
            this.Controls.Add(this._zoomIn);
            this.Controls.Add(this._zoomLabel);
            this.Controls.Add(this._keyboardToggleLabel);
            this.Controls.Add(this._keyboardToggle);
            this.MessageTextKey = "WebApp.Instructions";
            this.Name = "WebBrowserForm";
            this.Text = "WebApp";
            this.Controls.SetChildIndex(this._keyboardToggle, 0);
            this.Controls.SetChildIndex(this._keyboardToggleLabel, 0);
            this.Controls.SetChildIndex(this._zoomLabel, 0);
            this.Controls.SetChildIndex(this._zoomIn, 0);
            this.Controls.SetChildIndex(this._zoomOut, 0);
            this.Controls.SetChildIndex(this._browser, 0);
            this.Controls.SetChildIndex(this._keyboard, 0);
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).EndInit();
            this.ResumeLayout(false);

        }

        #region IWebBrowserForm Members

        /// <summary>
        /// Always returns true if called on the main UI thread for this form.
        /// </summary>
        public bool IsUiThread { get { return !InvokeRequired; } }

        /// <summary>
        /// While no-longer in use by other model classes, may still be used internally.
        /// 
        /// Returns the form's WebControl.
        /// </summary>
        public IWebControl WebControl { get { return _browser; } }

        /// <summary>
        /// Closes the supplied dialog.
        /// </summary>
        public void CloseDialog(object dialog)
        {
            Form form = dialog as Form;

            if (form == null)
            {
                throw new InvalidOperationException("The dialog is not a Form.");
            }

            if (InvokeRequired)
            {
                this.InvokeOnUiThread(new Action<object>(CloseDialog), dialog).ContinueWith((task) => { });
                return;
            }

            while (!form.IsHandleCreated)
            {
                Log.LogDebug("CloseDialog - the form's handle hasn't been created yet. Process events and check again.");
                Application.DoEvents();
            }

            // Close the form.
            form.Close();
        }

        /// <summary>
        /// Creates the kiosk message box.
        /// </summary>
        public object CreateKioskMessageBox(int dialogId, Func<DialogProperties> getProperties)
        {
            if (InvokeRequired)
            {
                return this.InvokeOnUiThread<object>(new Func<int, Func<DialogProperties>, object>(CreateKioskMessageBox), dialogId, getProperties).Result;
            }

            Log.LogDebug("CreateKioskMessageBox - enter.");

            var properties = getProperties();

            if (properties == null || dialogId != properties.DialogID)
            {
                return null;
            }

            var dialog = new KioskMessageBox();
            dialog.ButtonDatabaseKeys = properties.CsvButtonGraphicKeys;
            dialog.LabelDatabaseKeys = properties.CsvButtonTextKeys;
            dialog.MessageDatabaseKey = properties.MessageTextKey;
            dialog.MessageText = properties.MessageText;
            dialog.ButtonPressed = -1;
            Log.LogDebug("CreateKioskMessageBox - return.");
            return dialog;
        }

        /// <summary>
        /// Hide the keyboard.
        /// </summary>
        public void HideKeyboard()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(HideKeyboard));
                return;
            }

            if (_model.ShowKeyboard)
            {
                return;
            }

            if ((_keyboardTimer != null) && (_model.ShowKeyboard == false))
            {
                //we're already into the hiding it, where timer is on, and it
                //has been just set to not want to go there...
                return;
            }

            _browser.Size = new Size(_browser.Size.Width, _BROWSER_DEFAULT_HEIGHT);
            ShowHideKeyboard();
        }

        /// <summary>
        /// Hides the WebControl, but if called on a non-UI thread, the caller must then wait until
        /// the transition Contents_Changing or Contents_Changed (or Contents_Changed_Failed) event
        /// fires, as it's posted to the message pump.
        /// </summary>
        public void HideWebControl()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(HideWebControl));
                return;
            }

            _browser.Visible = false;
        }

        /// <summary>
        /// Invokes the requested method on the UI thread, in a fire-and-forget manner.
        /// </summary>
        public Task InvokeOnUiThread(Delegate method, params object[] args)
        {
            return new TaskFactory().FromAsync(
                BeginInvoke(method, args),
                (ar) =>
                {
                    return EndInvoke(ar);
                });
        }

        /// <summary>
        /// Invokes the given method on the UI thread and returns the return type as T.
        /// </summary>
        public Task<T> InvokeOnUiThread<T>(Delegate method, params object[] args)
        {
            return new TaskFactory<T>().FromAsync(
                BeginInvoke(method, args),
                (ar) =>
                {
                    return (T)EndInvoke(ar);
                });
        }

        /// <summary>
        /// Shows/Hide the popup numeric keypad.
        /// </summary>
        public string NumericKeypadShown(bool isShown, string titleDatabaseKey = null, bool isPassword = false)
        {
            string text = null;

            if (isShown == true)
            {
                if (_keypad != null)
                {
                    _keypad.Close();
                }

                _keypad = null;

                using (var keypad = _keypad = new NumericKeyboard())
                {
                    _keypad.SetPasswordMode(isPassword);
                    _keypad.TitleDatabaseKey = titleDatabaseKey;
                    _keypad.StartPosition = FormStartPosition.CenterParent;
                    _keypad.ShowDialog(this); /* put the key pad in the middle of window */


                    if (_keypad.DialogResult == DialogResult.Cancel)
                    {
                        return null;
                    }

                    text = _keypad.GetPlainText();
                }

                _keypad = null;
            }
            else
            {
                if (_keypad != null)
                {
                    _keypad.Close();

                    if (!_keypad.IsDisposed)
                    {
                        _keypad.Dispose();
                    }

                    _keypad = null;
                }
            }

            return text;
        }

        /// <summary>
        /// Show the keyboard.
        /// </summary>
        public void ShowKeyboard()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ShowKeyboard));
                return;
            }

            if (!_model.ShowKeyboard)
            {
                return;
            }

            if ((_keyboardTimer != null) && (_model.ShowKeyboard))
            {
                //we're already into the showing, where timer is on, and it
                //has been just set to not want to go there...
                return;
            }

            ShowHideKeyboard();
        }

        /// <summary>
        /// Shows a dialog on the UI thread and blocks until the result is available.
        /// </summary>
        public int ShowKioskMessageBox(object dialog)
        {
            KioskMessageBox box = dialog as KioskMessageBox;

            if (box == null)
            {
                throw new InvalidOperationException("The dialog is not a KioskMessageBox.");
            }

            if (box.IsDisposed)
            {
                return -1;
            }

            if (InvokeRequired)
            {
                var result = InvokeOnUiThread<int>(new Func<object, int>(ShowKioskMessageBox), dialog);
                return result.Result;
            }

            Log.LogDebug("ShowKioskMessageBox - enter.");
            box.ShowDialog(this);
            Log.LogDebug("ShowKioskMessageBox - return.");
            return box.ButtonPressed;
        }

        /// <summary>
        /// Updates the message box.
        /// </summary>
        public void UpdateKioskMessageBox(object dialog, int dialogId, Func<DialogProperties> getProperties)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, int, Func<DialogProperties>>(UpdateKioskMessageBox), dialog, dialogId, getProperties);
                return;
            }

            KioskMessageBox box = dialog as KioskMessageBox;

            if (box == null)
            {
                return;
            }

            var properties = getProperties();

            if (properties == null || dialogId != properties.DialogID)
            {
                return;
            }

            box.ButtonDatabaseKeys = properties.CsvButtonGraphicKeys;
            box.LabelDatabaseKeys = properties.CsvButtonTextKeys;
            box.MessageText = properties.MessageText;
            box.MessageDatabaseKey = properties.MessageTextKey;
            box.UpdateButtonsAndLabels();
        }

        #endregion
    }
}
