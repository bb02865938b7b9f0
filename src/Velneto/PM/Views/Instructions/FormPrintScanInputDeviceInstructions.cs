/*
 * Walks a customer through sending pictures from a scanner or wireless device, and shows the
 * received images as thumbnails, ten per page in two rows of five cells. All device work is handed
 * to an IController. On activation the form reads its button, note and animation settings from
 * navigator attributes, subscribes to the controller's image events and asks for thumbnails of the
 * last page. Callbacks that arrive on other threads are marshalled onto the UI thread before they
 * touch controls. Every navigation path first detaches those events through PrepareToNavigate.
 * While a file is arriving, a busy flag makes the button, paging and cell handlers ignore input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// The kiosk shell calls this form through the view-transition interfaces when the view is
    /// shown, suspended, re-activated or removed. KioskViewActivated is where the per-visit setup
    /// happens.
    /// </summary>
    public class FormPrintScanInputDeviceInstructions : KioskFormBase, IKioskViewTransition2, IKioskActionSettings, IButtonPlatform, IKioskViewTransition, IKioskViewTransition3
    {
        #region " Windows Form Designer generated code "
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Media singleton used to turn text database keys into display strings.
        /// </summary>
        private IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        private TransparentLabel labelButton1;
        private ImageBox buttonBackground1;
        private ImageBox buttonBackground2;
        private ImageButton PreviousImagesButton;
        private ImageButton NextImagesButton;
        private TextField textPageValue;
        private TransparentLabel ImageCounterLabel;
        private TransparentLabel labelButton2;
        private ImageButton imageButton2;
        private TransparentLabel SpecialNoteLabel;
        private ImageButton imageButton1;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell1;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell2;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell3;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell4;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell5;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell6;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell7;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell8;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell9;
        private Velneto.PM.GUIComponents.InstructionsImageCell ImageCell10;
        private ImageBox SpecialNoteImageBox;

        /// <summary>
        /// Cells in page order: slots 0–4 are the top row and slots 5–9 the bottom row, so an image
        /// index maps to slot index % 10.
        /// </summary>
        private InstructionsImageCell[] _imageCells;
        /// <summary>
        /// Animation control created on activation from the CustomControl attribute and disposed in
        /// KioskViewRemoved. It stays null when the attribute names neither supported kind.
        /// </summary>
        private Control CustomControl = null;
        /// <summary>
        /// Zero-based page of thumbnails on screen; page n holds image indexes n*10 through n*10+9.
        /// </summary>
        private int mImagePage;

        private ViewSettings mViewSettings;
        /// <summary>
        /// Progress popup created on the first incoming-file event, then reused and only hidden
        /// after that.
        /// </summary>
        private FileInputProgress _progressdlg;
        /// <summary>
        /// True while the progress popup is showing; the button, paging and cell handlers return
        /// early while it is set.
        /// </summary>
        private bool _popupdlgbusy;
        private LoggingHelper _logger;

        public FormPrintScanInputDeviceInstructions(ViewSettings settings)
            : base(settings)
        {
            mViewSettings = settings;
            _logger = new LoggingHelper("FormPrintScanInputDeviceInstructions");
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The array order must match the on-screen layout, because the handlers address cells
            // by index % 10.
            _imageCells = new InstructionsImageCell[] {ImageCell1, ImageCell2, ImageCell3, ImageCell4, ImageCell5,
                                                ImageCell6, ImageCell7, ImageCell8, ImageCell9, ImageCell10 };

            // 'New style action buttons wider version
            // Use this the concrete form 
            ButtonPlatformVisible = false;
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached only on an explicit dispose. A fresh delegate instance removes
            // the subscription because delegates compare equal by target and method.
            if (disposing)
            {
                // remove event
                PreviousImagesButton.Click -= new EventHandler(PreviousImagesButton_Click);
                NextImagesButton.Click -= new EventHandler(NextImagesButton_Click);
                imageButton2.Click -= new EventHandler(imageButton2_Click);
                imageButton1.Click -= new EventHandler(imageButton1_Click);

                ImageCell1.ImageCellTouched -=  new EventHandler(imageCell_ImageCellTouched);
                ImageCell2.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell3.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell4.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell5.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell6.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell7.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell8.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell9.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);
                ImageCell10.ImageCellTouched -= new EventHandler(imageCell_ImageCellTouched);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private DummyController _dummy;
        /// <summary>
        /// In DebugMode with no controller attached, this lazily creates a DummyController so the
        /// form can run on its own. Otherwise it casts Controller, which yields null if that object
        /// does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null) _dummy = new DummyController(null);
                    return _dummy;
                }
                else return Controller as IController;
            }
        }


        /// <summary>
        /// Builds the fixed layout. Each closing SetChildIndex(…, 0) moves a control to the front,
        /// so the last one called, labelButton2, ends up topmost and both backgrounds sit beneath
        /// the buttons and the note.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelButton1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PreviousImagesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.NextImagesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textPageValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.ImageCounterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelButton2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonBackground1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.buttonBackground2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SpecialNoteLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ImageCell1 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell2 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell3 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell4 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell5 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell6 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell7 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell8 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell9 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.ImageCell10 = new Velneto.PM.GUIComponents.InstructionsImageCell();
            this.SpecialNoteImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // labelButton1
            // 
            this.labelButton1.DatabaseKey = null;
            this.labelButton1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelButton1.FontCategory = RetailPlatform.Media.TextCategory.Button;
            this.labelButton1.ForeColor = System.Drawing.Color.White;
            this.labelButton1.IdentifierForControl = null;
            this.labelButton1.Location = new System.Drawing.Point(816, 328);
            this.labelButton1.Name = "labelButton1";
            this.labelButton1.Size = new System.Drawing.Size(111, 56);
            this.labelButton1.StaticContentControl = true;
            this.labelButton1.TabIndex = 5;
            this.labelButton1.Text = "ScanBW";
            this.labelButton1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelButton1.TextAlignLocked = false;
            this.labelButton1.TextColorKey = null;
            this.labelButton1.TextDatabaseKey = null;
            this.labelButton1.TextFontCategory = RetailPlatform.Media.TextCategory.Button;
            this.labelButton1.TextMargin = 0;
            this.labelButton1.TextOpacity = ((byte)(255));
            this.labelButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelButton1.TextUseParentText = true;
            this.labelButton1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // PreviousImagesButton
            // 
            this.PreviousImagesButton.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.PreviousImagesButton.FontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.PreviousImagesButton.Hilighted = false;
            this.PreviousImagesButton.IdentifierForControl = null;
            this.PreviousImagesButton.Location = new System.Drawing.Point(6, 577);
            this.PreviousImagesButton.Name = "PreviousImagesButton";
            this.PreviousImagesButton.Size = new System.Drawing.Size(53, 76);
            this.PreviousImagesButton.StaticContentControl = true;
            this.PreviousImagesButton.TabIndex = 44;
            this.PreviousImagesButton.Text = "PreviousImagesButton";
            this.PreviousImagesButton.TextAlignLocked = false;
            this.PreviousImagesButton.TextColorKey = null;
            this.PreviousImagesButton.TextDatabaseKey = null;
            this.PreviousImagesButton.TextFontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.PreviousImagesButton.TextMargin = 0;
            this.PreviousImagesButton.TextOpacity = ((byte)(255));
            this.PreviousImagesButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PreviousImagesButton.TextUseParentText = false;
            this.PreviousImagesButton.Trimming = System.Drawing.StringTrimming.Word;
            this.PreviousImagesButton.Click += new System.EventHandler(this.PreviousImagesButton_Click);
            // 
            // NextImagesButton
            // 
            this.NextImagesButton.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.NextImagesButton.FontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.NextImagesButton.Hilighted = false;
            this.NextImagesButton.IdentifierForControl = null;
            this.NextImagesButton.Location = new System.Drawing.Point(699, 577);
            this.NextImagesButton.Name = "NextImagesButton";
            this.NextImagesButton.Size = new System.Drawing.Size(53, 76);
            this.NextImagesButton.StaticContentControl = true;
            this.NextImagesButton.TabIndex = 45;
            this.NextImagesButton.Text = null;
            this.NextImagesButton.TextAlignLocked = false;
            this.NextImagesButton.TextColorKey = null;
            this.NextImagesButton.TextDatabaseKey = null;
            this.NextImagesButton.TextFontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.NextImagesButton.TextMargin = 0;
            this.NextImagesButton.TextOpacity = ((byte)(255));
            this.NextImagesButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.NextImagesButton.TextUseParentText = false;
            this.NextImagesButton.Trimming = System.Drawing.StringTrimming.Word;
            this.NextImagesButton.Click += new System.EventHandler(this.NextImagesButton_Click);
            // 
            // textPageValue
            // 
            this.textPageValue.DatabaseKey = "Setup.SingleNumberField";
            this.textPageValue.ForeColor = System.Drawing.Color.White;
            this.textPageValue.Location = new System.Drawing.Point(768, 734);
            this.textPageValue.Name = "textPageValue";
            this.textPageValue.Size = new System.Drawing.Size(98, 22);
            this.textPageValue.TabIndex = 47;
            this.textPageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textPageValue.TextAlignLocked = false;
            this.textPageValue.TextColorKey = null;
            this.textPageValue.TextDatabaseKey = null;
            this.textPageValue.TextFontCategory = RetailPlatform.Media.TextCategory.Button;
            this.textPageValue.TextMargin = 5;
            this.textPageValue.TextOpacity = ((byte)(255));
            this.textPageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textPageValue.TextUseParentText = true;
            // 
            // ImageCounterLabel
            // 
            this.ImageCounterLabel.DatabaseKey = "FormPrintScannerInstructions.PicturesReceived";
            this.ImageCounterLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ImageCounterLabel.FontCategory = RetailPlatform.Media.TextCategory.Button;
            this.ImageCounterLabel.ForeColor = System.Drawing.Color.White;
            this.ImageCounterLabel.IdentifierForControl = null;
            this.ImageCounterLabel.Location = new System.Drawing.Point(713, 688);
            this.ImageCounterLabel.Name = "ImageCounterLabel";
            this.ImageCounterLabel.Size = new System.Drawing.Size(208, 40);
            this.ImageCounterLabel.StaticContentControl = true;
            this.ImageCounterLabel.TabIndex = 48;
            this.ImageCounterLabel.Text = "ImageCounterLabel";
            this.ImageCounterLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ImageCounterLabel.TextAlignLocked = false;
            this.ImageCounterLabel.TextColorKey = null;
            this.ImageCounterLabel.TextDatabaseKey = "FormPrintScannerInstructions.PicturesReceived";
            this.ImageCounterLabel.TextFontCategory = RetailPlatform.Media.TextCategory.Button;
            this.ImageCounterLabel.TextMargin = 0;
            this.ImageCounterLabel.TextOpacity = ((byte)(255));
            this.ImageCounterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ImageCounterLabel.TextUseParentText = true;
            this.ImageCounterLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelButton2
            // 
            this.labelButton2.DatabaseKey = null;
            this.labelButton2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelButton2.FontCategory = RetailPlatform.Media.TextCategory.Button;
            this.labelButton2.ForeColor = System.Drawing.Color.White;
            this.labelButton2.IdentifierForControl = null;
            this.labelButton2.Location = new System.Drawing.Point(816, 495);
            this.labelButton2.Name = "labelButton2";
            this.labelButton2.Size = new System.Drawing.Size(111, 64);
            this.labelButton2.StaticContentControl = true;
            this.labelButton2.TabIndex = 51;
            this.labelButton2.Text = "Done Scanning";
            this.labelButton2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelButton2.TextAlignLocked = false;
            this.labelButton2.TextColorKey = null;
            this.labelButton2.TextDatabaseKey = null;
            this.labelButton2.TextFontCategory = RetailPlatform.Media.TextCategory.Button;
            this.labelButton2.TextMargin = 0;
            this.labelButton2.TextOpacity = ((byte)(255));
            this.labelButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelButton2.TextUseParentText = true;
            this.labelButton2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButton2
            // 
            this.imageButton2.AudioCategory = RetailPlatform.Media.AudioCategory.ButtonSound;
            this.imageButton2.DatabaseKey = "";
            this.imageButton2.FontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.imageButton2.Hilighted = false;
            this.imageButton2.IdentifierForControl = null;
            this.imageButton2.Location = new System.Drawing.Point(832, 416);
            this.imageButton2.Name = "imageButton2";
            this.imageButton2.Size = new System.Drawing.Size(75, 75);
            this.imageButton2.StaticContentControl = true;
            this.imageButton2.TabIndex = 50;
            this.imageButton2.Text = null;
            this.imageButton2.TextAlignLocked = false;
            this.imageButton2.TextColorKey = null;
            this.imageButton2.TextDatabaseKey = null;
            this.imageButton2.TextFontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.imageButton2.TextMargin = 0;
            this.imageButton2.TextOpacity = ((byte)(255));
            this.imageButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButton2.TextUseParentText = false;
            this.imageButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButton2.Click += new System.EventHandler(this.imageButton2_Click);
            // 
            // buttonBackground1
            // 
            this.buttonBackground1.DatabaseKey = "FormPrintScannerInstructions.buttonBackground1";
            this.buttonBackground1.Location = new System.Drawing.Point(704, 241);
            this.buttonBackground1.Name = "buttonBackground1";
            this.buttonBackground1.Size = new System.Drawing.Size(320, 310);
            this.buttonBackground1.TabIndex = 66;
            // 
            // buttonBackground2
            // 
            this.buttonBackground2.DatabaseKey = "FormPrintScannerInstructions.buttonBackground2";
            this.buttonBackground2.Location = new System.Drawing.Point(704, 241);
            this.buttonBackground2.Name = "buttonBackground2";
            this.buttonBackground2.Size = new System.Drawing.Size(320, 147);
            this.buttonBackground2.TabIndex = 65;
            // 
            // SpecialNoteLabel
            // 
            this.SpecialNoteLabel.DatabaseKey = "FormWirelessInstructions.Note";
            this.SpecialNoteLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.SpecialNoteLabel.FontCategory = RetailPlatform.Media.TextCategory.Button;
            this.SpecialNoteLabel.ForeColor = System.Drawing.Color.White;
            this.SpecialNoteLabel.IdentifierForControl = null;
            this.SpecialNoteLabel.Location = new System.Drawing.Point(737, 263);
            this.SpecialNoteLabel.Name = "SpecialNoteLabel";
            this.SpecialNoteLabel.Size = new System.Drawing.Size(263, 249);
            this.SpecialNoteLabel.StaticContentControl = true;
            this.SpecialNoteLabel.TabIndex = 52;
            this.SpecialNoteLabel.Text = "Special Note";
            this.SpecialNoteLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.SpecialNoteLabel.TextAlignLocked = false;
            this.SpecialNoteLabel.TextColorKey = null;
            this.SpecialNoteLabel.TextDatabaseKey = "FormWirelessInstructions.Note";
            this.SpecialNoteLabel.TextFontCategory = RetailPlatform.Media.TextCategory.Button;
            this.SpecialNoteLabel.TextMargin = 0;
            this.SpecialNoteLabel.TextOpacity = ((byte)(255));
            this.SpecialNoteLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SpecialNoteLabel.TextUseParentText = true;
            this.SpecialNoteLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButton1
            // 
            this.imageButton1.AudioCategory = RetailPlatform.Media.AudioCategory.ButtonSound;
            this.imageButton1.DatabaseKey = "";
            this.imageButton1.FontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.imageButton1.Hilighted = false;
            this.imageButton1.IdentifierForControl = null;
            this.imageButton1.Location = new System.Drawing.Point(829, 248);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(75, 75);
            this.imageButton1.StaticContentControl = true;
            this.imageButton1.TabIndex = 53;
            this.imageButton1.Text = null;
            this.imageButton1.TextAlignLocked = false;
            this.imageButton1.TextColorKey = null;
            this.imageButton1.TextDatabaseKey = null;
            this.imageButton1.TextFontCategory = RetailPlatform.Media.TextCategory.MaxProperties;
            this.imageButton1.TextMargin = 0;
            this.imageButton1.TextOpacity = ((byte)(255));
            this.imageButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButton1.TextUseParentText = false;
            this.imageButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            // 
            // ImageCell1
            // 
            this.ImageCell1.FrameNumber = "FrameNumberLabel";
            this.ImageCell1.LocalizedCoordsLanguage = "";
            this.ImageCell1.Location = new System.Drawing.Point(56, 467);
            this.ImageCell1.Name = "ImageCell1";
            this.ImageCell1.ShowSelectedStatus = false;
            this.ImageCell1.Size = new System.Drawing.Size(127, 145);
            this.ImageCell1.TabIndex = 54;
            this.ImageCell1.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell2
            // 
            this.ImageCell2.FrameNumber = "FrameNumberLabel";
            this.ImageCell2.LocalizedCoordsLanguage = "";
            this.ImageCell2.Location = new System.Drawing.Point(185, 467);
            this.ImageCell2.Name = "ImageCell2";
            this.ImageCell2.ShowSelectedStatus = false;
            this.ImageCell2.Size = new System.Drawing.Size(127, 145);
            this.ImageCell2.TabIndex = 55;
            this.ImageCell2.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell3
            // 
            this.ImageCell3.FrameNumber = "FrameNumberLabel";
            this.ImageCell3.LocalizedCoordsLanguage = "";
            this.ImageCell3.Location = new System.Drawing.Point(314, 467);
            this.ImageCell3.Name = "ImageCell3";
            this.ImageCell3.ShowSelectedStatus = false;
            this.ImageCell3.Size = new System.Drawing.Size(127, 145);
            this.ImageCell3.TabIndex = 56;
            this.ImageCell3.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell4
            // 
            this.ImageCell4.FrameNumber = "FrameNumberLabel";
            this.ImageCell4.LocalizedCoordsLanguage = "";
            this.ImageCell4.Location = new System.Drawing.Point(443, 467);
            this.ImageCell4.Name = "ImageCell4";
            this.ImageCell4.ShowSelectedStatus = false;
            this.ImageCell4.Size = new System.Drawing.Size(127, 145);
            this.ImageCell4.TabIndex = 57;
            this.ImageCell4.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell5
            // 
            this.ImageCell5.FrameNumber = "FrameNumberLabel";
            this.ImageCell5.LocalizedCoordsLanguage = "";
            this.ImageCell5.Location = new System.Drawing.Point(572, 467);
            this.ImageCell5.Name = "ImageCell5";
            this.ImageCell5.ShowSelectedStatus = false;
            this.ImageCell5.Size = new System.Drawing.Size(127, 145);
            this.ImageCell5.TabIndex = 58;
            this.ImageCell5.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell6
            // 
            this.ImageCell6.FrameNumber = "FrameNumberLabel";
            this.ImageCell6.LocalizedCoordsLanguage = "";
            this.ImageCell6.Location = new System.Drawing.Point(56, 613);
            this.ImageCell6.Name = "ImageCell6";
            this.ImageCell6.ShowSelectedStatus = false;
            this.ImageCell6.Size = new System.Drawing.Size(127, 145);
            this.ImageCell6.TabIndex = 59;
            this.ImageCell6.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell7
            // 
            this.ImageCell7.FrameNumber = "FrameNumberLabel";
            this.ImageCell7.LocalizedCoordsLanguage = "";
            this.ImageCell7.Location = new System.Drawing.Point(185, 613);
            this.ImageCell7.Name = "ImageCell7";
            this.ImageCell7.ShowSelectedStatus = false;
            this.ImageCell7.Size = new System.Drawing.Size(127, 145);
            this.ImageCell7.TabIndex = 60;
            this.ImageCell7.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell8
            // 
            this.ImageCell8.FrameNumber = "FrameNumberLabel";
            this.ImageCell8.LocalizedCoordsLanguage = "";
            this.ImageCell8.Location = new System.Drawing.Point(314, 613);
            this.ImageCell8.Name = "ImageCell8";
            this.ImageCell8.ShowSelectedStatus = false;
            this.ImageCell8.Size = new System.Drawing.Size(127, 145);
            this.ImageCell8.TabIndex = 61;
            this.ImageCell8.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell9
            // 
            this.ImageCell9.FrameNumber = "FrameNumberLabel";
            this.ImageCell9.LocalizedCoordsLanguage = "";
            this.ImageCell9.Location = new System.Drawing.Point(443, 613);
            this.ImageCell9.Name = "ImageCell9";
            this.ImageCell9.ShowSelectedStatus = false;
            this.ImageCell9.Size = new System.Drawing.Size(127, 145);
            this.ImageCell9.TabIndex = 62;
            this.ImageCell9.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // ImageCell10
            // 
            this.ImageCell10.FrameNumber = "FrameNumberLabel";
            this.ImageCell10.LocalizedCoordsLanguage = "";
            this.ImageCell10.Location = new System.Drawing.Point(572, 613);
            this.ImageCell10.Name = "ImageCell10";
            this.ImageCell10.ShowSelectedStatus = false;
            this.ImageCell10.Size = new System.Drawing.Size(127, 145);
            this.ImageCell10.TabIndex = 63;
            this.ImageCell10.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // SpecialNoteImageBox
            // 
            this.SpecialNoteImageBox.DatabaseKey = "TN10InputInstructions.NoteTextBox";
            this.SpecialNoteImageBox.Location = new System.Drawing.Point(718, 247);
            this.SpecialNoteImageBox.Name = "SpecialNoteImageBox";
            this.SpecialNoteImageBox.Size = new System.Drawing.Size(300, 285);
            this.SpecialNoteImageBox.TabIndex = 64;
            // 
            // FormPrintScanInputDeviceInstructions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.labelButton2);
            this.Controls.Add(this.imageButton2);
            this.Controls.Add(this.labelButton1);
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.SpecialNoteLabel);
            this.Controls.Add(this.SpecialNoteImageBox);
            this.Controls.Add(this.ImageCell10);
            this.Controls.Add(this.ImageCell9);
            this.Controls.Add(this.ImageCell8);
            this.Controls.Add(this.ImageCell7);
            this.Controls.Add(this.ImageCell6);
            this.Controls.Add(this.ImageCell5);
            this.Controls.Add(this.ImageCell4);
            this.Controls.Add(this.ImageCell3);
            this.Controls.Add(this.ImageCell2);
            this.Controls.Add(this.ImageCell1);
            this.Controls.Add(this.textPageValue);
            this.Controls.Add(this.buttonBackground2);
            this.Controls.Add(this.buttonBackground1);
            this.Controls.Add(this.ImageCounterLabel);
            this.Controls.Add(this.NextImagesButton);
            this.Controls.Add(this.PreviousImagesButton);
            this.Name = "FormPrintScanInputDeviceInstructions";
            this.Controls.SetChildIndex(this.PreviousImagesButton, 0);
            this.Controls.SetChildIndex(this.NextImagesButton, 0);
            this.Controls.SetChildIndex(this.ImageCounterLabel, 0);
            this.Controls.SetChildIndex(this.buttonBackground1, 0);
            this.Controls.SetChildIndex(this.buttonBackground2, 0);
            this.Controls.SetChildIndex(this.textPageValue, 0);
            this.Controls.SetChildIndex(this.ImageCell1, 0);
            this.Controls.SetChildIndex(this.ImageCell2, 0);
            this.Controls.SetChildIndex(this.ImageCell3, 0);
            this.Controls.SetChildIndex(this.ImageCell4, 0);
            this.Controls.SetChildIndex(this.ImageCell5, 0);
            this.Controls.SetChildIndex(this.ImageCell6, 0);
            this.Controls.SetChildIndex(this.ImageCell7, 0);
            this.Controls.SetChildIndex(this.ImageCell8, 0);
            this.Controls.SetChildIndex(this.ImageCell9, 0);
            this.Controls.SetChildIndex(this.ImageCell10, 0);
            this.Controls.SetChildIndex(this.SpecialNoteImageBox, 0);
            this.Controls.SetChildIndex(this.SpecialNoteLabel, 0);
            this.Controls.SetChildIndex(this.imageButton1, 0);
            this.Controls.SetChildIndex(this.labelButton1, 0);
            this.Controls.SetChildIndex(this.imageButton2, 0);
            this.Controls.SetChildIndex(this.labelButton2, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #region "Events / Delegates"

        #region "IKioskViewTransition"

        /// <summary>
        /// Per-visit setup. Layout changes are wrapped in Suspend/ResumeLayout, and the controller
        /// events are subscribed before GenerateThumbnail is called. _popupdlgbusy is cleared at
        /// the end so a popup state from an earlier visit does not block input.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            ((Control)this).SuspendLayout();

            //
            // Set up button graphics and labels
            //
            imageButton1.DatabaseKey = mViewSettings.Navigator.GetAttribute("Button1Key", "");
            labelButton1.DatabaseKey = mViewSettings.Navigator.GetAttribute("Button1Label", "");
            // Visibility attribute values: "false" hides the button and its label, "batchonly"
            // shows them only when the controller reports batch mode, and any other value,
            // including the empty default, shows them.
            string vsb = mViewSettings.Navigator.GetAttribute("Button1Visible", "");
            if ("false" == vsb) imageButton1.Visible = labelButton1.Visible = false;
            // there isn't really any option of being visible and disabled
            else if ("batchonly" == vsb) imageButton1.Visible = labelButton1.Visible = MyController.UseBatchMode();
            else imageButton1.Visible = labelButton1.Visible = true;

            imageButton2.DatabaseKey = mViewSettings.Navigator.GetAttribute("Button2Key", "");
            labelButton2.DatabaseKey = mViewSettings.Navigator.GetAttribute("Button2Label", "");
            vsb = mViewSettings.Navigator.GetAttribute("Button2Visible", "");
            if ("false" == vsb) imageButton2.Visible = labelButton2.Visible = false;
            else if ("batchonly" == vsb) imageButton2.Visible = labelButton2.Visible = MyController.UseBatchMode();
            else imageButton2.Visible = labelButton2.Visible = true;

            // The smaller background is hidden only when both buttons are hidden.
            if (!imageButton1.Visible && !imageButton2.Visible) buttonBackground2.Visible = false;

            //hide *note* label and image box if GUIDE doesn't want it.
            SpecialNoteLabel.Visible = SpecialNoteImageBox.Visible = "false" != mViewSettings.Navigator.GetAttribute("NoteMessage", "");

            //
            // Set up instructions message 
            //
            MessageText = _mm.GetTextString(mViewSettings.Navigator.GetAttribute("Instructions", ""));

            //
            // create and set up animation control
            //
            //

            if (CustomControl == null)
            {
                // Only "Wireless" and "Scanner" create an animation, which is placed at (52, 79)
                // and brought to the front. Once created, it is reused on later activations
                // without rereading the attribute, until KioskViewRemoved disposes it.
                if ("Wireless" == mViewSettings.Navigator.GetAttribute("CustomControl", ""))
                {
                    CustomControl = new FormWirelessAnimation();
                    CustomControl.Location = new System.Drawing.Point(52, 79);
                    Controls.Add(CustomControl);
                    Controls.SetChildIndex(CustomControl, 0);        //zorder to top
                }
                else if ("Scanner" == mViewSettings.Navigator.GetAttribute("CustomControl", ""))
                {
                    CustomControl = new FormPrintScanAnimation();
                    CustomControl.Location = new System.Drawing.Point(52, 79);
                    Controls.Add(CustomControl);
                    Controls.SetChildIndex(CustomControl, 0);        //zorder to top
                }
            }

            //
            // remove any left-over images from previous orders
            //
            for (int i = 0; i < 10; ++i)
            {
                // Hide every cell and reset its background key, suffixed with the slot number 0–9,
                // so thumbnails from an earlier order do not remain.
                _imageCells[i].Visible = false;
                _imageCells[i].Background = "TN10InputInstructions.ThumbBackground" + i;
            }
            RefreshPictureCountAndArrows();

            ((Control)this).ResumeLayout();


            //
            // Make sure we can talk to the input device
            //
            MyController.ValidateInputDevice();

            //
            // add delegates to our controller for their events
            //
            MyController.ImageReceived += new image_ReceivedHandler(image_Received);
            // These subscriptions are removed again in PrepareToNavigate before any navigation
            // leaves the form.
            MyController.ImageIncoming += new image_IncomingHandler(image_Incoming);
            MyController.ImageError += new image_ErrorHandler(image_Error);
            MyController.ThumbnailReady += new ThumbNailReadyHandler(Thumbnail_Ready);

            //
            // Jump right to the last page, since the most-recent image will be on it
            //
            int index = MyController.NumberOfImages;
            // Picks the page that holds the newest image. With 25 images the last index is 24,
            // giving page 2. With 0 images the index stays 0, giving page 0. With exactly 10
            // images, index 9 stays on page 0.
            if (index > 0) index--;
            mImagePage = index / 10;

            // A thumbnail failure is logged and shown as a modal OK dialog that dismisses itself
            // after 300 seconds; activation then continues to the audio step.
            try
            {
                MyController.GenerateThumbnail(mImagePage);
            }
            catch (Exception ex)
            {
                //log it
                _logger.LogErr("Failure occurred while rendering thumbnails.  Exception: " + ex.ToString());

                KioskMessageBox displayMessage = new KioskMessageBox();
                displayMessage.ButtonDatabaseKeys = "Dialog.Button.OK";
                displayMessage.LabelDatabaseKeys = "Common.OK";
                displayMessage.AutoDismissButtonIndex = 0;
                displayMessage.AutoDismissSeconds = 300;

                // get display message content
                string text = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("ERROR_GENERIC_FATAL_ORDER", new String[] { "" });
                displayMessage.MessageDatabaseKey = text;

                displayMessage.Owner = this;
                displayMessage.BackgroundDatabaseKey = "Dialog.Background.Info";
                displayMessage.ShowDialog();
                displayMessage.Dispose();
                displayMessage = null;
            }

             _popupdlgbusy = false;
               //play audio instuctions
             PlayAudio();
        }
        /// <summary>
        /// Disposing the animation makes the next activation build a fresh one from the current
        /// CustomControl attribute.
        /// </summary>
        public void KioskViewRemoved()
        {
            if (CustomControl != null)
            {
                CustomControl.Visible = false;
                Controls.Remove(CustomControl);
                CustomControl.Dispose();
                CustomControl = null;
            }
        }

        #endregion

        #region "IKioskActionSettings"

        /// <summary>
        /// Indicates visibility of optional "Action Button"
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                // Same three-way rule as the on-form buttons: "false" hides, "batchonly" follows
                // batch mode, anything else shows.
                string vsb = mViewSettings.Navigator.GetAttribute("ButtonVisible", "");
                if ("false" == vsb) return false;
                // there isn't really any option of being visible and disabled
                else if ("batchonly" == vsb) return MyController.UseBatchMode();
                else return true;
            }
        }
        /// <summary>
        /// Returns graphic key for optional "Action Button" 
        /// </summary>
        public string ActionGraphicKey
        {
            get { return mViewSettings.Navigator.GetAttribute("ButtonKey", ""); }
        }
        
        /// <summary>
        /// Returns text key for optional "Action Button" 
        /// </summary>
        public string ActionTextKey
        {
            get { return mViewSettings.Navigator.GetAttribute("ButtonLabel", ""); }
        }
        #endregion

        #region "IButtonPlatform"

        /// <summary>
        /// Indicates that the form will use only the Wide button platform, no matter whether it is desktop or kiosk.
        /// </summary>
        public bool AlwaysUseWideButtonPlatform
        {
            get { return true; }
        }
        #endregion  

        #region "KioskForm overridden methods"

        /// <summary>
        /// Override of base Action button click handler
        /// </summary>
        public override void HandleAction()
        {
            // Ignored while the transfer popup is up or the form is suspended. Events are detached
            // before the controller is notified, so no image callbacks reach the form once the
            // controller acts on the click.
            if (_popupdlgbusy) return;
            if (!MyController.FormActive) return;
            PrepareToNavigate();
            MyController.ActionButtonClicked();
        }

        /// <summary>
        /// Override of base Previous button click handler
        /// </summary>
        public override void HandlePrevious()
        {
            if (_popupdlgbusy) return;
            if (!MyController.FormActive) return;
            PrepareToNavigate();
            MyController.PreviousButtonClicked();

            // The base handler runs only after the controller has been notified.
            base.HandlePrevious();
        }

        /// <summary>
        /// Override of base StartOver button click handler
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            // Start over is refused while the popup is busy. It returns true only when the user
            // confirms, the controller implements IKioskStartOverHandler, and that handler returns
            // true.
            if (_popupdlgbusy) return false;

            if (VerifyStartOver())
            {
                PrepareToNavigate();
                MyController.StartOverButtonClicked();

                // override to allow for dll customization
                IKioskStartOverHandler handler = Controller as IKioskStartOverHandler;
                if (handler != null)
                    return handler.HandleStartOver();
            }

            return false;
        }

        /// <summary>
        /// Override of base IdleTimeout dialog TimedOut event handler
        /// </summary>
        public override void TimeoutDialogTimedOut()
        {
            // Detach the controller events before the base class handles the timeout, so no image
            // callbacks reach the form afterwards.
            PrepareToNavigate();
            base.TimeoutDialogTimedOut();
        }

        /// <summary>
        /// Override of base IdleTimeout dialog StartOver click handler
        /// </summary>
        public override void TimeoutDialogStartOver()
        {
            // Same detaching as for the timeout, before the base start-over runs.
            PrepareToNavigate();
            base.TimeoutDialogStartOver();
        }
        #endregion

        #region "intrinsic button-specific methods"

        private void PreviousImagesButton_Click(object sender, EventArgs e)
        {
            if (_popupdlgbusy) return;
            // Page 0 has no previous page. Cells are hidden first so old thumbnails disappear
            // until the controller delivers the new page.
            if (mImagePage == 0) return;
            for(int i = 0; i < 10; ++i)
            {
                _imageCells[i].Visible = false;
            }
            MyController.GenerateThumbnail(--mImagePage);
            RefreshPictureCountAndArrows();
        }
        private void NextImagesButton_Click(object sender, EventArgs e)
        {
            if( _popupdlgbusy) return;
            // Refuses to move past the page holding the last image: with 25 images on page 2,
            // (2+1)*10 = 30 >= 25, so the click is ignored.
            if ((mImagePage+1) * 10 >= MyController.NumberOfImages) return;
            for (int i = 0; i < 10; ++i)
            {
                _imageCells[i].Visible = false;
            }
            MyController.GenerateThumbnail(++mImagePage);
            RefreshPictureCountAndArrows();
        }
        /// <summary>
        /// Both configurable buttons follow the same guard, detach, notify order as HandleAction.
        /// </summary>
        private void imageButton1_Click(object sender, EventArgs e)
        {
            if (_popupdlgbusy) return;
            if (!MyController.FormActive) return;
            PrepareToNavigate();
            MyController.Button1Clicked();
        }
        private void imageButton2_Click(object sender, EventArgs e)
        {
            if (_popupdlgbusy) return;
            if (!MyController.FormActive) return;
            PrepareToNavigate();
            MyController.Button2Clicked();
        }

        /// <summary>
        /// handler for any of the image cells being touched
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            // One touch handler is shared by all ten cells; it does nothing while suspended or
            // while the popup is busy.
            if (!MyController.FormActive) return;
            if (_popupdlgbusy) return;
            MediaSupport.Instance.PlayAudio("AUDIO_GENERALBUTTON", Velneto.RetailPlatform.Media.AudioCategory.ButtonSound);
            InstructionsImageCell cell = (InstructionsImageCell)sender;
            // FrameNumber holds the 1-based padded number set by image_Received or
            // Thumbnail_Ready, so "05" gives zero-based index 4, which goes to the controller.
            int frameNumber = int.Parse(cell.FrameNumber) - 1;  // these are 1-based
            PrepareToNavigate();
            MyController.ImageSelected(frameNumber);

        }

        /// <summary>
        /// Shows a full image as it arrives. Zero-sized images are dropped before any thread check.
        /// Calls from another thread are re-posted with BeginInvoke and return at once.
        /// </summary>
        protected virtual void image_Received(int index, Image img)
        {
           if (img != null)
           {
              if ((img.Height == 0) || (img.Width == 0))
              {
                 return;
              }
           }
            // Avoid cross-thread exceptions
            if (InvokeRequired)
            {
                //unlike the other handlers, using invoke here will trigger deadlock between CT an UI, use begininvoke instead
                BeginInvoke(new image_ReceivedHandler(image_Received), new object[] { index, img });
                return;
            }

            // Index 23 gives slot 3 on page 2. Slots 3–9 are hidden so images after it from an
            // earlier page disappear, while slots 0–2 stay.
            int imagecell = index % 10;
            mImagePage = index / 10;

            this.SuspendLayout();
            for (int i = imagecell; i < 10; ++i)
            {
                _imageCells[i].Visible = false;
            }

            // The label is the 1-based number padded to two digits: index 4 shows "05", and index
            // 99 shows "100".
            _imageCells[imagecell].FrameNumber = (index+1).ToString().PadLeft(2, '0');
            _imageCells[imagecell].DisplayedImage = img;
            _imageCells[imagecell].Visible = true;

            //image is received, it can render slowly dependent upon the load to the system.
            //gui shouldn't move on navigation until render is complete.
            _oldCursor =  Cursor.Current;
            // The wait cursor stays until Thumbnail_Ready restores the cursor saved here in
            // _oldCursor.
            Cursor.Current = Cursors.WaitCursor;

            this.ResumeLayout();
        }
        /// <summary>
        /// Reports a failed image with a modal alert whose text key comes from the controller and
        /// which auto-dismisses after 300 seconds. It then hides that image's slot. Cross-thread
        /// calls use a blocking Invoke.
        /// </summary>
        protected virtual void image_Error(int index)
        {
            // Avoid cross-thread exceptions
            if (InvokeRequired)
            {
                Invoke(new image_ErrorHandler(image_Error), new object[] { index });
                return;
            }

            KioskMessageBox errorDialog = new KioskMessageBox();
            errorDialog.TextColor = System.Drawing.Color.White;
            errorDialog.LabelDatabaseKeys = "Common.OK";
            errorDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            errorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            errorDialog.MessageDatabaseKey = MyController.DialogMessageKey;
            errorDialog.AutoDismissButtonIndex = 0;
            errorDialog.AutoDismissSeconds = 300;
            errorDialog.ShowDialog();
            errorDialog.Dispose();
            errorDialog = null;


            
            int imagecell = index % 10;
            mImagePage = index / 10;

            this.SuspendLayout();
            // An error on the first slot of a page clears the whole page; for example, index 20
            // hides all ten cells. Otherwise only the failed slot is hidden.
            if (imagecell == 0)
            {
                for (int i = 0; i < 10; ++i)
                {
                    _imageCells[i].Visible = false;
                }
            }
            _imageCells[imagecell].Visible = false;
            this.ResumeLayout();

        }

        /// <summary>
        /// Drives the transfer progress popup from byte counts reported by the controller,
        /// marshalling onto the UI thread with a blocking Invoke.
        /// </summary>
        protected virtual void image_Incoming(string ObjectName, int done, int total)
        {

            // Avoid cross-thread exceptions
            if (InvokeRequired)
            {
                Invoke(new image_IncomingHandler(image_Incoming), new object[] { ObjectName, done, total });
                return;
            }

            // create a FileInputProgress object if we need one
            if (_progressdlg == null)
            {
                _progressdlg = new FileInputProgress();
                _progressdlg.TextColor = System.Drawing.Color.White;
                _progressdlg.BackgroundDatabaseKey = "Common.ProgressBackground";
            }
            // We're done if done = total, so clear dialog and quit
            if (done == total)
            {
                // done equal to total means the transfer finished, so the popup is hidden and
                // input unblocked. This also covers done and total both being 0.
                _popupdlgbusy = false;
                _progressdlg.Hide();

                return;
            }

            //
            // setup the values for the dialog
            //
            // Get the database key, then get the actual message to show
            _progressdlg.TotalBytes = total;
            _progressdlg.DoneBytes = done;
           // With a known total the message shows "done / total" bytes; with a total of 0 only the
           // received count is shown.
           if (total != 0)
           {
              _progressdlg.MessageDatabaseKey = _mm.GetTextString("FormWirelessInstructions.ReceivingFile") + " " + ObjectName + "\n\n" + _mm.GetTextString("FormWirelessInstructions.BytesReceived") + " " + done.ToString() + " / " + total.ToString();
           }
           else
           {
              _progressdlg.MessageDatabaseKey = _mm.GetTextString("FormWirelessInstructions.ReceivingFile") + " " + ObjectName + "\n\n" + _mm.GetTextString("FormWirelessInstructions.BytesReceived") + " " + done.ToString();
           }

           // Setting the busy flag blocks buttons and cell touches until completion, or until a
           // thumbnail arrives.
           _popupdlgbusy = true;

           Cursor.Current = Cursors.WaitCursor;
            _progressdlg.Show();
        }

        /// <summary>
        /// Places a ready thumbnail in its slot. Unlike the other handlers, it checks FormActive
        /// before marshalling, so a suspended form drops the thumbnail.
        /// </summary>
        protected virtual void Thumbnail_Ready(int index, Image img, bool navigate)
        {
            if (!MyController.FormActive) return;
            // Avoid cross-thread exceptions
            if (InvokeRequired)
            {
                //unlike the other handlers, using invoke here will trigger deadlock between CT an UI, use begininvoke instead
                BeginInvoke(new ThumbNailReadyHandler(Thumbnail_Ready), new object[] { index, img, navigate});
                return;
            }
             // reading the image size may fail transiently while the image is still being retrieved,
             // so try twice with a short pause before giving up
             for (int i = 0; i < 2; i++)
             {
                 try
                 {
                     if (img != null)
                     {
                         if ((img.Height == 0) || (img.Width == 0))
                         {
                             return;
                         }
                     }
                 }
                 catch (Exception ex)
                 {
                     // Join(50) on the current thread just waits 50 ms before the second attempt.
                     // After a second failure the error is logged and the thumbnail is dropped.
                     if (i < 1)
                     {
                         System.Threading.Thread.CurrentThread.Join(50);
                         continue;
                     }
                     else
                     {
                         _logger.LogErr("FormPrintScanInputDeviceInstructions - exception getting the img width and / or height.{0}{1}", System.Environment.NewLine, ex);
                         return;
                     }
                 }
                 // Leave after the first successful size check, so the check runs at most twice.
                 break;
             }

             // Restores the cursor saved when the full image was received.
             Cursor.Current = _oldCursor;
             //Image is displayed, dismiss the dialog if its being shown.
             if (_progressdlg != null)
             {
                 // The popup is dismissed and input unblocked once any thumbnail shows, even if no
                 // done == total event came.
                 _popupdlgbusy = false;
                 _progressdlg.Hide();
             }

             // Only the slot is derived here and mImagePage is left unchanged; for example, index
             // 14 fills slot 4.
             int imagecell = index % 10;

             _imageCells[imagecell].FrameNumber = (index+1).ToString().PadLeft(2, '0');
             _imageCells[imagecell].Visible = true;
             try
             {
                 _imageCells[imagecell].DisplayedImage = img;
             }
             catch (Exception e)
             {
                 _logger.LogErr("FormPrintScanInputDeviceInstructions - Error in Thumbnail_Ready assigning img to _imageCells[imagecell].DisplayedImage" + e + e.StackTrace);
             }
            // Updates the total count and arrows to include the thumbnail just placed.
            RefreshPictureCountAndArrows();

             //
             // Got a new image, restart idle timeout since the device is sending images,
             // so we don't want to timeout on active printer
             //
             // we are using the thumbnails as an indicator (on the assumption a readable thumbnail implies that
             // the picture at full-resolution is also readable.)
            // Restart the idle timeout in the kioskform class
            // Since, 1) The printer is sending us images, so it's obviously busy and 2) 
            // The user will respond to this event with something if he's around
            // there's no reason to time out
            KioskIdleTimeout.Restart();

             // When the controller asks to navigate, events are detached and the image is selected
             // just as if its cell had been touched.
             if (navigate)
             {
                 PrepareToNavigate();
                 MyController.ImageSelected(index);
                   
             }
        }

        /// <summary>
        /// disconnects from numerous events fired by MyController before that  
        /// object is disposed in order to prevent endangerment of our form
        /// </summary>
        private void PrepareToNavigate()
        {
            // New delegate instances match the ones added in KioskViewActivated, because delegate
            // equality compares target and method. Removing a handler that was never added does
            // nothing.
            MyController.ImageReceived -= new image_ReceivedHandler(image_Received);
            MyController.ImageIncoming -= new image_IncomingHandler(image_Incoming);
            MyController.ImageError -= new image_ErrorHandler(image_Error);
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(Thumbnail_Ready);
        }

        /// <summary>
        /// Shows the total number of images in textPageValue and sets up the paging arrows for
        /// mImagePage.
        /// </summary>
        private void RefreshPictureCountAndArrows()
        { 
            int count = MyController.NumberOfImages;

            textPageValue.Text = count.ToString();

            // Arrows appear only when there are more than ten images. With 25 images, Next is
            // enabled on page 1 because 1 < 25 / 10 = 2, and disabled on page 2. Previous is
            // enabled on every page after 0.
            if (count > 10)
            {
                NextImagesButton.Visible = true;
                PreviousImagesButton.Visible = true;

                NextImagesButton.Enabled = mImagePage < (count / 10);
                PreviousImagesButton.Enabled = mImagePage > 0;
            }
            else
            {
                NextImagesButton.Visible = false;
                PreviousImagesButton.Visible = false;
            }

        }

        #endregion   //intrisic button specifc methods
        public void KioskViewReActivated()
        {
            // FormActive gates the button handlers, cell touches and Thumbnail_Ready. Suspension
            // sets it false, and reactivation sets it back to true.
            MyController.FormActive = true;
        }

        public void KioskViewSuspended()
        {
            MyController.FormActive = false;
        }
        #endregion   // key delegates
        #region "controller interface (from Device Manager class)"
        /// <summary>
        /// Contract the form needs from its controller: four image events, the image count, a
        /// device check, button notifications, image selection, a batch-mode query, per-page
        /// thumbnail generation, the active flag and the error message key.
        /// </summary>
        public interface IController
        {
            event image_ReceivedHandler ImageReceived;
            event image_IncomingHandler ImageIncoming;
            event image_ErrorHandler ImageError;
            event ThumbNailReadyHandler ThumbnailReady;

            int NumberOfImages { get; }

            bool ValidateInputDevice();
            void EnteringForm();

            void ActionButtonClicked();
            void PreviousButtonClicked();
            void StartOverButtonClicked();
            void Button1Clicked();
            void Button2Clicked();

            void ImageSelected(int index);
            bool UseBatchMode();
            void GenerateThumbnail(int imagepage);

            bool FormActive { get; set; }

            int MaxThumbnailsPerPage { get; set; }  // Designed so that FormWifiInstructions can reset this to 20 for its scrolldown.

            string DialogMessageKey { get; }
        }

        #endregion "controller interface (from Device Manager class)"

        private Cursor _oldCursor;

        #region "Dummy IController implementation for testing: gets rid of compile errors if no controller present"
        /// <summary>
        /// Inert controller returned by MyController in DebugMode. It never raises its events,
        /// reports zero images, reports batch mode so "batchonly" buttons show, and always reports
        /// the form active, ignoring writes.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region "IController Stubbed methods"
            ///////////////////////////////////////////////////////
            // IController Stubbed methods
            ///////////////////////////////////////////////////////

            public event image_ReceivedHandler ImageReceived;
            public event image_IncomingHandler ImageIncoming;
            public event image_ErrorHandler ImageError;
            public event ThumbNailReadyHandler ThumbnailReady;

            public int NumberOfImages
            {
                get { return 0; }
            }

            public bool ValidateInputDevice()
            {
                return true;
            }
            public void EnteringForm()
            {
            }


            public void ActionButtonClicked()
            {

            }
            public void PreviousButtonClicked()
            {

            }
            public void StartOverButtonClicked()
            {
            }
            public void Button1Clicked()
            {

            }
            public void Button2Clicked()
            {
            }

            public void ImageSelected(int index)
            {

            }
            public bool UseBatchMode()
            {
                return true;
            }
            public void GenerateThumbnail(int imagepage)
            {

            }
            public bool FormActive 
            { 
                get { return true; } 
                set {  } 
            }

            public int MaxThumbnailsPerPage 
            {
                get { return 10; }
                set { }
            }
            public string DialogMessageKey
            {
                get { return " "; }
            }

            #endregion "IController Stubbed methods"
        }
        #endregion "Dummy IController implementation for testing: gets rid of compile errors if no controller present"
    }
}
