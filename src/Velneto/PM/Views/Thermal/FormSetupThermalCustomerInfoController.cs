using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Thermal
{
    /// <summary>
    /// Controller for the FormSetupCustomerInfo form.
    /// </summary>
    public class FormSetupThermalCustomerInfoController : SetupKioskFormController, FormSetupThermalCustomerInfo.IController3
    {
        private LoggingHelper _logger;

        /// <remarks>
        /// Currently used for Email Capture Settings only.
        /// </remarks>
        #region Private Fields

        /// <summary>
        /// True, if the 'Email Capture Enabled' check box is selected based on the current user role.
        /// This checkbox has independent checked and unchecked values that do not reflect 
        /// the actual setting.
        /// </summary>
        bool _isEmailCaptureCheckedValue;

        /// <summary>
        /// True, if the 'Email Capture Opt-In Default' check box is selected based on the current user role.
        /// This checkbox has independent checked and unchecked values that do not reflect 
        /// the actual setting.
        /// </summary>
        bool _isOptInCheckedValue;

        /// <summary>
        /// True, if any of the email capture settings are changed by user
        /// </summary>
        private bool _emailCaptureSettingsChanged;

        #endregion


        #region Constructors

        /// <summary>
        /// Calls the base class constructor.
        /// </summary>
        /// <param name="navigator">IMS Navigator for form transitions.</param>
        public FormSetupThermalCustomerInfoController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupThermalCustomerInfoController");
        }

        #endregion

        #region Methods (setting related)

        [Obsolete]
        public virtual void EnteringForm()
        {
        }
        
        /// <summary>
        /// Resets the customer info helper, selects the config group to display and
        /// loads the email capture settings.
        /// </summary>
        /// <param name="configGroup">Config group to display.</param>
        public virtual void EnteringForm(String configGroup)
        {
            // Reset the CustomerInfoHelper
            CustomerInfoHelper.Reset();


            // Set the current config group (controls which ConfigService subgroup to display).
            try
            {
                CustomerInfoHelper.CurrentConfigGroup = configGroup;
            }
            catch (Exception ex)
            {
                // NOTE: Don't need to rethrow ...
                // Need to log ...
                _logger.LogErr("EnteringForm - exception.{0}{1}", Environment.NewLine, ex);
            }

            _isEmailCaptureCheckedValue = CustomerInfoHelper.IsCustomerEmailCaptureActive;
            _isOptInCheckedValue = CustomerInfoHelper.CustomerEmailCaptureOptInDefault;
            _emailCaptureSettingsChanged = false;
        }

        /// <summary>
        /// Called from the view to save all user and guest settings.
        /// 
        /// NOTE: This method returns a bool.
        /// </summary>
        public virtual bool SaveAllSettings()
        {
            bool retVal = false;

            try
            {
                retVal = CustomerInfoHelper.SaveSettings();

                // make sure if customer is configured based on any selected destination criteria
                CustomerInfoHelper.UpdateDestCustomerInfoRequiredProperty();

                if (ShouldShowEmailCaptureSettings)
                {
                    CustomerInfoHelper.IsCustomerEmailCaptureActive = _isEmailCaptureCheckedValue;
                    CustomerInfoHelper.CustomerEmailCaptureOptInDefault = _isOptInCheckedValue;
                }

            }
            catch (Exception ex)
            {
                _logger.LogErr("SaveAllSettings --> Caught an exception.\n{0}", ex.Message);

                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Get setting from configuration.
        /// </summary>
        /// <param name="settingName">Name of a setting.</param>
        /// <param name="attributeName">Name of a specific attribute contained in the setting.</param>
        public virtual bool GetCustomerInfo(String settingName, String attributeName)
        {
            bool retVal = false;
            try
            {
                retVal = CustomerInfoHelper.GetBoolSettingAttribute(settingName, attributeName);
            }
            catch (Exception ex)
            {
                /// NOTE: Indications are if we get an exception we are just
                /// looking for an attribute that doesn't exist in this user
                /// mode.  This is okay.  Return false and set a warning.
                _logger.LogWarn("GetCustomerInfo - exception with setting '{0}' and attribute '{1}'.{2}{3}", settingName, attributeName, Environment.NewLine, ex);
            }
            return retVal;
        }

        public virtual bool GetPrivateCustomerInfo(String settingName, String attributeName)
        {
            bool retVal = false;
            try
            {
                retVal = CustomerInfoHelper.GetBoolPrivateAttribute(settingName, attributeName);
            }
            catch (Exception ex)
            {
                /// NOTE: Indications are if we get an exception we are just
                /// looking for an attribute that doesn't exist in this user
                /// mode.  This is okay.  Return false and set a warning.
                _logger.LogWarn("GetPrivateCustomerInfo - exception with setting '{0}' and attribute '{1}'.{2}{3}",
                                            settingName,
                                            attributeName,
                                            Environment.NewLine,
                                            ex);
            }
            return retVal;
        }

        /// <summary>
        /// Changes the setting values
        /// 
        /// NOTE: Set in the code behind for this form (Kiosk_FormSetupCustomerInfo.cs)
        /// </summary>
        /// <param name="settingName">Name of a setting.</param>
        /// <param name="attributeName">Name of a specific attribute contained in the setting.</param>
        /// <param name="attributeValue">Value to be set.</param>
        public virtual void SetCustomerInfo(String settingName, String attributeName, Object attributeValue)
        {
            try
            {
                /// NOTE: All user modes should be able to set this.  Just log this.
                CustomerInfoHelper.UpdateSetting(settingName, attributeName, attributeValue);
            }
            catch (Exception ex)
            {
                /// NOTE: Indications are if we get an exception we are just
                /// looking for an attribute that doesn't exist in this user
                /// mode.  This is okay.  Set a warning.
                string attributeStrValue = attributeValue == null ? "NULL" : attributeValue.ToString();
                _logger.LogWarn("SetCustomerInfo - exception for setting '{0}', attribute name '{1}', attribute value '{2}'.{3}{4}", settingName, attributeName, attributeStrValue, Environment.NewLine, ex);
            }
        }


        /// <summary>
        /// Returns true if changes are made.
        /// </summary>
        public virtual bool ChangesMade
        {
            get
            {
                bool retVal = CustomerInfoHelper.SettingsChanged()
                              || _emailCaptureSettingsChanged;

                return retVal;
            }
        }

        #endregion

        /// <summary>
		/// ShouldShowNotify - "Email Me When Ready" enable option check method.
		/// </summary>
		public bool ShouldShowNotify
		{
			get
			{
                return UserModeSettings.IsEnabled("UM_SEND_STATUS_TO_CUSTOMER_ENABLED");
			}
		}

        #region Public Properties (Email Capture)

        public bool ShouldShowEmailCaptureSettings
        {
            get
            {
                bool retVal = CustomerInfoHelper.IsCustomerEmailCaptureEnabled;

                return retVal;
            }
        }

        public bool IsEmailCaptureCheckedValue
        {
            get { return _isEmailCaptureCheckedValue; }

            set
            {
                _isEmailCaptureCheckedValue = value;
                _emailCaptureSettingsChanged = true;
            }
        }

        public bool IsOptInCheckedValue
        {
            get { return _isOptInCheckedValue; }

            set
            {
                _isOptInCheckedValue = value;
                _emailCaptureSettingsChanged = true;
            }
        }
        #endregion
    }
}
