/*
 * Shows a QR code and web address built from a configured URL, then lists the files the controller
 * reports as received, either as thumbnail cells or as file-name rows, together with a
 * received/expected count. Controller events arrive off the UI thread and are posted to the
 * dispatcher captured in the constructor. The expected total comes from integers read on a named
 * metadata pipe. A separate thread hosts an IsAlive named pipe server and re-arms itself through a
 * timer. KioskViewActivated sets up the timers and event subscriptions, and every leaving path
 * runs UnhookEvents to tear them down again. The Continue action is enabled once all expected
 * files are in, the connection has dropped with files present, or a 30 s gap between files has
 * passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Pipes;
using System.Threading;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using ThoughtWorks.QRCode.Codec;
using Velneto.RetailPlatform.Imaging.Common;
using System.Windows.Threading;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Kiosk page with a single text-only Continue action, whose enabled state is recomputed from
    /// the received count, the connection flag and the transfer timeout.
    /// </summary>
    public class FormBrowserConnectTransferFiles : KioskFormBaseXL, IKioskViewTransition3, IKioskActionSettings2
    {
        private TransparentLabel picsFileListLabel;
        private TransparentLabel picsReceivedLabel;
        private TransparentLabel picsReceivedData;
        private SmoothScrollBox picsFileList_SmoothScrollBox;

        /// <summary>
        /// Signature of FileXferDone; the argument is the path of the file just received, later
        /// passed to AddToScroller.
        /// </summary>
        public delegate void filexfer_Complete_Handler(string fileName);
        // When consumer wants to know if another file is ready
        public delegate void filexfer_Err_Handler(string fileName);
        // When consumer wants to error if another file has a problem
        public delegate void filexfer_Wifi_Reconnect_Handler();

        /// <summary>
        /// Used for every localized text lookup and substitution on this page.
        /// </summary>
        private Velneto.RetailPlatform.Media.IMediaSupport _mediaSupport = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        private LoggingHelper _logger;
        private ViewSettings mViewSettings;
        /// <summary>
        /// Captured on the UI thread in the constructor so that timer, pipe and controller
        /// callbacks can post UI work through DispatcherInvoke.
        /// </summary>
        private Dispatcher _myDispatcher;
        private string _dialogFileLabel;

        /// <summary>
        /// While true, HandlePrevious, HandleTimeout, HandleAction and HandleStartOver return
        /// without acting and VerifyPrevious refuses; activation and each received file reset it to
        /// false.
        /// </summary>
        private bool _popupdlgbusy;

        private Thread _workerThread;
        /// <summary>
        /// Polled by the ReloadList loop to stop adding rows; UnhookEvents sets it and ReloadList
        /// clears it after the loop.
        /// </summary>
        private bool _workerThreadWantStop;

        /* BEGIN NEW WiFi redo*/
        private const int exifOrientationID = 0x0112; //274	// Orientation
        private TransparentLabel instructionsQRCode;
        private TransparentLabel instructionsOr;
        private TransparentLabel instructionsURL;
        private BorderPanel qrCodePlatform;
        private BorderPanel goToURLImage;
        private PictureBox qrCode;
        /// <summary>
        /// One-shot 400 ms timer started on activation that triggers the initial ReloadList.
        /// </summary>
        private System.Timers.Timer _aTimer;
        /// <summary>
        /// Cached QR bitmap built by GetSpeLaunchQRCode; Cleanup disposes it and sets it to null so
        /// the next activation rebuilds it.
        /// </summary>
        private Bitmap _speLaunchQRCode;
        /// <summary>
        /// Web address from configuration, used both as the QR payload and in the URL instruction
        /// text; when blank, no QR code is made and the URL text is left alone.
        /// </summary>
        private string _url;
        /// <summary>
        /// Expected number of files; 0 means not yet known. Set from the metadata pipe, or from the
        /// received count when that is still 0.
        /// </summary>
        private int _totCnt = 0;

        /// <summary>
        /// Thumbnails per scroller row. OnHEICRenderDone maps a frame number back to a row and
        /// column with the same value, so the two must agree.
        /// </summary>
        private readonly int MaxThumbsPerLine = 7;

        // Flag to determine if Web API is still alive.
        private bool _isAlive = true;

        /// <summary>
        /// One-shot timer that starts CheckWebApiConnection: first after 500 ms, then every 50 ms
        /// after each check ends, until it is disposed and set to null.
        /// </summary>
        private System.Timers.Timer _isAliveTimer;

        // Thread to await response message in IsAlive pipe.
        private Thread _isAliveThread;
        /// <summary>
        /// Serializes AddToScroller so that the read-modify-rewrite of the last scroller row is not
        /// interleaved.
        /// </summary>
        private object _lockObj = new object();

        // Flag to determine if the form is/was active.
        private bool _leftForm;

        /// <summary>
        /// Releases a WaitForConnection that would otherwise block forever, by connecting a
        /// throwaway client after 15 s.
        /// </summary>
        private System.Timers.Timer _pipeConnectionTimer;

        private System.Timers.Timer _transferTimer;
        /// <summary>
        /// Set when 30 s pass with no new file while the count is incomplete; it enables Continue
        /// regardless of the count.
        /// </summary>
        private bool _transferTimedOut;
        /// <summary>
        /// Attempts GenerateImage makes per file, with a 100 ms pause between failures.
        /// </summary>
        private readonly int RetryCount = 5;
        /* END NEW WiFi redo */

        public FormBrowserConnectTransferFiles(ViewSettings settings)
            : base(settings)
        {
            mViewSettings = settings;

            InitializeComponent();

            _myDispatcher = Dispatcher.CurrentDispatcher;
            _logger = new LoggingHelper("FormBrowserConnectTransferFiles");

            // Read once per form instance; a change in configuration shows only on a newly
            // constructed form.
            _url = Cfg.GetString("WifiSPELiteCaptureDevicePrivate", "WebServiceURL");

            // Navigator attributes may replace the designer text keys of the two labels; a missing
            // or empty attribute keeps the designer key.
            string fileListLabel = settings.Navigator.GetAttribute("FileListLabel", "");
            if (!string.IsNullOrEmpty(fileListLabel))
            {
                picsFileListLabel.TextDatabaseKey = fileListLabel;
            }

            string filesReceivedLabel = settings.Navigator.GetAttribute("FilesReceivedLabel", "");
            if (!string.IsNullOrEmpty(filesReceivedLabel))
            {
                picsReceivedLabel.TextDatabaseKey = filesReceivedLabel;
            }
        }

        /// <summary>
        /// Designer layout for a 1920x1080 page. The 200x200 QR picture at (117,235) sits centered
        /// in the 300x300 qrCodePlatform panel at (67,185), 50 px in on each side. Each
        /// SetChildIndex(…, 0) moves that control to the front, so the last one, qrCode, is drawn
        /// above the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.picsFileListLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.picsReceivedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.picsReceivedData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.picsFileList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.instructionsQRCode = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.instructionsOr = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.instructionsURL = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.qrCodePlatform = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.goToURLImage = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.qrCode = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.qrCode)).BeginInit();
            this.SuspendLayout();
            // 
            // picsFileListLabel
            // 
            this.picsFileListLabel.DatabaseKey = "FormAirPrintTransferImages.FileListHeader";
            this.picsFileListLabel.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.picsFileListLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.picsFileListLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.picsFileListLabel.IdentifierForControl = null;
            this.picsFileListLabel.Location = new System.Drawing.Point(60, 560);
            this.picsFileListLabel.Name = "picsFileListLabel";
            this.picsFileListLabel.Size = new System.Drawing.Size(760, 70);
            this.picsFileListLabel.StaticContentControl = true;
            this.picsFileListLabel.TabIndex = 60;
            this.picsFileListLabel.Text = "label";
            this.picsFileListLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.picsFileListLabel.TextAlignLocked = false;
            this.picsFileListLabel.TextColorKey = "Dialog.TitleText";
            this.picsFileListLabel.TextDatabaseKey = "FormAirPrintTransferImages.FileListHeader";
            this.picsFileListLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.picsFileListLabel.TextMargin = 0;
            this.picsFileListLabel.TextOpacity = ((byte)(255));
            this.picsFileListLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.picsFileListLabel.TextUseParentText = true;
            this.picsFileListLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // picsReceivedLabel
            // 
            this.picsReceivedLabel.DatabaseKey = "FormAirPrintTransferImages.FilesReceivedLabel";
            this.picsReceivedLabel.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.picsReceivedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeBlueText;
            this.picsReceivedLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.picsReceivedLabel.IdentifierForControl = null;
            this.picsReceivedLabel.Location = new System.Drawing.Point(832, 560);
            this.picsReceivedLabel.Name = "picsReceivedLabel";
            this.picsReceivedLabel.Size = new System.Drawing.Size(390, 70);
            this.picsReceivedLabel.StaticContentControl = true;
            this.picsReceivedLabel.TabIndex = 61;
            this.picsReceivedLabel.Text = "label";
            this.picsReceivedLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.picsReceivedLabel.TextAlignLocked = false;
            this.picsReceivedLabel.TextColorKey = "Dialog.TitleText";
            this.picsReceivedLabel.TextDatabaseKey = "FormAirPrintTransferImages.FilesReceivedLabel";
            this.picsReceivedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeBlueText;
            this.picsReceivedLabel.TextMargin = 0;
            this.picsReceivedLabel.TextOpacity = ((byte)(255));
            this.picsReceivedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.picsReceivedLabel.TextUseParentText = true;
            this.picsReceivedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // picsReceivedData
            // 
            this.picsReceivedData.DatabaseKey = "";
            this.picsReceivedData.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.picsReceivedData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
            this.picsReceivedData.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.picsReceivedData.IdentifierForControl = null;
            this.picsReceivedData.Location = new System.Drawing.Point(1228, 561);
            this.picsReceivedData.Name = "picsReceivedData";
            this.picsReceivedData.Size = new System.Drawing.Size(232, 70);
            this.picsReceivedData.StaticContentControl = true;
            this.picsReceivedData.TabIndex = 62;
            this.picsReceivedData.Text = "0";
            this.picsReceivedData.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.picsReceivedData.TextAlignLocked = false;
            this.picsReceivedData.TextColorKey = "Dialog.TitleText";
            this.picsReceivedData.TextDatabaseKey = "";
            this.picsReceivedData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
            this.picsReceivedData.TextMargin = 0;
            this.picsReceivedData.TextOpacity = ((byte)(255));
            this.picsReceivedData.TextTrimming = System.Drawing.StringTrimming.Word;
            this.picsReceivedData.TextUseParentText = true;
            this.picsReceivedData.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // picsFileList_SmoothScrollBox
            // 
            this.picsFileList_SmoothScrollBox.BackColor = System.Drawing.Color.Black;
            this.picsFileList_SmoothScrollBox.BorderAroundScrollList = 1;
            this.picsFileList_SmoothScrollBox.BorderBetweenControls = 10;
            this.picsFileList_SmoothScrollBox.BorderBetweenRows = 2;
            this.picsFileList_SmoothScrollBox.HideControlsIfNoScrolling = false;
            this.picsFileList_SmoothScrollBox.HideScrollBar = false;
            this.picsFileList_SmoothScrollBox.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.picsFileList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.picsFileList_SmoothScrollBox.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.picsFileList_SmoothScrollBox.ImageKeyScrollBar = "FormManifestAlert.ScrollBarVert";
            this.picsFileList_SmoothScrollBox.ImageKeyScrollKnob = "FormManifestAlertTrackBar.VerticalKnob";
            this.picsFileList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.picsFileList_SmoothScrollBox.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.picsFileList_SmoothScrollBox.Location = new System.Drawing.Point(60, 634);
            this.picsFileList_SmoothScrollBox.Name = "picsFileList_SmoothScrollBox";
            this.picsFileList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this.picsFileList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this.picsFileList_SmoothScrollBox.ScrollingAmount = 1;
            this.picsFileList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollBarAlwaysVisible;
            this.picsFileList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.picsFileList_SmoothScrollBox.ScrollingSpeed = 0;
            this.picsFileList_SmoothScrollBox.ScrollingSteps = 5;
            this.picsFileList_SmoothScrollBox.Size = new System.Drawing.Size(1400, 415);
            this.picsFileList_SmoothScrollBox.TabIndex = 63;
            this.picsFileList_SmoothScrollBox.UseDeselection = true;
            this.picsFileList_SmoothScrollBox.UseDividers = false;
            this.picsFileList_SmoothScrollBox.UseScrollWrap = false;
            this.picsFileList_SmoothScrollBox.UseSelectedRow = false;
            this.picsFileList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this.picsFileList_SmoothScrollBox.UseSlideScrolling = false;
            this.picsFileList_SmoothScrollBox.UseSnapToGrid = true;
            this.picsFileList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            // 
            // instructionsQRCode
            // 
            this.instructionsQRCode.DatabaseKey = "FormBrowserConnectTransferFiles.ScanQrCode";
            this.instructionsQRCode.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.instructionsQRCode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.instructionsQRCode.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.instructionsQRCode.IdentifierForControl = null;
            this.instructionsQRCode.Location = new System.Drawing.Point(382, 185);
            this.instructionsQRCode.Name = "instructionsQRCode";
            this.instructionsQRCode.Size = new System.Drawing.Size(266, 300);
            this.instructionsQRCode.StaticContentControl = true;
            this.instructionsQRCode.TabIndex = 64;
            this.instructionsQRCode.Text = "label";
            this.instructionsQRCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.instructionsQRCode.TextAlignLocked = false;
            this.instructionsQRCode.TextColorKey = "Dialog.TitleText";
            this.instructionsQRCode.TextDatabaseKey = "FormBrowserConnectTransferFiles.ScanQrCode";
            this.instructionsQRCode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.instructionsQRCode.TextMargin = 0;
            this.instructionsQRCode.TextOpacity = ((byte)(255));
            this.instructionsQRCode.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instructionsQRCode.TextUseParentText = true;
            this.instructionsQRCode.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // instructionsOr
            // 
            this.instructionsOr.DatabaseKey = "FormLaunchAndConnectWifiXL.OR";
            this.instructionsOr.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.instructionsOr.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.instructionsOr.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.instructionsOr.IdentifierForControl = null;
            this.instructionsOr.Location = new System.Drawing.Point(670, 185);
            this.instructionsOr.Name = "instructionsOr";
            this.instructionsOr.Size = new System.Drawing.Size(148, 300);
            this.instructionsOr.StaticContentControl = true;
            this.instructionsOr.TabIndex = 65;
            this.instructionsOr.Text = "label";
            this.instructionsOr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.instructionsOr.TextAlignLocked = false;
            this.instructionsOr.TextColorKey = "Dialog.TitleText";
            this.instructionsOr.TextDatabaseKey = "FormLaunchAndConnectWifiXL.OR";
            this.instructionsOr.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.instructionsOr.TextMargin = 0;
            this.instructionsOr.TextOpacity = ((byte)(255));
            this.instructionsOr.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instructionsOr.TextUseParentText = true;
            this.instructionsOr.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // instructionsURL
            // 
            this.instructionsURL.DatabaseKey = "FormBrowserConnectTransferFiles.GoToURL";
            this.instructionsURL.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.instructionsURL.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.instructionsURL.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.instructionsURL.IdentifierForControl = null;
            this.instructionsURL.Location = new System.Drawing.Point(1147, 185);
            this.instructionsURL.Name = "instructionsURL";
            this.instructionsURL.Size = new System.Drawing.Size(316, 300);
            this.instructionsURL.StaticContentControl = true;
            this.instructionsURL.TabIndex = 66;
            this.instructionsURL.Text = "label";
            this.instructionsURL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.instructionsURL.TextAlignLocked = false;
            this.instructionsURL.TextColorKey = "Dialog.TitleText";
            this.instructionsURL.TextDatabaseKey = "FormBrowserConnectTransferFiles.GoToURL";
            this.instructionsURL.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeButton;
            this.instructionsURL.TextMargin = 0;
            this.instructionsURL.TextOpacity = ((byte)(255));
            this.instructionsURL.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instructionsURL.TextUseParentText = true;
            this.instructionsURL.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // qrCodePlatform
            // 
            this.qrCodePlatform.DatabaseKey = "FormBrowserConnectTransferFiles.QRPlatform";
            this.qrCodePlatform.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.qrCodePlatform.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.qrCodePlatform.Location = new System.Drawing.Point(67, 185);
            this.qrCodePlatform.Name = "qrCodePlatform";
            this.qrCodePlatform.Size = new System.Drawing.Size(300, 300);
            this.qrCodePlatform.TabIndex = 67;
            // 
            // goToURLImage
            // 
            this.goToURLImage.DatabaseKey = "FormBrowserConnectTransferFiles.WebAddress";
            this.goToURLImage.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.goToURLImage.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.goToURLImage.Location = new System.Drawing.Point(841, 185);
            this.goToURLImage.Name = "goToURLImage";
            this.goToURLImage.Size = new System.Drawing.Size(300, 300);
            this.goToURLImage.TabIndex = 68;
            // 
            // qrCode
            // 
            this.qrCode.BackColor = System.Drawing.Color.White;
            this.qrCode.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.qrCode.ForeColor = System.Drawing.Color.Transparent;
            this.qrCode.Location = new System.Drawing.Point(117, 235);
            this.qrCode.Name = "qrCode";
            this.qrCode.Size = new System.Drawing.Size(200, 200);
            this.qrCode.TabIndex = 69;
            this.qrCode.TabStop = false;
            // 
            // FormBrowserConnectTransferFiles
            // 
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.qrCode);
            this.Controls.Add(this.goToURLImage);
            this.Controls.Add(this.qrCodePlatform);
            this.Controls.Add(this.instructionsURL);
            this.Controls.Add(this.instructionsOr);
            this.Controls.Add(this.instructionsQRCode);
            this.Controls.Add(this.picsFileList_SmoothScrollBox);
            this.Controls.Add(this.picsReceivedData);
            this.Controls.Add(this.picsReceivedLabel);
            this.Controls.Add(this.picsFileListLabel);
            this.Name = "FormBrowserConnectTransferFiles";
            this.Controls.SetChildIndex(this.picsFileListLabel, 0);
            this.Controls.SetChildIndex(this.picsReceivedLabel, 0);
            this.Controls.SetChildIndex(this.picsReceivedData, 0);
            this.Controls.SetChildIndex(this.picsFileList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.instructionsQRCode, 0);
            this.Controls.SetChildIndex(this.instructionsOr, 0);
            this.Controls.SetChildIndex(this.instructionsURL, 0);
            this.Controls.SetChildIndex(this.qrCodePlatform, 0);
            this.Controls.SetChildIndex(this.goToURLImage, 0);
            this.Controls.SetChildIndex(this.qrCode, 0);
            ((System.ComponentModel.ISupportInitialize)(this.qrCode)).EndInit();
            this.ResumeLayout(false);

        }

        #region Properties
        /// <summary>
        /// The base controller seen as this form's IController; the as-cast yields null when the
        /// controller is of another type.
        /// </summary>
        private IController MyController
        {
            get { return base.Controller as IController; }
        }
        #endregion

        #region IKioskActionSettings
        public string ActionGraphicKey
        {
            get
            {
                // This should not be needed as this KioskView constructor spected ActionButtonMode.TextOnly
                return string.Empty;
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Continue";
            }
        }

        /// <summary>
        /// Always shown; whether it can be pressed is decided by ActionEnabled in
        /// KioskViewUpdateActionEnabled and RefreshActionButton.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region KioskView Handlers
        /// <summary>
        /// Method is called by page framework.  to do any update of
        /// execute any code that must be done before showing the page.
        /// </summary>
        public void KioskViewUpdateActionEnabled()
        {
            // If all images are transfered and displayed Continue button is enabled.
            int count = MyController.FilesXferedList.Count;
            // Only the complete-count rule is used here. For example, 3 of 3 enables the action,
            // but 0 of 0 and 2 of 3 do not.
            ActionEnabled = count == _totCnt && _totCnt > 0;
        }

        public void KioskViewActivated()
        {
            // Clears rows, count and QR left from a previous visit before the controller replays
            // already received files.
            Cleanup();
            _leftForm = false;
            _transferTimedOut = false;
            // Call into Controller so we can get images we've already pulled down
            MyController.EnteringForm();

            // Item pulled down.. notify us so we can put it on the display
            MyController.FileXferDone += MyController_FileXferDone;
            // Subscriptions are added after EnteringForm, and each is removed in UnhookEvents so
            // that a later activation does not attach a second handler.
            MyController.FileXferError += MyController_FileXferError;
            MyController.WifiReconnect += MyController_WifiReconnect;
            _dialogFileLabel = _mediaSupport.GetTextString("FormWirelessInstructions.ReceivingFile");
            // Starts the received label at zero of zero until RefreshCountLabel runs.
            picsReceivedData.Text = _mediaSupport.GetTextStringSubst("Common.NofX", "0", "0");
            picsReceivedData.Update();
            // Built lazily from _url; it is null when the URL is blank or encoding failed, which
            // leaves the picture box empty.
            qrCode.Image = GetSpeLaunchQRCode();
            qrCode.Update();
            if (!string.IsNullOrWhiteSpace(_url))
            {
                instructionsURL.TextDatabaseKey = _mediaSupport.GetTextStringSubst("FormBrowserConnectTransferFiles.GoToURL", _url);
                instructionsURL.Update();
            }
            _popupdlgbusy = false;
            _workerThreadWantStop = false;
            // The reload and is-alive timers are one-shot. The reload runs once per activation,
            // and the is-alive check reschedules itself from CheckWebApiConnection.
            _aTimer = new System.Timers.Timer(400);
            _aTimer.Elapsed += OnTimedEvent;
            _aTimer.AutoReset = false;
            _aTimer.Enabled = true;
            _isAliveTimer = new System.Timers.Timer(500);
            _isAliveTimer.Elapsed += CheckConnectionEvent;
            _isAliveTimer.AutoReset = false;
            _isAliveTimer.Enabled = true;
        }

        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a timer thread. ReloadList only posts its body to the dispatcher, so the
            // list itself is built on the UI thread.
            _workerThread = WorkerThread(() => { ReloadList(); });
        }

        /// <summary>
        /// When the timer expires, wait for communication from Web API on IsAlive pipe.
        /// </summary>
        private void CheckConnectionEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // The pipe wait blocks, so it gets its own thread instead of holding a timer thread.
            _isAliveThread = IsAliveThread(() => { CheckWebApiConnection(); });
        }

        public void KioskViewRemoved()
        {
            UnhookEvents();
        }
        #endregion
        #region Private Members
        /// <summary>
        /// Thumbnail mode packs cells into rows of MaxThumbsPerLine. When the last row has room,
        /// its controls are copied, the row is removed, and it is re-added with the new cell. Frame
        /// numbers continue from the last cell: a last row holding frames 8 to 10 gives frame 11
        /// and a rebuilt row of four. A full row of seven makes the new cell start a fresh row.
        /// List mode adds one file-name row per non-empty path.
        /// </summary>
        private void AddToScroller(string newOne, bool jumpToBottom = true)
        {
            lock (_lockObj)
            {
                if (picsFileList_SmoothScrollBox == null)
                {
                    return;
                }
                int rowNum = picsFileList_SmoothScrollBox.NumberOfRows;
                List<Control> controls = picsFileList_SmoothScrollBox.GetControlsInRow(rowNum);
                int nextFrameNum = 1;
                if (controls != null && controls.Count > 0)
                {
                    InstructionsImageCellXL lastControl = controls[controls.Count - 1] as InstructionsImageCellXL;
                    if (lastControl != null)
                    {
                        // FrameNumber is always written by this method as a decimal integer, so
                        // parsing it back gives the sequence position.
                        nextFrameNum = int.Parse(lastControl.FrameNumber) + 1;
                    }
                }
                if (MyController.ThumbnailMode)
                {
                    InstructionsImageCellXL imageControl = new InstructionsImageCellXL();
                    imageControl.FrameNumber = $"{nextFrameNum}";
                    imageControl.Visible = true;
                    GenerateImage(imageControl, newOne);
                    ArrayList list = new ArrayList();
                    // A null controls list skips the copy and removal, so the new cell is added as
                    // its own row.
                    if (controls != null && controls.Count < MaxThumbsPerLine)
                    {
                        foreach (Control control in controls)
                        {
                            list.Add(control);
                        }
                        picsFileList_SmoothScrollBox.RemoveRow(picsFileList_SmoothScrollBox.NumberOfRows, false);
                    }
                    list.Add(imageControl);
                    picsFileList_SmoothScrollBox.AddControls(list);
                }
                else if (!string.IsNullOrEmpty(newOne))
                {
                    ArrayList list = new ArrayList();
                    TransparentLabel label = new TransparentLabel();
                    label.FontCategory = TextCategory.List;
                    label.Size = new Size(picsFileList_SmoothScrollBox.Width, 30);
                    label.Text = Path.GetFileName(newOne);
                    label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    label.TextColorKey = null;
                    label.Visible = true;
                    list.Add(label);
                    picsFileList_SmoothScrollBox.AddControls(list);
                }
                if (jumpToBottom)
                {
                    // ReloadList passes false so a bulk load does not scroll once per file.
                    picsFileList_SmoothScrollBox.ScrollUntilRowVisible(picsFileList_SmoothScrollBox.NumberOfRows);
                }
                picsFileList_SmoothScrollBox.Update();
            }
        }

        /// <summary>
        /// HEIC and HEIF files are queued to the render thread with the frame number in the
        /// submitter id, and OnHEICRenderDone fills the cell later. Other formats are decoded here
        /// from a read-only stream, rotated by EXIF, and assigned. On an exception the attempt is
        /// logged, and after a 100 ms sleep it tries again, up to RetryCount times. If every
        /// attempt fails, the cell keeps no image.
        /// </summary>
        private void GenerateImage(InstructionsImageCellXL control, string file)
        {
            for (int j = 1; j <= RetryCount; j++)
            {
                try
                {
                    if (file.ToLower().EndsWith(".heic") || file.ToLower().EndsWith(".heif"))
                    {
                        // spawn hevc decoder
                        using (FileImageSource source = new FileImageSource(file))
                        {
                            RenderRequest request = new RenderRequest($"BrowserConnectHEIC_Thumb{control.FrameNumber}", source, OnHEICRenderDone, 200);
                            request.InputRes = ImageSize.Original;
                            request.Priority = 25;
                            RenderThread.Queue.Add(request);
                        }
                        // Queuing counts as success; a later render failure is seen only in
                        // OnHEICRenderDone.
                        break;
                    }
                    else
                    {
                        // jpg, png, etc...
                        using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            using (System.Drawing.Image img = System.Drawing.Image.FromStream(fs))
                            {
                                ExifRotate(img);
                                control.DisplayedImage = img;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // unable to read file
                    _logger.LogWarn($"GenerateImage: problem generating Image from file:{file} retry:({j} of {RetryCount}) exception:{e.Message}");
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                // Reached after a successful decode, ending the retry loop.
                break;
            }
        }

        /// <summary>
        /// if this is image from cell phone - it may have an exif orientation tag set...
        /// if that is set, we need to rotate the pic appropriately before putting it into the control
        /// 
        /// exif orientation tag values:
        ///            1        2       3      4         5            6           7          8
        /// 
        /// 888888  888888      88  88      8888888888  88                  88  8888888888
        /// 88          88      88  88      88  88      88  88          88  88      88  88
        /// 8888      8888    8888  8888    88          8888888888  8888888888          88
        /// 88          88      88  88
        /// 88          88  888888  888888
        /// </summary>
        /// <param name="img"></param>
        private void ExifRotate(System.Drawing.Image img)
        {
            // Images without an orientation tag are left unchanged.
            if (!img.PropertyIdList.Contains(exifOrientationID))
                return;

            var prop = img.GetPropertyItem(exifOrientationID);
            int val = BitConverter.ToUInt16(prop.Value, 0);
            var rot = RotateFlipType.RotateNoneFlipNone;

            // The rotation is picked first, then FlipX is OR-ed in. RotateNoneFlipX is the flag
            // that turns each rotation into its flipped variant. For example, 5 gives
            // Rotate90FlipNone | RotateNoneFlipX = Rotate90FlipX, and 4 gives Rotate180FlipX.
            // Values 1 and unrecognized values leave rot at none, so no RotateFlip call is made.
            if (val == 3 || val == 4)
                rot = RotateFlipType.Rotate180FlipNone;
            else if (val == 5 || val == 6)
                rot = RotateFlipType.Rotate90FlipNone;
            else if (val == 7 || val == 8)
                rot = RotateFlipType.Rotate270FlipNone;

            if (val == 2 || val == 4 || val == 5 || val == 7)
                rot |= RotateFlipType.RotateNoneFlipX;

            if (rot != RotateFlipType.RotateNoneFlipNone)
                img.RotateFlip(rot);
        }

        /// <summary>
        /// Completion callback for the HEIC render requests queued by GenerateImage. It
        /// unsubscribes itself, then ignores results after leaving, non-DONE results, or a missing
        /// scroller.
        /// </summary>
        private void OnHEICRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (req == null)
                return;
            req.OnRenderDone -= OnHEICRenderDone;
            if (_leftForm || renderInfo.Status != RenderRequest.RenderState.DONE || picsFileList_SmoothScrollBox == null)
                return;

            // Trim removes any leading or trailing characters found in the prefix text, and none
            // of them are digits. So "BrowserConnectHEIC_Thumb12" leaves "12".
            string frameNum = req.SubmitterId.Trim("BrowserConnectHEIC_Thumb".ToArray());
            int idx = int.Parse(frameNum) - 1;
            // Frame numbers start at 1. Frame 12 gives idx 11, row 11 / 7 = 1 and column 11 - 7 =
            // 4.
            int row = idx / MaxThumbsPerLine;
            int col = idx - MaxThumbsPerLine * row;

            using (System.Drawing.Image img = renderInfo.RenderedImage)
            {
                try
                {
                    InstructionsImageCellXL instructionCell = picsFileList_SmoothScrollBox.GetControlsInRow(row).ElementAt(col) as InstructionsImageCellXL;
                    ExifRotate(img);
                    // The frame check makes sure the cell at that position is still the one the
                    // request was made for, since the list can be cleared and rebuilt meanwhile.
                    if (instructionCell.FrameNumber == frameNum)
                    {
                        instructionCell.DisplayedImage = img;
                    }
                    picsFileList_SmoothScrollBox.PauseLayoutRedrawing = true;
                }
                catch (Exception e)
                {
                    // A missing row or column, or a cell of another type, ends up here and is only
                    // logged.
                    _logger.LogErr("Exception caught while adding HEIC image to frame {0}: {1}", frameNum, e.Message);
                }
            }
        }

        private void RefreshActionButton()
        {
            // If all images are transfered and displayed Continue button is enabled.
            int count = MyController.FilesXferedList.Count;
            // Unlike KioskViewUpdateActionEnabled, this also enables Continue when the connection
            // is lost with at least one file (2 of 5 with _isAlive false) or after a transfer
            // timeout, even with nothing received.
            ActionEnabled = (count == _totCnt && _totCnt > 0) || (!_isAlive && count > 0) || _transferTimedOut;
            ConfigureContainerGuiElements();
        }

        private Velneto.PM.CommonForms.PleaseWaitDialogXL _pleaseWaitDialog;

        // the please-wait dialog over the smoke screen while many received files are added to the scroller
        private void ShowPleaseWaitDialog()
        {
            // Closing any earlier dialog first keeps at most one please-wait dialog open.
            ClosePleaseWaitDialog();
            _pleaseWaitDialog = new Velneto.PM.CommonForms.PleaseWaitDialogXL();
            _pleaseWaitDialog.Show(this);
        }

        private void ClosePleaseWaitDialog()
        {
            if (_pleaseWaitDialog != null)
            {
                _pleaseWaitDialog.Close();
                _pleaseWaitDialog.Dispose();
                _pleaseWaitDialog = null;
            }
        }

        private void RefreshCountLabel()
        {
            int count = MyController.FilesXferedList.Count;
            // With no known total, the received count becomes the total, so 4 files received
            // before any metadata show as 4 of 4 and satisfy the complete-count rule.
            if (count > 0 && _totCnt == 0)
            {
                _totCnt = count;
            }
            picsReceivedData.Text = _mediaSupport.GetTextStringSubst("Common.NofX", count.ToString(), _totCnt.ToString());
            picsReceivedData.Update();
        }
        #endregion

        #region Overridden KioskFormBase Methods

        /// <summary>
        /// Server wants us to leave the page.
        /// </summary>
        public virtual void LeavingForm()
        {
            UnhookEvents();
        }

        public override void HandlePrevious()
        {
            if (_popupdlgbusy)
                return;

            base.HandlePrevious();
        }

        /// <summary>
        /// Used to ask whether it is ok to leave the page when we were asked to move to a different page.
        /// </summary>
        /// <returns>True if ok to move to a new page.</returns>
        protected override bool VerifyPrevious()
        {
            // Once any file makes Continue available, going back asks for confirmation. Events are
            // unhooked only when leaving is confirmed.
            if (_popupdlgbusy)
                return false;

            bool verified = true;
            if (this.ActionEnabled)
            {
                verified = ShowDiscardChangesWarning();
            }

            if (verified)
            {
                UnhookEvents();
            }

            return verified;
        }

        protected bool ShowDiscardChangesWarning()
        {
            bool returnValue = false;

            var verifyDialog = new KioskMessageWindowXL();

            verifyDialog.LabelDatabaseKeys = "START_OVER_NO"
                                             + "," + "Common.Yes";
            verifyDialog.ButtonDatabaseKeys = "Dialog.Button.No"
                                              + "," + "Dialog.Button.Yes";
            verifyDialog.MessageDatabaseKey = "Setup.VerifyPrevious";
            verifyDialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            verifyDialog.ShowDialog();

            // Button index 1 is the second (Yes) button; any other outcome keeps the user on the
            // page.
            if (verifyDialog.ButtonPressed == 1)
                returnValue = true;

            return returnValue;
        }

        public override bool HandleStartOver()
        {
            if (_popupdlgbusy)
                return false;

            // Teardown happens only when the base class agreed to start over; otherwise the page
            // stays live.
            bool returnValue = base.HandleStartOver();
            if (returnValue)
            {
                UnhookEvents();
            }

            return returnValue;
        }

        public override void HandleTimeout()
        {
            if (_popupdlgbusy)
                return;

            base.HandleTimeout();
        }

        public override void HandleAction()
        {
            if (_popupdlgbusy)
                return;

            // Timers, threads and subscriptions are stopped before the base moves on, so no
            // callback runs against the next page.
            UnhookEvents();
            base.HandleAction();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Display an error message.
        /// </summary>
        /// <param name="fileName"></param>
        private void MyController_FileXferError(string fileName)
        {
            // Runs off the UI thread, so the flag change and button refresh are posted to the
            // dispatcher; with any file received, Continue becomes available.
            _logger.LogWarn("FileXferError problem with wifi disconnecting.");

            // Update the UI
            DispatcherInvoke(() =>
            {
                _isAlive = false;

                RefreshActionButton();
            });

        }

        /// <summary>
        /// The non-UI thread that wants to update our stuff comes here
        /// and we slap it up for display, especially since so often it
        /// is a 180 degree wrong the way cell phone pics are embedded.
        /// </summary>
        /// <param name="fileName">Name (as downloaded) of a file just xferred.</param>
        private void MyController_FileXferDone(string fileName)
        {
            // Runs off the UI thread. The total is updated here, and the display work is posted to
            // the dispatcher.
            _logger.LogInfo("FileXferDone file: " + fileName);
            // When a new file i sreceieved, get the metadata from the pipe
            if (_totCnt == 0 || MyController.FilesXferedList.Count == _totCnt + 1)
            {
                try
                {
                    using (NamedPipeClientStream sr2 = new NamedPipeClientStream(".", "BrowserConnectMetadata", PipeDirection.In))
                    {
                        // Waits up to 500 ms for the metadata pipe. Any failure is swallowed and
                        // leaves the total as it was.
                        sr2.Connect(500);
                        System.IO.StreamReader pipeMetadataReader = new System.IO.StreamReader(sr2, System.Text.Encoding.UTF8, true, 1024);
                        while (!pipeMetadataReader.EndOfStream)
                        {
                            string line = pipeMetadataReader.ReadLine();
                            int val;
                            // Non-numeric lines are skipped. The first integer sets an unknown
                            // total, and every later integer is added to it.
                            if (line != null && int.TryParse(line, out val))
                            {
                                if (_totCnt == 0)
                                {
                                    _totCnt = int.Parse(line);
                                }
                                else
                                {
                                    _totCnt += int.Parse(line);
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // Update the UI
            DispatcherInvoke(() =>
            {
                // Each received file counts as activity for the kiosk idle timeout.
                KioskIdleTimeout.Restart();

                if (!_leftForm)
                {
                    _popupdlgbusy = false;
                    AddToScroller(fileName);
                    RefreshCountLabel();
                    RefreshActionButton();

                    // When there are more files to transfer, keep timer going
                    if (!_transferTimedOut && MyController.FilesXferedList.Count > 0 && _totCnt > 0 && MyController.FilesXferedList.Count != _totCnt)
                    {
                        StartTransferTimer();
                    }
                    // When all the files are transfered, stop the timer
                    else if (MyController.FilesXferedList.Count == _totCnt)
                    {
                        StopTransferTimer();
                    }
                }
            });
        }

        /// <summary>
        /// Update the UI when the WiFi has returned to an alive state.
        /// </summary>
        private void MyController_WifiReconnect()
        {
            // Posted to the UI thread; it restores the connection flag and recomputes Continue.
            DispatcherInvoke(() =>
            {
                _isAlive = true;
                RefreshActionButton();

                // The timer is null only after DisposeConnectionCheck. In that case a new one is
                // created with a 5 s first delay to restart the check loop.
                if (_isAliveTimer == null)
                {
                    _isAliveTimer = new System.Timers.Timer(5000);
                    _isAliveTimer.Elapsed += CheckConnectionEvent;
                    _isAliveTimer.AutoReset = false;
                    _isAliveTimer.Enabled = true;
                }
            });
        }

        private void ReloadList()
        {
            DispatcherInvoke(() =>
            {
                try
                {
                    bool showSmokeScreen = false;
                    Form smokeForm = new Form();
                    // Works on a copy so that files the controller adds during the loop do not
                    // disturb the enumeration.
                    List<string> fileList = new List<string>(MyController.FilesXferedList);

                    // With more than one file, a translucent overlay and a please-wait dialog
                    // cover the page while rows are added.
                    if (fileList.Count > 1)
                    {
                        showSmokeScreen = true;
                        smokeForm = SetSmokeProperties(smokeForm);
                        smokeForm.Show();
                        ShowPleaseWaitDialog();
                    }

                    RefreshCountLabel();
                    RefreshActionButton();

                    foreach (string fileName in fileList)
                    {
                        if (_workerThreadWantStop)
                        {
                            break;
                        }
                        // Scrolling is suppressed for each file during the bulk load.
                        AddToScroller(fileName, false);
                    }

                    _workerThreadWantStop = false;

                    if (showSmokeScreen)
                    {
                        smokeForm.SendToBack();
                        smokeForm.Dispose();
                        ClosePleaseWaitDialog();
                    }
                }
                catch (ThreadAbortException)
                {
                }
            });
        }

        /// <summary>
        /// _leftForm is set first so that work already posted and pending HEIC renders become
        /// no-ops. The list is then cleared, the controller events are dropped, the controller is
        /// told, and the worker, is-alive, transfer and reload timers and threads are stopped.
        /// </summary>
        private void UnhookEvents()
        {
            _leftForm = true;
            Cleanup();
            MyController.FileXferDone -= MyController_FileXferDone;
            MyController.FileXferError -= MyController_FileXferError;
            MyController.WifiReconnect -= MyController_WifiReconnect;
            MyController.LeavingForm();

            if (_workerThread != null && _workerThread.IsAlive)
            {
                _workerThreadWantStop = true;
                _workerThread.Abort();
            }

            DisposeConnectionCheck();
            StopTransferTimer();
            DisposeReloadTimer();
        }

        /// <summary>
        /// Clean up member objects to free resources.
        /// </summary>
        private void DisposeReloadTimer()
        {
            // Dispose of timer.
            if (_aTimer != null)
            {
                _aTimer.Elapsed -= OnTimedEvent;
                _aTimer.Enabled = false;
                _aTimer.Dispose();
                _aTimer = null;
            }

        }

        /// <summary>
        /// Stop timer and pipe streams before leaving form.
        /// </summary>
        private void DisposeConnectionCheck()
        {
            // Dispose of timer.
            if (_isAliveTimer != null)
            {
                // Nulling the timer also stops CheckWebApiConnection from rescheduling itself and
                // lets MyController_WifiReconnect know it must create a new one.
                _isAliveTimer.Stop();
                _isAliveTimer.Elapsed -= CheckConnectionEvent;
                _isAliveTimer.Dispose();
                _isAliveTimer = null;
            }
            // Stop IsAlive Thread
            if (_isAliveThread != null && _isAliveThread.IsAlive)
            {
                _isAliveThread.Abort();
            }
        }

        /// <summary>
        /// Cleanup and clear everything for redisplay
        /// </summary>
        private void Cleanup()
        {
            try
            {
                // Redrawing is unpaused before rows are removed, since OnHEICRenderDone may have
                // paused it. Exceptions are swallowed so teardown always continues.
                picsFileList_SmoothScrollBox.PauseLayoutRedrawing = false;
                picsFileList_SmoothScrollBox.RemoveAllRows(true);
                picsReceivedData.Text = "";
                qrCode.Image = null;
                _speLaunchQRCode?.Dispose();
                _speLaunchQRCode = null;
                _totCnt = 0;
            }
            catch { }
        }

        private void DispatcherInvoke(Action action)
        {
            if (action != null)
            {
                // Queues the action asynchronously on the captured dispatcher; the caller does not
                // wait, and a null action is ignored.
                _myDispatcher.BeginInvoke(action);
            };
        }

        private Thread WorkerThread(Action action)
        {
            // A plain Thread is a foreground thread unless IsBackground is set.
            Thread t = new Thread(() => { action(); });

            t.Start();
            return t;
        }

        private Thread IsAliveThread(Action action)
        {
            Thread t = new Thread(() => { action(); });

            t.Start();
            return t;
        }


        /// <summary>
        /// Creates an aditional thread to block on the IsAlive message queue .  If the message queue is not present, timeout and reset is prompted
        /// </summary>
        private void CheckWebApiConnection()
        {
            try
            {
                _logger.LogInfo("FormBrowserConnectTransferFiles is attempting to connect to Web API.");

                // Armed before the blocking wait, so that after 15 s a throwaway client connects
                // and the wait returns.
                StartPipeConnectionTimer();

                // Single-instance message-mode server. A connecting client receives the UTF-8
                // bytes of "true", and a successful exchange marks the connection alive.
                using (NamedPipeServerStream sr = new NamedPipeServerStream("BrowserConnectIsAlive", PipeDirection.InOut, 1, PipeTransmissionMode.Message))
                {
                    // Wait for connection for up to 15 seconds. Block thread until it returns.
                    sr.WaitForConnection();

                    StopPipeConnectionTimer();

                    _logger.LogInfo("FormBrowserConnectTransferFiles IsAlive thread sending true.");
                    byte[] isAlive = Encoding.UTF8.GetBytes("true");
                    sr.Write(isAlive, 0, isAlive.Length);

                    _isAlive = true;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception thrown in FormBrowserConnectTransferFiles while checking Web API connection: " + e.ToString());
                // Any pipe failure, including an abort of this thread, marks the connection as
                // lost.
                _isAlive = false;
            }

            if (_isAliveTimer != null)
            {
                // After the 500 ms first run, checks are spaced 50 ms apart, for as long as the
                // timer has not been disposed.
                if (_isAliveTimer.Interval != 50)
                {
                    _isAliveTimer.Interval = 50;
                }
                _isAliveTimer.Start();
            }
        }

        private void StartPipeConnectionTimer()
        {
            // If this is the first time this has been called, we must create the timer and event handler.
            if (_pipeConnectionTimer == null)
            {
                _pipeConnectionTimer = new System.Timers.Timer();
                _pipeConnectionTimer.Elapsed += new System.Timers.ElapsedEventHandler(PipeConnectionTimerTick);
            }

            // Stopping before setting the interval restarts the full 15 s countdown on each call.
            _pipeConnectionTimer.Stop();

            _pipeConnectionTimer.Interval = 15000;
            _pipeConnectionTimer.Start();
        }

        private void StopPipeConnectionTimer()
        {
            try
            {
                if (_pipeConnectionTimer != null)
                {
                    _pipeConnectionTimer.Elapsed -= PipeConnectionTimerTick;
                    _pipeConnectionTimer.Stop();
                    _pipeConnectionTimer.Dispose();
                    _pipeConnectionTimer = null;
                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Exception occurred in FormBrowserConnectTransferFiles.StopPipeConnectionTimer() : {0}.", ex.Message);
            }
        }

        /// <summary>
        /// The brief client connection, with a 100 ms limit and errors ignored, is enough to
        /// release the server wait. The timer is then disposed, so the next check creates a fresh
        /// one.
        /// </summary>
        private void PipeConnectionTimerTick(object sender, EventArgs e)
        {
            using (NamedPipeClientStream s = new NamedPipeClientStream("BrowserConnectIsAlive"))
            {
                try
                {
                    s.Connect(100);
                    // We just need to open a connection with the NamedPipeServerStream in CheckConnection to release
                    // if we are running in the non-Web WifiTile mode.
                }
                catch { }
            }
            StopPipeConnectionTimer();
        }

        public Bitmap GetSpeLaunchQRCode()
        {
            // The bitmap is built once per activation. A blank URL or an encoder exception leaves
            // it null.
            if (_speLaunchQRCode == null && !string.IsNullOrWhiteSpace(_url))
            {
                try
                {
                    var encoder = new QRCodeEncoder();
                    encoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                    encoder.QRCodeScale = 12;
                    encoder.QRCodeVersion = 0; //0 is best
                    encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                    // The encoded image is rescaled to 200x200 to match the qrCode picture box.
                    _speLaunchQRCode = new Bitmap(encoder.Encode(_url), new Size(200, 200));
                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception while creating SpeLaunchQRCode " + e.ToString());
                }
            }
            return _speLaunchQRCode;
        }

        private void StartTransferTimer()
        {
            // If this is the first time this has been called, we must create the timer and event handler.
            if (_transferTimer == null)
            {
                _transferTimer = new System.Timers.Timer();
                _transferTimer.Elapsed += new System.Timers.ElapsedEventHandler(TransferTimerTick);
                _transferTimer.AutoReset = false;
            }

            // Each call restarts a full 30 s countdown, so the timeout measures the gap since the
            // last received file; AutoReset is off, so it fires once.
            _transferTimer.Stop();

            _transferTimer.Interval = 30000;
            _transferTimer.Start();
        }

        private void StopTransferTimer()
        {
            try
            {
                if (_transferTimer != null)
                {
                    _transferTimer.Elapsed -= TransferTimerTick;
                    _transferTimer.Stop();
                    _transferTimer.Dispose();
                    _transferTimer = null;
                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Exception occurred in FormBrowserConnectTransferFiles.StopTransferTimer() : {0}.", ex.Message);
            }
        }

        private void TransferTimerTick(object sender, EventArgs e)
        {
            // The flag is set on the timer thread before the UI work is posted, so a file arriving
            // meanwhile will not restart the timer.
            _transferTimedOut = true;
            StopTransferTimer();

            DispatcherInvoke(() =>
            {
                RefreshActionButton();

                // Pressing OK continues exactly as if Continue had been pressed.
                if (ShowTransferTimeoutDialog())
                {
                    HandleAction();
                }
            });
        }

        private bool ShowTransferTimeoutDialog()
        {
            // List mode adds a "_doc" suffix to the message key; the message is filled in with the
            // received count.
            string fileText = MyController.ThumbnailMode ? "" : "_doc";
            var TransferTimeoutWindow = new KioskMessageWindowXL();
            TransferTimeoutWindow.LabelDatabaseKeys = "Common.Cancel" + "," + "Common.OK";
            TransferTimeoutWindow.ButtonDatabaseKeys = "Dialog.Button.No" + "," + "Dialog.Button.Yes";
            TransferTimeoutWindow.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst($"FormBrowserConnectTransferFiles.TransferTimeout{fileText}", MyController.FilesXferedList.Count.ToString());
            TransferTimeoutWindow.BackgroundDatabaseKey = "Dialog.Background.Question";
            // After 30 s without input, button 0 (Cancel) is chosen, which returns false and keeps
            // the page.
            TransferTimeoutWindow.AutoDismissSeconds = 30;
            TransferTimeoutWindow.AutoDismissButtonIndex = 0;
            TransferTimeoutWindow.ShowDialog();

            return TransferTimeoutWindow.ButtonPressed == 1;
        }

        /// <summary>
        /// Borderless 1920x1080 dark grey window at 50 % opacity, shown behind the please-wait
        /// dialog during a bulk reload.
        /// </summary>
        private Form SetSmokeProperties(Form smoke)
        {
            smoke.AutoScaleMode = AutoScaleMode.None;
            smoke.BackColor = Color.FromArgb(64, 64, 64);
            smoke.ClientSize = new Size(1920, 1080);
            smoke.FormBorderStyle = FormBorderStyle.None;
            smoke.MaximizeBox = false;
            smoke.MinimizeBox = false;
            smoke.Name = "SmokeBackground";
            smoke.Opacity = 0.5;
            smoke.ShowIcon = false;
            smoke.ShowInTaskbar = false;
            smoke.StartPosition = FormStartPosition.CenterScreen;
            smoke.Text = "SmokeBackground";
            Velneto.RetailPlatform.Gui.WinForm.ScreenPositionHelper.ReallyCenterToScreen(smoke);
            return smoke;
        }
        #endregion
        #region ControllerInterface

        /// <summary>
        /// Contract the controller must implement for this page. It supplies the received-file list
        /// and mode, and raises the transfer, error and reconnect notifications that the page
        /// subscribes to on activation.
        /// </summary>
        public interface IController
        {
            // View demands on Controller
            void EnteringForm();
            void LeavingForm();

            /// <summary>
            /// Its count is compared against the expected total in every Continue decision, and
            /// ReloadList copies it before iterating.
            /// </summary>
            List<string> FilesXferedList { get; }

            // Controller Notifications to View
            event filexfer_Complete_Handler FileXferDone;
            event filexfer_Err_Handler FileXferError;
            event filexfer_Wifi_Reconnect_Handler WifiReconnect;
            /// <summary>
            /// True selects thumbnail cells and the thumbnail timeout message; false selects
            /// file-name rows and the "_doc" message.
            /// </summary>
            bool ThumbnailMode { get; }
        }
        #endregion
    }
}
