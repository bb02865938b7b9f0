using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.SaveLoadSettings
{
	/// <summary>
	/// This editor enables the favorite thermal products and restores saved isenabled values
	/// </summary>
	public class ThermalProductsSettingsEditor : SettingsEditorBase, ISettingsEditor3
	{
	    // if a editor updates a doc, it holds on to it till we're called with
		// UpdateSettings() below
		private XmlDocument _savedSettings;

	    /// <summary>
	    /// Enables the favorite products on thermal platforms
	    /// </summary>
	    private bool UpdateFavoriteEnlargementsSetting()
	    {
	        bool fvUpdateNeeded = true;
	        bool ret = false;
	        if (fvUpdateNeeded)
	        {
	            if (EnablerManager.IsDeviceEnabled("AnyThermalPrinter"))
	            {
	                ret = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");
	            }
	        }
	        return ret;
	    }

        private bool UpdateFavoriteEnlargements(XmlDocument doc, string fav1, string fav2)
        {
            string fv1 = "none";
            string fv2 = "none";

            fv1 = Cfg.GetString("ThermalSettingsValues\\", "PrintProductsStandardSizeFavorite1", "none");
            fv2 = Cfg.GetString("ThermalSettingsValues\\", "PrintProductsStandardSizeFavorite2", "none");

            XmlNodeList nl = doc.DocumentElement.SelectNodes("ProductDestination");

            if (nl != null)
            {
                foreach (XmlNode node in nl)
                {
                    foreach (XmlNode node2 in node)
                    {
                        if (node2.LocalName.Equals("ProductId"))
                        {
                            if (node2.InnerText.ToLower().Equals(fv1) || node2.InnerText.ToLower().Equals(fv2))
                            {
                                foreach (XmlNode node3 in node)
                                {
                                    if (node3.LocalName.Equals("Destination"))
                                    {
                                        if (node3.InnerText.Equals("8XXXLP") || node3.InnerText.Equals("68XXLP"))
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
                }

                XmlNode version = doc.DocumentElement.SelectSingleNode("SaveSettingsVersion");
                if (version != null)
                {
                    foreach (XmlNode subNode in version.ChildNodes)
                    {
                        subNode.InnerText = "1.2";
                    }
                }

            }

            return true;
        }

       
		/// <summary>
		/// Update the thermal product settings.
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		/// <param name="fileVersion">the version of the doc file</param>
		/// <returns>true if the doc was updated</returns>
		public  bool UpdateSettings(XmlDocument doc, string loadVersion, double fileVersion)
		{
			return UpdateSettings( doc, loadVersion, fileVersion, null );
		}


		/// <summary>
		/// Update the thermal product settings.
		/// </summary>
		/// <param name="doc">the settings XmlDocument</param>
		/// <param name="loadVersion">the load version from the XML</param>
		/// <param name="fileVersion">the version of the doc file</param>
		/// <param name="filter">a filter applied to the product destination rows</param>
		/// <returns>true if the doc was updated</returns>
		public bool UpdateSettings(XmlDocument doc, string loadVersion,  double fileVersion, string filter)
		{
			bool ret = false;

			_savedSettings = doc;

			AssignSaneIsEnabledValuesToNewRows( doc, fileVersion, filter );
			
			ret = UpdateFavoriteEnlargementsSetting();

			_savedSettings = null;

			return ret;
		}

	    /// <summary>
	    /// Bugzilla 20337
	    /// Assigns the isenabled value to rows if the row is new
	    /// </summary>
	    /// <param name="doc">the settings XmlDocument</param>
	    /// <param name="fileVersion">the version of the doc file</param>
	    /// <param name="filter">a filter applied to the product destination rows</param>
	    public void AssignSaneIsEnabledValuesToNewRows(XmlDocument doc, double fileVersion, string filter)
	    {
	        IBOFactory bof = new BOFactory();
	        IRowCollection productDestinationCollection = (IRowCollection)bof.GetBO("ProductDestinationCollection", true);

	        // filter for all rows that we want to look at
	        productDestinationCollection.FilterCollection(filter, true);

	        // find all rows that are not new -  This is why we needed to distinguish xmlnode from the row.
	        // we can't get the values we need from databinder directly so we need to divert to product id, destination, and tier.

            string xPath = "ProductDestination";
            if (filter != null && 0 < filter.Length)
            {
                xPath = xPath + "[" + filter + "]";
            }

            XmlNodeList nl = doc.DocumentElement.SelectNodes(xPath);

            if (nl != null)
            {
                foreach (XmlNode node in nl)
                {
                    string productId = node["ProductId"].InnerText;
                    string dest = node["Destination"].InnerText;
                    System.Xml.XmlElement tier = node["tier"];

                    string exFilter = String.Format("[productid]='{0}' and [destination]='{1}'", productId.Replace("'", "''"), dest.Replace("'", "''"));
                    if (tier == null)
                    {
                        exFilter += " and [tier] is null";
                    }
                    else
                    {
                        exFilter = String.Format("{0} and [tier]='{1}'", exFilter, tier.InnerText.Replace("'", "''"));
                    }

                    productDestinationCollection.FilterCollection(exFilter, false);
                }

                // exclude all rows that are not new.
                IRow[] rows = productDestinationCollection.FindRows();

                foreach (IRow row in rows)
                {
                    // since isenabled rows are compared to newness
                    // they will class as non-new if they exist.

                    string _productId = (string)row["ProductId"];
                    string _dest = (string)row["Destination"];

                    string tempFilter = String.Format("//ProductDestination[ProductId[text()='{0}'] and Destination[text()='{1}'] and not(tier)]", _productId, _dest);
                    XmlNode xmlNode = doc.DocumentElement.SelectSingleNode(tempFilter);

                    if (xmlNode != null)
                    {
                        // now let's assign it the correct value and mark it so we know it's been configured
                        bool savedVal = bool.Parse(xmlNode["isenabled"].InnerText);
                        row["IsEnabled"] = savedVal;

                        row.Update();
                    }
                }
            }

	        productDestinationCollection.Dispose();
	    }
	}
}
