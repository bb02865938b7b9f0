/*
 * Shows the installed greeting content as a filtered, sorted list four rows at a time, lets the
 * user select and delete items, and previews the image when exactly one item is selected. The form
 * hands the work to an IController: KioskViewActivated hooks four controller events and calls
 * EnteringForm, the group-ready handler rebuilds the four filter drop lists and asks for the first
 * content, and the content-ready handler sorts, creates a new selection helper and redraws. Filter
 * choices, arrow and scroll-track clicks, tracker drags and row clicks update the controller's
 * filter values, CurrentItemIndex or the selection, then redraw through RefreshView and
 * RefreshList. A shared please-wait box is shown before slow controller calls and hidden by the
 * content-ready and delete-ready handlers. The Done button unhooks the controller events before
 * HandleAction passes control back to the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.Views.InstallBorders
{
    // =====================================================================================
    /// <summary>
    /// This form implements the UI for managing the installed greetings content
    /// </summary>
    public class FormManageMyGreetings : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings
    {
        /// <summary>
        /// The contract this form drives: the filter lists and chosen filter values, installed and
        /// filtered counts, sort settings, paging through CurrentItemIndex, and four events the
        /// controller raises when group, content, image or delete work is ready.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            /// <summary>
            /// Values are read by position with GetByIndex, and each one becomes a drop list entry
            /// after the All entry.
            /// </summary>
            SortedList LanguageList { get; }

            SortedList ClassificationList { get; }

            SortedList ThemeList { get; }

            SortedList TypeList { get; }

            Image SelectedImage { get; }

            /// <summary>
            /// Set to an empty string when the All entry is chosen; otherwise set to the full list
            /// value whose start matches the shown text, which may be trimmed.
            /// </summary>
            string SelectedLanguage { get; set; }

            string SelectedClassification { get; set; }

            string SelectedTheme { get; set; }

            string SelectedType { get; set; }

            /// <summary>
            /// The form passes a position in the current filtered order, from 0 to
            /// ContentFilteredCount - 1, computed as _nFirstItem plus the row offset.
            /// </summary>
            IContent GetContentItem(int iContent);

            MyGreetingsContentInfo GetFilteredContentItem(int iContent);

            int ContentFilteredCount { get; }

            int ContentInstalledCount { get; }

            int DiskSpacePercentage{ get; }

            void DeleteSelectedClicked();

            void DeleteAllClicked();

            void DoneButtonClicked();

            /// <summary>
            /// The form calls this after a filter value changes, then resets paging to the top and
            /// clears the selection.
            /// </summary>
            void FilterList();

            void SortCollection();

            MyGreetingsContentSortFields SortField { get; set; }

            bool SortOrder { get; set; }

            void GetContentImageSource(IContent nContent);

            /// <summary>
            /// Index of the filtered item in the top row; the form sets it to _nFirstItem before
            /// each paging request.
            /// </summary>
            int CurrentItemIndex { get; set;}

            /// <summary>
            /// Called by the arrow buttons, track clicks and tracker release with the new top
            /// index; GetFirstContent is called after the group data is ready.
            /// </summary>
            void GetMoreContent(int currentIndex);

            void GetFirstContent(int currentIndex);

            /// <summary>
            /// Handled by refreshing after a sort: the handler sorts, replaces the selection helper
            /// and redraws.
            /// </summary>
            event MyGreetingsContentReadyHandler GreetingsContentDataReady;

            /// <summary>
            /// Handled by rebuilding the four filter drop lists and then requesting the first
            /// content.
            /// </summary>
            event MyGreetingsGroupReadyHandler GreetingsGroupDataReady;

            /// <summary>
            /// Handled by assigning SelectedImage to the preview viewer.
            /// </summary>
            event MyGreetingsImageReadyHandler GreetingsImageDataReady;

            /// <summary>
            /// Handled by hiding the please-wait box and reapplying the filters.
            /// </summary>
            event MyGreetingsContentDeleteHandler GreetingsContentDeleteReady;

        }

        /// <summary>
        /// Private member data
        /// </summary>      
        private LoggingHelper _log = new LoggingHelper("FormManageMyGreetings");

        /// <summary>
        /// Number of list rows on screen; it must equal the length of _arrListItems, because loops
        /// index that array from 0 up to this value.
        /// </summary>
        private const int _nDisplayItems = 4;

        private System.ComponentModel.Container components;
        private TransparentLabel lblFilterLanguage;
        private TransparentLabel lblFilterClassification;
        private ImageButton btnListDown;
        private ImageButton btnListUp;
        private ControlManageBordersListItem controlManageBordersListItem1;
        private ControlManageBordersListItem controlManageBordersListItem2;
        private ControlManageBordersListItem controlManageBordersListItem3;
        private ControlManageBordersListItem controlManageBordersListItem4;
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
        private ImageBox manageBordersChart;
        private ImageBox buttonBox;
        private ImageBox fieldTotalInstalled;
        private ImageBox fieldTotalSelected;
        private ImageBox fieldTotalDisplayed;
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
        private ImageButton saveButton;
        private ImageBox navigationBackground;
        private ImageBox yellowReflection1;
        private TransparentLabel saveLabel;

        /// <summary>
        /// Row controls in top-to-bottom order, so slot i shows filtered item _nFirstItem + i.
        /// </summary>
        private ControlManageBordersListItem[] _arrListItems;

        /// <summary>
        /// Filtered index of the item in the top row; the paging code keeps it from going below 0
        /// or past ContentFilteredCount - 4.
        /// </summary>
        private int _nFirstItem;

        /// <summary>
        /// Screen Y of the cursor at the last drag step, used to work out how far the tracker moves
        /// on each MouseMove.
        /// </summary>
        private int _nMouseY;

        /// <summary>
        /// True while the scroll tracker is being dragged; MouseMove and MouseUp do nothing while
        /// it is false.
        /// </summary>
        private bool _bScrolling;

        /// <summary>
        /// Selection state for the filtered list; replaced on each content-ready event and in
        /// RefreshEverything, and set to null by HandleAction.
        /// </summary>
        private MyGreetingsContentSelectionHelper _cSelected;

        private KioskMessageBox _dlgProgress;

        private ImageBox shoppingArea;
        /// <summary>
        /// Shared progress box created once in the constructor and then only shown or hidden around
        /// controller calls.
        /// </summary>
        protected KioskMessageBox pleaseWaitBox;
        protected TransparentLabel DiskSpaceUsageLabel;
        protected TransparentLabel diskSpaceUsageValue;
        private ImageBox imageBox1;

        #region Designer DBKeyProvider objects

        /// <summary>
        /// Casts the base class Controller to this form's contract on every access; the cast throws
        /// if the controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get { return (IController) Controller; }
        }

        #endregion

        /// <summary>
        /// Constructor for the view.
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormManageMyGreetings(ViewSettings viewSettings) : base(viewSettings)
        {

            // The controls must exist before the row array below is built from them.
            InitializeComponent();
            try
            {
                MessageTextKey = "FormManageMyGreetings.Title";
                // The order here decides which row shows which offset from _nFirstItem, so it must
                // follow the rows' top-to-bottom placement.
                _arrListItems = new ControlManageBordersListItem[] { controlManageBordersListItem1, controlManageBordersListItem2, controlManageBordersListItem3, controlManageBordersListItem4 };
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while constructing the content management form. {0}", err.ToString());
            }

            // Runs outside the try, so the please-wait box is created even when the setup above
            // logs an error.
            InitPleaseWait();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Auto-generated def code

        #region Web Form Designer generated code

        /// <summary>
        /// Method for design to initialize
        /// </summary>
        private void InitializeComponent()
        {
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.yellowReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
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
            this.manageBordersChart = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.buttonBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.fieldTotalInstalled = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.fieldTotalSelected = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.fieldTotalDisplayed = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtTotalInstalled = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtTotalDisplayed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtTotalSelected = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaPreview = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.lblFilterType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dListType = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.shoppingArea = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.DiskSpaceUsageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.diskSpaceUsageValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.controlManageBordersListItem1 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItem();
            this.controlManageBordersListItem2 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItem();
            this.controlManageBordersListItem3 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItem();
            this.controlManageBordersListItem4 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItem();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.NavigationButtons;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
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
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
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
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CenturionNav;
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
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CenturionNav;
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
            this.lblFilterLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblFilterLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblFilterLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.lblFilterClassification.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblFilterClassification.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFilterClassification.IdentifierForControl = null;
            this.lblFilterClassification.Location = new System.Drawing.Point(360, 110);
            this.lblFilterClassification.Name = "lblFilterClassification";
            this.lblFilterClassification.Size = new System.Drawing.Size(218, 20);
            this.lblFilterClassification.StaticContentControl = true;
            this.lblFilterClassification.TabIndex = 226;
            this.lblFilterClassification.Text = "label";
            this.lblFilterClassification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterClassification.TextAlignLocked = false;
            this.lblFilterClassification.TextColorKey = null;
            this.lblFilterClassification.TextDatabaseKey = "FormManageMyGreetings.SortClassification";
            this.lblFilterClassification.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblFilterClassification.TextMargin = 0;
            this.lblFilterClassification.TextOpacity = 255;
            this.lblFilterClassification.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFilterClassification.TextUseParentText = true;
            this.lblFilterClassification.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnListDown
            // 
            this.btnListDown.DatabaseKey = "VertScroll.DownButton";
            this.btnListDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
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
            this.btnListDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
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
            this.btnListUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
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
            this.btnListUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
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
            this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnClass.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.NavigationButtons;
            this.btnClass.BackColor = System.Drawing.Color.Transparent;
            this.btnClass.DatabaseKey = "FormManageBorders.ChartButtonLg";
            this.btnClass.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClass.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnClass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnClass.Hilighted = false;
            this.btnClass.IdentifierForControl = null;
            this.btnClass.Location = new System.Drawing.Point(307, 277);
            this.btnClass.Name = "btnClass";
            this.btnClass.Size = new System.Drawing.Size(175, 55);
            this.btnClass.StaticContentControl = true;
            this.btnClass.TabIndex = 244;
            this.btnClass.Text = null;
            this.btnClass.TextAlignLocked = false;
            this.btnClass.TextColorKey = null;
            this.btnClass.TextDatabaseKey = "FormManageMyGreetings.lblClassification";
            this.btnClass.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnDesigner.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnDesigner.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDesigner.Hilighted = false;
            this.btnDesigner.IdentifierForControl = null;
            this.btnDesigner.Location = new System.Drawing.Point(661, 277);
            this.btnDesigner.Name = "btnDesigner";
            this.btnDesigner.Size = new System.Drawing.Size(175, 55);
            this.btnDesigner.StaticContentControl = true;
            this.btnDesigner.TabIndex = 245;
            this.btnDesigner.Text = null;
            this.btnDesigner.TextAlignLocked = false;
            this.btnDesigner.TextColorKey = null;
            this.btnDesigner.TextDatabaseKey = "FormManageMyGreetings.lblDesigner";
            this.btnDesigner.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.btnLanguage.TextDatabaseKey = "";
            this.btnLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnID.Hilighted = false;
            this.btnID.IdentifierForControl = null;
            this.btnID.Location = new System.Drawing.Point(839, 277);
            this.btnID.Name = "btnID";
            this.btnID.Size = new System.Drawing.Size(105, 55);
            this.btnID.StaticContentControl = true;
            this.btnID.TabIndex = 247;
            this.btnID.Text = null;
            this.btnID.TextAlignLocked = false;
            this.btnID.TextColorKey = null;
            this.btnID.TextDatabaseKey = "FormManageMyGreetings.lblID";
            this.btnID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnVendor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnVendor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnVendor.Hilighted = false;
            this.btnVendor.IdentifierForControl = null;
            this.btnVendor.Location = new System.Drawing.Point(484, 277);
            this.btnVendor.Name = "btnVendor";
            this.btnVendor.Size = new System.Drawing.Size(175, 55);
            this.btnVendor.StaticContentControl = true;
            this.btnVendor.TabIndex = 261;
            this.btnVendor.Text = null;
            this.btnVendor.TextAlignLocked = false;
            this.btnVendor.TextColorKey = null;
            this.btnVendor.TextDatabaseKey = "FormManageMyGreetings.lblVendor";
            this.btnVendor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.lblFilterBy.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
            this.lblFilterBy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblFilterBy.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeHeading;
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
            this.lblTotalSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblTotalSelected.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblTotalSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.lblTotalInstalled.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblTotalInstalled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblTotalInstalled.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnSelectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.btnSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnDeleteSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnDeleteSelected.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.btnDeleteSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.btnDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.btnDeselectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.btnDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.lblFilterTheme.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblFilterTheme.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFilterTheme.IdentifierForControl = null;
            this.lblFilterTheme.Location = new System.Drawing.Point(43, 185);
            this.lblFilterTheme.Name = "lblFilterTheme";
            this.lblFilterTheme.Size = new System.Drawing.Size(218, 20);
            this.lblFilterTheme.StaticContentControl = true;
            this.lblFilterTheme.TabIndex = 258;
            this.lblFilterTheme.Text = "label";
            this.lblFilterTheme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterTheme.TextAlignLocked = false;
            this.lblFilterTheme.TextColorKey = null;
            this.lblFilterTheme.TextDatabaseKey = "FormManageBorders.SortTheme";
            this.lblFilterTheme.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.lblTotalDisplayed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblTotalDisplayed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblTotalDisplayed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.scrollTracker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseDown);
            this.scrollTracker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseMove);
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
            this.dListLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(148)))), ((int)(((byte)(148)))));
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
            this.dListLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.dListClassification.Location = new System.Drawing.Point(355, 130);
            this.dListClassification.Name = "dListClassification";
            this.dListClassification.Size = new System.Drawing.Size(270, 51);
            this.dListClassification.TabIndex = 272;
            this.dListClassification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListClassification.TextAlignLocked = false;
            this.dListClassification.TextColorKey = "";
            this.dListClassification.TextDatabaseKey = null;
            this.dListClassification.TextFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.dListClassification.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.dListTheme.Location = new System.Drawing.Point(38, 205);
            this.dListTheme.Name = "dListTheme";
            this.dListTheme.Size = new System.Drawing.Size(270, 51);
            this.dListTheme.TabIndex = 273;
            this.dListTheme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListTheme.TextAlignLocked = false;
            this.dListTheme.TextColorKey = "";
            this.dListTheme.TextDatabaseKey = null;
            this.dListTheme.TextFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.dListTheme.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.lblSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblSelectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.lblDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblDeselectAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.txtTotalInstalled.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.txtTotalInstalled.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.txtTotalDisplayed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.txtTotalDisplayed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.txtTotalSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.txtTotalSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            // lblFilterType
            // 
            this.lblFilterType.DatabaseKey = "FormManageMyGreetings.SortType";
            this.lblFilterType.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.lblFilterType.ForeColor = System.Drawing.SystemColors.Control;
            this.lblFilterType.IdentifierForControl = null;
            this.lblFilterType.Location = new System.Drawing.Point(360, 185);
            this.lblFilterType.Name = "lblFilterType";
            this.lblFilterType.Size = new System.Drawing.Size(218, 20);
            this.lblFilterType.StaticContentControl = true;
            this.lblFilterType.TabIndex = 289;
            this.lblFilterType.Text = "label";
            this.lblFilterType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFilterType.TextAlignLocked = false;
            this.lblFilterType.TextColorKey = null;
            this.lblFilterType.TextDatabaseKey = "FormManageMyGreetings.SortType";
            this.lblFilterType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            this.dListType.Location = new System.Drawing.Point(355, 205);
            this.dListType.Name = "dListType";
            this.dListType.Size = new System.Drawing.Size(270, 51);
            this.dListType.TabIndex = 290;
            this.dListType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dListType.TextAlignLocked = false;
            this.dListType.TextColorKey = "";
            this.dListType.TextDatabaseKey = null;
            this.dListType.TextFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.dListType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.dListType.TextLangLoaded = "English - US";
            this.dListType.TextLoaded = "";
            this.dListType.TextMargin = 7;
            this.dListType.TextOpacity = 255;
            this.dListType.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.dListType.TextUseParentText = true;
            this.dListType.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListType_OnItemSelected);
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
            this.DiskSpaceUsageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CenturionNav;
            this.DiskSpaceUsageLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
            this.DiskSpaceUsageLabel.IdentifierForControl = null;
            this.DiskSpaceUsageLabel.Location = new System.Drawing.Point(759, 627);
            this.DiskSpaceUsageLabel.Name = "DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.Size = new System.Drawing.Size(242, 30);
            this.DiskSpaceUsageLabel.StaticContentControl = true;
            this.DiskSpaceUsageLabel.TabIndex = 292;
            this.DiskSpaceUsageLabel.Text = "[Disk Space Usage]";
            this.DiskSpaceUsageLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.DiskSpaceUsageLabel.TextAlignLocked = false;
            this.DiskSpaceUsageLabel.TextColorKey = null;
            this.DiskSpaceUsageLabel.TextDatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.DiskSpaceUsageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CenturionNav;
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
            this.diskSpaceUsageValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
            this.diskSpaceUsageValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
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
            this.diskSpaceUsageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EssentialsControlsBoldSm;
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
            // FormManageMyGreetings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.diskSpaceUsageValue);
            this.Controls.Add(this.DiskSpaceUsageLabel);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.lblFilterTheme);
            this.Controls.Add(this.lblFilterType);
            this.Controls.Add(this.lblFilterClassification);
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
            this.Name = "FormManageMyGreetings";
            this.Text = "FormManageMyGreetings";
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
            this.Controls.SetChildIndex(this.lblFilterClassification, 0);
            this.Controls.SetChildIndex(this.lblFilterType, 0);
            this.Controls.SetChildIndex(this.lblFilterTheme, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.DiskSpaceUsageLabel, 0);
            this.Controls.SetChildIndex(this.diskSpaceUsageValue, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Gets whether the action button is visible.
        /// </summary>
        public bool ActionVisible
        {
            // Returning false keeps the navigation panel's action button hidden for this view.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string ActionTextKey
        {
            // No text or graphic key is supplied, because the action button is never shown.
            get { return null; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string ActionGraphicKey
        {
            get { return null; }
        }

        /// <summary>
        /// 
        /// </summary>
        public void KioskViewActivated()
        {
            // Runs each time the view is shown: it shows the please-wait box, resets the filters
            // and paging, rehooks the controller and tracker events, and starts loading through
            // EnteringForm.
            try
            {
                showPleaseWait();

                // enable drop lists - place holder
                dListType.ListItemDBKeys.Add("FormManageMyGreetings.AllTypes");
                dListLanguage.ListItemDBKeys.Add("FormManageBorders.AllLanguages");
                dListTheme.ListItemDBKeys.Add("FormManageMyGreetings.AllThemes");
                dListClassification.ListItemDBKeys.Add("FormManageMyGreetings.AllClassification");

                // Index 0, the All entry, is selected in each list before data arrives; the
                // group-ready handler later replaces these controls with fully filled ones.
                dListClassification.SelectedIndex = 0;
                dListTheme.SelectedIndex = 0;
                dListLanguage.SelectedIndex = 0;
                dListType.SelectedIndex = 0;
                // Starts at the top of the list, and the controller is given the same index.
                _nFirstItem = 0;

                MyController.CurrentItemIndex = _nFirstItem;
                // Each handler is removed before it is added, so repeated activations leave one
                // subscription instead of stacking a second one.
                MyController.GreetingsContentDataReady -= new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);
                MyController.GreetingsContentDataReady += new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);
                MyController.GreetingsGroupDataReady -= new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);
                MyController.GreetingsGroupDataReady += new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);
                MyController.GreetingsImageDataReady -= new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
                MyController.GreetingsImageDataReady += new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
                MyController.GreetingsContentDeleteReady -= new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);
                MyController.GreetingsContentDeleteReady += new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);

                // The tracker mouse handlers are rehooked the same way.
                scrollTracker.MouseMove -= new MouseEventHandler(scrollTracker_MouseMove);
                scrollTracker.MouseDown -= new MouseEventHandler(scrollTracker_MouseDown);
                scrollTracker.MouseUp -= new MouseEventHandler(scrollTracker_MouseUp);
                scrollTracker.MouseMove += new MouseEventHandler(scrollTracker_MouseMove);
                scrollTracker.MouseDown += new MouseEventHandler(scrollTracker_MouseDown);
                scrollTracker.MouseUp += new MouseEventHandler(scrollTracker_MouseUp);

                // The rows stay hidden until RefreshList fills them with loaded data.
                for (int i = 0; i < _nDisplayItems; i++)
                {
                    _arrListItems[i].Visible = false;
                }

                // Comes after the hooks above, so the handlers are in place before the controller
                // can report completion.
                MyController.EnteringForm();
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while activating the view. {0}", err.ToString());
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Events are unhooked first, so late controller callbacks no longer reach this form
            // after Done.
            Unhook();
            HandleAction();
        }

        /// <summary>
        /// Overrides the base timeout behaviour with nothing, so a timeout takes no action in this
        /// view.
        /// </summary>
        public override void HandleTimeout()
        {
            //  Ignore - nothing to do
        }

        /// <summary>
        /// Previous and Start Over are both hidden for this view.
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

        #region When Data Is Ready -- 

        public void MyController_GreetingsContentDeleteReady()
        {
            // Controller events may arrive on another thread; the handler reposts itself to the UI
            // thread and returns.
            if (InvokeRequired)
            {
                BeginInvoke(new MyGreetingsContentReadyHandler(this.MyController_GreetingsContentDeleteReady));
                return;
            }

            // Deletion has finished, so the box shown when the delete was confirmed is hidden.
            hidePleaseWait();

            // Re-adding keeps this handler subscribed for later deletions; FilterList then
            // reapplies the filters to the reduced content, returns to the top and clears the
            // selection.
            MyController.GreetingsContentDeleteReady -= new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);
            MyController.GreetingsContentDeleteReady += new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);

            // Update the Filtewrted Collection after deletion
            FilterList();
        }

        public void MyController_GreetingsContentDataReady()
        {
            if (InvokeRequired)
            {
                // Reposted to the UI thread for the same reason as the delete handler.
                BeginInvoke(new MyGreetingsContentReadyHandler(this.MyController_GreetingsContentDataReady));
                return;
            }

            hidePleaseWait();

            MyController.GreetingsContentDataReady -= new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);
            MyController.GreetingsContentDataReady += new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);

            // The content is sorted, then a new selection helper replaces the old one so
            // selections made on the earlier content are dropped, and RefreshView redraws counts,
            // rows and the sort highlight.
            SortCollection();
            _cSelected = null;
            _cSelected = new MyGreetingsContentSelectionHelper(MyController, _log);
            RefreshView();
        }



        public void MyController_GreetingsGroupDataReady()
        {
            // The four lists are rebuilt from the controller's current values before content is
            // requested starting at CurrentItemIndex.
            CreateNewLanguageDroplist();

            CreateNewClassificationDroplist();

            CreateNewThemeDroplist();

            CreateNewTypeDroplist();

            MyController.GreetingsGroupDataReady -= new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);
            MyController.GreetingsGroupDataReady += new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);

            MyController.GetFirstContent(MyController.CurrentItemIndex);
        }


        public void MyController_GreetingsImageDataReady()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MyGreetingsImageReadyHandler(this.MyController_GreetingsImageDataReady));
                return;
            }

            // The image is assigned first, and the preview is then shown only when exactly one
            // item is selected, matching the only case in which RefreshView asks for an image.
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
            // Redraws the rows and scroll state without recounting.
            RefreshList();
            MyController.GreetingsImageDataReady -= new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
            MyController.GreetingsImageDataReady += new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);

        }

        #endregion

        /// <summary>
        /// Removes all four controller handlers; saveButton_Click calls it before handing control
        /// back.
        /// </summary>
        private void Unhook()
        {
            MyController.GreetingsContentDataReady -= new MyGreetingsContentReadyHandler(MyController_GreetingsContentDataReady);
            MyController.GreetingsGroupDataReady -= new MyGreetingsGroupReadyHandler(MyController_GreetingsGroupDataReady);
            MyController.GreetingsImageDataReady -= new MyGreetingsImageReadyHandler(MyController_GreetingsImageDataReady);
            MyController.GreetingsContentDeleteReady -= new MyGreetingsContentDeleteHandler(MyController_GreetingsContentDeleteReady);
        }

        #region LanguageComboClicked -- 

        private void dListLanguage_OnItemSelected(object list, DropListArgs args)

        {
            // Index 0 is the All entry, which clears the language filter with an empty string.
            if (dListLanguage.SelectedIndex == 0)
            {
                MyController.SelectedLanguage = "";

            }
            else
            {
                // Shown entries may be trimmed by SetupDropList, so the full value is found as the
                // first list value, in sorted order, that starts with the shown text. For example,
                // the text "English - Unit" matches "English - United Kingdom" unless an earlier
                // value also starts with it. If nothing matches, the previous SelectedLanguage is
                // kept.
                for (int i = 0; i < MyController.LanguageList.Count; i++)
                {
                    string strLang = (string)MyController.LanguageList.GetByIndex(i);

                    if (strLang.StartsWith(dListLanguage.SelectedText))
                    {
                        MyController.SelectedLanguage = strLang;
                        break;
                    }
                }
            }

            // Filtering runs for every choice, including All, and resets paging and selection.
            FilterList();
        }

        #endregion

        #region CalssificationComboClicked -- 

        private void dListClassification_OnItemSelected(object list, DropListArgs args)
        {
            // Same prefix matching as the language list, using ClassificationList.
            if (dListClassification.SelectedIndex == 0)
            {
                MyController.SelectedClassification = "";
            }
            else
            {
                for (int i = 0; i < MyController.ClassificationList.Count; i++)
                {
                    string strClassification = (string)MyController.ClassificationList.GetByIndex(i);

                    if (strClassification.StartsWith(dListClassification.SelectedText))
                    {
                        MyController.SelectedClassification = strClassification;
                        break;
                    }
                }
            }

            FilterList();

        }
        #endregion

        #region ThemeComboClicked -- 

        private void dListTheme_OnItemSelected(object list, DropListArgs args)
        {
            // Same prefix matching as the language list, using ThemeList.
            if (dListTheme.SelectedIndex == 0)
            {
                MyController.SelectedTheme = "";
            }
            else
            {
                for (int i = 0; i < MyController.ThemeList.Count; i++)
                {
                    string strThemeType = (string)MyController.ThemeList.GetByIndex(i);

                    if (strThemeType.StartsWith(dListTheme.SelectedText))
                    {
                        MyController.SelectedTheme = strThemeType;
                        break;
                    }
                }
            }

            FilterList();
        }
        #endregion

        #region TypeComboClicked -- 

        private void dListType_OnItemSelected(object list, DropListArgs args)
        {
            // Same prefix matching as the language list, using TypeList.
            if (dListType.SelectedIndex == 0)
            {
                MyController.SelectedType = "";
            }
            else
            {
                for (int i = 0; i < MyController.TypeList.Count; i++)
                {
                    string strTypeType = (string)MyController.TypeList.GetByIndex(i);

                    if (strTypeType.StartsWith(dListType.SelectedText))
                    {
                        MyController.SelectedType = strTypeType;
                        break;
                    }
                }
            }

            FilterList();
        }
        #endregion

        private void FilterList()
        {
            try
            {
                // Shows the please-wait box and has the controller filter, then returns to the top
                // row and clears the selection, so no old index stays selected in the new filtered
                // order; RefreshView then redraws.
                showPleaseWait();
                MyController.FilterList();

                _nFirstItem = 0;
                // The controller's index is kept in step with _nFirstItem.
                MyController.CurrentItemIndex = _nFirstItem;
                _cSelected.ClearSelection();
                RefreshView();
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while filtering the content list. {0}", err.ToString());
            }
        }
        #region Control up/down button click events



        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnListUp_Click(object sender, EventArgs e)
        {
            // Already at the top, so the button is disabled instead of paging.
            if (_nFirstItem <= 0)
            {
                btnListUp.Enabled = false;
            }
            else
            {
                // Moves one item up and clears the selection, as every page change does.
                // GetMoreContent receives the new top index; the rows are redrawn later, when a
                // handler calls RefreshView or RefreshList.
                _nFirstItem--;
                _cSelected.ClearSelection();

                MyController.CurrentItemIndex = _nFirstItem;
                MyController.GetMoreContent(_nFirstItem);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnListDown_Click(object sender, EventArgs e)
        {
            // Stops when the last row already shows the last filtered item. Example: with 10 items
            // and _nFirstItem at 6, 6 + 4 = 10 is not below 10, so the button is disabled.
            if (_nFirstItem + _nDisplayItems >= MyController.ContentFilteredCount)
            {
                btnListDown.Enabled = false;
            }
            else
            {
                _nFirstItem++;
                _cSelected.ClearSelection();

                MyController.CurrentItemIndex = _nFirstItem;
                MyController.GetMoreContent(_nFirstItem);
            }
        }



        /// <summary>
        /// Scroll bar up or down button click events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollBar_Click(object sender, EventArgs e)
        {
            try
            {
                // A click on the track cancels any drag in progress.
                _nMouseY = 0;
                _bScrolling = false;
                _cSelected.ClearSelection();

                // Cursor.Position is in screen coordinates, so it is converted to client
                // coordinates before it is compared with control positions.
                Point ptMouse = this.PointToClient(Cursor.Position);

                // A click above the tracker pages up one item and a click below it pages down one;
                // a click on the tracker itself does neither. The button handlers do not read
                // their arguments, so passing this and null is enough.
                if (ptMouse.Y > scrollBar.Top && ptMouse.Y < scrollTracker.Top)
                {
                    btnListUp_Click(this, null);
                }
                else if (ptMouse.Y > scrollTracker.Bottom && ptMouse.Y < btnListDown.Top)
                {
                    btnListDown_Click(this, null);
                }
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while handling a mouse click on the vertical scroll bar. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollTracker_MouseDown(object sender, MouseEventArgs e)
        {
            //  Reset the handler to ensure that it isn't missing if it was removed.
            scrollTracker.MouseDown -= new MouseEventHandler(scrollTracker_MouseDown);
            scrollTracker.MouseDown += new MouseEventHandler(scrollTracker_MouseDown);

            try
            {
                // With four or fewer filtered items there is nothing to scroll, so no drag starts.
                if (MyController.ContentFilteredCount <= _nDisplayItems)
                {
                    return;
                }

                _cSelected.ClearSelection();

                // The drag uses screen Y from Cursor.Position rather than e.Y, which is measured
                // from the tracker and so would shift as the tracker moves.
                _nMouseY = Cursor.Position.Y;
                _bScrolling = true;
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", err.ToString());
                // A failed start leaves no drag active.
                _bScrolling = false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollTracker_MouseMove(object sender, MouseEventArgs e)
        {
            //  Reset the handler to ensure that it isn't missing if it was removed.
            scrollTracker.MouseMove -= new MouseEventHandler(scrollTracker_MouseMove);
            scrollTracker.MouseMove += new MouseEventHandler(scrollTracker_MouseMove);

            // Moves are ignored unless a drag started on a list long enough to scroll.
            if (_bScrolling)
            {
                try
                {
                    int nNewY = Cursor.Position.Y;
                    // Distance since the previous step; a positive value means the cursor moved
                    // down.
                    int nChange = nNewY - _nMouseY;

                    _cSelected.ClearSelection();

                    // Clamps the tracker between the top of the track and the top of the down
                    // button. With the layout set in InitializeComponent (track top 384, down
                    // button top 523, tracker height 42), the tracker top stays between 384 and
                    // 481.
                    if (scrollTracker.Bottom + nChange > btnListDown.Top)
                    {
                        scrollTracker.Top = btnListDown.Top - scrollTracker.Height;
                    }
                    else if (scrollTracker.Top + nChange <= scrollBar.Top)
                    {
                        scrollTracker.Top = scrollBar.Top;
                    }
                    else
                    {
                        scrollTracker.Top += nChange;
                    }

                    // The new position becomes the reference for the next step, so each move adds
                    // only the latest change.
                    _nMouseY = nNewY;
                }
                catch (Exception err)
                {
                    _log.LogErr("Exception occurred while handling a mouse move event on the scroll tracker. {0}", err.ToString());
                    _bScrolling = false;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollTracker_MouseUp(object sender, MouseEventArgs e)
        {
            //  Reset the handler to ensure that it isn't missing if it was removed.
            scrollTracker.MouseUp -= new MouseEventHandler(scrollTracker_MouseUp);
            scrollTracker.MouseUp += new MouseEventHandler(scrollTracker_MouseUp);

            if (_bScrolling)
            {
                try
                {
                    // Ends the drag before converting the tracker position to a list index.
                    _nMouseY = 0;
                    _bScrolling = false;
                    _cSelected.ClearSelection();

                    int nTo = 0;
                    // Number of tracker steps, one more than the last valid top index.
                    int nTotalMoves = MyController.ContentFilteredCount - _nDisplayItems + 1;
                    // Free travel of the tracker in pixels.
                    int nScrollRange = (btnListDown.Top - scrollBar.Top - scrollTracker.Height);

                    if (nTotalMoves > 0)
                    {
                        // Example with 10 filtered items and the initial layout: range 523 - 384 -
                        // 42 = 97, moves 10 - 4 + 1 = 7, ratio about 13.86. A tracker top of 432
                        // gives (432 - 384) / 13.86 = 3.46, truncated to 3; the bottom position
                        // 481 gives 7, which is clamped to 6.
                        float nRatio = (float)nScrollRange / (float)(nTotalMoves);
                        nTo = (int)((scrollTracker.Top - scrollBar.Top) / nRatio);

                        if (nTo > (MyController.ContentFilteredCount - _nDisplayItems))
                        {
                            nTo = (MyController.ContentFilteredCount - _nDisplayItems);
                        }
                    }

                    // Content is requested only when the top index changes; otherwise the tracker
                    // stays where it was released until the next PositionTracker call.
                    if (nTo != _nFirstItem)
                    {
                        _nFirstItem = nTo;

                        MyController.CurrentItemIndex = _nFirstItem;
                        MyController.GetMoreContent(_nFirstItem);
                    }
                }
                catch (Exception err)
                {
                    _log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", err.ToString());
                }
            }
        }

        // Unused sort methods
        private void btnName_Click(object sender, EventArgs e)
        {
            //  Unused sort method
        }

        private void btnId_Click(object sender, EventArgs e)
        {
            //  Unused sort method
        }

        private void btnDesigner_Click(object sender, EventArgs e)
        {
            //  Unused sort method
        }

        private void btnLanguage_Click(object sender, EventArgs e)
        {
            //  Unused sort method
        }

        private void btnVendor_Click(object sender, EventArgs e)
        {
            //  Unused sort method
        }

        private void btnClass_Click(object sender, EventArgs e)
        {
            //  Unused sort method
        }

        /// <summary>
        /// Asks the controller to reorder its content, then calls ResetRange on the current
        /// selection helper; a failure in either is logged and the form carries on.
        /// </summary>
        private void SortCollection()
        {
            try
            {
                MyController.SortCollection();
                _cSelected.ResetRange();
            }
            catch (Exception err)
            {
                _log.LogErr("An error occurred while sorting the order list. {0}", err.ToString());
            }
        }
        #endregion
        #region Control List Click Events



        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlManageBordersListItem1_Click(object sender, EventArgs e)
        {
            // Each row handler clears the selection and then passes its offset from _nFirstItem,
            // so the clicked row is applied to an empty selection.
            _cSelected.ClearSelection();
            SetItemSelection(_nFirstItem + 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlManageBordersListItem2_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            SetItemSelection(_nFirstItem + 1);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlManageBordersListItem3_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            SetItemSelection(_nFirstItem + 2);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlManageBordersListItem4_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            SetItemSelection(_nFirstItem + 3);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="nItem"></param>
        private void SetItemSelection(int nItem)
        {
            // Out-of-range indexes return at once, without redrawing.
            try
            {
                // Return if the item index is out of range.
                if (nItem < 0 || nItem >= MyController.ContentFilteredCount)
                {
                    return;
                }

                // Get modifier key states
                bool bShiftPressed = (ModifierKeys & Keys.Shift) == Keys.Shift;
                // Ctrl with Shift is ignored. Ctrl alone and a plain click both call
                // ToggleSelection, while Shift alone calls SetSelectionRange.
                bool bCtrlPressed = (ModifierKeys & Keys.Control) == Keys.Control;

                // No need to process if both Ctrl and Shift keys are pressed
                if (bCtrlPressed)
                {
                    if (bShiftPressed)
                    {
                        return;
                    }
                }

                // Check the modifier key states and take appropriate actions
                if (bCtrlPressed)
                {
                    // Ctrl key is pressed
                    _cSelected.ToggleSelection(nItem);
                }

                if (bShiftPressed)
                {
                    // Shift key is pressed
                    _cSelected.SetSelectionRange(nItem);
                }

                if (!bCtrlPressed && !bShiftPressed)
                {
                    // No modifier key is pressed
                    _cSelected.ToggleSelection(nItem);
                }
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while setting the item selection for content item {0}. {1}", nItem, err.ToString());
            }

            // Runs after the try, so the view is redrawn even when the selection change logged an
            // error; the early returns above skip it.
            RefreshView();
        }
        #endregion
        #region Control Button Click Events

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Selects through the helper, then RefreshView updates the counts, the button states
            // and the preview.
            _cSelected.SelectAll();

            RefreshView();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            _cSelected.ClearSelection();
            RefreshView();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, no dialog is shown.
                if (_cSelected.CountSelected <= 0)
                {
                    return;
                }

                // A modal Yes/No confirmation; the button order in ButtonDatabaseKeys decides what
                // ButtonPressed means.
                KioskMessageBox confirmDlg = new KioskMessageBox();
                confirmDlg.TextColor = Color.FromArgb(72, 72, 72);
                confirmDlg.LabelDatabaseKeys = "Common.No,Common.Yes";
                confirmDlg.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                confirmDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                confirmDlg.MessageDatabaseKey = "FormManageBorders.msgConfirmDeleteSelected";
                confirmDlg.TopMost = true;
                confirmDlg.ShowDialog();

                if (confirmDlg.ButtonPressed == 0)
                {
                    // Assumes that the choices are [No], [Yes] as index 0, 1 accordingly, in .ButtonDatabaseKeys property.
                    return;
                }

                // The box stays up until the delete-ready handler hides it and reapplies the
                // filters.
                showPleaseWait();
                MyController.DeleteSelectedClicked();
                // The selection is cleared right after the request; the rows are redrawn through
                // FilterList when deletion completes.
                _cSelected.ClearSelection();
            }
            catch (Exception err)
            {
                _log.LogErr("An error occurred while deleting selected content. {0}", err.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        public override void HandleAction()
        {
            // Before saving reset the counters to zero.
            txtTotalInstalled.Text = "0";
            txtTotalDisplayed.Text = "0";
            txtTotalSelected.Text = "0";
            // The selection helper is dropped before DoneButtonClicked; the next content-ready
            // event creates a new one.
            _cSelected = null;

            MyController.DoneButtonClicked();

        }

        private void RefreshEverything()
        {
            // Replaces the selection helper with a new one for the controller's current content
            // and redraws.
            _cSelected = null;
            _cSelected = new MyGreetingsContentSelectionHelper(MyController, _log);

            RefreshView();
        }

        /// <summary>
        /// 
        /// </summary>
        private void CreateNewLanguageDroplist()
        {
            try
            {
                // The handler is detached while SetupDropList replaces the control and selects
                // index 0, then attached again. The field now refers to the replacement, so the
                // handler goes on the new control, not on the removed one.
                dListLanguage.OnItemSelected -= new DropList.OnItemSelectedHandler(dListLanguage_OnItemSelected);
                SetupDropList(ref dListLanguage, MyController.LanguageList, "FormManageBorders.AllLanguages");
                dListLanguage.OnItemSelected += new DropList.OnItemSelectedHandler(dListLanguage_OnItemSelected);
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while creating a new language drop down list. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void CreateNewClassificationDroplist()
        {
            try
            {
                dListClassification.OnItemSelected -= new DropList.OnItemSelectedHandler(dListClassification_OnItemSelected);
                SetupDropList(ref dListClassification, MyController.ClassificationList, "FormManageMyGreetings.AllClassification");
                dListClassification.OnItemSelected += new DropList.OnItemSelectedHandler(dListClassification_OnItemSelected);
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while creating a new Classification drop down list. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void CreateNewThemeDroplist()
        {
            try
            {
                dListTheme.OnItemSelected -= new DropList.OnItemSelectedHandler(dListTheme_OnItemSelected);
                SetupDropList(ref dListTheme, MyController.ThemeList, "FormManageMyGreetings.AllThemes");
                dListTheme.OnItemSelected += new DropList.OnItemSelectedHandler(dListTheme_OnItemSelected);
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while creating a new Theme drop down list. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void CreateNewTypeDroplist()
        {
            try
            {
                dListType.OnItemSelected -= new DropList.OnItemSelectedHandler(dListType_OnItemSelected);
                SetupDropList(ref dListType, MyController.TypeList, "FormManageMyGreetings.AllTypes");
                dListType.OnItemSelected += new DropList.OnItemSelectedHandler(dListType_OnItemSelected);
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while creating a new Type drop down list. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void RefreshView()
        {
            try
            {
                // Counts come from the controller, except the selected count, which comes from the
                // selection helper.
                txtTotalInstalled.Text = MyController.ContentInstalledCount.ToString();
                txtTotalDisplayed.Text = MyController.ContentFilteredCount.ToString();
                txtTotalSelected.Text = _cSelected.CountSelected.ToString();
                diskSpaceUsageValue.Text  = MyController.DiskSpacePercentage.ToString();

                // Example: with 5 filtered and 0 selected, Delete and Deselect All are disabled
                // and Select All is enabled; with all 5 selected, Select All is disabled.
                btnDeleteSelected.Enabled = (_cSelected.CountSelected > 0);
                btnDeselectAll.Enabled = (_cSelected.CountSelected > 0);
                btnSelectAll.Enabled = _cSelected.CountSelected < MyController.ContentFilteredCount;

                // Highlights the header that matches the controller's sort field; a field not
                // listed here leaves the headers as they were.
                switch (MyController.SortField)
                {
                    case MyGreetingsContentSortFields.SortDesigner:
                        HilightButton(btnDesigner);
                        break;
                    case MyGreetingsContentSortFields.SortClass:
                        HilightButton(btnClass);
                        break;
                    case MyGreetingsContentSortFields.SortVendor:
                        HilightButton(btnVendor);
                        break;
                    case MyGreetingsContentSortFields.SortLanguage:
                        HilightButton(btnLanguage);
                        break;
                    case MyGreetingsContentSortFields.SortName:
                        HilightButton(btnName);
                        break;
                    case MyGreetingsContentSortFields.SortId:
                        HilightButton(btnID);
                        break;
                }

                RefreshList();
                // The preview is hidden first and an image is requested only for a single
                // selection; the image-ready handler decides its visibility when the image
                // arrives.
                previewBox.Visible = false;
                imaPreview.Visible = false;

                if (_cSelected.CountSelected == 1)
                {
                    PreviewContent(MyController.GetContentItem(_cSelected.GetSingleSelectedItem()));

                }
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while refreshing the view. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void RefreshList()
        {
            try
            {
                // Fills the four rows starting at _nFirstItem. Example: with 6 filtered items and
                // _nFirstItem at 4, the first two rows show items 4 and 5 and the other two are
                // hidden.
                for (int i = 0; i < _nDisplayItems; i++)
                {
                    if ((i + _nFirstItem) >= MyController.ContentFilteredCount)
                    {
                        _arrListItems[i].Visible = false;
                    }
                    else
                    {
                        _arrListItems[i].ContentName = MyController.GetContentItem(i + _nFirstItem).Name;
                        // The language column is always left blank; the other columns take vendor,
                        // designer, class and id from the content item.
                        _arrListItems[i].Language = "";
                        _arrListItems[i].Collection = MyController.GetContentItem(i + _nFirstItem).Vendor;
                        _arrListItems[i].Application = MyController.GetContentItem(i + _nFirstItem).Designer;
                        _arrListItems[i].Category = MyController.GetContentItem(i + _nFirstItem).Class;
                        _arrListItems[i].ProductSize = MyController.GetContentItem(i + _nFirstItem).Id;
                        _arrListItems[i].Visible = true;
                        // Each row's highlight follows the selection state of its filtered index.
                        _arrListItems[i].Hilighted = _cSelected.IsSelected(i + _nFirstItem);
                    }
                }

                // The arrow buttons and the tracker are enabled only when paging in that direction
                // is possible, and the tracker is then moved to match _nFirstItem.
                btnListDown.Enabled = (_nFirstItem + _nDisplayItems < MyController.ContentFilteredCount);
                btnListUp.Enabled = (_nFirstItem > 0);
                scrollTracker.Enabled = btnListDown.Enabled || btnListUp.Enabled;
                PositionTracker();
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while refreshing the contents of the listbox. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="btnHilight"></param>
        private void HilightButton(ImageButton btnHilight)
        {
            try
            {
                // Every header is cleared before one is highlighted, so at most one header is
                // highlighted.
                this.btnDesigner.Hilighted = false;
                this.btnName.Hilighted = false;
                this.btnClass.Hilighted = false;
                this.btnLanguage.Hilighted = false;
                this.btnVendor.Hilighted = false;
                this.btnID.Hilighted = false;

                // Language and ID use the narrow 105-pixel header images, and the others use the
                // large ones.
                string sSize = "Lg";
                if (btnLanguage.Equals(btnHilight) || btnID.Equals(btnHilight))
                {
                    sSize = "Sm";
                }

                // With no filtered content, the headers stay cleared.
                if (MyController.ContentFilteredCount == 0)
                {
                    return;
                }

                // A true SortOrder selects the ascending image and false the descending one; the
                // key ends in the size suffix, as in btnColumnAscSm.
                if (MyController.SortOrder)
                {
                    btnHilight.DatabaseKey = "FormManageBorders.btnColumnAsc" + sSize;
                }
                else
                {
                    btnHilight.DatabaseKey = "FormManageBorders.btnColumnDes" + sSize;
                }

                btnHilight.Hilighted = true;
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while trying to hilight the selected button. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void PositionTracker()
        {
            try
            {
                // Maps _nFirstItem to a pixel position; with four or fewer items the tracker sits
                // at the top of the track.
                int nTotalMoves = MyController.ContentFilteredCount - _nDisplayItems;
                if (nTotalMoves <= 0)
                {
                    scrollTracker.Top = scrollBar.Top;
                    return;
                }

                int nScrollRange = (btnListDown.Top - scrollBar.Top - scrollTracker.Height);
                float nRatio = (float)nScrollRange / (float)(nTotalMoves);
                // Example with 10 items and the initial layout: range 97, moves 6, ratio about
                // 16.17. _nFirstItem 3 gives 384 + 48.5, truncated to 432; _nFirstItem 6 gives
                // 481, which the check below moves to 482.
                scrollTracker.Top = (int)(scrollBar.Top + (_nFirstItem * nRatio));

                if (scrollTracker.Top >= (btnListDown.Top - scrollTracker.Height))
                {
                    scrollTracker.Top = btnListDown.Top - scrollTracker.Height + 1;
                }
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while positioning the scroll tracker. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dropListCtrl"></param>
        /// <param name="sorted"></param>
        /// <param name="strAll"></param>
        private void SetupDropList(ref DropList dropListCtrl, SortedList sorted, string strAll)
        {
            // Rebuilds a drop list as a new control with the same images, position and text
            // settings, fills it from the sorted values and puts the All entry first. Because the
            // parameter is passed by ref, the caller's field then points at the new control.
            ArrayList arItems = new ArrayList();
            Graphics gfx = null;

            try
            {
                // Replace the old drop list control with a new one
                DropList newList = new DropList();
                newList.ListBottomImageDBKey = dropListCtrl.ListBottomImageDBKey;
                newList.ListItemImageDBKey = dropListCtrl.ListItemImageDBKey;
                newList.ListSelectionImageDBKey = dropListCtrl.ListSelectionImageDBKey;
                newList.ListTopImageDBKey = dropListCtrl.ListTopImageDBKey;
                newList.Location = dropListCtrl.Location;
                newList.Size = dropListCtrl.Size;
                newList.TextFontCategory = dropListCtrl.TextFontCategory;
                newList.TextTrimming = dropListCtrl.TextTrimming;
                newList.TextAlign = dropListCtrl.TextAlign;
                newList.TextLangLoaded = dropListCtrl.TextLangLoaded;
                // The old control is removed, and the new one is added at child index 0, which
                // puts it at the front of the z-order.
                this.Controls.Remove(dropListCtrl);
                dropListCtrl = null;
                dropListCtrl = newList;
                this.Controls.Add(dropListCtrl);
                this.Controls.SetChildIndex(dropListCtrl, 0);

                // Add each entry to the drop list, trimmed to fit the control width.
                gfx = dropListCtrl.CreateGraphics();
                // Each value is shortened one character at a time until it measures no wider than
                // the control width less 10 pixels; with the initial width of 270 the limit is
                // 260. This trimming is why the selection handlers match by prefix.
                int nTextSpace = dropListCtrl.Width - 10;
                Font textFont = dropListCtrl.TextFont;

                for (int i = 0; i < sorted.Count; i++)
                {
                    string strText = (string)sorted.GetByIndex(i);

                    //  Check text width and trim if needed
                    SizeF szStr = gfx.MeasureString(strText, textFont);
                    while (szStr.Width > nTextSpace)
                    {
                        strText = strText.Substring(0, strText.Length - 1);
                        szStr = gfx.MeasureString(strText, textFont);
                    }

                    arItems.Add(strText);
                }

                // make sure first entry is "All Languages/Themes" etc....
                arItems.Insert(0, MediaSupport.Instance.GetTextString(strAll));
                dropListCtrl.ListItemDBKeys = new System.Collections.Generic.List<string>((string[])arItems.ToArray(typeof(string)));
                // Index 0, the All entry, is selected on the new list while the selection handler
                // is still detached.
                dropListCtrl.SelectedIndex = 0;
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while converting a SortedList to an ArrayList. {0}", err.ToString());
            }

            // The graphics object is released after the try, including when filling the list
            // failed.
            if (gfx != null)
            {
                gfx.Dispose();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="content"></param>
        private void PreviewContent(IContent content)
        {
            // A null item is not previewed.
            if (content == null)
            {
                return;
            }

            try
            {
                // This only requests the image; the image-ready handler assigns it to the preview
                // viewer.
                MyController.GetContentImageSource(content);
            }
            catch (Exception err)
            {
                _log.LogErr("Exception occurred while previewing a content item. {0}", err.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected void showPleaseWait()
        {
            // Brings the box to the front and paints it at once with Update, so it is visible
            // before the next controller call runs.
            if (null != pleaseWaitBox)
            {
                pleaseWaitBox.TopMost = true;
                pleaseWaitBox.BringToFront();
                pleaseWaitBox.Visible = true;
                pleaseWaitBox.Update();
            }
        }

        protected void InitPleaseWait()
        {
            // Created once and shown in a hidden state, so later calls only change its visibility
            // and z-order.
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
        /// 
        /// </summary>
        protected void hidePleaseWait()
        {
            // Hiding the box also sets Enabled to true on this form.
            if (null != pleaseWaitBox)
            {
                pleaseWaitBox.SendToBack();
                pleaseWaitBox.Visible = false;
                this.Enabled = true;
            }
        }
    }
    // ====================================================================
}
