/*
 * A touch-screen view shows a paged grid of picture cells, eight by default in four columns, where
 * the customer sets a print quantity for each picture. The form keeps no order data of its own:
 * every quantity, count and limit is read from or written to the controller through the
 * FormBatchSelectTN6 controller interfaces. KioskViewActivated sets up the controller, subscribes
 * to its thumbnail and selection events and shows the page that holds the initial image. ShowPage
 * then binds each reusable cell to an absolute thumbnail index, and pictures arrive later through
 * ThumbnailReady, marshalled onto the UI thread. The shared _formActive flag makes late callbacks
 * do nothing, and LeavingForm must run before any call that hands navigation back to the
 * controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Velneto.PM.Views;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using static Velneto.PM.Views.Preview.FormBatchSelectTN6;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormBatchSelectTN8.
	/// </summary>
	public class FormBatchSelectTN8XL : BralarenFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskVersionLabelSettings
	{
        /// <summary>
        /// Used with BeginInvoke so that backing out of an empty view runs from the message queue
        /// after KioskViewActivated has returned, not inside it.
        /// </summary>
        private delegate void NoImagesFoundDelegate();

        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null and
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// Created only by the ViewSettings constructor, so code that logs expects the form to have
        /// been built through that constructor.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageLeft;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageRight;
        private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar trackBar;
        protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
        /// <summary>
        /// Backing field for ToggleMode. When true, touching a cell that already has a quantity
        /// clears it instead of expanding the cell, and the prints-ordered field is hidden.
        /// </summary>
        protected bool _toggleMode;
        /// <summary>
        /// Set from the NotifyMinimumPrintLimit attribute. When true, HandleAction asks
        /// MyController9 whether the system-configured minimum is met, so the controller must then
        /// implement IController9.
        /// </summary>
        protected bool _notifyMinimumPrintLimit;
        /// <summary>
        /// Text key holding a substitution slot for the required count. When set,
        /// ShowMinimumQuantityNotMetWarning fills it from MyController10 instead of using the
        /// standard message.
        /// </summary>
        private string _minimumWarningMessage;
        /// <summary>
        /// Format string for the track bar position text, loaded on the first request and reused
        /// after that.
        /// </summary>
        private string _positionText;
        /// <summary>
        /// Absolute thumbnail index the view is focused on. ShowPage sets it to the first index of
        /// the page and a cell touch sets it to that cell's index. ContextIndex and the enlargement
        /// checks read it.
        /// </summary>
        protected int _initialImage;
        /// <summary>
        /// Audio key from the NoEnlargementsAudioKey attribute, returned by NoEnlargementsAudioKey
        /// when the controller has enlargements disabled.
        /// </summary>
        protected string _noEnlargementsAudioKey;
        /// <summary>
        /// Set by the arrow handlers before they call ShowPage and cleared in PageChanged. Arrow
        /// clicks that arrive while it is set are ignored, so auto-repeat cannot stack page
        /// changes.
        /// </summary>
        protected bool _pageChangeInProgress;
        /// <summary>
        /// Set only by ShowEnlargementsButtons="true". Without it the favourite enlargement buttons
        /// stay hidden even when the controller has favourites.
        /// </summary>
        protected bool _showEnlargementsButtons;
        /// <summary>
        /// Holds the value most recently passed to UpdateButtonStates.
        /// </summary>
        protected bool _allowAction;
        /// <summary>
        /// True from KioskViewActivated until LeavingForm or KioskViewRemoved. Controller callbacks
        /// and queued BeginInvoke work check it first, so they cannot touch the cells or show
        /// dialogs once the view has gone.
        /// </summary>
        protected bool _formActive;
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// Built once in the constructor with ImageCellCount entries. The same cell controls are
        /// reused on every page by reassigning CellIndex in ShowPage.
        /// </summary>
        private IBatchSelectionImageCell3[] _imageCells;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel changeLayoutButton;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel buttonDoublePrints;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel buttonSelectAll;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel buttonDeselectAll;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel favEnlarge1Button;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel favEnlarge2Button;
        protected System.Windows.Forms.PictureBox panelLine1;
        protected System.Windows.Forms.PictureBox panelLine2;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel buttonChangeView1;

        /// <summary>
        /// Primary controller view. Most of the code dereferences it without a null check, so the
        /// attached controller must implement IController.
        /// </summary>
        protected FormBatchSelectTN6.IController MyController
        {
            get { return this.Controller as FormBatchSelectTN6.IController; }
        }

        /// <summary>
        /// These accessors cast the same Controller to optional interfaces and return null when it
        /// is not implemented. MyController7, MyController8 and MyController11 are null-checked by
        /// their callers; the others are used directly where the code needs them.
        /// </summary>
        private FormBatchSelectTN6.IController2 MyController2
        {
            get { return this.Controller as FormBatchSelectTN6.IController2; }
        }

        protected FormBatchSelectTN6.IController3 MyController3
        {
            get { return this.Controller as FormBatchSelectTN6.IController3; }
        }

        private FormBatchSelectTN6.IController5 MyController5
        {
            get { return this.Controller as FormBatchSelectTN6.IController5; }
        }

        private FormBatchSelectTN6.IController6 MyController6
        {
            get { return this.Controller as FormBatchSelectTN6.IController6; }
        }

        private FormBatchSelectTN6.IController7 MyController7
        {
            get { return this.Controller as FormBatchSelectTN6.IController7; }
        }

        private FormBatchSelectTN6.IController8 MyController8
        {
            get { return this.Controller as FormBatchSelectTN6.IController8; }
        }

        protected FormBatchSelectTN6.IController9 MyController9
        {
            get { return this.Controller as FormBatchSelectTN6.IController9; }
        }

        protected FormBatchSelectTN6.IController10 MyController10
        {
            get { return this.Controller as FormBatchSelectTN6.IController10; }
        }

        /// <summary>
        /// Returns null unless the controller both implements IController11 and reports
        /// Interface11Supported. Callers can therefore treat a null result as "feature off" in both
        /// cases.
        /// </summary>
        protected FormBatchSelectTN6.IController11 MyController11
        {
            get
            {
                FormBatchSelectTN6.IController11 controller = this.Controller as FormBatchSelectTN6.IController11;
                if ((controller != null) && !controller.Interface11Supported)
                {
                    controller = null;
                }
                return controller;
            }
        }

        /// <summary>
        /// -1 means no page is shown. ShowPage does nothing when asked for the current page, so
        /// ForceShowPage and MediaRemovedRetry reset this to -1 to force a redraw.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// Cleared only by EnforceMaxPrints="false". HandleAction then lets the customer continue
        /// past the print limit after a warning instead of stopping at it.
        /// </summary>
        private bool _enforceMaxPrints = true;
        /// <summary>
        /// Cleared only by NotifyMaxPrints="false". That suppresses the exceeded-limit warnings in
        /// MaximumPrintCountCheck and in the non-enforcing branch of HandleAction.
        /// </summary>
        private bool _notifyMaxPrints = true;
        /// <summary>
        /// Copied into each cell by InitializeImageCell; EditsButtonHidden="true" clears it.
        /// </summary>
        protected bool _editsButtonVisible = true;
        /// <summary>
        /// Sent to the controller as WhatToRender on every activation; the WhatToRender attribute
        /// replaces it when non-empty.
        /// </summary>
        protected string _whatToRender = "product";
        /// <summary>
        /// Grid geometry used by ImageCellLocation. For index 5 and a cell W by H, the row is 5/4=1
        /// and the column is 5%4=1, giving x = 118 + (7+W) and y = 105 + (145+H).
        /// </summary>
        protected int _numCols = 4;
        protected int _colGap = 7;
        protected int _rowGap = 145;
        protected int _startColGap = 118;
        protected int _startRowGap = 105;

        /// <summary>
        /// Reads the navigator attributes that tune this view. Boolean attributes are compared
        /// case-insensitively with "true" or "false", and a missing attribute comes back as "",
        /// which keeps the default. InitializeComponent has to run first because later steps change
        /// the designer buttons.
        /// </summary>
        public FormBatchSelectTN8XL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();

            // Only the text "true" hides the edits button; any other value leaves it visible.
            string edits = viewSettings.Navigator.GetAttribute("EditsButtonHidden", "");
            if ((edits != null) && (edits.ToLower().Equals("true")))
            {
                _editsButtonVisible = false;
            }

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormBatchSelectTN8XL");
            // The cells must exist before ToggleMode is assigned below, because its setter loops
            // over ImageCell.
            _imageCells = CreateImageCells();

            string toggleMode = viewSettings.Navigator.GetAttribute("ToggleMode", "");
            if ((toggleMode != null) && (toggleMode.ToLower().Equals("true")))
            {
                ToggleMode = true;
            }

            // Only "false" turns enforcement off; any other value, including a missing attribute,
            // keeps it on.
            string enforceMaxPrints = viewSettings.Navigator.GetAttribute("EnforceMaxPrints", "");
            if ((enforceMaxPrints != null) && (enforceMaxPrints.ToLower().Equals("false")))
            {
                _enforceMaxPrints = false;
            }
            // start notifyminimumprintlimit ////////////
            string notifyminimumPrintLimit = viewSettings.Navigator.GetAttribute("NotifyMinimumPrintLimit", "");
            // Any value other than "true" leaves the system-config minimum check off.
            if ((notifyminimumPrintLimit != null) && (notifyminimumPrintLimit.ToLower().Equals("true")))
            {
                _notifyMinimumPrintLimit = true;
            }
            // end notifyminimumprintlimit ////////////
            string minimumWarningMessageKey = viewSettings.Navigator.GetAttribute("MinimumWarningMessage", "");
            // An empty value keeps the field null, which selects the standard minimum-quantity
            // message.
            if ((minimumWarningMessageKey != null) && (minimumWarningMessageKey.Length > 0))
            {
                _minimumWarningMessage = minimumWarningMessageKey;
            }

            string noEnlargements = viewSettings.Navigator.GetAttribute("NoEnlargementsAudioKey", "");
            if ((noEnlargements != null) && (noEnlargements.Length > 0))
            {
                _noEnlargementsAudioKey = noEnlargements;
            }

            // Hides only the change-view button; its click handler remains wired but cannot be
            // reached while it is hidden.
            string hideChangeViewButtons = viewSettings.Navigator.GetAttribute("HideChangeViewButtons", "");
            if ((hideChangeViewButtons != null) && (hideChangeViewButtons.ToLower().Equals("true")))
            {
                buttonChangeView1.Visible = false;
            }

            // Only "false" turns off the exceeded-limit warnings.
            string notifyMaxPrints = viewSettings.Navigator.GetAttribute("NotifyMaxPrints", "");
            if ((notifyMaxPrints != null) && (notifyMaxPrints.ToLower().Equals("false")))
            {
                _notifyMaxPrints = false;
            }

            string whatToRender = viewSettings.Navigator.GetAttribute("WhatToRender", "");
            if ((whatToRender != null) && (whatToRender.Length > 0))
            {
                _whatToRender = whatToRender;
            }

            // Both arrow buttons subscribe to the track bar's ImageChanged so their imagery
            // updates whenever the bar's image changes.
            trackBar.ImageChanged += new EventHandler(buttonPageLeft.UnderlyingImageChangedHandler);
            trackBar.ImageChanged += new EventHandler(buttonPageRight.UnderlyingImageChangedHandler);

            string showEnlargementsButtons = viewSettings.Navigator.GetAttribute("ShowEnlargementsButtons", "");
            if ((showEnlargementsButtons != null) && (showEnlargementsButtons.ToLower().Equals("true")))
            {
                _showEnlargementsButtons = true;
            }

            // Hiding these buttons also hides their long-press auto-click handlers.
            string hideSelectAllButtons = viewSettings.Navigator.GetAttribute("HideSelectAllButtons", "");
            if ((hideSelectAllButtons != null) && (hideSelectAllButtons.ToLower().Equals("true")))
            {
                buttonSelectAll.Visible = false;
                buttonDeselectAll.Visible = false;
            }
        }

        /// <summary>
        /// Builds only the designer controls. No image cells, logger or attribute flags are set up
        /// here.
        /// </summary>
        public FormBatchSelectTN8XL()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer;
            // the base class is always given its turn.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 

        private void InitializeComponent()
        {
            this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.changeLayoutButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonDoublePrints = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonSelectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.favEnlarge1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.favEnlarge2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonChangeView1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.panelLine1 = new System.Windows.Forms.PictureBox();
            this.panelLine2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPageLeft
            // 
            this.buttonPageLeft.AutoClickEnabled = true;
            this.buttonPageLeft.AutoClicksPerSecond = 10F;
            this.buttonPageLeft.DatabaseKey = "Common.LongArrowPrev";
            this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageLeft.Hilighted = false;
            this.buttonPageLeft.IdentifierForControl = null;
            this.buttonPageLeft.Location = new System.Drawing.Point(49, 985);
            this.buttonPageLeft.Name = "buttonPageLeft";
            this.buttonPageLeft.SecureLogging = false;
            this.buttonPageLeft.Size = new System.Drawing.Size(44, 44);
            this.buttonPageLeft.StaticContentControl = true;
            this.buttonPageLeft.TabIndex = 15;
            this.buttonPageLeft.Text = "imageButton1";
            this.buttonPageLeft.TextAlignLocked = false;
            this.buttonPageLeft.TextColorKey = null;
            this.buttonPageLeft.TextDatabaseKey = null;
            this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageLeft.TextMargin = 0;
            this.buttonPageLeft.TextOpacity = ((byte)(255));
            this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.TextUseParentText = false;
            this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPageLeft_Click);
            // 
            // buttonPageRight
            // 
            this.buttonPageRight.AutoClickEnabled = true;
            this.buttonPageRight.AutoClicksPerSecond = 10F;
            this.buttonPageRight.DatabaseKey = "Common.LongArrowNext";
            this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageRight.Hilighted = false;
            this.buttonPageRight.IdentifierForControl = null;
            this.buttonPageRight.Location = new System.Drawing.Point(1387, 985);
            this.buttonPageRight.Name = "buttonPageRight";
            this.buttonPageRight.SecureLogging = false;
            this.buttonPageRight.Size = new System.Drawing.Size(44, 44);
            this.buttonPageRight.StaticContentControl = true;
            this.buttonPageRight.TabIndex = 16;
            this.buttonPageRight.Text = "imageButton2";
            this.buttonPageRight.TextAlignLocked = false;
            this.buttonPageRight.TextColorKey = null;
            this.buttonPageRight.TextDatabaseKey = null;
            this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonPageRight.TextMargin = 0;
            this.buttonPageRight.TextOpacity = ((byte)(255));
            this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.TextUseParentText = false;
            this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPageRight_Click);
            // 
            // trackBar
            // 
            this.trackBar.BackColor = System.Drawing.Color.White;
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(93, 985);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(1293, 44);
            this.trackBar.TabIndex = 17;
            this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NormalBody;
            this.trackBar.Value = 100;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.TabIndex = 24;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(124, 500);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(1220, 33);
            this.progressBar.TabIndex = 8;
            this.progressBar.Visible = false;
            // 
            // changeLayoutButton
            // 
            this.changeLayoutButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeLayoutButton.Checked = false;
            this.changeLayoutButton.DatabaseKey = "FormBatchSelectTN.ChangeLayout";
            this.changeLayoutButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.changeLayoutButton.Hilighted = false;
            this.changeLayoutButton.IdentifierForControl = null;
            this.changeLayoutButton.Location = new System.Drawing.Point(1505, 401);
            this.changeLayoutButton.Name = "changeLayoutButton";
            this.changeLayoutButton.SecureLogging = false;
            this.changeLayoutButton.Size = new System.Drawing.Size(191, 153);
            this.changeLayoutButton.StaticContentControl = true;
            this.changeLayoutButton.TabIndex = 32;
            this.changeLayoutButton.Text = "changeLayoutButton";
            this.changeLayoutButton.TextAlignLocked = false;
            this.changeLayoutButton.TextColorKey = "Dialog.ButtonText";
            this.changeLayoutButton.TextDatabaseKey = "FormBatchSelectTN.ChangeLayout";
            this.changeLayoutButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.changeLayoutButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeLayoutButton.TextMargin = 0;
            this.changeLayoutButton.TextOpacity = ((byte)(255));
            this.changeLayoutButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutButton.TextUseParentText = true;
            this.changeLayoutButton.Trimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutButton.UseVisualStyleBackColor = true;
            this.changeLayoutButton.Click += new System.EventHandler(this.changeLayoutButton_Click);
            // 
            // buttonDoublePrints
            // 
            this.buttonDoublePrints.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonDoublePrints.Checked = false;
            this.buttonDoublePrints.DatabaseKey = "FormBatchSelectTN.DoublePrints";
            this.buttonDoublePrints.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonDoublePrints.Hilighted = false;
            this.buttonDoublePrints.IdentifierForControl = null;
            this.buttonDoublePrints.Location = new System.Drawing.Point(1708, 401);
            this.buttonDoublePrints.Name = "buttonDoublePrints";
            this.buttonDoublePrints.SecureLogging = false;
            this.buttonDoublePrints.Size = new System.Drawing.Size(191, 153);
            this.buttonDoublePrints.StaticContentControl = true;
            this.buttonDoublePrints.TabIndex = 33;
            this.buttonDoublePrints.Text = "buttonDoublePrints";
            this.buttonDoublePrints.TextAlignLocked = false;
            this.buttonDoublePrints.TextColorKey = "Dialog.ButtonText";
            this.buttonDoublePrints.TextDatabaseKey = "FormBatchSelectTN.DoublePrints";
            this.buttonDoublePrints.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonDoublePrints.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonDoublePrints.TextMargin = 0;
            this.buttonDoublePrints.TextOpacity = ((byte)(255));
            this.buttonDoublePrints.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDoublePrints.TextUseParentText = false;
            this.buttonDoublePrints.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDoublePrints.UseVisualStyleBackColor = true;
            this.buttonDoublePrints.Click += new System.EventHandler(this.buttonDoublePrints_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.AutoClickDelay = 10000;
            this.buttonSelectAll.AutoClickEnabled = true;
            this.buttonSelectAll.AutoClicksPerSecond = 0.001F;
            this.buttonSelectAll.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonSelectAll.Checked = false;
            this.buttonSelectAll.DatabaseKey = "FormBatchSelectTN.SelectAll";
            this.buttonSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonSelectAll.Hilighted = false;
            this.buttonSelectAll.IdentifierForControl = null;
            this.buttonSelectAll.Location = new System.Drawing.Point(1505, 248);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.SecureLogging = false;
            this.buttonSelectAll.Size = new System.Drawing.Size(191, 153);
            this.buttonSelectAll.StaticContentControl = true;
            this.buttonSelectAll.TabIndex = 34;
            this.buttonSelectAll.Text = "buttonSelectAll";
            this.buttonSelectAll.TextAlignLocked = false;
            this.buttonSelectAll.TextColorKey = "Dialog.ButtonText";
            this.buttonSelectAll.TextDatabaseKey = "";
            this.buttonSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonSelectAll.TextMargin = 0;
            this.buttonSelectAll.TextOpacity = ((byte)(255));
            this.buttonSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonSelectAll.TextUseParentText = true;
            this.buttonSelectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.AutoClick += new System.EventHandler(this.buttonSelectAll_AutoClick);
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonDeselectAll
            // 
            this.buttonDeselectAll.AutoClickDelay = 10000;
            this.buttonDeselectAll.AutoClickEnabled = true;
            this.buttonDeselectAll.AutoClicksPerSecond = 0.001F;
            this.buttonDeselectAll.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonDeselectAll.Checked = false;
            this.buttonDeselectAll.DatabaseKey = "FormBatchSelectTN.DeselectAll";
            this.buttonDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonDeselectAll.Hilighted = false;
            this.buttonDeselectAll.IdentifierForControl = null;
            this.buttonDeselectAll.Location = new System.Drawing.Point(1708, 248);
            this.buttonDeselectAll.Name = "buttonDeselectAll";
            this.buttonDeselectAll.SecureLogging = false;
            this.buttonDeselectAll.Size = new System.Drawing.Size(191, 153);
            this.buttonDeselectAll.StaticContentControl = true;
            this.buttonDeselectAll.TabIndex = 35;
            this.buttonDeselectAll.Text = "buttonDeselectAll";
            this.buttonDeselectAll.TextAlignLocked = false;
            this.buttonDeselectAll.TextColorKey = "Dialog.ButtonText";
            this.buttonDeselectAll.TextDatabaseKey = "";
            this.buttonDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonDeselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonDeselectAll.TextMargin = 0;
            this.buttonDeselectAll.TextOpacity = ((byte)(255));
            this.buttonDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDeselectAll.TextUseParentText = true;
            this.buttonDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDeselectAll.UseVisualStyleBackColor = true;
            this.buttonDeselectAll.AutoClick += new System.EventHandler(this.buttonDeselectAll_AutoClick);
            this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
            // 
            // favEnlarge1Button
            // 
            this.favEnlarge1Button.ButtonSize = new System.Drawing.Size(111, 91);
            this.favEnlarge1Button.Checked = false;
            this.favEnlarge1Button.DatabaseKey = "FormBatchCustomSelect2.Favorite1";
            this.favEnlarge1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.favEnlarge1Button.Hilighted = false;
            this.favEnlarge1Button.IdentifierForControl = null;
            this.favEnlarge1Button.Location = new System.Drawing.Point(1495, 598);
            this.favEnlarge1Button.Name = "favEnlarge1Button";
            this.favEnlarge1Button.SecureLogging = false;
            this.favEnlarge1Button.Size = new System.Drawing.Size(133, 153);
            this.favEnlarge1Button.StaticContentControl = true;
            this.favEnlarge1Button.TabIndex = 36;
            this.favEnlarge1Button.Text = "favEnlarge1Button";
            this.favEnlarge1Button.TextAlignLocked = false;
            this.favEnlarge1Button.TextColorKey = "Dialog.ButtonText";
            this.favEnlarge1Button.TextDatabaseKey = "favLabel1";
            this.favEnlarge1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.favEnlarge1Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.favEnlarge1Button.TextMargin = 0;
            this.favEnlarge1Button.TextOpacity = ((byte)(255));
            this.favEnlarge1Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge1Button.TextUseParentText = false;
            this.favEnlarge1Button.Trimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge1Button.UseVisualStyleBackColor = true;
            this.favEnlarge1Button.Click += new System.EventHandler(this.favEnlarge1Button_Click);
            // 
            // favEnlarge2Button
            // 
            this.favEnlarge2Button.ButtonSize = new System.Drawing.Size(111, 91);
            this.favEnlarge2Button.Checked = false;
            this.favEnlarge2Button.DatabaseKey = "FormBatchCustomSelect2.Favorite2";
            this.favEnlarge2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.favEnlarge2Button.Hilighted = false;
            this.favEnlarge2Button.IdentifierForControl = null;
            this.favEnlarge2Button.Location = new System.Drawing.Point(1633, 598);
            this.favEnlarge2Button.Name = "favEnlarge2Button";
            this.favEnlarge2Button.SecureLogging = false;
            this.favEnlarge2Button.Size = new System.Drawing.Size(133, 153);
            this.favEnlarge2Button.StaticContentControl = true;
            this.favEnlarge2Button.TabIndex = 37;
            this.favEnlarge2Button.Text = "favEnlarge2Button";
            this.favEnlarge2Button.TextAlignLocked = false;
            this.favEnlarge2Button.TextColorKey = "Dialog.ButtonText";
            this.favEnlarge2Button.TextDatabaseKey = "favLabel2";
            this.favEnlarge2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.favEnlarge2Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.favEnlarge2Button.TextMargin = 0;
            this.favEnlarge2Button.TextOpacity = ((byte)(255));
            this.favEnlarge2Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge2Button.TextUseParentText = false;
            this.favEnlarge2Button.Trimming = System.Drawing.StringTrimming.Word;
            this.favEnlarge2Button.UseVisualStyleBackColor = true;
            this.favEnlarge2Button.Click += new System.EventHandler(this.favEnlarge2Button_Click);
            // 
            // buttonChangeView1
            // 
            this.buttonChangeView1.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonChangeView1.Checked = false;
            this.buttonChangeView1.DatabaseKey = "FormBatchSelectTN.ChangeViews";
            this.buttonChangeView1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonChangeView1.Hilighted = false;
            this.buttonChangeView1.IdentifierForControl = null;
            this.buttonChangeView1.Location = new System.Drawing.Point(1772, 598);
            this.buttonChangeView1.Name = "buttonChangeView1";
            this.buttonChangeView1.SecureLogging = false;
            this.buttonChangeView1.Size = new System.Drawing.Size(133, 153);
            this.buttonChangeView1.StaticContentControl = true;
            this.buttonChangeView1.TabIndex = 38;
            this.buttonChangeView1.Text = "buttonChangeView1";
            this.buttonChangeView1.TextAlignLocked = false;
            this.buttonChangeView1.TextColorKey = "Dialog.ButtonText";
            this.buttonChangeView1.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.buttonChangeView1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.buttonChangeView1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonChangeView1.TextMargin = 0;
            this.buttonChangeView1.TextOpacity = ((byte)(255));
            this.buttonChangeView1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonChangeView1.TextUseParentText = false;
            this.buttonChangeView1.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonChangeView1.UseVisualStyleBackColor = true;
            this.buttonChangeView1.Click += new System.EventHandler(this.buttonChangeView1_Click);
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine1.Location = new System.Drawing.Point(1489, 578);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(421, 1);
            this.panelLine1.TabIndex = 39;
            this.panelLine1.TabStop = false;
            // 
            // panelLine2
            // 
            this.panelLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine2.Location = new System.Drawing.Point(1489, 770);
            this.panelLine2.Name = "panelLine2";
            this.panelLine2.Size = new System.Drawing.Size(421, 1);
            this.panelLine2.TabIndex = 40;
            this.panelLine2.TabStop = false;
            // 
            // FormBatchSelectTN8XL
            // 
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelLine2);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.buttonChangeView1);
            this.Controls.Add(this.favEnlarge2Button);
            this.Controls.Add(this.favEnlarge1Button);
            this.Controls.Add(this.buttonDeselectAll);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.buttonDoublePrints);
            this.Controls.Add(this.changeLayoutButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.buttonPageRight);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.buttonPageLeft);
            this.Controls.Add(this.trackBar);
            this.Name = "FormBatchSelectTN8XL";
            this.ShowInTaskbar = false;
            this.Text = "FormBatchSelectTN8XL";
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.buttonPageRight, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.changeLayoutButton, 0);
            this.Controls.SetChildIndex(this.buttonDoublePrints, 0);
            this.Controls.SetChildIndex(this.buttonSelectAll, 0);
            this.Controls.SetChildIndex(this.buttonDeselectAll, 0);
            this.Controls.SetChildIndex(this.favEnlarge1Button, 0);
            this.Controls.SetChildIndex(this.favEnlarge2Button, 0);
            this.Controls.SetChildIndex(this.buttonChangeView1, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            this.Controls.SetChildIndex(this.panelLine2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs each time the view is shown. It configures the controller, hooks its events, fills
        /// the order panel and shows the first page, or backs out when there is nothing to show.
        /// </summary>
        public override void KioskViewActivated()
        {
            // Starts polling for removed media at the 3000 ms interval set in
            // StartCheckingForMediaGoneIfNeeded.
            StartCheckingForMediaGoneIfNeeded();

            // An IController4 controller can replace the instruction text key; a null value keeps
            // the current key.
            if (MyController is IController4)
            {
                String instructionsKey = ((IController4)MyController).Instructions;
                if (instructionsKey != null)
                {
                    MessageTextKey = instructionsKey;
                }
            }
            // The IndexOf check stops a repeat activation from inserting the suffix twice. For
            // example, "X.Instructions" becomes "X_RetailerCD.Instructions" only once.
            if ((MyController.RetailerCDAppUsed) && (MessageTextKey.IndexOf("_RetailerCD") < 0))
            {
                MessageTextKey = MessageTextKey.Replace(".Instructions", "_RetailerCD.Instructions");
            }

            // Must be set before ForceShowPage below, because ShowPage returns at once while the
            // form is inactive.
            _formActive = true;

            // The render kind, thumbnail size and page size are given to the controller before
            // EnteringForm, so they are in place when it begins work for this form.
            MyController.WhatToRender = _whatToRender;
            MyController.ThumbnailSize = MaximumImageDimension;
            MyController.PageSize = ImageCellCount;
            MyController.EnteringForm();

            // Each handler is removed before it is added, so repeated activations leave exactly
            // one subscription; removing a delegate that is not subscribed does nothing.
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.SelectionResult -= new SelectionResultHandler(MyController_SelectionResult);
            MyController.SelectionResult += new SelectionResultHandler(MyController_SelectionResult);

            // Gives every cell the global print cap for now. ShowPage and a cell touch later
            // replace it with a per-product or poster cap.
            for (int index = 0; index < ImageCellCount; index++)
            {
                ImageCell[index].MaximumQuantity = MyController.MaximumPrintCount;
            }

            // These visibility flags decide which fields UpdateOrderTotals refreshes, so they must
            // be set before UpdateOrderTotals runs.
            orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
            orderFields.PrintsRemainingVisible = MyController.ShowPrintsRemaining;
            orderFields.MaxSelectableVisible = MyController.ShowMaxSelectable;
            orderFields.MaxSelectableLabelKey = MyController.MaxSelectableLabelKey;
            orderFields.setTotalPicturesLabel = MyController.TotalPicturesLabel;
            if (MyController is IController6)
            {
                orderFields.setPrintsOrderedLabel = ((IController6)MyController).PrintsOrderedLabel;
            }
            DoublePrintsButtonVisible();
            ChangeLayoutButtonVisible();

            UpdateOrderTotals();

            // Integer division picks the page that holds the initial image. With 8 cells, index 19
            // gives page 2, which shows indexes 16 to 23.
            if (MyController.NumberOfThumbnails > 0)
            {
                int initialImage = MyController.InitialDisplayImageIndex;
                ForceShowPage(initialImage / ImageCellCount);
                _initialImage = initialImage;
            }
            else
            {
                // The review-items button is offered only when the controller can produce a
                // directory listing.
                string okButtons = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
                if (!MyController.SupportsDirListing)
                {
                    okButtons = "Dialog.Button.OK";
                }

                _logger.LogWarn("No valid images - backing up");
                KioskMessageBoxXL dialog = new KioskMessageBoxXL();
                dialog.TextColor = Color.White;
                dialog.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
                dialog.ButtonDatabaseKeys = okButtons;
                dialog.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dialog.ShowDialog();
                // Button index 1 is the review-items choice. The listing comes back as one
                // semicolon-separated string and each piece becomes one row of the list dialog.
                if (dialog.ButtonPressed == 1)
                {
                    FormViewFileListXL vFileDialog = new FormViewFileListXL();
                    vFileDialog.LabelDatabaseKeys = "Common.OK";
                    vFileDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                    vFileDialog.messageLabel.Items.Clear();
                    System.Text.StringBuilder dirList = MyController.DirListing();
                    string[] dirEntries = dirList.ToString().Split(';');
                    foreach (string item in dirEntries)
                    {
                        vFileDialog.messageLabel.Items.Add(item);
                    }
                    vFileDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    vFileDialog.ShowDialog();
                }
                // Backing out is queued rather than called directly, so the view finishes
                // activating before LeavingForm and HandlePrevious run.
                BeginInvoke(new NoImagesFoundDelegate(NoImagesFound));
            }

            // With enlargements off, every cell switches to the edits-only button image. The label
            // comes from IController6 when available and from the default key otherwise.
            if (!MyController.EnlargementsEnabled)
            {
                string ebKey = "FormBatchSelectTN.Edits";
                if (MyController is IController6)
                {
                    ebKey = ((IController6)MyController).EditsButtonLabel;
                }
                for (int index = 0; index < ImageCellCount; index++)
                {
                    this.ImageCell[index].EditsButtonDatabaseKey = CellEditsNoEnlargementsButtonKey;
                    this.ImageCell[index].EditsButtonLabelDatabaseKey = ebKey;
                }
                EnlargementButtonsVisible(false);
            }
            else
            {
                // With enlargements on, the favourite buttons are shown unless the initial image
                // has already reached its enlargement maximum.
                if (MyController.MaxEnlargementsReachedForImage(_initialImage))
                {
                    EnlargementButtonsVisible(false);
                }
                else
                {
                    EnlargementButtonsVisible(true);
                }
            }
        }

        /// <summary>
        /// Stops media polling and marks the form inactive. Event handlers are detached separately
        /// by LeavingForm.
        /// </summary>
        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGoneIfNeeded();
            _formActive = false;
       }

        /// <summary>
        /// After media comes back, an IController7 controller drops the thumbnails that failed, and
        /// the same page is redrawn by clearing _page first. It returns true in every case.
        /// </summary>
        protected override bool MediaRemovedRetry()
        {
            if (MyController7 != null)
            {
                MyController7.FlushFailedThumbnails();
                int page = _page;
                _page = -1;
                ShowPage(page);
            }
            return true;
        }

        /// <summary>
        /// Stops a select-all that may be running when the media goes away, if the controller
        /// supports IController8.
        /// </summary>
        protected override void MediaRemoved()
        {
            if (MyController8 != null)
                MyController8.AbortSelectAll();
        }

        /// <summary>
        /// Sets the polling interval to 3000 ms before starting; subclasses may override this to
        /// change or skip the polling.
        /// </summary>
        protected virtual void StartCheckingForMediaGoneIfNeeded()
        {
            Interval = 3000;
            StartCheckingForMediaGone();
        }

        /// <summary>
        /// Counterpart of StartCheckingForMediaGoneIfNeeded, called from KioskViewRemoved.
        /// </summary>
        protected virtual void StopCheckingForMediaGoneIfNeeded()
        {
            StopCheckingForMediaGone();
        }

        /// <summary>
        /// The action button is always shown on this view.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Virtual so derived views can give the action button a different label.
        /// </summary>
        public virtual string ActionTextKey
        {
            get { return "FormBatchSelectTN.ActionLabel"; }
        }

        /// <summary>
        /// Handles the Done action by running a chain of checks, each of which shows a dialog and
        /// returns early when it fails. Only when every check passes does it detach through
        /// LeavingForm and call the controller's HandleAction with the current context index.
        /// </summary>
        public override void HandleAction()
        {
            int printsOrdered = MyController.PrintsOrdered;
            int maxPrints = MyController.MaximumPrintCount;

            // Stops when neither standard prints nor wide prints are ordered.
            if (printsOrdered == 0 && MyController.WidePrintsOrdered <= 0)
            {
                ShowNoPrintsWarning();
                return;
            }

            string notFulfilledMsg;
            if (_notifyMinimumPrintLimit)
            {
                // This check is reached only when NotifyMinimumPrintLimit is on, and it needs an
                // IController9 controller.
                if (!MyController9.HiddenMinimumPrintQtyBySystemConfigFulfilled(out notFulfilledMsg))
                {
                    ShowMinimumQuantityBySystemConfigNotMetWarning(notFulfilledMsg);
                    return;
                }
            }

            string minimumNeeded;
            // minimumNeeded names the destination whose minimum was not met; the warning uses it
            // as a configuration section name.
            if (!MyController.MinimumProductQuantitiesOrdered(out minimumNeeded))
            {
                ShowMinimumQuantityNotMetWarning(minimumNeeded);
                return;
            }

            // When a bundle still has prints left, the customer can continue, revert or go back.
            // "continue" falls through to the remaining checks.
            if (MyController.ShowPrintsRemaining)
            {
                if (MyController.NumberOfPrintsRemaining > 0)
                {
                    String selection = ShowBundleNotFilledWarning();

                    if (selection == "goback")
                    {
                        return;
                    }
                    // Revert takes the same path as the Previous button: detach first, then let
                    // the controller back up.
                    if (selection == "revert")
                    {
                        // undo the changes made here, as the previous button's discard does
                        LeavingForm();
                        MyController.HandlePrevious();
                        return;
                    }
                }
            }

            if (this.Controller is IController2)
            {
                // Offers to add more pictures when extra pages are allowed, or when fewer images
                // are loaded than the print maximum.
                if (MyController2.AllowAdditionalPages || (!MyController2.AllowAdditionalPages && MyController.TotalImages < MyController.MaximumPrintCount))
                {
                    // nextButton is the number of choices shown. Three means same media, different
                    // media or continue; it drops to two, leaving out same media, when every
                    // selectable thumbnail is already selected.
                    int nextButton = 3;
                    if (MyController5.NumberOfSelectableThumbnails == MyController5.NumberOfSelectedThumbnails)
                    {
                        nextButton = 2;
                    }

                    string messageKey;
                    // Picks the message key to match both the photobook below-standard case and
                    // the number of choices shown.
                    if (MyController2.ShowBelowStandardNumPages)
                    {
                        if (nextButton == 2)
                        {
                            messageKey = "FormPhotoBookBatchSelect.BelowStandardPagesMessage2Choices";
                        }
                        else
                        {
                            messageKey = "FormPhotoBookBatchSelect.BelowStandardPagesMessage3Choices";
                        }
                    }
                    else
                    {
                        if (nextButton == 2)
                        {
                            messageKey = "Common.AddMorePictures2Choices";
                        }
                        else
                        {
                            messageKey = "Common.AddMorePictures3Choices";
                        }
                    }

                    // In the two-choice dialog index 0 is change device and index 1 is continue;
                    // in the three-choice dialog the indexes are 0 same media, 1 change device, 2
                    // continue.
                    int moreIndex = ShowAddMorePicturesDialog(nextButton, messageKey);

                    if (nextButton == 0)
                    {
                        MyController2.AddFromDifferentMedia = false;
                    }
                    else if (nextButton == 2)
                    {
                        // Two-choice case: index 0 asks for pictures from different media;
                        // anything else continues on this media.
                        if (moreIndex == 0)
                        {
                            MyController2.AddFromDifferentMedia = true;
                        }
                        else
                        {
                            MyController2.AddFromDifferentMedia = false;
                        }
                    }
                    else if (nextButton == 3)
                    {
                        // Three-choice case: index 0 keeps the customer on this form to pick more
                        // from the same media, so the action ends here.
                        if (moreIndex == 0)
                        {
                            //	use this same media
                            MyController2.AddFromDifferentMedia = false;
                            return;     //	go back to the form
                        }
                        else if (moreIndex == 1)
                        {
                            //	use different media
                            MyController2.AddFromDifferentMedia = true;
                        }
                        else
                        {
                            //	continue
                            MyController2.AddFromDifferentMedia = false;
                        }
                    }
                }
                else
                {
                    MyController2.AddFromDifferentMedia = false;
                }
            }

            // A negative maximum means no print limit. For example, 20 ordered with a maximum of
            // 25 passes, while 30 ordered with a maximum of 25 drops to the checks below.
            if (printsOrdered <= maxPrints || maxPrints < 0)
            {
                if (MyController.WidePrintsOrdered <= MyController.MaximumWidePrintCount)
                {
                    // The add-pages confirmation runs only for IController11 controllers, and only
                    // when the customer is not going on to add pictures from other media.
                    if ((this.MyController11 != null) && (!MyController2.AddFromDifferentMedia))
                    {
                        if (!AddPagesDialogConfirmed())
                        {
                            return;
                        }
                    }

                    // Handlers are detached before the controller takes over navigation, so no
                    // late thumbnail or selection callback reaches this form.
                    LeavingForm();
                    MyController.HandleAction(ContextIndex);
                    return;
                }
            }

            // When enforcing, too many standard prints (with a positive maximum) blocks the
            // action. Any other overflow reaching this point is a wide-print overflow, so the
            // poster warning is shown and the customer stays on the form.
            if (_enforceMaxPrints)
            {
                if (printsOrdered > maxPrints && maxPrints > 0)
                {
                    ShowPrintsExceededWarning(maxPrints);
                    return;
                }
                ShowPostersExceededWarning(MyController.MaximumWidePrintCount);
            }
            else
            {
                // Without enforcement the exceeded warning is shown at most once, as tracked by
                // the controller, and then the action goes ahead.
                if (!MyController.PrintsExceededWarningDisplayed && _notifyMaxPrints)
                {
                    ShowPrintsExceededWarning(maxPrints);
                }

                LeavingForm();
                MyController.HandleAction(ContextIndex);
            }
        }

        /// <summary>
        /// Detaches only when the base class confirms the start-over; on cancel the form stays
        /// live.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool answer = base.VerifyStartOver();
            if (answer)
            {
                LeavingForm();
            }
            return answer;
        }

        /// <summary>
        /// Detaches before the base timeout handling, which may leave the view.
        /// </summary>
        public override void TimeoutDialogStartOver()
        {
            LeavingForm();
            base.TimeoutDialogStartOver();
        }

        public override void TimeoutDialogTimedOut()
        {
            LeavingForm();
            base.TimeoutDialogTimedOut();
        }

        /// <summary>
        /// Going back discards this form's changes, so the customer must confirm (button 0) before
        /// the form detaches.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool answer = ShowDiscardChangesWarning();
            if (answer)
            {
                LeavingForm();
            }
            return answer;
        }

        /// <summary>
        /// Queued from KioskViewActivated when no thumbnails exist; it detaches and steps back.
        /// </summary>
        protected void NoImagesFound()
        {
            LeavingForm();
            MyController.HandlePrevious();
        }

        /// <summary>
        /// Scans every thumbnail the controller holds, not only the current page. With zero
        /// thumbnails the result is true.
        /// </summary>
        public bool AllQuantitiesZero
        {
            get
            {
                int count = MyController.NumberOfThumbnails;
                for (int index = 0; index < count; index++)
                {
                    if (MyController.GetThumbnailQuantity(index) > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Must run before any controller call that navigates away. It stops callbacks through
        /// _formActive, unhooks both controller events and hides every cell's waiting indicator.
        /// </summary>
        protected void LeavingForm()
        {
            _formActive = false;

            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.SelectionResult -= new SelectionResultHandler(MyController_SelectionResult);
            for (int index = 0; index < ImageCellCount; index++)
            {
                ImageCell[index].PleaseWaitVisible = false;
            }
        }

        /// <summary>
        /// Adds each cell as a child control and moves it to the front of the z-order, above the
        /// designer controls.
        /// </summary>
        private IBatchSelectionImageCell3[] CreateImageCells()
        {
            IBatchSelectionImageCell3[] theCells = new IBatchSelectionImageCell3[ImageCellCount];
            for (int index = 0; index < ImageCellCount; index++)
            {
                theCells[index] = CreateImageCell(index);
                this.Controls.Add((Control)theCells[index]);
                this.Controls.SetChildIndex((Control)theCells[index], 0);
            }
            return theCells;
        }

        /// <summary>
        /// Creates one cell in a neutral state and wires its events to this form. CellIndex 0 is a
        /// placeholder until ShowPage assigns the real index. The cell's position comes from its
        /// own size, so it is placed before the subclass hook customises it.
        /// </summary>
        private IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            IBatchSelectionImageCell3 newCell = InstantiateImageCell();
            newCell.CellIndex = 0;
            newCell.EditsButtonVisible = true;
            newCell.Expanded = false;
            // Cells that implement IBatchSelectionImageCell4 show a Title in place of a Filename;
            // ShowPage uses the same split.
            if ((newCell is IBatchSelectionImageCell4))
            {
                ((IBatchSelectionImageCell4)newCell).Title = "";
            }
            else
            {
                newCell.Filename = "";
            }
            newCell.ImageID = "";
            // -1 means no cap until ShowPage applies the real one.
            newCell.MaximumQuantity = -1;
            newCell.PictureVisible = false;
            newCell.ProductInfo = "0 - 0 - ";
            newCell.Quantity = 0;
            newCell.Selectable = true;
            newCell.ToggleMode = false;
            newCell.WarningVisible = false;
            // All cells share these handlers, which find the cell from the sender argument.
            newCell.EditsButtonClicked += new EventHandler(imageCell_EditsButtonClicked);
            newCell.RotateButtonClicked += new EventHandler(imageCell_RotateButtonClicked);
            newCell.QuantityChanged += new EventHandler(imageCell_QuantityChanged);
            newCell.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            newCell.ExtractVideoButtonClicked += new EventHandler(imageCell_ExtractVideoButtonClicked);
            

            Control newCellControl = (Control)newCell;
            newCellControl.Location = ImageCellLocation(index, (Control)newCell);

            InitializeImageCell(newCell, index);

            return newCell;
        }

        /// <summary>
        /// Setting it pushes the mode into every cell and hides the prints-ordered field while
        /// toggle mode is on. SetVideoMode later forces toggle mode back on for video cells.
        /// </summary>
        private bool ToggleMode
        {
            get
            {
                return _toggleMode;
            }
            set
            {
                _toggleMode = value;
                for (int index = 0; index < ImageCellCount; index++)
                {
                    ImageCell[index].ToggleMode = _toggleMode;
                }
                orderFields.PrintsOrderedVisible = !_toggleMode;
            }
        }

        /// <summary>
        /// Locks the track bar knob while any bottom-row cell, from index BottomRowStartsAt up, is
        /// expanded, and unlocks it otherwise. With the defaults that means cells 4 to 7.
        /// </summary>
        private void LockTrackbarKnobIfNecessary()
        {
            for (int checkCell = BottomRowStartsAt; checkCell < ImageCellCount; checkCell++)
            {
                if (ImageCell[checkCell].Expanded)
                {
                    trackBar.KnobLocked = true;
                    return;
                }
            }

            trackBar.KnobLocked = false;
        }

        /// <summary>
        /// Follows the controller's setup flag directly.
        /// </summary>
        private void ChangeLayoutButtonVisible()
        {
            if (MyController.ChangePrintSizeEnabledinSetup)
            {
                changeLayoutButton.Visible = true;
            }
            else
            {
                changeLayoutButton.Visible = false;
            }
        }

        /// <summary>
        /// Needs both the setup flag and ShowDoublePrintsButton, which is false in toggle mode.
        /// </summary>
        private void DoublePrintsButtonVisible()
        {
            if ((MyController.DoublePrintsEnabledinSetup) && (ShowDoublePrintsButton()))
            {
                buttonDoublePrints.Visible = true;
            }
            else
            {
                buttonDoublePrints.Visible = false;
            }
        }

        /// <summary>
        /// Shows each favourite button only when the controller has a favourite at that position
        /// and the ShowEnlargementsButtons attribute was set. The product ID is mapped to a
        /// metric-or-English key, then to display text, and that text becomes the label key.
        /// Buttons are re-enabled here after the click handlers disabled them. Update repaints at
        /// once.
        /// </summary>
        private void EnlargementButtonsVisible(bool visible)
        {
            if (visible)
            {
                String pID = MyController.GetFavoriteEnlargementProductID(0);
                if (pID != null && _showEnlargementsButtons)
                {
                    favEnlarge1Button.DatabaseKey = "FormBatchCustomSelect2.Favorite1";
                    pID = MediaSupport.Instance.GetMetricOrEnglishKey(pID);
                    pID = MediaSupport.Instance.GetTextString(pID);
                    favEnlarge1Button.TextDatabaseKey = pID;
                    favEnlarge1Button.Enabled = true;
                    favEnlarge1Button.Visible = true;
                }
                else
                {
                    favEnlarge1Button.Visible = false;
                }

                pID = MyController.GetFavoriteEnlargementProductID(1);
                if (pID != null && _showEnlargementsButtons)
                {
                    favEnlarge2Button.DatabaseKey = "FormBatchCustomSelect2.Favorite2";
                    pID = MediaSupport.Instance.GetMetricOrEnglishKey(pID);
                    pID = MediaSupport.Instance.GetTextString(pID);
                    favEnlarge2Button.TextDatabaseKey = pID;
                    favEnlarge2Button.Enabled = true;
                    favEnlarge2Button.Visible = true;
                }
                else
                {
                    favEnlarge2Button.Visible = false;
                }
            }
            else
            {
                favEnlarge1Button.Visible = false;
                favEnlarge2Button.Visible = false;
            }
            this.Update();
        }

        /// <summary>
        /// Clearing _page defeats ShowPage's same-page check, so the page is rebuilt even if it is
        /// already showing.
        /// </summary>
        private void ForceShowPage(int page)
        {
            _page = -1;
            ShowPage(page);
        }

        /// <summary>
        /// Rebinds all cells to a page and starts thumbnail loading. Each cell is reset, given its
        /// absolute index and hidden when that index is past the end. The first cell without a
        /// picture gets the waiting indicator, and PageChanged, which notifies the controller, runs
        /// on the UI thread.
        /// </summary>
        private void ShowPage(int page)
        {
            // This method may be called from a thread that is no longer the one hosting the form,
            // so we need to kill any starts that the list size causes us to think we are after the pictures are gone
            if (!_formActive)
                return;

            if (_page == page)
                return;

            _page = page;

            // Focus moves to the first picture on the page. With 8 cells, page 2 gives 16.
            _initialImage = _page * ImageCellCount;

            // LastPage is 0 when everything fits on one page, so the arrows and track bar are
            // disabled.
            bool navigationEnabled = (LastPage != 0);
            buttonPageRight.Enabled = navigationEnabled;
            buttonPageLeft.Enabled = navigationEnabled;

            if (navigationEnabled)
            {
                trackBar.Enabled = true;
                trackBar.Minimum = 0;
                trackBar.Maximum = LastPage;
                trackBar.Value = page;
            }
            else
            {
                trackBar.Enabled = false;
            }

            int count = MyController.NumberOfThumbnails;
            for (int index = 0; index < ImageCellCount; index++)
            {
                IBatchSelectionImageCell3 cell = ImageCell[index];
                cell.PleaseWaitVisible = false;
                cell.Selectable = true;
                // Absolute index = page × cells + slot. With 19 thumbnails, page 2 binds indexes
                // 16 to 23; 16, 17 and 18 are visible and the rest are hidden.
                cell.CellIndex = _page * ImageCellCount + index;
                cell.Visible = (cell.CellIndex < count);
                cell.Expanded = false;
                if (cell.Visible)
                {
                    cell.Quantity = MyController.GetThumbnailQuantity(cell.CellIndex);
                    string productInfo = MyController.GetThumbnailInfo(cell.CellIndex);
                    ProductNameHelper productNameHelper = new ProductNameHelper();
                    // The raw product info is turned into a metric name key, and then into display
                    // text for the cell.
                    string key = productNameHelper.ProductMetricNameKey(productInfo); 
                    cell.ProductInfo = MediaSupport.Instance.GetTextString(key);
                    if ((cell is IBatchSelectionImageCell4))
                    {
                        ((IBatchSelectionImageCell4)cell).Title = MyController.GetThumbnailFilename(cell.CellIndex);
                    }
                    else
                    {
                        cell.Filename = MyController.GetThumbnailFilename(cell.CellIndex);
                    }

                    cell.ImageID = MyController.GetThumbnailID(cell.CellIndex);
                    cell.MinimizedSelection = !MyController.EditableSource(cell.CellIndex);
                    // The picture stays hidden until ThumbnailReady delivers it for this index.
                    cell.PictureVisible = false;
                    // A case-insensitive "poster" match uses the wide-print cap; otherwise an
                    // IController6 controller supplies a per-product cap, and the global maximum
                    // is the last fallback.
                    if (productInfo != null && productInfo.ToLower().IndexOf("poster") >= 0)
                    {
                        cell.MaximumQuantity = MyController.MaximumWidePrintCount;
                    }
                    else if (MyController is IController6)
                    {
                        cell.MaximumQuantity = (((IController6)MyController).PrintMaxForProduct(cell.CellIndex));
                    }
                    else
                    {
                        cell.MaximumQuantity = MyController.MaximumPrintCount;
                    }

                    // Quantity steps are applied only when both the cell and the controller
                    // support them.
                    if (cell is IBatchSelectionImageCell5 && MyController is IProvideInitialAndIncrementQuantities)
                    {
                        IBatchSelectionImageCell5 cell5 = cell as IBatchSelectionImageCell5;
                        IProvideInitialAndIncrementQuantities pI = MyController as IProvideInitialAndIncrementQuantities;

                        cell5.InitialQuantity = pI.GetInitialQuantityForThumbnail(cell.CellIndex);
                        cell5.IncrementQuantity = pI.GetIncrementQuantityForThumbnail(cell.CellIndex);
                    }
                }

                // Runs after the fields above because it may override MinimizedSelection and
                // ToggleMode for video cells.
                SetVideoMode(cell);
                
                cell.Update();
            }
            // Every picture was hidden above, so this puts the waiting indicator on the first
            // cell; each arriving thumbnail then moves it on.
            PleaseWaitNextCell();
            // There is a potential window here with regard to a race condition on the call instead of the Invoke
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(PageChanged), new Object[] { this, null });
            }
            else
            {
                // This is one of those magic places where an exception gets thrown somewhere at a low level and somehow
                // gets trapped at a high level, but can cause the app to crash.  Let's log what is being caught as it 
                // may point the way to the real solution
                try
                {
                    this.PageChanged(this, null);
                }
                catch (Exception e)
                {
                    _logger.LogErr("Error trying to call PageChanged {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Finishes a page change on the UI thread. It repaints, tells the controller which page is
        /// showing, releases the arrow buttons and sets the favourite buttons for the first picture
        /// on the page.
        /// </summary>
        private void PageChanged(object newPage, EventArgs args)
        {
            // It is possible that the page change event was queued up and we went back then forward before it finished.
            // In either case we are no longer on that form, so just abort the function at this point
            if (!_formActive)
                return;

            this.Update();

            MyController.PageChanged(_page);

            _pageChangeInProgress = false;

            if (MyController.EnlargementsEnabled && !MyController.MaxEnlargementsReachedForImage(_initialImage))
            {
                EnlargementButtonsVisible(true);
            }
            else
            {
                EnlargementButtonsVisible(false);
            }
        }

        protected IBatchSelectionImageCell3[] ImageCell
        {
            get
            {
                return _imageCells;
            }
        }

        /// <summary>
        /// Zero-based index of the last page, found by ceiling division. With 8 cells, 19
        /// thumbnails gives 2 + 1 pages, so 2; 16 thumbnails gives 1; 0 thumbnails gives -1.
        /// </summary>
        private int LastPage
        {
            get
            {
                int count = MyController.NumberOfThumbnails;
                int xCount = count / ImageCellCount;
                if (count > xCount * ImageCellCount)
                {
                    xCount = xCount + 1;
                }
                return xCount - 1;
            }
        }

        /// <summary>
        /// Refreshes every visible cell after a bulk change, warns when extra photobook pages are
        /// exceeded, then updates the totals.
        /// </summary>
        protected void QuantityChanged()
        {
            for (int index = 0; index < ImageCellCount; index++)
            {
                if (ImageCell[index].Visible)
                {
                    QuantityChanged(ImageCell[index]);
                }
            }
            if ((this.Controller is IController2) &&
                (MyController2.AllowAdditionalPages) &&
                MyController2.ExceededNumPages)
            {
                ShowStandardPagesExceededMessage();
            }
            UpdateOrderTotals();
        }

        /// <summary>
        /// Re-reads quantity and product label from the controller, so the cell shows whatever the
        /// controller stored, including any adjustment it made.
        /// </summary>
        protected void QuantityChanged(IBatchSelectionImageCell3 cell)
        {
            cell.Quantity = MyController.GetThumbnailQuantity(cell.CellIndex);
            string productInfo = MyController.GetThumbnailInfo(cell.CellIndex);
            ProductNameHelper productNameHelper = new ProductNameHelper();
            string key = productNameHelper.ProductMetricNameKey(productInfo); 
            cell.ProductInfo = MediaSupport.Instance.GetTextString(key);
        }

        /// <summary>
        /// Refreshes only the order panel fields that are visible. The cart totals are recomputed
        /// only when the total or the prints ordered is shown. The select-all labels show the
        /// selectable count, which requires an IController3 controller. The final check may open
        /// the exceeded dialog.
        /// </summary>
        protected void UpdateOrderTotals()
        {
            if (orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
            {
                MyController.RefreshCartTotals();
            }
            if (orderFields.OrderTotalVisible)
            {
                orderFields.OrderTotal = MyController.OrderTotal;
            }
            if (orderFields.TotalPicturesVisible)
            {
                orderFields.TotalPictures = MyController.TotalImages.ToString();
            }
            if (orderFields.PrintsOrderedVisible)
            {
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }
            if (orderFields.PrintsRemainingVisible)
            {
                orderFields.PrintsRemaining = MyController.NumberOfPrintsRemaining.ToString();
            }
            if (orderFields.MaxSelectableVisible)
            {
                orderFields.MaxSelectable = MyController.MaximumPrintCount.ToString();
            }

            string sc = MyController3.NumberOfSelectableThumbnails.ToString();

            string[] scArray = new string[1] { sc };
            buttonSelectAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.SelectAll", scArray);
            buttonDeselectAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.DeselectAll", scArray);

            MaximumPrintCountCheck();
        }

        /// <summary>
        /// Warns only when notifications are on, a limit exists (-1 means none), the limit is
        /// exceeded and the warning has not yet been shown. For example, maximum 25 with 26 ordered
        /// warns once.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            if (!_notifyMaxPrints)
            {
                return;
            }
            int maxPrints = MyController.MaximumPrintCount;
            if (maxPrints == -1)
            {
                return;
            }
            if (MyController.PrintsOrdered <= maxPrints)
            {
                return;
            }
            if (MyController.PrintsExceededWarningDisplayed)
            {
                return;
            }
            ShowPrintsExceededWarning(maxPrints);
        }

        /// <summary>
        /// Collapses every cell except the one passed in; null collapses them all.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            for (int index = 0; index < ImageCellCount; index++)
            {
                if (ImageCell[index] != cell)
                {
                    ImageCell[index].Expanded = false;
                }
            }
        }

        /// <summary>
        /// With a single cell, that cell counts as expanded. Otherwise the first expanded cell is
        /// returned, or null when none is.
        /// </summary>
        private IBatchSelectionImageCell3 FindExpandedCell()
        {
            if (ImageCellCount == 1)
            {
                return ImageCell[0];
            }
            for (int index = 0; index < ImageCellCount; index++)
            {
                if (ImageCell[index].Expanded)
                {
                    return ImageCell[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Takes an absolute index, finds the cell showing it and simulates a touch; nothing
        /// happens if it is not on the current page.
        /// </summary>
        private void ExpandCellByIndex(int index)
        {
            for (int checkCell = 0; checkCell < ImageCellCount; checkCell++)
            {
                if (ImageCell[checkCell].CellIndex == index)
                {
                    imageCell_ImageCellTouched(ImageCell[checkCell], null);
                    return;
                }
            }
        }

        /// <summary>
        /// The controller adds the favourite enlargement and returns the new item's index. The view
        /// jumps to that item's page and expands it. For example, index 21 with 8 cells shows page
        /// 2 and expands slot 5.
        /// </summary>
        private void AddFavoriteEnlargement(int index, int enlargementIndex)
        {
            String pID = MyController.GetFavoriteEnlargementProductID(enlargementIndex);
            int newIndex = MyController.AddFavoriteEnlargement(index, pID);
            ForceShowPage(newIndex / ImageCellCount);
            ExpandCellByIndex(newIndex);
            UpdateOrderTotals();
        }

        /// <summary>
        /// The expanded cell's index when there is one, otherwise _initialImage. HandleAction and
        /// the change-view choice use it as their context.
        /// </summary>
        protected int ContextIndex
        {
            get 
            {
                int answer = _initialImage;
                IBatchSelectionImageCell3 check = FindExpandedCell();
                if (check != null)
                {
                    answer = check.CellIndex;
                }
                return answer;
            }
        }

        public void UpdateButtonStates(bool enabled)
        {
            _allowAction = enabled;
        }

        /// <summary>
        /// Handles a touch on a cell. IController6 controllers may first refuse the product or ask
        /// for a service level. A collapsed cell is then capped, given its starting quantity and
        /// expanded. An expanded cell is cleared in toggle mode or when ExpandedTouchZeroesQuantity
        /// is true.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 tOutCell = sender as IBatchSelectionImageCell3;

            if (tOutCell == null)
            {
                return;
            }

            // The touched picture becomes the focus before any check, so later enlargement checks
            // use it.
            _initialImage = tOutCell.CellIndex;

            if (MyController is IController6)
            {
                string extraMsgKey;
                string messageKey = ((IController6)MyController).CreateAtHomeProductUnavailable(_initialImage, out extraMsgKey);
                // A non-null key means the product is unavailable: the message is shown and the
                // touch changes nothing else.
                if (messageKey != null)
                {
                    // Without an extra key the returned key is treated as product info and named
                    // in a standard message; otherwise the extra key is filled with the picture's
                    // filename.
                    if (extraMsgKey == null)
                    {
                        string[] valuesToPut = new string[1];
                        string product = new ProductNameHelper().ProductMetricNameKey(messageKey);
                        valuesToPut[0] = MediaSupport.Instance.GetTextString(product);

                        string message = MediaSupport.Instance.GetTextStringSubst("CreateAtHomeProductUnavailable.Message", valuesToPut);

                        DoSelectionResultDialog(message);
                    }
                    else
                    {
                        string[] valuesToPut = new string[1];
                        string filename = MyController.GetThumbnailFilename(tOutCell.CellIndex);
                        valuesToPut[0] = MediaSupport.Instance.GetTextString(filename);

                        string message = MediaSupport.Instance.GetTextStringSubst(extraMsgKey, valuesToPut);

                        DoSelectionResultDialog(message);
                    }
                    return;
                }

                string[] serviceLevels;
                // When several service levels exist, the customer's button index is passed back to
                // the controller as the chosen level.
                if (((IController6)MyController).CreateAtHomeMultipleServiceLevels(_initialImage, out serviceLevels))
                {
                    int serviceDialogResult = ShowServiceLevelDialog(serviceLevels, "MenuItem.ServicePrint.SelectPriorityService");
                    ((IController6)MyController).CreateAtHomeSetServiceLevel(_initialImage, serviceDialogResult);
                }
            }

            if (!tOutCell.Expanded)
            {
                bool isPoster = false;
                string info = MyController.GetThumbnailInfo(tOutCell.CellIndex);
                if (info != null && info.ToLower().IndexOf("poster") >= 0)
                {
                    isPoster = true;
                    if (MyController.MaximumWidePrintCount < 0)
                    {
                        tOutCell.MaximumQuantity = -1;
                    }
                    else
                    {
                        // A poster cell may use the remaining wide-print allowance plus its own
                        // quantity, never below zero and never below what it already holds. With a
                        // maximum of 5, 4 ordered and 1 in this cell, the cap is 5 - 3 = 2. With a
                        // maximum of 3, 5 ordered and 1 in this cell, it becomes -1, then 0, then
                        // 1.
                        int maxPos = MyController.MaximumWidePrintCount - (MyController.WidePrintsOrdered - tOutCell.Quantity);
                        if (maxPos < 0)
                        {
                            maxPos = 0;
                        }
                        if (maxPos < tOutCell.Quantity)
                        {
                            tOutCell.MaximumQuantity = tOutCell.Quantity;
                        }
                        else
                        {
                            tOutCell.MaximumQuantity = maxPos;
                        }
                    }
                }
                else if (MyController is IController6)
                {
                    tOutCell.MaximumQuantity = (((IController6)MyController).PrintMaxForProduct(tOutCell.CellIndex));
                }
                else
                {
                    tOutCell.MaximumQuantity = MyController.MaximumPrintCount;
                }

                CollapseAllCells(tOutCell);

                // In toggle mode, touching a selected picture deselects it.
                if (tOutCell.Quantity > 0 && _toggleMode)
                {
                    MyController.SetThumbnailQuantity(tOutCell.CellIndex, 0);
                    QuantityChanged(tOutCell);
                    UpdateOrderTotals();
                }
                else
                {
                    bool maxedOut = false;
                    // Once the wide-print limit is reached, touching a poster no longer adds a
                    // quantity.
                    if (isPoster && (MyController.WidePrintsOrdered >= MyController.MaximumWidePrintCount))
                    {
                        maxedOut = true;
                    }
                    // A zero quantity becomes 1, or the cell's own initial quantity when it
                    // supports one. A video is set to 1 only when the cell marks it selectable.
                    if (tOutCell.Quantity == 0 && !maxedOut)
                    {
                        if (!MyController3.IsVideoSource(tOutCell.CellIndex))
                        {
                            int initialQuantity = 1;
                            if (tOutCell is IBatchSelectionImageCell5)
                            {
                                IBatchSelectionImageCell5 cell5 = tOutCell as IBatchSelectionImageCell5;
                                initialQuantity = cell5.InitialQuantity;
                            }

                            MyController.SetThumbnailQuantity(tOutCell.CellIndex, initialQuantity);
                            QuantityChanged(tOutCell);
                        }
                        else if (MyController3.IsVideoSource(tOutCell.CellIndex) && tOutCell.VideoSelectable)
                        {
                            MyController.SetThumbnailQuantity(tOutCell.CellIndex, 1);
                            QuantityChanged(tOutCell);
                        }
                        tOutCell.EditsButtonVisible = true;

                        if ((this.Controller is IController2) &&
                            (MyController2.AllowAdditionalPages) &&
                            MyController2.ExceededNumPages)
                        {
                            ShowStandardPagesExceededMessage();
                        }
                        UpdateOrderTotals();
                    }

                    // Favourite buttons are offered only for still pictures, outside toggle mode,
                    // with enlargements on and below the image's maximum. Errors while checking
                    // are logged and hide the buttons.
                    if (!MyController3.IsVideoSource(tOutCell.CellIndex))
                    {
                        try
                        {
                            if (_toggleMode)
                            {
                                EnlargementButtonsVisible(false);
                            }
                            else
                            {
                                if (MyController.MaxEnlargementsReachedForImage(_initialImage))
                                {
                                    EnlargementButtonsVisible(false);
                                }
                                else
                                {
                                    if (MyController.EnlargementsEnabled)
                                    {
                                        EnlargementButtonsVisible(true);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            _logger.LogErr("Error trying to enable/disable enlargement buttons, {0}", exception.ToString());
                            EnlargementButtonsVisible(false);
                        }
                    }
                    else
                    {
                        EnlargementButtonsVisible(false);
                    }

                    // Expansion is set last, after CollapseAllCells has closed the other cells.
                    tOutCell.Expanded = true;
                }
            }
            else if (_toggleMode || ExpandedTouchZeroesQuantity)
            {
                CollapseAllCells(null);
                tOutCell.Quantity = 0;
                MyController.SetThumbnailQuantity(tOutCell.CellIndex, 0);
                QuantityChanged(tOutCell);
                UpdateOrderTotals();
            }
            // Expansion may have changed, so the bottom-row knob lock is re-evaluated.
            LockTrackbarKnobIfNecessary();
        }

        /// <summary>
        /// Virtual hook; by default doubling is hidden in toggle mode.
        /// </summary>
        protected virtual bool ShowDoublePrintsButton()
        {
            return !_toggleMode;
        }

        /// <summary>
        /// Virtual hook; false means touching an expanded cell leaves its quantity alone outside
        /// toggle mode.
        /// </summary>
        protected virtual bool ExpandedTouchZeroesQuantity
        {
            get { return false; }
        }

        /// <summary>
        /// Sent to the controller as ThumbnailSize when the view activates.
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get { return 243; }
        }

        /// <summary>
        /// True unless the view number equals this view's cell count.
        /// </summary>
        protected virtual bool EnableChangeViewButton(int viewNumber)
        {
            return (viewNumber != ImageCellCount);
        }

        /// <summary>
        /// Called while the base constructor runs (through CreateImageCells), so an override runs
        /// before a subclass constructor body. It may rely on field initializers but not on values
        /// set in that body. BottomRowStartsAt and the grid fields must stay consistent with it.
        /// </summary>
        protected virtual int ImageCellCount
        {
            get { return 8; }
        }

        protected virtual int BottomRowStartsAt
        {
            get { return 4; }
        }

        /// <summary>
        /// Casts to TN8ImageCellXL, so a subclass that overrides InstantiateImageCell with another
        /// cell type must override this too; otherwise the cast throws.
        /// </summary>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            TN8ImageCellXL tn8Cell = (TN8ImageCellXL)cell;
            tn8Cell.EditsButtonVisible = _editsButtonVisible;
            tn8Cell.ExpandedBackgroundDatabaseKey = "TN8ImageCellXL.ExpandedBackground";
            tn8Cell.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            tn8Cell.EditsButtonLabelDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
            tn8Cell.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
            tn8Cell.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnselectedIcon";
            tn8Cell.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
            tn8Cell.WarningGlyphDatabaseKey = "TN8ImageCellXL.WarningGlyph";
            tn8Cell.Name = "imageCell" + index;
        }

        /// <summary>
        /// Lays cells out row by row from the start offsets, using the cell's own size plus the
        /// gaps; see the worked example at the grid fields.
        /// </summary>
        protected virtual Point ImageCellLocation(int index, Control cell)
        {
            int col = _numCols;
            int cellWidth = _colGap + cell.Width;
            int cellHeight = _rowGap + cell.Height;
            int row = index / col;
            int colIndex = index % col;
            return new Point(_startColGap + (colIndex * cellWidth), _startRowGap + (row * cellHeight));
        }

        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TN8ImageCellXL();
        }

        protected virtual string CellEditsNoEnlargementsButtonKey
        {
            get { return "TN8ImageCellXL.EditsNoEnlargements"; }
        }

        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get { return "TN8ImageCellXL.EditsEnlargements"; }
        }

        /// <summary>
        /// Shows and subscribes the progress bar only when the controller reports that select-all
        /// needs it, and unsubscribes afterwards. Cells and totals are refreshed only if the form
        /// is still the active form once SelectAll returns.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (MyController.NeedsSelectAllProgress)
            {
                progressBar.Visible = true;
                this.Controls.SetChildIndex(progressBar, 0);
                MyController.SelectAllProgress += new SelectAllProgressHandler(MyController_SelectAllProgress);
                GuiUtils.SetProgressBarColors(progressBar,
                                              MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                                              MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
                progressBar.Value = 0;
            }
            MyController.SelectAll();
            if (this.IsActiveForm)
            {
                QuantityChanged();
            }
            if (MyController.NeedsSelectAllProgress)
            {
                progressBar.Visible = false;
                MyController.SelectAllProgress -= new SelectAllProgressHandler(MyController_SelectAllProgress);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Progress may be reported from a worker thread, so updates are queued to the UI thread.
        /// </summary>
        private void MyController_SelectAllProgress(int percentComplete)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new SelectAllProgressHandler(DoLayoutProgress), new Object[] { percentComplete });
                return;
            }
            DoLayoutProgress(percentComplete);
        }

        private void DoLayoutProgress(int percentComplete)
        {
            progressBar.Value = percentComplete;
        }

        /// <summary>
        /// Ignored once the form is inactive; otherwise the message is shown on the UI thread.
        /// </summary>
        private void MyController_SelectionResult(String msg)
        {
            if (!_formActive)
                return;

            if (this.InvokeRequired)
            {
                BeginInvoke(new SelectionResultHandler(DoSelectionResultDialog), new Object[] { msg });
                return;
            }
            DoSelectionResultDialog(msg);
        }

        /// <summary>
        /// Stores the quantity the cell reports. IController6 controllers hide the edits button at
        /// zero. The cell is then re-read and the totals refreshed.
        /// </summary>
        protected virtual void imageCell_QuantityChanged(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 tOutCell = sender as IBatchSelectionImageCell3;
            if (tOutCell != null)
            {
                MyController.SetThumbnailQuantity(tOutCell.CellIndex, tOutCell.Quantity);

                if (this.MyController is IController6)
                {
                    if (tOutCell.Quantity == 0)
                    {
                        tOutCell.EditsButtonVisible = false;
                    }
                    else
                    {
                        tOutCell.EditsButtonVisible = true;
                    }
                }

                QuantityChanged(tOutCell);
                UpdateOrderTotals();
            }
        }

        /// <summary>
        /// The controller may change the picture's data during editing, so the cell is re-read
        /// afterwards.
        /// </summary>
        protected virtual void imageCell_EditsButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 tOutCell = sender as IBatchSelectionImageCell3;
            if (tOutCell != null)
            {
                MyController.EditThumbnailClicked(tOutCell.CellIndex);
                QuantityChanged(tOutCell);
            }
        }

        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 tOutCell = sender as IBatchSelectionImageCell3;
            if (tOutCell != null)
            {
                this.MyController3.ExtractVideoThumbnailClicked(tOutCell.CellIndex);
            }
        }

        /// <summary>
        /// Re-reads the cell after the controller rotates the picture, then repaints the cell and
        /// the form.
        /// </summary>
        protected virtual void imageCell_RotateButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 tOutCell = sender as IBatchSelectionImageCell3;
            if (tOutCell != null)
            {
                MyController.RotateThumbnailClicked(tOutCell.CellIndex);
                QuantityChanged(tOutCell);
                tOutCell.Update();
                this.Update();
            }
        }

        /// <summary>
        /// Refuses to double when nothing is ordered; otherwise the controller doubles the
        /// quantities and every visible cell and the totals are refreshed.
        /// </summary>
        private void buttonDoublePrints_Click(object sender, System.EventArgs e)
        {
            if (AllQuantitiesZero)
            {
                ShowDoublePrintsWarning();
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            MyController.DoublePrints();
            QuantityChanged();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Mirrors select-all, except that the refresh is not tied to the form being active.
        /// </summary>
        private void buttonDeselectAll_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (MyController.NeedsSelectAllProgress)
            {
                progressBar.Visible = true;
                this.Controls.SetChildIndex(progressBar, 0);
                MyController.SelectAllProgress += new SelectAllProgressHandler(MyController_SelectAllProgress);
                GuiUtils.SetProgressBarColors(progressBar,
                                              MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                                              MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
                progressBar.Value = 0;
            }
            MyController.DeselectAll();
            QuantityChanged();
            if (MyController.NeedsSelectAllProgress)
            {
                progressBar.Visible = false;
                MyController.SelectAllProgress -= new SelectAllProgressHandler(MyController_SelectAllProgress);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Called for each thumbnail the controller finishes, possibly from another thread. The
        /// image is reserved before it is queued, and DoThumbnailReadyProcessing unreserves it once
        /// the form has handled or rejected it.
        /// </summary>
        void MyController_ThumbnailReady(int index, Image img)
        {
            if (!_formActive)
            {
                return;
            }

            // I notice a lot of image corruption in this scenario.  If there are unprocessed ThumbnailReadies in
            // the invoke queue, we should not actually be unreserving an image if we are unable to trace it to
            // a thumbnail.  Since the problem is not evident when we are either zooming quickly in and out of 
            // a sorted list, or navigating the thumbnails slowly, and is only evident when the list is re-sorted to 
            // a different criteria while we are processing thumbnails, this is an acceptable mitigation for an issue
            MyController.ReserveThumbnailImage(img);

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThumbNailReadyHandler(this.DoThumbnailReadyProcessing), new Object[] { index, img });
                return;
            }
            DoThumbnailReadyProcessing(index, img);
        }

        /// <summary>
        /// Places a finished thumbnail into its cell if its index is still on the current page. It
        /// then clears the quantity of pictures that could not be loaded and moves the waiting
        /// indicator on.
        /// </summary>
        private void DoThumbnailReadyProcessing(int index, Image img)
        {
            // It is possible that we have navigated away from the screen by the
            // time the thumbnail ready message was delivered.
            if (!_formActive)
                return;

            // The offset into the page decides whether the image still belongs here. On page 1
            // with 8 cells, index 10 gives offset 2, while index 3 gives -5 and the image is
            // released.
            int indexOffset = index - (_page * ImageCellCount);
            if (indexOffset < 0 || indexOffset >= ImageCellCount)
            {
                // We've navigated away from the image; reclaim the 
                // thumbnail image from the queue
                MyController.UnreserveThumbnailImage(img);
                return;
            }
            IBatchSelectionImageCell3 cell = ImageCell[indexOffset];
            cell.PleaseWaitVisible = false;

            try
            {
                cell.Picture = img;
                cell.PictureVisible = true;
                // A cell is selectable only when an image arrived, unless an IController6
                // controller supplies its own value.
                cell.Selectable = (img != null);

                if (MyController is IController6)
                {
                    cell.Selectable = ((IController6)(MyController)).CellSelectable;
                }


                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    cell.VideoTime = MyController3.VideoTime(cell.CellIndex);
                }
                

            }
            catch (System.Exception e)
            {
                // If placing the image fails, the cell is made unselectable and its quantity is
                // cleared.
                _logger.LogErr("DoThumbnailReadyProcessing: exception, trying to continue: {0}\n{1}", e.Message, e.StackTrace);
                cell.Selectable = false;
                MyController.SetThumbnailQuantity(cell.CellIndex, 0);
            }

            // A picture that could not be rendered must not stay ordered, so any quantity is
            // cleared and the totals are updated.
            if (img == null)
            {
                if (cell.Quantity > 0)
                {
                    MyController.SetThumbnailQuantity(cell.CellIndex, 0);
                    QuantityChanged(cell);
                    UpdateOrderTotals();
                }
            }

            MyController.UnreserveThumbnailImage(img);

            if (cell.Selectable)
            {
                // The warning glyph is evaluated only for selectable cells.
                cell.WarningVisible = MyController.ShowWarningForThumbnail(cell.CellIndex);
            }

            // PleaseWaitNextCell marks the first cell still without a picture, which may be a
            // different cell from the next one.
            int next = indexOffset + 1;
            if (next < ImageCellCount && ImageCell[next].Visible)
            {
                PleaseWaitNextCell();
            }
        }

        /// <summary>
        /// Moves back one page and wraps from page 0 to the last page. Clicks are ignored until
        /// PageChanged clears the in-progress flag.
        /// </summary>
        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
            if (_pageChangeInProgress)
            {
                return;
            }
            _pageChangeInProgress = true;
            int newPage;
            if (_page == 0)
            {
                newPage = LastPage;
            }
            else
            {
                newPage = _page - 1;
            }
            ShowPage(newPage);
        }

        /// <summary>
        /// Moves forward one page and wraps from the last page to page 0.
        /// </summary>
        private void buttonPageRight_Click(object sender, EventArgs e)
        {
            if (_pageChangeInProgress)
            {
                return;
            }
            _pageChangeInProgress = true;
            int newPage;
            if (_page == LastPage)
            {
                newPage = 0;
            }
            else
            {
                newPage = _page + 1;
            }
            ShowPage(newPage);
        }

        /// <summary>
        /// Touching the track bar closes every cell, which also removes the reason for a locked
        /// knob.
        /// </summary>
        private void trackBar_Click(object sender, EventArgs e)
        {
            CollapseAllCells(null);
            trackBar.KnobLocked = false;
        }

        /// <summary>
        /// ShowPage does nothing when the value is already the current page.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            ShowPage(trackBar.Value);
        }

        /// <summary>
        /// Builds the track bar label from the IDs of the first and last thumbnails on the page;
        /// the last page uses the final thumbnail. With 19 thumbnails and 8 cells, page 2 labels
        /// indexes 16 and 18. When both IDs match, that ID alone is shown.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int firstThumb = trackBar.Value * ImageCellCount;
            String first = MyController.GetThumbnailID(firstThumb);
            String last;
            if (trackBar.Value < LastPage)
            {
                last = MyController.GetThumbnailID(firstThumb + ImageCellCount - 1);
            }
            else
            {
                last = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
            }
            if (last.Equals(first))
            {
                return last;
            }
            if (_positionText == null)
            {
                _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
            }

            return string.Format(_positionText, first, last);
        }

        private void changeLayoutButton_Click(object sender, EventArgs e)
        {

            // The controller changes the print layout only after the customer confirms, or at once
            // when nothing is ordered.
            if (this.ConfirmChangeLayout())
            {
                MyController.ChangePrintLayout(); 

            }

        }

        /// <summary>
        /// Needs an expanded cell. Both favourite buttons are disabled until
        /// EnlargementButtonsVisible re-enables them, which blocks repeat clicks; this button adds
        /// favourite index 1.
        /// </summary>
        private void favEnlarge2Button_Click(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 expandedCell = FindExpandedCell();
            if (expandedCell == null)
            {
                ShowNoPictureSelectedWarning();
                return;
            }
            favEnlarge1Button.Enabled = false;
            favEnlarge2Button.Enabled = false;
            AddFavoriteEnlargement(expandedCell.CellIndex, 1);
        }

        /// <summary>
        /// Same as the second favourite button, but adds favourite index 0.
        /// </summary>
        private void favEnlarge1Button_Click(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 expandedCell = FindExpandedCell();
            if (expandedCell == null)
            {
                ShowNoPictureSelectedWarning();
                return;
            }
            favEnlarge1Button.Enabled = false;
            favEnlarge2Button.Enabled = false;
            AddFavoriteEnlargement(expandedCell.CellIndex, 0);
        }

        /// <summary>
        /// Offers three view sizes and passes the current context index to the chosen controller
        /// method. A choice is ignored when this view's cell count equals the number listed for
        /// that case.
        /// </summary>
        private void buttonChangeView1_Click(object sender, EventArgs e)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.TextColor = Color.White;
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.ChangeView1,XL_FormBatchSelectTN.ChangeView8,XL_FormBatchSelectTN.ChangeView32";
            dialog.ButtonDatabaseKeys = "FormBatchSelectTN.ChangeView1,FormBatchSelectTN.ChangeView6,FormBatchSelectTN.ChangeView20";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.MessageDatabaseKey = "FormBatchSelectTN.ChangeViewOption";
            dialog.ShowDialog();

            // Read after the dialog closes; LeavingForm does not change expansion, so the value
            // stays valid for the call below.
            int index = ContextIndex;  // index of the expanded cell when ChangeView is pressed

            switch (dialog.ButtonPressed)
            {
                case 0:
                    if (ImageCellCount != 1)
                    {
                        LeavingForm();
                        MyController.ChangeView1(index);
                    }
                    break;

                case 1:
                    if (ImageCellCount != 8)
                    {
                        LeavingForm();
                        MyController.ChangeView6(index);
                    }
                    break;
                case 2:
                    if (ImageCellCount != 32)
                    {
                        LeavingForm();
                        MyController.ChangeView20(index);
                    }
                    break;
            }
        }

        /// <summary>
        /// Puts the waiting indicator on the first cell, in slot order, whose picture is not yet
        /// visible.
        /// </summary>
        private void PleaseWaitNextCell()
        {
            for (int index = 0; index < ImageCellCount; index++)
            {
                IBatchSelectionImageCell3 cell = ImageCell[index];
                if (!cell.PictureVisible)
                {
                    cell.PleaseWaitVisible = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Applies only with an IController3 controller. A video cell turns on video and toggle
        /// modes and shows minimized selection when the video-extraction user mode setting is
        /// hidden or disabled. Selectability and glyph come from the controller, and both are
        /// turned off if it throws. Other cells return to the form's toggle mode with video state
        /// cleared.
        /// </summary>
        protected virtual void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (this.Controller is IController3)
            {    
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    UserModeSettings.UserModeSetting frameSelection = new UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");

                    if (frameSelection.Hidden || !frameSelection.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }

                    cell.VideoMode = true;
                    cell.ToggleMode = true;


                    try
                    {
                        cell.VideoSelectable = MyController3.IsVideoSelectable;
                        cell.ShowVideoGlyph = this.MyController3.IsVideoFrameExtractionSupported(cell.CellIndex);

                    }
                    catch(System.Exception e)
                    {
                        cell.VideoSelectable = false;
                        cell.ShowVideoGlyph = false;
                        _logger.LogErr("Error in IsVideoSelectable or IsVideoFrameExtractionSupported: Can't use this video for snapshots" + e + e.StackTrace);
                    }
                }
                else 
                {
                    cell.VideoMode = false;
                    cell.ToggleMode = this._toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                    cell.MinimizedSelection = !MyController.EditableSource(cell.CellIndex);
                }
            }
        }

        #region Quantity Warnings

        /// <summary>
        /// Maps the three buttons to "continue", "revert" and "goback"; any other index keeps
        /// "continue".
        /// </summary>
        private String ShowBundleNotFilledWarning()
        {
            String selection = "continue";
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "BundleWarning.Continue,BundleWarning.Revert,BundleWarning.GoBack";
            dialog.LabelDatabaseKeys = "BundleWarning.Continue,BundleWarning.Revert,BundleWarning.GoBack";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.BundleWarning";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.Owner = this;
            dialog.ShowDialog();

            switch (dialog.ButtonPressed)
            {
                case 0:
                    selection = "continue";
                    break;
                case 1:
                    selection = "revert";
                    break;
                case 2:
                    selection = "goback";
                    break;
            }

            return selection;
        }

        /// <summary>
        /// True only when the first (continue) button is pressed.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            return (dialog.ButtonPressed == 0);
        }

        /// <summary>
        /// The controller supplies the message key for this maximum. The displayed flag is set
        /// afterwards so MaximumPrintCountCheck and HandleAction do not repeat the warning.
        /// </summary>
        private void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            String key = MyController.GetPrintsExceededMessage(maximum);
            dialog.MessageDatabaseKey = key;
            dialog.Owner = this;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.ShowDialog();
            MyController.PrintsExceededWarningDisplayed = true;
        }

        /// <summary>
        /// Substitutes the wide-print maximum and the current wide-print count into the message.
        /// </summary>
        private void ShowPostersExceededWarning(int maximum)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            String key = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPosters",
                                                                  new String[] { maximum.ToString(), MyController.WidePrintsOrdered.ToString() });
            dialog.MessageDatabaseKey = key;
            dialog.Owner = this;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.ShowDialog();
        }

        private void ShowNoPrintsWarning()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.NoPicturesWarning";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        private void ShowNoPictureSelectedWarning()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.MustSelectPicture";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        private void ShowDoublePrintsWarning()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.DoublePrintsWarning";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        /// <summary>
        /// The required count is read from the destination's MinimumQuantities configuration
        /// section, using its "4x6" value, and shows "?" when the section or destination is
        /// missing. A custom message replaces it with MyController10's required minimum.
        /// </summary>
        protected virtual void ShowMinimumQuantityNotMetWarning(string destination)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.Owner = this;
            string required = "?";
            if (destination != null)
            {
                string section = @"AppObjectsSettings\FormBatchSelectTN\MinimumQuantities\" + destination;
                if (Cfg.KeyExists(section))
                {
                    int min = Cfg.GetInt(section, "4x6");
                    required = min.ToString();
                }
            }
            string warningKey;
            if (_minimumWarningMessage != null)
            {
                required = MyController10.RequiredMinimumQuantity.ToString();
                warningKey = MediaSupport.Instance.GetTextStringSubst(_minimumWarningMessage, new string[] { required });
            }
            else
            {
                warningKey = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.MinQuantityNotMet", new string[] { required });
            }
            dialog.MessageText = warningKey;
            dialog.ShowDialog();
        }

        // Added because at least minimum images selected from files. Set NotifyMinimumPrintLimit=true on XML.
        protected virtual void ShowMinimumQuantityBySystemConfigNotMetWarning(string notFulfilledMsg)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            dialog.Owner = this;
            dialog.MessageText = notFulfilledMsg;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Builds one OK button per favourite plus a cancel button, with each favourite's product
        /// text as its label. Pressing cancel, which sits at index FavoriteEnlargementCount,
        /// returns -1. With two favourites the buttons are OK, OK, Cancel and index 2 returns -1.
        /// </summary>
        private int ShowFavoriteEnlargementDialog()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            String buttonList = "";
            for (int index = 0; index < MyController.FavoriteEnlargementCount; index++)
            {
                if (buttonList.Length > 0)
                {
                    buttonList += ",";
                }
                buttonList += "Dialog.Button.OK";
            }
            buttonList += ",Common.SmallRedCancel";
            dialog.ButtonDatabaseKeys = buttonList;
            buttonList = "";
            for (int index = 0; index < MyController.FavoriteEnlargementCount; index++)
            {
                if (buttonList.Length > 0)
                {
                    buttonList += ",";
                }
                String key = MediaSupport.Instance.GetMetricOrEnglishKey(MyController.GetFavoriteEnlargementProductID(index));
                String desc = MediaSupport.Instance.GetTextString(key);
                buttonList += desc;
            }
            buttonList += ",Common.Cancel";
            dialog.LabelDatabaseKeys = buttonList;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.QuickEnlargementMessage";
            dialog.ShowDialog();
            if (dialog.ButtonPressed == MyController.FavoriteEnlargementCount)
            {
                return -1;
            }
            return dialog.ButtonPressed;
        }
    
        /// <summary>
        /// Asks only when prints are ordered. Cancel (index 0) refuses; any other result keeps the
        /// change.
        /// </summary>
        private bool ConfirmChangeLayout()
        {
            bool confirmAnswer = true;

            if (MyController.PrintsOrdered > 0)
            {
                KioskMessageBoxXL dialog = new KioskMessageBoxXL();
                dialog.LabelDatabaseKeys = "Common.Cancel,Common.OK";
                dialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
                dialog.AutoDismissButtonIndex = 0;
                dialog.AutoDismissSeconds = 0;
                dialog.MessageDatabaseKey = "FormBatchSelectTN.ConfirmChangeLayout";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
                dialog.Owner = this;
                dialog.ShowDialog();
                switch (dialog.ButtonPressed)
                {
                    case 0:
                        confirmAnswer = false;
                        break;
                    case 1:
                        confirmAnswer = true;
                        break;
                    default:
                        break;

                }
            }
            return confirmAnswer;

        }

        /// <summary>
        /// Asks whether to continue or add more pages. ButtonPressed is preset to 1, so when an
        /// IController11 controller delays the dialog the outcome is "add more pages". The
        /// max-selectable field is refreshed afterwards.
        /// </summary>
        protected void ShowStandardPagesExceededMessage()
        {
            bool showAddPagesDialog = true;

            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonPressed = 1;

            if (this.MyController11 != null)
            {
                showAddPagesDialog = !(this.MyController11.DelayAddPagesDialog);
            }

            if (showAddPagesDialog)
            {
                dialog.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.MorePictures";
                dialog.LabelDatabaseKeys = "Common.Continue,Common.AddMorePages";
                dialog.AutoDismissButtonIndex = 0;
                dialog.AutoDismissSeconds = 0;
                string messageKey = MyController2.PagesExceededMessage;
                dialog.MessageDatabaseKey = messageKey;
                dialog.Owner = this;
                dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
                dialog.ShowDialog();
            }

            switch (dialog.ButtonPressed)
            {
                case 0:
                    if (this.Controller is IController2)
                    {
                        MyController2.AllowAdditionalPages = false;
                    }
                    MyController.PrintsExceededWarningDisplayed = true;
                    break;
                case 1:
                    if (this.Controller is IController2)
                    {
                        MyController2.AllowAdditionalPages = true;
                    }
                    MyController.PrintsExceededWarningDisplayed = false;
                    break;
            }
            orderFields.MaxSelectable = MyController.MaximumPrintCount.ToString();
            orderFields.Update();
        }

        /// <summary>
        /// Confirms extra photobook pages. It offers three choices when the dialog is delayed,
        /// pages exceed the standard count, and the optimal count is needed and larger than that
        /// excess; otherwise two choices. Returns false only when the customer picks the standard
        /// book. Choosing the best book records the optimal extra page count on the controller.
        /// </summary>
        private bool AddPagesDialogConfirmed()
        {
            bool confirmed = true;
            bool backToFav = false;
            int numPagesOptimalDiff = MyController11.NumPagesPastStandardOptimal;
            int numPagesStdDiff = MyController11.NumPagesPastStandard;
            int nPagesStd = MyController11.DefaultNumPages;

            if ((MyController11.DelayAddPagesDialog) && (numPagesStdDiff > 0))
            {
                if ((MyController11.OptimalImagesPerPageEnabled) && (numPagesOptimalDiff > 0) && (numPagesOptimalDiff > numPagesStdDiff))
                {
                    // three buttons

                    VertDialog dialog = new VertDialogXL();
                    dialog.MessageText = "FormBatchSelectTN.OIP.Msg.NumImagesSelOptions";
                    dialog.Assetline0 = String.Format("Dialog.Button.BestBook,FormBatchSelectTN.OIP.But.BestLookLargerPics,{0}",
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages",
                                                                 new string[] { numPagesOptimalDiff.ToString() }));
                    dialog.Assetline1 = String.Format("Dialog.Button.MorePictures,FormBatchSelectTN.OIP.But.FewPages,{0}",
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages",
                                                                 new string[] { numPagesStdDiff.ToString() }));
                    dialog.Assetline2 = String.Format("Dialog.Button.Cancel,{0},{1}",
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.But.StdBook",
                                                                 new string[] { nPagesStd.ToString() }),
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.RmPics",
                                                                 new string[] { MyController11.NumImagesPastStandard.ToString() }));
                    dialog.Owner = this;
                    dialog.ShowDialog();

                    switch (dialog.ButtonPressed)
                    {
                        case 0:
                            backToFav = true;
                            break;
                        case 1:
                            backToFav = false;
                            break;
                        case 2:
                            confirmed = false;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // two buttons
                    VertDialog dialog = new VertDialogXL();
                    dialog.MessageText = "FormBatchSelectTN.OIP.Msg.NumImagesSelOptions";
                    dialog.Assetline0 = String.Format("Dialog.Button.MorePictures,FormBatchSelectTN.OIP.But.BestLookRec,{0}",
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages",
                                                                 new string[] { numPagesOptimalDiff.ToString() }));
                    dialog.Assetline1 = String.Format("Dialog.Button.Cancel,{0},{1}",
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.But.StdBook",
                                                                 new string[] { nPagesStd.ToString() }),
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.RmPics",
                                                                 new string[] { MyController11.NumImagesPastStandard.ToString() }));
                    dialog.Owner = this;
                    dialog.ShowDialog();

                    switch (dialog.ButtonPressed)
                    {
                        case 0:
                            backToFav = false;
                            break;
                        case 1:
                            confirmed = false;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // When the dialog is not delayed, it appears only if optimal images per page is on
                // and extra optimal pages are needed; otherwise the result stays confirmed.
                if ((MyController11.OptimalImagesPerPageEnabled) && (numPagesOptimalDiff > 0))
                {
                    // two buttons

                    VertDialog dialog = new VertDialogXL();
                    dialog.MessageText = "FormBatchSelectTN.OIP.Msg.NumImagesSelOptions";
                    dialog.Assetline0 = String.Format("Dialog.Button.BestBook,FormBatchSelectTN.OIP.But.BestLookLargerPics,{0}",
                        MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.ButSm.AddPages",
                                                                 new string[] { numPagesOptimalDiff.ToString() }));
                    dialog.Assetline1 = String.Format("Dialog.Button.Continue,{0},{1}", MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.But.StdBook", 
                                                      new string[] { nPagesStd.ToString() }), " ");
                    dialog.Owner = this;
                    dialog.ShowDialog();

                    switch (dialog.ButtonPressed)
                    {
                        case 0:
                            backToFav = true;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Only a positive optimal difference is recorded.
            if ((backToFav) && (numPagesOptimalDiff > 0))
            {
                MyController11.OptimalAdditionalPagesNeeded = numPagesOptimalDiff;
            }

            return confirmed;
        }

        /// <summary>
        /// With two options the same-media button is left out, so index 0 means change device and
        /// index 1 means continue.
        /// </summary>
        private int ShowAddMorePicturesDialog(int numOptionsToShow, string message)
        {
            // Shows a dialog with up to 3 buttons. The buttons are: sameDevice, changeDevice and continue.
            // It returns the number of the button pressed. 
            // sameDevice = 0, changeDevice = 1, continue = 2

            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            if (numOptionsToShow == 2)
            {
                dialog.ButtonDatabaseKeys = "Dialog.Button.MorePictures,Dialog.Button.OK";
                dialog.LabelDatabaseKeys = "FormUseSameMedia.ChangeDevice,Common.Continue";
            }
            else
            {
                dialog.ButtonDatabaseKeys = "Dialog.Button.MoreCurrentPictures,Dialog.Button.MorePictures,Dialog.Button.OK";
                dialog.LabelDatabaseKeys = "FormUseSameMedia.SameDevice,FormUseSameMedia.ChangeDevice,Common.Continue";
            }
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = message;
            dialog.Owner = this;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.ShowDialog();
            return dialog.ButtonPressed;
        }

        /// <summary>
        /// Shows the message as literal text on an alert background, then repaints the form.
        /// </summary>
        private void DoSelectionResultDialog(String msg)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.TextColor = Color.White;
            dialog.MessageText = msg;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.ShowDialog();
            this.Refresh();
        }

        /// <summary>
        /// Each entry holds "buttonKey,labelKey". Exactly two entries give two buttons; otherwise
        /// the first three entries are used. The returned index is the chosen service level.
        /// </summary>
        private int ShowServiceLevelDialog(string[] guiValuesToShow, string message)
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            if (guiValuesToShow.Length == 2)
            {
                string[] button1 = guiValuesToShow[0].Split(',');
                string[] button2 = guiValuesToShow[1].Split(',');
                dialog.ButtonDatabaseKeys = button1[0] + "," + button2[0];
                dialog.LabelDatabaseKeys = button1[1] + "," + button2[1];
            }
            else
            {
                string[] button1 = guiValuesToShow[0].Split(',');
                string[] button2 = guiValuesToShow[1].Split(',');
                string[] button3 = guiValuesToShow[2].Split(',');
                dialog.ButtonDatabaseKeys = button1[0] + "," + button2[0] + "," + button3[0];
                dialog.LabelDatabaseKeys = button1[1] + "," + button2[1] + "," + button3[1];

            }

            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = message;
            dialog.Owner = this;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.ShowDialog();
            return dialog.ButtonPressed;
        }

        #endregion

        #region GUIFramework.Transition

        /// <summary>
        /// Plays nothing when there are no thumbnails, and the no-enlargements key when
        /// enlargements are disabled.
        /// </summary>
        protected override String AudioKey
        {
            get
            {
                if (MyController.NumberOfThumbnails < 1)
                {
                    return null;
                }
                if (!MyController.EnlargementsEnabled)
                {
                    return NoEnlargementsAudioKey;
                }
                return base.AudioKey;
            }
            set
            {
                base.AudioKey = value;
            }
        }

        /// <summary>
        /// Virtual so derived views can supply a different key.
        /// </summary>
        protected virtual String NoEnlargementsAudioKey
        {
            get { return _noEnlargementsAudioKey; }
        }

        #endregion

        #region Auto-click functions

        #region Auto-click method to display team user information

        /// <summary>
        /// A long press on Select All (the auto-click fires after its 10000 delay) shows the image
        /// under the "Kiosk.Team" key in a borderless 1024×768 dialog, which closes on a click. The
        /// image is disposed once the dialog returns.
        /// </summary>
        private void buttonSelectAll_AutoClick(object sender, EventArgs e)
        {
            String imagePath = MediaSupport.Instance.GetBitmapPath("Kiosk.Team");
            if (imagePath == null)
                return;

            using (Image loadImage = Image.FromFile(imagePath))
            {
                if (loadImage == null)
                    return;

                Form dlg = new Form();
                dlg.BackColor = Color.Black;
                dlg.FormBorderStyle = FormBorderStyle.None;
                dlg.BackgroundImage = loadImage;
                dlg.Size = new Size(1024, 768);
                dlg.Click += new EventHandler(form_Click);
                dlg.Owner = this;
                dlg.ShowInTaskbar = false;
                dlg.StartPosition = FormStartPosition.CenterScreen;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// A long press on Deselect All opens the reorder form as a modal dialog.
        /// </summary>
        private void buttonDeselectAll_AutoClick(object sender, EventArgs e)
        {
            FormReorderImageXL newForm = new FormReorderImageXL();
            newForm.Owner = this;
            newForm.StartPosition = FormStartPosition.CenterScreen;
            newForm.ShowDialog();
        }

        /// <summary>
        /// Unhooks itself before closing the dialog it was attached to.
        /// </summary>
        private void form_Click(object sender, EventArgs e)
        {
            ((Form)sender).Click -= new EventHandler(form_Click);
            ((Form)sender).Close();
        }
        #endregion //end auto-click method to display team user information

        #endregion //end auto-click functions

        #region IKioskVersionLabelSettings Members

        /// <summary>
        /// This view hides the version label.
        /// </summary>
        public bool VersionLabelVisible
        {
            get { return false; }
        }

        #endregion

        private void transparentLabelPictureView_Click(object sender, EventArgs e)
        {

        }
     }
 
}//end namespace
