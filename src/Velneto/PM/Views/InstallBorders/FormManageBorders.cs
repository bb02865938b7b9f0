/*
 * Drives a kiosk setup screen that lists installed border content four rows at a time, lets the
 * user filter it with four droplists, sort it by column buttons, select items and delete them. The
 * data lives behind the IController interface, which the form reaches through MyController. The
 * form keeps only a scroll offset (_nFirstItem), a selection helper (_cSelected) and delete state.
 * KioskViewActivated must run first: it creates _cSelected and calls RefreshEverything, which
 * rebuilds the droplists and then RefreshView, which in turn calls RefreshList and
 * PositionTracker. Filtering, sorting, clicking and scrolling change controller or offset state
 * and then call RefreshView or RefreshList. Deletion subscribes to controller events in
 * StartProgress, and the handlers marshal back to the UI thread before touching controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// The form implements the kiosk action and navigation-panel interfaces by hiding the standard
    /// action, previous and start-over elements, so its own Done button (saveButton) is the exit
    /// path. The four fixed row controls act as a sliding window over the controller's filtered
    /// list.
    /// </summary>
    public class FormManageBorders : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings
    {
        #region Member Variables

        //The number of list items shown at one time.
        private const int _nDisplayItems = 4;

        private System.ComponentModel.Container components;
        private TransparentLabel lblFilterLanguage;
        private TransparentLabel lblFilterCategory;
        private ImageButton btnListDown;
        private ImageButton btnListUp;
        /// <summary>
        /// The four row controls sit at y 331, 393, 455 and 517, a 62-pixel pitch for 60-pixel
        /// rows. The constructor gathers them into _arrListItems, and row k shows filtered item
        /// _nFirstItem + k.
        /// </summary>
        private ControlManageBordersListItem controlManageBordersListItem1;
        private ControlManageBordersListItem controlManageBordersListItem2;
        private ControlManageBordersListItem controlManageBordersListItem3;
        private ControlManageBordersListItem controlManageBordersListItem4;
        private ImageButton btnName;
        private ImageButton btnCategory;
        private ImageButton btnApplication;
        private ImageButton btnLanguage;
        private ImageButton btnProductSize;
        private TransparentLabel lblFilterBy;
        private TransparentLabel lblTotalSelected;
        private TransparentLabel lblTotalInstalled;
        private ImageButton btnSelectAll;
        private ImageButton btnDeleteSelected;
        private ImageButton btnDeselectAll;
        /// <summary>
        /// The draggable thumb starts disabled. RefreshList enables it only when the list can
        /// scroll. Its top moves between scrollBar.Top and btnListDown.Top minus its own height,
        /// which is 384 to 481 with the designer geometry.
        /// </summary>
        private ImageBox scrollTracker;
        /// <summary>
        /// The track behind the thumb. Clicks above or below the thumb move the list by one item in
        /// scrollBar_Click.
        /// </summary>
        private ImageBox scrollBar;
        /// <summary>
        /// The protected droplist fields are replaced by SetupDropList through a ref parameter.
        /// After each rebuild the field refers to a newly created control, not the one built in
        /// InitializeComponent.
        /// </summary>
        protected DropList dListCategory;
        protected DropList dListLanguage;
        private TransparentLabel lblSelectAll;
        private TransparentLabel lblDeselectAll;
        private TransparentLabel transparentLabel3;
        private ImageBox previewBox;
        private ImageBox modifyBox;
        private ImageBox manageBordersChart;
        private ImageBox buttonBox;
        private ImageBox fieldTotalInstalled;
        private ImageBox fieldTotalSelected;
        private ImageBox fieldTotalDisplayed;
        private TransparentLabel txtTotalInstalled;
        private TransparentLabel txtTotalDisplayed;
        private TransparentLabel txtTotalSelected;
        /// <summary>
        /// Shows the image of the single selected item. RefreshView hides it whenever the selection
        /// count is not exactly one.
        /// </summary>
        private ImaViewer imaPreview;
        private TransparentLabel lblFilterCollection;
        private ImageButton btnCollection;
        protected DropList dListCollection;
        private TransparentLabel lblFilterApplication;
        protected DropList dListApplication;
        private TransparentLabel lblTotalDisplayed;
        private ImageButton saveButton;
        private ImageBox navigationBackground;
        private ImageBox yellowReflection1;
        private TransparentLabel saveLabel;
        /// <summary>
        /// Index j holds the control for visible row j. The click handlers and RefreshList rely on
        /// this order matching the on-screen top-to-bottom order.
        /// </summary>
        private ControlManageBordersListItem[] _arrListItems;
        /// <summary>
        /// Index into the filtered list of the item shown in the top row. The scroll buttons and
        /// the tracker keep it between 0 and ContentFilteredCount minus 4, and filtering or sorting
        /// resets it to 0.
        /// </summary>
        private int _nFirstItem;
        /// <summary>
        /// Screen Y of the cursor at the last drag event, taken from Cursor.Position rather than
        /// from the event args. The deltas in scrollTracker_MouseMove are therefore measured in
        /// screen pixels.
        /// </summary>
        private int _nMouseY;
        /// <summary>
        /// True only between a tracker MouseDown that started a drag and the following MouseUp.
        /// MouseMove and MouseUp do nothing while it is false.
        /// </summary>
        private bool _bScrolling;
        /// <summary>
        /// Holds which filtered-list indices are selected. It is created anew on each activation,
        /// so selections do not survive leaving and re-entering the form.
        /// </summary>
        private ContentSelectionHelper _cSelected;
        /// <summary>
        /// Non-modal "deleting" dialog. It is non-null from StartProgress until StopProgress runs
        /// at delete completion.
        /// </summary>
        private KioskMessageBox _dlgProgress;
        private ImageBox shoppingArea;
        /// <summary>
        /// Created once by InitPleaseWait in the constructor, then shown and hidden by toggling
        /// Visible and z-order rather than by being recreated.
        /// </summary>
        protected KioskMessageBox pleaseWaitBox;
        protected TransparentLabel DiskSpaceUsageLabel;
        protected TransparentLabel diskSpaceUsageValue;
        private ImageBox imageBox1;
        /// <summary>
        /// Set by OnDeleteFailed and read and cleared by OnDeleteComplete. Both run on the UI
        /// thread through BeginInvoke, so a failure raised before completion is visible by the time
        /// the completion message is processed.
        /// </summary>
        private bool _bDeleteError;
        private LoggingHelper _log = new LoggingHelper("FormManageBorders");

        #endregion

        #region Public Methods

        /// <summary>
        /// InitializeComponent must run first, because the array below stores references to the
        /// designer-created row controls.
        /// </summary>
        public FormManageBorders(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            try
            {
                //Set the title
                MessageTextKey = "FormManageBorders.Title";

                //Set up the list
                _arrListItems = new ControlManageBordersListItem[] { controlManageBordersListItem1,
                    controlManageBordersListItem2,
                    controlManageBordersListItem3,
                    controlManageBordersListItem4};

            }
            catch (Exception ex)
            {
                // A failure in this block is logged and construction continues.
                _log.LogErr("Exception occurred while constructing the content management form. {0}", ex.ToString());
            }

            // Runs outside the try, so an exception from building the please-wait box escapes the
            // constructor.
            InitPleaseWait();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, not when called from a
        /// finalizer, and then lets the base class release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds and positions every control and wires the click, mouse and droplist handlers. The
        /// closing SetChildIndex(…, 0) sequence sets the z-order: each call moves a control to the
        /// front. The first one moved, manageBordersChart, ends furthest back among them, and the
        /// last one, diskSpaceUsageValue, ends on top. This keeps the large background boxes behind
        /// the labels and buttons drawn over them.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveButton = new ImageButton();
            this.saveLabel = new TransparentLabel();
            this.navigationBackground = new ImageBox();
            this.yellowReflection1 = new ImageBox();
            this.lblFilterLanguage = new TransparentLabel();
            this.lblFilterCategory = new TransparentLabel();
            this.btnListDown = new ImageButton();
            this.btnListUp = new ImageButton();
            this.btnName = new ImageButton();
            this.btnCategory = new ImageButton();
            this.btnApplication = new ImageButton();
            this.btnLanguage = new ImageButton();
            this.btnProductSize = new ImageButton();
            this.lblFilterBy = new TransparentLabel();
            this.lblTotalSelected = new TransparentLabel();
            this.lblTotalInstalled = new TransparentLabel();
            this.btnSelectAll = new ImageButton();
            this.btnDeleteSelected = new ImageButton();
            this.btnDeselectAll = new ImageButton();
            this.lblFilterCollection = new TransparentLabel();
            this.btnCollection = new ImageButton();
            this.lblTotalDisplayed = new TransparentLabel();
            this.scrollTracker = new ImageBox();
            this.scrollBar = new ImageBox();
            this.dListLanguage = new DropList();
            this.dListCategory = new DropList();
            this.dListCollection = new DropList();
            this.lblSelectAll = new TransparentLabel();
            this.lblDeselectAll = new TransparentLabel();
            this.transparentLabel3 = new TransparentLabel();
            this.previewBox = new ImageBox();
            this.modifyBox = new ImageBox();
            this.manageBordersChart = new ImageBox();
            this.buttonBox = new ImageBox();
            this.fieldTotalInstalled = new ImageBox();
            this.fieldTotalSelected = new ImageBox();
            this.fieldTotalDisplayed = new ImageBox();
            this.txtTotalInstalled = new TransparentLabel();
            this.txtTotalDisplayed = new TransparentLabel();
            this.txtTotalSelected = new TransparentLabel();
            this.imaPreview = new ImaViewer();
            this.lblFilterApplication = new TransparentLabel();
            this.dListApplication = new DropList();
            this.shoppingArea = new ImageBox();
            this.DiskSpaceUsageLabel = new TransparentLabel();
            this.diskSpaceUsageValue = new TransparentLabel();
            this.imageBox1 = new ImageBox();
            this.controlManageBordersListItem1 = new ControlManageBordersListItem();
            this.controlManageBordersListItem2 = new ControlManageBordersListItem();
            this.controlManageBordersListItem3 = new ControlManageBordersListItem();
            this.controlManageBordersListItem4 = new ControlManageBordersListItem();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = AudioCategory.Navigation;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = TextCategory.Title;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 91);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 24;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = TextCategory.Title;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = 255;
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = TextCategory.Button;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(904, 198);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 25;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = TextCategory.Button;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 255;
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "NavigationPanel.DoneOnly";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 170);
            this.navigationBackground.TabIndex = 32;
            // 
            // yellowReflection1
            // 
            this.yellowReflection1.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflection1.Location = new System.Drawing.Point(910, 190);
            this.yellowReflection1.Name = "yellowReflection1";
            this.yellowReflection1.Size = new System.Drawing.Size(94, 29);
            this.yellowReflection1.TabIndex = 36;
            // 
            // lblFilterLanguage
            // 
            this.lblFilterLanguage.DatabaseKey = "FormManageBorders.SortLanguage";
            this.lblFilterLanguage.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterLanguage.FontCategory = TextCategory.Body;
            this.lblFilterLanguage.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblFilterLanguage.IdentifierForControl = null;
            this.lblFilterLanguage.Location = new System.Drawing.Point(43, 110);
            this.lblFilterLanguage.Name = "lblFilterLanguage";
            this.lblFilterLanguage.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblFilterLanguage.Size = new System.Drawing.Size(218, 20);
            this.lblFilterLanguage.StaticContentControl = true;
            this.lblFilterLanguage.TabIndex = 221;
            this.lblFilterLanguage.Text = "label";
            this.lblFilterLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterLanguage.TextAlignLocked = false;
            this.lblFilterLanguage.TextColorKey = null;
            this.lblFilterLanguage.TextDatabaseKey = "FormManageBorders.SortLanguage";
            this.lblFilterLanguage.TextFontCategory = TextCategory.Body;
            this.lblFilterLanguage.TextMargin = 0;
            this.lblFilterLanguage.TextOpacity = 255;
            this.lblFilterLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterLanguage.TextUseParentText = true;
            this.lblFilterLanguage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblFilterCategory
            // 
            this.lblFilterCategory.DatabaseKey = "FormManageBorders.SortCategory";
            this.lblFilterCategory.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterCategory.FontCategory = TextCategory.Body;
            this.lblFilterCategory.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblFilterCategory.IdentifierForControl = null;
            this.lblFilterCategory.Location = new System.Drawing.Point(360, 110);
            this.lblFilterCategory.Name = "lblFilterCategory";
            this.lblFilterCategory.Size = new System.Drawing.Size(218, 20);
            this.lblFilterCategory.StaticContentControl = true;
            this.lblFilterCategory.TabIndex = 226;
            this.lblFilterCategory.Text = "label";
            this.lblFilterCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterCategory.TextAlignLocked = false;
            this.lblFilterCategory.TextColorKey = null;
            this.lblFilterCategory.TextDatabaseKey = "FormManageBorders.SortCategory";
            this.lblFilterCategory.TextFontCategory = TextCategory.Body;
            this.lblFilterCategory.TextMargin = 0;
            this.lblFilterCategory.TextOpacity = 255;
            this.lblFilterCategory.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterCategory.TextUseParentText = true;
            this.lblFilterCategory.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnListDown
            // 
            this.btnListDown.DatabaseKey = "VertScroll.DownButton";
            this.btnListDown.FontCategory = TextCategory.Title;
            this.btnListDown.Hilighted = false;
            this.btnListDown.IdentifierForControl = null;
            this.btnListDown.Location = new System.Drawing.Point(956, 523);
            this.btnListDown.Name = "btnListDown";
            this.btnListDown.Size = new System.Drawing.Size(64, 64);
            this.btnListDown.StaticContentControl = true;
            this.btnListDown.TabIndex = 235;
            this.btnListDown.Text = null;
            this.btnListDown.TextAlignLocked = false;
            this.btnListDown.TextColorKey = null;
            this.btnListDown.TextDatabaseKey = null;
            this.btnListDown.TextFontCategory = TextCategory.Title;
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
            this.btnListUp.FontCategory = TextCategory.Title;
            this.btnListUp.Hilighted = false;
            this.btnListUp.IdentifierForControl = null;
            this.btnListUp.Location = new System.Drawing.Point(956, 333);
            this.btnListUp.Name = "btnListUp";
            this.btnListUp.Size = new System.Drawing.Size(64, 64);
            this.btnListUp.StaticContentControl = true;
            this.btnListUp.TabIndex = 236;
            this.btnListUp.Text = null;
            this.btnListUp.TextAlignLocked = false;
            this.btnListUp.TextColorKey = null;
            this.btnListUp.TextDatabaseKey = null;
            this.btnListUp.TextFontCategory = TextCategory.Title;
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
            this.btnName.FontCategory = TextCategory.Body;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(23, 277);
            this.btnName.Name = "btnName";
            this.btnName.Size = new System.Drawing.Size(175, 55);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 243;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = null;
            this.btnName.TextDatabaseKey = "FormManageBorders.lblBorder";
            this.btnName.TextFontCategory = TextCategory.Body;
            this.btnName.TextMargin = 0;
            this.btnName.TextOpacity = 255;
            this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnName.TextUseParentText = false;
            this.btnName.Trimming = System.Drawing.StringTrimming.Word;
            this.btnName.UseVisualStyleBackColor = false;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // btnCategory
            // 
            this.btnCategory.BackColor = System.Drawing.Color.Transparent;
            this.btnCategory.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnCategory.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCategory.FontCategory = TextCategory.Body;
            this.btnCategory.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnCategory.Hilighted = false;
            this.btnCategory.IdentifierForControl = null;
            this.btnCategory.Location = new System.Drawing.Point(307, 277);
            this.btnCategory.Name = "btnCategory";
            this.btnCategory.Size = new System.Drawing.Size(175, 55);
            this.btnCategory.StaticContentControl = true;
            this.btnCategory.TabIndex = 244;
            this.btnCategory.Text = null;
            this.btnCategory.TextAlignLocked = false;
            this.btnCategory.TextColorKey = null;
            this.btnCategory.TextDatabaseKey = "FormManageBorders.lblCategory";
            this.btnCategory.TextFontCategory = TextCategory.Body;
            this.btnCategory.TextMargin = 0;
            this.btnCategory.TextOpacity = 255;
            this.btnCategory.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCategory.TextUseParentText = false;
            this.btnCategory.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCategory.UseVisualStyleBackColor = false;
            this.btnCategory.Click += new System.EventHandler(this.btnCategory_Click);
            // 
            // btnApplication
            // 
            this.btnApplication.BackColor = System.Drawing.Color.Transparent;
            this.btnApplication.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnApplication.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApplication.FontCategory = TextCategory.Body;
            this.btnApplication.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnApplication.Hilighted = false;
            this.btnApplication.IdentifierForControl = null;
            this.btnApplication.Location = new System.Drawing.Point(661, 277);
            this.btnApplication.Name = "btnApplication";
            this.btnApplication.Size = new System.Drawing.Size(175, 55);
            this.btnApplication.StaticContentControl = true;
            this.btnApplication.TabIndex = 245;
            this.btnApplication.Text = null;
            this.btnApplication.TextAlignLocked = false;
            this.btnApplication.TextColorKey = null;
            this.btnApplication.TextDatabaseKey = "FormManageBorders.lblApplication";
            this.btnApplication.TextFontCategory = TextCategory.Body;
            this.btnApplication.TextMargin = 0;
            this.btnApplication.TextOpacity = 255;
            this.btnApplication.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnApplication.TextUseParentText = false;
            this.btnApplication.Trimming = System.Drawing.StringTrimming.Word;
            this.btnApplication.UseVisualStyleBackColor = false;
            this.btnApplication.Click += new System.EventHandler(this.btnApplication_Click);
            // 
            // btnLanguage
            // 
            this.btnLanguage.BackColor = System.Drawing.Color.Transparent;
            this.btnLanguage.DatabaseKey = "FormManageBorders.ChartButtonSm";
            this.btnLanguage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLanguage.FontCategory = TextCategory.Body;
            this.btnLanguage.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnLanguage.Hilighted = false;
            this.btnLanguage.IdentifierForControl = null;
            this.btnLanguage.Location = new System.Drawing.Point(200, 277);
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.Size = new System.Drawing.Size(105, 55);
            this.btnLanguage.StaticContentControl = true;
            this.btnLanguage.TabIndex = 246;
            this.btnLanguage.Text = null;
            this.btnLanguage.TextAlignLocked = false;
            this.btnLanguage.TextColorKey = null;
            this.btnLanguage.TextDatabaseKey = "FormManageBorders.lblLanguage";
            this.btnLanguage.TextFontCategory = TextCategory.Body;
            this.btnLanguage.TextMargin = 0;
            this.btnLanguage.TextOpacity = 255;
            this.btnLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnLanguage.TextUseParentText = false;
            this.btnLanguage.Trimming = System.Drawing.StringTrimming.Word;
            this.btnLanguage.UseVisualStyleBackColor = false;
            this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
            // 
            // btnProductSize
            // 
            this.btnProductSize.BackColor = System.Drawing.Color.Transparent;
            this.btnProductSize.DatabaseKey = "FormManageBorders.ChartButtonSm";
            this.btnProductSize.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProductSize.FontCategory = TextCategory.Body;
            this.btnProductSize.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnProductSize.Hilighted = false;
            this.btnProductSize.IdentifierForControl = null;
            this.btnProductSize.Location = new System.Drawing.Point(839, 277);
            this.btnProductSize.Name = "btnProductSize";
            this.btnProductSize.Size = new System.Drawing.Size(105, 55);
            this.btnProductSize.StaticContentControl = true;
            this.btnProductSize.TabIndex = 247;
            this.btnProductSize.Text = null;
            this.btnProductSize.TextAlignLocked = false;
            this.btnProductSize.TextColorKey = null;
            this.btnProductSize.TextDatabaseKey = "FormManageBorders.lblSize";
            this.btnProductSize.TextFontCategory = TextCategory.Body;
            this.btnProductSize.TextMargin = 0;
            this.btnProductSize.TextOpacity = 255;
            this.btnProductSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductSize.TextUseParentText = false;
            this.btnProductSize.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductSize.UseVisualStyleBackColor = false;
            this.btnProductSize.Click += new System.EventHandler(this.btnProductSize_Click);
            // 
            // lblFilterBy
            // 
            this.lblFilterBy.DatabaseKey = "FormManageBorders.View";
            this.lblFilterBy.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterBy.FontCategory = TextCategory.Title;
            this.lblFilterBy.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblFilterBy.IdentifierForControl = null;
            this.lblFilterBy.Location = new System.Drawing.Point(27, 88);
            this.lblFilterBy.Name = "lblFilterBy";
            this.lblFilterBy.Size = new System.Drawing.Size(300, 20);
            this.lblFilterBy.StaticContentControl = true;
            this.lblFilterBy.TabIndex = 248;
            this.lblFilterBy.Text = "label";
            this.lblFilterBy.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblFilterBy.TextAlignLocked = false;
            this.lblFilterBy.TextColorKey = null;
            this.lblFilterBy.TextDatabaseKey = "FormManageBorders.View";
            this.lblFilterBy.TextFontCategory = TextCategory.Title;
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
            this.lblTotalSelected.FontCategory = TextCategory.Body;
            this.lblTotalSelected.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblTotalSelected.IdentifierForControl = null;
            this.lblTotalSelected.Location = new System.Drawing.Point(20, 697);
            this.lblTotalSelected.Name = "lblTotalSelected";
            this.lblTotalSelected.Size = new System.Drawing.Size(135, 32);
            this.lblTotalSelected.StaticContentControl = true;
            this.lblTotalSelected.TabIndex = 250;
            this.lblTotalSelected.Text = "label";
            this.lblTotalSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTotalSelected.TextAlignLocked = false;
            this.lblTotalSelected.TextColorKey = null;
            this.lblTotalSelected.TextDatabaseKey = "FormManageBorders.lblTotSelected";
            this.lblTotalSelected.TextFontCategory = TextCategory.Body;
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
            this.lblTotalInstalled.FontCategory = TextCategory.Body;
            this.lblTotalInstalled.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblTotalInstalled.IdentifierForControl = null;
            this.lblTotalInstalled.Location = new System.Drawing.Point(20, 623);
            this.lblTotalInstalled.Name = "lblTotalInstalled";
            this.lblTotalInstalled.Size = new System.Drawing.Size(135, 32);
            this.lblTotalInstalled.StaticContentControl = true;
            this.lblTotalInstalled.TabIndex = 251;
            this.lblTotalInstalled.Text = "label";
            this.lblTotalInstalled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTotalInstalled.TextAlignLocked = false;
            this.lblTotalInstalled.TextColorKey = null;
            this.lblTotalInstalled.TextDatabaseKey = "FormManageBorders.lblTotInstalled";
            this.lblTotalInstalled.TextFontCategory = TextCategory.Body;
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
            this.btnSelectAll.FontCategory = TextCategory.Body;
            this.btnSelectAll.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnSelectAll.Hilighted = false;
            this.btnSelectAll.IdentifierForControl = null;
            this.btnSelectAll.Location = new System.Drawing.Point(385, 612);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(79, 79);
            this.btnSelectAll.StaticContentControl = true;
            this.btnSelectAll.TabIndex = 252;
            this.btnSelectAll.Text = null;
            this.btnSelectAll.TextAlignLocked = false;
            this.btnSelectAll.TextColorKey = null;
            this.btnSelectAll.TextDatabaseKey = "";
            this.btnSelectAll.TextFontCategory = TextCategory.Body;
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
            this.btnDeleteSelected.FontCategory = TextCategory.Body;
            this.btnDeleteSelected.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnDeleteSelected.Hilighted = false;
            this.btnDeleteSelected.IdentifierForControl = null;
            this.btnDeleteSelected.Location = new System.Drawing.Point(635, 612);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new System.Drawing.Size(79, 79);
            this.btnDeleteSelected.StaticContentControl = true;
            this.btnDeleteSelected.TabIndex = 253;
            this.btnDeleteSelected.Text = null;
            this.btnDeleteSelected.TextAlignLocked = false;
            this.btnDeleteSelected.TextColorKey = null;
            this.btnDeleteSelected.TextDatabaseKey = "";
            this.btnDeleteSelected.TextFontCategory = TextCategory.Body;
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
            this.btnDeselectAll.FontCategory = TextCategory.Body;
            this.btnDeselectAll.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnDeselectAll.Hilighted = false;
            this.btnDeselectAll.IdentifierForControl = null;
            this.btnDeselectAll.Location = new System.Drawing.Point(510, 612);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(79, 79);
            this.btnDeselectAll.StaticContentControl = true;
            this.btnDeselectAll.TabIndex = 254;
            this.btnDeselectAll.Text = null;
            this.btnDeselectAll.TextAlignLocked = false;
            this.btnDeselectAll.TextColorKey = null;
            this.btnDeselectAll.TextDatabaseKey = "";
            this.btnDeselectAll.TextFontCategory = TextCategory.Body;
            this.btnDeselectAll.TextMargin = 0;
            this.btnDeselectAll.TextOpacity = 255;
            this.btnDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDeselectAll.TextUseParentText = false;
            this.btnDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDeselectAll.UseVisualStyleBackColor = false;
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // lblFilterCollection
            // 
            this.lblFilterCollection.DatabaseKey = "FormManageBorders.SortCollection";
            this.lblFilterCollection.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterCollection.FontCategory = TextCategory.Body;
            this.lblFilterCollection.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblFilterCollection.IdentifierForControl = null;
            this.lblFilterCollection.Location = new System.Drawing.Point(43, 185);
            this.lblFilterCollection.Name = "lblFilterCollection";
            this.lblFilterCollection.Size = new System.Drawing.Size(218, 20);
            this.lblFilterCollection.StaticContentControl = true;
            this.lblFilterCollection.TabIndex = 258;
            this.lblFilterCollection.Text = "label";
            this.lblFilterCollection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterCollection.TextAlignLocked = false;
            this.lblFilterCollection.TextColorKey = null;
            this.lblFilterCollection.TextDatabaseKey = "FormManageBorders.SortCollection";
            this.lblFilterCollection.TextFontCategory = TextCategory.Body;
            this.lblFilterCollection.TextMargin = 0;
            this.lblFilterCollection.TextOpacity = 255;
            this.lblFilterCollection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterCollection.TextUseParentText = true;
            this.lblFilterCollection.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCollection
            // 
            this.btnCollection.BackColor = System.Drawing.Color.Transparent;
            this.btnCollection.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnCollection.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollection.FontCategory = TextCategory.Body;
            this.btnCollection.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnCollection.Hilighted = false;
            this.btnCollection.IdentifierForControl = null;
            this.btnCollection.Location = new System.Drawing.Point(484, 277);
            this.btnCollection.Name = "btnCollection";
            this.btnCollection.Size = new System.Drawing.Size(175, 55);
            this.btnCollection.StaticContentControl = true;
            this.btnCollection.TabIndex = 261;
            this.btnCollection.Text = null;
            this.btnCollection.TextAlignLocked = false;
            this.btnCollection.TextColorKey = null;
            this.btnCollection.TextDatabaseKey = "FormManageBorders.lblCollection";
            this.btnCollection.TextFontCategory = TextCategory.Body;
            this.btnCollection.TextMargin = 0;
            this.btnCollection.TextOpacity = 255;
            this.btnCollection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCollection.TextUseParentText = false;
            this.btnCollection.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCollection.UseVisualStyleBackColor = false;
            this.btnCollection.Click += new System.EventHandler(this.btnCollection_Click);
            // 
            // lblTotalDisplayed
            // 
            this.lblTotalDisplayed.DatabaseKey = "FormManageBorders.lblTotDisplayed";
            this.lblTotalDisplayed.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalDisplayed.FontCategory = TextCategory.Body;
            this.lblTotalDisplayed.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblTotalDisplayed.IdentifierForControl = null;
            this.lblTotalDisplayed.Location = new System.Drawing.Point(20, 660);
            this.lblTotalDisplayed.Name = "lblTotalDisplayed";
            this.lblTotalDisplayed.Size = new System.Drawing.Size(135, 32);
            this.lblTotalDisplayed.StaticContentControl = true;
            this.lblTotalDisplayed.TabIndex = 268;
            this.lblTotalDisplayed.Text = "label";
            this.lblTotalDisplayed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTotalDisplayed.TextAlignLocked = false;
            this.lblTotalDisplayed.TextColorKey = null;
            this.lblTotalDisplayed.TextDatabaseKey = "FormManageBorders.lblTotDisplayed";
            this.lblTotalDisplayed.TextFontCategory = TextCategory.Body;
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
            this.scrollTracker.Location = new System.Drawing.Point(967, 384);
            this.scrollTracker.Name = "scrollTracker";
            this.scrollTracker.Size = new System.Drawing.Size(42, 42);
            this.scrollTracker.TabIndex = 270;
            this.scrollTracker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseMove);
            this.scrollTracker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseDown);
            this.scrollTracker.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseUp);
            // 
            // scrollBar
            // 
            this.scrollBar.DatabaseKey = "TrackBarCen.VerticalBackground";
            this.scrollBar.Location = new System.Drawing.Point(956, 384);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(55, 138);
            this.scrollBar.TabIndex = 269;
            this.scrollBar.Click += new System.EventHandler(this.scrollBar_Click);
            // 
            // dListLanguage
            // 
            this.dListLanguage.BackColor = System.Drawing.SystemColors.Control;
            this.dListLanguage.ForeColor = System.Drawing.Color.FromArgb(148, 148, 148);
            this.dListLanguage.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListLanguage.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListLanguage.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListLanguage.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListLanguage.Location = new System.Drawing.Point(38, 130);
            this.dListLanguage.Name = "dListLanguage";
            this.dListLanguage.Size = new System.Drawing.Size(270, 51);
            this.dListLanguage.TabIndex = 271;
            this.dListLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListLanguage.TextAlignLocked = false;
            this.dListLanguage.TextColorKey = "";
            this.dListLanguage.TextDatabaseKey = null;
            this.dListLanguage.TextFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.dListLanguage.TextFontCategory = TextCategory.Body;
            this.dListLanguage.TextLangLoaded = "English - US";
            this.dListLanguage.TextLoaded = null;
            this.dListLanguage.TextMargin = 7;
            this.dListLanguage.TextOpacity = 255;
            this.dListLanguage.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListLanguage.TextUseParentText = true;
            this.dListLanguage.OnItemSelected += new DropList.OnItemSelectedHandler(this.dListLanguage_OnItemSelected);
            // 
            // dListCategory
            // 
            this.dListCategory.ForeColor = System.Drawing.Color.FromArgb(148, 148, 148);
            this.dListCategory.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListCategory.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListCategory.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListCategory.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListCategory.Location = new System.Drawing.Point(355, 130);
            this.dListCategory.Name = "dListCategory";
            this.dListCategory.Size = new System.Drawing.Size(270, 51);
            this.dListCategory.TabIndex = 272;
            this.dListCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListCategory.TextAlignLocked = false;
            this.dListCategory.TextColorKey = "";
            this.dListCategory.TextDatabaseKey = null;
            this.dListCategory.TextFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.dListCategory.TextFontCategory = TextCategory.Body;
            this.dListCategory.TextLangLoaded = "English - US";
            this.dListCategory.TextLoaded = null;
            this.dListCategory.TextMargin = 7;
            this.dListCategory.TextOpacity = 255;
            this.dListCategory.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListCategory.TextUseParentText = true;
            this.dListCategory.OnItemSelected += new DropList.OnItemSelectedHandler(this.dListCategory_OnItemSelected);
            // 
            // dListCollection
            // 
            this.dListCollection.ForeColor = System.Drawing.Color.FromArgb(148, 148, 148);
            this.dListCollection.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListCollection.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListCollection.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListCollection.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListCollection.Location = new System.Drawing.Point(38, 205);
            this.dListCollection.Name = "dListCollection";
            this.dListCollection.Size = new System.Drawing.Size(270, 51);
            this.dListCollection.TabIndex = 273;
            this.dListCollection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListCollection.TextAlignLocked = false;
            this.dListCollection.TextColorKey = "";
            this.dListCollection.TextDatabaseKey = null;
            this.dListCollection.TextFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.dListCollection.TextFontCategory = TextCategory.Body;
            this.dListCollection.TextLangLoaded = "English - US";
            this.dListCollection.TextLoaded = null;
            this.dListCollection.TextMargin = 7;
            this.dListCollection.TextOpacity = 255;
            this.dListCollection.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListCollection.TextUseParentText = true;
            this.dListCollection.OnItemSelected += new DropList.OnItemSelectedHandler(this.dListCollection_OnItemSelected);
            // 
            // lblSelectAll
            // 
            this.lblSelectAll.DatabaseKey = "Common.SelectAll";
            this.lblSelectAll.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectAll.FontCategory = TextCategory.Body;
            this.lblSelectAll.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblSelectAll.IdentifierForControl = null;
            this.lblSelectAll.Location = new System.Drawing.Point(377, 692);
            this.lblSelectAll.Name = "lblSelectAll";
            this.lblSelectAll.Size = new System.Drawing.Size(95, 50);
            this.lblSelectAll.StaticContentControl = true;
            this.lblSelectAll.TabIndex = 275;
            this.lblSelectAll.Text = "label";
            this.lblSelectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSelectAll.TextAlignLocked = false;
            this.lblSelectAll.TextColorKey = null;
            this.lblSelectAll.TextDatabaseKey = "Common.SelectAll";
            this.lblSelectAll.TextFontCategory = TextCategory.Body;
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
            this.lblDeselectAll.FontCategory = TextCategory.Body;
            this.lblDeselectAll.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblDeselectAll.IdentifierForControl = null;
            this.lblDeselectAll.Location = new System.Drawing.Point(505, 692);
            this.lblDeselectAll.Name = "lblDeselectAll";
            this.lblDeselectAll.Size = new System.Drawing.Size(95, 50);
            this.lblDeselectAll.StaticContentControl = true;
            this.lblDeselectAll.TabIndex = 276;
            this.lblDeselectAll.Text = "label";
            this.lblDeselectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDeselectAll.TextAlignLocked = false;
            this.lblDeselectAll.TextColorKey = null;
            this.lblDeselectAll.TextDatabaseKey = "Common.DeselectAll";
            this.lblDeselectAll.TextFontCategory = TextCategory.Body;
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
            this.transparentLabel3.FontCategory = TextCategory.Body;
            this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(627, 692);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(95, 50);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 277;
            this.transparentLabel3.Text = "label";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormManageBorders.lblDeleteSelected";
            this.transparentLabel3.TextFontCategory = TextCategory.Body;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previewBox
            // 
            this.previewBox.DatabaseKey = "FormManageBorders.PreviewBox";
            this.previewBox.Location = new System.Drawing.Point(692, 98);
            this.previewBox.Name = "previewBox";
            this.previewBox.Size = new System.Drawing.Size(166, 151);
            this.previewBox.TabIndex = 279;
            // 
            // modifyBox
            // 
            this.modifyBox.DatabaseKey = "FormManageBorders.ModifyBox";
            this.modifyBox.Location = new System.Drawing.Point(0, 79);
            this.modifyBox.Name = "modifyBox";
            this.modifyBox.Size = new System.Drawing.Size(886, 191);
            this.modifyBox.TabIndex = 280;
            // 
            // manageBordersChart
            // 
            this.manageBordersChart.DatabaseKey = "FormManageBorders.SelectBox";
            this.manageBordersChart.Location = new System.Drawing.Point(0, 266);
            this.manageBordersChart.Name = "manageBordersChart";
            this.manageBordersChart.Size = new System.Drawing.Size(1024, 329);
            this.manageBordersChart.TabIndex = 281;
            // 
            // buttonBox
            // 
            this.buttonBox.DatabaseKey = "FormManageBorders.ButtonBox";
            this.buttonBox.Location = new System.Drawing.Point(0, 591);
            this.buttonBox.Name = "buttonBox";
            this.buttonBox.Size = new System.Drawing.Size(1024, 164);
            this.buttonBox.TabIndex = 281;
            // 
            // fieldTotalInstalled
            // 
            this.fieldTotalInstalled.DatabaseKey = "Common.AmountBox";
            this.fieldTotalInstalled.Location = new System.Drawing.Point(162, 625);
            this.fieldTotalInstalled.Name = "fieldTotalInstalled";
            this.fieldTotalInstalled.Size = new System.Drawing.Size(98, 22);
            this.fieldTotalInstalled.TabIndex = 282;
            // 
            // fieldTotalSelected
            // 
            this.fieldTotalSelected.DatabaseKey = "Common.AmountBox";
            this.fieldTotalSelected.Location = new System.Drawing.Point(162, 699);
            this.fieldTotalSelected.Name = "fieldTotalSelected";
            this.fieldTotalSelected.Size = new System.Drawing.Size(98, 22);
            this.fieldTotalSelected.TabIndex = 283;
            // 
            // fieldTotalDisplayed
            // 
            this.fieldTotalDisplayed.DatabaseKey = "Common.AmountBox";
            this.fieldTotalDisplayed.Location = new System.Drawing.Point(162, 662);
            this.fieldTotalDisplayed.Name = "fieldTotalDisplayed";
            this.fieldTotalDisplayed.Size = new System.Drawing.Size(98, 22);
            this.fieldTotalDisplayed.TabIndex = 284;
            // 
            // txtTotalInstalled
            // 
            this.txtTotalInstalled.DatabaseKey = null;
            this.txtTotalInstalled.Font = new System.Drawing.Font("Arial", 10F);
            this.txtTotalInstalled.FontCategory = TextCategory.Body;
            this.txtTotalInstalled.ForeColor = System.Drawing.Color.White;
            this.txtTotalInstalled.IdentifierForControl = null;
            this.txtTotalInstalled.Location = new System.Drawing.Point(165, 627);
            this.txtTotalInstalled.Name = "txtTotalInstalled";
            this.txtTotalInstalled.Size = new System.Drawing.Size(98, 22);
            this.txtTotalInstalled.StaticContentControl = true;
            this.txtTotalInstalled.TabIndex = 285;
            this.txtTotalInstalled.Text = "0";
            this.txtTotalInstalled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtTotalInstalled.TextAlignLocked = false;
            this.txtTotalInstalled.TextColorKey = null;
            this.txtTotalInstalled.TextDatabaseKey = null;
            this.txtTotalInstalled.TextFontCategory = TextCategory.Body;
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
            this.txtTotalDisplayed.FontCategory = TextCategory.Body;
            this.txtTotalDisplayed.ForeColor = System.Drawing.Color.White;
            this.txtTotalDisplayed.IdentifierForControl = null;
            this.txtTotalDisplayed.Location = new System.Drawing.Point(165, 664);
            this.txtTotalDisplayed.Name = "txtTotalDisplayed";
            this.txtTotalDisplayed.Size = new System.Drawing.Size(98, 22);
            this.txtTotalDisplayed.StaticContentControl = true;
            this.txtTotalDisplayed.TabIndex = 286;
            this.txtTotalDisplayed.Text = "0";
            this.txtTotalDisplayed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtTotalDisplayed.TextAlignLocked = false;
            this.txtTotalDisplayed.TextColorKey = null;
            this.txtTotalDisplayed.TextDatabaseKey = null;
            this.txtTotalDisplayed.TextFontCategory = TextCategory.Body;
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
            this.txtTotalSelected.FontCategory = TextCategory.Body;
            this.txtTotalSelected.ForeColor = System.Drawing.Color.White;
            this.txtTotalSelected.IdentifierForControl = null;
            this.txtTotalSelected.Location = new System.Drawing.Point(165, 701);
            this.txtTotalSelected.Name = "txtTotalSelected";
            this.txtTotalSelected.Size = new System.Drawing.Size(98, 22);
            this.txtTotalSelected.StaticContentControl = true;
            this.txtTotalSelected.TabIndex = 287;
            this.txtTotalSelected.Text = "0";
            this.txtTotalSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtTotalSelected.TextAlignLocked = false;
            this.txtTotalSelected.TextColorKey = null;
            this.txtTotalSelected.TextDatabaseKey = null;
            this.txtTotalSelected.TextFontCategory = TextCategory.Body;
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
            this.imaPreview.Location = new System.Drawing.Point(708, 107);
            this.imaPreview.Name = "imaPreview";
            this.imaPreview.Size = new System.Drawing.Size(135, 135);
            this.imaPreview.TabIndex = 288;
            // 
            // lblFilterApplication
            // 
            this.lblFilterApplication.DatabaseKey = "FormManageBorders.SortApplication";
            this.lblFilterApplication.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterApplication.FontCategory = TextCategory.Body;
            this.lblFilterApplication.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblFilterApplication.IdentifierForControl = null;
            this.lblFilterApplication.Location = new System.Drawing.Point(360, 185);
            this.lblFilterApplication.Name = "lblFilterApplication";
            this.lblFilterApplication.Size = new System.Drawing.Size(218, 20);
            this.lblFilterApplication.StaticContentControl = true;
            this.lblFilterApplication.TabIndex = 289;
            this.lblFilterApplication.Text = "label";
            this.lblFilterApplication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterApplication.TextAlignLocked = false;
            this.lblFilterApplication.TextColorKey = null;
            this.lblFilterApplication.TextDatabaseKey = "FormManageBorders.SortApplication";
            this.lblFilterApplication.TextFontCategory = TextCategory.Body;
            this.lblFilterApplication.TextMargin = 0;
            this.lblFilterApplication.TextOpacity = 255;
            this.lblFilterApplication.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterApplication.TextUseParentText = true;
            this.lblFilterApplication.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dListApplication
            // 
            this.dListApplication.ForeColor = System.Drawing.Color.FromArgb(148, 148, 148);
            this.dListApplication.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
            this.dListApplication.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
            this.dListApplication.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
            this.dListApplication.ListTopImageDBKey = "FormManageBorders.pulldownTop";
            this.dListApplication.Location = new System.Drawing.Point(355, 205);
            this.dListApplication.Name = "dListApplication";
            this.dListApplication.Size = new System.Drawing.Size(270, 51);
            this.dListApplication.TabIndex = 290;
            this.dListApplication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListApplication.TextAlignLocked = false;
            this.dListApplication.TextColorKey = "";
            this.dListApplication.TextDatabaseKey = null;
            this.dListApplication.TextFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.dListApplication.TextFontCategory = TextCategory.Body;
            this.dListApplication.TextLangLoaded = "English - US";
            this.dListApplication.TextLoaded = null;
            this.dListApplication.TextMargin = 7;
            this.dListApplication.TextOpacity = 255;
            this.dListApplication.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListApplication.TextUseParentText = true;
            this.dListApplication.OnItemSelected += new DropList.OnItemSelectedHandler(this.dListApplication_OnItemSelected);
            // 
            // shoppingArea
            // 
            this.shoppingArea.DatabaseKey = "FormManageBorders.ShoppingArea";
            this.shoppingArea.Location = new System.Drawing.Point(23, 329);
            this.shoppingArea.Name = "shoppingArea";
            this.shoppingArea.Size = new System.Drawing.Size(978, 252);
            this.shoppingArea.TabIndex = 291;
            // 
            // DiskSpaceUsageLabel
            // 
            this.DiskSpaceUsageLabel.DatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.DiskSpaceUsageLabel.FontCategory = TextCategory.Button;
            this.DiskSpaceUsageLabel.ForeColor = System.Drawing.Color.FromArgb(253, 213, 63);
            this.DiskSpaceUsageLabel.IdentifierForControl = null;
            this.DiskSpaceUsageLabel.Location = new System.Drawing.Point(810, 627);
            this.DiskSpaceUsageLabel.Name = "DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.Size = new System.Drawing.Size(167, 30);
            this.DiskSpaceUsageLabel.StaticContentControl = true;
            this.DiskSpaceUsageLabel.TabIndex = 292;
            this.DiskSpaceUsageLabel.Text = "[Disk Space Usage]";
            this.DiskSpaceUsageLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.DiskSpaceUsageLabel.TextAlignLocked = false;
            this.DiskSpaceUsageLabel.TextColorKey = null;
            this.DiskSpaceUsageLabel.TextDatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.TextFontCategory = TextCategory.Button;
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
            this.diskSpaceUsageValue.FontCategory = TextCategory.Body;
            this.diskSpaceUsageValue.ForeColor = System.Drawing.Color.FromArgb(253, 213, 63);
            this.diskSpaceUsageValue.IdentifierForControl = null;
            this.diskSpaceUsageValue.Location = new System.Drawing.Point(846, 680);
            this.diskSpaceUsageValue.Name = "diskSpaceUsageValue";
            this.diskSpaceUsageValue.Size = new System.Drawing.Size(98, 22);
            this.diskSpaceUsageValue.StaticContentControl = true;
            this.diskSpaceUsageValue.TabIndex = 293;
            this.diskSpaceUsageValue.Text = "0";
            this.diskSpaceUsageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.diskSpaceUsageValue.TextAlignLocked = false;
            this.diskSpaceUsageValue.TextColorKey = null;
            this.diskSpaceUsageValue.TextDatabaseKey = "";
            this.diskSpaceUsageValue.TextFontCategory = TextCategory.Body;
            this.diskSpaceUsageValue.TextMargin = 0;
            this.diskSpaceUsageValue.TextOpacity = 255;
            this.diskSpaceUsageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.diskSpaceUsageValue.TextUseParentText = true;
            this.diskSpaceUsageValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Common.AmountBox";
            this.imageBox1.Location = new System.Drawing.Point(846, 680);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(98, 22);
            this.imageBox1.TabIndex = 294;
            // 
            // controlManageBordersListItem1
            // 
            this.controlManageBordersListItem1.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem1.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem1.Hilighted = false;
            this.controlManageBordersListItem1.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem1.Location = new System.Drawing.Point(23, 331);
            this.controlManageBordersListItem1.Name = "controlManageBordersListItem1";
            this.controlManageBordersListItem1.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem1.TabIndex = 267;
            this.controlManageBordersListItem1.Click += new System.EventHandler(this.controlManageBordersListItem1_Click);
            // 
            // controlManageBordersListItem2
            // 
            this.controlManageBordersListItem2.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem2.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem2.Hilighted = false;
            this.controlManageBordersListItem2.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem2.Location = new System.Drawing.Point(23, 393);
            this.controlManageBordersListItem2.Name = "controlManageBordersListItem2";
            this.controlManageBordersListItem2.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem2.TabIndex = 266;
            this.controlManageBordersListItem2.Click += new System.EventHandler(this.controlManageBordersListItem2_Click);
            // 
            // controlManageBordersListItem3
            // 
            this.controlManageBordersListItem3.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem3.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem3.Hilighted = false;
            this.controlManageBordersListItem3.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem3.Location = new System.Drawing.Point(23, 455);
            this.controlManageBordersListItem3.Name = "controlManageBordersListItem3";
            this.controlManageBordersListItem3.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem3.TabIndex = 265;
            this.controlManageBordersListItem3.Click += new System.EventHandler(this.controlManageBordersListItem3_Click);
            // 
            // controlManageBordersListItem4
            // 
            this.controlManageBordersListItem4.BackColor = System.Drawing.Color.Transparent;
            this.controlManageBordersListItem4.ForeColor = System.Drawing.Color.White;
            this.controlManageBordersListItem4.Hilighted = false;
            this.controlManageBordersListItem4.LocalizedCoordsLanguage = "";
            this.controlManageBordersListItem4.Location = new System.Drawing.Point(23, 517);
            this.controlManageBordersListItem4.Name = "controlManageBordersListItem4";
            this.controlManageBordersListItem4.Size = new System.Drawing.Size(915, 60);
            this.controlManageBordersListItem4.TabIndex = 264;
            this.controlManageBordersListItem4.Click += new System.EventHandler(this.controlManageBordersListItem4_Click);
            // 
            // FormManageBorders
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.diskSpaceUsageValue);
            this.Controls.Add(this.DiskSpaceUsageLabel);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.lblFilterCollection);
            this.Controls.Add(this.lblFilterApplication);
            this.Controls.Add(this.lblFilterCategory);
            this.Controls.Add(this.lblFilterLanguage);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.imaPreview);
            this.Controls.Add(this.txtTotalSelected);
            this.Controls.Add(this.txtTotalDisplayed);
            this.Controls.Add(this.txtTotalInstalled);
            this.Controls.Add(this.fieldTotalDisplayed);
            this.Controls.Add(this.fieldTotalSelected);
            this.Controls.Add(this.fieldTotalInstalled);
            this.Controls.Add(this.controlManageBordersListItem1);
            this.Controls.Add(this.controlManageBordersListItem2);
            this.Controls.Add(this.controlManageBordersListItem3);
            this.Controls.Add(this.controlManageBordersListItem4);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.btnLanguage);
            this.Controls.Add(this.btnCategory);
            this.Controls.Add(this.btnCollection);
            this.Controls.Add(this.btnApplication);
            this.Controls.Add(this.btnProductSize);
            this.Controls.Add(this.dListApplication);
            this.Controls.Add(this.dListCollection);
            this.Controls.Add(this.dListLanguage);
            this.Controls.Add(this.lblFilterBy);
            this.Controls.Add(this.dListCategory);
            this.Controls.Add(this.previewBox);
            this.Controls.Add(this.modifyBox);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.lblDeselectAll);
            this.Controls.Add(this.lblSelectAll);
            this.Controls.Add(this.scrollTracker);
            this.Controls.Add(this.scrollBar);
            this.Controls.Add(this.btnListUp);
            this.Controls.Add(this.btnListDown);
            this.Controls.Add(this.lblTotalDisplayed);
            this.Controls.Add(this.btnDeselectAll);
            this.Controls.Add(this.btnDeleteSelected);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.lblTotalInstalled);
            this.Controls.Add(this.lblTotalSelected);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.yellowReflection1);
            this.Controls.Add(this.buttonBox);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.shoppingArea);
            this.Controls.Add(this.manageBordersChart);
            this.Name = "FormManageBorders";
            this.Text = "FormManageBorders";
            this.Controls.SetChildIndex(this.manageBordersChart, 0);
            this.Controls.SetChildIndex(this.shoppingArea, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.buttonBox, 0);
            this.Controls.SetChildIndex(this.yellowReflection1, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.lblTotalSelected, 0);
            this.Controls.SetChildIndex(this.lblTotalInstalled, 0);
            this.Controls.SetChildIndex(this.btnSelectAll, 0);
            this.Controls.SetChildIndex(this.btnDeleteSelected, 0);
            this.Controls.SetChildIndex(this.btnDeselectAll, 0);
            this.Controls.SetChildIndex(this.lblTotalDisplayed, 0);
            this.Controls.SetChildIndex(this.btnListDown, 0);
            this.Controls.SetChildIndex(this.btnListUp, 0);
            this.Controls.SetChildIndex(this.scrollBar, 0);
            this.Controls.SetChildIndex(this.scrollTracker, 0);
            this.Controls.SetChildIndex(this.lblSelectAll, 0);
            this.Controls.SetChildIndex(this.lblDeselectAll, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.modifyBox, 0);
            this.Controls.SetChildIndex(this.previewBox, 0);
            this.Controls.SetChildIndex(this.dListCategory, 0);
            this.Controls.SetChildIndex(this.lblFilterBy, 0);
            this.Controls.SetChildIndex(this.dListLanguage, 0);
            this.Controls.SetChildIndex(this.dListCollection, 0);
            this.Controls.SetChildIndex(this.dListApplication, 0);
            this.Controls.SetChildIndex(this.btnProductSize, 0);
            this.Controls.SetChildIndex(this.btnApplication, 0);
            this.Controls.SetChildIndex(this.btnCollection, 0);
            this.Controls.SetChildIndex(this.btnCategory, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem4, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem3, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem2, 0);
            this.Controls.SetChildIndex(this.controlManageBordersListItem1, 0);
            this.Controls.SetChildIndex(this.fieldTotalInstalled, 0);
            this.Controls.SetChildIndex(this.fieldTotalSelected, 0);
            this.Controls.SetChildIndex(this.fieldTotalDisplayed, 0);
            this.Controls.SetChildIndex(this.txtTotalInstalled, 0);
            this.Controls.SetChildIndex(this.txtTotalDisplayed, 0);
            this.Controls.SetChildIndex(this.txtTotalSelected, 0);
            this.Controls.SetChildIndex(this.imaPreview, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.lblFilterLanguage, 0);
            this.Controls.SetChildIndex(this.lblFilterCategory, 0);
            this.Controls.SetChildIndex(this.lblFilterApplication, 0);
            this.Controls.SetChildIndex(this.lblFilterCollection, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.DiskSpaceUsageLabel, 0);
            this.Controls.SetChildIndex(this.diskSpaceUsageValue, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// Reports the standard kiosk action button as hidden. This form's saveButton calls
        /// HandleAction directly instead.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// No text or graphic keys are supplied, since the action element is not shown.
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return null;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// The Done button goes through HandleAction, so the Done path and any caller of
        /// HandleAction reach the controller the same way.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            HandleAction();
        }

        /// <summary>
        /// Overridden with an empty body, so a kiosk timeout does nothing while this form is shown.
        /// </summary>
        public override void HandleTimeout()
        {
        }

        #region Kiosk Nav Panel Settings Members

        /// <summary>
        /// The navigation panel shows neither a previous nor a start-over button here. Done is the
        /// only way out of the form.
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

        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Activation order matters. The wait box is shown first, the controller is told the form
        /// is being entered, a fresh selection helper is built, and then the droplists and view are
        /// rebuilt from the controller's data.
        /// </summary>
        public void KioskViewActivated()
        {
            try
            {
                // showPleaseWait calls Update, so the box is painted before the potentially slow
                // controller work below blocks the UI thread.
                showPleaseWait();
                ////Notify the controller that the user is entering the form.
                
                MyController.EnteringForm();

                //Create a helper class that keps track of item selection
                _cSelected = new ContentSelectionHelper(MyController, _log);

                //Refresh the form with the new content list.
                RefreshEverything();
            }

            catch (Exception ex)
            {
                // Errors from any activation step are logged, not rethrown, so the form stays
                // shown even when its content could not be loaded.
                _log.LogErr("Exception occurred while activating the view. {0}", ex.ToString());
            }
            // Placed after the try/catch, so the wait box is hidden whether activation succeeded
            // or failed.
            hidePleaseWait();
        }
        #endregion

        #region Droplist Event Handlers

        /// <summary>
        /// Index 0 is the "All" entry that SetupDropList inserts ahead of the controller's
        /// languages. Any other index is turned back into a controller value by a prefix match
        /// against the droplist text, because SetupDropList may have shortened the text to fit.
        /// </summary>
        private void dListLanguage_OnItemSelected(object list, DropListArgs args)
        {
            //Check to see if the 'All' language selection is chosen
            if (dListLanguage.SelectedIndex == 0)
            {
                //No language filtering should occur for "All"
                MyController.SelectedLanguage = "";
            }
            else //a specific language has been chosen
            {
                
                //Search through the list of languages to find the selection
                //because remote has languages in parenthesis, this searchs for the language only
                //We then pass this best estimate language code to the controller below
                for (int j = 0; j < MyController.LanguageList.Count; j++)
                {
                    //We use the index of the selected item to retrieve the corresponding string
                    //(the translated string shows to the user, but that's the same as the language code - ie. "English") 
                    string strTemp = (string)MyController.LanguageList.GetByIndex(j);

                    // SelectedText may be a shortened value, so StartsWith is used rather than
                    // equality. The first controller value in SortedList order that begins with
                    // the text wins. If nothing matches, SelectedLanguage keeps its previous
                    // value.
                    if (strTemp.StartsWith(dListLanguage.SelectedText))
                    {
                        // The full controller value is stored, not the shortened droplist text, so
                        // the controller filters on its own strings.
                        MyController.SelectedLanguage = strTemp;
                        break;
                    }


                }
            }
            // Filtering runs after every selection, including a re-selection of "All".
            FilterList();
        }//end dListLanguage_OnItemSelected

        /// <summary>
        /// Same scheme as the language handler: index 0 clears the category filter with "", and any
        /// other index is resolved to the first CategoryList value starting with the droplist text.
        /// </summary>
        private void dListCategory_OnItemSelected(object list, DropListArgs args)
        {
            //Check to see if the 'All' category selection is chosen
            if (dListCategory.SelectedIndex == 0)
            {
                //No category filtering should occur for "All"
                MyController.SelectedCategory = "";
            }
            else //a specific category has been chosen
            {
                //Search through the list of categories to find the selection
                //because remote has categories in parenthesis, this searchs for the category only
                //We then pass this best estimate category code to the controller below
                for (int j = 0; j < MyController.CategoryList.Count; j++)
                {
                    //We use the index of the selected item to retrieve the corresponding string
                    string strTemp = (string)MyController.CategoryList.GetByIndex(j);

                    // Prefix match against a possibly shortened string. For example, if the
                    // droplist shows a value cut to 20 characters, the first full category whose
                    // first 20 characters equal it is chosen.
                    if (strTemp.StartsWith(dListCategory.SelectedText))
                    {
                        MyController.SelectedCategory = strTemp;
                        break;
                    }


                }
            }
            // Resets scrolling and selection through FilterList.
            FilterList();
        }//end dListCategory_OnItemSelected

        /// <summary>
        /// Collection filter, resolved the same way. An empty string tells the controller not to
        /// filter by collection.
        /// </summary>
        private void dListCollection_OnItemSelected(object list, DropListArgs args)
        {
            //Check to see if the 'All' collection selection is chosen
            if (dListCollection.SelectedIndex == 0)
            {
                //No collection filtering should occur for "All"
                MyController.SelectedCollection = "";
            }
            else //a specific collection has been chosen
            {
                //Search through the list of collections to find the selection
                //because remote has collection in parenthesis, this searchs for the collection only
                //We then pass this best estimate collection code to the controller below
                for (int j = 0; j < MyController.CollectionList.Count; j++)
                {
                    //We use the index of the selected item to retrieve the corresponding string
                    string strTemp = (string)MyController.CollectionList.GetByIndex(j);

                    // The first CollectionList value in sorted order that begins with the shown
                    // text is taken.
                    if (strTemp.StartsWith(dListCollection.SelectedText))
                    {
                        MyController.SelectedCollection = strTemp;
                        break;
                    }


                }
            }
            // Resets scrolling and selection through FilterList.
            FilterList();
        }//end dListCollection_OnItemSelected

        /// <summary>
        /// Application filter, resolved the same way. Index 0 maps to "" and any other index to the
        /// first ApplicationList value beginning with the shown text.
        /// </summary>
        private void dListApplication_OnItemSelected(object list, DropListArgs args)
        {
            //Check to see if the 'All' application selection is chosen
            if (dListApplication.SelectedIndex == 0)
            {
                //No application filtering should occur for "All"
                MyController.SelectedApplication = "";
            }
            else //a specific application has been chosen
            {
                //Search through the list of applications to find the selection
                //because remote has applications in parenthesis, this searchs for the application only
                //We then pass this best estimate application code to the controller below
                for (int j = 0; j < MyController.ApplicationList.Count; j++)
                {
                    //We use the index of the selected item to retrieve the corresponding string
                    string strTemp = (string)MyController.ApplicationList.GetByIndex(j);

                    // Prefix match, because the droplist text may have been cut to the control's
                    // width.
                    if (strTemp.StartsWith(dListApplication.SelectedText))
                    {
                        MyController.SelectedApplication = strTemp;
                        break;
                    }


                }
            }
            // Resets scrolling and selection through FilterList.
            FilterList();
        }//end dListApplication_OnItemSelected

        #endregion

        #region List Filtering / Scrolling

		/// <summary>
		/// The controller applies the Selected* values. Afterwards the old scroll offset and
		/// selected indices no longer point at the same items, so both are reset before the view is
		/// redrawn.
		/// </summary>
		private void FilterList()
		{
			// Any failure is logged and the screen keeps its previous state.
			try
			{
				//Alert the controller to filter the list.
				MyController.FilterList();
				
				//The first item in the list should now be the first one in the filtered list
				_nFirstItem = 0;
			
				//Clear out any selections 
				_cSelected.ClearSelection();
				
				//Refresh the screen with new filtered list
				RefreshView();
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while filtering the content list. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// At the top, the button disables itself and returns. Otherwise the window moves up one
		/// row. Only RefreshList is needed, because counts, selection and preview do not change
		/// when scrolling.
		/// </summary>
		private void btnListUp_Click(object sender, System.EventArgs e)
		{
			if (_nFirstItem <= 0)
			{
				btnListUp.Enabled = false;
				return;
			}

			// Moves by one item, not by a page of four.
			_nFirstItem--;
			RefreshList();
		}

		/// <summary>
		/// Stops when the last row already shows the last item. For example, with 10 filtered items
		/// and _nFirstItem 6, 6 + 4 &gt;= 10, so the button disables itself and the offset stays at
		/// 6.
		/// </summary>
		private void btnListDown_Click(object sender, System.EventArgs e)
		{
			if ((_nFirstItem + _nDisplayItems) >= MyController.ContentFilteredCount)
			{
				btnListDown.Enabled = false;
				return;
			}

			// Moves by one item. RefreshList then re-enables or disables both arrow buttons and
			// repositions the tracker.
			_nFirstItem++;

			RefreshList();
		}


		/// <summary>
		/// Clicking the track cancels any drag and moves the list one step toward the click. The Y
		/// tests use form client coordinates, because Cursor.Position is in screen coordinates
		/// while Top and Bottom are relative to the form.
		/// </summary>
		private void scrollBar_Click(object sender, System.EventArgs e)
		{
			try
			{
				//Clear out our member variables.
				_nMouseY = 0;
				// Clearing the drag flag here means a MouseUp arriving later on the tracker does
				// nothing.
				_bScrolling = false;

				// Converts the screen cursor position into this form's client space, the space
				// that scrollBar.Top and scrollTracker.Top use.
				Point pointClient = PointToClient(Cursor.Position);

				//Check to see where the mouse was clicked in the bar.
				if (pointClient.Y > scrollBar.Top && pointClient.Y < scrollTracker.Top)
				{//Page up
					// The up handler does not read its arguments, so passing null EventArgs is
					// harmless.
					btnListUp_Click(this, null);
					return;
				}
				
				// Region between the tracker's bottom edge and the down button. A click exactly on
				// the tracker's edges matches neither test and does nothing.
				if (pointClient.Y > scrollTracker.Bottom && pointClient.Y < btnListDown.Top)
				{//Page down
					btnListDown_Click(this, null);
					return;
				}
				//else clicked on the tracker, so do nothing.

			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse click on the vertical scroll bar. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// A drag starts only when there is something to scroll. With four or fewer filtered items
		/// every item is already visible.
		/// </summary>
		private void scrollTracker_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				//Do nothing if the number of files is less than 5.
				if (MyController.ContentFilteredCount <= _nDisplayItems)
					return;

				//Clear out our member variables.
				_nMouseY = Cursor.Position.Y;
				// The starting screen Y is recorded so MouseMove can apply incremental deltas.
				_bScrolling = true;
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", ex.ToString());

				//Clear out our member variables.
				_bScrolling = false;
			}

		}

		/// <summary>
		/// Moves only the thumb, following the cursor. The list itself is updated when the button
		/// is released.
		/// </summary>
		private void scrollTracker_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_bScrolling == false)
				return;

			try
			{
				// Delta since the last event, in screen pixels. It is added directly to Top, since
				// the form and screen share the same scale.
				int nNewMouseY = Cursor.Position.Y;
				// With the designer geometry the thumb's top stays between 384 and 523 - 42 = 481.
				// A move that would pass either end snaps to that end.
				int nDeltaY = nNewMouseY - _nMouseY;

				//Check to see if the tracker is at the bottom.
				if ((scrollTracker.Bottom + nDeltaY) > btnListDown.Top)
				{
					//We need to move to the bottom of the bar.
					scrollTracker.Top = btnListDown.Top - scrollTracker.Height;
				}
				//Check to see if the tracker is at the top.
				else if (scrollBar.Top >= (scrollTracker.Top + nDeltaY))
				{
					//We need to move to the top of the bar.
					scrollTracker.Top = scrollBar.Top;
				}
				else
					scrollTracker.Top += nDeltaY;

				//Set the mouse location.
				_nMouseY = nNewMouseY;
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse move event on the scroll tracker. {0}", ex.ToString());

				//Clear out our member variables.
				_bScrolling = false;
			}

		}

		/// <summary>
		/// Converts the thumb's released position into a first-item index, then lets RefreshList
		/// snap the thumb to that index. Example with 10 items and the designer geometry: nSteps =
		/// 10 - 4 + 1 = 7, nBottom = 523 - 384 - 42 = 97, fPixels ≈ 13.86. A thumb top of 430 gives
		/// (430 - 384) / 13.86 ≈ 3.3, so item 3. PositionTracker then places the thumb at 384 + 3 ×
		/// 97/6 ≈ 432.
		/// </summary>
		private void scrollTracker_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_bScrolling == false)
				return;

			try
			{
				//Clear out our member variables.
				_nMouseY = 0;
				// The drag state is cleared first, so the drag ends even if the computation below
				// throws.
				_bScrolling = false;

				// Stays 0 when there are three or fewer items, because then nSteps is not
				// positive.
				int nFirstItem = 0;

				//The number of downloaded files that can be displayed at any one time.
				const int nMaxDisplay = 4;

				//The number of steps in the list.
				int nSteps = MyController.ContentFilteredCount - nMaxDisplay + 1;

				//The number of pixels from the bottom of the bar to the button.
				int nBottom = btnListDown.Top - scrollBar.Top - scrollTracker.Height;

				//Ensure we don't divide by zero.
				if (nSteps > 0)
				{
					// Pixels of thumb travel per step. This uses count - 4 + 1 steps, while
					// PositionTracker uses count - 4.
					float fPixels = ((float)nBottom) / ((float)nSteps);

					//Determine the appropriate step to scroll on.
					nFirstItem = (int)(((float)(scrollTracker.Top - scrollBar.Top)) / fPixels);

					//Ensure that we don't have an out-of-bounds value.
					if (nFirstItem > (MyController.ContentFilteredCount - nMaxDisplay))
					{
						// A thumb dropped at the very bottom can give an index one past the last
						// valid offset. For example, 97 / 13.86 = 7 for 10 items, which is clamped
						// to 6.
						nFirstItem = (MyController.ContentFilteredCount - nMaxDisplay);
					}
				}

				//Check to see if the order has changed.
				if (nFirstItem != _nFirstItem)
				{
					// The new offset is applied before RefreshList reads it.
					_nFirstItem = nFirstItem;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", ex.ToString());
			}
			
			// Runs after the catch, so the list and thumb are redrawn from _nFirstItem even when
			// the mapping failed.
			RefreshList();
		}
        #endregion

        #region ListBox Sorting and Selected Button Highlighting

        /// <summary>
        /// Each column header button passes its own sort field to SortCollection. Name, Language,
        /// Category, Collection, Application and Size map one-to-one to ContentSortFields values.
        /// </summary>
        private void btnName_Click(object sender, System.EventArgs e)
        {
            SortCollection(ContentSortFields.SortName);
        }

        private void btnCategory_Click(object sender, System.EventArgs e)
        {
			SortCollection(ContentSortFields.SortCategory);
		}

        private void btnApplication_Click(object sender, System.EventArgs e)
        {
			SortCollection(ContentSortFields.SortApplication);
		}

        private void btnLanguage_Click(object sender, System.EventArgs e)
        {
			SortCollection(ContentSortFields.SortLanguage);
		}

		private void btnCollection_Click(object sender, System.EventArgs e)
		{
			SortCollection(ContentSortFields.SortCollection);
		}

        private void btnProductSize_Click(object sender, System.EventArgs e)
        {
			SortCollection(ContentSortFields.SortProductSize);
		}



        //Sorts the collection based on the ContentSortFields field passed to it and then refreshes the display
        private void SortCollection(ContentSortFields eField)
        {
            try
            {
                // Clicking the current sort column flips the direction, and clicking a different
                // column starts ascending. For example, Name, Name, Category gives ascending name,
                // descending name, then ascending category.
                if (eField == MyController.SortField)
                {
                    //Invert the order.
                    MyController.SortOrder = !MyController.SortOrder;
                }
                else
                {
                    //Asc when the field has changed.
                    MyController.SortOrder = true;
                }

                // SortOrder is set before this call, so the controller sorts in the new direction.
                MyController.SortCollection(eField);

                //Reset the range selection to ensure that we don't have stale selections.
                _cSelected.ResetRange();

                //Reset the first item to show.
                _nFirstItem = 0;


                // RefreshView also moves the highlight and the asc/desc image to the clicked
                // column.
                RefreshView();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while sorting the order list. {0}", ex.ToString());
			}
		}

		#endregion

		#region On-demand Selection


		/// <summary>
		/// Each row click maps to an index in the filtered list by adding the row's position to the
		/// scroll offset. For example, with _nFirstItem 5, a click on the third row selects index
		/// 7.
		/// </summary>
		private void controlManageBordersListItem1_Click(object sender, System.EventArgs e)
		{
			SetItemSelection(_nFirstItem);
		}


		private void controlManageBordersListItem2_Click(object sender, System.EventArgs e)
		{
			SetItemSelection(_nFirstItem + 1);
		}

		private void controlManageBordersListItem3_Click(object sender, System.EventArgs e)
		{
			SetItemSelection(_nFirstItem + 2);
		}

		private void controlManageBordersListItem4_Click(object sender, System.EventArgs e)
		{
			SetItemSelection(_nFirstItem + 3);
		}

		/// <summary>
		/// Selection follows the keyboard modifiers held at click time. Ctrl+Shift is ignored, Ctrl
		/// toggles, Shift asks the helper for a range, and a plain click also calls ToggleSelection
		/// with the same index. Indices are positions in the filtered list.
		/// </summary>
		private void SetItemSelection(int nItem)
		{
			try
			{
				//Make sure the order exists
				if (nItem < 0 || nItem >= MyController.ContentFilteredCount)
				{
					// A click on a row past the end of the list returns without a redraw. The
					// early return also skips the RefreshView at the end.
					return;
				}

				//Determine which selection keys were pressed down.
				bool bShift = (ModifierKeys & Keys.Shift) == Keys.Shift;
				// ModifierKeys is read live, so it reflects the keys held when the click is
				// processed, not when the mouse went down.
				bool bCtrl = (ModifierKeys & Keys.Control) == (Keys.Control);

				// Returns before any selection change, so Ctrl+Shift clicks change nothing and
				// skip the redraw.
				if (bCtrl)
				{
					//The shift key was pressed.
					if (bShift)
					{
						//We ignore shift + ctrl.
						return;
					}
				}


				if (bCtrl)
				{
					//The state of the selection is toggled.
					_cSelected.ToggleSelection(nItem);
				}

				// Shift alone reaches only this branch, because the Ctrl branches above require
				// bCtrl.
				if (bShift)
				{
					//The selected file is the centerpoint of the range.
					_cSelected.SetSelectionRange(nItem);
				}

				// A click with no modifiers makes the same helper call as a Ctrl-click.
				if (!bCtrl && !bShift)
				{
					//The selected file shoule be highlighted and all others cleared.
					_cSelected.ToggleSelection(nItem);
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while setting the item selection for content item {0}. {1}", nItem, ex.ToString());
			}

			// Runs after the catch, so counts, buttons and preview are redrawn even if the helper
			// threw.
			RefreshView();
		}

		#endregion

		#region On-demand Select / Deselect / Delete

		/// <summary>
		/// RefreshView recomputes the totals and disables Select All once every filtered item is
		/// selected.
		/// </summary>
		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			//Highlight all files.
			_cSelected.SelectAll();

			//Refresh the files with the new list.
			RefreshView();
		}


		/// <summary>
		/// After this, Delete and Deselect All become disabled, because RefreshView enables them
		/// only for a positive count.
		/// </summary>
		private void btnDeselectAll_Click(object sender, System.EventArgs e)
		{
			//Clear the selection
			_cSelected.ClearSelection();

			//Refresh the files with the new list.
			RefreshView();
		}

		/// <summary>
		/// Confirms with the user, then hooks the delete events and shows the progress dialog
		/// before asking the controller to delete. Subscribing first means a completion raised
		/// quickly is not missed.
		/// </summary>
		private void btnDeleteSelected_Click(object sender, EventArgs e)
		{
            try
            {
                //Do nothing if no selections have been made.
                if (_cSelected.CountSelected <= 0)
                    return;

                //Ask if the user wants to do this
                KioskMessageBox dlg = new KioskMessageBox();
                dlg.TextColor = Color.FromArgb(72, 72, 72);
                // Labels and buttons are listed No first, so ButtonPressed 0 below is the No
                // button.
                dlg.LabelDatabaseKeys = "Common.No,Common.Yes";
                dlg.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.MessageDatabaseKey = "FormManageBorders.msgConfirmDeleteSelected";
                dlg.TopMost = true;
                // Modal: the method waits here until the user answers.
                dlg.ShowDialog();
              

                //See if cancel was pressed
                if (dlg.ButtonPressed == 0)
                    return;

               
                //Start the progress bar.
                StartProgress();


                //Call the controller to delete the selected items.
                MyController.DeleteSelectedClicked();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while deleting selected content. {0}", ex.ToString());
            }

		}

        /// <summary>
        /// Both the Done button and any external HandleAction call end up in the controller's Done
        /// handling.
        /// </summary>
        public override void HandleAction()
        {
            MyController.DoneButtonClicked();
        }

		#endregion

		#region Delete / Progress Events
		/// <summary>
		/// Ends a delete. When called from a worker thread it re-posts itself to the UI thread and
		/// returns. On the UI thread it unhooks the events, hides the progress dialog, shows an
		/// error or success message according to _bDeleteError, clears the selection and rebuilds
		/// droplists and view from the controller.
		/// </summary>
		private void OnDeleteComplete()
		{
			//Since the event is launched in another thread, we need to
			//check to see if our goal is in the same thread.

			//If it is launched from the same thread,
			//then we will not have to prepare the call for another thread.
			//If a new thread is created, then we will need to prepare the
			//call and post a message to the main thread to execute the code.
			if ( InvokeRequired ) 
			{
				//Create an event to make the call to the author. 
				//This is necessary because we are in a different thread than the form.
				var fp = new DeleteCompleteEventHandler(OnDeleteComplete );
				// BeginInvoke queues the call without waiting, so the raising thread is not
				// blocked while the modal result dialogs are open.
				BeginInvoke(fp);
				return;
			}

			try
			{
				// Unsubscribes before any dialog is shown, so a later event from the controller
				// does not reach this form's handlers again.
				StopProgress();

				if(_bDeleteError)
				{//Deletion error occurred, make the user aware of it
					// Cleared before the message is shown, so the next delete starts with no stale
					// error.
					_bDeleteError = false;
					KioskMessageBox dlg = new KioskMessageBox();
                    dlg.TextColor = Color.FromArgb(72, 72, 72);
                    dlg.LabelDatabaseKeys = "Common.OK";
					dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
					dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
					dlg.MessageDatabaseKey = "FormManageBorders.errDelete";
					dlg.TopMost = true;
					dlg.ShowDialog();
				}
				else
				{//Delete sucecssful, show a succesful deletion message.
                    KioskMessageBox dlg = new KioskMessageBox();
                    dlg.TextColor = Color.FromArgb(72, 72, 72);
					dlg.LabelDatabaseKeys = "Common.OK";
					dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                    dlg.BackgroundDatabaseKey = "Dialog.Background.Info";
                    dlg.MessageDatabaseKey = "FormSelectBordersToDelete.SuccessMessage";
					dlg.TopMost = true;
					dlg.ShowDialog();
				}
				
				// Selected indices refer to positions in a list that has changed, so they are
				// dropped before RefreshEverything redraws.
				_cSelected.ClearSelection();
				RefreshEverything();
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while handling an delete complete event. {0}", ex.ToString());
			}
		}

		private void OnDeleteProgress(ProgressEventArgs args)
		{
			//Since the event is launched in another thread, we need to
			//check to see if our goal is in the same thread.

			//If it is launched from the same thread,
			//then we will not have to prepare the call for another thread.
			//If a new thread is created, then we will need to prepare the
			//call and post a message to the main thread to execute the code.
			if ( InvokeRequired ) 
			{
				//Create an event to make the call to the author. 
				//This is necessary because we are in a different thread than the form.
				var fp = new DeleteProgressEventHandler(OnDeleteProgress );
				// The argument is packed into an object array so BeginInvoke can pass it as the
				// handler's single parameter on the UI thread.
				BeginInvoke(fp, new object[]{args});
				return;
			}			
				

			try
			{
				// Progress events that arrive after StopProgress are ignored, because _dlgProgress
				// is null by then.
				if(_dlgProgress == null)
					return;
			}

			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while handling an delete progress event. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// Records a failure only. The user is told in OnDeleteComplete, which reads the flag.
		/// </summary>
		private void OnDeleteFailed()
		{
			//Since the event is launched in another thread, we need to
			//check to see if our goal is in the same thread.

			//If it is launched from the same thread,
			//then we will not have to prepare the call for another thread.
			//If a new thread is created, then we will need to prepare the
			//call and post a message to the main thread to execute the code.
			if ( InvokeRequired ) 
			{
				//Create an event to make the call to the author. 
				//This is necessary because we are in a different thread than the form.
				var fp = new DeleteCompleteEventHandler(OnDeleteFailed );
				// The parameterless DeleteCompleteEventHandler type is used here because it has
				// the same signature as this handler.
				BeginInvoke(fp);
				return;
			}	

			_bDeleteError = true;			
		}
		#endregion

        #region Properties
        /// <summary>
        /// Casts the base controller on every access. If the base holds a controller that does not
        /// implement IController, the cast throws InvalidCastException.
        /// </summary>
        private IController MyController
        {
            //We know it's cool to cast to our generated form, because it was used to create our controller,
            //so we're sure the controller must be type 'IController'.
            get
            {
                return (IController)base.Controller;
            }
        }
		#endregion

        #region Private Functions
        /// <summary>
        /// Rebuilds all four droplists from the controller's current lists, each reset to "All",
        /// and then redraws everything else. Used on activation and after a delete.
        /// </summary>
        private void RefreshEverything()
        {
            //Reset the selected language droplist
            CreateNewLanguageDroplist();

            //Reset the selected category droplist
            CreateNewCategoryDroplist();

           //Reset the selected collection droplist
            CreateNewCollectionDroplist();

            //Reset the selected application droplist
            CreateNewApplicationDroplist();


            RefreshView();
        }

        /// <summary>
        /// Creates a new language selection droplist for when language options change
        /// The selection and the choices are then updated and displayed
        /// </summary>
        private void CreateNewLanguageDroplist()
        {//Deal with dynamic language droplist content
            try
            {
                // The unhook runs on the old droplist. SetupDropList then replaces the field with
                // a new control, so the re-hook attaches to the new one. Its SelectedIndex = 0 is
                // set while no handler is attached, so no filtering is triggered.
                dListLanguage.OnItemSelected -= new DropList.OnItemSelectedHandler(dListLanguage_OnItemSelected);
                SetupDropList(ref dListLanguage, MyController.LanguageList, "FormManageBorders.AllLanguages");
                dListLanguage.OnItemSelected += new DropList.OnItemSelectedHandler(dListLanguage_OnItemSelected);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while creating a new language drop down list. {0}", ex.ToString());
            }
        }//end CreateNewlanguageDroplist

        /// <summary>
        /// Creates a new category selection droplist for when category options change
        /// The selection and the choices are then updated and displayed
        /// </summary>
        private void CreateNewCategoryDroplist()
        {//Deal with dynamic category droplist content
            try
            {
                // Same handler swap as the language droplist, for categories.
                dListCategory.OnItemSelected -= new DropList.OnItemSelectedHandler(dListCategory_OnItemSelected);
                SetupDropList(ref dListCategory, MyController.CategoryList, "FormManageBorders.AllCategories");
                dListCategory.OnItemSelected += new DropList.OnItemSelectedHandler(dListCategory_OnItemSelected);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while creating a new category drop down list. {0}", ex.ToString());
            }
        }//end CreateNewCategoryDroplist

        /// <summary>
        /// Creates a new collection selection droplist for when collection options change
        /// The selection and the choices are then updated and displayed
        /// </summary>
        private void CreateNewCollectionDroplist()
        {//Deal with dynamic collecion droplist content
            try
            {
                // Same handler swap, for collections.
                dListCollection.OnItemSelected -= new DropList.OnItemSelectedHandler(dListCollection_OnItemSelected);
                SetupDropList(ref dListCollection, MyController.CollectionList, "FormManageBorders.AllCollections");
                dListCollection.OnItemSelected += new DropList.OnItemSelectedHandler(dListCollection_OnItemSelected);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while creating a new collection drop down list. {0}", ex.ToString());
            }
        }//end CreateNewCollectionDroplist

        /// <summary>
        /// Creates a new application selection droplist for when application options change
        /// The selection and the choices are then updated and displayed
        /// </summary>
        private void CreateNewApplicationDroplist()
        {//Deal with dynamic application droplist content
            try
            {
                // Same handler swap, for applications.
                dListApplication.OnItemSelected -= new DropList.OnItemSelectedHandler(dListApplication_OnItemSelected);
                SetupDropList(ref dListApplication, MyController.ApplicationList, "FormManageBorders.AllApplications");
                dListApplication.OnItemSelected += new DropList.OnItemSelectedHandler(dListApplication_OnItemSelected);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while creating a new application drop down list. {0}", ex.ToString());
            }
        }//end CreateNewApplicationDroplist

        /// <summary>
        /// Redraws everything derived from controller and selection state: the totals, the enabled
        /// state of the three selection buttons, the sort-column highlight, the visible rows and
        /// the single-item preview. For example, with 0 filtered items and 0 selected, all three
        /// buttons end up disabled.
        /// </summary>
        private void RefreshView()
        {
            try
            {
                //Update the text
                txtTotalInstalled.Text = MyController.ContentInstalledCount.ToString();
                txtTotalDisplayed.Text = MyController.ContentFilteredCount.ToString();
                txtTotalSelected.Text = _cSelected.CountSelected.ToString();
                // The disk value is shown as the bare number from DiskSpacePercentage.
                diskSpaceUsageValue.Text = MyController.DiskSpacePercentage.ToString();

                //Determine which buttons are to be enabled.
                btnDeleteSelected.Enabled = _cSelected.CountSelected > 0;
                btnDeselectAll.Enabled = _cSelected.CountSelected > 0;
                // Select All stays enabled while fewer items are selected than are displayed.
                btnSelectAll.Enabled = _cSelected.CountSelected < MyController.ContentFilteredCount;

                // Exactly one column button is highlighted for the current sort field. There is no
                // default case, so an unlisted field leaves all six cleared by HilightButton
                // unchanged.
                switch (MyController.SortField)
                {
                    case ContentSortFields.SortApplication:
                        HilightButton(btnApplication);
                        break;

                    case ContentSortFields.SortCategory:
                        HilightButton(btnCategory);
                        break;

                    case ContentSortFields.SortCollection:
                        HilightButton(btnCollection);
                        break;

                    case ContentSortFields.SortLanguage:
                        HilightButton(btnLanguage);
                        break;

                    case ContentSortFields.SortName:
                        HilightButton(btnName);
                        break;
    
                    case ContentSortFields.SortProductSize:
                        HilightButton(btnProductSize);
                        break;
                }

                //Refresh the list.
				RefreshList();

                //Checks to see if one one item is selected to show the preview
                if(_cSelected.CountSelected == 1)
                {
                    //We only need to show the preview if one item is selected
                    ContentInfo content = MyController.GetFilteredContentItem(_cSelected.GetSingleSelectedItem());
                    // GetSingleSelectedItem gives a filtered-list index, which is turned into a
                    // ContentInfo and then an image.
                    PreviewContent(content);
                    previewBox.Visible = true;
                    imaPreview.Visible  = true;
                }
                else//Don't show preview box if there isn't one item selected
                {
                    previewBox.Visible = false;
                    imaPreview.Visible = false;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the view. {0}", ex.ToString());
            }

        }

        /// <summary>
        /// Fills each visible row from filtered index _nFirstItem + j and hides rows past the end.
        /// For example, with 6 items and _nFirstItem 4, rows 0 and 1 show items 4 and 5 and rows 2
        /// and 3 are hidden.
        /// </summary>
        private void RefreshList()
        {
            try
            {
                //Refresh the listbox items
                for (int j = 0; j < _nDisplayItems; j++)
                {
                    //Check to see if we have reached the end of the items.
                    if (j + _nFirstItem >= MyController.ContentFilteredCount)
                    {
                        _arrListItems[j].Visible = false;
                    }
                    else
                    {
                        // Each row gets all six display columns from the content item, plus its
                        // highlight from the selection helper.
                        ContentInfo content = MyController.GetFilteredContentItem(j + _nFirstItem);

                        //Set the content information.
                        _arrListItems[j].ContentName = content.Description;
                        _arrListItems[j].Language = content.Language;
                        _arrListItems[j].Category = content.Category;
						_arrListItems[j].Collection = content.Collection;
                        _arrListItems[j].Application = content.Application;
                        _arrListItems[j].ProductSize = content.ProductSize;

                        //Make the item visible.
                        _arrListItems[j].Visible = true;

                        //Check to see if the item is selected.
                        _arrListItems[j].Hilighted = (_cSelected.IsSelected(j+_nFirstItem));
                    }
                }

                //Update the visibility of the buttons.
                btnListDown.Enabled = (_nFirstItem + _nDisplayItems < MyController.ContentFilteredCount);
                btnListUp.Enabled = (_nFirstItem > 0);
                scrollTracker.Enabled = (btnListDown.Enabled || btnListUp.Enabled);

                //Position the scroll tracker.
                PositionTracker();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the contents of the listbox. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Clears all six column highlights and then marks only the requested button. The image key
        /// uses the asc or desc variant plus the button's size suffix.
        /// </summary>
        private void HilightButton(ImageButton btnHilight)
        {
            //Hilight the selected button.
            try
            {
                btnApplication.Hilighted = false;
                btnName.Hilighted = false;
                btnCategory.Hilighted = false;
                btnLanguage.Hilighted = false;
                btnCollection.Hilighted = false;
                btnProductSize.Hilighted = false;

                //Set to the larger one, since most all buttons are larger.
                string suffix = "Lg";

                //Check to see if it's one of the smaller buttons. Size & Language
                //Perhaps not the best method to set the suffix but it works.
                if (btnLanguage.Equals(btnHilight) || btnProductSize.Equals(btnHilight)) 
                {
                    //Rename the suffix to the smaller size.
                    suffix = "Sm";
                }

                //Check to see if there are any files to hilight.
				if (MyController.ContentFilteredCount == 0)
				{
					// With no filtered items, every header is left un-highlighted and no direction
					// image is set.
					return;
				}
                //Check to see which order to apply.
                if (MyController.SortOrder)
                {
                    //Sort Ascending
                    btnHilight.DatabaseKey = "FormManageBorders.btnColumnAsc" + suffix ;
                }
                else
                {
                    //Sort Descending
                    btnHilight.DatabaseKey = "FormManageBorders.btnColumnDes" + suffix;
                 }

                //Set the matching button to selected.
                btnHilight.Hilighted = true;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while trying to hilight the selected button. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Places the thumb in proportion to _nFirstItem over count - 4 steps. Example with 10
        /// items: 6 steps, travel 523 - 384 - 42 = 97, so ≈16.17 px per step, and an offset of 3
        /// puts the top at 384 + 48 = 432.
        /// </summary>
        private void PositionTracker()
        {
            //This positions the scroll bar.
            try
            {
                //The number of downloaded files that can be displayed at any one time.
                const int nMaxDisplay = 4;

                //The number of steps in the list.
                int nSteps = MyController.ContentFilteredCount - nMaxDisplay;

                //Do nothing if there are no required steps.
                if (nSteps <= 0)
                {
                    // With four or fewer items the thumb is parked at the top of the track.
                    scrollTracker.Top = scrollBar.Top;
                    return;
                }

                //The number of pixels from the bottom of the bar to the button.
                int nBottom = btnListDown.Top - scrollBar.Top - scrollTracker.Height;

                //Determine the number of pixels in each step.
                float fPixels = ((float)nBottom) / ((float)nSteps);

                //Position the tracker.
                scrollTracker.Top = (int)(scrollBar.Top + (_nFirstItem * fPixels));

                //Ensure that the tracker stays within the bounds.
                if (scrollTracker.Top >= btnListDown.Top - scrollTracker.Height)
                {
                    // At the last offset the computed top reaches 481, which satisfies the test
                    // and is set to 482.
                    scrollTracker.Top = btnListDown.Top - scrollTracker.Height + 1;
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while positioning the scroll tracker. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Replaces a droplist with a new one that copies its images, bounds and text settings. It
        /// fills the new control with the SortedList values, each shortened to fit, puts a
        /// localized "All" entry first and selects it. The caller's field is reassigned through
        /// ref.
        /// </summary>
        private void SetupDropList( ref DropList dropListCtrl, SortedList sorted, string strAll )
        {
            ArrayList stringchoices = new ArrayList();
            Graphics gfx = null;

            try
            {
                DropList localList = new DropList();
                localList.ListBottomImageDBKey = dropListCtrl.ListBottomImageDBKey;
                localList.ListItemImageDBKey = dropListCtrl.ListItemImageDBKey;
                localList.ListSelectionImageDBKey = dropListCtrl.ListSelectionImageDBKey;
                localList.ListTopImageDBKey = dropListCtrl.ListTopImageDBKey;
                localList.Location = dropListCtrl.Location;
                localList.Size = dropListCtrl.Size;
                localList.TextFontCategory = dropListCtrl.TextFontCategory;
                localList.TextTrimming = dropListCtrl.TextTrimming;
                localList.TextAlign = dropListCtrl.TextAlign;
                localList.TextLangLoaded = dropListCtrl.TextLangLoaded;

                // The old control is removed from the form before the new one is added and moved
                // to the front, so only the new droplist is shown and receives clicks.
                Controls.Remove(dropListCtrl);
                dropListCtrl = null;
                dropListCtrl = localList; //Change the reference
                Controls.Add(dropListCtrl);
                Controls.SetChildIndex(dropListCtrl, 0);
                gfx = dropListCtrl.CreateGraphics();
                // The text may be at most 10 pixels narrower than the control, which is 260 px for
                // the 270-wide droplists.
                int maxstringsize = dropListCtrl.Width - 10;//10 pixels off the edge
                // This reads the TextFont of the new control, because the ref field already points
                // to it.
                Font tempfont = dropListCtrl.TextFont;

                for (int j = 0; j < sorted.Count; j++)
                {
                    //Get the item from the list
                    string temp = (string)sorted.GetByIndex(j);

                    //Find out if we need to chop chars off
                    SizeF thesize = gfx.MeasureString(temp, tempfont);
                    // Removes one character at a time from the end until the text fits. An empty
                    // string measures zero width, so the loop ends.
                    while (thesize.Width > maxstringsize)
                    {
                        //Chops a character from the end and remeasures
                        temp = temp.Substring(0, temp.Length - 1);
                        thesize = gfx.MeasureString(temp, tempfont);
                    }

                    //Store the final string
                    stringchoices.Add(temp);
                }

                //Insert an 'all' option, hard coded at the beginning of the list because alphebitizing would separate it.
                stringchoices.Insert(0, MediaSupport.Instance.GetTextString(strAll));

                //Assign the list of string outcomes to the droplist
                dropListCtrl.ListItemDBKeys = new System.Collections.Generic.List<string>((string[])stringchoices.ToArray(typeof(string)));

                //Set selection back to the 'all'
                dropListCtrl.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while converting a SortedList to an ArrayList. {0}", ex.ToString());
            }

            // The Graphics object is released after the try/catch, on both the success and the
            // error path.
            if (gfx != null)
                gfx.Dispose();
        }

        /// <summary>
        /// Shows the preview image for one item. A null item leaves the viewer unchanged, and a
        /// failure clears it.
        /// </summary>
        private void PreviewContent(ContentInfo content)
        {
            if (content == null)
                return;


            try
            {
                // The controller is asked for the image by the item's BorderIndex, not by its
                // position in the filtered list.
                imaPreview.PreRenderedImageSource = MyController.GetContentImageSource(content.BorderIndex);

            }
            catch (Exception ex)
            {
                imaPreview.PreRenderedImageSource = null;
                _log.LogErr("Exception occurred while previewing a content item. {0}", ex.ToString());
            }
        }
        #endregion

        #region Progress Dialog
        
        /// <summary>
        /// Clears and hides the preview, subscribes the three delete events and shows a non-modal
        /// dialog without buttons. Show, unlike ShowDialog, returns at once, so the caller goes on
        /// to start the delete.
        /// </summary>
        private void StartProgress()
        {
            try
            {
                //Make sure that we dont accedentailly allow repeat prewview generation while we are deleting
                imaPreview.PreRenderedImageSource = null;
                previewBox.Visible = false;
                imaPreview.Visible = false;
                
                //Hook up our event handlers.
                MyController.DeleteCompleteEvent += new DeleteCompleteEventHandler(OnDeleteComplete);
                // Each += adds one subscription. StopProgress must run once for each
                // StartProgress, or a later delete would invoke the handlers more than once.
                MyController.DeleteProgressEvent += new DeleteProgressEventHandler(OnDeleteProgress);
                MyController.DeleteFailedEvent += new DeleteFailedEventHandler(OnDeleteFailed);

                //Show the progress bar.
                _dlgProgress = new KioskMessageBox();
                _dlgProgress.MessageDatabaseKey = "FormManageBorders.msgDeleting";
                _dlgProgress.LabelDatabaseKeys = null;
                _dlgProgress.ButtonDatabaseKeys = null;
                _dlgProgress.BackgroundDatabaseKey = "Dialog.Background.Info";
                _dlgProgress.TopMost = true;
                _dlgProgress.Show();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while showing the progress dialog. {0}", ex.ToString());
            }

		
        }

        private void StopProgress()
        {
            try
            {
                // Removing with a new delegate instance works, because delegates compare equal
                // when they have the same target and method.
                MyController.DeleteCompleteEvent -= new DeleteCompleteEventHandler(OnDeleteComplete);
                MyController.DeleteProgressEvent -= new DeleteProgressEventHandler(OnDeleteProgress);
                MyController.DeleteFailedEvent -= new DeleteFailedEventHandler(OnDeleteFailed);

                //Stop the progress bar.
                if (_dlgProgress != null)
                {
                    // The dialog is hidden and the field cleared, which also makes
                    // OnDeleteProgress ignore any later events.
                    _dlgProgress.Hide();
                    _dlgProgress = null;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while stopping the progress bar. {0}", ex.ToString());
            }
        }
        #endregion

        #region Please Wait Dialog

        /// <summary>
        /// Update forces an immediate repaint, so the box is visible before the caller starts
        /// blocking work on the UI thread.
        /// </summary>
        protected void showPleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.BringToFront();
                pleaseWaitBox.Visible = true;
                pleaseWaitBox.Update();
            }
        }

        /// <summary>
        /// Creates the shared wait box with white text on the alert background and the disk-space
        /// message key. It is built once and reused by showPleaseWait and hidePleaseWait.
        /// </summary>
        protected void InitPleaseWait()
        {
            pleaseWaitBox = new KioskMessageBox();
            pleaseWaitBox.TextColor = Color.White;
            pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
            pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            pleaseWaitBox.SendToBack();
            pleaseWaitBox.Visible = false;
            pleaseWaitBox.Show();
            pleaseWaitBox.Update();
        }

        /// <summary>
        /// Besides hiding the box, this sets the form's Enabled to true.
        /// </summary>
        protected void hidePleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.SendToBack();
                pleaseWaitBox.Visible = false;
                Enabled = true;
            }
        }

        #endregion


        #region IController
		/// <summary>
		/// Signatures of the controller's delete notifications. The form's handlers match them and
		/// marshal to the UI thread themselves.
		/// </summary>
		public delegate void DeleteCompleteEventHandler();

		public delegate void DeleteProgressEventHandler(ProgressEventArgs args);

		public delegate void DeleteFailedEventHandler();

        /// <summary>
        /// The contract the form needs from its controller. The four SortedLists supply droplist
        /// values through GetByIndex. Selected* values of "" mean no filter. Content indices passed
        /// to GetFilteredContentItem are positions 0 to ContentFilteredCount - 1 in the filtered,
        /// sorted list.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called on every activation, before the selection helper is built and the lists are
            /// read.
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// Values, not keys, are what the form shows and what it writes back into
            /// SelectedLanguage.
            /// </summary>
            SortedList LanguageList
            {
                get;
            }

            SortedList CategoryList
            {
                get;
            }

			SortedList CollectionList
			{
				get;
			}

            SortedList ApplicationList
            {
                get;
            }

            /// <summary>
            /// The form sets these from the droplists and then calls FilterList. An empty string is
            /// written for the "All" entry.
            /// </summary>
            string SelectedLanguage
            {
                get;
                set;
            }

            string SelectedCategory
            {
                get;
                set;
            }

            string SelectedCollection
            {
                get;
                set;
            }

            string SelectedApplication
            {
                get;
                set;
            }

            ContentInfo GetContentItem(int iContent);

            /// <summary>
            /// Takes a position in the current filtered list. The form computes it as scroll offset
            /// plus row, or takes it from the selection helper.
            /// </summary>
            ContentInfo GetFilteredContentItem(int iContent);

            /// <summary>
            /// Bounds every index the form uses for rows, selection and scrolling. It is re-read on
            /// each refresh, so it must reflect the last FilterList call.
            /// </summary>
            int ContentFilteredCount
            {
                get;
            }

            int ContentInstalledCount
            {		
                get;
            }

            /// <summary>
            /// Shown as-is in diskSpaceUsageValue by RefreshView.
            /// </summary>
            int DiskSpacePercentage
            {
                get;
            }

            /// <summary>
            /// May finish asynchronously. The form expects DeleteCompleteEvent afterwards, and
            /// DeleteFailedEvent first if something failed.
            /// </summary>
            void DeleteSelectedClicked();

            void DeleteAllClicked();

            void DoneButtonClicked();

            /// <summary>
            /// Applies the Selected* values. The form resets its offset and selection right after
            /// calling it.
            /// </summary>
            void FilterList();

            /// <summary>
            /// Sorts the collection of ContentInfos in the controller based on the new ContentSortFields specified
            /// </summary>
            void SortCollection(ContentSortFields eField);

            /// <summary>
            /// An enum which stores which field we are sorting/filtering the collection by
            /// </summary>
            ContentSortFields SortField
            {
                get;
                set;
            }

            /// <summary>
            /// A boolean indicating whether to sort the item descending (false) or ascending (true).
            /// </summary>
            bool SortOrder
            {
                get; 
                set;
            }

            /// <summary>
            /// Formats and passes the appropriate image for preview
            /// </summary>
            System.Drawing.Image GetContentImageSource(int nContent);

            /// <summary>
            /// May be raised from a worker thread. The form's handlers check InvokeRequired and
            /// re-post themselves to the UI thread.
            /// </summary>
            event DeleteCompleteEventHandler DeleteCompleteEvent;

            event DeleteProgressEventHandler DeleteProgressEvent;

            event DeleteFailedEventHandler DeleteFailedEvent;
        }
        #endregion
    }
}
