/*
 * Controller for the hub-and-spoke setup screen. It turns the Spoke device on or off through
 * EnablerManager. It formats the local store address and the hub store address into display text.
 * It also checks hub retailer and store IDs through HUBSettingsHelper and saves them there. The
 * usual path is FetchHubInfoSuccess, which calls PopulateHUBData to cache the returned hub address
 * in address and set _dirty and validatedIDCombination; SaveHUBStoreData then saves that cached
 * address, and CleanupForm drops it if it was never saved.
 */
using System;
using System.Collections.Generic;
using AxShockwaveFlashObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Summary description for FormHubAndSpokeSetupController.
    /// </summary>
    class FormHubAndSpokeSetupController: SetupKioskFormController, FormHubAndSpokeSetup.IController
    {
        #region Private Variables
        /// <summary>
        /// Cached hub address, filled by PopulateHUBData through an out argument or by LoadAddress;
        /// null means nothing is cached. SaveHUBStoreData writes it to HubAddress and then nulls
        /// it.
        /// </summary>
        private Address address;
        LoggingHelper logger = new LoggingHelper("FormHubAndSpokeSetupController");
        /// <summary>
        /// Holds the last non-empty text built by LoadAddress.
        /// </summary>
        private string hubStoreLoadedInformation = "";
        private string hubStoreLocalInformation = "";
        /// <summary>
        /// True only after PopulateHUBData gets an OK status, until SaveHUBStoreData or CleanupForm
        /// clears it; CheckHUBAddressChange returns it.
        /// </summary>
        private bool _dirty = false;
        /// <summary>
        /// Retailer ID and store ID joined with no separator; SaveHUBStoreData compares it with the
        /// IDs being saved, joined the same way.
        /// </summary>
        private string validatedIDCombination = "";
        /// <summary>
        /// Only GetLocalStoreInfoData sets this to false, and only CleanupForm sets it back to
        /// true, so it stays false across repeated reads until the form is cleaned up.
        /// </summary>
        private bool completeAddress = true;
        /// <summary>
        /// Retailer setting keys that must not be blank. CreateIncompleteAddressDialog reads
        /// element 5 as the entry that gets no trailing comma.
        /// </summary>
        private string[] RequiredAddressInfo = { "StoreName",
                                                 "StoreAddr1",
                                                 "StoreCity",
                                                 "StoreState",
                                                 "StorePostalCode",
                                                 "CountryCode" };
        #endregion


        #region Public Methods

        public FormHubAndSpokeSetupController(Navigator navigator)
            : base(navigator)
        {
        }

        public bool GetSpokeState()
        {
            // Both GetSpokeState and ChangeSpokeStatus use the "Spoke" device name to query
            // EnablerManager.
            return EnablerManager.IsDeviceEnabled("Spoke");
        }

        public void ChangeSpokeStatus(bool status)
        {
            // Each branch checks the current state first, so an enabled device is not enabled
            // again and a disabled one is not uninstalled again.
            if (status)
            {
                if (!EnablerManager.IsDeviceEnabled("Spoke"))
                {
                    EnablerManager.EnableThis("Spoke");
                }
            }
            else
            {
                if (EnablerManager.IsDeviceEnabled("Spoke"))
                {
                    System.Xml.XmlDocument unInstallXMLData = null;
                    // The uninstall XML returned through the ref argument is not used afterwards.
                    EnablerManager.Uninstall("Spoke", ref unInstallXMLData);

                    // remove component alert that gets written even after hub and spoke gets turned off
                    try
                    {
                        // The alert is written only when RBM support is enabled. A false result or
                        // an exception is only logged, so the Spoke uninstall above still stands.
                        if (Velneto.RetailPlatform.RBMSupport.RBMHelper.Enabled)
                        {
                            bool result = true;
                            // Writes the alert under the device's configured RBM name, passing two
                            // empty lists.
                            result = Velneto.RetailPlatform.RBMSupport.RBMHelper.WriteComponentAlertMsgFile(RBMName,
                                "DV_ST99", new List<string> { }, new List<string> { });
                            if (!result)
                            {
                                logger.LogErr("Unable to write RBM component alert for device removal");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.LogErr("An error has occurred in FormHubAndSpokeSetupController: " + e.ToString());
                    }

                }
            }
        }

        #region Program ID
        /// <summary>
        /// This device is no longer supported by OmniDriver, however the program id could still be 
        /// configured for the device.
        /// </summary>
        const string DEVICENAME = "HUBANDSPOKEDEVICE";
        protected string RBMName
        {
            get
            {
                // Reads the RBM name from configuration, passing DEVICENAME as the fallback value.
                return Velneto.RetailPlatform.Config.Cfg.GetString(@"DeviceManagerValues\RBM Name", DEVICENAME);
            }
        }
        #endregion
        #region Local StoreInformation
        /// <summary>
        /// Returns one entry for each definition in RetailerSettings.Available, in that order. As a
        /// side effect it sets completeAddress to false when any required key has a blank value.
        /// </summary>
        private List<string> GetLocalStoreInfoData()
        {
            List<string> LocalStore = new List<string>();
            foreach (RetailerSettings.RetailerSettingsDefinition currentDefinition in RetailerSettings.Available)
            {
                // Split returns the string in the format:  value:description 
                // The chars[0] is the value
                string LocalStoreValue = "";
                // Keeps only the text before the first ':' of the localized current value. A value
                // with no colon is kept whole.
                LocalStoreValue = MediaSupport.Instance.GetTextString(currentDefinition.CurrentValue).ToString().Split(new char[] { ':' })[0];
                // A definition is checked only if its KeyName is one of the required fields; the
                // loop stops at the first match.
                foreach (string RequiredField in RequiredAddressInfo)
                {
                    if (currentDefinition.KeyName.Equals(RequiredField))
                    {
                        if (LocalStoreValue == null || LocalStoreValue.Trim() == "")
                        {
                            completeAddress = false;
                        }
                        break;
                    }
                }
                LocalStore.Add(LocalStoreValue);
            }
            return LocalStore;
        }
        /// <summary>
        /// Joins entries 1 to 7 of the local store data; entry 0 is skipped and empty entries are
        /// left out. Entry 4 is followed by ", ", entry 5 by " " and every other entry by a
        /// newline. For example, entries 4, 5 and 6 as "S", "P" and "N" give "S, P N\n". Calling
        /// this also updates completeAddress.
        /// </summary>
        public string SetLocalStoreInfoText()
        {
            string LocalStoreInfo = "";
            List<string> LocalStore = GetLocalStoreInfoData();
            for (int iCount = 1; iCount < 8; iCount++)
            {
                if ((LocalStore[iCount] != null) && (LocalStore[iCount] != ""))
                {
                    LocalStoreInfo += LocalStore[iCount];
                    if (4 == iCount)
                    {
                        LocalStoreInfo += ", ";
                    }
                    else if (5 == iCount)
                    {
                        LocalStoreInfo += " ";
                    }
                    else
                    {
                        LocalStoreInfo += "\n";
                    }
                }
            }
            return LocalStoreInfo;
        }

        /// <summary>
        /// Only meaningful after SetLocalStoreInfoText has run, since that is what can clear the
        /// flag.
        /// </summary>
        public bool IsAddressComplete()
        {
            return completeAddress;
        }

        /// <summary>
        /// Builds a heading from the "Common.Required" and "Common.Information" texts followed by
        /// ":\n". It then adds the localized label of every required key found in
        /// RetailerSettings.Available, taking the text before ':' and following Available's order.
        /// Every required field found is listed, whether or not its value is blank.
        /// </summary>
        public string CreateIncompleteAddressDialog()
        {
            string incompleteAddress = "";

            incompleteAddress = MediaSupport.Instance.GetTextString("Common.Required") +
                " " + MediaSupport.Instance.GetTextString("Common.Information") + ":\n";
            foreach (RetailerSettings.RetailerSettingsDefinition currentDefinition in RetailerSettings.Available)
            {
                foreach (string RequiredField in RequiredAddressInfo)
                {
                    if (currentDefinition.KeyName.Equals(RequiredField))
                    {
                        // RequiredAddressInfo[5] is "CountryCode", which is the only label added
                        // without ", " after it.
                        if (RequiredAddressInfo[5] != RequiredField)
                        {
                            incompleteAddress +=
                            MediaSupport.Instance.GetTextString(currentDefinition.DatabaseKey).Split(new char[] { ':' })[0]
                            + ", ";
                        }
                        else
                        {
                            incompleteAddress +=
                            MediaSupport.Instance.GetTextString(currentDefinition.DatabaseKey).Split(new char[] { ':' })[0];
                        }
                        break;
                    }
                }
            }
            return incompleteAddress;
        }
        #endregion

        #region Hub Information
        /// <summary>
        /// Works only when both the hub's AddressLine1 and the retailer ID are non-empty; otherwise
        /// it returns "". It caches HubAddress in address, so a later SaveHUBStoreData with
        /// unchanged IDs writes the same address back.
        /// </summary>
        public string LoadAddress()
        {
            if (RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubAddress.AddressLine1 != ""
                && GetHUBRetailerID() != "")
            {
                string result = "";
                List<string> HubStoreInfo = new List<string>();
                this.address = RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubAddress;
                HubStoreInfo = GetHubStoreInformation();
                result = SetHubStoreInfoText(HubStoreInfo);
                // The retailer ID is shown on the first line, with the formatted address below it.
                hubStoreLoadedInformation = GetHUBRetailerID() + "\n" + result;
                return hubStoreLoadedInformation;
            }
            else
            {
                return "";
            }
        }

        private void ClearAddress()
        {
            this.address = new Address();
            RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubAddress = this.address;
        }

        /// <summary>
        /// If either ID changed, the cached address is saved only when _dirty is set and this exact
        /// ID pair was checked; otherwise HubAddress is reset to an empty Address. The new IDs are
        /// stored in both cases. For example, after checking "R1","S1", saving "R1","S2" clears the
        /// address but still stores S2. If neither ID changed, any cached address is saved.
        /// </summary>
        public void SaveHUBStoreData(string hubRetailerID, string hubStoreID)
        {
            if (hubRetailerID != GetHUBRetailerID() || hubStoreID != GetHUBStoreID())
            {// retailer id or store id changed
                if (_dirty && ((validatedIDCombination == hubRetailerID + hubStoreID)))
                {//address cached and this retailer id and store id combination has been validated against server
                    if (this.address != null)
                    {
                        RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubAddress = this.address;
                        // Nulling the cache stops a later save from writing the same object again.
                        this.address = null;
                    }
                    else
                    {
                        ClearAddress();
                    }
                }
                else
                {
                    ClearAddress(); //address not validated go back to what was earlier
                }
                SetHUBRetailerID(hubRetailerID);
                SetHUBStoreID(hubStoreID);
            }
            else
            {// retailer id or store id remained the same
                if (this.address != null)
                {
                    RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubAddress = this.address;
                    this.address = null;
                }
            }
            // Cleared on every path, but validatedIDCombination is kept until CleanupForm runs.
            _dirty = false;
        }

        public string GetHUBStoreID()
        {
            return RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubStoreId;
        }

        public string GetHUBRetailerID()
        {
            return RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubRetailerId;
        }

        private void SetHUBStoreID(string value)
        {
            RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubStoreId = value;
        }

        private void SetHUBRetailerID(string value)
        {
            RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.HubRetailerId = value;
        }

        /// <summary>
        /// completeAddress is always reset. The cached address and the checked ID pair are dropped
        /// only when a check was never saved.
        /// </summary>
        public void CleanupForm()
        {
            completeAddress = true;
            if (_dirty)
            {
                this.address = null;
                validatedIDCombination = "";
                _dirty = false;
            }
        }

        public bool CheckHUBAddressChange()
        {
            return _dirty;
        }

        /// <summary>
        /// Formats whatever address is currently cached. When nothing is cached, the text is the
        /// retailer ID followed by the single error key from GetHubStoreInformation.
        /// </summary>
        public string GetHubStoreData(string hubRetailerID)
        {
            List<string> HubStoreInfo = GetHubStoreInformation();
            hubStoreLocalInformation = hubRetailerID + "\n" + SetHubStoreInfoText(HubStoreInfo);
            return hubStoreLocalInformation;
        }
        /// <summary>
        /// Returns false only when both stored IDs are non-empty and both match the given ones. An
        /// empty stored ID or any difference returns true.
        /// </summary>
        private bool IsUniqueValidation(string hubRetailerID, string hubStoreID)
        {
            if ((GetHUBRetailerID() == "") || (GetHUBStoreID() == ""))
            {
                return true;
            }
            else if ((hubRetailerID != GetHUBRetailerID()) || (hubStoreID != GetHUBStoreID()))
            {
                return true;                
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Any status from PopulateHUBData other than "continue" is returned as it is, as a text
        /// key. On "continue", a full address returns "SUCCESS" if at least one field is non-empty,
        /// and a one-entry error list returns its key. If every field is empty, the method falls
        /// through and returns "continue".
        /// </summary>
        public string FetchHubInfoSuccess(string hubRetailerID, string hubStoreID)
        {
            string status = "";
            List<string> HubStoreInfo = new List<string>();
            status = PopulateHUBData(hubRetailerID, hubStoreID);
            if (status == "continue")
            {
                HubStoreInfo = GetHubStoreInformation();
                // A count above one means the six address fields came back rather than the single
                // error key.
                if (HubStoreInfo.Count > 1)
                {
                    hubStoreLocalInformation = hubRetailerID + "\n" + SetHubStoreInfoText(HubStoreInfo);
                    if(hubStoreLocalInformation != "" && hubStoreLocalInformation != null && hubStoreLocalInformation != (hubRetailerID + "\n"))
                    {
                        status = "SUCCESS";
                        return status;
                    }
                }
                else
                {
                    status = HubStoreInfo[0];
                    return status;
                }
            }
            else
            {
                return status;
            }
            return status;
        }

        /// <summary>
        /// This method is used for populating the HubID & store id information
        /// </summary>
        /// <param name="hubRetailerID"></param>
        /// <param name="hubStoreID"></param>
        private string PopulateHUBData(string hubRetailerID, string hubStoreID)
        {
            string status = "";
            // Cleared first so that an address from an earlier check is not kept when this one
            // fails.
            address = null;
            RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.StatusCode retStatus
                                                          = RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.StatusCode.OK;
            try
            {
                // New or changed IDs go to SetHubIdentity with a false flag. IDs that match the
                // stored ones go to VerifyHubIdentity instead.
                if (IsUniqueValidation(hubRetailerID, hubStoreID))
                {
                    retStatus = RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.SetHubIdentity(hubRetailerID,
                                                                                    hubStoreID, out address,false);
                }
                else
                {
                    retStatus = RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.VerifyHubIdentity(out address);
                }
            }
            catch (Exception e)
            {
                // On an exception, _dirty and validatedIDCombination are left unchanged and a
                // connection-failure key is returned.
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                status = "Setup.HubAndSpoke.CONNECTION_FAILURE";
                return status;
            }

            // Only these five codes are handled. Any other StatusCode returns "", which
            // FetchHubInfoSuccess passes back as it is.
            switch (retStatus)
            {
                case Velneto.RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.StatusCode.InvalidRetailerID:
                    logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Invalid Retailer ID");
                    status = "Setup.HubAndSpoke.INVALID_RETAILER_ID";
                    // Each error code clears _dirty, so an earlier successful check can no longer
                    // be saved for changed IDs.
                    _dirty = false;
                    break;
                case Velneto.RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.StatusCode.UnrecognizedRetailerID:
                    logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Unrecognized Retailer ID");
                    status = "Setup.HubAndSpoke.UNRECOGNIZED_RETAILER_ID";
                    _dirty = false;
                    break;
                case Velneto.RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.StatusCode.InvalidStoreID:
                    logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Invalid Store ID");
                    status = "Setup.HubAndSpoke.INVALID_STORE_ID";
                    _dirty = false;
                    break;
                case Velneto.RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.StatusCode.UnrecognizedStoreID:
                    logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Unrecognized Store ID");
                    status = "Setup.HubAndSpoke.UNRECOGNIZED_STORE_ID";
                    _dirty = false;
                    break;

                case Velneto.RetailPlatform.HUBSettingsHelper.HUBSettingsHelper.StatusCode.OK:
                    {
                        status = "continue";
                        // Records the checked pair for SaveHUBStoreData to compare against.
                        validatedIDCombination = hubRetailerID + hubStoreID;
                        _dirty = true;
                        break;
                    }
            }
            return status;
        }
        /// <summary>
        /// This method is used to get the HubStore Info
        /// </summary>
        private List<string> GetHubStoreInformation()
        {
            List<string> HubStoreInfo = new List<string>();
            string errorString = "";

            if (address != null)
            {
                HubStoreInfo.Add(address.AddressLine1);
                HubStoreInfo.Add(address.AddressLine2);
                HubStoreInfo.Add(address.City);
                HubStoreInfo.Add(address.StateProvince);
                HubStoreInfo.Add(address.PostalCode);
                HubStoreInfo.Add(address.Phone1);
            }
            else
            {
                logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Address was null in " +
                    "FormHubAndSpokeController.GetHubStoreInformation()");
                // When there is no address, the list holds only this key, and callers tell the two
                // cases apart by the count.
                errorString = "FormSetupRoutingTier.UNKNOWN_SYSTEM";
                HubStoreInfo.Add(errorString);
                return HubStoreInfo;
            }
            return HubStoreInfo;
        }

        /// <summary>
        /// Empty fields are skipped. Index 2 is followed by ", ", index 3 by " " and every other
        /// field by a newline. For example, "L1", "", "C", "S", "P", "T" gives "L1\nC, S P\nT\n".
        /// </summary>
        private string SetHubStoreInfoText(List<string> HUBStoreInfo)
        {
            string HubStoreInfo = "";
            for (int iCount = 0; iCount < HUBStoreInfo.Count; iCount++)
            {
                if ((HUBStoreInfo[iCount] != null) && (HUBStoreInfo[iCount] != ""))
                {
                    HubStoreInfo += HUBStoreInfo[iCount];
                    if (2 == iCount)
                    {
                        HubStoreInfo += ", ";
                    }
                    else if (3 == iCount)
                    {
                        HubStoreInfo += " ";
                    }
                    else
                    {
                        HubStoreInfo += "\n";
                    }
                }
            }
            return HubStoreInfo;
        }

        /// <summary>
        /// This method is used to show the keyboard
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        public string ShowKeyboard(string inString)
        {
            IKeyboard keyboardMessageForm = null;
            string retString = null;
            try
            {
                keyboardMessageForm = KeyboardFactory.getKeyboardDialog();
            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return null;
            }
            //get OSK form layout
            keyboardMessageForm.setTextRequired(true);
            // Single-line input of up to 150 characters.
            keyboardMessageForm.setNumberOfLines(1);
            //Bug#20316	795 Pg-Up keyboard maximum entry is 20 digits for store ID
            //increased to 150
            keyboardMessageForm.setMaxLineLength(150);
            keyboardMessageForm.setLineText(1, "");
            keyboardMessageForm.setLineText(2, inString);
            //CR 9574: Virtual keyboards timeout and abort when left unattended.
            keyboardMessageForm.setLineText(3, "");
            keyboardMessageForm.setAudioTag(null);

            System.Windows.Forms.DialogResult dlgResult;
            try
            {
                dlgResult = keyboardMessageForm.doTheDialog(System.Windows.Forms.Form.ActiveForm);
            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                // A dialog failure is treated as Abort, so the input comes back unchanged.
                dlgResult = System.Windows.Forms.DialogResult.Abort;
            }
            retString = inString;
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                retString = keyboardMessageForm.getLineText(2);
            }
            return retString;
        }
        #endregion Public Methods
    }
}
