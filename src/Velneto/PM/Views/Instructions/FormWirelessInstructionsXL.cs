/*
 * Shows a three-step kiosk instruction screen for receiving files over a wireless or Bluetooth
 * transfer, and lists each received file in a smooth scroll box, either as rows of thumbnails or
 * as file-name rows. KioskViewActivated subscribes to the controller's incoming, received, error
 * and file-done events, and to the pairing events when the controller is a
 * FormBlueToothTransferFilesController. It then calls EnteringForm, adds an animation control
 * chosen by the navigator's "CustomControl" attribute, and replays the controller's
 * FilesXferedList. Controller events can arrive off the UI thread, so the handlers go through
 * Invoke, BeginInvoke, the captured Dispatcher or UIPManager's invoke control before they touch
 * controls. While a progress dialog is shown, _popupdlgbusy blocks Previous, Start Over, timeout
 * and Continue, and leaving the form goes through UnhookEvents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Kiosk view whose transfer state, counts and file list all come from the controller behind
    /// IController. In debug mode with no controller, a DummyController stands in.
    /// </summary>
    public class FormBlueToothTransferFiles : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskActionSettings2
    {
        #region Controller Interface

        private delegate void RefreshActionHandler();

		/// <summary>
		/// Signature of FileXferDone. It receives the path of a completed file, which AddToScroller
		/// loads as an image in thumbnail mode and shows only by file name otherwise.
		/// </summary>
		public delegate void filexfer_Done_Handler(string fileName);
        /// <summary>
        /// Contract between the form and its controller. The form brackets its lifetime with
        /// EnteringForm and LeavingForm, forwards navigation presses, reads the transfer state and
        /// subscribes to the four transfer events declared here.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called after form is activated.
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// Call before form is deactivated.
            /// </summary>
            void LeavingForm();

            /// <summary>
            /// Called when Previous is pressed.
            /// </summary>
            void PreviousButtonClicked();

            /// <summary>
            /// Message to show on form about printer, either no printer connected or printer name
            /// </summary>
            string PrinterNameMessage { get; }

            /// <summary>
            /// form in use
            /// </summary>
            bool FormActive { get; set; }
            /// <summary>
            /// Text key shown in the alert that image_Error opens.
            /// </summary>
            string DialogMessageKey { get; }

            /// <summary>
            /// Read on activation to compute mImagePage, and in HandlePrevious and HandleAction to
            /// decide whether received data is at stake.
            /// </summary>
            int NumberOfImages { get; }

            /// <summary>
            /// Raised with an object name and byte progress; it drives the progress dialog and the
            /// busy flag in image_Incoming.
            /// </summary>
            event image_IncomingHandler ImageIncoming;
            event image_ReceivedHandler ImageReceived;
            event image_ErrorHandler ImageError;
            /// <summary>
            /// Raised once per completed file; the form appends the file to the list, refreshes the
            /// counter and re-evaluates the action button.
            /// </summary>
            event filexfer_Done_Handler FileXferDone;

            /// <summary>
            /// Compared with "Bluetooth" in HandlePrevious to decide whether going back needs
            /// confirmation.
            /// </summary>
            string GetCurrentInputSource();


            /// <summary>
            /// Called when StartOver is pressed
            /// </summary>
            void StartOverButtonClicked();

            /// <summary>
            /// Called when start order batch
            /// </summary>
            bool UseBatchMode();

			/// <summary>
			/// True renders received files as thumbnail cells. False renders file-name rows and
			/// makes KioskViewActivated switch the step and list text keys to document wording.
			/// </summary>
			bool ThumbnailMode { get; }

            /// <summary>
            /// Paths received so far. Its count feeds the counter label and ActionEnabled, and
            /// ReloadList replays it into the scroll box.
            /// </summary>
            List<string> FilesXferedList { get; }
        }

        /// <summary>
        /// Optional extension of the contract; MyController2 yields null for controllers that
        /// implement only IController.
        /// </summary>
        public interface IController2 : IController
        {
            /// <summary>
            /// True selects the document wording for the Bluetooth label of the wireless animation.
            /// </summary>
            bool DocumentForm();
        }
		#endregion // Controller Interface

		#region Client Controller Constructor/Destructor

		/// <summary>
		/// Builds the designer layout, then lets the navigator attributes Step1Label, FileListLabel
		/// and FilesReceivedLabel replace the designer text keys. A missing or empty attribute
		/// keeps the designer key.
		/// </summary>
		public FormBlueToothTransferFiles( ViewSettings settings )
            : base( settings )
		{
            _fileTransferProgressTemplateText = "";
            _commonNoOfXText = "";
            // Holds five slots; only its Length is read, as the page size when mImagePage is
            // computed.
            _imageCells = new InstructionsImageCellXL[5];

            mViewSettings = settings;
			InitializeComponent();
            // Captures the dispatcher of the constructing thread. DispatcherInvoke posts all list
            // and counter updates to it, so the form must be constructed on its UI thread.
            _myDispatcher = Dispatcher.CurrentDispatcher;
            _logger = new LoggingHelper("FormBlueToothTransferFiles");
            string s = settings.Navigator.GetAttribute("Step1Label", "");
            if (!String.IsNullOrEmpty(s))
            {
                step1Label.TextDatabaseKey = s;
            }
            s = settings.Navigator.GetAttribute("FileListLabel", "");
            if (!String.IsNullOrEmpty(s))
            {
                docsFileListLable.TextDatabaseKey = s;
            }
            s = settings.Navigator.GetAttribute("FilesReceivedLabel", "");
            if (!String.IsNullOrEmpty(s))
            {
                docsReceivedLabel.TextDatabaseKey = s;
            }
        }
        #endregion // Client Controller Constructor/Destructor

        #region WinForms Designer Generated Code

        /// <summary>
        /// Lays out a 1920x1080 client area: for each of three steps a numbered badge, a title
        /// label and a picture, plus a note label, the received-count labels and the file-list
        /// scroll box. Each SetChildIndex to 0 brings a control to the front, so the last one
        /// called ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.step1Label = new TransparentLabel();
            this.step2Label = new TransparentLabel();
            this.step1ImageBox = new ImageBox();
            this.step2ImageBox = new ImageBox();
            this.step3ImageBox = new ImageBox();
            this.step3Label = new TransparentLabel();
            this.docsFileListLable = new TransparentLabel();
            this.docsReceivedLabel = new TransparentLabel();
            this.docsReceivedData = new TransparentLabel();
            this.docsFileList_SmoothScrollBox = new SmoothScrollBox();
            this.step1_LabelText = new TransparentLabel();
            this.step1_ImageBox = new ImageBox();
            this.step2_LabelText = new TransparentLabel();
            this.step2_ImageBox = new ImageBox();
            this.step3_LabelText = new TransparentLabel();
            this.step3_ImageBox = new ImageBox();
            this.helpLabelText = new TransparentLabel();
            this.SuspendLayout();
            //
            // step1Label
            //
            this.step1Label.DatabaseKey = "FormBlueToothTransferFiles.Step1";
            this.step1Label.Font = new Font("Verdana", 22.5F);
            this.step1Label.FontCategory = TextCategory.FormTitle;
            this.step1Label.ForeColor = Color.WhiteSmoke;
            this.step1Label.IdentifierForControl = null;
            this.step1Label.Location = new Point(123, 161);
            this.step1Label.Name = "step1Label";
            this.step1Label.Size = new Size(340, 100);
            this.step1Label.StaticContentControl = true;
            this.step1Label.TabIndex = 33;
            this.step1Label.Text = "label";
            this.step1Label.TextAlignLocked = false;
            this.step1Label.TextColorKey = "Dialog.TitleText";
            this.step1Label.TextDatabaseKey = "FormBlueToothTransferFiles.Step1";
            this.step1Label.TextFontCategory = TextCategory.FormTitle;
            this.step1Label.TextMargin = 0;
            this.step1Label.TextOpacity = 255;
            this.step1Label.TextTrimming = StringTrimming.Word;
            this.step1Label.TextUseParentText = true;
            this.step1Label.Trimming = StringTrimming.Word;
            //
            // step2Label
            //
            this.step2Label.DatabaseKey = "FormBlueToothTransferFiles.Step2";
            this.step2Label.Font = new Font("Verdana", 22.5F);
            this.step2Label.FontCategory = TextCategory.FormTitle;
            this.step2Label.ForeColor = Color.WhiteSmoke;
            this.step2Label.IdentifierForControl = null;
            this.step2Label.Location = new Point(656, 161);
            this.step2Label.Name = "step2Label";
            this.step2Label.Size = new Size(340, 100);
            this.step2Label.StaticContentControl = true;
            this.step2Label.TabIndex = 34;
            this.step2Label.Text = "label";
            this.step2Label.TextAlignLocked = false;
            this.step2Label.TextColorKey = "Dialog.TitleText";
            this.step2Label.TextDatabaseKey = "FormBlueToothTransferFiles.Step2";
            this.step2Label.TextFontCategory = TextCategory.FormTitle;
            this.step2Label.TextMargin = 0;
            this.step2Label.TextOpacity = 255;
            this.step2Label.TextTrimming = StringTrimming.Word;
            this.step2Label.TextUseParentText = true;
            this.step2Label.Trimming = StringTrimming.Word;
            //
            // step1ImageBox
            //
            this.step1ImageBox.DatabaseKey = "FormBlueToothTransferFiles.Step1";
            this.step1ImageBox.IdentifierForControl = null;
            this.step1ImageBox.ImageFilePath = null;
            this.step1ImageBox.Location = new Point(75, 278);
            this.step1ImageBox.Name = "step1ImageBox";
            this.step1ImageBox.Size = new Size(375, 244);
            this.step1ImageBox.StaticContentControl = false;
            this.step1ImageBox.TabIndex = 56;
            //
            // step2ImageBox
            //
            this.step2ImageBox.DatabaseKey = "FormBlueToothTransferFiles.Step2";
            this.step2ImageBox.IdentifierForControl = null;
            this.step2ImageBox.ImageFilePath = null;
            this.step2ImageBox.Location = new Point(575, 278);
            this.step2ImageBox.Name = "step2ImageBox";
            this.step2ImageBox.Size = new Size(375, 244);
            this.step2ImageBox.StaticContentControl = false;
            this.step2ImageBox.TabIndex = 57;
            //
            // step3ImageBox
            //
            this.step3ImageBox.DatabaseKey = "FormBlueToothTransferFiles.Step3";
            this.step3ImageBox.IdentifierForControl = null;
            this.step3ImageBox.ImageFilePath = null;
            this.step3ImageBox.Location = new Point(1075, 278);
            this.step3ImageBox.Name = "step3ImageBox";
            this.step3ImageBox.Size = new Size(375, 244);
            this.step3ImageBox.StaticContentControl = false;
            this.step3ImageBox.TabIndex = 59;
            //
            // step3Label
            //
            this.step3Label.DatabaseKey = "FormBlueToothTransferFiles.Step3";
            this.step3Label.Font = new Font("Verdana", 22.5F);
            this.step3Label.FontCategory = TextCategory.FormTitle;
            this.step3Label.ForeColor = Color.WhiteSmoke;
            this.step3Label.IdentifierForControl = null;
            this.step3Label.Location = new Point(1153, 161);
            this.step3Label.Name = "step3Label";
            this.step3Label.Size = new Size(340, 100);
            this.step3Label.StaticContentControl = true;
            this.step3Label.TabIndex = 58;
            this.step3Label.Text = "label";
            this.step3Label.TextAlignLocked = false;
            this.step3Label.TextColorKey = "Dialog.TitleText";
            this.step3Label.TextDatabaseKey = "FormBlueToothTransferFiles.Step3";
            this.step3Label.TextFontCategory = TextCategory.FormTitle;
            this.step3Label.TextMargin = 0;
            this.step3Label.TextOpacity = 255;
            this.step3Label.TextTrimming = StringTrimming.Word;
            this.step3Label.TextUseParentText = true;
            this.step3Label.Trimming = StringTrimming.Word;
            //
            // docsFileListLable
            //
            this.docsFileListLable.DatabaseKey = "FormBlueToothTransferFiles.FileListHeader";
            this.docsFileListLable.Font = new Font("Verdana", 22.5F);
            this.docsFileListLable.FontCategory = TextCategory.FormSubtitle;
            this.docsFileListLable.ForeColor = Color.WhiteSmoke;
            this.docsFileListLable.IdentifierForControl = null;
            this.docsFileListLable.Location = new Point(60, 560);
            this.docsFileListLable.Name = "docsFileListLable";
            this.docsFileListLable.Size = new Size(952, 70);
            this.docsFileListLable.StaticContentControl = true;
            this.docsFileListLable.TabIndex = 60;
            this.docsFileListLable.Text = "label";
            this.docsFileListLable.TextAlign = ContentAlignment.BottomLeft;
            this.docsFileListLable.TextAlignLocked = false;
            this.docsFileListLable.TextColorKey = "Dialog.TitleText";
            this.docsFileListLable.TextDatabaseKey = "FormBlueToothTransferFiles.FileListHeader";
            this.docsFileListLable.TextFontCategory = TextCategory.FormSubtitle;
            this.docsFileListLable.TextMargin = 0;
            this.docsFileListLable.TextOpacity = 255;
            this.docsFileListLable.TextTrimming = StringTrimming.Word;
            this.docsFileListLable.TextUseParentText = true;
            this.docsFileListLable.Trimming = StringTrimming.Word;
            //
            // docsReceivedLabel
            //
            this.docsReceivedLabel.DatabaseKey = "FormPrintScannerInstructions.DocumentsReceived";
            this.docsReceivedLabel.Font = new Font("Verdana", 22.5F);
            this.docsReceivedLabel.FontCategory = TextCategory.CounterText;
            this.docsReceivedLabel.ForeColor = Color.WhiteSmoke;
            this.docsReceivedLabel.IdentifierForControl = null;
            this.docsReceivedLabel.Location = new Point(1039, 561);
            this.docsReceivedLabel.Name = "docsReceivedLabel";
            this.docsReceivedLabel.Size = new Size(372, 70);
            this.docsReceivedLabel.StaticContentControl = true;
            this.docsReceivedLabel.TabIndex = 61;
            this.docsReceivedLabel.Text = "label";
            this.docsReceivedLabel.TextAlign = ContentAlignment.BottomRight;
            this.docsReceivedLabel.TextAlignLocked = false;
            this.docsReceivedLabel.TextColorKey = "Dialog.TitleText";
            this.docsReceivedLabel.TextDatabaseKey = "FormPrintScannerInstructions.DocumentsReceived";
            this.docsReceivedLabel.TextFontCategory = TextCategory.CounterText;
            this.docsReceivedLabel.TextMargin = 0;
            this.docsReceivedLabel.TextOpacity = 255;
            this.docsReceivedLabel.TextTrimming = StringTrimming.Word;
            this.docsReceivedLabel.TextUseParentText = true;
            this.docsReceivedLabel.Trimming = StringTrimming.Word;
            //
            // docsReceivedData
            //
            this.docsReceivedData.DatabaseKey = "";
            this.docsReceivedData.Font = new Font("Verdana", 22.5F);
            this.docsReceivedData.FontCategory = TextCategory.CounterText2;
            this.docsReceivedData.ForeColor = Color.WhiteSmoke;
            this.docsReceivedData.IdentifierForControl = null;
            this.docsReceivedData.Location = new Point(1431, 561);
            this.docsReceivedData.Name = "docsReceivedData";
            this.docsReceivedData.Size = new Size(111, 70);
            this.docsReceivedData.StaticContentControl = true;
            this.docsReceivedData.TabIndex = 62;
            this.docsReceivedData.Text = "0";
            this.docsReceivedData.TextAlign = ContentAlignment.BottomLeft;
            this.docsReceivedData.TextAlignLocked = false;
            this.docsReceivedData.TextColorKey = "Dialog.TitleText";
            this.docsReceivedData.TextDatabaseKey = "";
            this.docsReceivedData.TextFontCategory = TextCategory.CounterText2;
            this.docsReceivedData.TextMargin = 0;
            this.docsReceivedData.TextOpacity = 255;
            this.docsReceivedData.TextTrimming = StringTrimming.Word;
            this.docsReceivedData.TextUseParentText = true;
            this.docsReceivedData.Trimming = StringTrimming.Word;
            //
            // docsFileList_SmoothScrollBox
            //
            this.docsFileList_SmoothScrollBox.UseDeselection = true;
            this.docsFileList_SmoothScrollBox.UseScrollWrap = false;
            this.docsFileList_SmoothScrollBox.UseSlideScrolling = false;
            this.docsFileList_SmoothScrollBox.BackColor = Color.Black;
            this.docsFileList_SmoothScrollBox.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.docsFileList_SmoothScrollBox.BorderBetweenRows = 2;
            this.docsFileList_SmoothScrollBox.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.docsFileList_SmoothScrollBox.HideControlsIfNoScrolling = false;
            this.docsFileList_SmoothScrollBox.HideScrollBar = false;
            this.docsFileList_SmoothScrollBox.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.docsFileList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.docsFileList_SmoothScrollBox.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.docsFileList_SmoothScrollBox.ImageKeyScrollBar = "FormManifestAlert.ScrollBarVert";
            this.docsFileList_SmoothScrollBox.ImageKeyScrollKnob = "FormManifestAlertTrackBar.VerticalKnob";
            this.docsFileList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.docsFileList_SmoothScrollBox.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.docsFileList_SmoothScrollBox.Location = new Point(60, 634);
            this.docsFileList_SmoothScrollBox.Name = "docsFileList_SmoothScrollBox";
            this.docsFileList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this.docsFileList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this.docsFileList_SmoothScrollBox.ScrollingAppearance = ScrollBarType.NoScrolling;
            this.docsFileList_SmoothScrollBox.ImageKeyScrollBar = "FormManifestAlert.ScrollBarVert";
            this.docsFileList_SmoothScrollBox.ScrollingAmount = 1;
            this.docsFileList_SmoothScrollBox.ScrollingAppearance = ScrollBarType.NoScrolling;
            this.docsFileList_SmoothScrollBox.ScrollingDirection = ScrollDirection.Forward;
            this.docsFileList_SmoothScrollBox.ScrollingSpeed = 0;
            this.docsFileList_SmoothScrollBox.ScrollingSteps = 5;
            this.docsFileList_SmoothScrollBox.ImageKeyScrollKnob = "FormManifestAlertTrackBar.VerticalKnob";
            this.docsFileList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this.docsFileList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this.docsFileList_SmoothScrollBox.UseSelectedRow = false;
            this.docsFileList_SmoothScrollBox.Size = new Size(1400, 412);
            this.docsFileList_SmoothScrollBox.TabIndex = 63;
            this.docsFileList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            this.docsFileList_SmoothScrollBox.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.docsFileList_SmoothScrollBox.UseDeselection = true;
            this.docsFileList_SmoothScrollBox.UseDividers = false;
            this.docsFileList_SmoothScrollBox.UseScrollWrap = false;
            this.docsFileList_SmoothScrollBox.UseSelectedRow = false;
            this.docsFileList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this.docsFileList_SmoothScrollBox.UseSlideScrolling = false;
            this.docsFileList_SmoothScrollBox.UseSnapToGrid = true;
            this.docsFileList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            this.docsFileList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            //
            // step1_LabelText
            //
            this.step1_LabelText.DatabaseKey = "";
            this.step1_LabelText.Font = new Font("Arial", 20.25F, ((FontStyle)(FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            this.step1_LabelText.FontCategory = TextCategory.CounterText;
            this.step1_LabelText.ForeColor = Color.White;
            this.step1_LabelText.IdentifierForControl = null;
            this.step1_LabelText.ImageAlign = ContentAlignment.MiddleLeft;
            this.step1_LabelText.Location = new Point(50, 161);
            this.step1_LabelText.Name = "step1_LabelText";
            this.step1_LabelText.Size = new Size(49, 30);
            this.step1_LabelText.StaticContentControl = true;
            this.step1_LabelText.TabIndex = 79;
            this.step1_LabelText.Text = "1.";
            this.step1_LabelText.TextAlign = ContentAlignment.TopCenter;
            this.step1_LabelText.TextAlignLocked = false;
            this.step1_LabelText.TextColorKey = "Common.White";
            this.step1_LabelText.TextDatabaseKey = "";
            this.step1_LabelText.TextFontCategory = TextCategory.CounterText;
            this.step1_LabelText.TextMargin = 0;
            this.step1_LabelText.TextOpacity = 255;
            this.step1_LabelText.TextTrimming = StringTrimming.Word;
            this.step1_LabelText.TextUseParentText = true;
            this.step1_LabelText.Trimming = StringTrimming.Word;
            //
            // step1_ImageBox
            //
            this.step1_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step1_ImageBox.IdentifierForControl = null;
            this.step1_ImageBox.ImageFilePath = null;
            this.step1_ImageBox.Location = new Point(22, 126);
            this.step1_ImageBox.Name = "step1_ImageBox";
            this.step1_ImageBox.Size = new Size(100, 100);
            this.step1_ImageBox.StaticContentControl = false;
            this.step1_ImageBox.TabIndex = 78;
            //
            // step2_LabelText
            //
            this.step2_LabelText.DatabaseKey = "";
            this.step2_LabelText.Font = new Font("Arial", 20.25F, ((FontStyle)(FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            this.step2_LabelText.FontCategory = TextCategory.CounterText;
            this.step2_LabelText.ForeColor = Color.White;
            this.step2_LabelText.IdentifierForControl = null;
            this.step2_LabelText.ImageAlign = ContentAlignment.MiddleLeft;
            this.step2_LabelText.Location = new Point(578, 161);
            this.step2_LabelText.Name = "step2_LabelText";
            this.step2_LabelText.Size = new Size(49, 30);
            this.step2_LabelText.StaticContentControl = true;
            this.step2_LabelText.TabIndex = 81;
            this.step2_LabelText.Text = "2.";
            this.step2_LabelText.TextAlign = ContentAlignment.TopCenter;
            this.step2_LabelText.TextAlignLocked = false;
            this.step2_LabelText.TextColorKey = "Common.White";
            this.step2_LabelText.TextDatabaseKey = "";
            this.step2_LabelText.TextFontCategory = TextCategory.CounterText;
            this.step2_LabelText.TextMargin = 0;
            this.step2_LabelText.TextOpacity = 255;
            this.step2_LabelText.TextTrimming = StringTrimming.Word;
            this.step2_LabelText.TextUseParentText = true;
            this.step2_LabelText.Trimming = StringTrimming.Word;
            //
            // step2_ImageBox
            //
            this.step2_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step2_ImageBox.IdentifierForControl = null;
            this.step2_ImageBox.ImageFilePath = null;
            this.step2_ImageBox.Location = new Point(550, 126);
            this.step2_ImageBox.Name = "step2_ImageBox";
            this.step2_ImageBox.Size = new Size(100, 100);
            this.step2_ImageBox.StaticContentControl = false;
            this.step2_ImageBox.TabIndex = 80;
            //
            // step3_LabelText
            //
            this.step3_LabelText.DatabaseKey = "";
            this.step3_LabelText.Font = new Font("Arial", 20.25F, ((FontStyle)(FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            this.step3_LabelText.FontCategory = TextCategory.CounterText;
            this.step3_LabelText.ForeColor = Color.White;
            this.step3_LabelText.IdentifierForControl = null;
            this.step3_LabelText.ImageAlign = ContentAlignment.MiddleLeft;
            this.step3_LabelText.Location = new Point(1075, 161);
            this.step3_LabelText.Name = "step3_LabelText";
            this.step3_LabelText.Size = new Size(49, 30);
            this.step3_LabelText.StaticContentControl = true;
            this.step3_LabelText.TabIndex = 83;
            this.step3_LabelText.Text = "3.";
            this.step3_LabelText.TextAlign = ContentAlignment.TopCenter;
            this.step3_LabelText.TextAlignLocked = false;
            this.step3_LabelText.TextColorKey = "Common.White";
            this.step3_LabelText.TextDatabaseKey = "";
            this.step3_LabelText.TextFontCategory = TextCategory.CounterText;
            this.step3_LabelText.TextMargin = 0;
            this.step3_LabelText.TextOpacity = 255;
            this.step3_LabelText.TextTrimming = StringTrimming.Word;
            this.step3_LabelText.TextUseParentText = true;
            this.step3_LabelText.Trimming = StringTrimming.Word;
            //
            // step3_ImageBox
            //
            this.step3_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step3_ImageBox.IdentifierForControl = null;
            this.step3_ImageBox.ImageFilePath = null;
            this.step3_ImageBox.Location = new Point(1047, 126);
            this.step3_ImageBox.Name = "step3_ImageBox";
            this.step3_ImageBox.Size = new Size(100, 100);
            this.step3_ImageBox.StaticContentControl = false;
            this.step3_ImageBox.TabIndex = 82;
            //
            // helpLabelText
            //
            this.helpLabelText.DatabaseKey = "FormWirelessInstructions.Note";
            this.helpLabelText.Font = new Font("Verdana", 22.5F);
            this.helpLabelText.FontCategory = TextCategory.FormTitle;
            this.helpLabelText.ForeColor = Color.WhiteSmoke;
            this.helpLabelText.IdentifierForControl = null;
            this.helpLabelText.Location = new Point(1535, 278);
            this.helpLabelText.Name = "helpLabelText";
            this.helpLabelText.Size = new Size(340, 100);
            this.helpLabelText.StaticContentControl = true;
            this.helpLabelText.TabIndex = 33;
            this.helpLabelText.Text = "label";
            this.helpLabelText.TextAlignLocked = false;
            this.helpLabelText.TextColorKey = "Dialog.TitleText";
            this.helpLabelText.TextDatabaseKey = "FormWirelessInstructions.Note";
            this.helpLabelText.TextFontCategory = TextCategory.FormTitle;
            this.helpLabelText.TextMargin = 0;
            this.helpLabelText.TextOpacity = 255;
            this.helpLabelText.TextTrimming = StringTrimming.Word;
            this.helpLabelText.TextUseParentText = true;
            this.helpLabelText.Trimming = StringTrimming.Word;
            //
            // FormBlueToothTransferFiles
            //
            this.ClientSize = new Size(1920, 1080);
            this.Controls.Add(this.helpLabelText);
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
            this.Name = "FormBlueToothTransferFiles";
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
            this.Controls.SetChildIndex(this.helpLabelText, 0);
            this.ResumeLayout(false);
        }

        #endregion // WinForms Designer Generated Code
        #region Implement IKioskViewTransition

        /// <summary>
        /// Called after form is activated
        /// </summary>
        public void KioskViewActivated()
        {
            // In file-name mode these assignments replace any keys the navigator attributes set in
            // the constructor.
            if (!MyController.ThumbnailMode)
            {
                step1Label.TextDatabaseKey = "FormBlueToothTransferDocuments.Step1";
                docsFileListLable.TextDatabaseKey = "FormAirPrintTransferFiles.FileListHeader";
                docsReceivedLabel.TextDatabaseKey = "FormPrintScannerInstructions.DocumentsReceived";
            }
            
            // Each subscription here is matched by a removal in PrepareToNavigate, or in
            // UnhookEvents for FileXferDone, using delegates for the same methods.
            MyController.ImageReceived += new image_ReceivedHandler(image_Received);
            MyController.ImageIncoming += new image_IncomingHandler(image_Incoming);
            MyController.ImageError += new image_ErrorHandler(image_Error);
			MyController.FileXferDone += new filexfer_Done_Handler(MyController_FileXferDone);
            // The pairing events exist only on the concrete controller type, so they are hooked
            // only when this cast succeeds.
            FormBlueToothTransferFilesController wifiController = MyController as FormBlueToothTransferFilesController;
            if (wifiController != null)
            {
                wifiController.BluetoothPairingInfo += new FormBlueToothTransferFilesController.DevicePairingInfo(bluetooth_PairingInfoHandler);
                wifiController.BluetoothPairingComplete += new FormBlueToothTransferFilesController.DevicePairingComplete(bluetooth_PairingCompleteHandler);
            }

            // Runs after the handlers are attached, so events raised while the controller enters
            // the form already reach it.
            MyController.EnteringForm();

            // Step 3 shows whatever key PrinterNameMessage returns; Update repaints the label at
            // once.
            this.step3Label.TextDatabaseKey = this.MyController.PrinterNameMessage;
            this.step3Label.Update();
            // Clearing both templates makes image_Incoming rebuild them from the current language
            // on the next progress event.
            _fileTransferProgressTemplateText = "";
            _commonNoOfXText = "";


            this.SuspendLayout();

            // The instruction text comes from the navigator's "Instructions" attribute, resolved
            // through the media text table.
            this.MessageText = _mm.GetTextString(mViewSettings.Navigator.GetAttribute("Instructions", ""));

            // The animation is created only once per form instance; later activations reuse the
            // control already added.
            if (this.CustomControl == null)
            {
                // "Wireless" and "QuickPrintBluetooth" both get the wireless animation and
                // "Scanner" gets the print-scan animation; any other value adds no animation.
                if ("Wireless" == mViewSettings.Navigator.GetAttribute("CustomControl", "") || "QuickPrintBluetooth" == mViewSettings.Navigator.GetAttribute("CustomControl", ""))
                {
                    this.CustomControl = new FormWirelessAnimationXL();
                    this.CustomControl.Location = new Point(24, 108);
                    // A controller without IController2, or one whose DocumentForm returns false,
                    // gets the plain Bluetooth wording.
                    if (MyController2 != null && MyController2.DocumentForm()) 
                    { 
                         ((FormWirelessAnimationXL)this.CustomControl).BluetoothLabel.TextDatabaseKey = "FormWirelessInstructions.BluetoothDocuments";
                    }
                    else
                    {
                         ((FormWirelessAnimationXL)this.CustomControl).BluetoothLabel.TextDatabaseKey = "FormWirelessInstructions.Bluetooth";
                    }
                    this.Controls.Add(this.CustomControl);
                    // Index 0 puts the animation in front of the designer controls.
                    this.Controls.SetChildIndex(this.CustomControl, 0);
                }
                else if ("Scanner" == mViewSettings.Navigator.GetAttribute("CustomControl", ""))
                {
                    this.CustomControl = new FormPrintScanAnimationXL();
                    this.CustomControl.Location = new Point(24, 108);
                    this.Controls.Add(this.CustomControl);
                    this.Controls.SetChildIndex(this.CustomControl, 0);
                }
            }


            this.ResumeLayout();

            // One is subtracted before the division so a full page does not roll over to the next.
            // With 5 cells, 5 images give (5-1)/5 = 0 and 6 give 1, while 0 images stay on page 0.
            int images = MyController.NumberOfImages;
            
            if (images > 0)
            {
                images--;
            }
            mImagePage = images / _imageCells.Length;
            // Activation always starts with navigation unblocked, whatever progress state was left
            // from before.
            _popupdlgbusy = false;
        
            // Posts the replay of files that were already received to the dispatcher.
            ReloadList();
        }

        /// <summary>
        /// Called every second to allow the view to check it's action button
        /// state and update it if necessary.
        /// </summary>
        public void KioskViewUpdateActionEnabled()
        {
            // Continue becomes enabled as soon as at least one file has been received.
            this.ActionEnabled = (MyController.FilesXferedList.Count > 0);
        }
        #endregion // Implement IKioskViewTransition
        #region Debug Support

        /// <summary>
        /// With no controller in debug mode, one DummyController is created lazily and reused.
        /// Otherwise the controller is cast, giving null if it does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (this.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy as IController;
                }
                else
                {
                    return this.Controller as IController;
                }
            }
        }
        /// <summary>
        /// Null when there is no controller or it does not implement IController2.
        /// </summary>
        private IController2 MyController2
        {
            get
            {
                return this.Controller as IController2;
            }
        }
        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// An empty key means no graphic on the action button.
        /// </summary>
        public string ActionGraphicKey
        {
			get { return ""; }
        }

        public string ActionTextKey
        {
            get { return "Common.Continue"; }
        }

        public bool ActionVisible
        {
            get { return true; }
        }

        #endregion

        #region IKioskViewTransition3 Members


        /// <summary>
        /// Gives removal of the view the same teardown as leaving through Previous or Continue: the
        /// list is cleared, handlers are detached and LeavingForm is called.
        /// </summary>
        public void KioskViewRemoved()
        {
            UnhookEvents();
        }

        #endregion

        #region Local Methods

        /// <summary>
        /// Add the new file to the graphic list, and scroll to end
        /// </summary>
        private void AddToScroller(string newOne, bool jumpToBottom = true)
        {

            // The new cell's frame number continues from the last control of the last row. If that
            // row holds cell "12", the new cell is "13". With no rows, or a last control that is
            // not a cell, numbering starts at 1.
            int rows = this.docsFileList_SmoothScrollBox.NumberOfRows;
            List<Control> lastRows = this.docsFileList_SmoothScrollBox.GetControlsInRow(rows);
            int next = 1;
            if (lastRows != null && lastRows.Count>0)
            {
                InstructionsImageCellXL cell = lastRows[lastRows.Count - 1] as InstructionsImageCellXL;
                if (cell != null)
                {
                    // int.Parse throws if the stored FrameNumber is not an integer.
                    next = int.Parse(cell.FrameNumber) + 1;
                }
            }
            if (MyController.ThumbnailMode)
            {
                InstructionsImageCellXL imageCell = new InstructionsImageCellXL();
                imageCell.FrameNumber = next.ToString() ?? "";
                imageCell.Visible = true;

                // The image is loaded before the cell is placed, so a file that fails to load
                // still gets an empty cell in the grid.
                this.GenerateImage(imageCell, newOne);
            

                ArrayList controls = new ArrayList();
                
                // A last row with fewer than MaxThumbsPerLine cells is removed and rebuilt with
                // the new cell appended, so rows fill to seven before a new one starts. A row of 3
                // becomes a row of 4, while a full row of 7 stays and the cell opens a new row.
                if (lastRows != null && lastRows.Count < MaxThumbsPerLine)
                {
                    foreach (Control x in lastRows)
                    {
                        controls.Add(x);
                    }

                    this.docsFileList_SmoothScrollBox.RemoveRow(this.docsFileList_SmoothScrollBox.NumberOfRows, false);
                }

                controls.Add(imageCell);

                this.docsFileList_SmoothScrollBox.AddControls(controls);
            }
            else if (!string.IsNullOrEmpty(newOne))
            {
                ArrayList controls = new ArrayList();
                TransparentLabel l = new TransparentLabel
                {
                    FontCategory = TextCategory.StatusMessage,
                    Size = new Size(this.docsFileList_SmoothScrollBox.Width, 30),
                    Text = System.IO.Path.GetFileName(newOne),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextColorKey = null,
                    Visible = true,
                };
                controls.Add(l);
                this.docsFileList_SmoothScrollBox.AddControls(controls);
            }

            // ReloadList passes false so replaying many files does not scroll after every row.
            if (jumpToBottom)
            {
                this.docsFileList_SmoothScrollBox.ScrollUntilRowVisible(this.docsFileList_SmoothScrollBox.NumberOfRows);
            }
            this.docsFileList_SmoothScrollBox.Update();
        }

        /// <summary>
        /// Deletes any leftover temporary rotation file first, so a copy from an earlier image
        /// can't be written over this one. It then loads the file into the cell with up to
        /// RetryCount attempts 100 ms apart. If ExifRotate saved a rotated copy, that copy
        /// overwrites the received file and the temporary file is removed.
        /// </summary>
        private void GenerateImage(InstructionsImageCellXL control, string file)
        {
            try
            {
                if (File.Exists(tmpImgFile))
                {
                    File.Delete(tmpImgFile);
                }
            }
            catch(Exception e)
            {
                _logger.LogErr("GenerateImage: " + e.Message);
            }
            
            // A successful attempt breaks out at once. After five failed attempts the loop ends
            // with only the logged warnings, and the cell stays without an image.
            for (int x = 1; x <= RetryCount; ++x)
            {
                try
                {
                    using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        using (Image img = Image.FromStream(fs))
                        {
                            ExifRotate(img, file);
                            control.DisplayedImage = img;
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.LogWarn(string.Format("GenerateImage: problem generating Image from file:{0} retry:({1} of {2}) exception:{3}", file, x, RetryCount, e.Message));
                    Thread.Sleep(100);
                    continue;
                }
                break;
            }

            // The temporary file exists only when ExifRotate turned a landscape JPEG to match a
            // portrait PDF; overwriting the received file makes later users of the file see the
            // corrected orientation too.
            if (File.Exists(tmpImgFile))
            {
                try
                {
                    File.Copy(tmpImgFile, file, true);
                    File.Delete(tmpImgFile);
                }
                catch (Exception e)
                {
                    _logger.LogErr("GenerateImage: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Tag 0x112 holds the EXIF orientation values 1 to 8. Values 3 and 4 rotate by 180, 5 and
        /// 6 by 90, and 7 and 8 by 270, while 2, 4, 5 and 7 add a horizontal flip. For example, 6
        /// gives Rotate90FlipNone and 5 gives Rotate90FlipX; 1 and unknown values leave the image
        /// as is. Any exception is logged, not rethrown.
        /// </summary>
        private void ExifRotate(Image img, string filename)
        {
            string log = "ExifRotate: " + filename + " ";
            try
            {
                log += string.Format("{0}x{1} - ", img.Width, img.Height);
                if (img.PropertyIdList.Contains(exifOrientationID))
                {
                    var prop = img.GetPropertyItem(exifOrientationID);
                    // The first two bytes of the property value are read as an unsigned 16-bit
                    // orientation number.
                    int val = BitConverter.ToUInt16(prop.Value, 0);
                    var rot = RotateFlipType.RotateNoneFlipNone;
                    if (val == 3 || val == 4)
                    {
                        rot = RotateFlipType.Rotate180FlipNone;
                    }
                    else if (val == 5 || val == 6)
                    {
                        rot = RotateFlipType.Rotate90FlipNone;
                    }
                    else if (val == 7 || val == 8)
                    {
                        rot = RotateFlipType.Rotate270FlipNone;
                    }
                    if (val == 2 || val == 4 || val == 5 || val == 7)
                    {
                        // OR-ing FlipX into a rotation gives the flipped variant:
                        // Rotate180FlipNone plus FlipX is Rotate180FlipX for value 4.
                        rot |= RotateFlipType.RotateNoneFlipX;
                    }
                    if (rot != RotateFlipType.RotateNoneFlipNone)
                    {
                        img.RotateFlip(rot);
                    }
                    log += string.Format("exifOrientationID: {0} rot:{1}", val, rot);
                }
                else
                {
                    // Some cameras do not store the orientation in the jpeg exif data.
                    // In that case look at the pdf image that is created by the pdf convert dll and extract the orientation information.

                    string pdf = filename.Replace("_1.jpeg", ".pdf");
                    // The PDF is expected next to the JPEG, with "_1.jpeg" replaced by ".pdf", so
                    // "scan_1.jpeg" is checked against "scan.pdf".
                    log += "exifOrientationID: not-set. Look at PDF " + pdf + " - ";

                    if (File.Exists(pdf))
                    {
                        PdfProcessorCSharp.PdfProcessor pdfProcessor = new PdfProcessorCSharp.PdfProcessor();
                        PdfProcessorCSharp.QueryPdfInfoResult result = pdfProcessor.QueryPdfInfo(new PdfProcessorCSharp.QueryOptions(), pdf, null);

                        // Only a successful query with errorCode 0 is used, and only the first
                        // page's dimensions are compared.
                        if (result != null && result.errorCode == 0)
                        {
                            PdfProcessorCSharp.PageDimension d = result.pageDimensions[0];
                            // Only a landscape JPEG beside a portrait PDF is corrected. A
                            // 1600x1200 JPEG with a 612x792-point page is turned 90 degrees in
                            // memory for the thumbnail and saved to the temporary file for
                            // GenerateImage to copy back. Any other pairing is left alone.
                            if (img.Width > img.Height && d.width_1_72_Inch < d.height_1_72_Inch)
                            {
                                log += "MISMATCH: PDF is portrait and JPEG is landscape - add Rotate90FlipNone to JPEG";
                                img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                img.Save(tmpImgFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            else
                            {
                                log += "PDF and JPEG have the same orientation";
                            }
                        }
                        else
                        {
                            log += "QueryPdfInfo failed";
                        }
                    }
                    else
                    {
                        log += "PDF not found";
                    }
                }
                _logger.LogInfo(log);
            }
            catch (Exception e)
            {
                _logger.LogErr(log + " ex:" + e.Message);
            }
        }
        /// <summary>
        /// Refresh the state of the accept button (short circuit the once/second refresh
        /// when something is accepted
        /// </summary>
        private void RefreshActionButton()
        {
            // Applies the once-per-second rule of KioskViewUpdateActionEnabled immediately after a
            // file arrives, then refreshes the container GUI elements.
            int total = MyController.FilesXferedList.Count;
            this.ActionEnabled = (total > 0);
            ConfigureContainerGuiElements();
        }

        /// <summary>
        /// Update the displayed counter based on the number of files received
        /// </summary>
        private void RefreshCountLabel()
        {
            // Shows the controller's file count, not a count kept by the form, so the label
            // resyncs after reloads.
            int total = MyController.FilesXferedList.Count;
            docsReceivedData.Text = total.ToString() ?? "";
            docsReceivedData.Update();
        }

        /// <summary>
        /// Called before view is deactivated,
        /// to prepare controller to return to previous view.
        /// </summary>
        public override void HandlePrevious()
        {
            // Ignored while the progress dialog is showing.
            if (this._popupdlgbusy)
                return;
            //this may get called in a state we don't want to honor (transfer session start over)
            if (!MyController.FormActive)
                return;

            string source = MyController.GetCurrentInputSource();
            // Only a Bluetooth session with received images asks for confirmation. Other sources,
            // and sessions with nothing received, go back straight away.
            if (this.MyController.NumberOfImages > 0)
            {
                // show a Message Box to warn we'll loose the received data here.
                if (source.Equals("Bluetooth"))
                {
                    KioskMessageWindowXL msgBox = new KioskMessageWindowXL();
                    msgBox.TextColor = Color.White;
                    msgBox.LabelDatabaseKeys = "FormPrintScanInputDeviceInstructionsXL.BackupNo,FormPrintScanInputDeviceInstructionsXL.BackupYes";
                    msgBox.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                    // The dialog closes itself after 30 seconds as button 0 (No), which keeps the
                    // form and its received files.
                    msgBox.AutoDismissButtonIndex = 0;
                    msgBox.AutoDismissSeconds = 30;
                    msgBox.MessageDatabaseKey = "FormBlueToothTransferFiles.BackupMessage";
                    msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    msgBox.ShowDialog();
                    // Button 1 is Yes, following the order of ButtonDatabaseKeys.
                    if (msgBox.ButtonPressed == 1)
                    {
                        // Handlers are detached before the controller and the base class navigate
                        // away, so late transfer events do not touch this form.
                        PrepareToNavigate();
                        MyController.PreviousButtonClicked();

                        base.HandlePrevious();
                    }
                }
                else
                {
                    PrepareToNavigate();
                    MyController.PreviousButtonClicked();

                    base.HandlePrevious();
                }
            }
            else
            {
                PrepareToNavigate();
                MyController.PreviousButtonClicked();

                base.HandlePrevious();
            }
        }

        /// <summary>
        /// Refuses while busy. Otherwise it tears the form down (clears the list, detaches
        /// handlers, calls LeavingForm) before allowing the move back.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (this._popupdlgbusy)
                return false;

            UnhookEvents();
            return true;
        }

        /// <summary>
        /// Returns true only when the user picks button 1 (Yes); any other button returns false.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            // create the message dialog and show our question
            KioskMessageWindowXL confirmMessage = new KioskMessageWindowXL();
            confirmMessage.LabelDatabaseKeys = "START_OVER_NO,Common.Yes";
            confirmMessage.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
            confirmMessage.MessageDatabaseKey = "Setup.VerifyPrevious";
            confirmMessage.BackgroundDatabaseKey = "Dialog.Background.Question";
            confirmMessage.ShowDialog();

            return (confirmMessage.ButtonPressed == 1);
        }

        /// <summary>
        /// Called when Start Over is pressed.
        /// </summary>
        public override bool HandleStartOver()
        {
            // Returns false while busy or when VerifyStartOver declines. Otherwise it detaches,
            // tells the controller, and reports true only if the controller implements
            // IKioskStartOverHandler and handles the start over.
            if (this._popupdlgbusy)
                return false;

            if (this.VerifyStartOver())
            {
                PrepareToNavigate();
                MyController.StartOverButtonClicked();
                IKioskStartOverHandler c = Controller as IKioskStartOverHandler;
                return (c != null && c.HandleStartOver());
            }

            return false;
        }

        /// <summary>
        /// Timeouts are suppressed while a transfer progress dialog is up.
        /// </summary>
        public override void HandleTimeout()
        {
            if (this._popupdlgbusy)
                return;

            base.HandleTimeout();
        }

        /// <summary>
        /// Continue is ignored while busy or when the controller reports the form inactive.
        /// Otherwise teardown runs through UnhookEvents before base navigation.
        /// </summary>
        public override void HandleAction()
        {
            if (this._popupdlgbusy)
                return;

            //this may get called in a state we don't want to honor (transfer session start over)
            if (!MyController.FormActive)
                return;

            if (this.MyController.NumberOfImages > 0)
            {
                PrepareToNavigate();
            }

            UnhookEvents();
            base.HandleAction();
        }

        /// <summary>
        /// Clears the list, detaches the image and pairing handlers, detaches FileXferDone (removed
        /// only here) and calls LeavingForm. It then stops a live worker thread. This can run again
        /// from VerifyPrevious, HandleAction and KioskViewRemoved.
        /// </summary>
        private void UnhookEvents()
        {
            Cleanup();
            PrepareToNavigate();
            MyController.FileXferDone -= new filexfer_Done_Handler(MyController_FileXferDone);
            MyController.LeavingForm();
            if (this._workerThread != null && this._workerThread.IsAlive)
            {
                // Setting the flag also makes a ReloadList replay still queued on the dispatcher
                // stop adding rows.
                this._workerThreadWantStop = true;
                this._workerThread.Abort();
            }
        }

        /// <summary>
        /// Any exception while clearing is swallowed so the rest of the teardown still runs.
        /// </summary>
        private void Cleanup()
        {
            try
            {
                this.docsFileList_SmoothScrollBox.RemoveAllRows(true);
                this.docsReceivedData.Text = "0";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Detach from the controller events just before navigating away from this form.
        /// </summary>
        private void PrepareToNavigate()
        {
            MyController.ImageReceived -= new image_ReceivedHandler(image_Received);
            MyController.ImageIncoming -= new image_IncomingHandler(image_Incoming);
            MyController.ImageError -= new image_ErrorHandler(image_Error);

            var wifiController = MyController as FormBlueToothTransferFilesController;
            if (wifiController != null)
            {
                wifiController.BluetoothPairingInfo -= new FormBlueToothTransferFilesController.DevicePairingInfo(bluetooth_PairingInfoHandler);
                wifiController.BluetoothPairingComplete -= new FormBlueToothTransferFilesController.DevicePairingComplete(bluetooth_PairingCompleteHandler);
            }
        }

        /// <summary>
        /// Zero-sized frames are dropped before marshalling, while a null image passes through. On
        /// the UI thread the only work done is ResumeLayout.
        /// </summary>
        protected virtual void image_Received(int index, System.Drawing.Image img)
        {
            if (img != null)
            {
                if (img.Height == 0 || img.Width == 0)
                {
                    // skip bad frame 
                    return;
                }
            }
            if (InvokeRequired)
            {
                BeginInvoke(new image_ReceivedHandler(image_Received), new object[] { index, img });
                return;
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// The synchronous Invoke holds the raising thread until the alert is dismissed, for at
        /// most 300 seconds. The flag keeps a re-entrant error from opening a second alert while
        /// one is modal.
        /// </summary>
        protected virtual void image_Error(int index)
        {
            if (InvokeRequired)
            {
                Invoke(new image_ErrorHandler(image_Error), new object[] { index });
                return;
            }
            if (!IsKioskMessageWindowXLDisplayed)
            {
                IsKioskMessageWindowXLDisplayed = true;
                var msgBox = new KioskMessageWindowXL();
                msgBox.TextColor = Color.White;
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.MessageDatabaseKey = MyController.DialogMessageKey;
                msgBox.AutoDismissButtonIndex = 0;
                msgBox.AutoDismissSeconds = 300;
                msgBox.ShowDialog();
                IsKioskMessageWindowXLDisplayed = false;
            }
        }


        /// <summary>
        /// Left-pads the PIN with zeros to six characters, so "1234" becomes "001234"; longer codes
        /// are unchanged. Off the UI thread it re-posts itself with the padded code, or logs and
        /// shows nothing when there is no invoke control.
        /// </summary>
        private void bluetooth_PairingInfoHandler(string pinCode)
        {
            if (pinCode.Length < 6)
            {
                int lengthRemain = 6 - pinCode.Length;
                for (int i = 0; i < lengthRemain; i++)
                {
                    pinCode = "0" + pinCode;
                }
            }

            //  Using UIPManager.InvokeRequired to 
            //  better handle multiple windows. UIPManager.InvokeRequired
            //  will always be marshalled to the INVOKE thread.  This works when
            //  running on a busy kiosk that has many windows
            if (Microsoft.ApplicationBlocks.UIProcess.UIPManager.InvokeRequired())
            {
                if (Microsoft.ApplicationBlocks.UIProcess.UIPManager.InvokeControl == null)
                {
                    _logger.LogErr("bluetooth_PairingInfoHandler: UIPManager.InvokeControl is null, cannot show PIN code to user!");
                    return;
                }
                Microsoft.ApplicationBlocks.UIProcess.UIPManager.InvokeControl.BeginInvoke((FormBlueToothTransferFilesController.DevicePairingInfo)bluetooth_PairingInfoHandler, new object[] { pinCode });
                return;
            }
            // The dialog reference is published under the lock so
            // bluetooth_PairingCompleteHandler, on another thread, can find and close it.
            lock (pairingDlgLock)
            {
                pairingDlg = new KioskMessageWindowXL();
                pairingDlg.TextColor = Color.White;
                pairingDlg.LabelDatabaseKeys = "Common.OK";
                pairingDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                pairingDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";

                String pairingCodeInfo = MediaSupport.Instance.GetTextString("FormBlueToothTransferFiles.PIN");
                pairingDlg.MessageText = pairingCodeInfo + " " + pinCode;
                pairingDlg.AutoDismissButtonIndex = 0;
                pairingDlg.AutoDismissSeconds = 30;
            }
            // ShowDialog runs outside the lock, so the completion handler can take the lock and
            // close the dialog while it is still shown.
            pairingDlg.ShowDialog();
            lock (pairingDlgLock)
            {
                pairingDlg = null;
            }
        }
        
        /// <summary>
        /// With a PIN dialog open and the call off the UI thread, it re-posts itself to the invoke
        /// control. On the UI thread it closes the dialog as if button 0 (OK) was pressed. With no
        /// dialog open it does nothing.
        /// </summary>
        private void bluetooth_PairingCompleteHandler(bool outcome)
        {
            //  Using UIPManager.InvokeRequired to 
            //  better handle multiple windows. UIPManager.InvokeRequired
            //  will always be marshalled to the INVOKE thread.  This works when
            //  running on a busy kiosk that has many windows
            lock (pairingDlgLock)
            {
                if (pairingDlg != null && Microsoft.ApplicationBlocks.UIProcess.UIPManager.InvokeRequired())
                {
                    if (Microsoft.ApplicationBlocks.UIProcess.UIPManager.InvokeControl == null)
                    {
                        _logger.LogErr("bluetooth_PairingCompleteHandler: UIPManager.InvokeControl is null, cannot dismiss PIN code dialog!");
                        return;
                    }
                    Microsoft.ApplicationBlocks.UIProcess.UIPManager.InvokeControl.BeginInvoke((FormBlueToothTransferFilesController.DevicePairingComplete)bluetooth_PairingCompleteHandler, new object[] { outcome });
                    return;
                }
            }
            lock (pairingDlgLock)
            {
                if (pairingDlg != null)
                {
                    pairingDlg.ButtonPressed = 0;
                    pairingDlg.Close();
                }
            }
        }


        /// <summary>
        /// The name is recorded before marshalling. When done equals total, including a 0/0 event,
        /// the dialog is hidden and navigation is unblocked. Otherwise the progress is shown and
        /// the form is marked busy.
        /// </summary>
        protected virtual void image_Incoming(string ObjectName, int done, int total)
        {
            if (ObjectName != null)
            {
                _fileName = ObjectName;
            }

            if (InvokeRequired)
            {
                Invoke(new image_IncomingHandler(image_Incoming), new object[] { ObjectName, done, total });
                return;
            }

            if (this._progressdlg == null)
            {
                this._progressdlg = new FileInputProgressXL();
                this._progressdlg.TextColor = Color.White;
                this._progressdlg.BackgroundDatabaseKey = "Common.ProgressBackground";
            }

            // The templates are built once per activation, from the current language, on the first
            // progress event; the culture used for number formatting is fixed at the same time.
            if (string.IsNullOrEmpty(_fileTransferProgressTemplateText))
            {
                // {0} receives the object name and {1} the byte-count message built below.
                _fileTransferProgressTemplateText = _mm.GetTextString("FormWirelessInstructions.ReceivingFile") + " {0}" // say what is being sent:  Receiving file: (file name)
                    + "\n\n"
                    + _mm.GetTextString("FormWirelessInstructions.BytesReceived") + " {1}"; // transferred (1245/128000)
                _commonNoOfXText = _mm.GetTextString("Common.NofX");
                _currentCultureInfo = CultureInfo.CreateSpecificCulture(Languages.CurrentCultureCode);
            }

            if (done == total)
            {
                _popupdlgbusy = false;
                _progressdlg.Hide();
            }
            else
            {
                _progressdlg.TotalBytes = total;
                _progressdlg.DoneBytes = done;
                string fileMessage;
                if (total != 0)
                {
                    // With done 1245 and total 128000 under an English culture, "1,245" and
                    // "128,000" fill the Common.NofX pattern. A total of 0 shows only the done
                    // count.
                    fileMessage = string.Format(_commonNoOfXText, done.ToString("N0", _currentCultureInfo), total.ToString("N0", _currentCultureInfo)); // Common.NofX
                }
                else
                {
                    fileMessage = done.ToString("N0", _currentCultureInfo);
                }
                _progressdlg.MessageText = string.Format(_fileTransferProgressTemplateText, ObjectName, fileMessage);
                _popupdlgbusy = true;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                _progressdlg.Show();
            }
        }
		/// <summary>
		/// Runs on the transfer thread and only posts the UI work. The list, counter and button
		/// update after this handler returns, and the busy flag is cleared there too.
		/// </summary>
		private void MyController_FileXferDone(string fileName)
		{
            _logger.LogInfo("FileXferDone file: " + fileName);
            DispatcherInvoke(delegate()
            {
                _popupdlgbusy = false;
                AddToScroller(fileName);
                RefreshCountLabel();
                RefreshActionButton();
            });
		}

        /// <summary>
        /// BeginInvoke queues the action without waiting; a null action is ignored.
        /// </summary>
        private void DispatcherInvoke(Action action)
        {
            if (action == null)
                return;

            _myDispatcher.BeginInvoke(action);
        }
        /// <summary>
        /// Reload the scroller with the files already received.
        /// </summary>
        private void ReloadList()
        {
            // Enumerates a copy, so files the controller adds during the replay do not break the
            // loop. The loop stops early when _workerThreadWantStop is set, and the flag is reset
            // for the next activation.
            DispatcherInvoke(delegate()
            {
                try
                {
                    //resync the displayed count
                    RefreshCountLabel();
                    RefreshActionButton();
                    foreach (string online in new List<string>(MyController.FilesXferedList))
                    {
                        if (_workerThreadWantStop == true)
                            break;
                        AddToScroller(online, false);
                    }
                    _workerThreadWantStop = false;
                }
                catch (ThreadAbortException)
                { /* so what, we wanted to leave anyway */}
            }
            );
        }
        #endregion // Local Methods
        #region Local Data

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
        private LoggingHelper _logger;
        private ViewSettings mViewSettings;
        private TransparentLabel step1_LabelText;
        private ImageBox step1_ImageBox;
        private TransparentLabel step2_LabelText;
        private ImageBox step2_ImageBox;
        private TransparentLabel step3_LabelText;
        private ImageBox step3_ImageBox;
        private TransparentLabel helpLabelText;

        /// <summary>
        /// True while the progress dialog is showing; Previous, Start Over, timeout and Continue
        /// all check it.
        /// </summary>
        private bool _popupdlgbusy;

        /// <summary>
        /// Created on the first progress event and then reused; it is hidden rather than disposed
        /// when a transfer completes.
        /// </summary>
        FileInputProgressXL _progressdlg;


        /// <summary>
        /// Number of load attempts GenerateImage makes per file.
        /// </summary>
        private readonly int RetryCount = 5;
        private readonly int MaxThumbsPerLine = 7;   // 7 images per row max looks the nicest in smooth scroller

        private string _fileName;

        /// <summary>
        /// Checked and aborted in UnhookEvents when it is alive.
        /// </summary>
        private Thread _workerThread;
        private Dispatcher _myDispatcher;
        /// <summary>
        /// Stop flag shared between UnhookEvents and the ReloadList replay.
        /// </summary>
        private bool _workerThreadWantStop;
        /// <summary>
        /// PIN dialog currently shown, or null; read and written only under pairingDlgLock.
        /// </summary>
        private KioskMessageWindowXL pairingDlg;
        private object pairingDlgLock = new Object();
        private string s = "FormWirelessInstructions.Note";
        private IMediaSupport _mediaSupport = MediaSupport.Instance;
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// True while an image_Error alert is modal.
        /// </summary>
        private bool IsKioskMessageWindowXLDisplayed = false;
        /// <summary>
        /// Used when receiving a file, show the amount completed
        /// </summary>
        private string _fileTransferProgressTemplateText;
        /// <summary>
        /// Localized N-of-M pattern, cached alongside the progress template.
        /// </summary>
        private string _commonNoOfXText;
        private CultureInfo _currentCultureInfo;

        /// <summary>
        /// Animation control added on first activation; null until then.
        /// </summary>
        private Control CustomControl;
        private InstructionsImageCellXL[] _imageCells;
        /// <summary>
        /// Page index computed on activation from the image count and the five-slot page size.
        /// </summary>
        private int mImagePage;
        private DummyController _dummy;
        private bool _documentScan = false;
        /// <summary>
        /// Fixed scratch path that ExifRotate writes and GenerateImage copies back, so it holds
        /// only one image at a time.
        /// </summary>
        private const string tmpImgFile = @"C:\Temp\AirPrint-Temp-Rotate.jpeg";
        /// <summary>
        /// EXIF Orientation tag id looked up by ExifRotate.
        /// </summary>
        private const int exifOrientationID = 0x112;

        #endregion // Local Data
    }
}
