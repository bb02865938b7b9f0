using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
  public class FormEditAutoEnhanceXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
  {

    #region Designer generated code
    private System.ComponentModel.IContainer components = null;
    private ImageToggleButton enhancedButton;
    private ImageToggleButton originalButton;
    private TransparentLabel enhancedLabel;
    private TransparentLabel originalLabel;
    private ImaViewer afterViewer;
    private ImageBox editedBackground;
    private ImaViewer beforeViewer;
    private ImageBox originalBackground;
    private Timer _renderTimer = null;
    private ImageButton moreEnhance;
    private ImageButton lessEnhance;
    private TextField enhancementLevel;
    private TransparentLabel kptTextLabel;
    #endregion


    //MediaSupport is the interface between the media manager and the application sw
    Velneto.RetailPlatform.Media.IMediaSupport _mm = MediaSupport.Instance;
  
    // bool to keep track of if this is the first time we've shown this screen
    bool _firstTime = true;

    // The viewer that the preview should get rendered into
    ImaViewer _currentViewer;

    // keeps track of the auto-enhance level
    int _currentLevel = 0;

    // Keeps track of rendering, so to disable controls
    bool _rendering = false;

    // This flag helps us only render the rejected image 1 time
    bool _renderedBeforeImage = false;

    // Just need to keep track of this in case the user goes to the EDIT form, rejects, then
    // goes back to check values - only show the dialog once
    bool _kptAlreadyApplied = false;

    // Keeps the action button from being handled more than once
    bool _saveBtnClicked = false;


    public FormEditAutoEnhanceXL(ViewSettings viewSettings)
      : base(viewSettings)
    {
      InitializeComponent();
      this._previewReady = new FormEditAutoEnhance.PreviewReadyHandler(MyController_PreviewReady);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer generated
    private void InitializeComponent()
    {
      this.enhancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
      this.originalButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
      this.enhancedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.originalLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
      this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
      this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.moreEnhance = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.lessEnhance = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.enhancementLevel = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.kptTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.SuspendLayout();
      // 
      // enhancedButton
      // 
      this.enhancedButton.Checked = true;
      this.enhancedButton.DatabaseKey = "Common.Radio";
      this.enhancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.enhancedButton.Hilighted = true;
      this.enhancedButton.IdentifierForControl = null;
      this.enhancedButton.Location = new System.Drawing.Point(786, 756);
      this.enhancedButton.Name = "enhancedButton";
      this.enhancedButton.SecureLogging = false;
      this.enhancedButton.Size = new System.Drawing.Size(65, 65);
      this.enhancedButton.StaticContentControl = true;
      this.enhancedButton.TabIndex = 7;
      this.enhancedButton.Text = null;
      this.enhancedButton.TextAlignLocked = false;
      this.enhancedButton.TextColorKey = null;
      this.enhancedButton.TextDatabaseKey = null;
      this.enhancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.enhancedButton.TextMargin = 0;
      this.enhancedButton.TextOpacity = 255;
      this.enhancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.enhancedButton.TextUseParentText = false;
      this.enhancedButton.Trimming = System.Drawing.StringTrimming.Word;
      this.enhancedButton.Click += new System.EventHandler(this.enhancedButton_Click);
      // 
      // originalButton
      // 
      this.originalButton.Checked = false;
      this.originalButton.DatabaseKey = "Common.Radio";
      this.originalButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.originalButton.Hilighted = false;
      this.originalButton.IdentifierForControl = null;
      this.originalButton.Location = new System.Drawing.Point(89, 756);
      this.originalButton.Name = "originalButton";
      this.originalButton.SecureLogging = false;
      this.originalButton.Size = new System.Drawing.Size(65, 65);
      this.originalButton.StaticContentControl = true;
      this.originalButton.TabIndex = 8;
      this.originalButton.Text = null;
      this.originalButton.TextAlignLocked = false;
      this.originalButton.TextColorKey = null;
      this.originalButton.TextDatabaseKey = null;
      this.originalButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.originalButton.TextMargin = 0;
      this.originalButton.TextOpacity = 255;
      this.originalButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.originalButton.TextUseParentText = false;
      this.originalButton.Trimming = System.Drawing.StringTrimming.Word;
      this.originalButton.Click += new System.EventHandler(this.originalButton_Click);
      // 
      // enhancedLabel
      // 
      this.enhancedLabel.DatabaseKey = "Edit.EnhancedPicture";
      this.enhancedLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
      this.enhancedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
      this.enhancedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.enhancedLabel.IdentifierForControl = null;
      this.enhancedLabel.Location = new System.Drawing.Point(858, 767);
      this.enhancedLabel.Name = "enhancedLabel";
      this.enhancedLabel.Size = new System.Drawing.Size(477, 42);
      this.enhancedLabel.StaticContentControl = true;
      this.enhancedLabel.TabIndex = 10;
      this.enhancedLabel.Text = "Enhanced Picture";
      this.enhancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.enhancedLabel.TextAlignLocked = false;
      this.enhancedLabel.TextColorKey = null;
      this.enhancedLabel.TextDatabaseKey = "Edit.EnhancedPicture";
      this.enhancedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
      this.enhancedLabel.TextMargin = 0;
      this.enhancedLabel.TextOpacity = 255;
      this.enhancedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.enhancedLabel.TextUseParentText = true;
      this.enhancedLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // originalLabel
      // 
      this.originalLabel.DatabaseKey = "Edit.EnhancedPictureOriginal";
      this.originalLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
      this.originalLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
      this.originalLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.originalLabel.IdentifierForControl = null;
      this.originalLabel.Location = new System.Drawing.Point(161, 767);
      this.originalLabel.Name = "originalLabel";
      this.originalLabel.Size = new System.Drawing.Size(477, 42);
      this.originalLabel.StaticContentControl = true;
      this.originalLabel.TabIndex = 11;
      this.originalLabel.Text = "Original Picture";
      this.originalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.originalLabel.TextAlignLocked = false;
      this.originalLabel.TextColorKey = null;
      this.originalLabel.TextDatabaseKey = "Edit.EnhancedPictureOriginal";
      this.originalLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
      this.originalLabel.TextMargin = 0;
      this.originalLabel.TextOpacity = 255;
      this.originalLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.originalLabel.TextUseParentText = true;
      this.originalLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // afterViewer
      // 
      this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
      this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.afterViewer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.afterViewer.Location = new System.Drawing.Point(786, 122);
      this.afterViewer.Name = "afterViewer";
      this.afterViewer.Size = new System.Drawing.Size(606, 606);
      this.afterViewer.TabIndex = 33;
      this.afterViewer.Click += new System.EventHandler(this.enhancedButton_Click);
      // 
      // editedBackground
      // 
      this.editedBackground.DatabaseKey = "Edit.OriginalBackground";
      this.editedBackground.IdentifierForControl = "Edit.OriginalBackground";
      this.editedBackground.Location = new System.Drawing.Point(754, 110);
      this.editedBackground.Name = "editedBackground";
      this.editedBackground.Size = new System.Drawing.Size(668, 949);
      this.editedBackground.StaticContentControl = false;
      this.editedBackground.TabIndex = 35;
      // 
      // beforeViewer
      // 
      this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
      this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.beforeViewer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.beforeViewer.Location = new System.Drawing.Point(89, 122);
      this.beforeViewer.Name = "beforeViewer";
      this.beforeViewer.Size = new System.Drawing.Size(606, 606);
      this.beforeViewer.TabIndex = 32;
      this.beforeViewer.Click += new System.EventHandler(this.originalButton_Click);
      // 
      // originalBackground
      // 
      this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
      this.originalBackground.IdentifierForControl = "Edit.OriginalBackground";
      this.originalBackground.Location = new System.Drawing.Point(58, 110);
      this.originalBackground.Name = "originalBackground";
      this.originalBackground.Size = new System.Drawing.Size(668, 949);
      this.originalBackground.StaticContentControl = false;
      this.originalBackground.TabIndex = 34;
      // 
      // moreEnhance
      // 
      this.moreEnhance.DatabaseKey = "Common.SmallArrowUp";
      this.moreEnhance.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.moreEnhance.Hilighted = false;
      this.moreEnhance.IdentifierForControl = null;
      this.moreEnhance.Location = new System.Drawing.Point(882, 859);
      this.moreEnhance.Name = "moreEnhance";
      this.moreEnhance.SecureLogging = false;
      this.moreEnhance.Size = new System.Drawing.Size(55, 46);
      this.moreEnhance.StaticContentControl = true;
      this.moreEnhance.TabIndex = 51;
      this.moreEnhance.Text = "moreEnhance";
      this.moreEnhance.TextAlignLocked = false;
      this.moreEnhance.TextColorKey = null;
      this.moreEnhance.TextDatabaseKey = null;
      this.moreEnhance.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.moreEnhance.TextMargin = 0;
      this.moreEnhance.TextOpacity = 255;
      this.moreEnhance.TextTrimming = System.Drawing.StringTrimming.Word;
      this.moreEnhance.TextUseParentText = false;
      this.moreEnhance.Trimming = System.Drawing.StringTrimming.Word;
      this.moreEnhance.Click += new System.EventHandler(this.moreEnhance_Click);
      // 
      // lessEnhance
      // 
      this.lessEnhance.DatabaseKey = "Common.SmallArrowDown";
      this.lessEnhance.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.lessEnhance.Hilighted = false;
      this.lessEnhance.IdentifierForControl = null;
      this.lessEnhance.Location = new System.Drawing.Point(882, 933);
      this.lessEnhance.Name = "lessEnhance";
      this.lessEnhance.SecureLogging = false;
      this.lessEnhance.Size = new System.Drawing.Size(55, 46);
      this.lessEnhance.StaticContentControl = true;
      this.lessEnhance.TabIndex = 52;
      this.lessEnhance.Text = "lessEnhance";
      this.lessEnhance.TextAlignLocked = false;
      this.lessEnhance.TextColorKey = null;
      this.lessEnhance.TextDatabaseKey = null;
      this.lessEnhance.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
      this.lessEnhance.TextMargin = 0;
      this.lessEnhance.TextOpacity = 255;
      this.lessEnhance.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lessEnhance.TextUseParentText = false;
      this.lessEnhance.Trimming = System.Drawing.StringTrimming.Word;
      this.lessEnhance.Click += new System.EventHandler(this.lessEnhance_Click);
      // 
      // enhancementLevel
      // 
      this.enhancementLevel.DatabaseKey = "Common.OrderBoxLarge";
      this.enhancementLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.enhancementLevel.Location = new System.Drawing.Point(842, 906);
      this.enhancementLevel.Name = "enhancementLevel";
      this.enhancementLevel.Size = new System.Drawing.Size(134, 27);
      this.enhancementLevel.TabIndex = 54;
      this.enhancementLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.enhancementLevel.TextAlignLocked = false;
      this.enhancementLevel.TextColorKey = "ImageCell.Quantity";
      this.enhancementLevel.TextDatabaseKey = "";
      this.enhancementLevel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MetaText;
      this.enhancementLevel.TextMargin = 5;
      this.enhancementLevel.TextOpacity = 255;
      this.enhancementLevel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.enhancementLevel.TextUseParentText = true;
      // 
      // kptTextLabel
      // 
      this.kptTextLabel.DatabaseKey = "FormEditAutoEnhance.Help.High";
      this.kptTextLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.kptTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PromptText;
      this.kptTextLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.kptTextLabel.IdentifierForControl = null;
      this.kptTextLabel.Location = new System.Drawing.Point(1001, 849);
      this.kptTextLabel.Name = "kptTextLabel";
      this.kptTextLabel.Size = new System.Drawing.Size(391, 142);
      this.kptTextLabel.StaticContentControl = true;
      this.kptTextLabel.TabIndex = 56;
      this.kptTextLabel.Text = "kptTextLabel";
      this.kptTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.kptTextLabel.TextAlignLocked = false;
      this.kptTextLabel.TextColorKey = "ImageCell.Filename";
      this.kptTextLabel.TextDatabaseKey = "FormEditAutoEnhance.Help.High";
      this.kptTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PromptText;
      this.kptTextLabel.TextMargin = 0;
      this.kptTextLabel.TextOpacity = 255;
      this.kptTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.kptTextLabel.TextUseParentText = true;
      this.kptTextLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // FormEditAutoEnhanceXL
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.kptTextLabel);
      this.Controls.Add(this.enhancementLevel);
      this.Controls.Add(this.moreEnhance);
      this.Controls.Add(this.lessEnhance);
      this.Controls.Add(this.enhancedLabel);
      this.Controls.Add(this.enhancedButton);
      this.Controls.Add(this.originalLabel);
      this.Controls.Add(this.originalButton);
      this.Controls.Add(this.afterViewer);
      this.Controls.Add(this.editedBackground);
      this.Controls.Add(this.beforeViewer);
      this.Controls.Add(this.originalBackground);
      this.MessageTextKey = "FormEditAutoEnhance.Message";
      this.Name = "FormEditAutoEnhanceXL";
      this.ScreenTitleTextKey = "FormEditAutoEnhanceXL.ScreenTitle";
      this.Controls.SetChildIndex(this.originalBackground, 0);
      this.Controls.SetChildIndex(this.beforeViewer, 0);
      this.Controls.SetChildIndex(this.editedBackground, 0);
      this.Controls.SetChildIndex(this.afterViewer, 0);
      this.Controls.SetChildIndex(this.originalButton, 0);
      this.Controls.SetChildIndex(this.originalLabel, 0);
      this.Controls.SetChildIndex(this.enhancedButton, 0);
      this.Controls.SetChildIndex(this.enhancedLabel, 0);
      this.Controls.SetChildIndex(this.lessEnhance, 0);
      this.Controls.SetChildIndex(this.moreEnhance, 0);
      this.Controls.SetChildIndex(this.enhancementLevel, 0);
      this.Controls.SetChildIndex(this.kptTextLabel, 0);
      this.ResumeLayout(false);

    }
    #endregion

    #region Private Properties
    private FormEditAutoEnhance.IController MyController
    {
      get
      {
        if (this.Controller == null && this.DebugMode)
        {
          if (_dummy == null)
            _dummy = new DummyController(null);
          return _dummy;
        }
        return this.Controller as FormEditAutoEnhance.IController;
      }
    }

    // private members
    private FormEditAutoEnhance.PreviewReadyHandler _previewReady;
 
    // Dummy Controller for debug mode
    private DummyController _dummy;

    // For Progress Dialog
    private AutoEnhanceProgressDialogXL _renderProgressDialog;

    private System.Windows.Forms.Timer RenderTimer
    {
      get
      {
        lock (this)
        {
          if (_renderTimer == null)
          {
            _renderTimer = new System.Windows.Forms.Timer();
            _renderTimer.Interval = 200;
            _renderTimer.Tick += new EventHandler(_renderTimer_Tick);
          }
          return _renderTimer;
        }
      }

      set
      {
        lock (this)
        {
          if (value == null && _renderTimer != null)
          {
            _renderTimer.Stop();
            _renderTimer.Tick -= new EventHandler(_renderTimer_Tick);
            _renderTimer.Dispose();
            _renderTimer = null;
          }
        }
      }
    }

    #endregion

    #region IKioskActionSettings Members

    public bool ActionVisible
    {
      get
      {
        return true;
      }
    }

    public string ActionGraphicKey
    {
      get
      {
        return "ICE_SAVE";
      }
    }

    public string ActionTextKey
    {
      get
      {
        return "Common.Done";
      }
    }

    #endregion

    #region IKioskViewTransition Members

    public override void HandleAction()
    {
      /// If we are still rendering, disable this button press
      if (_rendering)
        return;

      // Only handle the action once
      if (_saveBtnClicked)
        return;

      _saveBtnClicked = true;

      // check to see which button is hilighted, apply enhancement if nec. then go to EDIT
      if (enhancedButton.Checked)
        MyController.ApplyAutoEnhance();
      else
        MyController.RemoveAutoEnhance();

      RemoveCallbackHandlers();
      MyController.EndEditing(true);

      beforeViewer.Visible = false;
      afterViewer.Visible = false;

      base.HandleAction();
    }

    public void KioskViewActivated()
    {
      // set up all the values
      _firstTime = true;
      _rendering = false;
      _changesMade = false;
      _saveBtnClicked = false;
      ShowControls(false);

      // Set the visibility of all the controls
      beforeViewer.Visible = false;
      _renderedBeforeImage = false;

      if (MyController.EnhancementEditRejected)
      {
        enhancedButton.Checked = false;
        originalButton.Checked = true;
      }
      else
      {
        enhancedButton.Checked = true;
        originalButton.Checked = false;
      }

      // Store this flag to see if we've already shown the dialog or not
      _kptAlreadyApplied = MyController.KPTApplied;

      try
      {
        //Let the controller know we're editing
        MyController.BeginEditing();

        // Call Entering form before adding hook into preview ready so we don't
        // try to handle the IC preview from previous image if it's there
        MyController.EnteringForm();
        MyController.PreviewReady += this._previewReady;

        // set up the text
        SetupText();

        // set up the controls (if needed, i.e. first image, or returning from EDIT form)
        // both buttons are by default set to on png - check if they need
        // to be turned off, if there's auto-enhance already applied
        SetupButtons(MyController.CurrentEnhancementLevel);

        // Set rendering flag to true since we're about to render the images
        _rendering = true;
        // Call RenderTimer_tick to render both images from original
        RenderAfterImage();
      }
      catch (Exception e)
      {
        // Error occured while rendering the images
        _rendering = false;

        // Dump the exception
        LoggingHelper logger = new LoggingHelper("FormEditAutoEnhance");
        logger.LogErr("Exception occurred in KioskViewActivated() : {0}.", e.ToString());

        // And popup an error message - i.e. Image Damaged message
        KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
        messageBox.TextColor = Color.White;

        messageBox.LabelDatabaseKeys = "Common.OK";
        messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
        messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
        messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
        messageBox.ShowDialog();
        messageBox.Dispose();
        messageBox = null;

        // go back to the previous form
        HandlePrevious();
      }
    }
    #endregion

    #region Form Controls
    protected override bool VerifyPrevious()
    {
      bool rslt = base.VerifyPrevious();
      if (rslt)
        RemoveCallbackHandlers();

      return rslt;
    }

    private void SetupButtons(int curLevel)
    {
      // if this level is at the max - disable more, and enable less
      if (curLevel == MyController.MaxEnhancementLevel)
        moreEnhance.Enabled = false;
      else // if less than max, enable more
        moreEnhance.Enabled = true;

      // if this is already at the min value - disable less
      if (curLevel == MyController.MinEnhancementLevel)
        lessEnhance.Enabled = false;
      else // if greater than min, enable
        lessEnhance.Enabled = true;
    }

    private void SetupText()
    {
      // grab the current level, set up the appropriate language tag
      _currentLevel = MyController.CurrentEnhancementLevel;

      // products guys say to do this
      enhancementLevel.Text = MyController.ConvertLevelToNameString(_currentLevel);
      kptTextLabel.TextDatabaseKey = MyController.ConvertLevelToHelpTag(_currentLevel);
    }

    private void RenderAfterImage()
    {
      try
      {
        //hide viewer
        afterViewer.Visible = false;

        // set the current viewer and start rendering
        _currentViewer = afterViewer;
        MyController.ApplyAutoEnhance();
        RenderTimer.Start();
      }
      catch (Exception e)
      {
        _rendering = false;
        LoggingHelper logger = new LoggingHelper("FormEditAutoEnhance");
        logger.LogErr("Exception occurred in RenderAfterImage() : {0}.", e.ToString());

        KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
        messageBox.TextColor = Color.White;

        messageBox.LabelDatabaseKeys = "Common.OK";
        messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
        messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
        messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
        messageBox.ShowDialog();
        messageBox.Dispose();
        messageBox = null;
      }
    }

    private void ShowControls(bool showThem)
    {
      originalButton.Visible = showThem;
      originalLabel.Visible = showThem;
      enhancedButton.Visible = showThem;
      enhancedLabel.Visible = showThem;
      moreEnhance.Visible = showThem;
      lessEnhance.Visible = showThem;
      enhancementLevel.Visible = showThem;
      kptTextLabel.Visible = showThem;
    }

    // This called after the preview has been rendered
    private void MyController_PreviewReady(Image img)
    {
      //check this to see if we need to invoke

      if (this.InvokeRequired)
      {
        FormEditAutoEnhance.PreviewReadyHandler handler = new FormEditAutoEnhance.PreviewReadyHandler(MyController_PreviewReady);
        this.BeginInvoke(handler, new object[] { img });
      }
      else
      {
        //Clean up things
        _renderProgressDialog.HideThisDialog();
        _renderProgressDialog.Dispose();
        _renderProgressDialog = null;

        // Restore the normal cursor
        Cursor.Current = Cursors.Default;

        // Put the preview onto the _currentViewer
        _currentViewer.PreRenderedImageSource = img;

        _currentViewer.Visible = true;

        // And dispose of the now useless image
        if (img != null)
        {
          img.Dispose();
          img = null;
        }

        // Check to see if we've rendered the original image - if not, 
        // go ahead and render that next
        if (!_renderedBeforeImage)
        {
          beforeViewer.Visible = false;
          _currentViewer = beforeViewer;
          MyController.RemoveAutoEnhance();
          _renderedBeforeImage = true;

          RenderTimer.Start();
          return;
        }
        // else we've rendered both images, set things back to normal
        ShowControls(true);

        // Play audio stuff
        if (_firstTime)
        {
          PlayAudio();
          _firstTime = false;
        }

        _rendering = false;
      }
    }

    // Just REMOVE the hook - don't actually commit or cancel out of the form
    private void RemoveCallbackHandlers()
    {
      //This event could be triggered multiple times
      MyController.PreviewReady -= this._previewReady;
    }

    // when the user selects the imageBox, select the original button as well
    private void originalButton_Click(object sender, EventArgs e)
    {
      _changesMade = true;
      enhancedButton.Checked = false;
      originalButton.Checked = true;
    }

    // when the user selects the imageBox, select the enhanced button as well
    private void enhancedButton_Click(object sender, EventArgs e)
    {
      _changesMade = true;
      originalButton.Checked = false;
      enhancedButton.Checked = true;
    }
    #endregion

    public override void HandlePrevious()
    {
      // If we're currently rendering - reject back button presses
      if (_rendering)
        return;

      if (MyController.FirstEnhancementEdit)
        _changesMade = true;

      base.HandlePrevious();
    }

    public override bool HandleStartOver()
    {
      // If we're currently rendering - reject start over button presses
      if (_rendering)
        return false;

      return base.HandleStartOver();
    }

    #region More/Less Button clicks
    private void moreEnhance_Click(object sender, EventArgs e)
    {
      // If we're currently rendering - reject button presses
      if (_rendering)
        return;

      _rendering = true;

      // Up the level, set up buttons appropriately
      _currentLevel++;
      SetupButtons(_currentLevel);

      _changesMade = true;
      MyController.CurrentEnhancementLevel = _currentLevel;

      // set up the text
      SetupText();

      // and render - render code takes care of the rest
      // returns after image in image viewer, then calls original
      RenderAfterImage();

    }

    private void lessEnhance_Click(object sender, EventArgs e)
    {
      // If we're currently rendering - reject button presses
      if (_rendering)
        return;

      _rendering = true;

      // Lower the level, set up buttons appropriately
      _currentLevel--;
      SetupButtons(_currentLevel);

      _changesMade = true;
      MyController.CurrentEnhancementLevel = _currentLevel;

      // set up the text
      SetupText();

      // do the render
      RenderAfterImage();
    }

    #endregion

    private void _renderTimer_Tick(object sender, EventArgs e)
    {
      // We only want this to happen once - so delete the timer
      RenderTimer = null;

      // Set the cursor to an hourglass
      Cursor.Current = Cursors.WaitCursor;

      // Make a progress dialog to display while this fires off
      _renderProgressDialog = new AutoEnhanceProgressDialogXL();

      // Get the preview image - code will fire off MyController_PreviewReady when its done
      // Use the max of the height & width of the dest image view window
      MyController.NeedPreviewImage(_currentViewer.Height > _currentViewer.Width ? _currentViewer.Height : _currentViewer.Width);

      // This MUST come after the NeedPreiewImage call so it ends up down on the bottom
      _renderProgressDialog.ShowThisDialog();
    }

    #region Dummy Controller Stuff
    public class DummyController : KioskFormController, FormEditAutoEnhance.IController
    {
      public DummyController(Navigator navigator)
        : base(navigator)
      {
      }

      #region IController Members

      public event FormEditAutoEnhance.PreviewReadyHandler PreviewReady;

      public void EnteringForm()
      {
      }

      public void BeginEditing()
      {
      }

      public void EndEditing(bool commit)
      {
      }

      public void RemoveAutoEnhance()
      {
      }

      public void ApplyAutoEnhance()
      {
      }

      public string ConvertLevelToNameString(int level)
      {
        return "Normal";
      }

      public string ConvertLevelToHelpTag(int level)
      {
        return "Normal.Help";
      }

      public void NeedPreviewImage(int maxDimension)
      {
      }

      public int CurrentEnhancementLevel
      {
        get
        {
          return 1;
        }
        set
        {
        }
      }

      public int MaxEnhancementLevel
      {
        get
        {
          return 2;
        }
      }

      public int MinEnhancementLevel
      {
        get
        {
          return 0;
        }
      }

      public bool KPTApplied
      {
        get
        {
          return true;
        }
      }

      public bool KPTDialogDisplayed
      {
        get
        {
          return true;
        }
        set
        {
        }
      }

      public bool EnhancementEditRejected
      {
        get
        {
          return false;
        }
      }

      public bool FirstEnhancementEdit
      {
        get
        {
          return false;
        }
      }


      public void RaisePreviewReady()
      {
        if (PreviewReady != null)
          PreviewReady(null);
      }

      #endregion

    }
    #endregion
  }
}
