using System;
using System.Collections.Generic;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.WPF.Views.ProductsXL
{
	internal class PanelProductSurfaceComparer : IComparer<ProductSelectionItem>
	{
		/// <summary>
		/// This will make sure from the surface available product like Glossy & Metallic
		/// the glossy product will appear at left and metallic will appear at right
		/// if glossy is not avaialble then metallic will appear in left and right side
		/// </summary>
		/// <param name="model1"></param>
		/// <param name="model2"></param>
		/// <returns></returns>
		public int Compare(ProductSelectionItem model1, ProductSelectionItem model2)
		{
			int compareResult = 0;
			string productID1 = model1.ProductID;
			string productID2 = model2.ProductID;
			if (productID1.Contains("Metallic"))
			{
				if (productID2.Contains("Metallic"))
				{
					compareResult = 0;
				}
				else
				{
					compareResult = 1;
				}
			}
			else if (productID2.Contains("Metallic"))
			{
				compareResult = -1;
			}
			else
			{
				compareResult = 0;
			}
			return compareResult;
		}
	}
}
