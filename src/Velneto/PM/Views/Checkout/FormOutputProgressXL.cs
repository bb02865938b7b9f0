using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using ALARMOBJECTSLib;

using Velneto.RetailPlatform.RBMSupport;
using System.Threading.Tasks;

namespace Velneto.PM.Views.Checkout
{
  /// <summary>
  /// Summary description for FormOutputProgressXL.
  /// </summary>
  public class FormOutputProgressXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskViewTransition2
  {
    # region AlarmCodes
    /// <summary>International string to be used by GUI designers to show an alarm that's not implemented.</summary>
    public static readonly string AlarmTypeUnrecognized = "Unrecognized";
    /// <summary>International string to be used by GUI designers to show an alarm to load a CD.</summary>
    public static readonly string AlarmTypeLoadCD = "LoadCD";
    /// <summary>International string to be used by GUI designers to show an alarm to load a CD when the CD Power Saver is enabled.</summary>
    public static readonly string AlarmTypeLoadCDAuto = "LoadCDAuto";
    /// <summary>International string to be used by GUI designers to show an alarm to load a DVD when the CD Power Saver is enabled.</summary>
    public static readonly string AlarmTypeLoadDVD = "LoadDVD";
    /// <summary>International string to be used by GUI designers to show an alarm to load a DVD when the CD Power Saver is enabled.</summary>
    public static readonly string AlarmTypeLoadDVDAuto = "LoadDVDAuto";
    /// <summary>International string to be used by GUI designers to show an alarm to load a USB.</summary>
    public static readonly string AlarmTypeLoadUSB = "LoadUSB";
    /// <summary>International string to be used by GUI designers to show an alarm to load a floppy.</summary>
    public static readonly string AlarmTypeLoadFloppy = "LoadFloppy";
    /// <summary>International string to be used by GUI designers to show an message reporting success.</summary>
    public static readonly string AlarmTypeSuccess = "Success";
    /// <summary>International string to be used by GUI designers to show an alarm requiring a trip to the back room.</summary>
    public static readonly string AlarmTypeFatal = "Fatal";
    /// <summary>International string to be used by GUI designer to show an alarm that's impossible (i.e. harrassment).</summary>
    public static readonly string AlarmTypeImpossible = "Impossible";
    /// <summary>International string to be used by GUI designer to show an alarm that the CD blanks are about to run out.</summary>
    public static readonly string AlarmTypeLowMedia = "LowMedia";
    /// <summary>International string to be used by GUI design to show an alarm that told the DM to switch burners.</summary>
    public static readonly string AlarmTypeAutoSwitch = "AutoSwitch";
    # endregion

    // required Windows Form designer variable
    private Container components = null;

    /// <summary>
    /// Shortcut to the 2 parameter version of the controller interface.
    /// </summary>
    private FormOutputProgress.IController2 MyController  => Controller as FormOutputProgress.IController2;

    /// <summary>Text area at the bottom of the form.</summary>
    private TextField bottomAreaText;
    /// <summary>Label for the CD (DVD, USB) count.</summary>
    private TransparentLabel cdLabel;
    /// <summary>CD (DVD, USB) count.</summary>
    private TextField cdText;
    /// <summary>Label for the floppy count.</summary>
    private TransparentLabel floppiesLabel;
    /// <summary>Floppy count.</summary>
    private TextField floppyText;
    /// <summary>Label for the print count.</summary>
    private TransparentLabel printsLabel;
    /// <summary>Print count.</summary>
    private TextField printsText;

    /// <summary>Writing CDs</summary>
    private bool _writingCD = false;
    /// <summary>Writing DVDs</summary>
    private bool _writingDVD = false;
    /// <summary>Writing USBs</summary>
    private bool _writingUSB = false;
    /// <summary>Writing Floppies</summary>
    private bool _writingFloppy = false;
    /// <summary>The last message displayed in the bottom area of this form.</summary>
    private string _lastMessageKey;
    ///<summary>Contains the host busy messages and retry button.</summary>
    private KioskMessageWindowXL _hostBusyDialog;
    /// <summary>Holds the failed dialog.</summary>
    private KioskMessageWindowXL _failedDialog;
    /// <summary>Logging helper</summary>
    private LoggingHelper _logger;

    /// <summary>True if all CDs are done</summary>
    private bool AllCDsDone = true;
    /// <summary>True if all DVDs are done</summary>
    private bool AllDVDsDone = true;
    /// <summary>True if all USBs are done</summary>
    private bool AllUSBsDone = true;
    /// <summary>True if all floppies are done</summary>
    private bool AllFloppiesDone = true;

    // USB Progress
    private int _numberUSBOrdered     = 0;

    private int _numberUSBCompleted   = 0;

    private System.Timers.Timer _usbFakeProgressTimer = null;
    private int _usbProgress = 0;
    private bool _usbTimerRunning = false;
    private const double USB_PROGRESS_FACTOR = 12.0;
    private const double MIN_USB_PROGRESS_INTERVAL = 100.0;
    private int _usbProgressInterval = 2;

    // Animations
    private object mediaLockObject;
    /// <summary>The container for the WPF MediaElement that plays the animation clips.</summary>
    private ElementHost elementHost;
    /// <summary>The WPF MediaElement that plays the animation clips.</summary>
    private RpMediaElement mediaElement;

    /// <summary>OK button.</summary>
    private ImageButtonWithLabel okButton;
    /// <summary>Cancel button.</summary>
    private ImageButtonWithLabel cancelButton;
    /// <summary>Switch button.</summary>
    private ImageButtonWithLabel switchButton;
    /// <summary>
    /// Constant for "ok button" returns from ShowYouTellMe form
    /// </summary>
    public const int RespondOK = 0;

    /// <summary>
    /// Constant for "cancel button" returns from ShowYouTellMe form
    /// </summary>
    public const int RespondCancel = 1;

    /// <summary>
    /// The "alarm cleared" constanta; alarm response values are otherwise 0+
    /// </summary>
    public const int AlarmCleared = -1;
    /// <summary>
    /// Constase for "switch burners" return from ShowYouTellMe form
    /// </summary>
    public const int RespondSwitch = 2;

    /// <summary>
    /// Our local delegate for Navigating a view.
    /// </summary>
    /// <param name="navValue"></param>
    public delegate void NavDelegate(string navValue);

    /// <summary>
    /// FormOutputProgressXL constructor.
    /// </summary>
    /// <param name="viewSettings">Passed to body views by the engine.</param>
    public FormOutputProgressXL(ViewSettings viewSettings) : base(viewSettings)
    {
      this.InitializeComponent();
      _logger      = new LoggingHelper("FormOutputProgressXL");
      mediaLockObject = new object();
    } // FormOutputProgress( ViewSettings )

    /// <summary>
    /// Releases the resources used by the Form.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        this.StopMovie();

        this.StopListening();

        if (components != null) 
        {
          components.Dispose();
        }

        this.DisposeElementHostControls();
      }
      base.Dispose( disposing );
    } // Dispose( bool )

    /// <summary>
    /// Dispose all the ElementHost controls (ElementHost, mediaElement, SizeChanged handlers, etc)
    /// and clear the references to them.  This will release all the resources that they are using.
    /// </summary>
    private void DisposeElementHostControls()
    {
        try
        {
            if (elementHost != null)
            {

                System.Windows.FrameworkElement frameworkElement = elementHost.Child as System.Windows.FrameworkElement;
                if (frameworkElement != null)
                {
                    // Remove the ElementHost's SizeChanged event handler from the child
                    System.Windows.SizeChangedEventHandler sizeChangedHandler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                    frameworkElement.SizeChanged -= sizeChangedHandler;
                }
                elementHost.Child = null;
                elementHost.Dispose();
                elementHost.Parent = null;
                elementHost = null;
            }
        }
        catch (Exception e)
        {
            LoggingHelper log = new LoggingHelper("FormOutputProgressXL");
            log.LogErr("Error disposing ElementHost and associated controls: " + e.Message);
        }
    }

    /// <summary>
    /// Sets up the form: builds the form designer controls and variables.
    /// </summary>
    private void InitializeComponent()
    {
      this.elementHost = new System.Windows.Forms.Integration.ElementHost();
      this.bottomAreaText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.cdLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.cdText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.floppiesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.floppyText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.printsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.printsText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.okButton = new ImageButtonWithLabel();
      this.cancelButton = new ImageButtonWithLabel();
      this.switchButton = new ImageButtonWithLabel();
      this.SuspendLayout();
      // 
      // bottomAreaText
      // 
      this.bottomAreaText.DatabaseKey = "FormOutputProgress.OutputErrorBox";
      this.bottomAreaText.ForeColor = System.Drawing.Color.White;
      this.bottomAreaText.Location = new System.Drawing.Point(424, 783);
      this.bottomAreaText.Name = "bottomAreaText";
      this.bottomAreaText.Size = new System.Drawing.Size(630, 187);
      this.bottomAreaText.TabIndex = 18;
      this.bottomAreaText.TabStop = false;
      this.bottomAreaText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.bottomAreaText.TextAlignLocked = false;
      this.bottomAreaText.TextColorKey = null;
      this.bottomAreaText.TextDatabaseKey = null;
      this.bottomAreaText.TextFontCategory = TextCategory.Message;
      this.bottomAreaText.TextMargin = 10;
      this.bottomAreaText.TextOpacity = ((byte)(255));
      this.bottomAreaText.TextTrimming = System.Drawing.StringTrimming.Word;
      this.bottomAreaText.TextUseParentText = true;
      // 
      // cdLabel
      // 
      this.cdLabel.DatabaseKey = "FormOutputProgress.CDsCompleted";
      this.cdLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.cdLabel.FontCategory = TextCategory.Form;
      this.cdLabel.ForeColor = System.Drawing.Color.White;
      this.cdLabel.IdentifierForControl = null;
      this.cdLabel.Location = new System.Drawing.Point(1534, 593);
      this.cdLabel.Name = "cdLabel";
      this.cdLabel.Size = new System.Drawing.Size(334, 68);
      this.cdLabel.StaticContentControl = true;
      this.cdLabel.TabIndex = 19;
      this.cdLabel.Text = "label";
      this.cdLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.cdLabel.TextAlignLocked = false;
      this.cdLabel.TextColorKey = "Form.SmallButtonLabel";
      this.cdLabel.TextDatabaseKey = "FormOutputProgress.CDsCompleted";
      this.cdLabel.TextFontCategory = TextCategory.Form;
      this.cdLabel.TextMargin = 0;
      this.cdLabel.TextOpacity = ((byte)(255));
      this.cdLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.cdLabel.TextUseParentText = true;
      this.cdLabel.Trimming = System.Drawing.StringTrimming.Word;
      this.cdLabel.Visible = false;
      // 
      // cdText
      // 
      this.cdText.DatabaseKey = "Common.OrderBoxLarge";
      this.cdText.ForeColor = System.Drawing.Color.White;
      this.cdText.Location = new System.Drawing.Point(1635, 661);
      this.cdText.Name = "cdText";
      this.cdText.Size = new System.Drawing.Size(134, 27);
      this.cdText.TabIndex = 20;
      this.cdText.TabStop = false;
      this.cdText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.cdText.TextAlignLocked = false;
      this.cdText.TextColorKey = "Common.Color.Blue";
      this.cdText.TextDatabaseKey = "";
      this.cdText.TextFontCategory = TextCategory.Form;
      this.cdText.TextMargin = 3;
      this.cdText.TextOpacity = ((byte)(255));
      this.cdText.TextTrimming = System.Drawing.StringTrimming.Word;
      this.cdText.TextUseParentText = true;
      this.cdText.Visible = false;
      // 
      // floppiesLabel
      // 
      this.floppiesLabel.DatabaseKey = "FormOutputProgress.FloppiesCompleted";
      this.floppiesLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.floppiesLabel.FontCategory = TextCategory.Form;
      this.floppiesLabel.ForeColor = System.Drawing.Color.White;
      this.floppiesLabel.IdentifierForControl = null;
      this.floppiesLabel.Location = new System.Drawing.Point(1534, 857);
      this.floppiesLabel.Name = "floppiesLabel";
      this.floppiesLabel.Size = new System.Drawing.Size(334, 25);
      this.floppiesLabel.StaticContentControl = true;
      this.floppiesLabel.TabIndex = 21;
      this.floppiesLabel.Text = "label";
      this.floppiesLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.floppiesLabel.TextAlignLocked = false;
      this.floppiesLabel.TextColorKey = "Form.SmallButtonLabel";
      this.floppiesLabel.TextDatabaseKey = "FormOutputProgress.FloppiesCompleted";
      this.floppiesLabel.TextFontCategory = TextCategory.Form;
      this.floppiesLabel.TextMargin = 0;
      this.floppiesLabel.TextOpacity = ((byte)(255));
      this.floppiesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.floppiesLabel.TextUseParentText = true;
      this.floppiesLabel.Trimming = System.Drawing.StringTrimming.Word;
      this.floppiesLabel.Visible = false;
      // 
      // floppyText
      // 
      this.floppyText.DatabaseKey = "Common.OrderBoxLarge";
      this.floppyText.ForeColor = System.Drawing.Color.White;
      this.floppyText.Location = new System.Drawing.Point(1635, 885);
      this.floppyText.Name = "floppyText";
      this.floppyText.Size = new System.Drawing.Size(134, 27);
      this.floppyText.TabIndex = 22;
      this.floppyText.TabStop = false;
      this.floppyText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.floppyText.TextAlignLocked = false;
      this.floppyText.TextColorKey = "Common.Color.Blue";
      this.floppyText.TextDatabaseKey = "";
      this.floppyText.TextFontCategory = TextCategory.Form;
      this.floppyText.TextMargin = 3;
      this.floppyText.TextOpacity = ((byte)(255));
      this.floppyText.TextTrimming = System.Drawing.StringTrimming.Word;
      this.floppyText.TextUseParentText = true;
      this.floppyText.Visible = false;
      // 
      // elementHost
      // 
      this.elementHost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(231)))), ((int)(((byte)(227)))), ((int)(((byte)(222)))));
      this.elementHost.Location = new System.Drawing.Point(387, 223);
      this.elementHost.Name = "elementHost";
      this.elementHost.Size = new System.Drawing.Size(710, 469);
      this.elementHost.TabIndex = 1;
      this.elementHost.Text = "elementHost";
      this.elementHost.Visible = false;
      // 
      // printsLabel
      // 
      this.printsLabel.DatabaseKey = "FormOutputProgress.PrintsCompleted";
      this.printsLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.printsLabel.FontCategory = TextCategory.Form;
      this.printsLabel.ForeColor = System.Drawing.Color.White;
      this.printsLabel.IdentifierForControl = null;
      this.printsLabel.Location = new System.Drawing.Point(1534, 410);
      this.printsLabel.Name = "printsLabel";
      this.printsLabel.Size = new System.Drawing.Size(334, 25);
      this.printsLabel.StaticContentControl = true;
      this.printsLabel.TabIndex = 23;
      this.printsLabel.Text = "label";
      this.printsLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.printsLabel.TextAlignLocked = false;
      this.printsLabel.TextColorKey = "Form.SmallButtonLabel";
      this.printsLabel.TextDatabaseKey = "FormOutputProgress.PrintsCompleted";
      this.printsLabel.TextFontCategory = TextCategory.Form;
      this.printsLabel.TextMargin = 0;
      this.printsLabel.TextOpacity = ((byte)(255));
      this.printsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.printsLabel.TextUseParentText = true;
      this.printsLabel.Trimming = System.Drawing.StringTrimming.Word;
      this.printsLabel.Visible = false;
      // 
      // printsText
      // 
      this.printsText.DatabaseKey = "Common.OrderBoxLarge";
      this.printsText.ForeColor = System.Drawing.Color.White;
      this.printsText.Location = new System.Drawing.Point(1635, 437);
      this.printsText.Name = "printsText";
      this.printsText.Size = new System.Drawing.Size(134, 27);
      this.printsText.TabIndex = 24;
      this.printsText.TabStop = false;
      this.printsText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.printsText.TextAlignLocked = false;
      this.printsText.TextColorKey = "Common.Color.Blue";
      this.printsText.TextDatabaseKey = "";
      this.printsText.TextFontCategory = TextCategory.Form;
      this.printsText.TextMargin = 3;
      this.printsText.TextOpacity = ((byte)(255));
      this.printsText.TextTrimming = System.Drawing.StringTrimming.Word;
      this.printsText.TextUseParentText = true;
      this.printsText.Visible = false;
      // 
      // okButton
      //       
      this.okButton.ButtonSize = new System.Drawing.Size(111, 91);
      this.okButton.Checked = false;
      this.okButton.DatabaseKey = "Common.CheckmarkLg";
      this.okButton.FontCategory = TextCategory.Form;
      this.okButton.Hilighted = false;
      this.okButton.IdentifierForControl = null;
      this.okButton.Location = new System.Drawing.Point(1169, 219);
      this.okButton.Name = "okButton";
      this.okButton.SecureLogging = false;
      this.okButton.Size = new System.Drawing.Size(191, 153);
      this.okButton.StaticContentControl = true;
      this.okButton.TabIndex = 32;
      this.okButton.Text = "okButton";
      this.okButton.TextAlignLocked = false;
      this.okButton.TextColorKey = "Form.SmallButtonLabel";
      this.okButton.TextDatabaseKey = "Common.OK";
      this.okButton.TextFontCategory = TextCategory.Form;
      this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this.okButton.TextMargin = 0;
      this.okButton.TextOpacity = ((byte)(255));
      this.okButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.okButton.TextUseParentText = false;
      this.okButton.Trimming = System.Drawing.StringTrimming.Word;
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.ButtonSize = new System.Drawing.Size(111, 91);
      this.cancelButton.Checked = false;
      this.cancelButton.DatabaseKey = "Common.CancelXLarge";
      this.cancelButton.FontCategory = TextCategory.Form;
      this.cancelButton.Hilighted = false;
      this.cancelButton.IdentifierForControl = null;
      this.cancelButton.Location = new System.Drawing.Point(1130, 573);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.SecureLogging = false;
      this.cancelButton.Size = new System.Drawing.Size(269, 208);
      this.cancelButton.StaticContentControl = true;
      this.cancelButton.TabIndex = 33;
      this.cancelButton.Text = "cancelButton";
      this.cancelButton.TextAlignLocked = false;
      this.cancelButton.TextColorKey = "Form.SmallButtonLabel";
      this.cancelButton.TextDatabaseKey = "FormOutputProgress.CancelAllCDs";
      this.cancelButton.TextFontCategory = TextCategory.Form;
      this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this.cancelButton.TextMargin = 0;
      this.cancelButton.TextOpacity = ((byte)(255));
      this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.cancelButton.TextUseParentText = false;
      this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // switchButton
      // 
      this.switchButton.ButtonSize = new System.Drawing.Size(111, 91);
      this.switchButton.Checked = false;
      this.switchButton.DatabaseKey = "FormOutputProgress.SmallYellowCD";
      this.switchButton.FontCategory = TextCategory.Form;
      this.switchButton.Hilighted = false;
      this.switchButton.IdentifierForControl = null;
      this.switchButton.Location = new System.Drawing.Point(1169, 396);
      this.switchButton.Name = "switchButton";
      this.switchButton.SecureLogging = false;
      this.switchButton.Size = new System.Drawing.Size(191, 153);
      this.switchButton.StaticContentControl = true;
      this.switchButton.TabIndex = 34;
      this.switchButton.Text = "switchButton";
      this.switchButton.TextAlignLocked = false;
      this.switchButton.TextColorKey = "Form.SmallButtonLabel";
      this.switchButton.TextDatabaseKey = "FormOutputProgress.SwitchToInternal";
      this.switchButton.TextFontCategory = TextCategory.Form;
      this.switchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this.switchButton.TextMargin = 0;
      this.switchButton.TextOpacity = ((byte)(255));
      this.switchButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.switchButton.TextUseParentText = false;
      this.switchButton.Trimming = System.Drawing.StringTrimming.Word;
      this.switchButton.UseVisualStyleBackColor = true;
      this.switchButton.Click += new System.EventHandler(this.switchButton_Click);
      // 
      // FormOutputProgressXL
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.switchButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.floppyText);
      this.Controls.Add(this.floppiesLabel);
      this.Controls.Add(this.cdText);
      this.Controls.Add(this.cdLabel);
      this.Controls.Add(this.printsText);
      this.Controls.Add(this.printsLabel);
      this.Controls.Add(this.bottomAreaText);
      this.Controls.Add(this.elementHost);
      this.Name = "FormOutputProgressXL";
      this.ShowInTaskbar = false;
      this.Text = "FormOutputProgressXL";
      this.Controls.SetChildIndex(this.bottomAreaText, 0);
      this.Controls.SetChildIndex(this.printsLabel, 0);
      this.Controls.SetChildIndex(this.printsText, 0);
      this.Controls.SetChildIndex(this.cdLabel, 0);
      this.Controls.SetChildIndex(this.cdText, 0);
      this.Controls.SetChildIndex(this.floppiesLabel, 0);
      this.Controls.SetChildIndex(this.floppyText, 0);
      this.Controls.SetChildIndex(this.okButton, 0);
      this.Controls.SetChildIndex(this.cancelButton, 0);
      this.Controls.SetChildIndex(this.switchButton, 0);
      this.Controls.SetChildIndex(this.elementHost, 0);
      this.ResumeLayout(false);

    } // InitializeComponent()


    #region Define Kiosk Form View lifecycle
    /// <summary>
    /// This method is called when the Form View is shown.
    /// </summary>
    /// <remarks>
    /// It is used to show busy and to subscribe to PrintingCompleted and StatusReceived events.
    /// </remarks>
    public void KioskViewActivated()
    {
      this.ShowBusy();
      this.UpdateBottom("FormOutputProgress.StatusText", "Dialog.PleaseWait");

      this.MyController.CDsCompletedChanged += new FormOutputProgress.OutputProgressEventHandler(OnCDsCompletedChanged);
      this.MyController.DVDsCompletedChanged += new FormOutputProgress.OutputProgressEventHandler(OnDVDsCompletedChanged);
      this.MyController.USBsCompletedChanged += new FormOutputProgress.OutputProgressEventHandler(OnUSBsCompletedChanged);
      this.MyController.FloppiesCompletedChanged += new FormOutputProgress.OutputProgressEventHandler(OnFloppiesCompletedChanged);
      this.MyController.PrintsCompletedChanged += new FormOutputProgress.OutputProgressEventHandler(OnPrintsCompletedChanged);
      this.MyController.OrderCompleted += new FormOutputProgress.DatalessEventHandler(OnOrderCompleted);

      this.MyController.StatusReceived += new FormOutputProgress.StatusMessageEventHandler(this.MyController_StatusReceived);
      this.MyController.AlarmRaised += new FormOutputProgress.AlarmEventHandler(this.MyController_AlarmRaised);
      this.MyController.AlarmCleared += new FormOutputProgress.AlarmEventHandler(this.MyController_AlarmCleared);
      this.MyController.HostBusy += new FormOutputProgress.HostBusyHandler(this.MyController_HostBusy);
      this.MyController.DelegatedCDOrderStarted +=new EventHandler(MyController_DelegatedCDOrderStarted);
      
      
      if (this.MyController is FormOutputProgress.IController3)
        ((FormOutputProgress.IController3) this.MyController).DelegatedProductFailed += new FormOutputProgress.DatalessEventHandler(MyController_DelegatedProductFailed);

      if (this.MyController is FormOutputProgress.IController4)
      {
          ((FormOutputProgress.IController4) this.MyController).USBStatus += new FormOutputProgress.USBStatusEventHandler(FormOutputProgressXL_USBStatus);
      }
      
      this.MyController.EnteringForm();

      // tell the controller its okay to start receiving events
      this.MyController.HookedUp();

      // disable the idle timeout; this should run after HookedUp()
      BeginInvoke(new EventHandler(DisableIdleTimeout), this, null);

      // make sure the host isn't busy
      BeginInvoke( new FormOutputProgress.DatalessEventHandler(CheckHostBusyStatus) );
    } // KioskViewActivated()

    private void FormOutputProgressXL_USBStatus(int totalSize)
    {
        double totalMS = totalSize / USB_PROGRESS_FACTOR * 1000.0;
        double progressInterval = totalMS / (100 / _usbProgressInterval);

        if (progressInterval < MIN_USB_PROGRESS_INTERVAL)
        {
            progressInterval = MIN_USB_PROGRESS_INTERVAL;
            double timesLimit = totalMS / progressInterval;
            _usbProgressInterval = (int)(MIN_USB_PROGRESS_INTERVAL / timesLimit);
        }
        else if (totalSize > 3000)
        {
            _usbProgressInterval = 1;
            progressInterval = totalMS / MIN_USB_PROGRESS_INTERVAL;
        }

        _logger.LogInfo("totalSize: " + totalSize.ToString() + " progressInterval: " + progressInterval.ToString());
        
        _usbFakeProgressTimer = new System.Timers.Timer();
        _usbFakeProgressTimer.Interval = progressInterval;
        _usbFakeProgressTimer.SynchronizingObject = this;
        _usbFakeProgressTimer.Elapsed += new ElapsedEventHandler(_fakeProgressTimer_Elapsed);
        _usbFakeProgressTimer.Enabled = true;
        _usbTimerRunning = true;
    }


    private void _fakeProgressTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        
        if (_usbFakeProgressTimer == null)
            return;

        _usbProgress += _usbProgressInterval;

        if (_usbProgress <= 99)
        {
            this.UpdateBottom("FormOutputProgress.StatusText", MediaSupport.Instance.GetTextStringSubst("FormOutputProgress.USBWritingProgress", new string[] {_usbProgress.ToString()}));
            return;
        }
        
    }

    private void StopFakeProgressTimer()
    {
        _usbProgress = 0;
        _usbTimerRunning = false;
        if (_usbFakeProgressTimer != null)
        {
            _usbFakeProgressTimer.Elapsed -= new ElapsedEventHandler(_fakeProgressTimer_Elapsed);
            _usbFakeProgressTimer.Enabled = false;
            _usbFakeProgressTimer.Dispose();
            _usbFakeProgressTimer = null;
        }
    }

    private void DisableIdleTimeout(Object sender, EventArgs e)
    {
      KioskIdleTimeout.Enabled = false;
    } // DisableIdleTimeout( Object, EventArgs )

    private void CheckHostBusyStatus()
    {
      // stop the idle timeout
      if (KioskIdleTimeout.Enabled)
      {
        KioskIdleTimeout.Enabled = false;
      } // if IdleTimeout is enabled

      this.MyController.CheckHostBusyStatus();

      if( this.MyController.IsOrderFinished )
      {
        this.MyController.DoEnd();
      } // if order is finished
    } // CheckHostBusyStatus()

    /// <summary>
    /// This method is called when the Form View is hidden.
    /// </summary>
    public void KioskViewRemoved()
    {
      this.StopMovie();
      if (this.MyController is FormOutputProgress.IController4)
      {
         ((FormOutputProgress.IController4)this.MyController).LeavingForm();
      }
    } // KioskViewRemoved()

    private async void StartMovie( String movieName )
    {
      if ( (this.mediaElement != null) &&
           this.mediaElement.IsLoaded &&
          (this.mediaElement.FileName == FlashVars.GetMultiMedia(MediaSupport.Instance, movieName)) )
      {
        this._logger.LogInfo("StartMovie({0}): already playing that movie.",movieName);
        return;
      } // if already playing this clip then don't do anything to the element

      this.elementHost.Visible = false;
      this.elementHost.Child = null;
      this.mediaElement = null;
      
      await Task.Delay(500);
      lock(this.mediaLockObject)
      {
        try
        {
          this.mediaElement = new RpMediaElement();
          if (elementHost != null)
          {
              this.mediaElement.Width = elementHost.Width;
              this.mediaElement.Height = elementHost.Height;
              this.mediaElement.FileName = FlashVars.GetMultiMedia(MediaSupport.Instance, movieName);
              this.elementHost.Child = this.mediaElement;
              this.elementHost.Visible = true;
              this.elementHost.BringToFront();
          }
          else
          {
              _logger.LogErr("StartMovie({0}): elementHost is NULL ");
          }
        }
        catch (Exception exception)
        {
          this._logger.LogErr("StartMovie({0}): threw and exception: ", exception.Message);
        } 
      } // lock
    } // StartMovie( string )

    private void StopMovie()
    {
      this.elementHost.Visible = false;
      this.elementHost.Child = null;
      this.mediaElement = null;
    } // StopMovie()

        #endregion

    #region Define Methods of the IKioskViewTransition Interface
    /// <summary>
    /// This method asks the controller for the next view to navigate to.
    /// </summary>
    /// <returns>ViewChange value indicating the next view.</returns>
    public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
    {
      string navValue;
      ViewChange viewChangeValue = this.MyController.ShouldShowForm( out navValue );

      if( viewChangeValue == ViewChange.Normal )
      {
        NavDelegate d = new NavDelegate(this.DoTheNav);
        // Trampolining off this event is okay, since it will land the navigation request
        // back on the UI thread from where it came in the first place (i.e. its not
        // cross threaded.
        this.BeginInvoke(d, new string[] {navValue});
      } // if should auto navigate

      return viewChangeValue;
    } // InitializeKioskFormView()

    /// <summary>
    /// Keep us from being passed.
    /// </summary>
    /// <param name="navValue"></param>
    private void DoTheNav(string navValue) 
    {
      base.Navigator.Navigate( navValue );
    } // DoTheNav( string )
    #endregion

    #region Button Handlers
    private void okButton_Click(object sender, EventArgs e)
    {
      this.ShowBusy();
      this.MyController.Respond( FormOutputProgressXL.RespondOK );
    } // okButton_Click( object, EventArgs )

    private void cancelButton_Click(object sender, EventArgs e)
    {
      this.ShowBusy();
      this.MyController.Respond( FormOutputProgressXL.RespondCancel );
    } // cancelButton_Click( object, EventArgs )

    private void switchButton_Click(object sender, EventArgs e)
    {
      this.ShowBusy();
      this.MyController.Respond( FormOutputProgressXL.RespondSwitch );
    } // switchButton_Click( object, EventArgs )
    #endregion

    #region OutputProgress Event Handlers

    /// <summary>
    /// Event Handler to detect CD writing status from interface.
    /// </summary>
    /// <param name="ndone"></param>
    /// <param name="nordered"></param>
    private void OnCDsCompletedChanged(int ndone, int nordered)
    {
      if (this.InvokeRequired)
      {
        FormOutputProgress.OutputProgressEventHandler d 
          = new FormOutputProgress.OutputProgressEventHandler(OnCDsCompletedChanged);
        this.Invoke( d,new Object[] {ndone, nordered});
      }
      else
      {
        if (nordered > 0)
        {
          AllCDsDone = false;
          this._writingCD = true;
          string num =  MediaSupport.Instance.GetTextStringSubst("FormOutputProgress.XofY", new string[] {ndone.ToString(), nordered.ToString()});
          this.cdText.Text = num; 
          this.cdLabel.TextDatabaseKey = "FormOutputProgress.CDsCompleted";
          this.cdLabel.Visible = true;
          this.cdText.Visible = true;
          this.cdText.BringToFront();
          this.cdLabel.BringToFront();
          if (ndone >= nordered)
          {
            AllCDsDone = true;
            if (AllCDsDone && AllDVDsDone && AllUSBsDone && AllFloppiesDone)
              OnOrderCompleted();
          }
        }
      }
    }
    private void OnDVDsCompletedChanged(int ndone, int nordered)
    {
      // All is the same as CDs - that code has a seperate alarm used. This works OK for now.
      if (this.InvokeRequired)
      {
        FormOutputProgress.OutputProgressEventHandler d 
          = new FormOutputProgress.OutputProgressEventHandler(OnDVDsCompletedChanged);
        this.Invoke( d,new Object[] {ndone, nordered});
      }
      else
      {
        if (nordered > 0)
        {
          AllDVDsDone = false;
          this._writingDVD = true;
          string num =  MediaSupport.Instance.GetTextStringSubst("FormOutputProgress.XofY", new string[] {ndone.ToString(), nordered.ToString()});
          this.cdText.Text = num; 
          this.cdLabel.TextDatabaseKey = "FormOutputProgress.DVDsCompleted";
          this.cdLabel.Visible = true;
          this.cdText.Visible = true;
          this.cdText.BringToFront();
          this.cdLabel.BringToFront();
          if (ndone >= nordered)
          {
            AllDVDsDone = true;
            if (AllCDsDone && AllDVDsDone && AllUSBsDone && AllFloppiesDone)
              OnOrderCompleted();
          }
        }
      }
    }
    private void OnUSBsCompletedChanged(int ndone, int nordered)
    {
        if (this.InvokeRequired)
        {
            FormOutputProgress.OutputProgressEventHandler d
              = new FormOutputProgress.OutputProgressEventHandler(OnUSBsCompletedChanged);
            this.Invoke(d, new Object[] { ndone, nordered });
        }
        else
        {
          UpdateUSBStatus(ndone, nordered);
          _numberUSBCompleted = ndone;
          _numberUSBOrdered   = nordered;
          if (nordered > 0)
          {
            this.UpdateBottom("FormOutputProgress.StatusText", "Common.PreparingImages");
            HandleUSBStatus(null);
          }
        }
    }

    private void UpdateUSBStatus(int ndone, int nordered)
    {
      if (nordered > 0)
      {
        AllUSBsDone = false;
        this._writingUSB = true;
        string num = MediaSupport.Instance.GetTextStringSubst("FormOutputProgress.XofY", new string[] { ndone.ToString(),nordered.ToString() });
        this.cdText.Text = num;
        this.cdLabel.TextDatabaseKey = "FormOutputProgress.USBsCompleted";
        this.cdLabel.Visible = true;
        this.cdText.Visible = true;
        this.cdText.BringToFront();
        this.cdLabel.BringToFront();
        if (ndone >= nordered)
        {
          AllUSBsDone = true;
          if (AllCDsDone && AllDVDsDone && AllUSBsDone && AllFloppiesDone)
            OnOrderCompleted();
        }
      }
    }

    private void HandleUSBStatus(string statustag)
    {
        if (string.IsNullOrEmpty(statustag))
        {
            this.UpdateBottom("FormOutputProgress.StatusText", "Common.PreparingImages");
            this.StartMovie(FlashVars.GetMultiMedia(MediaSupport.Instance, "FormOutputProgress.Busy"));
        }
        else
        {
            this.UpdateBottom("FormOutputProgress.StatusText", statustag);
            this.StartMovie(FlashVars.GetMultiMedia(MediaSupport.Instance, statustag));
        }
    }

    private void HandleUSBAlarm(string alarmNumber)
    {
        this.UpdateBottom("FormOutputProgress.StatusText", "DESC" + alarmNumber);

        string movieName = null;

        switch (alarmNumber)
        {
            case ("27-1"):
                movieName = FlashVars.GetMultiMedia(MediaSupport.Instance, "FormOutputProgress.LoadUSB");
                break;

            case ("27-5"):
                if (this._usbTimerRunning)
                    this.StopFakeProgressTimer();
                movieName = FlashVars.GetMultiMedia(MediaSupport.Instance, "FormOutputProgress.Busy");
                break;

            default:
                movieName = FlashVars.GetMultiMedia(MediaSupport.Instance, "FormOutputProgress.Busy");
                break;
        }

        if (!string.IsNullOrEmpty(movieName))
        {
            _logger.LogInfo("FileName = " + movieName);
            this.StartMovie(movieName);
        }

    }

    private void OnFloppiesCompletedChanged(int ndone, int nordered)
    {
      if (this.InvokeRequired)
      {
        FormOutputProgress.OutputProgressEventHandler d 
          = new FormOutputProgress.OutputProgressEventHandler(OnFloppiesCompletedChanged);
        this.Invoke(d, new Object[] { ndone, nordered  });
      }
      else
      {
        if (nordered > 0)
        {
          AllFloppiesDone = false;
          this._writingFloppy = true;
          string num =  MediaSupport.Instance.GetTextStringSubst("FormOutputProgress.XofY", new string[] {ndone.ToString(), nordered.ToString()});
          this.floppyText.Text = num;
          this.floppiesLabel.Visible = true;
          this.floppyText.Visible = true;
          this.floppyText.BringToFront();
          this.floppiesLabel.BringToFront();
          if (ndone >= nordered)
          {
            AllFloppiesDone = true;
            if (AllCDsDone && AllDVDsDone && AllUSBsDone && AllFloppiesDone)
              OnOrderCompleted();
          }
        }
      }
    }

    private void OnPrintsCompletedChanged(int ndone, int nordered)
    {
      if (this.InvokeRequired)
      {
        FormOutputProgress.OutputProgressEventHandler d 
          = new FormOutputProgress.OutputProgressEventHandler(OnPrintsCompletedChanged);
          this.Invoke(d, new Object[] { ndone, nordered });
      }
      else
      {
        if (nordered > 0)
        {
          string num = MediaSupport.Instance.GetTextStringSubst("FormOutputProgress.XofY", new string[]{ndone.ToString(),nordered.ToString()});
          this.printsText.Text = num;
          this.printsLabel.Visible = true;
          this.printsText.Visible = true;
          this.printsText.BringToFront();
          this.printsLabel.BringToFront();
        }
      }
    }

    /// <summary>
    /// Event Handler to get order completed status from interface.
    /// </summary>
    private void OnOrderCompleted()
    {
      if (this.InvokeRequired)
      {
        FormOutputProgress.DatalessEventHandler d 
          = new FormOutputProgress.DatalessEventHandler(OnOrderCompleted);
        this.Invoke(d, new object[] {});
      }
      else
      {
        if (mediaElement != null)
        {
            this.elementHost.Visible = false;
            this.elementHost.Child = null;
            this.mediaElement = null;
        }

        this.StopListening();

        // make sure the host busy dialog is CLOSED!!! Prevent AV if the host busy dialog is open and the order is finished.
        // funny, but this issue comes up on certain order/busy situations. This usually would NOT happen.
        try
        {
          this.ClearHostBusyDialog();
        }
        catch( Exception exception )
        {
          this._logger.LogWarn( "OnOrderCompleted --> Caught an exception clearing the host busy dialog.\n{0}", exception.Message );
        } // catch

        // notify the controller
        this.MyController.DoEnd();
      }
    } // OnOrderCompleted()

    /// <summary>
    /// Event Handler to get status from interface.
    /// </summary>
    /// <param name="statustag"></param>
    private void MyController_StatusReceived(string statustag)
    {
      if (this.InvokeRequired)
      {
        FormOutputProgress.StatusMessageEventHandler d 
          = new FormOutputProgress.StatusMessageEventHandler(this.MyController_StatusReceived);
        this.Invoke(d, new object[] {statustag});
      }
      else
      {
          if (!string.IsNullOrEmpty(statustag) && statustag.Contains("USB")) 
          {
              HandleUSBStatus(statustag);
              return;
          }
          else
              this.UpdateBottom("FormOutputProgress.StatusText", statustag);
      }
    } // MyController_StatusReceived( string )

    /// <summary>
    /// Event Handler to get alarm status from interface.
    /// </summary>
    /// <param name="alarm"></param>
    private void MyController_AlarmRaised(IEpxAlarm alarm) 
    {
      string alarmNumber = null;
      string alarmType = null;
      bool showOKButton = false,
        showCancelButton = false,
        showSwitchButton = false;

      // Some of the code that handles host alarms is NOT thread safe - wrap everything
      // up in an Invoke so that this event handler runs on the UI thread.
      if (this.InvokeRequired)
      {
        FormOutputProgress.AlarmEventHandler d 
          = new FormOutputProgress.AlarmEventHandler(this.MyController_AlarmRaised);
        this.Invoke(d, new object[] {alarm});
        return;
      }

      try
      {
        // figure out what type of alarm this is
        alarmNumber = (string) alarm.get_value("number");
        alarmType = Cfg.GetString("FormOutputProgressAlarmMap\\AlarmMap", alarmNumber, AlarmTypeUnrecognized);

        _logger.LogInfo("AlarmRaised alarm {0} type {1}",alarmNumber,alarmType);
        if (alarmType == AlarmTypeLowMedia)
        {
          // LOW MEDIA!!!! - Blank the error box.
          this.UpdateBottom(null, null);
          return;
        }
        else
        {
            if (alarmType == AlarmTypeSuccess)
            {
                // No error screen
                this.UpdateBottom("FormOutputProgress.ErrorText", "");
            }
            else
            {
                string movieName = "DESC" + alarmNumber;

                if (alarmType == AlarmTypeLoadDVD || alarmType == AlarmTypeLoadDVDAuto)
                {
                    int discType = this.MyController.DiscType;
                    if (discType != 0)
                    {
                        //Default to DVD-R Discs
                        movieName += "_Type" + discType.ToString();
                    }
                }

                this.UpdateBottom("FormOutputProgress.ErrorText", movieName);
                _logger.LogWarn("FormOutputProgress displayed to user: Key:" + movieName + " Message:" + MediaSupport.Instance.GetTextString(movieName));            
            }
        }
      }
      catch(Exception e)
      {
        this._logger.LogErr("Host alarm raised exception e1: " + e.ToString());
      }

      // Set up a little alarm-reponse-choice smartie to parse the alarm bag and
      // enable only as many buttons as are appropriate.
      try
      {
        EpxAlarmResponseHelper alarmResponseHelper = new EpxAlarmResponseHelper();
        alarmResponseHelper.Init(alarm);
        int cnt = alarmResponseHelper.GetChoiceCount();
        bool usbCompletionCounted = false;

        // Iterate through all the possible choices for alarm responses
        for (int i = 0; i < cnt; i++)
        {
          string choice = alarmResponseHelper.GetChoice(i);

          _logger.LogInfo("Available alarm response choice {0}", choice);

          // look for OK first; OK shows on all alarms with the exception of those with low media
          // (which generally don't have a ResponseBag at all)
          if (choice.Equals("BUTTON_CD_LOADED_OK")
            || choice.Equals("IDC_EPPBUTTON_BURN")
            || choice.Equals("COMMON_BUTTON_OK") 
            || choice.Equals("Close")
            || choice.Equals("COMMON_BUTTON_RETRY")
            || choice.Equals("Retry")
            || alarmNumber.Equals("27-6")
            || alarmNumber.Equals("15-2"))
          {
            if( alarmType != AlarmTypeSuccess )
            {
                showOKButton = true;
            }
            // USB stuff
            if (alarmNumber.Equals("27-6") && !usbCompletionCounted)
            {
                usbCompletionCounted = true;
                // stop the fake progress timer
                this.StopFakeProgressTimer();
                _numberUSBCompleted++;
                UpdateUSBStatus(_numberUSBCompleted, _numberUSBOrdered);
                if (_numberUSBCompleted == _numberUSBOrdered)
                {
                    this.MyController.Respond(FormOutputProgressXL.RespondOK); // respond OK immediately
                    if (this.MyController is FormOutputProgress.IController4)
                        ((FormOutputProgress.IController4)this.MyController).IsUSB = false;
                }
                else
                {
                    this.SendRBMSessionStart();
                }
            }
            if (alarmNumber.Equals("15-2")) // OutOfMemoryException
            {
                showOKButton = false;
                showCancelButton = true; // exit kiosk app when the disk is full
            }
          } // if( choiceFlags.OK )
          // next look for CANCEL
          else if (choice.Equals("COMMON_BUTTON_CANCEL") || choice.Equals("Cancel"))
          {
            showCancelButton = true;
          } // if( choiceFlags.Cancel )
          else if (choice.Equals("COMMON_BUTTON_SWITCH_DEVICE"))
          {
            // Assume we're going to show the switch button
            bool showSwitch = true;
            try
            {
              // Code to overcome GDDA Task 4038303 limitation of STL 7.4.
              // Specifically, the logic is inverted on the 'alarmrepeated' setting.
              // for now, ONLY have logic when the SWITCH choice button is present (since this method is
              // also called for other alarm codes returning the choice of CANCEL and OK)
              for (int index = 1; index <= alarm.Count; index++)
              {
                string bagName = null;
                Object o = null;

                ((IEpxAlarm2) alarm).get_Item2(index, ref bagName, ref o);

                this._logger.LogDebug("FormOutputProgress.MyController_AlarmRaised --> looking for bag name 'alarmrepeated' found '{0}'.", bagName);

                if (string.Compare(bagName, "alarmrepeated", true) == 0)
                {
                  if (System.Convert.ToBoolean(o))
                  {
                    // alarm was repeated - DO NOT display the switch button - a false positive
                    showSwitch = false;
                  } // if alarm was repeated don't show the button
                } // if we found alarmrepeated in the bag

              } // for each value in the response bags

            } // try
            catch (Exception e)
            {
              this._logger.LogErr("FormOutputProgress.MyController_AlarmRaised --> Caught an exception while rummaging through the alarm bag for alarm '{0}'.\n{1}", alarmNumber, e.Message);

              showSwitch = false;
            } // catch

            showSwitchButton = showSwitch;
          }
          else if (!choice.Equals("Close"))
          {
            _logger.LogErr("Unknown response choice {0} in alarm {1}", choice,alarmNumber);
          } // if-else

        } // for

      } // try
      catch(Exception e)
      {
        _logger.LogErr("MyController_AlarmRaised: exception: {0}",e.Message);
      } // catch

      try
      {
        // Selecitvely show and hide buttons based on the alarm's choice set
        if (alarmType == AlarmTypeUnrecognized)
        {
          _logger.LogErr("AlarmTypeUnrecognized {0}", alarmNumber);
        }
        else if( alarmType == AlarmTypeSuccess )
        {
          this.MyController.Respond(FormOutputProgressXL.RespondOK);
        } // if success don't prompt the user
        else if (alarmType == AlarmTypeAutoSwitch)
        {
          this.MyController.Respond(FormOutputProgressXL.RespondSwitch);
        } // if auto switch don't prompt
        else
        {
          string movieName = "FormOutputProgress." + alarmType;
          string movieFile;

          if (MyController.IsRetailerCD())
          { 
              string retailMovieName = movieName + "_RetailerCD";
              string retailCDBrand = new RetailerCDHelper().TextLabel;
              if (retailCDBrand == "RetailerCDText.Snappy")
                  retailMovieName = retailMovieName + "_Snappy";
              movieFile = FlashVars.GetMultiMedia(MediaSupport.Instance, retailMovieName);
          } // if( isRetailerCD )
          else
          {
              if (alarmType == AlarmTypeLoadDVD || alarmType == AlarmTypeLoadDVDAuto)
              {
                  int discType = this.MyController.DiscType;

                  if (discType != 0)
                  {
                      //Default to DVD-R Discs
                      movieName += "_Type" + discType.ToString();
                  }
              }
              movieFile = FlashVars.GetMultiMedia(MediaSupport.Instance, movieName);
          }

            if (this.MyController is FormOutputProgress.IController4 && ((FormOutputProgress.IController4) this.MyController).IsUSB)
                HandleUSBAlarm(alarmNumber);
            else
            {
                _logger.LogInfo("FormOutputProgress playing {0}", movieFile);

                if (movieFile != movieName)
                    this.StartMovie(movieFile);
            }

          // set the cancel button to not visible when we are writing
          string cancelTag = "FormOutputProgress.CancelAllCDs";
          if (alarmType == AlarmTypeLoadFloppy)
            cancelTag = "FormOutputProgress.CancelAllFloppies";
          else
            if (alarmType == AlarmTypeLoadDVD || alarmType == AlarmTypeLoadDVDAuto)
              cancelTag = "FormOutputProgress.CancelAllDVDs";
            else
              if (alarmType == AlarmTypeLoadUSB)
                cancelTag = "FormOutputProgress.CancelAllUSBs";

          _logger.LogInfo("AlarmRaised calling ShowButtons({0},{1},{2},{3})", showOKButton, showCancelButton,
            showSwitchButton, cancelTag);
          this.ShowButtons(showOKButton,
                           showCancelButton,
                           showSwitchButton,
                           cancelTag);

          // Flag that we're writing labels so that if the form does a time out it
          // asks the user the right question.
          if (alarmType == AlarmTypeLoadCD || alarmType == AlarmTypeLoadCDAuto)
          {
            this._writingCD          = true;
            this._writingDVD         = false;
            this._writingUSB         = false;
            this._writingFloppy      = false;
          }
          else if (alarmType == AlarmTypeLoadDVD || alarmType == AlarmTypeLoadDVDAuto)
          {
            this._writingDVD         = true;
            this._writingUSB         = false;
            this._writingCD          = false;
            this._writingFloppy      = false;
          }
          else if (alarmType == AlarmTypeLoadFloppy)
          {
            this._writingFloppy      = true;
            this._writingCD          = false;
            this._writingDVD         = false;
            this._writingUSB         = false;
          }
          else if (alarmType == AlarmTypeLoadUSB)
          {
              this._writingUSB = true;
              this._writingCD          = false;
              this._writingDVD         = false;
              this._writingFloppy      = false;
          }

          // if this is not a load alarm then it's some other type of alarm that we want
          // the user to interact with; restart the idle timeout for this interaction.
          if (alarmType != AlarmTypeLoadCD && alarmType != AlarmTypeLoadDVD && alarmType != AlarmTypeLoadFloppy && alarmType != AlarmTypeLoadUSB)
          {
            _logger.LogInfo("AlarmRaised enabling idle timeout");
            KioskIdleTimeout.Enabled = true;
            KioskIdleTimeout.Restart();
          }

        } // if-else alarm type
      }
      catch (Exception e)
      {
        _logger.LogErr("AlarmRaised exception e3 " + e.ToString());
      } // catch
    } // MyController_AlarmRaised(  IEpxAlarm )

        private void SendRBMSessionStart()
        {
            string type = "SESSION_START";
            List<string> paramNames = new List<string>();
            List<string> paramValues = new List<string>();

            paramNames.Add("display_text");
            paramNames.Add("message_text");

            paramValues.Add("New USB Started");
            paramValues.Add("This is from spanning");

            RBMHelper.WriteComponentAlertMsgFile("ARCHIVE_USB", type, paramNames, paramValues);
        }

        /// <summary>
        /// Event Handler to get alarm status from interface.
        /// </summary>
        /// <param name="alarm"></param>
    private void MyController_AlarmCleared(IEpxAlarm alarm) 
    {
      if (this.InvokeRequired)
      {
        FormOutputProgress.AlarmEventHandler d 
          = new FormOutputProgress.AlarmEventHandler(this.MyController_AlarmCleared);
        this.Invoke(d, new object[] {alarm});
      }
      else
      {
        String alarmNumber = (String)(alarm.get_value("number"));
        String alarmType
          = Cfg.GetString("FormOutputProgressAlarmMap\\AlarmMap", alarmNumber, AlarmTypeUnrecognized);

        if( alarmType == AlarmTypeLowMedia )
        {
          // LOW MEDIA!!!! - Blank the error box.
          this.UpdateBottom(null, "");
        }
        else
        {
          _logger.LogInfo("AlarmCleared {0}, hiding buttons",alarmNumber);
            ShowButtons(false, false, false, null);
      
          this.UpdateBottom(null, "");
        }
        this.BeginInvoke(new EventHandler (DisableIdleTimeout), this, null);
      }
    }

    private void MyController_HostBusy(int orderId)
    {
       this.BeginInvoke(new FormOutputProgress.HostBusyHandler(this.MyController_HostBusy_real), new object[] { orderId});
    }
    private void MyController_HostBusy_real(int orderId)
    {
      // modal dialog, waits here for a choice
      this._hostBusyDialog = new KioskMessageWindowXL();
      this._hostBusyDialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
      this._hostBusyDialog.LabelDatabaseKeys = "Common.Cancel,FormOutputProgress.Label.Wait";
      this._hostBusyDialog.MessageDatabaseKey = "FormOutputProgress.HostBusyDialog";
      this._hostBusyDialog.ShowDialog();
      if (this._hostBusyDialog == null)
      {
        return;
      }
      try
      {
        this._logger.LogInfo("MyController_HostBusy --> button choice returned '{0}'.", this._hostBusyDialog.ButtonPressed.ToString());
        switch( this._hostBusyDialog.ButtonPressed )
        {
          case 0: // "Cancel" Button
            this.MyController.CancelSatelliteTask( orderId );
            break;
          case 1: // "Wait" Button
            this.UpdateBottom( "FormOutputProgress.StatusText", "FormOutputProgress.HostBusyWaiting" );
            // don't destroy the host busy dialog, STL will do that for us.
            break;
          default:
            this._logger.LogWarn( "MyController_HostBusy --> Unknown button choice returned '{0}'.", this._hostBusyDialog.ButtonPressed.ToString() );
            break;
        } // switch

      } // try
      catch( Exception e )
      {
        this._logger.LogWarn( "MyController_HostBusy --> Tried to use the _hostBusyDialog.\n{0}", e.Message );
      } // catch

      // always hide the host busy dialog.
      this.ClearHostBusyDialog();
    } // MyController_HostBusy( int )

    private void MyController_DelegatedCDOrderStarted(object sender, EventArgs e)
    {
      // hey there-- this code might be running from the surface acq server
      // thread, no guarantee its not.
      this.BeginInvoke(new EventHandler(this.MyController_DelegatedCDOrderStarted_real), new object[] {sender,e});
    }

    private void MyController_DelegatedCDOrderStarted_real(object sender, EventArgs e)
    {
      this.ClearHostBusyDialog();
    }

    private void MyController_DelegatedProductFailed()
    {
      if( this.InvokeRequired )
      {
        this.Invoke( new FormOutputProgress.DatalessEventHandler(this.MyController_DelegatedProductFailed) );
        return;
      } // if InvokeRequired

      // Wait modal for the dialog
      this._failedDialog = new KioskMessageWindowXL();
      this._failedDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
      this._failedDialog.LabelDatabaseKeys = "Common.OK";
      this._failedDialog.MessageDatabaseKey = "FormOutputProgress.DelegatedProductFailed";
      this._failedDialog.ShowDialog();

      this._failedDialog = null;
    } // MyController_DelegatedProductFailed()
    #endregion

    private void StopListening()
    {
      this.MyController.CDsCompletedChanged -= new FormOutputProgress.OutputProgressEventHandler(this.OnCDsCompletedChanged);
      this.MyController.DVDsCompletedChanged -= new FormOutputProgress.OutputProgressEventHandler(this.OnDVDsCompletedChanged);
      this.MyController.USBsCompletedChanged -= new FormOutputProgress.OutputProgressEventHandler(this.OnUSBsCompletedChanged);
      this.MyController.FloppiesCompletedChanged -= new FormOutputProgress.OutputProgressEventHandler(this.OnFloppiesCompletedChanged);
      this.MyController.PrintsCompletedChanged -= new FormOutputProgress.OutputProgressEventHandler(OnPrintsCompletedChanged);
      this.MyController.OrderCompleted -= new FormOutputProgress.DatalessEventHandler(OnOrderCompleted);

      this.MyController.StatusReceived -= new FormOutputProgress.StatusMessageEventHandler(this.MyController_StatusReceived);
      this.MyController.AlarmRaised -= new FormOutputProgress.AlarmEventHandler(this.MyController_AlarmRaised);
      this.MyController.AlarmCleared -= new FormOutputProgress.AlarmEventHandler(this.MyController_AlarmCleared);
      this.MyController.HostBusy -= new FormOutputProgress.HostBusyHandler(this.MyController_HostBusy);
      this.MyController.DelegatedCDOrderStarted -=new EventHandler(MyController_DelegatedCDOrderStarted);

      if( this.MyController is FormOutputProgress.IController3 )
        ((FormOutputProgress.IController3) this.MyController).DelegatedProductFailed -= new FormOutputProgress.DatalessEventHandler(MyController_DelegatedProductFailed);

      if (this.MyController is FormOutputProgress.IController4)
      {
          ((FormOutputProgress.IController4)this.MyController).USBStatus -= new FormOutputProgress.USBStatusEventHandler(FormOutputProgressXL_USBStatus);
      }
    }

    /// <summary>
    /// Interceptor for the Previous button; disable it for this view
    /// </summary>
    public override bool PreviousVisible { get{return false;} }

    /// <summary>
    /// Interceptor for the StartOver button; disable it for this view
    /// </summary>
    public override bool StartOverVisible { get{return false;} }

    private void ShowButtons(bool showOK, bool showCancel, bool showSwitch, string cancelTag)
    {
        this.okButton.Visible = showOK;
        if (showOK)
          this.okButton.BringToFront();
        this.cancelButton.Visible = showCancel;
        if (showCancel)
        {
          this.cancelButton.TextDatabaseKey = cancelTag;
          this.cancelButton.BringToFront();
        }
        this.switchButton.Visible = showSwitch;
        if (showSwitch)
          this.switchButton.BringToFront();
    }

    private void ShowBusy()
    {
      // Turn off the idle timeout since we've just changed forms
      KioskIdleTimeout.Enabled = false;
      this.ShowButtons( false, false, false, null);
      this.MessageTextKey = "FormOutputProgress.Busy"; // text in the big format (depends on form)
      this.UpdateBottom( "FormOutputProgress.StatusText", ""); // just hide the bottom - print animation is going
      string writingImageKey = "FormOutputProgress.Busy";

      // set it up for the burner animation, whatever we most recently thought we heard.
      if (this._writingCD)
      {
        if (this.MyController.IsRetailerCD())
        {
          string retailCDBrand = new RetailerCDHelper().TextLabel;
          if (retailCDBrand == "RetailerCDText.Snappy")
            writingImageKey = "FormOutputProgress.WritingCD_RetailerCD_Snappy";
          else
            writingImageKey = "FormOutputProgress.WritingCD_RetailerCD";
        }
        else
        {
            if (this.MyController is FormOutputProgress.IController4 && ((FormOutputProgress.IController4)this.MyController).IsDocumentCD)
                writingImageKey = "FormOutputProgress.WritingCDDocument";
            else
                writingImageKey = "FormOutputProgress.WritingCD";
        }
      }
      else
      {
        if (this._writingDVD)
        {
            writingImageKey = "FormOutputProgress.WritingDVD";

            int discType = this.MyController.DiscType;
            if (discType != 0)
            {
                //Default to DVD-R Discs
                writingImageKey += "_Type" + discType.ToString();
            }
        }
          
        else
        {
          if (this._writingUSB)
          {
              writingImageKey = "FormOutputProgress.Busy";
              this.UpdateBottom("FormOutputProgress.StatusText", "Common.PreparingImages");
          }
          else
          {
            if (this._writingFloppy)
              writingImageKey = "FormOutputProgress.WritingFloppy";
            else
              writingImageKey = "FormOutputProgress.Busy";
          }
        }
      }
        
      // if set to writing, setup when the user hits OK to allow them to regain function
      // of the idle timeout. Lets them look at the whirly for 2 minutes blindly.
      StartMovie(FlashVars.GetMultiMedia(MediaSupport.Instance, writingImageKey));
    } // ShowBusy()

    /// <summary>
    /// Helper method to update the material in the bottom area of the form. Do
    /// not do partial updates.
    /// </summary>
    /// <param name="colorKey">If null, use default color.</param>
    /// <param name="messageKey">If null, then the last useful material is redisplayed.</param>
    private void UpdateBottom(string colorKey, string messageKey)
    {
      if (messageKey != null)
      {
        if (colorKey != null)
          this.bottomAreaText.TextColorKey = colorKey;
      }
      else
      {
        messageKey = this._lastMessageKey;
      }

      string lowMediaTextTag = "DESC" + this.MyController.LowMediaAlarmString;

      if (this.MyController.IsRetailerCD())
      {
          string messageKeyRC = messageKey + "_RetailerCD";
          string message = MediaSupport.Instance.GetTextString(messageKeyRC);
          if (messageKeyRC != message)
          {
            messageKey = messageKeyRC;
          }
          lowMediaTextTag += "_RetailerCD";

      }

      int discType = this.MyController.DiscType;
      if (discType != 0)
      {
          lowMediaTextTag = lowMediaTextTag + "_Type" + discType.ToString();
      }
      if (this.MyController.IsLowMedia())
      {
        string currentMessage;
        string textString = MediaSupport.Instance.GetTextString( messageKey);
        if (textString.StartsWith("RENDERING"))
        {
          currentMessage = textString.Substring(9, textString.Length - 9);  
        }
        else
        {
          currentMessage = textString;
        }
        string lowMediaMessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(lowMediaTextTag);

        this.bottomAreaText.Text = currentMessage + "\n\n" + lowMediaMessage;
        this.bottomAreaText.TextDatabaseKey = "";
        
        this._lastMessageKey = messageKey;
      } // if low media
      else
      {
        if (this.MyController.IsRenderInProgress())
        {
          if (this._lastMessageKey != null &&
            !this._lastMessageKey.Equals("") &&
            messageKey != null &&
            messageKey.StartsWith("RENDERING"))
          {
            StringBuilder currentMessage = new StringBuilder(MediaSupport.Instance.GetTextString(this._lastMessageKey));
            string renderMessage = messageKey.Substring(9, messageKey.Length - 9);            
            currentMessage.Append("\n\n");
            currentMessage.Append(renderMessage);
            this.bottomAreaText.Text = currentMessage.ToString();
            this.bottomAreaText.TextDatabaseKey = "";
          } 
          else 
          {
              if (messageKey != null && messageKey.StartsWith("RENDERING"))
              {
                  this.bottomAreaText.Text = messageKey.Substring(9, messageKey.Length - 9);
                  this.bottomAreaText.TextDatabaseKey = "";
              }
              else
              {
                  this.bottomAreaText.TextDatabaseKey = messageKey;
                  this._lastMessageKey = messageKey;
              }
          } // if lastMessage is not empty

        } // if rendering and messageKey has already been rendered
        else
        {
          // The message in the bottom area is not currently rendering and the previous
          // message is the out of media message...don't bother showing the rendering again.
          this.bottomAreaText.TextDatabaseKey = messageKey;
          this._lastMessageKey = messageKey;
        } // if not the rendering message

      } // if not low media, do the nomral update logic
      this.bottomAreaText.BringToFront();
    } // UpdateBottom( string, string )

    /// <summary>
    /// Close and clear the 'host is busy' message window.
    /// </summary>
    private void ClearHostBusyDialog()
    {
      if (this._hostBusyDialog == null)
      {
        return;
      }

      try
      {
        this._hostBusyDialog.Close();
      }
      catch( Exception e )
      {
        this._logger.LogWarn("ClearHostBusyDialog --> Tried to close and dispose the _hostBusyDialog.\n{0}", e.Message );
      } // catch
      finally
      {
          this._hostBusyDialog = null;
      } // finally
    } // ClearHostBusyDialog()

    public void KioskViewSuspended()
    {
      if (mediaElement != null)
      {
        this.elementHost.Visible = false;
        this.elementHost.Child = null;
        this.mediaElement = null;
      }
    } // KioskViewSuspended()

    public void KioskViewReActivated()
    {
      if (this.mediaElement != null)
      {
        this.mediaElement.Play();
      }

      this._logger.LogInfo("ok={0} cancel={1}, switch={2}",
        this.okButton.Visible, this.cancelButton.Visible, this.switchButton.Visible);
      if (this.okButton.Visible || this.cancelButton.Visible || this.switchButton.Visible)
      {
          // any of the buttons are on the screen, so keep the idle timer enabled
          KioskIdleTimeout.Enabled = true;
      }
      else
      {  
        // no buttons, "Busy" 2m idle timeout instead of 30s
        _logger.LogInfo("Disabling idle timeout");
        BeginInvoke( new EventHandler(DisableIdleTimeout), this, null);
      }
    } // KioskViewReActivated()

    /// <summary>
    /// Handles the 2 minute (user defined) and the 30 second (not user
    /// defined, but perhaps should be) idle timeouts; this button is used
    /// to cancel off of the currently running order.
    /// </summary>
    public override void HandleTimeout()
    {
      // don't show the timeout dialog if the user is not in the app at all; this situation
      // will destory the rip windows/trays
      if (!(Form.ActiveForm is KioskFormContainer))
        return;

      KioskMessageWindowXL ep = new KioskMessageWindowXL();
      ep.TextColor = Color.White;
      ep.LabelDatabaseKeys = "FormOutputProgress.TimeoutDialog.No,Common.Yes";
      ep.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";

      // set the messages depending on what we think we're doing
      if (this._writingFloppy)
      {
        ep.MessageDatabaseKey = "FormOutputProgress.TimeoutDialog.FloppyMessage";
      }
      else
      {
        if (this._writingCD)
        {
          ep.MessageDatabaseKey = "FormOutputProgress.TimeoutDialog.CDMessage";
        }
        else
        {
          if (this._writingDVD)
          {
            ep.LabelDatabaseKeys = "FormOutputProgress.TimeoutDialog.NoDVD,Common.Yes";
            ep.MessageDatabaseKey = "FormOutputProgress.TimeoutDialog.DVDMessage";
          }
          else
          {
            if(this._writingUSB)
            {
              ep.LabelDatabaseKeys = "FormOutputProgress.TimeoutDialog.NoUSB,Common.Yes";
              ep.MessageDatabaseKey = "FormOutputProgress.TimeoutDialog.USBMessage";
            }
            else
            {
              ep.MessageDatabaseKey = "FormOutputProgress.TimeoutDialog.Message";
            }
          }
        }
      }
      ep.BackgroundDatabaseKey = "Dialog.Background.Question";
      ep.AutoDismissSeconds = 120;
      ep.AutoDismissButtonIndex = -1;
      ep.ShowDialog();
      int choiceButton = ep.ButtonPressed;
      switch( choiceButton )
      {
        case -1: // AUTO-cancel
          // must stop all alarm events -whether on success or on cancel!!--don't wait for
          // order completed, they will mess up timeout AGAIN!!!!
          this.StopListening();
          this.TimeoutDialogTimedOut();
          break;
        case 0: //Yes - Cancel the order.
          this.StopListening();
          this.TimeoutDialogStartOver();
          break;
        case 1: //No - Continue the order.
        default:
          this.TimeoutDialogContinueWorking();
          break;
      } // switch
    } // HandleTimeout()
  } // FormOutputProgressXL
} // Velneto.PM.Views.Checkout
