/*
 * A kiosk admin screen where the operator picks one passport-category product from a scrollable
 * radio-style list and steps a head percentage up or down within limits supplied by the
 * controller. On activation it lets the controller prepare, loads the current values into the text
 * field and the list, and clears the change flag so Save starts disabled. Each step-button press
 * or product pick sets m_haveChanges and enables Save. Save writes the head percent and the
 * checked product back through the controller only when there are changes; otherwise it behaves
 * like Cancel. The controller is reached by casting the base class's Controller property to the
 * nested IController interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using System.Drawing;


namespace Velneto.DPS.Admin.PrintProductsSetup
{
    public class FormIDPhotoCustomPassportSetup : FormSetupBase, IKioskViewTransition
    {
        #region Data Members
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;
        private SmoothScrollBox _SizesList_SmoothScrollBox;
        private TransparentLabel _SizesList_Label;
        private TextField _headPercent_TextField;
        private ImageButton _headPercent_Decrease_Button;
        private ImageButton _headPercent_Increase_Button;
        private TransparentLabel _headPercent_Label;
        private BorderPanel _headPercentPanel_BorderPanel;
        private TransparentLabel transparentLabel1;       
        /// <summary>
        /// Set only by SettingChanged and cleared on each activation; it gates both the Save
        /// button's behaviour and Savechanges.
        /// </summary>
        private bool m_haveChanges;
        #endregion

        #region Constructor, Destructor, Controller
        /// <summary>
        /// Contract the form needs from its controller: the product list, the stored selection and
        /// head percent, and the inclusive bounds the step buttons stop at.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm();
            void SaveBtnClicked();
            void CancelBtnClicked();
            List<string> GetIDPhotoProductList();
            string CustomProduct { get; set; }
            int CustomHeadPercentValue { get; set; }
            int CustomHeadPercentMax { get; }
            int CustomHeadPercentMin { get; }
        }

        /// <summary>
        /// Uses an as-cast, so a controller that does not implement IController yields null, and
        /// any member call through it then throws NullReferenceException.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }
       
        public FormIDPhotoCustomPassportSetup(ViewSettings viewSettings)
            : base(viewSettings)
		{
            // Required for Windows Form Designer support
			InitializeComponent();

            lblTitle.DatabaseKey = "IDPhotoCustomSetup.Title";
            _logger = new LoggingHelper("FormIDPhotoCustomPassportSetup");
		}
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._SizesList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this._SizesList_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._headPercent_TextField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._headPercent_Decrease_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._headPercent_Increase_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._headPercent_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._headPercentPanel_BorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "IDPhotoCustomSetup.Title";
            this.lblTitle.TextDatabaseKey = "IDPhotoCustomSetup.Title";
            // 
            // _SizesList_SmoothScrollBox
            // 
            this._SizesList_SmoothScrollBox.AllowDeselection = true;
            this._SizesList_SmoothScrollBox.AllowSlideScrolling = false;
            this._SizesList_SmoothScrollBox.BackgroundImageKey = "FormOrderEntry.orderSummaryScrollbox";
            this._SizesList_SmoothScrollBox.BorderSize = 1;
            this._SizesList_SmoothScrollBox.CausesValidation = false;
            this._SizesList_SmoothScrollBox.DownButtonImageKey = "CommonForm.btnScrollDown";
            this._SizesList_SmoothScrollBox.EnhanceSlideScrollingControl = 100;
            this._SizesList_SmoothScrollBox.HideScrollBar = false;
            this._SizesList_SmoothScrollBox.HorizontalBuffer = 10;
            this._SizesList_SmoothScrollBox.LeftMargin = 0;
            this._SizesList_SmoothScrollBox.Location = new System.Drawing.Point(38, 166);
            this._SizesList_SmoothScrollBox.Name = "_SizesList_SmoothScrollBox";
            this._SizesList_SmoothScrollBox.PauseUpdating = false;
            this._SizesList_SmoothScrollBox.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this._SizesList_SmoothScrollBox.ScrollingAmount = 1;
            this._SizesList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this._SizesList_SmoothScrollBox.ScrollingSpeed = 10;
            this._SizesList_SmoothScrollBox.ScrollingSteps = 10;
            this._SizesList_SmoothScrollBox.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this._SizesList_SmoothScrollBox.SelectedRow = -1;
            this._SizesList_SmoothScrollBox.ShowSelectedRow = false;
            this._SizesList_SmoothScrollBox.Size = new System.Drawing.Size(407, 381);
            this._SizesList_SmoothScrollBox.TabIndex = 293;
            this._SizesList_SmoothScrollBox.TopMargin = 0;
            this._SizesList_SmoothScrollBox.UpButtonImageKey = "CommonForm.btnScrollUp";
            this._SizesList_SmoothScrollBox.UseVerticalDivider = true;
            this._SizesList_SmoothScrollBox.VerticalBuffer = 10;
            this._SizesList_SmoothScrollBox.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // _SizesList_Label
            // 
            this._SizesList_Label.DatabaseKey = "IDPhotoSetup.SizeList";
            this._SizesList_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._SizesList_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle;
            this._SizesList_Label.ForeColor = System.Drawing.Color.White;
            this._SizesList_Label.IdentifierForControl = null;
            this._SizesList_Label.Location = new System.Drawing.Point(41, 127);
            this._SizesList_Label.Name = "_SizesList_Label";
            this._SizesList_Label.Size = new System.Drawing.Size(345, 36);
            this._SizesList_Label.StaticContentControl = true;
            this._SizesList_Label.TabIndex = 294;
            this._SizesList_Label.Text = "transparentLabel2";
            this._SizesList_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._SizesList_Label.TextAlignLocked = false;
            this._SizesList_Label.TextColorKey = null;
            this._SizesList_Label.TextDatabaseKey = "IDPhotoSetup.SizeList";
            this._SizesList_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle;
            this._SizesList_Label.TextMargin = 0;
            this._SizesList_Label.TextOpacity = 255;
            this._SizesList_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._SizesList_Label.TextUseParentText = true;
            this._SizesList_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _headPercent_TextField
            // 
            this._headPercent_TextField.DatabaseKey = "FormEnterOrder.editNumber";
            this._headPercent_TextField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this._headPercent_TextField.ForeColor = System.Drawing.Color.White;
            this._headPercent_TextField.Location = new System.Drawing.Point(591, 236);
            this._headPercent_TextField.Name = "_headPercent_TextField";
            this._headPercent_TextField.Size = new System.Drawing.Size(54, 29);
            this._headPercent_TextField.TabIndex = 297;
            this._headPercent_TextField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._headPercent_TextField.TextAlignLocked = false;
            this._headPercent_TextField.TextColorKey = "Text.Value";
            this._headPercent_TextField.TextDatabaseKey = null;
            this._headPercent_TextField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.V;
            this._headPercent_TextField.TextMargin = 5;
            this._headPercent_TextField.TextOpacity = 255;
            this._headPercent_TextField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._headPercent_TextField.TextUseParentText = true;
            // 
            // _headPercent_Decrease_Button
            // 
            this._headPercent_Decrease_Button.DatabaseKey = "FormEnterOrder.btnDown";
            this._headPercent_Decrease_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._headPercent_Decrease_Button.Hilighted = false;
            this._headPercent_Decrease_Button.IdentifierForControl = null;
            this._headPercent_Decrease_Button.Location = new System.Drawing.Point(593, 266);
            this._headPercent_Decrease_Button.Name = "_headPercent_Decrease_Button";
            this._headPercent_Decrease_Button.Size = new System.Drawing.Size(51, 51);
            this._headPercent_Decrease_Button.StaticContentControl = true;
            this._headPercent_Decrease_Button.TabIndex = 296;
            this._headPercent_Decrease_Button.Text = null;
            this._headPercent_Decrease_Button.TextAlignLocked = false;
            this._headPercent_Decrease_Button.TextColorKey = null;
            this._headPercent_Decrease_Button.TextDatabaseKey = null;
            this._headPercent_Decrease_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._headPercent_Decrease_Button.TextMargin = 0;
            this._headPercent_Decrease_Button.TextOpacity = 255;
            this._headPercent_Decrease_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._headPercent_Decrease_Button.TextUseParentText = false;
            this._headPercent_Decrease_Button.Trimming = System.Drawing.StringTrimming.Word;
            this._headPercent_Decrease_Button.Click += new System.EventHandler(this._headPercent_Decrease_Button_Click);
            // 
            // _headPercent_Increase_Button
            // 
            this._headPercent_Increase_Button.DatabaseKey = "FormEnterOrder.btnUp";
            this._headPercent_Increase_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._headPercent_Increase_Button.Hilighted = false;
            this._headPercent_Increase_Button.IdentifierForControl = null;
            this._headPercent_Increase_Button.Location = new System.Drawing.Point(593, 184);
            this._headPercent_Increase_Button.Name = "_headPercent_Increase_Button";
            this._headPercent_Increase_Button.Size = new System.Drawing.Size(51, 51);
            this._headPercent_Increase_Button.StaticContentControl = true;
            this._headPercent_Increase_Button.TabIndex = 295;
            this._headPercent_Increase_Button.Text = null;
            this._headPercent_Increase_Button.TextAlignLocked = false;
            this._headPercent_Increase_Button.TextColorKey = null;
            this._headPercent_Increase_Button.TextDatabaseKey = null;
            this._headPercent_Increase_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._headPercent_Increase_Button.TextMargin = 0;
            this._headPercent_Increase_Button.TextOpacity = 255;
            this._headPercent_Increase_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._headPercent_Increase_Button.TextUseParentText = false;
            this._headPercent_Increase_Button.Trimming = System.Drawing.StringTrimming.Word;
            this._headPercent_Increase_Button.Click += new System.EventHandler(this._headPercent_Increase_Button_Click);
            // 
            // _headPercent_Label
            // 
            this._headPercent_Label.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this._headPercent_Label.DatabaseKey = "IDPhotoSetup.Custom.HeadPercent";
            this._headPercent_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._headPercent_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle;
            this._headPercent_Label.ForeColor = System.Drawing.Color.White;
            this._headPercent_Label.IdentifierForControl = null;
            this._headPercent_Label.Location = new System.Drawing.Point(548, 94);
            this._headPercent_Label.Name = "_headPercent_Label";
            this._headPercent_Label.Size = new System.Drawing.Size(155, 64);
            this._headPercent_Label.StaticContentControl = true;
            this._headPercent_Label.TabIndex = 298;
            this._headPercent_Label.Text = "transparentLabel2";
            this._headPercent_Label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._headPercent_Label.TextAlignLocked = false;
            this._headPercent_Label.TextColorKey = null;
            this._headPercent_Label.TextDatabaseKey = "IDPhotoSetup.Custom.HeadPercent";
            this._headPercent_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle;
            this._headPercent_Label.TextMargin = 0;
            this._headPercent_Label.TextOpacity = 255;
            this._headPercent_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._headPercent_Label.TextUseParentText = true;
            this._headPercent_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _headPercentPanel_BorderPanel
            // 
            this._headPercentPanel_BorderPanel.DatabaseKey = "FormRBMAutoLicense.txtInstructionBox";
            this._headPercentPanel_BorderPanel.Location = new System.Drawing.Point(558, 166);
            this._headPercentPanel_BorderPanel.Name = "_headPercentPanel_BorderPanel";
            this._headPercentPanel_BorderPanel.Size = new System.Drawing.Size(137, 170);
            this._headPercentPanel_BorderPanel.TabIndex = 299;
            this._headPercentPanel_BorderPanel.TabStop = false;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.transparentLabel1.DatabaseKey = "";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(647, 233);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(27, 33);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 300;
            this.transparentLabel1.Text = "%";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListTitle;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormIDPhotoCustomPassportSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this._headPercent_Label);
            this.Controls.Add(this._headPercent_TextField);
            this.Controls.Add(this._headPercent_Decrease_Button);
            this.Controls.Add(this._headPercent_Increase_Button);
            this.Controls.Add(this._headPercentPanel_BorderPanel);
            this.Controls.Add(this._SizesList_Label);
            this.Controls.Add(this._SizesList_SmoothScrollBox);
            this.Name = "FormIDPhotoCustomPassportSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormIDPhotoCustomPassportSetup";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this._SizesList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this._SizesList_Label, 0);
            this.Controls.SetChildIndex(this._headPercentPanel_BorderPanel, 0);
            this.Controls.SetChildIndex(this._headPercent_Increase_Button, 0);
            this.Controls.SetChildIndex(this._headPercent_Decrease_Button, 0);
            this.Controls.SetChildIndex(this._headPercent_TextField, 0);
            this.Controls.SetChildIndex(this._headPercent_Label, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region IKioskViewTransition implementation
        /// <summary>
        /// Displayed form should call this method when it is shown.
        /// </summary>
        public void KioskViewActivated()
        {
            // EnteringForm runs before RefreshView so the controller can prepare the values that
            // RefreshView reads.
            MyController.EnteringForm();
            RefreshView();
            // Cleared after loading so that a previous visit's edits, or the load itself, do not
            // count as changes.
            m_haveChanges = false;
            btnSave.Enabled = false;
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// With no pending changes, Save takes the same path as Cancel and writes nothing.
        /// </summary>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            if (!m_haveChanges)
            {
                MyController.CancelBtnClicked();
                return;
            }
            // Values are written before SaveBtnClicked, because the controller navigates back from
            // that call.
            Savechanges();
            MyController.SaveBtnClicked();
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        private void SettingChanged()
        {
            btnSave.Enabled = true;
            m_haveChanges = true;
        }

        private void RefreshView()
        {
            // The text field is the only place the edited head percent lives; the step buttons and
            // Savechanges all parse it back from here.
            _headPercent_TextField.Text = MyController.CustomHeadPercentValue.ToString();

            LoadScollerList(_SizesList_SmoothScrollBox, MyController.GetIDPhotoProductList());
 
            // Must follow the text assignment, because it reads the value from the text field.
            RefreshHeadPercentButtons();
        }

        /// <summary>
        /// Keeps the list single-select: it checks the row whose id equals productId and unchecks
        /// every other row. The row count comes from a fresh product-list call, so it must match
        /// the rows loaded by LoadScollerList.
        /// </summary>
        private void RefreshList(string productId)
        {
            int total = MyController.GetIDPhotoProductList().Count;
            for (int i = 0; i < total; i++)
            {
                List<Control> rowControls = _SizesList_SmoothScrollBox.GetControlsInRow(i);
                ImageToggleButton itb = rowControls[0] as ImageToggleButton;
                // The id is everything after the first dot of the button name; "itb.P1" gives
                // "P1", and "itb.a.b" gives "a.b".
                string id = itb.Name.Substring(itb.Name.IndexOf(".") + 1);
                if (id.Equals(productId))
                {
                    itb.Checked = true;
                }
                else
                {
                    if (itb.Checked)
                    {
                        itb.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only exact equality disables a button. With a maximum of 80, the value 80 disables
        /// Increase, while 79 leaves it enabled.
        /// </summary>
        private void RefreshHeadPercentButtons()
        {
            try
            {
                int value = int.Parse(_headPercent_TextField.Text);
                bool isMaxReached = (value == MyController.CustomHeadPercentMax);
                _headPercent_Increase_Button.Enabled = !isMaxReached;

                bool isMinReached = (value == MyController.CustomHeadPercentMin);
                _headPercent_Decrease_Button.Enabled = !isMinReached;
            }
            catch (Exception ee)
            {
                // A text that does not parse leaves both buttons in their previous state.
                _logger.LogErr("RefreshHeadPercentButtons: {0}", ee.Message);
            }
        }

        /// <summary>
        /// Rebuilds the list with one row per item, each row holding a toggle button and a label,
        /// then scrolls to the checked row. If no row is checked it shows row 0; if several are,
        /// the last one is shown. An exception stops loading the remaining rows and is only logged.
        /// </summary>
        private void LoadScollerList(SmoothScrollBox scBox, List<string> items)
        {
            try
            {
                scBox.ResetControlList();

                int rowCount = 0;
                int selectedRow = 0;
                foreach (string tmpRow in items)
                {
                    ArrayList tmpControls = new ArrayList();

                    if (AddNewItem(tmpRow, tmpControls))
                    {
                        selectedRow = rowCount;
                    }

                    // The post-increment uses the current row index and then advances it for the
                    // next item.
                    scBox.AddControls(tmpControls, rowCount++);
                }
                scBox.MakeRowVisible(selectedRow);
            }
            catch (Exception ee)
            {
                _logger.LogErr("LoadScollerList: {0}", ee.Message);
            }
        }

        /// <summary>
        /// The toggle is added first, so it is always rowControls[0] for RefreshList and
        /// Savechanges. The "itb." and "lbl." name prefixes are what those methods strip to recover
        /// the item id. The return value is the toggle's Checked state, even when an exception
        /// stops the setup partway.
        /// </summary>
        private bool AddNewItem(string item, ArrayList controls)
        {
            ImageToggleButton tmpItb = new ImageToggleButton();
            TransparentLabel tmpLbl = new TransparentLabel();

            try
            {
                tmpItb.DatabaseKey = "CommonAdminForm.RadioButton";
                tmpItb.Tag = "itb." + item;
                tmpItb.Name = "itb." + item;
                tmpItb.Size = new System.Drawing.Size(43, 43);
                // The stored product is compared exactly with the item; an empty stored value
                // matches no row.
                tmpItb.Checked = MyController.CustomProduct.Equals(item);
                tmpItb.Click += new System.EventHandler(this.itb_Click);
                controls.Add(tmpItb);

                tmpLbl.Size = new System.Drawing.Size(250, 41);
                tmpLbl.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey(item);
                tmpLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListText;
                tmpLbl.ForeColor = System.Drawing.Color.White;
                tmpLbl.TextColorKey = "Text.White";
                tmpLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                tmpLbl.Tag = "lbl." + item;
                tmpLbl.Name = "lbl." + item;
                controls.Add(tmpLbl);
            }
            catch (Exception ee)
            {
                _logger.LogErr("AddNewItem: {0}", ee.Message);
            }
            return tmpItb.Checked;
        }

        /// <summary>
        /// Adds one without clamping; the upper bound is kept only because
        /// RefreshHeadPercentButtons disables this button at the maximum. For example, with a
        /// maximum of 52, a click at 51 gives 52 and disables Increase.
        /// </summary>
        private void _headPercent_Increase_Button_Click(object sender, EventArgs e)
        {
            try
            {
                int value = int.Parse(_headPercent_TextField.Text) + 1;
                _headPercent_TextField.Text = value.ToString();
                RefreshHeadPercentButtons();
                
                // Reached only when the parse succeeded, so a failed step is not recorded as a
                // change.
                SettingChanged();
            }
            catch (Exception ee)
            {
                _logger.LogErr("_headPercent_Increase_Button_Click: {0}", ee.Message);
            }
        }

        /// <summary>
        /// Mirror of the increase handler: it subtracts one and relies on the button being disabled
        /// at the minimum.
        /// </summary>
        private void _headPercent_Decrease_Button_Click(object sender, EventArgs e)
        {

            try
            {
                int value = int.Parse(_headPercent_TextField.Text) - 1;
                _headPercent_TextField.Text = value.ToString();
                RefreshHeadPercentButtons();

                SettingChanged();
            }
            catch (Exception ee)
            {
                _logger.LogErr("_headPercent_Decrease_Button_Click: {0}", ee.Message);
            }
        }

        /// <summary>
        /// When the click leaves the button checked, that row becomes the only selection. When the
        /// click unchecks the selected row, the button is checked again, so one product always
        /// stays selected.
        /// </summary>
        private void itb_Click(object sender, EventArgs e)
        {
            ImageToggleButton sitb = sender as ImageToggleButton;
            string id = sitb.Name.Substring(sitb.Name.IndexOf(".") + 1);
            if (sitb.Checked)
            {
                RefreshList(id);
                SettingChanged();
                
            }
            else
            {
                sitb.Checked = true;
            }
        }

        /// <summary>
        /// Stores the head percent and then the id of the first checked row. If no row is checked,
        /// CustomProduct is left unchanged. The parse here has no try block, so a bad value throws
        /// into btnSave_Click before the controller is told to save.
        /// </summary>
        private void Savechanges()
        {
            if (m_haveChanges)
            {
                int value = int.Parse(_headPercent_TextField.Text);
                MyController.CustomHeadPercentValue = value;
                _logger.LogInfo("CustomHeadPercent = [{0}]", value);

                int total = MyController.GetIDPhotoProductList().Count;
                for (int i = 0; i < total; i++)
                {
                    List<Control> rowControls = _SizesList_SmoothScrollBox.GetControlsInRow(i);
                    ImageToggleButton itb = rowControls[0] as ImageToggleButton;
                    string id = itb.Name.Substring(itb.Name.IndexOf(".") + 1);
                    if (itb.Checked)
                    {
                        MyController.CustomProduct = id;
                        _logger.LogInfo("CustomProduct = [{0}]", id);
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
