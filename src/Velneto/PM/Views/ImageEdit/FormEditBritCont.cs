/*
 * A kiosk screen shows an original and an edited preview side by side and lets the user step
 * brightness and contrast up or down one unit at a time, within limits set by the controller. All
 * values and image rendering go through MyController. That is the attached Controller or, in debug
 * mode with none attached, a DummyController. KioskViewActivated must run first: it starts editing
 * on the controller, renders both previews and syncs the value labels and arrow buttons to the
 * controller's current values. Each arrow click writes the new value to the controller and
 * re-renders only the after viewer, and the Done button commits through HandleAction. The
 * _rendering flag is shared by every click handler and SetViewerImage so that input arriving while
 * a preview is being produced is ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#region Custom using statements
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;


using Velneto.RetailPlatform.NGLU;

using System.Globalization;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;

using Velneto.PM.Views.Keyboards;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
#endregion

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormEditBritCont.
    /// </summary>
    public class FormEditBritCont : KioskEditFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, IKioskViewTransition
    {
        #region Private member variables

        // These private vars are assigned values by
        // designer, do not change them before InitializeComponents();
        private ImageButton moreBright;
        private ImageButton lessBright;
        private ImageButton moreCont;
        private ImageButton lessCont;
        private ImageButton resetButton;
        private TransparentLabel brightnessLabel;
        private TransparentLabel contrastLabel;
        private TransparentLabel beforeLabel;
        private TransparentLabel afterLabel;
        private TransparentLabel britEditValue;
        private TransparentLabel contEditValue;
        private TransparentLabel resetLabel;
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
        private ImageBox brightnessBackground;
        private ImageBox contrastBackground;
        private ImaViewer beforeViewer;
        private ImaViewer afterViewer;

        private IContainer components;
        private LoggingHelper _logger;
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Created lazily by MyController on first debug-mode access and then reused, so there is
        /// at most one per form.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// Set to true only while SetViewerImage is fetching a preview; every value-changing
        /// handler returns immediately while it is true.
        /// </summary>
        private bool _rendering;

        #endregion

        #region Constructors

        /// <summary>
        /// Runtime constructor
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormEditBritCont(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Designer controls must exist before the logger or any handler touches them.
            InitializeComponent();
            _logger = new LoggingHelper("FormEditBritCont");

        }

        #endregion



        #region Cleanup

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, and the base disposal always
            // runs afterwards.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
     
        #region InitializeComponent



        /// <summary>
        /// Designer life-cycle method for initializing components
        /// </summary>
        private void InitializeComponent()
        {
            this.moreBright = new ImageButton();
            this.lessBright = new ImageButton();
            this.moreCont = new ImageButton();
            this.lessCont = new ImageButton();
            this.resetButton = new ImageButton();
            this.brightnessLabel = new TransparentLabel();
            this.contrastLabel = new TransparentLabel();
            this.resetLabel = new TransparentLabel();
            this.beforeLabel = new TransparentLabel();
            this.afterLabel = new TransparentLabel();
            this.britEditValue = new TransparentLabel();
            this.contEditValue = new TransparentLabel();
            this.saveButton = new ImageButton();
            this.saveLabel = new TransparentLabel();
            this.beforeViewer = new ImaViewer();
            this.afterViewer = new ImaViewer();
            this.originalBackground = new ImageBox();
            this.editedBackground = new ImageBox();
            this.navigationBackground = new ImageBox();
            this.yellowReflect = new ImageBox();
            this.previousLabel = new TransparentLabel();
            this.previousButton = new ImageButton();
            this.blueReflection1 = new ImageBox();
            this.startOverButton = new ImageButton();
            this.startOverLabel = new TransparentLabel();
            this.blueReflection2 = new ImageBox();
            this.originalPlatform = new ImageBox();
            this.editedPlatform = new ImageBox();
            this.brightnessBackground = new ImageBox();
            this.contrastBackground = new ImageBox();
            this.SuspendLayout();
            // 
            // moreBright
            // 
            this.moreBright.DatabaseKey = "Common.SmallArrowUp";
            this.moreBright.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.moreBright.Hilighted = false;
            this.moreBright.Location = new System.Drawing.Point(496, 592);
            this.moreBright.Name = "moreBright";
            this.moreBright.Size = new System.Drawing.Size(75, 43);
            this.moreBright.TabIndex = 6;
            this.moreBright.TextAlignLocked = false;
            this.moreBright.TextColorKey = null;
            this.moreBright.TextDatabaseKey = null;
            this.moreBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.moreBright.TextMargin = 0;
            this.moreBright.TextOpacity = ((byte)(255));
            this.moreBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreBright.TextUseParentText = false;
            this.moreBright.Trimming = System.Drawing.StringTrimming.Word;
            this.moreBright.Click += new System.EventHandler(this.moreBright_Click);
            // 
            // lessBright
            // 
            this.lessBright.DatabaseKey = "Common.SmallArrowDown";
            this.lessBright.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.lessBright.Hilighted = false;
            this.lessBright.Location = new System.Drawing.Point(496, 664);
            this.lessBright.Name = "lessBright";
            this.lessBright.Size = new System.Drawing.Size(75, 43);
            this.lessBright.TabIndex = 7;
            this.lessBright.TextAlignLocked = false;
            this.lessBright.TextColorKey = null;
            this.lessBright.TextDatabaseKey = null;
            this.lessBright.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.lessBright.TextMargin = 0;
            this.lessBright.TextOpacity = ((byte)(255));
            this.lessBright.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessBright.TextUseParentText = false;
            this.lessBright.Trimming = System.Drawing.StringTrimming.Word;
            this.lessBright.Click += new System.EventHandler(this.lessBright_Click);
            // 
            // moreCont
            // 
            this.moreCont.DatabaseKey = "Common.SmallArrowUp";
            this.moreCont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.moreCont.Hilighted = false;
            this.moreCont.Location = new System.Drawing.Point(624, 592);
            this.moreCont.Name = "moreCont";
            this.moreCont.Size = new System.Drawing.Size(74, 43);
            this.moreCont.TabIndex = 8;
            this.moreCont.TextAlignLocked = false;
            this.moreCont.TextColorKey = null;
            this.moreCont.TextDatabaseKey = null;
            this.moreCont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.moreCont.TextMargin = 0;
            this.moreCont.TextOpacity = ((byte)(255));
            this.moreCont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreCont.TextUseParentText = false;
            this.moreCont.Trimming = System.Drawing.StringTrimming.Word;
            this.moreCont.Click += new System.EventHandler(this.moreCont_Click);
            // 
            // lessCont
            // 
            this.lessCont.DatabaseKey = "Common.SmallArrowDown";
            this.lessCont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.lessCont.Hilighted = false;
            this.lessCont.Location = new System.Drawing.Point(624, 664);
            this.lessCont.Name = "lessCont";
            this.lessCont.Size = new System.Drawing.Size(75, 43);
            this.lessCont.TabIndex = 9;
            this.lessCont.TextAlignLocked = false;
            this.lessCont.TextColorKey = null;
            this.lessCont.TextDatabaseKey = null;
            this.lessCont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.lessCont.TextMargin = 0;
            this.lessCont.TextOpacity = ((byte)(255));
            this.lessCont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessCont.TextUseParentText = false;
            this.lessCont.Trimming = System.Drawing.StringTrimming.Word;
            this.lessCont.Click += new System.EventHandler(this.lessCont_Click);
            // 
            // resetButton
            // 
            this.resetButton.DatabaseKey = "Edit.Reset";
            this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.resetButton.Hilighted = false;
            this.resetButton.Location = new System.Drawing.Point(768, 608);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(79, 79);
            this.resetButton.TabIndex = 10;
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = null;
            this.resetButton.TextDatabaseKey = null;
            this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = ((byte)(255));
            this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // brightnessLabel
            // 
            this.brightnessLabel.DatabaseKey = "Edit.Brightness";
            this.brightnessLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.brightnessLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.brightnessLabel.ForeColor = System.Drawing.Color.White;
            this.brightnessLabel.Location = new System.Drawing.Point(472, 714);
            this.brightnessLabel.Name = "brightnessLabel";
            this.brightnessLabel.Size = new System.Drawing.Size(126, 38);
            this.brightnessLabel.TabIndex = 16;
            this.brightnessLabel.Text = "Brightness";
            this.brightnessLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.brightnessLabel.TextAlignLocked = false;
            this.brightnessLabel.TextColorKey = null;
            this.brightnessLabel.TextDatabaseKey = "Edit.Brightness";
            this.brightnessLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.brightnessLabel.TextMargin = 0;
            this.brightnessLabel.TextOpacity = ((byte)(255));
            this.brightnessLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.brightnessLabel.TextUseParentText = true;
            this.brightnessLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // contrastLabel
            // 
            this.contrastLabel.DatabaseKey = "Edit.Contrast";
            this.contrastLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.contrastLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.contrastLabel.ForeColor = System.Drawing.Color.White;
            this.contrastLabel.Location = new System.Drawing.Point(611, 714);
            this.contrastLabel.Name = "contrastLabel";
            this.contrastLabel.Size = new System.Drawing.Size(103, 38);
            this.contrastLabel.TabIndex = 17;
            this.contrastLabel.Text = "Contrast";
            this.contrastLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.contrastLabel.TextAlignLocked = false;
            this.contrastLabel.TextColorKey = null;
            this.contrastLabel.TextDatabaseKey = "Edit.Contrast";
            this.contrastLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.contrastLabel.TextMargin = 0;
            this.contrastLabel.TextOpacity = ((byte)(255));
            this.contrastLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.contrastLabel.TextUseParentText = true;
            this.contrastLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resetLabel
            // 
            this.resetLabel.DatabaseKey = "Edit.Reset";
            this.resetLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.resetLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.resetLabel.ForeColor = System.Drawing.Color.White;
            this.resetLabel.Location = new System.Drawing.Point(760, 690);
            this.resetLabel.Name = "resetLabel";
            this.resetLabel.Size = new System.Drawing.Size(96, 48);
            this.resetLabel.TabIndex = 18;
            this.resetLabel.Text = "Reset";
            this.resetLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.resetLabel.TextAlignLocked = false;
            this.resetLabel.TextColorKey = null;
            this.resetLabel.TextDatabaseKey = "Edit.Reset";
            this.resetLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.resetLabel.TextMargin = 0;
            this.resetLabel.TextOpacity = ((byte)(255));
            this.resetLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetLabel.TextUseParentText = true;
            this.resetLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforeLabel
            // 
            this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.beforeLabel.ForeColor = System.Drawing.Color.White;
            this.beforeLabel.Location = new System.Drawing.Point(48, 536);
            this.beforeLabel.Name = "beforeLabel";
            this.beforeLabel.Size = new System.Drawing.Size(360, 24);
            this.beforeLabel.TabIndex = 19;
            this.beforeLabel.Text = "Original Picture";
            this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.beforeLabel.TextAlignLocked = false;
            this.beforeLabel.TextColorKey = null;
            this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.beforeLabel.TextMargin = 0;
            this.beforeLabel.TextOpacity = ((byte)(255));
            this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforeLabel.TextUseParentText = true;
            this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterLabel
            // 
            this.afterLabel.DatabaseKey = "Edit.EditedPicture";
            this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.afterLabel.ForeColor = System.Drawing.Color.White;
            this.afterLabel.Location = new System.Drawing.Point(480, 536);
            this.afterLabel.Name = "afterLabel";
            this.afterLabel.Size = new System.Drawing.Size(368, 24);
            this.afterLabel.TabIndex = 20;
            this.afterLabel.Text = "Edited Picture";
            this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.afterLabel.TextAlignLocked = false;
            this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
            this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.afterLabel.TextMargin = 0;
            this.afterLabel.TextOpacity = ((byte)(255));
            this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterLabel.TextUseParentText = true;
            this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // britEditValue
            // 
            this.britEditValue.DatabaseKey = null;
            this.britEditValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.britEditValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.britEditValue.ForeColor = System.Drawing.Color.White;
            this.britEditValue.Location = new System.Drawing.Point(508, 640);
            this.britEditValue.Name = "britEditValue";
            this.britEditValue.Size = new System.Drawing.Size(51, 24);
            this.britEditValue.TabIndex = 21;
            this.britEditValue.Text = "label";
            this.britEditValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.britEditValue.TextAlignLocked = false;
            this.britEditValue.TextColorKey = null;
            this.britEditValue.TextDatabaseKey = null;
            this.britEditValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.britEditValue.TextMargin = 0;
            this.britEditValue.TextOpacity = ((byte)(255));
            this.britEditValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.britEditValue.TextUseParentText = true;
            this.britEditValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // contEditValue
            // 
            this.contEditValue.DatabaseKey = null;
            this.contEditValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.contEditValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.contEditValue.ForeColor = System.Drawing.Color.White;
            this.contEditValue.Location = new System.Drawing.Point(636, 640);
            this.contEditValue.Name = "contEditValue";
            this.contEditValue.Size = new System.Drawing.Size(51, 24);
            this.contEditValue.TabIndex = 22;
            this.contEditValue.Text = "label";
            this.contEditValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.contEditValue.TextAlignLocked = false;
            this.contEditValue.TextColorKey = null;
            this.contEditValue.TextDatabaseKey = null;
            this.contEditValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditText;
            this.contEditValue.TextMargin = 0;
            this.contEditValue.TextOpacity = ((byte)(255));
            this.contEditValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.contEditValue.TextUseParentText = true;
            this.contEditValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ActionButton;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.saveButton.Hilighted = false;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.TabIndex = 24;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = ((byte)(255));
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tab_Label;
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
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tab_Label;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforeViewer
            // 
            this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(23, 92);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Text = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(412, 412);
            this.beforeViewer.TabIndex = 28;
            // 
            // afterViewer
            // 
            this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.afterViewer.ForeColor = System.Drawing.Color.White;
            this.afterViewer.Location = new System.Drawing.Point(459, 92);
            this.afterViewer.Name = "afterViewer";
            this.afterViewer.Text = "afterViewer";
            this.afterViewer.Size = new System.Drawing.Size(412, 412);
            this.afterViewer.TabIndex = 29;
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
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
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
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ActionButton;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.previousButton.Hilighted = false;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.TabIndex = 34;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = ((byte)(255));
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
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ActionButton;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.startOverButton.Hilighted = false;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.TabIndex = 37;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Generic;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = ((byte)(255));
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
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
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EditLabel;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((byte)(255));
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
            // brightnessBackground
            // 
            this.brightnessBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
            this.brightnessBackground.Location = new System.Drawing.Point(502, 640);
            this.brightnessBackground.Name = "brightnessBackground";
            this.brightnessBackground.Size = new System.Drawing.Size(63, 22);
            this.brightnessBackground.TabIndex = 42;
            // 
            // contrastBackground
            // 
            this.contrastBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
            this.contrastBackground.Location = new System.Drawing.Point(630, 640);
            this.contrastBackground.Name = "contrastBackground";
            this.contrastBackground.Size = new System.Drawing.Size(63, 22);
            this.contrastBackground.TabIndex = 43;
            // 
            // FormEditBritCont
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.resetLabel);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.lessCont);
            this.Controls.Add(this.moreCont);
            this.Controls.Add(this.contEditValue);
            this.Controls.Add(this.contrastBackground);
            this.Controls.Add(this.contrastLabel);
            this.Controls.Add(this.moreBright);
            this.Controls.Add(this.lessBright);
            this.Controls.Add(this.brightnessLabel);
            this.Controls.Add(this.britEditValue);
            this.Controls.Add(this.brightnessBackground);
            this.Controls.Add(this.afterLabel);
            this.Controls.Add(this.editedPlatform);
            this.Controls.Add(this.beforeLabel);
            this.Controls.Add(this.originalPlatform);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.MessageTextKey = "FormEditBritCont.Message";
            this.Name = "FormEditBritCont";
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.originalPlatform, 0);
            this.Controls.SetChildIndex(this.beforeLabel, 0);
            this.Controls.SetChildIndex(this.editedPlatform, 0);
            this.Controls.SetChildIndex(this.afterLabel, 0);
            this.Controls.SetChildIndex(this.brightnessBackground, 0);
            this.Controls.SetChildIndex(this.britEditValue, 0);
            this.Controls.SetChildIndex(this.brightnessLabel, 0);
            this.Controls.SetChildIndex(this.lessBright, 0);
            this.Controls.SetChildIndex(this.moreBright, 0);
            this.Controls.SetChildIndex(this.contrastLabel, 0);
            this.Controls.SetChildIndex(this.contrastBackground, 0);
            this.Controls.SetChildIndex(this.contEditValue, 0);
            this.Controls.SetChildIndex(this.moreCont, 0);
            this.Controls.SetChildIndex(this.lessCont, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.Controls.SetChildIndex(this.resetLabel, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns the attached Controller cast with as, which yields null if the controller does
        /// not implement IController. Only when no controller is attached and DebugMode is on does
        /// it substitute the shared DummyController, built with a null navigator.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);

                    return _dummy;
                }
                else
                    return (Controller as IController);
            }
        }

        /// <summary>
        /// The form keeps no brightness or contrast of its own; it always reads them back from
        /// here. It calls GetPreviewImage after setting a value, passing the larger side of the
        /// target viewer, for example 412 for a 412 by 412 viewer.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void BeginEditing();
            void EndEditing(bool commit);
            void Reset(); 
            Image GetPreviewImage(int maxDimension);
            int MaxBrightness { get; }
            int MinBrightness { get; }
            int Brightness{ get; set;}
            int MaxContrast { get; }
            int MinContrast { get; }
            int Contrast { get; set;}

        }
    
        /// <summary>
        /// Keeps no state: Brightness and Contrast always read 0 whatever is assigned. For example,
        /// with max 9, each up-click computes 0 + 1 = 1, so the label keeps showing 1 and the arrow
        /// is never disabled by reaching 9.
        /// </summary>
        public class DummyController : KioskFormController,IController
        {
            public DummyController(Navigator navigator):base(navigator)
            {
            }

           
            #region IController Members

            public void EnteringForm()
            {
            }

            public void BeginEditing()
            {
            }

            public void EndEditing(bool commit)
            {
            }

            public void Reset()
            {
            }

            public Image GetPreviewImage(int maxDimension)
            {
                // Returns a blank square bitmap of the requested size; SetViewerImage disposes it
                // after handing it to the viewer.
                return new Bitmap(maxDimension, maxDimension);
            }

            public int MaxBrightness
            {
                get { return 9; }
            }
            public int MinBrightness
            {
                get { return 0; }
            }
            public int Brightness
            {
                get { return 0; }
                set {} // do nothing
            }
            
            public int MaxContrast
            {
                get { return 9; }
            }
            public int MinContrast
            {
                get { return 0; }
            }
            public int Contrast
            {
                get { return 0; }
                set {} // do nothing
            }

            #endregion
        }

        #region IKioskActionSettings Members

        /// <summary>
        /// Hides the base action button; the form's own saveButton reaches HandleAction directly.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return "ICE_SAVE"; }
        }

        public string ActionTextKey
        {
            get { return "ICE_SAVE"; }
        }
        #endregion

        /// <summary>
        /// Commits the edit on the controller before the base handling runs.
        /// </summary>
        public override void HandleAction()
        {
              MyController.EndEditing(true);
            base.HandleAction();
        }

        #region IKioskViewTransition Members

        /// <summary>
        /// Clears _rendering in case a flag was left set, so the first previews are not skipped.
        /// BeginEditing runs before any preview is requested. The before viewer is filled from the
        /// same GetPreviewImage call as the after viewer, so it shows what the controller renders
        /// at activation, before any click on this form changes a value.
        /// </summary>
        public void KioskViewActivated()
        {
            _changesMade = false;
            _rendering = false;
            MyController.BeginEditing();
            SetViewerImage(beforeViewer);
            SetupButtons();
            SetViewerImage(afterViewer);
            PlayAudio();
        }

        #endregion

        private void saveButton_Click(object sender, System.EventArgs e)
        {
             HandleAction();
        }

        /// <summary>
        /// Example with max 9: at 8 the new value 9 equals the max, so this arrow is disabled, and
        /// since 9 &lt;= 9 it is applied and rendered. If the value were already 9, the result 10
        /// is neither equal to nor under the max, so nothing is applied, though _changesMade is
        /// still set.
        /// </summary>
        private void moreBright_Click(object sender, System.EventArgs e)
        {
            if (_rendering) return;
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;
            // A step up always leaves room to step down, so the opposite arrow is re-enabled.
            if (lessBright.Enabled == false) lessBright.Enabled = true;
            int val = MyController.Brightness;
            val = val + 1;
            if (val == MyController.MaxBrightness ) 
            {
                moreBright.Enabled = false;
            }
            if (val <= MyController.MaxBrightness)
            {
                MyController.Brightness = val;
                britEditValue.Text = val.ToString(NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }
            // The cursor saved on entry is restored even when the value was out of range and
            // nothing was applied.
            Cursor.Current = cur;
        }

        /// <summary>
        /// Mirrors moreBright_Click for contrast, with the same equality check disabling the arrow
        /// on reaching MaxContrast.
        /// </summary>
        private void moreCont_Click(object sender, System.EventArgs e)
        {
            if (_rendering) return;
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;
            if (lessCont.Enabled == false) lessCont.Enabled = true;
            int val = MyController.Contrast;
            val = val + 1;
            if (val == MyController.MaxContrast )
            {
                moreCont.Enabled = false;
            }
            if (val <= MyController.MaxContrast)
            {
                MyController.Contrast = val;
                contEditValue.Text = val.ToString(NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }
            Cursor.Current = cur;
        }
      
        /// <summary>
        /// Example with min 0: at 1 the new value 0 equals the min, so this arrow is disabled and 0
        /// is applied. At 0 the result -1 fails the &gt;= check and nothing is applied.
        /// </summary>
        private void lessBright_Click(object sender, System.EventArgs e)
        {
            if (_rendering) return;
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;
            if (moreBright.Enabled == false) moreBright.Enabled = true;
            int val = MyController.Brightness;
            val = val - 1;
            if (val == MyController.MinBrightness )
            {
                lessBright.Enabled = false;
            }
            if (val >= MyController.MinBrightness)
            {
                MyController.Brightness = val;
                britEditValue.Text = val.ToString(NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }
            Cursor.Current = cur;
        }

        /// <summary>
        /// Mirrors lessBright_Click for contrast against MinContrast.
        /// </summary>
        private void lessCont_Click(object sender, System.EventArgs e)
        {
            if (_rendering) return;
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;
            if (moreCont.Enabled == false) moreCont.Enabled = true;
            int val = MyController.Contrast;
            val = val - 1;
            if (val == MyController.MinContrast )
            {
                lessCont.Enabled = false;
            }
            if (val >= MyController.MinContrast)
            {
                MyController.Contrast = val;
                contEditValue.Text = val.ToString(NumberFormatInfo.InvariantInfo);
                SetViewerImage(afterViewer);
            }
            Cursor.Current = cur;
        }

        /// <summary>
        /// Unlike the arrows, this clears _changesMade. After the controller resets, SetupButtons
        /// re-reads both values to fix labels and arrow states, and only the after viewer is
        /// re-rendered.
        /// </summary>
        private void resetButton_Click(object sender, System.EventArgs e)
        {
            if (_rendering) return;
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = false;
            MyController.Reset();
            SetupButtons();
            SetViewerImage(afterViewer);
            Cursor.Current = cur;
        }

        /// <summary>
        /// Returns at once if a render is already in progress, so nested calls triggered during
        /// rendering are dropped rather than queued.
        /// </summary>
        private void SetViewerImage(ImaViewer viewer)
        {
            if (_rendering) return;
            try
            {
                _rendering = true;
                int maxDimension = (viewer.Width > viewer.Height) ? viewer.Width : viewer.Height;
                Image srcImage = MyController.GetPreviewImage(maxDimension);
                viewer.PreRenderedImageSource = srcImage;
                if (srcImage != null)
                {
                    // The form disposes the returned image right after assigning it to the viewer
                    // and keeps no reference of its own.
                    srcImage.Dispose();
                    srcImage = null;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a failed preview never interrupts the
                // click that caused it.
                _logger.LogErr("Exception occurred in FormEditBritCont.SetViewerImage() : {0}.", ex.Message);
            }
            // Cleared after the try and catch so that a failed render does not block later clicks.
            _rendering = false;
        }

        /// <summary>
        /// Reads every value fresh from the controller. Each arrow is disabled exactly when its
        /// value sits on the matching limit; for example, a brightness of 0 with range 0 to 9
        /// disables lessBright and enables moreBright.
        /// </summary>
        private void SetupButtons()
        {
            britEditValue.Text = MyController.Brightness.ToString(NumberFormatInfo.InvariantInfo);
            contEditValue.Text = MyController.Contrast.ToString(NumberFormatInfo.InvariantInfo);

            if (MyController.Brightness == MyController.MinBrightness)
            {
               lessBright.Enabled = false;
            }
            else
            {
                lessBright.Enabled = true;
            }
            if (MyController.Brightness == MyController.MaxBrightness)
            {
                moreBright.Enabled = false;
            }
            else
            {
                moreBright.Enabled = true;
            }
            if (MyController.Contrast == MyController.MinContrast)
            {
                lessCont.Enabled = false;
            }
            else
            {
                lessCont.Enabled = true;
            }
            if (MyController.Contrast == MyController.MaxContrast)
            {
                moreCont.Enabled = false;
            }
            else
            {
                moreCont.Enabled = true;
            }
        }
        /// <summary>
        /// These two buttons belong to this form; the base Previous and Start Over buttons are
        /// hidden by the overrides below.
        /// </summary>
        private void previousButton_Click(object sender, System.EventArgs e)
        {
            HandlePrevious();
        }

        private void startOverButton_Click(object sender, System.EventArgs e)
        {
             HandleStartOver();
        }

        /// <summary>
        /// Returning false hides the base form's Previous button, leaving previousButton as the
        /// only way back from this screen.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returning false likewise hides the base Start Over button in favour of startOverButton.
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }
    }
}
