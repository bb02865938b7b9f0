using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// This editor changes CustInfo enabled/required settings from LabSettingsValues to CustomerInfoValues,
	/// and changes favorite values from 5x7 and 8x12 to 5x7 and 8x10 for all lab plaforms except MFD.
	/// </summary>
	public class LabSettingsEditor :SettingsEditorBase
	{
		private const string _CUST_BASE = "CustomerInfoValues";
		private const string _CUST_LAB_GROUP_PATH = "CustomerInfoValues\\Lab";
		private const string _SAVED_VERSION_TAG = "Version";

		// Version 1 to CIS settings version 2 were handled as Lab main settings, so we need
		// to upgrade the keys
		private const float _LAB_SETTINGS_VERSION_NEEDING_CUST_INFO_UPGRADE = 1.0f;
		// Version 1.1 needs file upgrades if the favorite enlargements are 5x7 and 8x10
		private const float _LAB_SETTINGS_VERSION_NEEDING_FAVORITES_UPGRADE = 1.1f;

		// if a editor updates a doc, it holds on to it till we're called with
		// UpdateSettings() below
		private XmlDocument _savedSettings;

		// map the labsettingvalues customer info keys to the customerInfo settings valuse keys
		private readonly Dictionary<string, string> _customerInfoMap;

		/// <summary>
		/// Ctor
		/// </summary>
		public LabSettingsEditor():base()
		{
			_customerInfoMap = new Dictionary<string, string>();
            _customerInfoMap.Add("CustInfoFirstNameEnabled", "FirstName\\enabled");
            _customerInfoMap.Add("CustInfoFirstNameRequired", "FirstName\\required");
            _customerInfoMap.Add("CustInfoLastNameEnabled", "LastName\\enabled");
            _customerInfoMap.Add("CustInfoLastNameRequired", "LastName\\required");
            _customerInfoMap.Add("CustInfoStreet1Enabled", "Street1\\enabled");
            _customerInfoMap.Add("CustInfoStreet1Required", "Street1\\required");
            _customerInfoMap.Add("CustInfoStreet2Enabled", "Street2\\enabled");
            _customerInfoMap.Add("CustInfoStreet2Required", "Street2\\required");
            _customerInfoMap.Add("CustInfoCityEnabled", "City\\enabled");
            _customerInfoMap.Add("CustInfoCityRequired", "City\\required");
            _customerInfoMap.Add("CustInfoStateEnabled", "State\\enabled");
            _customerInfoMap.Add("CustInfoStateRequired", "State\\required");
            _customerInfoMap.Add("CustInfoZipEnabled", "Zip\\enabled");
            _customerInfoMap.Add("CustInfoZipRequired", "Zip\\required");
            _customerInfoMap.Add("CustInfoEmailEnabled", "Email\\enabled");
            _customerInfoMap.Add("CustInfoEmailRequired", "Email\\required");
            _customerInfoMap.Add("CustInfoPrivNoteEnabled", "PrivacyNotice\\enabled");
            _customerInfoMap.Add("CustInfoPrivNoteButtonEnabled", "PrivacyNoticeButton\\enabled");
		}

        // set the config values to the value on the node
        private void CopyValue(string configPath, string configValueName, XmlNode node)
        {
            try
            {
                string newValue = node.InnerText;
                if (newValue == null)
                {
                    newValue = string.Empty;
                }
                Cfg.SetString(configPath, configValueName, newValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// returns true if the CIS customer info needs updating
        /// </summary>
        private bool CustomerInfoNeedsUpdate
        {
            get
            {
                bool ret = false;
                XmlNode versionNode = null;

                // see if the version node exists.
                // this is NOT the way the hacked edit of LabSettingsValues\Version.
                // those version keys look like "AddKey\Name="LabSettingValues\Version" and an AddValue child with
                // our version number
                if (0 <= _savedSettings.OuterXml.IndexOf(_SAVED_VERSION_TAG))
                {
                    versionNode = _savedSettings.DocumentElement.SelectSingleNode(_SAVED_VERSION_TAG);
                }

                if (versionNode != null)
                {
                    float ver = 0.0f;
                    if (float.TryParse(versionNode.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out ver))
                    {
                        // NOTE that labsettings version 1 and labsettings version 1.0 is the same as cis version 1,
                        // but still uses it's own settings file, therefore this works.
                        ret = (ver <= _LAB_SETTINGS_VERSION_NEEDING_CUST_INFO_UPGRADE);
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// returns true if the favorites settings needs updating
        /// </summary>
        private bool FavoritesNeedsUpdate
        {
            get
            {
                bool ret = false;
                XmlNode versionNode = null;

                // see if the version node exists.
                // this is NOT the way the hacked edit of LabSettingsValues\Version.
                // those version keys look like "AddKey\Name="LabSettingValues\Version" and an AddValue child with
                // our version number
                if (0 <= _savedSettings.OuterXml.IndexOf(_SAVED_VERSION_TAG))
                {
                    versionNode = _savedSettings.DocumentElement.SelectSingleNode(_SAVED_VERSION_TAG);
                }

                if (versionNode != null)
                {
                    float ver = 0.0f;
                    if (float.TryParse(versionNode.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out ver))
                    {
                        ret = (ver <= _LAB_SETTINGS_VERSION_NEEDING_FAVORITES_UPGRADE);
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Update the lab settings that changed values for cust info
        /// </summary>
        private bool UpdateLabCustomerInfoSettings()
        {
            bool madeChanges = CustomerInfoNeedsUpdate;

            if (madeChanges)
            {
                XmlNode node = null;

                foreach (string xmlNodeName in _customerInfoMap.Keys)
                {
                    try
                    {
                        if (0 <= _savedSettings.OuterXml.IndexOf(xmlNodeName))
                        {
                            node = _savedSettings.DocumentElement.SelectSingleNode("//*[@Name='" + xmlNodeName + "']");
                        }
                    }
                    catch
                    {
                        continue;
                    }

                    if (node != null)
                    {
                        try
                        {
                            string configKeyAndvalue = _customerInfoMap[xmlNodeName];
                            string[] parts = configKeyAndvalue.Split('\\');
                            string path = _CUST_LAB_GROUP_PATH + "\\" + parts[0];
                            string valueName = parts[1];

                            CopyValue(path, valueName, node);

                            // remove this node now that we've copied the value into the config
                            node.ParentNode.RemoveChild(node);
                        }
                        catch
                        {
                        }
                        finally
                        {
                            node = null;
                        }
                    }
                }
            }
            return madeChanges;
        }

        /// <summary>
        /// Update the LabSettingsVersion and LabProductsVersion favorites values
        /// </summary>
        private bool UpdateFavoriteEnlargementsSetting()
        {
            bool favoritesNeedsUpdate = FavoritesNeedsUpdate;
            bool ret = false;
            if (favoritesNeedsUpdate)
            {
                if (EnablerManager.IsDeviceEnabled("AnyLabExceptMWFamily"))
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");
                }
                else if (EnablerManager.IsDeviceEnabled("AnyMasterworld"))
                {
                    ret = true;
                }
                else if (EnablerManager.IsDeviceEnabled("MFD"))
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x12");
                }
                else
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");
                }
            }
            return ret;
        }

        /// <summary>
        /// Sets both favorites to the given values when both are none
        /// </summary>
        private bool UpdateFavoriteEnlargements(XmlDocument doc, string fav1, string fav2)
        {
            bool hasFav1Favorite = false;
            bool hasFav2Favorite = false;

            // check the 2 favs for none
            XmlNode labSettingsValuesNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='LabSettingsValues']");
            if (labSettingsValuesNode != null)
            {
                foreach (XmlNode child in labSettingsValuesNode.ChildNodes)
                {
                    if (child.OuterXml.Contains("PrintProductsStandardSizeFavorite1") && child.InnerText.ToLower().Equals("none"))
                    {
                        hasFav1Favorite = true;
                    }
                    if (child.OuterXml.Contains("PrintProductsStandardSizeFavorite2") && child.InnerText.ToLower().Equals("none"))
                    {
                        hasFav2Favorite = true;
                    }
                }
            }

            // if none is found
            if (hasFav1Favorite)
            {
                // and the other favorite is also none
                if (hasFav2Favorite)
                {
                    // update both to what is given
                    labSettingsValuesNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='LabSettingsValues']");
                    if (labSettingsValuesNode != null)
                    {
                        foreach (XmlNode child in labSettingsValuesNode.ChildNodes)
                        {
                            if (child.OuterXml.Contains("PrintProductsStandardSizeFavorite1"))
                            {
                                child.InnerText = fav1;
                            }
                            if (child.OuterXml.Contains("PrintProductsStandardSizeFavorite2"))
                            {
                                child.InnerText = fav2;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Update the lab settings by moving cust info values from labsettingsvalues to customerinfo and
        /// changing favorites for standard settings for non-MFD platforms
        /// </summary>
        /// <param name="doc">the settings XmlDocument</param>
        /// <param name="loadVersion">the load version from the XML</param>
        /// <returns>true if the doc was updated, false if the document was unchanged</returns>
        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            bool ret = false;

            _savedSettings = doc;

            ret |= UpdateLabCustomerInfoSettings();
            ret |= UpdateFavoriteEnlargementsSetting();

            _savedSettings = null;

            return ret;
        }
	}
}
