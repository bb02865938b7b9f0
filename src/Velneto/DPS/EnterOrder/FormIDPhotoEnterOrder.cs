/*
 * Lets the user pick a passport or ID photo product type, choose one size from a scrolling list of
 * radio-style toggle buttons, and set a quantity before saving or cancelling. Every choice is read
 * from and written back to the controller, cast from the base class's Controller to IController.
 * On activation the form calls EnteringForm, then RefreshView rebuilds the type toggles, the size
 * list and the quantity from the controller's state. Each row's control names encode product and
 * country with the '|' spacer so that itb_Click can recover them. SettingChanged keeps
 * m_haveChanges and the Save button's enabled state in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.DPS.ManageOrders;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.EnterOrder
{
    public partial class FormIDPhotoEnterOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
    {
        #region IController interface

        /// <summary>
        /// Contract the controller must meet: EnteringForm is called first on activation, then the
        /// form reads the enabled and checked state of each product type, the per-type product
        /// lists, the text keys, and the quantity bounds.
        /// </summary>
        public interface IController
        {
			// IKioskViewTransition method
			void EnteringForm();

			// Events raised from the screen
			ViewChange ShouldShowForm();
			void SaveBtnClicked();
			void CancelBtnClicked();

            bool PassportTypeChecked { get; set; }
            bool PassportTypeEnabled { get; }

            bool GetIsPassportChecked(string country, string product);
            void SetIsPassportChecked(string country, string product);
            string PassportHeaderTextKey { get; }
            List<string> PassportCountries { get; }
            string GetPassportCountryTextKey(string country);
            List<string> GetPassportCountryProducts(string country);
            string PassportCountryChecked { get; set; }

            bool IDPhotoTypeChecked { get; set; }
            bool IDPhotoTypeEnabled { get; }
            string IDPhotoHeaderTextKey { get; }
            List<string> IDPhotoProducts { get; }
            string ProductChecked { get; set; }
            bool GetIsIDPhotoChecked(string product);
            void SetIsIDPhotoChecked(string product);

            int QtyMax { get; }
            int QtyMin { get; }
            int QtyVal { get; set; }
        }

        #endregion // IController interface

        #region Member variables

        private LoggingHelper _logger = null;

        // Delimiter
        private const char SPACER = '|';

        /// <summary>
        /// Becomes true whenever a size row is checked, either when a list loads with a preselected
        /// row or after a row click; btnSave_Click uses it to choose between saving and cancelling.
        /// </summary>
        private bool m_haveChanges = false;

        #endregion // Member variables

        #region Controller exposure

        // The IController interface defines all the methods we are going to use here.
        // Call these through the MyController property.
        private FormIDPhotoEnterOrder.IController MyController
        {
            get
            {
                // An as-cast, so a controller that does not implement IController yields null and
                // every MyController member access then throws.
                return Controller as FormIDPhotoEnterOrder.IController;
            }
        }

        #endregion // Controller exposure

        #region Constructors / Destructor

        /// <summary>
        /// Controls are created by InitializeComponent before the logger exists, so no handler that
        /// logs can run during construction.
        /// </summary>
        public FormIDPhotoEnterOrder(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormIDPhotoEnterOrder");
        }

        #endregion // Constructors / Destructor

        #region IKioskViewTransition, Implementation

        /// <summary>
        /// EnteringForm must come before RefreshView so the controller's state is ready before the
        /// form reads it.
        /// </summary>
        public void KioskViewActivated()
        {
			// Tell the controller we are about to show this form.
            MyController.EnteringForm();

			// Set up the task stuff for the logo / exit bar.
            m_task = DPSTask.Normal;

			// Handle form setup
			ViewActivated();

            // Initialize any variables here
            m_haveChanges = false;
            // Only a default: RefreshView ends in makeCheckedRowVisible, which enables Save again
            // if the loaded list has a checked row.
            btnSave.Enabled = false;

            RefreshView();
        }

        #endregion // IKioskViewTransition, Implementation

        #region Control change event handlers

        #region Button handlers

        /// <summary>
        /// With a selection, the quantity text is parsed and stored in QtyVal before SaveBtnClicked
        /// so the controller saves the displayed amount; without one, Save behaves exactly like
        /// Cancel.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (m_haveChanges)
            {
                MyController.QtyVal = int.Parse(this._ProductQtyData_Label.Text);
                MyController.SaveBtnClicked();
            }
            else
            {
                MyController.CancelBtnClicked();
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        /// <summary>
        /// The single place that sets both the flag and the Save button, so the two cannot
        /// disagree.
        /// </summary>
        private void SettingChanged(bool changed)
        {
            btnSave.Enabled = changed;
            m_haveChanges = changed;
        }

        #endregion // Button handlers

        #region Private methods

        /// <summary>
        /// RefreshProductTypeVisibility must run first: it may force a type to be checked and it
        /// sets the toggles' Checked state, which the list branch below reads. The quantity is
        /// shown from QtyVal before RefreshQtyButtons parses it back from the text.
        /// </summary>
        private void RefreshView()
        {
            RefreshProductTypeVisibility();
            this._SizesList_Label.DatabaseKey = MyController.PassportTypeChecked ? MyController.PassportHeaderTextKey : MyController.IDPhotoHeaderTextKey;
            this._ProductQtyData_Label.Text = MyController.QtyVal.ToString();
            if (_ProductTypePassport_ImageButton.Checked)
            {
                LoadPassportCountryList();
            }
            else
            {
                LoadIDPhotoList();
            }
            RefreshQtyButtons();
        }

        /// <summary>
        /// When exactly one type is enabled it is forced on, and the whole type group is hidden.
        /// For example, passport disabled and ID photo enabled sets IDPhotoTypeChecked, hides six
        /// controls, and RefreshView then loads the ID photo list. When neither is enabled, nothing
        /// is forced.
        /// </summary>
        private void RefreshProductTypeVisibility()
        {
            if (!MyController.PassportTypeEnabled && MyController.IDPhotoTypeEnabled)
            {
                MyController.IDPhotoTypeChecked = true;
            }
            if (MyController.PassportTypeEnabled && !MyController.IDPhotoTypeEnabled)
            {
                MyController.PassportTypeChecked = true;
            }
            _ProductTypePassport_ImageButton.Enabled = MyController.PassportTypeEnabled;
            _ProductTypePassport_ImageButton.Checked = MyController.PassportTypeChecked;
            _ProductTypeIDPhoto_ImageButton.Enabled = MyController.IDPhotoTypeEnabled;
            _ProductTypeIDPhoto_ImageButton.Checked = MyController.IDPhotoTypeChecked;
            bool bothEnabled = MyController.PassportTypeEnabled && MyController.IDPhotoTypeEnabled;
            _ProductTypePassport_ImageButton.Visible = bothEnabled;
            _ProductTypePassport_Label.Visible = bothEnabled;
            _ProductTypeIDPhoto_ImageButton.Visible = bothEnabled;
            _ProductTypeIDPhoto_Label.Visible = bothEnabled;
            _ProductType_Box.Visible = bothEnabled;
            _ProductType_Label.Visible = bothEnabled;
        }

        /// <summary>
        /// Bounds are compared for equality: with QtyMin 1 and QtyMax 5, a value of 5 disables Up
        /// and a value of 1 disables Down. If the text does not parse, the error is logged and both
        /// buttons keep their previous state.
        /// </summary>
        private void RefreshQtyButtons()
        {
            try
            {
                int val = int.Parse(this._ProductQtyData_Label.Text);
                bool atMax = (val == MyController.QtyMax);
                _ProductQtyUp_Button.Enabled = !atMax;
                bool atMin = (val == MyController.QtyMin);
                _ProductQtyDown_Button.Enabled = !atMin;
            }
            catch (Exception e1)
            {
                this._logger.LogErr("RefreshQtyButtons: {0}", e1.Message);
            }
        }

        /// <summary>
        /// Gives the list radio behaviour: the clicked button is checked and any other checked
        /// button in the list is cleared. It expects the first control of each row to be the toggle
        /// button, as both list loaders add it.
        /// </summary>
        private void RefreshList(ImageToggleButton itb)
        {
            int count = _SizesList_SmoothScrollBox.NumberOfRows;
            for (int i = 0; i <= count; i++)
            {
                List<Control> controls = _SizesList_SmoothScrollBox.GetControlsInRow(i);
                ImageToggleButton b = controls[0] as ImageToggleButton;
                if (b.Equals(itb))
                {
                    b.Checked = true;
                }
                else if (b.Checked)
                {
                    b.Checked = false;
                }
            }
        }

        /// <summary>
        /// Builds one row per country and product pair, and the row index keeps counting across
        /// countries. For product "A" in country "B" the names become "itb|A|B" and "lbl|A|B". The
        /// label shows the resolved country text, " - ", and the resolved product name. If several
        /// rows are checked, the last one decides which row is scrolled into view.
        /// </summary>
        private void LoadPassportCountryList()
        {
            _SizesList_SmoothScrollBox.RemoveAllRows();
            int row = 0;
            int visibleRowNumber = -1;
            foreach (string country in MyController.PassportCountries)
            {
                foreach (string product in MyController.GetPassportCountryProducts(country))
                {
                    ArrayList arrListTemp = new ArrayList();
                    string nameTag = SPACER + product + SPACER + country;
                    ImageToggleButton itb = new ImageToggleButton();
                    itb.DatabaseKey = "CommonAdminForm.RadioButton";
                    itb.Tag = "itb" + nameTag;
                    itb.Name = "itb" + nameTag;
                    itb.Size = new Size(43, 43);
                    itb.Click += new EventHandler(itb_Click);
                    itb.Checked = MyController.GetIsPassportChecked(country, product);
                    arrListTemp.Add(itb);
                    if (itb.Checked)
                    {
                        visibleRowNumber = row;
                    }
                    string name = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(product));
                    string txtKey = MyController.GetPassportCountryTextKey(country);
                    string text = MediaSupport.Instance.GetTextString(txtKey);
                    TransparentLabel lbl = new TransparentLabel();
                    lbl.Size = new Size(250, 41);
                    lbl.TextDatabaseKey = text + " - " + name;
                    lbl.FontCategory = TextCategory.Text1;
                    lbl.ForeColor = Color.White;
                    lbl.TextColorKey = "Text.White";
                    lbl.TextAlign = ContentAlignment.MiddleLeft;
                    lbl.Tag = "lbl" + nameTag;
                    lbl.Name = "lbl" + nameTag;
                    arrListTemp.Add(lbl);
                    _SizesList_SmoothScrollBox.AddControls(arrListTemp, row++);
                }
            }
            makeCheckedRowVisible(visibleRowNumber);
        }

        /// <summary>
        /// Same row layout as the passport list, but with no country: product "A" gives "itb|A", so
        /// itb_Click only reaches its product case.
        /// </summary>
        private void LoadIDPhotoList()
        {
            _SizesList_SmoothScrollBox.RemoveAllRows();
            int row = 0;
            int visibleRowNumber = -1;
            foreach (string product in MyController.IDPhotoProducts)
            {
                ArrayList arrListTemp = new ArrayList();
                string nameTag = SPACER + product;
                ImageToggleButton itb = new ImageToggleButton();
                itb.DatabaseKey = "CommonAdminForm.RadioButton";
                itb.Tag = "itb" + nameTag;
                itb.Name = "itb" + nameTag;
                itb.Size = new Size(43, 43);
                itb.Click += new EventHandler(itb_Click);
                itb.Checked = MyController.GetIsIDPhotoChecked(product);
                if (itb.Checked)
                {
                    visibleRowNumber = row;
                }
                arrListTemp.Add(itb);
                string name = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(product));
                TransparentLabel lbl = new TransparentLabel();
                lbl.Size = new Size(250, 41);
                lbl.TextDatabaseKey = name;
                lbl.FontCategory = TextCategory.Text1;
                lbl.ForeColor = Color.White;
                lbl.TextColorKey = "Text.White";
                lbl.TextAlign = ContentAlignment.MiddleLeft;
                lbl.Tag = "lbl" + nameTag;
                lbl.Name = "lbl" + nameTag;
                arrListTemp.Add(lbl);
                _SizesList_SmoothScrollBox.AddControls(arrListTemp, row++);
            }
            makeCheckedRowVisible(visibleRowNumber);
        }

        /// <summary>
        /// -1 means no row was checked, so Save is disabled. Otherwise the row is scrolled into
        /// view and Save is enabled, which means merely loading a list with a preselected row
        /// counts as a change.
        /// </summary>
        private void makeCheckedRowVisible(int visibleRowNumber)
        {
            if (visibleRowNumber < 0)
            {
                // nothing selected
                SettingChanged(false);
            }
            else
            {
                // make selected visible
                _SizesList_SmoothScrollBox.ScrollUntilRowVisible(visibleRowNumber);
                SettingChanged(true);
            }
        }

        #endregion // Private methods

        #region Event handlers

        /// <summary>
        /// The toggle has already flipped when Click arrives, so an unchecked state here means the
        /// user clicked the selected row.
        /// </summary>
        private void itb_Click(object sender, EventArgs e)
        {
            // by definition, this sender can only come from a radio button
            ImageToggleButton itb = sender as ImageToggleButton;
            if (!itb.Checked)
            {
                // it was already checked, put it back
                itb.Checked = true;
            }
            else
            {
                RefreshList(itb);
                // "itb|A|B" splits into ["itb","A","B"]. Index 1 passes product A to
                // SetIsIDPhotoChecked, and index 2 passes country B and product A to
                // SetIsPassportChecked, so a passport row triggers both calls. Product and country
                // strings must not contain '|', or the fields shift.
                string[] names = (itb.Name).Split(SPACER);
                if (null != names && 0 < names.Length)
                {
                    for (int j = 0; j < names.Length; ++j)
                    {
                        switch (j)
                        {
                            case 1:
                                // set product in controller
                                MyController.SetIsIDPhotoChecked(names[1]);
                                break;
                            case 2:
                                // set country in controller
                                MyController.SetIsPassportChecked(names[2], names[1]);
                                break;
                            default:
                                break;
                        }
                    }
                }
                SettingChanged(true);
            }
        }

        /// <summary>
        /// No bound check is made here; the Up button is disabled once RefreshQtyButtons sees
        /// QtyMax. A parse failure is logged and the text is left unchanged.
        /// </summary>
        private void _ProductQtyUp_Button_Click(object sender, EventArgs e)
        {
            try
            {
                int val = int.Parse(this._ProductQtyData_Label.Text);
                val += 1;
                _ProductQtyData_Label.Text = val.ToString();
                RefreshQtyButtons();
            }
            catch (Exception e1)
            {
                this._logger.LogErr("_ProductQtyUp_Button_Click: {0}", e1.Message);

            }
        }

        /// <summary>
        /// Mirrors the Up handler, relying on RefreshQtyButtons to disable the button at QtyMin.
        /// </summary>
        private void _ProductQtyDown_Button_Click(object sender, EventArgs e)
        {
            try
            {
                int val = int.Parse(this._ProductQtyData_Label.Text);
                val -= 1;
                _ProductQtyData_Label.Text = val.ToString();
                RefreshQtyButtons();
            }
            catch (Exception e1)
            {
                this._logger.LogErr("_ProductQtyDown_Button_Click: {0}", e1.Message);

            }
        }

        /// <summary>
        /// The same put-back rule as itb_Click. Switching the type clears the other toggle, changes
        /// the header, and reloads the list, whose makeCheckedRowVisible call resets the Save state
        /// for the new list.
        /// </summary>
        private void _ProductTypePassport_ImageButton_Click(object sender, EventArgs e)
        {
            if (!_ProductTypePassport_ImageButton.Checked)
            {
                // it was already checked, put it back
                _ProductTypePassport_ImageButton.Checked = true;
            }
            else
            {
                _ProductTypeIDPhoto_ImageButton.Checked = false;
                _SizesList_Label.DatabaseKey = MyController.PassportHeaderTextKey;
                MyController.PassportTypeChecked = true;
                LoadPassportCountryList();
            }
        }

        /// <summary>
        /// Mirror of the passport handler for the ID photo type.
        /// </summary>
        private void _ProductTypeIDPhoto_ImageButton_Click(object sender, EventArgs e)
        {
            if (!_ProductTypeIDPhoto_ImageButton.Checked)
            {
                // it was already checked, put it back
                _ProductTypeIDPhoto_ImageButton.Checked = true;
            }
            else
            {
                _ProductTypePassport_ImageButton.Checked = false;
                _SizesList_Label.DatabaseKey = MyController.IDPhotoHeaderTextKey;
                MyController.IDPhotoTypeChecked = true;
                LoadIDPhotoList();
            }
        }

        #endregion // Event handlers


        #endregion // Control change event handlers

        /// <summary>
        /// Retranslate the text in the form for the 
        ///  designated language.
        /// </summary>

        public void LanguageChanged()
        {
            // Only the passport list is rebuilt, which re-resolves its country and product text
            // through MediaSupport. The rebuild also reruns makeCheckedRowVisible and so resets
            // the Save state.
            if (_ProductTypePassport_ImageButton.Checked)
            {
                LoadPassportCountryList();
            }
        }
    }
}
