/*
 * Wraps a ProductInfo as a product driven by script data. Defaults are set on creation, and
 * AddToOrder adds the product to an order once and records the saved Id. Update applies url,
 * output_id and quantity entries from a dictionary and saves the business object only when the
 * output or the quantity changed.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.PM.Views.WebApp.Scripting
{
	public class JavascriptProduct : IJavascriptProduct
	{
		public JavascriptProduct()
		{
			// ID stays -1 until AddToOrder saves the product; Product creates its ProductInfo on
			// first access.
			ID = -1;
			OutputID = "4x6";
			Product.ProductTag = OutputID;
			Quantity = 1;
			Product.NumberOfCopies = Quantity;
		}


		/// <summary>
		/// Never reports cancellation, so conversions run to completion.
		/// </summary>
		protected class ConversionChecker : ICheckConversionCancellation
		{
			public void AboutToCheckForCancel(string boType, string identifyingInfo) { }
			public bool ConversionCancelled { get { return false; } }
		}


		public int ID { get; private set; }
		public string OutputID { get; set; }
		public int Quantity { get; set; }
		public string Url { get; set; }


		private ProductInfo _productInfo;
		public ProductInfo Product
		{
			get
			{
				if (_productInfo == null)
					_productInfo = new ProductInfo();
				return _productInfo;
			}
		}
		public void AddToOrder(IBusinessObj order)
		{
			// A product that already holds a business object has been added, so returning here
			// stops a duplicate.
			if (Product.ProductBO != null)
				return;

			Product.ProductTag = OutputID;
			Product.NumberOfCopies = Quantity;


			ConversionErrorType errorType;
			Product.AddObjectToOrder(order, null, new ConversionChecker(), out errorType);

			Product.ProductBO.Update();
			ID = (int)Product.ProductBO.Id;
		}
		public void Update(IBusinessObj order, Dictionary<string, object> obj)
		{
			if (obj.ContainsKey("url"))
				Url = obj["url"] as string;

			string currentOutputID = null;
			IBusinessObj newOutputObj = null;
			bool updated = false;

			// Verifies if a new output is desired
			if (obj.ContainsKey("output_id"))
			{
				currentOutputID = obj["output_id"] as string;
				// Null-aware comparison: "4x6" to "5x7", "4x6" to null or null to "5x7" each count
				// as a change, while null to null does not.
				if ((OutputID != null && !OutputID.Equals(currentOutputID)) || (OutputID == null && currentOutputID != null))
				{
					newOutputObj = Product.ProductBO;
					OutputID = currentOutputID;
					Product.ProductTag = OutputID;
					updated = true;
				}
			}
			
			// Update quantity if desired
			int newQuantity = -1;
			if (obj.ContainsKey("quantity"))
			{
				// The value must be a boxed int; a boxed long or double throws
				// InvalidCastException.
				newQuantity = (int)obj["quantity"];
				if (Quantity != newQuantity)
				{
					Quantity = newQuantity;
					Product.NumberOfCopies = Quantity;
					updated = true;
				}
			}

			ConversionErrorType errorType;

			// Updates the output
			if (newOutputObj != null)
			{
				Product.AddObjectToOrder(order, newOutputObj, new ConversionChecker(), out errorType);
			}

			// Updates the order
			if(updated)
				Product.ProductBO.Update();
		}
	}
}
