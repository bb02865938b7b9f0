/*
 * Enables saved lab product rows for the two configured favorite print sizes and marks the
 * document as settings version 1.1. UpdateSettings parks the document in _savedSettings.
 * UpdateFavoriteEnlargementsSetting then picks a destination name from the first enabled device
 * check that matches. UpdateFavoriteEnlargements sets isenabled to true on each ProductDestination
 * whose ProductId and Destination fit. The field is cleared afterwards, so the helpers only work
 * while UpdateSettings runs.
 */
using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// This editor changes favorites values from 5x7 and 8x12 to 5x7 and 8x10
	/// </summary>
	public class LabProductsSettingsEditor : SettingsEditorBase
	{
        private const string _SAVED_VERSION_TAG = "Version";
        private const float _LAB_SETTINGS_VERSION_NEEDING_FAVORITES_UPGRADE = 1.0f;

		// if a editor updates a doc, it holds on to it till we're called with
		// UpdateSettings() below
		private XmlDocument _savedSettings;

		/// <summary>
		/// Ctor
		/// </summary>
		public LabProductsSettingsEditor():base()
		{
		}

        /// <summary>
        /// Enables the favorite products for the destination of the enabled lab platform
        /// </summary>
        private bool UpdateFavoriteEnlargementsSetting()
        {
            bool favoritesNeedsUpdate = true;
            bool ret = false;
            // favoritesNeedsUpdate is fixed at true, so the device checks run on every call.
            if (favoritesNeedsUpdate)
            {
                // Checks run in this order and the first match wins, so a unit with both AnyDLS
                // and CT enabled is updated for destination DLS only.
                if (EnablerManager.IsDeviceEnabled("AnyDLS") || EnablerManager.IsDeviceEnabled("AnyAPEXDLS"))
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10", "DLS");
                }
                else if (EnablerManager.IsDeviceEnabled("CT") || EnablerManager.IsDeviceEnabled("APEXCT"))
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10", "CT");
                }
                else if (EnablerManager.IsDeviceEnabled("CIS"))
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10", "CIS");
                }
                else if (EnablerManager.IsDeviceEnabled("BrilanixDIC"))
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10", "BrilanixDIC");
                }
                else if (EnablerManager.IsDeviceEnabled("AnyMasterworld"))
                {
                    // Masterworld units leave the document untouched but still report success.
                    ret = true;
                }
                else if (EnablerManager.IsDeviceEnabled("MFD"))
                {
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x12", "MFD");
                }
                else
                {
                    // With no listed device enabled, rows are updated as for DLS.
                    ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10", "DLS");
                } 
            }
            return ret;
        }
        
        private bool UpdateFavoriteEnlargements(XmlDocument doc, string fav1, string fav2, string destination)
        {
            string fv1 = "none";
            string fv2 = "none";

            // The favorite sizes come from the live config, not from the document, and each
            // defaults to none when unset.
            fv1 = Cfg.GetString("LabSettingsValues\\", "PrintProductsStandardSizeFavorite1", "none");
            fv2 = Cfg.GetString("LabSettingsValues\\", "PrintProductsStandardSizeFavorite2", "none");

            // The relative path finds only ProductDestination elements directly under the root.
            XmlNodeList nl = doc.DocumentElement.SelectNodes("ProductDestination");

            if (nl != null)
            {
                foreach (XmlNode node in nl)
                {
                    foreach (XmlNode node2 in node)
                    {
                        if (node2.LocalName.Equals("ProductId"))
                        {
                            // ProductId text is lowercased before comparing, while the configured
                            // values are compared as read.
                            if (node2.InnerText.ToLower().Equals(fv1) || node2.InnerText.ToLower().Equals(fv2))
                            {
                                foreach (XmlNode node3 in node)
                                {
                                    // Destination must equal the chosen name exactly, for example
                                    // DLS, and then every isenabled child of the same row is set
                                    // to true.
                                    if (node3.LocalName.Equals("Destination") && node3.InnerText.Equals(destination))
                                    {
                                        foreach (XmlNode node4 in node)
                                        {
                                            if (node4.LocalName.ToLower().Equals("isenabled"))
                                            {
                                                node4.InnerText = "true";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The version stamp is written whenever the node list exists, even if no row
                // matched.
                XmlNode version = doc.DocumentElement.SelectSingleNode("SaveSettingsVersion");
                if (version != null)
                {
                    foreach (XmlNode subNode in version.ChildNodes)
                    {
                        subNode.InnerText = "1.1";
                    }
                }

            }

            // Always true, so UpdateSettings reports a change on every branch.
            return true;
        }
        
		/// <summary>
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		public override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			bool ret = false;

			_savedSettings = doc;

            ret = UpdateFavoriteEnlargementsSetting();
			
			// Clearing the field releases the document so the editor holds no reference between
			// calls.
			_savedSettings = null;

			return ret;
		}
	}
}
