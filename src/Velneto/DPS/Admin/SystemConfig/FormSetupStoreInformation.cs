/*
 * Shows one labelled text box for each retailer setting in a scrolling list, and saves them
 * through a controller. KioskViewActivated loads the definitions from the controller, rebuilds the
 * rows and disables Save. Entering a box enables Save, and leaving it stores the text and
 * validates that one setting. Save then validates every setting, and only if all pass does it
 * write each value into RetailerSettings, let the controller post-process it, and call the
 * controller's save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.AppObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupStoreInformation : FormSetupBase, IKioskViewTransition
    {
        #region IController
        /// <summary>
        /// The controller supplies the setting definitions, validates and post-processes single
        /// values, and handles navigation.
        /// </summary>
        public interface IController
        {
            bool isValid(string outstring, Velneto.PM.AppObjects.RetailerSettings.RetailerSettingsDefinition node);
            void postProcess(string outstring, Velneto.PM.AppObjects.RetailerSettings.RetailerSettingsDefinition node);
            RetailerSettings.RetailerSettingsDefinition[] GetRetailerSettings();
            void CancelBtnClicked();
            void SaveBtnClicked();
        }
        #endregion

        private System.ComponentModel.Container components = null;
        #region Controller
        private FormSetupStoreInformation.IController MyController
        {
            get { return Controller as FormSetupStoreInformation.IController; }
        }
        #endregion

        private LoggingHelper _logger;
        private bool m_haveChanges;
        private SmoothScrollBox smoothScrollBox1;
        private TransparentLabel lblColumns;

        public FormSetupStoreInformation(ViewSettings viewSettings) : base(viewSettings)
		{
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupStoreInformation");
		}
        
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.smoothScrollBox1 = new SmoothScrollBox();
            this.lblColumns = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "Setup.StoreInformation.lblTitle";
            this.lblTitle.TextDatabaseKey = "Setup.StoreInformation.lblTitle";
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 5;
            this.smoothScrollBox1.BorderBetweenRows = 5;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.ImageKeyBackground = "CommonAdminForm.SetupPlatform7";
            this.smoothScrollBox1.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBox1.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this.smoothScrollBox1.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this.smoothScrollBox1.Location = new System.Drawing.Point(12, 67);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.ScrollingAmount = 2;
            this.smoothScrollBox1.ScrollingAppearance = ScrollBarType.Normal;
            this.smoothScrollBox1.ScrollingDirection = ScrollDirection.Vertical;
            this.smoothScrollBox1.ScrollingSpeed = 0;
            this.smoothScrollBox1.ScrollingSteps = 2;
            this.smoothScrollBox1.Size = new System.Drawing.Size(693, 653);
            this.smoothScrollBox1.TabIndex = 287;
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = false;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            // 
            // lblColumns
            // 
            this.lblColumns.DatabaseKey = "Retailer.RequiredFieldsDisclaimer";
            this.lblColumns.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblColumns.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text1;
            this.lblColumns.ForeColor = System.Drawing.Color.White;
            this.lblColumns.IdentifierForControl = null;
            this.lblColumns.Location = new System.Drawing.Point(761, 67);
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Size = new System.Drawing.Size(197, 190);
            this.lblColumns.StaticContentControl = true;
            this.lblColumns.TabIndex = 296;
            this.lblColumns.Text = "label";
            this.lblColumns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColumns.TextAlignLocked = false;
            this.lblColumns.TextColorKey = null;
            this.lblColumns.TextDatabaseKey = "Retailer.RequiredFieldsDisclaimer";
            this.lblColumns.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text1;
            this.lblColumns.TextMargin = 0;
            this.lblColumns.TextOpacity = 255;
            this.lblColumns.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblColumns.TextUseParentText = true;
            this.lblColumns.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupStoreInformation
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblColumns);
            this.Controls.Add(this.smoothScrollBox1);
            this.Name = "FormSetupStoreInformation";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.lblColumns, 0);
            this.ResumeLayout(false);

		}
		#endregion

        #region Key member variables

        private List<ColorfulTextInput> _textboxes = new List<ColorfulTextInput>();
        private RetailerSettings.RetailerSettingsDefinition[] _settings;

        #endregion

        #region Misc Form event handlers
        public void KioskViewActivated()
        {
            // Settings are reloaded on every activation, so edits that were not saved are
            // discarded when the view is shown again.
            _settings = MyController.GetRetailerSettings();
            InitChoices();

            // Start off with no modification.
            m_haveChanges = false;
            this.btnSave.Enabled = false;
        }
        /// <summary>
        /// On a validation failure, nothing is written and the controller is not notified.
        /// </summary>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            if(!ValidateAllData())
            {
                PopUpError();
                return;
            }
            //Save settings
            SaveAllData();
            MyController.SaveBtnClicked();
        }
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }
        #endregion

        #region Private Method
        #region Initialization Methods
        private void InitChoices()
        {
            ISmoothScrollBox sca = smoothScrollBox1;

            // The Leave handler is detached from boxes created on earlier activations before their
            // rows are removed, so those boxes stop validating.
            foreach (ColorfulTextInput box in _textboxes)
                box.Leave -= new EventHandler(textinput_Leave);
            sca.RemoveAllRows(true);

            for (int i = 0; i < _settings.Length; i++)
            {
                string text = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_settings[i].DatabaseKey);
                // Required settings get the required-character text appended to their label.
                if (_settings[i].Required)
                    text += Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("Retailer.RequiredCharacter");

                TransparentLabel label = new TransparentLabel();
                label.Size = new Size(500, 30);
                label.TextDatabaseKey = text;
                label.FontCategory = TextCategory.FilmName;
                label.TextAlign = ContentAlignment.BottomLeft;
                sca.AddControls(new ArrayList(new Control[] { label }));

                ColorfulTextInput nameInput = new ColorfulTextInput();
                nameInput.InitializeColorfulText();
                nameInput.Size = new Size(500, 30);
                nameInput.Enter += new EventHandler(textinput_Enter);
                nameInput.Leave += new EventHandler(textinput_Leave);
                // Tag holds the setting's KeyName; textinput_Leave uses it to find the setting the
                // box belongs to.
                nameInput.Tag = _settings[i].KeyName;
                nameInput.Text = _settings[i].CurrentValue;
                _textboxes.Add(nameInput);
                sca.AddControls(new ArrayList(new Control[] { nameInput }));
            }
        }
        #endregion Initialization Methods

        #region event handlers
        private void textinput_Enter(Object sender, EventArgs e)
        {
            // Entering a box already counts as a change, so Save becomes enabled even if the text
            // is left untouched.
            SettingChanged();
        }
        private void textinput_Leave(Object sender, EventArgs e)
        {
            ColorfulTextInput field = sender as ColorfulTextInput;
            for (int i = 0; i < _settings.Length; i++)
            {
                if (field.Tag == _settings[i].KeyName)
                {
                    // First make a copy of the basic validator so we can set the node's current value
                    // And call the generic validator with specifics of the validation in the node.
                    RetailerSettings.RetailerSettingsDefinition node = _settings[i];
                    // The text is stored before validation, so an invalid value stays in
                    // CurrentValue and is caught again by ValidateAllData.
                    _settings[i].CurrentValue = field.Text;
                    if (!MyController.isValid(field.Text, _settings[i]))
                    {
                        currentError = node.ValidateError;
                        PopUpError();
                    }
                    break;
                }
            }
            SettingChanged();
        }

        /// <summary>
        /// This holds the message key of the last failure and persists between calls; PopUpError
        /// replaces an empty or null value with a general error key.
        /// </summary>
        string currentError = "";
        #endregion event handlers

        #region save-related functions
        private bool ValidateAllData()
        {
            bool retVal = true;

            // When the system is licensed, the required fields must all be filled in before any
            // single setting is checked.
            if (!RetailerSettings.RequiredFieldsFilledIn() && RBMHelper.IsLicensed())
            {
                currentError = "RBM_DATA_INCONSISTANCY_ALERT";
                return retVal = false;
            }

            for (int i = 0; i < _settings.Length; i++)
            {
                // Once one setting fails, the rest are skipped, so the first failure's error is
                // the one shown; if settings 2 and 4 both fail, setting 2's error is reported.
                if (retVal)
                {
                    RetailerSettings.RetailerSettingsDefinition node = _settings[i];
                    // add the ability to look up stuff outside of this node.
                    RetailerSettings.CurrentKeyName = node.KeyName;

                    if (!MyController.isValid(node.CurrentValue, node))
                    {
                        currentError = node.ValidateError;
                        retVal = false;
                    }
                }
            }
            return retVal;
        }
        private void PopUpError()
        {
            KioskMessageBox box = new KioskMessageBox();
            box.TextColor = System.Drawing.Color.White;
            box.LabelDatabaseKeys = "Common.OK";
            box.ButtonDatabaseKeys = "Dialog.Button.OK";

            if (currentError == null || currentError.Equals(""))
                currentError = "Validate.GeneralError";

            box.MessageDatabaseKey = currentError;
            box.BackgroundDatabaseKey = "Dialog.Background.Alert";
            box.ShowDialog(); 
        }
        /// <summary>
        /// Each node's key is selected on RetailerSettings before its Value is assigned, then the
        /// controller post-processes the same value.
        /// </summary>
        private void SaveAllData()
        {
            for (int i = 0; i < _settings.Length; i++)
            {
                RetailerSettings.RetailerSettingsDefinition node = _settings[i];
                RetailerSettings.CurrentKeyName = node.KeyName;
                RetailerSettings.Value = node.CurrentValue;

                MyController.postProcess(node.CurrentValue, node);
            }
        }
        #endregion save-related functions
        #endregion

        #region Supporting Private Methods
        /// <summary>
        /// This is called from both Enter and Leave and only ever sets the flags; nothing in this
        /// form clears them except KioskViewActivated.
        /// </summary>
        private void SettingChanged()
        {
            this.btnSave.Enabled = true;
            m_haveChanges = true;
        }

        #endregion
    }
}
