/*
 * Moves a product between the ROX document model and the retail ProductInfo object, and supplies
 * the small interface members that the cart, imaging and persistence code call on it.
 * LoadFromROXObject copies the scalar fields and resolves each referenced ROX element through the
 * session data. For each element it reuses a retail object already attached to it, or else loads a
 * new one, and at the end it attaches itself to the ROX product. ConvertPostProductEditsToROX goes
 * the other way for the post-product edit helpers. DumpROXLabels clears the cached ROX label here
 * and in the children that support it. GetChainForBorderEdit keeps a chain and its
 * ProductCtsTransform between calls until EndBorderEdit releases them, and the persistence
 * callbacks pass OnSaving, OnSaved and OnLoaded down to inputs and related product references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;

namespace Velneto.RetailPlatform.ShoppingCart
{
	/// <summary>
	/// Summary description for ProductInfo (a product).
	/// </summary>
	public partial class ProductInfo : IProductInfo24
	{
		#region IConvertProductInput Members

		/// <summary>
		/// Turns each non-null value in mHelpers into one EditCycle of the returned EditSet. The
		/// first helper that is not convertible, returns null or reports a non-Success err stops
		/// the whole conversion with a null result.
		/// </summary>
		public EditSet ConvertPostProductEditsToROX(Order order, object relatedObj,
			SessionData sessionData, ICheckConversionCancellation check,
			out ConversionErrorType err)
		{
			err = ConversionErrorType.Success;

			// With no helpers the result is null while err stays Success, so a caller must use
			// err, not the null, to tell "nothing to convert" from a failure.
			if (mHelpers == null || mHelpers.Count == 0) return null;

			// The array is sized to the helper count, but helper entries with a null value are
			// skipped without filling a slot; i counts only the slots actually filled.
			EditCycle[] editCycles = new EditCycle[mHelpers.Count];
			int i = 0;
			foreach (DictionaryEntry helpDE in mHelpers)
			{
				if (helpDE.Value != null)
				{
					IConvertToROXObject conv = helpDE.Value as IConvertToROXObject;
					if (conv == null)
					{
						Log.LogErr("During ProductInfo.ConvertPostProductEditsToROX, post-product edit helper \"{0}\" does not implement IConvertToROXObject",
							helpDE.Key);
						err = ConversionErrorType.Failure;
						return null;
					}

					// The callee writes err directly, and the slot is filled before the checks
					// below, which is why they read editCycles[i - 1].
					editCycles[i++] = (EditCycle)conv.ConvertToROXObject(order,
						relatedObj, sessionData, check, out err);

					// Cancel is checked before the null test, so a canceled conversion that also
					// returned null is reported as Cancel rather than Failure, and err is left as
					// Cancel for the caller.
					if (err == ConversionErrorType.Cancel)
					{
						Log.LogWarn("ProductInfo.ConvertPostProductEditsToROX is returning a partially defined ROX.Product, because the operation was canceled");
						return null;
					}

					if (editCycles[i - 1] == null)
					{
						Log.LogErr("ProductInfo.ConvertPostProductEditsToROX failed, because the conversion of the post-product edit helper \"{0}\" returned null",
							helpDE.Key);
						err = ConversionErrorType.Failure;
						return null;
					}

					// Any err other than Success or Cancel is reduced to Failure here, even when
					// the helper returned a non-null cycle.
					if (err != ConversionErrorType.Success)
					{
						Log.LogErr("ProductInfo.ConvertPostProductEditsToROX failed, because the conversion of the post-product edit helper \"{0}\" returned failed",
							helpDE.Key);
						err = ConversionErrorType.Failure;
						return null;
					}
				}
			}

			// Trims the unfilled tail left by null helper values. For example, 3 helpers with one
			// null value leave i at 2, and the array shrinks from 3 to 2 cycles.
			if (i > 0 && i < mHelpers.Count)
				Array.Resize(ref editCycles, i);

			EditSet toReturn = new EditSet();
			toReturn.EditCycle = editCycles;

			return toReturn;
		}

		#endregion IConvertProductInput Members

		#region IGet*Roxies

		/// <summary>
		/// Clears this product's cached ROX label and asks each held child that exposes
		/// DumpROXLabels to clear its own; null children and children without the interface are
		/// skipped.
		/// </summary>
		public void DumpROXLabels()
		{
			mROXLabel = null;

			if (mModifiers != null) mModifiers.DumpROXLabels();

			// The owning bundle is reached through the ObjRef's p member and is only asked to
			// clear its labels if it implements IConvertToROXObject.
			if (mBundleIBelongTo != null && mBundleIBelongTo.p != null)
			{
				IConvertToROXObject convert = mBundleIBelongTo.p as IConvertToROXObject;
				if (convert != null) convert.DumpROXLabels();
			}

			if (mHelpers != null)
			{
				foreach (DictionaryEntry de in mHelpers)
				{
					IConvertToROXObject convert = de.Value as IConvertToROXObject;
					if (convert != null) convert.DumpROXLabels();
				}
			}

			if (mInputs != null)
			{
				foreach (ProductInput item in mInputs)
				{
					if (item != null)
					{
						IConvertToROXProductInput convert = item.InputObj as IConvertToROXProductInput;
						if (convert != null) convert.DumpROXLabels();
					}
				}
			}

			if (mCharges != null)
			{
				foreach (object charge in mCharges)
				{
					IConvertToROXObject convert = charge as IConvertToROXObject;
					if (convert != null) convert.DumpROXLabels();
				}
			}

			if (mCalendarMonths != null) mCalendarMonths.DumpROXLabels();
			if (mQRCodes != null) mQRCodes.DumpROXLabels();
			if (mEIAOrderLineProdAttributes != null) mEIAOrderLineProdAttributes.DumpROXLabels();
			if (mCreativeContent != null) mCreativeContent.DumpROXLabels();
		}

		#endregion IGet*Roxies

		#region ILoadFromROXObject Members

		/// <summary>
		/// Fills this product from a resolved ROX.Product. It throws if a post-product edit cycle
		/// is open or the product identifier is null or empty. Child elements that already carry a
		/// RetailObject are shared by instance instead of being loaded again.
		/// </summary>
		public void LoadFromROXObject(ROX.Product prod, Order order, SessionData sessionData, ITrackLoadProgress tracker)
		{
			if (mCurrentEdits != null)
			{
				throw new Exception("ProductInfo.LoadFromROXObject called while in a post-product edit cycle");
			}

			if (prod.ProductIdentifier == null || 0 == prod.ProductIdentifier.Length)
			{
				throw new Exception("Null or empty product identifier in ProductInfo.LoadFromROXObject");
			}

			// Dirty is set before any field changes, so the object is flagged even if a later step
			// throws part way through the load.
			Dirty = true;

			ProductTag = prod.ProductIdentifier;

			if (prod.FulfilledProductIdentifier != null && prod.FulfilledProductIdentifier.Length > 0)
			{
				FulfilledProductTag = prod.FulfilledProductIdentifier;
			}

			ProductDestinationTag = prod.Destination;

			NumberOfCopies = prod.Quantity;

			// Optional numeric fields are copied only when their Specified flag is set, so fields
			// absent from the document keep their current values.
			if (prod.PriceOverrideSpecified)
			{
				PriceOverride = prod.PriceOverride;
			}

			if (prod.MultiPageGroupNumberSpecified)
			{
				MultiPageGroupNumber = prod.MultiPageGroupNumber;
			}

			if (prod.BundleGroupIDSpecified)
			{
				BundleGroupId = prod.BundleGroupID;
			}

			// If the specfile in the ROX document is "weird", restore it from the 
			// one in the product info table
			if (null != prod.SpecFileName)
			{
				// This will push the value of the SpecFileName element in the 
				// product definition table into the specFileName field object, 
				// if needed
				SpecFileName specFileName = prod.SpecFileName.Resolve(sessionData);

				// When the resolved spec file asks for the table value, the definition's
				// CtsFileName is qualified through PathAccessor. A null or empty CtsFileName logs
				// an error and leaves an empty string, which is still passed on to SetSpecFileName
				// below.
				if (specFileName.GetFromProductInfoTable)
				{
					ProductInfo.ProductDefinition definition = GetDefinition(prod.ProductIdentifier);

					if (null != definition.CtsFileName)
					{
						if (0 == definition.CtsFileName.Length)
						{
							Log.LogErr("Problem obtaining CTS FileName from Product Info table for product identifier, {0}, while in ProductInfo.LoadFromROXObject.", prod.ProductIdentifier);

							specFileName.Value = "";
						}

						else specFileName.Value = PathAccessor.Qualify(definition.CtsFileName, true);
					}

					else
					{
						Log.LogErr("Problem obtaining CTS FileName from Product Info table for product identifier, {0}, while in ProductInfo.LoadFromROXObject.", prod.ProductIdentifier);

						specFileName.Value = "";
					}
				}

				SetSpecFileName(specFileName.Value, false);
			}

			// The explicit cast converts the ROX enum to the business enum by underlying numeric
			// value, not by name.
			if (prod.TypeSpecified) ProductType = (Velneto.RetailPlatform.BusinessObjects.ProductType)prod.Type;
			// Unlike the Specified-guarded fields above, these are copied unconditionally, so a
			// missing value in the document overwrites the current one.
			Name = prod.Name;
			UPC = prod.UPC;
			OrderLineID = prod.OrderLineID;
			ExternalProductName = prod.ExternalProductName;
			OmitFromInvoice = prod.OmitFromInvoice;

			if (prod.UnitPriceSpecified) UnitPrice = prod.UnitPrice;
			if (prod.TotalPriceSpecified) TotalPrice = prod.TotalPrice;

			if (null != prod.Charge)
			{
				// Each charge is resolved first. One already loaded elsewhere is added as that
				// same instance, and otherwise a new Charge loads itself; the collection is
				// created only when the first charge arrives.
				foreach (ROX.Charge untypedCharge in prod.Charge)
				{
					ROX.Charge typedCharge = untypedCharge.Resolve(sessionData);

					if (null != typedCharge)
					{
						if (null != typedCharge.RetailObject)
						{
							if (mCharges == null) mCharges = new ChargeCollection();
							mCharges.AddCharge((Charge)typedCharge.RetailObject);
						}

						else
						{
							Charge charge = new Charge();
							charge.LoadFromROXObject(typedCharge, order, sessionData, tracker);
							if (mCharges == null) mCharges = new ChargeCollection();
							mCharges.AddCharge(charge);
						}
					}
				}
			}

			// An existing collection is reused rather than replaced, and a new one is created only
			// when none exists yet.
			if (null != prod.CalendarMonths)
			{
				if (mCalendarMonths == null) mCalendarMonths = new CalendarMonthCollection();
				mCalendarMonths.LoadFromROXObject(prod.CalendarMonths, order, sessionData, tracker);
			}

			if (null != prod.QRCodes)
			{
				if (mQRCodes == null) mQRCodes = new QRCodeCollection();
				mQRCodes.LoadFromROXObject(prod.QRCodes, order, sessionData, tracker);
			}

			if (null != prod.EIAOrderLineProdAttributes)
			{
				if (mEIAOrderLineProdAttributes == null)
					mEIAOrderLineProdAttributes = new EIAOrderLineProdAttributeCollection();
				mEIAOrderLineProdAttributes.LoadFromROXObject(prod.EIAOrderLineProdAttributes, order, sessionData, tracker);
			}

			if (null != prod.CreativeContent)
			{
				if (mCreativeContent == null)
					mCreativeContent = new CreativeContentCollection();
				mCreativeContent.LoadFromROXObject(prod.CreativeContent, order, sessionData, tracker);
			}

			if (null != prod.ServiceLevel)
			{
				ServiceLevel svc = prod.ServiceLevel.Resolve(sessionData);
				// The service level text goes through int.Parse, so a non-numeric value throws a
				// FormatException and stops the load with the earlier fields already applied.
				SetAttribute("ServiceLevel", int.Parse(svc.Value));
			}

			if (null != prod.TextHoleValue)
			{
				foreach (TextHoleValue val in prod.TextHoleValue)
				{
					TextHoleValue tv = val.Resolve(sessionData);

					SetText(tv.Name, tv.Value);
				}
			}

			if (null != prod.Attributes)
			{
				AttributeList attrList = prod.Attributes.Resolve(sessionData);

				if (attrList.Attribute != null)
				{
					foreach (ROX.Attribute attr in attrList.Attribute)
					{
						ROX.Attribute a = attr.Resolve(sessionData);

						// Attribute values are stored as GetValue returns them. The finishing
						// instructions below are cast to string, so a non-string value there
						// throws an InvalidCastException.
						SetAttribute(a.Name, a.GetValue());
					}
				}
			}

			if (null != prod.FinishingInstructions)
			{
				AttributeList attrList = prod.FinishingInstructions.Resolve(sessionData);

				if (attrList.Attribute != null)
				{
					foreach (ROX.Attribute attr in attrList.Attribute)
					{
						ROX.Attribute a = attr.Resolve(sessionData);

						SetFinishingInstruction(a.Name, (string)a.GetValue());
					}
				}
			}

			// A ModifierSet in the document replaces mModifiers entirely, either with the shared
			// instance already attached to the ROX element or with a freshly loaded collection.
			if (null != prod.ModifierSet)
			{
				ModifierSet mods = prod.ModifierSet.Resolve(sessionData);

				if (null != mods.RetailObject)
					mModifiers = (ModifierCollection)mods.RetailObject;

				else
				{
					mModifiers = new ModifierCollection();
					mModifiers.LoadFromROXObject(mods, order, sessionData, tracker);
				}
			}

			if (null != prod.ManagedFile)
			{
				// Existing external file references are cleared first, so the document's list
				// replaces them instead of merging with them.
				ClearExternalFileRefs();
				AddExternalFileRefs(prod.ManagedFile);
			}

			if (null != prod.BundleReference && prod.BundleReference.Length > 0)
			{
				// A ROX.Product carrying only the Reference is built so that Resolve can return
				// the referenced product element from the session data.
				ROX.Product refBundleProd = new ROX.Product();
				refBundleProd.Reference = prod.BundleReference;
				refBundleProd = refBundleProd.Resolve(sessionData);

				IProductInfo2 retailBundleProd = null;
				if (null != refBundleProd.RetailObject)
					retailBundleProd = (IProductInfo2)refBundleProd.RetailObject;

				else
				{
					// A bundle not yet loaded is loaded recursively here. That load ends by
					// setting its RetailObject, so later references to the same bundle share this
					// instance.
					ProductInfo bundleProdInfo = new ProductInfo();
					bundleProdInfo.LoadFromROXObject(refBundleProd, order, sessionData, tracker);
					retailBundleProd = bundleProdInfo;
				}

				// Registers this product as a part of the bundle.
				retailBundleProd.AddBundleParts(new IProductInfo2[] { this });
			}

			if (prod.Input != null)
			{
				// Each input is handled by its first non-null kind, checked in the order
				// ProductEdits, Source, Artifact, LicensedContent. An input with none of them
				// throws, and every branch reuses an attached RetailObject when there is one.
				foreach (ROX.ProductInput rinput in prod.Input)
				{
					ROX.ProductInput input = rinput.Resolve(sessionData);

					if (null != input.ProductEdits)
					{
						ROX.ProductEdits edits = input.ProductEdits.Resolve(sessionData);

						if (null != edits.RetailObject)
							AddInput((IConvertProductInput)edits.RetailObject);

						else
						{
							Imaging.ImageObjects.ProductEdits prodEdits = new Imaging.ImageObjects.ProductEdits();
							prodEdits.LoadFromROXObject(edits, order, sessionData, tracker);
							AddInput(prodEdits);
						}
					}

					else if (null != input.Source)
					{
						ROX.Source source = input.Source.Resolve(sessionData);

						if (null != source.RetailObject)
							AddInput((IConvertProductInput)source.RetailObject);

						else
						{
							Velneto.RetailPlatform.Input.Source prodSource = Velneto.RetailPlatform.Input.Source.LoadFromROX(source, order, sessionData, tracker);
							AddInput(prodSource);
						}
					}

					else if (null != input.Artifact)
					{
						ROX.Artifact artifact = input.Artifact.Resolve(sessionData);

						if (null != artifact.RetailObject)
							AddInput((IConvertProductInput)artifact.RetailObject);

						else if (null != artifact.LayeredComposite)
						{
							Imaging.ImageObjects.LayeredComposite layers = new Imaging.ImageObjects.LayeredComposite();
							layers.LoadFromROXObject(artifact, order, sessionData, tracker);
							AddInput(layers);
						}

						else
						{
							Velneto.RetailPlatform.Input.Artifact rartifact = Velneto.RetailPlatform.Input.Artifact.LoadFromROX(artifact, order, sessionData, tracker);
							AddInput(rartifact);
						}
					}

					else if (null != input.LicensedContent)
					{
						ROX.LicensedContent licenseContent = input.LicensedContent.Resolve(sessionData);

						if (null != licenseContent.RetailObject)
							AddInput((IConvertProductInput)licenseContent.RetailObject);

						else
						{
							Velneto.RetailPlatform.Input.LicensedContent content = Velneto.RetailPlatform.Input.LicensedContent.LoadFromROX(licenseContent,
								order, sessionData, tracker);
							AddInput(content);
						}
					}

					else
					{
						throw new Exception("Unrecognized ROX.ProductInput (not Source or ProductEdits) while in ProductInfo.LoadFromROXObject");
					}

					if (null != input.Flags)
					{
						ROX.ProductInputFlags flags = input.Flags.Resolve(sessionData);

						if (flags.Flag != null)
						{
							// Flag names are parsed with Enum.Parse, which is case-sensitive by
							// default and throws on unknown names, and are OR-ed together. Null
							// names are skipped.
							Velneto.RetailPlatform.BusinessObjects.ProductInputFlags flagVal = 0;
							foreach (string aflag in flags.Flag)
							{
								if (null != aflag)
									flagVal |= (Velneto.RetailPlatform.BusinessObjects.ProductInputFlags)Enum.Parse(typeof(Velneto.RetailPlatform.BusinessObjects.ProductInputFlags), aflag);
							}

							((ProductInput)mInputs[mInputs.Count - 1]).Flags = (int)flagVal;
						}
					}

					// The tracker is told once per input here and once more for the product itself
					// at the end.
					if (null != tracker) tracker.ObjectLoaded();
				}
			}

			if (prod.PostProductEdits != null)
			{
				// The edit set is handed to BaseImageEditor.LoadROXEditSet together with this
				// product after all inputs have been added.
				LoadPostProductEditsFromROX(prod.PostProductEdits, sessionData);
			}

			if (prod.PrimaryProductReference != null && prod.PrimaryProductReference.Length > 0)
			{
				// The primary product is resolved and, when needed, loaded recursively in the same
				// way as the bundle reference above.
				ROX.Product refPrimaryProd = new ROX.Product();
				refPrimaryProd.Reference = prod.PrimaryProductReference;
				refPrimaryProd = refPrimaryProd.Resolve(sessionData);

				IProductInfo retailPrimaryProd = null;
				if (null != refPrimaryProd.RetailObject)
					retailPrimaryProd = (IProductInfo)refPrimaryProd.RetailObject;

				else
				{
					ProductInfo primaryProdInfo = new ProductInfo();
					primaryProdInfo.LoadFromROXObject(refPrimaryProd, order, sessionData, tracker);
					retailPrimaryProd = primaryProdInfo;
				}

				PrimaryProductInfo = retailPrimaryProd;
			}

			// Attaching this object to the ROX element lets later resolutions of references to
			// this product reuse this instance.
			prod.RetailObject = this;

			if (null != tracker) tracker.ObjectLoaded();
		}

		public void LoadPostProductEditsFromROX(EditSet editSet, SessionData sessionData)
		{
			BaseImageEditor.LoadROXEditSet(this, editSet, sessionData);
		}

		#endregion ILoadFromROXObject Members

		#region IImageDataSupplier Members
		/// <summary>
		/// Several imaging supplier members return fixed values: a default device type, and null
		/// for resolutions, metadata, the input type identifier and the supplier.
		/// </summary>
		public DeviceSourceType CaptureDeviceType
		{
			get { return default(DeviceSourceType); }
		}

		public void DumpGraph(string filename, ImageSize resolution)
		{
			DumpGraph(filename, resolution, "");
		}

		public ImageSize[] GetAvailableResolutions()
		{
			return null;
		}

		public string GetMetaData(string keyName)
		{
			return null;
		}

		/// <summary>
		/// Height is PageHeight times Resolution. For example, a page height of 6 at a resolution
		/// of 300 gives 1800, and the result is 0 when no definition is set. Width works the same
		/// way with PageWidth.
		/// </summary>
		public double Height
		{
			get
			{
				double retVal = 0.0;
				if (Definition != null)
				{
					retVal = Definition.PageHeight * Definition.Resolution;
				}
				return retVal;
			}
		}

		public string InputTypeIdentifier
		{
			get { return null; }
		}

		public Orientation Orientation
		{
			get { return PostProductOrientation; }
		}

		public Roi RegionOfInterest
		{
			get { return mRegionOfInterest; }
			// Assigning a region of interest always marks the product Dirty, even when the value
			// is unchanged.
			set
			{
				Dirty = true;
				mRegionOfInterest = value;
			}
		}

		public IImageDataSupplier Supplier
		{
			get { return null; }
		}

		public double Width
		{
			get
			{
				double retVal = 0.0;
				if (Definition != null)
				{
					retVal = Definition.PageWidth * Definition.Resolution;
				}
				return retVal;
			}
		}

		public double ProductInputHeight
		{
			get { return Height; }
		}

		public double ProductInputWidth
		{
			get { return Width; }
		}
		#endregion

		#region IHaveMetadataOnImageItems implementation
		public List<KeyValuePair<string, object>> MetadataOnImageItems { get; private set; }
		#endregion

		#region IGetChains Members

		public ITransform GetChainForBorderEdit(string colorSpace, ImageSize res, string editExclusions, int imageHoleIndex)
		{
			// Our first translation of the cart item on the product input side was the CART_CTRL
			// transform on which we based the CART_CTRLBorderEdit transform. BorderEditCTRLBuilder
			// mucks with the insides of the CTSCTRL. That means we can only build 1 chain at a time
			// when using BorderEdit (one for EditImage operations, and one for BorderEdit operations).
			// That is contrary to how this product was intented to function (2 distinct chainss could
			// exist at any one time).
			// When BorderEditCTRLBuilder was refactored for PostProduct edits, it refactored out the
			// code to modify the CTS along with an helper class so that the CTS within the product
			// could also be modified in the same way. Thus in GetChain2, we could
			//  - call GetChain2, that returns the chain for normal editimage ops
			//  - post-process its contents
			//  - save relevant items in the ProductInfo object: the chain and ProductCtsTransform
			// That amounts to the same condition present in EditImage::GetChainForBorderEdit: one
			// chain at a time.

			ITransform chain = null;
			// The case is chosen by mChainForBorderEdit: null means no chain has been cached since
			// the last EndBorderEdit.
			ITransform cts = null;

			// Case 1: get the chain for post-product edits, which is also different than Case 2
			if (mChainForBorderEdit == null)   // was not for post-product edits
			{
				// Builds the normal chain, then follows Source_NoAddRef upstream from its end
				// until a ProductCtsTransform is found.
				chain = GetChain2(colorSpace, res, editExclusions);
				cts = chain;
				// Walk upstream from end of the chain until I find the CTS Controller
				while (cts != null)
				{
					if (cts is ProductCtsTransform) break;
					cts = cts.Source_NoAddRef;
				}

				if (cts == null) // Cannot find ProductCtsTransform in the current chain
				{
					// Without a CTS transform nothing is cached, so the chain is returned uncached
					// and the next call takes this first case again.
					Log.LogErr("ProductInfo.GetChainForBorderEdit could not find ProductCtsTransform in the chain.");
					// Set up for deletion of chain
					return chain;
				}

				mChainForBorderEdit = chain;
				// Both cached objects get their own AddRef, and these references are held until
				// EndBorderEdit releases them.
				mChainForBorderEdit.AddRef();
				mCtsForBorderEdit = (ProductCtsTransform)cts;
				mCtsForBorderEdit.AddRef();
			}

			// Case 2: already have the chain, to get the one for borderedit
			else
			{
				try
				{
					// The input chain is rebuilt for the hole index saved by the previous call,
					// not for this call's imageHoleIndex. For example, calling with 0 and then 2
					// makes the second call refresh hole 0 and save 2.
					cts = GetInputChain(mLastIndexForBorderEdit, res, null, Definition.UseTransparentConstantOpWhenInputIsNull);
					mCtsForBorderEdit.SetInputImage(mLastIndexForBorderEdit, cts);
				}
				finally
				{
					// The finally block drops the local reference to the input chain even if
					// SetInputImage throws.
					ReleaseXform(ref cts, "image chain for product input");
				}
				chain = mChainForBorderEdit;
				// The extra AddRef gives the caller its own reference, separate from the cached
				// one.
				chain.AddRef();
			}

			// save the current image hole index for the next call
			mLastIndexForBorderEdit = imageHoleIndex;

			return chain;
		}

		public void EndBorderEdit()
		{
			// Resets the hole index and releases both references taken in the first case of
			// GetChainForBorderEdit.
			mLastIndexForBorderEdit = 0;
			ReleaseXform(ref mCtsForBorderEdit, "CTS control for border edit");
			ReleaseXform(ref mChainForBorderEdit, "image chain for border edit");
		}
		#endregion IGetChains Members

		#region IProductInfo retail interface implementation
		/// <summary>
		/// Only bundles may call this, and anything else throws. Among the other items with the
		/// same MultiPageGroupNumber that implement IProductInfo, every productsPerYell-th one gets
		/// Yellable true; with 3, the matches get true, false, false, true, false, false. A
		/// productsPerYell of 0 throws a DivideByZeroException when any item matches.
		/// </summary>
		public void AdjustYellableFlags(int productsPerYell, List<IShoppingCartItem> allItems)
		{
			if (!IsABundle)
				throw new NotSupportedException("Only bundle products can adjust the yellable flags of its parts.");

			int count = 0;
			foreach (IShoppingCartItem item in allItems)
			{
				if (item != null && !ReferenceEquals(item, this) &&
					item.MultiPageGroupNumber == MultiPageGroupNumber &&
					item is IProductInfo)
				{
					((IProductInfo)item).SetAttribute("Yellable", (count % productsPerYell == 0));
					count++;
				}
			}
		}

		/// <summary>
		/// Adds this product to the matching products if it matches the indicated
		/// identifier and destination tag.
		/// </summary>
		public void FindProducts(string productIdentifier, string destinationTag, ref ArrayList matchingProducts)
		{
			// A null filter matches any value, and both filters must pass before this product is
			// added.
			if (productIdentifier != null && this.ProductTag != productIdentifier)
			{
				return;
			}

			if (destinationTag != null && this.ProductDestinationTag != destinationTag)
			{
				return;
			}

			matchingProducts.Add(this);
		}

		/// <summary>
		/// return the product destination tag in a new instance of a strongly typed enumerable list, List&lt;string&gt;
		/// </summary>
		public List<string> GetProductDestinationTags()
		{
			string destinationTag = this.ProductDestinationTag;
			if (!destinationTag.IsNullOrEmpty())
			{
				return new List<string> { destinationTag };
			}

			return new List<string>();
		}

		/// <summary>
		/// query method for product modifiers
		/// </summary>
		public bool HasModifier(string modifier)
		{
			if (mModifiers == null)
				return false;

			return mModifiers.HasModifier(modifier);
		}

		/// <summary>
		/// add a product modifier identified by given key
		/// </summary>
		public void AddModifier(string modifier)
		{
			// Dirty is set only when AddModifier reports that the collection changed;
			// RemoveModifier and RemoveAllModifiers below follow the same rule.
			if (Modifiers.AddModifier(modifier))
				this.Dirty = true;
		}

		/// <summary>
		/// remove a product modifier identified by given key
		/// </summary>
		public void RemoveModifier(string modifier)
		{
			if (mModifiers != null && mModifiers.RemoveModifier(modifier))
				this.Dirty = true;
		}

		/// <summary>
		/// remove all product modifiers
		/// </summary>
		public void RemoveAllModifiers()
		{
			if (mModifiers != null && mModifiers.RemoveAllModifiers())
				this.Dirty = true;
		}

		/// <summary>
		/// query method for getting the first product modifier matching the given prefix
		/// </summary>
		public string ModifierStartingWith(string prefix)
		{
			// A null or empty prefix returns null instead of the first modifier.
			if (mModifiers == null || string.IsNullOrEmpty(prefix))
				return null;

			// Both sides are lowercased, so the match ignores case, and the first match in
			// enumeration order is returned.
			prefix = prefix.ToLower();
			foreach (string item in mModifiers)
			{
				if (item != null && item.ToLower().IndexOf(prefix) == 0)
					return item;
			}

			return null;
		}
		#endregion IProductInfo retail interface implementation

		#region IShoppingCartItem interface implementation

		public IShoppingCartItem[] ShoppingCartItemBundleParts
		{
			get { return this.BundleParts.ToArray(); }
		}

		public IShoppingCartItem ShoppingCartItemBundleIBelongTo
		{
			get
			{
				return this.BundleIBelongTo;
			}
		}

		/// <summary>
		/// no contained shopping cart items
		/// </summary>
		public IShoppingCartItem[] ContainedShoppingCartItems
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// determine what item of the shopping cart this item is
		/// </summary>
		public string KindOfProduct
		{
			get { return "Product"; }
		}

		#endregion IShoppingCartItem interface implementation

		#region IProductInfo2
		/// <summary>
		/// is this IProductInfo object a package product (a product containing other products)
		/// </summary>
		public bool IsAPackage
		{
			get
			{
				if (null == this.Definition)
				{
					throw new NotSupportedException("You cannot find out if this is a package before setting the ProductTag property");
				}
				return this.Definition.IsAPackage;
			}
		}

		/// <summary>
		/// set/get the IProductInfo object for the package this product belongs to, if any
		/// </summary>
		public IShoppingCartItem ShoppingCartItemPackageIBelongTo
		{
			get
			{
				if (null == mPackageIBelongTo)
					return null;

				return mPackageIBelongTo.p;
			}
		}

		/// <summary>
		/// set the package to the package that this part belongs to
		/// </summary>
		public void SetShoppingCartItemPackageIBelongTo(IShoppingCartItem package)
		{
			mPackageIBelongTo = new ObjRef<IShoppingCartItem>(package);
			this.Dirty = true;
		}

		/// <summary>
		/// get / set the package group id for this package based part
		/// </summary>
		public int PackageGroupId
		{
			get { return mPackageGroupId; }
			set
			{
				// A definition is required. On a product that is not a package the value is
				// silently ignored, and on a package a negative value throws.
				if (null == this.Definition)
					throw new Exception("You must set the ProductTag before setting the PackageGroupId");

				if (this.IsAPackage)
				{
					if (value < 0)
						throw new ArgumentException("Cannot set a negative package group id.");
					this.Dirty = true;
					mPackageGroupId = value;
				}
			}
		}

		/// <summary>
		/// get the package parts that make up this package product or set the package parts for this package product.
		/// you can pass null in to remove all parts.
		/// </summary>
		public virtual IShoppingCartItem[] ShoppingCartItemPackageParts
		{
			get
			{
				if (false == this.IsAPackage)
				{
					Log.LogWarn("ProductInfo.ShoppingCartItemPackageParts - get -  was called against a non package type of ProductIfno with product identifier \"{0}\" and destination \"{1}\"",
						 ProductTag, ProductDestinationTag);
					return null;
				}
				return mPackageItems.ToArray();
			}
			set
			{
				if (false == this.IsAPackage)
				{
					Log.LogWarn("ProductInfo.ShoppingCartItemPackageParts - set -  was called against a non package type of ProductIfno with product identifier \"{0}\" and destination \"{1}\"",
						 ProductTag, ProductDestinationTag);
					return;
				}

				// Dirty is set before the parts are changed, so it stays set even if removing or
				// adding the parts fails and throws.
				this.Dirty = true;

				// Passing null removes every existing part, so the setter replaces the parts
				// instead of adding to them.
				if (false == RemovePackageParts(null))
					throw new Exception("Failed to RemovePackageParts");

				if (false == AddPackageParts(value))
					throw new Exception("Failed to AddPackageParts");
			}
		}

		/// <summary>
		/// add charge to list of associated charges
		/// </summary>
		public bool AddCharge(Charge newCharge)
		{
			// The Charges property is used rather than the field, and Dirty changes only when the
			// add succeeds; RemoveCharge below does the same.
			bool chargeAdded = Charges.AddCharge(newCharge);
			if (chargeAdded)
			{
				Dirty = true;
			}
			return chargeAdded;
		}

		/// <summary>
		/// remove charge from list of associated charges
		/// </summary>
		public bool RemoveCharge(Charge chargeToRemove)
		{
			bool success = Charges.RemoveCharge(chargeToRemove);
			if (success)
			{
				Dirty = true;
			}
			return success;
		}
		#endregion

		#region IResource Members
		public string ResourceType
		{
			get
			{
				return this.mResourceType;
			}
			set
			{
				this.mResourceType = value;
			}
		}
		#endregion

		#region IPersistentObject Members

		public bool Dirty
		{
			get
			{
				return this.mDirty;
			}
			set
			{
				this.mDirty = value;
			}
		}

		public string StorageName
		{
			get { return "ProductInfo"; }
		}

		public void OnSaving(IObjectStore store, IObjectRecord record)
		{
			// Passes the store on to each non-null input and to the bundle, the owning bundle and
			// the primary product references.
			if (null != mInputs)
			{
				foreach (ProductInput input in mInputs)
				{
					if (null != input)
						input.OnSaving(store);
				}
			}

			if (null != mBundleProductInfos)
				mBundleProductInfos.OnSaving(store);

			if (null != mBundleIBelongTo)
				mBundleIBelongTo.OnSaving(store);

			if (null != mPrimaryProductInfo)
				mPrimaryProductInfo.OnSaving(store);
		}

		public void OnSaved(IObjectStore store, IObjectRecord record)
		{
			if (null != mInputs)
			{
				foreach (ProductInput input in mInputs)
				{
					if (null != input)
						input.OnSaved();
				}
			}

			if (null != mBundleProductInfos)
				mBundleProductInfos.OnSaved();

			if (null != mBundleIBelongTo)
				mBundleIBelongTo.OnSaved();

			if (null != mPrimaryProductInfo)
				mPrimaryProductInfo.OnSaved();

			// Dirty is cleared only after every child has been told the save finished.
			Dirty = false;
		}

		public void OnLoaded(IObjectStore store, IObjectRecord record)
		{
			// Interlocked.Increment gives each loaded instance a distinct id even when loads run
			// on several threads.
			mUniqueId = System.Threading.Interlocked.Increment(ref msNextUniqueId);

			if (null != mInputs)
			{
				foreach (ProductInput input in mInputs)
				{
					if (null != input)
						input.OnLoaded(store);
				}
			}

			if (null != mBundleProductInfos)
				mBundleProductInfos.OnLoaded(store);

			if (null != mBundleIBelongTo)
				mBundleIBelongTo.OnLoaded(store);

			if (null != mPrimaryProductInfo)
				mPrimaryProductInfo.OnLoaded(store);
		}

		public bool DepedenciesCanChange
		{
			get { return true; }
		}

		public List<string> Dependencies
		{
			get
			{
				// Returns null, not an empty list, when there are no inputs; otherwise it lists
				// the storage key of each non-null input.
				if (null == mInputs || mInputs.Count == 0)
					return null;

				List<string> deps = new List<string>();

				foreach (ProductInput p in mInputs)
				{
					if (null != p)
						deps.Add(p.StorageKey);
				}

				return deps;
			}
		}

		#endregion IPersistentObject Members

		#region IRenderableNeedsABoost Members

		public bool NeedsABoost
		{
			get
			{
				IRenderableNeedsABoost inputNeedsBoost;

				// Stops at the first input whose InputNeedsABoost check returns true; if none
				// does, the result is false.
				foreach (ProductInput inputItem in mInputs)
				{
					inputNeedsBoost = null;
					if (this.InputNeedsABoost(inputItem, out inputNeedsBoost))
						return true;
				}

				return false;
			}
		}

		#endregion IRenderableNeedsABoost Members
	}
}
