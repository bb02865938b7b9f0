/*
 * A single-page greeting-print controller that forwards item, setup and rendering calls to the one
 * product instance held in myProd. SetProductInstance must be called first, since the other
 * overrides except GetNumPages, SetCurrentPageIndex and ShowViews dereference that field. Page
 * indexes are ignored because the product counts as one page.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ShoppingCart;
using ProductInfo18 = Velneto.RetailPlatform.ShoppingCart.IProductInfo18;
using ProductInfo9 = Velneto.RetailPlatform.ShoppingCart.IProductInfo9;
namespace Velneto.PM.Views.ImageEdit
{
	public class BorderMyGreetingsPrintController : FormMyGreetingsCompositionController, FormMyGreetingsComposition.IController
	{
		private IProductInstance myProd;
		public BorderMyGreetingsPrintController (Navigator navigator)
			: base (navigator)
		{
		}
		public override IProductItem[] GetMyProductItems()
		{
			// Same as the overload below with preserveNullEntries set to false.
			return myProd.GetProductItems (false);
		}
		public override IProductItem[] GetMyProductItems(bool preserveNullEntries)
		{
			return myProd.GetProductItems (preserveNullEntries);
		}
		public override IProductInstance GetProductInstance()
		{
			return myProd;
		}
		public override void SetProductInstance (IProductInstance prod)
		{
			myProd = prod;
		}
		public override int GetNumPages()
		{
			return 1;
		}
		public override void SetCurrentPageIndex(int currentPage)
		{
		}
		public override ProductInfo9 GetMyProductInfo()
		{
			// The "as" cast yields null when the rendered result does not implement ProductInfo9.
			return (object)myProd.RenderProduct () as ProductInfo9;
		}
		public override int GetMyNumberOfPicturesOnPage(int pageIndex)
		{
			return myProd.GetProductItems ().Length;
		}
		public override int GetMyNumberOfPicturesOnCurrentPage()
		{
			IProductItem[] items = null;
			items = myProd.GetProductItems ();
			return items.Length;
		}
		public override void RemoveMyItem(int activeImage, IProductItem tmpItem, bool leaveHole)
		{
			// Removal goes by item reference alone; activeImage and leaveHole have no effect.
			myProd.RemoveProductItem (tmpItem);
		}
		public override void AddMyItem(int activeImage, IProductItem tmpItem)
		{
			// activeImage is used as the insertion position.
			myProd.InsertProductItem (tmpItem, activeImage);
		}
		public override void MyProductSetup(ICreative[] creative, string _productDestination, IProductInfo5 pig)
		{
			myProd.ProductDestination = _productDestination;
			myProd.KeepImageRightSideUp = false;
			// Only the first creative's spec file is applied, so an empty array throws.
			myProd.SetSpecFileName (creative [0].SpecFileName, false);
		}
		public override ProductInfo18 MyProductInfo18()
		{
			// Unlike GetMyProductInfo, this direct cast throws InvalidCastException on a
			// mismatched type.
			return (ProductInfo18)(object)myProd.RenderProduct ();
		}
		public override bool ShowViews()
		{
			return false;
		}
	}
}
