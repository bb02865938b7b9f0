/*
 * Lets a kiosk user browse, filter, select and delete installed greeting content. Four drop lists
 * narrow the controller's content list, a four-row list shows one page of the filtered items with
 * a draggable scroll tracker, and footer buttons select, deselect and delete. KioskViewActivated
 * seeds the drop lists, subscribes to the controller's four ready events and calls EnteringForm.
 * The group-ready handler then rebuilds the drop lists and requests content, and the content-ready
 * handler sorts, creates a fresh selection helper and redraws. RefreshView rebuilds counters, the
 * sort header highlight and the rows from controller state plus _cSelected and _nFirstItem. When
 * exactly one item is selected, it requests that item's image, and the image-ready handler shows
 * the preview.
 */
namespace Velneto.PM.Views.InstallBorders
{
    using Velneto.PM.GUIComponents;
    using static Velneto.PM.Views.InstallBorders.FormManageMyGreetings;
    using Velneto.RetailPlatform.ContentAccessor;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// Extra-large kiosk view over the controller reached through MyController. The view keeps only
    /// the paging offset, drag state and selection helper; filtering, sorting, loading and deleting
    /// are requested from the controller and come back through its ready events.
    /// </summary>
    public class FormManageMyGreetingsXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings
    {
        /// <summary>
        /// Number of visible list rows. It must match the length of _arrListItems, because
        /// RefreshList and the activation loop index that array from 0 to this value minus one.
        /// </summary>
        private const int _nDisplayItems = 4;
        private Container components;
        private TransparentLabel lblFilterLanguage;
        private TransparentLabel lblFilterClassification;
        private ImageButton btnListDown;
        private ImageButton btnListUp;
        private ControlManageBordersListItemXL controlManageBordersListItem1;
        private ControlManageBordersListItemXL controlManageBordersListItem2;
        private ControlManageBordersListItemXL controlManageBordersListItem3;
        private ControlManageBordersListItemXL controlManageBordersListItem4;
        private ImageButton btnName;
        private ImageButton btnClass;
        private ImageButton btnDesigner;
        private ImageButton btnLanguage;
        private ImageButton btnID;
        private TransparentLabel lblFilterBy;
        private TransparentLabel lblTotalSelected;
        private TransparentLabel lblTotalInstalled;
        private ImageButton btnSelectAll;
        private ImageButton btnDeleteSelected;
        private ImageButton btnDeselectAll;
        private ImageBox scrollTracker;
        private ImageBox scrollBar;
        protected DropList dListClassification;
        protected DropList dListLanguage;
        private TransparentLabel lblSelectAll;
        private TransparentLabel lblDeselectAll;
        private TransparentLabel transparentLabel3;
        private ImageBox previewBox;
        private ImageBox modifyBox;
        private TransparentLabel txtTotalInstalled;
        private TransparentLabel txtTotalDisplayed;
        private TransparentLabel txtTotalSelected;
        private ImaViewer imaPreview;
        private TransparentLabel lblFilterTheme;
        private ImageButton btnVendor;
        protected DropList dListTheme;
        private TransparentLabel lblFilterType;
        protected DropList dListType;
        private TransparentLabel lblTotalDisplayed;
        /// <summary>
        /// The log source name is the non-XL form's name, so entries from this view and that form
        /// share one logger label.
        /// </summary>
        private LoggingHelper _log = new LoggingHelper("FormManageMyGreetings");
        /// <summary>
        /// Row controls in top-to-bottom order. Row i shows filtered item _nFirstItem + i, which
        /// the four row click handlers rely on when they pass _nFirstItem + 0..3.
        /// </summary>
        private ControlManageBordersListItemXL[] _arrListItems;
        /// <summary>
        /// Index in the filtered list of the item shown in the top row, kept in the range 0 to
        /// ContentFilteredCount - 4 by the paging code. It is mirrored into
        /// MyController.CurrentItemIndex whenever it changes.
        /// </summary>
        private int _nFirstItem;
        /// <summary>
        /// Screen Y of the cursor at the last drag step, in Cursor.Position coordinates. Each
        /// MouseMove moves the tracker by the difference from this value.
        /// </summary>
        private int _nMouseY;
        /// <summary>
        /// True only between a tracker MouseDown that starts a drag and the matching MouseUp.
        /// MouseMove and MouseUp do nothing while it is false.
        /// </summary>
        private bool _bScrolling;
        /// <summary>
        /// Selection over filtered item indexes. It is created only in the content-ready handler
        /// and RefreshEverything, and set to null by HandleAction. Handlers that call it before
        /// content has arrived land in their catch blocks or throw.
        /// </summary>
        private MyGreetingsContentSelectionHelper _cSelected;
        private KioskMessageBoxXL _dlgProgress;
        /// <summary>
        /// Message box created once in InitPleaseWait and then shown or hidden, never recreated.
        /// </summary>
        protected KioskMessageBoxXL pleaseWaitBox;
        /// <summary>
        /// Casts the base Controller to the greetings controller interface on every access, so a
        /// controller of another type throws InvalidCastException at first use.
        /// </summary>
        private IController MyController
        {
            get { return (IController)Controller; }
        }

        protected TransparentLabel DiskSpaceUsageLabel;
        private ImageBox shoppingArea;
        protected TransparentLabel diskSpaceUsageValue;

        /// <summary>
        /// InitializeComponent must run before the row array is built, because the array copies the
        /// four row control references and would hold nulls otherwise.
        /// </summary>
        public FormManageMyGreetingsXL(ViewSettings viewSettings) : base(viewSettings)
        {
            this.InitializeComponent();

            try
            {
                MessageTextKey = "FormManageMyGreetings.Title";
                // The order here defines row order for RefreshList and the click handlers,
                // matching the designer Y positions 514, 576, 638 and 700.
                _arrListItems = new ControlManageBordersListItemXL[]
                                    {
                                        controlManageBordersListItem1,
                                        controlManageBordersListItem2,
                                        controlManageBordersListItem3,
                                        controlManageBordersListItem4
                                    };
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while constructing the content management form. {0}", e.ToString());
            }

            // Runs outside the try block, so the please-wait box exists even if building the row
            // array failed.
            InitPleaseWait();
        }

        /// <summary>
        /// Disposes the designer components container when disposing. Child controls are handled by
        /// the base form's Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The scroll math depends on these numbers: scrollBar starts at Y 570,
        /// scrollTracker is 42 high and btnListDown starts at Y 709, which gives a tracker travel
        /// of 709 - 570 - 42 = 97 pixels. The drop lists created here are later replaced by
        /// SetupDropList, which copies only some of their properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFilterLanguage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblFilterClassification = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnListDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnListUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnClass = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDesigner = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnLanguage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnID = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnVendor = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblFilterBy = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblTotalSelected = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblTotalInstalled = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSelectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDeleteSelected = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblFilterTheme = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblTotalDisplayed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.scrollTracker = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.scrollBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.dListLanguage = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.dListClassification = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.dListTheme = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.lblSelectAll = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previewBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.modifyBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtTotalInstalled = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtTotalDisplayed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtTotalSelected = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaPreview = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.lblFilterType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dListType = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.DiskSpaceUsageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.diskSpaceUsageValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.controlManageBordersListItem1 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
            this.controlManageBordersListItem2 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
            this.controlManageBordersListItem3 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
            this.controlManageBordersListItem4 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
            this.shoppingArea = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // lblFilterLanguage
            // 
            this.lblFilterLanguage.DatabaseKey = "FormManageBorders.SortLanguage";
            this.lblFilterLanguage.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFilterLanguage.IdentifierForControl = null;
            this.lblFilterLanguage.Location = new System.Drawing.Point(277, 213);
            this.lblFilterLanguage.Name = "lblFilterLanguage";
            this.lblFilterLanguage.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblFilterLanguage.Size = new System.Drawing.Size(218, 25);
            this.lblFilterLanguage.StaticContentControl = true;
            this.lblFilterLanguage.TabIndex = 221;
            this.lblFilterLanguage.Text = "label";
            this.lblFilterLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterLanguage.TextAlignLocked = false;
            this.lblFilterLanguage.TextColorKey = null;
            this.lblFilterLanguage.TextDatabaseKey = "FormManageBorders.SortLanguage";
            this.lblFilterLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterLanguage.TextMargin = 0;
            this.lblFilterLanguage.TextOpacity = 255;
            this.lblFilterLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterLanguage.TextUseParentText = true;
            this.lblFilterLanguage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblFilterClassification
            // 
            this.lblFilterClassification.DatabaseKey = "FormManageMyGreetings.SortClassification";
            this.lblFilterClassification.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterClassification.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterClassification.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFilterClassification.IdentifierForControl = null;
            this.lblFilterClassification.Location = new System.Drawing.Point(685, 213);
            this.lblFilterClassification.Name = "lblFilterClassification";
            this.lblFilterClassification.Size = new System.Drawing.Size(218, 25);
            this.lblFilterClassification.StaticContentControl = true;
            this.lblFilterClassification.TabIndex = 226;
            this.lblFilterClassification.Text = "label";
            this.lblFilterClassification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterClassification.TextAlignLocked = false;
            this.lblFilterClassification.TextColorKey = null;
            this.lblFilterClassification.TextDatabaseKey = "FormManageMyGreetings.SortClassification";
            this.lblFilterClassification.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterClassification.TextMargin = 0;
            this.lblFilterClassification.TextOpacity = 255;
            this.lblFilterClassification.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterClassification.TextUseParentText = true;
            this.lblFilterClassification.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnListDown
            // 
            this.btnListDown.DatabaseKey = "VertScroll.DownButton";
            this.btnListDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnListDown.Hilighted = false;
            this.btnListDown.IdentifierForControl = null;
            this.btnListDown.Location = new System.Drawing.Point(1184, 709);
            this.btnListDown.Name = "btnListDown";
            this.btnListDown.SecureLogging = false;
            this.btnListDown.Size = new System.Drawing.Size(64, 64);
            this.btnListDown.StaticContentControl = true;
            this.btnListDown.TabIndex = 235;
            this.btnListDown.Text = null;
            this.btnListDown.TextAlignLocked = false;
            this.btnListDown.TextColorKey = null;
            this.btnListDown.TextDatabaseKey = null;
            this.btnListDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnListDown.TextMargin = 0;
            this.btnListDown.TextOpacity = 255;
            this.btnListDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnListDown.TextUseParentText = false;
            this.btnListDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnListDown.Click += new System.EventHandler(this.btnListDown_Click);
            // 
            // btnListUp
            // 
            this.btnListUp.DatabaseKey = "VertScroll.UpButton";
            this.btnListUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnListUp.Hilighted = false;
            this.btnListUp.IdentifierForControl = null;
            this.btnListUp.Location = new System.Drawing.Point(1184, 516);
            this.btnListUp.Name = "btnListUp";
            this.btnListUp.SecureLogging = false;
            this.btnListUp.Size = new System.Drawing.Size(64, 64);
            this.btnListUp.StaticContentControl = true;
            this.btnListUp.TabIndex = 236;
            this.btnListUp.Text = null;
            this.btnListUp.TextAlignLocked = false;
            this.btnListUp.TextColorKey = null;
            this.btnListUp.TextDatabaseKey = null;
            this.btnListUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnListUp.TextMargin = 0;
            this.btnListUp.TextOpacity = 255;
            this.btnListUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnListUp.TextUseParentText = false;
            this.btnListUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnListUp.Click += new System.EventHandler(this.btnListUp_Click);
            // 
            // btnName
            // 
            this.btnName.BackColor = System.Drawing.Color.Transparent;
            this.btnName.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(264, 460);
            this.btnName.Name = "btnName";
            this.btnName.SecureLogging = false;
            this.btnName.Size = new System.Drawing.Size(180, 55);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 243;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = "Common.Color.Black";
            this.btnName.TextDatabaseKey = "FormManageBorders.lblBorder";
            this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnName.TextMargin = 0;
            this.btnName.TextOpacity = 255;
            this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnName.TextUseParentText = false;
            this.btnName.Trimming = System.Drawing.StringTrimming.Word;
            this.btnName.UseVisualStyleBackColor = false;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // btnClass
            // 
            this.btnClass.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Glitch;
            this.btnClass.BackColor = System.Drawing.Color.Transparent;
            this.btnClass.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnClass.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClass.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnClass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnClass.Hilighted = false;
            this.btnClass.IdentifierForControl = null;
            this.btnClass.Location = new System.Drawing.Point(549, 460);
            this.btnClass.Name = "btnClass";
            this.btnClass.SecureLogging = false;
            this.btnClass.Size = new System.Drawing.Size(175, 55);
            this.btnClass.StaticContentControl = true;
            this.btnClass.TabIndex = 244;
            this.btnClass.Text = null;
            this.btnClass.TextAlignLocked = false;
            this.btnClass.TextColorKey = "Common.Color.Black";
            this.btnClass.TextDatabaseKey = "FormManageMyGreetings.lblClassification";
            this.btnClass.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnClass.TextMargin = 0;
            this.btnClass.TextOpacity = 255;
            this.btnClass.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnClass.TextUseParentText = false;
            this.btnClass.Trimming = System.Drawing.StringTrimming.Word;
            this.btnClass.UseVisualStyleBackColor = false;
            this.btnClass.Click += new System.EventHandler(this.btnClass_Click);
            // 
            // btnDesigner
            // 
            this.btnDesigner.BackColor = System.Drawing.Color.Transparent;
            this.btnDesigner.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnDesigner.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDesigner.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDesigner.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDesigner.Hilighted = false;
            this.btnDesigner.IdentifierForControl = null;
            this.btnDesigner.Location = new System.Drawing.Point(907, 460);
            this.btnDesigner.Name = "btnDesigner";
            this.btnDesigner.SecureLogging = false;
            this.btnDesigner.Size = new System.Drawing.Size(175, 55);
            this.btnDesigner.StaticContentControl = true;
            this.btnDesigner.TabIndex = 245;
            this.btnDesigner.Text = null;
            this.btnDesigner.TextAlignLocked = false;
            this.btnDesigner.TextColorKey = "Common.Color.Black";
            this.btnDesigner.TextDatabaseKey = "FormManageMyGreetings.lblDesigner";
            this.btnDesigner.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDesigner.TextMargin = 0;
            this.btnDesigner.TextOpacity = 255;
            this.btnDesigner.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDesigner.TextUseParentText = false;
            this.btnDesigner.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDesigner.UseVisualStyleBackColor = false;
            this.btnDesigner.Click += new System.EventHandler(this.btnDesigner_Click);
            // 
            // btnLanguage
            // 
            this.btnLanguage.BackColor = System.Drawing.Color.Transparent;
            this.btnLanguage.DatabaseKey = "FormManageBorders.ChartButtonSm";
            this.btnLanguage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnLanguage.Hilighted = false;
            this.btnLanguage.IdentifierForControl = null;
            this.btnLanguage.Location = new System.Drawing.Point(442, 460);
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.SecureLogging = false;
            this.btnLanguage.Size = new System.Drawing.Size(110, 55);
            this.btnLanguage.StaticContentControl = true;
            this.btnLanguage.TabIndex = 246;
            this.btnLanguage.Text = null;
            this.btnLanguage.TextAlignLocked = false;
            this.btnLanguage.TextColorKey = null;
            this.btnLanguage.TextDatabaseKey = "";
            this.btnLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnLanguage.TextMargin = 0;
            this.btnLanguage.TextOpacity = 255;
            this.btnLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnLanguage.TextUseParentText = false;
            this.btnLanguage.Trimming = System.Drawing.StringTrimming.Word;
            this.btnLanguage.UseVisualStyleBackColor = false;
            this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
            // 
            // btnID
            // 
            this.btnID.AllowDrop = true;
            this.btnID.BackColor = System.Drawing.Color.Transparent;
            this.btnID.DatabaseKey = "FormManageBorders.ChartButtonSm";
            this.btnID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnID.Hilighted = false;
            this.btnID.IdentifierForControl = null;
            this.btnID.Location = new System.Drawing.Point(1086, 460);
            this.btnID.Name = "btnID";
            this.btnID.SecureLogging = false;
            this.btnID.Size = new System.Drawing.Size(105, 55);
            this.btnID.StaticContentControl = true;
            this.btnID.TabIndex = 247;
            this.btnID.Text = null;
            this.btnID.TextAlignLocked = false;
            this.btnID.TextColorKey = "Common.Color.Black";
            this.btnID.TextDatabaseKey = "FormManageMyGreetings.lblID";
            this.btnID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnID.TextMargin = 0;
            this.btnID.TextOpacity = 255;
            this.btnID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnID.TextUseParentText = false;
            this.btnID.Trimming = System.Drawing.StringTrimming.Word;
            this.btnID.UseVisualStyleBackColor = false;
            this.btnID.Click += new System.EventHandler(this.btnId_Click);
            // 
            // btnVendor
            // 
            this.btnVendor.BackColor = System.Drawing.Color.Transparent;
            this.btnVendor.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnVendor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVendor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnVendor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnVendor.Hilighted = false;
            this.btnVendor.IdentifierForControl = null;
            this.btnVendor.Location = new System.Drawing.Point(728, 460);
            this.btnVendor.Name = "btnVendor";
            this.btnVendor.SecureLogging = false;
            this.btnVendor.Size = new System.Drawing.Size(175, 55);
            this.btnVendor.StaticContentControl = true;
            this.btnVendor.TabIndex = 261;
            this.btnVendor.Text = null;
            this.btnVendor.TextAlignLocked = false;
            this.btnVendor.TextColorKey = "Common.Color.Black";
            this.btnVendor.TextDatabaseKey = "FormManageMyGreetings.lblVendor";
            this.btnVendor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnVendor.TextMargin = 0;
            this.btnVendor.TextOpacity = 255;
            this.btnVendor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnVendor.TextUseParentText = false;
            this.btnVendor.Trimming = System.Drawing.StringTrimming.Word;
            this.btnVendor.UseVisualStyleBackColor = false;
            this.btnVendor.Click += new System.EventHandler(this.btnVendor_Click);
            // 
            // lblFilterBy
            // 
            this.lblFilterBy.DatabaseKey = "FormManageBorders.View";
            this.lblFilterBy.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterBy.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblFilterBy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFilterBy.IdentifierForControl = null;
            this.lblFilterBy.Location = new System.Drawing.Point(261, 191);
            this.lblFilterBy.Name = "lblFilterBy";
            this.lblFilterBy.Size = new System.Drawing.Size(300, 20);
            this.lblFilterBy.StaticContentControl = true;
            this.lblFilterBy.TabIndex = 248;
            this.lblFilterBy.Text = "label";
            this.lblFilterBy.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblFilterBy.TextAlignLocked = false;
            this.lblFilterBy.TextColorKey = null;
            this.lblFilterBy.TextDatabaseKey = "FormManageBorders.View";
            this.lblFilterBy.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblFilterBy.TextMargin = 0;
            this.lblFilterBy.TextOpacity = 255;
            this.lblFilterBy.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterBy.TextUseParentText = true;
            this.lblFilterBy.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblTotalSelected
            // 
            this.lblTotalSelected.DatabaseKey = "FormManageBorders.lblTotSelected";
            this.lblTotalSelected.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblTotalSelected.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblTotalSelected.IdentifierForControl = null;
            this.lblTotalSelected.Location = new System.Drawing.Point(1600, 993);
            this.lblTotalSelected.Name = "lblTotalSelected";
            this.lblTotalSelected.Size = new System.Drawing.Size(135, 50);
            this.lblTotalSelected.StaticContentControl = true;
            this.lblTotalSelected.TabIndex = 250;
            this.lblTotalSelected.Text = "label";
            this.lblTotalSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTotalSelected.TextAlignLocked = false;
            this.lblTotalSelected.TextColorKey = null;
            this.lblTotalSelected.TextDatabaseKey = "FormManageBorders.lblTotSelected";
            this.lblTotalSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblTotalSelected.TextMargin = 0;
            this.lblTotalSelected.TextOpacity = 255;
            this.lblTotalSelected.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTotalSelected.TextUseParentText = true;
            this.lblTotalSelected.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblTotalInstalled
            // 
            this.lblTotalInstalled.DatabaseKey = "FormManageBorders.lblTotInstalled";
            this.lblTotalInstalled.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalInstalled.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblTotalInstalled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblTotalInstalled.IdentifierForControl = null;
            this.lblTotalInstalled.Location = new System.Drawing.Point(1600, 863);
            this.lblTotalInstalled.Name = "lblTotalInstalled";
            this.lblTotalInstalled.Size = new System.Drawing.Size(135, 50);
            this.lblTotalInstalled.StaticContentControl = true;
            this.lblTotalInstalled.TabIndex = 251;
            this.lblTotalInstalled.Text = "label";
            this.lblTotalInstalled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTotalInstalled.TextAlignLocked = false;
            this.lblTotalInstalled.TextColorKey = null;
            this.lblTotalInstalled.TextDatabaseKey = "FormManageBorders.lblTotInstalled";
            this.lblTotalInstalled.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblTotalInstalled.TextMargin = 0;
            this.lblTotalInstalled.TextOpacity = 255;
            this.lblTotalInstalled.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTotalInstalled.TextUseParentText = true;
            this.lblTotalInstalled.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectAll.DatabaseKey = "Setup.BordersSelectAll";
            this.btnSelectAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnSelectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnSelectAll.Hilighted = false;
            this.btnSelectAll.IdentifierForControl = null;
            this.btnSelectAll.Location = new System.Drawing.Point(1550, 436);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.SecureLogging = false;
            this.btnSelectAll.Size = new System.Drawing.Size(79, 79);
            this.btnSelectAll.StaticContentControl = true;
            this.btnSelectAll.TabIndex = 252;
            this.btnSelectAll.Text = null;
            this.btnSelectAll.TextAlignLocked = false;
            this.btnSelectAll.TextColorKey = null;
            this.btnSelectAll.TextDatabaseKey = "";
            this.btnSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnSelectAll.TextMargin = 0;
            this.btnSelectAll.TextOpacity = 255;
            this.btnSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSelectAll.TextUseParentText = false;
            this.btnSelectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSelectAll.UseVisualStyleBackColor = false;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSelected.DatabaseKey = "FormManageBorders.DeleteSelected";
            this.btnDeleteSelected.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDeleteSelected.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDeleteSelected.Hilighted = false;
            this.btnDeleteSelected.IdentifierForControl = null;
            this.btnDeleteSelected.Location = new System.Drawing.Point(1800, 436);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.SecureLogging = false;
            this.btnDeleteSelected.Size = new System.Drawing.Size(79, 79);
            this.btnDeleteSelected.StaticContentControl = true;
            this.btnDeleteSelected.TabIndex = 253;
            this.btnDeleteSelected.Text = null;
            this.btnDeleteSelected.TextAlignLocked = false;
            this.btnDeleteSelected.TextColorKey = null;
            this.btnDeleteSelected.TextDatabaseKey = "";
            this.btnDeleteSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDeleteSelected.TextMargin = 0;
            this.btnDeleteSelected.TextOpacity = 255;
            this.btnDeleteSelected.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDeleteSelected.TextUseParentText = false;
            this.btnDeleteSelected.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDeleteSelected.UseVisualStyleBackColor = false;
            this.btnDeleteSelected.Click += new System.EventHandler(this.btnDeleteSelected_Click);
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.BackColor = System.Drawing.Color.Transparent;
            this.btnDeselectAll.DatabaseKey = "FormManageBorders.DeselectAll";
            this.btnDeselectAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDeselectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDeselectAll.Hilighted = false;
            this.btnDeselectAll.IdentifierForControl = null;
            this.btnDeselectAll.Location = new System.Drawing.Point(1675, 436);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.SecureLogging = false;
            this.btnDeselectAll.Size = new System.Drawing.Size(79, 79);
            this.btnDeselectAll.StaticContentControl = true;
            this.btnDeselectAll.TabIndex = 254;
            this.btnDeselectAll.Text = null;
            this.btnDeselectAll.TextAlignLocked = false;
            this.btnDeselectAll.TextColorKey = null;
            this.btnDeselectAll.TextDatabaseKey = "";
            this.btnDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDeselectAll.TextMargin = 0;
            this.btnDeselectAll.TextOpacity = 255;
            this.btnDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDeselectAll.TextUseParentText = false;
            this.btnDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDeselectAll.UseVisualStyleBackColor = false;
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // lblFilterTheme
            // 
            this.lblFilterTheme.DatabaseKey = "FormManageBorders.SortTheme";
            this.lblFilterTheme.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterTheme.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterTheme.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFilterTheme.IdentifierForControl = null;
            this.lblFilterTheme.Location = new System.Drawing.Point(277, 294);
            this.lblFilterTheme.Name = "lblFilterTheme";
            this.lblFilterTheme.Size = new System.Drawing.Size(218, 20);
            this.lblFilterTheme.StaticContentControl = true;
            this.lblFilterTheme.TabIndex = 258;
            this.lblFilterTheme.Text = "label";
            this.lblFilterTheme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterTheme.TextAlignLocked = false;
            this.lblFilterTheme.TextColorKey = null;
            this.lblFilterTheme.TextDatabaseKey = "FormManageBorders.SortTheme";
            this.lblFilterTheme.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterTheme.TextMargin = 0;
            this.lblFilterTheme.TextOpacity = 255;
            this.lblFilterTheme.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterTheme.TextUseParentText = true;
            this.lblFilterTheme.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblTotalDisplayed
            // 
            this.lblTotalDisplayed.DatabaseKey = "FormManageBorders.lblTotDisplayed";
            this.lblTotalDisplayed.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalDisplayed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblTotalDisplayed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblTotalDisplayed.IdentifierForControl = null;
            this.lblTotalDisplayed.Location = new System.Drawing.Point(1600, 924);
            this.lblTotalDisplayed.Name = "lblTotalDisplayed";
            this.lblTotalDisplayed.Size = new System.Drawing.Size(135, 50);
            this.lblTotalDisplayed.StaticContentControl = true;
            this.lblTotalDisplayed.TabIndex = 268;
            this.lblTotalDisplayed.Text = "label";
            this.lblTotalDisplayed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTotalDisplayed.TextAlignLocked = false;
            this.lblTotalDisplayed.TextColorKey = null;
            this.lblTotalDisplayed.TextDatabaseKey = "FormManageBorders.lblTotDisplayed";
            this.lblTotalDisplayed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblTotalDisplayed.TextMargin = 0;
            this.lblTotalDisplayed.TextOpacity = 255;
            this.lblTotalDisplayed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTotalDisplayed.TextUseParentText = true;
            this.lblTotalDisplayed.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // scrollTracker
            // 
            this.scrollTracker.BackColor = System.Drawing.Color.Transparent;
            this.scrollTracker.DatabaseKey = "VertScroll.Indicator";
            this.scrollTracker.Enabled = false;
            this.scrollTracker.IdentifierForControl = "VertScroll.Indicator";
            this.scrollTracker.Location = new System.Drawing.Point(1194, 570);
            this.scrollTracker.Name = "scrollTracker";
            this.scrollTracker.Size = new System.Drawing.Size(42, 42);
            this.scrollTracker.StaticContentControl = false;
            this.scrollTracker.TabIndex = 270;
            this.scrollTracker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseDown);
            this.scrollTracker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseMove);
            this.scrollTracker.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseUp);
            // 
            // scrollBar
            // 
            this.scrollBar.DatabaseKey = "TrackBarCen.VerticalBackground";
            this.scrollBar.IdentifierForControl = "TrackBarCen.VerticalBackground";
            this.scrollBar.Location = new System.Drawing.Point(1184, 570);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(50, 138);
            this.scrollBar.StaticContentControl = false;
            this.scrollBar.TabIndex = 269;
            this.scrollBar.Click += new System.EventHandler(this.scrollBar_Click);
            // 
            // dListLanguage
            // 
            this.dListLanguage.BackColor = System.Drawing.SystemColors.Control;
            this.dListLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(148)))), ((int)(((byte)(148)))));
            this.dListLanguage.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListLanguage.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListLanguage.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListLanguage.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListLanguage.Location = new System.Drawing.Point(272, 239);
            this.dListLanguage.Name = "dListLanguage";
            this.dListLanguage.Size = new System.Drawing.Size(270, 51);
            this.dListLanguage.TabIndex = 271;
            this.dListLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListLanguage.TextAlignLocked = false;
            this.dListLanguage.TextColorKey = "Common.Color.Black";
            this.dListLanguage.TextDatabaseKey = null;
            this.dListLanguage.TextFont = new System.Drawing.Font("Arial", 11F);
            this.dListLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.dListLanguage.TextLangLoaded = "English - US";
            this.dListLanguage.TextLoaded = "";
            this.dListLanguage.TextMargin = 7;
            this.dListLanguage.TextOpacity = 255;
            this.dListLanguage.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListLanguage.TextUseParentText = true;
            this.dListLanguage.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListLanguage_OnItemSelected);
            // 
            // dListClassification
            // 
            this.dListClassification.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(148)))), ((int)(((byte)(148)))));
            this.dListClassification.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListClassification.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListClassification.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListClassification.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListClassification.Location = new System.Drawing.Point(685, 239);
            this.dListClassification.Name = "dListClassification";
            this.dListClassification.Size = new System.Drawing.Size(270, 51);
            this.dListClassification.TabIndex = 272;
            this.dListClassification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListClassification.TextAlignLocked = false;
            this.dListClassification.TextColorKey = "Common.Color.Black";
            this.dListClassification.TextDatabaseKey = null;
            this.dListClassification.TextFont = new System.Drawing.Font("Arial", 11F);
            this.dListClassification.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.dListClassification.TextLangLoaded = "English - US";
            this.dListClassification.TextLoaded = "";
            this.dListClassification.TextMargin = 7;
            this.dListClassification.TextOpacity = 255;
            this.dListClassification.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListClassification.TextUseParentText = true;
            this.dListClassification.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListClassification_OnItemSelected);
            // 
            // dListTheme
            // 
            this.dListTheme.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(148)))), ((int)(((byte)(148)))));
            this.dListTheme.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListTheme.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListTheme.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListTheme.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListTheme.Location = new System.Drawing.Point(272, 314);
            this.dListTheme.Name = "dListTheme";
            this.dListTheme.Size = new System.Drawing.Size(270, 51);
            this.dListTheme.TabIndex = 273;
            this.dListTheme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListTheme.TextAlignLocked = false;
            this.dListTheme.TextColorKey = "Common.Color.Black";
            this.dListTheme.TextDatabaseKey = null;
            this.dListTheme.TextFont = new System.Drawing.Font("Arial", 11F);
            this.dListTheme.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.dListTheme.TextLangLoaded = "English - US";
            this.dListTheme.TextLoaded = "";
            this.dListTheme.TextMargin = 7;
            this.dListTheme.TextOpacity = 255;
            this.dListTheme.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListTheme.TextUseParentText = true;
            this.dListTheme.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListTheme_OnItemSelected);
            // 
            // lblSelectAll
            // 
            this.lblSelectAll.DatabaseKey = "Common.SelectAll";
            this.lblSelectAll.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblSelectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblSelectAll.IdentifierForControl = null;
            this.lblSelectAll.Location = new System.Drawing.Point(1542, 516);
            this.lblSelectAll.Name = "lblSelectAll";
            this.lblSelectAll.Size = new System.Drawing.Size(95, 50);
            this.lblSelectAll.StaticContentControl = true;
            this.lblSelectAll.TabIndex = 275;
            this.lblSelectAll.Text = "label";
            this.lblSelectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSelectAll.TextAlignLocked = false;
            this.lblSelectAll.TextColorKey = null;
            this.lblSelectAll.TextDatabaseKey = "Common.SelectAll";
            this.lblSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblSelectAll.TextMargin = 0;
            this.lblSelectAll.TextOpacity = 255;
            this.lblSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSelectAll.TextUseParentText = true;
            this.lblSelectAll.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblDeselectAll
            // 
            this.lblDeselectAll.DatabaseKey = "Common.DeselectAll";
            this.lblDeselectAll.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblDeselectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblDeselectAll.IdentifierForControl = null;
            this.lblDeselectAll.Location = new System.Drawing.Point(1670, 516);
            this.lblDeselectAll.Name = "lblDeselectAll";
            this.lblDeselectAll.Size = new System.Drawing.Size(95, 50);
            this.lblDeselectAll.StaticContentControl = true;
            this.lblDeselectAll.TabIndex = 276;
            this.lblDeselectAll.Text = "label";
            this.lblDeselectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDeselectAll.TextAlignLocked = false;
            this.lblDeselectAll.TextColorKey = null;
            this.lblDeselectAll.TextDatabaseKey = "Common.DeselectAll";
            this.lblDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblDeselectAll.TextMargin = 0;
            this.lblDeselectAll.TextOpacity = 255;
            this.lblDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDeselectAll.TextUseParentText = true;
            this.lblDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormManageBorders.lblDeleteSelected";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(1792, 516);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(95, 50);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 277;
            this.transparentLabel3.Text = "label";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormManageBorders.lblDeleteSelected";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previewBox
            // 
            this.previewBox.DatabaseKey = "FormManageBorders.PreviewBox";
            this.previewBox.IdentifierForControl = "FormManageBorders.PreviewBox";
            this.previewBox.Location = new System.Drawing.Point(1049, 207);
            this.previewBox.Name = "previewBox";
            this.previewBox.Size = new System.Drawing.Size(166, 151);
            this.previewBox.StaticContentControl = false;
            this.previewBox.TabIndex = 279;
            // 
            // modifyBox
            // 
            this.modifyBox.DatabaseKey = "FormManageBorders.ModifyBox";
            this.modifyBox.IdentifierForControl = "FormManageBorders.ModifyBox";
            this.modifyBox.Location = new System.Drawing.Point(210, 88);
            this.modifyBox.Name = "modifyBox";
            this.modifyBox.Size = new System.Drawing.Size(886, 191);
            this.modifyBox.StaticContentControl = false;
            this.modifyBox.TabIndex = 280;
            // 
            // txtTotalInstalled
            // 
            this.txtTotalInstalled.DatabaseKey = null;
            this.txtTotalInstalled.Font = new System.Drawing.Font("Arial", 10F);
            this.txtTotalInstalled.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalInstalled.ForeColor = System.Drawing.Color.White;
            this.txtTotalInstalled.IdentifierForControl = null;
            this.txtTotalInstalled.Location = new System.Drawing.Point(1747, 864);
            this.txtTotalInstalled.Name = "txtTotalInstalled";
            this.txtTotalInstalled.Size = new System.Drawing.Size(98, 50);
            this.txtTotalInstalled.StaticContentControl = true;
            this.txtTotalInstalled.TabIndex = 285;
            this.txtTotalInstalled.Text = "0";
            this.txtTotalInstalled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtTotalInstalled.TextAlignLocked = false;
            this.txtTotalInstalled.TextColorKey = "Dialog.ButtonText";
            this.txtTotalInstalled.TextDatabaseKey = null;
            this.txtTotalInstalled.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalInstalled.TextMargin = 0;
            this.txtTotalInstalled.TextOpacity = 255;
            this.txtTotalInstalled.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtTotalInstalled.TextUseParentText = true;
            this.txtTotalInstalled.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtTotalDisplayed
            // 
            this.txtTotalDisplayed.DatabaseKey = null;
            this.txtTotalDisplayed.Font = new System.Drawing.Font("Arial", 10F);
            this.txtTotalDisplayed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalDisplayed.ForeColor = System.Drawing.Color.White;
            this.txtTotalDisplayed.IdentifierForControl = null;
            this.txtTotalDisplayed.Location = new System.Drawing.Point(1747, 925);
            this.txtTotalDisplayed.Name = "txtTotalDisplayed";
            this.txtTotalDisplayed.Size = new System.Drawing.Size(98, 50);
            this.txtTotalDisplayed.StaticContentControl = true;
            this.txtTotalDisplayed.TabIndex = 286;
            this.txtTotalDisplayed.Text = "0";
            this.txtTotalDisplayed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtTotalDisplayed.TextAlignLocked = false;
            this.txtTotalDisplayed.TextColorKey = "Dialog.ButtonText";
            this.txtTotalDisplayed.TextDatabaseKey = null;
            this.txtTotalDisplayed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalDisplayed.TextMargin = 0;
            this.txtTotalDisplayed.TextOpacity = 255;
            this.txtTotalDisplayed.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtTotalDisplayed.TextUseParentText = true;
            this.txtTotalDisplayed.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtTotalSelected
            // 
            this.txtTotalSelected.DatabaseKey = null;
            this.txtTotalSelected.Font = new System.Drawing.Font("Arial", 10F);
            this.txtTotalSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalSelected.ForeColor = System.Drawing.Color.White;
            this.txtTotalSelected.IdentifierForControl = null;
            this.txtTotalSelected.Location = new System.Drawing.Point(1747, 994);
            this.txtTotalSelected.Name = "txtTotalSelected";
            this.txtTotalSelected.Size = new System.Drawing.Size(98, 50);
            this.txtTotalSelected.StaticContentControl = true;
            this.txtTotalSelected.TabIndex = 287;
            this.txtTotalSelected.Text = "0";
            this.txtTotalSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtTotalSelected.TextAlignLocked = false;
            this.txtTotalSelected.TextColorKey = "Dialog.ButtonText";
            this.txtTotalSelected.TextDatabaseKey = null;
            this.txtTotalSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalSelected.TextMargin = 0;
            this.txtTotalSelected.TextOpacity = 255;
            this.txtTotalSelected.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtTotalSelected.TextUseParentText = true;
            this.txtTotalSelected.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imaPreview
            // 
            this.imaPreview.BackColor = System.Drawing.Color.SteelBlue;
            this.imaPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaPreview.ForeColor = System.Drawing.Color.White;
            this.imaPreview.Location = new System.Drawing.Point(1066, 216);
            this.imaPreview.Name = "imaPreview";
            this.imaPreview.Size = new System.Drawing.Size(135, 135);
            this.imaPreview.TabIndex = 288;
            // 
            // lblFilterType
            // 
            this.lblFilterType.DatabaseKey = "FormManageMyGreetings.SortType";
            this.lblFilterType.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterType.ForeColor = System.Drawing.SystemColors.Control;
            this.lblFilterType.IdentifierForControl = null;
            this.lblFilterType.Location = new System.Drawing.Point(685, 294);
            this.lblFilterType.Name = "lblFilterType";
            this.lblFilterType.Size = new System.Drawing.Size(218, 20);
            this.lblFilterType.StaticContentControl = true;
            this.lblFilterType.TabIndex = 289;
            this.lblFilterType.Text = "label";
            this.lblFilterType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterType.TextAlignLocked = false;
            this.lblFilterType.TextColorKey = null;
            this.lblFilterType.TextDatabaseKey = "FormManageMyGreetings.SortType";
            this.lblFilterType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblFilterType.TextMargin = 0;
            this.lblFilterType.TextOpacity = 255;
            this.lblFilterType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterType.TextUseParentText = true;
            this.lblFilterType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dListType
            // 
            this.dListType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(148)))), ((int)(((byte)(148)))));
            this.dListType.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListType.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListType.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListType.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListType.Location = new System.Drawing.Point(685, 314);
            this.dListType.Name = "dListType";
            this.dListType.Size = new System.Drawing.Size(270, 51);
            this.dListType.TabIndex = 290;
            this.dListType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListType.TextAlignLocked = false;
            this.dListType.TextColorKey = "Common.Color.Black";
            this.dListType.TextDatabaseKey = null;
            this.dListType.TextFont = new System.Drawing.Font("Arial", 11F);
            this.dListType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.dListType.TextLangLoaded = "English - US";
            this.dListType.TextLoaded = "";
            this.dListType.TextMargin = 7;
            this.dListType.TextOpacity = 255;
            this.dListType.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListType.TextUseParentText = true;
            this.dListType.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListType_OnItemSelected);
            // 
            // DiskSpaceUsageLabel
            // 
            this.DiskSpaceUsageLabel.DatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.DiskSpaceUsageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form2Title;
            this.DiskSpaceUsageLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
            this.DiskSpaceUsageLabel.IdentifierForControl = null;
            this.DiskSpaceUsageLabel.Location = new System.Drawing.Point(1600, 642);
            this.DiskSpaceUsageLabel.Name = "DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.Size = new System.Drawing.Size(242, 30);
            this.DiskSpaceUsageLabel.StaticContentControl = true;
            this.DiskSpaceUsageLabel.TabIndex = 292;
            this.DiskSpaceUsageLabel.Text = "[Disk Space Usage]";
            this.DiskSpaceUsageLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.DiskSpaceUsageLabel.TextAlignLocked = false;
            this.DiskSpaceUsageLabel.TextColorKey = null;
            this.DiskSpaceUsageLabel.TextDatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form2Title;
            this.DiskSpaceUsageLabel.TextMargin = 0;
            this.DiskSpaceUsageLabel.TextOpacity = 255;
            this.DiskSpaceUsageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DiskSpaceUsageLabel.TextUseParentText = true;
            this.DiskSpaceUsageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // diskSpaceUsageValue
            // 
            this.diskSpaceUsageValue.DatabaseKey = "";
            this.diskSpaceUsageValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.diskSpaceUsageValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.diskSpaceUsageValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
            this.diskSpaceUsageValue.IdentifierForControl = null;
            this.diskSpaceUsageValue.Location = new System.Drawing.Point(1672, 695);
            this.diskSpaceUsageValue.Name = "diskSpaceUsageValue";
            this.diskSpaceUsageValue.Size = new System.Drawing.Size(98, 22);
            this.diskSpaceUsageValue.StaticContentControl = true;
            this.diskSpaceUsageValue.TabIndex = 293;
            this.diskSpaceUsageValue.Text = "0";
            this.diskSpaceUsageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.diskSpaceUsageValue.TextAlignLocked = false;
            this.diskSpaceUsageValue.TextColorKey = "Dialog.ButtonText";
            this.diskSpaceUsageValue.TextDatabaseKey = "";
            this.diskSpaceUsageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.diskSpaceUsageValue.TextMargin = 0;
            this.diskSpaceUsageValue.TextOpacity = 255;
            this.diskSpaceUsageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.diskSpaceUsageValue.TextUseParentText = true;
            this.diskSpaceUsageValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // controlManageBordersListItem1
            // 
            this.controlManageBordersListItem1.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem1.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem1.Hilighted = false;
            this.controlManageBordersListItem1.IdentifierForControl = null;
            this.controlManageBordersListItem1.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem1.Location = new System.Drawing.Point(278, 514);
            this.controlManageBordersListItem1.Name = "controlManageBordersListItem1";
            this.controlManageBordersListItem1.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem1.StaticContentControl = true;
            this.controlManageBordersListItem1.TabIndex = 267;
            this.controlManageBordersListItem1.Click += new System.EventHandler(this.controlManageBordersListItem1_Click);
            // 
            // controlManageBordersListItem2
            // 
            this.controlManageBordersListItem2.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem2.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem2.Hilighted = false;
            this.controlManageBordersListItem2.IdentifierForControl = null;
            this.controlManageBordersListItem2.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem2.Location = new System.Drawing.Point(278, 576);
            this.controlManageBordersListItem2.Name = "controlManageBordersListItem2";
            this.controlManageBordersListItem2.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem2.StaticContentControl = true;
            this.controlManageBordersListItem2.TabIndex = 266;
            this.controlManageBordersListItem2.Click += new System.EventHandler(this.controlManageBordersListItem2_Click);
            // 
            // controlManageBordersListItem3
            // 
            this.controlManageBordersListItem3.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem3.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem3.Hilighted = false;
            this.controlManageBordersListItem3.IdentifierForControl = null;
            this.controlManageBordersListItem3.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem3.Location = new System.Drawing.Point(278, 638);
            this.controlManageBordersListItem3.Name = "controlManageBordersListItem3";
            this.controlManageBordersListItem3.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem3.StaticContentControl = true;
            this.controlManageBordersListItem3.TabIndex = 265;
            this.controlManageBordersListItem3.Click += new System.EventHandler(this.controlManageBordersListItem3_Click);
            // 
            // controlManageBordersListItem4
            // 
            this.controlManageBordersListItem4.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem4.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem4.Hilighted = false;
            this.controlManageBordersListItem4.IdentifierForControl = null;
            this.controlManageBordersListItem4.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem4.Location = new System.Drawing.Point(278, 700);
            this.controlManageBordersListItem4.Name = "controlManageBordersListItem4";
            this.controlManageBordersListItem4.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem4.StaticContentControl = true;
            this.controlManageBordersListItem4.TabIndex = 264;
            this.controlManageBordersListItem4.Click += new System.EventHandler(this.controlManageBordersListItem4_Click);
            // 
            // shoppingArea
            // 
            this.shoppingArea.DatabaseKey = "FormManageBorders.ShoppingArea";
            this.shoppingArea.IdentifierForControl = "FormManageBorders.ShoppingArea";
            this.shoppingArea.Location = new System.Drawing.Point(262, 514);
            this.shoppingArea.Name = "shoppingArea";
            this.shoppingArea.Size = new System.Drawing.Size(978, 252);
            this.shoppingArea.StaticContentControl = false;
            this.shoppingArea.TabIndex = 294;
            // 
            // FormManageMyGreetingsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.btnListDown);
            this.Controls.Add(this.btnListUp);
            this.Controls.Add(this.controlManageBordersListItem1);
            this.Controls.Add(this.controlManageBordersListItem2);
            this.Controls.Add(this.controlManageBordersListItem3);
            this.Controls.Add(this.controlManageBordersListItem4);
            this.Controls.Add(this.shoppingArea);
            this.Controls.Add(this.diskSpaceUsageValue);
            this.Controls.Add(this.DiskSpaceUsageLabel);
            this.Controls.Add(this.lblFilterTheme);
            this.Controls.Add(this.lblFilterType);
            this.Controls.Add(this.lblFilterClassification);
            this.Controls.Add(this.lblFilterLanguage);
            this.Controls.Add(this.imaPreview);
            this.Controls.Add(this.txtTotalSelected);
            this.Controls.Add(this.txtTotalDisplayed);
            this.Controls.Add(this.txtTotalInstalled);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.btnLanguage);
            this.Controls.Add(this.btnClass);
            this.Controls.Add(this.btnVendor);
            this.Controls.Add(this.btnDesigner);
            this.Controls.Add(this.btnID);
            this.Controls.Add(this.dListType);
            this.Controls.Add(this.dListTheme);
            this.Controls.Add(this.dListLanguage);
            this.Controls.Add(this.lblFilterBy);
            this.Controls.Add(this.dListClassification);
            this.Controls.Add(this.previewBox);
            this.Controls.Add(this.modifyBox);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.lblDeselectAll);
            this.Controls.Add(this.lblSelectAll);
            this.Controls.Add(this.scrollTracker);
            this.Controls.Add(this.scrollBar);
            this.Controls.Add(this.lblTotalDisplayed);
            this.Controls.Add(this.btnDeselectAll);
            this.Controls.Add(this.btnDeleteSelected);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.lblTotalInstalled);
            this.Controls.Add(this.lblTotalSelected);
            this.Name = "FormManageMyGreetingsXL";
            this.Text = "FormManageMyGreetings";
            this.Controls.SetChildIndex(this.lblTotalSelected, 0);
            this.Controls.SetChildIndex(this.lblTotalInstalled, 0);
            this.Controls.SetChildIndex(this.btnSelectAll, 0);
            this.Controls.SetChildIndex(this.btnDeleteSelected, 0);
            this.Controls.SetChildIndex(this.btnDeselectAll, 0);
            this.Controls.SetChildIndex(this.lblTotalDisplayed, 0);
            this.Controls.SetChildIndex(this.scrollBar, 0);
            this.Controls.SetChildIndex(this.scrollTracker, 0);
            this.Controls.SetChildIndex(this.lblSelectAll, 0);
            this.Controls.SetChildIndex(this.lblDeselectAll, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.modifyBox, 0);
            this.Controls.SetChildIndex(this.previewBox, 0);
            this.Controls.SetChildIndex(this.dListClassification, 0);
            this.Controls.SetChildIndex(this.lblFilterBy, 0);
            this.Controls.SetChildIndex(this.dListLanguage, 0);
            this.Controls.SetChildIndex(this.dListTheme, 0);
            this.Controls.SetChildIndex(this.dListType, 0);
            this.Controls.SetChildIndex(this.btnID, 0);
            this.Controls.SetChildIndex(this.btnDesigner, 0);
            this.Controls.SetChildIndex(this.btnVendor, 0);
            this.Controls.SetChildIndex(this.btnClass, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.txtTotalInstalled, 0);
            this.Controls.SetChildIndex(this.txtTotalDisplayed, 0);
            this.Controls.SetChildIndex(this.txtTotalSelected, 0);
            this.Controls.SetChildIndex(this.imaPreview, 0);
            this.Controls.SetChildIndex(this.lblFilterLanguage, 0);
            this.Controls.SetChildIndex(this.lblFilterClassification, 0);
            this.Controls.SetChildIndex(this.lblFilterType, 0);
            this.Controls.SetChildIndex(this.lblFilterTheme, 0);
            this.Controls.SetChildIndex(this.DiskSpaceUsageLabel, 0);
            this.Controls.SetChildIndex(this.diskSpaceUsageValue, 0);
            this.Controls.SetChildIndex(this.shoppingArea, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem4, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem3, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem2, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem1, 0);
            this.Controls.SetChildIndex(this.btnListUp, 0);
            this.Controls.SetChildIndex(this.btnListDown, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Navigation panel settings: the Done action is always shown, using these graphic and text
        /// keys. Pressing it ends in HandleAction.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Done"; }
        }

        /// <summary>
        /// Resets the view each time it is entered. It seeds placeholder drop list entries, returns
        /// to the top of the list, subscribes to the controller events, hides the rows and calls
        /// EnteringForm. Any exception is logged and activation stops at that point, so later steps
        /// such as subscriptions may be skipped.
        /// </summary>
        public void KioskViewActivated()
        {
            try
            {
                // The box stays up until the content-ready or delete-ready handler hides it.
                showPleaseWait();

                // Create top level droplists
                dListType.ListItemDBKeys.Add("FormManageMyGreetings.AllTypes");
                // These single "all" entries only keep SelectedIndex 0 valid until the group-ready
                // handler replaces each list through SetupDropList.
                dListLanguage.ListItemDBKeys.Add("FormManageBorders.AllLanguages");
                dListTheme.ListItemDBKeys.Add("FormManageMyGreetings.AllThemes");
                dListClassification.ListItemDBKeys.Add("FormManageMyGreetings.AllClassification");
                
                // Set droplist indexes
                dListClassification.SelectedIndex = 0;
                dListTheme.SelectedIndex = 0;
                dListLanguage.SelectedIndex = 0;
                dListType.SelectedIndex = 0;
                // Paging restarts at the top on every activation, and the controller is told the
                // same index so GetFirstContent later starts there.
                _nFirstItem = 0;
                MyController.CurrentItemIndex = _nFirstItem;

                // Events subscriptions
                MyController.GreetingsContentDataReady -= new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);
                // Each remove-then-add pair, under default event add/remove semantics, leaves
                // exactly one subscription even when the view is activated more than once.
                MyController.GreetingsContentDataReady += new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);

                MyController.GreetingsGroupDataReady -= new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);
                MyController.GreetingsGroupDataReady += new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);

                MyController.GreetingsImageDataReady -= new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
                MyController.GreetingsImageDataReady += new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);

                MyController.GreetingsContentDeleteReady -= new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);
                MyController.GreetingsContentDeleteReady += new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);

                // Mouse scroll tracker event subscrition
                scrollTracker.MouseMove -= new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseMove);
                scrollTracker.MouseDown -= new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseDown);
                scrollTracker.MouseUp -= new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseUp);
                scrollTracker.MouseMove += new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseMove);
                scrollTracker.MouseDown += new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseDown);
                scrollTracker.MouseUp += new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseUp);

                // Hide the list items
                for (int i = 0; i < _nDisplayItems; i++)
                {
                    // Rows stay hidden until RefreshList fills them from loaded content, so rows
                    // from a previous visit are not shown.
                    _arrListItems[i].Visible = false;
                }

                // Tell controller the form has been entered
                MyController.EnteringForm();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while activating the view. {0}", e.ToString());
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            HandleAction();
        }

        public override void HandleTimeout()
        {
            // Do not do anything for timouts
            return;
        }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        #region Event Handlers

        /// <summary>
        /// Runs after the controller finishes a delete. It hides the please-wait box and reloads
        /// through FilterList, which clears the selection, returns to the top and redraws.
        /// </summary>
        public void MyController_GreetingsContentDeleteReady()
        {
            // The controller may raise this event off the UI thread, so the call is re-posted with
            // BeginInvoke and the rest runs only on the UI thread. The parameterless content-ready
            // delegate type serves as the carrier.
            if (this.InvokeRequired)
            {
                BeginInvoke(new MyGreetingsContentReadyHandler(MyController_GreetingsContentDeleteReady), new object[] { });
                return;
            }

            hidePleaseWait();
            MyController.GreetingsContentDeleteReady -= new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);
            MyController.GreetingsContentDeleteReady += new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);
            FilterList();
        }


        /// <summary>
        /// Runs when content is loaded. It sorts, replaces the selection helper so no stale indexes
        /// survive, and redraws. Sorting comes before the helper is built, so the helper starts
        /// against the final order.
        /// </summary>
        public void MyController_GreetingsContentDataReady()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady), new object[] { });
                return;
            }

            hidePleaseWait();
            MyController.GreetingsContentDataReady -= new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);
            MyController.GreetingsContentDataReady += new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);

            // Sort
            SortCollection();

            _cSelected = null;
            _cSelected = new MyGreetingsContentSelectionHelper(MyController, _log);

            // Draw
            RefreshView();
        }

        /// <summary>
        /// Runs when the group lists are ready. It rebuilds all four drop lists from the
        /// controller's sorted lists, then requests content from CurrentItemIndex, which leads to
        /// the content-ready handler. Unlike the other handlers it does not marshal to the UI
        /// thread itself.
        /// </summary>
        public void MyController_GreetingsGroupDataReady()
        {
            CreateNewLanguageDroplist();
            CreateNewClassificationDroplist();
            CreateNewThemeDroplist();
            CreateNewTypeDroplist();

            MyController.GreetingsGroupDataReady -= new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);
            MyController.GreetingsGroupDataReady += new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);

            // Go get the rest of the contents
            MyController.GetFirstContent(MyController.CurrentItemIndex);
        }

        /// <summary>
        /// Shows the image the controller fetched for the single selected item. The preview is
        /// visible only while exactly one item is selected, since a selection change may have
        /// happened while the image loaded.
        /// </summary>
        public void MyController_GreetingsImageDataReady()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MyGreetingsContentReadyHandler(MyController_GreetingsImageDataReady), new object[] { });
                return;
            }

            // Display the content
            imaPreview.PreRenderedImageSource = MyController.SelectedImage;

            if (_cSelected.CountSelected == 1)
            {
                previewBox.Visible = true;
                imaPreview.Visible = true;
            }
            else
            {
                previewBox.Visible = false;
                imaPreview.Visible = false;
            }

            // Display the list
            RefreshList();

            MyController.GreetingsImageDataReady -= new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
            MyController.GreetingsImageDataReady += new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
        }

        /// <summary>
        /// Detaches all four controller events so a view that is no longer active reacts to none of
        /// them. It is called from HandleAction.
        /// </summary>
        private void Unhook()
        {
            MyController.GreetingsContentDataReady -= new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);
            MyController.GreetingsGroupDataReady -= new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);
            MyController.GreetingsImageDataReady -= new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
            MyController.GreetingsContentDeleteReady -= new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);
        }

        /// <summary>
        /// Index 0 is the inserted "all" entry and clears the filter. Other entries were shortened
        /// by SetupDropList to fit the control, so the full value is recovered as the first
        /// controller entry that starts with the shown text. For example, a shown "Spanish - Lat"
        /// matches a stored "Spanish - Latin America". When two stored values share the shortened
        /// prefix, the first in sorted order wins, and no match leaves the previous filter value in
        /// place.
        /// </summary>
        private void dListLanguage_OnItemSelected(object list, DropListArgs args)
        {
            if (dListLanguage.SelectedIndex == 0)
            {
                MyController.SelectedLanguage = "";
            }
            else
            {
                for (int l = 0; l < MyController.LanguageList.Count; l++)
                {
                    string lang = (string)MyController.LanguageList.GetByIndex(l);

                    if (lang.StartsWith(dListLanguage.SelectedText))
                    {
                        MyController.SelectedLanguage = lang;
                        break;
                    }
                }
            }

            // Apply filter
            FilterList();
        }

        /// <summary>
        /// Same mapping as the language handler: index 0 clears the classification filter, and
        /// other entries map to the first stored classification starting with the shown, possibly
        /// shortened, text.
        /// </summary>
        private void dListClassification_OnItemSelected(object list, DropListArgs args)
        {
            if (dListClassification.SelectedIndex == 0)
            {
                MyController.SelectedClassification = "";
            }
            else
            {
                for (int l = 0; l < MyController.ClassificationList.Count; l++)
                {
                    string lang = (string)MyController.ClassificationList.GetByIndex(l);

                    if (lang.StartsWith(dListClassification.SelectedText))
                    {
                        MyController.SelectedClassification = lang;
                        break;
                    }
                }
            }

            // Apply filter
            FilterList();
        }

        /// <summary>
        /// Same mapping for themes: index 0 clears the filter, otherwise the first stored theme
        /// with the shown text as prefix is chosen.
        /// </summary>
        private void dListTheme_OnItemSelected(object list, DropListArgs args)
        {
            if (dListTheme.SelectedIndex == 0)
            {
                MyController.SelectedTheme = "";
            }
            else
            {
                for (int l = 0; l < MyController.ThemeList.Count; l++)
                {
                    string lang = (string)MyController.ThemeList.GetByIndex(l);

                    if (lang.StartsWith(dListTheme.SelectedText))
                    {
                        MyController.SelectedTheme = lang;
                        break;
                    }
                }
            }

            // Apply filter
            FilterList();
        }

        /// <summary>
        /// Same mapping for types: index 0 clears the filter, otherwise the first stored type with
        /// the shown text as prefix is chosen.
        /// </summary>
        private void dListType_OnItemSelected(object list, DropListArgs args)
        {
            if (dListType.SelectedIndex == 0)
            {
                MyController.SelectedType = "";
            }
            else
            {
                for (int l = 0; l < MyController.TypeList.Count; l++)
                {
                    string lang = (string)MyController.TypeList.GetByIndex(l);

                    if (lang.StartsWith(dListType.SelectedText))
                    {
                        MyController.SelectedType = lang;
                        break;
                    }
                }
            }

            // Apply filter
            FilterList();
        }

        /// <summary>
        /// Applies the current filter values and redraws from the top with an empty selection. The
        /// please-wait box shown here is not hidden on this path; it stays up until a content-ready
        /// or delete-ready event arrives.
        /// </summary>
        private void FilterList()
        {
            try
            {
                showPleaseWait();

                // Get the new filtired list
                MyController.FilterList();

                // Reset pageing
                _nFirstItem = 0;
                // Paging resets because the old offset may lie beyond the new, shorter filtered
                // list.
                MyController.CurrentItemIndex = _nFirstItem;

                // Clear selection
                _cSelected.ClearSelection();

                // Refresh
                RefreshView();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while filtering the content list. {0}", e.ToString());
            }
        }
        #endregion

        #region Event Handlers - Vertical Scrollbar

        /// <summary>
        /// Scrolls up one row. At the top it disables the button instead. The selection is cleared
        /// because selected indexes refer to rows that are about to change.
        /// </summary>
        private void btnListUp_Click(object sender, EventArgs e)
        {
            if (_nFirstItem <= 0)
            {
                btnListUp.Enabled = false;
                return;
            }

            _nFirstItem--;
            _cSelected.ClearSelection();

            // CurrentItemIndex is updated before GetMoreContent so the controller sees the new top
            // row when it loads.
            MyController.CurrentItemIndex = _nFirstItem;
            MyController.GetMoreContent(_nFirstItem);
        }

        /// <summary>
        /// Scrolls down one row unless the last page is already shown. With 10 filtered items, the
        /// last valid top row is 6, since 6 + 4 &gt;= 10 stops further moves.
        /// </summary>
        private void btnListDown_Click(object sender, EventArgs e)
        {
            if (_nFirstItem + _nDisplayItems >= MyController.ContentFilteredCount)
            {
                btnListDown.Enabled = false;
                return;
            }

            _nFirstItem++;
            _cSelected.ClearSelection();

            MyController.CurrentItemIndex = _nFirstItem;
            MyController.GetMoreContent(_nFirstItem);
        }

        /// <summary>
        /// Paging click on the bar itself. A click above the tracker moves up one row and a click
        /// below it moves down one row; a click on neither side does nothing. Any drag in progress
        /// is cancelled first.
        /// </summary>
        private void scrollBar_Click(object sender, EventArgs e)
        {
            try
            {
                _nMouseY = 0;
                _bScrolling = false;
                _cSelected.ClearSelection();

                // Converted to form client coordinates because the scrollBar, scrollTracker and
                // btnListDown positions are client coordinates of this form.
                Point myPoint = this.PointToClient(Cursor.Position);
                if (myPoint.Y > scrollBar.Top && myPoint.Y < scrollTracker.Top)
                {
                    // Click in upper area - decrement 
                    btnListUp_Click(this, null);
                }
                else if (myPoint.Y > scrollTracker.Bottom && myPoint.Y < btnListDown.Top)
                {
                    // Click in lower area - increment
                    btnListDown_Click(this, null);
                }
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while handling a mouse click on the vertical scroll bar. {0}", x.ToString());
            }
        }

        /// <summary>
        /// Starts a drag only when there are more items than rows. It records the screen Y of the
        /// cursor as the reference for MouseMove.
        /// </summary>
        private void scrollTracker_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            scrollTracker.MouseDown -= new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseDown);
            scrollTracker.MouseDown += new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseDown);

            try
            {
                if (MyController.ContentFilteredCount <= _nDisplayItems)
                {
                    // Do nothing if there aren't enough items
                    return;
                }

                _cSelected.ClearSelection();
                _nMouseY = Cursor.Position.Y;
                _bScrolling = true;
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", x.ToString());
                _bScrolling = false;
            }
        }

        /// <summary>
        /// Moves the tracker by the cursor's vertical change since the last step, clamped between
        /// the top of the bar and the top of the down button. Paging itself waits for MouseUp.
        /// </summary>
        private void scrollTracker_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            scrollTracker.MouseMove -= new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseMove);
            scrollTracker.MouseMove += new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseMove);

            if (!_bScrolling)
            {
                return;
            }

            try
            {
                int nMouseY = Cursor.Position.Y;
                int nChange = nMouseY - _nMouseY;

                _cSelected.ClearSelection();

                // The lower clamp puts the tracker's bottom on btnListDown.Top: 709 - 42 = 667
                // with the designer layout. The upper clamp puts its top at scrollBar.Top, 570.
                if ((scrollTracker.Bottom + nChange) > btnListDown.Top)
                {
                    scrollTracker.Top = btnListDown.Top - scrollTracker.Height;
                }
                else if ((scrollTracker.Top + nChange) <= scrollBar.Top)
                {
                    scrollTracker.Top = scrollBar.Top;
                }
                else
                {
                    scrollTracker.Top += nChange;
                }

                // The reference updates even when clamped, so moving back reverses from the
                // current cursor position rather than from where the drag began.
                _nMouseY = nMouseY;
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while handling a mouse move event on the scroll tracker. {0}", x.ToString());
                _bScrolling = false;
            }
        }

        /// <summary>
        /// Ends a drag and turns the tracker position into a top-row index. Content is requested
        /// only if that index changed.
        /// </summary>
        private void scrollTracker_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            scrollTracker.MouseUp -= new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseUp);
            scrollTracker.MouseUp += new System.Windows.Forms.MouseEventHandler(scrollTracker_MouseUp);

            if (!_bScrolling)
            {
                return;
            }

            try
            {
                _nMouseY = 0;
                _bScrolling = false;
                _cSelected.ClearSelection();

                // Calculate which object to display
                int nFirstItem = 0;
                // There are ContentFilteredCount - 3 possible top rows. With 14 items that is 11
                // buckets over the 97 pixel travel, about 8.82 pixels each.
                int nTotalItems = MyController.ContentFilteredCount - _nDisplayItems + 1;
                int nTrackableRange = btnListDown.Top - scrollBar.Top - scrollTracker.Height;

                if (nTotalItems > 0)
                {
                    float nPixelsPerItem = (float)nTrackableRange / (float)nTotalItems;
                    // Truncates to a bucket. A tracker at 618 gives 48 / 8.82 = 5.4, so top row 5.
                    // At the bottom, 667 gives 97 / 8.82 = 11, which the next check clamps to the
                    // last valid top row, 10.
                    nFirstItem = (int)((scrollTracker.Top - scrollBar.Top) / nPixelsPerItem);

                    if (nFirstItem > (MyController.ContentFilteredCount - _nDisplayItems))
                    {
                        nFirstItem = MyController.ContentFilteredCount - _nDisplayItems;
                    }
          
                }

                if (nFirstItem != _nFirstItem)
                {
                    _nFirstItem = nFirstItem;
                    MyController.CurrentItemIndex = _nFirstItem;
                    MyController.GetMoreContent(_nFirstItem);
                }
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", x.ToString());
            }
        }

        #endregion

        #region Button Handlers - Header buttons

        private void btnName_Click(object sender, EventArgs e)
        {
        }

        private void btnId_Click(object sender, EventArgs e)
        {
        }

        private void btnDesigner_Click(object sender, EventArgs e)
        {
        }

        private void btnLanguage_Click(object sender, EventArgs e)
        {
        }

        private void btnVendor_Click(object sender, EventArgs e)
        {
        }

        private void btnClass_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Asks the controller to re-sort, then resets the helper's range anchor so a later
        /// Shift-click does not extend from an index in the old order. Before the first content
        /// load, _cSelected is still null and only the sort runs.
        /// </summary>
        private void SortCollection()
        {
            try
            {
                MyController.SortCollection();

                if (_cSelected != null)
                {
                    _cSelected.ResetRange();
                }
            }
            catch (Exception x)
            {
                _log.LogErr("An error occurred while sorting the order list. {0}", x.ToString());
            }
        }

        #endregion

        #region Event Handlers - ListBox items

        /// <summary>
        /// Row clicks clear the selection and then select through SetItemSelection with the row's
        /// filtered index. Rows 2 to 4 pass offsets 1 to 3.
        /// </summary>
        private void controlManageBordersListItem1_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            SetItemSelection(_nFirstItem);
        }

        private void controlManageBordersListItem2_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            SetItemSelection(_nFirstItem + 1);
        }

        private void controlManageBordersListItem3_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            SetItemSelection((_nFirstItem + 2));
        }

        private void controlManageBordersListItem4_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            SetItemSelection((_nFirstItem + 3));
        }

        /// <summary>
        /// Applies a click to the selection using the keyboard modifiers held at that moment.
        /// Indexes outside the filtered list and Ctrl+Shift clicks return from inside the try
        /// block, which also skips the final RefreshView, so the clear already done by the row
        /// handler is not redrawn then.
        /// </summary>
        private void SetItemSelection(int nItem)
        {
            try
            {
                if (nItem < 0 || nItem >= MyController.ContentFilteredCount)
                {
                    return;
                }

                // ModifierKeys reads the current keyboard state, not the state when the click was
                // queued.
                bool bShift = (ModifierKeys & Keys.Shift) == Keys.Shift;
                bool bCtrl = (ModifierKeys & Keys.Control) == Keys.Control;


                if (bCtrl)
                {
                    if (bShift)
                    {
                        // Do nothing
                        return;
                    }
                }

                if (bCtrl)
                {
                    // Handle CTRL + Click
                    _cSelected.ToggleSelection(nItem);
                }

                if (bShift)
                {
                    // Handle SHIFT + Click
                    _cSelected.SetSelectionRange(nItem);
                }

                if (!bCtrl && !bShift)
                {
                    // Handle single click
                    _cSelected.ToggleSelection(nItem);
                }
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while setting the item selection for content item {0}. {1}", nItem, x.ToString());
            }

            // Runs after the try block, so a logged exception still leads to a redraw.
            RefreshView();
        }

        #endregion

        #region Event Handlers - Footer buttons

        /// <summary>
        /// Selects every filtered item through the helper and redraws. RefreshView then disables
        /// this button, because the selected count equals the filtered count.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            _cSelected.SelectAll();
            RefreshView();
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            RefreshView();
        }

        /// <summary>
        /// Deletes the selected items after a Yes/No confirmation. Nothing happens with an empty
        /// selection. Completion arrives later through the delete-ready handler, which hides the
        /// please-wait box and reloads the list.
        /// </summary>
        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                if (_cSelected.CountSelected <= 0)
                {
                    // Do nothing
                    return;
                }

                // Confirmation dialog box
                KioskMessageBoxXL dialog = new KioskMessageBoxXL();

                dialog.TextColor = Color.FromArgb(72, 72, 72);
                dialog.LabelDatabaseKeys = "Common.No,Common.Yes";
                dialog.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dialog.MessageDatabaseKey = "FormManageBorders.msgConfirmDeleteSelected";
                dialog.TopMost = true;

                dialog.ShowDialog();

                // Button index 0 is No, matching the "Common.No,Common.Yes" label order above.
                if (dialog.ButtonPressed == 0) // no
                {
                    return;
                }
                showPleaseWait();

                // Delete the content
                MyController.DeleteSelectedClicked();

                // Clear selection
                _cSelected.ClearSelection();
            }
            catch (Exception x)
            {
                _log.LogErr("An error occurred while deleting selected content. {0}", x.ToString());
            }
        }

        #endregion

        #region Event Handlers - kiosk view buttons

        /// <summary>
        /// Done action. It detaches the controller events, zeroes the counters so the next visit
        /// does not show old numbers, drops the selection helper and hands control to the
        /// controller.
        /// </summary>
        public override void HandleAction()
        {
            Unhook();
            txtTotalInstalled.Text = "0";
            txtTotalDisplayed.Text = "0";
            txtTotalSelected.Text = "0";
            _cSelected = null;
            MyController.DoneButtonClicked();
        }

        #endregion

        /// <summary>
        /// Replaces the selection helper, which empties the selection, and redraws everything.
        /// </summary>
        private void RefreshEverything()
        {
            _cSelected = null;
            _cSelected = new MyGreetingsContentSelectionHelper(MyController, _log);

            // Redraw everything
            RefreshView();
        }

        /// <summary>
        /// Rebuilds the language list. The handler is removed from the old control, SetupDropList
        /// swaps the field to a new control through ref, and the handler is then added to the new
        /// one. Without that, selections in the new list would not filter.
        /// </summary>
        private void CreateNewLanguageDroplist()
        {
            try
            {
                dListLanguage.OnItemSelected -= new DropList.OnItemSelectedHandler(dListLanguage_OnItemSelected);
                SetupDropList(ref dListLanguage, MyController.LanguageList, "FormManageBorders.AllLanguages");
                dListLanguage.OnItemSelected += new DropList.OnItemSelectedHandler(dListLanguage_OnItemSelected);
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while creating a new language drop down list. {0}", x.ToString());
            }
        }

        /// <summary>
        /// Same rebuild for classifications, with the handler moved from the old control to the
        /// replacement.
        /// </summary>
        private void CreateNewClassificationDroplist()
        {
            try
            {
                dListClassification.OnItemSelected -= new DropList.OnItemSelectedHandler(dListClassification_OnItemSelected);
                SetupDropList(ref dListClassification, MyController.ClassificationList, "FormManageMyGreetings.AllClassification");
                dListClassification.OnItemSelected += new DropList.OnItemSelectedHandler(dListClassification_OnItemSelected);
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while creating a new Classification drop down list. {0}", x.ToString());
            }
        }

        /// <summary>
        /// Same rebuild for themes, with the handler moved from the old control to the replacement.
        /// </summary>
        private void CreateNewThemeDroplist()
        {
            try
            {
                dListTheme.OnItemSelected -= new DropList.OnItemSelectedHandler(dListTheme_OnItemSelected);
                SetupDropList(ref dListTheme, MyController.ThemeList, "FormManageMyGreetings.AllThemes");
                dListTheme.OnItemSelected += new DropList.OnItemSelectedHandler(dListTheme_OnItemSelected);
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while creating a new Theme drop down list. {0}", x.ToString());
            }
        }

        /// <summary>
        /// Same rebuild for types, with the handler moved from the old control to the replacement.
        /// </summary>
        private void CreateNewTypeDroplist()
        {
            try
            {
                dListType.OnItemSelected -= new DropList.OnItemSelectedHandler(dListType_OnItemSelected);
                SetupDropList(ref dListType, MyController.TypeList, "FormManageMyGreetings.AllTypes");
                dListType.OnItemSelected += new DropList.OnItemSelectedHandler(dListType_OnItemSelected);
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while creating a new Type drop down list. {0}", x.ToString());
            }
        }

        /// <summary>
        /// Redraws counters, footer buttons, the sort header highlight and the rows from current
        /// controller and selection state. It then requests a preview when exactly one item is
        /// selected.
        /// </summary>
        private void RefreshView()
        {
            try
            {
                txtTotalInstalled.Text = MyController.ContentInstalledCount.ToString();
                txtTotalDisplayed.Text = MyController.ContentFilteredCount.ToString();
                txtTotalSelected.Text = _cSelected.CountSelected.ToString();
                diskSpaceUsageValue.Text = MyController.DiskSpacePercentage.ToString();

                // Delete also depends on the base ActionEnabled, while Deselect All only needs a
                // non-empty selection. Select All stays enabled while fewer items are selected
                // than are displayed.
                btnDeleteSelected.Enabled = ((_cSelected.CountSelected > 0) && this.ActionEnabled);
                btnDeselectAll.Enabled = _cSelected.CountSelected > 0;
                btnSelectAll.Enabled = _cSelected.CountSelected < MyController.ContentFilteredCount;

                // A sort field with no case here leaves the column highlights unchanged.
                switch (MyController.SortField)
                {
                    case MyGreetingsContentSortFields.Designer:
                        HilightButton(btnDesigner);
                        break;

                    case MyGreetingsContentSortFields.Class:
                        HilightButton(btnClass);
                        break;

                    case MyGreetingsContentSortFields.Vendor:
                        HilightButton(btnVendor);
                        break;

                    case MyGreetingsContentSortFields.Language:
                        HilightButton(btnLanguage);
                        break;

                    case MyGreetingsContentSortFields.Name:
                        HilightButton(btnName);
                        break;

                    case MyGreetingsContentSortFields.ID:
                        HilightButton(btnID);
                        break;
                }

                RefreshList();

                // The preview is hidden on every redraw. Only the image-ready handler shows it
                // again, after the new image has arrived.
                previewBox.Visible = false;
                imaPreview.Visible = false;

                if (_cSelected.CountSelected == 1) // order matters
                {
                    int nSingleItem = _cSelected.GetSingleSelectedItem();
                    PreviewContent(MyController.GetContentItem(nSingleItem));
                }
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while refreshing the view.", x.ToString());
            }
        }

        /// <summary>
        /// Fills each row from filtered item _nFirstItem + i and hides rows past the end. With 6
        /// items and top row 4, rows 0 and 1 show items 4 and 5, and rows 2 and 3 are hidden. The
        /// ID column is written to the row's ProductSize field, and the language column is left
        /// blank.
        /// </summary>
        private void RefreshList()
        {
            try
            {
                for (int i = 0; i < _nDisplayItems; i++)
                {
                    if ((i + _nFirstItem) >= MyController.ContentFilteredCount)
                    {
                        _arrListItems[i].Visible = false;
                    }
                    else
                    {
                        _arrListItems[i].ContentName = MyController.GetContentItem(i + _nFirstItem).Name;
                        _arrListItems[i].Language = "";
                        _arrListItems[i].Collection = MyController.GetContentItem(i + _nFirstItem).Vendor;
                        _arrListItems[i].Application = MyController.GetContentItem(i + _nFirstItem).Designer;
                        _arrListItems[i].Category = MyController.GetContentItem(i + _nFirstItem).Class;
                        _arrListItems[i].ProductSize = MyController.GetContentItem(i + _nFirstItem).Id; // using this as ID column
                        _arrListItems[i].Visible = true;
                        _arrListItems[i].Hilighted = _cSelected.IsSelected(i + _nFirstItem);
                    }
                }

                // Refresh the buttons
                btnListDown.Enabled = (_nFirstItem + _nDisplayItems) < MyController.ContentFilteredCount;
                // The tracker can be dragged only when paging is possible in at least one
                // direction.
                btnListUp.Enabled = (_nFirstItem > 0);

                // Scroll tracker
                scrollTracker.Enabled = btnListDown.Enabled || btnListUp.Enabled;
                PositionTracker();
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while refreshing the contents of the listbox.", x.ToString());
            }
        }

        /// <summary>
        /// Clears all six column highlights, then marks the given sort column with an ascending or
        /// descending image. Language and ID use the small image variant, matching their
        /// ChartButtonSm designer keys; the others use the large variant. With an empty filtered
        /// list, no column stays highlighted.
        /// </summary>
        private void HilightButton(ImageButton btnHilight)
        {
            try
            {
                btnDesigner.Hilighted = false;
                btnName.Hilighted = false;
                btnClass.Hilighted = false;
                btnLanguage.Hilighted = false;
                btnVendor.Hilighted = false;
                btnID.Hilighted = false;

                string strRange = "Lg";

                if (btnLanguage.Equals(btnHilight) ||
                    btnID.Equals(btnHilight))
                {
                    strRange = "Sm";
                }

                if (MyController.ContentFilteredCount == 0)
                {
                    // Do nothing
                    return;
                }

                // SortOrder true selects the ascending image key.
                if (MyController.SortOrder)
                {
                    btnHilight.DatabaseKey = "FormManageBorders.btnColumnAsc" + strRange;
                }
                else
                {
                    btnHilight.DatabaseKey = "FormManageBorders.btnColumnDes" + strRange;
                }

                btnHilight.Hilighted = true;
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while trying to hilight the selected button. {0}", x.ToString());
            }

        }

        /// <summary>
        /// Places the tracker in proportion to the top row. With 14 items there are 10 steps over
        /// 97 pixels, so top row 5 puts the tracker at 570 + 48.5, truncated to 618. When
        /// everything fits in four rows, the tracker rests at the top of the bar.
        /// </summary>
        private void PositionTracker()
        {
            try
            {
                int nTotal = MyController.ContentFilteredCount - _nDisplayItems;

                // If everyting can fit, move the tracker to the top and return
                if (nTotal <= 0)
                {
                    scrollTracker.Top = scrollBar.Top;
                    return;
                }

                // Calculate how many pixels per item we're allowed
                int nRange = btnListDown.Top - scrollBar.Top - scrollTracker.Height;
                float nStep = (float)nRange / (float)nTotal;

                scrollTracker.Top = (int)(scrollBar.Top + (_nFirstItem * nStep));

                // Never overlap the down button
                if (scrollTracker.Top >= btnListDown.Top - scrollTracker.Height)
                {
                    scrollTracker.Top = btnListDown.Top - scrollTracker.Height + 1;
                }
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while positioning the scroll tracker. {0}", x.ToString());
            }
        }

        /// <summary>
        /// Replaces a drop list with a new control at the same place and fills it from the sorted
        /// list's values. It inserts the localized "all" text at index 0, which the selection
        /// handlers treat as no filter. Because the parameter is ref, the caller's field points to
        /// the new control afterwards.
        /// </summary>
        private void SetupDropList(ref DropList dropListCtrl, SortedList sorted, string strAll)
        {
            // Convert the SortedList into an ArrayList
            ArrayList sortedList = new ArrayList();
            Graphics graph = null;

            try
            {
                // Clone the drop list control and replace it in its place with a brand new one.
                DropList dynaList = new DropList();

                // Copy the appropriate attributes.
                dynaList.ListBottomImageDBKey = dropListCtrl.ListBottomImageDBKey;
                dynaList.ListItemImageDBKey = dropListCtrl.ListItemImageDBKey;
                dynaList.ListSelectionImageDBKey = dropListCtrl.ListSelectionImageDBKey;
                dynaList.ListTopImageDBKey = dropListCtrl.ListTopImageDBKey;
                dynaList.Location = dropListCtrl.Location;
                dynaList.Size = dropListCtrl.Size;
                dynaList.TextFontCategory = dropListCtrl.TextFontCategory;
                dynaList.TextTrimming = dropListCtrl.TextTrimming;
                dynaList.TextAlign = dropListCtrl.TextAlign;
                dynaList.TextLangLoaded = dropListCtrl.TextLangLoaded;

                // pull the old out of the dialog box
                this.Controls.Remove(dropListCtrl);
                dropListCtrl = null;

                dropListCtrl = dynaList;

                // Put the dynamically sized list in the dialog box.
                this.Controls.Add(dropListCtrl);
                this.Controls.SetChildIndex(dropListCtrl, 0);
                graph = dropListCtrl.CreateGraphics();

                // Each value is cut one character at a time until it measures narrower than the
                // control width minus 10. With the designer width of 270, that is 260 pixels. The
                // selection handlers recover the full value by prefix.
                int nGraphMargin = dropListCtrl.Width - 10;
                Font textFont = dropListCtrl.TextFont;

                for (int x = 0; x < sorted.Count; x++)
                {
                    string strName = (string)sorted.GetByIndex(x);

                    SizeF myMeasurements = graph.MeasureString(strName, textFont);

                    while (myMeasurements.Width > nGraphMargin)
                    {
                        strName = strName.Substring(0, strName.Length - 1);
                        myMeasurements = graph.MeasureString(strName, textFont);
                    }

                    sortedList.Add(strName);
                }

                sortedList.Insert(0, MediaSupport.Instance.GetTextString(strAll));

                dropListCtrl.ListItemDBKeys = new System.Collections.Generic.List<string>((string[])sortedList.ToArray(typeof(string)));
                dropListCtrl.SelectedIndex = 0;
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while converting a SortedList to an ArrayList. {0}", x.ToString());
            }

            // Runs after the catch block, so the Graphics object is released even when filling the
            // list failed.
            if (graph != null)
            {
                graph.Dispose();
            }
        }

        /// <summary>
        /// Only starts the image request. The image is shown later by the image-ready handler, and
        /// a null item requests nothing.
        /// </summary>
        private void PreviewContent(IContent content)
        {
            if (content == null)
            {
                // Do nothing
                return;
            }

            try
            {
                MyController.GetContentImageSource(content);
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while previewing a content item. {0}", x.ToString());
            }
        }

        /// <summary>
        /// Update forces an immediate repaint so the box appears before the work that follows
        /// occupies the UI thread.
        /// </summary>
        protected void showPleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.TopMost = true;
                pleaseWaitBox.BringToFront();
                pleaseWaitBox.Visible = true;
                pleaseWaitBox.Update();
            } 
        }
       /// <summary>
       /// The box is shown once while invisible and behind other windows, so later calls only
       /// change its visibility and z-order.
       /// </summary>
       protected void InitPleaseWait()
        {
            pleaseWaitBox = new KioskMessageBoxXL();
            pleaseWaitBox.TextColor = Color.White;
            pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
            pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            pleaseWaitBox.SendToBack();
            pleaseWaitBox.Visible = false;
            pleaseWaitBox.Show();
            pleaseWaitBox.Update(); 
        }
       /// <summary>
       /// Also re-enables this form, which is otherwise left unchanged by showPleaseWait.
       /// </summary>
       protected void hidePleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.SendToBack();
                pleaseWaitBox.Visible = false;
                this.Enabled = true;
            }
        }
    }
}
