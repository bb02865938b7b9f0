/*
 * Shows installable borders six to a page and lets the user mark each one with a quantity of one
 * or zero, alongside total and selected counts, a disk usage percentage and the current language.
 * All product data and quantities sit behind the nested IController, reached through MyController,
 * which falls back to a lazily created dummy in debug mode when no controller is set.
 * KioskViewActivated initialises the controller, works out the page from the selected product and
 * clears the six cells; a 10 ms Windows Forms timer then fills one cell per tick and, when the
 * page is complete, hides the please-wait box and sets the paging buttons. Cell clicks,
 * select-all/none and paging write quantities or the selected index back to the controller and
 * then refresh the counts through updateUI. Derived forms adjust text and behaviour through
 * virtual hooks such as getBorderLanguageText, InitLocalizationMessage and the select-all/none
 * handlers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Management;
using LanguageDefinition = Velneto.RetailPlatform.Media.Languages.LanguageDefinition;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// base view for selecting borders to install.
    /// </summary>
    public class SelectBordersFormBase : Velneto.PM.GUIComponents.SetupKioskFormBase, IKioskViewTransition
    {
        #region Member Fields and Properties
        #region protected fields

        /// <summary>
        /// Clicking calls OneOfEachBtn_Click, which sets every product's quantity to 1;
        /// NoneOfEachBtn does the same with 0.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton OneOfEachBtn;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton NoneOfEachBtn;

        /// <summary>
        /// Bounds that updateDiskUsage(int) clamps a percentage into before displaying it, so 120
        /// shows as "100 %" and -5 as "0 %".
        /// </summary>
        protected int usageBarMin = 0;
        protected int usageBarMax = 100;
        /// <summary>
        /// Read and written only through setCurrentDiskUsagePct and getCurrentDiskUsagePct;
        /// updateDiskUsage does not use it, and the displayed value comes from the controller
        /// instead.
        /// </summary>
        protected int currentDiskUsagePct = 50;

        protected Velneto.RetailPlatform.Logging.LoggingHelper mLog;

        /// <summary>
        /// Every controller access in this form goes through here. With no Controller and DebugMode
        /// on, one BorderBaseDummyController is created on first use and returned on every later
        /// call. Otherwise Controller is cast with as, so a controller of another type yields null
        /// and the next member access throws a NullReferenceException.
        /// </summary>
        protected IController MyController
        {
            get
            {
                // Manage the case where the dummy is needed.
                if (Controller == null && DebugMode)
                {
                    if (this._dummy == null)
                        _dummy = new BorderBaseDummyController(null);
                    return this._dummy;
                }

                return Controller as IController;
            }
        }

        /// <summary>
        /// Media singleton used for the localized text lookups in this form.
        /// </summary>
        protected Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        /// <summary>
        /// Notifies the implementation if it has been requested to show
        /// language info. It does not guarantee that it is appropriate to
        /// show due to multi-language design.
        /// </summary>
        protected bool showLanguageIcon;
        #endregion

        #region private fields
        private ImageButton NextBtn;
        private ImageButton PreviousBtn;
        private ImageBox BorderCountBkgnd;
        private TransparentLabel BorderCountLbl;
        private TransparentLabel BorderCount;
        private BorderCell imageCell1;
        private BorderCell imageCell2;
        private BorderCell imageCell3;
        private BorderCell imageCell4;
        private BorderCell imageCell5;
        private BorderCell imageCell6;

        /// <summary>
        /// Cell i on screen shows product currPage * numImageCells + i. The constructor fills this
        /// array in on-screen order: top row cells 1 to 3, then bottom row cells 4 to 6.
        /// </summary>
        protected BorderCell[] imageCells;

        /// <summary>
        /// Zero-based page index; page p covers products p*6 through p*6+5. Only KioskViewActivated
        /// and the Next and Previous handlers change it.
        /// </summary>
        private int currPage;
        /// <summary>
        /// When true, SetNextPrevButtonStates leaves both paging buttons enabled on every page once
        /// there is more than one page.
        /// </summary>
        protected bool pageWapping = false;

        /// <summary>
        /// Cells per page. It must equal the length of imageCells, because the paging arithmetic
        /// and every cell loop use it as the bound.
        /// </summary>
        private int numImageCells;
        /// <summary>
        /// Non-null only while a cell-filling pass is scheduled. UpdateImageCells starts it only
        /// when it is null, and each tick sets it back to null before deciding whether to schedule
        /// another.
        /// </summary>
        private System.Windows.Forms.Timer updateTimer;
        protected TransparentLabel BorderSelectCount;
        private ImageBox BorderSelectCountBkgnd;
        private ImageBox diskUsageProgressBar;
        private ImageBox panel4ButtonPlatform;
        private ImageBox imageBox1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // Dummy controller used in debug mode when no controller is set.
        private BorderBaseDummyController _dummy;

        #endregion

        protected TransparentLabel OneOfEachLbl;
        protected TransparentLabel NoneOfEachLbl;
        protected TransparentLabel BorderSelectCountLbl;
        protected ImageBox panelHorzLine;
        protected TransparentLabel currentLangLabel;
        protected TransparentLabel currentLangValue;
        protected TransparentLabel DiskSpaceUsageLabel;
        protected TransparentLabel diskSpaceUsageValue;
        protected TransparentLabel languageInfoLabel;
        protected ImageButton languageInfoBtn;

        /// <summary>
        /// Wait box shown while cells load. InitPleaseWait replaces it with a new instance each
        /// time it runs.
        /// </summary>
        protected KioskMessageBox pleaseWaitBox;

        /// <summary>
        /// Result of the last CheckBordersAll or CheckBordersSelected call, set on activation,
        /// after every cell click and after select-all/none. It is protected and not read within
        /// this class.
        /// </summary>
        protected bool checkCanInstall;
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent must run before the cells are copied into imageCells, because it
        /// creates them. InitPleaseWait comes last so that the wait box exists before any
        /// activation calls showPleaseWait.
        /// </summary>
        public SelectBordersFormBase(ViewSettings viewSettings)
            :base(viewSettings)
        {
            // Required for Windows Form Designer support
            mLog = new LoggingHelper("SelectBordersFormBase");
            mLog.LogEvent(EventSeverity.Informational, "SelectBordersFormBase created");

            InitializeComponent();
            
            imageCells = new Velneto.PM.Views.InstallBorders.BorderCell[6];
            imageCells[0] = imageCell1;
            imageCells[1] = imageCell2;
            imageCells[2] = imageCell3;
            imageCells[3] = imageCell4;
            imageCells[4] = imageCell5;
            imageCells[5] = imageCell6;

            numImageCells = 6;
            BorderPanelVisible = false;
            ButtonPlatformVisible = false;

            InitPleaseWait();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OneOfEachBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.NoneOfEachBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.NextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.PreviousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.BorderCountBkgnd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.BorderCountLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.OneOfEachLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.NoneOfEachLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BorderCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageCell1 = new Velneto.PM.Views.InstallBorders.BorderCell();
            this.imageCell2 = new Velneto.PM.Views.InstallBorders.BorderCell();
            this.imageCell3 = new Velneto.PM.Views.InstallBorders.BorderCell();
            this.imageCell4 = new Velneto.PM.Views.InstallBorders.BorderCell();
            this.imageCell5 = new Velneto.PM.Views.InstallBorders.BorderCell();
            this.imageCell6 = new Velneto.PM.Views.InstallBorders.BorderCell();
            this.BorderSelectCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BorderSelectCountLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BorderSelectCountBkgnd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.diskSpaceUsageValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.currentLangLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.DiskSpaceUsageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.diskUsageProgressBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.currentLangValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.panelHorzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.panel4ButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.languageInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.languageInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // OneOfEachBtn
            // 
            this.OneOfEachBtn.DatabaseKey = "Setup.BordersSelectAll";
            this.OneOfEachBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.OneOfEachBtn.Hilighted = false;
            this.OneOfEachBtn.IdentifierForControl = null;
            this.OneOfEachBtn.Location = new System.Drawing.Point(756, 248);
            this.OneOfEachBtn.Name = "OneOfEachBtn";
            this.OneOfEachBtn.Size = new System.Drawing.Size(79, 79);
            this.OneOfEachBtn.StaticContentControl = true;
            this.OneOfEachBtn.TabIndex = 6;
            this.OneOfEachBtn.Text = "imageButton1";
            this.OneOfEachBtn.TextAlignLocked = false;
            this.OneOfEachBtn.TextColorKey = null;
            this.OneOfEachBtn.TextDatabaseKey = null;
            this.OneOfEachBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.OneOfEachBtn.TextMargin = 0;
            this.OneOfEachBtn.TextOpacity = 255;
            this.OneOfEachBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OneOfEachBtn.TextUseParentText = false;
            this.OneOfEachBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.OneOfEachBtn.Click += new System.EventHandler(this.OneOfEachBtn_Click);
            // 
            // NoneOfEachBtn
            // 
            this.NoneOfEachBtn.DatabaseKey = "Setup.BordersDeselectAll";
            this.NoneOfEachBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.NoneOfEachBtn.Hilighted = false;
            this.NoneOfEachBtn.IdentifierForControl = null;
            this.NoneOfEachBtn.Location = new System.Drawing.Point(901, 248);
            this.NoneOfEachBtn.Name = "NoneOfEachBtn";
            this.NoneOfEachBtn.Size = new System.Drawing.Size(79, 79);
            this.NoneOfEachBtn.StaticContentControl = true;
            this.NoneOfEachBtn.TabIndex = 8;
            this.NoneOfEachBtn.Text = "imageButton1";
            this.NoneOfEachBtn.TextAlignLocked = false;
            this.NoneOfEachBtn.TextColorKey = null;
            this.NoneOfEachBtn.TextDatabaseKey = null;
            this.NoneOfEachBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.NoneOfEachBtn.TextMargin = 0;
            this.NoneOfEachBtn.TextOpacity = 255;
            this.NoneOfEachBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.NoneOfEachBtn.TextUseParentText = false;
            this.NoneOfEachBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.NoneOfEachBtn.Click += new System.EventHandler(this.NoneOfEachBtn_Click);
            // 
            // NextBtn
            // 
            this.NextBtn.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.NextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.NextBtn.Hilighted = false;
            this.NextBtn.IdentifierForControl = null;
            this.NextBtn.Location = new System.Drawing.Point(699, 687);
            this.NextBtn.Name = "NextBtn";
            this.NextBtn.Size = new System.Drawing.Size(53, 76);
            this.NextBtn.StaticContentControl = true;
            this.NextBtn.TabIndex = 9;
            this.NextBtn.Text = "imageButton1";
            this.NextBtn.TextAlignLocked = false;
            this.NextBtn.TextColorKey = null;
            this.NextBtn.TextDatabaseKey = null;
            this.NextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.NextBtn.TextMargin = 0;
            this.NextBtn.TextOpacity = 255;
            this.NextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.NextBtn.TextUseParentText = false;
            this.NextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.NextBtn.Click += new System.EventHandler(this.NextBtn_Click);
            // 
            // PreviousBtn
            // 
            this.PreviousBtn.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.PreviousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PreviousBtn.Hilighted = false;
            this.PreviousBtn.IdentifierForControl = null;
            this.PreviousBtn.Location = new System.Drawing.Point(6, 687);
            this.PreviousBtn.Name = "PreviousBtn";
            this.PreviousBtn.Size = new System.Drawing.Size(53, 76);
            this.PreviousBtn.StaticContentControl = true;
            this.PreviousBtn.TabIndex = 10;
            this.PreviousBtn.Text = "imageButton1";
            this.PreviousBtn.TextAlignLocked = false;
            this.PreviousBtn.TextColorKey = null;
            this.PreviousBtn.TextDatabaseKey = null;
            this.PreviousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PreviousBtn.TextMargin = 0;
            this.PreviousBtn.TextOpacity = 255;
            this.PreviousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PreviousBtn.TextUseParentText = false;
            this.PreviousBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.PreviousBtn.Click += new System.EventHandler(this.PreviousBtn_Click);
            // 
            // BorderCountBkgnd
            // 
            this.BorderCountBkgnd.DatabaseKey = "Common.AmountBox";
            this.BorderCountBkgnd.Location = new System.Drawing.Point(768, 676);
            this.BorderCountBkgnd.Name = "BorderCountBkgnd";
            this.BorderCountBkgnd.Size = new System.Drawing.Size(98, 22);
            this.BorderCountBkgnd.TabIndex = 11;
            // 
            // BorderCountLbl
            // 
            this.BorderCountLbl.DatabaseKey = "SelectBordersFormBase.TotalBorders";
            this.BorderCountLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderCountLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.BorderCountLbl.ForeColor = System.Drawing.Color.White;
            this.BorderCountLbl.IdentifierForControl = null;
            this.BorderCountLbl.Location = new System.Drawing.Point(752, 642);
            this.BorderCountLbl.Name = "BorderCountLbl";
            this.BorderCountLbl.Size = new System.Drawing.Size(128, 32);
            this.BorderCountLbl.StaticContentControl = true;
            this.BorderCountLbl.TabIndex = 14;
            this.BorderCountLbl.Text = "[Total Borders]";
            this.BorderCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BorderCountLbl.TextAlignLocked = false;
            this.BorderCountLbl.TextColorKey = null;
            this.BorderCountLbl.TextDatabaseKey = "SelectBordersFormBase.TotalBorders";
            this.BorderCountLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.BorderCountLbl.TextMargin = 0;
            this.BorderCountLbl.TextOpacity = 255;
            this.BorderCountLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BorderCountLbl.TextUseParentText = true;
            this.BorderCountLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // OneOfEachLbl
            // 
            this.OneOfEachLbl.DatabaseKey = "FormSelectBordersToInstall.OneOfEachLbl";
            this.OneOfEachLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.OneOfEachLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.OneOfEachLbl.ForeColor = System.Drawing.Color.White;
            this.OneOfEachLbl.IdentifierForControl = null;
            this.OneOfEachLbl.Location = new System.Drawing.Point(731, 328);
            this.OneOfEachLbl.Name = "OneOfEachLbl";
            this.OneOfEachLbl.Size = new System.Drawing.Size(129, 48);
            this.OneOfEachLbl.StaticContentControl = true;
            this.OneOfEachLbl.TabIndex = 17;
            this.OneOfEachLbl.Text = "[Select All]";
            this.OneOfEachLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.OneOfEachLbl.TextAlignLocked = false;
            this.OneOfEachLbl.TextColorKey = null;
            this.OneOfEachLbl.TextDatabaseKey = "FormSelectBordersToInstall.OneOfEachLbl";
            this.OneOfEachLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.OneOfEachLbl.TextMargin = 0;
            this.OneOfEachLbl.TextOpacity = 255;
            this.OneOfEachLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OneOfEachLbl.TextUseParentText = true;
            this.OneOfEachLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // NoneOfEachLbl
            // 
            this.NoneOfEachLbl.DatabaseKey = "FormSelectBordersToInstall.NoneOfEachLbl";
            this.NoneOfEachLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.NoneOfEachLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.NoneOfEachLbl.ForeColor = System.Drawing.Color.White;
            this.NoneOfEachLbl.IdentifierForControl = null;
            this.NoneOfEachLbl.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.NoneOfEachLbl.Location = new System.Drawing.Point(876, 328);
            this.NoneOfEachLbl.Name = "NoneOfEachLbl";
            this.NoneOfEachLbl.Size = new System.Drawing.Size(128, 48);
            this.NoneOfEachLbl.StaticContentControl = true;
            this.NoneOfEachLbl.TabIndex = 19;
            this.NoneOfEachLbl.Text = "[Deselect All]";
            this.NoneOfEachLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.NoneOfEachLbl.TextAlignLocked = false;
            this.NoneOfEachLbl.TextColorKey = null;
            this.NoneOfEachLbl.TextDatabaseKey = "FormSelectBordersToInstall.NoneOfEachLbl";
            this.NoneOfEachLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.NoneOfEachLbl.TextMargin = 0;
            this.NoneOfEachLbl.TextOpacity = 255;
            this.NoneOfEachLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.NoneOfEachLbl.TextUseParentText = true;
            this.NoneOfEachLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BorderCount
            // 
            this.BorderCount.DatabaseKey = null;
            this.BorderCount.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.BorderCount.ForeColor = System.Drawing.Color.White;
            this.BorderCount.IdentifierForControl = null;
            this.BorderCount.Location = new System.Drawing.Point(768, 676);
            this.BorderCount.Name = "BorderCount";
            this.BorderCount.Size = new System.Drawing.Size(98, 22);
            this.BorderCount.StaticContentControl = true;
            this.BorderCount.TabIndex = 20;
            this.BorderCount.Text = "0";
            this.BorderCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BorderCount.TextAlignLocked = false;
            this.BorderCount.TextColorKey = null;
            this.BorderCount.TextDatabaseKey = null;
            this.BorderCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.BorderCount.TextMargin = 0;
            this.BorderCount.TextOpacity = 255;
            this.BorderCount.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BorderCount.TextUseParentText = true;
            this.BorderCount.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageCell1
            // 
            this.imageCell1.FrameNumberLabel = "label";
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(54, 82);
            this.imageCell1.MaxProductQuantity = 999;
            this.imageCell1.Name = "imageCell1";
            this.imageCell1.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
            this.imageCell1.ProductCategory = "";
            this.imageCell1.ProductLang = null;
            this.imageCell1.ProductNameLabel = "";
            this.imageCell1.ProductOutType = "";
            this.imageCell1.ProductQuantity = 0;
            this.imageCell1.ProductSizeCollection = "";
            this.imageCell1.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
            this.imageCell1.Selected = false;
            this.imageCell1.ShowActionButton = true;
            this.imageCell1.ShowFullProductName = true;
            this.imageCell1.ShowLanguages = false;
            this.imageCell1.Size = new System.Drawing.Size(214, 342);
            this.imageCell1.TabIndex = 23;
            this.imageCell1.Click += new System.EventHandler(this.imageCell1_Click);
            this.imageCell1.QuantityChanged += new System.EventHandler(this.imageCell1_QuantityChanged);
            // 
            // imageCell2
            // 
            this.imageCell2.FrameNumberLabel = "label";
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(270, 82);
            this.imageCell2.MaxProductQuantity = 999;
            this.imageCell2.Name = "imageCell2";
            this.imageCell2.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
            this.imageCell2.ProductCategory = "";
            this.imageCell2.ProductLang = null;
            this.imageCell2.ProductNameLabel = "";
            this.imageCell2.ProductOutType = "";
            this.imageCell2.ProductQuantity = 0;
            this.imageCell2.ProductSizeCollection = "";
            this.imageCell2.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
            this.imageCell2.Selected = false;
            this.imageCell2.ShowActionButton = true;
            this.imageCell2.ShowFullProductName = true;
            this.imageCell2.ShowLanguages = false;
            this.imageCell2.Size = new System.Drawing.Size(214, 342);
            this.imageCell2.TabIndex = 24;
            this.imageCell2.Click += new System.EventHandler(this.imageCell2_Click);
            this.imageCell2.QuantityChanged += new System.EventHandler(this.imageCell2_QuantityChanged);
            // 
            // imageCell3
            // 
            this.imageCell3.FrameNumberLabel = "label";
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(486, 82);
            this.imageCell3.MaxProductQuantity = 999;
            this.imageCell3.Name = "imageCell3";
            this.imageCell3.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
            this.imageCell3.ProductCategory = "";
            this.imageCell3.ProductLang = null;
            this.imageCell3.ProductNameLabel = "";
            this.imageCell3.ProductOutType = "";
            this.imageCell3.ProductQuantity = 0;
            this.imageCell3.ProductSizeCollection = "";
            this.imageCell3.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
            this.imageCell3.Selected = false;
            this.imageCell3.ShowActionButton = true;
            this.imageCell3.ShowFullProductName = true;
            this.imageCell3.ShowLanguages = false;
            this.imageCell3.Size = new System.Drawing.Size(214, 342);
            this.imageCell3.TabIndex = 25;
            this.imageCell3.Click += new System.EventHandler(this.imageCell3_Click);
            this.imageCell3.QuantityChanged += new System.EventHandler(this.imageCell3_QuantityChanged);
            // 
            // imageCell4
            // 
            this.imageCell4.FrameNumberLabel = "label";
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(54, 424);
            this.imageCell4.MaxProductQuantity = 999;
            this.imageCell4.Name = "imageCell4";
            this.imageCell4.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
            this.imageCell4.ProductCategory = "";
            this.imageCell4.ProductLang = null;
            this.imageCell4.ProductNameLabel = "";
            this.imageCell4.ProductOutType = "";
            this.imageCell4.ProductQuantity = 0;
            this.imageCell4.ProductSizeCollection = "";
            this.imageCell4.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
            this.imageCell4.Selected = false;
            this.imageCell4.ShowActionButton = true;
            this.imageCell4.ShowFullProductName = true;
            this.imageCell4.ShowLanguages = false;
            this.imageCell4.Size = new System.Drawing.Size(214, 342);
            this.imageCell4.TabIndex = 26;
            this.imageCell4.Click += new System.EventHandler(this.imageCell4_Click);
            this.imageCell4.QuantityChanged += new System.EventHandler(this.imageCell4_QuantityChanged);
            // 
            // imageCell5
            // 
            this.imageCell5.FrameNumberLabel = "label";
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(270, 424);
            this.imageCell5.MaxProductQuantity = 999;
            this.imageCell5.Name = "imageCell5";
            this.imageCell5.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
            this.imageCell5.ProductCategory = "";
            this.imageCell5.ProductLang = null;
            this.imageCell5.ProductNameLabel = "";
            this.imageCell5.ProductOutType = "";
            this.imageCell5.ProductQuantity = 0;
            this.imageCell5.ProductSizeCollection = "";
            this.imageCell5.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
            this.imageCell5.Selected = false;
            this.imageCell5.ShowActionButton = true;
            this.imageCell5.ShowFullProductName = true;
            this.imageCell5.ShowLanguages = false;
            this.imageCell5.Size = new System.Drawing.Size(214, 342);
            this.imageCell5.TabIndex = 27;
            this.imageCell5.Click += new System.EventHandler(this.imageCell5_Click);
            this.imageCell5.QuantityChanged += new System.EventHandler(this.imageCell5_QuantityChanged);
            // 
            // imageCell6
            // 
            this.imageCell6.FrameNumberLabel = "label";
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(486, 424);
            this.imageCell6.MaxProductQuantity = 999;
            this.imageCell6.Name = "imageCell6";
            this.imageCell6.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
            this.imageCell6.ProductCategory = "";
            this.imageCell6.ProductLang = null;
            this.imageCell6.ProductNameLabel = "";
            this.imageCell6.ProductOutType = "";
            this.imageCell6.ProductQuantity = 0;
            this.imageCell6.ProductSizeCollection = "";
            this.imageCell6.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
            this.imageCell6.Selected = false;
            this.imageCell6.ShowActionButton = true;
            this.imageCell6.ShowFullProductName = true;
            this.imageCell6.ShowLanguages = false;
            this.imageCell6.Size = new System.Drawing.Size(214, 342);
            this.imageCell6.TabIndex = 28;
            this.imageCell6.Click += new System.EventHandler(this.imageCell6_Click);
            this.imageCell6.QuantityChanged += new System.EventHandler(this.imageCell6_QuantityChanged);
            // 
            // BorderSelectCount
            // 
            this.BorderSelectCount.DatabaseKey = null;
            this.BorderSelectCount.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderSelectCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.BorderSelectCount.ForeColor = System.Drawing.Color.White;
            this.BorderSelectCount.IdentifierForControl = null;
            this.BorderSelectCount.Location = new System.Drawing.Point(906, 676);
            this.BorderSelectCount.Name = "BorderSelectCount";
            this.BorderSelectCount.Size = new System.Drawing.Size(98, 22);
            this.BorderSelectCount.StaticContentControl = true;
            this.BorderSelectCount.TabIndex = 31;
            this.BorderSelectCount.Text = "0";
            this.BorderSelectCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BorderSelectCount.TextAlignLocked = false;
            this.BorderSelectCount.TextColorKey = null;
            this.BorderSelectCount.TextDatabaseKey = null;
            this.BorderSelectCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.BorderSelectCount.TextMargin = 0;
            this.BorderSelectCount.TextOpacity = 255;
            this.BorderSelectCount.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BorderSelectCount.TextUseParentText = true;
            this.BorderSelectCount.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BorderSelectCountLbl
            // 
            this.BorderSelectCountLbl.DatabaseKey = "SelectBordersFormBase.SelectedBorders";
            this.BorderSelectCountLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderSelectCountLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.BorderSelectCountLbl.ForeColor = System.Drawing.Color.White;
            this.BorderSelectCountLbl.IdentifierForControl = null;
            this.BorderSelectCountLbl.Location = new System.Drawing.Point(888, 642);
            this.BorderSelectCountLbl.Name = "BorderSelectCountLbl";
            this.BorderSelectCountLbl.Size = new System.Drawing.Size(128, 32);
            this.BorderSelectCountLbl.StaticContentControl = true;
            this.BorderSelectCountLbl.TabIndex = 30;
            this.BorderSelectCountLbl.Text = "[Selected Bordersds]";
            this.BorderSelectCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BorderSelectCountLbl.TextAlignLocked = false;
            this.BorderSelectCountLbl.TextColorKey = null;
            this.BorderSelectCountLbl.TextDatabaseKey = "SelectBordersFormBase.SelectedBorders";
            this.BorderSelectCountLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.BorderSelectCountLbl.TextMargin = 0;
            this.BorderSelectCountLbl.TextOpacity = 255;
            this.BorderSelectCountLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BorderSelectCountLbl.TextUseParentText = true;
            this.BorderSelectCountLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BorderSelectCountBkgnd
            // 
            this.BorderSelectCountBkgnd.DatabaseKey = "Common.AmountBox";
            this.BorderSelectCountBkgnd.Location = new System.Drawing.Point(906, 676);
            this.BorderSelectCountBkgnd.Name = "BorderSelectCountBkgnd";
            this.BorderSelectCountBkgnd.Size = new System.Drawing.Size(98, 22);
            this.BorderSelectCountBkgnd.TabIndex = 29;
            // 
            // diskSpaceUsageValue
            // 
            this.diskSpaceUsageValue.DatabaseKey = "";
            this.diskSpaceUsageValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.diskSpaceUsageValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.diskSpaceUsageValue.ForeColor = System.Drawing.Color.FromArgb(253, 213, 63);
            this.diskSpaceUsageValue.IdentifierForControl = null;
            this.diskSpaceUsageValue.Location = new System.Drawing.Point(813, 576);
            this.diskSpaceUsageValue.Name = "diskSpaceUsageValue";
            this.diskSpaceUsageValue.Size = new System.Drawing.Size(115, 41);
            this.diskSpaceUsageValue.StaticContentControl = true;
            this.diskSpaceUsageValue.TabIndex = 33;
            this.diskSpaceUsageValue.Text = "label";
            this.diskSpaceUsageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.diskSpaceUsageValue.TextAlignLocked = false;
            this.diskSpaceUsageValue.TextColorKey = null;
            this.diskSpaceUsageValue.TextDatabaseKey = "";
            this.diskSpaceUsageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.diskSpaceUsageValue.TextMargin = 0;
            this.diskSpaceUsageValue.TextOpacity = 255;
            this.diskSpaceUsageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.diskSpaceUsageValue.TextUseParentText = true;
            this.diskSpaceUsageValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // currentLangLabel
            // 
            this.currentLangLabel.DatabaseKey = "SelectBordersFormBase.CurrentLanguage";
            this.currentLangLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.currentLangLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.currentLangLabel.ForeColor = System.Drawing.Color.FromArgb(253, 213, 63);
            this.currentLangLabel.IdentifierForControl = null;
            this.currentLangLabel.Location = new System.Drawing.Point(734, 392);
            this.currentLangLabel.Name = "currentLangLabel";
            this.currentLangLabel.Size = new System.Drawing.Size(272, 52);
            this.currentLangLabel.StaticContentControl = true;
            this.currentLangLabel.TabIndex = 34;
            this.currentLangLabel.Text = "[Current Language:]";
            this.currentLangLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.currentLangLabel.TextAlignLocked = false;
            this.currentLangLabel.TextColorKey = null;
            this.currentLangLabel.TextDatabaseKey = "SelectBordersFormBase.CurrentLanguage";
            this.currentLangLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.currentLangLabel.TextMargin = 0;
            this.currentLangLabel.TextOpacity = 255;
            this.currentLangLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.currentLangLabel.TextUseParentText = true;
            this.currentLangLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // DiskSpaceUsageLabel
            // 
            this.DiskSpaceUsageLabel.DatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.DiskSpaceUsageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.DiskSpaceUsageLabel.ForeColor = System.Drawing.Color.FromArgb(253, 213, 63);
            this.DiskSpaceUsageLabel.IdentifierForControl = null;
            this.DiskSpaceUsageLabel.Location = new System.Drawing.Point(734, 517);
            this.DiskSpaceUsageLabel.Name = "DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.Size = new System.Drawing.Size(272, 52);
            this.DiskSpaceUsageLabel.StaticContentControl = true;
            this.DiskSpaceUsageLabel.TabIndex = 35;
            this.DiskSpaceUsageLabel.Text = "[Disk Space Usage]";
            this.DiskSpaceUsageLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.DiskSpaceUsageLabel.TextAlignLocked = false;
            this.DiskSpaceUsageLabel.TextColorKey = null;
            this.DiskSpaceUsageLabel.TextDatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.DiskSpaceUsageLabel.TextMargin = 0;
            this.DiskSpaceUsageLabel.TextOpacity = 255;
            this.DiskSpaceUsageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DiskSpaceUsageLabel.TextUseParentText = true;
            this.DiskSpaceUsageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // diskUsageProgressBar
            // 
            this.diskUsageProgressBar.DatabaseKey = "Setup.WideText";
            this.diskUsageProgressBar.Location = new System.Drawing.Point(813, 576);
            this.diskUsageProgressBar.Name = "diskUsageProgressBar";
            this.diskUsageProgressBar.Size = new System.Drawing.Size(115, 41);
            this.diskUsageProgressBar.TabIndex = 36;
            // 
            // currentLangValue
            // 
            this.currentLangValue.DatabaseKey = "";
            this.currentLangValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.currentLangValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.currentLangValue.ForeColor = System.Drawing.Color.FromArgb(253, 213, 63);
            this.currentLangValue.IdentifierForControl = null;
            this.currentLangValue.Location = new System.Drawing.Point(734, 457);
            this.currentLangValue.Name = "currentLangValue";
            this.currentLangValue.Size = new System.Drawing.Size(272, 44);
            this.currentLangValue.StaticContentControl = true;
            this.currentLangValue.TabIndex = 37;
            this.currentLangValue.Text = "label";
            this.currentLangValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.currentLangValue.TextAlignLocked = false;
            this.currentLangValue.TextColorKey = null;
            this.currentLangValue.TextDatabaseKey = "";
            this.currentLangValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.currentLangValue.TextMargin = 0;
            this.currentLangValue.TextOpacity = 255;
            this.currentLangValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.currentLangValue.TextUseParentText = true;
            this.currentLangValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // panelHorzLine
            // 
            this.panelHorzLine.DatabaseKey = "Setup.HorizontalLine";
            this.panelHorzLine.Location = new System.Drawing.Point(734, 382);
            this.panelHorzLine.Name = "panelHorzLine";
            this.panelHorzLine.Size = new System.Drawing.Size(268, 3);
            this.panelHorzLine.TabIndex = 38;
            // 
            // panel4ButtonPlatform
            // 
            this.panel4ButtonPlatform.DatabaseKey = "Setup.4ButtonPlatform";
            this.panel4ButtonPlatform.Location = new System.Drawing.Point(712, 241);
            this.panel4ButtonPlatform.Name = "panel4ButtonPlatform";
            this.panel4ButtonPlatform.Size = new System.Drawing.Size(312, 277);
            this.panel4ButtonPlatform.TabIndex = 39;
            // 
            // languageInfoLabel
            // 
            this.languageInfoLabel.DatabaseKey = "FormSelectBordersToDelete.languageInfoLabel";
            this.languageInfoLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.languageInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.languageInfoLabel.ForeColor = System.Drawing.Color.White;
            this.languageInfoLabel.IdentifierForControl = null;
            this.languageInfoLabel.Location = new System.Drawing.Point(732, 449);
            this.languageInfoLabel.Name = "languageInfoLabel";
            this.languageInfoLabel.Size = new System.Drawing.Size(127, 53);
            this.languageInfoLabel.StaticContentControl = true;
            this.languageInfoLabel.TabIndex = 41;
            this.languageInfoLabel.Text = "[Language Info Code]";
            this.languageInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.languageInfoLabel.TextAlignLocked = false;
            this.languageInfoLabel.TextColorKey = null;
            this.languageInfoLabel.TextDatabaseKey = "FormSelectBordersToDelete.languageInfoLabel";
            this.languageInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.languageInfoLabel.TextMargin = 0;
            this.languageInfoLabel.TextOpacity = 255;
            this.languageInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.languageInfoLabel.TextUseParentText = true;
            this.languageInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.languageInfoLabel.Visible = false;
            // 
            // languageInfoBtn
            // 
            this.languageInfoBtn.DatabaseKey = "Setup.BordersLangCode";
            this.languageInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.languageInfoBtn.Hilighted = false;
            this.languageInfoBtn.IdentifierForControl = null;
            this.languageInfoBtn.Location = new System.Drawing.Point(756, 373);
            this.languageInfoBtn.Name = "languageInfoBtn";
            this.languageInfoBtn.Size = new System.Drawing.Size(79, 79);
            this.languageInfoBtn.StaticContentControl = true;
            this.languageInfoBtn.TabIndex = 40;
            this.languageInfoBtn.Text = "imageButton1";
            this.languageInfoBtn.TextAlignLocked = false;
            this.languageInfoBtn.TextColorKey = null;
            this.languageInfoBtn.TextDatabaseKey = null;
            this.languageInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.languageInfoBtn.TextMargin = 0;
            this.languageInfoBtn.TextOpacity = 255;
            this.languageInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.languageInfoBtn.TextUseParentText = false;
            this.languageInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.languageInfoBtn.Visible = false;
            this.languageInfoBtn.Click += new System.EventHandler(this.languageInfoBtn_Click);
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "KioskFormBase.ButtonPlatform";
            this.imageBox1.Location = new System.Drawing.Point(704, 241);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(320, 411);
            this.imageBox1.TabIndex = 42;
            // 
            // SelectBordersFormBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.languageInfoLabel);
            this.Controls.Add(this.languageInfoBtn);
            this.Controls.Add(this.panelHorzLine);
            this.Controls.Add(this.currentLangValue);
            this.Controls.Add(this.currentLangLabel);
            this.Controls.Add(this.NoneOfEachLbl);
            this.Controls.Add(this.OneOfEachLbl);
            this.Controls.Add(this.NoneOfEachBtn);
            this.Controls.Add(this.OneOfEachBtn);
            this.Controls.Add(this.panel4ButtonPlatform);
            this.Controls.Add(this.diskSpaceUsageValue);
            this.Controls.Add(this.diskUsageProgressBar);
            this.Controls.Add(this.DiskSpaceUsageLabel);
            this.Controls.Add(this.BorderSelectCount);
            this.Controls.Add(this.BorderSelectCountLbl);
            this.Controls.Add(this.BorderSelectCountBkgnd);
            this.Controls.Add(this.BorderCount);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.BorderCountLbl);
            this.Controls.Add(this.BorderCountBkgnd);
            this.Controls.Add(this.PreviousBtn);
            this.Controls.Add(this.NextBtn);
            this.Controls.Add(this.imageBox1);
            this.Name = "SelectBordersFormBase";
            this.Text = "FormMain";
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.NextBtn, 0);
            this.Controls.SetChildIndex(this.PreviousBtn, 0);
            this.Controls.SetChildIndex(this.BorderCountBkgnd, 0);
            this.Controls.SetChildIndex(this.BorderCountLbl, 0);
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.BorderCount, 0);
            this.Controls.SetChildIndex(this.BorderSelectCountBkgnd, 0);
            this.Controls.SetChildIndex(this.BorderSelectCountLbl, 0);
            this.Controls.SetChildIndex(this.BorderSelectCount, 0);
            this.Controls.SetChildIndex(this.DiskSpaceUsageLabel, 0);
            this.Controls.SetChildIndex(this.diskUsageProgressBar, 0);
            this.Controls.SetChildIndex(this.diskSpaceUsageValue, 0);
            this.Controls.SetChildIndex(this.panel4ButtonPlatform, 0);
            this.Controls.SetChildIndex(this.OneOfEachBtn, 0);
            this.Controls.SetChildIndex(this.NoneOfEachBtn, 0);
            this.Controls.SetChildIndex(this.OneOfEachLbl, 0);
            this.Controls.SetChildIndex(this.NoneOfEachLbl, 0);
            this.Controls.SetChildIndex(this.currentLangLabel, 0);
            this.Controls.SetChildIndex(this.currentLangValue, 0);
            this.Controls.SetChildIndex(this.panelHorzLine, 0);
            this.Controls.SetChildIndex(this.languageInfoBtn, 0);
            this.Controls.SetChildIndex(this.languageInfoLabel, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Helpers

        #region Hilighting Handling

        #endregion

        #region Utility

        #region DiskUsage GUI section

        /// <summary>
        /// Show Disk Usage GUI section wait box
        /// </summary>
        protected void showPleaseWait()
        {
            // Does nothing before InitPleaseWait has run. Update forces an immediate repaint, so
            // the box appears before the blocking controller work that follows in
            // KioskViewActivated.
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.BringToFront();
                pleaseWaitBox.Visible = true;
                pleaseWaitBox.Update();
            }
        }

        /// <summary>
        /// Initialize Disk Usage for GUI section
        /// </summary>
        protected void InitPleaseWait()
        {
            // Creates a fresh box on each call and shows it hidden, so showPleaseWait later only
            // needs to flip Visible. The select-all/none handlers call this again, which replaces
            // pleaseWaitBox with a new instance.
            pleaseWaitBox = new KioskMessageBox();
            pleaseWaitBox.TextColor = System.Drawing.Color.White;
            pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
            pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            pleaseWaitBox.SendToBack();
            pleaseWaitBox.Visible = false;
            pleaseWaitBox.Show();
            pleaseWaitBox.Update();
        }
        
        /// <summary>
        /// Hide Disk Usage GUI section wait box
        /// </summary>
        protected void hidePleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.SendToBack();
                pleaseWaitBox.Visible = false;
                // Hiding the box also re-enables the whole form.
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Update Disk Usage section
        /// </summary>
        /// <param name="value">usage value</param>
        protected void updateDiskUsage(int value)
        {
            // Clamps into usageBarMin..usageBarMax before formatting, so 73 shows as "73 %".
            if (value < usageBarMin)
                value = usageBarMin;
            else if (value > usageBarMax)
                value = usageBarMax;
            diskSpaceUsageValue.Text = value.ToString() + " %";
        }

        protected void setCurrentDiskUsagePct(int usage)
        {
            this.currentDiskUsagePct = usage;
        }

        protected int getCurrentDiskUsagePct()
        {
            return this.currentDiskUsagePct;
        }

        #endregion


        private string LocalizeProductName(string productID)
        {
            // Generally, most of the borders are using auto generated keys, all the hyphen
            // in the file name are converted to underscore "_". However, this is not perfect.
            // For example if there BogusSkies.border is named "BogusSkies-1" and 
            // "BogusSkies_1" ....then the BogusSkies-1 is localized as well as BogusSkies_1.
            // Therefore, GetTextString(productID) without fallback logic is much safer.
            // If the Metric counter part does not exist, it will fallback to English!
            return Velneto.RetailPlatform.Media.MediaSupport.Instance.
                GetTextString(Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey(productID));
        }

        /// <summary>
        /// Sets both paging buttons from ProductCount and currPage. With six or fewer products
        /// there is one page and both buttons are disabled. Otherwise the last page is (count - 1)
        /// / numImageCells: for 13 products that is 12 / 6 = 2, so pages 0, 1 and 2 exist, Previous
        /// is disabled on page 0 and Next on page 2.
        /// </summary>
        private void SetNextPrevButtonStates()
        {
            int count = MyController.ProductCount;
            if (count <= numImageCells)
            {
                // Each Enabled property is written only when its value would change.
                if (this.PreviousBtn.Enabled == true)
                    this.PreviousBtn.Enabled = false;
                if (this.NextBtn.Enabled == true)
                    this.NextBtn.Enabled = false;
                return;
            }

            bool prevBtnEnabled = true;
            bool nextBtnEnabled = true;

            // not wrapping pages
            if (pageWapping == false)
            {
                if (this.currPage == 0)
                {
                    prevBtnEnabled = false;
                }
                int lastPage = (count - 1) / numImageCells;
                if (this.currPage >= lastPage)
                {
                    nextBtnEnabled = false;
                }
            }

            // Set the Prev button
            if (prevBtnEnabled == true)
            {
                // enable the button            
                if (this.PreviousBtn.Enabled == false)
                    this.PreviousBtn.Enabled = true;
            }
            else
            {
                // disable the button
                if (this.PreviousBtn.Enabled == true)
                    this.PreviousBtn.Enabled = false;
            }

            // Set the Next button
            if (nextBtnEnabled == true)
            {
                // enable the button            
                if (this.NextBtn.Enabled == false)
                    this.NextBtn.Enabled = true;
            }
            else
            {
                // disable the button
                if (this.NextBtn.Enabled == true)
                    this.NextBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Writes qty to every product in the controller, not only those on the current page, then
        /// mirrors it on the visible cells. Hidden cells pick up the value from BorderBase.Quantity
        /// when UpdateImageCell next fills them. Any qty above zero marks a cell selected.
        /// </summary>
        protected void SetProductQuantity(int qty)
        {
            int pcount = MyController.ProductCount;
            for (int n = 0; n < pcount; n++)
            {
                MyController.SetProductQty(n, qty);
            }
            for (int n = 0; n < this.numImageCells; n++)
            {
                if (imageCells[n].Visible)
                {
                    this.imageCells[n].ProductQuantity = qty;
                    if (qty > 0)
                    {
                        this.imageCells[n].Selected = true;
                    }
                    else
                    {
                        imageCells[n].Selected = false;
                    }
                }
            }

            updateSelectCount();
        }

        /// <summary>
        /// Virtual so derived forms can add their own change checks. VerifyStartOver and
        /// VerifyPrevious use it to decide whether to prompt.
        /// </summary>
        protected virtual bool hasDataChanged()
        {
            return MyController.hasDataChanged();
        }

        /// <summary>
        /// Builds a sorted, comma-separated list of sub-border sizes with duplicates removed. Each
        /// entry starts as the first two characters of CreativeID, so that property needs at least
        /// two characters. The entry is replaced by the rounded page width x height when both are
        /// positive.
        /// </summary>
        private string getAllSize(BorderBase _borderbaseInstance)
        {
            // make a sorted list
            SortedList borderSizes = new SortedList();
            int total = _borderbaseInstance.SubBorders.Count;
            string sizeString;
            for (int n = 0; n < total; n++)
            {
                sizeString = _borderbaseInstance.SubBorders[n].CreativeID.Substring(0, 2);

                if (_borderbaseInstance.SubBorders[n].PageWidth > 0
                    && _borderbaseInstance.SubBorders[n].PageHeight > 0)
                {

                    // Math.Round uses round-half-to-even by default, so 4.5 becomes 4 and 5.5
                    // becomes 6.
                    int width = (int)Math.Round(_borderbaseInstance.SubBorders[n].PageWidth);
                    int height = (int)Math.Round(_borderbaseInstance.SubBorders[n].PageHeight);

                    // The test runs on the two-character prefix and is case-sensitive, so an ID
                    // starting with 'D' is not adjusted.
                    if (sizeString.StartsWith("d"))
                    {
                        //borders that start with 'd' have sizes specified when in fact they are actually 1" bigger (0.5 on all sides)
                        //TT28711 - compensate size in GUI but not in border pmd - ie display 6x8 but maintain 5x7 in the pmd

                        width++;
                        height++;
                    }
                    sizeString = width.ToString() + "x" + height.ToString();
                }

                // check to see if this item is already in the box.
                if (!borderSizes.ContainsKey(sizeString))
                {
                    // SortedList orders keys by string comparison, so "10x8" sorts before "5x7"; a
                    // size already present is skipped by the check above.
                    borderSizes.Add(sizeString, sizeString);
                }
            }

            // With no sub-borders the result stays empty and the length test below returns it
            // unchanged. Otherwise the final ", " is cut, so "5x7, 8x10, " becomes "5x7, 8x10".
            sizeString = "";
            // now combine them all
            foreach (string sz in borderSizes.Values)
            {
                sizeString += sz + ", ";
            }

            // strip 1 trailing comma -- the controller will handle if this
            // is empty.
            if (sizeString.Length < 2)
                return sizeString;
            return sizeString.Substring(0, sizeString.Length - 2);
        }

        private string getAllType(BorderBase _borderbaseInstance)
        {
            // Substitutes the sub-border count into a localized template; a border with 3
            // sub-borders passes "3".
            return _mm.GetTextStringSubst("FormSelectPhotoBookStyle.RotatingNumInSet",
                        new string[] { _borderbaseInstance.SubBorders.Count.ToString() });
        }

        /// <summary>
        /// Collects each distinct sub-border language code as a LanguageDefinition, ordered by
        /// code. If any sub-border's language is "all" in any letter case, the loop stops and
        /// Languages.Available is returned instead. With no sub-borders the result is an empty
        /// array. Language must not be null, because ToLower is called on it.
        /// </summary>
        private LanguageDefinition[] getAllLang(BorderBase _borderbaseInstance)
        {
            SortedList langs = new SortedList();
            string lang;

            bool all = false;

            int total = _borderbaseInstance.SubBorders.Count;
            for (int n = 0; n < total; n++)
            {
                lang = _borderbaseInstance.SubBorders[n].Language;

                // detect 'all'? 
                if (lang.ToLower() == "all")
                {
                    all = true;
                    break;
                }

                // check to see if this item is already in the box.
                if (!langs.ContainsKey(lang))
                {
                    langs.Add(lang, new LanguageDefinition(lang));
                }
            }

            LanguageDefinition[] langDefs;

            if (all == true)
            {
                langDefs = Velneto.RetailPlatform.Media.Languages.Available;
            }
            else
            {
                langDefs = new LanguageDefinition[langs.Count];
                int arrayix = 0;

                // now combine them all
                foreach (LanguageDefinition ld in langs.Values)
                {
                    langDefs[arrayix] = ld;
                    arrayix++;
                }
            }
            return langDefs;
        }

        /// <summary>
        /// Virtual hook for the cell's name line; the base looks up the border's Name in the
        /// current language.
        /// </summary>
        protected virtual string getBorderLanguageText(BorderBase _borderbaseInstance)
        {
            return _mm.GetTextString(_borderbaseInstance.Name, Velneto.RetailPlatform.Media.Languages.Current);
        }

        /// <summary>
        /// Fills one cell from the product at its absolute index and makes the cell visible last.
        /// UpdateNextImageCell uses visibility to tell which cells are done. For example, on page 2
        /// cell 3 shows product 2 * 6 + 3 = 15, and its frame label reads "16".
        /// </summary>
        private void UpdateImageCell(int index)
        {
            int pindx = currPage * numImageCells + index;
            BorderBase pb = MyController.GetProduct(pindx);
            this.imageCells[index].ProductNameLabel = getBorderLanguageText(pb);

            // Category and owner application are concatenated.
            this.imageCells[index].ProductCategory =
                _mm.GetTextString(pb.Category, Velneto.RetailPlatform.Media.Languages.Current) + "/"
                + _mm.GetTextString(pb.OwnerApp, Velneto.RetailPlatform.Media.Languages.Current);
            this.imageCells[index].ProductOutType = getAllType(pb);
            this.imageCells[index].ProductSizeCollection =getAllSize(pb);
            this.imageCells[index].FrameNumberLabel = (pindx+1).ToString();
            this.imageCells[index].ProductQuantity = pb.Quantity;
            // Selection follows the stored quantity: any positive quantity shows as selected.
            if (pb.Quantity > 0)
            {
                this.imageCells[index].Selected = true;
            }
            else
            {
                imageCells[index].Selected = false;
            }
            Image img;
            try
            {
                // A missing or unreadable thumbnail leaves img null, so the cell gets a null image
                // instead of the exception escaping.
                img = Image.FromFile(pb.ThumbnailPath);
            }
            catch
            {
                img = null;
            }
            try
            {
                // A failed assignment is logged and the cell's image cleared. The finally block
                // disposes the loaded Image on every path.
                imageCells[index].PreRenderedImageSource = img;
            }
            catch (Exception e)
            {
                imageCells[index].PreRenderedImageSource = null;
                mLog.LogEvent(EventSeverity.Error, "SelectBordersFormBase created border cell error : " + e.Message);
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }
            imageCells[index].ProductLang = getAllLang(pb);

            imageCells[index].ShowLanguages = this.showLanguageIcon;

            // The key gets the 1-based cell number, so each of the six positions uses its own
            // background entry.
            imageCells[index].backgroundImageBox.DatabaseKey = "TN6ImageCell.ExpandedBackground" + (index + 1).ToString();
            this.imageCells[index].Visible = true;
        }

        /// <summary>
        /// Clears and hides the cells in the inclusive range, then schedules the timer-driven fill;
        /// no cell is populated here. Hiding matters because UpdateNextImageCell picks the first
        /// hidden cell as the next one to fill, and cells past the last product on a final page
        /// stay hidden. A pass that is already scheduled is not restarted.
        /// </summary>
        private void UpdateImageCells(int loCellIndex, int hiCellIndex)
        {
            for (int ix = loCellIndex; ix <= hiCellIndex; ix++)
            {
                this.imageCells[ix].ImageSource = "";
                this.imageCells[ix].ProductNameLabel = "";
                this.imageCells[ix].ProductQuantity = 0;
                this.imageCells[ix].FrameNumberLabel = "";
                this.imageCells[ix].Selected = false;
                if (this.imageCells[ix].Visible)
                {
                    this.imageCells[ix].Visible = false;
                }
            }

            // Create our timer
            if (this.updateTimer == null)
            {
                this.updateTimer = new System.Windows.Forms.Timer();
                this.updateTimer.Tick += new EventHandler(this.UpdateNextImageCell);
                // The Windows Forms timer ticks on the UI thread, so the message loop runs between
                // cells while the thumbnails load one at a time.
                this.updateTimer.Interval = 10;
                this.updateTimer.Start();
            }
        }

        /// <summary>
        /// Handles timer events.
        /// </summary>
        /// <param name="myObject">The objevent source.</param>
        /// <param name="myEventArgs">An System.EventArgs that contains the event data.</param>
        private void UpdateNextImageCell(Object myObject, EventArgs myEventArgs)
        {
            // Shut off the timer for the moment, we'll restart it when event handling is done if we need to.
            if (this.updateTimer != null)
            {
                // The timer is discarded on every tick; a new one is created below only if more
                // cells remain.
                this.updateTimer.Stop();
                this.updateTimer.Enabled = false;
                this.updateTimer = null;
            }

            // Update one image cell at a time.
            int pcount = MyController.ProductCount;
            // Products on the current page run from loIndex to hiIndex, capped at the last
            // product. With 10 products on page 1, loIndex is 6 and hiIndex is 9, so ixCount is 4.
            // With no products ixCount is 0 and nothing is filled.
            int loIndex = currPage * numImageCells;
            int hiIndex = loIndex + (numImageCells - 1);
            if (hiIndex >= pcount)
            {
                hiIndex = pcount - 1;
            }
            int ixCount = hiIndex - loIndex + 1;

            // Find the first uninitialized cell and initialize it
            int ix = 0;
            // Finds the first hidden cell among those the page needs; if all of them are visible,
            // ix ends equal to ixCount.
            for (ix = 0; ix < ixCount; ix++)
            {
                if (!this.imageCells[ix].Visible)
                    break;
            }

            // Update the image cell if the list isn't already complete
            if (ix != ixCount)
            {
                UpdateImageCell(ix);
            }

            // If there's still something to do, start the timer over again
            if (ix < ixCount - 1 && this.updateTimer == null)
            {
                // The pass is rescheduled only when the cell just filled was not the page's last.
                // With ixCount 4, the ticks that fill cells 0, 1 and 2 reschedule, and the tick
                // that fills cell 3 ends the pass.
                this.updateTimer = new System.Windows.Forms.Timer();
                this.updateTimer.Tick += new EventHandler(this.UpdateNextImageCell);
                this.updateTimer.Interval = 10;
                this.updateTimer.Start();
            }
            else
            {
                // End of the pass: the wait box is hidden, the form is re-enabled and the paging
                // buttons are refreshed.
                hidePleaseWait();
                SetNextPrevButtonStates();
            }
        }
        #endregion
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Implements the base behavior of the KioskViewActivated method
        /// which initializes the state of the form in response to the form
        /// becoming the active form.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            // The wait box goes up first. It stays until the timer finishes filling the page, or
            // is hidden at the end of this method when there are no borders.
            showPleaseWait();

            MyController.InitController();

            checkCanInstall = MyController.CheckBordersAll();

            int sitem = MyController.SelectedProduct;
            // A stored selection reopens its page: selected product 14 gives page 14 / 6 = 2. A
            // negative value resets both the selection and the page to 0.
            if (sitem >= 0)
            {
              currPage = sitem / numImageCells;
            }
            else
            {
                MyController.SelectedProduct = 0;
                sitem = 0;
                currPage = 0;
            }
            InitLocalization();

            for (int l = 0; l < numImageCells; l++)
            {
               imageCells[l].ShowFullProductName = true;
            }

            BorderCount.Text = MyController.BorderCount.ToString();
            BorderSelectCount.Text = MyController.QuantityCount.ToString();

            // Cells are filled only while no dummy controller has been created, so in debug mode
            // without a controller the cells keep their designer state.
            if (_dummy == null)
            {
              UpdateImageCells(0, numImageCells - 1);
            }

            SetNextPrevButtonStates();
            // Counts and disk usage are refreshed right away, while the cells fill in later
            // through the timer.
            updateUI();

            // don't BOTHER setting up for not load the data for this page.
            if (MyController.BorderCount == 0 )
            {
                hidePleaseWait();
            }
        }

        protected virtual void InitLocalizationMessage()
        {

        }
            
        private void InitLocalization()
        {
            currentLangValue.Text = _mm.GetTextString(Languages.Current);

            InitLocalizationMessage();
        }

        /// <summary>
        /// Returns true to let the start-over go ahead. With no changes there is no prompt.
        /// Otherwise the first button, index 0, discards the changes and proceeds, and any other
        /// answer keeps the user on this screen.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            if (hasDataChanged())
            {
                KioskMessageBox prompt = new KioskMessageBox();
                prompt.TextColor = System.Drawing.Color.White;
                prompt.LabelDatabaseKeys = "START_OVER_YES,START_OVER_NO";
                prompt.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                prompt.MessageDatabaseKey = "Dialog.SaveBeforeContinue";
                prompt.BackgroundDatabaseKey = "Dialog.Background.Question";
                prompt.ShowDialog();

                // Did user cancel navigation
                if (prompt.ButtonPressed == 0)
                {
                    // User selected to discard
                    return true;
                }
                else
                {
                    // User selected to cancel discard
                    return false;
                }
            }
            else
            {
                // no change, allow navigate away
                return true;
            }
        }

        /// <summary>
        /// Same prompt flow as VerifyStartOver, except that the first label is keyed to the
        /// previous-screen action.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (hasDataChanged())
            {
                KioskMessageBox prompt = new KioskMessageBox();
                prompt.TextColor = System.Drawing.Color.White;
                prompt.LabelDatabaseKeys = "Common.Previous,START_OVER_NO";
                prompt.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                prompt.MessageDatabaseKey = "Dialog.SaveBeforeContinue";
                prompt.BackgroundDatabaseKey = "Dialog.Background.Question";
                prompt.ShowDialog();

                // Did user cancel discard
                if (prompt.ButtonPressed == 0)
                {
                    // User selected to discard
                    return true;
                }
                else
                {
                    // User selected to cancel discard
                    return false;
                }
            }
            else
            {
                // no change, allow navigate away
                return true;
            }
        }
        #endregion

        #region User Events Handling

         #region ImageCell Clicks

        private void imageCell1_Click(object sender, EventArgs e)
        {
            imageCell_Click(0);
        }

        private void imageCell2_Click(object sender, EventArgs e)
        {
            imageCell_Click(1);
        }

        private void imageCell3_Click(object sender, EventArgs e)
        {
            imageCell_Click(2);
        }

        private void imageCell4_Click(object sender, EventArgs e)
        {
            imageCell_Click(3);
        }

        private void imageCell5_Click(object sender, EventArgs e)
        {
            imageCell_Click(4);
        }

        private void imageCell6_Click(object sender, EventArgs e)
        {
            imageCell_Click(5);
        }

        /// <summary>
        /// Toggles the clicked cell between quantity 0 and 1, using the cell's Selected flag as its
        /// current state, and records the absolute product index as selected; cell 2 on page 1 is
        /// product 8. Any positive quantity counts as selected, so a click resets a quantity above
        /// 1 to 0.
        /// </summary>
        private void imageCell_Click(Int32 index)
        {
            MyController.SelectedProduct = index + currPage * numImageCells;

            if (this.imageCells[index].Selected)
            {
                MyController.SetProductQty(currPage * numImageCells + index, 0);
                this.imageCells[index].ProductQuantity = 0;
                this.imageCells[index].Selected = false;
            }
            else
            {
                MyController.SetProductQty(currPage * numImageCells + index, 1);
                this.imageCells[index].ProductQuantity = 1;
                this.imageCells[index].Selected = true;
            }

            // A single click records whether any border is selected, whereas the select-all/none
            // handlers ask CheckBordersAll.
            checkCanInstall = MyController.CheckBordersSelected();
            updateUI();
        }

        #endregion

        #region ImageCell QuantityChanged moved to base

        private void imageCell1_QuantityChanged(object sender, EventArgs e)
        {
            imageCell_QuantityChanged(0);
        }

        private void imageCell2_QuantityChanged(object sender, EventArgs e)
        {
            imageCell_QuantityChanged(1);
        }

        private void imageCell3_QuantityChanged(object sender, EventArgs e)
        {
            imageCell_QuantityChanged(2);
        }

        private void imageCell4_QuantityChanged(object sender, EventArgs e)
        {
            imageCell_QuantityChanged(3);
        }

        private void imageCell5_QuantityChanged(object sender, EventArgs e)
        {
            imageCell_QuantityChanged(4);
        }

        private void imageCell6_QuantityChanged(object sender, EventArgs e)
        {
            imageCell_QuantityChanged(5);
        }

        private void imageCell_QuantityChanged(Int32 index)
        {
        }

        #endregion

        #region Next & Pre Page Buttons Click

        /// <summary>
        /// Moves one page on, selects that page's first product and clears the cells for the timer
        /// to refill. currPage is not bounded here, so the Enabled state set by
        /// SetNextPrevButtonStates is what keeps it in range; the wait box is hidden at once.
        /// </summary>
        private void NextBtn_Click(object sender, EventArgs e)
        {
            this.currPage++;
            MyController.SelectedProduct = this.currPage * this.numImageCells;
            UpdateImageCells(0, numImageCells-1);
            this.SetNextPrevButtonStates();
            hidePleaseWait();
        }

        /// <summary>
        /// Mirror of NextBtn_Click, moving one page back.
        /// </summary>
        private void PreviousBtn_Click(object sender, EventArgs e)
        {
            this.currPage--;
            MyController.SelectedProduct = this.currPage * this.numImageCells;
            UpdateImageCells(0, numImageCells - 1);
            this.SetNextPrevButtonStates();
            hidePleaseWait();
        }

        #endregion

        #region SelectAll SelectNone Clicks

        /// <summary>
        /// Zeroes every product, rebuilds the wait box and hides it again, then refreshes the
        /// counts and disk usage.
        /// </summary>
        protected virtual void NoneOfEachBtn_Click(object sender, EventArgs e)
        {
            SetProductQuantity(0);
            InitPleaseWait();

            // Reset checkCanInstall
            checkCanInstall = MyController.CheckBordersAll();
            // Hide Please Wait box
            hidePleaseWait();
            updateUI();
        }

        /// <summary>
        /// Same sequence as NoneOfEachBtn_Click, but every product gets quantity 1.
        /// </summary>
        protected virtual void OneOfEachBtn_Click(object sender, EventArgs e)
        {
            SetProductQuantity(1);
            InitPleaseWait();

            // Reset checkCanInstall
            checkCanInstall = MyController.CheckBordersAll();
            // Hide Please Wait box
            hidePleaseWait();
            updateUI();
        }
        #endregion

        #region language info button clicked
        private void languageInfoBtn_Click(object sender, EventArgs e)
        {
            BorderLanguageInfoDialogue dialogue = new BorderLanguageInfoDialogue();
            dialogue.ShowDialog();
        }
        #endregion	
        #endregion

        #region Controller support
        /// <summary>
        /// The base uses the IController.
        /// </summary>
        protected virtual void updateDiskUsage()
        {
            // Passes the controller's percentage through the clamping overload.
            this.updateDiskUsage(MyController.DiskSpacePercentage);
        }

        protected virtual void updateSelectCount()
        {
             BorderSelectCount.Text = MyController.QuantityCount.ToString();
        }

        /// <summary>
        /// Refresh run after each quantity change, selected count first and then disk usage; it is
        /// virtual so derived forms can extend it.
        /// </summary>
        protected virtual void updateUI()
        {
            updateSelectCount();
            updateDiskUsage();
        }

        #region IController
        /// <summary>
        /// Define the public interface for the view model.
        /// </summary>
        public interface IController
        {
            #region Button Navigation handling

            /// <summary>
            /// Use to trigger any thing that needs to be done BEFORE INVOKING the action.
            /// Once done, invokeSelectedButtonAction can be invoked.
            /// </summary>
            /// <returns></returns>
            bool DoBeforeAction();

            #endregion

            #region InitController

            /// <summary>
            /// Called at the start of every activation, before any other controller member used by
            /// KioskViewActivated.
            /// </summary>
            void InitController();
            #endregion
            
            #region State management and UI support
            /// <summary>
            /// Get the count of the borders controlled by this viewmodel.
            /// </summary>
            int BorderCount { get; }
            
            /// <summary>
            /// Determines if any data has changed and needs to be saved
            /// </summary>
            /// <returns>true if changed</returns>
            bool hasDataChanged();

            /// <summary>
            /// Determine if any borders are selected.
            /// </summary>
            /// <returns>true if at least one is selected</returns>
            bool CheckBordersSelected();

            /// <summary>
            /// Determine if all borders are selected.
            /// </summary>
            /// <returns>True if all are selected.</returns>
            bool CheckBordersAll();

            /// <summary>
            /// Product count used for paging and cell filling. BorderCount, by contrast, is shown
            /// as the total and decides the early wait-box hide.
            /// </summary>
            int ProductCount { get; }

            /// <summary>
            /// Shown as the selected count on activation and after each change.
            /// </summary>
            int QuantityCount { get; }

            /// <summary>
            /// Read by updateDiskUsage and clamped to 0 to 100 for display.
            /// </summary>
            int DiskSpacePercentage{ get; }

            /// <summary>
            /// Access the 0-based index of the selected product in the product array.
            /// </summary>
            int SelectedProduct { get; set; }

            /// <summary>
            /// Get the BorderBase instance from the array at the specified 0-based index.
            /// </summary>
            /// <param name="index">Index of the product to get.</param>
            /// <returns>Product BorderBase instance</returns>
            BorderBase GetProduct(int index);

            /// <summary>
            /// Gets the quantity of the product at the specified index.
            /// </summary>
            /// <param name="index">Index of the product.</param>
            /// <returns>The product quantity.</returns>
            int GetProductQty(int index);

            /// <summary>
            /// Sets the quantity of the specified border.
            /// </summary>
            /// <param name="index"></param>
            /// <param name="quantity"></param>
            void SetProductQty(int index, int quantity);

            void CheckBorderInstance();
            #endregion
        }
        #endregion
        #endregion
    }
}
