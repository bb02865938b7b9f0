using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using Velneto.RetailPlatform.ISIXML;

namespace SampleCRIBClient {

	public class Product : IOrderLine {
		#region Members
		string mID;
		int mQuantity;
		decimal mUnitPrice;
		ProductAttribute[] mAttrs;
		System.Collections.Generic.List<AssetReference> mAssets;
		OrderLineType mLastOrderLine;
		#endregion
		

		public Product(string id, int qty, string description, string sku, decimal unitPrice, bool omitFromInvoice, BindingList<ProductAttribute> attrs) {
			mID = id;
			mQuantity = qty;
			Description = description;
			SKU = sku;
			UnitPrice = unitPrice;
			OmitFromInvoice = omitFromInvoice;
			if (attrs == null || attrs.Count == 0)
				mAttrs = new ProductAttribute[0];
			else {
				mAttrs = new ProductAttribute[attrs.Count];
				attrs.CopyTo(mAttrs, 0);
			}
			mAssets = new System.Collections.Generic.List<AssetReference>();
		}

		#region Properties
		public string ID {
			get { return mID; }
			set { mID = value; }
		}

		public int Quantity {
			get { return mQuantity; }
			set { mQuantity = value; }
		}

		public string Description { get; set; }
		public string SKU { get; set; }

		/// <summary>Set the product's unit price (or amount) to the specified value; Note that
		/// this value is always rounded to two decimal places (see setter).
		/// </summary>
		public decimal UnitPrice {
			get { return mUnitPrice; }
			set { mUnitPrice = Math.Round(value, 2); }
		}

		public bool OmitFromInvoice { get; set; }
		#endregion

		#region Methods, from IOrderLine
		/// <summary>Return a list of any assets associated with this order line.
		/// </summary>
		public List<AssetReference> Assets { get { return mAssets; } }

		/// <summary>Return all of this entities's subordinate entities (components).
		/// This method should always return null.
		/// </summary>
		public List<IOrderLine> Links {
			get { return null; }
		}

		/// <summary>Write a short summary of the current product, as appropriate for
		/// display in a listbox which shows the key details of an order.
		/// </summary>
		/// <param name="summary">Listbox for display.</param>
		public void Summarize(ListBox summary) {
			ListBox.ObjectCollection items = summary.Items;
			items.Add("Product:  " + mID);
			if (Description.Length != 0)
				items.Add("        Description:  \"" + Description + "\"");
			if (SKU.Length != 0)
				items.Add("        SKU:  \"" + SKU + "\"");
			if (OmitFromInvoice)
				items.Add("        Omit From Invoice:  True");
			else
				items.Add("        Unit Price:  " + this.UnitPrice.ToString("F2"));
			items.Add("        Quantity:  " + mQuantity.ToString());
			foreach (AssetReference ar in mAssets)
				items.Add("        " + ar.asset.FileName);
		}

		/// <summary>Return a new OrderLine instance reflecting the data for this
		/// product.  Note that assets which have not yet been assigned an
		/// AssetID are given one and added to usedAssets, so that the caller
		/// can store the assets associated with this product.  This method is
		/// also responsible for placing the not-to-be-invoiced value into the
		/// ProductAttributes array, and for gathering together any applicable
		/// crop, fit and rotate data.
		/// </summary>
		/// <param name="index">The zero-based ordinal index of this member in the original containing collection.</param>
		/// <param name="includePricing">Do we need to set the PriceableType object's pricing?</param>
		/// <param name="includeSubtotal">Do we need to set the PriceableType object's SubTotal values?</param>
		/// <param name="currency">Indicates the desired currency for any prices.</param>
		/// <param name="taxPercent">Additional markup to represent, e.g., sales tax as a percentage.</param>
		/// <param name="usedAssets">List of assets that referenced in the order.</param>
		public OrderLineType CreateOrderLine(int index, bool includePricing, bool includeSubtotal, CurrencyType currency, decimal taxPercent, System.Collections.Generic.List<Asset> usedAssets) {
			OrderLineType ol = new OrderLineType();

			ol.OrderLineID = "OrderLine_" + index.ToString();
			ol.ProductType = ProductTypeType.OtherProduct;
			ol.ProductTypeSpecified = true;
			ol.Printable = true;

			if (mID.Length > 0 || Description.Length > 0) {
				ol.ProductCode = new OrderLineTypeProductCode();
				ol.ProductCode.Value = mID;
				if (Description.Length > 0)
					ol.ProductCode.Description = Description;
			}

			if (SKU.Length > 0) {
				ol.AdditionalProductCode = new OrderLineTypeAdditionalProductCode[1];
				ol.AdditionalProductCode[0] = new OrderLineTypeAdditionalProductCode();
				ol.AdditionalProductCode[0].ProductCode = SKU;
				ol.AdditionalProductCode[0].Type = "SKU";
			}

			// Quantity
			if (mQuantity > 0)
				ol.Quantity = mQuantity.ToString();

			// Attributes
			if (mAttrs.Length > 0 || OmitFromInvoice) {
				int length = mAttrs.Length + (OmitFromInvoice ? 1 : 0);
				ol.ProductAttributes = new OrderLineTypeProductAttributes[length];
				for (int i = 0; i < mAttrs.Length; i++) {
					ol.ProductAttributes[i] = new OrderLineTypeProductAttributes();
					ol.ProductAttributes[i].Key = mAttrs[i].Name;
					ol.ProductAttributes[i].Value = mAttrs[i].Value;
				}
				if (OmitFromInvoice) {
					ol.ProductAttributes[ol.ProductAttributes.Length - 1] = new OrderLineTypeProductAttributes();
					ol.ProductAttributes[ol.ProductAttributes.Length - 1].Key = "OmitFromInvoice";
					ol.ProductAttributes[ol.ProductAttributes.Length - 1].Value = "true";
				}
			}

			// Assets
			if (mAssets.Count > 0) {
				ol.AssetItem = new AssetIDType[mAssets.Count];
				for (int i = 0; i < mAssets.Count; i++) {
					AssetReference ar = mAssets[i];
					if (ar.asset.AssetID == null) {
						// then assign and set next ID
						ar.asset.AssetID = "Asset_" + usedAssets.Count;
						usedAssets.Add(ar.asset);
					}
					ol.AssetItem[i] = new AssetIDType();
					ol.AssetItem[i].AssetID = ar.asset.AssetID;
					if (ar.croppingSpecified) {
						AssetLabCroppingType assetLabCropping = new AssetLabCroppingType();
						if (ar.x1 != int.MinValue)
							assetLabCropping.x1 = ar.x1.ToString();
						if (ar.x2 != int.MinValue)
							assetLabCropping.x2 = ar.x2.ToString();
						if (ar.w != int.MinValue)
							assetLabCropping.w = ar.w.ToString();
						if (ar.y1 != int.MinValue)
							assetLabCropping.y1 = ar.y1.ToString();
						if (ar.y2 != int.MinValue)
							assetLabCropping.y2 = ar.y2.ToString();
						if (ar.h != int.MinValue)
							assetLabCropping.h = ar.h.ToString();
						switch (ar.croppingEnabled) {
							case CroppingEnabledOption.option_unspecified:
								assetLabCropping.croppingType = null; 
								break;
							case CroppingEnabledOption.option_YES:
								assetLabCropping.croppingType = "YES";
								break;
							case CroppingEnabledOption.option_yes:
								assetLabCropping.croppingType = "yes";
								break;
							case CroppingEnabledOption.option_TRUE:
								assetLabCropping.croppingType = "TRUE";
								break;
							case CroppingEnabledOption.option_true:
								assetLabCropping.croppingType = "true";
								break;
							case CroppingEnabledOption.option_NO:
								assetLabCropping.croppingType = "NO";
								break;
							case CroppingEnabledOption.option_no:
								assetLabCropping.croppingType = "no";
								break;
							case CroppingEnabledOption.option_FALSE:
								assetLabCropping.croppingType = "FALSE";
								break;
							case CroppingEnabledOption.option_false:
								assetLabCropping.croppingType = "false";
								break;
							case CroppingEnabledOption.option_SNAFU:
								assetLabCropping.croppingType = "SNAFU";
								break;
							default:
								MessageBox.Show("Internal Error -- Unrecognized CroppingEnabledOption: " + ar.croppingEnabled.ToString());
								assetLabCropping.croppingType = null;
								break;
						}
						ol.AssetItem[i].AssetLabCropping = assetLabCropping;
					}
					if (ar.padToFitSpecified) {
						AspectRatioControlType aspectRatioControl = new AspectRatioControlType();
						aspectRatioControl.zoomAndCrop = (ar.padToFit == false);
						aspectRatioControl.variableProductLength = false;
						ol.AssetItem[i].AspectRatioControl = aspectRatioControl;
					}
					if (ar.rotationSpecified) {
						switch (ar.rotation) {
							case 0:
								ol.AssetItem[i].AssetRotation = AssetRotationType.Rotation_0;
								break;
							case 90:
								ol.AssetItem[i].AssetRotation = AssetRotationType.Rotation_90CW;
								break;
							case 180:
								ol.AssetItem[i].AssetRotation = AssetRotationType.Rotation_180;
								break;
							case 270:
								ol.AssetItem[i].AssetRotation = AssetRotationType.Rotation_270CW;
								break;
							default:
								MessageBox.Show("Internal Error -- unexpected asset rotation value: " + ar.rotation);
								ol.AssetItem[i].AssetRotation = AssetRotationType.Rotation_0;
								break;
						}
						ol.AssetItem[i].AssetRotationSpecified = true;
					}
				}
			}

			// Pricing
			if (includePricing) {
				decimal centUnitPrice = UnitPrice;
				decimal centSubTotal = Quantity * UnitPrice;
				decimal centUnitPriceWithTax = centUnitPrice;
				decimal centSubTotalWithTax = centSubTotal;
				if (taxPercent > new decimal(0, 0, 0, false, 1)) {
					centUnitPriceWithTax = Math.Round(UnitPrice * (((new decimal(1000, 0, 0, false, 1) + taxPercent) / (new decimal(1000, 0, 0, false, 1)))), 3);
					centSubTotalWithTax = Math.Round(Quantity * UnitPrice * (((new decimal(1000, 0, 0, false, 1) + taxPercent) / (new decimal(1000, 0, 0, false, 1)))), 3);
				}
				ol.Priceable = new PriceableType();
				ol.Priceable.Pricing = new PricingType();
				ol.Priceable.Pricing.currency = currency;
				ol.Priceable.Pricing.SubTotalEach = centUnitPrice;
				ol.Priceable.Pricing.SubTotalEachSpecified = includeSubtotal;
				ol.Priceable.Pricing.SubTotal = centSubTotal;
				ol.Priceable.Pricing.SubTotalSpecified = includeSubtotal;
				ol.Priceable.Pricing.Total = centSubTotalWithTax;
				ol.Priceable.Pricing.TotalEach = centUnitPriceWithTax;
				ol.Priceable.Pricing.TotalEachSpecified = (includeSubtotal == false);
			}
			mLastOrderLine = ol;
			return ol;
		}

		/// <summary>Return the last OrderLine that was created for this instance by
		/// CreateOrderLine.
		/// </summary>
		public OrderLineType LastOrderLine { get { return mLastOrderLine; } }

		#endregion

	} // end class Product

} // end namespace SampleCRIBClient
