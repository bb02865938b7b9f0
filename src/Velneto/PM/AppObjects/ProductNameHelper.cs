/*
 * Resolves the text key used to display a product's name. An identifier is first mapped to its
 * UIName from the ProductInfoCollection rows, and that name is then handed to the media support to
 * get a metric or English key. The static setup variant first checks for a screen-specific
 * override key and otherwise falls back to that same path. Failures while reading the rows are
 * logged and fall back to the raw identifier.
 */
using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
	public class ProductNameHelper
	{
		#region	private Data Member
      private LoggingHelper _eventLogger;
      private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
    #endregion

		#region Construtors

		public ProductNameHelper()
		{
			_eventLogger = new LoggingHelper("ProductNameHelper");
		}

		#endregion

		#region Public Methods

		public string ProductMetricNameKey(string prodID)
		{
			string uiName = GetUINameKey(prodID);
			if (uiName == null)
			{
				return _mm.GetMetricOrEnglishKey(prodID);
			}
			return _mm.GetMetricOrEnglishKey(uiName);
		}

		/// <summary>
		/// The text key of a product's name on the setup screens: "Setup.ProductName." + the product where the texts
		/// hold such an override, else the product's (metric or English) name key.
		/// </summary>
		public static string SetupProductNameOverrideKey(string productID)
		{
			string overrideKey = "Setup.ProductName." + productID;
			if (MediaSupport.Instance.GetTextStringDef(overrideKey, null) != null)
			{
				return overrideKey;
			}
			return new ProductNameHelper().ProductMetricNameKey(productID);
		}

		private string GetUINameKey(string productID)
		{
			try
			{
				Velneto.RetailPlatform.BusinessObjects.IRow [] returnRows = null;
				IBOFactory _factory = new BOFactory();
				IRowCollection rows = (IRowCollection)_factory.GetBO("ProductInfoCollection");

				// Doubling apostrophes keeps the identifier inside the quoted filter literal, e.g.
				// O'Neil becomes ProductIdentifier='O''Neil'; a null identifier is queried as an
				// empty string.
				returnRows = rows.GetRows(true, "ProductIdentifier='" + (productID ?? "").Replace("'", "''") + "'");
				if(returnRows == null || returnRows.Length < 1)//Not Found
				{
					return productID;
				}
				// Only the first matching row is used, and its UIName column value is converted
				// with ToString.
				string retStr = returnRows[0]["UIName"].ToString();
				if(retStr == null)
				{
					return productID;
				}
				return retStr;
			}
			catch(Exception ex)
			{
				_eventLogger.LogErr("Exception getting UIName from DB; " + ex.ToString());
				return productID;
			}
		}
		#endregion
	}
}
