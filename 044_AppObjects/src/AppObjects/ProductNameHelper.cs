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

		private string GetUINameKey(string productID)
		{
			try
			{
				Velneto.RetailPlatform.BusinessObjects.IRow [] returnRows = null;
				IBOFactory _factory = new BOFactory();
				IRowCollection rows = (IRowCollection)_factory.GetBO("ProductInfoCollection");

				returnRows = rows.GetRows(true, "ProductIdentifier='" + (productID ?? "").Replace("'", "''") + "'");
				if(returnRows == null || returnRows.Length < 1)//Not Found
				{
					return productID;
				}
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
