/*
 * Shared base for ISI order-line products. Init checks the line's product code, identifier and
 * quantity. It then resolves the creator, service level, media surface, border flag, usage and
 * destination from the name map, destination list and configuration, and resolves each referenced
 * asset. It sets mOK only when no asset is missing. Subclasses check OK and implement
 * AddToShoppingCart, using the protected helpers here to copy attributes, modifiers, order-line
 * pricing, reference-line charges, finishing instructions and CTS spec files onto the cart item.
 * Reference order lines are linked by a separate call, AvailableReferenceOrderLines, and
 * AddOrderLineInfo turns them into charges only if that call ran first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.Input;
using IMXNOPOPERATIONCTRLLib;


namespace Velneto.RetailPlatform.ISIOrderConverter
{
	public abstract class Product : OrderLine, IISIProduct3, IISIProduct2, IISIProduct
	{
		#region Protected Properties

		/// <summary>
		/// Validation result. It is set false at the start of Init and true only when every step
		/// passed and no asset is missing; subclasses may clear it again with their own checks.
		/// </summary>
		protected bool mOK;
		protected bool mHasBorder;
		protected List<AssetReference> mAssets;
		/// <summary>
		/// Number of asset IDs on the line that were empty or resolved to a missing asset. Each
		/// such ID counts, including repeats.
		/// </summary>
		protected int mMissingAssets;
		protected List<OrderLine> mReferenceOrderLines;
		/// <summary>
		/// Number of referenced order-line IDs that were not found in the dictionary passed to
		/// AvailableReferenceOrderLines.
		/// </summary>
		protected int mMissingReferenceOrderLines;
        protected MediaSurface mMediaSurface = MediaSurface.NONE;
        /// <summary>
        /// Default used until Init reads the service level from the name map.
        /// </summary>
        protected int mServiceLevel = 2;
		protected string mProductIdentifier;
		protected string mDestination;
		protected string mOrderFileName;
		protected string mCreatorId;
        protected string mInputTypeOverride;
        protected IncomingMapAttribute[] mIncomingMapAttributes;

		/// <summary>
		/// Set in Init. The Log property falls back to a default helper while it is null.
		/// </summary>
		private LoggingHelper mLog;
		private string mProductUsage;

		/// <summary>
		/// Config section prefix. The destination name is appended, and the value name looked up is
		/// the media surface's enum name.
		/// </summary>
		private const string LAB_MEDIA_SURFACE_OVERRIDES_PATH = @"ISIOrderConverter\LabMediaSurfaceOverrides\";
		private const string PAGE_NUMBERS_ENABLED_PATH = @"ISIOrderConverter\PageNumbersEnabled";

		#endregion
		#region Init

		/// <summary>
		/// Default Constructor
		/// </summary>
		public Product()
		{
		}

		public abstract bool AddToShoppingCart(ShoppingCart.ShoppingCart cart, Dictionary<string, object> attrs, Dictionary<string, string> modifiers, InputMedia mediaObj);

		//=================================================================
		// Init
		//=================================================================
		
		public virtual void Init(string rpProductIdentifier, OrderLineType orderLine, Order order, Dictionary<string, Asset> availableAssets, AssetMap assetMap, string onRampEnhanceMode,  bool cropToFill, string orderFileName, DestinationList destinationList, ProductUsageList productUsageList, MultiPageGroupNumberIssuer mpgnIssuer, NameMap nameMap, IBOFactory boFactory, LoggingHelper log, ISIErrorHelper errorHelper)
		{
			// Starts false, so each early return below and any exception leave the product not OK.
			mOK = false;
			try 
			{
				base.Init(orderLine);
				mLog = log;
				mOrderFileName = orderFileName;
                mInputTypeOverride = Asset.GetInputTypeOverride( order );

				mProductIdentifier = rpProductIdentifier;
				// mProductCode is filled by base.Init. A null code is reported with the literal
				// text null as its product code.
				if (mProductCode == null)
				{
					Log.LogErr("Null or empty ProductCode");
					errorHelper.AddError(ISIValidationErrors.ErrorType.ProductNameNull, Safe(orderLine.OrderLineID), "null", null);
					return;
				}
				// A null rpProductIdentifier is reported as an unrecognized product code.
				if (mProductIdentifier == null)
				{
					Log.LogErr("Unrecognized ProductCode \"{0}\"", mProductCode);
					errorHelper.AddError(ISIValidationErrors.ErrorType.ProductNameNotRecognized, Safe(orderLine.OrderLineID), Safe(mProductCode), null);
					return;
				}
				// Zero and negative quantities are rejected.
				if (mQuantity <= 0)
				{
					log.LogErr("Invalid product quantity \"{0}\"", mQuantity);
					errorHelper.AddError(ISIValidationErrors.ErrorType.InvalidQuantity, Safe(orderLine.OrderLineID), Safe(mProductCode), null, "Quantity", mQuantity.ToString());
					return;
				}

				// The creator comes from the order line's CreatorId attribute, else from the
				// order's ApplicationName when that is non-empty, else it stays null. When it is
				// null, AddAttributesAndModifiers sets no CreatorId. An empty CreatorId attribute
				// is not null, so it is kept.
				mCreatorId = GetOrderLineAttribute("CreatorId", orderLine);
				if (mCreatorId == null)
				{
					String orderCreatorId = order.ApplicationName;
					if (orderCreatorId != null && orderCreatorId.Length > 0)
					{
						mCreatorId = orderCreatorId;
					}
					else
					{
						mCreatorId = null;
					}
				}
				
				mServiceLevel = nameMap.ServiceLevel(mProductCode);
				mMediaSurface = nameMap.MediaSurface(mProductCode);
                mHasBorder = nameMap.HasBorder(mProductCode);

				mProductUsage = productUsageList.GetProductUsage(rpProductIdentifier);
				
				// A missing destination is logged and reported but does not stop Init. mOK can
				// still become true, so HasDestination and the subclasses must check for it.
				mDestination = destinationList.GetDestination(mProductIdentifier, mServiceLevel, mMediaSurface);
				if (mDestination == null)
				{
					log.LogErr("No destination for product identifier \"{0}\"", mProductIdentifier);
					errorHelper.AddError(ISIValidationErrors.ErrorType.NoDestinationForProductAndServiceLevel, Safe(orderLine.OrderLineID), Safe(mProductCode), null, "ProductIdentifier", mProductIdentifier, "DisableType", "Automatic");
				}
				else
				{
					// The lab override is keyed by destination, so it applies only once a
					// destination is found.
					mMediaSurface = OverrideMediaSurfaceForLab(mDestination, mMediaSurface);
				}

				GetIncomingProductAttributes(orderLine, rpProductIdentifier, nameMap);

				//======================================================
				// Now get the assets
				//======================================================
				GetAssets(orderFileName, availableAssets, assetMap, onRampEnhanceMode, cropToFill, errorHelper);
						
				// Missing assets were already reported in GetAssets; here they only decide the
				// result.
				mOK = (mMissingAssets == 0);
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception in Product.Init (order file = \"{0}\"): {1}", Safe(mOrderFileName), ex.ToString());
				errorHelper.AddError(ISIValidationErrors.ErrorType.Exception, Safe(orderLine.OrderLineID), Safe(mProductCode), null, "Exception", ex.ToString());
			}
		}

		/// <summary>
		/// Looks up a config value named after the current media surface under the destination's
		/// override section and parses it case-insensitively into a MediaSurface. It keeps the
		/// original when the value is absent or does not parse. For example, surface NONE at
		/// destination D reads the value NONE under LabMediaSurfaceOverrides\D.
		/// </summary>
		private MediaSurface OverrideMediaSurfaceForLab(string destination, MediaSurface mediaSurface)
		{
			bool overrideSucceeded = false;
			MediaSurface newMediaSurface = mediaSurface;
			if (Cfg.ValueExists(LAB_MEDIA_SURFACE_OVERRIDES_PATH + destination, mediaSurface.ToString()))
			{
				overrideSucceeded = Enum.TryParse<MediaSurface>(
					Cfg.GetString(LAB_MEDIA_SURFACE_OVERRIDES_PATH + destination, mediaSurface.ToString()), true, out newMediaSurface);
			}

			return overrideSucceeded ? newMediaSurface : mediaSurface;
		}
		
		private void GetIncomingProductAttributes(OrderLineType orderLine, string rpProductIdentifier, NameMap nameMap)
		{
			// Keyed by the raw order-line product code. SetFinishingInstructions later iterates
			// the result.
			mIncomingMapAttributes = nameMap.GetIncomingAttributes(orderLine.ProductCode.Value);
		}
		#endregion
		#region Public Properties
		public virtual bool OK
		{
			get
			{
				return mOK;
			}
		}
		
		public virtual int MissingAssets
		{
			get
			{
				return mMissingAssets;
			}
		}

		public virtual string ProductIdentifier
		{
			get
			{
				return mProductIdentifier;
			}
		}

		public virtual bool HasDestination
		{
			get
			{
				return (mDestination != null);
			}
		}
		#endregion
		#region Utilities

		/// <summary>
		/// Resolves and links the line's reference order lines, then reports whether every
		/// referenced ID was found. AddOrderLineInfo builds charges from the linked lines, so this
		/// must run before the product is added to a cart.
		/// </summary>
		public bool AvailableReferenceOrderLines(Dictionary<string, OrderLine> availableReferenceOrderLines, ISIErrorHelper errorHelper)
		{
			GetReferenceOrderLines(mOrderFileName, availableReferenceOrderLines, errorHelper);
			return mMissingReferenceOrderLines == 0;
		}
		public virtual int MissingReferenceOrderLines
		{
			get
			{
				return mMissingReferenceOrderLines;
			}
		}
		
		/// <summary>
		/// Three states: null when the product has no usage or configuration holds no
		/// PageNumbersEnabled value for that usage, otherwise the configured flag.
		/// </summary>
		public bool? PageNumbersEnabled
		{
			get {
				if (String.IsNullOrEmpty(mProductUsage))
				{
					return null;
				}
				if (Cfg.ValueExists(PAGE_NUMBERS_ENABLED_PATH, mProductUsage))
				{
					return Cfg.GetBool(PAGE_NUMBERS_ENABLED_PATH, mProductUsage);
				}
				return null;
            }
		}
		
		public List<AssetReference> Assets
		{
			get
			{
				return mAssets;
			}
		}

		public List<OrderLine> ReferenceOrderLines
		{
			get
			{
				return mReferenceOrderLines;
			}
		}

		public MediaSurface MediaSurfaceVal
		{
			get
			{
				return mMediaSurface;
			}
		}

		public bool HasBorderVal
		{
			get
			{
				return mHasBorder;
			}
		}
		#endregion
		#region Private and Protected Utility Methods

		private void GetAssets(string orderFileName, Dictionary<string, Asset> availableAssets, AssetMap assetMap, string onRampEnhanceMode, bool cropToFill, ISIErrorHelper errorHelper)
		{
			// Reset on every call, so the count and list reflect only this order line.
			mMissingAssets = 0;
			mAssets = new List<AssetReference>();
			// A line with no asset items gets an empty list and no missing count. Subclasses
			// decide whether zero assets is acceptable.
			if (mOrderLine.AssetItem == null || mOrderLine.AssetItem.Length == 0)
			{
				return;
			}
			foreach (AssetIDType assetIdType in mOrderLine.AssetItem)
			{
				if (assetIdType == null || assetIdType.AssetID == null || assetIdType.AssetID.Length == 0)
				{
					Log.LogWarn("Null or empty asset ID string in asset list for order line \"{0}\" of file \"{1}\"", mOrderLine.OrderLineID, orderFileName);
					errorHelper.AddError(ISIValidationErrors.ErrorType.AssetIdIsNull, Safe(mOrderLine.OrderLineID), Safe(mProductCode), "null");
					mMissingAssets++;
				}
				else
				{
					// availableAssets is shared by the caller, so each asset ID is built, checked
					// and reported missing only once. Later lines that refer to it reuse the
					// cached Asset.
					if (!availableAssets.ContainsKey(assetIdType.AssetID))
					{
						Asset newAsset = new Asset(assetIdType.AssetID, assetMap, onRampEnhanceMode, mInputTypeOverride, Log);
						availableAssets[assetIdType.AssetID] = newAsset;
						if (newAsset.Missing)
						{
							Log.LogErr("Missing Asset \"{0}\" (asset ID = \"{1}\") in ISI XML file \"{2}\"",
								Safe(newAsset.Path), assetIdType.AssetID, mOrderFileName);
							errorHelper.AddError(newAsset.MissingReason, null, null, Safe(assetIdType.AssetID));
						}
					}
					Asset asset = availableAssets[assetIdType.AssetID];
					// Each reference to a missing asset still counts, even when its error was
					// reported for an earlier line.
					if (asset.Missing)
					{
						mMissingAssets++;
					}
					else
					{
						// The index is the number of assets found so far, so missing IDs leave no
						// gaps. For IDs A, B (missing) and C, C gets index 1.
						mAssets.Add(new AssetReference(assetIdType, asset, mProductIdentifier,
							mAssets.Count, cropToFill));
					}
				}
			}
		}

		private void GetReferenceOrderLines(string orderFileName, Dictionary<string, OrderLine> availableReferenceOrderLines, ISIErrorHelper errorHelper)
		{
			// mReferenceOrderLines stays null when the line has no references, and
			// AddOrderLineInfo checks for that.
			mMissingReferenceOrderLines = 0;
			if (mOrderLine == null)
			{
				return;
			}
			if (mOrderLine.ReferenceOrderLineID == null || mOrderLine.ReferenceOrderLineID.Length == 0)
			{
				return;
			}
			mReferenceOrderLines = new List<OrderLine>();
			foreach (String refOrderLineId in mOrderLine.ReferenceOrderLineID)
			{
				if (!availableReferenceOrderLines.ContainsKey(refOrderLineId))
				{
					Log.LogErr("Could not find definition for ReferenceOrderLine refID = \"{0}\" from order line \"{1}\" of order file \"{2}\"",
						refOrderLineId, mOrderLine.OrderLineID, orderFileName);
					// errorHelper may be null here, unlike in GetAssets.
					if (errorHelper != null)
					{
						errorHelper.AddError(ISIValidationErrors.ErrorType.RefOrderLinePointingToInvalidOrderLine, refOrderLineId, mOrderLine.ProductCode.Value, null);
					}
					mMissingReferenceOrderLines++;
				}
				else
				{
					OrderLine orderLine = availableReferenceOrderLines[refOrderLineId];
					// Records the back link on the referenced line as well.
					orderLine.AddOrderLineIDReferringToMe(mOrderLine.OrderLineID);
					mReferenceOrderLines.Add(orderLine);
				}
			}
		}

		/// <summary>
		/// Lazily creates a default helper, so logging works before Init assigns one or when Init
		/// was given none.
		/// </summary>
		protected LoggingHelper Log
		{
			get
			{
				if (mLog == null)
				{
					mLog = new LoggingHelper("ISIOrderConverter");
				}
				return mLog;
			}
		}

		protected string CreateSimpleCTSFile(double w, double h)
		{
			// The lock is static and shared by all products, so only one thread at a time checks
			// for and writes a CTS file in the scratch folder.
			lock (mCtsLock)
			{
				try
				{
					// One file per page size is reused. For example, w = 1800 and h = 1200 give
					// cts-single-image-1800x1200.xml.
					string fnExpanded = "cts-single-image-" + w.ToString() + "x" + h.ToString() + ".xml";
					String imagingScratchStr = PathAccessor.Qualify("{imaging-scratch}", true);
					if (imagingScratchStr == null || imagingScratchStr.Length == 0)
					{
						Log.LogErr("Product.CreateSimpleCTSFile could not determine the path to imaging-scratch");
						return null;
					}
					if (!Directory.Exists(imagingScratchStr))
					{
						Directory.CreateDirectory(imagingScratchStr);
					}
					// Ensures a trailing separator before the file name is appended.
					if (imagingScratchStr[imagingScratchStr.Length - 1] != Path.DirectorySeparatorChar)
					{
						imagingScratchStr = imagingScratchStr + Path.DirectorySeparatorChar;
					}
					string path = imagingScratchStr + fnExpanded;
					// An existing file for the same size is returned without being rewritten.
					if (File.Exists(path))
					{
						return path;
					}
            
					SimpleCTSWriter ctsWriter = new SimpleCTSWriter(w, h);
					ctsWriter.DocCopyright = "Copyright 2009, Example Imaging Company, All Rights Reserved";
					ctsWriter.DocLabel = "Single";
					ctsWriter.DocTitle = "SingleCTS";
					// The DTD path comes from configuration, with a default, and is expanded by
					// PathAccessor.
					ctsWriter.DTDPath = PathAccessor.Qualify(Cfg.GetString("ISIOrderConverter", "CTS-DTD-Path", @"\CTS\DTD\CTS.DTD"), true);
					ctsWriter.FillColor0 = 1.0;
					ctsWriter.FillColor1 = 1.0;
					ctsWriter.FillColor2 = 1.0;
					ctsWriter.PixelsPerUnit = 300.0;
					ctsWriter.PixelValueUnit = 255;
					ctsWriter.UnitOfMeasure = Velneto.RetailPlatform.Imaging.Common.CTS.CanvasUnitOfMeasure.pixels;
					// A single image is placed at the origin and fills the whole canvas, measured
					// in pixels at 300 per unit.
					ctsWriter.Add(new SimpleCTSWriter.Image(0.0, 0.0, w, h, false, false));
					ctsWriter.Write(path);
					  
					return path;
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception when trying to create CTS file in imaging scratch (w = {0}) (h = {1}): {2}", w, h, ex.ToString());
					// Callers treat null as failure.
					return null;
				}
			}
		}

		/// <summary>
		/// Builds the full-size sRGB 8-bit transform chain for the edits and compares the width and
		/// height it reports. A square image counts as portrait. The transform is released in
		/// finally even when reading the size throws, and any exception reaches the caller.
		/// </summary>
		protected bool IsLandscape(ProductEdits peg)
		{
			ITransform transform = null;
			try
			{
				transform = peg.GetChain(ColorSpaceNames.Srgb8, ImageSize.Full, null);
				double width = ((IImxTransform) transform.Xform).GetWidth(0);
				double height = ((IImxTransform) transform.Xform).GetHeight(0);

				return width > height;
			}
			finally
			{
				if (transform != null)
				{
					transform.Release();
				}
			}
		}        

		/// <summary>
		/// This routine will add a CTS file reference if it is appropriate to do so.
		/// </summary>
		protected void OptionallyCreateCTSFile(IProductInfo pig)
		{
			if (pig == null)
			{
				return;
			}
			try
			{
				// Only single-input products get a generated spec.
				if (pig.CurrentNumberOfInputs != 1)
				{
					return;
				}
				ProductInfo.ProductDefinition def = ProductInfo.GetDefinition(pig.ProductTag);
				string ft = def.FactoryID;
				// Factory IDs are compared case-insensitively. Products of any other factory type
				// return without a spec file.
				if (String.Compare(ft, "TemplatePrintSpec", true) != 0
					&& String.Compare(ft, "MultiPageProductPart", true) != 0
					&& String.Compare(ft, "PartialPrintSpec", true) != 0)
				{
					return;
				}
				string ctsFileName = def.CtsFileName;
				// A definition that already names a CTS file is left alone.
				if (ctsFileName != null && ctsFileName.Length > 0)
				{
					return;
				}
				double defPrintW = def.PageWidth;
				double defPrintH = def.PageHeight;
				bool isLand = IsLandscape((ProductEdits) pig[0]);
				double useW = 0.0;
				double useH = 0.0;
				// Page dimensions are turned to match the image. A 4 by 6 page with a landscape
				// image gives width 6 and height 4, while a portrait or square image gives width 4
				// and height 6.
				if (isLand)
				{
					useW = Math.Max(defPrintW, defPrintH);
					useH = Math.Min(defPrintW, defPrintH);
				}
				else
				{
					useW = Math.Min(defPrintW, defPrintH);
					useH = Math.Max(defPrintW, defPrintH);
				}
				string ctsPath = CreateSimpleCTSFile(useW, useH);
				if (ctsPath == null)
				{
					// Thrown only to reach the catch below, which logs it. The product is left
					// without a spec file, and the caller continues.
					throw new Exception("Failed to create simple CTS file (w = " + useW.ToString() + " (h = " + useH.ToString() + ")");
				}
				((IProductInfo5) pig).SetSpecFileName(ctsPath, false);
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception in Product.OptionallyCreateCTSFile (product identifier = \"{0}\"): {1}", pig.ProductTag != null ? pig.ProductTag : "null", ex.ToString());
			}
		}
		
		/// <summary>
		/// Add attributes and modifiers to the cart item.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="attrs">Attributes as defined by the hotFolder.xml Product element</param>
		/// <param name="modifiers">Modifiers as defined by a predefined NameMap file</param>
		protected void AddAttributesAndModifiers(IShoppingCartItem item, Dictionary<string, object> attrs, Dictionary<string, string> modifiers)
		{
			// Caller attributes are written first, then ServiceLevel, MediaSurface and HasBorder,
			// so those three keys always receive this product's values last.
			if (attrs != null)
			{
				foreach (string key in attrs.Keys)
				{
					item.SetAttribute(key, attrs[key]);
				}
			}
			item.SetAttribute("ServiceLevel", mServiceLevel);
			item.SetAttribute("MediaSurface", mMediaSurface);
			item.SetAttribute("HasBorder", mHasBorder);
			if (mCreatorId != null)
            {
				item.SetAttribute("CreatorId", mCreatorId);
            }
	
			if (modifiers != null)
			{
				// Only the dictionary values are added as modifiers; the keys are not used.
				foreach (string modifierTag in modifiers.Values)
				{
					item.AddModifier(modifierTag);
				}
			}
		}

		protected void AddOrderLineInfo(IShoppingCartItem item)
		{
			// Items that are not INet2RetailShoppingCartItem get none of the order-line data or
			// charges.
			INet2RetailShoppingCartItem net2item = item as INet2RetailShoppingCartItem;
			if (net2item == null)
			{
				return;
			}
			net2item.OrderLineID = OrderLineID;
			net2item.ProductType = ProductType;
			net2item.ExternalProductName = this.ProductCode;
			net2item.Name = this.Name; // Hmmm, this is normally localizable

			// When the attribute is absent the item is invoiced; only a case-insensitive true
			// omits it.
			net2item.OmitFromInvoice = GetOrderLineAttribute("OmitFromInvoice", mOrderLine, false);

			if (mReferenceOrderLines != null)
			{
				foreach (OrderLine orderLine in ReferenceOrderLines)
				{
					Charge charge = new Charge();
					charge.ChargeType = orderLine.ChargeType;
					charge.ChargeTag = orderLine.OrderLineTag;
					// Numbered from the item's current charge count. On an item with no charges,
					// the tags run ProductCharge_0, ProductCharge_1 and so on, in reference order.
					charge.ChargeDestinationTag = "ProductCharge" + "_" + item.Charges.Count.ToString();
					charge.Name = orderLine.Name;
					charge.NumberOfCopies = orderLine.Quantity;
					charge.UPC = orderLine.UPC;
					charge.UnitPrice = orderLine.UnitPrice;
					charge.TotalPrice = orderLine.TotalPrice;
					item.Charges.AddCharge(charge);
				}
			}

			// UPC is copied only when present.
			if (UPC != null)
			{
				net2item.UPC = UPC;
			}
			net2item.UnitPrice = UnitPrice;
			net2item.TotalPrice = TotalPrice;

		}
		
		/// <summary>
		/// Applies the default crop if one is associated with an image-enhance node in chain and a crop has not already been applied on the input container.
		/// </summary>
		/// <param name="pig"></param>
		/// <param name="inputIndex"></param>
		/// <param name="peg"></param>
		protected void ApplyDefaultCrop(IProductInfo pig, int inputIndex, ProductEdits peg)
		{
			// Skipped when the edits already contain a crop, so an explicit crop is not replaced
			// by the default.
			if (!peg.EditIsInChain(EditNames.CropName))
			{
				pig.ApplyDefaultCrop(inputIndex);
			}
		}

		protected void SetMediaSurface(IShoppingCartItem item)
		{
			// NONE is not written. Other values are written as the enum's integer, unlike the enum
			// value that AddAttributesAndModifiers writes.
			if (MediaSurfaceVal != MediaSurface.NONE)
			{
				item.SetAttribute("MediaSurface", (int)MediaSurfaceVal);
			}
		}

		protected void SetHasBorder(IProductInfo pig)
		{
			pig.SetAttribute("HasBorder", HasBorderVal);
		}

        protected void SetFinishingInstructions(IShoppingCartItem item)
        {
            INet2RetailShoppingCartItem net2Item = item as INet2RetailShoppingCartItem;
            if (net2Item == null)
            {
                return;
            }

            // Uses the attributes loaded in Init and passes on only those flagged for finishing
            // instructions. A localized name or value is preferred when it is non-empty.
            foreach (IncomingMapAttribute mapAttr in mIncomingMapAttributes)
            {
                if (mapAttr.includeFinishingInstructions)
                {
                    string name = mapAttr.localizedName.Length > 0 ? mapAttr.localizedName : mapAttr.name;
                    string value = mapAttr.localizedValue.Length > 0 ? mapAttr.localizedValue : mapAttr.value;
                    net2Item.SetFinishingInstruction(name, value);
                }
            }
        }

		#endregion Private and Protected Utility Methods

		protected string GetProductProperty(string propertyName, IBOFactory factory)
		{
			try 
			{
				// Queries the ProductPropertyCollection business object for rows matching this
				// product identifier, destination and property name, and returns the first row's
				// propertyvalue. No rows, a null value or an exception give null.
				IRowCollectionBase prodPropColl = (IRowCollectionBase) factory.GetBO("ProductPropertyCollection");
				// SqlLiteral doubles single quotes in each value so it stays inside its quoted
				// literal; for example, a'b becomes a''b.
				string whereLeft = "productIdentifier = '" + SqlLiteral(mProductIdentifier) + "' AND destination = '" + SqlLiteral(mDestination) + "' AND propertyName = '" + SqlLiteral(propertyName) + "'";
				IRow[] rows = prodPropColl.GetRows(true, whereLeft);
				if (rows == null || rows.Length == 0)
				{
					return null;
				}
				object obj = rows[0]["propertyvalue"];
				if (obj == null)
				{
					return null;
				}
				return (string) obj;
			}
			catch (Exception ex)
			{
				Log.LogErr(
					"EXCEPTION in Product.GetProductProperty for product identifier = \"{0}\", destination = \"{1}"
					+ "\", and propertyName = \"{2}\" (order file = \"{3}\") (ISI product code = \"{4}\"): {5}",
					mProductIdentifier, mDestination, propertyName,
					mOrderFileName, mProductCode, ex.ToString());
			}
			return null;
		}

		private static string SqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		protected bool GetProductProperty(string propertyName, IBOFactory factory, bool defaultVal)
		{
			string val = GetProductProperty(propertyName, factory);
			if (val == null)
			{
				return defaultVal;
			}
			// Only a case-insensitive true gives true. Any other stored text gives false, and a
			// missing property gives defaultVal.
			return String.Compare(val, "true", true) == 0;
		}
		
		protected string GetOrderLineAttribute(string attrName, OrderLineType orderLine)
		{
			try 
			{
				if (orderLine.ProductAttributes == null)
				{
					return null;
				}
				// Keys match case-insensitively and the first match wins. An empty value is
				// returned as it is, not treated as missing.
				foreach (ExtensibleDataType edt in orderLine.ProductAttributes)
				{
					if (String.Compare(attrName, edt.Key, true) == 0)
					{
						return edt.Value;
					}
				}
			}
			catch (Exception ex)
			{
				Log.LogErr(
					"EXCEPTION in Product.GetOrderLineAttribute for attribute = \"{0}\" (order file = \"{1}\") (ISI product code = \"{2}\"): {3}",
					attrName, mOrderFileName, mProductCode,  ex.ToString());
			}
			return null;
		}

		protected string GetOrderLineAttribute(string attrName, OrderLineType orderLine, string defaultVal)
		{
			string val = GetOrderLineAttribute(attrName, orderLine);
			if (val == null)
			{
				return defaultVal;
			}
			return val;
		}
		
		protected bool GetOrderLineAttribute(string attrName, OrderLineType orderLine, bool defaultVal)
		{
			object val = GetOrderLineAttribute(attrName, orderLine);
			if (val == null)
			{
				return defaultVal;
			}
			// Same rule as the property lookup: only a case-insensitive true gives true, and an
			// absent attribute gives defaultVal.
			return String.Compare("true", (string) val, true) == 0;
		}
        
		/// <summary>
		/// Counts only the resolved assets that are images; gives 0 before GetAssets has built the
		/// list.
		/// </summary>
		protected int NumberOfImageInputs
		{
			get
			{
				if (mAssets == null)
				{
					return 0;
				}
				int sum = 0;
				foreach (AssetReference asset in mAssets)
				{
					if (asset.IsImage)
					{
						sum += 1;
					}
				}
				return sum;
			}
		}

		protected bool CheckForImageAssets(ISIErrorHelper errorHelper)
		{
			// A product with no asset list passes. Otherwise, the first non-image asset adds one
			// error and stops the scan.
			if (mAssets == null)
			{
				return true;
			}
			foreach (AssetReference asset in mAssets)
			{
				if (!asset.IsImage)
				{
					errorHelper.AddError(ISIValidationErrors.ErrorType.NonImageAsset, Safe(mOrderLine.OrderLineID), Safe(mProductCode), null);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Turns null into the text null for log and error messages.
		/// </summary>
		protected string Safe(object obj)
		{
			if (obj == null)
			{
				return "null";
			}
			return obj.ToString();
		}

		//=================================================================
		// GetProductAttributes
		//=================================================================
		// Get the product attributes, if any, from an order line
		//
		protected Dictionary<string, string> GetProductAttributes(OrderLineType orderLine)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();

			try
			{
				if (orderLine.ProductAttributes == null)
				{
					return dict;
				}
				foreach (ExtensibleDataType edt in orderLine.ProductAttributes)
				{
					// Add throws on a duplicate key. The exception is logged, and the returned
					// dictionary holds only the entries added before the duplicate.
					dict.Add(edt.Key, edt.Value);
				}
			}
			catch (Exception ex)
			{
				Log.LogErr("EXCEPTION in Product.GetProductAttributes for order file = \"{0}\" (ISI product code = \"{1}\"): {2}",
					mOrderFileName, mProductCode, ex.ToString());
			}

			return dict;
		}

		// **** Data Members ****

		private static readonly object mCtsLock = new object();
	}
}
