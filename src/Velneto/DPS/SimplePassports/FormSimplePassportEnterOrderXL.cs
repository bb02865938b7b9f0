/*
 * A kiosk order-entry screen collects a passport photo product choice and the customer's order
 * number, first name, last name, phone and email, and keeps each value in the controller's order
 * state. It works in one of two exclusive modes: a scrolling list of country/size radio rows, or,
 * when the controller reports biometric ID enabled, chained pickers for country, ID type, age and
 * service level. KioskViewActivated must run first: it reads the controller's values, picks the
 * visible mode and fills the controls. After that, event handlers write each edit back to the
 * controller and call RefreshView, which re-derives the Continue button state and puts placeholder
 * text back into empty fields. Continue checks the service level, may show a per-country notice
 * from configuration, and then passes control to the controller.
 */
namespace Velneto.DPS.SimplePassports
{
    #region Using Directives

    using Velneto.DPS.SimpleAlerts;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Views.Keyboards;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.MultiheadHelper;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Linq;
    using Velneto.RetailPlatform.Logging;

    #endregion Using Directives

    /// <summary>
    /// This is the the simple passports enter order screen.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class implements a legacy interface.")]
    public class FormSimplePassportEnterOrderXL : FormSimplePassportBaseXL, IKioskViewTransition
    {
        #region Constants
        /// <summary>
        /// Separates the parts of each product row's control names, which take the form
        /// "itb|size|country" or "lbl|size|country". Split then yields [prefix, size, country], so
        /// keys[1] is the size and keys[2] the country. For example, "itb|S1|C1" splits to ["itb",
        /// "S1", "C1"]. Size and country names must not contain this character, or the indices
        /// would shift.
        /// </summary>
        private const char SPACER = '|';
        #endregion Constants
        #region Media Constants
        /// <summary>
        /// Media keys whose localized text is used as each text box's placeholder. Comparing a
        /// field's text with them is how the handlers tell a placeholder from real input.
        /// </summary>
        private const string keyOrderNumber = "FormEnterOrder.lblOrderNumber";
        private const string keyFirstName = "FormEnterOrder.lblFirstName";
        private const string keyLastName = "FormEnterOrder.lblLastName";
        private const string keyPhone = "FormEnterOrder.lblPhone";
        private const string keyEmail = "FormEnterOrder.lblEmail";
        #endregion

        #region Designer Fields

        private System.ComponentModel.IContainer components;
        protected TransparentLabel lblCountrySizes;
        protected TransparentLabel lblOrderNumber;
        private BorderPanel borderOrderNumber;
        private BorderPanel borderFirstname;
        private BorderPanel borderLastname;
        private BorderPanel borderEmail;
        private BorderPanel borderPhone;
        /// <summary>
        /// Each row holds two controls, built by LoadPassportCountryList: the toggle button at
        /// index 0 and its label at index 1. The click and refresh code reach them by those
        /// positions.
        /// </summary>
        private SmoothScrollBox ssProductSelection;
        private TextBox txtOrderNumber;
        private TextBox txtFirstName;
        private TextBox txtLastName;
        private TextBox txtPhone;
        private TextBox txtEmail;
        private ImageBox imgRequired2;
        private ImageBox imgRequired;
        protected TransparentLabel lblRequired;
        protected TransparentLabel lblIDType;
        protected TransparentLabel lblAge;
        protected TransparentLabel lblCountry;
        protected DropList dlistAge;
        protected DropList dlistIDType;
        private ImageButton btnSelectCountry;
        private TransparentLabel lblSelectCountry;
        /// <summary>
        /// A label, not an editable box. Assigning its Text fires txtCountry_TextChanged, which
        /// starts the country, ID type and age cascade.
        /// </summary>
        private TransparentLabel txtCountry;
        private ImageBox imgCountry;
        protected TransparentLabel lblServiceLevel;
        protected DropList dlistServiceLevel;

        #endregion Designer Fields

        /// <summary>
        /// The text colour applied once a field holds user text. The colour on the next line is the
        /// placeholder colour, the same value the designer gives all five text boxes at start.
        /// </summary>
        readonly Color colorBlueText = Color.FromArgb(20, 128, 204);
        readonly Color colorLightBlueText = Color.FromArgb(130, 187, 228);
        private LoggingHelper _logger;
        /// <summary>
        /// Set false when the navigator attribute UseBOOrderID reads true. That hides the order
        /// number field and its required markers, and makes clicks on the field do nothing.
        /// </summary>
        private bool _showOrderField = true;

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        /// <param name="viewSettings">The view settings for the this form.</param>
        public FormSimplePassportEnterOrderXL(ViewSettings viewSettings) : base(viewSettings)
        {
            // This constructor is the only one that creates the logger and applies the text box
            // fonts.
            _logger = new LoggingHelper(nameof(FormSimplePassportEnterOrderXL));
            InitializeComponent();
            SetTextBoxFonts();
            // The attribute defaults to "" when absent. The test upper-cases the value and looks
            // for "TRUE" anywhere in it, so "true" and "True" both hide the field. Any value
            // without that substring leaves the field shown.
            if(viewSettings.Navigator.GetAttribute("UseBOOrderID", "").ToUpper().Contains("TRUE"))
            {
                _showOrderField = false;
            }
        }

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        public FormSimplePassportEnterOrderXL() : base()
        {
            // Designer path: no logger, no custom fonts, and the order field stays visible.
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The "as" cast gives null when the base Controller does not implement this interface.
        /// Every use then throws, and only uses inside try blocks are logged.
        /// </summary>
        private FormSimplePassportEnterOrder.IController MyController
        {
            get { return this.Controller as FormSimplePassportEnterOrder.IController; }
        }

        #endregion Properties

        #region View Overrides

        /// <summary>
        /// Kiosk View Transition
        /// </summary>
        public override void KioskViewActivated()
        {
            // The base transition runs first, then EnteringForm is called before any controller
            // value is read below.
            base.KioskViewActivated();
            this.MyController.EnteringForm();
            // With the order field hidden and no print tower present, the controller is told to
            // use UseBOOrderID. When a tower is present, the flag is left as it was.
            if(!_showOrderField && !new PrintTowerOrderNumberHelper().PrintTowerPresent)
            {
                MyController.UseBOOrderID = true;
            }
            try
            {
                // The two modes are mutually exclusive. The product list is visible only when
                // biometric ID is off, and each biometric label and picker is visible only when it
                // is on.
                this.ssProductSelection.Visible = !this.MyController.BiometricIDEnabled; //enable/disable main product selection control
                this.lblCountry.Visible = this.MyController.BiometricIDEnabled; //enable/disable labels
                this.lblIDType.Visible = this.MyController.BiometricIDEnabled;
                this.lblAge.Visible = this.MyController.BiometricIDEnabled;
                this.txtCountry.Visible = this.MyController.BiometricIDEnabled; //enable/disable controls
                this.lblCountry.Visible = this.MyController.BiometricIDEnabled;
                this.imgCountry.Visible = this.MyController.BiometricIDEnabled;
                // The image box's background is redrawn after its visibility may have changed.
                imgCountry.RefreshBackground();
                this.lblSelectCountry.Visible = this.MyController.BiometricIDEnabled;
                this.btnSelectCountry.Visible = this.MyController.BiometricIDEnabled;
                this.dlistIDType.Visible = this.MyController.BiometricIDEnabled;
                this.dlistAge.Visible = this.MyController.BiometricIDEnabled;
                // Both service level controls start hidden and are shown again below only when the
                // controller offers at least one level.
                this.dlistServiceLevel.Visible = false; //show only if the selected country has multiple service levels
                this.lblServiceLevel.Visible = false; //show only if the selected we have multiple service levels
                this.txtOrderNumber.Visible = _showOrderField;
                this.imgRequired2.Visible = _showOrderField;
                this.imgRequired.Visible = _showOrderField;
                this.lblRequired.Visible = _showOrderField;
                borderOrderNumber.Visible = _showOrderField;

                // Copying the controller's values into the boxes fires each TextChanged handler,
                // which writes the value straight back. For the order number this also runs
                // validation. Empty values stay empty here, and RefreshView at the end fills in
                // the placeholders.
                btnContinue.Enabled = MyController.EnableContinueBtn;
                txtOrderNumber.Text = this.MyController.OrderNumber;
                txtFirstName.Text = this.MyController.FirstName;
                txtLastName.Text = this.MyController.LastName;
                txtPhone.Text = this.MyController.PhoneNumber;
                txtEmail.Text = this.MyController.Email;
                if (this.MyController.BiometricIDEnabled)
                {
                    // The biometric layout moves the heading from the designer's x = 60 to x =
                    // 224, the column where all the biometric labels and pickers sit.
                    this.lblCountrySizes.DatabaseKey = "FormSimplePassportEnterOrder.IDSettings"; //change required field label
                    this.lblCountrySizes.Location = new Point(224, 312);
                    // This clears the ID type and age lists and sets the country text. The
                    // resulting TextChanged cascade refills both lists.
                    LoadBiometricIDTypes();
                    if (
                        this.MyController.BiometricAvailableServiceLevels != null &&
                        this.MyController.BiometricAvailableServiceLevels.Count > 0
                        )
                    {
                        this.dlistServiceLevel.Visible = true;
                        this.lblServiceLevel.Visible = true;
                        this.dlistServiceLevel.ListItemDBKeys.Clear();
                        // A negative default means nothing is preselected, so a "selection
                        // required" entry is put at index 0. List indices are then one higher than
                        // the controller's: levels [A, B] become [Required, A, B].
                        // dlistServiceLevel_OnItemSelected subtracts 1 when the default is -1.
                        if (this.MyController.BiometricDefaultServiceLevel < 0)
                        {
                            this.dlistServiceLevel.ListItemDBKeys.Add("FormSimplePassportEnterOrder.SelectionRequired");
                            this.dlistServiceLevel.ListItemDBKeys.AddRange(this.MyController.BiometricAvailableServiceLevels);
                            this.dlistServiceLevel.SelectedIndex = 0;
                        }
                        else
                        {
                            this.dlistServiceLevel.ListItemDBKeys.AddRange(this.MyController.BiometricAvailableServiceLevels);
                            // With a default present, list indices match the controller's list one
                            // to one. The controller's current index is selected directly.
                            this.dlistServiceLevel.SelectedIndex = this.MyController.BiometricSelectedServiceLevelIndex;
                        }
                    }
                }
                else
                {
                    this.lblCountrySizes.DatabaseKey = "IDPhoto.CountrySizes"; //change required field label back
                    // Non-biometric mode rebuilds every country/size row from the controller.
                    LoadPassportCountryList();
                }
            }
            catch (Exception e)
            {
                // Any failure above is logged and activation still goes on to RefreshView, so the
                // screen can be left partly filled.
                _logger.LogErr("Exception occurreed while activating the form. {0}", e.ToString());
            }
            // Sets the Continue button state and fills placeholders into any field that is still
            // empty.
            RefreshView();
        }

        #endregion View Overrides

        #region Event Handlers

        /// <summary>
        /// Continue button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                // A negative index means no service level has been chosen. The dialog lists every
                // available level's localized text joined by ", ", for example "A, B", and the
                // method returns without continuing. If building the dialog throws, the error is
                // logged and the notice and Continue steps still run.
                if (this.MyController.BiometricSelectedServiceLevelIndex < 0) //must select proper selected service level before continuing
                {
                    var strLevels = "";
                    foreach (var level in this.MyController.BiometricAvailableServiceLevels)
                    {
                        if (strLevels.Length > 0) { strLevels += ", "; }
                        strLevels += MediaSupport.Instance.GetTextString(level);
                    }
                    var dlg = new SimpleDialogHelperXL();
                    dlg.TitleText = "";
                    dlg.LabelDatabaseKeys = "Common.OK";
                    dlg.LabelColorKeys = "Text.White";
                    dlg.ButtonDatabaseKeys = "SimpleDialog.Button.Primary";
                    dlg.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
                    dlg.MessageText = MediaSupport.Instance.GetTextStringSubst("FormSimplePassportEnterOrder.errServiceLevelSelection", new string[] { strLevels });
                    dlg.ShowDialog();
                    return; //You must select a service level before continuing.
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while displaying the dialog. {0}", ex.ToString());
            }

            //Show Notice before printing passport
            var keyNoticeRoot = "IDPhotoPrivate" + "\\" + "CountryListForNotice";
            // Each subkey under IDPhotoPrivate\CountryListForNotice names a country that has a
            // notice. A notice is shown when the current biometric country's code contains the
            // subkey name as a substring. The break stops after the first notice shown, so at most
            // one appears. If a dialog throws, the error is logged and the next subkey is tried.
            var keyCountryList = new List<string>(Cfg.GetSubKeyNames(keyNoticeRoot));
            foreach (var countyName in keyCountryList)
            {
                if (this.MyController.GetBiometricCountryCode(this.MyController.BiometricCountry).Contains(countyName)) //we have notice for this country
                {
                    try
                    {
                        var keyNotice = keyNoticeRoot + "\\" + countyName;
                        var dlg = new SimpleDialogHelperXL();
                        // Every dialog property comes from that country's key, and any missing
                        // value falls back to "".
                        dlg.TitleDatabaseKey = Cfg.GetString(keyNotice, "Title", "");
                        dlg.LabelDatabaseKeys = Cfg.GetString(keyNotice, "ButtonLabel", "");
                        dlg.LabelColorKeys = Cfg.GetString(keyNotice, "ButtonLabelColor", "");
                        dlg.ButtonDatabaseKeys = Cfg.GetString(keyNotice, "ButtonType", "");
                        dlg.BackgroundDatabaseKey = Cfg.GetString(keyNotice, "Background", "");
                        dlg.MessageDatabaseKey = Cfg.GetString(keyNotice, "Message", "");
                        dlg.ShowDialog();
                        break;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception occurred while deleteing the passport order. {0}", ex.ToString());
                    }
                }
            }

            // Reached on every path except the early return for a missing service level.
            this.MyController.ContinueBtnClicked();
        }

        /// <summary>
        /// Cancel button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            this.MyController.CancelBtnClicked();
        }

        /// <summary>
        /// Keeps radio-button behaviour. If the clicked toggle ends up unchecked, it is checked
        /// again and the method returns without telling the controller or refreshing. Otherwise
        /// every other row's toggle is unchecked, the controller records this row, and RefreshView
        /// re-syncs all toggles from the controller.
        /// </summary>
        private void itb_Click(object sender, EventArgs e)
        {
            try
            {
                ImageToggleButton itb = sender as ImageToggleButton;
                if (itb.Checked == false)
                {
                    itb.Checked = true;
                    return;
                }
                else
                {
                    for (int i = 0; i <= this.ssProductSelection.NumberOfRows; i++)
                    {
                        var otb = this.ssProductSelection.GetControlsInRow(i)[0] as ImageToggleButton;
                        if (!(otb.Equals(itb)) && otb.Checked == true)
                        {
                            otb.Checked = false;
                        }
                    }
                    // The size and country are recovered from the name "itb|size|country". The
                    // controller takes them in (country, size) order, so keys[2] comes before
                    // keys[1].
                    var keys = itb.Name.Split(SPACER);
                    this.MyController.SetIsPassportChecked(keys[2], keys[1]);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while handling a click event from a passport product toggle button. {0}", ex.ToString());
            }
            RefreshView();
        }

        /// <summary>
        /// Makes a tap on a row's label act like a tap on its toggle. It finds the row whose label
        /// is the sender, checks that row's toggle, and runs itb_Click on it. Because Checked is
        /// set true first, itb_Click takes the select branch.
        /// </summary>
        private void lbl_Click(object sender, EventArgs e)
        {
            try
            {
                TransparentLabel label = sender as TransparentLabel;
                for (int i = 0; i <= this.ssProductSelection.NumberOfRows; i++)
                {
                    var controls = ssProductSelection.GetControlsInRow(i);
                    var lbl = controls[1] as TransparentLabel;
                    var itb = controls[0] as ImageToggleButton;
                    if (lbl.Equals(label))
                    {
                        itb.Checked = true;
                        this.itb_Click(itb, e);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while handling a click event from a passport product label control. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Order number text change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtOrderNumber_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string messageKey = "";
                // The placeholder written by RefreshView is not an order number, so it is ignored
                // and the controller value is left unchanged. Empty text clears the controller's
                // order number.
                if (txtOrderNumber.Text.Equals(MediaSupport.Instance.GetTextString(keyOrderNumber))) { return; }
                if (String.IsNullOrEmpty(txtOrderNumber.Text))
                {
                    this.MyController.OrderNumber = "";
                    return;
                }
                // ValidateOrderNumber puts the media key of its error message into messageKey. On
                // failure the localized message is shown and the field is cleared. Clearing
                // re-enters this handler with empty text, which resets the controller's order
                // number to "".
                if(this.MyController.ValidateOrderNumber(txtOrderNumber.Text, ref messageKey) == false)
                {
                    var dlg = new SimpleDialogHelperXL();
                    dlg.TitleText = "";
                    dlg.LabelDatabaseKeys = "Common.OK";
                    dlg.LabelColorKeys = "Text.White";
                    dlg.ButtonDatabaseKeys = "SimpleDialog.Button.Primary";
                    dlg.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
                    dlg.MessageText = String.Format(MediaSupport.Instance.GetTextString(messageKey));
                    dlg.ShowDialog();
                    txtOrderNumber.Text = "";
                    return;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("An error occurred while validating the order number. {0}", ex.ToString());
                // After a validation exception the field is cleared and execution falls through,
                // so "" is stored below.
                txtOrderNumber.Text = "";
            }
            // Accepted text is stored in the controller and shown in the typed-text colour.
            // RefreshView then updates the Continue button for the new value.
            this.MyController.OrderNumber = txtOrderNumber.Text;
            txtOrderNumber.ForeColor = colorBlueText;
            txtOrderNumber.DeselectAll();
            RefreshView();
        }

        /// <summary>
        /// First name text change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFirstName_TextChanged(object sender, EventArgs e)
        {
            // The same placeholder rule applies. Names, phone and email are stored without
            // validation, and this handler does not refresh the view. Continue state is updated
            // when the field loses focus (txtField_Leave) or on the next refresh.
            if (txtFirstName.Text.Equals(MediaSupport.Instance.GetTextString(keyFirstName))) { return; }
            this.MyController.FirstName = txtFirstName.Text;
            txtFirstName.ForeColor = colorBlueText;
            txtFirstName.DeselectAll();
        }

        /// <summary>
        /// Last name text change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLastName_TextChanged(object sender, EventArgs e)
        {
            if (txtLastName.Text.Equals(MediaSupport.Instance.GetTextString(keyLastName))) { return; }
            this.MyController.LastName = txtLastName.Text;
            txtLastName.ForeColor = colorBlueText;
            txtLastName.DeselectAll();
        }

        /// <summary>
        /// Phone text change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPhone_TextChanged(object sender, EventArgs e)
        {
            if (txtPhone.Text.Equals(MediaSupport.Instance.GetTextString(keyPhone))) { return; }
            this.MyController.PhoneNumber = txtPhone.Text;
            txtPhone.ForeColor = colorBlueText;
            txtPhone.DeselectAll();
        }

        /// <summary>
        /// Email text change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEmail_TextChanged(object sender, EventArgs e)
        {
            if (txtEmail.Text.Equals(MediaSupport.Instance.GetTextString(keyEmail))) { return; }
            this.MyController.Email = txtEmail.Text;
            txtEmail.ForeColor = colorBlueText;
            txtEmail.DeselectAll();
        }

        /// <summary>
        /// Order number click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtOrderNumber_Click(object sender, EventArgs e)
        {
            // A hidden order field ignores clicks, including clicks on its border panel, which the
            // designer wires to this same handler.
            if(!_showOrderField) { return; }
            // The placeholder is cleared so the keyboard opens blank. Clear fires TextChanged with
            // "", which empties the controller's order number.
            if (txtOrderNumber.Text.Equals(MediaSupport.Instance.GetTextString(keyOrderNumber))) { txtOrderNumber.Clear(); }
            // The on-screen keyboard is shown only when MultiheadHelper.IsDPS is false.
            // ShowKeyboard returns null on cancel or failure, and "??" then keeps the current
            // text, which may now be empty because the placeholder was cleared.
            if (!MultiheadHelper.IsDPS)
            {
                txtOrderNumber.Text = ShowKeyboard(txtOrderNumber.Text) ?? txtOrderNumber.Text;
            }
        }


        /// <summary>
        /// First name click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFirstName_Click(object sender, EventArgs e)
        {
            // Same pattern as the order number click, without the visibility check.
            if (txtFirstName.Text.Equals(MediaSupport.Instance.GetTextString(keyFirstName))) { txtFirstName.Clear(); }
            if (!MultiheadHelper.IsDPS)
            {
                txtFirstName.Text = ShowKeyboard(txtFirstName.Text) ?? txtFirstName.Text;
            }
        }

        /// <summary>
        /// Last name click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLastName_Click(object sender, EventArgs e)
        {
            if (txtLastName.Text.Equals(MediaSupport.Instance.GetTextString(keyLastName))) { txtLastName.Clear(); }
            if (!MultiheadHelper.IsDPS)
            {
                txtLastName.Text = ShowKeyboard(txtLastName.Text) ?? txtLastName.Text;
            }
        }

        /// <summary>
        /// Phone click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPhone_Click(object sender, EventArgs e)
        {
            if (txtPhone.Text.Equals(MediaSupport.Instance.GetTextString(keyPhone))) { txtPhone.Clear(); }
            if (!MultiheadHelper.IsDPS)
            {
                txtPhone.Text = ShowKeyboard(txtPhone.Text) ?? txtPhone.Text;
            }
        }

        /// <summary>
        /// Email click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEmail_Click(object sender, EventArgs e)
        {
            if (txtEmail.Text.Equals(MediaSupport.Instance.GetTextString(keyEmail))) { txtEmail.Clear(); }
            if (!MultiheadHelper.IsDPS)
            {
                txtEmail.Text = ShowKeyboard(txtEmail.Text) ?? txtEmail.Text;
            }
        }

        /// <summary>
        /// Shared by all five text boxes. Leaving any of them restores placeholders in empty fields
        /// and re-evaluates the Continue button.
        /// </summary>
        private void txtField_Leave(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// Gets called when the text field for the country is updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCountry_TextChanged(object sender, EventArgs e)
        {
            // The first step of the cascade from country to ID types to ages. The country is
            // stored, the ID type list is refilled from the controller, and the previous ID type
            // stays selected if it is still offered. Otherwise index 0 is used: when
            // btnSelectCountry_Click has cleared the ID type to "", IndexOf gives -1 and the first
            // type is chosen.
            try
            {
                this.MyController.BiometricCountry = this.txtCountry.Text; //show ID types available for this country
                this.dlistIDType.ListItemDBKeys.Clear();
                this.dlistIDType.ListItemDBKeys.AddRange(this.MyController.BiometricIDTypes); //show available ID Types for this country
                var indx = this.dlistIDType.ListItemDBKeys.IndexOf(this.MyController.BiometricIDType);
                this.dlistIDType.SelectedIndex = indx >= 0 ? indx : 0; //select first one
                // The ID type handler is called directly with null args; it reads only the list's
                // SelectedText.
                this.dlistIDType_OnItemSelected(this.dlistIDType, null); //this will also reinitialize the list of sizes
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while selecting a country for a biometric passport product. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Gets called when the document type has been updated.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="args"></param>
        private void dlistIDType_OnItemSelected(object list, DropListArgs args)
        {
            try
            {
                // The second step of the cascade. The chosen ID type is stored, the age list is
                // refilled, and the previous age is kept if still offered, otherwise the first one
                // is selected. The age handler is then called directly.
                this.MyController.BiometricIDType = this.dlistIDType.SelectedText; //show ages available for this ID/country combination
                this.dlistAge.ListItemDBKeys.Clear();
                this.dlistAge.ListItemDBKeys.AddRange(this.MyController.BiometricAges); //show available ages for this ID/country combination
                var indx = this.dlistAge.ListItemDBKeys.IndexOf(this.MyController.BiometricAge);
                this.dlistAge.SelectedIndex = indx >= 0 ? indx : 0; //select first one
                this.dlistAge_OnItemSelected(this.dlistAge, null); //this will also reinitialize the list of sizes
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while selecting a biometric document type. {0}", ex.ToString());
            }
        }
        /// <summary>
        /// Gets called when the age has been updated
        /// </summary>
        /// <param name="list"></param>
        /// <param name="args"></param>
        private void dlistAge_OnItemSelected(object list, DropListArgs args)
        {
            this.MyController.BiometricAge = this.dlistAge.SelectedText; //this will also reinitialize the list of sizes
        }

        /// <summary>
        /// Gets called when the service level has been updated
        /// </summary>
        /// <param name="list"></param>
        /// <param name="args"></param>
        private void dlistServiceLevel_OnItemSelected(object list, DropListArgs args)
        {
            try
            {
                // Maps the list index to the controller's index. With a default of -1 the list
                // starts with the "selection required" entry: index 0 becomes -1, which makes
                // Continue stop, and index n becomes n - 1.
                if (this.MyController.BiometricDefaultServiceLevel != -1)
                {
                    this.MyController.BiometricSelectedServiceLevelIndex = this.dlistServiceLevel.SelectedIndex;
                }
                else
                {
                    this.MyController.BiometricSelectedServiceLevelIndex = this.dlistServiceLevel.SelectedIndex - 1;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while selecting a default service level. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Countries have not been listed.  Show popup with a full list for the user to pick from.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectCountry_Click(object sender, EventArgs e)
        {
            // The country picker runs modally over a shading form. The country is applied only
            // when the result is OK and the choice differs. ID type and age are cleared first so
            // the cascade falls back to the first entries. Setting txtCountry.Text then starts
            // that cascade.
            var dlg =new SimplePassportCountryDlgXL();
            var shadeForm = new FormShadedBackgroundXL();
            try
            {
                shadeForm.Show();
                dlg.Countries = this.MyController.BiometricCountries;
                dlg.SelectedCountry = this.MyController.BiometricCountry;
                dlg.TopMost = true;
                dlg.ShowDialog();
                if (dlg.DialogResult == DialogResult.OK && this.MyController.BiometricCountry != dlg.SelectedCountry)
                {
                    this.MyController.BiometricIDType = "";
                    this.MyController.BiometricAge = "";
                    this.MyController.BiometricCountry = dlg.SelectedCountry;
                    txtCountry.Text = this.MyController.BiometricCountry; //triggers loading id types and ages
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while displaying the country selection dialog {0}", ex.ToString());
            }
            // Runs after the try block, so the dialog is disposed and the shade closed even when
            // showing the dialog failed.
            if (dlg != null) { dlg.Dispose(); dlg = null; }
            if (shadeForm != null) { shadeForm.Close(); shadeForm = null; }
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Puts placeholders into empty fields in the placeholder colour. Writing a placeholder
        /// fires that field's TextChanged, which returns early, so the controller value stays
        /// empty. In non-biometric mode the toggles are then re-synced from the controller.
        /// </summary>
        private void RefreshView()
        {
            try
            {
                btnContinue.Enabled = MyController.EnableContinueBtn;
                if (String.IsNullOrEmpty(txtOrderNumber.Text)) { txtOrderNumber.Text = MediaSupport.Instance.GetTextString(keyOrderNumber); txtOrderNumber.ForeColor = colorLightBlueText; }
                if (String.IsNullOrEmpty(txtFirstName.Text)) { txtFirstName.Text = MediaSupport.Instance.GetTextString(keyFirstName); txtFirstName.ForeColor = colorLightBlueText; }
                if (String.IsNullOrEmpty(txtLastName.Text)) { txtLastName.Text = MediaSupport.Instance.GetTextString(keyLastName); txtLastName.ForeColor = colorLightBlueText; }
                if (String.IsNullOrEmpty(txtPhone.Text)) { txtPhone.Text = MediaSupport.Instance.GetTextString(keyPhone); txtPhone.ForeColor = colorLightBlueText; }
                if (String.IsNullOrEmpty(txtEmail.Text)) { txtEmail.Text = MediaSupport.Instance.GetTextString(keyEmail); txtEmail.ForeColor = colorLightBlueText; }
                if (!this.MyController.BiometricIDEnabled) { RefreshPassportCountryList(); }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while refreshing the view. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Loads/updates the full passport list for the current print category.
        /// This will create/update the entire table and load the preferences.
        /// </summary>
        private void LoadPassportCountryList()
        {
            // Counts rows across all countries, one per (country, size) pair. For example, two
            // countries with three and two sizes produce rows 0 to 4.
            int rowIndx = 0;
            try
            {
                // Existing rows are removed first so repeated activation does not duplicate them.
                this.ssProductSelection.RemoveAllRows(); //prep to fill in the list
                foreach (var countryName in this.MyController.PassportCountries)
                {
                    foreach (var sizeName in this.MyController.GetPassportCountryProducts(countryName))
                    {
                        ArrayList buttonRow = new ArrayList();

                        // Gives each row's controls a name such as "|size|country", so the click
                        // and refresh code can recover the pair from Name alone.
                        var controlName = SPACER + sizeName + SPACER + countryName;

                        ImageToggleButton itb = new ImageToggleButton();
                        itb.DatabaseKey = "SimpleMode.Common.btnRadio";
                        itb.Tag = "itb" + controlName;
                        itb.Name = "itb" + controlName;
                        itb.Size = new Size(85, 85);
                        itb.Click += new EventHandler(this.itb_Click);
                        // The initial check state comes from the controller, not from any earlier
                        // toggle.
                        itb.Checked = this.MyController.GetIsPassportChecked(countryName, sizeName);
                        buttonRow.Add(itb);

                        // The size text comes from GetMetricOrEnglishKey applied to the size name,
                        // and the country text from the controller's text key. Both are localized
                        // here, and the label is given the combined "country - size" string.
                        var sizeText = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(sizeName));
                        var countryText = MediaSupport.Instance.GetTextString(this.MyController.GetPassportCountryTextKey(countryName));

                        TransparentLabel lbl = new TransparentLabel();
                        lbl.Size = new Size(560, 85);
                        lbl.TextDatabaseKey = countryText + " - " + sizeText;
                        lbl.FontCategory = TextCategory.SimpleLabel;
                        lbl.TextColorKey = "Text.SimpleLabels";
                        lbl.TextAlign = ContentAlignment.MiddleLeft;
                        lbl.Tag = "lbl" + controlName;
                        lbl.Name = "lbl" + controlName;
                        lbl.Click += new EventHandler(this.lbl_Click);
                        buttonRow.Add(lbl);
                        // The row index is incremented after each add, so rows are placed in the
                        // order countries and then sizes are enumerated.
                        this.ssProductSelection.AddControls(buttonRow, rowIndx++);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while initializing the listbox of passport products. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Loads/updates the full ID list for the biometric passport products.
        /// </summary>
        private void LoadBiometricIDTypes()
        {
            try
            {
                dlistIDType.ListItemDBKeys.Clear();
                dlistAge.ListItemDBKeys.Clear();
                // Only the lists are cleared here. Setting the country text triggers
                // txtCountry_TextChanged, which refills the ID types and then the ages.
                txtCountry.Text = this.MyController.BiometricCountry;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while loading biometric document types. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Refreshes the values/selections of the full passport list for the current print category.
        /// This will not reinitialize the list or the selection indexes.
        /// </summary>
        private void RefreshPassportCountryList()
        {
            try
            {
                // Reads country and size back from each toggle's name and updates its Checked
                // state from the controller. Rows and their order are left unchanged.
                for (int i = 0; i <= this.ssProductSelection.NumberOfRows; i++)
                {
                    var typb = this.ssProductSelection.GetControlsInRow(i)[0] as ImageToggleButton;
                    var keys = typb.Name.Split(SPACER);
                    string countryName = keys[2];
                    string sizeName = keys[1];
                    typb.Checked = this.MyController.GetIsPassportChecked(countryName, sizeName);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while refreshing listbox of passport products. {0}", ex.ToString());
            }
        }

        protected string ShowKeyboard(string strMsg)
        {
            IKeyboard Keyboard = null;
            string newValue = null;

            try
            {
                Keyboard = Velneto.PM.Views.Keyboards.KeyboardFactoryXL.getKeyboardDialog();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while getting an on-screen keyboard dialog. {0}", ex.ToString());
                return null;
            }
            Keyboard.setTextRequired(false);
            Keyboard.setNumberOfLines(1);
            Keyboard.setMaxLineLength(255);
            Keyboard.setLineText(1, "");
            Keyboard.setLineText(2, strMsg);
            Keyboard.setLineText(3, "");

            Keyboard.setAudioTag(null);
            System.Windows.Forms.DialogResult returnResult;
            try
            {
                returnResult = Keyboard.doTheDialog(this);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while attempting to display an on-screen keyboard dialog. {0}", ex.ToString());
                returnResult = System.Windows.Forms.DialogResult.Abort;
            }

            if (returnResult == System.Windows.Forms.DialogResult.OK)
            {
                newValue = Keyboard.getLineText(2);
            }
            return newValue;
        }


        /// <summary>
        /// One font, looked up by descriptor, replaces the designer font on all five entry boxes.
        /// It must run after InitializeComponent has created them.
        /// </summary>
        private void SetTextBoxFonts()
        {
            var font = MediaSupport.Instance.GetFontForDescriptor("PASSPORTENTERORDER_TEXTBOX");
            this.txtOrderNumber.Font = font;
            this.txtFirstName.Font = font;
            this.txtLastName.Font = font;
            this.txtPhone.Font = font;
            this.txtEmail.Font = font;
        }

        #endregion Private Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the base form disposes
            // the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCountrySizes = new TransparentLabel();
            this.lblOrderNumber = new TransparentLabel();
            this.borderOrderNumber = new BorderPanel();
            this.borderFirstname = new BorderPanel();
            this.borderLastname = new BorderPanel();
            this.borderEmail = new BorderPanel();
            this.borderPhone = new BorderPanel();
            this.ssProductSelection = new SmoothScrollBox();
            this.txtOrderNumber = new TextBox();
            this.txtFirstName = new TextBox();
            this.txtLastName = new TextBox();
            this.txtPhone = new TextBox();
            this.txtEmail = new TextBox();
            this.imgRequired2 = new ImageBox();
            this.imgRequired = new ImageBox();
            this.lblRequired = new TransparentLabel();
            this.lblIDType = new TransparentLabel();
            this.lblAge = new TransparentLabel();
            this.lblCountry = new TransparentLabel();
            this.dlistAge = new DropList();
            this.dlistIDType = new DropList();
            this.btnSelectCountry = new ImageButton();
            this.lblSelectCountry = new TransparentLabel();
            this.txtCountry = new TransparentLabel();
            this.imgCountry = new ImageBox();
            this.lblServiceLevel = new TransparentLabel();
            this.dlistServiceLevel = new DropList();
            this.SuspendLayout();
            //
            // lblCountrySizes
            //
            this.lblCountrySizes.DatabaseKey = "IDPhoto.CountrySizes";
            this.lblCountrySizes.Font = new Font("Arial", 10F);
            this.lblCountrySizes.FontCategory = TextCategory.SimpleTitle;
            this.lblCountrySizes.ForeColor = Color.FromArgb(65, 65, 65);
            this.lblCountrySizes.IdentifierForControl = null;
            this.lblCountrySizes.Location = new Point(60, 312);
            this.lblCountrySizes.Name = "lblCountrySizes";
            this.lblCountrySizes.Size = new Size(310, 120);
            this.lblCountrySizes.StaticContentControl = true;
            this.lblCountrySizes.TabIndex = 323;
            this.lblCountrySizes.Text = "label";
            this.lblCountrySizes.TextAlign = ContentAlignment.MiddleLeft;
            this.lblCountrySizes.TextAlignLocked = false;
            this.lblCountrySizes.TextColorKey = "Text.SimpleLabels";
            this.lblCountrySizes.TextDatabaseKey = "IDPhoto.CountrySizes";
            this.lblCountrySizes.TextFontCategory = TextCategory.SimpleTitle;
            this.lblCountrySizes.TextMargin = 0;
            this.lblCountrySizes.TextOpacity = 255;
            this.lblCountrySizes.TextTrimming = StringTrimming.Word;
            this.lblCountrySizes.TextUseParentText = true;
            this.lblCountrySizes.Trimming = StringTrimming.Word;
            //
            // lblOrderNumber
            //
            this.lblOrderNumber.DatabaseKey = "FormEnterOrder.lblOrderInformation";
            this.lblOrderNumber.Font = new Font("Arial", 10F);
            this.lblOrderNumber.FontCategory = TextCategory.SimpleTitle;
            this.lblOrderNumber.ForeColor = Color.FromArgb(65, 65, 65);
            this.lblOrderNumber.IdentifierForControl = null;
            this.lblOrderNumber.Location = new Point(1413, 312);
            this.lblOrderNumber.Name = "lblOrderNumber";
            this.lblOrderNumber.Size = new Size(310, 120);
            this.lblOrderNumber.StaticContentControl = true;
            this.lblOrderNumber.TabIndex = 324;
            this.lblOrderNumber.Text = "label";
            this.lblOrderNumber.TextAlign = ContentAlignment.MiddleLeft;
            this.lblOrderNumber.TextAlignLocked = false;
            this.lblOrderNumber.TextColorKey = "Text.SimpleLabels";
            this.lblOrderNumber.TextDatabaseKey = "FormEnterOrder.lblOrderInformation";
            this.lblOrderNumber.TextFontCategory = TextCategory.SimpleTitle;
            this.lblOrderNumber.TextMargin = 0;
            this.lblOrderNumber.TextOpacity = 255;
            this.lblOrderNumber.TextTrimming = StringTrimming.Word;
            this.lblOrderNumber.TextUseParentText = true;
            this.lblOrderNumber.Trimming = StringTrimming.Word;
            //
            // borderOrderNumber
            //
            this.borderOrderNumber.DatabaseKey = "FormSimplePassportEnterOrder.textField";
            this.borderOrderNumber.Location = new Point(1413, 474);
            this.borderOrderNumber.Name = "borderOrderNumber";
            this.borderOrderNumber.Size = new Size(390, 60);
            this.borderOrderNumber.TabIndex = 341;
            this.borderOrderNumber.Click += new EventHandler(this.txtOrderNumber_Click);
            //
            // borderFirstname
            //
            this.borderFirstname.DatabaseKey = "FormSimplePassportEnterOrder.textField";
            this.borderFirstname.Location = new Point(1413, 544);
            this.borderFirstname.Name = "borderFirstname";
            this.borderFirstname.Size = new Size(390, 60);
            this.borderFirstname.TabIndex = 340;
            this.borderFirstname.Click += new EventHandler(this.txtFirstName_Click);
            //
            // borderLastname
            //
            this.borderLastname.DatabaseKey = "FormSimplePassportEnterOrder.textField";
            this.borderLastname.Location = new Point(1413, 614);
            this.borderLastname.Name = "borderLastname";
            this.borderLastname.Size = new Size(390, 60);
            this.borderLastname.TabIndex = 339;
            this.borderLastname.Click += new EventHandler(this.txtLastName_Click);
            //
            // borderEmail
            //
            this.borderEmail.DatabaseKey = "FormSimplePassportEnterOrder.textField";
            this.borderEmail.Location = new Point(1413, 754);
            this.borderEmail.Name = "borderEmail";
            this.borderEmail.Size = new Size(390, 60);
            this.borderEmail.TabIndex = 338;
            this.borderEmail.Click += new EventHandler(this.txtEmail_Click);
            //
            // borderPhone
            //
            this.borderPhone.DatabaseKey = "FormSimplePassportEnterOrder.textField";
            this.borderPhone.Location = new Point(1413, 684);
            this.borderPhone.Name = "borderPhone";
            this.borderPhone.Size = new Size(390, 60);
            this.borderPhone.TabIndex = 337;
            this.borderPhone.Click += new EventHandler(this.txtPhone_Click);
            //
            // ssProductSelection
            //
            this.ssProductSelection.AllowDeselection = false;
            this.ssProductSelection.AllowScrollWrap = false;
            this.ssProductSelection.AllowSlideScrolling = true;
            this.ssProductSelection.BackColor = Color.White;
            this.ssProductSelection.BackgroundImageKey = "FormSimplePassportEnterOrder.listBackground";
            this.ssProductSelection.BorderAroundScrollList = 1;
            this.ssProductSelection.BorderBetweenControls = 0;
            this.ssProductSelection.BorderBetweenRows = 2;
            this.ssProductSelection.BorderSize = 1;
            this.ssProductSelection.CausesValidation = false;
            this.ssProductSelection.DownButtonImageKey = "FormSimpleOrdersBase.btnScrollDown";
            this.ssProductSelection.EnhanceSlideScrollingControl = 0;
            this.ssProductSelection.ForeColor = Color.Black;
            this.ssProductSelection.HideControlsIfNoScrolling = false;
            this.ssProductSelection.HideScrollBar = false;
            this.ssProductSelection.HorizontalBuffer = 0;
            this.ssProductSelection.ImageKeyBackground = "FormSimplePassportEnterOrder.listBackground";
            this.ssProductSelection.ImageKeyDivider = "FormSimple.Common.scrollBoxLine";
            this.ssProductSelection.ImageKeyDownButton = "FormSimpleOrdersBase.btnScrollDown";
            this.ssProductSelection.ImageKeyScrollBar = "SimpleMode.Knumber.scrollBar";
            this.ssProductSelection.ImageKeyScrollKnob = "FormSimpleOrdersBase.btnScrollScrubber";
            this.ssProductSelection.ImageKeySelectionBox = null;
            this.ssProductSelection.ImageKeyUpButton = "FormSimpleOrdersBase.btnScrollUp";
            this.ssProductSelection.LeftMargin = 0;
            this.ssProductSelection.Location = new Point(30, 433);
            this.ssProductSelection.Margin = new Padding(0);
            this.ssProductSelection.Name = "ssProductSelection";
            this.ssProductSelection.NumberOfSelectedRow = -1;
            this.ssProductSelection.PauseLayoutRedrawing = false;
            this.ssProductSelection.PauseUpdating = false;
            this.ssProductSelection.ScrollBarAppearance = ScrollBarType.None;
            this.ssProductSelection.ScrollBarImageKey = "SimpleMode.Knumber.scrollBar";
            this.ssProductSelection.ScrollingAmount = 1;
            this.ssProductSelection.ScrollingAppearance = ScrollBarType.None;
            this.ssProductSelection.ScrollingDirection = ScrollDirection.Vertical;
            this.ssProductSelection.ScrollingSpeed = 0;
            this.ssProductSelection.ScrollingSteps = 2;
            this.ssProductSelection.ScrollKnobImageKey = "FormSimpleOrdersBase.btnScrollScrubber";
            this.ssProductSelection.SelectedRow = -1;
            this.ssProductSelection.SelectionAlwaysVisible = false;
            this.ssProductSelection.ShowSelectedRow = false;
            this.ssProductSelection.Size = new Size(1255, 609);
            this.ssProductSelection.TabIndex = 347;
            this.ssProductSelection.TopMargin = 0;
            this.ssProductSelection.TopRowAlwaysSelected = false;
            this.ssProductSelection.UpButtonImageKey = "FormSimpleOrdersBase.btnScrollUp";
            this.ssProductSelection.UseDeselection = false;
            this.ssProductSelection.UseDividers = false;
            this.ssProductSelection.UseScrollWrap = false;
            this.ssProductSelection.UseSelectedRow = false;
            this.ssProductSelection.UseSelectionAlwaysVisible = false;
            this.ssProductSelection.UseSlideScrolling = true;
            this.ssProductSelection.UseSnapToGrid = true;
            this.ssProductSelection.UseTopRowAlwaysSelected = false;
            this.ssProductSelection.UseVerticalDivider = false;
            this.ssProductSelection.VerticalBuffer = 2;
            this.ssProductSelection.VerticalDividerImageKey = "FormSimple.Common.scrollBoxLine";
            //
            // txtOrderNumber
            //
            this.txtOrderNumber.BorderStyle = BorderStyle.None;
            this.txtOrderNumber.ForeColor = Color.FromArgb(130, 187, 228);
            this.txtOrderNumber.Location = new Point(1423, 494);
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtOrderNumber.Size = new Size(370, 19);
            this.txtOrderNumber.TabIndex = 351;
            this.txtOrderNumber.Text = "Order Number";
            this.txtOrderNumber.Click += new EventHandler(this.txtOrderNumber_Click);
            this.txtOrderNumber.TextChanged += new EventHandler(this.txtOrderNumber_TextChanged);
            this.txtOrderNumber.Leave += new EventHandler(this.txtField_Leave);
            //
            // txtFirstName
            //
            this.txtFirstName.BorderStyle = BorderStyle.None;
            this.txtFirstName.ForeColor = Color.FromArgb(130, 187, 228);
            this.txtFirstName.Location = new Point(1423, 564);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new Size(370, 19);
            this.txtFirstName.TabIndex = 352;
            this.txtFirstName.Text = "First Name";
            this.txtFirstName.Click += new EventHandler(this.txtFirstName_Click);
            this.txtFirstName.TextChanged += new EventHandler(this.txtFirstName_TextChanged);
            this.txtFirstName.Leave += new EventHandler(this.txtField_Leave);
            //
            // txtLastName
            //
            this.txtLastName.BorderStyle = BorderStyle.None;
            this.txtLastName.ForeColor = Color.FromArgb(130, 187, 228);
            this.txtLastName.Location = new Point(1423, 634);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new Size(370, 19);
            this.txtLastName.TabIndex = 353;
            this.txtLastName.Text = "Last Name";
            this.txtLastName.Click += new EventHandler(this.txtLastName_Click);
            this.txtLastName.TextChanged += new EventHandler(this.txtLastName_TextChanged);
            this.txtLastName.Leave += new EventHandler(this.txtField_Leave);
            //
            // txtPhone
            //
            this.txtPhone.BorderStyle = BorderStyle.None;
            this.txtPhone.ForeColor = Color.FromArgb(130, 187, 228);
            this.txtPhone.Location = new Point(1423, 704);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new Size(370, 19);
            this.txtPhone.TabIndex = 354;
            this.txtPhone.Text = "Phone Number";
            this.txtPhone.Click += new EventHandler(this.txtPhone_Click);
            this.txtPhone.TextChanged += new EventHandler(this.txtPhone_TextChanged);
            this.txtPhone.Leave += new EventHandler(this.txtField_Leave);
            //
            // txtEmail
            //
            this.txtEmail.BorderStyle = BorderStyle.None;
            this.txtEmail.ForeColor = Color.FromArgb(130, 187, 228);
            this.txtEmail.Location = new Point(1423, 774);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(370, 19);
            this.txtEmail.TabIndex = 355;
            this.txtEmail.Text = "Email";
            this.txtEmail.Click += new EventHandler(this.txtEmail_Click);
            this.txtEmail.TextChanged += new EventHandler(this.txtEmail_TextChanged);
            this.txtEmail.Leave += new EventHandler(this.txtField_Leave);
            //
            // imgRequired2
            //
            this.imgRequired2.DatabaseKey = "FormSimplePassportEnterOrder.imgRequired";
            this.imgRequired2.IdentifierForControl = "FormSimplePassportEnterOrder.imgRequired";
            this.imgRequired2.ImageFilePath = null;
            this.imgRequired2.Location = new Point(1743, 474);
            this.imgRequired2.Name = "imgRequired2";
            this.imgRequired2.Size = new Size(60, 60);
            this.imgRequired2.StaticContentControl = false;
            this.imgRequired2.TabIndex = 361;
            //
            // imgRequired
            //
            this.imgRequired.DatabaseKey = "FormSimplePassportEnterOrder.imgRequired";
            this.imgRequired.IdentifierForControl = "FormSimplePassportEnterOrder.imgRequired";
            this.imgRequired.ImageFilePath = null;
            this.imgRequired.Location = new Point(1391, 411);
            this.imgRequired.Name = "imgRequired";
            this.imgRequired.Size = new Size(60, 60);
            this.imgRequired.StaticContentControl = false;
            this.imgRequired.TabIndex = 360;
            //
            // lblRequired
            //
            this.lblRequired.DatabaseKey = "FormSimplePassportEnterOrder.Required";
            this.lblRequired.FontCategory = TextCategory.SimpleSubLabel;
            this.lblRequired.ForeColor = Color.FromArgb(65, 65, 65);
            this.lblRequired.IdentifierForControl = null;
            this.lblRequired.Location = new Point(1442, 411);
            this.lblRequired.Name = "lblRequired";
            this.lblRequired.Size = new Size(351, 60);
            this.lblRequired.StaticContentControl = true;
            this.lblRequired.TabIndex = 359;
            this.lblRequired.Text = "label";
            this.lblRequired.TextAlign = ContentAlignment.MiddleLeft;
            this.lblRequired.TextAlignLocked = false;
            this.lblRequired.TextColorKey = "Text.BlueButton";
            this.lblRequired.TextDatabaseKey = "FormSimplePassportEnterOrder.Required";
            this.lblRequired.TextFontCategory = TextCategory.SimpleSubLabel;
            this.lblRequired.TextMargin = 0;
            this.lblRequired.TextOpacity = 255;
            this.lblRequired.TextTrimming = StringTrimming.Word;
            this.lblRequired.TextUseParentText = true;
            this.lblRequired.Trimming = StringTrimming.Word;
            //
            // lblIDType
            //
            this.lblIDType.DatabaseKey = "FormSimplePassportEnterOrder.lblIDType";
            this.lblIDType.FontCategory = TextCategory.SimpleSmallLabel;
            this.lblIDType.ForeColor = Color.FromArgb(65, 65, 65);
            this.lblIDType.IdentifierForControl = null;
            this.lblIDType.Location = new Point(224, 559);
            this.lblIDType.Name = "lblIDType";
            this.lblIDType.Size = new Size(395, 30);
            this.lblIDType.StaticContentControl = true;
            this.lblIDType.TabIndex = 373;
            this.lblIDType.Text = "label";
            this.lblIDType.TextAlign = ContentAlignment.BottomLeft;
            this.lblIDType.TextAlignLocked = false;
            this.lblIDType.TextColorKey = "Text.SimpleLabels";
            this.lblIDType.TextDatabaseKey = "FormSimplePassportEnterOrder.lblIDType";
            this.lblIDType.TextFontCategory = TextCategory.SimpleSmallLabel;
            this.lblIDType.TextMargin = 0;
            this.lblIDType.TextOpacity = 255;
            this.lblIDType.TextTrimming = StringTrimming.Word;
            this.lblIDType.TextUseParentText = true;
            this.lblIDType.Trimming = StringTrimming.Word;
            //
            // lblAge
            //
            this.lblAge.DatabaseKey = "FormSimplePassportEnterOrder.lblAge";
            this.lblAge.FontCategory = TextCategory.SimpleSmallLabel;
            this.lblAge.ForeColor = Color.FromArgb(65, 65, 65);
            this.lblAge.IdentifierForControl = null;
            this.lblAge.Location = new Point(224, 679);
            this.lblAge.Name = "lblAge";
            this.lblAge.Size = new Size(395, 30);
            this.lblAge.StaticContentControl = true;
            this.lblAge.TabIndex = 372;
            this.lblAge.Text = "label";
            this.lblAge.TextAlign = ContentAlignment.BottomLeft;
            this.lblAge.TextAlignLocked = false;
            this.lblAge.TextColorKey = "Text.SimpleLabels";
            this.lblAge.TextDatabaseKey = "FormSimplePassportEnterOrder.lblAge";
            this.lblAge.TextFontCategory = TextCategory.SimpleSmallLabel;
            this.lblAge.TextMargin = 0;
            this.lblAge.TextOpacity = 255;
            this.lblAge.TextTrimming = StringTrimming.Word;
            this.lblAge.TextUseParentText = true;
            this.lblAge.Trimming = StringTrimming.Word;
            //
            // lblCountry
            //
            this.lblCountry.DatabaseKey = "FormSimplePassportEnterOrder.lblCountry";
            this.lblCountry.FontCategory = TextCategory.SimpleSmallLabel;
            this.lblCountry.ForeColor = Color.FromArgb(65, 65, 65);
            this.lblCountry.IdentifierForControl = null;
            this.lblCountry.Location = new Point(224, 439);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new Size(395, 30);
            this.lblCountry.StaticContentControl = true;
            this.lblCountry.TabIndex = 371;
            this.lblCountry.Text = "label";
            this.lblCountry.TextAlign = ContentAlignment.BottomLeft;
            this.lblCountry.TextAlignLocked = false;
            this.lblCountry.TextColorKey = "Text.SimpleLabels";
            this.lblCountry.TextDatabaseKey = "FormSimplePassportEnterOrder.lblCountry";
            this.lblCountry.TextFontCategory = TextCategory.SimpleSmallLabel;
            this.lblCountry.TextMargin = 0;
            this.lblCountry.TextOpacity = 255;
            this.lblCountry.TextTrimming = StringTrimming.Word;
            this.lblCountry.TextUseParentText = true;
            this.lblCountry.Trimming = StringTrimming.Word;
            //
            // dlistAge
            //
            this.dlistAge.ListBottomImageDBKey = "FormSimplePassportEnterOrder.dropdownBottom";
            this.dlistAge.ListItemImageDBKey = "FormSimplePassportEnterOrder.dropdownMenuItem";
            this.dlistAge.ListSelectionImageDBKey = "FormSimplePassportEnterOrder.dropdownButton";
            this.dlistAge.ListTopImageDBKey = "FormSimplePassportEnterOrder.dropdownTop";
            this.dlistAge.Location = new Point(224, 714);
            this.dlistAge.Name = "dlistAge";
            this.dlistAge.Size = new Size(618, 60);
            this.dlistAge.TabIndex = 370;
            this.dlistAge.TextAlign = ContentAlignment.MiddleLeft;
            this.dlistAge.TextAlignLocked = false;
            this.dlistAge.TextColorKey = "Text.BlueButton";
            this.dlistAge.TextDatabaseKey = "";
            this.dlistAge.TextFontCategory = TextCategory.ButtonText;
            this.dlistAge.TextLangLoaded = "English - US";
            this.dlistAge.TextLoaded = null;
            this.dlistAge.TextMargin = 7;
            this.dlistAge.TextOpacity = 255;
            this.dlistAge.TextTrimming = StringTrimming.Word;
            this.dlistAge.TextUseParentText = true;
            this.dlistAge.OnItemSelected += new DropList.OnItemSelectedHandler(this.dlistAge_OnItemSelected);
            //
            // dlistIDType
            //
            this.dlistIDType.ListBottomImageDBKey = "FormSimplePassportEnterOrder.dropdownBottom";
            this.dlistIDType.ListItemImageDBKey = "FormSimplePassportEnterOrder.dropdownMenuItem";
            this.dlistIDType.ListSelectionImageDBKey = "FormSimplePassportEnterOrder.dropdownButton";
            this.dlistIDType.ListTopImageDBKey = "FormSimplePassportEnterOrder.dropdownTop";
            this.dlistIDType.Location = new Point(224, 594);
            this.dlistIDType.Name = "dlistIDType";
            this.dlistIDType.Size = new Size(618, 60);
            this.dlistIDType.TabIndex = 369;
            this.dlistIDType.TextAlign = ContentAlignment.MiddleLeft;
            this.dlistIDType.TextAlignLocked = false;
            this.dlistIDType.TextColorKey = "Text.BlueButton";
            this.dlistIDType.TextDatabaseKey = "";
            this.dlistIDType.TextFontCategory = TextCategory.ButtonText;
            this.dlistIDType.TextLangLoaded = "English - US";
            this.dlistIDType.TextLoaded = null;
            this.dlistIDType.TextMargin = 7;
            this.dlistIDType.TextOpacity = 255;
            this.dlistIDType.TextTrimming = StringTrimming.Word;
            this.dlistIDType.TextUseParentText = true;
            this.dlistIDType.OnItemSelected += new DropList.OnItemSelectedHandler(this.dlistIDType_OnItemSelected);
            //
            // btnSelectCountry
            //
            this.btnSelectCountry.DatabaseKey = "SimpleMode.Common.btnPlus";
            this.btnSelectCountry.FontCategory = TextCategory.SimpleLabel;
            this.btnSelectCountry.Hilighted = false;
            this.btnSelectCountry.IdentifierForControl = null;
            this.btnSelectCountry.Location = new Point(629, 474);
            this.btnSelectCountry.Name = "btnSelectCountry";
            this.btnSelectCountry.SecureLogging = false;
            this.btnSelectCountry.Size = new Size(60, 60);
            this.btnSelectCountry.StaticContentControl = true;
            this.btnSelectCountry.TabIndex = 387;
            this.btnSelectCountry.Text = "imageButton1";
            this.btnSelectCountry.TextAlignLocked = false;
            this.btnSelectCountry.TextColorKey = null;
            this.btnSelectCountry.TextDatabaseKey = null;
            this.btnSelectCountry.TextFontCategory = TextCategory.SimpleLabel;
            this.btnSelectCountry.TextMargin = 0;
            this.btnSelectCountry.TextOpacity = 255;
            this.btnSelectCountry.TextTrimming = StringTrimming.Word;
            this.btnSelectCountry.TextUseParentText = false;
            this.btnSelectCountry.Trimming = StringTrimming.Word;
            this.btnSelectCountry.UseVisualStyleBackColor = true;
            this.btnSelectCountry.Click += new EventHandler(this.btnSelectCountry_Click);
            //
            // lblSelectCountry
            //
            this.lblSelectCountry.DatabaseKey = "FormSimplePassportEnterOrder.SelectCountry";
            this.lblSelectCountry.FontCategory = TextCategory.SimpleSmallLabel;
            this.lblSelectCountry.ForeColor = Color.White;
            this.lblSelectCountry.IdentifierForControl = null;
            this.lblSelectCountry.Location = new Point(700, 474);
            this.lblSelectCountry.Name = "lblSelectCountry";
            this.lblSelectCountry.Size = new Size(181, 60);
            this.lblSelectCountry.StaticContentControl = true;
            this.lblSelectCountry.TabIndex = 386;
            this.lblSelectCountry.Text = "label";
            this.lblSelectCountry.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSelectCountry.TextAlignLocked = false;
            this.lblSelectCountry.TextColorKey = "Text.SimpleLabels";
            this.lblSelectCountry.TextDatabaseKey = "FormSimplePassportEnterOrder.SelectCountry";
            this.lblSelectCountry.TextFontCategory = TextCategory.SimpleSmallLabel;
            this.lblSelectCountry.TextMargin = 0;
            this.lblSelectCountry.TextOpacity = 255;
            this.lblSelectCountry.TextTrimming = StringTrimming.Word;
            this.lblSelectCountry.TextUseParentText = true;
            this.lblSelectCountry.Trimming = StringTrimming.Word;
            //
            // txtCountry
            //
            this.txtCountry.DatabaseKey = "";
            this.txtCountry.FontCategory = TextCategory.ButtonText;
            this.txtCountry.ForeColor = Color.White;
            this.txtCountry.IdentifierForControl = null;
            this.txtCountry.Location = new Point(234, 474);
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Size = new Size(340, 60);
            this.txtCountry.StaticContentControl = true;
            this.txtCountry.TabIndex = 385;
            this.txtCountry.Text = "Country";
            this.txtCountry.TextAlign = ContentAlignment.MiddleLeft;
            this.txtCountry.TextAlignLocked = false;
            this.txtCountry.TextColorKey = "Text.BlueButton";
            this.txtCountry.TextDatabaseKey = "";
            this.txtCountry.TextFontCategory = TextCategory.ButtonText;
            this.txtCountry.TextMargin = 0;
            this.txtCountry.TextOpacity = 255;
            this.txtCountry.TextTrimming = StringTrimming.Word;
            this.txtCountry.TextUseParentText = true;
            this.txtCountry.Trimming = StringTrimming.Word;
            this.txtCountry.TextChanged += new EventHandler(this.txtCountry_TextChanged);
            //
            // imgCountry
            //
            this.imgCountry.DatabaseKey = "FormSimplePassportEnterOrder.textFieldMedium";
            this.imgCountry.IdentifierForControl = "FormSimplePassportEnterOrder.textFieldMedium";
            this.imgCountry.ImageFilePath = null;
            this.imgCountry.Location = new Point(224, 474);
            this.imgCountry.Name = "imgCountry";
            this.imgCountry.Size = new Size(360, 60);
            this.imgCountry.StaticContentControl = false;
            this.imgCountry.TabIndex = 384;
            //
            // lblServiceLevel
            //
            this.lblServiceLevel.DatabaseKey = "FormSimplePassportEnterOrder.ServiceLevel";
            this.lblServiceLevel.FontCategory = TextCategory.SimpleSmallLabel;
            this.lblServiceLevel.ForeColor = Color.FromArgb(65, 65, 65);
            this.lblServiceLevel.IdentifierForControl = null;
            this.lblServiceLevel.Location = new Point(224, 799);
            this.lblServiceLevel.Name = "lblServiceLevel";
            this.lblServiceLevel.Size = new Size(395, 30);
            this.lblServiceLevel.StaticContentControl = true;
            this.lblServiceLevel.TabIndex = 389;
            this.lblServiceLevel.Text = "label";
            this.lblServiceLevel.TextAlign = ContentAlignment.BottomLeft;
            this.lblServiceLevel.TextAlignLocked = false;
            this.lblServiceLevel.TextColorKey = "Text.SimpleLabels";
            this.lblServiceLevel.TextDatabaseKey = "FormSimplePassportEnterOrder.ServiceLevel";
            this.lblServiceLevel.TextFontCategory = TextCategory.SimpleSmallLabel;
            this.lblServiceLevel.TextMargin = 0;
            this.lblServiceLevel.TextOpacity = 255;
            this.lblServiceLevel.TextTrimming = StringTrimming.Word;
            this.lblServiceLevel.TextUseParentText = true;
            this.lblServiceLevel.Trimming = StringTrimming.Word;
            //
            // dlistServiceLevel
            //
            this.dlistServiceLevel.ListBottomImageDBKey = "FormSimplePassportEnterOrder.dropdownBottom";
            this.dlistServiceLevel.ListItemImageDBKey = "FormSimplePassportEnterOrder.dropdownMenuItem";
            this.dlistServiceLevel.ListSelectionImageDBKey = "FormSimplePassportEnterOrder.dropdownButton";
            this.dlistServiceLevel.ListTopImageDBKey = "FormSimplePassportEnterOrder.dropdownTop";
            this.dlistServiceLevel.Location = new Point(224, 834);
            this.dlistServiceLevel.Name = "dlistServiceLevel";
            this.dlistServiceLevel.Size = new Size(618, 60);
            this.dlistServiceLevel.TabIndex = 388;
            this.dlistServiceLevel.TextAlign = ContentAlignment.MiddleLeft;
            this.dlistServiceLevel.TextAlignLocked = false;
            this.dlistServiceLevel.TextColorKey = "Text.BlueButton";
            this.dlistServiceLevel.TextDatabaseKey = "";
            this.dlistServiceLevel.TextFontCategory = TextCategory.ButtonText;
            this.dlistServiceLevel.TextLangLoaded = "English - US";
            this.dlistServiceLevel.TextLoaded = null;
            this.dlistServiceLevel.TextMargin = 7;
            this.dlistServiceLevel.TextOpacity = 255;
            this.dlistServiceLevel.TextTrimming = StringTrimming.Word;
            this.dlistServiceLevel.TextUseParentText = true;
            this.dlistServiceLevel.OnItemSelected += new DropList.OnItemSelectedHandler(this.dlistServiceLevel_OnItemSelected);
            //
            // FormSimplePassportEnterOrderXL
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1920, 1080);
            this.Controls.Add(this.lblServiceLevel);
            this.Controls.Add(this.dlistServiceLevel);
            this.Controls.Add(this.btnSelectCountry);
            this.Controls.Add(this.lblSelectCountry);
            this.Controls.Add(this.txtCountry);
            this.Controls.Add(this.imgCountry);
            this.Controls.Add(this.lblIDType);
            this.Controls.Add(this.lblAge);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.dlistAge);
            this.Controls.Add(this.dlistIDType);
            this.Controls.Add(this.lblRequired);
            this.Controls.Add(this.imgRequired2);
            this.Controls.Add(this.imgRequired);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.txtOrderNumber);
            this.Controls.Add(this.ssProductSelection);
            this.Controls.Add(this.borderOrderNumber);
            this.Controls.Add(this.borderFirstname);
            this.Controls.Add(this.borderLastname);
            this.Controls.Add(this.borderEmail);
            this.Controls.Add(this.borderPhone);
            this.Controls.Add(this.lblOrderNumber);
            this.Controls.Add(this.lblCountrySizes);
            this.Name = "FormSimplePassportEnterOrderXL";
            this.Text = "FormSimplePassportEnterOrderXL";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnContinue, 0);
            this.Controls.SetChildIndex(this.imgSteps, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblCountrySizes, 0);
            this.Controls.SetChildIndex(this.lblOrderNumber, 0);
            this.Controls.SetChildIndex(this.borderPhone, 0);
            this.Controls.SetChildIndex(this.borderEmail, 0);
            this.Controls.SetChildIndex(this.borderLastname, 0);
            this.Controls.SetChildIndex(this.borderFirstname, 0);
            this.Controls.SetChildIndex(this.borderOrderNumber, 0);
            this.Controls.SetChildIndex(this.ssProductSelection, 0);
            this.Controls.SetChildIndex(this.lblStep1, 0);
            this.Controls.SetChildIndex(this.lblStep1Info, 0);
            this.Controls.SetChildIndex(this.lblStep2, 0);
            this.Controls.SetChildIndex(this.lblStep2Info, 0);
            this.Controls.SetChildIndex(this.lblStep3, 0);
            this.Controls.SetChildIndex(this.lblStep3Info, 0);
            this.Controls.SetChildIndex(this.txtOrderNumber, 0);
            this.Controls.SetChildIndex(this.txtFirstName, 0);
            this.Controls.SetChildIndex(this.txtLastName, 0);
            this.Controls.SetChildIndex(this.txtPhone, 0);
            this.Controls.SetChildIndex(this.txtEmail, 0);
            this.Controls.SetChildIndex(this.imgRequired, 0);
            this.Controls.SetChildIndex(this.imgRequired2, 0);
            this.Controls.SetChildIndex(this.lblRequired, 0);
            this.Controls.SetChildIndex(this.dlistIDType, 0);
            this.Controls.SetChildIndex(this.dlistAge, 0);
            this.Controls.SetChildIndex(this.lblCountry, 0);
            this.Controls.SetChildIndex(this.lblAge, 0);
            this.Controls.SetChildIndex(this.lblIDType, 0);
            this.Controls.SetChildIndex(this.imgCountry, 0);
            this.Controls.SetChildIndex(this.txtCountry, 0);
            this.Controls.SetChildIndex(this.lblSelectCountry, 0);
            this.Controls.SetChildIndex(this.btnSelectCountry, 0);
            this.Controls.SetChildIndex(this.dlistServiceLevel, 0);
            this.Controls.SetChildIndex(this.lblServiceLevel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
