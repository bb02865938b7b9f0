/*
 * Shows a kiosk screen where the user picks a phone make and passes the choice to a controller
 * through NavigateToNextView, as "Apple", "Android" or the Tag of a generated widget button. Each
 * time the view is activated, SpreadButtons rebuilds a panel of PhoneWidgetsXL from the navigator
 * attributes Button1, Name1, Specs1, Tag1, Button2 and so on, and spaces them evenly.
 * ICloudMessage then decides whether the note is shown. All controller calls go through
 * MyController, which falls back to a do-nothing DummyController in debug mode when no controller
 * is attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.ModuleSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.FileCaptureDevice;

namespace Velneto.PM.Views.Instructions
{
  #region Boilerplate
  /// <summary>
  /// Summary description for FormSelectTetheredPhoneMake.
  /// </summary>
  public class FormSelectTetheredPhoneMake : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;
    private ViewSettings mViewSettings;
    protected PleaseWaitDialogXL _pleaseWaitBox;
    protected AnimatedPleaseWaitDialogXL _animatedPleaseWaitBox;
    private bool _tetheredWorkflow = false;
    private TransparentLabel transparentLabel1;
    private TransparentLabel transparentLabel2;
    protected MockImageButtonEx AppleTetheredPlugIn;
    protected MockImageButtonEx AndroidTetheredPlugIn;
    private TransparentPanel panel;
    private TransparentLabel iCloudNote;
    private DummyController _dummy;
    private bool _timeoutEnabled = true;

    public FormSelectTetheredPhoneMake()
    {
    }

    public FormSelectTetheredPhoneMake(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings)
      : base(settings)
    {
      mViewSettings = settings;
      // True only when the controller name matches this string exactly; KioskViewRemoved uses it
      // to decide which of the two wait dialogs it disposes.
      _tetheredWorkflow = mViewSettings.Controller.Equals("FileInputTetheredDeviceInstructionsController");

      // there may be cases where we do not want timeout capabilities on this form
      string attr = settings.Navigator.GetAttribute("TimeoutEnabled", "");
      // Only a case-insensitive "false" turns timeouts off; a missing or any other value leaves
      // them on.
      if (attr != null && attr.ToLower().Equals("false"))
        _timeoutEnabled = false;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        foreach (Control c in panel.Controls)
        {
          AppleTetheredPlugIn.Click -= new EventHandler(this.AppleTetheredPlugIn_Click);
          AndroidTetheredPlugIn.Click -= new EventHandler(this.AndroidTetheredPlugIn_Click);
          panel.Controls.Remove(c);
          if (c is PhoneWidgetsXL)
          {
            ((PhoneWidgetsXL)c).button.Click -= new EventHandler(this.ButtonClick);
          }
          c.Dispose();
        }
        // The designer container is disposed after the panel's child controls.
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    public class DummyController : KioskFormController, IController
    {
      public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
        : base(navigator) { }

      #region IController Members

      public Microsoft.ApplicationBlocks.UIProcess.ViewSettings vs
      {
        set { }
      }

      public bool ShowVerifyStartOver
      {
        get { return true; }
      }

      public void NavigateToNextView(string make)
      {

      }

      public void NavigatePrevious()
      {

      }

      public void EnteringForm()
      {

      }

      public void KioskViewRemoved()
      {

      }

      #endregion
    }

    /// <summary>
    /// With no controller in debug mode, one DummyController is created lazily with a null
    /// navigator and then reused. Otherwise the base controller is cast with "as", which yields
    /// null if it does not implement IController.
    /// </summary>
    private IController MyController
    {
      get 
      {
        if (base.Controller == null && base.DebugMode)
        {
          if (_dummy == null)
            _dummy = new DummyController(null);
          return _dummy;
        }
        return base.Controller as IController; 
      }
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.AppleTetheredPlugIn = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
      this.AndroidTetheredPlugIn = new Velneto.RetailPlatform.Gui.WinForm.MockImageButtonEx();
      this.panel = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
      this.iCloudNote = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      ((System.ComponentModel.ISupportInitialize)(this.AppleTetheredPlugIn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.AndroidTetheredPlugIn)).BeginInit();
      this.SuspendLayout();
      // 
      // transparentLabel1
      // 
      this.transparentLabel1.DatabaseKey = "FormSelectTetheredPhoneMake.iOS";
      this.transparentLabel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
      this.transparentLabel1.ForeColor = System.Drawing.Color.White;
      this.transparentLabel1.IdentifierForControl = null;
      this.transparentLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.transparentLabel1.Location = new System.Drawing.Point(378, 301);
      this.transparentLabel1.Name = "transparentLabel1";
      this.transparentLabel1.Size = new System.Drawing.Size(188, 54);
      this.transparentLabel1.StaticContentControl = true;
      this.transparentLabel1.TabIndex = 56;
      this.transparentLabel1.Text = "label";
      this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.transparentLabel1.TextAlignLocked = false;
      this.transparentLabel1.TextColorKey = "";
      this.transparentLabel1.TextDatabaseKey = "FormSelectTetheredPhoneMake.iOS";
      this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
      this.transparentLabel1.TextMargin = 0;
      this.transparentLabel1.TextOpacity = 255;
      this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel1.TextUseParentText = true;
      this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // transparentLabel2
      // 
      this.transparentLabel2.DatabaseKey = "FormSelectTetheredPhoneMake.Android";
      this.transparentLabel2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlCopy;
      this.transparentLabel2.ForeColor = System.Drawing.Color.White;
      this.transparentLabel2.IdentifierForControl = null;
      this.transparentLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.transparentLabel2.Location = new System.Drawing.Point(913, 811);
      this.transparentLabel2.Name = "transparentLabel2";
      this.transparentLabel2.Size = new System.Drawing.Size(206, 54);
      this.transparentLabel2.StaticContentControl = true;
      this.transparentLabel2.TabIndex = 57;
      this.transparentLabel2.Text = "label";
      this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.transparentLabel2.TextAlignLocked = false;
      this.transparentLabel2.TextColorKey = "";
      this.transparentLabel2.TextDatabaseKey = "FormSelectTetheredPhoneMake.Android";
      this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlCopy;
      this.transparentLabel2.TextMargin = 0;
      this.transparentLabel2.TextOpacity = 255;
      this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel2.TextUseParentText = true;
      this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // AppleTetheredPlugIn
      // 
      this.AppleTetheredPlugIn.DatabaseKey = "FormSelectPhoneMake.Apple";
      this.AppleTetheredPlugIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCopy;
      this.AppleTetheredPlugIn.Hilighted = false;
      this.AppleTetheredPlugIn.IdentifierForControl = null;
      this.AppleTetheredPlugIn.Location = new System.Drawing.Point(187, 340);
      this.AppleTetheredPlugIn.Name = "AppleTetheredPlugIn";
      this.AppleTetheredPlugIn.SecureLogging = false;
      this.AppleTetheredPlugIn.Size = new System.Drawing.Size(470, 426);
      this.AppleTetheredPlugIn.StaticContentControl = true;
      this.AppleTetheredPlugIn.TabIndex = 58;
      this.AppleTetheredPlugIn.TabStop = false;
      this.AppleTetheredPlugIn.Text = null;
      this.AppleTetheredPlugIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.AppleTetheredPlugIn.TextAlignLocked = false;
      this.AppleTetheredPlugIn.TextColorKey = null;
      this.AppleTetheredPlugIn.TextDatabaseKey = null;
      this.AppleTetheredPlugIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCopy;
      this.AppleTetheredPlugIn.TextMargin = 0;
      this.AppleTetheredPlugIn.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
      this.AppleTetheredPlugIn.TextOpacity = 255;
      this.AppleTetheredPlugIn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.AppleTetheredPlugIn.TextUseParentText = false;
      this.AppleTetheredPlugIn.Trimming = System.Drawing.StringTrimming.Word;
      this.AppleTetheredPlugIn.Click += new System.EventHandler(this.AppleTetheredPlugIn_Click);
      // 
      // AndroidTetheredPlugIn
      // 
      this.AndroidTetheredPlugIn.DatabaseKey = "FormSelectPhoneMake.Android";
      this.AndroidTetheredPlugIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCopy;
      this.AndroidTetheredPlugIn.Hilighted = false;
      this.AndroidTetheredPlugIn.IdentifierForControl = null;
      this.AndroidTetheredPlugIn.Location = new System.Drawing.Point(287, 382);
      this.AndroidTetheredPlugIn.Name = "AndroidTetheredPlugIn";
      this.AndroidTetheredPlugIn.SecureLogging = false;
      this.AndroidTetheredPlugIn.Size = new System.Drawing.Size(470, 426);
      this.AndroidTetheredPlugIn.StaticContentControl = true;
      this.AndroidTetheredPlugIn.TabIndex = 59;
      this.AndroidTetheredPlugIn.TabStop = false;
      this.AndroidTetheredPlugIn.Text = null;
      this.AndroidTetheredPlugIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.AndroidTetheredPlugIn.TextAlignLocked = false;
      this.AndroidTetheredPlugIn.TextColorKey = null;
      this.AndroidTetheredPlugIn.TextDatabaseKey = null;
      this.AndroidTetheredPlugIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCopy;
      this.AndroidTetheredPlugIn.TextMargin = 0;
      this.AndroidTetheredPlugIn.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
      this.AndroidTetheredPlugIn.TextOpacity = 255;
      this.AndroidTetheredPlugIn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.AndroidTetheredPlugIn.TextUseParentText = false;
      this.AndroidTetheredPlugIn.Trimming = System.Drawing.StringTrimming.Word;
      this.AndroidTetheredPlugIn.Click += new System.EventHandler(this.AndroidTetheredPlugIn_Click);
      // 
      // panel
      // 
      this.panel.BorderColor = System.Drawing.Color.Yellow;
      this.panel.BorderRoundedPercent = 0;
      this.panel.BorderVisible = false;
      this.panel.BorderWidth = 3F;
      this.panel.IdentifierForControl = null;
      this.panel.LocalizedCoordsLanguage = "";
      this.panel.Location = new System.Drawing.Point(0, 250);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(1468, 800);
      this.panel.StaticContentControl = true;
      this.panel.TabIndex = 60;
      // 
      // iCloudNote
      // 
      this.iCloudNote.DatabaseKey = "FormMobileInputSelectXL.NoiCloudPt2";
      this.iCloudNote.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.iCloudNote.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlCopy;
      this.iCloudNote.ForeColor = System.Drawing.Color.White;
      this.iCloudNote.IdentifierForControl = null;
      this.iCloudNote.Location = new System.Drawing.Point(29, 89);
      this.iCloudNote.Name = "iCloudNote";
      this.iCloudNote.Size = new System.Drawing.Size(1410, 158);
      this.iCloudNote.StaticContentControl = true;
      this.iCloudNote.TabIndex = 61;
      this.iCloudNote.Text = "label";
      this.iCloudNote.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.iCloudNote.TextAlignLocked = true;
      this.iCloudNote.TextColorKey = "Common.Teal";
      this.iCloudNote.TextDatabaseKey = "FormMobileInputSelectXL.NoiCloudPt2";
      this.iCloudNote.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlCopy;
      this.iCloudNote.TextMargin = 0;
      this.iCloudNote.TextOpacity = 255;
      this.iCloudNote.TextTrimming = System.Drawing.StringTrimming.Word;
      this.iCloudNote.TextUseParentText = true;
      this.iCloudNote.Trimming = System.Drawing.StringTrimming.Word;
      this.iCloudNote.Visible = false;
      // 
      // FormSelectTetheredPhoneMake
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.iCloudNote);
      this.Controls.Add(this.panel);
      this.Controls.Add(this.AppleTetheredPlugIn);
      this.Controls.Add(this.transparentLabel2);
      this.Controls.Add(this.AndroidTetheredPlugIn);
      this.Controls.Add(this.transparentLabel1);
      this.Name = "FormSelectTetheredPhoneMake";
      this.Controls.SetChildIndex(this.transparentLabel1, 0);
      this.Controls.SetChildIndex(this.AndroidTetheredPlugIn, 0);
      this.Controls.SetChildIndex(this.transparentLabel2, 0);
      this.Controls.SetChildIndex(this.AppleTetheredPlugIn, 0);
      this.Controls.SetChildIndex(this.panel, 0);
      this.Controls.SetChildIndex(this.iCloudNote, 0);
      ((System.ComponentModel.ISupportInitialize)(this.AppleTetheredPlugIn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.AndroidTetheredPlugIn)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Only the dialog matching _tetheredWorkflow is hidden, disposed and cleared; the other field
    /// is left as it is. The controller is notified afterwards.
    /// </summary>
    public void KioskViewRemoved()
    {
      if (!_tetheredWorkflow)
      {
        if (_pleaseWaitBox != null)
        {
          _pleaseWaitBox.SendToBack();
          _pleaseWaitBox.Visible = false;
          _pleaseWaitBox.Dispose();
          _pleaseWaitBox = null;
        }
      }
      else
      {
        if (_animatedPleaseWaitBox != null)
        {
          _animatedPleaseWaitBox.SendToBack();
          _animatedPleaseWaitBox.Visible = false;
          _animatedPleaseWaitBox.Dispose();
          _animatedPleaseWaitBox = null;
        }
      }
      MyController.KioskViewRemoved();
    }

    public override ViewChange InitializeKioskFormView()
    {
      // The settings are handed to the controller on every initialization, and ViewChange.None is
      // returned so the view stays put.
      MyController.vs = mViewSettings;
      return ViewChange.None;
    }

    protected override bool VerifyStartOver()
    {
      // When the controller returns false, start over goes ahead without the base verification.
      if (MyController.ShowVerifyStartOver)
        return base.VerifyStartOver();

      return true;
    }

    public override void HandleTimeout()
    {
      //ignore timeout if configured
      if (!_timeoutEnabled)
        return;

      base.HandleTimeout();
    }

    const string workflow7dot0wifi = "UM_USE_7.0_WIFI_WORKFLOW";

    /// <summary>
    /// The flag is taken from the controller when it is a WifiControllerBase; otherwise the module
    /// helper is asked whether the bridging module ID is active.
    /// </summary>
    private bool BridgingActive {
      get {
        bool result;
        WifiControllerBase wifiController = base.Controller as WifiControllerBase;
        if(wifiController != null) {
          result = wifiController.BridgingActive;
        } else {
          result = ModuleHelper.Instance.ModuleIDIsActive(Velneto.PM.ModuleSupport.FeatureModule.FeatureModuleHelper.MY_TYPE, "WiFiBridgingModule-MID");
        }
        return result;
      }
    }
    
    public virtual void KioskViewActivated()
    {
		// The buttons are rebuilt and the note is set before the controller is told that the form
		// is being entered.
		SpreadButtons(mViewSettings);
      ICloudMessage();
      
      MyController.EnteringForm();
    }

    public void SpreadButtons(ViewSettings settings)
    {
      int i = 1;
       // Controls are copied to a list first, so the panel's collection is not changed while it is
       // being enumerated.
       IList<Control> controlsToDelete = new List<Control>();

      foreach (Control control in panel.Controls)
      {
        controlsToDelete.Add(control);
      }
      
      foreach (Control control in controlsToDelete)
      {
        panel.Controls.Remove(control);
        if (control is PhoneWidgetsXL)
        {
          ((PhoneWidgetsXL)control).button.Click -= new EventHandler(this.ButtonClick);
        }
        control.Dispose();
      }

      // Reads numbered attributes until the first empty ButtonN. For example, if Button1 and
      // Button2 are set and Button3 is not, two widgets are built.
      while (true)
      {
        // do the button 1
        string buttonID = settings.Navigator.GetAttribute("Button" + i.ToString(), "");
        if (buttonID == string.Empty)
          break;
        string name = settings.Navigator.GetAttribute("Name" + i.ToString(), "");
        string specs = settings.Navigator.GetAttribute("Specs" + i.ToString(), "");
        string tag = settings.Navigator.GetAttribute("Tag" + i.ToString(), "");

        PhoneWidgetsXL phone = new PhoneWidgetsXL(buttonID, name, specs, tag);
        phone.button.Click += new EventHandler(ButtonClick);
        panel.Controls.Add(phone);
        i++;
      }
      // After the loop, i is one past the last button read, so decrementing it gives the widget
      // count.
      i--;
      int remain = this.panel.Width;
      for (int j = 0; j < i; j++)
      {
        // Indexes 0 to i-1 line up with the new widgets because the panel was emptied before they
        // were added.
        PhoneWidgetsXL phone = this.panel.Controls[j] as PhoneWidgetsXL;
        if (phone != null)
        {
          remain -= phone.Width;
        }
      }
      // The free width is split into i+1 equal gaps using integer division. For example, a width
      // of 1468 with two 400-wide widgets leaves 668, so the spacer is 222, the Left values are
      // 222 and 844, and 224 remains on the right. With no buttons the loops are skipped.
      int spacer = remain / (i + 1);
      int current = spacer;
      for (int j = 0; j < i; j++)
      {
        PhoneWidgetsXL phone = this.panel.Controls[j] as PhoneWidgetsXL;
        if (phone != null)
        {
          phone.Left = current;
          current += phone.Width;
        }
        current += spacer;
      }
      panel.BringToFront();
    }

    private void ICloudMessage()
    {
      bool _7point0Enabled = UserModeSettings.IsEnabled(workflow7dot0wifi);
      
      // The note is hidden and sent back first, so it only reappears when neither bridging nor the
      // 7.0 Wi-Fi user-mode setting is enabled.
      iCloudNote.Visible = false;
      iCloudNote.SendToBack();
      
      if (!BridgingActive && !_7point0Enabled)
      {
        iCloudNote.Visible = true;
        iCloudNote.BringToFront();
      }
    }
    #region IKioskActionSettings Members

    /// <summary>
    /// The action button is reported as hidden and has no graphic or text keys.
    /// </summary>
    public bool ActionVisible
    {
      get { return false; }
    }

    public string ActionGraphicKey
    {
      get { return string.Empty; }
    }

    public string ActionTextKey
    {
      get { return string.Empty; }
    }

    public override void HandleAction()
    {
      base.HandleAction();
    }

    #endregion

    #region handlers

    private void ButtonClick(object sender, EventArgs e)
    {
      // The clicked control must be an ImageButton whose Tag is a string, because the casts throw
      // otherwise; that Tag is passed on as the make.
      MyController.NavigateToNextView((string)((ImageButton)sender).Tag);
    }

    private void AppleTetheredPlugIn_Click(object sender, EventArgs e)
    {
      MyController.NavigateToNextView("Apple");
    }

    private void AndroidTetheredPlugIn_Click(object sender, EventArgs e)
    {
      MyController.NavigateToNextView("Android");
    }


    #endregion

    /// <summary>
    /// The contract the view expects from its controller. vs is set in InitializeKioskFormView,
    /// EnteringForm is called on activation, KioskViewRemoved on removal, and NavigateToNextView
    /// with the chosen make.
    /// </summary>
    public interface IController
    {
      ViewSettings vs { set; }
      bool ShowVerifyStartOver { get; }
      void NavigateToNextView(string make);
      void NavigatePrevious();
      void EnteringForm();
      void KioskViewRemoved();
    }
  }
}
