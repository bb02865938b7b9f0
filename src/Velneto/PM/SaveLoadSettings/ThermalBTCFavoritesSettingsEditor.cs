using System;
using System.Xml;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// Summary description for ThermalBTCFavoritesSettingsEditor.
	/// </summary>
	public class ThermalBTCFavoritesSettingsEditor : SettingsEditorBase
	{
		// if a editor updates a doc, it holds on to it till we're called with
		// UpdateSettings() below
		private XmlDocument _savedSettings;

		/// <summary>
		/// Ctor
		/// </summary>
        public ThermalBTCFavoritesSettingsEditor()
            : base()
		{
		}

        /// <summary>
        /// Sets both favorites to the given values when both are none
        /// </summary>
        public bool UpdateFavoriteEnlargements(XmlDocument doc, string fav1, string fav2)
        {
            bool hasFav1Favorite = false;
            bool hasFav2Favorite = false;

            // check the 2 favs for none
            XmlNode labSettingsValuesNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='BtcSettingsValues\\Thermal']");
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
                    labSettingsValuesNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='BtcSettingsValues\\Thermal']");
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
		/// Update the settings in the provided xml document
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		public override bool UpdateSettings(XmlDocument doc, string loadVersion)
		{
			bool ret = false;

			_savedSettings = doc;

			ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");

			return ret;
		}
	}
}
