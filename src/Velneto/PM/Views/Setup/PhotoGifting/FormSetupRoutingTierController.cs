/*
 * Reads the kiosk identity, store details and server location through a shared EIAHelper, and runs
 * connection testing and kiosk registration for a setup form. EnteringForm has to run first,
 * because it creates the _eiaHelper that most members read. It then loads the normalized KNumber,
 * the country and language codes and, when the kiosk is registered, the local store fields.
 * TestConnection, BeginRegisterKiosk and RegisterKiosk each start an EIAConnectionThread with a
 * CommandType on that helper, block on the status dialog, and then read the helper's error state.
 * SaveAllData pushes the edited server location back to the helper and saves the settings groups.
 */
using System;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Setup.PhotoGifting
{
    class FormSetupRoutingTierController : SetupKioskFormController, FormSetupRoutingTier.IController
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Stays null until EnteringForm creates it. If creation fails, EnteringForm returns early
        /// and the field stays null, so members that dereference it depend on EnteringForm having
        /// succeeded.
        /// </summary>
        EIAHelper _eiaHelper = null;
        private string _serverLocation;
        private string _orderServer;
        private string _storageServer;
        /// <summary>
        /// The store fields start as empty strings and keep that value unless EnteringForm finds
        /// the kiosk registered with local store info.
        /// </summary>
        private string _storeName = "";
        private string _storeNumber = "";
        private string _storeAddress1 = "";
        private string _storeAddress2 = "";
        private string _storeAddress3 = "";
        private string _storeCity = "";
        private string _storeState = "";
        private string _storeZip = "";
        /// <summary>
        /// Set only by BeginRegisterKiosk when registration fails, and it keeps its last value
        /// until the next failure.
        /// </summary>
        private string _errorTag = "";

        public FormSetupRoutingTierController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupRoutingTierController");
        }
        #region SetupKioskFormController Members

        /// <summary>
        /// Each step has its own try block, so a failure in one step does not stop the later ones.
        /// Only a failure to create the helper ends the method early.
        /// </summary>
        public void EnteringForm()
        {
            try
            {
                _eiaHelper = new EIAHelper();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error Instantiating EIAHelper", ex.ToString());
                return;
            }
            try
            {
                // The settings lookup or the normalization can throw. The catch shows a warning
                // only when the helper has flagged an error; any other exception is ignored and
                // the KNumber is left unset.
                _eiaHelper.KNumber = ValidateKNumber(this.SystemKNumber);
            }
            catch (Exception)
            {
                if (_eiaHelper.IsError)
                {
                    // The helper's error tag is turned into display text. ClearError afterwards
                    // stops InErrorState and later IsError checks from reporting the same error
                    // again.
                    string errorMsg = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
                    this.WarningDialog(errorMsg);
                    _eiaHelper.ClearError();
                }
            }
            try
            {
                _eiaHelper.CountryCode = this.SystemCountryCode;
                // The second country code comes from the configuration key CountryCodeMap, looked
                // up with the retailer country code. This reads the retailer settings a second
                // time.
                _eiaHelper.DeviceCountryCode2 = this.SystemCountryCode2;
                _eiaHelper.DeviceLanguageCode2 = this.SystemLanguageCode2;
            }
            catch (Exception)
            {
                if (_eiaHelper.IsError)
                {
                    string errorMsg = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
                    this.WarningDialog(errorMsg);
                    _eiaHelper.ClearError();
                }
            }

            try
            {
                _serverLocation = _eiaHelper.ServerLocation;
                // Both conditions must hold. A registered kiosk with no local store info keeps the
                // empty defaults.
                if (IsRegistered && _eiaHelper.LocalStoreInfo != null)
                {
                    _storeName = _eiaHelper.LocalStoreInfo.StoreName;
                    _storeNumber = _eiaHelper.LocalStoreInfo.StoreNumber;
                    _storeAddress1 = _eiaHelper.LocalStoreInfo.StoreAddr1;
                    _storeAddress2 = _eiaHelper.LocalStoreInfo.StoreAddr2;
                    _storeAddress3 = _eiaHelper.LocalStoreInfo.StoreAddr3;
                    _storeCity = _eiaHelper.LocalStoreInfo.StoreCity;
                    _storeState = _eiaHelper.LocalStoreInfo.StoreState;
                    _storeZip = _eiaHelper.LocalStoreInfo.StoreZip;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in Loading Data from EIAHelper", ex.ToString());
            }

        }

        public string ServerLocation
        {
            get
            {
                return _serverLocation;
            }
            set
            {
                _serverLocation = value;
            }
        }

        /// <summary>
        /// Maps both a null KNumber and the all-zero placeholder to null, so the form shows its
        /// unregistered text instead.
        /// </summary>
        public string KNumber
        {
            get
            {
                try
                {
                    // If we don't have a KNumber, the application will return the unknown KNumber as
                    // "00000000".  Returning null here will cause the unregistered... message
                    // to display instead.
                    if (_eiaHelper.KNumber == null || _eiaHelper.KNumber == "00000000")
                    {
                        return null;
                    }
                    return _eiaHelper.KNumber;
                }
                catch (Exception ex)
                {
                    _logger.LogWarn("FormSetupRoutingTierController: trying to recover after exception getting KNumber: {0}", ex.ToString());
                    // The recovery re-reads and normalizes the KNumber from settings. That value
                    // is returned as it is, without the null mapping done on the normal path.
                    _eiaHelper.KNumber = ValidateKNumber(this.SystemKNumber);
                    return _eiaHelper.KNumber;
                }
            }
        }

        public string CountryCode
        {
            get
            {
                return _eiaHelper.CountryCode;
            }
        }

        public bool IsRegistered
        {
            get
            {
                return (_eiaHelper.IsRegistered);
            }
        }

        /// <summary>
        /// Returns null when the helper has no local store info, otherwise that info's formatted
        /// text.
        /// </summary>
        public string StoreInformation
        {
            get
            {
                if (_eiaHelper.LocalStoreInfo == null)
                {
                    return null;
                }
                return _eiaHelper.LocalStoreInfo.FormatedInformation;
            }
        }

        public string RegistrationInfo
        {
            get
            {
                if (_eiaHelper.RegistrationInfo == null)
                {
                    return null;
                }
                return _eiaHelper.RegistrationInfo.FormatedInformation;
            }
        }

        /// <summary>
        /// The REST flag takes precedence over store info. The result is null when REST is off and
        /// there is no local store info.
        /// </summary>
        public string OrderServiceURL
        {
            get
            {
                string orderUrl = null;
                if (_eiaHelper.UseOrderService2REST)
                {
                    orderUrl = _eiaHelper.OrderService2RESTURL;
                }
                else if(_eiaHelper.LocalStoreInfo != null)
                {
                    orderUrl = _eiaHelper.LocalStoreInfo.OrderLocation;
                }
                return orderUrl;
            }
        }

        public string StorageServiceURL
        {
            get
            {
                if (_eiaHelper.LocalStoreInfo == null)
                {
                    return null;
                }
                return _eiaHelper.LocalStoreInfo.StorageLocation;
            }
        }

        /// <summary>
        /// UseOrderService2REST is used to determine whether or not the urls on the form should be hidden or displayed.
        /// The form will hide the label/box for the StorageServiceURL if UseOrderService2REST is set to true to keep the
        /// form clean.
        /// </summary>
        public bool StorageServiceURLVisible
        {
            get
            {
                // This is the inverse of the REST flag, matching the branch OrderServiceURL takes.
                return (!_eiaHelper.UseOrderService2REST);
            }
        }

        public string ErrorTag
        {
            get
            {
                return _errorTag;
            }
        }

        /// <summary>
        /// The thread is started before the modal status dialog is shown. The helper's error is
        /// reported and cleared only when the dialog returns OK. Any other result shows nothing and
        /// leaves the error state as it is.
        /// </summary>
        public void TestConnection(FormNetworkTestConnectionDialog statusDialog)
        {
            EIAConnectionThread eiaThread = new EIAConnectionThread(statusDialog);
            eiaThread.EIAHelperObj = _eiaHelper;
            eiaThread.CmdType = CommandType.TEST_CONNECTION;
            
            eiaThread.Start();
            if (statusDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (_eiaHelper.IsError)
                {
                    string errorMsg = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormSetupRoutingTier.TestConnectionError",Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag));
                    this.WarningDialog(errorMsg);
                    _eiaHelper.ClearError();
                }
            }
        }

        /// <summary>
        /// Returns true on OK with no error, and false with a warning when the helper is in error.
        /// It also returns true when the dialog closes with something other than OK and no error is
        /// set. The error state is not cleared here.
        /// </summary>
        public bool BeginRegisterKiosk(FormNetworkTestConnectionDialog statusDialog)
        {
            EIAConnectionThread eiaThread = new EIAConnectionThread(statusDialog);
            eiaThread.EIAHelperObj = _eiaHelper;
            eiaThread.CmdType = CommandType.BEGIN_REGISTER;
            
            eiaThread.Start();
            System.Windows.Forms.DialogResult result = statusDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK && !this.InErrorState)
            {
                // RegisationInfo will have the latest store information (if any), so no need to display a message here.
                return true;
            }
            else
            {
                if (this.InErrorState)
                {
                    // With no registration info, a generic no-store-info tag is stored instead of
                    // the helper's own tag.
                    if (RegistrationInfo == null)
                    {
                        _errorTag = "FormSetupRoutingTier.NoStoreInfoAvailable";
                    }
                    else
                    {
            		    _errorTag = _eiaHelper.LastErrorTag;
                    }
                    this.WarningDialog(_errorTag);
                    return false;
                }
            }
            return true;
        }

        public bool RegisterKiosk(FormNetworkTestConnectionDialog statusDialog)
        {
            // Clears any error left by earlier steps. Otherwise InErrorState could report a stale
            // failure after the dialog closes.
            this._eiaHelper.ClearError();
            bool succeeded = false;
            EIAConnectionThread eiaThread = new EIAConnectionThread(statusDialog);
            eiaThread.EIAHelperObj = _eiaHelper;
            eiaThread.CmdType = CommandType.FINISH_REGISTER;
            
            eiaThread.Start();
            System.Windows.Forms.DialogResult result = statusDialog.ShowDialog();
            _logger.LogInfo("Leaving Network Connection Dialog.  InErrorState=" + InErrorState + "LastError=" + _eiaHelper.LastErrorTag);
            if (result == System.Windows.Forms.DialogResult.OK && !this.InErrorState)
            {
                InfoDialog("FormSetupRoutingTier.RegistrationSuccessful");
                succeeded = true;
            }
            else if (this.InErrorState && _eiaHelper.LastError == Velneto.RetailPlatform.ExternalInterfaceAgent.EIAError.AlreadyRegistered)
            {
                string msg = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
                if (this.ProceedWithRegistrationDialog(msg, true))
                {
                    // We're re-registering this kiosk.  At least ask for both kiosk and store 
                    // info, guarding against the scenario where the helper doesn't now that the 
                    // first return from a REST connection should have obtained both.
                    eiaThread = new EIAConnectionThread(statusDialog);
                    // A new thread object runs the second command, and the same status dialog is
                    // shown again for it.
                    eiaThread.EIAHelperObj = _eiaHelper;
                    eiaThread.CmdType = CommandType.REREGISTER;
                    eiaThread.Start();
                    result = statusDialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK && !this.InErrorState)
                    {
                        InfoDialog("FormSetupRoutingTier.RegistrationSuccessful");
                        succeeded = true;
                    }
                    else
                    {
                        this.WarningDialog("FormSetupRoutingTier.RegistrationFailure");
                    }
                }
            }
            else
            {
                this.WarningDialog("FormSetupRoutingTier.RegistrationFailure");
                _logger.LogErr("InErrorState=" + InErrorState + " LastError=" + _eiaHelper.LastError);
            }

            // True only when the finish step or the re-register step ends OK with no helper error.
            return succeeded;
        }

        /// <summary>
        /// Saves the kiosk server location to the database.
        /// </summary>
        /// <exception cref="System.Data.SqlClient.SqlException"> if the database is not available.</exception>
        public void SaveAllData()
        {
            // Clearing first means the IsError check below reflects only the server location
            // assignment. A failure there is shown as a warning but does not stop the settings
            // groups from being saved.
            _eiaHelper.ClearError();
            _eiaHelper.ServerLocation = _serverLocation;
            if (_eiaHelper.IsError)
            {
                string errorMsg = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
                this.WarningDialog(errorMsg);
                _eiaHelper.ClearError();
            }
            this.SaveSettingsGroups();
        }

        public void SaveSettingsGroups()
        {
			_eiaHelper.SaveSettingsGroups();
        }

        public bool InErrorState
        {
            get
            {
               // Follows the helper's error flag, which stays set until one of the ClearError
               // calls above.
               return (_eiaHelper.IsError);
            }
        }

        #endregion

        #region Private helpers
        /// <summary>
        /// Reads the kiosk KNumber from the retailer settings.
        /// </summary>
        /// <returns>The system KNumber</returns>
        /// <exception cref="System.Data.SqlClient.SqlException"> if the database is not available.</exception>
        private string SystemKNumber
        {
            get
            {
                // The Knumber value comes straight from retailer settings and is passed through
                // ValidateKNumber before use.
                return RetailerSettings.LookUpRetailerDefinition("Knumber").CurrentValue;
            }
        }

        /// <summary>
        /// Validates the KNumber to ensure that the KNumber is zero-filled to
        /// 8 digits.   The application moved from K000000 to 00000000.  This
        /// function will work with old 7-digit as well as 8-digit KNumbers.
        /// </summary>
        /// <param name="kNumber"></param>
        /// <returns></returns>
        private string ValidateKNumber(string kNumber)
        {
            // Examples: "K1234567" becomes "1234567" after the removals and then "01234567";
            // "12-345" becomes "00012345". An empty string becomes "00000000", which the KNumber
            // getter maps to null. Input already longer than eight characters is not cut, and the
            // removals are case-sensitive and apply anywhere in the string.
            string cleansedKNumber = "";
            if (kNumber != null)
            {
                string paddedKNumber = kNumber;
                paddedKNumber = paddedKNumber.Replace("K", "");
                paddedKNumber = paddedKNumber.Replace("-", "");

                cleansedKNumber = paddedKNumber.PadLeft(8, '0');
                return (cleansedKNumber);
            }
            // Reached only for null input, so null is returned.
            return kNumber;
        }

        /// <summary>
        /// Reads the CountryCode from the retailer settings.
        /// </summary>
        /// <returns>The system CountryCode</returns>
        /// <exception cref="System.Data.SqlClient.SqlException"> if the database is not available.</exception>
        private string SystemCountryCode
        {
            get
            {
                return RetailerSettings.LookUpRetailerDefinition("CountryCode").CurrentValue;
            }
        }

        /// <summary>
        /// Reads the CountryCode from the retailer configuration file for the mapping of our current.
        /// country code to one that works in the DSCMinilab context.
        /// </summary>
        /// <returns>The mapped country code</returns>
        /// <exception cref="System.Data.SqlClient.SqlException"> if the database is not available.</exception>
        private string SystemCountryCode2
        {
			get
			{
                string tstCode = Velneto.RetailPlatform.Config.Cfg.GetString("CountryCodeMap", this.SystemCountryCode);
                return tstCode;
			}
        }
        /// <summary>
        /// Gets Language Code(s) used by external services to enable localization.
        /// </summary>
        private string SystemLanguageCode2
        {
            get
            {
                // Taken from a static member of EIAHelper, so it does not depend on the helper
                // instance.
                return EIAHelper.PrimaryCultureCodePrefix;
            }
        }

        private void InfoDialog(string tag)
        {
            DisplayDialog(tag, "Dialog.Background.Info");
        }

        private void WarningDialog(string tag)
        {
            DisplayDialog(tag, "Dialog.Background.Alert");
        }

        /// <summary>
        /// Shows a modal box with one button. The tag goes in as the message database key, and the
        /// background key chooses the info or alert styling.
        /// </summary>
        private void DisplayDialog(string tag, string background)
        {
            KioskMessageBox dlg = null;
            dlg = new KioskMessageBox();
            dlg.TextColor = System.Drawing.Color.White;
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.ButtonDatabaseKeys = "Common.SmallDone";
            dlg.MessageDatabaseKey = tag;
            dlg.BackgroundDatabaseKey = background;
            dlg.ShowDialog();
        }
        #endregion

        public bool ProceedWithRegistrationDialog(string message, bool reregister)
        {
            // Calls the three-argument overload with needsLargerDialog set to false.
            return ProceedWithRegistrationDialog(message, reregister, false);
        }

        public bool ProceedWithRegistrationDialog(string message, bool reregister, bool needsLargerDialog)
        {
            bool gotoRegister = true;
            KioskMessageBox dialog = new KioskMessageBox();
            dialog.TextColor = System.Drawing.Color.White;
            dialog.AllowLabelToExpand = true;
            // The re-register flag changes only the label on the confirm button. Both variants put
            // Cancel first.
            if (reregister)
            {
                dialog.LabelDatabaseKeys = "Common.Cancel,FormSetupRoutingTier.ReRegister";
            }
            else
            {
                dialog.LabelDatabaseKeys = "Common.Cancel,FormSetupRoutingTier.Register";
            }
            dialog.ButtonDatabaseKeys = "Common.SmallRedCancel,Dialog.Button.OK";
            dialog.MessageDatabaseKey = message;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.ShowDialog();
            // A ButtonPressed value of 1 counts as confirmation, and any other value returns
            // false. The two lists above put the confirm button second.
            gotoRegister = (dialog.ButtonPressed == 1);
            return gotoRegister;
        }
    }
    /// <summary>
    /// Tells EIAConnectionThread which operation to run. NOT_SET is the first member, so it is the
    /// default value of the enum.
    /// </summary>
    public enum CommandType
    {
        NOT_SET,
        TEST_CONNECTION,
        BEGIN_REGISTER,
        FINISH_REGISTER,
        REREGISTER
    }
}
