/*
 * Lists the products of each configured category as toggle buttons in a scroll box, three per row,
 * so an admin can mark each product as pending enabled or disabled. KioskViewActivated tells the
 * controller first, then applies an optional title key, then reads the comma-separated
 * "Categories" navigator attribute, shows the first category and builds its rows. Each toggle
 * writes a pending flag in ProductSetupHelper and recounts the selection, and Save is enabled only
 * while the helper reports pending changes. Save commits those changes, or acts as Cancel when
 * nothing changed, and Cancel rejects them. The up and down arrows move through the categories and
 * rebuild the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using Velneto.DPS.Admin;

using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    /// <summary>
    /// Setup form for enabling and disabling print products per category.
    /// </summary>
    public class FormPrintProductsSetup : FormSetupBase, IKioskViewTransition
    {
        // This interface is specific to the ISetupForm interface.  Other implementations will likely need and require other interfaces for Controller<->View binding(s).
        // Even though many other controllers may implement the same interface signature, the ISetupForm interface is specific to ISetupController implementations only
        // and others should have their own signatures.
        public interface IController
        {
            /// <summary>
            /// KioskViewActivated calls this before the title and product rows are set up; the
            /// button handlers call SaveBtnClicked and CancelBtnClicked.
            /// </summary>
            void EnteringForm();
            ViewChange ShouldShowForm();
            void SaveBtnClicked();
            void CancelBtnClicked();
        }

        /// <summary>
        /// The as-cast yields null when the base Controller does not implement IController, and any
        /// call made through it would then throw NullReferenceException.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }
        private IMediaSupport _mm = MediaSupport.Instance;

        /////////////////MAX NUMBER OF CONTROLS PER LINE BLOCK
        private const int MAX_CONTROLS_PER_LINE = 3;
        /////////////////MAX NUMBER OF CONTROLS PER LINE BLOCK
		
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        private TransparentLabel lblProductTypeHeading;
        private ImageButton btnProductTypeDown;
        private ImageButton btnProductTypeUp;
        private TransparentLabel lblProductTypeValue;
        private ImageBox imgProductTypeField;
        private TransparentLabel lblNumberSelectedValue;
        private ImageBox imgNumberSelectedField;
        private TransparentLabel lblNumberSelectedHeading;
        private TransparentLabel lblSizesHeading;
        private ImageBox imgSizesBox;
        private BorderPanel borderPanel1;
        private SmoothScrollBox smoothScrollBox1;

        /// <summary>
        /// Set only through SettingChanged, together with the Save button state; btnSave_Click
        /// reads it to choose between commit and cancel.
        /// </summary>
        private bool m_haveChanges;
        /// <summary>
        /// Category ids in the order the attribute lists them; lblProductTypeValue.Tag holds the
        /// current one, and its index drives scrolling and the arrow states.
        /// </summary>
        private List<string> _catList;
        /// <summary>
        /// Product ids of the current category; LoadProducts builds rows from it and
        /// updateNumberSelected counts over it, so it is replaced before each LoadProducts.
        /// </summary>
        private List<string> _prodList;

        private ViewSettings _viewSettings;
        /// <summary>
        /// True once any category entry equals "OrderEntryPrintSize"; it then switches every read
        /// and write to the pending display-enabled flag for every category shown. Nothing in this
        /// form sets it back to false.
        /// </summary>
        private bool _bOrderEntryPrintSize;

        /// <summary>
        /// Constructor for FormPrintProductsSetup, sets up the UI components.
        /// </summary>
        public FormPrintProductsSetup(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormPrintProductsSetup");
            _viewSettings = viewSettings;
        }
        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProductTypeHeading = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnProductTypeDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnProductTypeUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblProductTypeValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgProductTypeField = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblNumberSelectedValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgNumberSelectedField = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblNumberSelectedHeading = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblSizesHeading = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgSizesBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "Setup.PrintProductsSetup.lblTitle";
            this.lblTitle.TextDatabaseKey = "Setup.PrintProductsSetup.lblTitle";
            // 
            // lblProductTypeHeading
            // 
            this.lblProductTypeHeading.DatabaseKey = "Setup.PrintProductsSetup.lblProductType";
            this.lblProductTypeHeading.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductTypeHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LineItem;
            this.lblProductTypeHeading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblProductTypeHeading.IdentifierForControl = null;
            this.lblProductTypeHeading.Location = new System.Drawing.Point(49, 84);
            this.lblProductTypeHeading.Name = "lblProductTypeHeading";
            this.lblProductTypeHeading.Size = new System.Drawing.Size(318, 24);
            this.lblProductTypeHeading.StaticContentControl = true;
            this.lblProductTypeHeading.TabIndex = 221;
            this.lblProductTypeHeading.Text = "lblOrderRetentionUnits";
            this.lblProductTypeHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProductTypeHeading.TextAlignLocked = false;
            this.lblProductTypeHeading.TextColorKey = null;
            this.lblProductTypeHeading.TextDatabaseKey = "Setup.PrintProductsSetup.lblProductType";
            this.lblProductTypeHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LineItem;
            this.lblProductTypeHeading.TextMargin = 0;
            this.lblProductTypeHeading.TextOpacity = 255;
            this.lblProductTypeHeading.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProductTypeHeading.TextUseParentText = true;
            this.lblProductTypeHeading.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnProductTypeDown
            // 
            this.btnProductTypeDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnProductTypeDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductTypeDown.Hilighted = false;
            this.btnProductTypeDown.IdentifierForControl = null;
            this.btnProductTypeDown.Location = new System.Drawing.Point(401, 121);
            this.btnProductTypeDown.Name = "btnProductTypeDown";
            this.btnProductTypeDown.Size = new System.Drawing.Size(51, 37);
            this.btnProductTypeDown.StaticContentControl = true;
            this.btnProductTypeDown.TabIndex = 222;
            this.btnProductTypeDown.Text = null;
            this.btnProductTypeDown.TextAlignLocked = false;
            this.btnProductTypeDown.TextColorKey = null;
            this.btnProductTypeDown.TextDatabaseKey = null;
            this.btnProductTypeDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductTypeDown.TextMargin = 0;
            this.btnProductTypeDown.TextOpacity = 255;
            this.btnProductTypeDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductTypeDown.TextUseParentText = false;
            this.btnProductTypeDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductTypeDown.Click += new System.EventHandler(this.btnProductTypeDown_Click_1);
            // 
            // btnProductTypeUp
            // 
            this.btnProductTypeUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnProductTypeUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductTypeUp.Hilighted = false;
            this.btnProductTypeUp.IdentifierForControl = null;
            this.btnProductTypeUp.Location = new System.Drawing.Point(401, 86);
            this.btnProductTypeUp.Name = "btnProductTypeUp";
            this.btnProductTypeUp.Size = new System.Drawing.Size(51, 37);
            this.btnProductTypeUp.StaticContentControl = true;
            this.btnProductTypeUp.TabIndex = 223;
            this.btnProductTypeUp.Text = null;
            this.btnProductTypeUp.TextAlignLocked = false;
            this.btnProductTypeUp.TextColorKey = null;
            this.btnProductTypeUp.TextDatabaseKey = null;
            this.btnProductTypeUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductTypeUp.TextMargin = 0;
            this.btnProductTypeUp.TextOpacity = 255;
            this.btnProductTypeUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductTypeUp.TextUseParentText = false;
            this.btnProductTypeUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductTypeUp.Click += new System.EventHandler(this.btnProductTypeUp_Click_1);
            // 
            // lblProductTypeValue
            // 
            this.lblProductTypeValue.BackColor = System.Drawing.Color.Black;
            this.lblProductTypeValue.DatabaseKey = null;
            this.lblProductTypeValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductTypeValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductTypeValue.ForeColor = System.Drawing.Color.White;
            this.lblProductTypeValue.IdentifierForControl = null;
            this.lblProductTypeValue.Location = new System.Drawing.Point(51, 116);
            this.lblProductTypeValue.Name = "lblProductTypeValue";
            this.lblProductTypeValue.Size = new System.Drawing.Size(335, 20);
            this.lblProductTypeValue.StaticContentControl = true;
            this.lblProductTypeValue.TabIndex = 219;
            this.lblProductTypeValue.Text = "label";
            this.lblProductTypeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProductTypeValue.TextAlignLocked = false;
            this.lblProductTypeValue.TextColorKey = "Text.White";
            this.lblProductTypeValue.TextDatabaseKey = null;
            this.lblProductTypeValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductTypeValue.TextMargin = 0;
            this.lblProductTypeValue.TextOpacity = 255;
            this.lblProductTypeValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProductTypeValue.TextUseParentText = true;
            this.lblProductTypeValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgProductTypeField
            // 
            this.imgProductTypeField.DatabaseKey = "CommonAdminForm.PwdFieldBig";
            this.imgProductTypeField.Location = new System.Drawing.Point(45, 111);
            this.imgProductTypeField.Name = "imgProductTypeField";
            this.imgProductTypeField.Size = new System.Drawing.Size(350, 29);
            this.imgProductTypeField.TabIndex = 220;
            this.imgProductTypeField.TabStop = false;
            // 
            // lblNumberSelectedValue
            // 
            this.lblNumberSelectedValue.BackColor = System.Drawing.Color.Black;
            this.lblNumberSelectedValue.DatabaseKey = null;
            this.lblNumberSelectedValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumberSelectedValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblNumberSelectedValue.ForeColor = System.Drawing.Color.White;
            this.lblNumberSelectedValue.IdentifierForControl = null;
            this.lblNumberSelectedValue.Location = new System.Drawing.Point(529, 100);
            this.lblNumberSelectedValue.Name = "lblNumberSelectedValue";
            this.lblNumberSelectedValue.Size = new System.Drawing.Size(61, 19);
            this.lblNumberSelectedValue.StaticContentControl = true;
            this.lblNumberSelectedValue.TabIndex = 224;
            this.lblNumberSelectedValue.Text = "label";
            this.lblNumberSelectedValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNumberSelectedValue.TextAlignLocked = false;
            this.lblNumberSelectedValue.TextColorKey = "Text.White";
            this.lblNumberSelectedValue.TextDatabaseKey = null;
            this.lblNumberSelectedValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblNumberSelectedValue.TextMargin = 0;
            this.lblNumberSelectedValue.TextOpacity = 255;
            this.lblNumberSelectedValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblNumberSelectedValue.TextUseParentText = true;
            this.lblNumberSelectedValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgNumberSelectedField
            // 
            this.imgNumberSelectedField.DatabaseKey = "FormOrderSetup.AreaCodeField";
            this.imgNumberSelectedField.Location = new System.Drawing.Point(524, 95);
            this.imgNumberSelectedField.Name = "imgNumberSelectedField";
            this.imgNumberSelectedField.Size = new System.Drawing.Size(72, 29);
            this.imgNumberSelectedField.TabIndex = 225;
            this.imgNumberSelectedField.TabStop = false;
            // 
            // lblNumberSelectedHeading
            // 
            this.lblNumberSelectedHeading.AllowDrop = true;
            this.lblNumberSelectedHeading.DatabaseKey = "Setup.PrintProductsSetup.lblNumSelected";
            this.lblNumberSelectedHeading.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumberSelectedHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LineItem;
            this.lblNumberSelectedHeading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblNumberSelectedHeading.IdentifierForControl = null;
            this.lblNumberSelectedHeading.Location = new System.Drawing.Point(475, 127);
            this.lblNumberSelectedHeading.Name = "lblNumberSelectedHeading";
            this.lblNumberSelectedHeading.Size = new System.Drawing.Size(170, 58);
            this.lblNumberSelectedHeading.StaticContentControl = true;
            this.lblNumberSelectedHeading.TabIndex = 226;
            this.lblNumberSelectedHeading.Text = "lblOrderRetentionUnits";
            this.lblNumberSelectedHeading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblNumberSelectedHeading.TextAlignLocked = false;
            this.lblNumberSelectedHeading.TextColorKey = null;
            this.lblNumberSelectedHeading.TextDatabaseKey = "Setup.PrintProductsSetup.lblNumSelected";
            this.lblNumberSelectedHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LineItem;
            this.lblNumberSelectedHeading.TextMargin = 0;
            this.lblNumberSelectedHeading.TextOpacity = 255;
            this.lblNumberSelectedHeading.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblNumberSelectedHeading.TextUseParentText = true;
            this.lblNumberSelectedHeading.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblSizesHeading
            // 
            this.lblSizesHeading.DatabaseKey = "Setup.PrintProductsSetup.lblSizes";
            this.lblSizesHeading.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSizesHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LineItem;
            this.lblSizesHeading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblSizesHeading.IdentifierForControl = null;
            this.lblSizesHeading.Location = new System.Drawing.Point(49, 159);
            this.lblSizesHeading.Name = "lblSizesHeading";
            this.lblSizesHeading.Size = new System.Drawing.Size(346, 24);
            this.lblSizesHeading.StaticContentControl = true;
            this.lblSizesHeading.TabIndex = 229;
            this.lblSizesHeading.Text = "lblOrderRetentionUnits";
            this.lblSizesHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSizesHeading.TextAlignLocked = false;
            this.lblSizesHeading.TextColorKey = null;
            this.lblSizesHeading.TextDatabaseKey = "Setup.PrintProductsSetup.lblSizes";
            this.lblSizesHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LineItem;
            this.lblSizesHeading.TextMargin = 0;
            this.lblSizesHeading.TextOpacity = 255;
            this.lblSizesHeading.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSizesHeading.TextUseParentText = true;
            this.lblSizesHeading.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgSizesBox
            // 
            this.imgSizesBox.DatabaseKey = "FormPrintProductsSetup.ProductSizesBox";
            this.imgSizesBox.Location = new System.Drawing.Point(19, 70);
            this.imgSizesBox.Name = "imgSizesBox";
            this.imgSizesBox.Size = new System.Drawing.Size(653, 673);
            this.imgSizesBox.TabIndex = 282;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormPreview.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(25, 186);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(640, 2);
            this.borderPanel1.TabIndex = 285;
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.BackgroundImageKey = "FormStartupServices.StartupPlatform";
            this.smoothScrollBox1.DownButtonImageKey = "CommonForm.btnScrollDown";
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.LeftMargin = 10;
            this.smoothScrollBox1.Location = new System.Drawing.Point(20, 194);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this.smoothScrollBox1.ScrollingAmount = 1;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBox1.ScrollingSpeed = 0;
            this.smoothScrollBox1.ScrollingSteps = 2;
            this.smoothScrollBox1.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(649, 548);
            this.smoothScrollBox1.TabIndex = 286;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.UpButtonImageKey = "CommonForm.btnScrollUp";
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 47;
            this.smoothScrollBox1.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // FormPrintProductsSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.lblNumberSelectedHeading);
            this.Controls.Add(this.lblSizesHeading);
            this.Controls.Add(this.lblNumberSelectedValue);
            this.Controls.Add(this.imgNumberSelectedField);
            this.Controls.Add(this.lblProductTypeHeading);
            this.Controls.Add(this.btnProductTypeDown);
            this.Controls.Add(this.btnProductTypeUp);
            this.Controls.Add(this.lblProductTypeValue);
            this.Controls.Add(this.imgProductTypeField);
            this.Controls.Add(this.imgSizesBox);
            this.Name = "FormPrintProductsSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormPrintProductsSetup";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imgSizesBox, 0);
            this.Controls.SetChildIndex(this.imgProductTypeField, 0);
            this.Controls.SetChildIndex(this.lblProductTypeValue, 0);
            this.Controls.SetChildIndex(this.btnProductTypeUp, 0);
            this.Controls.SetChildIndex(this.btnProductTypeDown, 0);
            this.Controls.SetChildIndex(this.lblProductTypeHeading, 0);
            this.Controls.SetChildIndex(this.imgNumberSelectedField, 0);
            this.Controls.SetChildIndex(this.lblNumberSelectedValue, 0);
            this.Controls.SetChildIndex(this.lblSizesHeading, 0);
            this.Controls.SetChildIndex(this.lblNumberSelectedHeading, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskFormTransition Members

        // Do any form specific setup here.
        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            // When the navigator gives a non-empty TitleTextKey it replaces the designer key for
            // the title; otherwise "Setup.PrintProductsSetup.lblTitle" stays.
            string titleTextKey = _viewSettings.Navigator.GetAttribute("TitleTextKey", "");
            if (!String.IsNullOrEmpty(titleTextKey))
            {
                this.lblTitle.TextDatabaseKey = titleTextKey;
            }

            // Rows are rebuilt on each activation, so the checkboxes reflect the helper's current
            // pending state.
            RefreshView();


            // Save starts disabled after each activation; only a toggle that leaves the helper
            // with pending changes enables it.
            SettingChanged(false);
        }
        #endregion

        #region Save and Cancel
        /// <summary>
        /// Override save button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // With no changes, Save goes down the controller's cancel path, so SaveBtnClicked only
            // runs after a commit.
            if (m_haveChanges == false)
            {
                MyController.CancelBtnClicked();
            }
            else
            {
                // The commit happens before the controller is told, so the controller's save step
                // follows committed state.
                ProductSetupHelper.Instance.CommitPendingChanges();
                MyController.SaveBtnClicked();
            }
        }

        /// <summary>
        /// Override cancel button 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Pending edits are discarded before the controller leaves the form.
            ProductSetupHelper.Instance.RejectPendingChanges();
            MyController.CancelBtnClicked();
        }

        private void SettingChanged(bool changed)
        {
            btnSave.Enabled = changed;
            m_haveChanges = changed;
        }

        private void RefreshView()
        {

            // Failures while building rows are logged and not rethrown, so the form stays up with
            // whatever rows were added.
            try
            {
                CreateProductControls();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while updating the form. {0}", ex.ToString());
            }
        }

        /////////////////PRODUCT CONTROLS//////////////////
        private void CreateProductControls()
        {
            string categories = _viewSettings.Navigator.GetAttribute("Categories", "");
            // For example "A,B" gives ["A","B"]; an empty attribute gives a list with one empty
            // entry, not an empty list, so _catList[0] still exists.
            string[] cats = categories.Split(',');
            _catList = cats.ToList();
            // The loop stops at the first match, and the flag then applies to the whole list, not
            // only to that category.
            foreach (String cat in _catList)
            {
                if (cat == "OrderEntryPrintSize")
                {
                    _bOrderEntryPrintSize = true;
                    break;
                }
            }
            // The Tag holds the raw category id and TextDatabaseKey its display key; scrolling and
            // button state find the position by the Tag.
            lblProductTypeValue.TextDatabaseKey = ProductSetupHelper.Instance.GetCategoryTextTag(_catList[0]);
            lblProductTypeValue.Tag = _catList[0];

            updateCategoryScrollButtonState();
            _prodList = ProductSetupHelper.Instance.GetProductsByCategory(_catList[0]);
            LoadProducts();
        }

        private void LoadProducts()
        {

            // Rows of the previous category are cleared before the new ones are added.
            smoothScrollBox1.ResetControlList();
            smoothScrollBox1.ImageKeyDivider = null;

            int line = 0; int all = 0;
            ArrayList controls = new ArrayList();
            foreach (string productID in _prodList)
            {
                all++;
                // For 7 products, counts 3 and 6 flush rows 0 and 1, and the 7th stays in controls
                // until the flush after the loop adds it as row 2. A full row is a spacer plus
                // three toggle and label pairs, which makes 7 controls.
                if (all % MAX_CONTROLS_PER_LINE == 0)
                {
                    AddNewProduct(productID, controls);
                    smoothScrollBox1.AddControls(controls, line++);
                    controls = new ArrayList();
                }
                else
                {
                    AddNewProduct(productID, controls);
                }
            }
            // Adds the partial last row.
            if (controls.Count > 0)
            {
                smoothScrollBox1.AddControls(controls, line++);
            }
            // The count is refreshed whenever the rows are rebuilt, so it always matches the
            // category shown.
            updateNumberSelected();
        }

        private void AddNewProduct(string productID, ArrayList controls)
        {
            // The list is empty only for the first product of a row, because LoadProducts starts a
            // fresh list after each flush.
            if (controls.Count == 0)
            {
                // place a spacer at the beginning of the line.
                TransparentLabel sp = new TransparentLabel();
                sp.Size = new System.Drawing.Size(20, 24);
                // Controls are named with a prefix ("lblSpacer.", "itb.", "lbl.") plus the product
                // id; itb_Click recovers the id from the text after the first dot.
                sp.Tag = "lblSpacer." + productID;
                sp.Name = "lblSpacer." + productID;
                sp.Text = "";
                controls.Add(sp);
            }

            ImageToggleButton itb = new ImageToggleButton();
            // A product that may not be disabled gets the checked-disabled image, and Enabled
            // false below, so it cannot be toggled.
            itb.DatabaseKey = ProductSetupHelper.Instance.MayProductBeDisabled(productID) ? "CommonAdminForm.Checkbox" : "CommonAdminForm.CheckboxCheckedDisabled";
            itb.Tag = "itb." + productID;
            itb.Name = "itb." + productID;
            itb.Size = new System.Drawing.Size(43, 43);
            itb.Click += new System.EventHandler(this.itb_Click);
            // Checked comes from the pending state, not the committed state, so moving between
            // categories keeps unsaved edits visible.
            itb.Checked = _bOrderEntryPrintSize ?  
                 ProductSetupHelper.Instance.IsProductPendingDisplayEnabled(productID) : 
                 ProductSetupHelper.Instance.IsProductPendingEnabled(productID);
            itb.Enabled = ProductSetupHelper.Instance.MayProductBeDisabled(productID);
            controls.Add(itb);

            String textDBKey = MediaSupport.Instance.GetMetricOrEnglishKey(productID);
            TransparentLabel lbl = new TransparentLabel();
            lbl.Size = new System.Drawing.Size(130, 41);
            lbl.FontCategory = TextCategory.WizardPageText;
            lbl.ForeColor = System.Drawing.Color.White;
            lbl.TextColorKey = "Text.White";
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            lbl.DatabaseKey = textDBKey;
            lbl.Tag = "lbl." + productID;
            lbl.Name = "lbl." + productID;

            controls.Add(lbl);
        }
        /////////////////PRODUCT CONTROLS//////////////////		

        private void btnProductTypeUp_Click_1(object sender, EventArgs e)
        {
            scrollCategotyList(false);
        }

        private void btnProductTypeDown_Click_1(object sender, EventArgs e)
        {
            scrollCategotyList(true);
        }

        private void itb_Click(object sender, System.EventArgs e)
        {
            ImageToggleButton itb = sender as ImageToggleButton;
            // Only the first dot is removed, so an id that contains dots stays whole: "itb.A4.x"
            // gives "A4.x".
            string productID = itb.Name.Substring(itb.Name.IndexOf(".") + 1);
            // Writes the button's current Checked value to the same pending flag AddNewProduct
            // reads.
            if (_bOrderEntryPrintSize)
            {
                ProductSetupHelper.Instance.SetProductPendingDisplayEnabled(productID, itb.Checked);
            }
            else
            {
                ProductSetupHelper.Instance.SetProductPendingEnabled(productID, itb.Checked);
            }
            updateNumberSelected();
            // Uses the helper's AnyPendingChanges rather than true, so Save follows the helper's
            // view of pending changes, not merely whether a click happened.
            SettingChanged(ProductSetupHelper.Instance.AnyPendingChanges());
        }

        private void scrollCategotyList(bool scrollDown)
        {
            string firstItem = lblProductTypeValue.Tag as string;
            // Moves the index with wraparound: with 3 categories, down from index 2 goes to 0 and
            // up from 0 goes to 2.
            int Indx = _catList.IndexOf(firstItem);
            if (scrollDown)
            {
                Indx = (Indx == (_catList.Count - 1)) ? 0 : Indx + 1;
            }
            else
            {
                Indx = (Indx == 0) ? _catList.Count - 1 : Indx - 1;
            }

            lblProductTypeValue.Tag = _catList[Indx];
            lblProductTypeValue.TextDatabaseKey = ProductSetupHelper.Instance.GetCategoryTextTag(_catList[Indx]);
            updateCategoryScrollButtonState();
            // The product list is replaced before LoadProducts, because LoadProducts and
            // updateNumberSelected both read _prodList.
            _prodList = ProductSetupHelper.Instance.GetProductsByCategory(_catList[Indx]);
            LoadProducts();
        }

        private void updateNumberSelected()
        {
            int count = 0;
            foreach (string productID in _prodList)
            {
                if (_bOrderEntryPrintSize)
                {
                    if (ProductSetupHelper.Instance.IsProductPendingDisplayEnabled(productID))
                    {
                        count++;
                    }
                }
                else
                {
                    if (ProductSetupHelper.Instance.IsProductPendingEnabled(productID))
                    {
                        count++;
                    }
                }
            }
            // Counts only the products of the current category whose pending flag of the active
            // kind is set.
            lblNumberSelectedValue.Text = "" + count;
        }

        private void updateCategoryScrollButtonState()
        {
            // With fewer than two categories both arrows are disabled; the checks below would
            // otherwise leave one enabled.
            if (_catList.Count < 2)
            {
                this.btnProductTypeDown.Enabled = this.btnProductTypeUp.Enabled = false;
                return;
            }

            int Indx = _catList.IndexOf(lblProductTypeValue.Tag as string);
            // At the last category only Up stays enabled, at the first only Down, and in between
            // both are enabled.
            if (Indx == _catList.Count - 1)
            {
                this.btnProductTypeDown.Enabled = false;
                this.btnProductTypeUp.Enabled = true;
            }
            else if (Indx == 0)
            {
                this.btnProductTypeDown.Enabled = true;
                this.btnProductTypeUp.Enabled = false;
            }
            else
            {
                this.btnProductTypeDown.Enabled = this.btnProductTypeUp.Enabled = true;
            }
        }
        #endregion
    }
}
