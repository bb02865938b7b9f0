using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
	/// <summary>
	/// SpecialtyProduct partially implements the ISpecialtyProduct interface as well as several generic interfaces and attempts to encapsulate
	/// as much common product code as possible. It provides facilties for adding and removing parts to the product, filling in pictures into product areas,
	/// creating and managing pages that have background user images, and taking multible sequential pages and repeating them.
	/// </summary>
	[Serializable]
	public abstract class SpecialtyProduct : ISpecialtyProduct, IPersistentObject, IResource, IConvertProductInput, IHaveMetadataOnImageItems, IConvertToCustomerProject,
		IShoppingCartItemInternal, IShoppingCartItem2, IShoppingCartItem, IConvertObject, IPrepareForConversion, INet2RetailShoppingCartItem, IDisposable
	{
		#region Fields used in ISpecialtyProduct member implementation

		[NonSerialized]
		private IBusinessObj mLastBO = null;
		[NonSerialized]
		private ConversionErrorType mLastErr = ConversionErrorType.UnknownError;
		[NonSerialized]
		private IOrder mLastOrder = null;

		protected ISpecialtyPartFactory mSpecialtyPartFactory;
		[NonSerialized]
		private IBOFactory mFactory;
		[NonSerialized]
		private IRowCollectionBase mProductBundleCollection;
		[NonSerialized]
		private LoggingHelper mLog;
		[NonSerialized]
		private PerformanceLogger mPerformanceLog;
		private ObjRefList<ISpecialtyProductPart> mParts;
		private ObjRef<IProductInfo20> mProductInfo;
		[NonSerialized]
		private IObjectStore mStore;
		private ObjRef<ICTSLayoutSelector> mCTSLayoutSelector;
		protected ObjRef<INGLULayoutSelector> mNGLULayoutSelector;
		private double? mLayoutMarginLeft;
		private double? mLayoutMarginRight;
		private double? mLayoutMarginTop;
		private double? mLayoutMarginBottom;
		private bool mbLayoutGutterInitialized;
		private double? mLayoutGutter;
		private bool bDisposed;
		private double mWidth;
		private double mHeight;
		private bool? mbIsDuplex;
		protected ColorEffectType mBackgroundUserImageColorEffect;
		protected bool mAutoSelectBackgroundUserImage;
		protected ObjRef<IProductInputImage> mDefaultAutoSelectedBackgroundUserImage;
		protected List<IProductCompoundInput> mInternallyCreatedInputs;
		private string mResourceType;
		[NonSerialized]
		private bool mDirty;
		private Dictionary<string, string> mUserSuppliedTextValues = new Dictionary<string, string>();
		private Dictionary<string, ObjRefList<ISpecialtyProductPart>> mUserSuppliedTextToPagesMap = new Dictionary<string, ObjRefList<ISpecialtyProductPart>>();
		protected bool mbUseNGLULayoutSelector = true;

		#endregion

		protected SpecialtyProduct(IProductInfo20 productInfo = null, bool autoSelectBackgroundUserImage = false, ColorEffectType backgroundUserImageColorEffect = ColorEffectType.None, ICTSLayoutSelector ctsLayoutSelector = null)
		{
			if (productInfo != null)
			{
				mProductInfo = new ObjRef<IProductInfo20>(productInfo);
			}
			mAutoSelectBackgroundUserImage = autoSelectBackgroundUserImage;
			mBackgroundUserImageColorEffect = backgroundUserImageColorEffect;
			CTSLayoutSelector = ctsLayoutSelector;
		}

		#region Supporting Members

		#region ISpecialtyProduct Supporting Members
		private IBusinessObj LastBO
		{
			get
			{
				return mLastBO;
			}
			set
			{
				mLastBO = value;
			}
		}

		private ConversionErrorType LastErr
		{
			get
			{
				return mLastErr;
			}
			set
			{
				mLastErr = value;
			}
		}
		private IOrder LastOrder
		{
			get
			{
				return mLastOrder;
			}
			set
			{
				mLastOrder = value;
			}
		}

		#endregion

		protected abstract string ClassName { get; }

		protected virtual ISpecialtyPartFactory SpecialtyPartFactory
		{
			get
			{
				return mSpecialtyPartFactory;
			}
			set
			{
				Dirty = true;
				mSpecialtyPartFactory = value;
			}
		}

		protected IBOFactory Factory
		{
			get
			{
				if (mFactory == null)
				{
					mFactory = new BOFactory();
				}
				return mFactory;
			}
		}

		/// <summary>
		/// This has the default product attributes and is useful for getting and setting the product description,
		/// the product pricing information.
		/// </summary>
		protected IRowCollectionBase ProductBundleCollection
		{
			get
			{
				if (mProductBundleCollection == null)
				{
					mProductBundleCollection = Factory.GetBO("ProductBundleCollection") as IRowCollectionBase;
				}
				return mProductBundleCollection;
			}
			set
			{
				mProductBundleCollection = value;
			}
		}

		/// <summary>
		/// This is a convenience method that defers to the static SpecialtyHelpers.GetProductProperty method. It fills out most of the arguments
		/// with values from the derived SpecialtyProduct class/instance that it is called from.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="bMayBeDestinationSpecific"></param>
		/// <returns></returns>
		public object GetProductProperty(string propertyName, bool bMayBeDestinationSpecific = false)
		{
			return SpecialtyHelpers.GetProductProperty(Factory, propertyName, ProductInfo.ProductTag, ProductInfo.ProductDestinationTag, bMayBeDestinationSpecific);
		}

		/// <summary>
		/// This is a convenience method that defers to the static SpecialtyHelpers.GetProductProperty method. It fills out most of the arguments
		/// with values from the derived SpecialtyProduct class/instance that it is called from. It adds another parameter for a default
		/// value to send back if the property was not found.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="defaultVal"></param>
		/// <param name="bMayBeDestinationSpecific"></param>
		/// <returns></returns>
		public object GetProductProperty(string propertyName, object defaultVal, bool bMayBeDestinationSpecific = false)
		{
			object val = GetProductProperty(propertyName, bMayBeDestinationSpecific);
			if (val == null)
				return defaultVal;
			return val;
		}

		protected LoggingHelper Log
		{
			get
			{
				if (mLog == null)
				{
					mLog = new LoggingHelper(ClassName);
				}
				return mLog;
			}
		}

		protected PerformanceLogger PerformanceLog
		{
			get
			{
				if (mPerformanceLog == null)
				{
					mPerformanceLog = new PerformanceLogger(ClassName);
				}
				return mPerformanceLog;
			}
		}

		protected ObjRefList<ISpecialtyProductPart> Parts
		{
			get
			{
				if (mParts == null)
				{
					mParts = new ObjRefList<ISpecialtyProductPart>();
				}
				return mParts;
			}
			set
			{
				Dirty = true;
				mParts = value;
			}
		}

		/// <summary>
		/// There is a shortcoming to placing objects (reference) in objects (aggregation) in ObjectStore.  If an
		/// object is inserted a second time, a unique SK is not generated and preexisting data is overwritten.  We have
		/// an anecdote whereby the product info object is referenced in multiple external parts of an intermediate 
		/// object.  To deal with this provide defaults for the ObjRef, but do no allocation.  All referenced
		/// objects are explicitly inserted into the ObjectStore.
		/// </summary>
		protected IProductInfo20 ProductInfo
		{
			get
			{
				if (mProductInfo == null)
				{
					mProductInfo = new ObjRef<IProductInfo20>(new ProductInfo(ProductIdentifier));
					Dirty = true;
				}
				return mProductInfo.p;
			}
		}

		protected IObjectStore Store
		{
			get
			{
				return mStore;
			}
			set
			{
				mStore = value;
			}
		}
		#endregion
		#region ISpecialtyProduct implementation
		#region Part Manipulation

		/// <summary>
		/// Whenever parts are added to a product, you need to parse the
		/// user supplied text content that the part defines and update the dictionary of user supplied
		/// text labels/values in this instance.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="part"></param>
		protected void AddPartToProduct(int index, ISpecialtyProductPart part)
		{
			foreach (string label in part.UserSuppliedTextLabels)
			{
				UpdateUserSuppliedTextToPartsMap(part, label);
				if (mUserSuppliedTextValues.ContainsKey(label))
				{
					part.SetUserSuppliedTextValue(label, mUserSuppliedTextValues[label]);
				}
			}
			Parts.Insert(index, part);
		}

		/// <summary>
		/// Whenever you remove a part from the product, parse its supported user suppied text labels and decrement the
		/// reference count in the Dictionary of key values and ObjRefLists. If the reference count reaches zero,
		/// remove the entry from the Dictionary.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="part"></param>
		protected void RemovePartFromProduct(int index, ISpecialtyProductPart part)
		{
			foreach (string label in part.UserSuppliedTextLabels)
			{
				if (mUserSuppliedTextToPagesMap[label].Contains(part))
				{
					mUserSuppliedTextToPagesMap[label].Remove(part);
				}
				if (mUserSuppliedTextToPagesMap[label].Count == 0) // Don't want to leave the dictionary key hanging around
				{
					mUserSuppliedTextToPagesMap.Remove(label);
				}
			}
		}
		#endregion
		#region ROX Support
		/// <summary>
		/// This method is responsible for converting any SpecialtyProduct object into a ROX.SpecialtyProduct object (which means filling in
		/// the base ROX.SpecialtyProduct object with the data that is contained in SpecialtyProduct, and then also converting any of the composed
		/// objects (such as inputs and parts) if the aren't already ROX objects.
		/// </summary>
		/// <param name="specialtyProductRoxObj"></param>
		/// <param name="order"></param>
		/// <param name="relatedObj"></param>
		/// <param name="sessionData"></param>
		/// <param name="check"></param>
		/// <param name="err"></param>
		/// <param name="roxPages"></param>
		/// <returns></returns>
		protected object ConvertToROXObject(ROX.ISpecialtyProductRoxObj specialtyProductRoxObj, ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check,
																													out ConversionErrorType err, out List<ROX.SpecialtyPage> roxPages)
		{
			err = ConversionErrorType.NoError;
			roxPages = new List<ROX.SpecialtyPage>();

			// Error checking
			if (specialtyProductRoxObj == null)
			{
				Log.LogErr("SpecialtyProduct.ConvertToROXObject received null ROX.ISpecialtyProductRoxObj");
				err = ConversionErrorType.Unknown;
				return null;
			}
			if (sessionData == null)
			{
				Log.LogErr("SpecialtyProduct.ConvertToROXObject received null ROX.SessionData");
				err = ConversionErrorType.Unknown;
				return null;
			}
			if (check == null)
			{
				Log.LogErr("SpecialtyProduct.ConvertToROXObject received null ICheckConversionCancellation checker");
				err = ConversionErrorType.Unknown;
				return null;
			}
			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.Cancelled;
				return null;
			}
			try
			{
				specialtyProductRoxObj.BundleIdentifier = ProductIdentifier;
				specialtyProductRoxObj.NumberOfCopiesSpecified = true;
				specialtyProductRoxObj.NumberOfCopies = NumberOfCopies;
				specialtyProductRoxObj.MultiPageGroupNumberSpecified = true;
				specialtyProductRoxObj.MultiPageGroupNumber = MultiPageGroupNumber;
				specialtyProductRoxObj.ProductDestinationTag = ProductDestinationTag;

				specialtyProductRoxObj.AutoSelectBackgroundUserImage = AutoSelectBackgroundUserImage;
				specialtyProductRoxObj.AutoSelectBackgroundUserImageSpecified = true;
				specialtyProductRoxObj.BackgroundUserImageColorEffect = (int)BackgroundUserImageColorEffect;
				specialtyProductRoxObj.BackgroundUserImageColorEffectSpecified = true;

				if (mDefaultAutoSelectedBackgroundUserImage != null)
				{
					IConvertToROXProductInputImage convertToROXProductInputImage =
									mDefaultAutoSelectedBackgroundUserImage.p as IConvertToROXProductInputImage;
					if (convertToROXProductInputImage == null)
					{
						Log.LogErr("SpecialtyProduct.ConvertToROXObject - mDefaultAutoSelectedBackgroundUserImage did not support IConvertToROXProductInputImage");
						err = ConversionErrorType.Unknown;
						return null;
					}

					object roxObj = convertToROXProductInputImage.ConvertToROXProductInputImage(
															order, relatedObj, sessionData, check, out err);
					if (err != ConversionErrorType.NoError)
						return null;
					if (roxObj == null)
					{
						Log.LogErr("SpecialtyProduct.ConvertToROXObject - mDefaultAutoSelectedBackgroundUserImage whose ConvertToROXProductInputImage had NoError but returned a null ROX object");
						err = ConversionErrorType.Unknown;
						return null;
					}

					ROX.ProductInputImage roxProductInputImage = roxObj as ROX.ProductInputImage;
					if (roxProductInputImage == null)
					{
						Log.LogErr("SpecialtyProduct.ConvertToROXObject - mDefaultAutoSelectedBackgroundUserImage converted to an object which did not convert to a ROX.ProductInputImage");
						err = ConversionErrorType.Unknown;
						return null;
					}

					specialtyProductRoxObj.DefaultAutoSelectedBackgroundUserImage = roxProductInputImage;
				}

				// service level
				if (ServiceLevel != null)
				{
					specialtyProductRoxObj.ServiceLevelSpecified = true;
					specialtyProductRoxObj.ServiceLevel = ServiceLevel.Value;
				}

				ROX.UserSuppliedText[] roxUserSuppliedText = ConvertUserSuppliedTextToROXObject();
				if (roxUserSuppliedText != null)
					specialtyProductRoxObj.BookUserSuppliedTextEntries = roxUserSuppliedText;

				// product info attributes
				ROX.AttributeList productInfoAttributes = ConvertProductInfoAttributesToROXObject(out err);
				if (err != ConversionErrorType.NoError)
					return null;
				if (productInfoAttributes != null)
				{
					specialtyProductRoxObj.BundleProductInfoAttributes = productInfoAttributes;
				}

				// product part attributes
				ROX.AttributeList productPartAttributes = ConvertPartProductInfoAttributesToROXObject(out err);
				if (err != ConversionErrorType.NoError)
					return null;
				if (productPartAttributes != null)
				{
					specialtyProductRoxObj.PartProductInfoAttributes = productPartAttributes;
				}

				// handle pages
				foreach (ISpecialtyPage specialtyPage in Parts)
				{
					// convert page to ROX object
					IConvertToROXObject convertToROXObject = specialtyPage as IConvertToROXObject;
					if (convertToROXObject == null)
					{
						Log.LogErr("SpecialtyPage.ConvertToROXObject had a SpecialtyPage which does not support IConvertToROXObject");
						err = ConversionErrorType.Unknown;
						return null;
					}
					object roxObj = convertToROXObject.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
					if (err != ConversionErrorType.NoError)
						return null;
					ROX.SpecialtyPage roxPage = roxObj as ROX.SpecialtyPage;
					if (roxPage == null)
					{
						Log.LogErr("SpecialtyPage.ConvertToROXObject had a SpecialtyPage which did not convert to a ROX.SpecialtyPage");
						err = ConversionErrorType.Unknown;
						return null;
					}
					roxPages.Add(roxPage);
				}

				// Add CTS Theme
				if (CTSLayoutSelector != null && CTSLayoutSelector.CTSTheme != null)
				{
					IConvertToROXObject convertToROXObject = CTSLayoutSelector.CTSTheme as IConvertToROXObject;
					if (convertToROXObject == null)
					{
						Log.LogErr("SpecialtyProduct.ConvertToROXObject had a CTSTheme which did not support IConvertToROXObject");
						err = ConversionErrorType.Unknown;
						return null;
					}
					object roxObj = convertToROXObject.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
					if (err != ConversionErrorType.NoError)
						return null;
					if (roxObj == null)
					{
						Log.LogErr("SpecialtyProduct.ConvertToROXObject had a CTSTheme for which ConvertToROXObject had NoError but returned a null ROX object");
						err = ConversionErrorType.Unknown;
						return null;
					}
					ROX.CTSTheme roxCTSTheme = roxObj as ROX.CTSTheme;
					if (roxCTSTheme == null)
					{
						Log.LogErr("SpecialtyProduct.ConvertToROXObject had a CTSTheme which did not convert to a ROX.CTSTheme");
						err = ConversionErrorType.Unknown;
						return null;
					}
					specialtyProductRoxObj.CTSTheme = roxCTSTheme;
				}

				return specialtyProductRoxObj;
			}
			catch (Exception e)
			{
				Log.LogErr("Unexpected exception in SpecialtyPagedProduct.ConvertToROXObject: {0}", e.ToString());
				err = ConversionErrorType.Unknown;
			}
			return null;
		}

		private ROX.UserSuppliedText[] ConvertUserSuppliedTextToROXObject()
		{
			ROX.UserSuppliedText[] retval = null;
			if (mUserSuppliedTextValues != null)
			{
				retval = new ROX.UserSuppliedText[mUserSuppliedTextValues.Count];
				int i = 0;
				foreach (KeyValuePair<string, string> pair in mUserSuppliedTextValues)
				{
					ROX.UserSuppliedText textRox = new ROX.UserSuppliedText();
					textRox.TextLabel = pair.Key;
					textRox.TextValue = pair.Value;
					retval[i] = textRox;
					++i;
				}
			}
			return retval;
		}

		private ROX.AttributeList ConvertProductInfoAttributesToROXObject(out ConversionErrorType convError)
		{
			convError = ConversionErrorType.NoError;
			ROX.AttributeList retval = null;
			if (ProductInfo != null && ProductInfo.GetAttributeNames().Length > 0)
			{
				string[] attributeNames = ProductInfo.GetAttributeNames();
				int index = 0;
				if (attributeNames != null && attributeNames.Length > 0)
				{
					ROX.Attribute[] roxAttributes = new ROX.Attribute[attributeNames.Length];
					foreach (string name in attributeNames)
					{
						if (string.IsNullOrEmpty(name))
							continue;
						object val = ProductInfo.GetAttribute(name);
						if (val != null)
						{
							ROX.Attribute roxAttr = null;
							try
							{
								roxAttr = ROX.Attribute.MakeAttribute(name, val);
							}
							catch (Exception e)
							{
								Log.LogErr("Unexpected exception in ConvertProductInfoAttributesToROXObject while converting attributes: {0}", e.ToString());
								convError = ConversionErrorType.Unknown;
								return null;
							}

							roxAttributes[index] = roxAttr;
							++index;
						}
					}
					if (index > 0)
					{
						if (index < roxAttributes.Length)
						{
							Array.Resize(ref roxAttributes, index);
						}
						retval = new ROX.AttributeList();
						retval.Attribute = roxAttributes;
					}
				}
			}
			return retval;
		}

		private ROX.AttributeList ConvertPartProductInfoAttributesToROXObject(out ConversionErrorType convError)
		{
			convError = ConversionErrorType.NoError;
			ROX.AttributeList retval = null;
			if (SpecialtyPartFactory != null && SpecialtyPartFactory.PartAttributes != null && SpecialtyPartFactory.PartAttributes.Count > 0)
			{
				ROX.Attribute[] roxAttributes = new ROX.Attribute[SpecialtyPartFactory.PartAttributes.Count];
				int index = 0;
				foreach (string name in SpecialtyPartFactory.PartAttributes.Keys)
				{
					if (string.IsNullOrEmpty(name))
						continue;
					object val = SpecialtyPartFactory.PartAttributes[name];
					if (val != null)
					{
						ROX.Attribute roxAttr = null;
						try
						{
							roxAttr = ROX.Attribute.MakeAttribute(name, val);
						}
						catch (Exception e)
						{
							Log.LogErr("Unexpected exception in ConvertPartProductInfoAttributesToROXObject while converting attributes: {0}", e.ToString());
							convError = ConversionErrorType.Unknown;
							return null;
						}

						roxAttributes[index] = roxAttr;
						++index;
					}
				}

				if (index > 0)
				{
					if (index < roxAttributes.Length)
					{
						Array.Resize(ref roxAttributes, index);
					}
					retval = new ROX.AttributeList();
					retval.Attribute = roxAttributes;
				}
			}
			return retval;
		}
		protected void LoadFromROXObject(ROX.ISpecialtyProductRoxObj specialtyProductRoxObj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
		{
			// Load CTSTheme
			if (specialtyProductRoxObj.CTSTheme != null && CTSLayoutSelector == null)
			{
				CTSTheme theme = null;
				if (specialtyProductRoxObj.CTSTheme.RetailObject != null)
				{
					theme = (CTSTheme)specialtyProductRoxObj.CTSTheme.RetailObject;
				}
				else
				{
					theme = new CTSTheme();
					theme.LoadFromROXObject(specialtyProductRoxObj.CTSTheme, order, sessionData, tracker);
				}
				CTSLayoutSelector = new CTSLayoutSelector(theme);
			}

			// Basic Properties ...
			ProductIdentifier = specialtyProductRoxObj.BundleIdentifier;
			if (specialtyProductRoxObj.NumberOfCopiesSpecified)
				NumberOfCopies = specialtyProductRoxObj.NumberOfCopies;
			if (specialtyProductRoxObj.MultiPageGroupNumberSpecified)
				MultiPageGroupNumber = specialtyProductRoxObj.MultiPageGroupNumber;
			if (specialtyProductRoxObj.ServiceLevelSpecified)
				ServiceLevel = specialtyProductRoxObj.ServiceLevel;
			if (specialtyProductRoxObj.ProductDestinationTag != null)
				ProductDestinationTag = specialtyProductRoxObj.ProductDestinationTag;
			if (specialtyProductRoxObj.BackgroundUserImageColorEffectSpecified)
				mBackgroundUserImageColorEffect = (ColorEffectType)specialtyProductRoxObj.BackgroundUserImageColorEffect;
			if (specialtyProductRoxObj.AutoSelectBackgroundUserImageSpecified)
				mAutoSelectBackgroundUserImage = specialtyProductRoxObj.AutoSelectBackgroundUserImage;

            //Load DefaultAutoSelectedBackgroundUserImage inside product
			if (specialtyProductRoxObj.DefaultAutoSelectedBackgroundUserImage != null)
			{
                if (specialtyProductRoxObj.DefaultAutoSelectedBackgroundUserImage.ProductEdits != null)
                {
                    ROX.ProductEdits productEdits = specialtyProductRoxObj.DefaultAutoSelectedBackgroundUserImage.ProductEdits;
                    // backgroundUserImage may have already been converted from ROX to core by page..
                    // in this case, the wrapper object will already have the core object as an extension, so use it...
                    // otherwise, convert the thing from ROX to core...
                    ProductEdits productInputImage = null;
                    if (productEdits.RetailObject != null)
                    {
                        productInputImage = (ProductEdits)productEdits.RetailObject;
                    }
                    else
                    {
                        productInputImage = new ProductEdits();
                        productInputImage.LoadFromROXObject(productEdits, order, sessionData, tracker);
					}

                    mDefaultAutoSelectedBackgroundUserImage = new ObjRef<Imaging.ImageObjects.IProductInputImage>(productInputImage);
                }
                else
                {
                    throw new ROXFormatException("ROX.SpecialtyPagedProduct", "ROX.DefaultAutoSelectedBackgroundUserImage", "DefaultAutoSelectedBackgroundUserImage.ProductEdits is null");
                }
			}

			LoadUserSuppliedTextFromROXObject(specialtyProductRoxObj.BookUserSuppliedTextEntries);
			LoadProductInfoAttributesFromROXObject(specialtyProductRoxObj.BundleProductInfoAttributes, sessionData);
			LoadPartProductInfoAttributesFromROXObject(specialtyProductRoxObj.PartProductInfoAttributes, sessionData);

		}

		/// <summary>
		/// This is loaded out of band to LoadFromROXObject because of the asynchronous reads that have to happen for the backgroundImage.
		/// </summary>
		/// <param name="specialtyProductRoxObj"></param>
		/// <param name="order"></param>
		/// <param name="sessionData"></param>
		/// <param name="tracker"></param>
		protected void LoadFromROXObjectLastButNotLeast(ROX.ISpecialtyProductRoxObj specialtyProductRoxObj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
		{
			LoadUserSuppliedTextFromROXObject(specialtyProductRoxObj.BookUserSuppliedTextEntries);
			LoadProductInfoAttributesFromROXObject(specialtyProductRoxObj.BundleProductInfoAttributes, sessionData);
			LoadPartProductInfoAttributesFromROXObject(specialtyProductRoxObj.PartProductInfoAttributes, sessionData);
		}
		private void LoadUserSuppliedTextFromROXObject(ROX.UserSuppliedText[] roxUserSuppliedTextArr)
		{
			mUserSuppliedTextToPagesMap = new Dictionary<string, ObjRefList<ISpecialtyProductPart>>();
			mUserSuppliedTextValues = new Dictionary<string, string>();

			if (roxUserSuppliedTextArr != null)
			{
				foreach (ROX.UserSuppliedText roxUserSuppliedText in roxUserSuppliedTextArr)
				{
					mUserSuppliedTextValues[roxUserSuppliedText.TextLabel] = roxUserSuppliedText.TextValue;
				}
			}
		}

		protected void UpdateUserSuppliedTextToPartsMap(ISpecialtyProductPart part, string userSuppliedTextLabel)
		{
			if (!mUserSuppliedTextToPagesMap.ContainsKey(userSuppliedTextLabel))
			{
				mUserSuppliedTextToPagesMap[userSuppliedTextLabel] = new ObjRefList<ISpecialtyProductPart>();
			}
			mUserSuppliedTextToPagesMap[userSuppliedTextLabel].Add(part);
		}
		private void LoadProductInfoAttributesFromROXObject(ROX.AttributeList attributeList, ROX.SessionData sessionData)
		{
			if (ProductInfo != null && attributeList != null && attributeList.Attribute != null && attributeList.Attribute.Length > 0)
			{
				ROX.AttributeList resolvedList = attributeList.Resolve(sessionData);
				if (resolvedList.Attribute != null)
				{
					foreach (ROX.Attribute attr in resolvedList.Attribute)
					{
						ROX.Attribute resolvedAttr = attr.Resolve(sessionData);
						ProductInfo.SetAttribute(resolvedAttr.Name, resolvedAttr.GetValue());
					}
				}
			}
		}
		private void LoadPartProductInfoAttributesFromROXObject(ROX.AttributeList attributeList, ROX.SessionData sessionData)
		{
			if (SpecialtyPartFactory != null && attributeList != null && attributeList.Attribute != null && attributeList.Attribute.Length > 0)
			{
				ROX.AttributeList resolvedList = attributeList.Resolve(sessionData);
				if (resolvedList.Attribute != null)
				{
					foreach (ROX.Attribute attr in resolvedList.Attribute)
					{
						ROX.Attribute resolvedAttr = attr.Resolve(sessionData);
						SpecialtyPartFactory.SetPartAttribute(resolvedAttr.Name, resolvedAttr.GetValue());
					}
				}
			}
		}
		#endregion
		#region ICTSLayoutSelector
		protected ICTSLayoutSelector CTSLayoutSelector
		{
			get
			{
				if (mCTSLayoutSelector != null)
				{
					return mCTSLayoutSelector.p;
				}
				return null;
			}
			set
			{
				Dirty = true;
				mCTSLayoutSelector = (value != null) ? new ObjRef<ICTSLayoutSelector>(value) : null;
			}
		}
		#endregion
		#region NGLULayoutSelector
		public virtual INGLULayoutSelector NGLULayoutSelector
		{
			get
			{
				if (!mbUseNGLULayoutSelector)
				{
					return null;
				}
				if (mNGLULayoutSelector == null)
				{
					mNGLULayoutSelector = new ObjRef<INGLULayoutSelector>(new NGLULayoutSelector());
					mNGLULayoutSelector.p.Init();
					mNGLULayoutSelector.p.HasMargin = true;
					if (LayoutMarginLeft != LayoutMarginNoOverrideValue ||
					LayoutMarginTop != LayoutMarginNoOverrideValue ||
					LayoutMarginRight != LayoutMarginNoOverrideValue ||
					LayoutMarginBottom != LayoutMarginNoOverrideValue)
					{
						mNGLULayoutSelector.p.SetLayoutMargin(LayoutMarginLeft, LayoutMarginTop, LayoutMarginRight, LayoutMarginBottom);
					}
					if (LayoutGutter != null)
					{
						mNGLULayoutSelector.p.Gutter = LayoutGutter.Value;
					}
				}
				return mNGLULayoutSelector.p;
			}
			set
			{
				Dirty = true;
				mNGLULayoutSelector = (value != null) ? new ObjRef<INGLULayoutSelector>(value) : null;
			}
		}
		#endregion
		#region Layout
		/// <summary>
		/// NO OVERRIDE VALUE FOR LAYOUT SELECTOR LAYOUT MARGIN
		/// </summary>
		public static readonly int LayoutMarginNoOverrideValue = -1;

		/// <summary>
		/// Layouts have 4 margins associated with them (left, top, right, and bottom).
		/// These are defined at a product level, so the following 4 variables control for the product
		/// what the left margin is for layouts.
		/// </summary>
		protected double LayoutMarginLeft
		{
			get { return LookupLayoutMargin("LayoutMarginLeft", ref mLayoutMarginLeft); }
		}

		/// <summary>
		/// Layouts have 4 margins associated with them (left, top, right, and bottom).
		/// These are defined at a product level, so the following 4 variables control for the product
		/// what the right margin is for layouts.
		/// </summary>
		protected double LayoutMarginRight
		{
			get { return LookupLayoutMargin("LayoutMarginRight", ref mLayoutMarginRight); }
		}

		/// <summary>
		/// Layouts have 4 margins associated with them (left, top, right, and bottom).
		/// These are defined at a product level, so the following 4 variables control for the product
		/// what the top margin is for layouts.
		/// </summary>
		protected double LayoutMarginTop
		{
			get { return LookupLayoutMargin("LayoutMarginTop", ref mLayoutMarginTop); }
		}

		/// <summary>
		/// Layouts have 4 margins associated with them (left, top, right, and bottom).
		/// These are defined at a product level, so the following 4 variables control for the product
		/// what the bottom margin is for layouts.
		/// </summary>
		protected double LayoutMarginBottom
		{
			get { return LookupLayoutMargin("LayoutMarginBottom", ref mLayoutMarginBottom); }
		}

		private double LookupLayoutMargin(string productPropertyName, ref double? cachedValue)
		{
			if (cachedValue == null)
			{
				object val = GetProductProperty(productPropertyName, false);
				cachedValue = (val == null || string.IsNullOrEmpty((string)val)) ? LayoutMarginNoOverrideValue : Double.Parse((string)val);
			}
			return cachedValue.Value;
		}

		/// <summary>
		/// This controls the distance between the left and top margins of a part and the input windows.
		/// It is defined at the product level in the private variable mLayoutGutter. This property controls access to that variable
		/// which is lazy initialized if null (by default).
		/// </summary>
		protected double? LayoutGutter
		{
			get
			{
				if (!mbLayoutGutterInitialized)
				{
					mbLayoutGutterInitialized = true;
					object val = GetProductProperty("LayoutGutter", false);
					mLayoutGutter = (val != null && !string.IsNullOrEmpty((string)val)) ? Double.Parse((string)val) : (double?)null;
				}
				return mLayoutGutter;
			}
		}

		protected ILayoutStyle LayoutStyle { get; set; }
		#endregion

		#region IDisposable members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (bDisposed)
				return;
			foreach (ISpecialtyProductPart part in Parts)
			{
				((IDisposable)part).Dispose();
			}
			bDisposed = true;
		}
		#endregion
		#region Generic Product Info members

		public string ProductIdentifier { get; protected set; }

		/// <summary>
		/// Specialty products may have a list of supported resolutions which they can choose given the aspect ratio of the content they have to print. The default behavior for querying
		/// the resolution of a product is to return the ProductInfo object's Resolution value. This virtual function can be overridden by the derived SpecialtyProduct to select the optimum
		/// resolution from its internal supported list to print.
		/// </summary>
		/// <param name="bUseDestination"></param>
		/// <returns></returns>
		public int GetMaxOutputResolution(bool bUseDestination = false)
		{
			if (ProductInfo == null)
				return 0;
			if (!bUseDestination || string.IsNullOrEmpty(ProductDestinationTag))
			{
				return ProductInfo.Definition.Resolution;
			}
			return ProductInfo.Definition.ResolutionForDestination(ProductDestinationTag);
		}

		public double Width
		{
			get
			{
				if (mWidth == 0)
				{
					mWidth = ProductInfo.Definition.PageWidth;
				}
				return mWidth;
			}
			protected set
			{
				mWidth = value;
			}
		}

		public double Height
		{
			get
			{
				if (mHeight == 0)
				{
					mHeight = ProductInfo.Definition.PageHeight;
				}
				return mHeight;
			}
			protected set
			{
				mHeight = value;
			}
		}

		public bool IsDuplex
		{
			get
			{
				if (mbIsDuplex == null) // Fill out the hidden member variable the first time we need it
				{
					string strVal = (string)GetProductProperty("IsDuplex", true);
					if (strVal == null)
					{
						mbIsDuplex = false;
					}
					else if (string.Compare(strVal, @"true", true) == 0)
					{
						mbIsDuplex = true;
					}
					else if (string.Compare(strVal, @"false", true) == 0)
					{
						mbIsDuplex = false;
					}
					else
					{
						throw new Exception(string.Format(@"BundleIdentifier ({0}) has ProductProperty row with PropertyName = 'Duplex' and illegal PropertyValue ""{1}""", ProductInfo.ProductTag, strVal));
					}
				}

				return (bool)mbIsDuplex;
			}
		}

		/// <summary>
		/// By default specialty products do not suggest to show/print captions in 
		/// dialog boxes.  The thinking is that specialty products have fancy templates
		/// that show/print the captions where the template designer want them to print.
		/// You can override the setting in the set accessor for Specialty products where
		/// the caption is less control-able (i.e. larger pages might reveal all captions
		/// overlap.  To accomodate this, we need to make sure there is not captioning
		/// in the set data.)
		/// </summary>
		public virtual bool SuggestCaptionsBeVisible
		{
			get
			{
				return true;
			}
			set
			{
				throw new System.NotImplementedException("SpecialtyProduct does not implement a set accessor for SuggestCaptionsBeVisible");
			}
		}
		#endregion
		#region Identifiers
		/// <summary>
		/// The requested service level for checkout. Specialty Products have two underlying ROX based services.
		/// The OrderTaker and OrderManipulator (a.k.a. FUM). If a partner wants to call FUM Decompose they need
		/// to set a service level for checkout. There isn't much to choose from so
		/// this attribute is read by FUM Decompose to control which checkout service to hit.
		/// </summary>
		public virtual Nullable<int> ServiceLevel
		{
			get
			{
				return (Nullable<int>)ProductInfo.GetAttribute("servicelevel");
			}
			set
			{
				SetAttribute("servicelevel", value, AttributeScopeEnum.All);
			}
		}

		public int NumberOfParts
		{
			get
			{
				return Parts.Count;
			}
		}

		public ISpecialtyProductPart GetPart(int index)
		{
			if (index < 0 || index >= Parts.Count)
				throw new IndexOutOfRangeException(string.Format(@"index of {0} is invalid, fyi number of parts is {1}", index, Parts.Count));
			return Parts[index];
		}

		public List<string> PartStorageKeys
		{
			get
			{
				return Parts.StorageKeys;
			}
		}

		/// <summary>
		/// Returns an array of storage keys for inputs in this product that have not been
		/// placed into an Input Region or into a background. These inputs will still
		/// appear in the AllInputs collection, just not the UsedInputStorageKeys collection.
		/// This member is virtual because some specialty products (such as cards) will fuss around
		/// with dynamically adding/removing/modifying inputs for things like Adhesives and WePrint.
		/// </summary>
		public virtual List<string> UnusedInputStorageKeys
		{
			get
			{
				return new List<string>();
			}
		}

		/// <summary>
		/// Specialty products contain parts, which contain Placement objects, which zero or one Regions. Regions
		/// have zero or one inputs. All of these storagekeys are collected and returned as a List.
		/// </summary>
		public virtual List<string> UsedInputStorageKeys
		{
			get
			{
				List<string> retval = new List<string>();
				foreach (ISpecialtyProductPart part in Parts)
				{
					((ISpecialtyProductPartInternal)part).AppendInputStorageKeys(retval);
				}
				return retval;
			}
		}

		public List<IProductCompoundInput> AllInputs
		{
			get
			{
				List<IProductCompoundInput> retval = new List<IProductCompoundInput>();
				foreach (ISpecialtyProductPart part in Parts)
				{
					((ISpecialtyProductPartInternal)part).AppendAllInputs(retval);
				}
				AppendAllUnusedInputs(retval);
				return retval;
			}
		}

		/// <summary>
		/// Derived SpecialtyProducts may have other inputs associated with them that are not part of the
		/// underlying parts (separate attached inputs floating around attached to options or to
		/// internally created parts of the product). These should be returned by this method.
		/// </summary>
		protected virtual void AppendAllUnusedInputs(List<IProductCompoundInput> inputs)
		{
		}

		#endregion
		#region User Supplied Text implementation
		public List<string> UserSuppliedTextLabels
		{
			get
			{
				return mUserSuppliedTextToPagesMap.Keys.ToList<string>();
			}
		}

		public string GetUserSuppliedTextValue(string textLabel)
		{
			if (mUserSuppliedTextValues.ContainsKey(textLabel))
			{
				return mUserSuppliedTextValues[textLabel];
			}
			return "";
		}

		public ISpecialtyProductPart[] SetUserSuppliedTextValue(string textLabel, string textValue)
		{
			mUserSuppliedTextValues[textLabel] = textValue;
			Dirty = true;

			if (mUserSuppliedTextToPagesMap.ContainsKey(textLabel))
			{
				foreach (ISpecialtyProductPart part in mUserSuppliedTextToPagesMap[textLabel].ToArray())
				{
					part.SetUserSuppliedTextValue(textLabel, textValue);
				}
				return mUserSuppliedTextToPagesMap[textLabel].ToArray();
			}
			return new ISpecialtyProductPart[0];
		}
		#endregion
		#region Content related members

		#region Accepting Inputs methods
		public ISpecialtyProductPart InsertIntoPart(IProductCompoundInput input, int partIndex, int regionIndex)
		{
			if (input is ICalendarMonth)
			{
				throw new ArgumentException("Inserting calendar grids as product inputs is currently not support", "input");
			}
			return SpecializedInsertIntoPart(input, partIndex, regionIndex);
		}

		public abstract ISpecialtyProductPart SpecializedInsertIntoPart(IProductCompoundInput input, int partIndex, int regionIndex);
		#endregion

		#region Removing Inputs methods
		public ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, int? partIndex = null)
		{
			return RemoveFromProduct(input, false, partIndex);
		}

		public virtual ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null)
		{
			throw new NotImplementedException();
		}

		public ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, int? partIndex = null)
		{
			return RemoveFromPart(input, false, partIndex);
		}

		/// <summary>
		/// This method should be used when removing an input from the bundle. Every place that an input appears in the product will
		/// be removed from the product. The typical use case for the bKeepPartWhenRemoveLastInput parameter is for a print with a
		/// single hole that contains a single input inside a an input region. If you don't want the entire print part to
		/// be removed (along with the input region it contains, pass true for bKeepPartWhenRemoveLastInput.
		/// </summary>
		/// <param name="input"></param>
		/// <param name="bKeepPartWhenRemoveLastInput"></param>
		/// <returns></returns>
		public virtual ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null)
		{
			throw new NotImplementedException();
		}
		#endregion

		public virtual int GetPartIndex(IProductCompoundInput input)
		{
			if (input != null)
			{
				for (int i = 0; i < Parts.Count; ++i)
				{
					ISpecialtyProductPartInternal part = (ISpecialtyProductPartInternal)Parts[i];
					if (part != null && part.HoleIndex(input) >= 0)
						return i;
				}
			}
			return -1;
		}

		#endregion

		#region User Image and Zoom-Pan Backgrounds
		public ColorEffectType BackgroundUserImageColorEffect
		{
			get
			{
				return mBackgroundUserImageColorEffect;
			}
		}

		public bool AutoSelectBackgroundUserImage
		{
			get
			{
				return mAutoSelectBackgroundUserImage;
			}
			set
			{
				if (mAutoSelectBackgroundUserImage == value)
					return;
				mAutoSelectBackgroundUserImage = value;
				foreach (ISpecialtyPage page in Parts)
				{
					page.AutoSelectBackgroundUserImage = value;
					if (value)
					{
						page.Background = null;
						page.BackgroundUserImage = null;
					}
					else
					{
						page.BackgroundUserImage = null;
					}
					object currentBackgroundUserImage = page.BackgroundUserImage;
				}
			}
		}

		public IProductInputImage DefaultAutoSelectedBackgroundUserImage
		{
			get
			{
				if (!AutoSelectBackgroundUserImage)
					return null;
				if (mDefaultAutoSelectedBackgroundUserImage == null)
				{
					// Find the first background user input in the pages.
					IProductInputImage bkgrndUserInput = null;
					foreach (ISpecialtyProductPart part in Parts)
					{
						bkgrndUserInput = ((ISpecialtyPageInternal)part).ImageToUseForProductDefaultAutoSelectedBackgroundUserImage;
						if (bkgrndUserInput != null)
						{
							Dirty = true;
							mDefaultAutoSelectedBackgroundUserImage = new ObjRef<IProductInputImage>(bkgrndUserInput);
							break;
						}
					}
				}
				if (mDefaultAutoSelectedBackgroundUserImage == null)
					return null;
				return mDefaultAutoSelectedBackgroundUserImage.p;
			}
		}

		public string DefaultAutoSelectedBackgroundUserImageStorageKey
		{
			get
			{
				return mDefaultAutoSelectedBackgroundUserImage != null ? mDefaultAutoSelectedBackgroundUserImage.ObjId : null;
			}
		}

		/// <summary>
		/// These inputs may have been created internally and shared across parts (AutoUserImage). Even if one of the parts they were inserted into
		/// is eventually deleted, the input still may have to survive in the ObjectStore. The sister array of DoNotDeleteList (DoNotDelete) provides
		/// further information that is not recorded in the input. (E.g., AutoUserImage may have a temporary file assocatied with the image that is copied
		/// which also must be kept around).
		/// </summary>
		protected List<IProductCompoundInput> InternallyCreatedInputs
		{
			get
			{
				if (mInternallyCreatedInputs == null)
				{
					mInternallyCreatedInputs = new List<IProductCompoundInput>();
				}
				return mInternallyCreatedInputs;
			}
		}
		#endregion

		#region Product cleanup support
		/// <summary>
		/// Every part (which contains any underlying inputs) gets 'Delete'd, then all the leftover inputs
		/// in the ObjectStore are cleaned up by calling this method. The array returned
		/// is added to the exclude list used by dag walking when finding objects to delete
		/// from the ObjectStore. If you create your inputs externally though not 100% sure why
		/// you would, they should be added to the Internal list not here. DoNotDelete should be
		/// stuffed with leftover stuff associated with inputs that may have been internally created.
		/// </summary>
		public string[] DoNotDeleteList
		{
			get
			{
				List<string> result = new List<string>();
				if (mInternallyCreatedInputs != null)
				{
					foreach (IProductCompoundInput input in mInternallyCreatedInputs)
					{
						ProductEdits editInput = input as ProductEdits;
						if (editInput != null)
						{
							ISource source = editInput.Source.Source;
							if (source != null)
							{
								if (!source.CopiedFileName.IsNullOrEmpty())
								{
									result.Add(source.CopiedFileName);
								}
								if (source is FileImageSource && !((FileImageSource)source).CopiedAssociatedFileName.IsNullOrEmpty())
								{
									result.Add(((FileImageSource)source).CopiedAssociatedFileName);
								}
							}
						}
					}
				}

				// Accumulate "NeverDelete" lists of objects in pages.
				foreach (SpecialtyProductPart page in Parts)
				{
					result.AddRange(page.DoNotDeleteList);
				}
				string[] retval = new string[result.Count];
				result.CopyTo(retval);
				return retval;
			}
		}
		#endregion
		#endregion

		#region Workarounds until all references to ISpecialtyProductInputContainer are removed
		public void SetAttribute(string attrName, object attrValue, AttributeScopeEnum attrScope)
		{
			if (string.IsNullOrEmpty(attrName))
				throw new ArgumentNullException("attrName");
			Dirty = true;
			if ((attrScope & AttributeScopeEnum.Product) == AttributeScopeEnum.Product)
			{
				ProductInfo.SetAttribute(attrName, attrValue);
			}
			if ((attrScope & AttributeScopeEnum.Part) == AttributeScopeEnum.Part)
			{
				if (SpecialtyPartFactory != null)
				{
					SpecialtyPartFactory.SetPartAttribute(attrName, attrValue);
				}
				foreach (ISpecialtyProductPart part in Parts)
				{
					part.SetAttribute(attrName, attrValue);
				}
			}
		}

		public virtual int IndexOfFirstSpecialBackPart
		{
			get
			{
				return Parts.Count();
			}
		}

		public virtual int IndexOfLastSpecialFrontPart
		{
			get
			{
				return -1;
			}
		}

		public bool IgnoreFulfillmentOnlyPages { get; set; }

		public int? GetFirstIndexForPartType(PartType partType)
		{
			int retval = Parts.TakeWhile(x => x.PartType != partType).Count();
			if (retval != Parts.Count())
				return retval;
			return null;
		}
		#endregion
		#region Conversion members

		#region IPrepareForConversion implementation
		/// <summary>
		/// This method is only guaranteed when calling it once per product instance.
		/// </summary>
		/// <param name="order"></param>
		/// <param name="check"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			if (check.ConversionCancelled)
			{
				if (LastErr == ConversionErrorType.UnknownError)
					LastErr = ConversionErrorType.Cancelled;
				err = ConversionErrorType.Cancelled;
				return null;
			}
			if (LastOrder != null && object.ReferenceEquals(LastOrder, order))
			{
				err = LastErr;
				return null;
			}
			err = ConversionErrorType.NoError;
			try
			{
				LastOrder = (IOrder)order;
				for (int i = 0; i < Parts.Count; ++i)
				{
					if (((ISpecialtyProductPartInternal)Parts[i]).IsFulfilled)
					{
						IPrepareForConversion prepareForConversionPart = Parts[i] as IPrepareForConversion;
						if (prepareForConversionPart == null)
						{
							err = ConversionErrorType.NoError;
							continue;
						}
						prepareForConversionPart.PrepareForConversion(order, check, out err);
						if (err == ConversionErrorType.Cancelled)
						{
							LastOrder = null;
							break;
						}
						else if (err != ConversionErrorType.NoError)
						{
							Log.LogErr(ClassName + @".PrepareForConversion: the part at index {0} failed to PrepareForConversion", i);
							break;
						}
					}
				}
				return null;
			}
			catch (Exception e)
			{
				Log.LogErr(ClassName + @".PrepareForConversion: Exception caught exc = {0}", e.ToString());
				err = ConversionErrorType.Unknown;
				return null;
			}
			finally
			{
				LastErr = err;
			}
		}
		#endregion

		#region IConvertObject implementation
		/// <summary>
		/// If the product is the hybrid of multiple parts, the parts are added as contents to the product. If not, the part
		/// is returned to the caller. If the part has multiple editable images, each of these images is added to the catalog
		/// of the product as well.
		/// </summary>
		/// <param name="order"></param>
		/// <param name="relatedObject"></param>
		/// <param name="check"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			if (check.ConversionCancelled)
			{
				if (LastErr == ConversionErrorType.UnknownError)
					LastErr = ConversionErrorType.Cancelled;
				err = ConversionErrorType.Cancelled;
				return null;
			}
			if (LastOrder != null && object.ReferenceEquals(LastOrder, order))
			{
				err = LastErr;
				return LastBO;
			}

			if (!(order is IOrder))
			{
				Log.LogErr(ClassName + @".AddObjectToOrder: order must implement IOrder");
				LastErr = err = ConversionErrorType.NullArgument;
				return null;
			}
			LastBO = null;
			LastErr = ConversionErrorType.Unknown;
			LastOrder = (IOrder)order;

			IBusinessObj multiPageProduct = null;
			try
			{
				if (ProductInfo.IsABundle)
				{
					if (MultiPageGroupNumber == -1)
					{
						Log.LogErr(ClassName + @".AddObjectToOrder: MultiPageGroupNumber must be set before converting to order database.  Returning err = ConversionErrorType.BadUserInput");
						LastErr = err = ConversionErrorType.NullArgument;
						return null;
					}
					SpecializedPreProductInfoAddObjectToOrder();
					multiPageProduct = ProductInfo.AddObjectToOrder(order, relatedObject, check, out err) as IBundleSpecProduct;
					if (err != ConversionErrorType.NoError)
					{
						LastErr = err;
						return null;
					}
					if (multiPageProduct == null)
					{
						LastErr = err = ConversionErrorType.Unknown;
						return null;
					}

					SpecializedAddSpecialtyPartsToOrder(order, relatedObject, check, out err);
					if (err != ConversionErrorType.NoError)
					{
						LastErr = err;
						return null;
					}
				}
				else // nonbundle isn't supported by entire GetBookData workflow (?), so this code path is generally diabled by the primary
				{    //  derived class 'PagedProduct' construtors ...
					SpecializedPreProductInfoAddObjectToOrder();
					multiPageProduct = ((ISpecialtyProductPartInternal)Parts[0]).AddObjectToOrder(order, relatedObject, check, out err);
					if (err != ConversionErrorType.NoError)
					{
						LastErr = err;
						return null;
					}
				}
				LastBO = multiPageProduct;
				LastErr = err;
				return LastBO;
			}
			catch (Exception e)
			{
				Log.LogErr(ClassName + @".AddObjectToOrder: Exception caught exc = {0}", e);
				LastErr = err = ConversionErrorType.Unknown;
				return null;
			}
			finally
			{
				if (multiPageProduct != null && LastErr != ConversionErrorType.NoError && (multiPageProduct is IBundleSpecProduct))
				{
					((IOrder)order).DeleteBundleAndParts((IBundleSpecProduct)multiPageProduct);
				}
			}
		}

		/// <summary>
		/// Template method to handle addition of the parts (IE Child classes may want to exclude the 
		/// first few items or all the items from being copied in (all the items sometimes happen for
		/// sets or merchandise options which need to appear in a product selection dialog box in 
		/// a store.
		/// </summary>
		protected virtual void SpecializedAddSpecialtyPartsToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			List<ISpecialtyProductPartInternal> fulfillmentOnlyPages = null;
			err = ConversionErrorType.NoError;
			try
			{
				if (!IgnoreFulfillmentOnlyPages)
				{
					fulfillmentOnlyPages = SpecializedCreatePartsForFulfillmentOnly();
				}
				for (int idxPart = 0; idxPart <= Parts.Count; ++idxPart)
				{
					if (idxPart == IndexOfFirstSpecialBackPart && fulfillmentOnlyPages != null)
					{
						foreach (ISpecialtyProductPartInternal part in fulfillmentOnlyPages)
						{
							part.AddObjectToOrder(order, relatedObject, check, out err);
							if (err != ConversionErrorType.NoError)
							{
								return;
							}
						}
					}
					if (idxPart < Parts.Count && ((ISpecialtyProductPartInternal)Parts[idxPart]).IsFulfilled)
					{
						((ISpecialtyProductPartInternal)Parts[idxPart]).AddObjectToOrder(order, relatedObject, check, out err);
						if (err != ConversionErrorType.NoError)
						{
							return;
						}
					}
				}
			}
			catch (Exception e)
			{
				Log.LogErr(ClassName + @"SpecializedAddSpecialtyPartsToOrder: Exception caught exc = {0}", e);
				err = ConversionErrorType.Unknown;
			}
			finally
			{
				if (fulfillmentOnlyPages != null)
				{
					foreach (ISpecialtyProductPartInternal part in fulfillmentOnlyPages)
					{
						part.Delete();
					}
				}
			}
		}

		/// <summary>
		/// Template method to handle addition of any objects that need to be added to
		/// order cart by a specialty product or by any of its parts.
		/// </summary>
		protected virtual void SpecializedPreProductInfoAddObjectToOrder()
		{

		}

		/// <summary>
		/// Provides an extension point for shoppingcartitems that wish to insert additional proprietary
		/// parts to this product at Checkout time (for instance to print envelopes for cards).
		/// </summary>
		/// <returns></returns>
		protected virtual List<ISpecialtyProductPartInternal> SpecializedCreatePartsForFulfillmentOnly()
		{
			return null;
		}
		
		public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
		{
			LastBO = null;
			LastErr = ConversionErrorType.UnknownError;
			LastOrder = null;
			ProductInfo.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
			foreach (ISpecialtyProductPart part in Parts)
			{
				part.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
			}
		}

		public ConversionErrorType LastConversionError
		{
			get { return LastErr; }
		}

		public void RemoveObjectFromOrder()
		{
			ProductInfo.RemoveObjectFromOrder();
			foreach (ISpecialtyProductPart part in Parts)
			{
				part.RemoveObjectFromOrder();
			}
			DumpCachedBOReferences(false);
		}
		#endregion

		#region IRecordableResource implementation
		public string ResourceType
		{
			get
			{
				return mResourceType;
			}
			set
			{
				Dirty = true;
				mResourceType = value;
			}
		}

		/// <summary>
		/// This flag is set by add/remove input window objects that are members of parts. It informs us if
		/// the collection needs to be saved again.
		/// </summary>
		public bool Dirty
		{
			get { return mDirty; }
			set { mDirty = value; }
		}

		public string StorageName
		{
			get
			{
				return ClassName;
			}
		}

		public virtual void OnSaving(IObjectStore store, IObjectRecord record)
		{
			Store = store;
			if (mNGLULayoutSelector != null)
			{
				mNGLULayoutSelector.OnSaving(store);
			}
			if (mCTSLayoutSelector != null)
			{
				mCTSLayoutSelector.OnSaving(store);
			}
			if (mProductInfo != null)
			{
				mProductInfo.OnSaving(store);
			}
			if (mParts != null)
			{
				mParts.OnSaving(store);
			}

			if (mUserSuppliedTextToPagesMap != null)
			{
				foreach (ObjRefList<ISpecialtyProductPart> partList in mUserSuppliedTextToPagesMap.Values)
				{
					if (partList != null)
						partList.OnSaving(store);
				}
			}
			if (mDefaultAutoSelectedBackgroundUserImage != null)
			{
				mDefaultAutoSelectedBackgroundUserImage.OnSaving(store);
			}
		}

		public virtual void OnSaved(IObjectStore store, IObjectRecord record)
		{
			if (mNGLULayoutSelector != null)
			{
				mNGLULayoutSelector.OnSaved();
			}
			if (mCTSLayoutSelector != null)
			{
				mCTSLayoutSelector.OnSaved();
			}
			if (mProductInfo != null)
			{
				mProductInfo.OnSaved();
			}
			if (mParts != null)
			{
				mParts.OnSaved();
			}

			if (mUserSuppliedTextToPagesMap != null)
			{
				foreach (ObjRefList<ISpecialtyProductPart> partList in mUserSuppliedTextToPagesMap.Values)
				{
					if (partList != null)
						partList.OnSaved();
				}
			}
			if (mDefaultAutoSelectedBackgroundUserImage != null)
			{
				mDefaultAutoSelectedBackgroundUserImage.OnSaved();
			}
			Dirty = false;
		}

		public virtual void OnLoaded(IObjectStore store, IObjectRecord record)
		{
			Store = store;
			if (mNGLULayoutSelector != null)
			{
				mNGLULayoutSelector.OnLoaded(store);
			}
			if (mCTSLayoutSelector != null)
			{
				mCTSLayoutSelector.OnLoaded(store);
			}
			if (mProductInfo != null)
			{
				mProductInfo.OnLoaded(store);
			}
			if (mParts != null)
			{
				mParts.OnLoaded(store);
			}

			if (mUserSuppliedTextToPagesMap != null)
			{
				foreach (ObjRefList<ISpecialtyProductPart> partList in mUserSuppliedTextToPagesMap.Values)
				{
					if (partList != null)
						partList.OnLoaded(store);
				}
			}
			if (mDefaultAutoSelectedBackgroundUserImage != null)
			{
				mDefaultAutoSelectedBackgroundUserImage.OnLoaded(store);
			}
			Dirty = false;
		}
		#endregion

		#region IConvertibleToSessionData implementation
		public System.DateTime LastModified { get; set; }
		#endregion

		#region IResource implementation
		public long DBRecordId { get; set; }
		#endregion

		#region IShoppingCartItem2 implementation

		public void AddModifier(string modifier)
		{
			if (String.IsNullOrEmpty(modifier))
				throw new ArgumentException(@"null or empty modifier passed to SpecialtyProduct.AddModifier", "modifier");
			if (ProductInfo.HasModifier(modifier))
				return;
			ProductInfo.AddModifier(modifier);
			foreach (ISpecialtyProductPart part in Parts)
			{
				IProductInfo20 partProductInfo = ((ISpecialtyProductPartInternal)part).ProductInfo;
				if (partProductInfo != null && partProductInfo.BundleIBelongTo == null)
				{
					partProductInfo.AddModifier(modifier);
				}
			}
		}

		public void AdjustYellableFlags(int productsPerYell, List<IShoppingCartItem> allItems)
		{
			for (int i = 0; i < Parts.Count; ++i)
			{
				ISpecialtyProductPartInternal part = (ISpecialtyProductPartInternal)Parts[i];
				if (part.IsFulfilled && part.ProductInfo != null)
				{
					part.ProductInfo.GetAttribute("Yellable");
					bool? attr = (bool?)part.ProductInfo.GetAttribute("Yellable");
					bool shouldBeYellable = (i % productsPerYell) == 0;
					if (!attr.HasValue || attr.Value != shouldBeYellable)
					{
						part.ProductInfo.SetAttribute("Yellable", shouldBeYellable);
						Dirty = true;
					}
				}
			}
		}


		public int BundleGroupId
		{
			get
			{
				return ProductInfo.BundleGroupId;
			}
		}

		public ChargeCollection Charges
		{
			get
			{
				return ProductInfo.Charges;
			}
		}

		public IShoppingCartItem[] ContainedShoppingCartItems
		{
			get
			{

				return Parts.Where(x => ((ISpecialtyProductPartInternal)x).IsFulfilled).Select(x => ((ISpecialtyProductPartInternal)x).ProductInfo).ToArray();
			}
		}

		public string CreativeIdentifier
		{
			get
			{
				return ((IShoppingCartItem)ProductInfo).CreativeIdentifier;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public void FindProducts(string productIdentifier, string destinationTag, ref System.Collections.ArrayList matchingProducts)
		{
			foreach (ISpecialtyProductPart part in Parts)
			{
				ISpecialtyProductPartInternal partInternal = (ISpecialtyProductPartInternal)part;
				if (partInternal.IsFulfilled && partInternal.ProductInfo != null)
				{
					partInternal.ProductInfo.FindProducts(productIdentifier, destinationTag, ref matchingProducts);
				}
			}
		}

		public string FulfilledProductTag
		{
			get
			{
				return ProductInfo.FulfilledProductTag;
			}
		}

		/// <summary>
		/// This method returns the list of all currently set attributes from the product level created by the ExternalPartner worklow at checkout time.
		/// </summary>
		/// <returns></returns>
		public string[] GetAttributeNames()
		{
			return ProductInfo.GetAttributeNames();
		}

		/// <summary>
		/// This method retrieves a product specific attribute value.  Possible values can be found on the wiki.
		/// Passing a null or empty string for attrName, or an unrecognized attrName returns a null subclassed type.
		/// </summary>
		/// <returns></returns>
		public object GetAttribute(string attrName)
		{
			return ProductInfo.GetAttribute(attrName);
		}

		/// <summary>
		/// Specialty products have a product destination tag at the base level and when flattened can have multiple destination tags,
		/// so flatten the collection of ProductDestinationTags here. Note gidy ShoppingCartItem doesn't appear to impelement this,
		/// but PlainVanilla does ...
		/// </summary>
		/// <returns></returns>
		public List<string> GetProductDestinationTags()
		{
			List<string> retval = new List<string>{ProductDestinationTag};
			return retval;
		}

		public bool HasModifier(string modifier)
		{
			return ProductInfo.HasModifier(modifier);
		}

		public bool IsABundle
		{
			get
			{
				return ProductInfo.IsABundle;
			}
		}

		public string ModifierStartingWith(string prefix)
		{
			return ProductInfo.ModifierStartingWith(prefix);
		}


		/// <summary>
		/// THis collection contains the product price and the product description as well as any
		/// page charges.
		/// </summary>
		public ModifierCollection Modifiers
		{
			get
			{
				return ProductInfo.Modifiers;
			}
		}

		/// <summary>
		/// This property is a link between multiple Specialty Products and objects that appear in shopping cart. Many shopping cart locations in G8 must recognize a product is
		/// part of a multipage purchase, for instance to calculate page price and to display for customers. This getter/setter pair must link together pages which are not
		/// contiuguous in the Specialty Product instance, but which appear so in the shopping cart. This implicit multipage within a single large specialty product strategy is
		/// complicated by having the underlying Retail Objects be constrained to have unique references when converted to perist in Sql Server. One fix was to add an explicit override
		/// in this ShoppingCart API. Both ProductInfo and ProductBundleCollection get this value here.
		/// </summary>
		public virtual int MultiPageGroupNumber
		{
			get
			{
				return ProductInfo.MultiPageGroupNumber;
			}
			set
			{
				Dirty = true;
				ProductInfo.MultiPageGroupNumber = value;
				foreach (ISpecialtyProductPart part in Parts)
				{
					ISpecialtyProductPartInternal partInternal = (ISpecialtyProductPartInternal)part;
					if (partInternal.IsFulfilled && partInternal.ProductInfo != null)
					{
						partInternal.ProductInfo.MultiPageGroupNumber = value;
					}
				}
			}
		}

		public string Name
		{
			get 
			{
					return ProductInfo.Name;
			}
			set 
			{
					ProductInfo.Name = value;
			}
		}

		public int NumberOfCharges
		{
			get
			{
				return ProductInfo.NumberOfCharges;
			}
		}

		public virtual int NumberOfCopies
		{
			get
			{
				return ProductInfo.NumberOfCopies;
			}
			set
			{
				Dirty = true;
				ProductInfo.NumberOfCopies = value;
				foreach (ISpecialtyProductPart part in Parts)
				{
					ISpecialtyProductPartInternal partInternal = (ISpecialtyProductPartInternal)part;
					if (partInternal.IsFulfilled && partInternal.ProductInfo != null)
					{
						partInternal.ProductInfo.NumberOfCopies = value;
					}
				}
			}
		}

		public bool OmitFromInvoice
		{
			get
			{
				return ProductInfo.OmitFromInvoice;
			}
			set
			{
				ProductInfo.OmitFromInvoice = value;
			}
		}

		public decimal PriceOverride
		{
			get
			{
				return ProductInfo.PriceOverride;
			}
		}

		public virtual string ProductDestinationTag
		{
			get
			{
				return ProductInfo.ProductDestinationTag;
			}
			set
			{
				Dirty = true;
				ProductInfo.ProductDestinationTag = value;
				foreach (ISpecialtyProductPart part in Parts)
				{
					ISpecialtyProductPartInternal partInternal = (ISpecialtyProductPartInternal)part;
					if (partInternal.IsFulfilled && partInternal.ProductInfo != null)
					{
						partInternal.ProductInfo.ProductDestinationTag = value;
					}
				}
			}
		}

		/// <summary>
		/// This is the same as ProductIdentifier.
		/// </summary>
		public string ProductTag
		{
			get
			{
				return this.ProductIdentifier;
			}
		}

		public void RemoveModifier(string modifier)
		{
			if (String.IsNullOrEmpty(modifier))
				throw new ArgumentException(@"null or empty modifier passed to SpecialtyProduct.RemoveModifier", "modifier");
			if (!ProductInfo.HasModifier(modifier))
				return;
			ProductInfo.RemoveModifier(modifier);
			foreach (ISpecialtyProductPart part in Parts)
			{
				IProductInfo20 partProductInfo = ((ISpecialtyProductPartInternal)part).ProductInfo;
				if (partProductInfo != null && partProductInfo.BundleIBelongTo == null)
				{
					partProductInfo.RemoveModifier(modifier);
				}
			}
		}

		public void RemoveAllModifiers()
		{
			ProductInfo.RemoveAllModifiers();
			foreach (ISpecialtyProductPart part in Parts)
			{
				IProductInfo20 partProductInfo = ((ISpecialtyProductPartInternal)part).ProductInfo;
				if (partProductInfo != null && partProductInfo.BundleIBelongTo == null)
				{
					partProductInfo.RemoveAllModifiers();
				}
			}
		}

		public void SetAttribute(string attrName, object attrValue)
		{
			SetAttribute(attrName, attrValue, AttributeScopeEnum.All);
			Dirty = true;
		}

		public IShoppingCartItem ShoppingCartItemBundleIBelongTo
		{
			get
			{
				return ProductInfo.ShoppingCartItemBundleIBelongTo;
			}
		}

		/// <summary>
		/// 3 IProductInfo15 properties
		/// </summary>
		public IShoppingCartItem[] ShoppingCartItemBundleParts
		{
			get
			{
				return ProductInfo.ShoppingCartItemBundleParts;
			}
		}

		public decimal TotalPrice
		{
			get
			{
				return ProductInfo.TotalPrice;
			}
			set
			{
				ProductInfo.TotalPrice = value;
			}
		}

		public string UPC
		{
			get
			{
				return ProductInfo.UPC;
			}
			set
			{
				ProductInfo.UPC = value;
			}
		}

		public decimal UnitPrice
		{
			get
			{
				return ProductInfo.UnitPrice;
			}
			set
			{
				ProductInfo.UnitPrice = value;
			}
		}

		/// <summary>
		/// This strange sounding attribute is the alternative to BO machinery that is used
		/// to instantiate shopping cart items at construction from shopping cart items
		/// in the ShoppingCart object's ShoppingCartItemCollection.  This way some secret
		/// knowledge is not in the basic shopping cart object.
		/// </summary>
		public string KindOfProduct
		{
			get 
			{
					return ClassName;
			}
		}

		public bool IsAPackage
		{
			get 
			{
					return false;
			}
		}

		public IShoppingCartItem ShoppingCartItemPackageIBelongTo
		{
			get 
			{
				return ProductInfo.ShoppingCartItemPackageIBelongTo;
			}
		}

		public void SetShoppingCartItemPackageIBelongTo(IShoppingCartItem package)
		{
				((IShoppingCartItemInternal)ProductInfo).SetShoppingCartItemPackageIBelongTo(package);
				Dirty = true;
		}

		/// <summary>
		/// This number and the package parts property are unused.
		/// </summary>
		public int PackageGroupId
		{
			get 
			{
					return -1;
			}
		}

		/// <summary>
		/// This number and the package parts property are unused.
		/// </summary>
		public IShoppingCartItem[] ShoppingCartItemPackageParts
		{
			get 
			{
					return null;
			}
		}
		#endregion
		#region Charge
		public bool AddCharge(Velneto.RetailPlatform.ShoppingCart.Charge newCharge)
		{
			bool retval = ((IShoppingCartItem2)ProductInfo).AddCharge(newCharge);
			if (retval) // could have had price or charge changed...
				Dirty = true;
			return retval;
		}

		public bool RemoveCharge(Velneto.RetailPlatform.ShoppingCart.Charge chargeToRemove)
		{
			bool retval = ((IShoppingCartItem2)ProductInfo).RemoveCharge(chargeToRemove);
			if (retval) // could have had price or charge changed...
				Dirty = true;
			return retval;
		}
		#endregion

		#region IConvertToCustomerProject implementation
		public StoryDocComLib.ISdkObject AddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context)
		{
			// Call on the container objects (such as parts ...)
			foreach (ISpecialtyProductPart productPart in Parts)
			{
				IConvertToCustomerProject convertToCustomerProject = (IConvertToCustomerProject)productPart;
				convertToCustomerProject.AddObjectToCustomerProject(segment, context);
			}

			// Call on the specialized product to add itself to the customer project
			return SpecializedAddObjectToCustomerProject(segment, context);
		}

		protected abstract StoryDocComLib.ISdkObject SpecializedAddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context);
		#endregion;

		#region IConvertProductInput
		public IBusinessObj AddProductInputToOrder(IBusinessObj order, IBusinessObj product, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			return SpecializedAddProductInputToOrder(order, product, check, out err);
		}

		protected abstract IBusinessObj SpecializedAddProductInputToOrder(IBusinessObj order, IBusinessObj product, ICheckConversionCancellation check, out ConversionErrorType err);

		public void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
		{
			SpecializedDumpCachedInputBOReferences(bForwardCallToUpstreamObjects);
		}

		protected abstract void SpecializedDumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects);
		#endregion
		#region IHaveMetadataOnImageItems implementation
		/// <summary>
		/// NOT YET IMPLEMENTED
		/// </summary>
		public List<KeyValuePair<string, object>> MetadataOnImageItems
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		#endregion;
		#region IProductInfo12 implementation

		/// <summary>
		/// This is part of the ProductInfo API exposed at the product level.
		/// </summary>
		public string ExternalProductName
		{
			get
			{
				return ProductInfo.ExternalProductName;
			}
			set
			{
				ProductInfo.ExternalProductName = value;
			}
		}

		/// <summary>
		/// This is part of the ProductInfo API exposed at the product level.
		/// </summary>
		public string OrderLineID
		{
			get
			{
				return ProductInfo.OrderLineID;
			}
			set
			{
				ProductInfo.OrderLineID = value;
			}
		}

		/// <summary>
		/// This is part of the ProductInfo API exposed at the product level.
		/// </summary>
		public ProductType ProductType
		{
			get
			{
				return ProductInfo.ProductType;
			}
			set
			{
				ProductInfo.ProductType = value;
			}
		}
		#endregion
		#region IProductInfo
		public void SetFinishingInstruction(String localizedName, String localizedValue)
		{
			((IProductInfo11)ProductInfo).SetFinishingInstruction(localizedName, localizedValue);
		}

		#endregion

		#endregion
	}
}
