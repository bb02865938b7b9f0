using System;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The order station's product setup: the product categories (ProductSetupSettings\CategoryMap\CATEGORY) and
	/// the settings kept for each, as ProductSetupCategoryInfo reads them.
	/// </summary>
	public class ProductSetupHelper
	{
		public const string CAT_Poster = "Poster";

		private static ProductSetupHelper _instance;

		public static ProductSetupHelper Instance
		{
			get
			{
				if (_instance == null)
					_instance = new ProductSetupHelper();
				return _instance;
			}
		}

		/// <summary>The media tag set for the category (e.g. the poster's canvas media), or null when none is set.</summary>
		public string GetCategoryMediaTag(string category)
		{
			return Cfg.GetString("ProductSetupSettings\\CategoryMap\\" + category, "mediaTag", null);
		}
	}
}
