/*
 * Drives a full-screen kiosk main menu whose visible content is a WPF container hosted in a
 * WinForms form, with a controller that owns menu state and navigation. On each activation the
 * form hands the controller its button commands, resolves the start menu, re-subscribes to the
 * controller's dialog events and sets which of the setup button and logo click opens setup.
 * Suspension, timeout and start-over clear the "PTP_AUTODETECT" state value and reset the
 * container. The cart button text is kept current by listening to the session's pricing helper and
 * to language changes. The same dialog and tethering-window fields are shared by the event
 * handlers that show and close the phone-detection and starting-price dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Velneto.MITETEC.Helpers;
using Velneto.PM.Views.MainScreenCommon;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen
{
  public class FormKioskNewMainMenu : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskNavigationPanelSettings, ILogoActionProvider, ICustomButtonProvider, IKioskVersionLabelSettings
  {
    /// <summary>
    /// Contract the form expects from its controller on top of the older main-menu controller:
    /// dialog events it raises, the commands the form hands back on each activation, and the mode
    /// and navigation flags it exposes.
    /// </summary>
    public interface IController : FormKioskMainMenu.IController
    {
      event ShowMessageBoxHandler ShowMessageBox;
      event EventHandler ShowStartingPricesDialog;
      event EventHandler CloseStartingPricesDialog;
      event EventHandler ShowTetheredPhoneDialog;
      event EventHandler CloseTetheredPhoneDialog;
      event EventHandler TimeoutTetheredPhoneDialog;
      event ChangeCyteraModeHandler ChangeCyteraMode;
      event ChangeLabModeHandler ChangeLabMode;
      event ResetScrollViewerHandler ResetScrollViewer;
      int DefaultSlideDisplayDuration { set; }
      string OverrideRootMenu(string _menuName);
      string ModeOneButtonTextKey { get; set; }
      string TouchHereTextKey { set; }
      void MessageWindowTimeOut();
      bool IsHybridMode { get; }
      object SelectedCategoryOnNavigate { get; set;}
      object SelectedSubCategoryOnNavigate { get; set; }
      bool SelectPreviousCategory { get; set; }
      bool SelectPreviousSubCategory { get; set; }
      void SwitchCategories();
      void ResetToMainMenu();
      void SetupSideMenuItems();
      bool IsSingleKaasKiosk { get; }
      DelegateCommand SetupCommand { get; set; }
      DelegateCommand CartCommand { get; set; }
      DelegateCommand ClerkAssistCommand { get; set; }
      DelegateCommand PriceListCommand { get; set; }
      Velneto.PM.AppObjects.PricingHelper PricingHelperInstance { get; }
      ButtonDescriptor CartButtonDescriptor { get; }
    }

    /// <summary>
    /// Start menu name; it comes from the "StartMenu" view setting or the root menu, and
    /// KioskViewActivated replaces it with the controller's override, so a later activation passes
    /// the overridden name back in.
    /// </summary>
    private string _menuName;

    private DelegateCommand SetupButtonCommand { get; set; }
    private DelegateCommand CartButtonCommand { get; set; }
    private DelegateCommand ClerkAssistButtonCommand { get; set; }
    private DelegateCommand PriceListButtonCommand { get; set; }

    /// <summary>
    /// Target of the setup command and possibly of the logo click; it skips SetupButton_Click and
    /// calls HiddenSetupButton_Click directly.
    /// </summary>
    System.Action SetupAction;

    private LoggingHelper _logger = null;

    /// <summary>
    /// Created on first use and reused until the close handler disposes it and sets it back to
    /// null.
    /// </summary>
    private KioskMessageBoxXL _startingPricePleaseWaitDlg = null;
    private InfoDialogXL _tetheredPhoneDetectionDialog = null;
    private PhoneDetectionDialogXL _phoneDetectionDialog= null;
    private SimpleTetheringWindow _simpleTetheringWindow = null;
    private int _defaultSlideDuration = 7000;
    /// <summary>
    /// The same instance is placed in CustomButtons, so setting Visible on it in KioskViewActivated
    /// changes the button that consumers of the list see.
    /// </summary>
    private CustomButtonDescription _setupButtonDesc = new CustomButtonDescription();

    private System.ComponentModel.IContainer components = null;
    private ElementHost _wpfHost;
    private NewMainMenuContainer _mainMenuContainer;

    public FormKioskNewMainMenu(ViewSettings viewSettings)
      : base(viewSettings)
    {
      // SetupAction is assigned before the commands are built because the setup command calls it
      // when executed.
      SetupAction = new System.Action(HiddenSetupButton_Click);
      _setupButtonDesc.ID = "setup";
      _setupButtonDesc.ButtonDatabaseKey = "TabbedTopScreen.SetupButton";
      _setupButtonDesc.TextDatabaseKey = "MenuItem.Setup";
      _setupButtonDesc.Enabled = true;
      _setupButtonDesc.ClickAction = new System.Action(this.SetupButton_Click);

      CustomButtons = new List<CustomButtonDescription> { _setupButtonDesc };

      // The setup command can always execute; the cart, price list and clerk assist commands below
      // can execute only while CartEnabled is true.
      SetupButtonCommand = new DelegateCommand(
          o =>
          {
            if( SetupAction != null)
            {
              SetupAction();
            }
          },
          o => { return true; }
      );

      // The action is read from the property at execute time, so the current MoreShoppingMode
      // decides between start-over and the empty-cart message.
      CartButtonCommand = new DelegateCommand(
          o => {
            if( CartClickAction != null)
            {
              CartClickAction();
            }
          },
          o => { return CartEnabled; }
      );

      PriceListButtonCommand = new DelegateCommand(
          o =>
          {
            if (PriceListAction != null)
            {
              PriceListAction();
            }
          },
          o => { return CartEnabled; }
      );

      ClerkAssistButtonCommand = new DelegateCommand(
          o =>
          {
            if (ClerkAssistAction != null)
            {
              ClerkAssistAction();
            }
          },
          o => { return CartEnabled; }
      );

      InitializeComponent();
      ButtonPlatformVisible = false;

      _logger = new LoggingHelper("FormKioskNewMainMenu");

      // 7000 is passed as the fallback for when "DefaultSlideDuration" gives no value; the result
      // is handed to the controller on every activation.
      this._defaultSlideDuration = base.GetIntFromViewSettings(viewSettings, "DefaultSlideDuration", this._defaultSlideDuration);

      string moreShoppingMode = viewSettings.Navigator.GetAttribute("MoreShoppingMode", "");
      _menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
      // An absent or empty "StartMenu" attribute falls back to the menu manager's root menu.
      if ((_menuName == null) || _menuName.Length == 0)
      {
        _menuName = KioskMenuManager.Mgr.RootMenu;
      }

      // Removed again in Dispose; the handler also checks IsDisposed and a controller before
      // touching the cart text.
      Languages.Changed += Languages_ChangedUpdateCartText;
    }

    private void Languages_ChangedUpdateCartText(object sender, EventArgs args)
    {
      if (!IsDisposed && MyController != null) UpdateCartText();
    }

    public override bool ShowHeader
    {
      get => false;
    }

    /// <summary>
    /// Both MyController and MyController2 cast the same Controller; the second gives access to
    /// members that are only on the concrete controller class.
    /// </summary>
    private IController MyController
    {
      get
      {
        return this.Controller as IController;
      }
    }

    private FormKioskNewMainMenuController MyController2
    {
      get
      {
        return this.Controller as FormKioskNewMainMenuController;
      }
    }

    /// <summary>
    /// Runs on first activation and again on every reactivation, so each subscription is removed
    /// before it is added to keep exactly one handler per event.
    /// </summary>
    public void KioskViewActivated()
    {
      MyController2.ViewSuspended = false;
      // The data context is set before AttachEvents so the container's events bind against the
      // current controller.
      _mainMenuContainer.DataContext = this.Controller as FormKioskNewMainMenuController;
      _mainMenuContainer.AttachEvents();
      // Detaching before attaching leaves one Refreshed subscription; attaching also refreshes the
      // cart text right away.
      DetachFromPricingHelper();
      AttachToPricingHelper();

      MyController.SetupCommand = this.SetupButtonCommand;
      MyController.CartCommand = this.CartButtonCommand;
      MyController.PriceListCommand = this.PriceListButtonCommand;
      MyController.ClerkAssistCommand = this.ClerkAssistButtonCommand;
      // MoreShoppingMode is read from the controller here and then drives the setup visibility,
      // the cart action and timeout handling below.
      MoreShoppingMode = MyController.IsMoreShopping();
      MyController.DefaultSlideDisplayDuration = this._defaultSlideDuration;

      _logger.LogInfo("Initial start menuName = " + _menuName);
      _menuName = MyController.OverrideRootMenu(_menuName);
      _logger.LogInfo("Actual start menuName = " + _menuName);

      MyController.ShowStartingPricesDialog -= MyController_ShowStartingPricesDialog;
      MyController.CloseStartingPricesDialog -= MyController_CloseStartingPricesDialog;
      MyController.ShowTetheredPhoneDialog -= new EventHandler(MyController_ShowTetheredPhoneDialog);
      MyController.CloseTetheredPhoneDialog -= new EventHandler(MyController_CloseTetheredPhoneDialog);
      MyController.TimeoutTetheredPhoneDialog -= new EventHandler(MyController_TimeOutTetheredPhoneDialog);

      MyController.ShowStartingPricesDialog += MyController_ShowStartingPricesDialog;
      MyController.CloseStartingPricesDialog += MyController_CloseStartingPricesDialog;
      MyController.ShowTetheredPhoneDialog += new EventHandler(MyController_ShowTetheredPhoneDialog);
      MyController.CloseTetheredPhoneDialog += new EventHandler(MyController_CloseTetheredPhoneDialog);
      MyController.TimeoutTetheredPhoneDialog += new EventHandler(MyController_TimeOutTetheredPhoneDialog);

      // EnteringForm runs before MenuInstructionsKey is read so the key reflects the menu that was
      // just entered.
      MyController.EnteringForm(_menuName, MoreShoppingMode);

      MessageTextKey = MyController.MenuInstructionsKey;

      // Outcome: setup hidden in normal mode makes the logo open setup; setup shown in normal mode
      // shows the setup button; in more-shopping or hybrid mode neither opens setup.
      if (MyController.SetupHidden())
      {
        _setupButtonDesc.Visible = false;

        if (!MoreShoppingMode && !MyController.IsHybridMode)
        {
          LogoClickAction = SetupAction;
        }
        else
        {
          LogoClickAction = null;
        }
      }
      else
      {
        LogoClickAction = null;
        if (!MoreShoppingMode && !MyController.IsHybridMode)
        {
          // Access to the system settings is now accessible from this button.
          _setupButtonDesc.Visible = true;
        }
        else
        {
          _setupButtonDesc.Visible = false;
        }
      }
      // Container GUI is configured only after the setup button visibility has been decided.
      ConfigureContainerGuiElements();

      _mainMenuContainer.MoreShoppingMode = MoreShoppingMode;
      _mainMenuContainer.IsHybridMode = MyController.IsHybridMode;
      _mainMenuContainer.SetScreenState();
      _mainMenuContainer.KioskViewActivated();
    }
    public void KioskViewReActivated()
    {
      KioskViewActivated();
    }
    /// <summary>
    /// Only the tethered-phone handlers are removed here; the starting-price handlers stay attached
    /// and are replaced on the next activation.
    /// </summary>
    public void KioskViewSuspended()
    {
      MyController2.ViewSuspended = true;
      // Phone detection is stopped and "PTP_AUTODETECT" cleared so a later activation does not
      // resume a pending auto-detect.
      MyController2.StopPTPDEVICEDetection();

      MyController.ShowTetheredPhoneDialog -= new EventHandler(MyController_ShowTetheredPhoneDialog);
      MyController.CloseTetheredPhoneDialog -= new EventHandler(MyController_CloseTetheredPhoneDialog);
      MyController.TimeoutTetheredPhoneDialog -= new EventHandler(MyController_TimeOutTetheredPhoneDialog);

      this.MyController2.RemoveStateValue("PTP_AUTODETECT");

      _mainMenuContainer.KioskViewSuspended();
    }

    private void OnTitleTextChanged(string key)
    {
      // The container is reconfigured only when the key actually changes; the same key again does
      // nothing.
      if (!ScreenTitleTextKey.Equals(key))
      {
        ScreenTitleTextKey = key;
        ConfigureContainerGuiElements();
      }
    }

    public void KioskViewRemoved()
    {
      ClosePhoneDetectionDialog();
    }

    public override bool QueueManagerButtonVisible
    {
      get
      {
        return true;
      }
    }

    public override bool QueueManagerButtonVisibleWhenIdle
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Each read builds a new delegate chosen by the current mode: in more-shopping mode it starts
    /// over in both controller and container, otherwise it shows the cart-empty message.
    /// </summary>
    public override System.Action CartClickAction
    {
      get
      {
        if (MoreShoppingMode)
        {
          return new System.Action(() =>
          {
            MyController.StartOverClicked();
            _mainMenuContainer.StartOver();
          });
        }
        else
        {
          return new System.Action(() =>
          {
            KioskMessageWindowXL msgWindow = new KioskMessageWindowXL();
            msgWindow.TextColor = Color.White;
            msgWindow.LabelDatabaseKeys = "Common.OK";
            msgWindow.ButtonDatabaseKeys = "Dialog.Button.Continue";
            msgWindow.MessageDatabaseKey = "XLFormContainer.CartEmpty";
            msgWindow.BackgroundDatabaseKey = "Dialog.Background.Info";
            // The message closes by itself after 30 seconds if nobody touches it.
            msgWindow.AutoDismissSeconds = 30;
            msgWindow.ShowDialog();
            msgWindow = null;
          });
        }
      }
    }

    public override System.Action PriceListAction
    {
      get
      {
        return new System.Action(() =>
        {
          // The controller is reset to the main menu before navigating to the "PriceList" task,
          // and launch listeners are notified with the same task name.
          MyController.ResetToMainMenu();
          UIPUtil.StartNavigationTask("PriceList");
          UIPManager.NotifyLaunchListeners("PriceList");
        });
      }
    }

    public override System.Action ClerkAssistAction
    {
      get
      {
        return new System.Action(() =>
        {
          KioskMessageWindowXL msgWindow = new KioskMessageWindowXL();
          msgWindow.TextColor = Color.White;
          // Labels and button keys are comma-separated and paired by position: index 0 is Cancel,
          // index 1 is the send confirmation.
          msgWindow.LabelDatabaseKeys = "Common.Cancel,ClerkAssist.YesSend";
          msgWindow.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
          msgWindow.MessageDatabaseKey = "ClerkAssist.QuestionSend";
          msgWindow.BackgroundDatabaseKey = "Dialog.Background.Question";
          msgWindow.AutoDismissSeconds = 30;
          // An unattended dialog auto-dismisses after 30 seconds on index 0, so a timeout never
          // sends a request.
          msgWindow.AutoDismissButtonIndex = 0;
          msgWindow.ShowDialog();
          int mwResult = msgWindow.ButtonPressed;
          msgWindow = null;
          // Only the confirmation button, index 1, sends the clerk assistance request.
          if (mwResult == 1)
          {
            Velneto.PM.AppObjects.ClerkNotificationHelper.Instance.SendCallForClerkAssistanceRequest(null);
          }
        });
      }
    }

    /// <summary>
    /// ViewBusy stays true while the mode-specific timeout runs and the container resets.
    /// </summary>
    public override void HandleTimeout()
    {
      ViewBusy = true;
      if (MoreShoppingMode)
      {
        //send us back to the MS splash screen
        base.HandleTimeout();
      }
      else
      {
        // Hybrid mode treats a timeout as start-over; the normal kiosk times out any tethered
        // detection dialog and then lets the controller handle the timeout if it implements
        // IKioskTimeoutHandler.
        if (MyController.IsHybridMode)
        {
          MyController.StartOverClicked();
        }
        else
        {
          MyController2.TimeOutTetheredDetectionDialog();
          var hndlr = this.Controller as IKioskTimeoutHandler;
          if (hndlr != null)
          {
            hndlr.HandleTimeout();
          }
        }
      }
      // These steps run in every branch, so any timeout clears auto-detect, resets the container
      // and closes an open tethering progress window.
      this.MyController2.RemoveStateValue("PTP_AUTODETECT");

      _mainMenuContainer.StartOver();

      ViewBusy = false;
      if (TetheringProgressHelper.Instance.ShowingProgress)
      {
        TetheringProgressHelper.Instance.CloseWindow();
      }
    }

    ///<summary>
    ///Return false to stop popup, it will be displayed from within the controller. True to have it popup here.
    ///</summary>
    public override bool HandleStartOver()
    {
      // Same reset sequence as the tail of HandleTimeout, but without the mode-specific branching.
      this.MyController2.RemoveStateValue("PTP_AUTODETECT");
      MyController.StartOverClicked();
      _mainMenuContainer.StartOver();
      if (TetheringProgressHelper.Instance.ShowingProgress)
      {
        TetheringProgressHelper.Instance.CloseWindow();
      }
      return false;
    }

    public override string StartOverBtnKey
    {
      get
      {
        return "TabbedTopScreen.StartoverButton";
      }
    }

    public override string StartOverTextKey
    {
      get
      {
        return "ICE_BTN_STARTOVER";
      }
    }

    public override bool StartOverVisible
    {
      get
      {
        return true;
      }
    }

    public override string PreviousBtnKey
    {
      get
      {
        return "";
      }
    }

    public override string PreviousTextKey
    {
      get
      {
        return "";
      }
    }

    public override bool PreviousVisible
    {
      get
      {
        return false;
      }
    }

    public System.Action LogoClickAction { get; private set; }

    public List<CustomButtonDescription> CustomButtons { get; }

    #region SessionPricingHelper Handling

    /// <summary>
    /// Looks up the pricing helper stored under "pricing-helper" in this task's session; if that
    /// session is missing it tries the session for Guid.Empty, and returns null when neither yields
    /// a PricingHelper.
    /// </summary>
    private PricingHelper SessionPricingHelper
    {
      get
      {
        var pricingHelper = (PricingHelper)null;

        var session = (Velneto.PM.Common.Session.ISession)Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession((Guid)base.TaskId);
        if (session != null)
        {
          pricingHelper = session.GetBusinessObject("pricing-helper") as PricingHelper;
        }
        else
        {
          session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(Guid.Empty);
          if (session != null)
          {
            pricingHelper = session.GetBusinessObject("pricing-helper") as PricingHelper;
          }
        }

        return pricingHelper;
      }
    }

    private void AttachToPricingHelper()
    {
      var pricingHelper = SessionPricingHelper;
      if (pricingHelper != null)
      {
        // ensure single event binding
        pricingHelper.Refreshed -= SetShoppingCartText;
        pricingHelper.Refreshed += SetShoppingCartText;
      }
      // Runs whether or not a helper was found, so the cart button always gets text on activation.
      UpdateCartText();
    }

    private void UpdateCartText()
    {
      var pricingHelper = SessionPricingHelper;
      if (pricingHelper != null)
      {
        // force real update
        pricingHelper.Refresh();
      }
      else
      {
        var priceText = (string)null;
        // Without a helper the cart shows zero items, with a formatted 0.0 amount only when
        // pricing is enabled; otherwise the price line is left out.
        if (Velneto.PM.AppObjects.PricingHelper.PricingEnabled)
        {
          priceText = Velneto.PM.AppObjects.PricingHelper.FormatAmount(0.0M);
        }
        // default non-order/no cart case
        SetShoppingCartText(priceText, 0);
      }
    }

    private void DetachFromPricingHelper()
    {
      var pricingHelper = SessionPricingHelper;
      if (pricingHelper != null)
      {
        pricingHelper.Refreshed -= SetShoppingCartText;
      }
    }

    /// <summary>
    /// Can be raised off the UI thread by the pricing helper, so it re-posts itself with
    /// BeginInvoke and returns; only the UI-thread call updates the button.
    /// </summary>
    private void SetShoppingCartText(string priceText, int numItems)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new Action<string, int>(SetShoppingCartText), priceText, numItems);
      }
      else
      {
        string nItemString = null;
        // Exactly one item uses the singular text; every other count, including 0, uses the
        // N-items text with the count substituted.
        if (numItems == 1) nItemString = MediaSupport.Instance.GetTextString("XL_CartIconText_1item");
        else nItemString = MediaSupport.Instance.GetTextStringSubst("XL_CartIconText_Nitems", numItems.ToString());

        var cartText = nItemString;
        // Example: priceText "12.50" and 3 items gives "12.50", a newline, then the N-items text
        // for 3; a null or empty price leaves just the item text.
        if (!string.IsNullOrEmpty(priceText))
        {
          cartText = string.Format("{0}\n{1}", priceText, cartText);
        }

        // The composed text is stored in TextKey directly, not a database key.
        MyController.CartButtonDescriptor.TextKey = cartText;
      }
    }

    private void KKCButton_Click(object sender, EventArgs e)
    {
      MyController.KKCButtonPressed();
    }

    private bool MoreShoppingMode { get; set; }

    #endregion

    private void SetupButton_Click()
    {
      HiddenSetupButton_Click();
    }

    /// <summary>
    /// Both the setup button and the logo or setup command end here; a cancelled password prompt
    /// returns before any navigation.
    /// </summary>
    private void HiddenSetupButton_Click()
    {
      // If setup password is required, require user to enter data first.
      // As soon as they do navigate to setup page.
      if (MyController.SetupPasswordRequired)
      {
        bool getNewEntry = true;
        string s = "Keyboard.SetupPasswordPrompt";
        // Loops until the entered text equals SetupPassword; after the first wrong try the prompt
        // switches to the invalid-password key, and each keyboard is disposed before the next one
        // is created.
        while (getNewEntry)
        {
          NumericKeyboardXL nk = new NumericKeyboardXL();
          nk.SetPasswordMode(true);
          nk.TitleDatabaseKey = s;
          nk.ShowDialog();
          if (nk.DialogResult == System.Windows.Forms.DialogResult.Cancel)
          {
            nk.Dispose();
            nk = null;
            return;
          }
          if (nk.GetPlainText().Equals(MyController.SetupPassword))
          {
            getNewEntry = false;
          }
          s = "Keyboard.InvalidSetupPassword";
          nk.Dispose();
          nk = null;
        }
      }

      // Message choice: not locked shows the unlocked text with the remaining days substituted;
      // locked and GUI not visible shows the not-visible key; locked and visible keeps the locked
      // key.
      if (MyController.CMSEnabled)
      {
        string cmsText = "Dialog.SystemUnderCMSLocked";
        if (!MyController.CMSLocked)
        {
          string cmsDays = MyController.CMSDaysRemaining;
          cmsText = MediaSupport.Instance.GetTextStringSubst("Dialog.SystemUnderCMSUnlocked", cmsDays);
        }
        else if (!MyController.CMSGUIVisible)
        {
          cmsText = "Dialog.SystemUnderCMSLockedNotVisible";
        }
        var msgWindow = new KioskMessageWindowXL();
        msgWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
        msgWindow.LabelDatabaseKeys = "Common.OK";
        msgWindow.AutoDismissButtonIndex = 0;
        msgWindow.AutoDismissSeconds = 0;
        msgWindow.MessageDatabaseKey = cmsText;
        msgWindow.BackgroundDatabaseKey = "Dialog.Background.Info";
        // The CMS message is modal, so SetupClicked runs only after it is dismissed.
        msgWindow.ShowDialog();
        msgWindow = null;
      }
      MyController.SetupClicked();
    }

    void MyController_ShowStartingPricesDialog(object sender, EventArgs e)
    {
      // Built once and hidden until shown; later calls just show the existing instance again.
      if (_startingPricePleaseWaitDlg == null)
      {
        KioskMessageBoxXL messageBoxWindow = new KioskMessageBoxXL();
        messageBoxWindow.TextColor = Color.White;
        messageBoxWindow.MessageDatabaseKey = "Dialog.PleaseWait";
        messageBoxWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
        messageBoxWindow.MessageFontCategory = TextCategory.H3;
        _startingPricePleaseWaitDlg = messageBoxWindow;
        _startingPricePleaseWaitDlg.SendToBack();
        _startingPricePleaseWaitDlg.Visible = false;

        _startingPricePleaseWaitDlg.StartPosition = FormStartPosition.Manual;
        if (!ScreenPositionHelper.IsDualScreen())
        {
          // Centres the dialog on this form; e.g. a form at (0,0) of 1920x1080 and a 600x300
          // dialog give (660, 390). On dual screens the location is left unset.
          _startingPricePleaseWaitDlg.Location = new Point(this.Location.X + (this.Width - _startingPricePleaseWaitDlg.Width) / 2, this.Location.Y + (this.Height - _startingPricePleaseWaitDlg.Height) / 2);
        }
      }
      Cursor = Cursors.Default;
      // Shown modeless with this form as owner, then Update paints it at once.
      _startingPricePleaseWaitDlg.Show(this);
      _startingPricePleaseWaitDlg.Update();
      
      return;
    }

    void MyController_CloseStartingPricesDialog(object sender, EventArgs e)
    {
      if (_startingPricePleaseWaitDlg != null)
      {
        _startingPricePleaseWaitDlg.Close();
        _startingPricePleaseWaitDlg.Dispose();
        _startingPricePleaseWaitDlg = null;
      }
      // Blocks the calling thread for 250 ms on every call, even when no dialog was open.
      System.Threading.Thread.Sleep(250);
    }

    void MyController_ShowTetheredPhoneDialog(object sender, EventArgs e)
    {
      int wResult = 0;
      bool pResult = false;
      // Any earlier detection dialog is closed first so only one is ever held in
      // _phoneDetectionDialog.
      ClosePhoneDetectionDialog();
      // When a tethering window is already held, it is not shown again and wResult stays 0, so
      // flow goes straight to phone detection after closing it.
      if (_simpleTetheringWindow == null)
      {
        _simpleTetheringWindow = new SimpleTetheringWindow();
        _simpleTetheringWindow.BringIntoView();
        wResult = _simpleTetheringWindow.ShowWindow();
      }
      // Close the simpleTetheringWindow
      if (_simpleTetheringWindow != null)
      {
        _simpleTetheringWindow.Close();
        _simpleTetheringWindow = null;
      }
      // A window result of 0 leads to the phone detection dialog, chosen by platform; 1 and 2 skip
      // it.
      if (wResult == 0)
      {
        if (MyController2.IsIOS()) // IsIOS is the same as Apple phone
        {
          if (_phoneDetectionDialog == null)
          {
            _phoneDetectionDialog = new PhoneDetectionDialogXL();
            _phoneDetectionDialog.SetApplePhone();
            _phoneDetectionDialog.PlayAppleMovie();
            _phoneDetectionDialog.Visible = false;
            _phoneDetectionDialog.TopMost = false;
          }
          Cursor = Cursors.Default;
          _phoneDetectionDialog.Location = new Point(229, 165);
          if (_phoneDetectionDialog != null)
          {
            pResult = _phoneDetectionDialog.ShowWindow(this);
          }
        }
        else
        {
          if (_phoneDetectionDialog == null)
          {
            _phoneDetectionDialog = new PhoneDetectionDialogXL();
            _phoneDetectionDialog.SetAndroidPhone();
            _phoneDetectionDialog.Visible = false;
            _phoneDetectionDialog.TopMost = false;
          }
          Cursor = Cursors.Default;
          _phoneDetectionDialog.Location = new Point(229, 165);
          if (_phoneDetectionDialog != null)
          {
            pResult = _phoneDetectionDialog.ShowWindow(this);
          }
        }
      }
      // Cases: result 2 starts PTP detection without the detection dialog; result 0 starts it only
      // if the detection dialog returned true; result 1 never starts it.
      if ((pResult == true) || (wResult == 2))
      {
        if (wResult != 1)
        {
          MyController2.SetStateValue("current-capture-device", "PTPDEVICE");
          MyController2.SetStateValue("PTP_AUTODETECT", true);   // Tell the controller the dialog had failed to determine device so it has to restart the timer counter.
          // Shows the tethering progress window in device-detecting mode; HandleTimeout and
          // HandleStartOver close it if it is still showing.
          TetheringProgressHelper.Instance.ShowWindow(ProgressWindowMode.DetectingDevce, false);
        }
      }
    }

    void MyController_CloseTetheredPhoneDialog(object sender, EventArgs e)
    {
      ClosePhoneDetectionDialog();
    }

    void MyController_TimeOutTetheredPhoneDialog(object sender, EventArgs e)
    {
      ClosePhoneDetectionDialog();
    }

    /// <summary>
    /// Safe to call repeatedly: each dialog field is checked, disposed and set to null, so a second
    /// call finds nothing to close.
    /// </summary>
    private void ClosePhoneDetectionDialog()
    {
      if (_tetheredPhoneDetectionDialog != null)
      {
        _tetheredPhoneDetectionDialog.SendToBack();
        _tetheredPhoneDetectionDialog.Dispose();
        _tetheredPhoneDetectionDialog = null;
      }
      if (_phoneDetectionDialog != null)
      {
        _phoneDetectionDialog.SendToBack();
        // The Apple movie is stopped before disposal; it is called on Android dialogs too.
        _phoneDetectionDialog.StopAppleMovie();
        _phoneDetectionDialog.Dispose();
        _phoneDetectionDialog = null;
      }
    }

    public bool VersionLabelVisible
    {
      get { return false; }
    }

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed teardown runs only when disposing is true; base.Dispose runs in both cases.
      if (disposing)
      {
        Languages.Changed -= Languages_ChangedUpdateCartText;
        if (components != null)
        {
          components.Dispose();
        }
        DisposeElementHostControls();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Detaches the WPF child from the host before disposing the host; any exception during this
    /// teardown is logged, not rethrown, so Dispose still reaches base.Dispose.
    /// </summary>
    private void DisposeElementHostControls()
    {
      try
      {
        if (_wpfHost != null)
        {
          var childFrameworkElement = _wpfHost.Child as System.Windows.FrameworkElement;
          if (childFrameworkElement != null)
          {
            // Builds a SizeChanged handler bound to the host's method named
            // "childFrameworkElement_SizeChanged" so it can be removed from the child.
            System.Windows.SizeChangedEventHandler s = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), _wpfHost, "childFrameworkElement_SizeChanged");
            childFrameworkElement.SizeChanged -= s;
          }

          _wpfHost.Child = null;
          _wpfHost.Dispose();
          _wpfHost.Parent = null;
          _wpfHost = null;
        }
        // The container reference is cleared even when there was no host, so the form keeps no
        // link to the WPF view after disposal.
        _mainMenuContainer = null;
      }
      catch (Exception ex)
      {
        LoggingHelper logger = new LoggingHelper("FormKioskNewMainMenu");
        logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
      }
    }


    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this._wpfHost = new ElementHost();
      this._mainMenuContainer = new NewMainMenuContainer();
      this.SuspendLayout();
      //
      // _wpfHost
      //
      this._wpfHost.Location = new System.Drawing.Point(0, 0);
      this._wpfHost.Name = "_wpfHost";
      this._wpfHost.Size = new System.Drawing.Size(1920, 1080);
      this._wpfHost.TabIndex = 8;
      this._wpfHost.Child = this._mainMenuContainer;

      //
      // FormKioskNewMainMenu
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this._wpfHost);
      this.Name = "FormKioskNewMainMenu";
      this.Text = "FormKioskNewMainMenu";
      this.Controls.SetChildIndex(this._wpfHost, 0);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
