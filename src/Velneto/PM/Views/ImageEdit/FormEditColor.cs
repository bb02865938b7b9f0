/*
 * A kiosk screen that lets the user step the red, green and blue levels of an image up or down and
 * compare the original with a live preview. Each arrow click reads one channel from the controller
 * returned by MyController, moves it by one within that controller's minimum and maximum, writes
 * it back, and re-renders afterViewer through SetViewerImage. SetupButtons rebuilds the value
 * labels and the enabled state of all six arrows from the controller. KioskViewActivated must run
 * each time the form is shown: it clears the flags, calls BeginEditing and renders both viewers.
 * The _rendering flag shuts out clicks and nested renders while a preview is being produced, and
 * the save button commits the edit through HandleAction.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Editing form for color.
    /// </summary>
    public class FormEditColor : KioskEditFormBase,
                        IKioskActionSettings,
                        IKioskViewTransition
    {
        // Required designer variable.
        private IContainer components = null;

        /// <summary>
        /// beforeViewer is rendered only in KioskViewActivated. afterViewer is rendered again after
        /// every stored channel change and after a reset.
        /// </summary>
        private ImaViewer beforeViewer, afterViewer;
        /// <summary>
        /// Arrow buttons come in pairs, one pair per channel. The click handlers and SetupButtons
        /// disable the arrow that points toward a limit while the channel sits at that limit.
        /// </summary>
        private ImageButton moreRed;
        private ImageButton lessRed;
        private ImageButton moreGreen;
        private ImageButton lessGreen;
        private ImageButton moreBlue;
        private ImageButton lessBlue;
        private ImageButton resetButton;
        private TransparentLabel beforeLabel;
        private TransparentLabel afterLabel;
        private TransparentLabel resetLabel;
        private TransparentLabel blueLabel;
        private TransparentLabel greenLabel;
        private TransparentLabel redLabel;
        /// <summary>
        /// These labels show the controller's current channel values, formatted with the invariant
        /// culture.
        /// </summary>
        private TransparentLabel redValueLabel;
        private TransparentLabel greenValueLabel;
        private TransparentLabel blueValueLabel;
        private ImageButton saveButton;
        private TransparentLabel saveLabel;
        private ImageBox originalBackground;
        private ImageBox editedBackground;
        private ImageBox navigationBackground;
        private ImageBox yellowReflect;
        private TransparentLabel previousLabel;
        private ImageButton previousButton;
        private ImageBox blueReflection1;
        private ImageButton startOverButton;
        private TransparentLabel startOverLabel;
        private ImageBox blueReflection2;
        private ImageBox originalPlatform;
        private ImageBox editedPlatform;
        private ImageBox redBackground;
        private ImageBox greenBackground;
        private ImageBox blueBackground;

        /// <summary>
        /// Records only exceptions caught in SetViewerImage.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        /// <summary>
        /// Created on first use by MyController and reused after that.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// True while SetViewerImage is producing a preview. While it is set, every click handler
        /// and SetViewerImage itself return at once.
        /// </summary>
        private bool _rendering;
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        /// <summary>
        /// The controller is not touched here, so nothing is rendered and no values are shown until
        /// KioskViewActivated runs.
        /// </summary>
        public FormEditColor(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormEditColor");
        }

        protected override void
        Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds, places and wires every control on a 1024x768 client area. Each
        /// SetChildIndex(..., 0) call brings that control to the front, so the last control moved
        /// ends up on top. Backgrounds are moved before the viewers and buttons that sit on them,
        /// which leaves them behind. The arrows, reset, save, previous and start-over buttons are
        /// the only controls with click handlers.
        /// </summary>
        private void
        InitializeComponent()
        {
            this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.moreBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moreRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moreGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resetLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.blueLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.greenLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.redLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.redValueLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.greenValueLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.blueValueLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.originalPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editedPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.redBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.greenBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();

            this.SuspendLayout();
            // 
            // beforeViewer
            // 
            this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(23, 92);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Text = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(412, 412);
            this.beforeViewer.TabIndex = 5;
            // 
            // afterViewer
            // 
            this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.afterViewer.ForeColor = System.Drawing.Color.White;
            this.afterViewer.Location = new System.Drawing.Point(459, 92);
            this.afterViewer.Name = "afterViewer";
            this.afterViewer.Text = "afterViewer";
            this.afterViewer.Size = new System.Drawing.Size(412, 412);
            this.afterViewer.TabIndex = 6;
            // 
            // moreBlue
            // 
            this.moreBlue.DatabaseKey = "Common.SmallArrowUp";
            this.moreBlue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreBlue.Hilighted = false;
            this.moreBlue.Location = new System.Drawing.Point(668, 592);
            this.moreBlue.Name = "moreBlue";
            this.moreBlue.Size = new System.Drawing.Size(75, 43);
            this.moreBlue.TabIndex = 7;
            this.moreBlue.TextAlignLocked = false;
            this.moreBlue.TextColorKey = null;
            this.moreBlue.TextDatabaseKey = null;
            this.moreBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreBlue.TextMargin = 0;
            this.moreBlue.TextOpacity = ((System.Byte)(255));
            this.moreBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreBlue.TextUseParentText = false;
            this.moreBlue.Trimming = System.Drawing.StringTrimming.Word;
            this.moreBlue.Click += new System.EventHandler(this.moreBlue_Click);
            // 
            // lessBlue
            // 
            this.lessBlue.DatabaseKey = "Common.SmallArrowDown";
            this.lessBlue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessBlue.Hilighted = false;
            this.lessBlue.Location = new System.Drawing.Point(668, 664);
            this.lessBlue.Name = "lessBlue";
            this.lessBlue.Size = new System.Drawing.Size(75, 43);
            this.lessBlue.TabIndex = 8;
            this.lessBlue.TextAlignLocked = false;
            this.lessBlue.TextColorKey = null;
            this.lessBlue.TextDatabaseKey = null;
            this.lessBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessBlue.TextMargin = 0;
            this.lessBlue.TextOpacity = ((System.Byte)(255));
            this.lessBlue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessBlue.TextUseParentText = false;
            this.lessBlue.Trimming = System.Drawing.StringTrimming.Word;
            this.lessBlue.Click += new System.EventHandler(this.lessBlue_Click);
            // 
            // lessRed
            // 
            this.lessRed.DatabaseKey = "Common.SmallArrowDown";
            this.lessRed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessRed.Hilighted = false;
            this.lessRed.Location = new System.Drawing.Point(468, 664);
            this.lessRed.Name = "lessRed";
            this.lessRed.Size = new System.Drawing.Size(75, 43);
            this.lessRed.TabIndex = 9;
            this.lessRed.TextAlignLocked = false;
            this.lessRed.TextColorKey = null;
            this.lessRed.TextDatabaseKey = null;
            this.lessRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessRed.TextMargin = 0;
            this.lessRed.TextOpacity = ((System.Byte)(255));
            this.lessRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessRed.TextUseParentText = false;
            this.lessRed.Trimming = System.Drawing.StringTrimming.Word;
            this.lessRed.Click += new System.EventHandler(this.lessRed_Click);
            // 
            // moreRed
            // 
            this.moreRed.DatabaseKey = "Common.SmallArrowUp";
            this.moreRed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreRed.Hilighted = false;
            this.moreRed.Location = new System.Drawing.Point(468, 592);
            this.moreRed.Name = "moreRed";
            this.moreRed.Size = new System.Drawing.Size(75, 43);
            this.moreRed.TabIndex = 10;
            this.moreRed.Text = "imageButton4";
            this.moreRed.TextAlignLocked = false;
            this.moreRed.TextColorKey = null;
            this.moreRed.TextDatabaseKey = null;
            this.moreRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreRed.TextMargin = 0;
            this.moreRed.TextOpacity = ((System.Byte)(255));
            this.moreRed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreRed.TextUseParentText = false;
            this.moreRed.Trimming = System.Drawing.StringTrimming.Word;
            this.moreRed.Click += new System.EventHandler(this.moreRed_Click);
            // 
            // moreGreen
            // 
            this.moreGreen.DatabaseKey = "Common.SmallArrowUp";
            this.moreGreen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreGreen.Hilighted = false;
            this.moreGreen.Location = new System.Drawing.Point(568, 592);
            this.moreGreen.Name = "moreGreen";
            this.moreGreen.Size = new System.Drawing.Size(75, 43);
            this.moreGreen.TabIndex = 11;
            this.moreGreen.TextAlignLocked = false;
            this.moreGreen.TextColorKey = null;
            this.moreGreen.TextDatabaseKey = null;
            this.moreGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreGreen.TextMargin = 0;
            this.moreGreen.TextOpacity = ((System.Byte)(255));
            this.moreGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreGreen.TextUseParentText = false;
            this.moreGreen.Trimming = System.Drawing.StringTrimming.Word;
            this.moreGreen.Click += new System.EventHandler(this.moreGreen_Click);
            // 
            // lessGreen
            // 
            this.lessGreen.DatabaseKey = "Common.SmallArrowDown";
            this.lessGreen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessGreen.Hilighted = false;
            this.lessGreen.Location = new System.Drawing.Point(568, 664);
            this.lessGreen.Name = "lessGreen";
            this.lessGreen.Size = new System.Drawing.Size(75, 43);
            this.lessGreen.TabIndex = 12;
            this.lessGreen.TextAlignLocked = false;
            this.lessGreen.TextColorKey = null;
            this.lessGreen.TextDatabaseKey = null;
            this.lessGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessGreen.TextMargin = 0;
            this.lessGreen.TextOpacity = ((System.Byte)(255));
            this.lessGreen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessGreen.TextUseParentText = false;
            this.lessGreen.Trimming = System.Drawing.StringTrimming.Word;
            this.lessGreen.Click += new System.EventHandler(this.lessGreen_Click);
            // 
            // resetButton
            // 
            this.resetButton.DatabaseKey = "Edit.Reset";
            this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.resetButton.Hilighted = false;
            this.resetButton.Location = new System.Drawing.Point(768, 608);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(79, 79);
            this.resetButton.TabIndex = 13;
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = null;
            this.resetButton.TextDatabaseKey = null;
            this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = ((System.Byte)(255));
            this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // beforeLabel
            // 
            this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.beforeLabel.ForeColor = System.Drawing.Color.White;
            this.beforeLabel.Location = new System.Drawing.Point(48, 536);
            this.beforeLabel.Name = "beforeLabel";
            this.beforeLabel.Size = new System.Drawing.Size(360, 24);
            this.beforeLabel.TabIndex = 17;
            this.beforeLabel.Text = "Original Picture";
            this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.beforeLabel.TextAlignLocked = false;
            this.beforeLabel.TextColorKey = null;
            this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.beforeLabel.TextMargin = 0;
            this.beforeLabel.TextOpacity = ((System.Byte)(255));
            this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforeLabel.TextUseParentText = true;
            this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterLabel
            // 
            this.afterLabel.DatabaseKey = "Edit.EditedPicture";
            this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.afterLabel.ForeColor = System.Drawing.Color.White;
            this.afterLabel.Location = new System.Drawing.Point(480, 536);
            this.afterLabel.Name = "afterLabel";
            this.afterLabel.Size = new System.Drawing.Size(368, 24);
            this.afterLabel.TabIndex = 18;
            this.afterLabel.Text = "Edited Picture";
            this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.afterLabel.TextAlignLocked = false;
            this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
            this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.afterLabel.TextMargin = 0;
            this.afterLabel.TextOpacity = ((System.Byte)(255));
            this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterLabel.TextUseParentText = true;
            this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resetLabel
            // 
            this.resetLabel.DatabaseKey = "Edit.Reset";
            this.resetLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.resetLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.resetLabel.ForeColor = System.Drawing.Color.White;
            this.resetLabel.Location = new System.Drawing.Point(760, 690);
            this.resetLabel.Name = "resetLabel";
            this.resetLabel.Size = new System.Drawing.Size(96, 48);
            this.resetLabel.TabIndex = 19;
            this.resetLabel.Text = "Reset";
            this.resetLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.resetLabel.TextAlignLocked = false;
            this.resetLabel.TextColorKey = null;
            this.resetLabel.TextDatabaseKey = "Edit.Reset";
            this.resetLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.resetLabel.TextMargin = 0;
            this.resetLabel.TextOpacity = ((System.Byte)(255));
            this.resetLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetLabel.TextUseParentText = true;
            this.resetLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // blueLabel
            // 
            this.blueLabel.DatabaseKey = "Edit.Blue";
            this.blueLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.blueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.blueLabel.ForeColor = System.Drawing.Color.White;
            this.blueLabel.Location = new System.Drawing.Point(673, 712);
            this.blueLabel.Name = "blueLabel";
            this.blueLabel.Size = new System.Drawing.Size(67, 41);
            this.blueLabel.TabIndex = 20;
            this.blueLabel.Text = "Blue";
            this.blueLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.blueLabel.TextAlignLocked = false;
            this.blueLabel.TextColorKey = null;
            this.blueLabel.TextDatabaseKey = "Edit.Blue";
            this.blueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.blueLabel.TextMargin = 0;
            this.blueLabel.TextOpacity = ((System.Byte)(255));
            this.blueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.blueLabel.TextUseParentText = true;
            this.blueLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // greenLabel
            // 
            this.greenLabel.DatabaseKey = "Edit.Green";
            this.greenLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.greenLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.greenLabel.ForeColor = System.Drawing.Color.White;
            this.greenLabel.Location = new System.Drawing.Point(573, 712);
            this.greenLabel.Name = "greenLabel";
            this.greenLabel.Size = new System.Drawing.Size(67, 41);
            this.greenLabel.TabIndex = 21;
            this.greenLabel.Text = "Green";
            this.greenLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.greenLabel.TextAlignLocked = false;
            this.greenLabel.TextColorKey = null;
            this.greenLabel.TextDatabaseKey = "Edit.Green";
            this.greenLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.greenLabel.TextMargin = 0;
            this.greenLabel.TextOpacity = ((System.Byte)(255));
            this.greenLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.greenLabel.TextUseParentText = true;
            this.greenLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // redLabel
            // 
            this.redLabel.DatabaseKey = "Edit.Red";
            this.redLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.redLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.redLabel.ForeColor = System.Drawing.Color.White;
            this.redLabel.Location = new System.Drawing.Point(472, 712);
            this.redLabel.Name = "redLabel";
            this.redLabel.Size = new System.Drawing.Size(67, 41);
            this.redLabel.TabIndex = 22;
            this.redLabel.Text = "Red";
            this.redLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.redLabel.TextAlignLocked = false;
            this.redLabel.TextColorKey = null;
            this.redLabel.TextDatabaseKey = "Edit.Red";
            this.redLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.redLabel.TextMargin = 0;
            this.redLabel.TextOpacity = ((System.Byte)(255));
            this.redLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.redLabel.TextUseParentText = true;
            this.redLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // redValueLabel
            // 
            this.redValueLabel.DatabaseKey = null;
            this.redValueLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.redValueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.redValueLabel.ForeColor = System.Drawing.Color.White;
            this.redValueLabel.Location = new System.Drawing.Point(480, 640);
            this.redValueLabel.Name = "redValueLabel";
            this.redValueLabel.Size = new System.Drawing.Size(51, 24);
            this.redValueLabel.TabIndex = 23;
            this.redValueLabel.Text = "label";
            this.redValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.redValueLabel.TextAlignLocked = false;
            this.redValueLabel.TextColorKey = null;
            this.redValueLabel.TextDatabaseKey = null;
            this.redValueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.redValueLabel.TextMargin = 0;
            this.redValueLabel.TextOpacity = ((System.Byte)(255));
            this.redValueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.redValueLabel.TextUseParentText = true;
            this.redValueLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // greenValueLabel
            // 
            this.greenValueLabel.DatabaseKey = null;
            this.greenValueLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.greenValueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.greenValueLabel.ForeColor = System.Drawing.Color.White;
            this.greenValueLabel.Location = new System.Drawing.Point(580, 640);
            this.greenValueLabel.Name = "greenValueLabel";
            this.greenValueLabel.Size = new System.Drawing.Size(51, 24);
            this.greenValueLabel.TabIndex = 24;
            this.greenValueLabel.Text = "label";
            this.greenValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.greenValueLabel.TextAlignLocked = false;
            this.greenValueLabel.TextColorKey = null;
            this.greenValueLabel.TextDatabaseKey = null;
            this.greenValueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.greenValueLabel.TextMargin = 0;
            this.greenValueLabel.TextOpacity = ((System.Byte)(255));
            this.greenValueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.greenValueLabel.TextUseParentText = true;
            this.greenValueLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // blueValueLabel
            // 
            this.blueValueLabel.DatabaseKey = null;
            this.blueValueLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.blueValueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.blueValueLabel.ForeColor = System.Drawing.Color.White;
            this.blueValueLabel.Location = new System.Drawing.Point(680, 640);
            this.blueValueLabel.Name = "blueValueLabel";
            this.blueValueLabel.Size = new System.Drawing.Size(51, 24);
            this.blueValueLabel.TabIndex = 25;
            this.blueValueLabel.Text = "label";
            this.blueValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.blueValueLabel.TextAlignLocked = false;
            this.blueValueLabel.TextColorKey = null;
            this.blueValueLabel.TextDatabaseKey = null;
            this.blueValueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText3;
            this.blueValueLabel.TextMargin = 0;
            this.blueValueLabel.TextOpacity = ((System.Byte)(255));
            this.blueValueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.blueValueLabel.TextUseParentText = true;
            this.blueValueLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonSound;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.saveButton.Hilighted = false;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.TabIndex = 24;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = ((System.Byte)(255));
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText1;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.Location = new System.Drawing.Point(904, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.TabIndex = 25;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText1;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((System.Byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // originalBackground
            // 
            this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
            this.originalBackground.Location = new System.Drawing.Point(9, 79);
            this.originalBackground.Name = "originalBackground";
            this.originalBackground.Size = new System.Drawing.Size(438, 440);
            this.originalBackground.TabIndex = 30;
            // 
            // editedBackground
            // 
            this.editedBackground.DatabaseKey = "Edit.EditedBackground";
            this.editedBackground.Location = new System.Drawing.Point(447, 79);
            this.editedBackground.Name = "editedBackground";
            this.editedBackground.Size = new System.Drawing.Size(438, 440);
            this.editedBackground.TabIndex = 31;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "Edit.NavigationPanel";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 441);
            this.navigationBackground.TabIndex = 32;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 33;
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.Location = new System.Drawing.Point(902, 320);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.TabIndex = 35;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((System.Byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonSound;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.previousButton.Hilighted = false;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.TabIndex = 34;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = ((System.Byte)(255));
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 36;
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonSound;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.startOverButton.Hilighted = false;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.TabIndex = 37;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = ((System.Byte)(255));
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.Location = new System.Drawing.Point(906, 452);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(104, 48);
            this.startOverLabel.TabIndex = 38;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelText2;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((System.Byte)(255));
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.TabIndex = 39;
            // 
            // originalPlatform
            // 
            this.originalPlatform.DatabaseKey = "Edit.OriginalPlatform";
            this.originalPlatform.Location = new System.Drawing.Point(9, 512);
            this.originalPlatform.Name = "originalPlatform";
            this.originalPlatform.Size = new System.Drawing.Size(438, 79);
            this.originalPlatform.TabIndex = 40;
            // 
            // editedPlatform
            // 
            this.editedPlatform.DatabaseKey = "Edit.EditedPlatform";
            this.editedPlatform.Location = new System.Drawing.Point(447, 512);
            this.editedPlatform.Name = "editedPlatform";
            this.editedPlatform.Size = new System.Drawing.Size(438, 249);
            this.editedPlatform.TabIndex = 41;
            // 
            // redBackground
            // 
            this.redBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
            this.redBackground.Location = new System.Drawing.Point(474, 640);
            this.redBackground.Name = "redBackground";
            this.redBackground.Size = new System.Drawing.Size(63, 22);
            this.redBackground.TabIndex = 26;
            // 
            // greenBackground
            // 
            this.greenBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
            this.greenBackground.Location = new System.Drawing.Point(574, 640);
            this.greenBackground.Name = "greenBackground";
            this.greenBackground.Size = new System.Drawing.Size(63, 22);
            this.greenBackground.TabIndex = 27;
            // 
            // blueBackground
            // 
            this.blueBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
            this.blueBackground.Location = new System.Drawing.Point(674, 640);
            this.blueBackground.Name = "blueBackground";
            this.blueBackground.Size = new System.Drawing.Size(63, 22);
            this.blueBackground.TabIndex = 44;
            // 
            // FormEditColor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.blueValueLabel);
            this.Controls.Add(this.blueLabel);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.resetLabel);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.lessGreen);
            this.Controls.Add(this.moreGreen);
            this.Controls.Add(this.moreRed);
            this.Controls.Add(this.lessRed);
            this.Controls.Add(this.lessBlue);
            this.Controls.Add(this.moreBlue);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.blueBackground);
            this.Controls.Add(this.greenValueLabel);
            this.Controls.Add(this.greenBackground);
            this.Controls.Add(this.redValueLabel);
            this.Controls.Add(this.redBackground);
            this.Controls.Add(this.redLabel);
            this.Controls.Add(this.greenLabel);
            this.Controls.Add(this.afterLabel);
            this.Controls.Add(this.editedPlatform);
            this.Controls.Add(this.beforeLabel);
            this.Controls.Add(this.originalPlatform);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.MessageTextKey = "FormEditColor.Message";
            this.Name = "FormEditColor";
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.originalPlatform, 0);
            this.Controls.SetChildIndex(this.beforeLabel, 0);
            this.Controls.SetChildIndex(this.editedPlatform, 0);
            this.Controls.SetChildIndex(this.afterLabel, 0);
            this.Controls.SetChildIndex(this.greenLabel, 0);
            this.Controls.SetChildIndex(this.redLabel, 0);
            this.Controls.SetChildIndex(this.redBackground, 0);
            this.Controls.SetChildIndex(this.redValueLabel, 0);
            this.Controls.SetChildIndex(this.greenBackground, 0);
            this.Controls.SetChildIndex(this.greenValueLabel, 0);
            this.Controls.SetChildIndex(this.blueBackground, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.moreBlue, 0);
            this.Controls.SetChildIndex(this.lessBlue, 0);
            this.Controls.SetChildIndex(this.lessRed, 0);
            this.Controls.SetChildIndex(this.moreRed, 0);
            this.Controls.SetChildIndex(this.moreGreen, 0);
            this.Controls.SetChildIndex(this.lessGreen, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.Controls.SetChildIndex(this.resetLabel, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.blueLabel, 0);
            this.Controls.SetChildIndex(this.blueValueLabel, 0);
            this.ResumeLayout(false);
        }

        #region Miscellaneous

        /// <summary>
        /// If Controller is null and DebugMode is on, this returns one DummyController, created
        /// lazily. Otherwise it casts Controller with "as", which yields null when Controller is
        /// absent or does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((Controller == null) && DebugMode)
                {
                    if(_dummy == null) {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }

                return Controller as IController;
            }
        }

        /// <summary>
        /// Reports the kiosk action as not visible. The form's own save button reaches HandleAction
        /// directly.
        /// </summary>
        public bool
        ActionVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The graphic key and the text key both return the same resource key.
        /// </summary>
        public string
        ActionGraphicKey
        {
            get
            {
                return "ICE_SAVE";
            }
        }

        public string
        ActionTextKey
        {
            get
            {
                return "ICE_SAVE";
            }
        }

        /// <summary>
        /// EndEditing(true) runs before the base implementation, so the controller commits the edit
        /// before base action handling begins.
        /// </summary>
        public override void
        HandleAction()
        {
            MyController.EndEditing(true);
            base.HandleAction();
        }

        /// <summary>
        /// The flags are cleared first so that a leftover _rendering value cannot block the renders
        /// below. BeginEditing must come before any render, because both previews are taken from
        /// the controller. Both viewers are rendered from the same controller state, so before and
        /// after start out identical.
        /// </summary>
        public void
        KioskViewActivated()
        {
            _rendering = false;
            _changesMade = false;

            // A new image each time the form is displayed. Because views may be reused,
            // object status is not reset by controller initializers so we do it here
            // everytime the form is displayed.
            MyController.BeginEditing();
            SetViewerImage(beforeViewer);
            SetupButtons();
            SetViewerImage(afterViewer);

            this.PlayAudio();
        }
 
        /// <summary>
        /// Saving goes through the same path as the kiosk action.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            HandleAction();
        }
        #endregion // Miscellaneous

        #region moreRed

        /// <summary>
        /// Raises red by one. The lower arrow is always re-enabled, because a step up leaves room
        /// to step down. Example with limits 0..9: Red 8 becomes 9, which equals MaxRed, so moreRed
        /// is disabled and 9 is stored and shown. A click that computes 10 fails the &lt;= check
        /// and changes nothing. _changesMade is set even when no value is stored.
        /// </summary>
        private void
        moreRed_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;

            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            if(!lessRed.Enabled)
            {
                lessRed.Enabled = true;
            }

            int current = MyController.Red;
            current = current +1;

            if(current == MyController.MaxRed)
            {
                moreRed.Enabled = false;
            }

            if(current <= MyController.MaxRed)
            {
                MyController.Red = current;
                redValueLabel.Text = current.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }

            // The cursor is restored on every path that gets past the _rendering check. Exceptions
            // during rendering are caught inside SetViewerImage.
            Cursor.Current = currCursor;
        }
        #endregion
        #region lessRed
        /// <summary>
        /// This mirrors moreRed_Click downward. Example with MinRed 0: Red 1 becomes 0, which
        /// equals the minimum, so lessRed is disabled and 0 is stored. A computed -1 fails the
        /// &gt;= check and is dropped.
        /// </summary>
        private void 
        lessRed_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
                return;

            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            if (!moreRed.Enabled)
            {
                moreRed.Enabled = true;
            }

            int current = MyController.Red;
            current = current - 1;

            if (current == MyController.MinRed)
            {
                lessRed.Enabled = false;
            }
            
            if(current >= MyController.MinRed)
            {
                MyController.Red = current;
                redValueLabel.Text = current.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }

            Cursor.Current = currCursor;
        }
        #endregion // moreRed, lessRed

        #region moreGreen
        /// <summary>
        /// Works the same way as the red handler, applied to the green channel and its limits.
        /// </summary>
        private void
        moreGreen_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;

            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            if(!lessGreen.Enabled)
            {
                lessGreen.Enabled = true;
            }

            int current = MyController.Green;
            current = current +1;

            if(current == MyController.MaxGreen)
            {
                moreGreen.Enabled = false;
            }

            if(current <= MyController.MaxGreen)
            {
                MyController.Green = current;
                greenValueLabel.Text = current.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }

            Cursor.Current = currCursor;
        }
        #endregion
        #region lessGreen
        /// <summary>
        /// Works the same way as lessRed_Click, applied to the green channel and its limits.
        /// </summary>
        private void 
        lessGreen_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
                return;

            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            if (!moreGreen.Enabled)
            {
                moreGreen.Enabled = true;
            }

            int current = MyController.Green;
            current = current - 1;

            if (current == MyController.MinGreen)
            {
                lessGreen.Enabled = false;
            }
            
            if(current >= MyController.MinGreen)
            {
                MyController.Green = current;
                greenValueLabel.Text = current.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }

            Cursor.Current = currCursor;
        }
        #endregion // moreGreen, lessGreen

        
        #region moreBlue
        /// <summary>
        /// Works the same way as the red handler, applied to the blue channel and its limits.
        /// </summary>
        private void 
        moreBlue_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
                return;

            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            if (!lessBlue.Enabled)
            {
                lessBlue.Enabled = true;
            }

            int current = MyController.Blue;
            current = current + 1;

            if(current == MyController.MaxBlue)
            {
                moreBlue.Enabled = false;
            }

            if(current <= MyController.MaxBlue)
            {
                MyController.Blue = current;
                blueValueLabel.Text = current.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }

            Cursor.Current = currCursor;
        }
        #endregion
        #region lessBlue
        /// <summary>
        /// Works the same way as lessRed_Click, applied to the blue channel and its limits.
        /// </summary>
        private void 
        lessBlue_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
                return;

            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            if (!moreBlue.Enabled)
            {
                moreBlue.Enabled = true;
            }

            int current = MyController.Blue;
            current = current - 1;

            if (current == MyController.MinBlue)
            {
                lessBlue.Enabled = false;
            }

            if(current >= MyController.MinBlue)
            {
                MyController.Blue = current;
                blueValueLabel.Text = current.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }

            Cursor.Current = currCursor;
        }
        #endregion // moreBlue, lessBlue

        #region resetButton
        /// <summary>
        /// Clears _changesMade and lets the controller restore its values. SetupButtons must run
        /// after Reset so that the labels and all six arrows reflect the restored values. Only
        /// afterViewer is rendered again.
        /// </summary>
        private void
        resetButton_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;

            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = false;

            MyController.Reset();
            SetupButtons();
            SetViewerImage(afterViewer);

            Cursor.Current = currCursor;
        }
        #endregion 

        /// <summary>
        /// Requests a square preview sized to the viewer's larger side and hands it to the viewer.
        /// Any exception is logged with its message and swallowed.
        /// </summary>
        void
        SetViewerImage(ImaViewer viewer)
        {
            if (_rendering)
                return;

            try
            {
                _rendering = true;

                    // Example: a 412x412 viewer asks for 412, and a 300x200 viewer would ask for
                    // 300.
                    int imaViewWidth = (viewer.Width > viewer.Height) ? viewer.Width : viewer.Height;
                    System.Drawing.Image image = MyController.GetPreviewImage(imaViewWidth);

                    // The image is disposed right after this assignment. That relies on the setter
                    // not keeping this exact image object for later drawing.
                    viewer.PreRenderedImageSource = image;
                    if(image != null){
                        image.Dispose();
                        image = null;
                    }
            }

            catch(Exception ex)
            {
                _logger.LogErr("Exception occurred in FormEditColor.SetViewerImage() : {0}.", ex.Message);
            }

            // This line is outside the try, but because the catch swallows everything it still
            // runs after a failure. Later renders are therefore not blocked.
            _rendering = false;
        }

        /// <summary>
        /// Each arrow is disabled exactly when its channel equals the matching bound. A value
        /// strictly inside the range leaves both arrows of that channel enabled. Example with the
        /// dummy controller: Red 0 with range 0..9 disables lessRed and enables moreRed.
        /// </summary>
        void
        SetupButtons()
        {
            redValueLabel.Text = MyController.Red.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            greenValueLabel.Text = MyController.Green.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            blueValueLabel.Text = MyController.Blue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

            if (MyController.Red == MyController.MinRed)
            {
                lessRed.Enabled = false;
            }
            else
            {
                lessRed.Enabled = true;
            }

            if (MyController.Red == MyController.MaxRed)
            {
                moreRed.Enabled = false;
            }
            else
            {
                moreRed.Enabled = true;
            }

            if (MyController.Green == MyController.MinGreen)
            {
                lessGreen.Enabled = false;
            }
            else
            {
                lessGreen.Enabled = true;
            }

            if (MyController.Green == MyController.MaxGreen)
            {
                moreGreen.Enabled = false;
            }
            else
            {
                moreGreen.Enabled = true;
            }

            if (MyController.Blue == MyController.MinBlue)
            {
                lessBlue.Enabled = false;
            }
            else
            {
                lessBlue.Enabled = true;
            }

            if (MyController.Blue == MyController.MaxBlue)
            {
                moreBlue.Enabled = false;
            }
            else
            {
                moreBlue.Enabled = true;
            }
        }

        /// <summary>
        /// Forwards to the base navigation handler.
        /// </summary>
        private void previousButton_Click(object sender, EventArgs e)
        {
            this.HandlePrevious();
        }

        /// <summary>
        /// Forwards to the base start-over handler.
        /// </summary>
        private void startOverButton_Click(object sender, EventArgs e)
        {
            this.HandleStartOver();
        }

        /// <summary>
        /// Both properties return false, but the form's own previous and start-over buttons still
        /// call the base handlers.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        #region IController Interface
        /// <summary>
        /// Defines what a controller must supply for this form. Min and Max bound each channel
        /// value the click handlers write, and the preview comes from the controller's current
        /// values.
        /// </summary>
        public interface IController
        {
            void            EnteringForm();
            void            BeginEditing();
            void            EndEditing(bool commit);
            void            Reset();
            /// <summary>
            /// The caller owns the returned image. SetViewerImage disposes it after assigning it to
            /// a viewer.
            /// </summary>
            System.Drawing.Image  GetPreviewImage(int maxDimension);

            int             MaxRed              { get; }
            int             MinRed              { get; }
            int             Red                 { get; set; }
            int             MaxGreen            { get; }
            int             MinGreen            { get; }
            int             Green               { get; set; }
            int             MaxBlue             { get; }
            int             MinBlue             { get; }
            int             Blue                { get; set; }
        }
        #endregion // IController Interface

        #region Design Mode Dummy Controller

        public class DummyController : KioskFormController, IController
        {
            public
            DummyController(Navigator navigator) : base(navigator)
                                            {}
            public void     EnteringForm()
            {
            }

            public void
            BeginEditing()
            {
            }

            public void
            EndEditing(bool commit)
            {
            }

            public void
            Reset()
            {
            }

            public System.Drawing.Image
            GetPreviewImage(int maxDimension)
            {
                // Returns a blank square bitmap of the requested size, which SetViewerImage
                // disposes after use.
                return new System.Drawing.Bitmap(maxDimension, maxDimension);
            }

            public int MaxRed
            {
                get { return 9; }
            }
            public int MinRed
            {
                get { return 0; }
            }
            public int Red
            {
                get { return 0; }
                set {}
            }
            public int MaxGreen
            {
                get { return 9; }
            }
            public int MinGreen
            {
                get { return 0; }
            }
            public int Green
            {
                get { return 0; }
                set {}
            }
            public int MaxBlue
            {
                get { return 9; }
            }
            public int MinBlue
            {
                get { return 0; }
            }
            public int Blue
            {
                get { return 0; }
                set {}
            }

        } // DummyController
        #endregion // Design Mode Dummy Controller
    }

}
