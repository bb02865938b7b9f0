namespace Velneto.RetailPlatform.ShoppingCart
{
	// .NET Framework System namespaces...
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Windows.Forms;
	using System.IO;
	using System.Threading;
	using System.Xml.Serialization;
	using System.Text;

	// Application-specific namespaces...
	using CommonDefs;

	using BusObj = Velneto.RetailPlatform.BusinessObjects;
	using ObjectServices = Velneto.RetailPlatform.ObjectServices;
	using ImgObj = Velneto.RetailPlatform.Imaging.ImageObjects;
	using Xforms = Velneto.RetailPlatform.Imaging.Transforms;

	using Inputs = Velneto.RetailPlatform.Input;
	using CFG = Velneto.RetailPlatform.Config;
	using LogNet = Velneto.RetailPlatform.Logging;

	using Velneto.RetailPlatform.Imaging.Transforms;
	using Velneto.RetailPlatform.Imaging.Common;
	using Velneto.RetailPlatform.Imaging.Common.CTS;

	using Velneto.RetailPlatform.Media;

	using Velneto.RetailPlatform.BusinessObjects;

    using Velneto.RetailPlatform.Config;

	/* Summary of class ProductInfo:

	   Primary data members:
		  ProductTag: The product identifier, which is used to derive other information about the product from the product definition files (.def).
		  ProductDestinationTag: Roughly corresponds to the print production line:  either Noritsu or UL are the valid tags.
								 If null or the empty string, the default print production line will be used for printing and for price determination.
		  NumberOfCopies:  Most products will have only one copy, but there are some that produce a selectable number of copies with every processing run, e.g. the cropped 8x10, Visual Impact 3.5x5, or inverted 8x10.
		  Attributes: Each attribute has a name and value pair.  e.g. if BorderType == "White", then the rendering engine will draw a white border.
		  Inputs:  There is typically at least one image input (e.g., see the C# class InputImage), but some products have text inputs (e.g., ProductInfo.STRING_INPUT) or other inputs (Visual Impact).
		  Modifiers:  added, deleted or altered after a print is first added to the shopping cart.
	*/

	#region ProductInfo class
	[Serializable]
	public partial class ProductInfo : IProductInfo24, IProductInfo23, IProductInfo22, IProductInfo21, IProductInfo20, IProductInfo19, IProductInfo18, IProductInfo17, IProductInfo16, IProductInfo15, IProductInfo14, IProductInfo13, IProductInfo12, IProductInfo11, IProductInfo10, IProductInfo9, IProductInfo8, IProductInfo7, IProductInfo6, IProductInfo5, IProductInfo4, IProductInfo3, IProductInfo2, IProductInfo,
		Conversion.IHaveMetadataOnImageItems, Xforms.IGetChains, Conversion.ILoadFromBusinessObject, Conversion.ISummarize,
		ImgObj.IEditImage, ImgObj.IEditImage3, Conversion.IConvertProduct, Conversion.IConvertToROXObject, Conversion.IConvertToROXOrderedItem,
		Conversion.ILoadFromROXObject<ROX.Product>, ImgObj.IImageDataSupplier, ISupportBorderEdit,
		CommonDefs.IPersistentObject, CommonDefs.IPersistentObject3, CommonDefs.IResource, Inputs.IRenderable, Inputs.IRenderableNeedsABoost,
		IShoppingCartItemInternal, IShoppingCartItem2, IShoppingCartItem, Conversion.IConvertObject, Conversion.IPrepareForConversion, INet2RetailShoppingCartItem
	{
        #region Public structures

        #endregion // Public Structures

        #region Public Interfaces

		#endregion // Public Interfaces
		#region Product Definition properties and definitions
		/// <summary>
		/// Saving most things isn't necessary as all this is based on ProductTag now
		/// </summary>
		[NonSerialized]
		private ProductDefinition mProdDef = null;
		#endregion // end of product definition properties

		#region Protected Members

		/// <summary>
		/// For some reason, this member is protected instead of private.
		/// </summary>
		protected SortedList mHelpers;

		/// <summary>
		/// Used to uniquely track what changes have been made to an image.
		/// </summary>
		[NonSerialized]
		protected string mCurrentEdits = null;

		/// <summary>
		/// Used to uniquely track what changes have been made to an image.
		/// </summary>
		[NonSerialized]
		protected ImageSize mSourceRes = 0;

		/// <summary>
		/// Used to uniquely track what changes have been made to an image.
		/// </summary>
		[NonSerialized]
		protected string mEditExclusions = null;

		[NonSerialized]
		protected ITransform mTransformChain = null;
        [NonSerialized]
        private TransformList mXformList = null;

		[NonSerialized]
		protected string mCachePointLabel = null;

		protected bool mDiagnosticsEnabled = false;

		[NonSerialized]
		protected string mROXLabel = null;
        
        #endregion // Protected Members

        #region Private Members

        private static EPXCROPCALCULATORLib.IEpxCropCalculator5  mCropCalculator;
        private static double?                                   msIgnoreDefaultCropThreshold = null;
 
        // Access via this.Charges property
        private ChargeCollection mCharges = null;

        private BusObj.ProductType mProductType = BusObj.ProductType.Print;
        private string mName = null;
        private string mUPC = null;
        private decimal mUnitPrice = -1m;
        private decimal mTotalPrice = -1m;
        private string mOrderLineID = null;
        private string mExternalProductName = null;
        private bool mOmitFromInvoice = false;
        private CalendarMonthCollection mCalendarMonths = null;
        private QRCodeCollection mQRCodes = null;
        private EIAOrderLineProdAttributeCollection mEIAOrderLineProdAttributes = null;
        private CreativeContentCollection mCreativeContent = null;
        private List<string> mLogoPathnames = null;


		/// <summary>
		/// Gets the collection of QR codes.
		/// </summary>
		/// <value>The QR codes.</value>
		private QRCodeCollection QRCodes
		{
			get
			{
				if (mQRCodes == null)
				{
					mQRCodes = new QRCodeCollection();
				}
				return mQRCodes;
			}
		}
		#endregion // Private Members

		#region private id and related fields

		#region instance fields

		private int mUniqueId = 0;
		private int mNumberOfCopies = 0;
		private string mProductNameTag = null;
		private string mProductDestinationTag = null;
		private decimal mPriceOverride = -1m;
		private string mCreativeIdentifierOverride = "";
		private int mMultiPageGroupNumber = -1;

#endregion

		#endregion

		#region public rotation/orientation stuff

		/// <summary>
		/// Indicates that the product's image should be kept rightside up in terms of viewer/editor orientation for the given products (currently only band printer products like calendars and business cards should qualify).
		/// </summary>
		private bool mKeepImageRightSideUp = true;

		#endregion

		#region ctors


		public ProductInfo()
		{
			mInputs = new ArrayList();
			mUniqueId = Interlocked.Increment(ref ProductInfo.msNextUniqueId);
			OmitFromInvoice = false;
			MetadataOnImageItems = new List<KeyValuePair<string, object>>();

			Dirty = true; // new object is dirty by construction
		}

		public ProductInfo(string productIdentifier) : this()
		{
			ProductTag = productIdentifier;
		}

		public ProductInfo(string productIdentifier, string productDestination) : this(productIdentifier)
		{
			ProductDestinationTag = productDestination;
		}

		#endregion

		#region default crop routines

		public static void ApplyDefaultCrop(ImgObj.BaseImageEditor imageEditor, string productTag, string destinationTag, int inputImageIndex, bool bNoCropBoxRotation)
		{
			ProductInfo.ApplyDefaultCrop(imageEditor, productTag, null, destinationTag, inputImageIndex, bNoCropBoxRotation);
		}

		public static void ApplyDefaultCrop(ImgObj.BaseImageEditor imageEditor, string productTag, string destinationTag, int inputImageIndex)
		{
			ProductInfo.ApplyDefaultCrop(imageEditor, productTag, null, destinationTag, inputImageIndex, false);
		}

		public static void ApplyDefaultCrop(ImgObj.BaseImageEditor imageEditor, string productTag, string ctsFileName, string destinationTag, int inputImageIndex)
		{
			ProductInfo.ApplyDefaultCrop(imageEditor, productTag, ctsFileName, destinationTag, inputImageIndex, false);
		}

		public static void ApplyDefaultCrop(ImgObj.BaseImageEditor imageEditor, string productTag, string ctsFileName, string destinationTag, int inputImageIndex, bool bNoCropBoxRotation)
		{
			ProductInfo.ApplyDefaultCrop(imageEditor, productTag, ctsFileName, destinationTag, inputImageIndex, bNoCropBoxRotation, true);
		}

        public static void ApplyDefaultCrop(ImgObj.BaseImageEditor imageEditor, string productTag, string ctsFileName, string destinationTag, int inputImageIndex, bool bNoCropBoxRotation, bool bAllowPrintFullImage)
        {
            ApplyDefaultCrop(imageEditor, productTag, ctsFileName, destinationTag, inputImageIndex, bNoCropBoxRotation, bAllowPrintFullImage, WrapStyles.NotWrapped, null);
        }
        
        public static void ApplyDefaultCrop(ImgObj.BaseImageEditor imageEditor, string productTag,
                                            string ctsFileName, string destinationTag, int inputImageIndex,
                                            bool bNoCropBoxRotation, bool bAllowPrintFullImage,
                                            WrapStyles wrapStyle, double? wrapAmount
                                            )
		{
			if (productTag == null || productTag.Length == 0)
			{
				string strMsg = "Null or empty productTag passed to ProductInfo.ApplyDefaultCrop";
				LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
				log.LogErr(strMsg);

				throw new Exception(strMsg);
			}

			double fImageWidth = imageEditor.ProductInputWidth;
			double fImageHeight = imageEditor.ProductInputHeight;

			if (fImageWidth == 0 || fImageHeight == 0)
			{
				string strMsg = "While in ProductInfo.ApplyDefaultCrop, the input image width or height was reported as zero.  This can happen if there is a problem with the input image (e.g., the input image is a file on a camera card and the user has removed the card from the system before the image has been copied to the hard drive)";
				LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
				log.LogErr(strMsg);
				
				throw new Exception(strMsg);
			}
			
			double fOriginX = 0.0, fOriginY = 0.0, fWidth = 1.0, fHeight = 1.0;
			double imgHoleWidth = fImageWidth, imgHoleHeight = fImageHeight;

			if (mCropCalculator == null)
			{
				mCropCalculator = (EPXCROPCALCULATORLib.IEpxCropCalculator5)TransformHostThread.New("EpxCropCalculator.EpxCropCalculator");
			}

			if (mCropCalculator == null)
			{
				string strMsg = "ProductInfo.ApplyDefaultCrop failed to create EpxCropCalculator";
				LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
				log.LogErr(strMsg);

				throw new Exception(strMsg);
			}

			ProductInfo.ProductDefinition def = null;

			try
			{
				def = new ProductInfo.ProductDefinition(productTag);
				if (def == null)
				{
					string strMsg = "ProductInfo.GetDefinition(\"" + productTag + "\") returned null";
					LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
					log.LogErr(strMsg);

					throw new Exception(strMsg);
				}
			}
			catch (Exception e)
			{
				string strMsg = "ProductInfo.GetDefinition(\"" + productTag + "\") threw an exception: " + e.ToString();
				LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
				log.LogErr(strMsg);

				throw new Exception(strMsg);
			}

			// Since some wrapped products call this method (via InputImageProcessor.ApplyDefaultCrop)
			// we need to compute the hole width and height corresponding to inputImageIndex and alter the sizes to take
			// the wrap into consideration. The wrap amount may not be known at this point in the process, but the
			// product identifier and destination are; the wrap amount corresponds to the "WrapAmount" attribute
			// of the wrapped product ("2*wrapAmount + image hole" width and height respectively).

			if ((def.PageHeight > 0 && def.PageWidth > 0) || !String.IsNullOrEmpty(ctsFileName))
			{
				if (!String.IsNullOrEmpty(ctsFileName))
				{
					CTSFile ctsFile = null;
					using (StreamReader sw = new StreamReader(ctsFileName))
					using (System.Xml.XmlReader xr = System.Xml.XmlReader.Create(sw, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore, XmlResolver = null }))
					{
						XmlSerializer deserList = new XmlSerializer(typeof(CTSFile));
						ctsFile = deserList.Deserialize(xr) as CTSFile;
					}

					if (ctsFile == null)
					{
						throw new Exception(String.Format("Failed to deserialize CTS file \"{0}\"", ctsFileName));
					}

					if (ctsFile.Canvas == null || ctsFile.Canvas.Length == 0)
					{
						throw new Exception(String.Format("No canvas in CTS file \"{0}\"", ctsFileName));
					}

					int inputIndex = -1;
					Layer imageHoleLayer = null;

					foreach (Layer currentLayer in ctsFile.Canvas[0].Layer)
					{
						if (ctsFile.IsImageHole(currentLayer))
						{
						 	inputIndex++;
						 	if (inputImageIndex == inputIndex)
						 	{
						 		imageHoleLayer = currentLayer;
						 		break;
						 	}
						}
					}

					if (imageHoleLayer == null)
					{
						throw new Exception(String.Format("Could not find image hole CTS.Layer with index {0} in CTS file \"{1}\"",inputImageIndex, ctsFileName));
					}

					try
					{
						imgHoleWidth = Double.Parse(imageHoleLayer.Width, System.Globalization.CultureInfo.InvariantCulture);
						imgHoleHeight = Double.Parse(imageHoleLayer.Height, System.Globalization.CultureInfo.InvariantCulture);
					}
					catch (Exception e)
					{
						throw new Exception(String.Format("Exception when parsing layer Width or Height in CTS file \"{0}\"", ctsFileName), e);
					}

					if (imgHoleWidth <= 0)
					{
						throw new Exception(String.Format("Invalid layer Width {0} in CTS file \"{1}\"", imgHoleWidth, ctsFileName));
					}

					if (imgHoleHeight <= 0)
					{
						throw new Exception(String.Format("Invalid layer Height {0} in CTS file \"{1}\"", imgHoleHeight, ctsFileName));
					}
				}
				else if (def.HasImageHoleInformation)
				{
					try
					{
						// In case product has multiple image holes involving multiple inputs and assumes single input (say from name tag) filling all the holes, we'll choose the
						// largest image hole to crop from as thats visually the most balanced result. This is really applicable to just calendar and business cards, and only
						// when single input is provided because anything else (like standard) has dedicated inputs for each hole. It could be argued that like multiple inputs
						// crop should be applied to each one - but its a touchy area because cropping one image hole to a product's size does not look that great in stand prints.
						// That is why it is only being applied to cal and bc since its these products we are forcing a single name input into multiple holes!.
						if (inputImageIndex == 0 && def.InputCount == 1 && def.ImageHoleCount > 1 && DefaultCropForMultiUpUsesLargestHole)
						{
							inputImageIndex = def.IndexOfLargestImageHole;
						}

						imgHoleWidth = def.GetImageHoleCompositionWidth(inputImageIndex);
						imgHoleHeight = def.GetImageHoleCompositionHeight(inputImageIndex);

						//
						// This conversion of image hole size from 0..1 to product page size is taken from ProductDefinition.get_HolePosition 
						//
						imgHoleWidth *= def.CanvasWidth;
						imgHoleHeight *= def.CanvasHeight;

                        // Since image holes are made slightly larger for wraps, we need to fudge the image hole width and height to create the right crop.
                        if (def.IsServicePrint && def.IsWrapped && wrapStyle == WrapStyles.NotWrapped)
                        {
                            // If wrapAmount isn't provided, we calculate it from the #destinationTag info
                            if (!wrapAmount.HasValue)
                            {
                                wrapAmount = GetWrapAmountForWrappedProduct(productTag, destinationTag);
                            }

                            if ((wrapAmount > 0) && wrapAmount.HasValue)
                            {
                                imgHoleWidth  += 2 * wrapAmount.Value;
                                imgHoleHeight += 2 * wrapAmount.Value;
                            }
                        }
					}
					catch (Exception e)
					{
						string strMsg = "Exception caught in ProductInfo.ApplyDefaultCrop when getting image hole size for hole number " + inputImageIndex.ToString() + " for product identifier '" + productTag + "'. Exception is: " + e.ToString();
						LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
						log.LogErr(strMsg);
				
						throw new Exception(strMsg);
					}
				}
				else if (def.MainHoleWidth > 0 && def.MainHoleHeight > 0)
				{
					imgHoleWidth = def.MainHoleWidth;
					imgHoleHeight = def.MainHoleHeight;
				}

				if (imgHoleWidth != fImageWidth || imgHoleHeight != fImageHeight)
				{
					try
					{
						if (bNoCropBoxRotation)
						{
							mCropCalculator.CalculateDefaultCrop5(fImageWidth, fImageHeight, imgHoleWidth, imgHoleHeight, 0, true, ref fOriginX, ref fOriginY, ref fWidth, ref fHeight);
						}
						else
						{
							mCropCalculator.CalculateDefaultCrop4(fImageWidth, fImageHeight, imgHoleWidth, imgHoleHeight, 0, productTag, ref fOriginX, ref fOriginY, ref fWidth, ref fHeight);
						}
					}
					catch (Exception e)
					{
						string strMsg = "Exception caught in ProductInfo.ApplyDefaultCrop when calling CalculateDefaultCrop4 with image width = " + fImageWidth.ToString() + ", image height = " + fImageHeight.ToString() + ", imageHoleWidth = " + imgHoleWidth.ToString() + ", imageHoleHeight = " + imgHoleHeight.ToString() + ", rotation = 0, product identifier = " + productTag + ". Exception is: " + e.ToString();
						LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
						log.LogErr(strMsg);
				
						throw new Exception(strMsg);
					}
				}
			}

			/*Visible area of crop calc is a legacy naming that does not mean what it says. edited fOriginX and fOriginY
			 * are used to compute the retained amount of the image after crop is applied and never to determine whether the crop
			 * would be visible on screen or not. What we really need to guard on is how much of the product-actualized image will
			 * remain and NOT on whether it would actually be viewable on-screen...*/
            double ignoreCrop = 1d - fWidth * fHeight;
			if (bAllowPrintFullImage && def.IsServicePrint && ignoreCrop >= IgnoreDefaultCropThreshold)
			{
				imageEditor.RegionOfInterest = new Roi(0, 0, 1, 1);

				ImgObj.ProductEdits peg = imageEditor as ImgObj.ProductEdits;
				if (peg != null)
				{
					peg.PrintFullImage = true;
				}
			}
			else
			{
				imageEditor.RegionOfInterest = new Roi(fOriginX, fOriginY, fWidth, fHeight);
			}
		}

		/// <summary>
		/// Value of crop ratio to compare calculated crop to which when greater will result in ignoring cropping for service prints.
		/// </summary>
        public static double IgnoreDefaultCropThreshold
		{
			get
			{
                if (!msIgnoreDefaultCropThreshold.HasValue)
                {
                    msIgnoreDefaultCropThreshold = CFG.Cfg.GetDouble("DefaultCrop", "IgnoreDefaultCropThreshold", 1.0);
                }

                return msIgnoreDefaultCropThreshold.Value;
			}
		}
        #endregion

		#region resolution checking

		public static bool ResolutionOK(ImgObj.ProductEdits peg, string productTag, string destinationTag, int inputImageIndex)
		{
			bool retVal = true;
			if (productTag == null || productTag.Length == 0)
			{
				LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
				log.LogWarn("productTag passed to ProductInfo.ResolutionOK is null or empty");
			}
			else
			{
				try
				{
					retVal = ProductInfo.ResolutionOK(peg, productTag, destinationTag, inputImageIndex, new ProductDefinition(productTag));
				}
				catch
				{
				}
			}
			return retVal;
		}

		public static bool ResolutionOK(ImgObj.ProductEdits peg, string productTag, string destinationTag, int inputImageIndex, ProductInfo.ProductDefinition def)
		{
			try
			{
				if (productTag == null || productTag.Length == 0)
				{
					LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
					log.LogWarn("productTag passed to ProductInfo.ResolutionOK is null or empty");
					return true;
				}

				double warningArea;
				double optimalResolution;
				ProductInfo.ResolutionWarningLimits.GetLimits(destinationTag, out warningArea, out optimalResolution);
				if (warningArea == 0)
					// this product/fulfillment center has no warning limits
					return true;

				if (def == null)
				{
					LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
					log.LogWarn("ProductInfo.ResolutionOK could not get information about the product \"{0}\"", productTag);
					return true;
				}

				if (warningArea < 0 && warningArea > -2.0)
				{
					if (destinationTag != null)
						warningArea = def.ResolutionForDestination(destinationTag);
					else
						warningArea = def.Resolution;
					if (warningArea == 0)
						// this product/fulfillment center has no optimal resolution limit; a product/fulfillment center that has zero for the warning limit will have zero for the optimal resolution
						return true;
				}

				// imageHoleWidth and imageHoleHeight are in inches
				double imageHoleWidth, imageHoleHeight;
				// This is the only way to account for cropping without changing the crop logic
				if (inputImageIndex >= 0 && def.HasImageHoleInformation)
				{
					
					// In the case of calendars and business cards that involve multiple image holes (faux collage) but single input, the resolution should still be compared
					// against the largest of the image hole - because the area is getting applied to the same hole involving same input else the resolution warning will generate incorrectly.
					// Remember - product edits are persisted and not available at the destination where the ResolutionOK might got invoked.
					int imageHoleForComputation = inputImageIndex;
					if (def.InputCount == 1 && def.ImageHoleCount > 1)
					{
						imageHoleForComputation = def.IndexOfLargestImageHole;
					}
					imageHoleWidth = def.GetImageHoleCompositionWidth(imageHoleForComputation);
					imageHoleHeight = def.GetImageHoleCompositionHeight(imageHoleForComputation);

					double canvasWidth = def.CanvasWidth;
					double canvasHeight = def.CanvasHeight;
					// I don't know why, but someone decided that holes would be expressed as 0 to 1 so
					// we need to multiply here to get the hole width in inches
					imageHoleWidth *= canvasWidth;
					imageHoleHeight *= canvasHeight;
				}
				else
				{
					imageHoleWidth = def.MainHoleWidth;
					imageHoleHeight = def.MainHoleHeight;
				}
				// is largest printable area in pixels
				int printable_x = (int)(imageHoleWidth * warningArea / optimalResolution);
				int printable_y = (int)(imageHoleHeight * warningArea / optimalResolution);
				if (printable_x < 0)
					printable_x = 0;
				if (printable_y < 0)
					printable_y = 0;

				if (printable_x == 0 && printable_y == 0)
				{
					// product/fulfillment center has no optimal resolution limit; a product/fulfillment center that has zero for the warning limit will have zero for the optimal resolution; should never hit this (because we should have already detected it)
					return true;
				}

				int hRes = 0;
				int vRes = 0;
				ImgObj.IImageDataSupplier supplier;
				for (supplier = peg; supplier != null; supplier = supplier.Supplier)
				{
					ImgObj.IImageResolutionSupplier hSupplier = supplier as ImgObj.IImageResolutionSupplier;
					if (hSupplier != null)
					{
						hRes                                  = hSupplier.MaxHorizontalResolution;
						vRes                                  = hSupplier.MaxVerticalResolution;
						break;
					}
				}

				if (supplier == null)
				{
					LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
					log.LogWarn("Starting at ProductEdits, ProductInfo.ResolutionOK could not find an image data supplier that implemented IImageResolutionSupplier");
					return true;
				}

				Velneto.RetailPlatform.Imaging.Common.Orientation o = peg.Orientation;
				if (o == Velneto.RetailPlatform.Imaging.Common.Orientation.Rotate90 || o == Velneto.RetailPlatform.Imaging.Common.Orientation.Rotate270)
				{
					int tmp = hRes;
					hRes = vRes;
					vRes = tmp;
				}

				Roi roiValue = peg.RegionOfInterest;
				hRes = (int)((double)hRes * roiValue.Width);
				vRes = (int)((double)vRes * roiValue.Height);

				if (hRes >= printable_x && vRes >= printable_y)
					return true;
				if (hRes >= printable_y && vRes >= printable_x)
					// portrait vs landscape
					return true;
				return false;
			}
			catch (Exception e)
			{
				LogNet.LoggingHelper log = new LogNet.LoggingHelper("ProductInfo");
				log.LogWarn("Exception caught in ProductInfo.ResolutionOK({0},\"{1}\",\"{2}\",{3}): {4}", peg==null?"null":"ProductEdits", productTag==null?"null-string":productTag, destinationTag==null?"null-string":destinationTag, inputImageIndex, e.ToString());
			}
			return true;
		}

		#endregion

		#region product definition and definition access

		public static ProductInfo.ProductDefinition GetDefinition(string productIdentifier)
		{
			return new ProductInfo.ProductDefinition(productIdentifier);
		}

		#endregion

		#region child BO support routines

		/// <summary>
		/// Access to a single static BO Factory instance that ShoppingCartItems should use. This is a placeholder - a way to start getting
		/// the ShoppingCartItems to share the same factory.  The BOFactory we can now derive from should make it safe/very feasible to allow multiple BO Factories to function reliably (no specific BOs)
		/// </summary>
		public static Velneto.RetailPlatform.BusinessObjects.IBOFactory BOFactory
		{
			get
			{
				if (m_Factory == null)
				{
					m_Factory = new BusObj.BOFactory();
				}

				return m_Factory;
			}
            set { m_Factory = value; }
		}

		public static bool IsValidChildColl(string factoryID, string childBOName, ref System.Collections.Specialized.HybridDictionary theMap)
		{
			bool retVal = false;

			lock (msValidChildCollLock)
			{
				if (theMap != null && theMap.Contains(factoryID))
				{
					retVal = (bool)theMap[factoryID];
				}
				else
				{
					string[] validBOs = ProductInfo.BOFactory.GetValidChildBONames(factoryID);
					if (validBOs != null)
					{
						foreach (string aName in validBOs)
						{
							if (string.Compare(aName, childBOName, true) == 0)
							{
								retVal = true;
								break;
							}
						}
					}
					if (theMap == null)
					{
						theMap = new System.Collections.Specialized.HybridDictionary();
					}
					theMap[factoryID] = retVal;
				}
			}

			return retVal;
		}

		public static bool CanHaveBackPrintLineCollection(string factoryID)
		{
			bool retVal = IsValidChildColl(factoryID, "BackPrintLineCollection", ref msBOFactoryIdCanHaveBackprintlinesMap);
			return (retVal);
		}

		public static bool CanHaveTextLineCollection(string factoryID)
		{
			bool retVal = IsValidChildColl(factoryID, "TextLineCollection", ref msBOFactoryIdCanHaveTextlinesMap);
			return (retVal);
		}

		public static bool CanHaveExternalFileRefCollection(string factoryID)
		{
			bool retVal = IsValidChildColl(factoryID, "ExternalFileRefCollection", ref msBOFactoryIdCanHaveExternalFileRefsMap);
			return (retVal);
		}

		public static bool CanHaveLogoCollection(string factoryID)
		{
			bool retVal = IsValidChildColl(factoryID, "LogoCollection", ref msBOFactoryIdCanHaveLogosMap);
			return (retVal);
		}

		#endregion

		#region business object loading and construction routine "factory" style BO's will be implemented with an Abstract Factory design pattern

		public static object Load(object orderObj, object busObj, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld)
		{
			string busObjID = ((BusObj.IBusinessObj)busObj).Name;
			if (busObjID == null || busObjID.Length == 0)
			{
				throw new Exception("Name function called against business object passed to Product.Load returned null or empty string");
			}

			// somewhat experimental textual basis for finding which ILoadFromBusinessObject (or its own type) to get loaded BO's returned by the business order object model
			string pclsName = CFG.Cfg.GetString("ShoppingCartConversion\\LoadTypes", busObjID, null);
			Conversion.ILoadFromBusinessObject loader = null;
			if (pclsName == null || pclsName.Length == 0)
			{
				loader = new ProductInfo();
			}
			else
			{
				System.Type loaderType = System.Type.GetType(pclsName);
				if (loaderType == null)
				{
					throw new Exception("While in ProductInfo.Load, System.Type.GetType(\"" + pclsName + "\") returned null (bus. obj. factory ID = \"" + busObjID + "\")");
				}
				object loaderObj = Activator.CreateInstance(loaderType);
				if (loaderObj == null)
				{
					throw new Exception("While in ProductInfo.Load, System.Activator.CreateInstance failed for \"" + pclsName + "\" (bus. obj. factory ID = \"" + busObjID + "\")");
				}
				loader = (Conversion.ILoadFromBusinessObject)loaderObj;
			}
			loader.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);
			return loader;
		}

		#endregion

		#region ProductInfo public and protected basics and data members

		protected LogNet.LoggingHelper Log
		{
			get
			{
				LogNet.LoggingHelper retVal = m_EventLogger;
				if (retVal == null)
				{
					retVal = new LogNet.LoggingHelper("ProductInfo");
					m_EventLogger = retVal;
				}
				return retVal;
			}
		}

		/// <summary>
		/// ToString() returns the most common semantic meaning for debugging purposes:  ProductInfo #multi-digit-numeral.  Uniqueness of these identifiers could be violated via serialization / deserialization.  Instances of ProductInfo are unique with respect to their EqualByValue method.  log statements like \"{0}\" or ToString() on IProductInfo variables can be used in either of these two cases.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "ProductInfo #" + mUniqueId.ToString();
		}

		/// <summary>
		/// value of attribute "ProductIdentifier" of the product [as defined in the order definition or as provided by a Product|ProcessImage element in shopping cart schema] that this ProductInfo object represents.
		/// </summary>
		public virtual string ProductTag
		{
			get { return mProductNameTag; }
			set
			{
				ProductInfo.ProductDefinition newProdDef = null;
				// Validate Product IDTag here
				if (value != null)
				{
					newProdDef = new ProductInfo.ProductDefinition(value);
					if (newProdDef == null)
					{
						throw new Exception("While in ProductInfo.ProductTag, could not get product definition for identifier \"" + value + "\"");
					}
				}

				// anything that sets this to another object/product record is a change, doesn't matter if it is the same thing
				Dirty = true;

				if (mBundleProductInfos != null && mBundleProductInfos.Count > 0)
				{
					RemoveBundleParts(new IProductInfo2[0]);
				}
				mBundleProductInfos = null;

				if (mPackageItems != null && mPackageItems.Count > 0)
				{
					RemovePackageParts(new IShoppingCartItem[0]);
				}
				mPackageItems = null;

				if (value != null)
				{
					Definition = newProdDef;
					mProductNameTag = value;
					if (Definition.IsABundle)
					{
						mBundleProductInfos = new ObjectServices.ObjRefList<IProductInfo2>();
					}
					if (Definition.IsAPackage)
					{
						mPackageItems = new ObjectServices.ObjRefList<IShoppingCartItem>();
					}
				}
				else
				{
					Definition = null;
					mProductNameTag = null;
				}

				mProductDestinationTag = null;
				mNumberOfCopies = 0;
				mAttributes = null;
				mFinishingInstructions = null;
				mMultiPageGroupNumber = -1;
				mModifiers = null;
				mPriceOverride = -1m;
				mCreativeIdentifierOverride = "";

				// I'm not sure about the correct behavior here, the idea is to reset everything but the product
				// identifier and possibly the destination, but I'm not sure whether we should reset the destination.
				// I think if you change the product then you assume you have to reset the destination as well.
				mTextHoleValues = null;
				mExtFileRefs = null;
				WrapAmount = -1d;
				mInputs.Clear();
				// Here we are saying that this product no long belongs to another product in the order.
				if (BundleIBelongTo != null)
				{
					BundleIBelongTo.RemoveBundleParts(new IProductInfo2[] { this });
				}
				mBundleIBelongTo = null;

				mPrimaryProductInfo = null;
				mROXLabel = null;

				// Charges
				mCharges = null;

				// Properties

				mProductType = BusObj.ProductType.Print;
				mName = null;
				mUPC = null;
				mUnitPrice = -1m;
				mTotalPrice = -1m;
				mOrderLineID = null;
				mExternalProductName = null;
				mLogoPathnames = null;

				// Properties that have collections
				mCalendarMonths = null;
				mQRCodes = null;
				mCreativeContent = null;
				mEIAOrderLineProdAttributes = null;

				DumpCachedBOReferences(false);
			}
		}

		/// <summary>
		/// Accessor for the property #ProductDestinationTag
		/// </summary>
		public virtual string ProductDestinationTag
		{
			get
			{
				// If the destination is not set, we default to the destination  in the product definition file.  Eventually we'll want a default destination tag array in UI config.
				if (mProductDestinationTag == null || mProductDestinationTag.Length == 0)
				{
					if (Definition != null)
					{
						return Definition.DefaultDestination;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return mProductDestinationTag;
				}
			}
			set
			{
				if (Definition == null)
				{
					throw new Exception("You must set the ProductTag before setting the ProductDestinationTag");
				}

				// any time we change this, we dirty it
				Dirty = true;

				mProductDestinationTag = value;

                // This will recalculate wrap amount since the destination has changed, whether or not this product requires it
                WrapAmount = -1d;
			}
		}

		/// <summary>
		/// Accessor for the property #NumberOfCopies
		/// </summary>
		public virtual int NumberOfCopies
		{
			get
			{
				return mNumberOfCopies;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("NumberOfCopies", "The value passed in for ProductInfo.NumberOfCopies must be greater than or equal to zero");
				}

				// any time we change this, we dirty it
				Dirty = true;

				mNumberOfCopies = value;
			}
		}

		/// <summary>
		/// Accessor for the property #PriceOverride
		/// </summary>
		public virtual decimal PriceOverride
		{
			get
			{
				return mPriceOverride;
			}
			set
			{
				// any time we change this, we dirty it
				Dirty = true;

				if (value < 0)
				{
					mPriceOverride = -1m;
				}
				else
				{
					mPriceOverride = value;
				}
			}
		}

		#endregion

		#region String Constants

		private const string WrapAmountName = "WrapAmount";
		private const string WrapAmountAttrFilter = "attributename = '"+WrapAmountName+"'";

		private const string WrapStyleName = "WrapStyle";
		private const string WrapStyleAttrFilter = "attributename = '"+WrapStyleName+"'"; 
		#endregion

		#region IBelongInAnOrder Functions

		#endregion

		#region dimensions and orientation

		/// <summary>
		/// Orientation applied after the product's own orientation.
		/// </summary>
		private Velneto.RetailPlatform.Imaging.Common.Orientation mPostProductOrientation;

		#endregion

		#region Edit helpers

		/// <summary>
		/// The RegionOfInterest that will be applied to the image when we process it.
		/// </summary>
		private Roi mRegionOfInterest;

		#endregion

		#region ProductInfo property and private data members

		#region Product-specific attribute names

		#endregion
		#region private nonserialized members
		#region strategic crop members and helper routine

		private bool mNoDefaultCropBoxRotation;

		#endregion
		#region private serialized members

		/// <summary>
		/// Access to product attributes, useful as geometric modifiers for products 
		/// are visible through this type.
		/// </summary>
		private System.Collections.Hashtable mAttributes;

		/// <summary>
		/// access to reorientation ops that may have been applied to this product
		/// </summary>
		private System.Collections.Hashtable mFinishingInstructions;

		/// <summary>
		/// access to Modifier objects attached to this product, useful to override things like "print"
		/// </summary>
		private ModifierCollection mModifiers;

		/// <summary>
		/// List of image files used by the product.  Usually only one, but if not empty and if one input for a Standard image layout is absent, the resulting print's input region is left blank
		/// </summary>
		private System.Collections.ArrayList mInputs;

		#endregion
		#region nonserialized protected members

		#endregion

		#region nonserialized public modifiers

		#endregion

		#endregion

		#endregion

		#region Text hole values access

		/// <summary>
		/// key is Xpath to the XML in a standard XSL file.  Value is the user's text hole string.
		/// </summary>
		private System.Collections.Hashtable mTextHoleValues;

		#endregion

		#region cached BO Implementations

		/// <summary>
		/// cached BO references:  ext file refs and possibly might need more
		/// </summary>
		internal System.Collections.ArrayList mExtFileRefs;

		#endregion

		#region backprint routines

		/// <summary>
		/// overhead is expensive for new() and Finalize, and is expensive for allocations in big numbers like this
		/// </summary>
		private string[] mBackPrintLines;

		#endregion

		#region nonserialized data members

		[NonSerialized]
		private LogNet.LoggingHelper m_EventLogger;

		[NonSerialized]
		private BusObj.IBusinessObj mLastOrder;

		[NonSerialized]
		private BusObj.IBusinessObj mLastBO;

		[NonSerialized]
		private Conversion.ConversionErrorType mLastErr;

		[NonSerialized]
		private Conversion.ConversionErrorType[] mLastInputErrs;

		[NonSerialized]
		private bool mDirty;

		#endregion

		#region ISupportBorderEdit Members

		/// <summary>
		/// Abstracted so we can support older bus. objects
		/// </summary>
		[NonSerialized]
		private ITransform mChainForBorderEdit;
		/// <summary>
		/// Abstracted so we can support older bus. objects
		/// </summary>
		[NonSerialized]
		private ProductCtsTransform mCtsForBorderEdit;
		/// <summary>
		/// Abstracted so we can support older bus. objects
		/// </summary>
		[NonSerialized]
		private int mLastIndexForBorderEdit;
		#endregion

		#region implementation of IConvertableToBusinessObject

        [NonSerialized]
        private string mSimulatedConversionError = "";

		#endregion

		#region Base IOrderLineItem data elements

		private string mResourceType;

		#endregion

		#region Anything Placed Only In The Parent Order

		private ObjectServices.ObjRefList<IProductInfo2> mBundleProductInfos;
		private ObjectServices.ObjRef<IProductInfo2> mBundleIBelongTo;
		private ObjectServices.ObjRef<IProductInfo4> mPrimaryProductInfo;
		private int mBundleGroupId = -1;

		#endregion

        #region Package Support

        private ObjectServices.ObjRefList<IShoppingCartItem> mPackageItems;
        private ObjectServices.ObjRef<IShoppingCartItem> mPackageIBelongTo;
        private int mPackageGroupId = -1;

        #endregion

        #region Wrap Amount

        private BusObj.WrapStyles mWrapStyle;
        private double? mWrapAmount = null;

        #endregion
    }
	#endregion // end class ProductInfo
}
