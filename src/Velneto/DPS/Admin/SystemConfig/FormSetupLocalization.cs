/*
 * Shows a kiosk setup screen for choosing a primary language, a secondary language and metric or
 * English units, and hands the choices to an IController. KioskViewActivated asks the controller
 * for the current settings and the two language lists. It turns the saved language IDs into list
 * positions and shows them. The arrow and unit buttons change only local state and set the change
 * flag. On save, the controller receives the chosen values through SaveLang followed by
 * SaveBtnClicked. If nothing was changed, save is treated as cancel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using static Velneto.RetailPlatform.Media.Languages;

namespace Velneto.DPS.Admin.SystemConfig
{
	/// <summary>
	/// Summary description for FormSetupLocalization.
	/// </summary>
	public class FormSetupLocalization : FormSetupBase, IKioskViewTransition
	{
        #region -- Interfaces
        /// <summary>
		/// Interface for a Controller to the System Config FormSetupLocalization GUI.
		/// </summary>
        public interface IController
        {
            /// <summary>
            /// Normally called by the GUI (when it's ready to display or when it's destroyed) to initialize itself.
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// Determine if the form state should transition.
            /// </summary>
            ViewChange ShouldShowForm();

            /// <summary>
            /// Called when the save button is pressed.
            /// </summary>
            void SaveBtnClicked();

            /// <summary>
            /// Called when the cancel button is pressed.
            /// </summary>
            void CancelBtnClicked();

            /// <summary>
            /// Gets the Metrics Display
            /// </summary>
            bool GetMetricsDisplay();

            /// <summary>
            /// Gets the list of available languages
            /// </summary>
            LanguageDefinition[] GetPrimaryLanguageList();

            /// <summary>
            /// Gets the list of available languages
            /// </summary>
            LanguageDefinition[] GetSecondaryLanguageList();


            /// <summary>
            /// Gets the Primary Language
            /// </summary>
            string GetPrimaryLanguage();


            /// <summary>
            /// Gets the Secondary Language
            /// </summary>
            string GetSecondaryLanguage();

            /// <summary>
            /// Sets the new setting states
            /// </summary>
            void SaveLang(bool metrics, string primary, string secondary);
        }
        #endregion

        #region -- Private Data

        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;
        private TransparentLabel lblMeasurementSelectionMetric;
        private ImageToggleButton btnEnableMetricUnits;
        private TransparentLabel lblMeasurementSelectionEnglish;
        private ImageToggleButton btnEnableEnglishUnits;
        private TransparentLabel lblMeasurementSelection;
        private ImageBox imageBoxMeasurementSelection;
        private TransparentLabel lblSecondaryLanguage;
        private ImageButton btnSecondaryLanguageDown;
        private ImageButton btnSecondaryLanguageUp;
        private TransparentLabel lblSecondaryLanguageValue;
        private ImageBox imgSecondaryLanguageField;
        private TransparentLabel lblPrimaryLanguage;
        private ImageButton btnPrimaryLanguageDown;
        private ImageButton btnPrimaryLanguageUp;
        private TransparentLabel lblPrimaryLanguageValue;
        private ImageBox imgPrimaryLanguageField;
        private TransparentLabel lblLanguageSelection;
        private ImageBox imageBoxLanguageSelection;
        /// <summary>
        /// Set only by SettingChanged and cleared on each activation; btnSave_Click reads it to
        /// choose between saving and cancelling.
        /// </summary>
        private bool m_haveChanges = false;
        /// <summary>
        /// Positions into _primaryLangList and _secondaryLangList. Nothing here clamps them; they
        /// stay in range only because SetUpDownButtons disables the arrow that would step past
        /// either end.
        /// </summary>
        int _primaryIndex;
        int _secondaryIndex;
        LanguageDefinition[] _primaryLangList;
        LanguageDefinition[] _secondaryLangList;

        /// <summary>
        /// Uses an 'as' cast, so this is null when the base Controller does not implement
        /// IController, and every MyController call then throws NullReferenceException.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }
        #endregion

        #region -- Constructor

        /// <summary>
        /// Localization constructor.
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormSetupLocalization(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            // Sets the same title key that InitializeComponent already set, after the designer
            // code has run.
            lblTitle.TextDatabaseKey = "Setup.Localization.lblTitle";
            _logger = new LoggingHelper("FormSetupLocalization");
        }
        #endregion

        #region -- Disposal
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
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

        #endregion

        #region -- Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.lblMeasurementSelectionMetric = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnableMetricUnits = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblMeasurementSelectionEnglish = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnableEnglishUnits = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblMeasurementSelection = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBoxMeasurementSelection = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblSecondaryLanguage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSecondaryLanguageDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnSecondaryLanguageUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblSecondaryLanguageValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgSecondaryLanguageField = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblPrimaryLanguage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnPrimaryLanguageDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPrimaryLanguageUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblPrimaryLanguageValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgPrimaryLanguageField = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblLanguageSelection = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBoxLanguageSelection = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "Setup.Localization.lblTitle";
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TextDatabaseKey = "Setup.Localization.lblTitle";
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            // 
            // lblSave
            // 
            this.lblSave.Name = "lblSave";
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            // 
            // lblCancel
            // 
            this.lblCancel.Name = "lblCancel";
            // 
            // rule
            // 
            this.rule.Name = "rule";
            // 
            // lblMeasurementSelectionMetric
            // 
            this.lblMeasurementSelectionMetric.DatabaseKey = "MeasurementSelection.lblMetric";
            this.lblMeasurementSelectionMetric.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasurementSelectionMetric.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonForm;
            this.lblMeasurementSelectionMetric.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblMeasurementSelectionMetric.Location = new System.Drawing.Point(320, 336);
            this.lblMeasurementSelectionMetric.Name = "lblMeasurementSelectionMetric";
            this.lblMeasurementSelectionMetric.Size = new System.Drawing.Size(160, 40);
            this.lblMeasurementSelectionMetric.TabIndex = 227;
            this.lblMeasurementSelectionMetric.Text = "ManualReleaseLbl";
            this.lblMeasurementSelectionMetric.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMeasurementSelectionMetric.TextAlignLocked = false;
            this.lblMeasurementSelectionMetric.TextColorKey = null;
            this.lblMeasurementSelectionMetric.TextDatabaseKey = "MeasurementSelection.lblMetric";
            this.lblMeasurementSelectionMetric.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonForm;
            this.lblMeasurementSelectionMetric.TextMargin = 0;
            this.lblMeasurementSelectionMetric.TextOpacity = 255;
            this.lblMeasurementSelectionMetric.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMeasurementSelectionMetric.TextUseParentText = true;
            this.lblMeasurementSelectionMetric.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnableMetricUnits
            // 
            this.btnEnableMetricUnits.Checked = false;
            this.btnEnableMetricUnits.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnEnableMetricUnits.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnEnableMetricUnits.Hilighted = false;
            this.btnEnableMetricUnits.IdentifierForControl = null;
            this.btnEnableMetricUnits.Location = new System.Drawing.Point(272, 336);
            this.btnEnableMetricUnits.Name = "btnEnableMetricUnits";
            this.btnEnableMetricUnits.Size = new System.Drawing.Size(40, 40);
            this.btnEnableMetricUnits.StaticContentControl = true;
            this.btnEnableMetricUnits.TabIndex = 229;
            this.btnEnableMetricUnits.Text = null;
            this.btnEnableMetricUnits.TextAlignLocked = false;
            this.btnEnableMetricUnits.TextColorKey = null;
            this.btnEnableMetricUnits.TextDatabaseKey = null;
            this.btnEnableMetricUnits.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnEnableMetricUnits.TextMargin = 0;
            this.btnEnableMetricUnits.TextOpacity = 255;
            this.btnEnableMetricUnits.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnableMetricUnits.TextUseParentText = false;
            this.btnEnableMetricUnits.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnableMetricUnits.Click += new System.EventHandler(this.btnEnableMetricUnits_Click);
            // 
            // lblMeasurementSelectionEnglish
            // 
            this.lblMeasurementSelectionEnglish.DatabaseKey = "MeasurementSelection.lblEnglish";
            this.lblMeasurementSelectionEnglish.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasurementSelectionEnglish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonForm;
            this.lblMeasurementSelectionEnglish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblMeasurementSelectionEnglish.Location = new System.Drawing.Point(104, 336);
            this.lblMeasurementSelectionEnglish.Name = "lblMeasurementSelectionEnglish";
            this.lblMeasurementSelectionEnglish.Size = new System.Drawing.Size(160, 40);
            this.lblMeasurementSelectionEnglish.TabIndex = 226;
            this.lblMeasurementSelectionEnglish.Text = "AutoReleaseLbl";
            this.lblMeasurementSelectionEnglish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMeasurementSelectionEnglish.TextAlignLocked = false;
            this.lblMeasurementSelectionEnglish.TextColorKey = null;
            this.lblMeasurementSelectionEnglish.TextDatabaseKey = "MeasurementSelection.lblEnglish";
            this.lblMeasurementSelectionEnglish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonForm;
            this.lblMeasurementSelectionEnglish.TextMargin = 0;
            this.lblMeasurementSelectionEnglish.TextOpacity = 255;
            this.lblMeasurementSelectionEnglish.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMeasurementSelectionEnglish.TextUseParentText = true;
            this.lblMeasurementSelectionEnglish.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnableEnglishUnits
            // 
            this.btnEnableEnglishUnits.Checked = false;
            this.btnEnableEnglishUnits.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnEnableEnglishUnits.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnEnableEnglishUnits.Hilighted = false;
            this.btnEnableEnglishUnits.IdentifierForControl = null;
            this.btnEnableEnglishUnits.Location = new System.Drawing.Point(56, 336);
            this.btnEnableEnglishUnits.Name = "btnEnableEnglishUnits";
            this.btnEnableEnglishUnits.Size = new System.Drawing.Size(40, 40);
            this.btnEnableEnglishUnits.StaticContentControl = true;
            this.btnEnableEnglishUnits.TabIndex = 228;
            this.btnEnableEnglishUnits.Text = null;
            this.btnEnableEnglishUnits.TextAlignLocked = false;
            this.btnEnableEnglishUnits.TextColorKey = null;
            this.btnEnableEnglishUnits.TextDatabaseKey = null;
            this.btnEnableEnglishUnits.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnEnableEnglishUnits.TextMargin = 0;
            this.btnEnableEnglishUnits.TextOpacity = 255;
            this.btnEnableEnglishUnits.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnableEnglishUnits.TextUseParentText = false;
            this.btnEnableEnglishUnits.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnableEnglishUnits.Click += new System.EventHandler(this.btnEnableEnglishUnits_Click);
            // 
            // lblMeasurementSelection
            // 
            this.lblMeasurementSelection.DatabaseKey = "MeasurementSelection.lblTitle";
            this.lblMeasurementSelection.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasurementSelection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GroupTitle;
            this.lblMeasurementSelection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblMeasurementSelection.Location = new System.Drawing.Point(32, 288);
            this.lblMeasurementSelection.Name = "lblMeasurementSelection";
            this.lblMeasurementSelection.Size = new System.Drawing.Size(456, 32);
            this.lblMeasurementSelection.TabIndex = 225;
            this.lblMeasurementSelection.Text = "transparentLabel2";
            this.lblMeasurementSelection.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblMeasurementSelection.TextAlignLocked = false;
            this.lblMeasurementSelection.TextColorKey = null;
            this.lblMeasurementSelection.TextDatabaseKey = "MeasurementSelection.lblTitle";
            this.lblMeasurementSelection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GroupTitle;
            this.lblMeasurementSelection.TextMargin = 3;
            this.lblMeasurementSelection.TextOpacity = 255;
            this.lblMeasurementSelection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMeasurementSelection.TextUseParentText = true;
            this.lblMeasurementSelection.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBoxMeasurementSelection
            // 
            this.imageBoxMeasurementSelection.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this.imageBoxMeasurementSelection.Location = new System.Drawing.Point(32, 320);
            this.imageBoxMeasurementSelection.Name = "imageBoxMeasurementSelection";
            this.imageBoxMeasurementSelection.Size = new System.Drawing.Size(458, 80);
            this.imageBoxMeasurementSelection.TabIndex = 224;
            this.imageBoxMeasurementSelection.TabStop = false;
            // 
            // lblSecondaryLanguage
            // 
            this.lblSecondaryLanguage.DatabaseKey = "LangSelection.lblSecondaryLanguage";
            this.lblSecondaryLanguage.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSecondaryLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonText;
            this.lblSecondaryLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblSecondaryLanguage.Location = new System.Drawing.Point(296, 216);
            this.lblSecondaryLanguage.Name = "lblSecondaryLanguage";
            this.lblSecondaryLanguage.Size = new System.Drawing.Size(184, 24);
            this.lblSecondaryLanguage.TabIndex = 221;
            this.lblSecondaryLanguage.Text = "lblOrderRetentionUnits";
            this.lblSecondaryLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSecondaryLanguage.TextAlignLocked = false;
            this.lblSecondaryLanguage.TextColorKey = null;
            this.lblSecondaryLanguage.TextDatabaseKey = "LangSelection.lblSecondaryLanguage";
            this.lblSecondaryLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonText;
            this.lblSecondaryLanguage.TextMargin = 0;
            this.lblSecondaryLanguage.TextOpacity = 255;
            this.lblSecondaryLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSecondaryLanguage.TextUseParentText = true;
            this.lblSecondaryLanguage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSecondaryLanguageDown
            // 
            this.btnSecondaryLanguageDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnSecondaryLanguageDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnSecondaryLanguageDown.Hilighted = false;
            this.btnSecondaryLanguageDown.IdentifierForControl = null;
            this.btnSecondaryLanguageDown.Location = new System.Drawing.Point(232, 227);
            this.btnSecondaryLanguageDown.Name = "btnSecondaryLanguageDown";
            this.btnSecondaryLanguageDown.Size = new System.Drawing.Size(51, 37);
            this.btnSecondaryLanguageDown.StaticContentControl = true;
            this.btnSecondaryLanguageDown.TabIndex = 222;
            this.btnSecondaryLanguageDown.Text = null;
            this.btnSecondaryLanguageDown.TextAlignLocked = false;
            this.btnSecondaryLanguageDown.TextColorKey = null;
            this.btnSecondaryLanguageDown.TextDatabaseKey = null;
            this.btnSecondaryLanguageDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnSecondaryLanguageDown.TextMargin = 0;
            this.btnSecondaryLanguageDown.TextOpacity = 255;
            this.btnSecondaryLanguageDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSecondaryLanguageDown.TextUseParentText = false;
            this.btnSecondaryLanguageDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSecondaryLanguageDown.Click += new System.EventHandler(this.btnSecondaryLanguageDown_Click);
            // 
            // btnSecondaryLanguageUp
            // 
            this.btnSecondaryLanguageUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnSecondaryLanguageUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnSecondaryLanguageUp.Hilighted = false;
            this.btnSecondaryLanguageUp.IdentifierForControl = null;
            this.btnSecondaryLanguageUp.Location = new System.Drawing.Point(232, 192);
            this.btnSecondaryLanguageUp.Name = "btnSecondaryLanguageUp";
            this.btnSecondaryLanguageUp.Size = new System.Drawing.Size(51, 37);
            this.btnSecondaryLanguageUp.StaticContentControl = true;
            this.btnSecondaryLanguageUp.TabIndex = 223;
            this.btnSecondaryLanguageUp.Text = null;
            this.btnSecondaryLanguageUp.TextAlignLocked = false;
            this.btnSecondaryLanguageUp.TextColorKey = null;
            this.btnSecondaryLanguageUp.TextDatabaseKey = null;
            this.btnSecondaryLanguageUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnSecondaryLanguageUp.TextMargin = 0;
            this.btnSecondaryLanguageUp.TextOpacity = 255;
            this.btnSecondaryLanguageUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSecondaryLanguageUp.TextUseParentText = false;
            this.btnSecondaryLanguageUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSecondaryLanguageUp.Click += new System.EventHandler(this.btnSecondaryLanguageUp_Click);
            // 
            // lblSecondaryLanguageValue
            // 
            this.lblSecondaryLanguageValue.DatabaseKey = null;
            this.lblSecondaryLanguageValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSecondaryLanguageValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.lblSecondaryLanguageValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblSecondaryLanguageValue.Location = new System.Drawing.Point(62, 212);
            this.lblSecondaryLanguageValue.Name = "lblSecondaryLanguageValue";
            this.lblSecondaryLanguageValue.Size = new System.Drawing.Size(158, 20);
            this.lblSecondaryLanguageValue.TabIndex = 219;
            this.lblSecondaryLanguageValue.Text = "label";
            this.lblSecondaryLanguageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSecondaryLanguageValue.TextAlignLocked = false;
            this.lblSecondaryLanguageValue.TextColorKey = null;
            this.lblSecondaryLanguageValue.TextDatabaseKey = null;
            this.lblSecondaryLanguageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.lblSecondaryLanguageValue.TextMargin = 0;
            this.lblSecondaryLanguageValue.TextOpacity = 255;
            this.lblSecondaryLanguageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSecondaryLanguageValue.TextUseParentText = true;
            this.lblSecondaryLanguageValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgSecondaryLanguageField
            // 
            this.imgSecondaryLanguageField.DatabaseKey = "CommonAdminForm.LanguageField";
            this.imgSecondaryLanguageField.Location = new System.Drawing.Point(56, 208);
            this.imgSecondaryLanguageField.Name = "imgSecondaryLanguageField";
            this.imgSecondaryLanguageField.Size = new System.Drawing.Size(173, 29);
            this.imgSecondaryLanguageField.TabIndex = 220;
            this.imgSecondaryLanguageField.TabStop = false;
            // 
            // lblPrimaryLanguage
            // 
            this.lblPrimaryLanguage.DatabaseKey = "LangSelection.lblPrimaryLanguage";
            this.lblPrimaryLanguage.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrimaryLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonText;
            this.lblPrimaryLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPrimaryLanguage.Location = new System.Drawing.Point(296, 136);
            this.lblPrimaryLanguage.Name = "lblPrimaryLanguage";
            this.lblPrimaryLanguage.Size = new System.Drawing.Size(184, 24);
            this.lblPrimaryLanguage.TabIndex = 216;
            this.lblPrimaryLanguage.Text = "lblOrderRetentionUnits";
            this.lblPrimaryLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrimaryLanguage.TextAlignLocked = false;
            this.lblPrimaryLanguage.TextColorKey = null;
            this.lblPrimaryLanguage.TextDatabaseKey = "LangSelection.lblPrimaryLanguage";
            this.lblPrimaryLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonText;
            this.lblPrimaryLanguage.TextMargin = 0;
            this.lblPrimaryLanguage.TextOpacity = 255;
            this.lblPrimaryLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrimaryLanguage.TextUseParentText = true;
            this.lblPrimaryLanguage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnPrimaryLanguageDown
            // 
            this.btnPrimaryLanguageDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnPrimaryLanguageDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnPrimaryLanguageDown.Hilighted = false;
            this.btnPrimaryLanguageDown.IdentifierForControl = null;
            this.btnPrimaryLanguageDown.Location = new System.Drawing.Point(232, 147);
            this.btnPrimaryLanguageDown.Name = "btnPrimaryLanguageDown";
            this.btnPrimaryLanguageDown.Size = new System.Drawing.Size(51, 37);
            this.btnPrimaryLanguageDown.StaticContentControl = true;
            this.btnPrimaryLanguageDown.TabIndex = 217;
            this.btnPrimaryLanguageDown.Text = null;
            this.btnPrimaryLanguageDown.TextAlignLocked = false;
            this.btnPrimaryLanguageDown.TextColorKey = null;
            this.btnPrimaryLanguageDown.TextDatabaseKey = null;
            this.btnPrimaryLanguageDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnPrimaryLanguageDown.TextMargin = 0;
            this.btnPrimaryLanguageDown.TextOpacity = 255;
            this.btnPrimaryLanguageDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPrimaryLanguageDown.TextUseParentText = false;
            this.btnPrimaryLanguageDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPrimaryLanguageDown.Click += new System.EventHandler(this.btnPrimaryLanguageDown_Click);
            // 
            // btnPrimaryLanguageUp
            // 
            this.btnPrimaryLanguageUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnPrimaryLanguageUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnPrimaryLanguageUp.Hilighted = false;
            this.btnPrimaryLanguageUp.IdentifierForControl = null;
            this.btnPrimaryLanguageUp.Location = new System.Drawing.Point(232, 112);
            this.btnPrimaryLanguageUp.Name = "btnPrimaryLanguageUp";
            this.btnPrimaryLanguageUp.Size = new System.Drawing.Size(51, 37);
            this.btnPrimaryLanguageUp.StaticContentControl = true;
            this.btnPrimaryLanguageUp.TabIndex = 218;
            this.btnPrimaryLanguageUp.Text = null;
            this.btnPrimaryLanguageUp.TextAlignLocked = false;
            this.btnPrimaryLanguageUp.TextColorKey = null;
            this.btnPrimaryLanguageUp.TextDatabaseKey = null;
            this.btnPrimaryLanguageUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.btnPrimaryLanguageUp.TextMargin = 0;
            this.btnPrimaryLanguageUp.TextOpacity = 255;
            this.btnPrimaryLanguageUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPrimaryLanguageUp.TextUseParentText = false;
            this.btnPrimaryLanguageUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPrimaryLanguageUp.Click += new System.EventHandler(this.btnPrimaryLanguageUp_Click);
            // 
            // lblPrimaryLanguageValue
            // 
            this.lblPrimaryLanguageValue.DatabaseKey = null;
            this.lblPrimaryLanguageValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrimaryLanguageValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.lblPrimaryLanguageValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPrimaryLanguageValue.Location = new System.Drawing.Point(62, 141);
            this.lblPrimaryLanguageValue.Name = "lblPrimaryLanguageValue";
            this.lblPrimaryLanguageValue.Size = new System.Drawing.Size(158, 20);
            this.lblPrimaryLanguageValue.TabIndex = 214;
            this.lblPrimaryLanguageValue.Text = "label";
            this.lblPrimaryLanguageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPrimaryLanguageValue.TextAlignLocked = false;
            this.lblPrimaryLanguageValue.TextColorKey = null;
            this.lblPrimaryLanguageValue.TextDatabaseKey = null;
            this.lblPrimaryLanguageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CommonImage;
            this.lblPrimaryLanguageValue.TextMargin = 0;
            this.lblPrimaryLanguageValue.TextOpacity = 255;
            this.lblPrimaryLanguageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrimaryLanguageValue.TextUseParentText = true;
            this.lblPrimaryLanguageValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgPrimaryLanguageField
            // 
            this.imgPrimaryLanguageField.DatabaseKey = "CommonAdminForm.LanguageField";
            this.imgPrimaryLanguageField.Location = new System.Drawing.Point(56, 136);
            this.imgPrimaryLanguageField.Name = "imgPrimaryLanguageField";
            this.imgPrimaryLanguageField.Size = new System.Drawing.Size(173, 29);
            this.imgPrimaryLanguageField.TabIndex = 215;
            this.imgPrimaryLanguageField.TabStop = false;
            // 
            // lblLanguageSelection
            // 
            this.lblLanguageSelection.DatabaseKey = "LangSelection.lblLanguageTitle";
            this.lblLanguageSelection.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguageSelection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GroupTitle;
            this.lblLanguageSelection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblLanguageSelection.Location = new System.Drawing.Point(32, 72);
            this.lblLanguageSelection.Name = "lblLanguageSelection";
            this.lblLanguageSelection.Size = new System.Drawing.Size(456, 32);
            this.lblLanguageSelection.TabIndex = 213;
            this.lblLanguageSelection.Text = "transparentLabel2";
            this.lblLanguageSelection.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblLanguageSelection.TextAlignLocked = false;
            this.lblLanguageSelection.TextColorKey = null;
            this.lblLanguageSelection.TextDatabaseKey = "LangSelection.lblLanguageTitle";
            this.lblLanguageSelection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GroupTitle;
            this.lblLanguageSelection.TextMargin = 3;
            this.lblLanguageSelection.TextOpacity = 255;
            this.lblLanguageSelection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblLanguageSelection.TextUseParentText = true;
            this.lblLanguageSelection.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBoxLanguageSelection
            // 
            this.imageBoxLanguageSelection.DatabaseKey = "CommonAdminForm.SetupPlatform8";
            this.imageBoxLanguageSelection.Location = new System.Drawing.Point(32, 104);
            this.imageBoxLanguageSelection.Name = "imageBoxLanguageSelection";
            this.imageBoxLanguageSelection.Size = new System.Drawing.Size(458, 172);
            this.imageBoxLanguageSelection.TabIndex = 212;
            this.imageBoxLanguageSelection.TabStop = false;
            // 
            // FormSetupLocalization
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblMeasurementSelectionMetric);
            this.Controls.Add(this.btnEnableMetricUnits);
            this.Controls.Add(this.lblMeasurementSelectionEnglish);
            this.Controls.Add(this.btnEnableEnglishUnits);
            this.Controls.Add(this.lblMeasurementSelection);
            this.Controls.Add(this.imageBoxMeasurementSelection);
            this.Controls.Add(this.lblSecondaryLanguage);
            this.Controls.Add(this.btnSecondaryLanguageDown);
            this.Controls.Add(this.btnSecondaryLanguageUp);
            this.Controls.Add(this.lblSecondaryLanguageValue);
            this.Controls.Add(this.imgSecondaryLanguageField);
            this.Controls.Add(this.lblPrimaryLanguage);
            this.Controls.Add(this.btnPrimaryLanguageDown);
            this.Controls.Add(this.btnPrimaryLanguageUp);
            this.Controls.Add(this.lblPrimaryLanguageValue);
            this.Controls.Add(this.imgPrimaryLanguageField);
            this.Controls.Add(this.lblLanguageSelection);
            this.Controls.Add(this.imageBoxLanguageSelection);
            this.Name = "FormSetupLocalization";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imageBoxLanguageSelection, 0);
            this.Controls.SetChildIndex(this.lblLanguageSelection, 0);
            this.Controls.SetChildIndex(this.imgPrimaryLanguageField, 0);
            this.Controls.SetChildIndex(this.lblPrimaryLanguageValue, 0);
            this.Controls.SetChildIndex(this.btnPrimaryLanguageUp, 0);
            this.Controls.SetChildIndex(this.btnPrimaryLanguageDown, 0);
            this.Controls.SetChildIndex(this.lblPrimaryLanguage, 0);
            this.Controls.SetChildIndex(this.imgSecondaryLanguageField, 0);
            this.Controls.SetChildIndex(this.lblSecondaryLanguageValue, 0);
            this.Controls.SetChildIndex(this.btnSecondaryLanguageUp, 0);
            this.Controls.SetChildIndex(this.btnSecondaryLanguageDown, 0);
            this.Controls.SetChildIndex(this.lblSecondaryLanguage, 0);
            this.Controls.SetChildIndex(this.imageBoxMeasurementSelection, 0);
            this.Controls.SetChildIndex(this.lblMeasurementSelection, 0);
            this.Controls.SetChildIndex(this.btnEnableEnglishUnits, 0);
            this.Controls.SetChildIndex(this.lblMeasurementSelectionEnglish, 0);
            this.Controls.SetChildIndex(this.btnEnableMetricUnits, 0);
            this.Controls.SetChildIndex(this.lblMeasurementSelectionMetric, 0);
            this.ResumeLayout(false);

        }
		#endregion

        #region -- IKioskViewTransition -- (viewSettings and CheckState Interfaces)

        public void KioskViewActivated()
        {
            // The controller is told first, before any of its getters below are read.
            MyController.EnteringForm();

            InitChoices();

            // Now initialize state information, remember that the GUI is not if focus, until this function is called we cannot
            // make gui changes safely via PostMessages and such.
            m_haveChanges = false;
            // Saving stays disabled until an arrow or unit button calls SettingChanged.
            // SetMetricUnits and SetPrimaryIndex below do not call it, so loading the current
            // values does not count as a change.
            btnSave.Enabled = false;

            SetMetricUnits(MyController.GetMetricsDisplay());

            // Both lists must be loaded before the Set*Index calls, which index into them to look
            // up the display text.
            _primaryLangList = MyController.GetPrimaryLanguageList();
            _secondaryLangList = MyController.GetSecondaryLanguageList();

            // An ID not found in the list falls back to position 0, so each list needs at least
            // one entry here.
            SetPrimaryIndex(FindLanguage(MyController.GetPrimaryLanguage(), _primaryLangList));
            lblPrimaryLanguageValue.DatabaseKey = _primaryLangList[_primaryIndex].LanguageID;

            SetSecondaryIndex(FindLanguage(MyController.GetSecondaryLanguage(), _secondaryLangList));
            lblSecondaryLanguageValue.DatabaseKey = _secondaryLangList[_secondaryIndex].LanguageID;
        }

        #endregion

        #region -- GUI Setting Event Handlers

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            if (!m_haveChanges)
            {
                MyController.CancelBtnClicked();
                return;
            }

            // The unit choice is read from the metric button's Hilighted state, which
            // SetMetricUnits keeps as the single source of truth. The Checked state is not used.
            MyController.SaveLang(btnEnableMetricUnits.Hilighted, _primaryLangList[_primaryIndex].LanguageID, 
                _secondaryLangList[_secondaryIndex].LanguageID);

            // Called only after SaveLang has received the new values.
            MyController.SaveBtnClicked();
        }

        protected override void btnCancel_Click(object sender, System.EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        /// <summary>
        /// Called before the index moves in every arrow handler, so even a click that lands on the
        /// same language marks the form as changed.
        /// </summary>
        private void SettingChanged()
        {
            btnSave.Enabled = true;
            m_haveChanges = true;
        }
        #endregion

        private void InitChoices()
        {
        }

        /// <summary>
        /// Sets the class variable
        /// </summary>
        private void SetPrimaryIndex(int index)
        {
            // SetLangIndex returns the index unchanged, so the stored position is exactly what the
            // caller passed in. The arrow states are then recomputed from it.
            _primaryIndex = SetLangIndex(_primaryLangList, index, lblPrimaryLanguageValue);
            SetUpDownButtons(_primaryLangList, _primaryIndex, btnPrimaryLanguageUp, btnPrimaryLanguageDown);
        }

        /// <summary>
        /// Sets the class variable
        /// </summary>
        private void SetSecondaryIndex(int index)
        {
            _secondaryIndex = SetLangIndex(_secondaryLangList, index, lblSecondaryLanguageValue);
            SetUpDownButtons(_secondaryLangList, _secondaryIndex, btnSecondaryLanguageUp, btnSecondaryLanguageDown);
        }

        /// <summary>
        /// Sets the language controls data
        /// </summary>
        private int SetLangIndex(LanguageDefinition[] langList, int index, Control lang)
        {
            // Displays the text found under the entry's DatabaseKey through MediaSupport. The
            // index is not range-checked here; an out-of-range value throws
            // IndexOutOfRangeException.
            lang.Text = MediaSupport.Instance.GetTextString(langList[index].DatabaseKey);
            return index;
        }

        /// <summary>
        /// determines the state of the buttons, based on the index and number of items.
        /// </summary>
        private void SetUpDownButtons(LanguageDefinition[] list, int index, Control up, Control down)
        {
            Boolean lastGood = true;
            Boolean nextGood = true;

            // Up means a lower index. It is disabled at position 0, or when the list is null or
            // empty.
            if (list == null || list.Length == 0 || index <= 0)
            {
                lastGood = false;
            }

            // Down is disabled at the last position. With 3 entries: index 0 enables only down, 1
            // enables both, and 2 enables only up. With a single entry, both are disabled.
            if (list == null || list.Length == 0 || index == list.Length - 1)
            {
                nextGood = false;
            }

            up.Enabled = lastGood;
            down.Enabled = nextGood;

        }


        /// <summary>
        /// Linear search by exact, case-sensitive LanguageID. The first match wins on duplicates. A
        /// null or unknown lang returns 0.
        /// </summary>
        private int FindLanguage(string lang, LanguageDefinition[] langlist)
        {
            for (int i = 0; i < langlist.Length; i++)
            {
                if (langlist[i].LanguageID.Equals(lang))
                {
                    return i;
                }
            }
            return 0;

        }

        /// <summary>
        /// Sets the measurement unit buttons
        /// </summary>
        private void SetMetricUnits(bool metricDisplay)
        {
            // The two unit buttons always hold opposite Hilighted states, so exactly one unit
            // shows as selected.
            btnEnableMetricUnits.Hilighted = metricDisplay;
            btnEnableEnglishUnits.Hilighted = !metricDisplay;
        }

        private void btnPrimaryLanguageUp_Click(object sender, EventArgs e)
        {
            SettingChanged();
            SetPrimaryIndex(_primaryIndex - 1);
            // After the move, the value label's DatabaseKey is set to the newly selected entry's
            // LanguageID. The same step follows each arrow handler.
            lblPrimaryLanguageValue.DatabaseKey = _primaryLangList[_primaryIndex].LanguageID;
        }

        private void btnPrimaryLanguageDown_Click(object sender, EventArgs e)
        {
            SettingChanged();
            SetPrimaryIndex(_primaryIndex + 1);
            lblPrimaryLanguageValue.DatabaseKey = _primaryLangList[_primaryIndex].LanguageID;
        }

        private void btnSecondaryLanguageUp_Click(object sender, EventArgs e)
        {
            SettingChanged();
            SetSecondaryIndex(_secondaryIndex - 1);
            lblSecondaryLanguageValue.DatabaseKey = _secondaryLangList[_secondaryIndex].LanguageID;
        }

        private void btnSecondaryLanguageDown_Click(object sender, EventArgs e)
        {
            SettingChanged();
            SetSecondaryIndex(_secondaryIndex + 1);
            lblSecondaryLanguageValue.DatabaseKey = _secondaryLangList[_secondaryIndex].LanguageID;
        }

        private void btnEnableEnglishUnits_Click(object sender, EventArgs e)
        {
            SettingChanged();
            // Checked is set alongside Hilighted, but only Hilighted is read when saving. Clicking
            // the unit that is already selected still counts as a change.
            btnEnableEnglishUnits.Checked = true;
            btnEnableMetricUnits.Checked = false;
            SetMetricUnits(false);
        }

        private void btnEnableMetricUnits_Click(object sender, EventArgs e)
        {
            SettingChanged();
            btnEnableEnglishUnits.Checked = false;
            btnEnableMetricUnits.Checked = true;
            SetMetricUnits(true);
        }

    }
}
