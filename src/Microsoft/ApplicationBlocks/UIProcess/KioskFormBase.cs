/*
 * Serves as the base for full-screen 1024x768 kiosk views. It builds a fixed layout of background,
 * logo, message and button-platform panels. Attributes in each view's settings can then replace
 * their media keys and choose which navigation buttons show and which text and button keys they
 * use. Action, previous, start over and timeout events go to the Controller only when it
 * implements the matching kiosk handler interface, and start over and timeout first show a modal
 * KioskMessageBox. In QA mode, set by the QAMode app setting, views write key=value automation
 * data into an INI-style file, and a hidden one-pixel label shows busy or idle status.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Logging;

namespace Microsoft.ApplicationBlocks.UIProcess {
  /// <summary>
  /// Base form for the kiosk views. It forwards the Action, Previous,
  /// Start Over and Timeout events to the Controller.
  /// </summary>
  public class KioskFormBase
    : WindowsFormView
    , IKioskActionHandler
    , IKioskPreviousHandler
    , IKioskStartOverHandler
    , IKioskNavigationPanelSettings
    , IKioskTimeoutHandler
    , ICoordinateLocalizerParent
    , ICoordinateLocalizer
    , IKioskQueueManagerButtonSettings
    , IKioskInitializeView
    , IKioskViewAutomationData {
    #region Windows Forms Designer generated code

    /// <summary>
    /// Shared media singleton, used here to play audio, look up tooltip text strings and resolve
    /// tooltip colors.
    /// </summary>
    private IMediaSupport mm = MediaSupport.Instance;

    #region Record DLL Import

    /// <summary>
    /// Windows API that writes a whole key=value section into an INI-format file; only
    /// CacheViewAutomationData calls it.
    /// </summary>
    [DllImport("kernel32.dll")]
    private static extern bool WritePrivateProfileSection(
      string lpAppName,
      string lpString,
      string lpFileName
      );

    #endregion

    private TextPictureBox backgroundPanel;
    private ImageBox messagePanel;
    private TransparentLabel messageLabel;
    private ImageBox buttonPlatform;
    /// <summary>
    /// One-pixel label placed at (-1,-1) so it stays off-screen; its text is rewritten by the
    /// ViewBusy setter.
    /// </summary>
    private Label _idleIndicator;
    private TextPictureBox logoPanel;
    /// <summary>
    /// Media key played by PlayAudioHandler; null means the view plays nothing.
    /// </summary>
    private string _audioKey = null;
    private bool _debugMode = false;
    /// <summary>
    /// Navigation panel preferences read by the view manager through IKioskNavigationPanelSettings;
    /// they default to both buttons visible with null keys.
    /// </summary>
    private bool _previousVisible = true;
    private bool _startOverVisible = true;
    private string _previousTextKey = null;
    private string _startOverTextKey = null;
    private string _previousBtnKey = null;
    private string _startOverBtnKey = null;
    /// <summary>
    /// Filled from the "CanBeLockedKey" settings attribute, not an attribute named after the
    /// property.
    /// </summary>
    private bool _actionEnabled = true;
    private ToolTip _formToolTips;
    /// <summary>
    /// Stays null until the first CacheViewAutomationData call in QA mode resolves it, and
    /// ClearViewAutomationData sets it back to null after deleting the file.
    /// </summary>
    private string _viewAutomationDataFilePath = null;
    /// <summary>
    /// Gates both automation data methods; when false they return at once and touch no file.
    /// </summary>
    private bool _QAMode = false;

    /// <summary>
    /// Language the coordinates were last localized for; LocalizeCoords skips its work when this
    /// equals the current language, and that method never assigns it.
    /// </summary>
    private string _coordsLang = "";

    /// <summary>
    /// Each of these holds the last value set through its property, and the getter returns it.
    /// Control.Visible reads false while the parent form is hidden, so reading the control would
    /// not give back the value that was set.
    /// </summary>
    private bool _m_buttonPlatformVisible = true;
    private bool _m_messageVisible = true;
    private bool _m_logoVisible = true;

    /// <summary>
    /// Created on first use by the Logger property, named after the form's Text at that moment.
    /// </summary>
    private LoggingHelper _logger = null;
    private bool _viewBusy = false;

    private const string VIEW_STATUS_TEXT = "status:";

    private const string VIEW_IDLE_TEXT = "idle";

    private const string VIEW_BUSY_TEXT = "busy";

    public KioskFormBase()
      : base() {
      InitializeComponent();
    }

    /// <summary>
    /// Chaining to this() runs InitializeComponent first, so every control already holds its
    /// designer key and each lookup below can use that key as its fallback. For example, a view
    /// whose settings lack BackgroundBitmapKey keeps "KioskFormBase.Background". viewSettings must
    /// not be null, because every lookup reads its Navigator.
    /// </summary>
    public KioskFormBase(ViewSettings viewSettings)
      : this() {
      // A call from a non-GUI thread is only logged, and construction goes on.
      if (UIPManager.InvokeRequired()) {
        Logger.LogErr(
          @"ERROR: Constructing KioskFormBase while not on the GUI thread. Continuing anyway."
          );
      }
      AudioKey = GetStringFromViewSettings(viewSettings, "AudioKey", _audioKey);
      MessageTextKey = GetStringFromViewSettings(viewSettings, "MessageTextKey",
        messageLabel.TextDatabaseKey);
      BackgroundBitmapKey = GetStringFromViewSettings(viewSettings,
        "BackgroundBitmapKey",
        backgroundPanel.DatabaseKey);
      MessageBitmapKey = GetStringFromViewSettings(viewSettings, "MessageBitmapKey",
        messagePanel.DatabaseKey);
      LogoBitmapKey = GetStringFromViewSettings(viewSettings, "LogoBitmapKey",
        logoPanel.DatabaseKey);

      _previousVisible = GetBoolFromViewSettings(viewSettings, "PreviousVisible",
        _previousVisible);
      _startOverVisible = GetBoolFromViewSettings(viewSettings, "StartOverVisible",
        _startOverVisible);

      _previousTextKey = GetStringFromViewSettings(viewSettings,
        "PreviousTextKey", _previousTextKey);
      _startOverTextKey = GetStringFromViewSettings(viewSettings,
        "StartOverTextKey", _startOverTextKey);

      _previousBtnKey = GetStringFromViewSettings(viewSettings, "PreviousBtnKey",
        _previousBtnKey);
      _startOverBtnKey = GetStringFromViewSettings(viewSettings, "StartOverBtnKey",
        _startOverBtnKey);

      _actionEnabled = GetBoolFromViewSettings(viewSettings, "CanBeLockedKey",
        _actionEnabled);

      // Check for QA mode
      string QAMode = ConfigurationSettings.AppSettings["QAMode"];
      // Boolean.Parse accepts only "true" or "false", in any case; any other non-empty value
      // throws FormatException out of the constructor.
      if ( QAMode != null && !QAMode.Equals("") && Boolean.Parse(QAMode) == true ) {
        _QAMode = true;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // The tooltip object exists only if a tooltip member was used, so it may be null here. It is
      // cleared and released only on an explicit dispose, not during finalization.
      if (disposing && _formToolTips != null) {
        _formToolTips.RemoveAll();
        _formToolTips.Dispose();
        _formToolTips = null;
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// A view made without its settings (no ViewSettings constructor, e.g. FormSetupMain, FormThanks) takes the
    /// message key of its view's MessageTextKey attribute here, else its label shows the designer's "MessagE".
    /// </summary>
    public override void Initialize(TaskArgumentsHolder args, ViewSettings settings) {
      // The settings here can be null, and only MessageTextKey is re-read. The current key is the
      // fallback, so an attribute that is missing or empty leaves it unchanged.
      base.Initialize(args, settings);
      if (settings != null)
        MessageTextKey = GetStringFromViewSettings(settings, "MessageTextKey", MessageTextKey);
    }

    /// <summary>
    /// Treats an attribute that is missing (null) or empty as absent and returns defaultValue; any
    /// non-empty value, even whitespace, is returned as it is.
    /// </summary>
    protected string GetStringFromViewSettings(ViewSettings viewSettings,
      string attrName, string defaultValue) {
      string val = viewSettings.Navigator.GetAttribute(attrName, "");

      if (val != null && val.Length > 0)
        return val;
      else
        return defaultValue;
    }

    /// <summary>
    /// A non-empty value other than "true" or "false" makes bool.Parse throw instead of falling
    /// back to defaultValue.
    /// </summary>
    protected bool GetBoolFromViewSettings(ViewSettings viewSettings, string attrName,
      bool defaultValue) {
      string val = viewSettings.Navigator.GetAttribute(attrName, "");

      if (val != null && val.Length > 0)
        return bool.Parse(val);
      else
        return defaultValue;
    }

    /// <summary>
    /// int.Parse throws on non-numeric or out-of-range text, such as "3000000000"; only a null or
    /// empty attribute gives defaultValue.
    /// </summary>
    protected int GetIntFromViewSettings(ViewSettings viewSettings, string attrName,
      int defaultValue) {
      string val = viewSettings.Navigator.GetAttribute(attrName, "");

      if (val != null && val.Length > 0)
        return int.Parse(val);
      else
        return defaultValue;
    }

    /// <summary>
    /// float.Parse uses the current culture, so the decimal separator in the attribute must match
    /// that culture's separator.
    /// </summary>
    protected float GetFloatFromViewSettings(ViewSettings viewSettings,
      string attrName, float defaultValue) {
      string val = viewSettings.Navigator.GetAttribute(attrName, "");

      if (val != null && val.Length > 0)
        return float.Parse(val);
      else
        return defaultValue;
    }

    /// <summary>
    /// Base views always accept being shown; derived views override this to return another
    /// ViewChange.
    /// </summary>
    public virtual ViewChange InitializeKioskFormView() {
      return ViewChange.AcceptShow;
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.backgroundPanel = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
      this.logoPanel = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
      this.messagePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.buttonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this._idleIndicator = new System.Windows.Forms.Label();

      ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.logoPanel)).BeginInit();
      this.SuspendLayout();
      //
      // backgroundPanel
      //
      this.backgroundPanel.DatabaseKey = "KioskFormBase.Background";
      this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
      this.backgroundPanel.Name = "backgroundPanel";
      this.backgroundPanel.Size = new System.Drawing.Size(1024, 768);
      this.backgroundPanel.TabIndex = 0;
      this.backgroundPanel.TabStop = false;
      //
      // logoPanel
      //
      this.logoPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.logoPanel.DatabaseKey = "KioskFormBase.VelnetoLogo";
      this.logoPanel.Location = new System.Drawing.Point(0, 0);
      this.logoPanel.Name = "logoPanel";
      this.logoPanel.Size = new System.Drawing.Size(115, 36);
      this.logoPanel.TabIndex = 3;
      this.logoPanel.TabStop = false;
      //
      // messagePanel
      //
      this.messagePanel.DatabaseKey = "KioskFormBase.Instructions";
      this.messagePanel.Location = new System.Drawing.Point(115, 0);
      this.messagePanel.Name = "messagePanel";
      this.messagePanel.Size = new System.Drawing.Size(909, 84);
      this.messagePanel.TabIndex = 4;
      this.messagePanel.TabStop = false;
      //
      // messageLabel
      //
      this.messageLabel.DatabaseKey = null;
      this.messageLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.messageLabel.FontCategory = TextCategory.DEFAULT;
      this.messageLabel.ForeColor = System.Drawing.Color.White;
      this.messageLabel.Location = new System.Drawing.Point(136, 5);
      this.messageLabel.Name = "messageLabel";
      this.messageLabel.Size = new System.Drawing.Size(880, 59);
      this.messageLabel.TabIndex = 5;
      this.messageLabel.Text = "MessagE";
      this.messageLabel.TextAlignLocked = false;
      this.messageLabel.TextColorKey = "KioskFormBase.Instructions";
      this.messageLabel.TextDatabaseKey = null;
      this.messageLabel.TextFontCategory = TextCategory.DEFAULT;
      this.messageLabel.TextMargin = 0;
      this.messageLabel.TextOpacity = 255;
      this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.messageLabel.TextUseParentText = true;
      this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
      //
      // buttonPlatform
      //
      this.buttonPlatform.DatabaseKey = "KioskFormBase.ButtonPlatform";
      this.buttonPlatform.Location = new System.Drawing.Point(711, 76);
      this.buttonPlatform.Name = "buttonPlatform";
      this.buttonPlatform.Size = new System.Drawing.Size(313, 568);
      this.buttonPlatform.TabIndex = 6;
      this.buttonPlatform.TabStop = false;
      //
      // _idleIndicator
      //
      this._idleIndicator.Location = new System.Drawing.Point(-1, -1);
      this._idleIndicator.Name = "_idleIndicator";
      this._idleIndicator.Size = new System.Drawing.Size(1, 1);
      this._idleIndicator.TabIndex = 7;
      this._idleIndicator.Text = VIEW_IDLE_TEXT;

      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1024, 768);
      this.Controls.Add(this.buttonPlatform);
      this.Controls.Add(this.messageLabel);
      this.Controls.Add(this.messagePanel);
      this.Controls.Add(this.logoPanel);
      this.Controls.Add(this.backgroundPanel);
      this.Controls.Add(this._idleIndicator);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximumSize = new System.Drawing.Size(1024, 768);
      this.MinimumSize = new System.Drawing.Size(1024, 768);
      this.Name = "KioskFormBase";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Form1";

      ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.logoPanel)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Read when PlayAudioHandler runs, not when PlayAudio is called, so a change made in between
    /// decides what plays.
    /// </summary>
    [DefaultValue(null), Category("Kiosk.Message")]
    protected virtual string AudioKey {
      set {
        _audioKey = value;
      }
      get {
        return _audioKey;
      }
    }

    /// <summary>
    /// Allows the derived forms to modify the displayed message
    /// </summary>
    [Browsable(false)]
    protected string MessageBitmapKey {
      // Write-only; sets the media key of the message panel image directly.
      set {
        messagePanel.DatabaseKey = value;
      }
    }

    [DefaultValue("MessagE"), Category("Kiosk.Message")]
    public string MessageText {
      set {
        messageLabel.Text = value;
      }
      get {
        return this.messageLabel.Text;
      }
    }

    [DefaultValue(null), Category("Kiosk.Message")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public string MessageTextKey {
      // Stored on the label itself, so the getter returns whatever key the label currently holds
      // rather than a separate field.
      set {
        this.messageLabel.TextDatabaseKey = value;
      }
      get {
        return this.messageLabel.TextDatabaseKey;
      }
    }

    /// <summary>
    /// Write-only pass-through to the background panel's media key; LogoBitmapKey below does the
    /// same for the logo panel.
    /// </summary>
    [Browsable(false)]
    protected string BackgroundBitmapKey {
      set {
        backgroundPanel.DatabaseKey = value;
      }
    }

    [Browsable(false)]
    public bool DebugMode {
      set {
        _debugMode = value;
      }
      get {
        return _debugMode;
      }
    }

    [Browsable(false)]
    protected string LogoBitmapKey {
      set {
        logoPanel.DatabaseKey = value;
      }
    }

    [DefaultValue(true)]
    public bool ButtonPlatformVisible {
      set {
        // The chained assignment updates the control and the mirrored field together, so the
        // getter matches what was last set.
        this.buttonPlatform.Visible = _m_buttonPlatformVisible = value;
      }
      get {
        return _m_buttonPlatformVisible;
      }
    }

    [DefaultValue(true), Category("Kiosk.Message")]
    public bool MessageVisible {
      set {
        // One flag drives both the message label and its backing panel, so they are always shown
        // or hidden together.
        this.messageLabel.Visible =
        this.messagePanel.Visible = _m_messageVisible = value;
      }
      get {
        return _m_messageVisible;
      }
    }

    [DefaultValue(true), Category("Kiosk.Misc")]
    public bool LogoVisible {
      set {
        this.logoPanel.Visible = _m_logoVisible = value;
      }
      get {
        return _m_logoVisible;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Category("Kiosk.Misc"), CLSCompliant(false)]
    public TextPictureBoxLabelCollection Labels {
      // The background panel owns this collection, and the designer serializes its contents into
      // derived forms.
      get {
        return this.backgroundPanel.Labels;
      }
    }

    /// <summary>
    /// Returns true if a modal dialog can be presented to the user, otherwise
    /// false - trying to display a modal dialog without an owner will create
    /// a new top level window that could also be modal.
    /// </summary>
    [DesignerSerializationVisibility(
    DesignerSerializationVisibility.Hidden), CLSCompliant(false)]
    public bool OkayToPostDialog {
      // Form.ActiveForm is null when the application is not in the foreground. In that case
      // neither cast succeeds and the result is false.
      get {
        bool ok = true;
        KioskFormContainer formContainer = Form.ActiveForm as KioskFormContainer;
        KioskPanelBase kioskPanel = Form.ActiveForm as KioskPanelBase;

        if (formContainer == null && kioskPanel == null) {
          ok = false;
        }
        return ok;
      }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Calls nothing when the Controller is null or does not implement IKioskActionHandler.
    /// </summary>
    public virtual void HandleAction() {
      IKioskActionHandler kah = this.Controller as IKioskActionHandler;
      if ( kah != null) {
        kah.HandleAction();
      } 
    }

    /// <summary>
    /// Handles the case where the Controller has sent us a HandleTimeout()
    /// message.
    ///
    /// Form.ShowDialog() does not return until the modal dialog itself stops
    /// executing. The dialog will not display if the active form is not a
    /// kiosk form container or panel; in that case the timeout is silently
    /// discarded.
    /// </summary>
    public virtual void HandleTimeout() {
      // Returning here means no dialog is shown and no handler is called.
      if (!OkayToPostDialog)
        return;

      // Display the Timeout dialog
      KioskMessageBox box = new KioskMessageBox();

      box.TextColor = Color.White;
      box.LabelDatabaseKeys = "TOD_CONTINUE,TOD_CANCEL_JOB";
      box.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
      box.MessageDatabaseKey = "TOD_MESSAGE";

      box.BackgroundDatabaseKey = "Dialog.Background.Question";
      // The dialog closes itself after 120 seconds. The -1 branch below matches the
      // AutoDismissButtonIndex set here.
      box.AutoDismissSeconds = 120;
      box.AutoDismissButtonIndex = -1;

      box.ShowDialog();

      // The pressed index is read before Dispose, because the box is not used after that.
      int result = box.ButtonPressed;
      box.Dispose();
      box = null;

      // -1 ends the task through the Controller's timeout handler. Button index 1, the second
      // button, starts over. Any other value, including 0 for the first button, keeps working.
      if (result == -1)
        TimeoutDialogTimedOut();
      else if (result == 1) // "Start Over" Button
        TimeoutDialogStartOver();
      else
        TimeoutDialogContinueWorking();
    }

    /// <summary>
    /// Call this function when you need to know that the TimeoutDialog
    /// timed out.
    /// </summary>
    public virtual void TimeoutDialogTimedOut() {
      // Forwards to the Controller's HandleTimeout rather than this form's, so the timeout dialog
      // is not shown again.
      IKioskTimeoutHandler kth = this.Controller as IKioskTimeoutHandler;
      if ( kth != null ) {
        kth.HandleTimeout();
      }
    }

    /// <summary>
    /// Call this function when you need to know that the TimeoutDialog
    /// exited because Start Over was pressed.
    /// </summary>
    public virtual void TimeoutDialogStartOver() {
      // Calls the Controller's start-over handler directly and skips VerifyStartOver, so the user
      // is not asked to confirm a second time.
      IKioskStartOverHandler ksoh = this.Controller as IKioskStartOverHandler;
      if ( ksoh != null ) {
        ksoh.HandleStartOver();
      }
    }

    /// <summary>
    /// Call this function when you need to know that the TimeoutDialog
    /// exited because Continue Working was pressed.
    /// </summary>
    public virtual void TimeoutDialogContinueWorking() {}

    #region IPrevious Members

    public virtual void HandlePrevious() {
      // VerifyPrevious returns true in this class, so a derived form must override it to block
      // going back.
      if (!VerifyPrevious())
        return;
      IKioskPreviousHandler ipkh = this.Controller as IKioskPreviousHandler;
      if (ipkh != null) {
        ipkh.HandlePrevious();
      }
    }

    #endregion

    #region IStartOverHandler

    /// <summary>
    /// Called when the IController knows we should Start Over
    /// </summary>
    /// <returns></returns>
    public virtual bool HandleStartOver() {
      // The confirmation dialog comes first; if the user declines, the Controller is never told.
      if (!VerifyStartOver())
        return false;
      IKioskStartOverHandler ksoh = this.Controller as IKioskStartOverHandler;
      // If there is no handler registered, return false; if a handler
      // is registered, returns whether or not it handled it.
      return ksoh != null && ksoh.HandleStartOver();
    }

    #endregion

    /// <summary>
    /// Overrideable function to ensure that the user really wants to start
    /// Start Over
    /// </summary>
    protected virtual bool VerifyStartOver() {
      // Display the Start Over dialog
      KioskMessageBox box = new KioskMessageBox();

      box.TextColor = Color.White;
      box.LabelDatabaseKeys = "START_OVER_YES,START_OVER_NO";
      box.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
      box.MessageDatabaseKey = "START_OVER_MESSAGE";
      box.BackgroundDatabaseKey = "Dialog.Background.Question";

      box.ShowDialog();

      int result = box.ButtonPressed;

      box.Dispose();
      box = null;

      // Only button index 1, the second ("No") button, cancels. Index 0, or any other result such
      // as -1, counts as confirmed.
      return result != 1;
    }

    /// <summary>
    /// Overrideable function to ensure that the user really doesn't want to
    /// go back to previous.
    /// </summary>
    protected virtual bool VerifyPrevious() {
      return true;
    }

    public virtual void PlayAudio() {
      // BeginInvoke needs the form's window handle to exist already, and it queues the handler on
      // the GUI thread.
      BeginInvoke(new EventHandler(PlayAudioHandler), new object[] { this, null });
    }

    /// <summary>
    /// Plays the audio for this view; posted through BeginInvoke so the
    /// caller does not wait for it.
    /// </summary>
    private void PlayAudioHandler(object sender, EventArgs args) {
      // A null key means the view has no audio, and nothing is played.
      if (AudioKey != null)
        mm.PlayAudio(AudioKey, AudioCategory.Context);
    }

    /// <summary>
    /// Asks the KioskFormViewManager to configure the container GUI elements
    /// (such as the NavigationPanel) to reflect the preferences of the
    /// active View:
    /// <ol>
    /// <li>Show or hide the Previous button</li>
    /// <li>Show or hide the Start Over button</li>
    /// <li>Set the Start Over button's Text Key</li>
    /// <li>Set the Previous button's Text Key</li>
    /// </ol>
    /// </summary>
    protected virtual void ConfigureContainerGuiElements() {
      // Returns without change when there is no Navigator or its view manager is not a
      // KioskFormViewManager.
      if (Navigator == null)
        return;

      KioskFormViewManager kfvm = Navigator.ViewManager as KioskFormViewManager;
      if (kfvm == null)
        return;

      kfvm.ConfigureContainerGuiElements();
    }

    public bool IsActiveForm {
      get {
        bool result = false;

        // A form with no Controller is never reported as active.
        if (this.Controller == null) {
          result = false;
        }
        else {
          // The view manager decides using the Controller's task id and this form instance, so two
          // forms in the same task can't both be current.
          Guid taskId = this.Controller.State.TaskId;
          KioskFormViewManager fsvm =
          this.Navigator.ViewManager as KioskFormViewManager;
          if (fsvm != null) {
            result = fsvm.ViewIsCurrentView(taskId, this);
          }
        }
        return result;
      }
    }

    protected void SetToolTipText(Control control, string text) {
      ToolTipInstance.SetToolTip(control, text);
    }

    protected void SetToolTipTextKey(Control control, string databaseKey) {
      // The key is turned into display text once, when the tooltip is set; a later change of
      // language does not update tooltips already set.
      string text = mm.GetTextString(databaseKey);
      ToolTipInstance.SetToolTip(control, text);
    }

    protected void RemoveToolTip(Control control) {
      // Setting the tooltip text to null removes this control's tooltip.
      ToolTipInstance.SetToolTip(control, null);
    }

    protected void RemoveAllToolTips() {
      ToolTipInstance.RemoveAll();
    }

    protected Color ToolTipForeColor {
      set {
        ToolTipInstance.ForeColor = value;
      }
    }

    protected Color ToolTipBackColor {
      set {
        ToolTipInstance.BackColor = value;
      }
    }

    protected bool ToolTipsActive {
      set {
        ToolTipInstance.Active = value;
      }
      // Reading this property also creates the shared tooltip object if it does not exist yet.
      get {
        return ToolTipInstance.Active;
      }
    }

    private ToolTip ToolTipInstance {
      get {
        // The object is created lazily on first use. Its colors come from the media keys, with the
        // form's own fore and back colors as fallbacks.
        if (_formToolTips == null) {
          _formToolTips = new ToolTip();
          _formToolTips.ForeColor = mm.GetColor("ToolTip.Foreground", this.ForeColor);
          _formToolTips.BackColor = mm.GetColor("ToolTip.Background", this.BackColor);
        }
        return _formToolTips;
      }
    }


    #endregion

    #region IKioskNavigationPanelSettings Members

    public virtual bool PreviousVisible {
      get {
        return _previousVisible;
      }
    }

    public virtual bool StartOverVisible {
      get {
        return _startOverVisible;
      }
    }

    public virtual string PreviousTextKey {
      get {
        return _previousTextKey;
      }
    }

    public virtual string StartOverTextKey {
      get {
        return _startOverTextKey;
      }
    }

    public virtual string PreviousBtnKey {
      get {
        return _previousBtnKey;
      }
    }

    public virtual string StartOverBtnKey {
      get {
        return _startOverBtnKey;
      }
    }

    public virtual bool ActionEnabled {
      set {
        _actionEnabled = value;
      }
      get {
        return _actionEnabled;
      }
    }

    #endregion

    #region ICoordinateLocalizerParent Members
    public string LocalizedCoordsLanguage {
      set {
        _coordsLang = value;
      }
      get {
        return _coordsLang;
      }
    }
    #endregion

    #region ICoordinateLocalizer Members

    public string CoordinateLocalizationName {
      get {
        // Uses the form's Name, which derived forms set in their own InitializeComponent; the base
        // value is "KioskFormBase".
        return this.Name;
      }
    }

    protected virtual string LocalizationID {
      get {
        // Derived forms override this so CoordHelper looks up their own coordinate entries for the
        // shared base controls.
        return "KioskFormBase";
      }
    }

    public virtual void LocalizeCoords() {
      // Compares against the stored language only; other code must update LocalizedCoordsLanguage
      // after localizing, or each call repeats the work.
      if (this.LocalizedCoordsLanguage.Equals(Languages.Current))
        // We already localized for this language.
        return;

      // Each base control is looked up by its designer field name under LocalizationID; derived
      // forms localize their own controls.
      CoordHelper.LocalizeCoords(this.LocalizationID, "backgroundPanel",
        this.backgroundPanel);
      CoordHelper.LocalizeCoords(this.LocalizationID, "logoPanel", this.logoPanel);
      CoordHelper.LocalizeCoords(this.LocalizationID, "messagePanel",
        this.messagePanel);
      CoordHelper.LocalizeCoords(this.LocalizationID, "messageLabel",
        this.messageLabel);
      CoordHelper.LocalizeCoords(this.LocalizationID, "buttonPlatform",
        this.buttonPlatform);
    }

    #endregion

    #region IKioskQueueManagerButtonSettings Members

    public virtual bool QueueManagerButtonVisible {
      get {
        // The queue manager button is shown by default, but hidden while the view is idle.
        return true;
      }
    }

    public virtual bool QueueManagerButtonVisibleWhenIdle {
      get {
        return false;
      }
    }

    #endregion
    #region IKioskViewAutomationData Members

    public virtual void CacheViewAutomationData(string identifier, object[] keys,
      object[] values) {

      if ( this._QAMode == false ) return;
      // The check runs only in QA mode; mismatched arrays throw to the caller instead of being
      // logged.
      if ( keys.Length != values.Length ) {
        throw new System.Exception(
          "CacheViewAutomationData - Number of keys does not match the number of values");
      }

      // The path is resolved and its directory created only on the first write; later calls reuse
      // the cached path without checking it again.
      if ( this._viewAutomationDataFilePath == null ) {
        // Setup automation file

        // Get path from automation-data element
        this._viewAutomationDataFilePath =
          Velneto.RetailPlatform.Config.PathAccessor.GetPath("automation-data");

        try {
          // Check for empty filename and directory path in automation data path
          string fileName = System.IO.Path.GetFileName(this._viewAutomationDataFilePath);
          // A path that ends in a directory separator has no file name, so nothing is written.
          if ( fileName == null || fileName.Length <= 0 ) {
            Logger.LogErr(
              "CacheViewAutomationData - path to the automation data file contains no file name, path = " +
              this._viewAutomationDataFilePath);
            return;
          }

          string directoryPath = System.IO.Path.GetDirectoryName(this._viewAutomationDataFilePath);
          // Creates any missing parent directories, so the first write can create the file.
          if ( !System.IO.Directory.Exists(directoryPath) ) {
            System.IO.Directory.CreateDirectory(directoryPath);
          }
        } catch ( System.Exception e ) {
          Logger.LogErr(
            "CacheViewAutomationData - Exception setting up automation file with path = " +
            this._viewAutomationDataFilePath +
            ", exception message = " + e.ToString());
          return;
        }
      }

      bool bSuccess = false;

      try {
        // Setup automation data section
        string dataString;
        Object data;
        string section = null;
        // Builds the double-null-terminated block the API expects. For example, keys {"A","B"}
        // with values {1,2} give "A=1\0B=2\0\0". With empty arrays the section is just "\0". Each
        // key and value is turned into text with ToString, so a null entry throws and is caught
        // below.
        for ( int i = 0; i < keys.Length; i++ ) {
          data = keys[i];
          dataString = data.ToString();
          dataString = dataString + "=";

          data = values[i];
          dataString = dataString + data.ToString();

          dataString = dataString + '\0';
          section = section + dataString;
        }
        section = section + '\0';

        // Writes the block under the identifier section, replacing that section's existing keys in
        // the file.
        bSuccess = WritePrivateProfileSection(identifier, section,
          this._viewAutomationDataFilePath);
      } catch ( System.Exception e ) {
        bSuccess = false;
        Logger.LogErr(
          "CacheViewAutomationData - Exception calling WritePrivateProfileSection API, message = " +
          e.ToString());
      }

      if ( bSuccess ) {
        Logger.LogInfo(
          "CacheViewAutomationData - Wrote automation data for identifier = " +
          identifier + " to file with name = " +
          this._viewAutomationDataFilePath);
      } else {
        Logger.LogErr(
          "CacheViewAutomationData - result from WritePrivateProfileSection call indicates a failure to write automation data for identifier = " + 
          identifier + " to file with name = " +
          this._viewAutomationDataFilePath);
      }


    }

    public virtual void ClearViewAutomationData() {

      if ( this._QAMode == false ) return;
      // Without a cached path, nothing has been written in this form's lifetime, so there is
      // nothing to delete.
      if ( this._viewAutomationDataFilePath == null ) return;

      try {
        // Does file exist?
        if ( System.IO.File.Exists(this._viewAutomationDataFilePath) ) {
          // Yes, delete it
          System.IO.File.Delete(this._viewAutomationDataFilePath);
        }
        // Cleared only after a successful delete. If the delete throws, the path is kept, and
        // later writes reuse it without creating the directory again.
        this._viewAutomationDataFilePath = null;
      } catch ( System.Exception e ) {

        Logger.LogErr("ClearViewAutomationData - Exception deleting the automation file with path = " +
          this._viewAutomationDataFilePath +
          ", exception message = " + e.ToString());
      }

    }

    #endregion

    /// <summary>
    /// Each assignment rewrites the hidden label as "status:busy" or "status:idle". Until the first
    /// assignment, the label shows the designer text "idle" without the prefix.
    /// </summary>
    public bool ViewBusy {
      set {
        _viewBusy = value;
        if ( _viewBusy ) {
          _idleIndicator.Text = VIEW_STATUS_TEXT + VIEW_BUSY_TEXT;
        } else {
          _idleIndicator.Text = VIEW_STATUS_TEXT + VIEW_IDLE_TEXT;
        }
      }
      get {
        return _viewBusy;
      }
    }

    private LoggingHelper Logger {
      get {
        if ( null == _logger ) {
          // The logger takes its name from the form's Text at first use; changing Text afterwards
          // does not rename it.
          _logger = new LoggingHelper(this.Text);
        }
        return _logger;
      }
    }

  }
}
