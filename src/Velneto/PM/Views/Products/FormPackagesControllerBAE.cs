using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.Products
{
	public class FormPackagesControllerBAE : FormPackagesController
	{
		public FormPackagesControllerBAE(Navigator navigator) : base(navigator)
		{
		}

		#region base class overrides

		public override string MediaState 
		{
			set { }	// do nothing, not supported for BAE
			get { return "enlargement-media-type"; }
		}

		public override ViewChange ShouldShowForm() 
		{
			InitPackages();	// product-selection list now created in here
			return ViewChange.Continue;	// always show this form
		}

		/* 
		 * add a new item to the batch enlargements section
		 * get the new enlargement index
		 * -navigate to image-edit for new item
		 */
		public override void ButtonSelected(int prodIndex)
		{
			ProductSelectionItem item = _currentProductList.Item(prodIndex);
			State["CURRENTPRODUCTID"] = item.ProductID;
            i.LogDebug((string)State["CURRENTPRODUCTID"]);

			BatchInformation batchInfo = State["context-batch-info"] as BatchInformation;
			int enlargementIndex = 0;	// this will be the index value following add
			if (State.Contains("output-immediacy") && ((string)State["output-immediacy"]).Equals("btc")==true)
			{
				enlargementIndex = batchInfo.AddEnlargement(batchInfo.SelectedIndex, item.ProductID, item.Destination, item.ServiceLevel);
			}
			else
			{
				enlargementIndex = batchInfo.AddEnlargement(batchInfo.SelectedIndex, item.ProductID);
			}
				
			// select the new enlargement, navigate to image-edit
			batchInfo.SelectedIndex = enlargementIndex;
			State["image-to-edit"] = batchInfo[enlargementIndex].GetProductItems()[0].ItemDataSupplier;
			State["item-to-edit"] = batchInfo[enlargementIndex].GetProductItems()[0];		// ugly, but needed for to fix when create digital glossy makes two environments
			Navigate("productSelected");
		}

		#endregion base class overrides
	}
}
