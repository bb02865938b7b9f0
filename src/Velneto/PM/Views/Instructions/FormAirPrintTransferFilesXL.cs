/*
 * Shows a kiosk screen with three instruction steps and a scrolling list of files received from
 * the controller, either as thumbnail cells or as file-name rows. Activating the view subscribes
 * to the controller's start, progress, done and error events, and a one-shot timer then starts a
 * thread that posts a reload of the files already received onto the UI dispatcher. Every handler
 * posts its UI work through DispatcherInvoke, and the shared _popupdlgbusy flag, set while the
 * progress dialog is up, makes the navigation overrides ignore or refuse a request to leave.
 * Thumbnails pass through GenerateImage and ExifRotate, which may rewrite a received JPEG upright
 * by way of a temporary file. UnhookEvents undoes activation: it clears the list, detaches the
 * handlers, tells the controller the form is leaving, and stops the thread and the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.Common;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// FormAirPrintTransferFiles
    /// </summary>
    public class FormAirPrintTransferFiles : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskActionSettings2
    {
        private TransparentLabel step1Label;
        private TransparentLabel step2Label;
        private ImageBox step1ImageBox;
        private ImageBox step2ImageBox;
        private ImageBox step3ImageBox;
        private TransparentLabel step3Label;
        private TransparentLabel docsFileListLable;
        private TransparentLabel docsReceivedLabel;
        private TransparentLabel docsReceivedData;
        private SmoothScrollBox docsFileList_SmoothScrollBox;
        private TransparentLabel step1_LabelText;
        private ImageBox step1_ImageBox;
        private TransparentLabel step2_LabelText;
        private ImageBox step2_ImageBox;
        private TransparentLabel step3_LabelText;
        private ImageBox step3_ImageBox;

        // Private instance members
        private LoggingHelper _logger;
        /// <summary>
        /// Captured in the constructor, so DispatcherInvoke posts work to the thread that built the
        /// form, whichever thread raises the controller events.
        /// </summary>
        private readonly Dispatcher _myDispatcher;
        private ViewSettings mViewSettings;
        /// <summary>
        /// EXIF property id read in ExifRotate; the orientation value stored under it selects the
        /// rotate and flip.
        /// </summary>
        private const int exifOrientationID = 0x0112;
        IMediaSupport _mediaSupport = MediaSupport.Instance;
        private string _dialogFileLabel;
        /// <summary>
        /// The progress bar does not show real progress: it starts at 5 and gains 5 per update.
        /// Updates come at most every 700 ms, and the value wraps back to the start when it would
        /// pass 100.
        /// </summary>
        private int PROGRESS_BAR_START_VAL = 5;
        private int PROGRESS_BAR_UPDATE_VAL = 5;
        private int PROGRESS_BAR_UPDATE_TIME_MS = 700;
        private int PROGRESS_BAR_MAX_VAL = 100;
        /// <summary>
        /// True while the progress dialog is shown. HandlePrevious, VerifyPrevious,
        /// HandleStartOver, HandleTimeout and HandleAction all return early while it is set, so
        /// navigation cannot happen in the middle of a transfer.
        /// </summary>
        private bool _popupdlgbusy;
        /// <summary>
        /// A thumbnail row is extended until it holds this many cells; the next file then starts a
        /// new row.
        /// </summary>
        private readonly int MaxThumbsPerLine = 7;
        /// <summary>
        /// Number of attempts to open and decode a received file, with a 100 ms pause after each
        /// failure.
        /// </summary>
        private readonly int RetryCount = 5; // for GenerateImage
        /// <summary>
        /// Fixed path shared by GenerateImage and ExifRotate. A rotated copy is saved here and
        /// later copied over the source file.
        /// </summary>
        const string tmpImgFile = @"C:\Temp\AirPrint-Temp-Rotate.jpeg";

        private FileInputProgressXL _progressdlg;
        /// <summary>
        /// Thread started by OnTimedEvent; UnhookEvents aborts it if it is still alive.
        /// </summary>
        private Thread _workerThread;
        /// <summary>
        /// Checked between files in ReloadList to stop the reload early, and reset when the loop
        /// ends.
        /// </summary>
        private bool _workerThreadWantStop;

        /// <summary>
        /// One-shot timer that delays the reload after activation; DisposeReloadTimer releases it.
        /// </summary>
        private System.Timers.Timer _aTimer;

        /// <summary>
        /// Constructor
        /// </summary>
        public FormAirPrintTransferFiles(ViewSettings settings) : base(settings)
        {
            // Navigator attributes may replace the default text keys of three labels. A missing or
            // empty attribute keeps the key set in InitializeComponent.
            mViewSettings = settings;
            InitializeComponent();
            // Dispatcher.CurrentDispatcher returns the dispatcher of the calling thread, so the
            // form must be constructed on the UI thread.
            _myDispatcher = Dispatcher.CurrentDispatcher;
            _logger = new LoggingHelper("FormAirPrintTransferFiles");

            string labelOvr = settings.Navigator.GetAttribute("Step1Label", "");
            if (!String.IsNullOrEmpty(labelOvr))
            {
                this.step1Label.TextDatabaseKey = labelOvr;
            }
            labelOvr = settings.Navigator.GetAttribute("FileListLabel", "");
            if (!String.IsNullOrEmpty(labelOvr))
            {
                this.docsFileListLable.TextDatabaseKey = labelOvr;
            }
            labelOvr = settings.Navigator.GetAttribute("FilesReceivedLabel", "");
            if (!String.IsNullOrEmpty(labelOvr))
            {
                this.docsReceivedLabel.TextDatabaseKey = labelOvr;
            }
        }

        /// <summary>
        /// Lays out a 1920x1080 screen with three step columns: each has a numbered label over a
        /// round background image, a title label and a picture. Below them sit a file-list header,
        /// a received-count label with its value, and the scroll box. Each SetChildIndex call moves
        /// its control to index 0, so the last one called ends up frontmost; this keeps the step
        /// numbers drawn above their backgrounds.
        /// </summary>
        private void InitializeComponent()
        {
            this.step1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step1ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step2ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step3ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.docsFileListLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.docsReceivedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.docsReceivedData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.docsFileList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.step1_LabelText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step1_ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step2_LabelText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step2_ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step3_LabelText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step3_ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // step1Label
            this.step1Label.DatabaseKey = "FormAirPrintTransferFiles.Step1";
            this.step1Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.step1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.step1Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.step1Label.IdentifierForControl = null;
            this.step1Label.Location = new System.Drawing.Point(123, 161);
            this.step1Label.Name = "step1Label";
            this.step1Label.Size = new System.Drawing.Size(340, 100);
            this.step1Label.StaticContentControl = true;
            this.step1Label.TabIndex = 33;
            this.step1Label.Text = "label";
            this.step1Label.TextAlignLocked = false;
            this.step1Label.TextColorKey = "Dialog.TitleText";
            this.step1Label.TextDatabaseKey = "FormAirPrintTransferFiles.Step1";
            this.step1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.step1Label.TextMargin = 0;
            this.step1Label.TextOpacity = 255;
            this.step1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step1Label.TextUseParentText = true;
            this.step1Label.Trimming = System.Drawing.StringTrimming.Word;
            // step2Label
            this.step2Label.DatabaseKey = "FormAirPrintTransferFiles.Step2";
            this.step2Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.step2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.step2Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.step2Label.IdentifierForControl = null;
            this.step2Label.Location = new System.Drawing.Point(656, 161);
            this.step2Label.Name = "step2Label";
            this.step2Label.Size = new System.Drawing.Size(340, 100);
            this.step2Label.StaticContentControl = true;
            this.step2Label.TabIndex = 34;
            this.step2Label.Text = "label";
            this.step2Label.TextAlignLocked = false;
            this.step2Label.TextColorKey = "Dialog.TitleText";
            this.step2Label.TextDatabaseKey = "FormAirPrintTransferFiles.Step2";
            this.step2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.step2Label.TextMargin = 0;
            this.step2Label.TextOpacity = 255;
            this.step2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step2Label.TextUseParentText = true;
            this.step2Label.Trimming = System.Drawing.StringTrimming.Word;
            // step1ImageBox
            this.step1ImageBox.DatabaseKey = "FormAirPrintTransferFiles.Step1";
            this.step1ImageBox.IdentifierForControl = null;
            this.step1ImageBox.ImageFilePath = null;
            this.step1ImageBox.Location = new System.Drawing.Point(129, 278);
            this.step1ImageBox.Name = "step1ImageBox";
            this.step1ImageBox.Size = new System.Drawing.Size(375, 275);
            this.step1ImageBox.StaticContentControl = false;
            this.step1ImageBox.TabIndex = 56;
            // step2ImageBox
            this.step2ImageBox.DatabaseKey = "FormAirPrintTransferFiles.Step2";
            this.step2ImageBox.IdentifierForControl = null;
            this.step2ImageBox.ImageFilePath = null;
            this.step2ImageBox.Location = new System.Drawing.Point(690, 278);
            this.step2ImageBox.Name = "step2ImageBox";
            this.step2ImageBox.Size = new System.Drawing.Size(375, 275);
            this.step2ImageBox.StaticContentControl = false;
            this.step2ImageBox.TabIndex = 57;
            // step3ImageBox
            this.step3ImageBox.DatabaseKey = "FormAirPrintTransferFiles.Step3";
            this.step3ImageBox.IdentifierForControl = null;
            this.step3ImageBox.ImageFilePath = null;
            this.step3ImageBox.Location = new System.Drawing.Point(1154, 278);
            this.step3ImageBox.Name = "step3ImageBox";
            this.step3ImageBox.Size = new System.Drawing.Size(375, 275);
            this.step3ImageBox.StaticContentControl = false;
            this.step3ImageBox.TabIndex = 59;
            // step3Label
            this.step3Label.DatabaseKey = "FormAirPrintTransferFiles.Step3";
            this.step3Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.step3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.step3Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.step3Label.IdentifierForControl = null;
            this.step3Label.Location = new System.Drawing.Point(1153, 161);
            this.step3Label.Name = "step3Label";
            this.step3Label.Size = new System.Drawing.Size(340, 100);
            this.step3Label.StaticContentControl = true;
            this.step3Label.TabIndex = 58;
            this.step3Label.Text = "label";
            this.step3Label.TextAlignLocked = false;
            this.step3Label.TextColorKey = "Dialog.TitleText";
            this.step3Label.TextDatabaseKey = "FormAirPrintTransferFiles.Step3";
            this.step3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.step3Label.TextMargin = 0;
            this.step3Label.TextOpacity = 255;
            this.step3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step3Label.TextUseParentText = true;
            this.step3Label.Trimming = System.Drawing.StringTrimming.Word;
            // docsFileListLable Form Header
            this.docsFileListLable.DatabaseKey = "FormAirPrintTransferFiles.FileListHeader";
            this.docsFileListLable.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.docsFileListLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transfer;
            this.docsFileListLable.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.docsFileListLable.IdentifierForControl = null;
            this.docsFileListLable.Location = new System.Drawing.Point(60, 560);
            this.docsFileListLable.Name = "docsFileListLable";
            this.docsFileListLable.Size = new System.Drawing.Size(952, 70);
            this.docsFileListLable.StaticContentControl = true;
            this.docsFileListLable.TabIndex = 60;
            this.docsFileListLable.Text = "label";
            this.docsFileListLable.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.docsFileListLable.TextAlignLocked = false;
            this.docsFileListLable.TextColorKey = "Dialog.TitleText";
            this.docsFileListLable.TextDatabaseKey = "FormAirPrintTransferFiles.FileListHeader";
            this.docsFileListLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transfer;
            this.docsFileListLable.TextMargin = 0;
            this.docsFileListLable.TextOpacity = 255;
            this.docsFileListLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.docsFileListLable.TextUseParentText = true;
            this.docsFileListLable.Trimming = System.Drawing.StringTrimming.Word;
            // docsReceivedLabel Count header
            this.docsReceivedLabel.DatabaseKey = "FormPrintScannerInstructions.DocumentsReceived";
            this.docsReceivedLabel.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.docsReceivedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.docsReceivedLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.docsReceivedLabel.IdentifierForControl = null;
            this.docsReceivedLabel.Location = new System.Drawing.Point(1039, 561);
            this.docsReceivedLabel.Name = "docsReceivedLabel";
            this.docsReceivedLabel.Size = new System.Drawing.Size(372, 70);
            this.docsReceivedLabel.StaticContentControl = true;
            this.docsReceivedLabel.TabIndex = 61;
            this.docsReceivedLabel.Text = "label";
            this.docsReceivedLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.docsReceivedLabel.TextAlignLocked = false;
            this.docsReceivedLabel.TextColorKey = "Dialog.TitleText";
            this.docsReceivedLabel.TextDatabaseKey = "FormPrintScannerInstructions.DocumentsReceived";
            this.docsReceivedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.docsReceivedLabel.TextMargin = 0;
            this.docsReceivedLabel.TextOpacity = 255;
            this.docsReceivedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.docsReceivedLabel.TextUseParentText = true;
            this.docsReceivedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // docsReceivedData Count
            this.docsReceivedData.DatabaseKey = "";
            this.docsReceivedData.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.docsReceivedData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.docsReceivedData.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.docsReceivedData.IdentifierForControl = null;
            this.docsReceivedData.Location = new System.Drawing.Point(1431, 561);
            this.docsReceivedData.Name = "docsReceivedData";
            this.docsReceivedData.Size = new System.Drawing.Size(111, 70);
            this.docsReceivedData.StaticContentControl = true;
            this.docsReceivedData.TabIndex = 62;
            this.docsReceivedData.Text = "0";
            this.docsReceivedData.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.docsReceivedData.TextAlignLocked = false;
            this.docsReceivedData.TextColorKey = "Dialog.TitleText";
            this.docsReceivedData.TextDatabaseKey = "";
            this.docsReceivedData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.docsReceivedData.TextMargin = 0;
            this.docsReceivedData.TextOpacity = 255;
            this.docsReceivedData.TextTrimming = System.Drawing.StringTrimming.Word;
            this.docsReceivedData.TextUseParentText = true;
            this.docsReceivedData.Trimming = System.Drawing.StringTrimming.Word;
            // docsFileList_SmoothScrollBox
            this.docsFileList_SmoothScrollBox.AllowDeselection = true;
            this.docsFileList_SmoothScrollBox.AllowScrollWrap = false;
            this.docsFileList_SmoothScrollBox.AllowSlideScrolling = false;
            this.docsFileList_SmoothScrollBox.BackColor = System.Drawing.Color.Black;
            this.docsFileList_SmoothScrollBox.BackgroundImageKey = "FormSetupRoutingTier.InfoArea";
            this.docsFileList_SmoothScrollBox.BorderAroundScrollList = 1;
            this.docsFileList_SmoothScrollBox.BorderBetweenControls = 10;
            this.docsFileList_SmoothScrollBox.BorderBetweenRows = 5;
            this.docsFileList_SmoothScrollBox.BorderSize = 1;
            this.docsFileList_SmoothScrollBox.DownButtonImageKey = "Common.ScrollArrowDown";
            this.docsFileList_SmoothScrollBox.EnhanceSlideScrollingControl = 0;
            this.docsFileList_SmoothScrollBox.HideControlsIfNoScrolling = false;
            this.docsFileList_SmoothScrollBox.HideScrollBar = false;
            this.docsFileList_SmoothScrollBox.HorizontalBuffer = 10;
            this.docsFileList_SmoothScrollBox.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.docsFileList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.docsFileList_SmoothScrollBox.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.docsFileList_SmoothScrollBox.ImageKeyScrollBar = "FormManifestAlert.ScrollBarVert";
            this.docsFileList_SmoothScrollBox.ImageKeyScrollKnob = "FormManifestAlertTrackBar.VerticalKnob";
            this.docsFileList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.docsFileList_SmoothScrollBox.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.docsFileList_SmoothScrollBox.LeftMargin = 0;
            this.docsFileList_SmoothScrollBox.Location = new System.Drawing.Point(60, 634);
            this.docsFileList_SmoothScrollBox.Name = "docsFileList_SmoothScrollBox";
            this.docsFileList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this.docsFileList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this.docsFileList_SmoothScrollBox.PauseUpdating = false;
            this.docsFileList_SmoothScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.InvisibleWhenNotScrolling;
            this.docsFileList_SmoothScrollBox.ScrollBarImageKey = "FormManifestAlert.ScrollBarVert";
            this.docsFileList_SmoothScrollBox.ScrollingAmount = 1;
            this.docsFileList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.InvisibleWhenNotScrolling;
            this.docsFileList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.docsFileList_SmoothScrollBox.ScrollingSpeed = 0;
            this.docsFileList_SmoothScrollBox.ScrollingSteps = 5;
            this.docsFileList_SmoothScrollBox.ScrollKnobImageKey = "FormManifestAlertTrackBar.VerticalKnob";
            this.docsFileList_SmoothScrollBox.SelectedRow = -1;
            this.docsFileList_SmoothScrollBox.SelectionAlwaysVisible = false;
            this.docsFileList_SmoothScrollBox.ShowSelectedRow = false;
            this.docsFileList_SmoothScrollBox.Size = new System.Drawing.Size(1400, 415);
            this.docsFileList_SmoothScrollBox.TabIndex = 63;
            this.docsFileList_SmoothScrollBox.TopMargin = 0;
            this.docsFileList_SmoothScrollBox.TopRowAlwaysSelected = false;
            this.docsFileList_SmoothScrollBox.UpButtonImageKey = "Common.ScrollArrowUp";
            this.docsFileList_SmoothScrollBox.UseDeselection = true;
            this.docsFileList_SmoothScrollBox.UseDividers = false;
            this.docsFileList_SmoothScrollBox.UseScrollWrap = false;
            this.docsFileList_SmoothScrollBox.UseSelectedRow = false;
            this.docsFileList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this.docsFileList_SmoothScrollBox.UseSlideScrolling = false;
            this.docsFileList_SmoothScrollBox.UseSnapToGrid = true;
            this.docsFileList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            this.docsFileList_SmoothScrollBox.UseVerticalDivider = false;
            this.docsFileList_SmoothScrollBox.VerticalBuffer = 2;
            this.docsFileList_SmoothScrollBox.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // step1_LabelText
            this.step1_LabelText.DatabaseKey = "";
            this.step1_LabelText.Font = new System.Drawing.Font("Arial", 20.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step1_LabelText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.step1_LabelText.ForeColor = System.Drawing.Color.White;
            this.step1_LabelText.IdentifierForControl = null;
            this.step1_LabelText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.step1_LabelText.Location = new System.Drawing.Point(50, 161);
            this.step1_LabelText.Name = "step1_LabelText";
            this.step1_LabelText.Size = new System.Drawing.Size(49, 30);
            this.step1_LabelText.StaticContentControl = true;
            this.step1_LabelText.TabIndex = 79;
            this.step1_LabelText.Text = "1.";
            this.step1_LabelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step1_LabelText.TextAlignLocked = false;
            this.step1_LabelText.TextColorKey = "Common.White";
            this.step1_LabelText.TextDatabaseKey = "";
            this.step1_LabelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.step1_LabelText.TextMargin = 0;
            this.step1_LabelText.TextOpacity = 255;
            this.step1_LabelText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step1_LabelText.TextUseParentText = true;
            this.step1_LabelText.Trimming = System.Drawing.StringTrimming.Word;
            // step1_ImageBox
            this.step1_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step1_ImageBox.IdentifierForControl = null;
            this.step1_ImageBox.ImageFilePath = null;
            this.step1_ImageBox.Location = new System.Drawing.Point(22, 126);
            this.step1_ImageBox.Name = "step1_ImageBox";
            this.step1_ImageBox.Size = new System.Drawing.Size(100, 100);
            this.step1_ImageBox.StaticContentControl = false;
            this.step1_ImageBox.TabIndex = 78;
            // step2_LabelText
            this.step2_LabelText.DatabaseKey = "";
            this.step2_LabelText.Font = new System.Drawing.Font("Arial", 20.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step2_LabelText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.step2_LabelText.ForeColor = System.Drawing.Color.White;
            this.step2_LabelText.IdentifierForControl = null;
            this.step2_LabelText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.step2_LabelText.Location = new System.Drawing.Point(578, 161);
            this.step2_LabelText.Name = "step2_LabelText";
            this.step2_LabelText.Size = new System.Drawing.Size(49, 30);
            this.step2_LabelText.StaticContentControl = true;
            this.step2_LabelText.TabIndex = 81;
            this.step2_LabelText.Text = "2.";
            this.step2_LabelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step2_LabelText.TextAlignLocked = false;
            this.step2_LabelText.TextColorKey = "Common.White";
            this.step2_LabelText.TextDatabaseKey = "";
            this.step2_LabelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.step2_LabelText.TextMargin = 0;
            this.step2_LabelText.TextOpacity = 255;
            this.step2_LabelText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step2_LabelText.TextUseParentText = true;
            this.step2_LabelText.Trimming = System.Drawing.StringTrimming.Word;
            // step2_ImageBox
            this.step2_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step2_ImageBox.IdentifierForControl = "FormAirPrintInstructions.StepNumBG";
            this.step2_ImageBox.ImageFilePath = null;
            this.step2_ImageBox.Location = new System.Drawing.Point(550, 126);
            this.step2_ImageBox.Name = "step2_ImageBox";
            this.step2_ImageBox.Size = new System.Drawing.Size(100, 100);
            this.step2_ImageBox.StaticContentControl = false;
            this.step2_ImageBox.TabIndex = 80;
            // step3_LabelText
            this.step3_LabelText.DatabaseKey = "";
            this.step3_LabelText.Font = new System.Drawing.Font("Arial", 20.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step3_LabelText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.step3_LabelText.ForeColor = System.Drawing.Color.White;
            this.step3_LabelText.IdentifierForControl = null;
            this.step3_LabelText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.step3_LabelText.Location = new System.Drawing.Point(1075, 161);
            this.step3_LabelText.Name = "step3_LabelText";
            this.step3_LabelText.Size = new System.Drawing.Size(49, 30);
            this.step3_LabelText.StaticContentControl = true;
            this.step3_LabelText.TabIndex = 83;
            this.step3_LabelText.Text = "3.";
            this.step3_LabelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step3_LabelText.TextAlignLocked = false;
            this.step3_LabelText.TextColorKey = "Common.White";
            this.step3_LabelText.TextDatabaseKey = "";
            this.step3_LabelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AirPrintTransferImageCount;
            this.step3_LabelText.TextMargin = 0;
            this.step3_LabelText.TextOpacity = 255;
            this.step3_LabelText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step3_LabelText.TextUseParentText = true;
            this.step3_LabelText.Trimming = System.Drawing.StringTrimming.Word;
            // step3_ImageBox
            this.step3_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step3_ImageBox.IdentifierForControl = "FormAirPrintInstructions.StepNumBG";
            this.step3_ImageBox.ImageFilePath = null;
            this.step3_ImageBox.Location = new System.Drawing.Point(1047, 126);
            this.step3_ImageBox.Name = "step3_ImageBox";
            this.step3_ImageBox.Size = new System.Drawing.Size(100, 100);
            this.step3_ImageBox.StaticContentControl = false;
            this.step3_ImageBox.TabIndex = 82;
            // FormAirPrintTransferFiles
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.step3_LabelText);
            this.Controls.Add(this.step3_ImageBox);
            this.Controls.Add(this.step2_LabelText);
            this.Controls.Add(this.step2_ImageBox);
            this.Controls.Add(this.step1_LabelText);
            this.Controls.Add(this.step1_ImageBox);
            this.Controls.Add(this.docsFileList_SmoothScrollBox);
            this.Controls.Add(this.docsReceivedData);
            this.Controls.Add(this.docsReceivedLabel);
            this.Controls.Add(this.docsFileListLable);
            this.Controls.Add(this.step3ImageBox);
            this.Controls.Add(this.step3Label);
            this.Controls.Add(this.step2ImageBox);
            this.Controls.Add(this.step1ImageBox);
            this.Controls.Add(this.step2Label);
            this.Controls.Add(this.step1Label);
            this.Name = "FormAirPrintTransferFiles";
            this.Controls.SetChildIndex(this.step1Label, 0);
            this.Controls.SetChildIndex(this.step2Label, 0);
            this.Controls.SetChildIndex(this.step1ImageBox, 0);
            this.Controls.SetChildIndex(this.step2ImageBox, 0);
            this.Controls.SetChildIndex(this.step3Label, 0);
            this.Controls.SetChildIndex(this.step3ImageBox, 0);
            this.Controls.SetChildIndex(this.docsFileListLable, 0);
            this.Controls.SetChildIndex(this.docsReceivedLabel, 0);
            this.Controls.SetChildIndex(this.docsReceivedData, 0);
            this.Controls.SetChildIndex(this.docsFileList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.step1_ImageBox, 0);
            this.Controls.SetChildIndex(this.step1_LabelText, 0);
            this.Controls.SetChildIndex(this.step2_ImageBox, 0);
            this.Controls.SetChildIndex(this.step2_LabelText, 0);
            this.Controls.SetChildIndex(this.step3_ImageBox, 0);
            this.Controls.SetChildIndex(this.step3_LabelText, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Return the correct IController Interface for our controller.
        /// </summary>
        IController MyController
        {
            get
            {
                // Null when the attached controller does not implement IController; every use
                // below assumes it does.
                return this.Controller as IController;
            }
        }

        /// <summary>
        /// Time of the last progress-dialog refresh, used to throttle progress events to
        /// PROGRESS_BAR_UPDATE_TIME_MS.
        /// </summary>
        private DateTime ProgressDlgUpdateTime { get; set; }

        #region Interface Definition(s)

        /// <summary>
        /// About your controller and interface.
        /// </summary>
        public interface IController
        {
            #region - Available Commands to Controller -

            void EnteringForm();

            void LeavingForm();

            /// <summary>
            /// Read on each count refresh and on reload; ReloadList enumerates a copy of it.
            /// </summary>
            List<string> FilesXferedList { get; }
            #endregion

            #region - Available Events from Controller -


            event filexfer_Start_Handler FileXferStart;

            event filexfer_Progress_Handler FileXferProgress;

            event filexfer_Done_Handler FileXferDone;

            event filexfer_Error_Handler FileXferError;

            /// <summary>
            /// Used as a text database key for the third step label when the view activates.
            /// </summary>
            string PrinterNameMessage { get; }

            /// <summary>
            /// Chooses between image thumbnails and plain file-name rows in AddToScroller.
            /// </summary>
            bool ThumbnailMode { get; }

            #endregion
        }

        #endregion

        /// <summary>
        /// File transfer start event
        /// </summary>
        /// <param name="fileName"></param>
        public delegate void filexfer_Start_Handler(string fileName);

        /// <summary>
        /// File transfer progress event
        /// </summary>
        /// <param name="fileName"></param>
        public delegate void filexfer_Progress_Handler(string fileName, int percentage);

        /// <summary>
        /// File transfer done event
        /// </summary>
        /// <param name="fileName"></param>
        public delegate void filexfer_Done_Handler(string fileName);

        /// <summary>
        /// File transfer error event
        /// </summary>
        /// <param name="fileName"></param>
        public delegate void filexfer_Error_Handler(string fileName);

        #region - IKioskViewTransition Members -

        /// <summary>
        /// CLear event id's from controller, done manually by the kiosk app
        /// </summary>
        public void KioskViewRemoved()
        {
            // Called by the kiosk app when it removes the view, so handlers and background work
            // are released even without a normal navigation.
            this.UnhookEvents();
        }

        /// <summary>
        /// View has been activated.
        /// </summary>
        public void KioskViewActivated()
        {
            // The order matters: the list is cleared first, then the controller is told the form
            // is entering, then handlers are attached. The received files are filled in later by
            // the timer-driven ReloadList, not here.
            this.Cleanup();
            this.MyController.EnteringForm();

            // Reads PrinterNameMessage after EnteringForm, so the label gets whatever key the
            // controller holds once it is told the form is entering.
            this.step3Label.TextDatabaseKey = this.MyController.PrinterNameMessage;
            this.step3Label.Update();

            this.MyController.FileXferStart += new filexfer_Start_Handler(MyController_FileXferStart);
            this.MyController.FileXferProgress += new filexfer_Progress_Handler(MyController_FileXferProgress);
            this.MyController.FileXferDone += new filexfer_Done_Handler(MyController_FileXferDone);
            this.MyController.FileXferError += new filexfer_Error_Handler(MyController_FileXferError);
            _dialogFileLabel = _mediaSupport.GetTextString("FormWirelessInstructions.ReceivingFile");
            // Both flags are reset in case a previous activation left them set.
            _popupdlgbusy = false;
            _workerThreadWantStop = false;
            // Interval of 400 ms with AutoReset false, so OnTimedEvent runs exactly once.
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
            _aTimer = new System.Timers.Timer(400); // small delay
            _aTimer.Elapsed += OnTimedEvent;
            _aTimer.AutoReset = false;
            _aTimer.Enabled = true;

        }
        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            // The worker thread only posts ReloadList's body to the dispatcher and then ends, so
            // the list is actually built on the UI thread.
            _workerThread = WorkerTread(() =>
            {
                ReloadList();
            });
        }

        private void AddToScroller(string newOne, bool jumpToBottom = true)
        {
            // The scroll box's NumberOfRows is used as the row number of the last row: it is read
            // here, removed, and scrolled to below.
            int linenumber = docsFileList_SmoothScrollBox.NumberOfRows;
            List<Control> ctls = docsFileList_SmoothScrollBox.GetControlsInRow(linenumber);
            // The frame number continues from the last cell of the last row. For example, a last
            // cell numbered "10" makes this cell "11". With no rows, numbering starts at 1.
            int imgIndex = 1; // done for image labels
            if ((ctls != null) && (ctls.Count > 0))
            {
                var imgBox = ctls[ctls.Count - 1] as InstructionsImageCellXL;
                if (imgBox != null)
                {
                    imgIndex = int.Parse(imgBox.FrameNumber) + 1;
                }
            }
            if (this.MyController.ThumbnailMode)
            {
                InstructionsImageCellXL instructionCell = new InstructionsImageCellXL();
                instructionCell.FrameNumber = imgIndex.ToString() ?? "";
                instructionCell.Visible = true;
                GenerateImage(instructionCell, newOne);
                ArrayList lineOfStuff = new ArrayList();
                // When the last row holds fewer than MaxThumbsPerLine cells, its cells are taken
                // out and the row is re-added with the new cell appended. Example: a row with 3
                // cells becomes one row with 4. A full row of 7 is left alone, and the new cell
                // starts a new row.
                if (ctls != null && ctls.Count < MaxThumbsPerLine)
                {
                    foreach (var ctrl in ctls)
                    {
                        lineOfStuff.Add(ctrl);
                    }
                    docsFileList_SmoothScrollBox.RemoveRow(docsFileList_SmoothScrollBox.NumberOfRows, false);
                }
                lineOfStuff.Add(instructionCell);
                docsFileList_SmoothScrollBox.AddControls(lineOfStuff);
            }
            else
            {
                // In name mode an empty name adds nothing, and the row shows only the file name
                // without its directory.
                if (!String.IsNullOrEmpty(newOne))
                {
                    ArrayList controls = new ArrayList();
                    TransparentLabel label = new TransparentLabel();
                    label.FontCategory = TextCategory.WirelessFileLabel;  //Transfer Image See FormDbMediaNames
                    label.Size = new Size(docsFileList_SmoothScrollBox.Width, 30);
                    label.Text = Path.GetFileName(newOne);
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    label.TextColorKey = null;
                    label.Visible = true;
                    controls.Add(label);
                    docsFileList_SmoothScrollBox.AddControls(controls);
                }
            }
            // ReloadList passes false so a bulk reload does not scroll once per file. A single
            // completed transfer passes true and lands on the newest row.
            if (jumpToBottom)
            {
                docsFileList_SmoothScrollBox.ScrollUntilRowVisible(docsFileList_SmoothScrollBox.NumberOfRows); // go to bottom
            }
           docsFileList_SmoothScrollBox.Update();
        }

        /// <summary>
        /// Loads file into the cell's DisplayedImage, correcting its orientation first. A rotated
        /// copy left in tmpImgFile is written back over file so the stored JPEG is upright too.
        /// </summary>
        private void GenerateImage(InstructionsImageCellXL control, string file)
        {
            try
            {
                // Removes any leftover temp file first, so the copy-back step below cannot apply
                // another image's rotation to this file.
                if (File.Exists(tmpImgFile))
                    File.Delete(tmpImgFile);
            }
            catch (Exception ex)
            {
                _logger.LogErr("GenerateImage: " + ex.Message);
            }

            // Each failure in opening, decoding or rotating is logged with its attempt number and
            // retried after 100 ms. After RetryCount failures the loop ends, and the cell is left
            // without an image from this call.
            for (int retry = 1; retry <= RetryCount; retry++)
            {
                try
                {
                    using (System.IO.FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                    using (System.Drawing.Image bmp = System.Drawing.Image.FromStream(fs))
                    {
                        ExifRotate(bmp, file);
                        control.DisplayedImage = bmp;
                        // ExifRotate will save tmp version if rotate necessary
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogWarn(
                        $"GenerateImage: problem generating Image from file:{file} retry:({retry} of {RetryCount}) exception:{ex.Message}");
                    System.Threading.Thread.Sleep(100);
                    continue;
                }

                break; // success exit loop
            }
            // The temp file exists only if ExifRotate took the PDF-comparison path and rotated the
            // image. The EXIF-tag path rotates only the in-memory image and leaves the file
            // unchanged.
            if (File.Exists(tmpImgFile))
            {
                try
                {
                    File.Copy(tmpImgFile, file, true);
                    File.Delete(tmpImgFile);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("GenerateImage: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// It has unfortunately been shown that many jpegs contained
        /// in EXIF data have a different orientation than the actual
        /// image data. iOS 13.3.1 sends jpegs that are landscape instead
        /// of portrait, while the PDF files are the correct orientation.
        /// </summary>
        /// <param name="img"></param>
        /// <param name="filename"></param>
        private void ExifRotate(System.Drawing.Image img, string filename)
        {
            // The message gathers the image size and the branch taken, and is logged once at the
            // end. On an exception, what was gathered so far is logged as an error instead.
            string logmessage = "ExifRotate: " + filename + " ";
            try
            {
                logmessage += $"{img.Width}x{img.Height} - ";
                if (img.PropertyIdList.Contains(exifOrientationID))
                {
                    // The value is read as an unsigned 16-bit number from the first two bytes of
                    // the property. Values 3 and 4 map to 180 degrees, 5 and 6 to 90, 7 and 8 to
                    // 270. The even-odd pairs 2, 4, 5 and 7 also add a horizontal flip; for
                    // example, 5 gives Rotate90FlipNone combined with RotateNoneFlipX, which is
                    // Rotate90FlipX. Any other value leaves the image untouched.
                    var orientation = (int)BitConverter.ToUInt16(img.GetPropertyItem(exifOrientationID).Value, 0);
                    var rotateFlip = System.Drawing.RotateFlipType.RotateNoneFlipNone;

                    if (orientation == 3 || orientation == 4)
                        rotateFlip = System.Drawing.RotateFlipType.Rotate180FlipNone;
                    else if (orientation == 5 || orientation == 6)
                        rotateFlip = System.Drawing.RotateFlipType.Rotate90FlipNone;
                    else if (orientation == 7 || orientation == 8)
                        rotateFlip = System.Drawing.RotateFlipType.Rotate270FlipNone;

                    if (orientation == 2 || orientation == 4 || orientation == 5 || orientation == 7)
                        rotateFlip = rotateFlip | System.Drawing.RotateFlipType.RotateNoneFlipX;

                    if (rotateFlip != System.Drawing.RotateFlipType.RotateNoneFlipNone)
                        img.RotateFlip(rotateFlip);
                    logmessage += $"exifOrientationID: {orientation} rot:{rotateFlip}";
                }
                else
                {
                    // Without an orientation tag, the image is compared with a PDF whose name is
                    // derived from the JPEG name. For example, "doc_1.jpeg" becomes "doc.pdf". A
                    // name without "_1.jpeg" stays the same and points at the JPEG itself.
                    string pdfname = filename.Replace("_1.jpeg", ".pdf");
                    logmessage += "exifOrientationID: not-set. Look at PDF " + pdfname + " - ";
                    if (System.IO.File.Exists(pdfname))
                    {
                        var pp = new PdfProcessorCSharp.PdfProcessor();
                        var qinfores = pp.QueryPdfInfo(new PdfProcessorCSharp.QueryOptions(), pdfname, null);
                        if (qinfores != null && qinfores.errorCode == 0)
                        {
                            // Only the first page is checked, in units of 1/72 inch. A landscape
                            // JPEG such as 1100x850 against a portrait page such as 612x792 gets
                            // rotated 90 degrees and saved to tmpImgFile. Every other combination
                            // keeps the image as it is.
                            var psize = qinfores.pageDimensions[0];
                            if (img.Width > img.Height && psize.width_1_72_Inch < psize.height_1_72_Inch)
                            {
                                logmessage += "MISMATCH: PDF is portrait and JPEG is landscape - add Rotate90FlipNone to JPEG";
                                img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                                img.Save(tmpImgFile, System.Drawing.Imaging.ImageFormat.Jpeg); // change the file
                            }
                            else
                            {
                                logmessage += "PDF and JPEG have the same orientation";
                            }
                        }
                        else
                        {
                            logmessage += "QueryPdfInfo failed";
                        }
                    }
                    else
                    {
                        logmessage += "PDF not found";
                    }
                }

                _logger.LogInfo(logmessage);
            }
            catch (Exception ex)
            {
                _logger.LogErr(logmessage + " ex:" + ex.Message);
            }
        }

        private void ReloadList()
        {
            // Runs on the UI thread because it touches controls. The count label and action button
            // are refreshed before the rows are added.
            DispatcherInvoke(() =>
            {
                try
                {
                    RefreshCountLabel();
                    RefreshActionButton();
                    // Copying the list means the loop enumerates a snapshot, so files the
                    // controller adds meanwhile cannot break the enumeration.
                    List<string> filesXferedList = new List<string>(this.MyController.FilesXferedList);
                    foreach (var vfileName in filesXferedList)
                    {
                        if (_workerThreadWantStop)
                            break;

                        AddToScroller(vfileName, false); // don't scroll to bottom on each of the list
                    }

                    // Cleared after the loop so a stop request made during this reload does not
                    // cut short the next one.
                    _workerThreadWantStop = false;
                }
                catch (ThreadAbortException)
                {
                }
            });
        }

        /// <summary>
        /// update UI
        /// </summary>
        /// <param name="fileName"></param>
        private void MyController_FileXferStart(string fileName)
        {
            _logger.LogInfo("FileXferStart file: " + fileName);
            // Setting the time here makes the first progress refresh wait a full
            // PROGRESS_BAR_UPDATE_TIME_MS after the start.
            ProgressDlgUpdateTime = System.DateTime.Now;
            DispatcherInvoke(() =>
            {
                // A transfer counts as user activity, so the idle timeout does not fire while
                // files arrive.
                KioskIdleTimeout.Restart();

                // One dialog instance is created lazily and reused for every later transfer.
                if (_progressdlg == null)
                {
                    _progressdlg = new FileInputProgressXL();
                    _progressdlg.BackgroundDatabaseKey = "Common.ProgressBackground";
                }
                _progressdlg.TotalBytes = PROGRESS_BAR_MAX_VAL;
                _progressdlg.DoneBytes = PROGRESS_BAR_START_VAL;
                _progressdlg.MessageText = _dialogFileLabel + " " + Path.GetFileNameWithoutExtension(fileName) + " ...";
                _popupdlgbusy = true;
                _progressdlg.Show();
            });
        }

        /// <summary>
        /// update UI
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="percentage"></param>
        private void MyController_FileXferProgress(string fileName, int percentage)
        {
            _logger.LogDebug($"FileXferProgress file: {fileName} bytesXfered: {percentage}");
            // Progress events that arrive sooner than 700 ms after the last refresh are dropped.
            // The percentage argument is only logged, never shown.
            if ((System.DateTime.Now - this.ProgressDlgUpdateTime).TotalMilliseconds >= PROGRESS_BAR_UPDATE_TIME_MS)
            {
                ProgressDlgUpdateTime = System.DateTime.Now;

                DispatcherInvoke(() =>
                {
                    if (_progressdlg != null)
                    {
                        // Example: a value of 100 plus 5 gives 105, which exceeds the maximum, so
                        // the bar wraps to 5 and keeps moving until the transfer completes.
                        int pctDone = _progressdlg.DoneBytes;
                        pctDone += PROGRESS_BAR_UPDATE_VAL;
                        if (pctDone > PROGRESS_BAR_MAX_VAL)
                            pctDone = PROGRESS_BAR_START_VAL;
                        _progressdlg.DoneBytes = pctDone;
                        _popupdlgbusy = true;
                        _progressdlg.Show();
                    }
                });
            }
        }

        private void MyController_FileXferError(string fileName)
        {
            _logger.LogWarn("FileXferError problem with file: " + fileName);
            // With no file name a generic message key is used. Otherwise a substituted message
            // names the file without its extension.
            String errMsg = _mediaSupport.GetTextString("FormAirPrintTransferImages.Error.WifiDisconnected");
            if (!String.IsNullOrEmpty(fileName))
            {
                errMsg = _mediaSupport.GetTextStringSubst("FormAirPrintTransferImages.Error", new string[] { Path.GetFileNameWithoutExtension(fileName) });
            }

            DispatcherInvoke(() =>
            {
                // Hiding the progress dialog and clearing the busy flag lets navigation work again
                // after the error is shown.
                if (_progressdlg != null)
                {
                    _progressdlg.Hide();
                    _popupdlgbusy = false;
                }

                // The alert closes itself after 20 seconds if nobody presses OK.
                KioskMessageWindowXL messageWindow = new KioskMessageWindowXL()
                {
                    TextColor = Color.White,
                    LabelDatabaseKeys = "Common.OK",
                    ButtonDatabaseKeys = "Dialog.Button.OK",
                    MessageDatabaseKey = errMsg,
                    BackgroundDatabaseKey = "Dialog.Background.Alert",
                    AutoDismissSeconds = 20
                };
                messageWindow.ShowDialog();
                return;
            });
        }

        /// <summary>
        /// update UI when a file transfer completes
        /// </summary>
        /// <param name="fileName"></param>
        private void MyController_FileXferDone(string fileName)
        {
            _logger.LogInfo("FileXferDone file: " + fileName);
         
            DispatcherInvoke(() =>
            {
                if (_progressdlg != null)
                {
                    // Forces the bar to 100% for a moment before hiding it. The 100 ms sleep runs
                    // on the UI thread, so the dialog stays visible that long.
                    _progressdlg.TotalBytes = PROGRESS_BAR_MAX_VAL;
                    _progressdlg.DoneBytes = PROGRESS_BAR_MAX_VAL; // force it to say 100%
                    _progressdlg.Show();
                    Thread.Sleep(100);
                    _progressdlg.Hide();
                }
            
                _popupdlgbusy = false;
                // The new file is added and scrolled into view, then the count and the Continue
                // button are refreshed from the controller's list.
                AddToScroller(fileName, true);
                RefreshCountLabel();
                RefreshActionButton();
                return;
            });
        }

        /// <summary>
        /// remove existing things from the receiver object
        /// </summary>
        private void Cleanup()
        {
            // Any exception from clearing the list is swallowed, so activation and unhooking
            // always continue.
            try
            {
                this.docsFileList_SmoothScrollBox.RemoveAllRows(true);
                this.docsReceivedData.Text = "";
            }
            catch
            {
              // ignore
            }
        }

        /// <summary>
        /// A wrapper function to run the most common dispatch type.
        /// </summary>
        /// <param name="action"></param>
        private void DispatcherInvoke(Action action)
        {
            // BeginInvoke queues the action and returns at once; a null action is ignored.
            if (action != null)
                this._myDispatcher.BeginInvoke(action);
        }
  
       private void RefreshActionButton()
       {
            // Continue is enabled only once at least one file has been received.
            // ConfigureContainerGuiElements applies the new state to the surrounding controls.
            int imgCount = this.MyController.FilesXferedList.Count;
            this.ActionEnabled = imgCount > 0;
            this.ConfigureContainerGuiElements();
       }

        private void RefreshCountLabel()
        {
            // Shows the number of entries currently in the controller's list, not the number of
            // rows in the scroll box.
            int imgCount = this.MyController.FilesXferedList.Count;
            this.docsReceivedData.Text = imgCount.ToString() ?? "";
            this.docsReceivedData.Update();
        }

        #endregion

        #region - IKiosk overrides and implementation -

        /// <summary>
        /// Event called to leave view
        /// </summary>
        public virtual void LeavingForm()
        {
            // Called when the view is left, so the same unhooking path runs as for the
            // kiosk-driven removal.
            this.UnhookEvents();
        }

        /// <summary>
        /// Goes back unless a popup dialog is busy
        /// </summary>
        public override void HandlePrevious()
        {
            if (_popupdlgbusy)
                return;
            base.HandlePrevious();
        }

        /// <summary>
        /// Returns true if the cleanup functions are complete and it's okay depart for this form
        /// </summary>
        /// <returns>bool indicating transition status</returns>
        protected override bool VerifyPrevious()
        {
            // With files already received, the user must confirm discarding them. Events are
            // unhooked only if leaving is allowed.
            if (_popupdlgbusy)
                return false;

            bool result = true;

            if (this.ActionEnabled)
            {
                result = this.ShowDiscardChangesWarning();
            }

            if (result)
            {
                this.UnhookEvents();
            }

            return result;
        }

        // Verify the choice to return to the wireless instruction screen.
        protected bool ShowDiscardChangesWarning()
        {
            // Returns true only when the pressed button index equals Discard (1); any other result
            // keeps the user on the form.
            const int Discard = 1;
            KioskMessageWindowXL messageWindow = new KioskMessageWindowXL()
            {
                LabelDatabaseKeys = "START_OVER_NO,Common.Yes",
                ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes",
                MessageDatabaseKey = "Setup.VerifyPrevious",
                BackgroundDatabaseKey = "Dialog.Background.Question"
            };

            messageWindow.ShowDialog();
            return (messageWindow.ButtonPressed == Discard);
        }

        /// <summary>
        /// Returns true if no pageform specific conditions exist preventing transition
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            // Events are detached only when the base class accepts the start-over.
            if (_popupdlgbusy)
                return false;
            bool result = base.HandleStartOver();

            if (result == true)
            {
                this.UnhookEvents();
            }

            return result;
        }

        /// <summary>
        /// Override the handling of a timeout. 
        /// </summary>
        public override void HandleTimeout()
        {

            // A timeout while the progress dialog is up is ignored, so a transfer is never
            // interrupted by idle handling.
            if (_popupdlgbusy)
                return;
            base.HandleTimeout();
        }

        /// <summary>
        /// Executed when the Continue action is performed
        /// </summary>
        public override void HandleAction()
        {
            if (_popupdlgbusy)
                return;

           
            // Handlers are detached before the base action runs the next step, so no further
            // transfer events reach this form.
            this.UnhookEvents();
           
            base.HandleAction();
        }

        #endregion

        #region - Unused -

        /// <summary>
        /// Returns the graphic db key, if any for the action button
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the text db key for the action button
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return "Common.Continue";
            }
        }

        /// <summary>
        /// Returns visibility of the action button
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Enables the action button when files have been received
        /// </summary>
        public void KioskViewUpdateActionEnabled()
        {
            // Uses the same rule as RefreshActionButton but does not reconfigure the container
            // elements.
            this.ActionEnabled = this.MyController.FilesXferedList.Count > 0;
        }

        private void UnhookEvents()
        {
            // Can run from several paths (removal, leaving, previous, start over, action).
            // Removing a handler that is not attached is a no-op, and the delegates created here
            // match the attached ones by target and method.
            this.Cleanup();

            this.MyController.FileXferStart -= new filexfer_Start_Handler(MyController_FileXferStart);
            this.MyController.FileXferProgress -= new filexfer_Progress_Handler(MyController_FileXferProgress);
            this.MyController.FileXferDone -= new filexfer_Done_Handler(MyController_FileXferDone);
            this.MyController.FileXferError -= new filexfer_Error_Handler(MyController_FileXferError);

            this.MyController.LeavingForm();

            // The stop flag is set before the abort so that a reload still running sees the
            // request between files.
            if ((_workerThread != null) && _workerThread.IsAlive)
            {
                _workerThreadWantStop = true;
                _workerThread.Abort();
            }

            this.DisposeReloadTimer();
        }

        /// <summary>
        /// Detaches and disposes the timer and clears the field, so repeated calls and later
        /// activations start fresh.
        /// </summary>
        private void DisposeReloadTimer()
        {
            if (_aTimer != null)
            {
                _aTimer.Elapsed -= OnTimedEvent;
                _aTimer.Enabled = false;
                _aTimer.Dispose();
                _aTimer = null;
            }
        }

        /// <summary>
        /// Starts a foreground thread for action and returns it, so UnhookEvents can check whether
        /// it is still alive.
        /// </summary>
        private Thread WorkerTread(Action action)
        {
            Thread thread = new Thread(new ThreadStart(() =>
            {
                action.Invoke();
            }));

            thread.Start();
            return thread;
        }
        #endregion
    }
}
