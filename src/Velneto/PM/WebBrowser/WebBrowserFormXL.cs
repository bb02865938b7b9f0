using Velneto.PM.GUIComponents;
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
    /// The web browser of the XL screens: WebBrowserForm's browser, keyboard toggle and zoom buttons on an XL kiosk
    /// form, the keyboard in its host panel at the bottom of the screen.
    /// </summary>
    public class WebBrowserFormXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IWebBrowserForm
    {
        private const int _BROWSER_DEFAULT_HEIGHT = 903;
        private ILoggingHelper _log;
        /// <summary>
        /// The model that manages the business code for this form.
        /// </summary>
        protected WebBrowserModel _model;
        protected BrowserPanel _browser;
        protected Panel _keyboardHost;
        protected KeyboardEmulatorXL _keyboard;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _keyboardToggle;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _keyboardToggleLabel;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _zoomIn;
        protected Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx _zoomOut;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _zoomLabel;
        private NumericKeyboard _keypad = null;

        public WebBrowserFormXL()
        {
            InitializeComponent();
            ButtonPlatformVisible = false;
        }

        public WebBrowserFormXL(ViewSettings settings)
            : base(settings)
        {
            InitializeComponent();
            ButtonPlatformVisible = false;
        }

        protected ILoggingHelper Log
        {
            get { return _log ?? (_log = new LoggingHelper("WebBrowserFormXL")); }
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

        public virtual void KioskViewActivated()
        {
            TaskWrapper.Run(_model.ViewActivated);
        }

        public void KioskViewReActivated()
        {
            _model.ViewReactived();
        }

        public void KioskViewSuspended()
        {
            _model.ViewSuspended();
        }

        public virtual void KioskViewRemoved()
        {
            _model.ViewRemoved();
        }

        public virtual string ActionGraphicKey
        {
            get { return "ActionGraphicKey"; }
        }

        public virtual string ActionTextKey
        {
            get { return "Common.Cancel"; }
        }

        public virtual bool ActionVisible
        {
            get { return false; }
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        protected virtual void _keyboardToggle_Click(object sender, EventArgs e)
        {
            _model.ShowKeyboard = !_model.ShowKeyboard;
        }

        /// <summary>
        /// The model signalled a property change.
        /// </summary>
        protected virtual void _model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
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

        protected virtual void _zoomIn_Click(object sender, EventArgs e)
        {
            _model.ScalePageUp();
        }

        protected virtual void _zoomOut_Click(object sender, EventArgs e)
        {
            _model.ScalePageDown();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_keypad != null && !_keypad.IsDisposed)
                {
                    _keypad.Dispose();
                    _keypad = null;
                }

                if (_model != null)
                {
                    _model.FormDisposing();
                    _model.PropertyChanged -= _model_PropertyChanged;
                    _model = null;
                }
            }

            base.Dispose(disposing);
        }

        protected virtual void ShowBrowser(bool show)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(ShowBrowser), new object[] { show });
                return;
            }

            if (_browser == null || _browser.IsDisposed)
            {
                return;
            }

            _browser.Visible = show;
        }

        private void InitializeComponent()
        {
            _keyboardToggle = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            _keyboardToggleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            _zoomIn = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            _zoomOut = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
            _zoomLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            _keyboardHost = new Panel();
            _keyboard = new KeyboardEmulatorXL();
            _browser = new BrowserPanel();
            ((ISupportInitialize)(this._keyboardToggle)).BeginInit();
            ((ISupportInitialize)(this._zoomIn)).BeginInit();
            ((ISupportInitialize)(this._zoomOut)).BeginInit();
            this._keyboardHost.SuspendLayout();
            this.SuspendLayout();
            // 
            // _keyboardToggle
            // 
            this._keyboardToggle.DatabaseKey = "TED.Button";
            this._keyboardToggle.IdentifierForControl = "WebApp.Host.ShowKeyboard";
            this._keyboardToggle.Location = new Point(1740, 422);
            this._keyboardToggle.Name = "_keyboardToggle";
            this._keyboardToggle.Size = new Size(128, 128);
            this._keyboardToggle.TabStop = false;
            this._keyboardToggle.Text = string.Empty;
            this._keyboardToggle.Visible = false;
            this._keyboardToggle.Click += new EventHandler(this._keyboardToggle_Click);
            // 
            // _keyboardToggleLabel
            // 
            this._keyboardToggleLabel.DatabaseKey = "WebApp.Host.ShowKeyboard";
            this._keyboardToggleLabel.Location = new Point(1668, 514);
            this._keyboardToggleLabel.Name = "_keyboardToggleLabel";
            this._keyboardToggleLabel.Size = new Size(242, 70);
            this._keyboardToggleLabel.TextColorKey = "Form.BigButtonLabel";
            this._keyboardToggleLabel.TextDatabaseKey = "WebApp.Host.ShowKeyboard";
            this._keyboardToggleLabel.Visible = false;
            // 
            // _zoomIn
            // 
            this._zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this._zoomIn.Location = new Point(1690, 620);
            this._zoomIn.Name = "_zoomIn";
            this._zoomIn.Size = new Size(100, 100);
            this._zoomIn.TabStop = false;
            this._zoomIn.Text = string.Empty;
            this._zoomIn.Visible = false;
            this._zoomIn.Click += new EventHandler(this._zoomIn_Click);
            // 
            // _zoomOut
            // 
            this._zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
            this._zoomOut.Location = new Point(1800, 620);
            this._zoomOut.Name = "_zoomOut";
            this._zoomOut.Size = new Size(100, 100);
            this._zoomOut.TabStop = false;
            this._zoomOut.Text = string.Empty;
            this._zoomOut.Visible = false;
            this._zoomOut.Click += new EventHandler(this._zoomOut_Click);
            // 
            // _zoomLabel
            // 
            this._zoomLabel.DatabaseKey = "WebApp.Host.Zoom";
            this._zoomLabel.Location = new Point(1690, 720);
            this._zoomLabel.Name = "_zoomLabel";
            this._zoomLabel.Size = new Size(210, 43);
            this._zoomLabel.TextColorKey = "Form.BigButtonLabel";
            this._zoomLabel.TextDatabaseKey = "WebApp.Host.Zoom";
            this._zoomLabel.Visible = false;
            // 
            // _keyboard
            // 
            this._keyboard.BackgroundDatabaseKey = "FormEditAddText.KeyboardBack";
            this._keyboard.IsReturnVisible = true;
            this._keyboard.Location = new Point(0, 0);
            this._keyboard.Name = "_keyboard";
            this._keyboard.Size = new Size(1880, 560);
            this._keyboard.TabStop = false;
            // 
            // _keyboardHost
            // 
            this._keyboardHost.Controls.Add(this._keyboard);
            this._keyboardHost.Location = new Point(20, 1080 - 560);
            this._keyboardHost.Name = "_keyboardHost";
            this._keyboardHost.Size = new Size(1880, 560);
            this._keyboardHost.Visible = false;
            // 
            // _browser
            // 
            this._browser.BackColor = Color.White;
            this._browser.Location = new Point(42, 133);
            this._browser.Name = "_browser";
            this._browser.Size = new Size(1628, _BROWSER_DEFAULT_HEIGHT);
            // 
            // WebBrowserFormXL
            // 
            this.ClientSize = new Size(1920, 1080);
            this.Controls.Add(this._keyboardHost);
            this.Controls.Add(this._browser);
            this.Controls.Add(this._zoomOut);
            this.Controls.Add(this._zoomIn);
            this.Controls.Add(this._zoomLabel);
            this.Controls.Add(this._keyboardToggleLabel);
            this.Controls.Add(this._keyboardToggle);
            this.MessageTextKey = "WebApp.Instructions";
            this.Name = "WebBrowserFormXL";
            this.Text = "WebApp";
            ((ISupportInitialize)(this._keyboardToggle)).EndInit();
            ((ISupportInitialize)(this._zoomIn)).EndInit();
            ((ISupportInitialize)(this._zoomOut)).EndInit();
            this._keyboardHost.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region IWebBrowserForm Members

        public bool IsUiThread { get { return !InvokeRequired; } }

        public IWebControl WebControl { get { return _browser; } }

        public void CloseDialog(object dialog)
        {
            Form form = dialog as Form;

            if (form == null)
            {
                throw new InvalidOperationException("The dialog is not a Form.");
            }

            if (InvokeRequired)
            {
                BeginInvoke(new Action<object>(CloseDialog), dialog);
                return;
            }

            form.Close();
        }

        public object CreateKioskMessageBox(int dialogId, Func<DialogProperties> getProperties)
        {
            if (InvokeRequired)
            {
                return InvokeOnUiThread<object>(new Func<int, Func<DialogProperties>, object>(CreateKioskMessageBox), dialogId, getProperties).Result;
            }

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
            return dialog;
        }

        /// <summary>
        /// Hides the keyboard's host; the browser takes its full height again.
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

            _keyboardHost.Visible = false;
            _browser.Size = new Size(_browser.Size.Width, _BROWSER_DEFAULT_HEIGHT);
        }

        public void HideWebControl()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(HideWebControl));
                return;
            }

            _browser.Visible = false;
        }

        public Task InvokeOnUiThread(Delegate method, params object[] args)
        {
            return new TaskFactory().FromAsync(BeginInvoke(method, args), (ar) => { EndInvoke(ar); });
        }

        public Task<T> InvokeOnUiThread<T>(Delegate method, params object[] args)
        {
            return new TaskFactory<T>().FromAsync(BeginInvoke(method, args), (ar) => { return (T)EndInvoke(ar); });
        }

        public string NumericKeypadShown(bool isShown, string titleDatabaseKey = null, bool isPassword = false)
        {
            if (_keypad != null)
            {
                _keypad.Close();
                _keypad = null;
            }

            if (!isShown)
            {
                return null;
            }

            using (var keypad = _keypad = new NumericKeyboard())
            {
                keypad.SetPasswordMode(isPassword);
                keypad.TitleDatabaseKey = titleDatabaseKey;
                keypad.StartPosition = FormStartPosition.CenterParent;
                keypad.ShowDialog(this);
                _keypad = null;
                return keypad.DialogResult == DialogResult.Cancel ? null : keypad.GetPlainText();
            }
        }

        /// <summary>
        /// Shows the keyboard's host at the bottom of the screen; the browser ends above it.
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

            _keyboardHost.Visible = true;
            _keyboardHost.BringToFront();
            _browser.Size = new Size(_browser.Size.Width, _keyboardHost.Top - _browser.Top);
            _browser.Focus();
        }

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
                return InvokeOnUiThread<int>(new Func<object, int>(ShowKioskMessageBox), dialog).Result;
            }

            box.ShowDialog(this);
            return box.ButtonPressed;
        }

        public virtual void UpdateKioskMessageBox(object dialog, int dialogId, Func<DialogProperties> getProperties)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, int, Func<DialogProperties>>(UpdateKioskMessageBox), dialog, dialogId, getProperties);
                return;
            }
            KioskMessageBox box = dialog as KioskMessageBox;
            var properties = getProperties();

            if (box == null || properties == null || dialogId != properties.DialogID)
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
