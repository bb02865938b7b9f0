/*
 * Turns one ISI order line into a cart product that carries a single asset. Init runs the shared
 * base setup, then accepts the line only when exactly one asset was resolved. AddToShoppingCart
 * then builds a ProductInfo for the resolved destination, copies cart attributes, modifiers,
 * order-line data and finishing instructions onto it, adds it to the cart and attaches the asset
 * source as its input.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
	public class PDFProduct : Product
	{
		//=================================================================
		// Constructor
		//=================================================================

		public PDFProduct()
		{
		}
      
		public override void Init(string rpProductIdentifier, OrderLineType orderLine, Order order, Dictionary<string, Asset> availableAssets, AssetMap assetMap, string onRampEnhanceMode, bool cropToFill, string orderFileName, DestinationList destinationList, ProductUsageList productUsageList, MultiPageGroupNumberIssuer mpgnIssuer, NameMap nameMap, IBOFactory boFactory, LoggingHelper log, ISIErrorHelper errorHelper)
		{
			base.Init(rpProductIdentifier, orderLine, order, availableAssets, assetMap, onRampEnhanceMode, cropToFill,
				orderFileName, destinationList, productUsageList, mpgnIssuer, nameMap, boFactory, log, errorHelper);
			try
			{
				// Base Init leaves mOK false when a field is rejected or an asset is missing, so
				// nothing more is checked here.
				if (!mOK)
				{
					return;
				}
				// With no destination, the base has already logged and reported the error.
				// Returning here keeps mOK as the base left it, and AddToShoppingCart refuses the
				// product later because the destination is null.
				if (mDestination == null)
				{
					return;
				}
				// Cleared while the assets are counted, so each early return below leaves the
				// product not OK, and so does an exception caught below. Only the exactly-one case
				// sets it back to true.
				mOK = false;
				
				//=====================================
				// Check for the correct number of assets.
				//=====================================
				// The (I)PDF product takes excactly one asset.   Log errors is there are not exactly one. 

				if (mAssets.Count < 1)
				{
					Log.LogErr("Cannot create a PDF product with no assets (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
					errorHelper.AddError(ISIValidationErrors.ErrorType.NoAssetsSpecifiedForProduct, Safe(orderLine.OrderLineID), Safe(mProductCode), null);
					return;
				}
				if (mAssets.Count > 1)
				{
					Log.LogErr("Cannot create a PDF product with more than one asset (ISI product code = \"{0}\") (order file name = \"{1}\")  (assent count = {2}", 
						mProductCode, mOrderFileName, mAssets.Count);
					errorHelper.AddError(ISIValidationErrors.ErrorType.ProductWithTooManyAssets, Safe(orderLine.OrderLineID), Safe(mProductCode), null);
					return;
				}
				mOK = true;
				
			}
			catch (Exception ex)
			{
				// An exception after mOK was cleared above leaves the product marked not OK.
				Log.LogErr("EXCEPTION in DPFProduct.Init (order line ID = \"{0}\") (order file = \"{1}\"): {2}", mOrderLine.OrderLineID, mOrderFileName, ex.ToString());
				errorHelper.AddError(ISIValidationErrors.ErrorType.Exception, Safe(orderLine.OrderLineID), Safe(mProductCode), null, "Exception", ex.ToString());
			}
		}

		public override bool AddToShoppingCart(ShoppingCart.ShoppingCart cart, Dictionary<string, object> attrs, Dictionary<string, string> modifiers, InputMedia mediaObj)
		{
			// Both guards repeat Init's outcome, so a product that failed validation or has no
			// destination never reaches the cart.
			if (!OK)
			{
				Log.LogErr("PDFProduct.AddToShoppingCart called, but the status of the object is not okay (order file = \"{0}\")", mOrderFileName);
				return false;
			}
			if (mDestination == null)
			{
				Log.LogErr("PDFProduct.AddToShoppingCart called, but there is no destination associated with the product (product identifier = \"{0}\") (ISI product code = \"{1}\") (order line ID = \"{2}\") (order file = \"{3}\")", mProductIdentifier, mProductCode, mOrderLine.OrderLineID, mOrderFileName);
				return false;
			}

			// Counts the products this call placed in the cart, so the catch removes only those.
			int productsInCart = 0; // Number of products added
			try
			{
				// Create a product
				ProductInfo pi = new ProductInfo(mProductIdentifier, mDestination);
				pi.NumberOfCopies = Quantity;
				
				//==================
				// Set attributes and modifiers
				//==================
				AddAttributesAndModifiers(pi, attrs, modifiers);
				AddProductAttributes(pi);
				AddOrderLineInfo(pi);
                SetFinishingInstructions(pi);
				// The product goes into the cart before its inputs are attached. If resolving an
				// input source throws, the catch below takes the product out again.
				cart.AddProduct(pi);
				productsInCart += 1;

				// Add the product's inputs

				foreach(AssetReference asset in mAssets)
				{
					pi.AddInput(asset.GetSource(mediaObj, Log));
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.LogErr("EXCEPTION in PDFProduct.AddToShoppingCart (order line ID = \"{0}\") (order file = \"{1}\"): {2}", mOrderLine.OrderLineID, mOrderFileName, ex.ToString());
				while (productsInCart > 0)
				{
					// The product this call added is the last one in the cart, so removal works
					// from the end.
					cart.RemoveProduct(cart[cart.NumberOfProducts - 1]);
					--productsInCart;
				}
				return false;
			}
		}

		//=================================================================
		// AddProductAttributes
		//=================================================================
		// Add product attributes, typically from a VelnetoProductAttributes
		// tag in the XML

		protected void AddProductAttributes(IProductInfo pig)
		{
			// Entries with null or empty values are skipped, so they are never passed to
			// SetAttribute.
			Dictionary<string, string> attrs = GetProductAttributes(mOrderLine);
			foreach (string key in attrs.Keys)
			{
				if (!String.IsNullOrEmpty(attrs[key]))
				{
					pig.SetAttribute(key, attrs[key]);
				}
			}
		}
	}
}
