/*
 * Runs a kiosk screen where the customer picks a product group from up to nine category tabs and a
 * grid of eight group tiles, paged with a track bar and up and down arrows. All data and the final
 * choice go through IController. On activation the view fills the tabs from the controller and
 * calls ChangeCategory. ChangeCategory sets up paging and calls ChangePage, which pulls one page
 * of group names into _currentGroupList and fills the tiles from it. The tab handlers zero the
 * page index before ChangeCategory because ChangeCategory reuses the stored index, and tile clicks
 * map back through _currentGroupList to the group name sent to SetSelectMember.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;



namespace Velneto.PM.Views.Products
{
    public class FormSelectPhotoGiftGroup : KioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskQueueManagerButtonSettings
    {

        #region controller
        /// <summary>
        /// Category indices are tab positions starting at 0. Null from a description, image or
        /// short-description key hides that element rather than showing an empty one.
        /// </summary>
        public interface IController
        {

            void EnteringForm();

            int NumberOfCategories { get; }
            string GetCategoryDatabaseKey(int index);
            int GetNumberOfPagesInCategory(int index, int productGroupsPerPage);
            string GetCategoryDescriptionKey(int index);
            /// <summary>
            /// The returned list must hold no more than pageCount names, because ChangePage writes
            /// name i into tile i of the eight tiles.
            /// </summary>
            List<string> GetProductGroups(int categoryIndex, int pageIndex, int pageCount);
            string GetProductGroupNameKey(string productGroupName);
            string GetProductGroupShortDescriptionKey(string productGroupName);
            string GetProductGroupImageKey(string productGroupName);
            void SetSelectMember(int categoryIndex, string productGroupName);
        }
        #endregion controller

        #region dummyController
        /// <summary>
        /// Gives empty answers so the form can open in DebugMode without a controller: zero
        /// categories hides every tab, zero pages hides the track bar and arrows, and an empty list
        /// hides every tile.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator) : base(navigator)
            {
            }

            public void EnteringForm()
            {
            }

            public int NumberOfCategories
            {
                get { return 0; }
            }

            public string GetCategoryDatabaseKey(int index)
            {
                return null;
            }

            public int GetNumberOfPagesInCategory(int index, int productGroupsPerPage)
            {
                return 0;
            }

            public string GetCategoryDescriptionKey(int index)
            {
                return null;
            }

            public List<string> GetProductGroups(int categoryIndex, int pageIndex, int pageCount)
            {
                return new List<string>();
            }

            public string GetProductGroupNameKey(string productGroupName)
            {
                return null;
            }

            public string GetProductGroupShortDescriptionKey(string productGroupName)
            {
                return null;
            }

            public string GetProductGroupImageKey(string productGroupName)
            {
                return null;
            }

            public void SetSelectMember(int categoryIndex, string productGroupName)
            {
            }
        }
        #endregion dummyController

        #region private data members
        private System.ComponentModel.Container components = null;

        private ImageButtonEx tabButton1;
        private ImageButtonEx tabButton2;
        private ImageButtonEx tabButton3;
        private ImageButtonEx tabButton4;
        private ImageButtonEx tabButton5;
        private ImageButtonEx tabButton6;
        private ImageButtonEx tabButton7;
        private ImageButtonEx tabButton8;
        private ImageButtonEx tabButton9;
        /// <summary>
        /// The position in this array is the category index passed to the controller.
        /// </summary>
        private ImageButtonEx[] _tabButtons;

        /// <summary>
        /// Not reset on activation, so the form reopens on the last category shown.
        /// </summary>
        private int _activeTabIndex = 0;

        private ImageButton buttonPagePrevious;
        private ImageButton buttonPageNext;

        private KioskTrackBarEx _trackBar;
        private BorderPanel borderPanel2;
        private BorderPanel borderPanel1;
        private BorderPanel borderPanel3;
        private BorderPanel borderPanel4;

        /// <summary>
        /// Also survives activation, since ChangeCategory passes it straight to ChangePage; only
        /// the tab handlers reset it.
        /// </summary>
        private int _activeProductGroupPageIndex = 0;

        private ImageBox TopScreenBG;

        private ImageBox _tasksBox;

        private TransparentLabel categoryDescriptionLabel;

        /// <summary>
        /// Names shown on the current page; tile i shows entry i, and productGroup_Click reads it
        /// to turn a tile into a group name.
        /// </summary>
        private List<string> _currentGroupList;
        private ProductGroup productGroup1;
        private ProductGroup productGroup2;
        private ProductGroup productGroup3;
        private ProductGroup productGroup4;
        private ProductGroup productGroup5;
        private ProductGroup productGroup6;
        private ProductGroup productGroup7;
        private ProductGroup productGroup8;

        private ProductGroup[] _productGroups;

        private DummyController _dummy = null;
        private LoggingHelper _logger;
        #endregion private data members

        #region constructor
        public FormSelectPhotoGiftGroup(ViewSettings viewSettings) : base(viewSettings)
        {
            _logger = new LoggingHelper("FormSelectPhotoGiftGroup");
            InitializeComponent();
            // The arrays are built after InitializeComponent because the designer fields are null
            // until then.
            _tabButtons = new ImageButtonEx[] { tabButton1, tabButton2, tabButton3, tabButton4, tabButton5, tabButton6, tabButton7, tabButton8, tabButton9 };
            _productGroups = new ProductGroup[] { productGroup1, productGroup2, productGroup3, productGroup4, productGroup5, productGroup6, productGroup7, productGroup8 };

            // The designer sets every tile's ProductGroupIndex to 0, so this loop gives each tile
            // its slot; without it every click would select the first name on the page.
            for (int i = 0; i < _productGroups.Length; ++i)
            {
                _productGroups[i].ProductGroupIndex = i;
            }
        }

        #endregion constructor

        #region private members
        /// <summary>
        /// Only when there is no controller and DebugMode is on does it create and reuse one
        /// DummyController. Otherwise the as-cast yields null for a controller that does not
        /// implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((Controller == null) && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return Controller as IController;
            }
        }
        #endregion private members

        #region public members
        public bool ActionVisible
        {
            get
            {
                return false;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Navigate.Done";
            }
        }
        #endregion public members

        #region IKioskViewTransition Members
        void IKioskViewTransition.KioskViewActivated()
        {
            MyController.EnteringForm();
            int numberOfCategories = MyController.NumberOfCategories;
            // Categories beyond the nine tabs are never shown; for example, 12 categories fill
            // tabs 0 to 8 and the last three are dropped.
            if (numberOfCategories > _tabButtons.Length)
            {
                numberOfCategories = _tabButtons.Length;
            }
            for (int x = 0; x < numberOfCategories; ++x)
            {
                _tabButtons[x].TextDatabaseKey = MyController.GetCategoryDatabaseKey(x);
                // The tab's identifier is set to the same key as its text.
                _tabButtons[x].IdentifierForControl = _tabButtons[x].TextDatabaseKey;
                _tabButtons[x].Visible = true;
            }
            // Hides the tabs without a category; with 3 categories, tabs 3 to 8 are hidden.
            for (int x = numberOfCategories; x < _tabButtons.Length; ++x)
            {
                _tabButtons[x].Visible = false;
            }

            // Reopens the stored category and page rather than starting from the first tab.
            ChangeCategory(_activeTabIndex);
            PlayAudio();
        }
        #endregion

        #region change menu methods
        private void ChangeCategory(int tabIndex)
        {
            _activeTabIndex = tabIndex;
            foreach (ImageButton button in _tabButtons)
            {
                button.Hilighted = false;
            }
            _tabButtons[_activeTabIndex].Hilighted = true;
            // Paging controls appear only for more than one page. If the controller reports 3
            // pages, the track bar spans 0 to 2.
            if (MyController.GetNumberOfPagesInCategory(_activeTabIndex, _productGroups.Length) > 1)
            {
                _trackBar.Minimum = 0;
                _trackBar.Maximum = MyController.GetNumberOfPagesInCategory(_activeTabIndex, _productGroups.Length) - 1;
                _trackBar.Value = 0;
                _trackBar.Visible = true;
                buttonPageNext.Visible = true;
                buttonPagePrevious.Visible = true;
            }
            else
            {
                _trackBar.Visible = false;
                buttonPageNext.Visible = false;
                buttonPagePrevious.Visible = false;
            }
            // Uses whatever page index is stored, which is why each tab handler zeroes it first.
            ChangePage(_activeProductGroupPageIndex);
            string categoryDescription = MyController.GetCategoryDescriptionKey(_activeTabIndex);
            // A null key hides the description label instead of showing stale text from the
            // previous category.
            if (categoryDescription == null)
            {
                categoryDescriptionLabel.Visible = false;
            }
            else
            {
                categoryDescriptionLabel.Visible = true;
                categoryDescriptionLabel.DatabaseKey = MyController.GetCategoryDescriptionKey(_activeTabIndex);
            }
        }

        private void ChangePage(int pageIndex)
        {
            _activeProductGroupPageIndex = pageIndex;
            // The tile count is passed as the page size, so the controller splits groups into
            // pages of eight.
            _currentGroupList = MyController.GetProductGroups(_activeTabIndex, _activeProductGroupPageIndex, _productGroups.Length);

            for (int i = 0; i < _currentGroupList.Count; ++i)
            {
                _productGroups[i].Visible = true;
                _productGroups[i].GroupNameKey = MyController.GetProductGroupNameKey(_currentGroupList[i]);
                string key = MyController.GetProductGroupImageKey(_currentGroupList[i]);
                // A null image key hides the tile's image instead of keeping the previous page's
                // picture.
                if (key == null)
                {
                    _productGroups[i].ShowImage = false;
                }
                else
                {
                    _productGroups[i].ShowImage = true;
                    _productGroups[i].GroupImageKey = key;
                }
                key = MyController.GetProductGroupShortDescriptionKey(_currentGroupList[i]);
                if (key == null)
                {
                    _productGroups[i].ShowShortDescription = false;
                }
                else
                {
                    _productGroups[i].ShowShortDescription = true;
                    _productGroups[i].GroupDescriptionKey = key;
                }
            }
            // Hides tiles with no name on this page; with 5 names, tiles 5 to 7 are hidden.
            for (int i = _currentGroupList.Count; i < _productGroups.Length; ++i)
            {
                _productGroups[i].Visible = false;
            }

            // Keeps the track bar in step when the page changes through the arrow buttons.
            _trackBar.Value = _activeProductGroupPageIndex;
            buttonPageNext.Enabled = true;
            buttonPagePrevious.Enabled = true;
            // Disables the arrow pointing past either end. With one page both arrows are disabled,
            // because index 0 is both first and last. With 3 pages at index 2, only Next is
            // disabled.
            if (_activeProductGroupPageIndex == 0)
            {
                buttonPagePrevious.Enabled = false;
            }
            if (_activeProductGroupPageIndex == MyController.GetNumberOfPagesInCategory(_activeTabIndex, _productGroups.Length) - 1)
            {
                buttonPageNext.Enabled = false;
            }
        }
        #endregion change menu methods

        #region VS GENERATED
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region generated code
        private void InitializeComponent()
        {
            this.tabButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton8 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.tabButton9 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
            this.buttonPagePrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel4 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.TopScreenBG = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._tasksBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.categoryDescriptionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.productGroup8 = new ProductGroup();
            this.productGroup7 = new ProductGroup();
            this.productGroup6 = new ProductGroup();
            this.productGroup5 = new ProductGroup();
            this.productGroup4 = new ProductGroup();
            this.productGroup3 = new ProductGroup();
            this.productGroup2 = new ProductGroup();
            this.productGroup1 = new ProductGroup();
            this.SuspendLayout();
            // 
            // tabButton1
            // 
            this.tabButton1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton1.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton1.Hilighted = false;
            this.tabButton1.IdentifierForControl = null;
            this.tabButton1.Location = new System.Drawing.Point(0, 85);
            this.tabButton1.Name = "tabButton1";
            this.tabButton1.Size = new System.Drawing.Size(332, 73);
            this.tabButton1.StaticContentControl = false;
            this.tabButton1.TabIndex = 13;
            this.tabButton1.Text = null;
            this.tabButton1.TextAlignLocked = false;
            this.tabButton1.TextColorKey = null;
            this.tabButton1.TextDatabaseKey = null;
            this.tabButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton1.TextMargin = 0;
            this.tabButton1.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton1.TextOpacity = 255;
            this.tabButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton1.TextUseParentText = false;
            this.tabButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton1.Click += new System.EventHandler(this.tabButton1_Click);
            // 
            // tabButton2
            // 
            this.tabButton2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton2.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton2.Hilighted = false;
            this.tabButton2.IdentifierForControl = null;
            this.tabButton2.Location = new System.Drawing.Point(0, 158);
            this.tabButton2.Name = "tabButton2";
            this.tabButton2.Size = new System.Drawing.Size(332, 73);
            this.tabButton2.StaticContentControl = false;
            this.tabButton2.TabIndex = 14;
            this.tabButton2.Text = null;
            this.tabButton2.TextAlignLocked = false;
            this.tabButton2.TextColorKey = null;
            this.tabButton2.TextDatabaseKey = null;
            this.tabButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton2.TextMargin = 0;
            this.tabButton2.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton2.TextOpacity = 255;
            this.tabButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton2.TextUseParentText = false;
            this.tabButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton2.Click += new System.EventHandler(this.tabButton2_Click);
            // 
            // tabButton3
            // 
            this.tabButton3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton3.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton3.Hilighted = false;
            this.tabButton3.IdentifierForControl = null;
            this.tabButton3.Location = new System.Drawing.Point(0, 231);
            this.tabButton3.Name = "tabButton3";
            this.tabButton3.Size = new System.Drawing.Size(332, 73);
            this.tabButton3.StaticContentControl = false;
            this.tabButton3.TabIndex = 15;
            this.tabButton3.Text = null;
            this.tabButton3.TextAlignLocked = false;
            this.tabButton3.TextColorKey = null;
            this.tabButton3.TextDatabaseKey = null;
            this.tabButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton3.TextMargin = 0;
            this.tabButton3.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton3.TextOpacity = 255;
            this.tabButton3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton3.TextUseParentText = false;
            this.tabButton3.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton3.Click += new System.EventHandler(this.tabButton3_Click);
            // 
            // tabButton4
            // 
            this.tabButton4.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton4.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton4.Hilighted = false;
            this.tabButton4.IdentifierForControl = null;
            this.tabButton4.Location = new System.Drawing.Point(0, 304);
            this.tabButton4.Name = "tabButton4";
            this.tabButton4.Size = new System.Drawing.Size(332, 73);
            this.tabButton4.StaticContentControl = false;
            this.tabButton4.TabIndex = 16;
            this.tabButton4.Text = null;
            this.tabButton4.TextAlignLocked = false;
            this.tabButton4.TextColorKey = null;
            this.tabButton4.TextDatabaseKey = null;
            this.tabButton4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton4.TextMargin = 0;
            this.tabButton4.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton4.TextOpacity = 255;
            this.tabButton4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton4.TextUseParentText = false;
            this.tabButton4.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton4.Click += new System.EventHandler(this.tabButton4_Click);
            // 
            // tabButton5
            // 
            this.tabButton5.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton5.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton5.Hilighted = false;
            this.tabButton5.IdentifierForControl = null;
            this.tabButton5.Location = new System.Drawing.Point(0, 377);
            this.tabButton5.Name = "tabButton5";
            this.tabButton5.Size = new System.Drawing.Size(332, 73);
            this.tabButton5.StaticContentControl = false;
            this.tabButton5.TabIndex = 17;
            this.tabButton5.Text = null;
            this.tabButton5.TextAlignLocked = false;
            this.tabButton5.TextColorKey = null;
            this.tabButton5.TextDatabaseKey = null;
            this.tabButton5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton5.TextMargin = 0;
            this.tabButton5.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton5.TextOpacity = 255;
            this.tabButton5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton5.TextUseParentText = false;
            this.tabButton5.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton5.Click += new System.EventHandler(this.tabButton5_Click);
            // 
            // tabButton6
            // 
            this.tabButton6.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton6.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton6.Hilighted = false;
            this.tabButton6.IdentifierForControl = null;
            this.tabButton6.Location = new System.Drawing.Point(0, 450);
            this.tabButton6.Name = "tabButton6";
            this.tabButton6.Size = new System.Drawing.Size(332, 73);
            this.tabButton6.StaticContentControl = false;
            this.tabButton6.TabIndex = 18;
            this.tabButton6.Text = null;
            this.tabButton6.TextAlignLocked = false;
            this.tabButton6.TextColorKey = null;
            this.tabButton6.TextDatabaseKey = null;
            this.tabButton6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton6.TextMargin = 0;
            this.tabButton6.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton6.TextOpacity = 255;
            this.tabButton6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton6.TextUseParentText = false;
            this.tabButton6.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton6.Click += new System.EventHandler(this.tabButton6_Click);
            // 
            // tabButton7
            // 
            this.tabButton7.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton7.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton7.Hilighted = false;
            this.tabButton7.IdentifierForControl = null;
            this.tabButton7.Location = new System.Drawing.Point(0, 523);
            this.tabButton7.Name = "tabButton7";
            this.tabButton7.Size = new System.Drawing.Size(332, 73);
            this.tabButton7.StaticContentControl = false;
            this.tabButton7.TabIndex = 19;
            this.tabButton7.Text = null;
            this.tabButton7.TextAlignLocked = false;
            this.tabButton7.TextColorKey = null;
            this.tabButton7.TextDatabaseKey = null;
            this.tabButton7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton7.TextMargin = 0;
            this.tabButton7.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton7.TextOpacity = 255;
            this.tabButton7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton7.TextUseParentText = false;
            this.tabButton7.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton7.Click += new System.EventHandler(this.tabButton7_Click);
            // 
            // tabButton8
            // 
            this.tabButton8.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton8.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton8.Hilighted = false;
            this.tabButton8.IdentifierForControl = null;
            this.tabButton8.Location = new System.Drawing.Point(0, 596);
            this.tabButton8.Name = "tabButton8";
            this.tabButton8.Size = new System.Drawing.Size(332, 73);
            this.tabButton8.StaticContentControl = false;
            this.tabButton8.TabIndex = 20;
            this.tabButton8.Text = null;
            this.tabButton8.TextAlignLocked = false;
            this.tabButton8.TextColorKey = null;
            this.tabButton8.TextDatabaseKey = null;
            this.tabButton8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton8.TextMargin = 0;
            this.tabButton8.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton8.TextOpacity = 255;
            this.tabButton8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton8.TextUseParentText = false;
            this.tabButton8.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton8.Click += new System.EventHandler(this.tabButton8_Click);
            // 
            // tabButton9
            // 
            this.tabButton9.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.AudioActions;
            this.tabButton9.DatabaseKey = "FormSelectPhotoGiftingGroup.CategoryTab";
            this.tabButton9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton9.Hilighted = false;
            this.tabButton9.IdentifierForControl = null;
            this.tabButton9.Location = new System.Drawing.Point(0, 669);
            this.tabButton9.Name = "tabButton9";
            this.tabButton9.Size = new System.Drawing.Size(332, 73);
            this.tabButton9.StaticContentControl = false;
            this.tabButton9.TabIndex = 21;
            this.tabButton9.Text = null;
            this.tabButton9.TextAlignLocked = false;
            this.tabButton9.TextColorKey = null;
            this.tabButton9.TextDatabaseKey = null;
            this.tabButton9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.tabButton9.TextMargin = 0;
            this.tabButton9.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tabButton9.TextOpacity = 255;
            this.tabButton9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tabButton9.TextUseParentText = false;
            this.tabButton9.Trimming = System.Drawing.StringTrimming.Word;
            this.tabButton9.Click += new System.EventHandler(this.tabButton9_Click);
            // 
            // buttonPagePrevious
            // 
            this.buttonPagePrevious.AutoClickEnabled = true;
            this.buttonPagePrevious.AutoClicksPerSecond = 10F;
            this.buttonPagePrevious.DatabaseKey = "Common.ScrollArrowUp";
            this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.buttonPagePrevious.Hilighted = false;
            this.buttonPagePrevious.IdentifierForControl = null;
            this.buttonPagePrevious.Location = new System.Drawing.Point(739, 100);
            this.buttonPagePrevious.Name = "buttonPagePrevious";
            this.buttonPagePrevious.Size = new System.Drawing.Size(76, 49);
            this.buttonPagePrevious.StaticContentControl = false;
            this.buttonPagePrevious.TabIndex = 80;
            this.buttonPagePrevious.Text = null;
            this.buttonPagePrevious.TextAlignLocked = false;
            this.buttonPagePrevious.TextColorKey = null;
            this.buttonPagePrevious.TextDatabaseKey = null;
            this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.buttonPagePrevious.TextMargin = 0;
            this.buttonPagePrevious.TextOpacity = 255;
            this.buttonPagePrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.TextUseParentText = false;
            this.buttonPagePrevious.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.Click += new System.EventHandler(this.buttonPagePrevious_Click);
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.AutoClickEnabled = true;
            this.buttonPageNext.AutoClicksPerSecond = 10F;
            this.buttonPageNext.DatabaseKey = "Common.ScrollArrowDown";
            this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.buttonPageNext.Hilighted = false;
            this.buttonPageNext.IdentifierForControl = null;
            this.buttonPageNext.Location = new System.Drawing.Point(739, 686);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.Size = new System.Drawing.Size(76, 56);
            this.buttonPageNext.StaticContentControl = false;
            this.buttonPageNext.TabIndex = 81;
            this.buttonPageNext.Text = null;
            this.buttonPageNext.TextAlignLocked = false;
            this.buttonPageNext.TextColorKey = null;
            this.buttonPageNext.TextDatabaseKey = null;
            this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionBar;
            this.buttonPageNext.TextMargin = 0;
            this.buttonPageNext.TextOpacity = 255;
            this.buttonPageNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.TextUseParentText = false;
            this.buttonPageNext.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.Click += new System.EventHandler(this.buttonPageNext_Click);
            // 
            // _trackBar
            // 
            this._trackBar.BarKey = "FormBorderComposition.PortraitTrackbar";
            this._trackBar.DrawBarToLength = true;
            this._trackBar.FireMouseEvents = false;
            this._trackBar.HideKnob = false;
            this._trackBar.KnobKey = "FormBorderComposition.VertTrackKnob";
            this._trackBar.LocalizedCoordsLanguage = "";
            this._trackBar.Location = new System.Drawing.Point(738, 150);
            this._trackBar.Maximum = 100;
            this._trackBar.Minimum = 0;
            this._trackBar.Name = "_trackBar";
            this._trackBar.OverlapsPeers = true;
            this._trackBar.PositionTextBackgroundVisible = true;
            this._trackBar.PositionTextBorderVisible = true;
            this._trackBar.Size = new System.Drawing.Size(66, 535);
            this._trackBar.TabIndex = 79;
            this._trackBar.Value = 50;
            this._trackBar.ValueModified += new System.EventHandler(this._trackBar_ValueModified);
            this._trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this._trackBar_PositionTextNeeded);
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel2.Location = new System.Drawing.Point(344, 255);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(378, 2);
            this.borderPanel2.TabIndex = 82;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(344, 419);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(378, 2);
            this.borderPanel1.TabIndex = 83;
            // 
            // borderPanel3
            // 
            this.borderPanel3.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel3.Location = new System.Drawing.Point(344, 583);
            this.borderPanel3.Name = "borderPanel3";
            this.borderPanel3.Size = new System.Drawing.Size(378, 2);
            this.borderPanel3.TabIndex = 84;
            // 
            // borderPanel4
            // 
            this.borderPanel4.DatabaseKey = "Setup.VerticalLine";
            this.borderPanel4.Location = new System.Drawing.Point(532, 94);
            this.borderPanel4.Name = "borderPanel4";
            this.borderPanel4.Size = new System.Drawing.Size(2, 653);
            this.borderPanel4.TabIndex = 85;
            // 
            // TopScreenBG
            // 
            this.TopScreenBG.DatabaseKey = "FormSelectPhotoGiftingGroup.Background";
            this.TopScreenBG.Location = new System.Drawing.Point(0, 79);
            this.TopScreenBG.Name = "TopScreenBG";
            this.TopScreenBG.Size = new System.Drawing.Size(829, 677);
            this.TopScreenBG.TabIndex = 86;
            // 
            // _tasksBox
            // 
            this._tasksBox.DatabaseKey = "Setup.6ButtonThinPlatform";
            this._tasksBox.Location = new System.Drawing.Point(820, 241);
            this._tasksBox.Name = "_tasksBox";
            this._tasksBox.Size = new System.Drawing.Size(204, 441);
            this._tasksBox.TabIndex = 87;
            // 
            // categoryDescriptionLabel
            // 
            this.categoryDescriptionLabel.DatabaseKey = "XXXxxx";
            this.categoryDescriptionLabel.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.categoryDescriptionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.categoryDescriptionLabel.ForeColor = System.Drawing.Color.Transparent;
            this.categoryDescriptionLabel.IdentifierForControl = null;
            this.categoryDescriptionLabel.Location = new System.Drawing.Point(831, 253);
            this.categoryDescriptionLabel.Name = "categoryDescriptionLabel";
            this.categoryDescriptionLabel.Size = new System.Drawing.Size(184, 400);
            this.categoryDescriptionLabel.StaticContentControl = true;
            this.categoryDescriptionLabel.TabIndex = 113;
            this.categoryDescriptionLabel.Text = "transparentLabel25";
            this.categoryDescriptionLabel.TextAlignLocked = false;
            this.categoryDescriptionLabel.TextColorKey = null;
            this.categoryDescriptionLabel.TextDatabaseKey = "XXXxxx";
            this.categoryDescriptionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.categoryDescriptionLabel.TextMargin = 0;
            this.categoryDescriptionLabel.TextOpacity = 255;
            this.categoryDescriptionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.categoryDescriptionLabel.TextUseParentText = true;
            this.categoryDescriptionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // productGroup8
            // 
            this.productGroup8.BackColor = System.Drawing.Color.White;
            this.productGroup8.GroupDescriptionKey = "XXXxxx";
            this.productGroup8.GroupImageKey = null;
            this.productGroup8.GroupNameKey = "XXXxxx";
            this.productGroup8.IdentifierForControl = "";
            this.productGroup8.LocalizedCoordsLanguage = "";
            this.productGroup8.Location = new System.Drawing.Point(538, 586);
            this.productGroup8.Name = "productGroup8";
            this.productGroup8.ProductGroupIndex = 0;
            this.productGroup8.Size = new System.Drawing.Size(180, 152);
            this.productGroup8.StaticContentControl = false;
            this.productGroup8.TabIndex = 136;
            this.productGroup8.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // productGroup7
            // 
            this.productGroup7.BackColor = System.Drawing.Color.White;
            this.productGroup7.GroupDescriptionKey = "XXXxxx";
            this.productGroup7.GroupImageKey = null;
            this.productGroup7.GroupNameKey = "XXXxxx";
            this.productGroup7.IdentifierForControl = "";
            this.productGroup7.LocalizedCoordsLanguage = "";
            this.productGroup7.Location = new System.Drawing.Point(348, 586);
            this.productGroup7.Name = "productGroup7";
            this.productGroup7.ProductGroupIndex = 0;
            this.productGroup7.Size = new System.Drawing.Size(180, 152);
            this.productGroup7.StaticContentControl = false;
            this.productGroup7.TabIndex = 135;
            this.productGroup7.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // productGroup6
            // 
            this.productGroup6.BackColor = System.Drawing.Color.White;
            this.productGroup6.GroupDescriptionKey = "XXXxxx";
            this.productGroup6.GroupImageKey = null;
            this.productGroup6.GroupNameKey = "XXXxxx";
            this.productGroup6.IdentifierForControl = "";
            this.productGroup6.LocalizedCoordsLanguage = "";
            this.productGroup6.Location = new System.Drawing.Point(538, 422);
            this.productGroup6.Name = "productGroup6";
            this.productGroup6.ProductGroupIndex = 0;
            this.productGroup6.Size = new System.Drawing.Size(180, 152);
            this.productGroup6.StaticContentControl = false;
            this.productGroup6.TabIndex = 134;
            this.productGroup6.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // productGroup5
            // 
            this.productGroup5.BackColor = System.Drawing.Color.White;
            this.productGroup5.GroupDescriptionKey = "XXXxxx";
            this.productGroup5.GroupImageKey = null;
            this.productGroup5.GroupNameKey = "XXXxxx";
            this.productGroup5.IdentifierForControl = "";
            this.productGroup5.LocalizedCoordsLanguage = "";
            this.productGroup5.Location = new System.Drawing.Point(348, 422);
            this.productGroup5.Name = "productGroup5";
            this.productGroup5.ProductGroupIndex = 0;
            this.productGroup5.Size = new System.Drawing.Size(180, 152);
            this.productGroup5.StaticContentControl = false;
            this.productGroup5.TabIndex = 133;
            this.productGroup5.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // productGroup4
            // 
            this.productGroup4.BackColor = System.Drawing.Color.White;
            this.productGroup4.GroupDescriptionKey = "XXXxxx";
            this.productGroup4.GroupImageKey = null;
            this.productGroup4.GroupNameKey = "XXXxxx";
            this.productGroup4.IdentifierForControl = "";
            this.productGroup4.LocalizedCoordsLanguage = "";
            this.productGroup4.Location = new System.Drawing.Point(538, 258);
            this.productGroup4.Name = "productGroup4";
            this.productGroup4.ProductGroupIndex = 0;
            this.productGroup4.Size = new System.Drawing.Size(180, 152);
            this.productGroup4.StaticContentControl = false;
            this.productGroup4.TabIndex = 132;
            this.productGroup4.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // productGroup3
            // 
            this.productGroup3.BackColor = System.Drawing.Color.White;
            this.productGroup3.GroupDescriptionKey = "XXXxxx";
            this.productGroup3.GroupImageKey = null;
            this.productGroup3.GroupNameKey = "XXXxxx";
            this.productGroup3.IdentifierForControl = "";
            this.productGroup3.LocalizedCoordsLanguage = "";
            this.productGroup3.Location = new System.Drawing.Point(348, 258);
            this.productGroup3.Name = "productGroup3";
            this.productGroup3.ProductGroupIndex = 0;
            this.productGroup3.Size = new System.Drawing.Size(180, 152);
            this.productGroup3.StaticContentControl = false;
            this.productGroup3.TabIndex = 131;
            this.productGroup3.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // productGroup2
            // 
            this.productGroup2.BackColor = System.Drawing.Color.White;
            this.productGroup2.GroupDescriptionKey = "XXXxxx";
            this.productGroup2.GroupImageKey = null;
            this.productGroup2.GroupNameKey = "XXXxxx";
            this.productGroup2.IdentifierForControl = "";
            this.productGroup2.LocalizedCoordsLanguage = "";
            this.productGroup2.Location = new System.Drawing.Point(538, 94);
            this.productGroup2.Name = "productGroup2";
            this.productGroup2.ProductGroupIndex = 0;
            this.productGroup2.Size = new System.Drawing.Size(180, 152);
            this.productGroup2.StaticContentControl = false;
            this.productGroup2.TabIndex = 130;
            this.productGroup2.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // productGroup1
            // 
            this.productGroup1.BackColor = System.Drawing.Color.White;
            this.productGroup1.GroupDescriptionKey = "XXXxxx";
            this.productGroup1.GroupImageKey = null;
            this.productGroup1.GroupNameKey = "XXXxxx";
            this.productGroup1.IdentifierForControl = "";
            this.productGroup1.LocalizedCoordsLanguage = "";
            this.productGroup1.Location = new System.Drawing.Point(348, 94);
            this.productGroup1.Name = "productGroup1";
            this.productGroup1.ProductGroupIndex = 0;
            this.productGroup1.Size = new System.Drawing.Size(180, 152);
            this.productGroup1.StaticContentControl = false;
            this.productGroup1.TabIndex = 129;
            this.productGroup1.ProductGroupClicked += new System.EventHandler(this.productGroup_Click);
            // 
            // FormSelectPhotoGiftGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.buttonPageNext);
            this.Controls.Add(this.productGroup8);
            this.Controls.Add(this.productGroup7);
            this.Controls.Add(this.productGroup6);
            this.Controls.Add(this.productGroup5);
            this.Controls.Add(this.productGroup4);
            this.Controls.Add(this.productGroup3);
            this.Controls.Add(this.productGroup2);
            this.Controls.Add(this.categoryDescriptionLabel);
            this.Controls.Add(this.productGroup1);
            this.Controls.Add(this._tasksBox);
            this.Controls.Add(this.tabButton9);
            this.Controls.Add(this.buttonPagePrevious);
            this.Controls.Add(this._trackBar);
            this.Controls.Add(this.borderPanel2);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.borderPanel4);
            this.Controls.Add(this.borderPanel3);
            this.Controls.Add(this.tabButton8);
            this.Controls.Add(this.tabButton7);
            this.Controls.Add(this.tabButton6);
            this.Controls.Add(this.tabButton5);
            this.Controls.Add(this.tabButton4);
            this.Controls.Add(this.tabButton3);
            this.Controls.Add(this.tabButton2);
            this.Controls.Add(this.tabButton1);
            this.Controls.Add(this.TopScreenBG);
            this.Name = "FormSelectPhotoGiftGroup";
            this.Text = "FormSelectPhotoGiftGroup";
            this.Controls.SetChildIndex(this.TopScreenBG, 0);
            this.Controls.SetChildIndex(this.tabButton1, 0);
            this.Controls.SetChildIndex(this.tabButton2, 0);
            this.Controls.SetChildIndex(this.tabButton3, 0);
            this.Controls.SetChildIndex(this.tabButton4, 0);
            this.Controls.SetChildIndex(this.tabButton5, 0);
            this.Controls.SetChildIndex(this.tabButton6, 0);
            this.Controls.SetChildIndex(this.tabButton7, 0);
            this.Controls.SetChildIndex(this.tabButton8, 0);
            this.Controls.SetChildIndex(this.borderPanel3, 0);
            this.Controls.SetChildIndex(this.borderPanel4, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this._trackBar, 0);
            this.Controls.SetChildIndex(this.buttonPagePrevious, 0);
            this.Controls.SetChildIndex(this.tabButton9, 0);
            this.Controls.SetChildIndex(this._tasksBox, 0);
            this.Controls.SetChildIndex(this.productGroup1, 0);
            this.Controls.SetChildIndex(this.categoryDescriptionLabel, 0);
            this.Controls.SetChildIndex(this.productGroup2, 0);
            this.Controls.SetChildIndex(this.productGroup3, 0);
            this.Controls.SetChildIndex(this.productGroup4, 0);
            this.Controls.SetChildIndex(this.productGroup5, 0);
            this.Controls.SetChildIndex(this.productGroup6, 0);
            this.Controls.SetChildIndex(this.productGroup7, 0);
            this.Controls.SetChildIndex(this.productGroup8, 0);
            this.Controls.SetChildIndex(this.buttonPageNext, 0);
            this.ResumeLayout(false);

        }
        #endregion generated code
        #endregion VS GENERATED

        #region IKioskQueueManagerButtonSettings Members
        /// <summary>
        /// The queue manager button stays hidden on this screen, idle or not.
        /// </summary>
        bool IKioskQueueManagerButtonSettings.QueueManagerButtonVisible
        {
            get { return false; }
        }

        bool IKioskQueueManagerButtonSettings.QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Each tab handler zeroes the page first so a new category opens on its first page.
        /// </summary>
        private void tabButton1_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(0);
        }

        private void tabButton2_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(1);
        }

        private void tabButton3_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(2);
        }

        private void tabButton4_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(3);
        }

        private void tabButton5_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(4);
        }

        private void tabButton6_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(5);
        }

        private void tabButton7_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(6);
        }

        private void tabButton8_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(7);
        }

        private void tabButton9_Click(object sender, EventArgs e)
        {
            _activeProductGroupPageIndex = 0;
            ChangeCategory(8);
        }

        /// <summary>
        /// Maps the clicked tile's slot to the name on the current page and passes it to the
        /// controller with the active category.
        /// </summary>
        private void productGroup_Click(object sender, EventArgs e)
        {
            MyController.SetSelectMember(_activeTabIndex, _currentGroupList[((ProductGroup)sender).ProductGroupIndex]);
        }

        /// <summary>
        /// Builds the range label from the track bar's current value rather than the position
        /// argument. With 8 tiles per page and 20 groups in 3 pages, page 1 gives items 9 to 16.
        /// The last page counts its real entries, so 4 names give 17 to 20.
        /// </summary>
        private string _trackBar_PositionTextNeeded(object sender, int position)
        {
            int pageIndex = _trackBar.Value;
            int maxPageIndex = MyController.GetNumberOfPagesInCategory(_activeTabIndex, _productGroups.Length) - 1;
            int firstItemIndex = pageIndex * _productGroups.Length + 1;
            int lastItemIndex;
            if (pageIndex < maxPageIndex)
            {
                lastItemIndex = firstItemIndex + _productGroups.Length - 1;
            }
            else
            {
                lastItemIndex = firstItemIndex + MyController.GetProductGroups(_activeTabIndex, maxPageIndex, _productGroups.Length).Count - 1;
            }

            // A range holding one item shows just that number instead of the formatted range.
            if (lastItemIndex == firstItemIndex)
            {
                return lastItemIndex.ToString();
            }
            else
            {
                // The localized format string takes the first and last item numbers as its two
                // arguments.
                string format = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
                return string.Format(format, firstItemIndex.ToString(), lastItemIndex.ToString());
            }

        }

        /// <summary>
        /// Dragging the track bar loads the page it now points at.
        /// </summary>
        private void _trackBar_ValueModified(object sender, EventArgs e)
        {
            ChangePage(_trackBar.Value);
        }

        /// <summary>
        /// Steps back one page. It cannot go below 0 because ChangePage disables this button on the
        /// first page.
        /// </summary>
        private void buttonPagePrevious_Click(object sender, EventArgs e)
        {
            ChangePage(_activeProductGroupPageIndex - 1);
        }

        /// <summary>
        /// Steps forward one page. It stops at the last page because ChangePage disables this
        /// button there.
        /// </summary>
        private void buttonPageNext_Click(object sender, EventArgs e)
        {
            ChangePage(_activeProductGroupPageIndex + 1);
        }
    }
}
