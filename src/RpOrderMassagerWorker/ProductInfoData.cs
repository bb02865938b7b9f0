/*
 * Holds the page size, identifiers and qualified spec file path of one product, copied out of a
 * business-object row.
 */
namespace RpOrderMassagerWorker
{
	public class ProductInfoData
	{
		#region Properties

		public string BOFactoryId { get; set; }
		public double PageWidth { get; set; }
		public double PageHeight { get; set; }
		public string ProductIdentifier { get; set; }
		public string SpecFileName { get; set; }

		#endregion

		#region Construction

		/// <summary>
		/// Each column is cast directly, so a null or differently typed PageWidth or PageHeight
		/// throws while unboxing. Only SpecFileName is checked for null; when present, it is passed
		/// through PathAccessor.Qualify before being stored.
		/// </summary>
		public static ProductInfoData CreateFromProductInfoRow(Velneto.RetailPlatform.BusinessObjects.IRow productInfoRow)
		{
			var productInfo = new ProductInfoData
			{
				BOFactoryId =(string)productInfoRow["BOFactoryId"],
				PageWidth = (double)productInfoRow["PageWidth"],
				PageHeight = (double)productInfoRow["PageHeight"],
				ProductIdentifier = (string)productInfoRow["ProductIdentifier"],
				SpecFileName = productInfoRow["SpecFileName"] == null ? null : Velneto.RetailPlatform.Config.PathAccessor.Qualify((string)productInfoRow["SpecFileName"])
			};

			return productInfo;
		}

		#endregion
	}
}
