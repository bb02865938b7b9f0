/*
 * Hosts a keyboard control as an embedded, borderless child form and turns its keystrokes, and
 * clicks on the form's own cursor, accept and more-choices buttons, into the public key, string
 * and IME events. The constructor builds the designer buttons first, then adds the keyboard
 * control at the front of the child order, then moves the buttons and brings them back in front of
 * it, and finally syncs IME button visibility. KeyboardKeystroke is the central dispatcher: the
 * keyboard's Keystroke event and the accept button both route through it. Dispose detaches the
 * Keystroke handler. Events with no subscriber are dropped silently.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using WindowsInput.Native;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormKeyboard : Form
    {
        #region Variables
        private readonly LoggingHelper _logger = new LoggingHelper("FormKeyboard");
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Obtained from KeyboardControlHelperXL in the constructor and cast to Control when added,
        /// so the returned object must also be a Control or the cast throws.
        /// </summary>
        protected IKeyboardControl _keyboard;
        #endregion

        #region Keyboard Events
        public event ProcessKeyboardKeyHandler ProcessKeyboardKey;
        public event ProcessKeyboardStringHandler ProcessKeyboardString;
        public event UpdateIMEHandler UpdateIME;
        public event UpdateIMESuggestedTextHandler UpdateIMESuggestedText;
        #endregion

        public FormKeyboard()
        {
            // Must run first, because the button fields used below are created here.
            InitializeComponent();
            _keyboard = KeyboardControlHelperXL.GetKeyboardControl();
            ((Control)_keyboard).Location = new Point(0, 0);
            _keyboard.ShiftKeysLeft();

            // A non-top-level form can be added as a child control of another container.
            TopLevel = false;
            // Passes the value CapslockUpper has during construction, which is still false; later
            // assignments to the property are not forwarded by this class.
            _keyboard.setCapslockToUpper(CapslockUpper);

            _keyboard.Keystroke += KeyboardKeystroke;

            Controls.Add((Control)_keyboard);
            // Index 0 is the front of the z-order, which would cover the buttons until
            // BringForwardCursorButtons re-fronts them on the next line.
            Controls.SetChildIndex((Control)_keyboard, 0);

            BringForwardCursorButtons();
            ConfigureIMEControls();
        }
        #region Properties

        /// <summary>
        /// Delegates to the keyboard control, which also supplies the control passed to UpdateIME.
        /// </summary>
        public Control FocusControl
        {
            get { return this._keyboard.FocusControl; }
            set { this._keyboard.FocusControl = value; }
        }

        public bool IsRightToLeft
        {
            get
            {
                return _keyboard.RightToLeft == RightToLeft.Yes;
            }
        }

        public virtual void CompleteTextProcessing()
        {
            this._keyboard.CompleteTextProcessing();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (this._keyboard != null)
                {
                    this._keyboard.Keystroke -= KeyboardKeystroke;
                }
            }

            base.Dispose(disposing);
        }

        public bool CapslockUpper { get; set; }
        #region Methods

        #region form events

        #region cursor buttons
        /// <summary>
        /// Positions the cursor and IME buttons and brings them to the front. Their z-order
        /// is not updated on enablement list changes, so they would otherwise stay in the background.
        /// </summary>
        protected virtual void BringForwardCursorButtons()
        {
            // Shifts the buttons left from their designer layout; for example the up button lands
            // at x = 1606 - 281 = 1325, and the right button at 1371, whose 87-pixel width ends at
            // 1458, inside the 1468-wide client area.
            const int cMargin = 281;

            // set cursor button locations
            cursorUpButton.Location = new Point(1606 - cMargin, 183);
            cursorDownButton.Location = new Point(1606 - cMargin, 357);
            cursorLeftButton.Location = new Point(1566 - cMargin, 270);
            cursorRightButton.Location = new Point(1652 - cMargin, 270);

            keyEnterAccept.Location = new Point(1567 - cMargin, 75);
            keyMoreChoices.Location = new Point(1567 - cMargin, 13);

            // bring cursor buttons to the front so that they will not be covered by the text box
            cursorUpButton.BringToFront();
            cursorDownButton.BringToFront();
            cursorLeftButton.BringToFront();
            cursorRightButton.BringToFront();
            keyMoreChoices.BringToFront();
            keyEnterAccept.BringToFront();
        }
        #endregion


        #region Keyboard key events

        private void KeyEnterAccept_Click(object sender, EventArgs e)
        {
            // Raises IMEChangedText first so UpdateIME runs against the focused control before the
            // carriage return is sent; for Korean only that IME update happens.
            KeyboardKeystroke(this, KeyboardControlEventType.IMEChangedText, "");
            if (Velneto.RetailPlatform.Media.Languages.Current != "Korean")
            {
                ProcessKeyboardString?.Invoke("\r");
            }
        }

        private void KeyMoreChoices_Click(object sender, EventArgs e)
        {
            // Simplified Chinese candidate lists are stepped with RIGHT, every other language with
            // DOWN.
            if (Velneto.RetailPlatform.Media.Languages.Current == "Chinese - Simplified")
            {
                ProcessKeyboardKey?.Invoke(VirtualKeyCode.RIGHT);
            }
            else
            {
                ProcessKeyboardKey?.Invoke(VirtualKeyCode.DOWN);
            }
        }

        /// <summary>
        /// Keystroke event that comes from the keyboard control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventType"></param>
        /// <param name="data"></param>
        public virtual void KeyboardKeystroke(object sender, KeyboardControlEventType eventType, string data)
        {
            // Each forwarding case catches and logs exceptions thrown by subscribers, so they do
            // not propagate back to the keyboard control; only an unrecognised event type throws
            // to the caller.
            switch (eventType)
            {
                case KeyboardControlEventType.RepeatObtainIMESuggestedText:
                    UpdateIMESuggestedText?.Invoke();

                    break;

                case KeyboardControlEventType.IMEConfigurationChanged:
                    ConfigureIMEControls();

                    break;

                case KeyboardControlEventType.IMEChangedText:
                    try
                    {
                        this.Focus();//need to refocus on main child form, otherwise the IME native window handle
                        //lookup returns this keyboard form
                        UpdateIME?.Invoke(FocusControl);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormKeyboard: case KeyboardControlEventType.IMEChangedText" + ex.Message + ex.StackTrace);
                    }
                    break;


                case KeyboardControlEventType.Backspace:
                    try
                    {
                        ProcessKeyboardKey?.Invoke(VirtualKeyCode.BACK);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormKeyboard: case KeyboardControlEventType.Backspace" + ex.Message + ex.StackTrace);
                    }
                    break;

                // These three types forward the data string unchanged as typed text.
                case KeyboardControlEventType.IMEAccepted:
                case KeyboardControlEventType.IMEMoreChoices:
                case KeyboardControlEventType.Key:
                    try
                    {
                        ProcessKeyboardString?.Invoke(data);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormKeyboard: case KeyboardControlEventType.Key" + ex.Message + ex.StackTrace);
                    }
                    break;

                case KeyboardControlEventType.Return:
                    try
                    {
                        // Strips every carriage return, so "ab\r" is forwarded as "ab" and a bare
                        // "\r" as an empty string; a null data throws here and is caught and
                        // logged below.
                        data = data.Replace("\r", "");
                        ProcessKeyboardString?.Invoke(data);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormKeyboard: case KeyboardControlEventType.Return" + ex.Message + ex.StackTrace);
                    }
                    break;

                // Shift changes are not forwarded.
                case KeyboardControlEventType.Shift:
                    break;

                default:
                    // Any enum value not listed above reaches this throw.
                    throw new Exception("Unknown KeyboardControlEventType: " + eventType.ToString());
            }
        }

        /// <summary>
        /// Runs once in the constructor and again on each IMEConfigurationChanged keystroke;
        /// visibility follows the keyboard's flags, while ImeMode is set even when the keyboard is
        /// null.
        /// </summary>
        private void ConfigureIMEControls()
        {
            if (this._keyboard != null)
            {
                this.keyEnterAccept.Visible = _keyboard.IMEAcceptVisible;
            }
            this.keyEnterAccept.ImeMode = ImeMode.NoControl;

            if (this._keyboard != null)
            {
                this.keyMoreChoices.Visible = _keyboard.IMEMoreChoicesVisible;
            }
            this.keyMoreChoices.ImeMode = ImeMode.NoControl;
        }

        /// <summary>
        /// Dispatches on the button's Name set in InitializeComponent, so renaming a button
        /// silently disables it; senders of other types or with other names are ignored.
        /// </summary>
        private void MoveCursor_Click(object sender, EventArgs e)
        {
            MockImageButtonEx button = null;
            if (sender is MockImageButtonEx)
            {
                button = sender as MockImageButtonEx;
            }

            if (button != null)
            {
                switch (button.Name)
                {
                    case "up":
                        ProcessKeyboardKey?.Invoke(VirtualKeyCode.UP);
                        break;

                    case "down":
                        ProcessKeyboardKey?.Invoke(VirtualKeyCode.DOWN);
                        break;

                    case "left":
                        ProcessKeyboardKey?.Invoke(VirtualKeyCode.LEFT);
                        break;

                    case "right":
                        ProcessKeyboardKey?.Invoke(VirtualKeyCode.RIGHT);
                        break;
                }
            }
        }
        #endregion
        #endregion

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The Location values set here for the cursor and IME buttons are replaced by
        /// BringForwardCursorButtons right after construction. Every cursor button wires Click,
        /// DoubleClick and AutoClick to MoveCursor_Click, so double and repeated auto-clicks also
        /// move the cursor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cursorUpButton = new MockImageButtonEx();
            this.cursorRightButton = new MockImageButtonEx();
            this.cursorLeftButton = new MockImageButtonEx();
            this.cursorDownButton = new MockImageButtonEx();
            this.keyMoreChoices = new KeyButton();
            this.keyEnterAccept = new KeyButton();
            ((ISupportInitialize)(this.cursorUpButton)).BeginInit();
            ((ISupportInitialize)(this.cursorRightButton)).BeginInit();
            ((ISupportInitialize)(this.cursorLeftButton)).BeginInit();
            ((ISupportInitialize)(this.cursorDownButton)).BeginInit();
            ((ISupportInitialize)(this.keyMoreChoices)).BeginInit();
            ((ISupportInitialize)(this.keyEnterAccept)).BeginInit();
            this.SuspendLayout();
            // 
            // cursorUpButton
            // 
            this.cursorUpButton.AutoClickEnabled = true;
            this.cursorUpButton.AutoClicksPerSecond = 10F;
            this.cursorUpButton.BackColor = Color.Transparent;
            this.cursorUpButton.DatabaseKey = "TED.ArrowUp";
            this.cursorUpButton.Hilighted = false;
            this.cursorUpButton.IdentifierForControl = null;
            this.cursorUpButton.Location = new Point(1656, 270);
            this.cursorUpButton.Name = "up";
            this.cursorUpButton.SecureLogging = false;
            this.cursorUpButton.Size = new Size(87, 87);
            this.cursorUpButton.StaticContentControl = true;
            this.cursorUpButton.StrecthGraphicsToFit = false;
            this.cursorUpButton.TabIndex = 3;
            this.cursorUpButton.TabStop = false;
            this.cursorUpButton.Text = null;
            this.cursorUpButton.TextAlign = ContentAlignment.MiddleCenter;
            this.cursorUpButton.TextAlignLocked = false;
            this.cursorUpButton.TextColorKey = null;
            this.cursorUpButton.TextDatabaseKey = null;
            this.cursorUpButton.TextMargin = 0;
            this.cursorUpButton.TextMargins = new Rectangle(0, 0, 0, 0);
            this.cursorUpButton.TextOpacity = 255;
            this.cursorUpButton.TextTrimming = StringTrimming.Word;
            this.cursorUpButton.TextUseParentText = false;
            this.cursorUpButton.Trimming = StringTrimming.Word;
            this.cursorUpButton.AutoClick += new EventHandler(this.MoveCursor_Click);
            this.cursorUpButton.Click += new EventHandler(this.MoveCursor_Click);
            this.cursorUpButton.DoubleClick += new EventHandler(this.MoveCursor_Click);
            // 
            // cursorRightButton
            // 
            this.cursorRightButton.AutoClickEnabled = true;
            this.cursorRightButton.AutoClicksPerSecond = 10F;
            this.cursorRightButton.BackColor = Color.Transparent;
            this.cursorRightButton.DatabaseKey = "TED.ArrowRight";
            this.cursorRightButton.Hilighted = false;
            this.cursorRightButton.IdentifierForControl = null;
            this.cursorRightButton.Location = new Point(1746, 357);
            this.cursorRightButton.Name = "right";
            this.cursorRightButton.SecureLogging = false;
            this.cursorRightButton.Size = new Size(87, 87);
            this.cursorRightButton.StaticContentControl = true;
            this.cursorRightButton.StrecthGraphicsToFit = false;
            this.cursorRightButton.TabIndex = 4;
            this.cursorRightButton.TabStop = false;
            this.cursorRightButton.Text = null;
            this.cursorRightButton.TextAlign = ContentAlignment.MiddleCenter;
            this.cursorRightButton.TextAlignLocked = false;
            this.cursorRightButton.TextColorKey = null;
            this.cursorRightButton.TextDatabaseKey = null;
            this.cursorRightButton.TextMargin = 0;
            this.cursorRightButton.TextMargins = new Rectangle(0, 0, 0, 0);
            this.cursorRightButton.TextOpacity = 255;
            this.cursorRightButton.TextTrimming = StringTrimming.Word;
            this.cursorRightButton.TextUseParentText = false;
            this.cursorRightButton.Trimming = StringTrimming.Word;
            this.cursorRightButton.AutoClick += new EventHandler(this.MoveCursor_Click);
            this.cursorRightButton.Click += new EventHandler(this.MoveCursor_Click);
            this.cursorRightButton.DoubleClick += new EventHandler(this.MoveCursor_Click);
            // 
            // cursorLeftButton
            // 
            this.cursorLeftButton.AutoClickEnabled = true;
            this.cursorLeftButton.AutoClicksPerSecond = 10F;
            this.cursorLeftButton.BackColor = Color.Transparent;
            this.cursorLeftButton.DatabaseKey = "TED.Backspace";
            this.cursorLeftButton.Hilighted = false;
            this.cursorLeftButton.IdentifierForControl = null;
            this.cursorLeftButton.Location = new Point(1562, 357);
            this.cursorLeftButton.Name = "left";
            this.cursorLeftButton.SecureLogging = false;
            this.cursorLeftButton.Size = new Size(87, 87);
            this.cursorLeftButton.StaticContentControl = true;
            this.cursorLeftButton.StrecthGraphicsToFit = false;
            this.cursorLeftButton.TabIndex = 5;
            this.cursorLeftButton.TabStop = false;
            this.cursorLeftButton.Text = null;
            this.cursorLeftButton.TextAlign = ContentAlignment.MiddleCenter;
            this.cursorLeftButton.TextAlignLocked = false;
            this.cursorLeftButton.TextColorKey = null;
            this.cursorLeftButton.TextDatabaseKey = null;
            this.cursorLeftButton.TextMargin = 0;
            this.cursorLeftButton.TextMargins = new Rectangle(0, 0, 0, 0);
            this.cursorLeftButton.TextOpacity = 255;
            this.cursorLeftButton.TextTrimming = StringTrimming.Word;
            this.cursorLeftButton.TextUseParentText = false;
            this.cursorLeftButton.Trimming = StringTrimming.Word;
            this.cursorLeftButton.AutoClick += new EventHandler(this.MoveCursor_Click);
            this.cursorLeftButton.Click += new EventHandler(this.MoveCursor_Click);
            this.cursorLeftButton.DoubleClick += new EventHandler(this.MoveCursor_Click);
            // 
            // cursorDownButton
            // 
            this.cursorDownButton.AutoClickEnabled = true;
            this.cursorDownButton.AutoClicksPerSecond = 10F;
            this.cursorDownButton.BackColor = Color.Transparent;
            this.cursorDownButton.DatabaseKey = "TED.ArrowDown";
            this.cursorDownButton.Hilighted = false;
            this.cursorDownButton.IdentifierForControl = null;
            this.cursorDownButton.Location = new Point(1656, 357);
            this.cursorDownButton.Name = "down";
            this.cursorDownButton.SecureLogging = false;
            this.cursorDownButton.Size = new Size(87, 87);
            this.cursorDownButton.StaticContentControl = true;
            this.cursorDownButton.StrecthGraphicsToFit = false;
            this.cursorDownButton.TabIndex = 6;
            this.cursorDownButton.TabStop = false;
            this.cursorDownButton.Text = null;
            this.cursorDownButton.TextAlign = ContentAlignment.MiddleCenter;
            this.cursorDownButton.TextAlignLocked = false;
            this.cursorDownButton.TextColorKey = null;
            this.cursorDownButton.TextDatabaseKey = null;
            this.cursorDownButton.TextMargin = 0;
            this.cursorDownButton.TextMargins = new Rectangle(0, 0, 0, 0);
            this.cursorDownButton.TextOpacity = 255;
            this.cursorDownButton.TextTrimming = StringTrimming.Word;
            this.cursorDownButton.TextUseParentText = false;
            this.cursorDownButton.Trimming = StringTrimming.Word;
            this.cursorDownButton.AutoClick += new EventHandler(this.MoveCursor_Click);
            this.cursorDownButton.Click += new EventHandler(this.MoveCursor_Click);
            this.cursorDownButton.DoubleClick += new EventHandler(this.MoveCursor_Click);
            // 
            // keyMoreChoices
            // 
            this.keyMoreChoices.BackColor = Color.Transparent;
            this.keyMoreChoices.Case = 0;
            this.keyMoreChoices.DatabaseKey = "Navigate.Previous";
            this.keyMoreChoices.FontCategory = TextCategory.NavigationButton;
            this.keyMoreChoices.Glyph = "";
            this.keyMoreChoices.Glyph2 = "";
            this.keyMoreChoices.Glyph3 = "";
            this.keyMoreChoices.Hilighted = false;
            this.keyMoreChoices.IdentifierForControl = null;
            this.keyMoreChoices.IMEKeyText = "";
            this.keyMoreChoices.IMEKeyText1 = "";
            this.keyMoreChoices.IMEKeyText2 = "";
            this.keyMoreChoices.IMEKeyText3 = "";
            this.keyMoreChoices.IMEShiftKeyText = "";
            this.keyMoreChoices.KeyCode = ((byte)(0));
            this.keyMoreChoices.KeyCode2 = ((byte)(0));
            this.keyMoreChoices.KeyCode3 = ((byte)(0));
            this.keyMoreChoices.Location = new Point(1600, 13);
            this.keyMoreChoices.MyKey = Keys.None;
            this.keyMoreChoices.Name = "keyMoreChoices";
            this.keyMoreChoices.noShift = true;
            this.keyMoreChoices.SecureLogging = false;
            this.keyMoreChoices.Size = new Size(179, 55);
            this.keyMoreChoices.StaticContentControl = true;
            this.keyMoreChoices.TabIndex = 2;
            this.keyMoreChoices.TabStop = false;
            this.keyMoreChoices.Text2 = "";
            this.keyMoreChoices.Text3 = "";
            this.keyMoreChoices.TextAlign = ContentAlignment.MiddleCenter;
            this.keyMoreChoices.TextAlignLocked = false;
            this.keyMoreChoices.TextColorKey = "NavigationPanel.ButtonLabel";
            this.keyMoreChoices.TextDatabaseKey = "SCTED_MORE_CHOICES";
            this.keyMoreChoices.TextFontCategory = TextCategory.NavigationButton;
            this.keyMoreChoices.TextMargin = 0;
            this.keyMoreChoices.TextMargins = new Rectangle(0, 0, 0, 0);
            this.keyMoreChoices.TextOpacity = 255;
            this.keyMoreChoices.TextTrimming = StringTrimming.Word;
            this.keyMoreChoices.TextUseParentText = false;
            this.keyMoreChoices.Trimming = StringTrimming.Word;
            this.keyMoreChoices.Click += new EventHandler(this.KeyMoreChoices_Click);
            // 
            // keyEnterAccept
            // 
            this.keyEnterAccept.BackColor = Color.Transparent;
            this.keyEnterAccept.Case = 0;
            this.keyEnterAccept.DatabaseKey = "Navigate.Action.Done";
            this.keyEnterAccept.FontCategory = TextCategory.NavigationButton;
            this.keyEnterAccept.Glyph = "";
            this.keyEnterAccept.Glyph2 = "";
            this.keyEnterAccept.Glyph3 = "";
            this.keyEnterAccept.Hilighted = false;
            this.keyEnterAccept.IdentifierForControl = null;
            this.keyEnterAccept.IMEKeyText = "";
            this.keyEnterAccept.IMEKeyText1 = "";
            this.keyEnterAccept.IMEKeyText2 = "";
            this.keyEnterAccept.IMEKeyText3 = "";
            this.keyEnterAccept.IMEShiftKeyText = "";
            this.keyEnterAccept.KeyCode = ((byte)(0));
            this.keyEnterAccept.KeyCode2 = ((byte)(0));
            this.keyEnterAccept.KeyCode3 = ((byte)(0));
            this.keyEnterAccept.Location = new Point(1600, 75);
            this.keyEnterAccept.MyKey = Keys.None;
            this.keyEnterAccept.Name = "keyEnterAccept";
            this.keyEnterAccept.noShift = true;
            this.keyEnterAccept.SecureLogging = false;
            this.keyEnterAccept.Size = new Size(179, 55);
            this.keyEnterAccept.StaticContentControl = true;
            this.keyEnterAccept.TabIndex = 1;
            this.keyEnterAccept.TabStop = false;
            this.keyEnterAccept.Text2 = "";
            this.keyEnterAccept.Text3 = "";
            this.keyEnterAccept.TextAlign = ContentAlignment.MiddleCenter;
            this.keyEnterAccept.TextAlignLocked = false;
            this.keyEnterAccept.TextColorKey = "NavigationPanel.ButtonLabel";
            this.keyEnterAccept.TextDatabaseKey = "SCTED_ACCEPT";
            this.keyEnterAccept.TextFontCategory = TextCategory.NavigationButton;
            this.keyEnterAccept.TextMargin = 0;
            this.keyEnterAccept.TextMargins = new Rectangle(0, 0, 0, 0);
            this.keyEnterAccept.TextOpacity = 255;
            this.keyEnterAccept.TextTrimming = StringTrimming.Word;
            this.keyEnterAccept.TextUseParentText = false;
            this.keyEnterAccept.Trimming = StringTrimming.Word;
            this.keyEnterAccept.Click += new EventHandler(this.KeyEnterAccept_Click);
            // 
            // FormKeyboard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1468, 449);
            this.Controls.Add(this.cursorDownButton);
            this.Controls.Add(this.cursorUpButton);
            this.Controls.Add(this.cursorRightButton);
            this.Controls.Add(this.cursorLeftButton);
            this.Controls.Add(this.keyMoreChoices);
            this.Controls.Add(this.keyEnterAccept);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormKeyboard";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormKeyboard";
            ((ISupportInitialize)(this.cursorUpButton)).EndInit();
            ((ISupportInitialize)(this.cursorRightButton)).EndInit();
            ((ISupportInitialize)(this.cursorLeftButton)).EndInit();
            ((ISupportInitialize)(this.cursorDownButton)).EndInit();
            ((ISupportInitialize)(this.keyMoreChoices)).EndInit();
            ((ISupportInitialize)(this.keyEnterAccept)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Not assigned in the code shown, so Dispose checks it for null before disposing it.
        /// </summary>
        private IContainer components;
        protected MockImageButtonEx cursorUpButton;
        protected MockImageButtonEx cursorRightButton;
        protected MockImageButtonEx cursorLeftButton;
        protected MockImageButtonEx cursorDownButton;
        protected KeyButton keyEnterAccept;
        protected KeyButton keyMoreChoices;
    }
}
